namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// The display names of tw_HealthConditionJoinHealthInfo's columns, for validation messages.
    /// </summary>
    public static class tw_HealthConditionJoinHealthInfoMap
    {
        public static class Severity
        {
            public const string NiceName = "Severity";
        }
    }
}
