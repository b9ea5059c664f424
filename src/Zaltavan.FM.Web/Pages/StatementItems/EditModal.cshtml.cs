/*
 * Edit modal for statement items. GET loads the item with its parent statement by Id and maps the
 * item to an update DTO through the profile map. POST sends the bound DTO with the same Id to the
 * update call.
 */
using Zaltavan.FM.Accounts;
using Microsoft.AspNetCore.Mvc;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.StatementItems
{
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// SupportsGet binds Id from the query string on GET, and HiddenInput renders it into the
        /// form so the POST receives it again.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public StatementItemUpdateDto StatementItem { get; set; }

        /// <summary>
        /// Not bound, so it is filled only on GET for display and is null during POST.
        /// </summary>
        public StatementDto Statement { get; set; }

        private readonly IStatementItemAppService _statementItemAppService;

        public EditModalModel(IStatementItemAppService statementItemAppService)
        {
            _statementItemAppService = statementItemAppService;
        }

        public async Task OnGetAsync()
        {

            var statementItemWithNavigationProperties = await _statementItemAppService.GetWithNavigationPropertiesAsync(Id);
            StatementItem = ObjectMapper.Map<StatementItemDto, StatementItemUpdateDto>(statementItemWithNavigationProperties.StatementItem);
            Statement = statementItemWithNavigationProperties.Statement;
        }

        public async Task<IActionResult> OnPostAsync()
        {

            await _statementItemAppService.UpdateAsync(Id, StatementItem);
            return NoContent();
        }
    }
}
