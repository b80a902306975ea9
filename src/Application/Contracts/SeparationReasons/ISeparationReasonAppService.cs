/*
 * Read-only contract for separation reasons within a country's policy, both returning reasons with
 * entitlements. One lists reasons matching a contract term and gender filter; the other fetches
 * one reason by policy and reason ids.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons
{
    public interface ISeparationReasonAppService
    {
        Task<List<SeparationReasonWithEntitimentsDto>> getApplicablePoliciesAsync(CountryEnum country, GetSeparationReasonDetailsRequestDto input);

        Task<SeparationReasonWithEntitimentsDto> GetAsync(CountryEnum country, Guid policyId, Guid reasonId);
    }
}
