// Stand-in for SQL Server, which can't run here: UseSqlServer hands on to EF Core's in-memory provider.
namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerStandIn
    {
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseInMemoryDatabase(connectionString);
        }
    }
}
