/*
 * Abstract base that requires each subclass to supply a title string.
 */
namespace Galsanex.Platform.Application {
    public abstract class ChartDataColumnGroupBase {
        public abstract string Title { get; }
    }
}
