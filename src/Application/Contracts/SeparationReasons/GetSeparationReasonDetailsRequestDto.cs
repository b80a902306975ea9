/*
 * Filter input for applicable separation reasons: a contract term and a gender, both enums from
 * the shared enums library.
 */
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings;
using ZENVELIX.Common.Enums.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons
{
    public class GetSeparationReasonDetailsRequestDto
    {
        public ContractTermEnum ContractTerm { get; set; }
        public GenderEnum Gender { get; set; }
    }
}
