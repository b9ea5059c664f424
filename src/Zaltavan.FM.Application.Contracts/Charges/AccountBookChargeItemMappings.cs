/*
 * Contracts for linking charge items to account books, one row per pair with an IsMain flag. Reads
 * return the row together with the full account book and charge item DTOs, while create and update
 * take only the two ids and the flag.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zaltavan.FM.Accounts;

namespace Zaltavan.FM.Charges;

/// <summary>
/// Links a charge item to an account book; IsMain marks the item's main book.
/// </summary>
public class AccountBookChargeItemMappingDto : CreationAuditedEntityDto<Guid>
{
    public Guid AccountBookId { get; set; }
    public Guid ChargeItemId { get; set; }
    public bool IsMain { get; set; }
}

public class AccountBookChargeItemMappingCreateDto
{
    public Guid AccountBookId { get; set; }
    public Guid ChargeItemId { get; set; }
    public bool IsMain { get; set; }
}

public class AccountBookChargeItemMappingUpdateDto : AccountBookChargeItemMappingCreateDto
{
}

public class AccountBookChargeItemMappingWithNavigationPropertiesDto
{
    public AccountBookChargeItemMappingDto AccountBookChargeItemMapping { get; set; }
    public AccountBookDto AccountBook { get; set; }
    public ChargeItemDto ChargeItem { get; set; }
}

public class GetAccountBookChargeItemMappingsInput : PagedResultRequestDto
{
    /// <summary>
    /// The list filter narrows by main flag and charge item only; it has no account book id filter.
    /// </summary>
    public bool? IsMain { get; set; }
    public Guid? ChargeItemId { get; set; }
}

public interface IAccountBookChargeItemMappingsAppService
{
    Task<PagedResultDto<AccountBookChargeItemMappingWithNavigationPropertiesDto>> GetListAsync(GetAccountBookChargeItemMappingsInput input);
    Task<AccountBookChargeItemMappingWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id);
    /// <summary>
    /// Create and update return the bare mapping, without the navigation DTOs that reads give back.
    /// </summary>
    Task<AccountBookChargeItemMappingDto> CreateAsync(AccountBookChargeItemMappingCreateDto input);
    Task<AccountBookChargeItemMappingDto> UpdateAsync(Guid id, AccountBookChargeItemMappingUpdateDto input);
}
