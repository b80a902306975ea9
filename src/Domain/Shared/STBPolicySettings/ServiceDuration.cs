/*
 * Service span from ServiceFrom to an optional ServiceTo, which may be null.
 */
namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings
{
    public class ServiceDuration
    {
        public int ServiceFrom { get; set; }

        public int? ServiceTo { get; set; }
    }
}
