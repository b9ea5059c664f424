/*
 * Starts the web module as an ABP application with telemetry switched off, then uses its object
 * mapper to turn a payment method DTO into an update DTO and checks that the name and fee carry
 * over.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.ObjectMapping;
using Xunit;
using Zaltavan.FM.Payments;
using Zaltavan.FM.Web;

namespace Zaltavan.FM.Tests;

public class WebModuleTests
{
    [Fact]
    public void The_web_modules_maps_pass_validation_and_map()
    {
        var services = new ServiceCollection();
        // The configuration is replaced before the module is created, so the module reads this
        // in-memory setting.
        services.ReplaceConfiguration(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Abp:Telemetry:IsEnabled"] = "false" })
            .Build());
        using var application = AbpApplicationFactory.Create<FMWebModule>(services);
        // The provider is built only after Create has added the module's services to the
        // collection; building it earlier would leave them out.
        var serviceProvider = services.BuildServiceProvider();
        application.Initialize(serviceProvider);

        var update = serviceProvider.GetRequiredService<IObjectMapper>()
            .Map<PaymentMethodDto, PaymentMethodUpdateDto>(new PaymentMethodDto { Name = "Cash", AdditionalFee = 1.5m });

        Assert.Equal("Cash", update.Name);
        Assert.Equal(1.5m, update.AdditionalFee);
    }
}
