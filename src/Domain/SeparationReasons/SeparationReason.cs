/*
 * Separation reason as used inside an STB policy: the base reason fields plus the rules saying
 * whom it applies to and its entitlement bands.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons
{
    public class SeparationReason : BaseSeparationReason
    {
        public ICollection<Applicability> Applicables { get; set; }
        public ICollection<EntitlementPolicy> EntitlementPolicies { get; set; }

        protected SeparationReason() { }

        public SeparationReason(Guid id) : base(id) { }
    }
}
