/*
 * Answers user queries from IdentityUserLookup, whose calls are synchronous, so both methods wrap
 * their results in completed tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Identity;
using Zaltavan.FM.Shared;

namespace Zaltavan.FM.Users;

public class AppUserAppService : IAppUserAppService, ITransientDependency
{
    private readonly IdentityUserLookup _identityUserLookup;

    public AppUserAppService(IdentityUserLookup identityUserLookup)
    {
        _identityUserLookup = identityUserLookup;
    }

    public Task<IdentityUserDto> GetAsync(Guid id)
    {
        return Task.FromResult(_identityUserLookup.FindById(id));
    }

    public Task<PagedResultDto<LookupDto<Guid>>> GetLookupAsync(LookupRequestDto input)
    {
        // Filtering and paging run in memory over the whole user list. A blank Filter keeps
        // everyone; otherwise a name must contain the filter, ignoring case. TotalCount is taken
        // before SkipCount and MaxResultCount cut out the page.
        var users = _identityUserLookup.GetList()
            .WhereIf(!string.IsNullOrWhiteSpace(input.Filter), x => x.Name.Contains(input.Filter, StringComparison.OrdinalIgnoreCase))
            .Select(x => new LookupDto<Guid> { Id = x.Id, DisplayName = x.Name })
            .ToList();
        return Task.FromResult(new PagedResultDto<LookupDto<Guid>>(users.Count,
            users.Skip(input.SkipCount).Take(input.MaxResultCount).ToList()));
    }
}
