/*
 * Reads and changes separation reasons stored two arrays deep inside ProductConfiguration
 * documents: each configuration holds SeparationCategoryReasons, and each category holds
 * SeparationReasons. Writes select the configuration by id and require the category to exist. They
 * then use filtered positional paths ($[name]) with matching array filters to reach one nested
 * element. Reads flatten both arrays through LINQ and skip categories and reasons flagged
 * IsDeleted. Deletion is soft, so a deleted reason disappears from GetAsync and GetAllAsync, and
 * the update methods re-read through GetAsync to return what is stored.
 */
using MongoDB.Bson;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;
using ZENVELIX.Common.ProductMasterSettings.Domain.Base;
using ZENVELIX.Common.ProductMasterSettings.Domain.ProductConfigurations;
using ZENVELIX.Common.ProductMasterSettings.MongoDB.DbContext;
using MongoDB.Driver;

namespace ZENVELIX.Common.ProductMasterSettings.MongoDB.Repositories.ProductConfigurations
{
    public class BaseSeparationReasonRepository : MongoDbRepository<ZwMongoDbContext, ProductConfiguration, Guid>, IBaseSeparationReasonRepository
    {
        public BaseSeparationReasonRepository(IMongoDbContextProvider<ZwMongoDbContext> contextProvider) : base(contextProvider)
        {
        }

        public async Task<BaseSeparationReason> CreateAsync(Guid configId, Guid categoryId, BaseSeparationReason data, Guid? currentUserId)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            // ElemMatch only makes the document match when the category exists; the array filter
            // below picks which category element receives the push. If nothing matches, nothing is
            // written and null is returned.
            var filter = Builders<ProductConfiguration>.Filter
                .Eq(x => x.Id, configId) &
                Builders<ProductConfiguration>.Filter.ElemMatch(
                    x => x.SeparationCategoryReasons,
                    sr => sr.Id == categoryId);

            // These paths are plain strings because typed expressions cannot describe filtered
            // positional paths, so renaming a model property will not cause a compile error here;
            // the element names must match the stored field names.
            var update = Builders<ProductConfiguration>.Update
                .Push("SeparationCategoryReasons.$[category].SeparationReasons", data);

            // The identifier before the dot must equal the name inside $[category] in the push
            // path, and _id is the stored name of the Id property.
            var arrayFilters = new[] {
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("category._id", new BsonDocument("$eq", categoryId))
                )
            };

            var options = new UpdateOptions
            {
                ArrayFilters = arrayFilters
            };

            var result = await collection.UpdateOneAsync(filter, update, options);

