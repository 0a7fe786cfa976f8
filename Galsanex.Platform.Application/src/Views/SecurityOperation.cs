namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Permission codes a ViewSecurity checks (the codes Permissionable defines).
    /// </summary>
    public static class SecurityOperation
    {
        public const string ADD = "ADD";
    }
}
