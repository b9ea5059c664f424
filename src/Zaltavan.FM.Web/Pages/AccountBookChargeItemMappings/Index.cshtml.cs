/*
 * Holds the state for the mapping list page. OnGetAsync does no work, so the page renders with the
 * filter at its default and the select entries below.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Zaltavan.FM.Charges;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages.AccountBookChargeItemMappings
{
    public class IndexModel : AbpPageModel
    {
        /// <summary>
        /// Ties the filter to the three-entry list below. Its blank first entry lets the select
        /// start with no choice, and the other two carry the strings "true" and "false".
        /// </summary>
        [SelectItems(nameof(IsMainBoolFilterItems))]
        public string? IsMainFilter { get; set; }
        
        public List<SelectListItem> IsMainBoolFilterItems { get; set; } =
        [
            new("", ""),
            new("Yes", "true"),
            new("No", "false")
        ];

        private readonly IAccountBookChargeItemMappingsAppService _accountBookChargeItemMappingsAppService;

        public IndexModel(IAccountBookChargeItemMappingsAppService accountBookChargeItemMappingsAppService)
        {
            _accountBookChargeItemMappingsAppService = accountBookChargeItemMappingsAppService;
        }

        public async Task OnGetAsync()
        {
            await Task.CompletedTask;
        }
    }
}
