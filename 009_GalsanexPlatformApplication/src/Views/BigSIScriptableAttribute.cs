using System;

namespace JalmeVo.APIs.App
{
    /// <summary>
    /// Names a send-email view for scripting by a fixed snake-case key, e.g.
    /// [BigSIScriptable("donor_send_email_view")]; the key does not follow renames of the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class BigSIScriptableAttribute : Attribute
    {
        public BigSIScriptableAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
