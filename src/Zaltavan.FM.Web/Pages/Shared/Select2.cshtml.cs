/*
 * Page model for a lookup dialog: GET copies the currently selected id and its display name from
 * the handler's arguments into properties, so the view can show what is already chosen.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc;
using Zaltavan.FM.Shared;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zaltavan.FM.Web.Pages.Shared
{
    public class LookupModal : FMPageModel
    {
        public string CurrentId { get; set; }
        public string CurrentDisplayName { get; set; }

        /// <summary>
        /// The arguments are stored exactly as given, without any check, so either may be null.
        /// </summary>
        public async Task OnGetAsync(string currentId, string currentDisplayName)
        {
            CurrentId = currentId;
            CurrentDisplayName = currentDisplayName;

            await Task.CompletedTask;
        }
    }
}
