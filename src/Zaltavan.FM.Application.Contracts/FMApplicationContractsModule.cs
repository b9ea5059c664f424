/*
 * Registers this assembly's embedded files with the ABP virtual file system and makes FMResource
 * the default localization resource, so text lookups without an explicit resource resolve against
 * it.
 */
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;
using Zaltavan.FM.Localization;

namespace Zaltavan.FM;

public class FMApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<FMApplicationContractsModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.DefaultResourceType = typeof(FMResource);
        });
    }
}
