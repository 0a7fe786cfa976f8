namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Marks an object that carries a status field (RecurringGift).
    /// </summary>
    public interface IStatusField
    {
    }
}
