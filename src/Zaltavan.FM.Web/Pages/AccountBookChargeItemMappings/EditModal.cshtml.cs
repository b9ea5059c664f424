/*
 * Backs a modal that edits one mapping. GET reads the mapping together with its account book and
 * charge item, copies the mapping into an update DTO for the form, and keeps the two related
 * records for display. POST sends the bound DTO with the same Id to the app service.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Web;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.AccountBookChargeItemMappings
{
    public class EditModalModel : FMPageModel
    {

        /// <summary>
        /// Bound on GET as well as on POST, so the Id given when the modal opens is rendered as a
        /// hidden field and comes back with the form for the update call.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        
        [BindProperty]
        public AccountBookChargeItemMappingUpdateDto AccountBookChargeItemMapping { get; set; }

        /// <summary>
        /// These lack BindProperty, so they are filled only on GET and stay null during POST.
        /// </summary>
        public AccountBookDto AccountBook { get; set; }
        public ChargeItemDto ChargeItem { get; set; }

        private readonly IAccountBookChargeItemMappingsAppService _accountBookChargeItemMappingsAppService;

        public EditModalModel(IAccountBookChargeItemMappingsAppService accountBookChargeItemMappingsAppService)
        {
            _accountBookChargeItemMappingsAppService = accountBookChargeItemMappingsAppService;
        }
        
        public async Task OnGetAsync()
        {
            var accountBookChargeItemMapping = await _accountBookChargeItemMappingsAppService.GetWithNavigationPropertiesAsync(Id);
            AccountBookChargeItemMapping = ObjectMapper.Map<AccountBookChargeItemMappingDto, AccountBookChargeItemMappingUpdateDto>(accountBookChargeItemMapping.AccountBookChargeItemMapping);

            AccountBook = accountBookChargeItemMapping.AccountBook;
            ChargeItem = accountBookChargeItemMapping.ChargeItem;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _accountBookChargeItemMappingsAppService.UpdateAsync(Id, AccountBookChargeItemMapping);
            return NoContent();
        }
    }
}
