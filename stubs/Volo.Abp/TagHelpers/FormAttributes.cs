// Stand-in for Volo.Abp.AspNetCore.Mvc.UI.Bootstrap (not served here): the attributes that tell the
// form tag helpers how to render a property.
using System;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

/// <summary>
/// The select's items are the SelectListItems in the property of this name on the same model.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class SelectItemsAttribute : Attribute
{
    public SelectItemsAttribute(string itemsListPropertyName)
    {
        ItemsListPropertyName = itemsListPropertyName;
    }

    public string ItemsListPropertyName { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class TextAreaAttribute : Attribute
{
}
