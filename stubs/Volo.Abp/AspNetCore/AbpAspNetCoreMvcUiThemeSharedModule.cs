// Stand-in for Volo.Abp.AspNetCore.Mvc and its shared theme (not served here): sets up MVC with Razor
// Pages, runs the modules' pre-configured IMvcBuilder actions, localizes through the JSON resources, and
// serves each module's embedded wwwroot/ as static files at the site root.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared
{
    public class AbpAspNetCoreMvcUiThemeSharedModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var dataAnnotations = context.Services.ExecutePreConfiguredActions<AbpMvcDataAnnotationsLocalizationOptions>();
            var mvcBuilder = context.Services.AddMvc()
                .AddViewLocalization()
                .AddDataAnnotationsLocalization(options =>
                {
                    options.DataAnnotationLocalizerProvider = (type, factory) =>
                        factory.Create(dataAnnotations.AssemblyResources.GetOrDefault(type.Assembly) ?? type);
                });
            context.Services.ExecutePreConfiguredActions(mvcBuilder);
            context.Services.Replace(ServiceDescriptor.Singleton<IStringLocalizerFactory, JsonStringLocalizerFactory>());

            context.Services.AddOptions<StaticFileOptions>()
                .Configure<IOptions<AbpVirtualFileSystemOptions>, IWebHostEnvironment>((options, fileSystem, environment) =>
                {
                    options.FileProvider = new CompositeFileProvider(
                        environment.WebRootFileProvider,
                        fileSystem.Value.FileSets.GetFileProvider("wwwroot"));
                });
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Localization
{
    public class AbpMvcDataAnnotationsLocalizationOptions
    {
        public Dictionary<Assembly, Type> AssemblyResources { get; } = new();

        /// <summary>
        /// Called with no assemblies, this stub maps nothing, unlike ABP, which then maps the
        /// resource type's own assembly to that resource.
        /// </summary>
        public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                AssemblyResources[assembly] = resourceType;
            }
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMvcBuilderExtensions
    {
        public static IMvcBuilder AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (!mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(part => part.Assembly == assembly))
            {
                mvcBuilder.AddApplicationPart(assembly);
            }

            return mvcBuilder;
        }
    }
}
