/*
 * Exercises the charge item dialogs over HTTP through the shared web host fixture. The tests cover
 * creating an item with books, picked files and uploaded files, and editing it to add a book. They
 * also cover the create dialog prefilled from a negative amount, or from copying or refunding an
 * item. Records are read back through the JSON list endpoints. The fixture, and so its database,
 * is shared by all tests in the class, so each test uses names that no other test here creates.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Zaltavan.FM.Tests;

public class ChargeItemTests : IClassFixture<FMWebApplicationFactory>
{
    /// <summary>
    /// FileContainerName picks the file container; the upload check below finds the stored file
    /// under files/charge-item.
    /// </summary>
    private const string Create = "/ChargeItems/CreateModal?FileContainerName=charge-item";
    private readonly FMWebApplicationFactory _factory;
    private readonly HttpClient _client;

    public ChargeItemTests(FMWebApplicationFactory factory)
    {
        _factory = factory;
        _client = factory.CreateClient();
    }

    /// <summary>
    /// Posts a dialog and expects 204 No Content, then fetches the new record's id by Name. Single
    /// fails unless exactly one record in the shared database has that name.
    /// </summary>
    private async Task<string> AddAsync(string page, string list, string name, params (string Name, string Value)[] fields)
    {
        Assert.Equal(HttpStatusCode.NoContent, (await _client.PostModalAsync(page, fields)).StatusCode);
        return (await _client.GetListAsync($"{list}?Name={name}")).Single().GetProperty("id").GetString();
    }

    [Fact]
    public async Task Create_with_an_upload_a_picked_file_and_a_book_then_edit_adding_a_second_book()
    {
        Task<string> Book(string name) => AddAsync("/AccountBooks/CreateModal", "/api/fm/account-books", name, ("AccountBook.Name", name));
        var first = await Book("Home");
        var second = await Book("Trips");
        var picked = Guid.NewGuid().ToString();

        // The multipart form is built by hand, so the antiforgery token is scraped from the
        // dialog's hidden input. The client keeps the matching antiforgery cookie from this GET.
        var page = await _client.GetStringAsync(Create);
        var form = new MultipartFormDataContent
        {
            { new StringContent(Regex.Match(page, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value), "__RequestVerificationToken" },
            { new StringContent("Lunch"), "ChargeItem.Name" },
            { new StringContent("8.5"), "ChargeItem.Accrued" },
            { new StringContent(first), "AccountBookIds" },
            { new StringContent(picked), "PickedFileIds" },
            { new ByteArrayContent("receipt"u8.ToArray()), "UploadedFiles", "receipt.txt" }
        };
        Assert.Equal(HttpStatusCode.NoContent, (await _client.PostAsync(Create, form)).StatusCode);

        var id = (await _client.GetListAsync("/api/fm/charge-items?Name=Lunch")).Single().GetProperty("id").GetString();
        Assert.Contains(first, (await _client.GetListAsync($"/api/fm/account-book-charge-item-mappings?ChargeItemId={id}")).Single().ToString());
        var fileIds = (await _client.GetListAsync($"/api/fm/attachments?EntityId={id}")).Select(a => a.GetProperty("fileId").GetString()).ToList();
        Assert.Contains(picked, fileIds);
        // The attachment whose id is not the picked one is the upload. Its file is stored under
        // its id in format N, which is 32 hex digits with no hyphens.
        var uploaded = Guid.Parse(fileIds.Single(f => f != picked)).ToString("N");
        Assert.Equal("receipt", File.ReadAllText(Path.Combine(_factory.Folder, "files", "charge-item", uploaded)));

        var edit = $"/ChargeItems/EditModal?FileContainerName=charge-item&Id={id}";
        // The edit posts only the second book, yet both books are expected in the dialog
        // afterwards. Saving therefore adds this book to the item's links instead of replacing
        // them.
        Assert.Equal(HttpStatusCode.NoContent, (await _client.PostModalAsync(edit, ("ChargeItem.Name", "Lunch"), ("AccountBookIds", second))).StatusCode);
        var dialog = await _client.GetStringAsync(edit);
        Assert.Contains("Home, IsMain", dialog);
        Assert.Contains("Trips, IsMain", dialog);
    }

    [Fact]
    public async Task A_negative_amount_prefills_a_refund_which_saves_without_files_or_books()
    {
        // A negative Amount is expected to prefill a refund. Here -12.5 gives the name "Refund:
        // Taxi", an Actual of 12.50 as a positive value with two decimals, and charge type option
        // 1 selected.
        var url = Create + "&Amount=-12.5&Name=Taxi";
        var page = await _client.GetStringAsync(url);
        Assert.Contains("value=\"Refund: Taxi\"", page);
        Assert.Contains("name=\"ChargeItem.Actual\" value=\"12.50\"", page);
        Assert.Contains("<option selected=\"selected\" value=\"1\">", page);

        // No AccountBookIds, PickedFileIds or uploads are posted, so the item must save with no
        // links and no attachments.
        var id = await AddAsync(url, "/api/fm/charge-items", "Refund: Taxi", ("ChargeItem.Name", "Refund: Taxi"), ("ChargeItem.ChargeType", "1"), ("ChargeItem.Accrued", "12.5"));
        Assert.Empty(await _client.GetListAsync($"/api/fm/account-book-charge-item-mappings?ChargeItemId={id}"));
        Assert.Empty(await _client.GetListAsync($"/api/fm/attachments?EntityId={id}"));
    }

    [Fact]
    public async Task Copy_and_refund_of_an_item_prefill_the_create_dialog()
    {
        var category = await AddAsync("/ChargeCategories/CreateModal", "/api/fm/charge-categories", "Housing", ("ChargeCategory.Name", "Housing"));
        var id = await AddAsync(Create, "/api/fm/charge-items", "Rent", ("ChargeItem.Name", "Rent"), ("ChargeItem.ChargeCategoryId", category));

        // A copy is expected to keep the type at option 0 and to add "(copy)" to the name.
        var copy = await _client.GetStringAsync(Create + "&CopyType=Copy&Id=" + id);
        Assert.Contains("value=\"Rent (copy)\"", copy);
        Assert.Contains("<option selected=\"selected\" value=\"0\">", copy);

        var refund = await _client.GetStringAsync(Create + "&CopyType=Refund&Id=" + id);
        Assert.Contains("value=\"Refund: Rent\"", refund);
        Assert.Contains("<option selected=\"selected\" value=\"1\">", refund);
        // A refund is expected to point back at its source through NegativeId and, unlike the
        // copy, to leave the category empty.
        Assert.Contains($"name=\"ChargeItem.NegativeId\" value=\"{id}\"", refund);
        Assert.Contains("name=\"ChargeItem.ChargeCategoryId\" value=\"\"", refund);
    }
}
