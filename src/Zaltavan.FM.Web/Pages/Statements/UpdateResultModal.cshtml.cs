/*
 * Modal for changing a statement's result. GET loads the statement, maps it to
 * StatementUpdateResultDto, and builds a drop-down of every StatementResult value with the current
 * one preselected. POST passes the bound DTO to UpdateResultAsync.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.Statements
{
    public class UpdateResultModalModel : FMPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public StatementUpdateResultDto Statement { get; set; }

        /// <summary>
        /// A field rather than a bound property, so it is built only on GET and is null during
        /// POST.
        /// </summary>
        public SelectList StatementResultSelectList;

        private readonly IStatementAppService _statementAppService;

        public UpdateResultModalModel(IStatementAppService statementAppService)
        {
            _statementAppService = statementAppService;
        }

        public async Task OnGetAsync()
        {
            var statement = await _statementAppService.GetAsync(Id);
            Statement = ObjectMapper.Map<StatementDto, StatementUpdateResultDto>(statement);
            // Each enum value becomes an item with Id set to its integer and Name set to the
            // localized text under "Enum:StatementResult:" plus that integer. For example, the
            // value 2 reads the key "Enum:StatementResult:2".
            var lsStatementResult = Enum.GetValues(typeof(StatementResult))
            .Cast<StatementResult>()
            .Select(d => new { Id = (int)d, Name = L["Enum:StatementResult:" + ((int)d).ToString()] }).ToList();
            // If no listed Id equals the integer of the current result, FirstOrDefault yields null
            // and no item is preselected.
            StatementResultSelectList = new SelectList(lsStatementResult, "Id", "Name", lsStatementResult.FirstOrDefault(x=>x.Id == (int)Statement.StatementResult)?.Id);
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _statementAppService.UpdateResultAsync(Id, Statement);
            return NoContent();
        }
    }
}
