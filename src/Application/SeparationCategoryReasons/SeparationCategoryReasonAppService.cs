/*
 * Handles separation categories inside one product configuration. Every call names the
 * configuration by configId and is forwarded to the separation category reason manager, and the
 * results are mapped to DTOs. Create and update build the category and its reasons as entities
 * here and set IsActive to true on all of them. Within this service, only EnableDisableAsync turns
 * a category on or off. Writes pass CurrentUser.Id, which may be null, and delete and
 * enable/disable also pass DateTime.UtcNow as the time of the change.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Application.AppService;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.SeparationCategoryReasons
{
    public class SeparationCategoryReasonAppService : BaseProductMasterSettingsAppService, ISeparationCategoryReasonAppService
    {
        private readonly ISeparationCategoryReasonManager _manager;

        public SeparationCategoryReasonAppService(ISeparationCategoryReasonManager separationCategoryReasonManager)
        {
            _manager = separationCategoryReasonManager;
        }

        /// <summary>
        /// The category and each of its reasons get new Guids from GuidGenerator, so all ids are
        /// generated here.
        /// </summary>
        public async Task<SeparationCategoryReasonDto> CreateAsync(Guid configId, SeparationCategoryReasonCreateDto input) 
        {
            List<BaseSeparationReason> separationReasons= new List<BaseSeparationReason>();

            foreach (BaseSeparationReasonCreateDto separationReason in input.SeparationReasons)
            {
                separationReasons.Add(new BaseSeparationReason(GuidGenerator.Create())
                {
                    Reason =  separationReason.Reason,
                    IsActive = true
                });
            }

            SeparationCategoryReason separationCategoryReason = new SeparationCategoryReason(GuidGenerator.Create())
            {
                Category = input.Category,
                IsActive = true,
                SeparationReasons = separationReasons
            };

            // CurrentUser.Id is handed over as the acting user; it is null when no user is signed
            // in.
            SeparationCategoryReason createdReason = await _manager.CreateAsync(configId, separationCategoryReason, CurrentUser.Id);

            return ObjectMapper.Map<SeparationCategoryReason, SeparationCategoryReasonDto>(createdReason);
        }

        public async Task DeleteAsync(Guid configId, Guid categoryId)
        {
            await _manager.DeleteAsync(configId, categoryId,CurrentUser.Id, DateTime.UtcNow);
        }

        public async Task<SeparationCategoryReasonDto> EnableDisableAsync(Guid configId, Guid categoryId, bool isActive)
        {
            SeparationCategoryReason updatedReason = await _manager.EnableDisableAsync(configId, categoryId, isActive, CurrentUser.Id, DateTime.UtcNow);

            return ObjectMapper.Map<SeparationCategoryReason, SeparationCategoryReasonDto>(updatedReason);
        }

        public async Task<List<SeparationCategoryReasonDto>> GetAllAsync(Guid configId)
        {
            List<SeparationCategoryReason> reasons = await _manager.GetAllAsync(configId);

            return ObjectMapper.Map<List<SeparationCategoryReason>, List<SeparationCategoryReasonDto>>(reasons);
        }

        public async Task<SeparationCategoryReasonDto> GetAsync(Guid configId, Guid categoryId)
        {
            SeparationCategoryReason reason = await _manager.GetAsync(configId, categoryId);

            return ObjectMapper.Map<SeparationCategoryReason, SeparationCategoryReasonDto>(reason);
        }

        /// <summary>
        /// Reason ids are taken from the request, so reasons that already exist keep their ids.
        /// Unlike the STB policy update, no new Guid is made for a reason whose id is Guid.Empty.
        /// </summary>
        public async Task<SeparationCategoryReasonDto> UpdateAsync(Guid configId, Guid categoryId, SeparationCategoryReasonUpdateDto input)
        {
            List<BaseSeparationReason> separationReasons = new List<BaseSeparationReason>();

            foreach (BaseSeparationReasonUpdateDto separationReason in input.SeparationReasons)
            {
                separationReasons.Add(new BaseSeparationReason(separationReason.Id)
                {
                    Reason = separationReason.Reason,
                    IsActive = true
                });
            }

            // The entity takes its id from the categoryId argument, and the same categoryId is
            // also passed to the manager on its own.
            SeparationCategoryReason separationCategoryReason = new SeparationCategoryReason(categoryId)
            {
                Category = input.Category,
                IsActive = true,
                SeparationReasons = separationReasons
            };

            // No timestamp is passed here, unlike DeleteAsync and EnableDisableAsync.
            SeparationCategoryReason updatedReason = await _manager.UpdateAsync(configId, categoryId, separationCategoryReason, CurrentUser.Id);
            
            return ObjectMapper.Map<SeparationCategoryReason, SeparationCategoryReasonDto>(updatedReason);
        }
    }
}
