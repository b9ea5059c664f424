/*
 * Prepares the charge item list page. It holds filter properties for text, ranges, id strings and
 * lookups, and OnGetAsync fills the payment method and charge category dropdowns from the charge
 * item service, one call after the other. Charge type options come from a localized enum list that
 * is rebuilt on each read, and the yes/no options for the account-checked filter are fixed. The
 * filters have no BindProperty and are left at their defaults.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages.ChargeItems
{
    public class IndexModel : AbpPageModel
    {
        public string NameFilter { get; set; }
        public string AliasFilter { get; set; }
        public string SerialNumberFilter { get; set; }
        [SelectItems(nameof(ChargeTypeFilterItems))]
        public int? ChargeTypeFilter { get; set; }
        /// <summary>
        /// Rebuilt on every read through GetChargeTypeSelectList, so the options follow the current
        /// localization.
        /// </summary>
        public List<SelectListItem> ChargeTypeFilterItems => GetChargeTypeSelectList();
        public DateTime? ChargeDateFilterMin { get; set; }
        public DateTime? ChargeDateFilterMax { get; set; }
        public decimal? AccruedFilterMin { get; set; }
        public decimal? AccruedFilterMax { get; set; }
        public decimal? ActualFilterMin { get; set; }
        public decimal? ActualFilterMax { get; set; }
        public string DescriptionFilter { get; set; }
        public string TransactionNumberFilter { get; set; }
        public DateTime? TransactionTimeFilterMin { get; set; }
        public DateTime? TransactionTimeFilterMax { get; set; }
        /// <summary>
        /// A string rather than a bool, so the blank option can stay distinct from true and false.
        /// </summary>
        [SelectItems(nameof(IsAccountCheckedBoolFilterItems))]
        public string IsAccountCheckedFilter { get; set; }
        public DateTime? AccountCheckingTimeFilterMin { get; set; }
        public DateTime? AccountCheckingTimeFilterMax { get; set; }
        public string AccountCheckingNotesFilter { get; set; }
        public string PayerIdFilter { get; set; }
        public string PayeeIdFilter { get; set; }
        public string OperatorIdFilter { get; set; }
        public string VerifierIdFilter { get; set; }
        public string CashierIdFilter { get; set; }
        public string ClerkIdFilter { get; set; }
        public string AccountingSupervisorIdFilter { get; set; }
        public string NegativeIdFilter { get; set; }
        [SelectItems(nameof(PaymentMethodLookupList))]
        public Guid? PaymentMethodIdFilter { get; set; }
        [SelectItems(nameof(ChargeCategoryLookupList))]
        public Guid? ChargeCategoryIdFilter { get; set; }

        public List<SelectListItem> IsAccountCheckedBoolFilterItems { get; set; } = new()
        {
            new SelectListItem(string.Empty, string.Empty),
            new SelectListItem("Yes", "true"),
            new SelectListItem("No", "false")
        };

        /// <summary>
        /// Starts with one blank option, and OnGetAsync appends the fetched methods after it, so
        /// the blank stays first. Razor Pages create the page model per request, so the appends do
        /// not pile up across requests.
        /// </summary>
        public List<SelectListItem> PaymentMethodLookupList { get; set; } = new() {new(string.Empty, string.Empty)};

        public List<SelectListItem> ChargeCategoryLookupList { get; set; } = new() { new(string.Empty, string.Empty) };

        public IndexModel(IChargeItemAppService chargeItemAppService)
        {
            _chargeItemAppService = chargeItemAppService;
        }

        public async Task OnGetAsync()
        {
            // Requests up to LimitedResultRequestDto.MaxMaxResultCount items, the largest page
            // size that request DTOs allow. Each item becomes an option with DisplayName as its
            // label and the string form of its Id as its value.
            PaymentMethodLookupList.AddRange((await _chargeItemAppService.GetPaymentMethodLookupAsync(new LookupRequestDto
            {
                MaxResultCount = LimitedResultRequestDto.MaxMaxResultCount
            })).Items.Select(t => new SelectListItem(t.DisplayName, t.Id.ToString())).ToList());
            // Runs only after the payment method lookup has completed. It uses the same size limit
            // and option shape, with ChargeCategoryLookupRequestDto as the request.
            ChargeCategoryLookupList.AddRange((await _chargeItemAppService.GetChargeCategoryLookupAsync(new ChargeCategoryLookupRequestDto
            {
                MaxResultCount = LimitedResultRequestDto.MaxMaxResultCount
            })).Items.Select(t => new SelectListItem(t.DisplayName, t.Id.ToString())).ToList());

            await Task.CompletedTask;
        }

        private List<SelectListItem> GetChargeTypeSelectList()
        {
            var list = Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new SelectListItem(L["Enum:ChargeType:" + ((int)d).ToString()], ((int)d).ToString()))
                .ToList();
            // A blank option at index 0 lets the charge type dropdown open with nothing chosen.
            list.AddFirst(new SelectListItem(string.Empty, string.Empty));
            return list;
        }

        private readonly IChargeItemAppService _chargeItemAppService;
    }
}
