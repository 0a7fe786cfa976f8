namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// A state method's answer that is a single value rather than rows (ExternalPaymentProfileView
    /// answers null when a profile has no payment plans to move).
    /// </summary>
    public class ValueResult<T>
    {
        public ValueResult(T Value) { this.Value = Value; }
        public T Value { get; set; }
    }

    /// <summary>
    /// A state method's answer telling the outcome of a check or save as a value
    /// (ExternalPaymentProfileView answers true when a person's profiles have no errors).
    /// </summary>
    public class SaveResult<T>
    {
        public SaveResult(T Value) { this.Value = Value; }
        public T Value { get; set; }
    }
}
