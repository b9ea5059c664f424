/*
 * Backs a fiscal year edit dialog. GET loads the stored record by Id and maps it into the update
 * DTO the form shows. POST sends the bound DTO back to the service under the same Id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.FiscalYears;

namespace Zaltavan.FM.Web.Pages.FiscalYears
{
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// Bound on GET as well as POST and rendered as a hidden field, so the posted form carries
        /// the Id back to the POST handler.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public FiscalYearUpdateDto FiscalYear { get; set; }

        private readonly IFiscalYearsAppService _fiscalYearsAppService;

        public EditModalModel(IFiscalYearsAppService fiscalYearsAppService)
        {
            _fiscalYearsAppService = fiscalYearsAppService;
        }

        public async Task OnGetAsync()
        {
            var fiscalYearDto = await _fiscalYearsAppService.GetAsync(Id);
            FiscalYear = ObjectMapper.Map<FiscalYearDto, FiscalYearUpdateDto>(fiscalYearDto);
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _fiscalYearsAppService.UpdateAsync(Id, FiscalYear);
            return NoContent();
        }
    }
}
