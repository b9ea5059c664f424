/*
 * Backs a modal form that creates an account book to charge item mapping. A GET gives the form an
 * empty create DTO, and a POST sends the bound DTO to the app service and answers with no content.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Web;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.AccountBookChargeItemMappings
{
    public class CreateModalModel : FMPageModel
    {
        private readonly IAccountBookChargeItemMappingsAppService _accountBookChargeItemMappingsAppService;

        [BindProperty]
        public AccountBookChargeItemMappingCreateDto AccountBookChargeItemMapping { get; set; }

        public CreateModalModel(IAccountBookChargeItemMappingsAppService accountBookChargeItemMappingsAppService)
        {
            _accountBookChargeItemMappingsAppService = accountBookChargeItemMappingsAppService;
        }

        public async Task OnGetAsync()
        {
            // A fresh DTO gives the form its default values to render, since nothing is loaded
            // from the service on GET.
            AccountBookChargeItemMapping = new AccountBookChargeItemMappingCreateDto();

            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            
            await _accountBookChargeItemMappingsAppService.CreateAsync(AccountBookChargeItemMapping);
            // On success the response is a 204 with no body, so the caller gets no created record
            // back.
            return NoContent();
        }
    }
}
