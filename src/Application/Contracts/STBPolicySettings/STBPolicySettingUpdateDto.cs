/*
 * Update input for a policy setting, addressed by the policy id passed alongside it. It omits
 * CountryCode, and ISTBPolicySettingsManager.UpdateAsync likewise takes country, name, accrual
 * policies and separation reasons but no country code.
 */
using ZENVELIX.Common.Enums.Shared;
using DTOs = ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.Objects.Shared;
using Volo.Abp.Application.Dtos;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings
{
    public class STBPolicySettingUpdateDto
    {
        public CountryEnum Country { get; set; }
        public Dictionary<string, NameProperty> Name { get; set; }
        public string ShortCode { get; set; }
        public ICollection<AccuralPolicy> BenefitsAccuralPolicies { get; set; }
        public ICollection<DTOs.SeparationReasonDto> SeparationReasons { get; set; }
    }
}
