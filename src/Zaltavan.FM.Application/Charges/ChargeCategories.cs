/*
 * Defines the charge category entity and its service, which adds nothing to FMCrudAppService
 * beyond passing on the FMDbContext and mapper. Through ITransientDependency, ABP creates a new
 * instance each time the service is resolved. ChargeItem rows point at a category through
 * ChargeCategoryId.
 */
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
}
