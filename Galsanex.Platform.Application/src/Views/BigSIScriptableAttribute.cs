// The views' scripting name (JalmeVo.APIs.App.BigSIScriptable): the send-email views name themselves
// for the scripting API with it; no file of the project defined it.
using System;

namespace JalmeVo.APIs.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BigSIScriptableAttribute : Attribute
    {
        public BigSIScriptableAttribute(string Name)
        {
            this.Name = Name;
        }

        public string Name { get; private set; }
    }
}
