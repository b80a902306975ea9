/*
 * Create input that holds only the localized Reason; the service generates the id and sets the
 * reason active.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base
{
    public class BaseSeparationReasonCreateDto
    {
        public Dictionary<String, NameProperty> Reason { get; set; }

        public BaseSeparationReasonCreateDto() { }
    }
}
