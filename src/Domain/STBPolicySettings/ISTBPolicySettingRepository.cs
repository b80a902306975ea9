/*
 * Repository for policy settings that extends ABP's IRepository keyed by Guid. It adds single and
 * batch create, an existence check by CountryEnum, and lookups by policy id, country code or
 * country.
 */
using ZENVELIX.Common.Enums.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings
{
    public interface ISTBPolicySettingRepository: IRepository<STBPolicySetting, Guid>
    {
        Task<STBPolicySetting> CreateAsync(STBPolicySetting entity);
        Task<List<STBPolicySetting>> CreateManyAsync(List<STBPolicySetting> entity);
        Task<bool> IsExistsAsync(CountryEnum country);
        Task<STBPolicySetting> GetAsync(Guid policyId);
        Task<STBPolicySetting> GetAsync(string countryCode);
        Task<STBPolicySetting> GetAsync(CountryEnum country);
    }
}
