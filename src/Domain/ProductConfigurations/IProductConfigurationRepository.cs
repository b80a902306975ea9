/*
 * Repository for product configurations keyed by Guid, with only ABP's generic repository members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations
{
    public interface IProductConfigurationRepository : IRepository<ProductConfiguration, Guid>
    {
    }
}
