/*
 * Contracts for bank and credit card statements and their line items. A statement carries period
 * times, opening and closing balances, income and expense totals, and a check result with a
 * remark. Items point back to a statement through StatementId and to a voucher through VoucherId.
 * UpdateResultAsync takes a reduced DTO so the result can be set on its own, while the full update
 * DTO reuses every create field. The item list input adds a BankMatchingStatus filter, which the
 * application service turns into a test on VoucherId, and the item service also serves payment
 * method lookups.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zaltavan.FM.Shared;
using Zaltavan.FM.StatementItems;

namespace Zaltavan.FM.Accounts;

/// <summary>
/// Without explicit values Bank is 0, so a statement whose type is not sent is treated as Bank.
/// </summary>
public enum StatementType
{
    Bank,
    CreditCard
}

/// <summary>
/// The outcome of checking a statement against the books.
/// </summary>
public enum StatementResult
{
    /// <summary>
    /// Unchecked is 0, so a new statement starts as Unchecked unless the request sets another
    /// result.
    /// </summary>
    Unchecked,
    Matched,
    Mismatched
}

public class StatementDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public DateTime? CheckingDateTime { get; set; }
    public DateTime? BeginTime { get; set; }
    public DateTime? EndTime { get; set; }
    public string SerialNumber { get; set; }
    public string Currency { get; set; }
    public decimal BeginningBalance { get; set; }
    public decimal EndingBalance { get; set; }
    public decimal IncomeTotal { get; set; }
    public decimal ExpenseTotal { get; set; }
    public decimal Balance { get; set; }
    public StatementType StatementType { get; set; }
    public StatementResult StatementResult { get; set; }
    public string ResultRemark { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Required and non-nullable, unlike CheckingDateTime, BeginTime and EndTime.
    /// </summary>
    public DateTime StatementDate { get; set; }
}

public class StatementCreateDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public DateTime? CheckingDateTime { get; set; }
    public DateTime? BeginTime { get; set; }
    public DateTime? EndTime { get; set; }
    public string SerialNumber { get; set; }
    public string Currency { get; set; }
    public decimal BeginningBalance { get; set; }
    public decimal EndingBalance { get; set; }
    public decimal IncomeTotal { get; set; }
    public decimal ExpenseTotal { get; set; }
    public decimal Balance { get; set; }
    public StatementType StatementType { get; set; }
    /// <summary>
    /// Sent on create and on full update as well, so a full update can also overwrite the result
    /// that UpdateResultAsync sets.
    /// </summary>
    public StatementResult StatementResult { get; set; }
    public string ResultRemark { get; set; }
    public string Description { get; set; }
    public DateTime StatementDate { get; set; }
}

public class StatementUpdateDto : StatementCreateDto
{
}

/// <summary>
/// The result fields alone, for setting a statement's result without touching the rest.
/// </summary>
public class StatementUpdateResultDto
{
    /// <summary>
    /// Only these two fields are copied onto the stored statement; every other field keeps its
    /// value.
    /// </summary>
    public StatementResult StatementResult { get; set; }
    public string ResultRemark { get; set; }
}

public class GetStatementsInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public DateTime? CheckingDateTimeMin { get; set; }
    public DateTime? CheckingDateTimeMax { get; set; }
    public DateTime? BeginTimeMin { get; set; }
    public DateTime? BeginTimeMax { get; set; }
    public DateTime? EndTimeMin { get; set; }
    public DateTime? EndTimeMax { get; set; }
    public string SerialNumber { get; set; }
    public string Currency { get; set; }
    /// <summary>
    /// Each balance and total has its own pair of optional bounds, nullable so either side can be
    /// left unset.
    /// </summary>
    public decimal? BeginningBalanceMin { get; set; }
    public decimal? BeginningBalanceMax { get; set; }
    public decimal? EndingBalanceMin { get; set; }
    public decimal? EndingBalanceMax { get; set; }
    public decimal? IncomeTotalMin { get; set; }
    public decimal? IncomeTotalMax { get; set; }
    public decimal? ExpenseTotalMin { get; set; }
    public decimal? ExpenseTotalMax { get; set; }
    public decimal? BalanceMin { get; set; }
    public decimal? BalanceMax { get; set; }
    public StatementType? StatementType { get; set; }
    /// <summary>
    /// Nullable versions of the enums, so a list request can leave type and result unfiltered.
    /// </summary>
    public StatementResult? StatementResult { get; set; }
    public string ResultRemark { get; set; }
    public string Description { get; set; }
    public DateTime? StatementDateMin { get; set; }
    public DateTime? StatementDateMax { get; set; }
}

public interface IStatementAppService
{
    Task<PagedResultDto<StatementDto>> GetListAsync(GetStatementsInput input);
    Task<StatementDto> GetAsync(Guid id);
    Task<StatementDto> CreateAsync(StatementCreateDto input);
    Task<StatementDto> UpdateAsync(Guid id, StatementUpdateDto input);
    Task<StatementDto> UpdateResultAsync(Guid id, StatementUpdateResultDto input);
}

public class StatementItemDto : CreationAuditedEntityDto<Guid>
{
    /// <summary>
    /// Optional, so an item can exist without a statement; the navigation read then finds no
    /// statement for it.
    /// </summary>
    public Guid? StatementId { get; set; }
    public DateTime? AccountDate { get; set; }
    public DateTime TransactionDate { get; set; }
    /// <summary>
    /// Whether this is set decides the item's bank matching status: set means matched, null means
    /// unmatched.
    /// </summary>
    public Guid? VoucherId { get; set; }
    public string VoucherNumber { get; set; }
    public string TransactionNumber { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// Debit and credit are separate fields rather than one signed amount.
    /// </summary>
    public decimal DebitAmount { get; set; }
    public decimal CreditAmount { get; set; }
    public decimal Balance { get; set; }
    public Guid? TransactionOperatorId { get; set; }
    public Guid? TransactionMethodId { get; set; }
    public Guid? VoucherCategoryId { get; set; }
}

public class StatementItemCreateDto
{
    public Guid? StatementId { get; set; }
    public DateTime? AccountDate { get; set; }
    public DateTime TransactionDate { get; set; }
    public Guid? VoucherId { get; set; }
    public string VoucherNumber { get; set; }
    public string TransactionNumber { get; set; }
    public string Summary { get; set; }
    public decimal DebitAmount { get; set; }
    public decimal CreditAmount { get; set; }
    public decimal Balance { get; set; }
    public Guid? TransactionOperatorId { get; set; }
    public Guid? TransactionMethodId { get; set; }
    public Guid? VoucherCategoryId { get; set; }
}

public class StatementItemUpdateDto : StatementItemCreateDto
{
}

/// <summary>
/// Bundles an item with its statement; Statement is null when the item has no StatementId or the id
/// matches no statement.
/// </summary>
public class StatementItemWithNavigationPropertiesDto
{
    public StatementItemDto StatementItem { get; set; }
    public StatementDto Statement { get; set; }
}

public class GetStatementItemsInput : PagedResultRequestDto
{
    public Guid? StatementId { get; set; }
    public DateTime? AccountDateMin { get; set; }
    public DateTime? AccountDateMax { get; set; }
    public DateTime? TransactionDateMin { get; set; }
    public DateTime? TransactionDateMax { get; set; }
    public Guid? VoucherId { get; set; }
    public string VoucherNumber { get; set; }
    public string TransactionNumber { get; set; }
    public string Summary { get; set; }
    public decimal? DebitAmountMin { get; set; }
    public decimal? DebitAmountMax { get; set; }
    public decimal? CreditAmountMin { get; set; }
    public decimal? CreditAmountMax { get; set; }
    public decimal? BalanceMin { get; set; }
    public decimal? BalanceMax { get; set; }
    public Guid? TransactionOperatorId { get; set; }
    public Guid? TransactionMethodId { get; set; }
    public Guid? VoucherCategoryId { get; set; }
    /// <summary>
    /// Matched keeps items with a VoucherId and Unmatched keeps those without; null applies neither
    /// test.
    /// </summary>
    public BankMatchingStatusOptionTypeEnum? BankMatchingStatus { get; set; }
}

public interface IStatementItemAppService
{
    Task<PagedResultDto<StatementItemDto>> GetListAsync(GetStatementItemsInput input);
    /// <summary>
    /// Returns the item with its parent statement, which is resolved in a second query.
    /// </summary>
    Task<StatementItemWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id);
    Task<StatementItemDto> CreateAsync(StatementItemCreateDto input);
    Task<StatementItemDto> UpdateAsync(Guid id, StatementItemUpdateDto input);
    /// <summary>
    /// Paged id-and-name pairs for payment methods, taken from FMDbContext's shared lookup.
    /// </summary>
    Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(LookupRequestDto input);
}
