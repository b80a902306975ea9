namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings
{
    /// <summary>
    /// Model which is used as base model for STB policy backup and encashment policy
    /// </summary>
    public class BaseAccural : ServiceDuration
    {
        /// <summary>
        /// Percentage applies to the service range inherited from ServiceDuration.
        /// </summary>
        public decimal Percentage { get; set; }
    }
}
