namespace Zaltavan.FM.StatementItems;

public static class StatementItemConsts
{
    public const string EntityName = "StatementItem";
}

/// <summary>
/// Whether a statement item has been matched to a voucher.
/// </summary>
public enum BankMatchingStatusOptionTypeEnum
{
    Matched,
    Unmatched
}
