/*
 * Registers the application layer with ABP. It pulls in the AutoMapper, domain and DDD application
 * modules and makes AutoMapper the object mapper behind ObjectMapper in the app services. The
 * AutoMapper profiles in this assembly are added with validation turned off, so unmapped members
 * do not fail at startup.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;
using ZENVELIX.Common.ProductMasterSettings.Application.AutoMapper;
using ZENVELIX.Common.ProductMasterSettings.Domain;

namespace ZENVELIX.Common.ProductMasterSettings.Application
{
    [DependsOn(
        typeof(AbpAutoMapperModule),
        typeof(ProductMasterSettingsLibDomainModule),
        typeof(AbpDddApplicationModule),
        typeof(AbpDddApplicationContractsModule)
        )]
    public class ProductMasterSettingsLibApplicationModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAutoMapperObjectMapper<ProductMasterSettingsLibApplicationModule>();

            Configure<AbpAutoMapperOptions>(options =>
            {
                options.AddMaps<ProductMasterSettingsLibApplicationModule>(validate: false);
            });
           
        }
    }
}
