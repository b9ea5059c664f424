using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Zaltavan.FM.Tests;

/// <summary>
/// The host as it starts, on a database and file folder of its own.
/// </summary>
public class FMWebApplicationFactory : WebApplicationFactory<Program>
{
    public string Folder { get; } = Directory.CreateTempSubdirectory("zaltavan-fm-").FullName;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(Folder, "fm.db"));
        builder.UseSetting("FileManagement:Folder", Path.Combine(Folder, "files"));
    }
}

public static class WebTestExtensions
{
    /// <summary>
    /// Opens the modal page, then posts its form as a user does: the fields given, with the page's
    /// antiforgery token.
    /// </summary>
    public static async Task<HttpResponseMessage> PostModalAsync(this HttpClient client, string url, params (string Name, string Value)[] fields)
    {
        var page = await client.GetStringAsync(url);
        var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        var form = new MultipartFormDataContent { { new StringContent(token), "__RequestVerificationToken" } };
        foreach (var field in fields)
        {
            form.Add(new StringContent(field.Value), field.Name);
        }

        return await client.PostAsync(url, form);
    }

    public static async Task<List<JsonElement>> GetListAsync(this HttpClient client, string url)
    {
        using var document = JsonDocument.Parse(await client.GetStringAsync(url));
        return document.RootElement.GetProperty("items").EnumerateArray().Select(item => item.Clone()).ToList();
    }
}
