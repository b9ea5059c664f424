/*
 * Backs a fiscal year create dialog: GET gives the form an empty create DTO to render, and POST
 * sends the form-bound DTO to the fiscal year application service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.FiscalYears;

namespace Zaltavan.FM.Web.Pages.FiscalYears
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public FiscalYearCreateDto FiscalYear { get; set; }

        private readonly IFiscalYearsAppService _fiscalYearsAppService;

        public CreateModalModel(IFiscalYearsAppService fiscalYearsAppService)
        {
            _fiscalYearsAppService = fiscalYearsAppService;
        }

        public async Task OnGetAsync()
        {
            FiscalYear = new FiscalYearCreateDto
            {

            };

            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _fiscalYearsAppService.CreateAsync(FiscalYear);
            // No page is rendered after saving, because the 204 reply has no body; if CreateAsync
            // throws, no 204 is sent.
            return NoContent();
        }
    }
}
