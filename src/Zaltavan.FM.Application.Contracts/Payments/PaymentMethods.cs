/*
 * Contracts for payment methods: named options with an additional fee, an
 * AdditionalFeeByPercentage flag, a display order and an active flag. Create and update share one
 * field set. The list input offers nullable filters, with ranges for the fee and for display
 * order.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.Payments;

public class PaymentMethodDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Decimal, as is every money amount in these contracts.
    /// </summary>
    public decimal AdditionalFee { get; set; }
    public bool AdditionalFeeByPercentage { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsActive { get; set; }
}

public class PaymentMethodCreateDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public decimal AdditionalFee { get; set; }
    public bool AdditionalFeeByPercentage { get; set; }
    public int DisplayOrder { get; set; }
    /// <summary>
    /// DisplayOrder and IsActive are plain value types, so a create request that omits them carries
    /// 0 and false.
    /// </summary>
    public bool IsActive { get; set; }
}

public class PaymentMethodUpdateDto : PaymentMethodCreateDto
{
}

public class GetPaymentMethodsInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public decimal? AdditionalFeeMin { get; set; }
    public decimal? AdditionalFeeMax { get; set; }
    public bool? AdditionalFeeByPercentage { get; set; }
    public int? DisplayOrderMin { get; set; }
    public int? DisplayOrderMax { get; set; }
    public bool? IsActive { get; set; }
}

public interface IPaymentMethodAppService
{
    Task<PagedResultDto<PaymentMethodDto>> GetListAsync(GetPaymentMethodsInput input);
    Task<PaymentMethodDto> GetAsync(Guid id);
    Task<PaymentMethodDto> CreateAsync(PaymentMethodCreateDto input);
    Task<PaymentMethodDto> UpdateAsync(Guid id, PaymentMethodUpdateDto input);
}
