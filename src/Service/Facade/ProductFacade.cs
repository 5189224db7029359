/*
 * Coordinates product writes over the validation, factory and repository services. Submit inserts
 * when the id is empty and updates otherwise, and Delete removes by id. Both fail without saving
 * when the lookup finds nothing, and both stage changes that a single Save then writes.
 */
namespace DSCC.CW1._brivotix.Service.Facade
{
    using System;
    using System.Threading.Tasks;
    using DSCC.CW1._brivotix.Domain.Models;
    using DSCC.CW1._brivotix.Service.Factory;
    using DSCC.CW1._brivotix.Service.Repository;
    using DSCC.CW1._brivotix.Service.Validation;

    public class ProductFacade : IProductFacade
    {
        private readonly IProductRepository repository;

        private readonly IProductFactory factory;

        private readonly IProductValidation validation;

        public ProductFacade(IProductRepository repository, IProductFactory factory, IProductValidation validation)
        {
            this.repository = repository;
            this.factory = factory;
            this.validation = validation;
        }

        public async Task<SubmitResult> Submit(Product product)
        {
            // An empty Guid means insert, and the factory gives the new product its own fresh id.
            if (!this.validation.IsUpdate(product.Id))
            {
                this.repository.Add(this.factory.Create(product));
            }
            else
            {
                var stored = await this.repository.FindById(product.Id);
                if (stored == null)
                {
                    // Save is not reached on this path, so nothing is written.
                    return new SubmitResult { Result = SubmitResultEnum.Failure };
                }

                // The entity came from the context, so changing it here is what Save writes as the
                // update.
                stored.Identifier = product.Identifier;
            }

            await this.repository.Save();
            return new SubmitResult { Result = SubmitResultEnum.Success };
        }

        public async Task<DeleteResult> Delete(Guid id)
        {
            var stored = await this.repository.FindById(id);
            if (stored == null)
            {
                return new DeleteResult { Result = DeleteResultEnum.Failure };
            }

            this.repository.Remove(stored);
            await this.repository.Save();
            return new DeleteResult { Result = DeleteResultEnum.Success };
        }
    }
}
