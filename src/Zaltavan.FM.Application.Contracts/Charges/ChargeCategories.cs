/*
 * Contracts for charge categories: named, coded groupings that carry a ChargeType, a display order
 * and an active flag. Create and update share one field set. The list input mirrors each field
 * with a nullable filter and turns DisplayOrder into a min/max range.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.Charges;

public enum ChargeType
{
    /// <summary>
    /// Charge is 0, the default when a request sends no type; ChargeItemDto uses the same enum.
    /// </summary>
    Charge,
    Refund
}

public class ChargeCategoryDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public ChargeType ChargeType { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsActive { get; set; }
}

public class ChargeCategoryCreateDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public ChargeType ChargeType { get; set; }
    public int DisplayOrder { get; set; }
    /// <summary>
    /// A plain bool, so a request that leaves it out carries false, an inactive category.
    /// </summary>
    public bool IsActive { get; set; }
}

public class ChargeCategoryUpdateDto : ChargeCategoryCreateDto
{
}

public class GetChargeCategoriesInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public ChargeType? ChargeType { get; set; }
    public int? DisplayOrderMin { get; set; }
    public int? DisplayOrderMax { get; set; }
    /// <summary>
    /// Nullable here so a list request can leave the active state unfiltered.
    /// </summary>
    public bool? IsActive { get; set; }
}

public interface IChargeCategoryAppService
{
    Task<PagedResultDto<ChargeCategoryDto>> GetListAsync(GetChargeCategoriesInput input);
    Task<ChargeCategoryDto> GetAsync(Guid id);
    Task<ChargeCategoryDto> CreateAsync(ChargeCategoryCreateDto input);
    Task<ChargeCategoryDto> UpdateAsync(Guid id, ChargeCategoryUpdateDto input);
}
