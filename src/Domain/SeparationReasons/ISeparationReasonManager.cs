/*
 * Domain lookup of separation reasons by country: a filtered list whose criteria arrive as string
 * keys with int values, or one reason by policy and reason ids.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons
{
    public interface ISeparationReasonManager
    {
        Task<List<SeparationReason>> getApplicablePoliciesAsync(CountryEnum country, Dictionary<string, int> filterCriterias);

        Task<SeparationReason> GetAsync(CountryEnum country, Guid policyId, Guid reasonId);
    }
}
