/*
 * Base application service that sets ABP's ObjectMapperContext to
 * ProductMasterSettingsLibApplicationModule, so derived services map through that module's mapper
 * configuration.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectMapping;

namespace ZENVELIX.Common.ProductMasterSettings.Application.AppService
{
    public class BaseProductMasterSettingsAppService : ApplicationService
    {
        public BaseProductMasterSettingsAppService()
        {
            ObjectMapperContext = typeof(ProductMasterSettingsLibApplicationModule);
        }
    }
}
