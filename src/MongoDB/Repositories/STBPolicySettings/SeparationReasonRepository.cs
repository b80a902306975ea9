/*
 * Queries the separation reasons embedded in STBPolicySetting documents on the same collection the
 * policy repository uses. getApplicablePoliciesAsync loads a country's non-deleted policies,
 * flattens their reasons in memory and keeps each reason matching any one filter pair. GetAsync
 * narrows to one policy of a country and returns one reason by id, or throws a
 * CustomBusinessException.
 */
using MongoDB.Driver;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationReasons;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.STBPolicySettings;

public class SeparationReasonRepository:MongoDbRepository<ZwMongoDbContext,STBPolicySetting,Guid>,ISeparationReasonRepository
{
    public SeparationReasonRepository(IMongoDbContextProvider<ZwMongoDbContext> contextProvider) : base(contextProvider)
    {
    }

    public async Task<List<SeparationReason>> getApplicablePoliciesAsync(CountryEnum country,
        Dictionary<string, int> filterCriterias)
    {
       // Only the country and IsDeleted filter runs in the database; after AsEnumerable the rest
       // runs in memory. Example: criteria {A:1, B:2} keep a reason whose Applicables hold only
       // Type A with Value 1, because one matching pair is enough. An empty dictionary keeps
       // nothing.
       return (await GetCollectionAsync()).AsQueryable().Where(x=>x.Country==country && x.IsDeleted==false).AsEnumerable()
            .SelectMany(x=>x.SeparationReasons).Where(x=>filterCriterias.Any(criteria=>x.Applicables.Any(applicable=>applicable.Type==criteria.Key && applicable.Value==criteria.Value))).ToList();
    }
    /// <summary>
    /// Unlike the query above, this predicate needs every criterion to match. It rejects a reason
    /// whose name under langKey differs from reason, but a reason with no entry for langKey passes
    /// the name check.
    /// </summary>
    private  Func<SeparationReason, bool> buildFilteredExpression(string langKey,string reason,Dictionary<string,int> filterCriteria)
    {
        return new Func<SeparationReason, bool>(x =>
        {
            if(x.Reason.ContainsKey(langKey) && x.Reason[langKey].Name!=reason)
            {
                return false;
            }
            foreach (var criteria in filterCriteria)
            {
                if (!x.Applicables.Any(y => y.Type == criteria.Key && y.Value == criteria.Value))
                {
                    return false;
                }
            }

            return true;
        });
    }
    public async Task<SeparationReason> GetAsync(CountryEnum country, Guid policyId, Guid reasonId)
    {
        // Both country and policy id must match, so a policy id from another country also ends in
        // the exception.
        var reason = (await GetCollectionAsync()).AsQueryable().Where(x => x.Country == country && x.Id == policyId && x.IsDeleted==false)
            .SelectMany(x => x.SeparationReasons).Where(x=>x.Id==reasonId).FirstOrDefault();
        if (reason==null)
        {
            throw new CustomBusinessException("STBPolicySettings_Couldn't find this Separation Reason");
        }
        return reason;
    }
}
