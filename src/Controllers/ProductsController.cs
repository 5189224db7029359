/*
 * Exposes product data as a JSON HTTP API under api/products. Reads go straight to the repository,
 * while create, update and delete go through the facade. Before a post is submitted, the
 * validation service decides whether it is an update or a new product that must be unique. Every
 * action catches any exception, logs only its message and returns a fallback response instead of
 * rethrowing. Apart from the 500 fallbacks of the two read endpoints, failures are reported in the
 * JSON body through a success flag while the HTTP status stays 200.
 */
namespace DSCC.CW1._brivotix.API.Controllers
{
    using System;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Domain.Models;
    using DSCC.CW1._brivotix.Service;
    using DSCC.CW1._brivotix.Service.Facade;
    using DSCC.CW1._brivotix.Service.Repository;
    using DSCC.CW1._brivotix.Service.Validation;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// ApiController makes invalid model state return 400 before an action runs, and it infers
    /// binding sources, so Post's complex product parameter is read from the request body.
    /// </summary>
    [ApiController]
    [Route("api/products")]
    [Produces("application/json")]
    public class ProductsController : Controller
    {
        private readonly IProductFacade facade;

        private readonly IProductRepository repository;

        private readonly IProductValidation validation;

        private readonly ILogger<ProductsController> logger;

        /// <summary>
        /// The facade, repository and validation come from the scoped registrations in Startup, so
        /// each request gets its own instances.
        /// </summary>
        public ProductsController(IProductFacade facade, IProductRepository repository, IProductValidation validation, ILogger<ProductsController> logger)
        {
            this.facade = facade;
            this.repository = repository;
            this.validation = validation;
            this.logger = logger;
        }

        /// <summary>
        /// Get all data about the products.
        /// </summary>
        /// <returns>Information about the products.</returns>
        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                this.logger.LogInformation("Getting all products information.");
                var products = await this.repository.GetAll();
                // The list is wrapped in a data property, so clients read the array from data
                // rather than from the response root.
                return this.Json(new { data = products });
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex.Message);
            }

            // Reached only after an exception; the empty data property keeps the response shape
            // the same as on success.
            return this.StatusCode(500, new { data = string.Empty });
        }

        /// <summary>
        /// Get data about the product by id.
        /// </summary>
        /// <param name="id">Identifier of the product.</param>
        /// <returns>Information about the product.</returns>
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(Guid id)
        {
            try
            {
                this.logger.LogInformation("Getting all products information.");
                var product = await this.repository.FindById(id);
                return this.Ok(product);
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex.Message);
            }

            // A failed single-product lookup returns a bare 500 with no body.
            return this.StatusCode(500);
        }

        /// <summary>
        /// Add the product.
        /// </summary>
        /// <param name="product"> Information about the product.</param>
        /// <returns>Success or fail.</returns>
        [HttpPost]
        public async Task<IActionResult> Post(Product product)
        {
            try
            {
                // The update check on Id comes first, so an existing product skips the uniqueness
                // test on Identifier; only new products must have a unique Identifier.
                if (this.validation.IsUpdate(product.Id))
                {
                    this.logger.LogInformation("Updating product information...");
                }
                else if (await this.validation.IsUnique(product.Identifier))
                {
                    this.logger.LogInformation("Adding product information...");
                }
                else
                {
                    this.logger.LogInformation("Product information is not unique.");
                    // A duplicate new product stops here, without calling the facade.
                    return this.Json(new { success = false, message = "Xato! Bu mahsulot turi mavjud." });
                }

                // The update and add paths both reach this one Submit call, and the facade's
                // result, not the branch taken, decides the response.
                var result = await this.facade.Submit(product);

                if (result.Result == SubmitResultEnum.Success)
                {
                    this.logger.LogInformation("Successfully upserted product information.");
                    return this.Json(new { success = true, message = "Product information added successfully." });
                }

                this.logger.LogInformation("Problem cccured while upserting product information.");
                return this.Json(new { success = false, message = "Error! Product information not added." });
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex.Message);
            }

            // Reached only when an exception was caught: success is false, the message is empty
            // and the HTTP status is still 200.
            return this.Json(new { success = false, message = string.Empty });
        }

        /// <summary>
        /// Delete the product.
        /// </summary>
        /// <param name="id">Identifier of the product.</param>
        /// <returns>Success or fail.</returns>
        [HttpDelete]
        public async Task<IActionResult> Delete(Guid id)
        {
            // The route has no {id} segment, so id is bound from the query string, as in
            // api/products?id=...
            try
            {
                var result = await this.facade.Delete(id);

                // Only a Success result counts, and any other DeleteResultEnum value gives the
                // generic failure message.
                if (result.Result == DeleteResultEnum.Success)
                {
                    this.logger.LogInformation("Successfully deleted product information.");
                    return this.Json(new { success = true, message = "Product information deleted successfully." });
                }

                this.logger.LogInformation("Problem occured while deleting product information.");
                return this.Json(new { success = false, message = "Error! Product information not deleted." });
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex.Message);
            }

            return this.Json(new { success = false, message = string.Empty });
        }
    }
}
