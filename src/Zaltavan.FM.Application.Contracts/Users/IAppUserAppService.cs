using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Identity;
using Zaltavan.FM.Shared;

namespace Zaltavan.FM.Users;

public interface IAppUserAppService
{
    Task<IdentityUserDto> GetAsync(Guid id);

    /// <summary>
    /// The users that a form's owner or operator field can pick, by text in their name.
    /// </summary>
    Task<PagedResultDto<LookupDto<Guid>>> GetLookupAsync(LookupRequestDto input);
}
