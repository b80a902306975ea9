/*
 * Persistence contract for reasons stored under a configuration and category, with the same six
 * methods and parameters as IBaseSeparationReasonManager. It does not extend ABP's IRepository, so
 * every operation is one declared here, addressed by the configId and categoryId pair.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Base
{
    public interface IBaseSeparationReasonRepository
    {
        Task<BaseSeparationReason> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReason data, Guid? currentUserId);
        Task<BaseSeparationReason> GetAsync(Guid configId, Guid categoryId, Guid reasonId);
        Task<List<BaseSeparationReason>> GetAllAsync(Guid configId, Guid categoryId);
        Task<BaseSeparationReason> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReason data, Guid? currentUserId);
        Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId, Guid? currentUserId, DateTime deletionTime);
        Task<BaseSeparationReason> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive, Guid? currentUserId, DateTime updatedTime);
    }
}
