/*
 * Backs a create form for charge categories. OnGetAsync prepares an empty ChargeCategoryCreateDto
 * plus a localized dropdown of ChargeType values, and OnPostAsync passes the posted DTO to
 * CreateAsync and answers 204 No Content.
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
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public ChargeCategoryCreateDto ChargeCategory { get; set; }

        public SelectList ChargeTypeSelectList;

        public CreateModalModel(IChargeCategoryAppService chargeCategoryAppService)
        {
            _chargeCategoryAppService = chargeCategoryAppService;
        }

        public async Task OnGetAsync()
        {
            ChargeCategory = new ChargeCategoryCreateDto();
            // Each enum member becomes an Id/Name pair: the Id is its integer value and the Name
            // is the localized text under a key built from that value, so a member whose value is
            // 2 reads key Enum:ChargeType:2.
            var chargeTypeList = Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new { Id = (int)d, Name = L["Enum:ChargeType:" + ((int)d).ToString()] }).ToList();
            ChargeTypeSelectList = new SelectList(chargeTypeList, "Id", "Name");

            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _chargeCategoryAppService.CreateAsync(ChargeCategory);
            return NoContent();
        }

        private readonly IChargeCategoryAppService _chargeCategoryAppService;
    }
}
