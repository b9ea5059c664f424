/*
 * Base page model whose localizer L reads texts from FMResource for derived pages.
 */
using Zaltavan.FM.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages;

public abstract class FMPageModel : AbpPageModel
{
    protected FMPageModel()
    {
        LocalizationResourceType = typeof(FMResource);
    }
}
