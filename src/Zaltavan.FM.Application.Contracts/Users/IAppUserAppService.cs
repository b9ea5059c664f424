using System;
using System.Threading.Tasks;
using Volo.Abp.Identity;

namespace Zaltavan.FM.Users;

public interface IAppUserAppService
{
    Task<IdentityUserDto> GetAsync(Guid id);
}
