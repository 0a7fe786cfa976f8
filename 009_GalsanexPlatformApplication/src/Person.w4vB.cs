namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        /// <summary>
        /// The application role codes the portals are secured with.
        /// </summary>
        public enum ApplicationRolesCore { GUARDIAN, DONOR }
    }
}
