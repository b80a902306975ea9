/*
 * Registers ZwMongoDbContext with ABP's MongoDB integration and binds STBPolicySetting to the
 * custom STBPolicySettingRepository instead of a generic one; the DependsOn list makes ABP
 * configure the MongoDB and domain modules before this one.
 */
using Microsoft.Extensions.DependencyInjection;
using ZENVELIX.Common.ProductMasterSettings.Domain.STBPolicySettings;
using ZENVELIX.Common.ProductMasterSettings.Domain;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.STBPolicySettings;
using Volo.Abp.Authorization;
using Volo.Abp.Modularity;
using Volo.Abp.MongoDB;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB;

[DependsOn(
    typeof(AbpMongoDbModule),
    typeof(ProductMasterSettingsLibDomainModule)
    )]
public class ProductMasterSettingsLibMongoDbModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddMongoDbContext<ZwMongoDbContext>(options =>
        {
            // Passing true also creates default repositories for entities that are not aggregate
            // roots.
            options.AddDefaultRepositories(true);
            options.AddRepository<STBPolicySetting, STBPolicySettingRepository>();
        });
    }

}
