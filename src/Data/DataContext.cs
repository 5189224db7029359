/*
 * Entity Framework context exposing stored products; the first instance built in the process
 * creates the database schema, and later instances skip that step.
 */
namespace DSCC.CW1._brivotix.Data
{
    using DSCC.CW1._brivotix.Domain.Models;
    using Microsoft.EntityFrameworkCore;

    public class DataContext : DbContext
    {
        private static bool created;

        public DataContext(DbContextOptions<DataContext> options)
            : base(options)
        {
            if (!created)
            {
                this.Database.EnsureCreated();
                created = true;
            }
        }

        public DbSet<Product> Products { get; set; }
    }
}
