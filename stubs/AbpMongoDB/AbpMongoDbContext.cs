// Stand-in for Volo.Abp.MongoDB, which no registry here serves: the module, the context base and the
// context provider, handing the storage itself on to MongoDB.Driver.
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Driver;
using Volo.Abp.Data;
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Volo.Abp.MongoDB
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class AbpMongoDbModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IMongoDbContextProvider<>), typeof(MongoDbContextProvider<>));
        }
    }

    public interface IAbpMongoDbContext
    {
        IMongoDatabase Database { get; }

        IMongoCollection<T> Collection<T>();
    }

    public abstract class AbpMongoDbContext : IAbpMongoDbContext
    {
        public IMongoDatabase Database { get; private set; }

        public virtual void InitializeDatabase(IMongoDatabase database)
        {
            Database = database;
        }

        /// <summary>
        /// Each entity type is stored in the collection named after it.
        /// </summary>
        public virtual IMongoCollection<T> Collection<T>()
        {
            return Database.GetCollection<T>(typeof(T).Name);
        }
    }

    public interface IMongoDbContextProvider<TMongoDbContext>
        where TMongoDbContext : IAbpMongoDbContext
    {
        Task<TMongoDbContext> GetDbContextAsync(CancellationToken cancellationToken = default);
    }

    public class MongoDbContextProvider<TMongoDbContext> : IMongoDbContextProvider<TMongoDbContext>
        where TMongoDbContext : IAbpMongoDbContext
    {
        private static readonly ConcurrentDictionary<string, MongoClient> Clients = new();

        private readonly IServiceProvider _serviceProvider;
        private readonly IConnectionStringResolver _connectionStringResolver;

        public MongoDbContextProvider(IServiceProvider serviceProvider, IConnectionStringResolver connectionStringResolver)
        {
            _serviceProvider = serviceProvider;
            _connectionStringResolver = connectionStringResolver;
        }

        /// <summary>
        /// Opens the database named in the connection string that the context's [ConnectionStringName] selects.
        /// </summary>
        public async Task<TMongoDbContext> GetDbContextAsync(CancellationToken cancellationToken = default)
        {
            // This stub needs no unit of work and joins none, and each call resolves a new
            // transient context. ABP, by contrast, throws outside a unit of work and reuses one
            // context per unit of work.
            var connectionString = await _connectionStringResolver.ResolveAsync(ConnectionStringNameAttribute.GetConnStringName<TMongoDbContext>());
            var url = new MongoUrl(connectionString);
            var client = Clients.GetOrAdd(connectionString, _ => new MongoClient(url));
            var dbContext = _serviceProvider.GetRequiredService<TMongoDbContext>();
            ((AbpMongoDbContext)(object)dbContext).InitializeDatabase(client.GetDatabase(url.DatabaseName));
            return dbContext;
        }
    }
}
