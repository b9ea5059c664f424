/*
 * Backs a modal that prepares and saves a new charge item. A GET fills a ChargeItemCreateDto
 * either from query values or, when Id is given, from an existing item. That existing item is
 * either copied as it is or turned into its reverse. The GET then builds the charge type list and
 * reads the file container configuration that GetAllowedFileExtensionsJsCode renders for the page
 * script. A POST merges the chosen account books, picked file ids and newly uploaded files into
 * the bound DTO and creates the item. The posted container name, owner and parent folder decide
 * where uploads are stored.
 */
using EasyAbp.FileManagement.Containers;
using EasyAbp.FileManagement.Files;
using EasyAbp.FileManagement.Files.Dtos;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Linq;
using System.Threading.Tasks;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Charges;
using Zaltavan.FM.Files;
using Zaltavan.FM.Payments;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.Content;

namespace Zaltavan.FM.Web.Pages.ChargeItems
{
    public class CreateModalModel : FMPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? Id { get; set; }

        /// <summary>
        /// Only read when Id is set: Copy keeps the source item's type and applies the localized
        /// copy postfix to its name, while Refund reverses the item.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public CopyType CopyType { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public int? ChargeTypeId { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? ChargeCategoryId { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid? PaymentMethodId { get; set; }


        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public DateTime? ChargeDate { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public string Name { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        [TextArea]
        public string Description { get; set; } = null;

        /// <summary>
        /// Signed amount: its magnitude fills both Accrued and Actual, and a negative value turns
        /// the new item into a refund.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public decimal? Amount { get; set; }

        [BindProperty(SupportsGet = true)]
        public string TransactionNumber { get; set; }

        [BindProperty(SupportsGet = true)]
        public DateTime? TransactionTime { get; set; }

        public SelectList ChargeTypeSelectList;

        [BindProperty]
        public ChargeItemCreateDto ChargeItem { get; set; }

        public ChargeCategoryDto ChargeCategory { get; set; }
        public PaymentMethodDto PaymentMethod { get; set; }


        [BindProperty]
        public Guid[] AccountBookIds { get; set; }

        public AccountBookDto RecommendedAccountBook { get; set; }

        [BindProperty]
        public string PickedFileIds { get; set; }

        /// <summary>
        /// Together with OwnerUserId, picks the file container whose configuration is shown and
        /// where uploads are stored; ParentId sets the folder for uploads.
        /// </summary>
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

        private readonly IChargeItemAppService _chargeItemAppService;
        private readonly IChargeCategoryAppService _chargeCategoryAppService;
        private readonly IPaymentMethodAppService _paymentMethodAppService;
        private readonly IFileAppService _fileService;

        public CreateModalModel(IChargeItemAppService chargeItemAppService
            , IChargeCategoryAppService chargeCategoryAppService
            , IPaymentMethodAppService paymentMethodAppService
            , IFileAppService fileService)
        {

            _chargeItemAppService = chargeItemAppService;
            _chargeCategoryAppService = chargeCategoryAppService;
            _paymentMethodAppService = paymentMethodAppService;
            _fileService = fileService;
        }
        /// <summary>
        /// Query values are applied first; when Id is set the whole DTO is replaced by the mapped
        /// source item, so those values only take effect for a fresh item.
        /// </summary>
        public async Task OnGetAsync()
        {
            ChargeItem = new ChargeItemCreateDto();

            if (ChargeTypeId != null)
            {
                ChargeItem.ChargeType = (ChargeType)ChargeTypeId.Value;
            }

            if (ChargeCategoryId != null)
            {
                ChargeItem.ChargeCategoryId = ChargeCategoryId;
                ChargeCategory = await _chargeCategoryAppService.GetAsync(ChargeCategoryId.Value);
            }

            if (PaymentMethodId != null)
            {
                ChargeItem.PaymentMethodId = PaymentMethodId;
                PaymentMethod = await _paymentMethodAppService.GetAsync(PaymentMethodId.Value);
            }

            if (ChargeDate != null)
            {
                ChargeItem.ChargeDate = ChargeDate.Value;
            }


            ChargeItem.Name = Name;
            ChargeItem.Description = Description;

            if (Amount != null)
            {
                // Both amounts are stored as positive magnitudes and the sign only chooses the
                // type. Example: -25.50 gives Accrued = Actual = 25.50 and ChargeType.Refund.
                ChargeItem.Accrued = Math.Abs(Amount.Value);
                ChargeItem.Actual = Math.Abs(Amount.Value);

                if (Amount < 0)
                {
                    ChargeItem.ChargeType = ChargeType.Refund;
                    // Runs after Name was copied, so the localized refund prefix format wraps the
                    // name taken from the query.
                    ChargeItem.Name = L["RefundPrefix", ChargeItem.Name];
                }
            }
            

            ChargeItem.TransactionNumber = TransactionNumber;
            ChargeItem.TransactionTime = TransactionTime;

            if (Id != null)
            {
                var chargeItem = await _chargeItemAppService.GetWithNavigationPropertiesAsync(Id.Value);
                // Replaces the DTO built above, dropping query values such as Name, Amount and
                // TransactionNumber.
                ChargeItem = ObjectMapper.Map<ChargeItemDto, ChargeItemCreateDto>(chargeItem.ChargeItem);

                if (CopyType == CopyType.Copy)
                {
                    ChargeItem.Name = L["CopyPostfix", ChargeItem.Name];
                }
                else if (CopyType == CopyType.Refund)
                {
                    ChargeItem.Name = L["RefundPrefix", ChargeItem.Name];
                    // Charge and Refund swap so the new item offsets the source; any other type is
                    // left as it is.
                    if (ChargeItem.ChargeType == ChargeType.Charge)
                    {
                        ChargeItem.ChargeType = ChargeType.Refund;
                    }
                    else if (ChargeItem.ChargeType == ChargeType.Refund)
                    {
                        ChargeItem.ChargeType = ChargeType.Charge;
                    }
                    // NegativeId links the reversal to its source item, and category, payer and
                    // payee are cleared so they have to be chosen again.
                    ChargeItem.NegativeId = Id.Value;
                    ChargeItem.ChargeCategoryId = null;
                    ChargeItem.PayerId = null;
                    ChargeItem.PayeeId = null;
                }
            }

            // Each option's value is the enum's integer and its text is the localized
            // Enum:ChargeType:<n> entry, the same integer form that ChargeTypeId carries.
            ChargeTypeSelectList = new SelectList(Enum.GetValues(typeof(ChargeType))
                .Cast<ChargeType>()
                .Select(d => new { Id = (int)d, Name = L[$"Enum:ChargeType:" + (int)d] }).ToList(),
                "Id",
                "Name");

            // Read on each GET because GetAllowedFileExtensionsJsCode uses Configuration while the
            // page renders.
            Configuration = await _fileService.GetConfigurationAsync(FileContainerName, OwnerUserId);

            await Task.CompletedTask;
        }

        /// <summary>
        /// Posted values are merged into ChargeItem in this order: account books, picked files,
        /// uploaded files, then Description; AddIfNotContains skips duplicate ids.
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
                // PickedFileIds is a comma-separated list. Each entry must parse as a Guid, and an
                // empty or malformed entry makes Guid.Parse throw FormatException before any
                // upload or save.
                pickedFileIds = PickedFileIds.Split(",");
            }

            if (pickedFileIds.Length > 0)
            {
                for (int i = 0; i < pickedFileIds.Length; i++)
                {
                    ChargeItem.FileIds.AddIfNotContains(Guid.Parse(pickedFileIds[i]));
                }
            }



            // Uploads go into the same container, owner and parent folder that the GET used for
            // its configuration.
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

                // All files are sent in one call and the ids of the stored files are added to the
                // item, so the uploads happen before the item is created.
                var uploadOutput = await _fileService.CreateManyWithStreamAsync(fileInput);
                foreach (var file in uploadOutput.Items.ToList())
                {
                    ChargeItem.FileIds.AddIfNotContains(file.FileInfo.Id);
                }
            }

            // Description is bound as a separate page property, not inside ChargeItem, so it is
            // copied into the DTO here.
            ChargeItem.Description = Description;

            await _chargeItemAppService.CreateAsync(ChargeItem);

            return NoContent();
        }

        /// <summary>
        /// Builds a JavaScript array literal of the enabled extensions without their leading dot.
        /// Example: {".jpg": true, ".exe": false, ".png": true} gives ['jpg' ,'png'], and a null or
        /// empty configuration gives [].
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
