/*
 * Entities for statements and statement items, and their application services built on
 * FMCrudAppService. The statement service adds a narrow update that writes just the check result
 * and remark. The item service adds a read that joins the item's statement, a payment method
 * lookup, and a filter on matching status based on the voucher.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zaltavan.FM.Shared;
using Zaltavan.FM.StatementItems;

namespace Zaltavan.FM.Accounts;

public class Statement : FMEntity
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
    public DateTime StatementDate { get; set; }
}

public class StatementItem : FMEntity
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

public class StatementAppService
    : FMCrudAppService<Statement, StatementDto, StatementCreateDto, StatementUpdateDto, GetStatementsInput>,
        IStatementAppService, ITransientDependency
{
    public StatementAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    public async Task<StatementDto> UpdateResultAsync(Guid id, StatementUpdateResultDto input)
    {
        // Loads the tracked entity by key, so SaveChangesAsync saves the two assignments below
        // without an explicit Update call.
        var statement = await DbContext.Statements.FindAsync(id);
        statement.StatementResult = input.StatementResult;
        statement.ResultRemark = input.ResultRemark;
        await DbContext.SaveChangesAsync();
        // Maps from the entity just saved, so the response shows every stored field, not only the
        // two that changed.
        return Mapper.Map<Statement, StatementDto>(statement);
    }
}

public class StatementItemAppService
    : FMCrudAppService<StatementItem, StatementItemDto, StatementItemCreateDto, StatementItemUpdateDto, GetStatementItemsInput>,
        IStatementItemAppService, ITransientDependency
{
    public StatementItemAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    public async Task<StatementItemWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id)
    {
        // Two queries: the item by key first, then its statement by StatementId.
        var statementItem = await DbContext.StatementItems.FindAsync(id);
        // When StatementId is null or matches no row, FirstOrDefaultAsync yields null and that
        // null is passed to the Statement mapping.
        return new StatementItemWithNavigationPropertiesDto
        {
            StatementItem = Mapper.Map<StatementItem, StatementItemDto>(statementItem),
            Statement = Mapper.Map<Statement, StatementDto>(
                await DbContext.Statements.FirstOrDefaultAsync(x => x.Id == statementItem.StatementId))
        };
    }

    public Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(LookupRequestDto input)
    {
        // Delegates the whole lookup, paging included, to FMDbContext.
        return DbContext.GetPaymentMethodLookupAsync(input);
    }

    /// <summary>
    /// Besides the filters by name: a matched item has a voucher, an unmatched one has none.
    /// </summary>
    protected override IQueryable<StatementItem> ApplyFilter(IQueryable<StatementItem> query, GetStatementItemsInput input)
    {
        // Runs the base filters first, then WhereIf adds at most one voucher test: Matched keeps
        // rows with VoucherId set, and Unmatched keeps rows with it null. A null or any other
        // status adds no test.
        return base.ApplyFilter(query, input)
            .WhereIf(input.BankMatchingStatus == BankMatchingStatusOptionTypeEnum.Matched, x => x.VoucherId != null)
            .WhereIf(input.BankMatchingStatus == BankMatchingStatusOptionTypeEnum.Unmatched, x => x.VoucherId == null);
    }
}
