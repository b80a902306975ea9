/*
 * Aggregate root that stores a product configuration's separation categories, each with its own
 * reasons, as one audited, soft-deletable record keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations
{
    public class ProductConfiguration : FullAuditedAggregateRoot<Guid>
    {
        public ICollection<SeparationCategoryReason> SeparationCategoryReasons { get; set; }

        protected ProductConfiguration() { }

        public ProductConfiguration(Guid id) : base(id) { }
    }
}
