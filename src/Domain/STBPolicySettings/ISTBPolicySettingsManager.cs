/*
 * Domain contract for policy settings. Creation has two overloads: one takes a ready
 * STBPolicySetting, and the other takes the fields separately, including country code and short
 * code. Update is addressed by policy id and takes country, name, accrual policies and separation
 * reasons, but neither country code nor short code.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings
{
    public interface ISTBPolicySettingsManager
    {
        Task<STBPolicySetting> CreateAsync(STBPolicySetting setting);

        Task<STBPolicySetting> CreateAsync(CountryEnum country, string countryCode, Dictionary<string, NameProperty> Name, string shortCode,
            ICollection<AccuralPolicy> accuralPolicies, ICollection<SeparationReason> separationReasons);

        Task<STBPolicySetting> GetAsync(Guid policyId);
        Task<STBPolicySetting> GetAsync(string countryCode);
        Task<STBPolicySetting> GetAsync(CountryEnum country);

        Task<STBPolicySetting> UpdateAsync(Guid policyId, CountryEnum country, Dictionary<string, NameProperty> Name,
            ICollection<AccuralPolicy> accuralPolicies, ICollection<SeparationReason> separationReasons);
    }
}
