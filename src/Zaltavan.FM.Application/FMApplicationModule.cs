using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zaltavan.FM;

[DependsOn(typeof(FMApplicationContractsModule))]
[DependsOn(typeof(AbpAutoMapperModule))]
public class FMApplicationModule : AbpModule
{
}
