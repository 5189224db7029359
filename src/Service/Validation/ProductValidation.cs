/*
 * Product checks: update detection from the id alone, and uniqueness of an identifier queried
 * against stored products.
 */
namespace DSCC.CW1._brivotix.Service.Validation
{
    using System;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Data;
    using Microsoft.EntityFrameworkCore;

    public class ProductValidation : IProductValidation
    {
        private readonly DataContext context;

        public ProductValidation(DataContext context)
        {
            this.context = context;
        }

        public bool IsUpdate(Guid id)
        {
            // Any non-empty Guid counts as an update, whether or not it is stored.
            return id != Guid.Empty;
        }

        public async Task<bool> IsUnique(string identifier)
        {
            return !await this.context.Products.AnyAsync(p => p.Identifier == identifier);
        }
    }
}
