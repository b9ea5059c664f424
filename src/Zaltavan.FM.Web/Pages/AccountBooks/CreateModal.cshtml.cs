/*
 * Backs a create form for an account book. OnGetAsync starts with an empty AccountBookCreateDto.
 * OnPostAsync merges the separately bound ParentsIds and ChildrenIds arrays into that DTO's own id
 * collections, then hands the DTO to the account book service and answers 204 No Content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Web;
using System;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.AccountBooks
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public AccountBookCreateDto AccountBook { get; set; }

        [BindProperty]
        public Guid[] ParentsIds { get; set; }

        [BindProperty]
        public Guid[] ChildrenIds { get; set; }

        public CreateModalModel(IAccountBookAppService accountBookAppService)
        {
            _accountBookAppService = accountBookAppService;
        }

        public async Task OnGetAsync()
        {
            AccountBook = new AccountBookCreateDto();
            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            if (ParentsIds.Length > 0)
            {
                for (var i = 0; i < ParentsIds.Length; i++)
                {
                    // AddIfNotContains skips ids the DTO already holds, so a Guid posted twice
                    // ends up in the collection only once.
                    AccountBook.ParentsIds.AddIfNotContains(ParentsIds[i]);
                }
            }
            if (ChildrenIds.Length > 0)
            {
                for (var i = 0; i < ChildrenIds.Length; i++)
                {
                    AccountBook.ChildrenIds.AddIfNotContains(ChildrenIds[i]);
                }
            }
            // Creation runs only after both merges, so the service receives the combined id lists.
            await _accountBookAppService.CreateAsync(AccountBook);
            return NoContent();
        }

        private readonly IAccountBookAppService _accountBookAppService;
    }
}
