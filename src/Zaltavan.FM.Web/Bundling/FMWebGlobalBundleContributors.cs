/*
 * Adds the site-wide stylesheet and script to ABP's global bundles. AddIfNotContains keeps a file
 * from being listed twice if a contributor runs more than once.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace Zaltavan.FM.Web.Bundling;

public class FMWebGlobalStyleContributor : BundleContributor
{
    public override void ConfigureBundle(BundleConfigurationContext context)
    {
        context.Files.AddIfNotContains("/global-styles.css");
    }
}

public class FMWebGlobalScriptContributor : BundleContributor
{
    public override void ConfigureBundle(BundleConfigurationContext context)
    {
        context.Files.AddIfNotContains("/global-scripts.js");
    }
}
