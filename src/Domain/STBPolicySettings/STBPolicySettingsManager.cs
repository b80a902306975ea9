/*
 * Domain service through which STB policy settings are created, read and updated, with each call
 * passed to the policy repository. Of the two create paths, only the one that takes separate
 * fields asks the repository whether the country already has a policy. If it does, that path
 * refuses with a business exception; otherwise it builds the entity under a new Guid. The other
 * create path stores a prepared entity with no such check. Reads go by id, by country code or by
 * country enum, and updates load by id, overwrite fields and write back.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;
using ZENVELIX.Common.Exceptions;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings
{
    public class STBPolicySettingsManager : DomainService, ISTBPolicySettingsManager
    {
        private readonly ISTBPolicySettingRepository _repository;

        public STBPolicySettingsManager(ISTBPolicySettingRepository sTBPolicySettingRepository)
        {
            _repository = sTBPolicySettingRepository;
        }

        public async Task<STBPolicySetting> CreateAsync(STBPolicySetting setting)
        {
            // No per-country check is made here; the caller's entity, with whatever id it already
            // carries, goes straight to the repository.
            return await _repository.CreateAsync(setting);
        }

        /// <summary>
        /// One policy per country: a second one for the same country is refused.
        /// </summary>
        public async Task<STBPolicySetting> CreateAsync(CountryEnum country, string countryCode, Dictionary<string, NameProperty> Name, string shortCode,
            ICollection<AccuralPolicy> accuralPolicies, ICollection<SeparationReason> separationReasons)
        {
            // The existence check takes only the country enum; the country code plays no part in
            // it.
            if (await _repository.IsExistsAsync(country))
            {
                throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0001_STBSettingsExistsAlreadyForThisCountry);
            }

            var setting = new STBPolicySetting(GuidGenerator.Create())
            {
                Country = country,
                CountryCode = countryCode,
                Name = Name,
                ShortCode = shortCode,
                BenefitsAccuralPolicies = accuralPolicies,
                SeparationReasons = separationReasons
            };

            return await _repository.CreateAsync(setting);
        }

        public async Task<STBPolicySetting> GetAsync(Guid policyId)
        {
            return await _repository.GetAsync(policyId);
        }

        public async Task<STBPolicySetting> GetAsync(string countryCode)
        {
            return await _repository.GetAsync(countryCode);
        }

        public async Task<STBPolicySetting> GetAsync(CountryEnum country)
        {
            return await _repository.GetAsync(country);
        }

        /// <summary>
        /// CountryCode and ShortCode are not parameters, so they keep their stored values; Country
        /// is overwritten without the existence check that creation makes.
        /// </summary>
        public async Task<STBPolicySetting> UpdateAsync(Guid policyId, CountryEnum country, Dictionary<string, NameProperty> Name,
            ICollection<AccuralPolicy> accuralPolicies, ICollection<SeparationReason> separationReasons)
        {
            var setting = await _repository.GetAsync(policyId);
            setting.Country = country;
            setting.Name = Name;
            // Both collections are replaced whole by the given ones, not merged.
            setting.BenefitsAccuralPolicies = accuralPolicies;
            setting.SeparationReasons = separationReasons;

            return await _repository.UpdateAsync(setting);
        }
    }
}
