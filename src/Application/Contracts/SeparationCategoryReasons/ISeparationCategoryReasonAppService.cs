/*
 * Contract for separation categories inside one product configuration, keyed by configId and
 * categoryId. It follows the reason-level contract one level up: create, single and list reads,
 * update, delete and an active-flag toggle. Every method except DeleteAsync returns
 * SeparationCategoryReasonDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons
{
    public interface ISeparationCategoryReasonAppService
    {
        Task<SeparationCategoryReasonDto> CreateAsync(Guid configId, SeparationCategoryReasonCreateDto input);
        Task<SeparationCategoryReasonDto> GetAsync(Guid configId, Guid categoryId);
        Task<List<SeparationCategoryReasonDto>> GetAllAsync(Guid configId);
        Task<SeparationCategoryReasonDto> UpdateAsync(Guid configId, Guid categoryId, SeparationCategoryReasonUpdateDto input);
        Task DeleteAsync(Guid configId, Guid categoryId);
        Task<SeparationCategoryReasonDto> EnableDisableAsync(Guid configId, Guid categoryId, bool isActive);
    }
}
