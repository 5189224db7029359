/*
 * Configures the API host. ConfigureServices registers an open CORS policy, the SQL Server data
 * context and the product services. Configure builds the middleware pipeline that routes requests
 * to the controllers.
 */
namespace DSCC.CW1._brivotix.API
{
    using DSCC.CW1._brivotix.Service.Factory;
    using DSCC.CW1._brivotix.Service.Facade;
    using DSCC.CW1._brivotix.Service.Repository;
    using DSCC.CW1._brivotix.Service.Validation;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;

    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            this.Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        /// <summary>
        /// This one name links the policy defined in ConfigureServices to UseCors in Configure, so
        /// both must use the same value.
        /// </summary>
        private readonly string AllowAllOrigins = "_allowAllOrigins";

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddCors(options =>
            {
                options.AddPolicy(AllowAllOrigins,
                builder =>
                {
                    builder.AllowAnyOrigin()
                    .AllowAnyHeader()
                    .AllowAnyMethod();
                });
            });

            // The connection string is read from the DefaultConnection entry of the app's
            // configuration.
            services.AddDbContext<DSCC.CW1._brivotix.Data.DataContext>(options => options.UseSqlServer(this.Configuration.GetConnectionString("DefaultConnection")));

            // Scoped registrations give one instance per request, the same lifetime that
            // AddDbContext gives the context.
            services.AddScoped<IProductFacade, ProductFacade>();
            services.AddScoped<IProductRepository, ProductRepository>();
            services.AddScoped<IProductFactory, ProductFactory>();
            services.AddScoped<IProductValidation, ProductValidation>();

            services.AddControllers();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            app.UseHttpsRedirection();

            app.UseRouting();

            // UseCors sits after UseRouting and before UseEndpoints so that the policy applies to
            // the matched controller endpoints.
            app.UseCors(AllowAllOrigins);

            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });
        }
    }
}
