namespace Galsanex.Platform.Application
{
    /// <summary>A row of an aggregate query: a record's ID and the amount summed for it.</summary>
    public class IDAndAmount<TID, TAmount>
    {
        public TID ID { get; set; }
        public TAmount Amount { get; set; }
    }
}
