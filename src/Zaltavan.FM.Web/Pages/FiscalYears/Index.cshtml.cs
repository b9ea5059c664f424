/*
 * Page model for the fiscal year list page: it holds text, date range and active-state filter
 * properties, plus the choices for the active-state dropdown. Its GET handler loads no data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Shared;
using Zaltavan.FM.FiscalYears;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zaltavan.FM.Web.Pages.FiscalYears
{
    public class IndexModel : AbpPageModel
    {
        private readonly IFiscalYearsAppService _fiscalYearsAppService;

        /// <summary>
        /// These filter properties carry no BindProperty attribute, so Razor Pages model binding
        /// does not fill them from the request.
        /// </summary>
        public string NameFilter { get; set; }

        public string AliasFilter { get; set; }

        public string DisplayNameFilter { get; set; }

        public string CodeFilter { get; set; }

        /// <summary>
        /// A Min and Max pair bounds one date range, and both are nullable, so either end may be
        /// left unset.
        /// </summary>
        public DateTime? StartDateFilterMin { get; set; }
        public DateTime? StartDateFilterMax { get; set; }

        public DateTime? EndDateFilterMin { get; set; }
        public DateTime? EndDateFilterMax { get; set; }

        /// <summary>
        /// SelectItems names the list below, so the ABP form tag helpers render this string
        /// property as a dropdown of those items.
        /// </summary>
        [SelectItems(nameof(IsActiveBoolFilterItems))]
        public string IsActiveFilter { get; set; }

        /// <summary>
        /// The blank first entry gives the dropdown an unset option, and the other two post the
        /// strings true and false into IsActiveFilter.
        /// </summary>
        public List<SelectListItem> IsActiveBoolFilterItems { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("", ""),
            new SelectListItem("Yes", "true"),
            new SelectListItem("No", "false")
        };
        public IndexModel(IFiscalYearsAppService fiscalYearsAppService)
        {
            _fiscalYearsAppService = fiscalYearsAppService;
        }

        public async Task OnGetAsync()
        {
            await Task.CompletedTask;
        }
    }
}
