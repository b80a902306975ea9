/*
 * Output for a category: Guid id, localized Category name, IsActive flag and its reasons as
 * BaseSeparationReasonDto. It is mapped both ways with SeparationCategoryReason in
 * ApplicationAutoMapperProfile.
 */
using Volo.Abp.Application.Dtos;
using System.Collections.Generic;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base;
using System;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons
{
    public class SeparationCategoryReasonDto : EntityDto<Guid>
    {
        public SeparationCategoryReasonDto() { }
        public Dictionary<String, NameProperty> Category { get; set; }
        public bool IsActive { get; set; }
        public ICollection<BaseSeparationReasonDto> SeparationReasons { get; set; }
    }
}
