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
        var statement = await DbContext.Statements.FindAsync(id);
        statement.StatementResult = input.StatementResult;
        statement.ResultRemark = input.ResultRemark;
        await DbContext.SaveChangesAsync();
        return Mapper.Map<Statement, StatementDto>(statement);
    }

    protected override IQueryable<Statement> ApplyFilter(IQueryable<Statement> query, GetStatementsInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Alias), x => x.Alias.Contains(input.Alias))
            .WhereIf(!string.IsNullOrWhiteSpace(input.DisplayName), x => x.DisplayName.Contains(input.DisplayName))
            .WhereIf(input.CheckingDateTimeMin.HasValue, x => x.CheckingDateTime >= input.CheckingDateTimeMin)
            .WhereIf(input.CheckingDateTimeMax.HasValue, x => x.CheckingDateTime <= input.CheckingDateTimeMax)
            .WhereIf(input.BeginTimeMin.HasValue, x => x.BeginTime >= input.BeginTimeMin)
            .WhereIf(input.BeginTimeMax.HasValue, x => x.BeginTime <= input.BeginTimeMax)
            .WhereIf(input.EndTimeMin.HasValue, x => x.EndTime >= input.EndTimeMin)
            .WhereIf(input.EndTimeMax.HasValue, x => x.EndTime <= input.EndTimeMax)
            .WhereIf(!string.IsNullOrWhiteSpace(input.SerialNumber), x => x.SerialNumber.Contains(input.SerialNumber))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Currency), x => x.Currency.Contains(input.Currency))
            .WhereIf(input.BeginningBalanceMin.HasValue, x => x.BeginningBalance >= input.BeginningBalanceMin)
            .WhereIf(input.BeginningBalanceMax.HasValue, x => x.BeginningBalance <= input.BeginningBalanceMax)
            .WhereIf(input.EndingBalanceMin.HasValue, x => x.EndingBalance >= input.EndingBalanceMin)
            .WhereIf(input.EndingBalanceMax.HasValue, x => x.EndingBalance <= input.EndingBalanceMax)
            .WhereIf(input.IncomeTotalMin.HasValue, x => x.IncomeTotal >= input.IncomeTotalMin)
            .WhereIf(input.IncomeTotalMax.HasValue, x => x.IncomeTotal <= input.IncomeTotalMax)
            .WhereIf(input.ExpenseTotalMin.HasValue, x => x.ExpenseTotal >= input.ExpenseTotalMin)
            .WhereIf(input.ExpenseTotalMax.HasValue, x => x.ExpenseTotal <= input.ExpenseTotalMax)
            .WhereIf(input.BalanceMin.HasValue, x => x.Balance >= input.BalanceMin)
            .WhereIf(input.BalanceMax.HasValue, x => x.Balance <= input.BalanceMax)
            .WhereIf(input.StatementType.HasValue, x => x.StatementType == input.StatementType)
            .WhereIf(input.StatementResult.HasValue, x => x.StatementResult == input.StatementResult)
            .WhereIf(!string.IsNullOrWhiteSpace(input.ResultRemark), x => x.ResultRemark.Contains(input.ResultRemark))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Description), x => x.Description.Contains(input.Description))
            .WhereIf(input.StatementDateMin.HasValue, x => x.StatementDate >= input.StatementDateMin)
            .WhereIf(input.StatementDateMax.HasValue, x => x.StatementDate <= input.StatementDateMax);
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
        var statementItem = await DbContext.StatementItems.FindAsync(id);
        return new StatementItemWithNavigationPropertiesDto
        {
            StatementItem = Mapper.Map<StatementItem, StatementItemDto>(statementItem),
            Statement = Mapper.Map<Statement, StatementDto>(
                await DbContext.Statements.FirstOrDefaultAsync(x => x.Id == statementItem.StatementId))
        };
    }

    public Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(LookupRequestDto input)
    {
        return DbContext.GetPaymentMethodLookupAsync(input);
    }

    protected override IQueryable<StatementItem> ApplyFilter(IQueryable<StatementItem> query, GetStatementItemsInput input)
    {
        return query
            .WhereIf(input.StatementId.HasValue, x => x.StatementId == input.StatementId)
            .WhereIf(input.AccountDateMin.HasValue, x => x.AccountDate >= input.AccountDateMin)
            .WhereIf(input.AccountDateMax.HasValue, x => x.AccountDate <= input.AccountDateMax)
            .WhereIf(input.TransactionDateMin.HasValue, x => x.TransactionDate >= input.TransactionDateMin)
            .WhereIf(input.TransactionDateMax.HasValue, x => x.TransactionDate <= input.TransactionDateMax)
            .WhereIf(input.VoucherId.HasValue, x => x.VoucherId == input.VoucherId)
            .WhereIf(!string.IsNullOrWhiteSpace(input.VoucherNumber), x => x.VoucherNumber.Contains(input.VoucherNumber))
            .WhereIf(!string.IsNullOrWhiteSpace(input.TransactionNumber), x => x.TransactionNumber.Contains(input.TransactionNumber))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Summary), x => x.Summary.Contains(input.Summary))
            .WhereIf(input.DebitAmountMin.HasValue, x => x.DebitAmount >= input.DebitAmountMin)
            .WhereIf(input.DebitAmountMax.HasValue, x => x.DebitAmount <= input.DebitAmountMax)
            .WhereIf(input.CreditAmountMin.HasValue, x => x.CreditAmount >= input.CreditAmountMin)
            .WhereIf(input.CreditAmountMax.HasValue, x => x.CreditAmount <= input.CreditAmountMax)
            .WhereIf(input.BalanceMin.HasValue, x => x.Balance >= input.BalanceMin)
            .WhereIf(input.BalanceMax.HasValue, x => x.Balance <= input.BalanceMax)
            .WhereIf(input.TransactionOperatorId.HasValue, x => x.TransactionOperatorId == input.TransactionOperatorId)
            .WhereIf(input.TransactionMethodId.HasValue, x => x.TransactionMethodId == input.TransactionMethodId)
            .WhereIf(input.VoucherCategoryId.HasValue, x => x.VoucherCategoryId == input.VoucherCategoryId)
            .WhereIf(input.BankMatchingStatus == BankMatchingStatusOptionTypeEnum.Matched, x => x.VoucherId != null)
            .WhereIf(input.BankMatchingStatus == BankMatchingStatusOptionTypeEnum.Unmatched, x => x.VoucherId == null);
    }
}
