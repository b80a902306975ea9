/*
 * Aggregate root for a country's STB policy. It holds the country as an enum and as a code, a name
 * per language, a short code, the benefit accrual bands and the separation reasons with their
 * applicability and entitlement rules. It carries ABP's full audit and soft-delete fields and a
 * Guid key.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings
{
    public class STBPolicySetting : FullAuditedAggregateRoot<Guid>
    {
        public CountryEnum Country { get; set; }
        public string CountryCode { get; set; }
        public Dictionary<string, NameProperty> Name { get; set; }
        public string ShortCode { get; set; }
        public ICollection<AccuralPolicy> BenefitsAccuralPolicies { get; set; }
        public ICollection<SeparationReason> SeparationReasons { get; set; }

        protected STBPolicySetting() { }

        public STBPolicySetting(Guid id) : base(id) { }
    }
}
