/*
 * Defines the charge item entity and its service, which adds three things to the CRUD base: a read
 * of one item with its payment method and category, lookups passed on to FMDbContext, and a
 * BeforeSaveAsync hook that links the item to account books and files. The hook only adds new link
 * rows to the context's change tracker and never calls SaveChanges itself, so those rows reach the
 * database only with the next save on the same context. The payer, payee and other person ids are
 * plain Guid values with no navigation properties.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Payments;
using Zaltavan.FM.Shared;

namespace Zaltavan.FM.Charges;

public class ChargeItem : FMEntity
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string SerialNumber { get; set; }
    public ChargeType ChargeType { get; set; }
    public DateTime ChargeDate { get; set; }
    public decimal Accrued { get; set; }
    public decimal Actual { get; set; }
    public string Description { get; set; }
    public string TransactionNumber { get; set; }
    public DateTime? TransactionTime { get; set; }
    public bool IsAccountChecked { get; set; }
    public DateTime? AccountCheckingTime { get; set; }
    public string AccountCheckingNotes { get; set; }
    public Guid? PayerId { get; set; }
    public Guid? PayeeId { get; set; }
    public Guid? OperatorId { get; set; }
    public Guid? VerifierId { get; set; }
    public Guid? CashierId { get; set; }
    public Guid? ClerkId { get; set; }
    public Guid? AccountingSupervisorId { get; set; }
    public Guid? NegativeId { get; set; }
    public Guid? PaymentMethodId { get; set; }
    public Guid? ChargeCategoryId { get; set; }
}

public class ChargeItemAppService
    : FMCrudAppService<ChargeItem, ChargeItemDto, ChargeItemCreateDto, ChargeItemUpdateDto, GetChargeItemsInput>,
        IChargeItemAppService, ITransientDependency
{
    public ChargeItemAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    public async Task<ChargeItemWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id)
    {
        // FindAsync returns an entity the context already tracks without running a query, and
        // otherwise loads it by key.
        var chargeItem = await DbContext.ChargeItems.FindAsync(id);
        // The payment method and category come from two further queries, run one after the other.
        // When a foreign key is null or matches no row, FirstOrDefaultAsync gives null and that
        // part of the result maps to null.
        return new ChargeItemWithNavigationPropertiesDto
        {
            ChargeItem = Mapper.Map<ChargeItem, ChargeItemDto>(chargeItem),
            PaymentMethod = Mapper.Map<PaymentMethod, PaymentMethodDto>(
                await DbContext.PaymentMethods.FirstOrDefaultAsync(x => x.Id == chargeItem.PaymentMethodId)),
            ChargeCategory = Mapper.Map<ChargeCategory, ChargeCategoryDto>(
                await DbContext.ChargeCategories.FirstOrDefaultAsync(x => x.Id == chargeItem.ChargeCategoryId))
        };
    }

    public Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(LookupRequestDto input)
    {
        return DbContext.GetPaymentMethodLookupAsync(input);
    }

    public Task<PagedResultDto<LookupDto<Guid>>> GetChargeCategoryLookupAsync(ChargeCategoryLookupRequestDto input)
    {
        return DbContext.GetChargeCategoryLookupAsync(input);
    }

    /// <summary>
    /// Links the item to the posted account books and attaches the posted files (EntityType "ChargeItem"),
    /// each one once.
    /// </summary>
    protected override async Task BeforeSaveAsync(ChargeItem entity, ChargeItemCreateDto input)
    {
        // Only book ids not yet linked are added, and Except also drops repeats: posting A, A, B
        // with A already linked adds one mapping, for B. Books left out of the input stay linked,
        // since nothing is removed. AccountBookIds and FileIds must not be null, or Except throws
        // ArgumentNullException.
        var linkedBookIds = await DbContext.AccountBookChargeItemMappings
            .Where(x => x.ChargeItemId == entity.Id).Select(x => x.AccountBookId).ToListAsync();
        foreach (var accountBookId in input.AccountBookIds.Except(linkedBookIds))
        {
            DbContext.Add(new AccountBookChargeItemMapping { AccountBookId = accountBookId, ChargeItemId = entity.Id });
        }

        // EntityId is matched as text in the Guid's default hyphenated ToString form. An
        // attachment row written with another format is not found, and the file is added again.
        var entityId = entity.Id.ToString();
        var attachedFileIds = await DbContext.Attachments
            .Where(x => x.EntityType == nameof(ChargeItem) && x.EntityId == entityId).Select(x => x.FileId).ToListAsync();
        foreach (var fileId in input.FileIds.Except(attachedFileIds))
        {
            DbContext.Add(new Attachment { EntityType = nameof(ChargeItem), EntityId = entityId, FileId = fileId });
        }
    }
}
