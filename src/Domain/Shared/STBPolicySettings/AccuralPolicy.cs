namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings
{
    /// <summary>
    /// Model to store the accural percentage for each year of service
    /// </summary>
    public class AccuralPolicy : BaseAccural
    { 
    }
}
