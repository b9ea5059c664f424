// Stand-in for ABP's identity and sign-in (not rebuilt here): the users are read from configuration
// Identity:Users, every request is signed in as the first of them, and each permission that user is
// granted is an authorization policy of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Identity;

public class IdentityUserDto
{
    public Guid Id { get; set; }
    public string UserName { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
}

public class IdentityUserLookup : ITransientDependency
{
    private readonly IConfiguration _configuration;

    public IdentityUserLookup(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public List<IdentityUserDto> GetList() => _configuration.GetSection("Identity:Users").Get<List<IdentityUserDto>>() ?? new();

    public IdentityUserDto FindById(Guid id) => GetList().FirstOrDefault(user => user.Id == id);
}

public class AbpIdentityStandInModule : AbpModule
{
    public const string AuthenticationScheme = "ConfiguredUser";

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAuthentication(AuthenticationScheme)
            .AddScheme<AuthenticationSchemeOptions, ConfiguredUserAuthenticationHandler>(AuthenticationScheme, null);
        context.Services.AddSingleton<IAuthorizationPolicyProvider, PermissionPolicyProvider>();
    }
}

public class ConfiguredUserAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
{
    private readonly IConfiguration _configuration;

    public ConfiguredUserAuthenticationHandler(
        IOptionsMonitor<AuthenticationSchemeOptions> options,
        ILoggerFactory logger,
        UrlEncoder encoder,
        IConfiguration configuration)
        : base(options, logger, encoder)
    {
        _configuration = configuration;
    }

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var user = _configuration.GetSection("Identity:Users:0");
        if (!user.Exists())
        {
            return Task.FromResult(AuthenticateResult.NoResult());
        }

        var claims = new List<Claim>
        {
            new(ClaimTypes.NameIdentifier, user["Id"]),
            new(ClaimTypes.Name, user["UserName"])
        };
        claims.AddRange(user.GetSection("Permissions").GetChildren().Select(permission => new Claim(PermissionPolicyProvider.ClaimType, permission.Value)));
        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, Scheme.Name));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, Scheme.Name)));
    }
}

public class PermissionPolicyProvider : DefaultAuthorizationPolicyProvider
{
    public const string ClaimType = "Permission";

    public PermissionPolicyProvider(IOptions<AuthorizationOptions> options)
        : base(options)
    {
    }

    public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
    {
        // Any name that is not a registered policy becomes a policy requiring a Permission claim
        // of that name, so grants come only from the configured permissions. ABP instead checks a
        // permission requirement through its permission checker and stores.
        return await base.GetPolicyAsync(policyName)
               ?? new AuthorizationPolicyBuilder().RequireClaim(ClaimType, policyName).Build();
    }
}
