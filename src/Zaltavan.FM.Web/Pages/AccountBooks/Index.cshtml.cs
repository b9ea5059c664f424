/*
 * Supplies the filter fields for the account book list page: text filters, min/max ranges for
 * three dates and for display order, an owner filter and an active-flag select. OnGetAsync sets
 * nothing, and none of these properties carry BindProperty, so each one renders at its default.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Zaltavan.FM.Accounts;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages.AccountBooks
{
    public class IndexModel : AbpPageModel
    {
        private readonly IAccountBookAppService _accountBookAppService;

        public string? NameFilter { get; set; }
        public string? AliasFilter { get; set; }
        public string? DisplayNameFilter { get; set; }
        public string? SerialNumberFilter { get; set; }
        /// <summary>
        /// Each date and number filter comes as a nullable Min and Max pair, so either end of a
        /// range can be left blank.
        /// </summary>
        public DateTime? StartUsingDateFilterMin { get; set; }
        
        public DateTime? StartUsingDateFilterMax { get; set; }
        
        public DateTime? ValidityBeginDateFilterMin { get; set; }
        
        public DateTime? ValidityBeginDateFilterMax { get; set; }
        
        public DateTime? ValidityEndDateFilterMin { get; set; }
        
        public DateTime? ValidityEndDateFilterMax { get; set; }
        
        public string? OwnerIdFilter { get; set; }
        
        /// <summary>
        /// Rendered as a select over the three entries below. The chosen value is a string, either
        /// "true", "false" or blank, not a bool.
        /// </summary>
        [SelectItems(nameof(IsActiveBoolFilterItems))]
        public string? IsActiveFilter { get; set; }
        
        public List<SelectListItem> IsActiveBoolFilterItems { get; set; } =
        [
            new("", ""),
            new("Yes", "true"),
            new("No", "false")
        ];

        public int? DisplayOrderFilterMin { get; set; }
        public int? DisplayOrderFilterMax { get; set; }

        public IndexModel(IAccountBookAppService accountBookAppService)
        {
            _accountBookAppService = accountBookAppService;
        }

        public async Task OnGetAsync()
        {
            await Task.CompletedTask;
        }
    }
}
