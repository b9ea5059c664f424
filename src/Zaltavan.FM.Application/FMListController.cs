/*
 * Serves the JSON lists and lookups under api/fm, one GET action per route. Each action binds its
 * input from the query string, gets its service from the request's services through FromServices,
 * and returns that service's page unchanged. The controller therefore has no constructor and keeps
 * no state, and all paging, filtering and mapping happen in the services.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Charges;
using Zaltavan.FM.FiscalYears;
using Zaltavan.FM.Payments;
using Zaltavan.FM.Shared;
using Zaltavan.FM.Users;

namespace Zaltavan.FM;

/// <summary>
/// The JSON lists and lookups the pages' list script fetches. Not an [ApiController]: that would answer
/// empty or invalid query values with 400 instead of leaving those filters unset.
/// </summary>
[Route("api/fm")]
public class FMListController : Controller
{
    /// <summary>
    /// Routes are relative to api/fm, so this action answers GET api/fm/payment-methods.
    /// </summary>
    [HttpGet("payment-methods")]
    public Task<PagedResultDto<PaymentMethodDto>> GetPaymentMethodsAsync(
        [FromQuery] GetPaymentMethodsInput input, [FromServices] IPaymentMethodAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("account-books")]
    public Task<PagedResultDto<AccountBookDto>> GetAccountBooksAsync(
        [FromQuery] GetAccountBooksInput input, [FromServices] IAccountBookAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("charge-categories")]
    public Task<PagedResultDto<ChargeCategoryDto>> GetChargeCategoriesAsync(
        [FromQuery] GetChargeCategoriesInput input, [FromServices] IChargeCategoryAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("charge-items")]
    public Task<PagedResultDto<ChargeItemDto>> GetChargeItemsAsync(
        [FromQuery] GetChargeItemsInput input, [FromServices] IChargeItemAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("statements")]
    public Task<PagedResultDto<StatementDto>> GetStatementsAsync(
        [FromQuery] GetStatementsInput input, [FromServices] IStatementAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("statement-items")]
    public Task<PagedResultDto<StatementItemDto>> GetStatementItemsAsync(
        [FromQuery] GetStatementItemsInput input, [FromServices] IStatementItemAppService service)
    {
        return service.GetListAsync(input);
    }

    /// <summary>
    /// Rows here carry their account book and charge item. The interface's GetListAsync is the
    /// method AccountBookChargeItemMappingsAppService declares new, not the base list.
    /// </summary>
    [HttpGet("account-book-charge-item-mappings")]
    public Task<PagedResultDto<AccountBookChargeItemMappingWithNavigationPropertiesDto>> GetAccountBookChargeItemMappingsAsync(
        [FromQuery] GetAccountBookChargeItemMappingsInput input, [FromServices] IAccountBookChargeItemMappingsAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("fiscal-years")]
    public Task<PagedResultDto<FiscalYearDto>> GetFiscalYearsAsync(
        [FromQuery] GetFiscalYearsInput input, [FromServices] IFiscalYearsAppService service)
    {
        return service.GetListAsync(input);
    }

    [HttpGet("attachments")]
    public Task<PagedResultDto<AttachmentDto>> GetAttachmentsAsync(
        [FromQuery] GetAttachmentsInput input, [FromServices] IAttachmentsAppService service)
    {
        return service.GetListAsync(input);
    }

    /// <summary>
    /// Both lookups go through the charge item service, which passes them on to FMDbContext.
    /// </summary>
    [HttpGet("payment-method-lookup")]
    public Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(
        [FromQuery] LookupRequestDto input, [FromServices] IChargeItemAppService service)
    {
        return service.GetPaymentMethodLookupAsync(input);
    }

    [HttpGet("charge-category-lookup")]
    public Task<PagedResultDto<LookupDto<Guid>>> GetChargeCategoryLookupAsync(
        [FromQuery] ChargeCategoryLookupRequestDto input, [FromServices] IChargeItemAppService service)
    {
        return service.GetChargeCategoryLookupAsync(input);
    }

    /// <summary>
    /// For example, Filter=ad&amp;SkipCount=10&amp;MaxResultCount=5 returns the 11th to 15th users
    /// whose names contain ad in any case, with TotalCount counting every match.
    /// </summary>
    [HttpGet("users")]
    public Task<PagedResultDto<LookupDto<Guid>>> GetUserLookupAsync(
        [FromQuery] LookupRequestDto input, [FromServices] IAppUserAppService service)
    {
        return service.GetLookupAsync(input);
    }
}
