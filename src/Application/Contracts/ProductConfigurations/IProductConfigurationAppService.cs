/*
 * Contract for product configurations, each holding separation categories. Create takes only
 * category create inputs, with no id. UpdateAsync takes the configuration id and domain
 * SeparationCategoryReason entities directly rather than DTOs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations
{
    public interface IProductConfigurationAppService
    {
        Task<ProductConfigurationDto> GetAsync(Guid configId);
        Task<List<ProductConfigurationDto>> GetAllAsync();
        Task<ProductConfigurationDto> CreateAsync(List<SeparationCategoryReasonCreateDto> input);
        Task<ProductConfigurationDto> UpdateAsync(Guid configId, List<SeparationCategoryReason> separationCategories);
    }
}
