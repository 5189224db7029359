/*
 * Checks on submitted products: update detection and identifier uniqueness.
 */
namespace DSCC.CW1._brivotix.Service.Validation
{
    using System;
    using System.Threading.Tasks;

    public interface IProductValidation
    {
        bool IsUpdate(Guid id);

        Task<bool> IsUnique(string identifier);
    }
}
