/*
 * Filter part of the statement item list page model. It keeps the optional statement id the list
 * is scoped to, text and range filters, and two dropdown lists. GET loads the statement when an id
 * is present. It then fills the payment method and voucher category dropdowns from lookup
 * services, adding the results after the blank entry each list starts with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc;
using Zaltavan.FM.Shared;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Charges;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zaltavan.FM.Web.Pages.StatementItems
{
    public partial class IndexModel
    {
        /// <summary>
        /// The statement item service supplies the payment method lookup, the statement service
        /// loads the scoping statement, and the charge item service supplies the category lookup.
        /// </summary>
        private readonly IStatementItemAppService _statementItemAppService;
        private readonly IStatementAppService _statementAppService;
        private readonly IChargeItemAppService _chargeItemAppService;

        /// <summary>
        /// Bound from the query string on GET; when it is null, no statement is loaded and
        /// Statement stays null.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? StatementId { get; set; }

        public DateTime? AccountDateFilterMin { get; set; }
        public DateTime? AccountDateFilterMax { get; set; }

        public DateTime? TransactionDateFilterMin { get; set; }
        public DateTime? TransactionDateFilterMax { get; set; }

        public string VoucherIdFilter { get; set; }

        public string VoucherNumberFilter { get; set; }

        public string TransactionNumberFilter { get; set; }

        public string SummaryFilter { get; set; }

        /// <summary>
        /// Each Min and Max pair bounds one amount column, and both are nullable, so either end may
        /// stay unset.
        /// </summary>
        public decimal? DebitAmountFilterMin { get; set; }
        public decimal? DebitAmountFilterMax { get; set; }

        public decimal? CreditAmountFilterMin { get; set; }
        public decimal? CreditAmountFilterMax { get; set; }

        public decimal? BalanceFilterMin { get; set; }
        public decimal? BalanceFilterMax { get; set; }

        public string TransactionOperatorIdFilter { get; set; }

        /// <summary>
        /// Options come from PaymentMethodLookupList, so a chosen payment method arrives as its
        /// Guid, and the blank entry leaves this null.
        /// </summary>
        [SelectItems(nameof(PaymentMethodLookupList))]
        public Guid? TransactionMethodIdFilter { get; set; }

        /// <summary>
        /// Its options are filled from the charge category lookup, not from a separate voucher
        /// category service.
        /// </summary>
        [SelectItems(nameof(VoucherCategoryLookupList))]
        public Guid? VoucherCategoryIdFilter { get; set; }

        /// <summary>
        /// Set only when StatementId has a value; otherwise it remains null for the view.
        /// </summary>
        public StatementDto Statement { get; set; }

        /// <summary>
        /// Starts with one blank item so the dropdown has an unset choice; OnGetAsync appends the
        /// looked-up items after it.
        /// </summary>
        public List<SelectListItem> PaymentMethodLookupList { get; set; } = [new() { Value = string.Empty, Text = string.Empty }];

        public List<SelectListItem> VoucherCategoryLookupList { get; set; } = [new() { Value = string.Empty, Text = string.Empty }];

        public IndexModel(IStatementItemAppService statementItemAppService, IStatementAppService statementAppService, IChargeItemAppService chargeItemAppService)
        {
            _statementItemAppService = statementItemAppService;
            _statementAppService = statementAppService;
            _chargeItemAppService = chargeItemAppService;
        }

        /// <summary>
        /// Each lookup requests LimitedResultRequestDto.MaxMaxResultCount items, the largest page
        /// size that DTO permits, so results beyond that count are not fetched. Each result is
        /// mapped to a SelectListItem with its display name as text and its Guid as value. The
        /// statement load and the two lookups are awaited one after another, not in parallel.
        /// </summary>
        public async Task OnGetAsync()
        {
            if (StatementId != null)
            {
                Statement = await _statementAppService.GetAsync(StatementId.Value);
            }

            // PaymentMethodLookup data source is async
            PaymentMethodLookupList.AddRange((await _statementItemAppService.GetPaymentMethodLookupAsync(new LookupRequestDto() { MaxResultCount = LimitedResultRequestDto.MaxMaxResultCount })).Items.Select(t => new SelectListItem(t.DisplayName, t.Id.ToString())).ToList());

            // VoucherCategoryLookup data source is async
            VoucherCategoryLookupList.AddRange((await _chargeItemAppService.GetChargeCategoryLookupAsync(new ChargeCategoryLookupRequestDto() { MaxResultCount = LimitedResultRequestDto.MaxMaxResultCount })).Items.Select(t => new SelectListItem(t.DisplayName, t.Id.ToString())).ToList());

            await Task.CompletedTask;
        }
    }
}
