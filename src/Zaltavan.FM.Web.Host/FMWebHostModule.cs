/*
 * The root module the host starts from; its DependsOn list pulls in FMWebModule,
 * FMApplicationModule and AbpIdentityStandInModule.
 */
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using Zaltavan.FM.Web;

namespace Zaltavan.FM;

[DependsOn(typeof(FMWebModule))]
[DependsOn(typeof(FMApplicationModule))]
[DependsOn(typeof(AbpIdentityStandInModule))]
public class FMWebHostModule : AbpModule
{
}
