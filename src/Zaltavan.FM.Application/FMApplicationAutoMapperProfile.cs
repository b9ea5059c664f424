/*
 * Declares the AutoMapper maps the services use: for each entity, a read map to its DTO and maps
 * from its create and update DTOs back onto the entity. FMApplicationModule registers this
 * assembly's profiles without validation, so a mismatched member is not reported at start. A
 * Mapper.Map call for a pair not listed here throws AutoMapperMappingException when it runs.
 */
using AutoMapper;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Charges;
using Zaltavan.FM.FiscalYears;
using Zaltavan.FM.Payments;

namespace Zaltavan.FM;

public class FMApplicationAutoMapperProfile : Profile
{
    public FMApplicationAutoMapperProfile()
    {
        CreateMap<PaymentMethod, PaymentMethodDto>();
        CreateMap<PaymentMethodCreateDto, PaymentMethod>();
        CreateMap<PaymentMethodUpdateDto, PaymentMethod>();

        CreateMap<AccountBook, AccountBookDto>();
        CreateMap<AccountBookCreateDto, AccountBook>();
        CreateMap<AccountBookUpdateDto, AccountBook>();
        // AccountBookRelation has only a read map, so mapping a DTO onto it throws.
        CreateMap<AccountBookRelation, AccountBookRelationDto>();

        CreateMap<ChargeCategory, ChargeCategoryDto>();
        CreateMap<ChargeCategoryCreateDto, ChargeCategory>();
        CreateMap<ChargeCategoryUpdateDto, ChargeCategory>();

        CreateMap<ChargeItem, ChargeItemDto>();
        CreateMap<ChargeItemCreateDto, ChargeItem>();
        CreateMap<ChargeItemUpdateDto, ChargeItem>();

        CreateMap<AccountBookChargeItemMapping, AccountBookChargeItemMappingDto>();
        CreateMap<AccountBookChargeItemMappingCreateDto, AccountBookChargeItemMapping>();
        CreateMap<AccountBookChargeItemMappingUpdateDto, AccountBookChargeItemMapping>();

        CreateMap<Statement, StatementDto>();
        CreateMap<StatementCreateDto, Statement>();
        CreateMap<StatementUpdateDto, Statement>();

        CreateMap<StatementItem, StatementItemDto>();
        CreateMap<StatementItemCreateDto, StatementItem>();
        CreateMap<StatementItemUpdateDto, StatementItem>();

        CreateMap<FiscalYear, FiscalYearDto>();
        CreateMap<FiscalYearCreateDto, FiscalYear>();
        CreateMap<FiscalYearUpdateDto, FiscalYear>();

        CreateMap<Attachment, AttachmentDto>();
        CreateMap<AttachmentCreateDto, Attachment>();
        CreateMap<AttachmentUpdateDto, Attachment>();
    }
}
