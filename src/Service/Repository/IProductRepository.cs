/*
 * Data access contract for products: queries are asynchronous, while Add and Remove only stage
 * changes until Save writes them.
 */
namespace DSCC.CW1._brivotix.Service.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Domain.Models;

    public interface IProductRepository
    {
        Task<List<Product>> GetAll();

        Task<Product> FindById(Guid id);

        void Add(Product product);

        void Remove(Product product);

        Task Save();
    }
}
