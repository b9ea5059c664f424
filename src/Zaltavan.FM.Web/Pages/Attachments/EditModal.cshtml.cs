/*
 * Backs an edit form for one attachment. OnGetAsync loads the attachment by Id and maps it to an
 * AttachmentUpdateViewModel for display. OnPostAsync maps the edited view model back to
 * AttachmentUpdateDto, sends it with the same Id to UpdateAsync and answers 204 No Content.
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
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// Bound on GET as well as POST so OnGetAsync can load the record; HiddenInput writes it
        /// out as a hidden field, which is how the POST receives the Id again.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public AttachmentUpdateViewModel Attachment { get; set; }

        public EditModalModel(IAttachmentsAppService attachmentsAppService)
        {
            _attachmentsAppService = attachmentsAppService;
        }

        public async Task OnGetAsync()
        {
            var attachmentDto = await _attachmentsAppService.GetAsync(Id);
            Attachment = ObjectMapper.Map<AttachmentDto, AttachmentUpdateViewModel>(attachmentDto);
        }

        public async Task<NoContentResult> OnPostAsync()
        {
            await _attachmentsAppService.UpdateAsync(Id, ObjectMapper.Map<AttachmentUpdateViewModel, AttachmentUpdateDto>(Attachment));
            return NoContent();
        }

        private readonly IAttachmentsAppService _attachmentsAppService;
    }

    public class AttachmentUpdateViewModel : AttachmentUpdateDto
    {

    }
}
