/*
 * Backs the statement list page with one property per statement filter field. Text fields are
 * strings, dates and amounts are Min/Max pairs of nullable values, and type and result are
 * nullable enums. The GET handler loads nothing.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Content;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using System;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.Statements
{
    public class IndexModel : AbpPageModel
    {
        
        /// <summary>
        /// None of the filter properties carries a binding attribute, so model binding does not
        /// copy request values into them.
        /// </summary>
        public string NameFilter { get; set; }
        
        public string AliasFilter { get; set; }
        
        public string DisplayNameFilter { get; set; }
        
        /// <summary>
        /// Each Min/Max pair is nullable, so an unset side stays null rather than holding a default
        /// date or zero.
        /// </summary>
        public DateTime? CheckingDateTimeFilterMin { get; set; }
        
        public DateTime? CheckingDateTimeFilterMax { get; set; }
        
        public DateTime? BeginTimeFilterMin { get; set; }
        
        public DateTime? BeginTimeFilterMax { get; set; }
        
        public DateTime? EndTimeFilterMin { get; set; }
        
        public DateTime? EndTimeFilterMax { get; set; }
        
        public string SerialNumberFilter { get; set; }
        
        public string CurrencyFilter { get; set; }
        
        public decimal? BeginningBalanceFilterMin { get; set; }
        public decimal? BeginningBalanceFilterMax { get; set; }
        
        public decimal? EndingBalanceFilterMin { get; set; }
        public decimal? EndingBalanceFilterMax { get; set; }
        
        public decimal? IncomeTotalFilterMin { get; set; }
        public decimal? IncomeTotalFilterMax { get; set; }
        
        public decimal? ExpenseTotalFilterMin { get; set; }
        public decimal? ExpenseTotalFilterMax { get; set; }
        
        public decimal? BalanceFilterMin { get; set; }
        public decimal? BalanceFilterMax { get; set; }
        
        /// <summary>
        /// Being nullable, an unset filter differs from every StatementType value, including the
        /// enum's zero value.
        /// </summary>
        public StatementType? StatementTypeFilter { get; set; }
        
        public StatementResult? StatementResultFilter { get; set; }
        
        public string ResultRemarkFilter { get; set; }
        
        public string DescriptionFilter { get; set; }
        
        public DateTime? StatementDateFilterMin { get; set; }
        
        public DateTime? StatementDateFilterMax { get; set; }

        private readonly IStatementAppService _statementAppService;

        public IndexModel(IStatementAppService statementAppService)
        {
            _statementAppService = statementAppService;
        }

        /// <summary>
        /// Returns an already completed task; the handler fetches no data.
        /// </summary>
        public async Task OnGetAsync()
        {            
            await Task.CompletedTask;
        }
    }
}
