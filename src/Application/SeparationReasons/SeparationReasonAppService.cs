/*
 * Looks up separation reasons for a country through the separation reason manager and maps them to
 * SeparationReasonWithEntitimentsDto. getApplicablePoliciesAsync turns the request into a
 * dictionary that maps an enum type name to its integer value, and passes that dictionary to the
 * manager along with the country.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.ObjectMapping;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.ProductMasterSettings.Application.AppService;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationReasons;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;


namespace ZENVELIX.Common.ProductMasterSettings.Application.SeparationReasons
{
    public class SeparationReasonAppService : BaseProductMasterSettingsAppService,ISeparationReasonAppService
    {
        private readonly ISeparationReasonManager _manager;

        public SeparationReasonAppService(ISeparationReasonManager separationReasonManager)
        {
            _manager = separationReasonManager;
        }

        public async Task<List<SeparationReasonWithEntitimentsDto>> getApplicablePoliciesAsync(CountryEnum country, GetSeparationReasonDetailsRequestDto input)
        {
            Dictionary<string, int> applicabilities = new Dictionary<string, int>();
            applicabilities.Add("GenderEnum", (int)input.Gender);
            // Gender is always added, even at its default value, but ContractTerm is added only
            // when it differs from its default. For example, a request with the default contract
            // term gives a dictionary that holds only the GenderEnum entry.
            if (input.ContractTerm != default)
            {
                applicabilities.Add("ContractTermEnum", (int)input.ContractTerm);
            }

            List<SeparationReason> separationReasons = await _manager.getApplicablePoliciesAsync(country, applicabilities);

            return ObjectMapper.Map<List<SeparationReason>, List<SeparationReasonWithEntitimentsDto>>(separationReasons);
        }

        public async Task<SeparationReasonWithEntitimentsDto> GetAsync(CountryEnum country, Guid policyId, Guid reasonId)
        {
            SeparationReason reason = await _manager.GetAsync(country, policyId, reasonId);
            return ObjectMapper.Map<SeparationReason, SeparationReasonWithEntitimentsDto>(reason);
        }
    }
}
