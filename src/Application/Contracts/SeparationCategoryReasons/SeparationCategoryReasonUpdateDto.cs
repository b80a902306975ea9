/*
 * Update input for a category: a localized Category name and its reasons as
 * BaseSeparationReasonUpdateDto entries, each carrying its own Id.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons
{
    public class SeparationCategoryReasonUpdateDto
    {
        public Dictionary<String, NameProperty> Category { get; set; }
        public ICollection<BaseSeparationReasonUpdateDto> SeparationReasons { get; set; }
    }
}
