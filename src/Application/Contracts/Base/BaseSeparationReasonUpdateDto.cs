/*
 * Update input with an Id and a localized Reason; BaseSeparationReasonAppService.UpdateAsync takes
 * the id from its reasonId argument instead.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base
{
    public class BaseSeparationReasonUpdateDto
    {
        public Guid Id { get; set; }

        public Dictionary<String, NameProperty> Reason { get; set; }

        public BaseSeparationReasonUpdateDto() { }
    }
}