            // MatchedCount reflects whether the configuration and category were found; on success
            // the caller's own data argument is returned, not a re-read.
            return result.MatchedCount == 0 ? null : data;
        }

        /// <summary>
        /// The query walks configuration, then category, then reason; for example, an existing
        /// reason under a category with IsDeleted true yields null, as does a deleted reason or a
        /// wrong configuration id.
        /// </summary>
        public async Task<BaseSeparationReason> GetAsync(Guid configId, Guid categoryId, Guid reasonId)
        {
            var queryable = (await GetDbContextAsync()).Collection<ProductConfiguration>().AsQueryable()
                .Where(scr => scr.Id == configId)
                .SelectMany(scr => scr.SeparationCategoryReasons)
                .Where(sr => sr.Id == categoryId && sr.IsDeleted == false)
                .SelectMany(sr => sr.SeparationReasons)
                .Where(r => r.Id == reasonId && r.IsDeleted == false);

            return queryable.FirstOrDefault();
        }

        public async Task<List<BaseSeparationReason>> GetAllAsync(Guid configId, Guid categoryId)
        {
            // Same walk as GetAsync, but it keeps every reason in the category that is not
            // deleted.
            var queryable = (await GetDbContextAsync()).Collection<ProductConfiguration>().AsQueryable()
                .Where(scr => scr.Id == configId)
                .SelectMany(scr => scr.SeparationCategoryReasons)
                .Where(sr => sr.Id == categoryId && sr.IsDeleted == false)
                .SelectMany(sr => sr.SeparationReasons)
                .Where(r => r.IsDeleted == false);

            // The spread enumerates the query into a new list, which is empty when nothing passes
            // the filters.
            return [.. queryable];
        }

        public async Task<BaseSeparationReason> UpdateAsync(Guid configId, Guid categoryId, Guid reasonId, BaseSeparationReason data, Guid? currentUserId)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var filter = Builders<ProductConfiguration>.Filter
                .Eq(x => x.Id, configId) &
                Builders<ProductConfiguration>.Filter.ElemMatch(
                    x => x.SeparationCategoryReasons,
                    sr => sr.Id == categoryId);

            // Only Reason, ShortCode and IsActive are written; every other field of the reason,
            // including its id and audit fields, keeps its stored value.
            var update = Builders<ProductConfiguration>.Update
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].Reason", data.Reason)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].ShortCode", data.ShortCode)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].IsActive", data.IsActive);

            // A one-element $in matches like equality, and both identifiers must match. For
            // example, with category C and reason R, only reason R inside category C changes, even
            // if another category also holds a reason with id R.
            var arrayFilters = new[] {
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("e._id", new BsonDocument("$in", new BsonArray(new[] { categoryId })))
                ),
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("f._id", new BsonDocument("$in", new BsonArray(new[] { reasonId })))
                )
            };

            var options = new FindOneAndUpdateOptions<ProductConfiguration>
            {
                ArrayFilters = arrayFilters
            };

            // If the category exists but holds no reason with that id, the document still matches
            // and nothing changes; the returned document is discarded.
            await collection.FindOneAndUpdateAsync(filter, update, options);

            // The result comes from a fresh read, so it is null when the reason is missing or
            // already flagged deleted, because the update filter does not look at IsDeleted.
            return await GetAsync(configId, categoryId, reasonId);
        }

        public async Task DeleteAsync(Guid configId, Guid categoryId, Guid reasonId, Guid? currentUserId, DateTime deletionTime)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var filter = Builders<ProductConfiguration>.Filter
                .Eq(x => x.Id, configId) &
                Builders<ProductConfiguration>.Filter.ElemMatch(
                    x => x.SeparationCategoryReasons,
                    sr => sr.Id == categoryId);

            // This is a soft delete: the reason stays in the array with its deletion audit fields
            // set, and the read filters on IsDeleted hide it.
            var update = Builders<ProductConfiguration>.Update
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].IsDeleted", true)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].DeleterId", currentUserId)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].DeletionTime", deletionTime);

            var arrayFilters = new[] {
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("e._id", new BsonDocument("$in", new BsonArray(new[] { categoryId })))
                ),
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("f._id", new BsonDocument("$in", new BsonArray(new[] { reasonId })))
                )
            };

            var options = new FindOneAndUpdateOptions<ProductConfiguration>
            {
                ArrayFilters = arrayFilters
            };

            // Nothing is returned, so callers cannot tell from this call whether any reason was
            // flagged.
            await collection.FindOneAndUpdateAsync(filter, update, options);
        }

        public async Task<BaseSeparationReason> EnableDisableAsync(Guid configId, Guid categoryId, Guid reasonId, bool isActive, Guid? currentUserId, DateTime updatedTime)
        {
            var collection = (await GetDbContextAsync()).Collection<ProductConfiguration>();

            var filter = Builders<ProductConfiguration>.Filter
                .Eq(x => x.Id, configId) &
                Builders<ProductConfiguration>.Filter.ElemMatch(
                    x => x.SeparationCategoryReasons,
                    sr => sr.Id == categoryId);

            // Besides IsActive, only the modification audit fields change; Reason and ShortCode
            // stay as stored.
            var update = Builders<ProductConfiguration>.Update
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].IsActive", isActive)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].LastModifierId", currentUserId)
                .Set("SeparationCategoryReasons.$[e].SeparationReasons.$[f].LastModificationTime", updatedTime);

            var arrayFilters = new[] {
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("e._id", new BsonDocument("$in", new BsonArray(new[] { categoryId })))
                ),
                new BsonDocumentArrayFilterDefinition<BsonDocument>(
                    new BsonDocument("f._id", new BsonDocument("$in", new BsonArray(new[] { reasonId })))
                )
            };

            var options = new FindOneAndUpdateOptions<ProductConfiguration>
            {
                ArrayFilters = arrayFilters
            };

            await collection.FindOneAndUpdateAsync(filter, update, options);
            // GetAsync does not filter on IsActive, so a reason just disabled is still returned
            // with IsActive false.
            return await GetAsync(configId, categoryId, reasonId);
        }
    }
}
