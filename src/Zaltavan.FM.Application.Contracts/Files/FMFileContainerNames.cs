/*
 * Holds the container name used to store charge item files.
 */
namespace Zaltavan.FM.Files;

public static class FMFileContainerNames
{
    public const string ChargeItem = "charge-item";
}
