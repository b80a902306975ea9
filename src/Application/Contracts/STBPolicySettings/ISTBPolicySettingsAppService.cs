/*
 * Contract for STB policy settings: one create, one update by policy id, and three lookups that
 * find a single setting by policy id, country code string or CountryEnum.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Threading.Tasks;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings
{
    public interface ISTBPolicySettingsAppService
    {
        Task<STBPolicySettingDto> CreateAsync(STBPolicySettingCreateDto policy);

        Task<STBPolicySettingDto> GetAsync(Guid policyId);
        Task<STBPolicySettingDto> GetAsync(string countryCode);
        Task<STBPolicySettingDto> GetAsync(CountryEnum country);

        Task<STBPolicySettingDto> UpdateAsync(Guid policyId, STBPolicySettingUpdateDto policy);
    }
}
