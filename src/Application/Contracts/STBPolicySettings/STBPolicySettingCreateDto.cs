/*
 * Input for creating a policy setting, carrying both a CountryEnum and a country code string, a
 * localized Name, ShortCode, accrual policies and separation reasons. The DTOs alias points
 * SeparationReasons at the application-layer SeparationReasonDto rather than a domain type.
 */
using ZENVELIX.Common.Enums.Shared;
using DTOs = ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;
using System.Collections.Generic;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings
{
    public class STBPolicySettingCreateDto
    {
        public CountryEnum Country { get; set; }
        public string CountryCode { get; set; }
        public Dictionary<string, NameProperty> Name { get; set; }
        public string ShortCode { get; set; }
        public ICollection<AccuralPolicy> BenefitsAccuralPolicies { get; set; }
        public ICollection<DTOs.SeparationReasonDto> SeparationReasons { get; set; }
    }
}
