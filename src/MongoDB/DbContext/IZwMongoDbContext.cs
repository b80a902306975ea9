/*
 * ABP MongoDB context contract that exposes the policy setting and product configuration
 * collections, taking its connection string from the name given in ConnectionStringName.
 */
using Volo.Abp.Data;
using Volo.Abp.MongoDB;
using MongoDB.Driver;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext
{
    [ConnectionStringName("ZwProductMasterDb")]
    public interface IZwMongoDbContext : IAbpMongoDbContext
    {
        IMongoCollection<STBPolicySetting> STBPolicySettings { get; }
        IMongoCollection<ProductConfiguration> ProductConfigurations { get; }
    }
}
