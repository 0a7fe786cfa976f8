namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// A state method's successful answer carrying one value (PersonUserCodeView answers the
    /// rendered email preview as HTML).
    /// </summary>
    public class Success<T>
    {
        public Success(T Value) { this.Value = Value; }
        public T Value { get; set; }
    }

    /// <summary>
    /// A reaction lambda's answer carrying one value (QuickPaymentView answers the payer's
    /// billing address text).
    /// </summary>
    public class ReactionLambdaResult<T>
    {
        public ReactionLambdaResult(T Value) { this.Value = Value; }
        public T Value { get; set; }
    }
}
