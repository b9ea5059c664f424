using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.Layout;
using Microsoft.AspNetCore.Mvc;
using Zaltavan.FM.StatementItems;

namespace Zaltavan.FM.Web.Pages.StatementItems
{
    /// <summary>
    /// Holds the filter state for the statement items page; the properties only bind to the filter
    /// inputs in Index.cshtml, and the model loads no rows itself.
    /// </summary>
    public class IndexModel : FileManagementPageModel
    {
        public string CurrentSorting { get; set; }
        public string CurrentFilter { get; set; }
        public Guid? BankAccountId { get; set; }
        public DateTime? TransactionDateFilterMin { get; set; }
        public DateTime? TransactionDateFilterMax { get; set; }
        public decimal? DebitAmountFilterMin { get; set; }
        public decimal? DebitAmountFilterMax { get; set; }
        public decimal? CreditAmountFilterMin { get; set; }
        public decimal? CreditAmountFilterMax { get; set; }
        /// <summary>
        /// Null leaves the status filter unset.
        /// </summary>
        public BankMatchingStatusOptionTypeEnum? BankMatchingStatus { get; set; }
        public IndexModel()
        {
        }

        /// <summary>
        /// Intentionally empty: the page renders filters only.
        /// </summary>
        public async Task OnGetAsync()
        {
        }
    }
}
