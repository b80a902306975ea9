/*
 * Pairs a type name with an integer value to describe one applicability.
 */
using System;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Shared.STBPolicySettings
{
    public class Applicability
    {
        public string Type { get; set; }

        public int Value { get; set; }
    }
}
