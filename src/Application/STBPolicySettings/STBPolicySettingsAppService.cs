/*
 * Maps STB policy setting requests to calls on the STB policy settings manager and maps the
 * returned entities to STBPolicySettingDto. Create and update first reject a null or empty
 * separation reason list with a business exception. They then copy each reason into a
 * SeparationReason entity, and they differ only in how reason ids are chosen. Lookups can go by
 * policy id, by country code or by country enum, and each one forwards straight to the matching
 * manager overload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.Application.AppService;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Application.STBPolicySettings
{
    public class STBPolicySettingsAppService : BaseProductMasterSettingsAppService,ISTBPolicySettingsAppService
    {
        private readonly ISTBPolicySettingsManager _sTBPolicySettingsManager;

        public STBPolicySettingsAppService(ISTBPolicySettingsManager sTBPolicySettingsManager)
        {
            _sTBPolicySettingsManager = sTBPolicySettingsManager;
        }

        public async Task<STBPolicySettingDto> CreateAsync(STBPolicySettingCreateDto policy)
        {
            // A null list and an empty list are treated alike: both throw with code
            // STBPolicySettings_Er0003, and the request never reaches the manager.
            if (policy.SeparationReasons == null || policy.SeparationReasons.Count == 0)
            {
                throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0003_SeparationReasonListWasEmpty);
            }

            List<SeparationReason> separationReasons = new List<SeparationReason>();
            // Reasons keep the request's order; each reason gets a new Guid, so ids are not carried
            // over from the input.
            foreach (var x in policy.SeparationReasons)
            {
                SeparationReason reason = new SeparationReason(GuidGenerator.Create())
                {
                    Applicables = x.Applicables,
                    EntitlementPolicies = x.EntitlementPolicies,
                    IsActive = x.IsActive,
                    Reason = x.Reason,
                    ShortCode = x.ShortCode
                };
                separationReasons.Add(reason);
            }

            // Country, CountryCode, Name, ShortCode and the accrual policies go to the manager as
            // sent; only the reasons are rebuilt here.
            STBPolicySetting createdSTBSettings = await _sTBPolicySettingsManager
                .CreateAsync(policy.Country, policy.CountryCode, policy.Name, policy.ShortCode, policy.BenefitsAccuralPolicies, separationReasons);

            return ObjectMapper.Map<STBPolicySetting, STBPolicySettingDto>(createdSTBSettings);
        }

        /// <summary>
        /// Each GetAsync overload maps whatever the manager returns; the manager decides what
        /// happens when nothing matches.
        /// </summary>
        public async Task<STBPolicySettingDto> GetAsync(Guid policyId)
        {
            var settings = await _sTBPolicySettingsManager.GetAsync(policyId);

            return ObjectMapper.Map<STBPolicySetting, STBPolicySettingDto>(settings);
        }

        public async Task<STBPolicySettingDto> GetAsync(string countryCode)
        {
            var settings = await _sTBPolicySettingsManager.GetAsync(countryCode);

            return ObjectMapper.Map<STBPolicySetting, STBPolicySettingDto>(settings);
        }

        public async Task<STBPolicySettingDto> GetAsync(CountryEnum country)
        {
            var settings = await _sTBPolicySettingsManager.GetAsync(country);

            return ObjectMapper.Map<STBPolicySetting, STBPolicySettingDto>(settings);
        }

        /// <summary>
        /// Same empty-list guard and error code as CreateAsync.
        /// </summary>
        public async Task<STBPolicySettingDto> UpdateAsync(Guid policyId, STBPolicySettingUpdateDto policy)
        {
            if (policy.SeparationReasons == null || policy.SeparationReasons.Count == 0)
            {
                throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0003_SeparationReasonListWasEmpty);
            }

            List<SeparationReason> separationReasons = new List<SeparationReason>();
            // Reasons keep the ids sent by the client, so existing reason ids survive the update;
            // only a reason sent without an id gets a new Guid. The request's order is kept.
            foreach (var x in policy.SeparationReasons)
            {
                // For example, if a request has one reason with a known Guid and one with
                // Guid.Empty, the first keeps its id and the second gets a new one.
                SeparationReason reason = new SeparationReason(x.Id == Guid.Empty ? GuidGenerator.Create() : x.Id)
                {
                    Applicables = x.Applicables,
                    EntitlementPolicies = x.EntitlementPolicies,
                    IsActive = x.IsActive,
                    Reason = x.Reason,
                    ShortCode = x.ShortCode
                };
                separationReasons.Add(reason);
            }

            // Unlike CreateAsync, this call does not pass CountryCode or the policy ShortCode, so
            // an update through it leaves those two values out.
            STBPolicySetting updatedSTBSettings = await _sTBPolicySettingsManager.UpdateAsync(policyId, policy.Country, policy.Name, policy.BenefitsAccuralPolicies, separationReasons);

            return ObjectMapper.Map<STBPolicySetting, STBPolicySettingDto>(updatedSTBSettings);
        }
    }
}
