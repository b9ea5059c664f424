/*
 * Backs a create form for attachments. OnGetAsync supplies an empty AttachmentCreateViewModel, and
 * OnPostAsync maps the posted view model to AttachmentCreateDto through ObjectMapper, passes it to
 * CreateAsync and answers 204 No Content.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Web;
using System;
using System.Threading.Tasks;
using EasyAbp.FileManagement.Files;

namespace Zaltavan.FM.Web.Pages.Attachments
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public AttachmentCreateViewModel Attachment { get; set; }
        public CreateModalModel(IAttachmentsAppService attachmentsAppService)
        {
            _attachmentsAppService = attachmentsAppService;
        }

        public async Task OnGetAsync()
        {
            Attachment = new AttachmentCreateViewModel();
            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _attachmentsAppService.CreateAsync(ObjectMapper.Map<AttachmentCreateViewModel, AttachmentCreateDto>(Attachment));
            return NoContent();
        }

        private readonly IAttachmentsAppService _attachmentsAppService;
    }

    /// <summary>
    /// Adds no members to AttachmentCreateDto, yet OnPostAsync maps it to the base DTO type through
    /// ObjectMapper instead of passing it directly.
    /// </summary>
    public class AttachmentCreateViewModel : AttachmentCreateDto
    {

    }
}
