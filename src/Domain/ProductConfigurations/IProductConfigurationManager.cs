/*
 * Domain contract for product configurations: read one by id or read all, and create or update a
 * configuration from a list of SeparationCategoryReason entities. Unlike the category and reason
 * managers, it takes no user id or timestamp.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations
{
    public interface IProductConfigurationManager
    {
        Task<ProductConfiguration> GetAsync(Guid configId);
        Task<List<ProductConfiguration>> GetAllAsync();
        Task<ProductConfiguration> CreateAsync(List<SeparationCategoryReason> separationCategories);
        Task<ProductConfiguration> UpdateAsync(Guid configId, List<SeparationCategoryReason> separationCategories);
    }
}
