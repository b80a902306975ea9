/*
 * Create input for a category: a localized Category name and the reasons to create with it, each
 * as a BaseSeparationReasonCreateDto.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons
{
    public class SeparationCategoryReasonCreateDto
    {
        public Dictionary<String, NameProperty> Category { get; set; }
        public ICollection<BaseSeparationReasonCreateDto> SeparationReasons { get; set; }
    }
}
