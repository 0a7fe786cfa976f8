namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// One object spanning two rows: the target and the join that points at it.
    /// </summary>
    public interface IComposite<TTarget, TJoin>
    {
        TTarget Target { get; set; }
        TJoin Join { get; set; }
    }
}
