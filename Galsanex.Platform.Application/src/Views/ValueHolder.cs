namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// A single value returned as a row where no data object fits:
    /// new List&lt;object&gt; { new ValueHolder&lt;bool&gt;(true) }.
    /// </summary>
    public class ValueHolder<T>
    {
        public ValueHolder(T Value)
        {
            this.Value = Value;
        }

        public T Value { get; set; }
    }
}
