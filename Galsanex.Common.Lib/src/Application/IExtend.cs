namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Marks T's Full class: T plus the titles of its foreign keys.
    /// </summary>
    public interface IExtend<T, TFull>
    {
    }
}
