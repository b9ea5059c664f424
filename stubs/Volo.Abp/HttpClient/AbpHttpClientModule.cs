// Stand-in for Volo.Abp.Http.Client (not served here). No remote proxies are generated: the interfaces
// they would serve resolve to local implementations, such as the file-management stand-in.
using System.Reflection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace Volo.Abp.Http.Client
{
    public class AbpHttpClientModule : AbpModule
    {
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpHttpClientServiceCollectionExtensions
    {
        public static IServiceCollection AddStaticHttpClientProxies(
            this IServiceCollection services,
            Assembly assembly,
            string remoteServiceConfigurationName,
            ApplicationServiceTypes applicationServiceTypes)
        {
            return services;
        }
    }
}
