// Stand-in for Volo.Abp.UI.Navigation (not served here): menu contributors fill the main menu that the
// layout renders.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.UI.Navigation;

public class AbpNavigationOptions
{
    public List<IMenuContributor> MenuContributors { get; } = new();
}

public interface IMenuContributor
{
    Task ConfigureMenuAsync(MenuConfigurationContext context);
}

public class MenuConfigurationContext
{
    public MenuConfigurationContext(ApplicationMenu menu, IServiceProvider serviceProvider)
    {
        Menu = menu;
        ServiceProvider = serviceProvider;
    }

    public ApplicationMenu Menu { get; }

    public IServiceProvider ServiceProvider { get; }
}

public class ApplicationMenu
{
    public List<ApplicationMenuItem> Items { get; } = new();

    public ApplicationMenu AddItem(ApplicationMenuItem item)
    {
        Items.Add(item);
        return this;
    }
}

public class ApplicationMenuItem
{
    public ApplicationMenuItem(string name, string displayName, string url)
    {
        Name = name;
        DisplayName = displayName;
        Url = url;
    }

    public string Name { get; }

    public string DisplayName { get; }

    public string Url { get; }
}

public class MenuManager : ITransientDependency
{
    private readonly AbpNavigationOptions _options;
    private readonly IServiceProvider _serviceProvider;

    public MenuManager(IOptions<AbpNavigationOptions> options, IServiceProvider serviceProvider)
    {
        _options = options.Value;
        _serviceProvider = serviceProvider;
    }

    public async Task<ApplicationMenu> GetMainMenuAsync()
    {
        var menu = new ApplicationMenu();
        foreach (var contributor in _options.MenuContributors)
        {
            await contributor.ConfigureMenuAsync(new MenuConfigurationContext(menu, _serviceProvider));
        }

        // Unlike ABP's MenuManager, which drops items whose required permission the user lacks,
        // this stub keeps every item the contributors add.
        return menu;
    }
}
