/*
 * Request and response shapes for account books and the parent-to-child links between them, plus
 * the service contracts that take them. Create and update share one field set, because the update
 * DTO derives from the create DTO. Both carry the lists of parent and child book ids that the
 * application service turns into relation rows. The list input types add nullable filters and
 * min/max pairs to the paging fields of PagedResultRequestDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.Accounts;

public class AccountBookDto : CreationAuditedEntityDto<Guid>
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

public class AccountBookCreateDto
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

    /// <summary>
    /// The books this one is a child of, and the books that are its children.
    /// </summary>
    public List<Guid> ParentsIds { get; set; } = new();
    /// <summary>
    /// Like ParentsIds, this list starts empty rather than null, so a request that omits it still
    /// reaches the relation rebuild with nothing to add; repeated ids are collapsed there.
    /// </summary>
    public List<Guid> ChildrenIds { get; set; } = new();
}

public class AccountBookUpdateDto : AccountBookCreateDto
{
}

public class GetAccountBooksInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string SerialNumber { get; set; }
    public DateTime? StartUsingDateMin { get; set; }
    public DateTime? StartUsingDateMax { get; set; }
    public DateTime? ValidityBeginDateMin { get; set; }
    public DateTime? ValidityBeginDateMax { get; set; }
    public DateTime? ValidityEndDateMin { get; set; }
    public DateTime? ValidityEndDateMax { get; set; }
    public Guid? OwnerId { get; set; }
    /// <summary>
    /// Nullable, unlike the entity's plain flag, so a list request can leave the active state
    /// unfiltered.
    /// </summary>
    public bool? IsActive { get; set; }
    public int? DisplayOrderMin { get; set; }
    public int? DisplayOrderMax { get; set; }
}

public interface IAccountBookAppService
{
    Task<PagedResultDto<AccountBookDto>> GetListAsync(GetAccountBooksInput input);
    Task<AccountBookDto> GetAsync(Guid id);
    Task<AccountBookDto> CreateAsync(AccountBookCreateDto input);
    Task<AccountBookDto> UpdateAsync(Guid id, AccountBookUpdateDto input);
}

public enum AccountBookRelationType
{
    /// <summary>
    /// The only member, so it is also the default value 0 for a relation whose type is not set.
    /// </summary>
    ParentToChild
}

/// <summary>
/// Links two account books: with ParentToChild the master is the parent and the slave the child.
/// </summary>
public class AccountBookRelationDto : CreationAuditedEntityDto<Guid>
{
    public Guid MasterId { get; set; }
    public Guid SlaveId { get; set; }
    public AccountBookRelationType RelationType { get; set; }
}

public class GetAccountBookRelationsInput : PagedResultRequestDto
{
    public Guid? MasterId { get; set; }
    public Guid? SlaveId { get; set; }
    public AccountBookRelationType? RelationType { get; set; }
}

public interface IAccountBookRelationsAppService
{
    /// <summary>
    /// The contract offers listing only; the relation rows themselves are written by the account
    /// book service's BeforeSaveAsync.
    /// </summary>
    Task<PagedResultDto<AccountBookRelationDto>> GetListAsync(GetAccountBookRelationsInput input);
}
