/*
 * Domain service for separation reasons nested under a category of a product configuration. Every
 * method forwards its arguments unchanged to the repository and returns the repository's result,
 * so lookups, saving and any checks happen in the repository. A reason is addressed by configId,
 * categoryId and reasonId together. Delete and enable/disable take the acting user and the time
 * from the caller instead of reading them here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Base
{
    public class BaseSeparationReasonManager : DomainService, IBaseSeparationReasonManager
    {
        private readonly IBaseSeparationReasonRepository _repository;

        public BaseSeparationReasonManager(IBaseSeparationReasonRepository baseSeparationReasonRepository)
        {
            _repository = baseSeparationReasonRepository;
        }

        public async Task<BaseSeparationReason> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReason data, Guid? currentUserId)
        {
            return await _repository.CreateAsync(configId, categoryId, data, currentUserId);
        }

        public async Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId, Guid? currentUserId, DateTime deletionTime)
        {
            await _repository.DeleteAsync(configId, categoryId, reasonId, currentUserId, deletionTime);
        }

        public async Task<BaseSeparationReason> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive, Guid? currentUserId, DateTime updatedTime)
        {
            return await _repository.EnableDisableAsync(configId, categoryId, reasonId, isActive, currentUserId, updatedTime);
        }

        public async Task<List<BaseSeparationReason>> GetAllAsync(Guid configId, Guid categoryId)
        {
            return await _repository.GetAllAsync(configId, categoryId);
        }

        public async Task<BaseSeparationReason> GetAsync(Guid configId, Guid categoryId, Guid reasonId)
        {
            return await _repository.GetAsync(configId, categoryId, reasonId);
        }

        /// <summary>
        /// The repository task is returned without an await. Callers that await it get the same
        /// result, but this method does not appear in the stack trace of an exception.
        /// </summary>
        public Task<BaseSeparationReason> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReason data, Guid? currentUserId)
        {
            return _repository.UpdateAsync(configId, categoryId, reasonId, data, currentUserId);
        }
    }
}
