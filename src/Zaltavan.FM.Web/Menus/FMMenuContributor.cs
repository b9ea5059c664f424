/*
 * Fills the main menu when ABP asks for it. ConfigureMenuAsync gets the FM string localizer from
 * the context's services and adds one item per page in the listed order, each with a name, a label
 * looked up by a Menu: key, and a URL. The work is synchronous, so it returns a completed task.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.UI.Navigation;
using Zaltavan.FM.Localization;

namespace Zaltavan.FM.Web.Menus;

/// <summary>
/// Adds a main-menu item for each Index page.
/// </summary>
public class FMMenuContributor : IMenuContributor
{
    public Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        var l = context.ServiceProvider.GetRequiredService<IStringLocalizer<FMResource>>();
        // AddItem returns the menu, which lets the calls chain; the FM. names identify each item
        // within the menu.
        context.Menu
            .AddItem(new ApplicationMenuItem("FM.PaymentMethods", l["Menu:PaymentMethods"], "/PaymentMethods"))
            .AddItem(new ApplicationMenuItem("FM.AccountBooks", l["Menu:AccountBooks"], "/AccountBooks"))
            .AddItem(new ApplicationMenuItem("FM.ChargeCategories", l["Menu:ChargeCategories"], "/ChargeCategories"))
            .AddItem(new ApplicationMenuItem("FM.ChargeItems", l["Menu:ChargeItems"], "/ChargeItems"))
            .AddItem(new ApplicationMenuItem("FM.Statements", l["Menu:Statements"], "/Statements"))
            .AddItem(new ApplicationMenuItem("FM.StatementItems", l["Menu:StatementItems"], "/fm/statement-items"))
            .AddItem(new ApplicationMenuItem("FM.AccountBookChargeItemMappings", l["Menu:AccountBookChargeItemMappings"], "/AccountBookChargeItemMappings"))
            .AddItem(new ApplicationMenuItem("FM.FiscalYears", l["Menu:FiscalYears"], "/FiscalYears"))
            .AddItem(new ApplicationMenuItem("FM.Attachments", l["Menu:Attachments"], "/Attachments"));
        return Task.CompletedTask;
    }
}
