// Stand-in for Volo.Abp.AspNetCore.Mvc.UI.Bundling (not served here): a bundle is the list of files that
// its contributors add; the layout links each file as it is, with no minifying.
using System;
using System.Collections.Generic;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bundling
{
    public class AbpBundlingOptions
    {
        public BundleConfigurationCollection StyleBundles { get; } = new();

        public BundleConfigurationCollection ScriptBundles { get; } = new();
    }

    public class BundleConfigurationCollection
    {
        private readonly Dictionary<string, List<Action<BundleConfiguration>>> _actions = new();

        public BundleConfigurationCollection Configure(string bundleName, Action<BundleConfiguration> configureAction)
        {
            _actions.GetOrAdd(bundleName, () => new()).Add(configureAction);
            return this;
        }

        public List<string> GetFiles(string bundleName)
        {
            var bundle = new BundleConfiguration();
            _actions.GetOrDefault(bundleName)?.ForEach(action => action(bundle));
            var context = new BundleConfigurationContext();
            // Only the listed contributor types run, in the order they were added. Unlike ABP,
            // this stub does not add first the contributors that a [DependsOn] attribute names,
            // and it does not call the pre- and post-configure steps.
            foreach (var contributor in bundle.Contributors)
            {
                ((BundleContributor)Activator.CreateInstance(contributor)).ConfigureBundle(context);
            }

            return context.Files;
        }
    }

    public class BundleConfiguration
    {
        public List<Type> Contributors { get; } = new();

        public BundleConfiguration AddContributors(params Type[] contributorTypes)
        {
            Contributors.AddRange(contributorTypes);
            return this;
        }
    }

    public class BundleConfigurationContext
    {
        public List<string> Files { get; } = new();
    }

    public abstract class BundleContributor
    {
        public virtual void ConfigureBundle(BundleConfigurationContext context)
        {
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling
{
    public static class StandardBundles
    {
        public static class Styles
        {
            public const string Global = "Global";
        }

        public static class Scripts
        {
            public const string Global = "Global";
        }
    }
}
