// Stand-in for Volo.Abp.MongoDB's MongoDbRepository, which no registry here serves: the repository
// members that the managers call, working against the context's collection; the rest are not supported.
using System.Linq.Expressions;
using MongoDB.Driver;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MongoDB;

namespace Volo.Abp.Domain.Repositories.MongoDB
{
    public class MongoDbRepository<TMongoDbContext, TEntity, TKey> : RepositoryBase<TEntity, TKey>
        where TMongoDbContext : IAbpMongoDbContext
        where TEntity : class, IEntity<TKey>
    {
        protected IMongoDbContextProvider<TMongoDbContext> DbContextProvider { get; }

        public MongoDbRepository(IMongoDbContextProvider<TMongoDbContext> dbContextProvider)
            : base("MongoDB")
        {
            DbContextProvider = dbContextProvider;
        }

        protected virtual Task<TMongoDbContext> GetDbContextAsync(CancellationToken cancellationToken = default)
        {
            return DbContextProvider.GetDbContextAsync(cancellationToken);
        }

        protected virtual async Task<IMongoCollection<TEntity>> GetCollectionAsync(CancellationToken cancellationToken = default)
        {
            return (await GetDbContextAsync(cancellationToken)).Collection<TEntity>();
        }

        private static FilterDefinition<TEntity> IdFilter(TKey id)
        {
            return Builders<TEntity>.Filter.Eq(e => e.Id, id);
        }

        public override async Task<TEntity> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
        {
            return await (await GetCollectionAsync(cancellationToken)).Find(IdFilter(id)).FirstOrDefaultAsync(cancellationToken);
        }

        public override async Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
        {
            return await FindAsync(id, includeDetails, cancellationToken) ?? throw new EntityNotFoundException(typeof(TEntity), id);
        }

        public override async Task<List<TEntity>> GetListAsync(bool includeDetails = false, CancellationToken cancellationToken = default)
        {
            return await (await GetCollectionAsync(cancellationToken)).Find(Builders<TEntity>.Filter.Empty).ToListAsync(cancellationToken);
        }

        public override async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            // Writes the entity as given, with no audit fields set and no id generated, unlike
            // ABP, which fills these in on insert.
            await (await GetCollectionAsync(cancellationToken)).InsertOneAsync(entity, cancellationToken: cancellationToken);
            return entity;
        }

        /// <summary>
        /// Replaces the whole stored document with the entity.
        /// </summary>
        public override async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            // Matches on id alone, so a missing document is silently left unreplaced, unlike ABP,
            // which also filters on the concurrency stamp and throws when nothing matches.
            await (await GetCollectionAsync(cancellationToken)).ReplaceOneAsync(IdFilter(entity.Id), entity, cancellationToken: cancellationToken);
            return entity;
        }

        public override async Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            // Removes the document even for soft-delete entities, unlike ABP, which marks them
            // deleted instead.
            await (await GetCollectionAsync(cancellationToken)).DeleteOneAsync(IdFilter(entity.Id), cancellationToken);
        }

        public override Task<long> GetCountAsync(CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public override Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public override Task<List<TEntity>> GetPagedListAsync(int skipCount, int maxResultCount, string sorting, bool includeDetails = false, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public override Task DeleteAsync(Expression<Func<TEntity, bool>> predicate, bool autoSave = false, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public override Task DeleteDirectAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public override Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        [Obsolete]
        protected override IQueryable<TEntity> GetQueryable() => throw new NotSupportedException();

        public override Task<IQueryable<TEntity>> GetQueryableAsync() => throw new NotSupportedException();
    }
}
