using System;

namespace JalmeVo.Common
{
    /// <summary>
    /// Names the application role an assembly belongs to ("None" for the platform's own
    /// application library).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ApplicationRoleNameAttribute : Attribute
    {
        public ApplicationRoleNameAttribute(string Name)
        {
            this.Name = Name;
        }

        public string Name { get; private set; }
    }
}
