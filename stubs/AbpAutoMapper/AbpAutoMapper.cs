// Stand-in for Volo.Abp.AutoMapper, which no registry here serves: only the members that src/ calls,
// handing the mapping itself on to AutoMapper 14.
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AutoMapper
{
    [DependsOn(typeof(AbpObjectMappingModule))]
    public class AbpAutoMapperModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<IMapper>(provider =>
            {
                var options = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
                var configuration = new MapperConfiguration(expression =>
                {
                    foreach (var configurator in options.Configurators)
                    {
                        configurator(expression);
                    }
                });
                // Once any assembly is flagged, the whole configuration is validated, unlike ABP,
                // which checks only the profiles of the assemblies added with validation on.
                if (options.ValidatedAssemblies.Count > 0)
                {
                    configuration.AssertConfigurationIsValid();
                }
                return configuration.CreateMapper();
            });
        }
    }

    public class AbpAutoMapperOptions
    {
        public List<Action<IMapperConfigurationExpression>> Configurators { get; } = new();

        public List<System.Reflection.Assembly> ValidatedAssemblies { get; } = new();

        /// <summary>
        /// Adds every AutoMapper profile of TModule's assembly.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false)
        {
            var assembly = typeof(TModule).Assembly;
            Configurators.Add(expression => expression.AddMaps(assembly));
            if (validate)
            {
                ValidatedAssemblies.Add(assembly);
            }
        }
    }

    public class AutoMapperAutoObjectMappingProvider<TContext> : IAutoObjectMappingProvider<TContext>
    {
        private readonly IMapper _mapper;

        public AutoMapperAutoObjectMappingProvider(IMapper mapper)
        {
            _mapper = mapper;
        }

        public TDestination Map<TSource, TDestination>(object source)
        {
            return _mapper.Map<TDestination>(source);
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return _mapper.Map(source, destination);
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAutoMapperServiceCollectionExtensions
    {
        /// <summary>
        /// Makes AutoMapper the object mapper of the given context, as ApplicationService.ObjectMapperContext uses it.
        /// </summary>
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            services.Replace(ServiceDescriptor.Transient<IAutoObjectMappingProvider<TContext>, Volo.Abp.AutoMapper.AutoMapperAutoObjectMappingProvider<TContext>>());
            return services;
        }
    }
}
