/*
 * Entity for one separation category inside a product configuration: its name per language, an
 * active flag and the base separation reasons grouped under it, with ABP's full audit and
 * soft-delete fields and a Guid key.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons
{
    public class SeparationCategoryReason : FullAuditedEntity<Guid>
    {
        public Dictionary<String, NameProperty> Category { get; set; }
        public bool IsActive { get; set; }
        public ICollection<BaseSeparationReason> SeparationReasons { get; set; }

        protected SeparationCategoryReason() { }

        public SeparationCategoryReason(Guid id) : base(id) { }
    }
}
