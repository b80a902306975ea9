/*
 * ABP module for the application contracts. DependsOn makes ABP load the shared domain, DDD
 * application contracts and authorization modules first. The constructor does nothing.
 */
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared;
using Volo.Abp.Application;
using Volo.Abp.Authorization;
using Volo.Abp.Modularity;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts
{
    [DependsOn(
        typeof(ProductMasterSettingsLibDomainSharedModule),
        typeof(AbpDddApplicationContractsModule),
        typeof(AbpAuthorizationModule))]
    public class ProductMasterSettingsLibApplicationContractsModule : AbpModule
    {
        public ProductMasterSettingsLibApplicationContractsModule()
        {
        }
    }
}
