/*
 * Domain service for the separation categories held inside a product configuration, with every
 * call passed straight to the category repository. Each call names the configuration by id. Every
 * call except listing and creation also names the category by its own id, and creation carries the
 * category itself. Creation, update, deletion and enabling or disabling take the acting user's id,
 * which may be null. Deletion and enabling or disabling also take the time to record, so the
 * caller supplies both the user and the clock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons
{
    public class SeparationCategoryReasonManager : DomainService, ISeparationCategoryReasonManager
    {
        private readonly ISeparationCategoryReasonRepository _repository;

        public SeparationCategoryReasonManager(ISeparationCategoryReasonRepository separationCategoryReasonRepository)
        {
            _repository = separationCategoryReasonRepository;
        }

        public async Task<SeparationCategoryReason> CreateAsync(Guid configId, SeparationCategoryReason data, Guid? currentUserId)
        {
            return await _repository.CreateAsync(configId, data, currentUserId);
        }

        public async Task DeleteAsync(Guid configId, Guid categoryId, Guid? currentUserId, DateTime deletionTime)
        {
            await _repository.DeleteAsync(configId, categoryId, currentUserId, deletionTime);
        }

        public async Task<SeparationCategoryReason> EnableDisableAsync(Guid configId, Guid categoryId, bool isActive, Guid? currentUserId, DateTime updatedTime)
        {
            return await _repository.EnableDisableAsync(configId, categoryId, isActive, currentUserId, updatedTime);
        }

        public async Task<List<SeparationCategoryReason>> GetAllAsync(Guid configId)
        {
            return await _repository.GetAllAsync(configId);
        }

        public async Task<SeparationCategoryReason> GetAsync(Guid configId, Guid categoryId)
        {
            return await _repository.GetAsync(configId, categoryId);
        }

        public async Task<SeparationCategoryReason> UpdateAsync(Guid configId, Guid categoryId, SeparationCategoryReason data, Guid? currentUserId)
        {
            return await _repository.UpdateAsync(configId, categoryId, data, currentUserId);
        }
    }
}
