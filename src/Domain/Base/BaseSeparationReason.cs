/*
 * Holds the fields that every separation reason shares: a name keyed by language code, a short
 * code and an active flag, with ABP's full audit and soft-delete fields and a Guid key.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.Base
{
    public class BaseSeparationReason : FullAuditedEntity<Guid>
    {
        public Dictionary<String, NameProperty> Reason { get; set; }
        public string ShortCode { get; set; }
        public bool IsActive { get; set; }

        protected BaseSeparationReason() { }

        public BaseSeparationReason(Guid id) : base(id) { }
    }
}
