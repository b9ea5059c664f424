/*
 * Runs the same create, find and edit round trip over six areas. It then checks account book
 * relations and owner, the separate statement result dialog, book-to-item links, the lookup dialog
 * and the user lookup. Every check reads either the rendered HTML or the JSON list endpoints. All
 * tests in the class share one fixture database, so filters use values that only one test can have
 * created.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Zaltavan.FM.Tests;

/// <summary>
/// The areas' pages as a user uses them: the Index page, then its dialogs posted with their antiforgery
/// token, read back through the list endpoint that the Index page's script calls.
/// </summary>
public class PageTests : IClassFixture<FMWebApplicationFactory>
{
    private readonly HttpClient _client;

    public PageTests(FMWebApplicationFactory factory)
    {
        _client = factory.CreateClient();
    }

    [Theory]
    [InlineData("/PaymentMethods", "payment-methods", "PaymentMethod", "Name")]
    [InlineData("/FiscalYears", "fiscal-years", "FiscalYear", "Name")]
    [InlineData("/Attachments", "attachments", "Attachment", "Name")]
    [InlineData("/ChargeCategories", "charge-categories", "ChargeCategory", "Name")]
    [InlineData("/Statements", "statements", "Statement", "Name")]
    [InlineData("/fm/statement-items", "statement-items", "StatementItem", "Summary")]
    public async Task An_area_lists_creates_and_edits(string index, string list, string dto, string field)
    {
        Assert.Contains("class=\"filter\"", await _client.GetStringAsync(index));
        // The statement items index lives under /fm/statement-items, while its dialogs stay under
        // /StatementItems.
        var area = index == "/fm/statement-items" ? "/StatementItems" : index;
        // A new 32-digit hex value means the filter below can match only this record, whatever
        // else the shared database holds.
        var text = Guid.NewGuid().ToString("N");

        await CreateAsync($"{area}/CreateModal", ($"{dto}.{field}", text));
        var id = Assert.Single(await _client.GetListAsync($"/api/fm/{list}?{field}={text}")).GetProperty("id").GetString();
        // The edit dialog is expected to render the stored value.
        Assert.Contains(text, await _client.GetStringAsync($"{area}/EditModal?Id={id}"));

        var edited = Guid.NewGuid().ToString("N");
        // The edit form posts the Id as a form field as well as in the query.
        await CreateAsync($"{area}/EditModal?Id={id}", ("Id", id), ($"{dto}.{field}", edited));
        Assert.Empty(await _client.GetListAsync($"/api/fm/{list}?{field}={text}"));
        // The old value finds nothing and the new one finds the same id, so the record was changed
        // in place, not copied.
        Assert.Equal(id, Assert.Single(await _client.GetListAsync($"/api/fm/{list}?{field}={edited}")).GetProperty("id").GetString());
    }

    [Fact]
    public async Task An_account_book_keeps_its_parents_and_children_and_shows_its_owner()
    {
        var parent = await CreateAccountBookAsync("Parent");
        var child = await CreateAccountBookAsync("Child");
        // The test expects the edit dialog to show Administrator for this owner id.
        var book = await CreateAccountBookAsync("Book", ("ParentsIds", parent), ("ChildrenIds", child),
            ("AccountBook.OwnerId", "3a1f0c52-7b6e-4d38-9c41-2f5e8a9b0d17"));

        var edit = await _client.GetStringAsync($"/AccountBooks/EditModal?Id={book}");
        Assert.Contains($"value=\"{parent}\" checked", edit);
        Assert.Contains($"value=\"{child}\" checked", edit);
        Assert.Contains("Administrator", edit);

        await CreateAsync($"/AccountBooks/EditModal?Id={book}", ("Id", book), ("AccountBook.Name", "Book"), ("ParentsIds", parent));
        edit = await _client.GetStringAsync($"/AccountBooks/EditModal?Id={book}");
        Assert.Contains($"value=\"{parent}\" checked", edit);
        // The child is not merely unchecked: its id must not appear in the dialog at all once the
        // update has dropped it.
        Assert.DoesNotContain(child, edit);
    }

    [Fact]
    public async Task A_statements_result_is_set_alone()
    {
        await CreateAsync("/Statements/CreateModal", ("Statement.Name", "June"), ("Statement.Description", "Bank"));
        var id = Assert.Single(await _client.GetListAsync("/api/fm/statements?Name=June")).GetProperty("id").GetString();
        // The result dialog is a page of its own, separate from the edit dialog, and it offers the
        // Mismatched option.
        Assert.Contains("Mismatched", await _client.GetStringAsync($"/Statements/UpdateResultModal?Id={id}"));

        await CreateAsync($"/Statements/UpdateResultModal?Id={id}", ("Id", id), ("Statement.StatementResult", "2"), ("Statement.ResultRemark", "Short"));

        var statement = Assert.Single(await _client.GetListAsync("/api/fm/statements?Name=June&StatementResult=2"));
        Assert.Equal("Short", statement.GetProperty("resultRemark").GetString());
        // Filtering by result 2 finds the statement with its new remark, while Description keeps
        // its created value. The result dialog therefore saves only the result fields.
        Assert.Equal("Bank", statement.GetProperty("description").GetString());
    }

    [Fact]
    public async Task A_link_shows_its_book_and_item()
    {
        var book = await CreateAccountBookAsync("Travel");
        await CreateAsync("/ChargeItems/CreateModal", ("ChargeItem.Name", "Train"));
        var item = Assert.Single(await _client.GetListAsync("/api/fm/charge-items?Name=Train")).GetProperty("id").GetString();

        await CreateAsync("/AccountBookChargeItemMappings/CreateModal", ("AccountBookChargeItemMapping.AccountBookId", book),
            ("AccountBookChargeItemMapping.ChargeItemId", item), ("AccountBookChargeItemMapping.IsMain", "true"));
        // Single holds only while no other test in this class posts an IsMain link.
        var link = Assert.Single(await _client.GetListAsync("/api/fm/account-book-charge-item-mappings?IsMain=true"));
        Assert.Equal("Train", link.GetProperty("chargeItem").GetProperty("name").GetString());

        // A list entry nests the mapping under accountBookChargeItemMapping, next to chargeItem,
        // so the mapping's id is read from there.
        var edit = await _client.GetStringAsync($"/AccountBookChargeItemMappings/EditModal?Id={link.GetProperty("accountBookChargeItemMapping").GetProperty("id").GetString()}");
        Assert.Contains("Travel", edit);
        Assert.Contains("Train", edit);
    }

    [Fact]
    public async Task The_lookup_dialog_shows_the_current_pick_and_users_are_looked_up_by_name()
    {
        // The dialog is expected to echo the current pick's display name from the query.
        Assert.Contains("Cash", await _client.GetStringAsync("/Shared/Select2?currentId=1&currentDisplayName=Cash"));
        // The user lookup is expected to match "admin" to exactly one user, whose display name is
        // Administrator.
        Assert.Equal("Administrator", Assert.Single(await _client.GetListAsync("/api/fm/users?Filter=admin")).GetProperty("displayName").GetString());
    }

    private async Task CreateAsync(string url, params (string, string)[] fields)
    {
        var response = await _client.PostModalAsync(url, fields);
        // On any status other than 204, the response body becomes the failure message, which shows
        // why the dialog rejected the post.
        Assert.True(response.StatusCode == HttpStatusCode.NoContent, await response.Content.ReadAsStringAsync());
    }

    private async Task<string> CreateAccountBookAsync(string name, params (string, string)[] fields)
    {
        // The spread puts the name field first, then any extra fields in the order given.
        await CreateAsync("/AccountBooks/CreateModal", [("AccountBook.Name", name), .. fields]);
        return Assert.Single(await _client.GetListAsync($"/api/fm/account-books?Name={name}")).GetProperty("id").GetString();
    }
}
