/*
 * Wires the web layer into the ABP module system. Before services are built, it points
 * data-annotation localization at FMResource and adds this assembly as an MVC application part. It
 * then registers the menu, embedded files, AutoMapper maps, page permissions, global style and
 * script bundles, and HTTP client proxies for the file management contracts. PreConfigureServices
 * runs before ConfigureServices, which is why the MVC builder and the localization options are set
 * there.
 */
using EasyAbp.FileManagement.Web;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Zaltavan.FM.Localization;
using Zaltavan.FM.Web.Bundling;
using Zaltavan.FM.Web.Menus;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling;
using Volo.Abp.AutoMapper;
using Volo.Abp.Http.Client;
using Volo.Abp.Modularity;
using Volo.Abp.UI.Navigation;
using Volo.Abp.VirtualFileSystem;

namespace Zaltavan.FM.Web;

[DependsOn(typeof(FMApplicationContractsModule))]
[DependsOn(typeof(AbpAspNetCoreMvcUiThemeSharedModule))]
[DependsOn(typeof(AbpAutoMapperModule))]
[DependsOn(typeof(AbpHttpClientModule))]
[DependsOn(typeof(FileManagementWebModule))]
public class FMWebModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Validation and display attribute texts on types in this assembly are looked up in
        // FMResource.
        context.Services.PreConfigure<AbpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            options.AddAssemblyResource(
                typeof(FMResource),
                typeof(FMWebModule).Assembly
            );
        });

        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Lets MVC find the Razor pages compiled into this assembly; the IfNotExists form
            // keeps the part from being added twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(FMWebModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpNavigationOptions>(options =>
        {
            options.MenuContributors.Add(new FMMenuContributor());
        });

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            // Embedded resources of this assembly are served through the virtual file system.
            options.FileSets.AddEmbedded<FMWebModule>();
        });

        context.Services.AddAutoMapperObjectMapper<FMWebModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // With validate: true the profile's maps are checked, so a destination member that is
            // neither mapped nor ignored fails the check instead of silently staying at its
            // default.
            options.AddMaps<FMWebModule>(validate: true);
        });

        Configure<RazorPagesOptions>(options =>
        {
            // Each page is tied to a named authorization policy, and a user without that
            // permission is refused the page.
            options.Conventions.AuthorizePage("/HostDashboard", "FM.Dashboard.Host");
            options.Conventions.AuthorizePage("/TenantDashboard", "FM.Dashboard.Tenant");
options.Conventions.AuthorizePage("/PaymentMethods/Index", "FM.PaymentMethods");
options.Conventions.AuthorizePage("/AccountBooks/Index", "FM.AccountBooks");
options.Conventions.AuthorizePage("/ChargeCategories/Index", "FM.ChargeCategories");
options.Conventions.AuthorizePage("/ChargeItems/Index", "FM.ChargeItems");
options.Conventions.AuthorizePage("/Statements/Index", "FM.Statements");
options.Conventions.AuthorizePage("/StatementItems/Index", "FM.StatementItems");
options.Conventions.AuthorizePage("/AccountBookChargeItemMappings/Index", "FM.AccountBookChargeItemMappings");
options.Conventions.AuthorizePage("/FiscalYears/Index", "FM.FiscalYears");
options.Conventions.AuthorizePage("/Attachments/Index", "FM.Attachments");
        });

        Configure<AbpBundlingOptions>(options =>
        {
            options.StyleBundles.Configure(
                StandardBundles.Styles.Global,
                bundle =>
                {
                    bundle.AddContributors(typeof(FMWebGlobalStyleContributor));
                }
            );

            options.ScriptBundles.Configure(
                StandardBundles.Scripts.Global,
                bundle =>
                {
                    bundle.AddContributors(typeof(FMWebGlobalScriptContributor));
                }
            );
        });

        // File management services are reached through generated HTTP client proxies that use the
        // remote service named "FM". ApplicationServiceTypes.All covers integration services as
        // well as ordinary application services.
        context.Services.AddStaticHttpClientProxies(
            typeof(EasyAbp.FileManagement.FileManagementApplicationContractsModule).Assembly,
            "FM",
            ApplicationServiceTypes.All
        );
    }
}
