/*
 * Drives the FM application services directly, with no HTTP, against a SQLite file that belongs to
 * one test instance. The constructor registers FMApplicationModule into a new service collection
 * with in-memory configuration, builds the provider, initializes the application and opens one
 * scope. Get resolves every service from that scope, and Dispose releases the scope, then the
 * application, then the file. The tests create records through the services, then read them back
 * through list filters, relation lists, mappings, navigation getters and lookups. They rely on
 * every test starting with empty tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Xunit;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Charges;
using Zaltavan.FM.FiscalYears;
using Zaltavan.FM.Payments;
using Zaltavan.FM.StatementItems;

namespace Zaltavan.FM.Tests;

// Each test runs the application module alone on a fresh SQLite file.
public class ApplicationTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so the Guid gives each test its own file.
    /// Format N is 32 hex digits with no separators.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"fm-{Guid.NewGuid():N}.db");
    private readonly IAbpApplicationWithExternalServiceProvider _application;
    private readonly IServiceScope _scope;

    public ApplicationTests()
    {
        var services = new ServiceCollection();
        // The configuration is replaced before the module is created, so the module reads this
        // connection string and telemetry switch. Pooling=false keeps closed connections from
        // holding the file open, so that File.Delete in Dispose can remove it.
        services.ReplaceConfiguration(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Abp:Telemetry:IsEnabled"] = "false",
            ["ConnectionStrings:Default"] = $"Data Source={_databasePath};Pooling=false"
        }).Build());
        // Create must run before BuildServiceProvider, because it adds the module's registrations
        // to services; a provider built earlier would lack them.
        _application = AbpApplicationFactory.Create<FMApplicationModule>(services);
        var serviceProvider = services.BuildServiceProvider();
        _application.Initialize(serviceProvider);
        // One scope serves the whole test, so every call in a test shares the same scoped
        // services.
        _scope = serviceProvider.CreateScope();
    }

    public void Dispose()
    {
        // The scope goes first, then the application, and the file is deleted last, once nothing
        // from the application still uses it.
        _scope.Dispose();
        _application.Dispose();
        File.Delete(_databasePath);
    }

    /// <summary>
    /// GetRequiredService throws InvalidOperationException for a service that is not registered,
    /// which fails the test at once.
    /// </summary>
    private T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Checks a filter from both sides. The match input must give a TotalCount of 1 with exactly
    /// one item on the page, and the miss input must give a TotalCount of 0. This holds only
    /// because each test starts empty and creates just the records the filter is meant to tell
    /// apart.
    /// </summary>
    private static async Task Only<TInput, TDto>(Func<TInput, Task<PagedResultDto<TDto>>> getList, TInput match, TInput miss)
    {
        var found = await getList(match);
        Assert.Equal(1, found.TotalCount);
        Assert.Single(found.Items);
        Assert.Equal(0, (await getList(miss)).TotalCount);
    }

    [Fact]
    public async Task Each_list_finds_a_made_record_by_a_matching_filter_only()
    {
        var payments = Get<IPaymentMethodAppService>();
        // A default CreationTime would mean the created record came back without its creation time
        // set.
        Assert.NotEqual(default, (await payments.CreateAsync(new() { AdditionalFee = 10m })).CreationTime);
        // Decimal range: 10 is in [9, 11], not in [2, 9] (which comparing text would get wrong).
        await Only<GetPaymentMethodsInput, PaymentMethodDto>(payments.GetListAsync,
            new() { AdditionalFeeMin = 9, AdditionalFeeMax = 11 }, new() { AdditionalFeeMin = 2, AdditionalFeeMax = 9 });

        var books = Get<IAccountBookAppService>();
        await books.CreateAsync(new() { Name = "Household" });
        // "useh" lies inside "Household", so the Name filter must match on part of the name;
        // "Travel" shares no such part.
        await Only<GetAccountBooksInput, AccountBookDto>(books.GetListAsync, new() { Name = "useh" }, new() { Name = "Travel" });

        var categories = Get<IChargeCategoryAppService>();
        await categories.CreateAsync(new() { ChargeType = ChargeType.Refund });
        await Only<GetChargeCategoriesInput, ChargeCategoryDto>(categories.GetListAsync,
            new() { ChargeType = ChargeType.Refund }, new() { ChargeType = ChargeType.Charge });

        var items = Get<IChargeItemAppService>();
        await items.CreateAsync(new() { IsAccountChecked = true });
        // A bool filter. True finds the item and false must not, so false is not treated as "no
        // filter".
        await Only<GetChargeItemsInput, ChargeItemDto>(items.GetListAsync, new() { IsAccountChecked = true }, new() { IsAccountChecked = false });

        var statements = Get<IStatementAppService>();
        var statement = await statements.CreateAsync(new() { StatementDate = new DateTime(2024, 3, 31) });
        // The match range ends on the statement date itself, so the upper bound is inclusive. The
        // miss gives only a lower bound, April 1, which lies after March 31.
        await Only<GetStatementsInput, StatementDto>(statements.GetListAsync,
            new() { StatementDateMin = new DateTime(2024, 3, 1), StatementDateMax = new DateTime(2024, 3, 31) },
            new() { StatementDateMin = new DateTime(2024, 4, 1) });

        var statementItems = Get<IStatementItemAppService>();
        // Only this item has a voucher, and the test expects it to be the one Matched item. The
        // other item is unmatched but sits under a different statement, so filtering Unmatched by
        // this statement finds nothing.
        await statementItems.CreateAsync(new() { StatementId = statement.Id, VoucherId = Guid.NewGuid() });
        await statementItems.CreateAsync(new() { StatementId = Guid.NewGuid() });
        await Only<GetStatementItemsInput, StatementItemDto>(statementItems.GetListAsync,
            new() { BankMatchingStatus = BankMatchingStatusOptionTypeEnum.Matched },
            new() { StatementId = statement.Id, BankMatchingStatus = BankMatchingStatusOptionTypeEnum.Unmatched });

        var fiscalYears = Get<IFiscalYearsAppService>();
        await fiscalYears.CreateAsync(new() { Code = "FY24" });
        // "Y2" lies inside "FY24"; "FY25" does not.
        await Only<GetFiscalYearsInput, FiscalYearDto>(fiscalYears.GetListAsync, new() { Code = "Y2" }, new() { Code = "FY25" });

        var attachments = Get<IAttachmentsAppService>();
        var fileId = Guid.NewGuid();
        await attachments.CreateAsync(new() { FileId = fileId });
        // FileId is compared whole, so a new random Guid must find nothing.
        await Only<GetAttachmentsInput, AttachmentDto>(attachments.GetListAsync, new() { FileId = fileId }, new() { FileId = Guid.NewGuid() });
    }

    [Fact]
    public async Task Account_book_parents_and_children_are_stored_and_replaced_on_update()
    {
        var books = Get<IAccountBookAppService>();
        var relations = Get<IAccountBookRelationsAppService>();
        var (a, b, c) = (await books.CreateAsync(new()), await books.CreateAsync(new()), await books.CreateAsync(new()));
        // ParentsIds = { a.Id } is a collection initializer that calls Add on the list the DTO
        // already holds. The DTO must therefore create its lists; a null list would throw
        // NullReferenceException here.
        var book = await books.CreateAsync(new() { ParentsIds = { a.Id }, ChildrenIds = { b.Id } });
        // A parent-to-child relation stores the parent as MasterId and the child as SlaveId.
        // Parents are therefore read with the book as slave, and children with the book as master.
        async Task<Guid[]> Parents() => (await relations.GetListAsync(new() { SlaveId = book.Id, RelationType = AccountBookRelationType.ParentToChild })).Items.Select(x => x.MasterId).ToArray();
        async Task<Guid[]> Children() => (await relations.GetListAsync(new() { MasterId = book.Id, RelationType = AccountBookRelationType.ParentToChild })).Items.Select(x => x.SlaveId).ToArray();
        Assert.Equal(new[] { a.Id }, await Parents());
        Assert.Equal(new[] { b.Id }, await Children());

        // The update names only c as a parent and no children, so both sets are replaced, not
        // merged. Parent a is dropped, and the empty ChildrenIds removes b.
        await books.UpdateAsync(book.Id, new() { Name = "D", ParentsIds = { c.Id } });

        Assert.Equal("D", (await books.GetAsync(book.Id)).Name);
        Assert.Equal(new[] { c.Id }, await Parents());
        Assert.Empty(await Children());
    }

    [Fact]
    public async Task Charge_item_links_books_and_attaches_files_once_each()
    {
        var books = Get<IAccountBookAppService>();
        var items = Get<IChargeItemAppService>();
        var mappings = Get<IAccountBookChargeItemMappingsAppService>();
        var (first, second) = (await books.CreateAsync(new() { Name = "First" }), await books.CreateAsync(new() { Name = "Second" }));
        var payment = await Get<IPaymentMethodAppService>().CreateAsync(new() { Name = "Card" });
        var (fileA, fileB) = (Guid.NewGuid(), Guid.NewGuid());
        var item = await items.CreateAsync(new() { Name = "Rent", AccountBookIds = { first.Id }, FileIds = { fileA } });
        // The second book is linked as main through the mapping service, outside the item's own
        // create and update.
        await mappings.CreateAsync(new() { AccountBookId = second.Id, ChargeItemId = item.Id, IsMain = true });

        var update = new ChargeItemUpdateDto { Name = "Rent", PaymentMethodId = payment.Id, AccountBookIds = { first.Id, second.Id }, FileIds = { fileA, fileB } };
        await items.UpdateAsync(item.Id, update);
        // Posting the same update twice must still leave each book link and each attachment
        // exactly once; the checks below verify this.
        await items.UpdateAsync(item.Id, update);

        var links = await mappings.GetListAsync(new() { ChargeItemId = item.Id });
        // Exactly two names means neither update added a duplicate link to First or Second.
        Assert.Equal(new[] { "First", "Second" }, links.Items.Select(x => x.AccountBook.Name).OrderBy(x => x));
        Assert.All(links.Items, x => Assert.Equal("Rent", x.ChargeItem.Name));
        // The main flag set on the mapping survives both updates, even though the updates list the
        // second book without saying IsMain.
        Assert.Equal(second.Id, Assert.Single((await mappings.GetListAsync(new() { ChargeItemId = item.Id, IsMain = true })).Items).AccountBook.Id);
        Assert.Empty((await mappings.GetListAsync(new() { ChargeItemId = Guid.NewGuid() })).Items);

        var attached = await Get<IAttachmentsAppService>().GetListAsync(new() { EntityType = "ChargeItem", EntityId = item.Id.ToString() });
        Assert.Equal(new[] { fileA, fileB }.OrderBy(x => x), attached.Items.Select(x => x.FileId).OrderBy(x => x));

        var withNavigation = await items.GetWithNavigationPropertiesAsync(item.Id);
        Assert.Equal("Card", withNavigation.PaymentMethod.Name);
        // No category was set, so the navigation getter must give null for it instead of failing.
        Assert.Null(withNavigation.ChargeCategory);
    }

    [Fact]
    public async Task Statement_result_update_changes_only_the_result_fields()
    {
        var statements = Get<IStatementAppService>();
        var statement = await statements.CreateAsync(new() { Name = "March", Balance = 12.5m, ResultRemark = "open" });

        await statements.UpdateResultAsync(statement.Id, new() { StatementResult = StatementResult.Mismatched, ResultRemark = "short" });

        var updated = await statements.GetAsync(statement.Id);
        // The tuple compares all four values at once: the result fields changed, while Name and
        // Balance kept their created values.
        Assert.Equal((StatementResult.Mismatched, "short", "March", 12.5m), (updated.StatementResult, updated.ResultRemark, updated.Name, updated.Balance));
        var statementItems = Get<IStatementItemAppService>();
        var item = await statementItems.CreateAsync(new() { StatementId = statement.Id });
        // A statement item's navigation view carries its statement, read back here by name.
        Assert.Equal("March", (await statementItems.GetWithNavigationPropertiesAsync(item.Id)).Statement.Name);
    }

    [Fact]
    public async Task Lookups_filter_by_display_name_and_page()
    {
        var payments = Get<IPaymentMethodAppService>();
        await payments.CreateAsync(new() { DisplayName = "Cash" });
        await payments.CreateAsync(new() { DisplayName = "Card" });
        await Get<IChargeCategoryAppService>().CreateAsync(new() { DisplayName = "Food" });

        // "Ca" matches Cash and Card but not Food, and MaxResultCount 1 cuts the page to one item.
        // TotalCount still counts both matches.
        var page = await Get<IStatementItemAppService>().GetPaymentMethodLookupAsync(new() { Filter = "Ca", MaxResultCount = 1 });
        Assert.Equal(2, page.TotalCount);
        // Cash, created first, is the expected single item, even though Card sorts before it by
        // name.
        Assert.Equal("Cash", Assert.Single(page.Items).DisplayName);
        // The charge category lookup is served by the charge item service; "oo" matches only Food.
        Assert.Equal("Food", Assert.Single((await Get<IChargeItemAppService>().GetChargeCategoryLookupAsync(new() { Filter = "oo" })).Items).DisplayName);
    }
}
