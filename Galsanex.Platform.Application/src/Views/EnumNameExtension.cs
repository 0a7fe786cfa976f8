using System;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Views name their data fields through nested Fields enums (View.Fields.PersonID.Name()):
    /// the name of the member is the name of the property.
    /// </summary>
    public static class EnumNameExtension
    {
        public static string Name(this Enum field)
        {
            return field.ToString();
        }
    }
}
