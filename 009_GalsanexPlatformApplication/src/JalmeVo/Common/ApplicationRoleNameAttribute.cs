using System;

namespace JalmeVo.Common
{
    /// <summary>
    /// Names the application role an assembly runs under ([assembly: ApplicationRoleName("None")]).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ApplicationRoleNameAttribute : Attribute
    {
        public ApplicationRoleNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
