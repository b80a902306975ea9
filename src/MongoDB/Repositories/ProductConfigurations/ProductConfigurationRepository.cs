/*
 * Stores ProductConfiguration entities with Guid keys in MongoDB, inheriting all data access from
 * ABP's generic MongoDbRepository over ZwMongoDbContext and exposing it as
 * IProductConfigurationRepository.
 */
using System;
using System.Linq.Expressions;
using MongoDB.Driver;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations; // IProductConfigurationRepository
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;
using Volo.Abp.MongoDB;
using Volo.Abp.Domain.Repositories.MongoDB;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.ProductConfigurations;

public class ProductConfigurationRepository
    : MongoDbRepository<ZwMongoDbContext, ProductConfiguration, Guid>, IProductConfigurationRepository
{
    /// <summary>
    /// Hands the provider to the base repository, which uses it to obtain the ZwMongoDbContext it
    /// works against.
    /// </summary>
    public ProductConfigurationRepository(IMongoDbContextProvider<ZwMongoDbContext> contextProvider)
        : base(contextProvider)
    {
    }
}
