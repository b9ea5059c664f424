/*
 * Loads pages through the shared web host to check two things: that the start page links every
 * area's index page and includes the global script, and that taking away a configured permission
 * forbids its index page.
 */
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Xunit;

namespace Zaltavan.FM.Tests;

public class HostTests : IClassFixture<FMWebApplicationFactory>
{
    private readonly FMWebApplicationFactory _factory;

    public HostTests(FMWebApplicationFactory factory)
    {
        _factory = factory;
    }

    [Fact]
    public async Task The_start_page_shows_the_menu_with_every_index_page()
    {
        var page = await _factory.CreateClient().GetStringAsync("/");

        foreach (var url in new[] { "/PaymentMethods", "/AccountBooks", "/ChargeCategories", "/ChargeItems", "/Statements", "/fm/statement-items", "/AccountBookChargeItemMappings", "/FiscalYears", "/Attachments" })
        {
            Assert.Contains($"href=\"{url}\"", page);
        }

        Assert.Contains("Payment methods", page);
        Assert.Contains("src=\"/global-scripts.js\"", page);
    }

    [Fact]
    public async Task An_index_page_needs_its_permission()
    {
        var page = await _factory.CreateClient().GetStringAsync("/fm/statement-items");
        Assert.Contains("Bank matching", page);

        // The configured user's sixth permission is FM.StatementItems; take it away.
        var withoutPermission = _factory.WithWebHostBuilder(builder => builder.UseSetting("Identity:Users:0:Permissions:5", "FM.None"));
        var response = await withoutPermission.CreateClient().GetAsync("/fm/statement-items");
        // The user is still signed in, only without the permission claim, so the response is 403
        // Forbidden instead of a 401 challenge.
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }
}
