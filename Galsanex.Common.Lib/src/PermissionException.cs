namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Permission failures must give a canned response like every GalsanexException.
    /// </summary>
    public abstract class PermissionException : GalsanexException
    {
        public abstract override string GetCannedResponse();
    }
}
