using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// The standard starting values of a new row's key and time stamps, as the views name them in
    /// [NewValue(...)]: a new Guid for the key, the client's current time for Created and Modified.
    /// </summary>
    public static class tw_NewValueSpecialValues
    {
        public const NewValue.SpecialValue STANDARD_NEW_ID = NewValue.SpecialValue.NewGuid;

        public const NewValue.SpecialValue STANDARD_NOW = NewValue.SpecialValue.DateTimeNow;
    }
}
