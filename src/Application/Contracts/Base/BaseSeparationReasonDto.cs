/*
 * Output shape for a separation reason: Guid id, localized Reason dictionary, ShortCode and
 * IsActive. It is also the base of SeparationReasonWithEntitimentsDto.
 */
using Volo.Abp.Application.Dtos;
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Application.Contracts.Base
{
    public class BaseSeparationReasonDto : EntityDto<Guid>
    {
        public Dictionary<String, NameProperty> Reason { get; set; }
        public string ShortCode { get; set; }
        public bool IsActive { get; set; }
        public BaseSeparationReasonDto() { }
    }
}
