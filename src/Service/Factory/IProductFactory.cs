/*
 * Contract for building a new product from submitted data.
 */
namespace DSCC.CW1._brivotix.Service.Factory
{
    using DSCC.CW1._brivotix.Domain.Models;

    public interface IProductFactory
    {
        Product Create(Product product);
    }
}
