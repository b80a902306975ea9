/*
 * Reason output that adds entitlement policies to the id, localized reason, ShortCode and IsActive
 * it inherits from BaseSeparationReasonDto.
 */
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;
using System.Collections.Generic;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons
{
    public class SeparationReasonWithEntitimentsDto : BaseSeparationReasonDto
    {
        public ICollection<EntitlementPolicy> EntitlementPolicies { get; set; }
    }
}
