using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The NewValue special values, as int constants, for records built before they are saved.
    /// </summary>
    public static class TransientRecordManager
    {
        public const int GUID_CONSTANT = (int)NewValue.SpecialValue.NewGuid;
        public const int DATE_CONSTANT = (int)NewValue.SpecialValue.DateTimeNow;
    }
}
