/*
 * Output for a product configuration: its Guid id and the separation categories it holds, each
 * carrying its own list of reasons.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using ZENVELIX.Common.ProductMasterSettings.Application.Contracts.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.ProductConfigurations
{
    public class ProductConfigurationDto : EntityDto<Guid>
    {
        public ProductConfigurationDto() { }
        public ICollection<SeparationCategoryReasonDto> SeparationCategoryReasons { get; set; }
    }
}
