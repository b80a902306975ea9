/*
 * Turns incoming separation category requests into domain entities, passes them to the product
 * configuration manager, and maps the manager's result back to DTOs. CreateAsync builds the whole
 * nested tree of categories and reasons itself. It gives every category and every reason a fresh
 * Guid from GuidGenerator and marks each one active, so the input never sets ids or active flags.
 * The read methods and UpdateAsync only forward to the manager and map the result. UpdateAsync
 * takes domain entities rather than DTOs, so ids and flags arrive exactly as the caller built
 * them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Application.AppService;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.ProductConfigurations
{
    public class ProductConfigurationAppService : BaseProductMasterSettingsAppService, IProductConfigurationAppService
    {
        private readonly IProductConfigurationManager _manager;

        public ProductConfigurationAppService(IProductConfigurationManager productConfigurationManager)
        { 
            _manager = productConfigurationManager;
        }

        /// <summary>
        /// An empty input list is not rejected here; it reaches the manager as an empty category
        /// list. Categories keep their input order, and so do the reasons inside each category.
        /// </summary>
        public async Task<ProductConfigurationDto> CreateAsync(List<SeparationCategoryReasonCreateDto> input)
        {
            #region SEPARATION CATEGORY REASON

            List<SeparationCategoryReason> separationCategoryReasons = new List<SeparationCategoryReason>();

            foreach (SeparationCategoryReasonCreateDto separationCategoryReason in input)
            {
                SeparationCategoryReason newSeparationCategoryReason = new SeparationCategoryReason(GuidGenerator.Create());
                newSeparationCategoryReason.Category = separationCategoryReason.Category;
                newSeparationCategoryReason.IsActive = true;

                List<BaseSeparationReason> separationReasons = new List<BaseSeparationReason>();

                foreach (BaseSeparationReasonCreateDto separationReason in separationCategoryReason.SeparationReasons)
                {
                    BaseSeparationReason newSeparationReason = new BaseSeparationReason(GuidGenerator.Create());
                    newSeparationReason.Reason = separationReason.Reason;
                    newSeparationReason.IsActive = true;
                    separationReasons.Add(newSeparationReason);
                }

                // The reason list is attached only after it is fully built, so a category sent
                // with no reasons ends up with an empty list.
                newSeparationCategoryReason.SeparationReasons = separationReasons;
                separationCategoryReasons.Add(newSeparationCategoryReason);
            }

            #endregion

            ProductConfiguration createdConfiguration = await _manager.CreateAsync(separationCategoryReasons);

            return ObjectMapper.Map<ProductConfiguration, ProductConfigurationDto>(createdConfiguration);
        }

        public async Task<List<ProductConfigurationDto>> GetAllAsync()
        {
            List<ProductConfiguration> configurations = await _manager.GetAllAsync();

            return ObjectMapper.Map<List<ProductConfiguration>, List<ProductConfigurationDto>>(configurations);
        }

        public async Task<ProductConfigurationDto> GetAsync(Guid configId)
        {
            ProductConfiguration configuration = await _manager.GetAsync(configId);

            return ObjectMapper.Map<ProductConfiguration, ProductConfigurationDto>(configuration);
        }

        /// <summary>
        /// Nothing is validated or generated here: the entities, with their ids and IsActive
        /// values, go to the manager as given.
        /// </summary>
        public async Task<ProductConfigurationDto> UpdateAsync(Guid configId, List<SeparationCategoryReason> separationCategories)
        {
            ProductConfiguration updatedConfiguration = await _manager.UpdateAsync(configId, separationCategories);

            return ObjectMapper.Map<ProductConfiguration, ProductConfigurationDto>(updatedConfiguration);
        }
    }
}
