using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Zaltavan.FM.Shared;

namespace Zaltavan.FM;

/// <summary>
/// Get, create, update and a filtered, paged list (oldest first) of one entity; each area adds its
/// rules in BeforeSaveAsync.
/// </summary>
public abstract class FMCrudAppService<TEntity, TDto, TCreateDto, TUpdateDto, TGetListInput>
    where TEntity : FMEntity
    where TUpdateDto : TCreateDto
    where TGetListInput : PagedResultRequestDto
{
    protected FMCrudAppService(FMDbContext dbContext, IMapper mapper)
    {
        DbContext = dbContext;
        Mapper = mapper;
    }

    /// <summary>
    /// The input's properties less the paging ones, found once per input type.
    /// </summary>
    private static readonly PropertyInfo[] FilterProperties = typeof(TGetListInput).GetProperties()
        .Where(p => typeof(PagedResultRequestDto).GetProperty(p.Name) == null).ToArray();

    protected FMDbContext DbContext { get; }

    protected IMapper Mapper { get; }

    public virtual async Task<TDto> GetAsync(Guid id)
    {
        return Mapper.Map<TEntity, TDto>(await DbContext.Set<TEntity>().FindAsync(id));
    }

    public virtual async Task<TDto> CreateAsync(TCreateDto input)
    {
        var entity = Mapper.Map<TCreateDto, TEntity>(input);
        DbContext.Add(entity);
        return await SaveAsync(entity, input);
    }

    public virtual async Task<TDto> UpdateAsync(Guid id, TUpdateDto input)
    {
        var entity = await DbContext.Set<TEntity>().FindAsync(id);
        Mapper.Map(input, entity);
        return await SaveAsync(entity, input);
    }

    public virtual async Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input)
    {
        var (totalCount, entities) = await GetPageAsync(DbContext.Set<TEntity>(), input);
        return new PagedResultDto<TDto>(totalCount, Mapper.Map<List<TEntity>, List<TDto>>(entities));
    }

    /// <summary>
    /// Applies each filter the input holds to the entity's property of the same name: a text is contained
    /// in it, XMin and XMax bound X inclusively, any other value equals it. Unset filters, and those the
    /// entity has no property for, are skipped.
    /// </summary>
    protected virtual IQueryable<TEntity> ApplyFilter(IQueryable<TEntity> query, TGetListInput input)
    {
        var entity = Expression.Parameter(typeof(TEntity));
        foreach (var filter in FilterProperties)
        {
            var value = filter.GetValue(input);
            var property = typeof(TEntity).GetProperty(Regex.Replace(filter.Name, "(Min|Max)$", string.Empty));
            if (value == null || value is string text && string.IsNullOrWhiteSpace(text) || property == null)
            {
                continue;
            }

            Expression left = Expression.Convert(Expression.Property(entity, property), filter.PropertyType);
            Expression right = Expression.Property(Expression.Constant(input), filter);
            Expression condition = filter.PropertyType == typeof(string) ? Expression.Call(left, nameof(string.Contains), null, right)
                : filter.Name.EndsWith("Min") ? Expression.GreaterThanOrEqual(left, right)
                : filter.Name.EndsWith("Max") ? Expression.LessThanOrEqual(left, right)
                : Expression.Equal(left, right);
            query = query.Where(Expression.Lambda<Func<TEntity, bool>>(condition, entity));
        }

        return query;
    }

    /// <summary>
    /// Runs for a new entity (already added, so its Id is set) and for an updated one, before saving.
    /// </summary>
    protected virtual Task BeforeSaveAsync(TEntity entity, TCreateDto input)
    {
        return Task.CompletedTask;
    }

    protected async Task<(long TotalCount, List<TEntity> Items)> GetPageAsync(IQueryable<TEntity> query, TGetListInput input)
    {
        query = ApplyFilter(query, input);
        return (await query.LongCountAsync(),
            await query.OrderBy(x => x.CreationTime).PageBy(input.SkipCount, input.MaxResultCount).ToListAsync());
    }

    private async Task<TDto> SaveAsync(TEntity entity, TCreateDto input)
    {
        await BeforeSaveAsync(entity, input);
        await DbContext.SaveChangesAsync();
        return Mapper.Map<TEntity, TDto>(entity);
    }
}

/// <summary>
/// The lookups the pages' selection dialogs list: id and display name, filtered by text in the display name.
/// </summary>
public static class FMLookupExtensions
{
    public static Task<PagedResultDto<LookupDto<Guid>>> GetPaymentMethodLookupAsync(this FMDbContext dbContext, LookupRequestDto input)
    {
        return GetLookupAsync(dbContext.PaymentMethods.OrderBy(x => x.CreationTime)
            .Select(x => new LookupDto<Guid> { Id = x.Id, DisplayName = x.DisplayName }), input);
    }

    public static Task<PagedResultDto<LookupDto<Guid>>> GetChargeCategoryLookupAsync(this FMDbContext dbContext, LookupRequestDto input)
    {
        return GetLookupAsync(dbContext.ChargeCategories.OrderBy(x => x.CreationTime)
            .Select(x => new LookupDto<Guid> { Id = x.Id, DisplayName = x.DisplayName }), input);
    }

    private static async Task<PagedResultDto<LookupDto<Guid>>> GetLookupAsync(IQueryable<LookupDto<Guid>> query, LookupRequestDto input)
    {
        query = query.WhereIf(!string.IsNullOrWhiteSpace(input.Filter), x => x.DisplayName.Contains(input.Filter));
        return new PagedResultDto<LookupDto<Guid>>(await query.LongCountAsync(),
            await query.PageBy(input.SkipCount, input.MaxResultCount).ToListAsync());
    }
}
