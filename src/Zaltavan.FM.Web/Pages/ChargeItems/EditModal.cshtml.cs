/*
 * Backs a modal that edits an existing charge item identified by Id. A GET maps the stored item
 * into a ChargeItemUpdateDto, preselects its charge type and loads its account book mappings in
 * creation order. It also reads the file container configuration that
 * GetAllowedFileExtensionsJsCode turns into script text. A POST takes the same merge steps as
 * creation (account books, picked file ids, new uploads, description) and then updates the item
 * under Id.
 */
using EasyAbp.FileManagement.Containers;
using EasyAbp.FileManagement.Files;
using EasyAbp.FileManagement.Files.Dtos;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaltavan.FM.Charges;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.Content;

namespace Zaltavan.FM.Web.Pages.ChargeItems
{
    public class EditModalModel : FMPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public ChargeItemUpdateDto ChargeItem { get; set; }

        public Payments.PaymentMethodDto PaymentMethod { get; set; }
        public ChargeCategoryDto ChargeCategory { get; set; }

        public SelectList ChargeTypeSelectList;

        [BindProperty]
        [TextArea]
        public string Description { get; set; } = null;

        [BindProperty]
        public Guid[] AccountBookIds { get; set; }

        [BindProperty]
        public string PickedFileIds { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public string FileContainerName { get; set; }
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? OwnerUserId { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? ParentId { get; set; }

        [BindProperty]
        public IFormFile[] UploadedFiles { get; set; }

        public PublicFileContainerConfiguration Configuration { get; set; }

        /// <summary>
        /// Filled in OnGetAsync with up to 1000 mappings of this item, ordered oldest first by
        /// creation time.
        /// </summary>
        public List<AccountBookChargeItemMappingWithNavigationPropertiesDto> AccountBookChargeItemMappings { get; set; } = new List<AccountBookChargeItemMappingWithNavigationPropertiesDto>();


        private readonly IChargeItemAppService _chargeItemAppService;
        private readonly IAccountBookChargeItemMappingsAppService _accountBookChargeItemMappingsAppService;
        private readonly IFileAppService _fileService;

        public EditModalModel(IChargeItemAppService chargeItemAppService, IAccountBookChargeItemMappingsAppService accountBookChargeItemMappingsAppService, IFileAppService fileService)
        {
            _chargeItemAppService = chargeItemAppService;
            _accountBookChargeItemMappingsAppService = accountBookChargeItemMappingsAppService;
            _fileService = fileService;
        }

        public async Task OnGetAsync()
        {
            var chargeItem = await _chargeItemAppService.GetWithNavigationPropertiesAsync(Id);
            ChargeItem = ObjectMapper.Map<ChargeItemDto, ChargeItemUpdateDto>(chargeItem.ChargeItem);
            
            // Copied into the separate page property because the form binds that property, and
            // OnPostAsync copies it back into the DTO.
            Description = ChargeItem.Description;
            PaymentMethod = chargeItem.PaymentMethod;
            ChargeCategory = chargeItem.ChargeCategory;

            // Option values are the enum integers, and option text is the localized
            // Enum:ChargeType:<n> entry.
            var chargeTypes = Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new { Id = (int)d, Name = L[$"Enum:ChargeType:" + (int)d] }).ToList();

            // The current charge type's Id is passed as the selected value so the dropdown opens on it.
            ChargeTypeSelectList = new SelectList(chargeTypes, "Id", "Name", chargeTypes.FirstOrDefault(x => x.Id == (int)ChargeItem.ChargeType)?.Id);


            var input = new GetAccountBookChargeItemMappingsInput();
            input.ChargeItemId = chargeItem.ChargeItem.Id;
            // Only the first 1000 mappings are requested in a single page; any beyond that are not
            // loaded.
            input.MaxResultCount = 1000;
            input.SkipCount = 0;
            var data = await _accountBookChargeItemMappingsAppService.GetListAsync(input);
            foreach (var item in data.Items)
            {
                AccountBookChargeItemMappings.Add(item);
            }

            // Sorted after loading so the list shows mappings oldest first, whatever order the
            // service returned.
            AccountBookChargeItemMappings = AccountBookChargeItemMappings
                .OrderBy(x => x.AccountBookChargeItemMapping.CreationTime).ToList();


            // Read on each GET because GetAllowedFileExtensionsJsCode uses Configuration while the
            // page renders.
            Configuration = await _fileService.GetConfigurationAsync(FileContainerName, OwnerUserId);
        }


        /// <summary>
        /// Merges the posted account books, picked and uploaded files and the description into the
        /// bound DTO, then updates the item under Id; AddIfNotContains skips duplicate ids.
        /// </summary>
        public async Task<IActionResult> OnPostAsync()
        {
            if (AccountBookIds.Length > 0)
            {
                for (int i = 0; i < AccountBookIds.Length; i++)
                {
                    ChargeItem.AccountBookIds.AddIfNotContains(AccountBookIds[i]);
                }
            }

            var pickedFileIds = Array.Empty<string>();
            if (!string.IsNullOrWhiteSpace(PickedFileIds))
            {
                pickedFileIds = PickedFileIds.Split(",");
            }

            if (pickedFileIds.Length > 0)
            {
                for (int i = 0; i < pickedFileIds.Length; i++)
                {
                    // Each comma-separated entry must parse as a Guid; an empty or malformed entry
                    // throws FormatException before any upload or update.
                    ChargeItem.FileIds.AddIfNotContains(Guid.Parse(pickedFileIds[i]));
                }
            }


            var fileInput = new CreateManyFileWithStreamInput
            {
                FileContainerName = FileContainerName,
                OwnerUserId = OwnerUserId,
                ParentId = ParentId,
            };

            if (UploadedFiles.Length > 0)
            {
                foreach (var uploadFile in UploadedFiles)
                {
                    fileInput.FileContents.Add(
                        new RemoteStreamContent(
                            stream: uploadFile.OpenReadStream(),
                            fileName: uploadFile.FileName,
                            contentType: uploadFile.ContentType
                        ));
                }

                // New uploads are stored before the update, and their returned ids are added to
                // the item's FileIds.
                var uploadOutput = await _fileService.CreateManyWithStreamAsync(fileInput);
                foreach (var file in uploadOutput.Items.ToList())
                {
                    ChargeItem.FileIds.AddIfNotContains(file.FileInfo.Id);
                }
            }

            ChargeItem.Description = Description;

            await _chargeItemAppService.UpdateAsync(Id, ChargeItem);
            return NoContent();
        }

        /// <summary>
        /// Gives the same output as in creation: the enabled extensions without their leading dot
        /// as a script array such as ['jpg' ,'png'], or [] when nothing is configured.
        /// </summary>
        public virtual string GetAllowedFileExtensionsJsCode()
        {
            if (Configuration.FileExtensionsConfiguration.IsNullOrEmpty())
            {
                return "[]";
            }

            return "['" + Configuration.FileExtensionsConfiguration.Where(x => x.Value)
                .Select(x => x.Key.ReplaceFirst(".", "")).JoinAsString("' ,'") + "']";
        }
    }
}
