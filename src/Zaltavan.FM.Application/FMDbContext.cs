/*
 * Defines the base every entity shares, a Guid key and a creation time, and the EF Core context
 * with one set per entity. Its async save stamps CreationTime on each FMEntity being added.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Attachments;
using Zaltavan.FM.Charges;
using Zaltavan.FM.FiscalYears;
using Zaltavan.FM.Payments;

namespace Zaltavan.FM;

public abstract class FMEntity
{
    /// <summary>
    /// If left as Guid.Empty, EF Core fills it with a new Guid when the entity is added, by its
    /// convention for Guid keys.
    /// </summary>
    public Guid Id { get; set; }
    public DateTime CreationTime { get; set; }
}

public class FMDbContext : DbContext
{
    public FMDbContext(DbContextOptions<FMDbContext> options)
        : base(options)
    {
    }

    public DbSet<PaymentMethod> PaymentMethods { get; set; }
    public DbSet<AccountBook> AccountBooks { get; set; }
    public DbSet<AccountBookRelation> AccountBookRelations { get; set; }
    public DbSet<ChargeCategory> ChargeCategories { get; set; }
    public DbSet<ChargeItem> ChargeItems { get; set; }
    public DbSet<AccountBookChargeItemMapping> AccountBookChargeItemMappings { get; set; }
    public DbSet<Statement> Statements { get; set; }
    public DbSet<StatementItem> StatementItems { get; set; }
    public DbSet<FiscalYear> FiscalYears { get; set; }
    public DbSet<Attachment> Attachments { get; set; }

    // Decimal columns need no conversion: the SQLite provider compares them through its ef_compare
    // function, so the decimal range filters run in SQL (ApplicationTests checks one). Nothing orders by one.

    public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        // Only this async overload stamps the time. EF Core's SaveChangesAsync(CancellationToken)
        // calls into it, but the synchronous SaveChanges does not, so rows saved that way keep
        // whatever CreationTime they carried.
        foreach (var entry in ChangeTracker.Entries<FMEntity>())
        {
            if (entry.State == EntityState.Added)
            {
                // Local server time, not UTC, and it overwrites any value the caller set.
                entry.Entity.CreationTime = DateTime.Now;
            }
        }

        return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }
}
