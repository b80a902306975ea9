/*
 * Holds the error code strings thrown with CustomBusinessException for STB policy settings. Each
 * code is the CompBenefitsSvc prefix followed by its constant's name.
 */
namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.Exceptions
{
    public class ExceptionCodes
    {
        public const string STBPolicySettings_Er0001_STBSettingsExistsAlreadyForThisCountry = "CompBenefitsSvc:STBPolicySettings_Er0001_STBSettingsExistsAlreadyForThisCountry";

        public const string STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry = "CompBenefitsSvc:STBPolicySettings_Er0002_STBSettingsNotExistsForThisCountry";

        public const string STBPolicySettings_Er0003_SeparationReasonListWasEmpty = "CompBenefitsSvc:STBPolicySettings_Er0003_SeparationReasonListWasEmpty";
    }
}
