/*
 * Most detailed reason output: everything in SeparationReasonWithEntitimentsDto plus the
 * Applicability rules attached to the reason.
 */
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons
{
    public class SeparationReasonDto : SeparationReasonWithEntitimentsDto
    {
        public ICollection<Applicability> Applicables { get; set; }
        public SeparationReasonDto() { }
    }
}
