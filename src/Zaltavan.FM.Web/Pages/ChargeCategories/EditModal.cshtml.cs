/*
 * Backs an edit form for one charge category. OnGetAsync fetches the category by Id, maps it to a
 * ChargeCategoryUpdateDto and builds the localized ChargeType dropdown. OnPostAsync sends the
 * posted DTO with the same Id to UpdateAsync and answers 204 No Content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Web;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zaltavan.FM.Web.Pages.ChargeCategories
{
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// Accepted on GET so the category can be fetched, and written out as a hidden field so the
        /// POST carries the same Id back.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public ChargeCategoryUpdateDto ChargeCategory { get; set; }

        public SelectList ChargeTypeSelectList;

        public EditModalModel(IChargeCategoryAppService chargeCategoryAppService)
        {
            _chargeCategoryAppService = chargeCategoryAppService;
        }

        public async Task OnGetAsync()
        {
            var chargeCategoryDto = await _chargeCategoryAppService.GetAsync(Id);
            ChargeCategory = ObjectMapper.Map<ChargeCategoryDto, ChargeCategoryUpdateDto>(chargeCategoryDto);

            var chargeTypeList = Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new { Id = (int)d, Name = L["Enum:ChargeType:" + ((int)d).ToString()] }).ToList();
            // Option values are the enum integers and the shown text is the localized name.
            ChargeTypeSelectList = new SelectList(chargeTypeList, "Id", "Name");
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _chargeCategoryAppService.UpdateAsync(Id, ChargeCategory);
            return NoContent();
        }

        private readonly IChargeCategoryAppService _chargeCategoryAppService;
    }
}
