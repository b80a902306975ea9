/*
 * Application contract for separation reasons addressed by configuration id and category id, plus
 * reason id for single items. Every method except DeleteAsync returns BaseSeparationReasonDto.
 * EnableDisableAsync toggles the active flag, while create and update in
 * BaseSeparationReasonAppService pass IsActive as true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base
{
    public interface IBaseSeparationReasonAppService
    {
        Task<BaseSeparationReasonDto> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReasonCreateDto input);
        Task<BaseSeparationReasonDto> GetAsync(Guid configId, Guid categoryId, Guid reasonId);
        Task<List<BaseSeparationReasonDto>> GetAllAsync(Guid configId, Guid categoryId);
        Task<BaseSeparationReasonDto> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReasonUpdateDto input);
        Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId);
        Task<BaseSeparationReasonDto> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive);
    }
}
