// Stand-in for Volo.Abp.AspNetCore.Mvc.UI.Bootstrap (not served here): abp-input and abp-select render a
// labelled field through ASP.NET Core's own input, textarea and select tag helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.Localization;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

public abstract class AbpFormTagHelper : TagHelper
{
    protected AbpFormTagHelper(IHtmlGenerator generator)
    {
        Generator = generator;
    }

    protected IHtmlGenerator Generator { get; }

    [HtmlAttributeName("asp-for")]
    public ModelExpression AspFor { get; set; }

    public string Label { get; set; }

    [ViewContext]
    [HtmlAttributeNotBound]
    public ViewContext ViewContext { get; set; }

    protected IStringLocalizer L => ViewContext.HttpContext.RequestServices.GetRequiredService<IStringLocalizerFactory>()
        .Create(ViewContext.HttpContext.RequestServices.GetRequiredService<IOptions<AbpLocalizationOptions>>().Value.DefaultResourceType);

    protected T GetAttribute<T>() where T : Attribute =>
        AspFor.Metadata.ContainerType?.GetProperty(AspFor.Metadata.PropertyName)?.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();

    /// <summary>
    /// Runs the inner tag helper on a <paramref name="tagName"/> element that keeps this element's other
    /// attributes, and puts it in a labelled block; a hidden input goes alone.
    /// </summary>
    protected async Task RenderAsync(TagHelper field, string tagName, TagHelperOutput output)
    {
        var fieldContext = new TagHelperContext(tagName, new TagHelperAttributeList(), new Dictionary<object, object>(), Guid.NewGuid().ToString("N"));
        var fieldOutput = new TagHelperOutput(tagName, new TagHelperAttributeList(output.Attributes),
            (_, _) => Task.FromResult<TagHelperContent>(new DefaultTagHelperContent()))
        {
            TagMode = tagName == "input" ? TagMode.SelfClosing : TagMode.StartTagAndEndTag
        };
        field.Init(fieldContext);
        await field.ProcessAsync(fieldContext, fieldOutput);

        output.Attributes.Clear();
        output.TagMode = TagMode.StartTagAndEndTag;
        if (fieldOutput.Attributes["type"]?.Value as string == "hidden")
        {
            output.TagName = null;
            output.Content.SetHtmlContent(fieldOutput);
            return;
        }

        output.TagName = "div";
        output.Attributes.Add("class", "field");
        var label = Generator.GenerateLabel(ViewContext, AspFor.ModelExplorer, AspFor.Name, Label ?? L[AspFor.Metadata.GetDisplayName()], null);
        output.Content.AppendHtml(label).AppendHtml(fieldOutput);
    }
}

/// <summary>
/// A text, number, date, checkbox or hidden input by the property's type and [HiddenInput], or a text
/// area for a [TextArea] property.
/// </summary>
[HtmlTargetElement("abp-input", TagStructure = TagStructure.WithoutEndTag)]
public class AbpInputTagHelper : AbpFormTagHelper
{
    public AbpInputTagHelper(IHtmlGenerator generator)
        : base(generator)
    {
    }

    public override Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        return GetAttribute<TextAreaAttribute>() != null
            ? RenderAsync(new TextAreaTagHelper(Generator) { For = AspFor, ViewContext = ViewContext }, "textarea", output)
            : RenderAsync(new InputTagHelper(Generator) { For = AspFor, ViewContext = ViewContext }, "input", output);
    }
}

/// <summary>
/// A select whose items are asp-items, else those of the model property that [SelectItems] names, else
/// the enum's values named by the "Enum:&lt;Type&gt;:&lt;value&gt;" texts where they exist; a nullable
/// property gets an empty choice first.
/// </summary>
[HtmlTargetElement("abp-select", TagStructure = TagStructure.WithoutEndTag)]
public class AbpSelectTagHelper : AbpFormTagHelper
{
    public AbpSelectTagHelper(IHtmlGenerator generator)
        : base(generator)
    {
    }

    [HtmlAttributeName("asp-items")]
    public IEnumerable<SelectListItem> AspItems { get; set; }

    public override Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var itemsProperty = GetAttribute<SelectItemsAttribute>()?.ItemsListPropertyName;
        var items = (AspItems
                     ?? (itemsProperty == null
                         ? GetEnumItems()
                         : (IEnumerable<SelectListItem>)AspFor.ModelExplorer.Container.Model.GetType().GetProperty(itemsProperty)!
                             .GetValue(AspFor.ModelExplorer.Container.Model))).ToList();
        if (AspFor.Metadata.IsNullableValueType && items.All(item => item.Value != string.Empty))
        {
            items.Insert(0, new SelectListItem(string.Empty, string.Empty));
        }

        return RenderAsync(new SelectTagHelper(Generator) { For = AspFor, Items = items, ViewContext = ViewContext }, "select", output);
    }

    private IEnumerable<SelectListItem> GetEnumItems()
    {
        var enumType = AspFor.Metadata.UnderlyingOrModelType;
        return Enum.GetValues(enumType).Cast<object>()
            .Select(value => new SelectListItem(L[$"Enum:{enumType.Name}:{(int)value}"].ResourceNotFound ? value.ToString() : L[$"Enum:{enumType.Name}:{(int)value}"], value.ToString()));
    }
}
