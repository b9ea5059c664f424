/*
 * Plugs the application layer into ABP. It adds this assembly to MVC before services are set up,
 * then registers FMDbContext on SQLite with the Default connection string, along with this
 * assembly's AutoMapper maps. It creates the database when the application starts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zaltavan.FM;

[DependsOn(typeof(FMApplicationContractsModule))]
[DependsOn(typeof(AbpAutoMapperModule))]
public class FMApplicationModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Lets MVC find FMListController in this assembly.
        PreConfigure<IMvcBuilder>(builder => builder.AddApplicationPartIfNotExists(typeof(FMApplicationModule).Assembly));
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connectionString = context.Services.GetConfiguration().GetConnectionString("Default");
        context.Services.AddDbContext<FMDbContext>(options => options.UseSqlite(connectionString));

        Configure<AbpAutoMapperOptions>(options => options.AddMaps<FMApplicationModule>());
        context.Services.AddAutoMapperObjectMapper<FMApplicationModule>();
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // A scope is needed because AddDbContext registers the context as scoped. EnsureCreated
        // builds the tables only when the database has none and never changes an existing schema,
        // so model changes do not reach an existing database.
        using var scope = context.ServiceProvider.CreateScope();
        scope.ServiceProvider.GetRequiredService<FMDbContext>().Database.EnsureCreated();
    }
}
