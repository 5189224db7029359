/*
 * Builds a new product with a freshly generated Guid, copying only the identifier from the input.
 */
namespace DSCC.CW1._brivotix.Service.Factory
{
    using System;
    using DSCC.CW1._brivotix.Domain.Models;

    public class ProductFactory : IProductFactory
    {
        public Product Create(Product product)
        {
            return new Product
            {
                Id = Guid.NewGuid(),
                Identifier = product.Identifier,
            };
        }
    }
}
