/*
 * Contracts for fiscal years, each a named, coded period with required start and end dates and an
 * active flag. Create and update share one field set through inheritance. The list input turns
 * each date into a nullable min/max pair, so a caller can bound start and end separately.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.FiscalYears;

public class FiscalYearDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool IsActive { get; set; }
}

public class FiscalYearCreateDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    /// <summary>
    /// Non-nullable, so every fiscal year request and response carries both dates.
    /// </summary>
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool IsActive { get; set; }
}

public class FiscalYearUpdateDto : FiscalYearCreateDto
{
}

public class GetFiscalYearsInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public DateTime? StartDateMin { get; set; }
    public DateTime? StartDateMax { get; set; }
    public DateTime? EndDateMin { get; set; }
    public DateTime? EndDateMax { get; set; }
    /// <summary>
    /// Nullable, so a list request can leave the active state unfiltered.
    /// </summary>
    public bool? IsActive { get; set; }
}

public interface IFiscalYearsAppService
{
    Task<PagedResultDto<FiscalYearDto>> GetListAsync(GetFiscalYearsInput input);
    Task<FiscalYearDto> GetAsync(Guid id);
    Task<FiscalYearDto> CreateAsync(FiscalYearCreateDto input);
    Task<FiscalYearDto> UpdateAsync(Guid id, FiscalYearUpdateDto input);
}
