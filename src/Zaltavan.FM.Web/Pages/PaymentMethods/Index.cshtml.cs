/*
 * Page model for the payment method list page: it holds text, numeric range and yes/no filter
 * properties, plus two dropdown choice lists. The GET handler loads nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Shared;
using Zaltavan.FM.Payments;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zaltavan.FM.Web.Pages.PaymentMethods
{
    public class IndexModel : AbpPageModel
    {
        private readonly IPaymentMethodAppService _paymentMethodAppService;

        /// <summary>
        /// None of these filter properties has BindProperty, so Razor Pages model binding leaves
        /// them unset on requests.
        /// </summary>
        public string NameFilter { get; set; }

        public string AliasFilter { get; set; }

        public string DisplayNameFilter { get; set; }

        public string DescriptionFilter { get; set; }

        /// <summary>
        /// A Min and Max pair bounds the additional fee; both are nullable, so either end may stay
        /// unset.
        /// </summary>
        public decimal? AdditionalFeeFilterMin { get; set; }
        public decimal? AdditionalFeeFilterMax { get; set; }

        /// <summary>
        /// Kept as a string rather than a bool so the blank dropdown entry can express no choice
        /// next to true and false.
        /// </summary>
        [SelectItems(nameof(AdditionalFeeByPercentageBoolFilterItems))]
        public string AdditionalFeeByPercentageFilter { get; set; }

        public int? DisplayOrderFilterMin { get; set; }
        public int? DisplayOrderFilterMax { get; set; }

        [SelectItems(nameof(IsActiveBoolFilterItems))]
        public string IsActiveFilter { get; set; }

        /// <summary>
        /// Both lists are built with the same three entries: a blank unset choice followed by Yes
        /// and No, which post true and false.
        /// </summary>
        public List<SelectListItem> AdditionalFeeByPercentageBoolFilterItems { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("", ""),
            new SelectListItem("Yes", "true"),
            new SelectListItem("No", "false")
        };
        public List<SelectListItem> IsActiveBoolFilterItems { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("", ""),
            new SelectListItem("Yes", "true"),
            new SelectListItem("No", "false")
        };


        public IndexModel(IPaymentMethodAppService paymentMethodAppService)
        {
            _paymentMethodAppService = paymentMethodAppService;
        }

        /// <summary>
        /// Only completes; no filters or rows are read here.
        /// </summary>
        public async Task OnGetAsync()
        {
            await Task.CompletedTask;
        }
    }
}
