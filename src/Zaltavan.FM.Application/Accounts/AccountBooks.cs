/*
 * Entities for account books and their relations, and the application services that expose them
 * through the generic FMCrudAppService, with DTO mapping by AutoMapper. The account book service
 * hooks into saving to rebuild the book's parent-to-child relation rows from the lists posted with
 * it. The relation service adds nothing to the generic base. Both services are registered as
 * transient, so each resolution gets a new instance bound to the injected FMDbContext.
 */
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

    /// <summary>
    /// Replaces the book's parent-to-child relations with the posted parents and children.
    /// </summary>
    protected override async Task BeforeSaveAsync(AccountBook entity, AccountBookCreateDto input)
    {
        // Removes every ParentToChild row where this book is on either side, so parents or
        // children missing from the new lists are dropped; relations of other types are left
        // alone.
        DbContext.AccountBookRelations.RemoveRange(await DbContext.AccountBookRelations
            .Where(x => x.RelationType == AccountBookRelationType.ParentToChild && (x.MasterId == entity.Id || x.SlaveId == entity.Id))
            .ToListAsync());
        // Distinct drops repeated ids: ParentsIds [A, A, B] adds two rows, A→book and B→book. The
        // rows are only tracked here; this method does not save them.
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
}
