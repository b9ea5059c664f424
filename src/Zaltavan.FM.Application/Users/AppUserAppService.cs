using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;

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
}
