/*
 * Marker type naming the ProductMasterSettingsLib localization resource.
 */
using Volo.Abp.Localization;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Localization;

[LocalizationResourceName("ProductMasterSettingsLib")]
public class ProductMasterSettingsLibResource
{

}
