/*
 * Top-level module that pulls in the application, Autofac and MongoDB modules and sets the default
 * transaction behavior for ABP units of work.
 */
using Microsoft.Extensions.DependencyInjection;
using ZENVELIX.Common.ProductMasterSettings.Application;
using ZENVELIX.Common.ProductMasterSettings.Domain;
using ZENVELIX.Common.ProductMasterSettings.MongoDB;
using Volo.Abp.Autofac;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;
using Volo.Abp.Uow;

namespace ZENVELIX.Common.ProductMasterSettings;

[DependsOn(
    typeof(ProductMasterSettingsLibApplicationModule),
    typeof(AbpAutofacModule),
    typeof(ProductMasterSettingsLibMongoDbModule)
    )]
public class ProductMasterSettingsLibHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Disabled replaces ABP's automatic choice, which would otherwise make units of work for
        // non-GET requests transactional.
        Configure<AbpUnitOfWorkDefaultOptions>(options => { options.TransactionBehavior = UnitOfWorkTransactionBehavior.Disabled; });
    }

}
