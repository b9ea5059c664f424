/*
 * Contracts for charge items, the individual charges and refunds. Each carries accrued and actual
 * amounts, transaction details, a check state and the ids of the people involved. The create and
 * update DTOs add two lists, account book ids and file ids, that the read DTO does not carry back.
 * Reads with navigation properties attach the item's payment method and charge category, and the
 * service also pages lookups of both for pick lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zaltavan.FM.Payments;
using Zaltavan.FM.Shared;

namespace Zaltavan.FM.Charges;

/// <summary>
/// How a new charge item is made from an existing one.
/// </summary>
public enum CopyType
{
    /// <summary>
    /// Copy is 0, the default when no copy type is given.
    /// </summary>
    Copy,
    Refund
}

public class ChargeItemDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string SerialNumber { get; set; }
    /// <summary>
    /// Shares ChargeType with categories, so an item and its category can each say charge or
    /// refund.
    /// </summary>
    public ChargeType ChargeType { get; set; }
    public DateTime ChargeDate { get; set; }
    /// <summary>
    /// Accrued and Actual are two separate amounts, and each has its own range filter in
    /// GetChargeItemsInput.
    /// </summary>
    public decimal Accrued { get; set; }
    public decimal Actual { get; set; }
    public string Description { get; set; }
    public string TransactionNumber { get; set; }
    public DateTime? TransactionTime { get; set; }
    /// <summary>
    /// The check flag is a plain bool while its time is nullable, so an item can be sent as checked
    /// with no time.
    /// </summary>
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

public class ChargeItemCreateDto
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

    /// <summary>
    /// The charge item this one reverses, for a refund.
    /// </summary>
    public Guid? NegativeId { get; set; }
    public Guid? PaymentMethodId { get; set; }
    public Guid? ChargeCategoryId { get; set; }

    /// <summary>
    /// Account books to link the item to, and stored files to attach to it.
    /// </summary>
    public List<Guid> AccountBookIds { get; set; } = new();
    /// <summary>
    /// Both lists start empty, so omitting them sends no links rather than null.
    /// </summary>
    public List<Guid> FileIds { get; set; } = new();
}

public class ChargeItemUpdateDto : ChargeItemCreateDto
{
}

public class ChargeItemWithNavigationPropertiesDto
{
    /// <summary>
    /// Pairs the item with its payment method and category; account books and files are not
    /// included.
    /// </summary>
    public ChargeItemDto ChargeItem { get; set; }
    public PaymentMethodDto PaymentMethod { get; set; }
    public ChargeCategoryDto ChargeCategory { get; set; }
}

/// <summary>
/// Adds nothing to LookupRequestDto, so it carries the same Filter text and paging fields under its
/// own type.
/// </summary>
public class ChargeCategoryLookupRequestDto : LookupRequestDto
{
}

public class GetChargeItemsInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string SerialNumber { get; set; }
    public ChargeType? ChargeType { get; set; }
    public DateTime? ChargeDateMin { get; set; }
    public DateTime? ChargeDateMax { get; set; }
    public decimal? AccruedMin { get; set; }
    public decimal? AccruedMax { get; set; }
    public decimal? ActualMin { get; set; }
    public decimal? ActualMax { get; set; }
    public string Description { get; set; }
    public string TransactionNumber { get; set; }
    public DateTime? TransactionTimeMin { get; set; }
    public DateTime? TransactionTimeMax { get; set; }
    /// <summary>
    /// Nullable, so a list request can leave the check state unfiltered.
    /// </summary>
    public bool? IsAccountChecked { get; set; }
    public DateTime? AccountCheckingTimeMin { get; set; }
    public DateTime? AccountCheckingTimeMax { get; set; }
    public string AccountCheckingNotes { get; set; }
    public Guid? PayerId { get; set; }
    public Guid? PayeeId { get; set; }
    public Guid? OperatorId { get; set; }
    public Guid? VerifierId { get; set; }
    public Guid? CashierId { get; set; }
    public Guid? ClerkId { get; set; }
    public Guid? AccountingSupervisorId { get; set; }
    /// <summary>
    /// Filters by NegativeId, finding the items that point at a given charge item.
    /// </summary>
    public Guid? NegativeId { get; set; }
    public Guid? PaymentMethodId { get; set; }
    public Guid? ChargeCategoryId { get; set; }
}

public interface IChargeItemAppService
{
    Task<PagedResultDto<ChargeItemDto>> GetListAsync(GetChargeItemsInput input);
    Task<ChargeItemWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id);
    Task<ChargeItemDto> CreateAsync(ChargeItemCreateDto input);
    Task<ChargeItemDto> UpdateAsync(Guid id, ChargeItemUpdateDto input);
    /// <summary>
    /// Lookups return only id and display name pairs, paged like the other lists.
    /// </summary>
    Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(LookupRequestDto input);
    /// <summary>
    /// The category lookup takes its own request type, which as declared has the same fields as the
    /// payment method one.
    /// </summary>
    Task<PagedResultDto<LookupDto<Guid>>> GetChargeCategoryLookupAsync(ChargeCategoryLookupRequestDto input);
}
