/*
 * Stores the links between account books and charge items and serves them through the shared CRUD
 * base, with two reads that also return the linked book and item. Both reads start from
 * WithNavigationProperties, which loads the two navigations in the same query.
 * ToDtoWithNavigationProperties then turns each row into a composite DTO, mapping the link, the
 * book and the item separately with the profile's maps.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zaltavan.FM.Accounts;

namespace Zaltavan.FM.Charges;

public class AccountBookChargeItemMapping : FMEntity
{
    public Guid AccountBookId { get; set; }
    public Guid ChargeItemId { get; set; }
    public bool IsMain { get; set; }

    public AccountBook AccountBook { get; set; }
    public ChargeItem ChargeItem { get; set; }
}

public class AccountBookChargeItemMappingsAppService
    : FMCrudAppService<AccountBookChargeItemMapping, AccountBookChargeItemMappingDto, AccountBookChargeItemMappingCreateDto,
            AccountBookChargeItemMappingUpdateDto, GetAccountBookChargeItemMappingsInput>,
        IAccountBookChargeItemMappingsAppService, ITransientDependency
{
    public AccountBookChargeItemMappingsAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    /// <summary>
    /// Declared new, so it hides the base list rather than overriding it. A caller holding the
    /// service as its base class gets the base result, without navigations. FMListController
    /// reaches this one through IAccountBookChargeItemMappingsAppService.
    /// </summary>
    public new async Task<PagedResultDto<AccountBookChargeItemMappingWithNavigationPropertiesDto>> GetListAsync(
        GetAccountBookChargeItemMappingsInput input)
    {
        var (totalCount, items) = await GetPageAsync(WithNavigationProperties(), input);
        return new PagedResultDto<AccountBookChargeItemMappingWithNavigationPropertiesDto>(
            totalCount, items.Select(ToDtoWithNavigationProperties).ToList());
    }

    public async Task<AccountBookChargeItemMappingWithNavigationPropertiesDto> GetWithNavigationPropertiesAsync(Guid id)
    {
        // FirstAsync throws InvalidOperationException when no mapping has the id, instead of
        // returning null.
        return ToDtoWithNavigationProperties(await WithNavigationProperties().FirstAsync(x => x.Id == id));
    }

    private IQueryable<AccountBookChargeItemMapping> WithNavigationProperties()
    {
        // Without the Include calls EF Core leaves AccountBook and ChargeItem unloaded, and the
        // DTO parts for them would map from null.
        return DbContext.AccountBookChargeItemMappings.Include(x => x.AccountBook).Include(x => x.ChargeItem);
    }

    private AccountBookChargeItemMappingWithNavigationPropertiesDto ToDtoWithNavigationProperties(AccountBookChargeItemMapping mapping)
    {
        return new AccountBookChargeItemMappingWithNavigationPropertiesDto
        {
            AccountBookChargeItemMapping = Mapper.Map<AccountBookChargeItemMapping, AccountBookChargeItemMappingDto>(mapping),
            AccountBook = Mapper.Map<AccountBook, AccountBookDto>(mapping.AccountBook),
            ChargeItem = Mapper.Map<ChargeItem, ChargeItemDto>(mapping.ChargeItem)
        };
    }
}
