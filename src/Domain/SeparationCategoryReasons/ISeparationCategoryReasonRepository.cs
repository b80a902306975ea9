/*
 * Persistence contract for categories stored inside a configuration, matching
 * ISeparationCategoryReasonManager method for method. It is not an ABP IRepository, so all reads
 * and writes go through these calls addressed by configId and categoryId.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons
{
    public interface ISeparationCategoryReasonRepository
    {
        Task<SeparationCategoryReason> CreateAsync(Guid configId, SeparationCategoryReason data, Guid? currentUserId);
        Task<SeparationCategoryReason> GetAsync(Guid configId, Guid categoryId);
        Task<List<SeparationCategoryReason>> GetAllAsync(Guid configId);
        Task<SeparationCategoryReason> UpdateAsync(Guid configId, Guid categoryId, SeparationCategoryReason data, Guid? currentUserId);
        Task DeleteAsync(Guid configId, Guid categoryId, Guid? currentUserId, DateTime deletionTime);
        Task<SeparationCategoryReason> EnableDisableAsync(Guid configId, Guid categoryId, bool isActive, Guid? currentUserId, DateTime updatedTime);
    }
}
