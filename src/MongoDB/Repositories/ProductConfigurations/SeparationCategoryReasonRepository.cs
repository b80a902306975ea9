/*
 * Stores separation category reasons as an embedded SeparationCategoryReasons array inside
 * ProductConfiguration documents, so each method first narrows to one configuration by configId
 * and then works on that array. Reads flatten the array and skip elements whose IsDeleted is true.
 * Deletion only sets that flag, so deleted entries stay in the array. Writes are single-document
 * update operators, and those that return a reason pick it out of the updated configuration by
 * categoryId.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.Domain.SeparationCategoryReasons;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.ProductConfigurations
{
    public class SeparationCategoryReasonRepository
        : MongoDbRepository<ZwMongoDbContext, ProductConfiguration, Guid>, ISeparationCategoryReasonRepository
    {
        public SeparationCategoryReasonRepository(IMongoDbContextProvider<ZwMongoDbContext> contextProvider) : base(contextProvider)
        {
        }

        public async Task<SeparationCategoryReason> CreateAsync(
            Guid configId,
            SeparationCategoryReason data,
            Guid? currentUserId)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var filter = Builders<ProductConfiguration>.Filter.Eq(x => x.Id, configId);

            var updateDefinitionBuilder = Builders<ProductConfiguration>.Update;

            // Push appends to the array without checking for an existing Id. If no configuration
            // has configId, nothing is written and null is returned.
            var updateDefinition = updateDefinitionBuilder.Push(scr => scr.SeparationCategoryReasons, data);

            var result = await collection.UpdateOneAsync(filter, updateDefinition);

            return result.MatchedCount == 0 ? null : data;
        }

        /// <summary>
        /// Returns null when the configuration is missing and also when the reason is absent or
        /// soft-deleted, so callers cannot tell these cases apart.
        /// </summary>
        public async Task<SeparationCategoryReason> GetAsync(Guid configId, Guid categoryId)
        {
            return (await GetDbContextAsync())
                .Collection<ProductConfiguration>()
                .AsQueryable()
                .Where(scr => scr.Id == configId)
                .SelectMany(scr => scr.SeparationCategoryReasons)
                .Where(sr => sr.Id == categoryId)
                .Where(sr => sr.IsDeleted == false)
                .FirstOrDefault();
        }

        /// <summary>
        /// An unknown configId yields an empty list, not null.
        /// </summary>
        public async Task<List<SeparationCategoryReason>> GetAllAsync(Guid configId)
        {
            return (await GetDbContextAsync())
                .Collection<ProductConfiguration>()
                .AsQueryable()
                .Where(scr => scr.Id == configId)
                .SelectMany(scr => scr.SeparationCategoryReasons)
                .Where(sr => sr.IsDeleted == false)
                .ToList();
        }

        public async Task<SeparationCategoryReason> UpdateAsync(
            Guid configId,
            Guid categoryId,
            SeparationCategoryReason data,
            Guid? currentUserId)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var updateFilter1 = Builders<ProductConfiguration>.Filter.Eq(x => x.Id, configId);
            // The ElemMatch clause is what lets the positional $ below resolve. A configuration
            // that lacks this reason is not matched, so nothing is written. Elements already
            // flagged IsDeleted still match.
            var updateFilter2 = Builders<ProductConfiguration>.Filter.ElemMatch(x => x.SeparationCategoryReasons, sr => sr.Id == categoryId);
            var filter = Builders<ProductConfiguration>.Filter.And(updateFilter1, updateFilter2);

            // $ replaces the whole first matching element with data, Id included. If data.Id
            // differs from categoryId, the element is stored under the new Id, the lookup after
            // the update finds nothing, and null is returned although the write happened.
            var updateDefinition = Builders<ProductConfiguration>.Update
                                    .Set("SeparationCategoryReasons.$", data);

            // Without ReturnDocument.After the driver would hand back the configuration as it was
            // before the update, and the returned reason would hold the old values.
            var findOneAndUpdateOptions = new FindOneAndUpdateOptions<ProductConfiguration, ProductConfiguration>
            {
                ReturnDocument = ReturnDocument.After
            };

            var updatedConfig = await collection.FindOneAndUpdateAsync(filter, updateDefinition, findOneAndUpdateOptions);

            // The reason is picked from the returned configuration by categoryId. The result is
            // null if no configuration matched or no element with that Id is present.
            return updatedConfig?.SeparationCategoryReasons.Where(x => x.Id == categoryId).FirstOrDefault();
        }

        public async Task DeleteAsync(
            Guid configId,
            Guid categoryId,
            Guid? currentUserId,
            DateTime deletionTime)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var updateFilter1 = Builders<ProductConfiguration>.Filter.Eq(x => x.Id, configId);
            var updateFilter2 = Builders<ProductConfiguration>.Filter.ElemMatch(x => x.SeparationCategoryReasons, sr => sr.Id == categoryId);
            var filter = Builders<ProductConfiguration>.Filter.And(updateFilter1, updateFilter2);
            // The filtered $[sr] operator changes every element the array filter matches, so
            // duplicates sharing categoryId are all flagged, unlike the single-element $ used
            // elsewhere. The modifier Id and time go on the configuration document, not on the
            // reason.
            var updateDefinition = Builders<ProductConfiguration>.Update.Set("SeparationCategoryReasons.$[sr].IsDeleted", true).Set(x => x.LastModifierId, currentUserId).Set(x => x.LastModificationTime, deletionTime);
            // Matches on the element's _id field. The identifier sr here must be the same as the
            // one in the update path.
            var arrayFilters = new List<ArrayFilterDefinition>() { new BsonDocumentArrayFilterDefinition<BsonDocument>(new BsonDocument("sr._id", categoryId)) };
            var option = new FindOneAndUpdateOptions<ProductConfiguration>
            {
                ArrayFilters = arrayFilters
            };
            // The returned document is discarded, so a missing configuration or reason completes
            // without any signal.
            await collection.FindOneAndUpdateAsync(filter, updateDefinition, option);
        }

        public async Task<SeparationCategoryReason> EnableDisableAsync(
            Guid configId,
            Guid categoryId,
            bool isActive,
            Guid? currentUserId,
            DateTime updatedTime)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var updateFilter1 = Builders<ProductConfiguration>.Filter.Eq(x => x.Id, configId);
            var updateFilter2 = Builders<ProductConfiguration>.Filter.ElemMatch(x => x.SeparationCategoryReasons, sr => sr.Id == categoryId);
            var filter = Builders<ProductConfiguration>.Filter.And(updateFilter1, updateFilter2);

            // Only IsActive of the first element matching the ElemMatch filter changes, and the
            // audit fields are set on the parent configuration. Soft-deleted reasons can still be
            // toggled.
            var updateDefinition = Builders<ProductConfiguration>.Update
               .Set("SeparationCategoryReasons.$.IsActive", isActive).Set(x => x.LastModifierId, currentUserId).Set(x => x.LastModificationTime, updatedTime);

            var findOneAndUpdateOptions = new FindOneAndUpdateOptions<ProductConfiguration, ProductConfiguration>
            {
                ReturnDocument = ReturnDocument.After
            };

            var result = await collection.FindOneAndUpdateAsync(filter, updateDefinition, findOneAndUpdateOptions);
            // Null when no configuration held this reason.
            return result?.SeparationCategoryReasons.Where(x => x.Id == categoryId).FirstOrDefault();
        }
    }
}
