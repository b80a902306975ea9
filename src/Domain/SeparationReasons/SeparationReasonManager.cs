/*
 * Domain service for reading the separation reasons of STB policies, with each call passed to the
 * reason repository. A single reason is found by country, policy id and reason id. The applicable
 * reasons of a country are found from a map of filter criteria whose values are integers.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons
{
    public class SeparationReasonManager : DomainService, ISeparationReasonManager
    {
        private readonly ISeparationReasonRepository _repository;

        public SeparationReasonManager(ISeparationReasonRepository separationReasonRepository)
        {
            _repository = separationReasonRepository;
        }

        public async Task<List<SeparationReason>> getApplicablePoliciesAsync(CountryEnum country, Dictionary<string, int> filterCriterias)
        {
            return await _repository.getApplicablePoliciesAsync(country, filterCriterias);
        }

        public async Task<SeparationReason> GetAsync(CountryEnum country, Guid policyId, Guid reasonId)
        {
            return await _repository.GetAsync(country, policyId, reasonId);
        }
    }
}
