/*
 * MongoDB context for the library that exposes STB policy settings and product configurations as
 * collections; its attribute makes the connection come from the ZwProductMasterDb connection
 * string.
 */
using Volo.Abp.Data;
using Volo.Abp.MongoDB;
using MongoDB.Driver;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext
{
    [ConnectionStringName("ZwProductMasterDb")]
    public class ZwMongoDbContext : AbpMongoDbContext, IZwMongoDbContext
    {
        public IMongoCollection<STBPolicySetting> STBPolicySettings => Collection<STBPolicySetting>();
        public IMongoCollection<ProductConfiguration> ProductConfigurations => Collection<ProductConfiguration>();
    }
}
