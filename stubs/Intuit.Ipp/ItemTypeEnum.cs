// Stand-in for Intuit.Ipp.Data (QuickBooks Online data types), not served: only the members the code calls.
namespace Intuit.Ipp.Data
{
    /// <summary>The kind of a QuickBooks Online item; a Category item groups the items after it.</summary>
    public enum ItemTypeEnum
    {
        Category,
        // The other kinds an item read from QuickBooks Online can have (its "Type").
        Group,
        Inventory,
        NonInventory,
        Service
    }
}
