/*
 * Persistence contract with the same two lookups as ISeparationReasonManager: reasons for a
 * country filtered by a string-to-int criteria map, or one reason by policy and reason ids.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons
{
    public interface ISeparationReasonRepository
    {
        Task<List<SeparationReason>> getApplicablePoliciesAsync(CountryEnum country, Dictionary<string, int> filterCriterias);

        Task<SeparationReason> GetAsync(CountryEnum country, Guid policyId, Guid reasonId);
    }
}
