/*
 * Defines the payment method entity and its CRUD service, which adds nothing to FMCrudAppService
 * beyond taking the FMDbContext and mapper. ITransientDependency has ABP create a new instance on
 * each resolution. The charge item service reads these rows for its details and lookups.
 */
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
}
