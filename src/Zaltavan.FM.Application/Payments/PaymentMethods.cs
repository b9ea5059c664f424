using System.Linq;
using AutoMapper;
using Volo.Abp.DependencyInjection;

namespace Zaltavan.FM.Payments;

public class PaymentMethod : FMEntity
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public decimal AdditionalFee { get; set; }
    public bool AdditionalFeeByPercentage { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsActive { get; set; }
}

public class PaymentMethodAppService
    : FMCrudAppService<PaymentMethod, PaymentMethodDto, PaymentMethodCreateDto, PaymentMethodUpdateDto, GetPaymentMethodsInput>,
        IPaymentMethodAppService, ITransientDependency
{
    public PaymentMethodAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    protected override IQueryable<PaymentMethod> ApplyFilter(IQueryable<PaymentMethod> query, GetPaymentMethodsInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Alias), x => x.Alias.Contains(input.Alias))
            .WhereIf(!string.IsNullOrWhiteSpace(input.DisplayName), x => x.DisplayName.Contains(input.DisplayName))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Description), x => x.Description.Contains(input.Description))
            .WhereIf(input.AdditionalFeeMin.HasValue, x => x.AdditionalFee >= input.AdditionalFeeMin)
            .WhereIf(input.AdditionalFeeMax.HasValue, x => x.AdditionalFee <= input.AdditionalFeeMax)
            .WhereIf(input.AdditionalFeeByPercentage.HasValue, x => x.AdditionalFeeByPercentage == input.AdditionalFeeByPercentage)
            .WhereIf(input.DisplayOrderMin.HasValue, x => x.DisplayOrder >= input.DisplayOrderMin)
            .WhereIf(input.DisplayOrderMax.HasValue, x => x.DisplayOrder <= input.DisplayOrderMax)
            .WhereIf(input.IsActive.HasValue, x => x.IsActive == input.IsActive);
    }
}
