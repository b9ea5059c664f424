using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Zaltavan.FM.Accounts;

public class AccountBook : FMEntity
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string SerialNumber { get; set; }
    public DateTime? StartUsingDate { get; set; }
    public DateTime? ValidityBeginDate { get; set; }
    public DateTime? ValidityEndDate { get; set; }
    public Guid? OwnerId { get; set; }
    public bool IsActive { get; set; }
    public int DisplayOrder { get; set; }
}

public class AccountBookRelation : FMEntity
{
    public Guid MasterId { get; set; }
    public Guid SlaveId { get; set; }
    public AccountBookRelationType RelationType { get; set; }
}

public class AccountBookAppService
    : FMCrudAppService<AccountBook, AccountBookDto, AccountBookCreateDto, AccountBookUpdateDto, GetAccountBooksInput>,
        IAccountBookAppService, ITransientDependency
{
    public AccountBookAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    protected override IQueryable<AccountBook> ApplyFilter(IQueryable<AccountBook> query, GetAccountBooksInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Alias), x => x.Alias.Contains(input.Alias))
            .WhereIf(!string.IsNullOrWhiteSpace(input.DisplayName), x => x.DisplayName.Contains(input.DisplayName))
            .WhereIf(!string.IsNullOrWhiteSpace(input.SerialNumber), x => x.SerialNumber.Contains(input.SerialNumber))
            .WhereIf(input.StartUsingDateMin.HasValue, x => x.StartUsingDate >= input.StartUsingDateMin)
            .WhereIf(input.StartUsingDateMax.HasValue, x => x.StartUsingDate <= input.StartUsingDateMax)
            .WhereIf(input.ValidityBeginDateMin.HasValue, x => x.ValidityBeginDate >= input.ValidityBeginDateMin)
            .WhereIf(input.ValidityBeginDateMax.HasValue, x => x.ValidityBeginDate <= input.ValidityBeginDateMax)
            .WhereIf(input.ValidityEndDateMin.HasValue, x => x.ValidityEndDate >= input.ValidityEndDateMin)
            .WhereIf(input.ValidityEndDateMax.HasValue, x => x.ValidityEndDate <= input.ValidityEndDateMax)
            .WhereIf(input.OwnerId.HasValue, x => x.OwnerId == input.OwnerId)
            .WhereIf(input.IsActive.HasValue, x => x.IsActive == input.IsActive)
            .WhereIf(input.DisplayOrderMin.HasValue, x => x.DisplayOrder >= input.DisplayOrderMin)
            .WhereIf(input.DisplayOrderMax.HasValue, x => x.DisplayOrder <= input.DisplayOrderMax);
    }

    /// <summary>
    /// Replaces the book's parent-to-child relations with the posted parents and children.
    /// </summary>
    protected override async Task BeforeSaveAsync(AccountBook entity, AccountBookCreateDto input)
    {
        DbContext.AccountBookRelations.RemoveRange(await DbContext.AccountBookRelations
            .Where(x => x.RelationType == AccountBookRelationType.ParentToChild && (x.MasterId == entity.Id || x.SlaveId == entity.Id))
            .ToListAsync());
        foreach (var parentId in input.ParentsIds.Distinct())
        {
            DbContext.Add(new AccountBookRelation { MasterId = parentId, SlaveId = entity.Id, RelationType = AccountBookRelationType.ParentToChild });
        }

        foreach (var childId in input.ChildrenIds.Distinct())
        {
            DbContext.Add(new AccountBookRelation { MasterId = entity.Id, SlaveId = childId, RelationType = AccountBookRelationType.ParentToChild });
        }
    }
}

public class AccountBookRelationsAppService
    : FMCrudAppService<AccountBookRelation, AccountBookRelationDto, AccountBookRelationDto, AccountBookRelationDto, GetAccountBookRelationsInput>,
        IAccountBookRelationsAppService, ITransientDependency
{
    public AccountBookRelationsAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    protected override IQueryable<AccountBookRelation> ApplyFilter(IQueryable<AccountBookRelation> query, GetAccountBookRelationsInput input)
    {
        return query
            .WhereIf(input.MasterId.HasValue, x => x.MasterId == input.MasterId)
            .WhereIf(input.SlaveId.HasValue, x => x.SlaveId == input.SlaveId)
            .WhereIf(input.RelationType.HasValue, x => x.RelationType == input.RelationType);
    }
}
