/*
 * Declares the AutoMapper maps the web pages use to turn a DTO read from an application service
 * into the update or create DTO that a form edits and posts back. It also maps the attachment view
 * models to and from their DTOs. FMWebModule registers these maps by assembly and validates them.
 */
using AutoMapper;
using EasyAbp.FileManagement.Files.Dtos;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Charges;
using Zaltavan.FM.FiscalYears;
using Zaltavan.FM.Payments;
using Zaltavan.FM.Web.Pages.Attachments;
using Volo.Abp.AutoMapper;

namespace Zaltavan.FM.Web
{
    public class FMWebAutoMapperProfile : Profile
    {
        public FMWebAutoMapperProfile()
        {
            //Define your AutoMapper configuration here for the Web project.
            CreateMap<PaymentMethodDto, PaymentMethodUpdateDto>();
            // ParentsIds and ChildrenIds are ignored, so the map leaves them unset and validation
            // does not report them as unmapped.
            CreateMap<AccountBookDto, AccountBookUpdateDto>().Ignore(x => x.ParentsIds).Ignore(x => x.ChildrenIds);
            CreateMap<ChargeCategoryDto, ChargeCategoryUpdateDto>();
            // For both item maps, AccountBookIds and FileIds are not copied from the item DTO and
            // stay at their defaults after mapping.
            CreateMap<ChargeItemDto, ChargeItemUpdateDto>().Ignore(x => x.AccountBookIds).Ignore(x => x.FileIds);
            CreateMap<ChargeItemDto, ChargeItemCreateDto>().Ignore(x => x.AccountBookIds).Ignore(x => x.FileIds);
            CreateMap<StatementDto, StatementUpdateDto>();
            CreateMap<StatementDto, StatementUpdateResultDto>();
            CreateMap<StatementItemDto, StatementItemUpdateDto>();
            CreateMap<AccountBookChargeItemMappingDto, AccountBookChargeItemMappingUpdateDto>();
            CreateMap<FiscalYearDto, FiscalYearUpdateDto>();

            CreateMap<AttachmentDto, AttachmentUpdateViewModel>();

            CreateMap<AttachmentUpdateViewModel, AttachmentUpdateDto>();

            CreateMap<AttachmentCreateViewModel, AttachmentCreateDto>();
        }
    }
}
