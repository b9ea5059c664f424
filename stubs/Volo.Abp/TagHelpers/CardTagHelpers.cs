// Stand-in for Volo.Abp.AspNetCore.Mvc.UI.Bootstrap (not served here): the layout tag helpers, as plain
// Bootstrap-class elements.
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

[HtmlTargetElement("abp-card")]
[HtmlTargetElement("abp-card-body")]
[HtmlTargetElement("abp-row")]
public class AbpLayoutTagHelper : TagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.Attributes.Add("class", context.TagName switch { "abp-card" => "card", "abp-card-body" => "card-body", _ => "row" });
    }
}
