// Stand-in for Volo.Abp.MongoDB's context registration, which no registry here serves: registers the
// context and a repository for each entity that the context exposes as a collection.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using MongoDB.Driver;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MongoDB;
using Volo.Abp.MongoDB;

namespace Volo.Abp.MongoDB
{
    public class AbpMongoDbContextRegistrationOptions
    {
        public bool RegisterDefaultRepositories { get; private set; }

        public bool IncludeAllEntitiesForDefaultRepositories { get; private set; }

        public Dictionary<Type, Type> CustomRepositories { get; } = new();

        public AbpMongoDbContextRegistrationOptions AddDefaultRepositories(bool includeAllEntities = false)
        {
            RegisterDefaultRepositories = true;
            IncludeAllEntitiesForDefaultRepositories = includeAllEntities;
            return this;
        }

        public AbpMongoDbContextRegistrationOptions AddRepository<TEntity, TRepository>()
        {
            CustomRepositories[typeof(TEntity)] = typeof(TRepository);
            return this;
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMongoDbServiceCollectionExtensions
    {
        public static IServiceCollection AddMongoDbContext<TMongoDbContext>(this IServiceCollection services,
            Action<AbpMongoDbContextRegistrationOptions> optionsBuilder = null)
            where TMongoDbContext : AbpMongoDbContext
        {
            var options = new AbpMongoDbContextRegistrationOptions();
            optionsBuilder?.Invoke(options);

            services.TryAddTransient<TMongoDbContext>();

            var entityTypes = typeof(TMongoDbContext).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IMongoCollection<>))
                .Select(p => p.PropertyType.GenericTypeArguments[0]);

            foreach (var entityType in entityTypes)
            {
                var keyType = EntityHelper.FindPrimaryKeyType(entityType);
                var isAggregateRoot = typeof(IAggregateRoot).IsAssignableFrom(entityType);
                // An entity with no single key type is skipped even when a custom repository is
                // named for it, unlike ABP, which registers a keyless repository for such an
                // entity.
                if (keyType == null || !(options.RegisterDefaultRepositories && (isAggregateRoot || options.IncludeAllEntitiesForDefaultRepositories))
                    && !options.CustomRepositories.ContainsKey(entityType))
                {
                    continue;
                }

                var repositoryType = options.CustomRepositories.GetValueOrDefault(entityType)
                    ?? typeof(MongoDbRepository<,,>).MakeGenericType(typeof(TMongoDbContext), entityType, keyType);

                // The generic repository interfaces, and a custom repository's own interfaces too.
                var serviceTypes = repositoryType.GetInterfaces()
                    .Where(i => i != typeof(IRepository) && typeof(IRepository).IsAssignableFrom(i));
                foreach (var serviceType in serviceTypes)
                {
                    services.Replace(ServiceDescriptor.Transient(serviceType, repositoryType));
                }
            }

            return services;
        }
    }
}
