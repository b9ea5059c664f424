// Stand-in for Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping (not served here): hands object mapping on
// to AutoMapper, with every module's maps, and validates the maps a module asks to validate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using AutoMapper;
using AutoMapper.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        /// <summary>
        /// This stub's IObjectMapper has only this overload; ABP's also has one that maps onto an
        /// existing destination object.
        /// </summary>
        TDestination Map<TSource, TDestination>(TSource source);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperOptions
    {
        public List<Assembly> Assemblies { get; } = new();

        public List<Assembly> ValidatedAssemblies { get; } = new();

        public void AddMaps<TModule>(bool validate = false)
        {
            var assembly = typeof(TModule).Assembly;
            Assemblies.AddIfNotContains(assembly);
            if (validate)
            {
                ValidatedAssemblies.AddIfNotContains(assembly);
            }
        }
    }

    public class AbpAutoMapperModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<IMapper>(serviceProvider =>
            {
                var options = serviceProvider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
                var configuration = new MapperConfiguration(expression => expression.AddMaps(options.Assemblies));
                foreach (var profile in options.ValidatedAssemblies.SelectMany(a => a.GetTypes())
                             .Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    ((IGlobalConfiguration)configuration).AssertConfigurationIsValid(profile.FullName);
                }

                return configuration.CreateMapper();
            });
        }

        /// <summary>
        /// Builds the maps at start, so an invalid map fails there rather than on first use.
        /// </summary>
        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            context.ServiceProvider.GetRequiredService<IMapper>();
        }
    }

    public class AutoMapperObjectMapper : IObjectMapper
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IMapper mapper)
        {
            _mapper = mapper;
        }

        public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);
    }

    public static class AutoMapperExpressionExtensions
    {
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> mappingExpression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return mappingExpression.ForMember(destinationMember, options => options.Ignore());
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TModule>(this IServiceCollection services)
        {
            services.TryAddTransient<IObjectMapper, AutoMapperObjectMapper>();
            return services;
        }
    }
}
