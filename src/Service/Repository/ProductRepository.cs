/*
 * Entity Framework implementation of the product repository over one DataContext. Add and Remove
 * only mark entities in the context's change tracker, and nothing reaches the database until Save.
 */
namespace DSCC.CW1._brivotix.Service.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Data;
    using DSCC.CW1._brivotix.Domain.Models;
    using Microsoft.EntityFrameworkCore;

    public class ProductRepository : IProductRepository
    {
        private readonly DataContext context;

        public ProductRepository(DataContext context)
        {
            this.context = context;
        }

        public Task<List<Product>> GetAll()
        {
            return this.context.Products.ToListAsync();
        }

        public async Task<Product> FindById(Guid id)
        {
            // FindAsync looks up by primary key, checking entities the context already tracks
            // first, and returns null when none matches.
            return await this.context.Products.FindAsync(id);
        }

        public void Add(Product product)
        {
            this.context.Products.Add(product);
        }

        public void Remove(Product product)
        {
            this.context.Products.Remove(product);
        }

        public Task Save()
        {
            return this.context.SaveChangesAsync();
        }
    }
}
