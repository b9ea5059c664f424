/*
 * Id-and-label pairs for pick lists, and a paged lookup request carrying a free-text Filter.
 */
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.Shared;

public class LookupDto<TKey>
{
    public TKey Id { get; set; }
    public string DisplayName { get; set; }
}

public class LookupRequestDto : PagedResultRequestDto
{
    public string Filter { get; set; }
}
