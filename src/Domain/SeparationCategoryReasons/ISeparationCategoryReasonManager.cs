/*
 * Domain contract for categories within a configuration, one level above
 * IBaseSeparationReasonManager and following the same pattern. Writes take a nullable current user
 * id, and delete and enable/disable take a caller-supplied time. Its signatures match
 * ISeparationCategoryReasonRepository.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons
{
    public interface ISeparationCategoryReasonManager
    {
        Task<SeparationCategoryReason> CreateAsync(Guid configId, SeparationCategoryReason data, Guid? currentUserId);
        Task<SeparationCategoryReason> GetAsync(Guid configId, Guid categoryId);
        Task<List<SeparationCategoryReason>> GetAllAsync(Guid configId);
        Task<SeparationCategoryReason> UpdateAsync(Guid configId, Guid categoryId, SeparationCategoryReason data, Guid? currentUserId);
        Task DeleteAsync(Guid configId, Guid categoryId, Guid? currentUserId, DateTime deletionTime);
        Task<SeparationCategoryReason> EnableDisableAsync(Guid configId, Guid categoryId, bool isActive, Guid? currentUserId, DateTime updatedTime);
    }
}
