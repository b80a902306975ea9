/*
 * Domain contract that BaseSeparationReasonAppService calls for reasons under a configuration and
 * category. Writes take a nullable current user id. Delete and enable/disable also take a
 * caller-supplied timestamp, which the app service sets to UTC now. Its signatures match
 * IBaseSeparationReasonRepository one for one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Base
{
    public interface IBaseSeparationReasonManager
    {
        Task<BaseSeparationReason> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReason data, Guid? currentUserId);
        Task<BaseSeparationReason> GetAsync(Guid configId, Guid categoryId, Guid reasonId);
        Task<List<BaseSeparationReason>> GetAllAsync(Guid configId, Guid categoryId);
        Task<BaseSeparationReason> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReason data, Guid? currentUserId);
        Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId, Guid? currentUserId, DateTime deletionTime);
        Task<BaseSeparationReason> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive, Guid? currentUserId, DateTime updatedTime);
    }
}
