// Stand-in for Volo.Abp.Ddd.Application.Contracts (not served here): the DTO base types our code uses.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Application.Dtos;

public class EntityDto<TKey>
{
    public TKey Id { get; set; }
}

public class CreationAuditedEntityDto<TKey> : EntityDto<TKey>
{
    public DateTime CreationTime { get; set; }
}

public class LimitedResultRequestDto
{
    public static int DefaultMaxResultCount { get; set; } = 10;

    public static int MaxMaxResultCount { get; set; } = 1000;

    /// <summary>
    /// Nothing here caps this at MaxMaxResultCount, unlike ABP, whose validation rejects larger
    /// values.
    /// </summary>
    public int MaxResultCount { get; set; } = DefaultMaxResultCount;
}

public class PagedResultRequestDto : LimitedResultRequestDto
{
    public int SkipCount { get; set; }
}

public class PagedResultDto<T>
{
    public PagedResultDto()
    {
    }

    public PagedResultDto(long totalCount, IReadOnlyList<T> items)
    {
        TotalCount = totalCount;
        Items = items;
    }

    public long TotalCount { get; set; }

    public IReadOnlyList<T> Items { get; set; } = Array.Empty<T>();
}
