// Stand-in for Volo.Abp.AspNetCore.Mvc.UI (not served here): the page model base our pages derive from.
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.Localization;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

public abstract class AbpPageModel : PageModel
{
    private IStringLocalizer _localizer;

    /// <summary>
    /// The resource that <see cref="L"/> reads; null means the default resource.
    /// </summary>
    protected Type LocalizationResourceType { get; set; }

    public IObjectMapper ObjectMapper => HttpContext.RequestServices.GetRequiredService<IObjectMapper>();

    public IStringLocalizer L => _localizer ??= HttpContext.RequestServices.GetRequiredService<IStringLocalizerFactory>()
        .Create(LocalizationResourceType ?? HttpContext.RequestServices.GetRequiredService<IOptions<AbpLocalizationOptions>>().Value.DefaultResourceType);

    protected virtual NoContentResult NoContent() => new();
}
