namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings
{
    /// <summary>
    /// Model to store the entitlement percentage of STB
    /// </summary>
    public class EntitlementPolicy : BaseAccural
    {
    }
}
