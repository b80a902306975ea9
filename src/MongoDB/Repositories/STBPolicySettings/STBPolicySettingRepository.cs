/*
 * Reads and writes STBPolicySetting documents directly on the ZwMongoDbContext collection, not
 * through the base repository's insert and get helpers. Each lookup fetches the collection and
 * skips documents whose IsDeleted flag is set. It then takes the first match by id, country code
 * or country enum. The Get overloads turn a miss into a CustomBusinessException, while
 * IsExistsAsync reports it as false.
 */
using MongoDB.Driver;
using ZENVELIX.Common.Enums.Shared;
using ZENVELIX.Common.Exceptions;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Exceptions;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.STBPolicySettings;

public class STBPolicySettingRepository:MongoDbRepository<ZwMongoDbContext,STBPolicySetting,Guid>,ISTBPolicySettingRepository
{
    public STBPolicySettingRepository(IMongoDbContextProvider<ZwMongoDbContext> contextProvider) : base(contextProvider)
    {
    }

    /// <summary>
    /// Returns the same instance the caller passed in once the insert completes.
    /// </summary>
    public async Task<STBPolicySetting> CreateAsync(STBPolicySetting entity)
    {
        var collection=await GetCollectionAsync();
        await collection.InsertOneAsync(entity);
        return entity;
    }
    /// <summary>
    /// Inserts all documents with one driver call and returns the caller's list.
    /// </summary>
    public async Task<List<STBPolicySetting>> CreateManyAsync(List<STBPolicySetting> entity)
    {
        var collection = await GetCollectionAsync();
        
        await collection.InsertManyAsync(entity);
        return entity;
    }

    public async Task<STBPolicySetting> GetAsync(Guid policyId)
    {
        // The soft-delete filter is written out because the query goes straight to the collection.
        // If several documents match, only the first is returned.
        var stbPolicySetting=(await GetCollectionAsync()).AsQueryable().Where(x => x.Id == policyId && x.IsDeleted==false).FirstOrDefault();
        if(stbPolicySetting==null)
        {
            // Every Get overload raises this same STBPolicySettings_Er0002 code, so a caller
            // cannot tell from the code which key was missing.
            throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry);
        }

        return stbPolicySetting;
    }

    /// <summary>
    /// The country code is compared as given, with no trimming or case change.
    /// </summary>
    public async Task<STBPolicySetting> GetAsync(string countryCode)
    {
        var stbPolicySetting=(await GetCollectionAsync()).AsQueryable().Where(x => x.CountryCode == countryCode && x.IsDeleted==false).FirstOrDefault();
        if(stbPolicySetting==null)
        {
            throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry);
        }

        return stbPolicySetting;
    }
    public async Task<STBPolicySetting> GetAsync(CountryEnum country)
    {
        var stbPolicySetting=(await GetCollectionAsync()).AsQueryable().Where(x => x.Country == country && x.IsDeleted==false).FirstOrDefault();
        if(stbPolicySetting==null)
        {
            throw new CustomBusinessException(ExceptionCodes.STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry);
        }

        return stbPolicySetting;
    }
    /// <summary>
    /// Uses the same filter as GetAsync(CountryEnum), but a missing document yields false instead
    /// of an exception.
    /// </summary>
    public async Task<bool> IsExistsAsync(CountryEnum country)
    {
        var stbPolicySetting=(await GetCollectionAsync()).AsQueryable().Where(x => x.Country == country && x.IsDeleted==false).FirstOrDefault();
        
        return stbPolicySetting!=null;
    }
}
