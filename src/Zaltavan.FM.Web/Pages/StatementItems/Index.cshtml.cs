/*
 * Holds the statement item list page's state as settable properties: a sort string, a filter
 * string and two optional values.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Mvc;
using Zaltavan.FM.StatementItems;

namespace Zaltavan.FM.Web.Pages.StatementItems
{
    public partial class IndexModel : FMPageModel
    {
        public string CurrentSorting { get; set; }
        public string CurrentFilter { get; set; }
        public Guid? BankAccountId { get; set; }
        /// <summary>
        /// Nullable, so the page can hold no status at all, and null stays distinct from every enum
        /// member.
        /// </summary>
        public BankMatchingStatusOptionTypeEnum? BankMatchingStatus { get; set; }
    }
}
