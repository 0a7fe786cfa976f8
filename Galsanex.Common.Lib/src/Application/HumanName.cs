/*
 * An attribute that gives a type singular and plural display names, with static readers that fall
 * back when names are missing. Only the attribute declared on the type itself is read, since
 * inherited ones are ignored. GetSingular falls back to TextHelper's nice form of the type name.
 * GetPlural tries PluralName, then SingularName, then that nice name, so a missing plural reuses
 * the singular unchanged. A null type gives null.
 */
using Galsanex.Common.Lib.Helpers;
using System;

namespace Galsanex.Common.Lib.Application
{
    public class HumanName : Attribute
    {
        public string SingularName { get; set; }
        public string PluralName { get; set; }

        public HumanName(string singular, string plural)
        {
            SingularName = singular;
            PluralName = plural;
        }

        public static string GetSingular(Type type)
        {
            if (type == null)
                return null;
            object[] inners = type.GetCustomAttributes(typeof(HumanName), false);
            if (inners != null && inners.Length > 0)
            {
                HumanName ha = inners[0] as HumanName;
                return ha.SingularName ?? TextHelper.GetNicePropertyName(type.Name);
            }
            else
                return TextHelper.GetNicePropertyName(type.Name);
        }

        public static string GetPlural(Type type)
        {
            if (type == null)
                return null;
            object[] inners = type.GetCustomAttributes(typeof(HumanName), false);
            if (inners != null && inners.Length > 0)
            {
                HumanName ha = inners[0] as HumanName;
                return ha.PluralName ?? ha.SingularName ?? TextHelper.GetNicePropertyName(type.Name);
            }
            else
                return TextHelper.GetNicePropertyName(type.Name);
        }
    }
}
