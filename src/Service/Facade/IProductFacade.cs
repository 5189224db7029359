/*
 * Service contract that creates or updates a product, and deletes one by id.
 */
namespace DSCC.CW1._brivotix.Service.Facade
{
    using System;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Domain.Models;

    public interface IProductFacade
    {
        Task<SubmitResult> Submit(Product product);

        Task<DeleteResult> Delete(Guid id);
    }
}
