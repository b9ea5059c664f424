/*
 * Defines the fiscal year entity, a named span from StartDate to EndDate with an active flag, and
 * its CRUD service. The service adds nothing to FMCrudAppService beyond taking the FMDbContext and
 * mapper.
 */
using System;
using AutoMapper;
using Volo.Abp.DependencyInjection;

namespace Zaltavan.FM.FiscalYears;

public class FiscalYear : FMEntity
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Code { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool IsActive { get; set; }
}

public class FiscalYearsAppService
    : FMCrudAppService<FiscalYear, FiscalYearDto, FiscalYearCreateDto, FiscalYearUpdateDto, GetFiscalYearsInput>,
        IFiscalYearsAppService, ITransientDependency
{
    public FiscalYearsAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }
}
