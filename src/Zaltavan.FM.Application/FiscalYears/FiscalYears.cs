using System;
using System.Linq;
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

    protected override IQueryable<FiscalYear> ApplyFilter(IQueryable<FiscalYear> query, GetFiscalYearsInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Alias), x => x.Alias.Contains(input.Alias))
            .WhereIf(!string.IsNullOrWhiteSpace(input.DisplayName), x => x.DisplayName.Contains(input.DisplayName))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Code), x => x.Code.Contains(input.Code))
            .WhereIf(input.StartDateMin.HasValue, x => x.StartDate >= input.StartDateMin)
            .WhereIf(input.StartDateMax.HasValue, x => x.StartDate <= input.StartDateMax)
            .WhereIf(input.EndDateMin.HasValue, x => x.EndDate >= input.EndDateMin)
            .WhereIf(input.EndDateMax.HasValue, x => x.EndDate <= input.EndDateMax)
            .WhereIf(input.IsActive.HasValue, x => x.IsActive == input.IsActive);
    }
}
