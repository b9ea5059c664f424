using System.Linq;
using AutoMapper;
using Volo.Abp.DependencyInjection;

namespace Zaltavan.FM.Charges;

public class ChargeCategory : FMEntity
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

public class ChargeCategoryAppService
    : FMCrudAppService<ChargeCategory, ChargeCategoryDto, ChargeCategoryCreateDto, ChargeCategoryUpdateDto, GetChargeCategoriesInput>,
        IChargeCategoryAppService, ITransientDependency
{
    public ChargeCategoryAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    protected override IQueryable<ChargeCategory> ApplyFilter(IQueryable<ChargeCategory> query, GetChargeCategoriesInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Alias), x => x.Alias.Contains(input.Alias))
            .WhereIf(!string.IsNullOrWhiteSpace(input.DisplayName), x => x.DisplayName.Contains(input.DisplayName))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Code), x => x.Code.Contains(input.Code))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Description), x => x.Description.Contains(input.Description))
            .WhereIf(input.ChargeType.HasValue, x => x.ChargeType == input.ChargeType)
            .WhereIf(input.DisplayOrderMin.HasValue, x => x.DisplayOrder >= input.DisplayOrderMin)
            .WhereIf(input.DisplayOrderMax.HasValue, x => x.DisplayOrder <= input.DisplayOrderMax)
            .WhereIf(input.IsActive.HasValue, x => x.IsActive == input.IsActive);
    }
}
