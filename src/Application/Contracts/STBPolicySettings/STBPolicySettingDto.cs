/*
 * Output for a policy setting, mapped both ways with STBPolicySetting in
 * ApplicationAutoMapperProfile. It has the create input's fields plus the Guid id. Accrual
 * policies stay domain-shared AccuralPolicy objects, while separation reasons use the full
 * SeparationReasonDto with applicability and entitlements.
 */
using ZENVELIX.Common.Enums.Shared;
using DTOs = ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.Objects.Shared;
using Volo.Abp.Application.Dtos;
using System;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.STBPolicySettings
{
    public class STBPolicySettingDto : EntityDto<Guid>
    {
        public CountryEnum Country { get; set; }
        public string CountryCode { get; set; }
        public Dictionary<string, NameProperty> Name { get; set; }
        public string ShortCode { get; set; }
        public ICollection<AccuralPolicy> BenefitsAccuralPolicies { get; set; }
        public ICollection<DTOs.SeparationReasonDto> SeparationReasons { get; set; }
    }
}
