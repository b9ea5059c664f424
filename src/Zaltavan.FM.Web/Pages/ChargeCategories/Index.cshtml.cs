/*
 * Supplies the charge category list page with filter properties and their dropdown options.
 * OnGetAsync does no work, so the filters keep their defaults and only the option lists carry
 * content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Zaltavan.FM.Shared;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages.ChargeCategories
{
    public class IndexModel : AbpPageModel
    {
        public string NameFilter { get; set; }
        public string AliasFilter { get; set; }
        public string DisplayNameFilter { get; set; }
        public string CodeFilter { get; set; }
        public string DescriptionFilter { get; set; }
        [SelectItems(nameof(ChargeTypeFilterItems))]
        public int? ChargeTypeFilter { get; set; }
        /// <summary>
        /// Expression-bodied, so the list is rebuilt with fresh localized text on each read.
        /// </summary>
        public List<SelectListItem> ChargeTypeFilterItems => GetChargeTypeSelectList();
        public int? DisplayOrderFilterMin { get; set; }
        public int? DisplayOrderFilterMax { get; set; }
        [SelectItems(nameof(IsActiveBoolFilterItems))]
        public string IsActiveFilter { get; set; }

        /// <summary>
        /// The filter is a string, not a bool, so the blank first option can stand for no selection
        /// next to the literal values true and false.
        /// </summary>
        public List<SelectListItem> IsActiveBoolFilterItems { get; set; } = new()
        {
            new SelectListItem(string.Empty, string.Empty),
            new SelectListItem("Yes", "true"),
            new SelectListItem("No", "false")
        };
        public IndexModel(IChargeCategoryAppService chargeCategoryAppService)
        {
            _chargeCategoryAppService = chargeCategoryAppService;
        }

        public async Task OnGetAsync()
        {

            await Task.CompletedTask;
        }

        private List<SelectListItem> GetChargeTypeSelectList()
        {
            // Each option's value is the enum's integer as text and its label is the localized
            // string for that number, e.g. value 1 gives label key Enum:ChargeType:1 and option
            // value "1".
            var list = Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new SelectListItem(L["Enum:ChargeType:" + ((int)d).ToString()], ((int)d).ToString()))
                .ToList();
            // AddFirst puts a blank option at index 0, ahead of every enum entry.
            list.AddFirst(new SelectListItem(string.Empty, string.Empty));
            return list;
        }

        private readonly IChargeCategoryAppService _chargeCategoryAppService;
    }
}
