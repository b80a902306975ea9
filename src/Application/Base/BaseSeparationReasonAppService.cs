/*
 * Application service for separation reasons that sit under a product configuration and a
 * category. Each method passes the configuration and category ids to IBaseSeparationReasonManager,
 * adding the current user id where needed. It then maps the returned entity to
 * BaseSeparationReasonDto. Create and update build a new BaseSeparationReason from the input's
 * localized Reason with IsActive set to true. Only EnableDisableAsync sets the active flag from a
 * caller value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Application.AppService;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Base
{
    public class BaseSeparationReasonAppService : BaseProductMasterSettingsAppService,
        IBaseSeparationReasonAppService
    {
        private readonly IBaseSeparationReasonManager _manager;

        public BaseSeparationReasonAppService(IBaseSeparationReasonManager separationReasonManager)
        {
            _manager = separationReasonManager;
        }

        public async Task<BaseSeparationReasonDto> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReasonCreateDto input)
        {
            // The id is generated here, before the manager is called, and the new reason starts
            // active.
            var baseSR = new BaseSeparationReason(GuidGenerator.Create())
            {
                Reason = input.Reason,
                IsActive = true
            };

            // CurrentUser.Id is a nullable Guid and is null when no user is authenticated.
            var data = await _manager.CreateAsync(configId, categoryId, baseSR, CurrentUser.Id);

            return ObjectMapper.Map<BaseSeparationReason, BaseSeparationReasonDto>(data);
        }

        public async Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId)
        {
            // The deletion time is taken as UTC now at this layer and handed down, rather than
            // chosen by the manager.
            await _manager.DeleteAsync(configId, categoryId, reasonId, CurrentUser.Id, DateTime.UtcNow);
        }

        public async Task<BaseSeparationReasonDto> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive)
        {
            var data = await _manager.EnableDisableAsync(configId, categoryId, reasonId, isActive, CurrentUser.Id, DateTime.UtcNow);

            return ObjectMapper.Map<BaseSeparationReason, BaseSeparationReasonDto>(data);
        }
        public async Task<List<BaseSeparationReasonDto>> GetAllAsync(Guid configId, Guid categoryId)
        {
            var data = await _manager.GetAllAsync(configId, categoryId);

            return ObjectMapper.Map<List<BaseSeparationReason>, List<BaseSeparationReasonDto>>(data);
        }

        public async Task<BaseSeparationReasonDto> GetAsync(Guid configId, Guid categoryId, Guid reasonId)
        {
            var data = await _manager.GetAsync(configId, categoryId, reasonId);

            return ObjectMapper.Map<BaseSeparationReason, BaseSeparationReasonDto>(data);
        }

        public async Task<BaseSeparationReasonDto> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReasonUpdateDto input)
        {
            // The route's reasonId becomes the entity id, and input.Id is not read. IsActive is
            // set to true in the object handed to the manager.
            var baseSR = new BaseSeparationReason(reasonId)
            {
                Reason = input.Reason,
                IsActive = true
            };

            var data = await _manager.UpdateAsync(configId, categoryId, reasonId, baseSR, CurrentUser.Id);

            return ObjectMapper.Map<BaseSeparationReason, BaseSeparationReasonDto>(data);
        }
    }
}
