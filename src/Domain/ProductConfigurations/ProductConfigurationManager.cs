/*
 * Creates, reads and updates product configurations by passing each call to the repository.
 * Creation takes a new id from the domain service's Guid generator and attaches the given category
 * list as it is. An update loads the stored configuration, swaps its category list for the given
 * one and writes it back. Lookups by id fail when nothing is stored under that id, as ABP's
 * repository GetAsync does.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations
{
    public class ProductConfigurationManager : DomainService, IProductConfigurationManager
    {
        private readonly IProductConfigurationRepository _repository;

        public ProductConfigurationManager(IProductConfigurationRepository productConfigurationRepository)
        {
            _repository = productConfigurationRepository;
        }

        public async Task<ProductConfiguration> GetAsync(Guid configId)
        {
            return await _repository.GetAsync(configId);
        }

        public async Task<List<ProductConfiguration>> GetAllAsync()
        {
            return await _repository.GetListAsync();
        }

        public async Task<ProductConfiguration> CreateAsync(List<SeparationCategoryReason> separationCategories)
        {
            var configuration = new ProductConfiguration(GuidGenerator.Create())
            {
                SeparationCategoryReasons = separationCategories
            };

            return await _repository.InsertAsync(configuration);
        }

        public async Task<ProductConfiguration> UpdateAsync(Guid configId, List<SeparationCategoryReason> separationCategories)
        {
            var configuration = await _repository.GetAsync(configId);
            // The list is replaced, not merged: categories left out of the argument are gone from
            // the entity, and a null argument leaves it with none.
            configuration.SeparationCategoryReasons = separationCategories;

            return await _repository.UpdateAsync(configuration);
        }
    }
}
