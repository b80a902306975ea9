/*
 * ABP module for the domain layer, which loads the shared domain module and ABP's DDD domain
 * module before it.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Domain
{
    [DependsOn(
        typeof(ProductMasterSettingsLibDomainSharedModule),
        typeof(AbpDddDomainModule))]
    public class ProductMasterSettingsLibDomainModule : AbpModule
    {
    }
}
