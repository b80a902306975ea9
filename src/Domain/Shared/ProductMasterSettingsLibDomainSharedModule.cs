/*
 * Sets up the shared domain layer in ABP. It embeds this assembly's files into the virtual file
 * system so the localization JSON under /Localization/ProductMasterSettingsLib can be found. It
 * then registers that resource with English as the default culture, built on the validation texts
 * of AbpValidationModule, which is why this module depends on it. Finally, it maps the ZENVELIX
 * error code namespace to the same resource.
 */
using Volo.Abp.Localization;
using Volo.Abp.Localization.ExceptionHandling;
using Volo.Abp.Modularity;
using Volo.Abp.Validation;
using Volo.Abp.Validation.Localization;
using Volo.Abp.VirtualFileSystem;
using ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Localization;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared;

[DependsOn(typeof(AbpValidationModule))]
public class ProductMasterSettingsLibDomainSharedModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<ProductMasterSettingsLibDomainSharedModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Add<ProductMasterSettingsLibResource>("en")
                .AddBaseTypes(typeof(AbpValidationResource))
                .AddVirtualJson("/Localization/ProductMasterSettingsLib");
        });

        Configure<AbpExceptionLocalizationOptions>(options =>
        {
            // Error codes starting with "ZENVELIX" are localized from this resource; codes in
            // ExceptionCodes use the "CompBenefitsSvc" prefix instead.
            options.MapCodeNamespace("ZENVELIX", typeof(ProductMasterSettingsLibResource));
        });
    }
}
