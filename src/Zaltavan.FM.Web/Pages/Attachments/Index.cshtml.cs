/*
 * Serves the attachment list page; OnGetAsync does no work, so the page renders with every filter
 * property at its default.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Web;
using System;
using System.Threading.Tasks;
using EasyAbp.FileManagement.Files;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zaltavan.FM.Web.Pages.Attachments
{
    public class IndexModel : AbpPageModel
    {
        /// <summary>
        /// None of these filter properties carries a BindProperty attribute and nothing here
        /// assigns them, so each one is null when the page renders.
        /// </summary>
        public string NameFilter { get; set; }
        public string DescriptionFilter { get; set; }
        public string EntityTypeFilter { get; set; }
        public string EntityIdFilter { get; set; }
        public string GroupFilter { get; set; }
        public string FileIdFilter { get; set; }
        public int? DisplayOrderFilterMin { get; set; }
        public int? DisplayOrderFilterMax { get; set; }
        public string MimeTypeFilter { get; set; }
        public IndexModel(IAttachmentsAppService attachmentsAppService)
        {
            _attachmentsAppService = attachmentsAppService;
        }

        public async Task OnGetAsync()
        {

            await Task.CompletedTask;
        }

        private readonly IAttachmentsAppService _attachmentsAppService;
    }
}
