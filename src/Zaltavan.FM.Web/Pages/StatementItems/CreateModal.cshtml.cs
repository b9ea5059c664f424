/*
 * Create modal for statement items. GET hands the form an empty DTO, and POST receives the form
 * through the bound StatementItem property and passes it to the app service's create call.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.StatementItems
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public StatementItemCreateDto StatementItem { get; set; }

        private readonly IStatementItemAppService _statementItemAppService;

        public CreateModalModel(IStatementItemAppService statementItemAppService)
        {
            _statementItemAppService = statementItemAppService;
        }

        public async Task OnGetAsync()
        {
            StatementItem = new StatementItemCreateDto();
            

            // Nothing is awaited here; this only keeps the handler asynchronous.
            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {

            await _statementItemAppService.CreateAsync(StatementItem);
            // Answers with 204 No Content, so a successful create returns no markup.
            return NoContent();
        }
    }
}
