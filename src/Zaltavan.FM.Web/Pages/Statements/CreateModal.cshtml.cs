/*
 * Create modal for statements. GET gives the form a new empty StatementCreateDto, and POST hands
 * the bound Statement to the app service's create call, answering with 204 No Content.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.Statements
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public StatementCreateDto Statement { get; set; }

        private readonly IStatementAppService _statementAppService;

        public CreateModalModel(IStatementAppService statementAppService)
        {
            _statementAppService = statementAppService;
        }

        public async Task OnGetAsync()
        {
            Statement = new StatementCreateDto();

            // Only keeps the handler asynchronous; nothing is awaited.
            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _statementAppService.CreateAsync(Statement);
            return NoContent();
        }
    }
}
