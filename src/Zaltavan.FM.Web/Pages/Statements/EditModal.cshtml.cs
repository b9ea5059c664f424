/*
 * Edit modal for statements. GET fetches the statement by Id and maps it to StatementUpdateDto
 * through the profile map. POST sends the bound DTO with that Id to the update call.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.Statements
{
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// Bound from the query on GET and posted back as a hidden field, so both handlers work on
        /// the same Id.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public StatementUpdateDto Statement { get; set; }

        private readonly IStatementAppService _statementAppService;

        public EditModalModel(IStatementAppService statementAppService)
        {
            _statementAppService = statementAppService;
        }

        public async Task OnGetAsync()
        {
            var statement = await _statementAppService.GetAsync(Id);
            Statement = ObjectMapper.Map<StatementDto, StatementUpdateDto>(statement);
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _statementAppService.UpdateAsync(Id, Statement);
            return NoContent();
        }
    }
}
