/*
 * Converts framework values for the System.Web JavaScriptSerializer in both directions. On output,
 * Guids, DateTimes, enums, Types and TreeNodes each become a small dictionary with a single
 * "Value" or "Object" entry. On input, a dictionary is turned into a PickListRequestConfiguration,
 * and any other dictionary is handed back unchanged. SupportedTypes tells the serializer which
 * types are routed through this converter. Dates are rendered by a second, plain serializer and
 * then trimmed into a script expression instead of a JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Dynamic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using System.Web;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Serialization;

#region Converters

namespace Galsanex.Common.Admin
{
    public class FrameworkJavascriptConverter : JavaScriptConverter
    {
        /// <summary>
        /// Stays null unless the offset constructor is used.
        /// </summary>
        private TimeSpan? _utcoffset = null;
        public FrameworkJavascriptConverter() { }
        public FrameworkJavascriptConverter(TimeSpan? UtcOffset)
        {
            _utcoffset = UtcOffset;
        }
        /// <summary>
        /// A fresh serializer with no converters registered, so serializing a DateTime through it
        /// gives the standard date string and does not re-enter this converter.
        /// </summary>
        private JavaScriptSerializer _regular_serializer = new JavaScriptSerializer();
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            // Only PickListRequestConfiguration is built here; any other supported type comes back
            // as the raw dictionary.
            if (type == typeof(PickListRequestConfiguration))
            {
                ParameterDictionary d = new ParameterDictionary();
                if (dictionary.ContainsKey("Parameters"))
                {
                    // The "as" cast means a Parameters value of any other shape passes null to the
                    // constructor rather than throwing here.
                    d = new ParameterDictionary(dictionary["Parameters"] as Dictionary<string, object>);
                }

                PickListRequestConfiguration p = new PickListRequestConfiguration();
                // The type name must be resolvable by Type.GetType, so it should be
                // assembly-qualified unless it lives in the calling assembly or mscorlib; an
                // unknown name leaves p.Type null.
                p.Type = Type.GetType(dictionary["Type"] as string);
                p.Parameters = d;
                return p;
            }
            return dictionary;
        }

        TimeZoneInfo _client_time_zone = null;

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            var result = new Dictionary<string, object>();

            // A null object still yields a dictionary, {"Value": null}, so the client always finds
            // the key.
            if (obj == null)
            {
                result["Value"] = null;
                return result;
            }

            if (obj is Guid)
            {
                Guid g = (Guid)obj;
                // Guid.Empty is treated as "no value" and sent as null rather than as a string of
                // zeros.
                if (g == Guid.Empty)
                    result["Value"] = null;
                else
                    result["Value"] = g.ToString();
            }
            else if (obj is Nullable<Guid>)
            {
                var n = (Nullable<Guid>)obj;
                if (n == null || n == Guid.Empty)
                {
                    result["Value"] = null;
                }
                else
                {
                    result["Value"] = n.Value.ToString();
                }
            }
            else if (obj is Nullable<DateTime> || obj is DateTime)
            {
                // A boxed DateTime also unboxes into a Nullable<DateTime>, so n has a value in
                // both branches; d is set from whichever form obj holds.
                Nullable<DateTime> n = obj as Nullable<DateTime>;
                DateTime d = DateTime.MinValue;
                if (obj is DateTime)
                    d = (DateTime)obj;
                else
                {
                    if (n != null && n.HasValue)
                        d = n.Value;
                }

                // DateTime.MinValue counts as unset, so both a null nullable and an uninitialised
                // DateTime become null.
                if (d == DateTime.MinValue)
                {
                    result["Value"] = null;
                }
                else
                {
                    var val = _regular_serializer.Serialize(d);
                    // The plain serializer emits "\/Date(1234)\/" including quotes; removing
                    // slashes, backslashes and quotes leaves Date(1234), and the prefix turns it
                    // into the expression new Date(1234), which is no longer valid strict JSON.
                    result["Value"] = "new " + val.Replace(@"/", "").Replace(@"\", "").Replace(@"""", "");
                }
            }
            else if (obj.GetType().IsEnum)
            {
                // the first written name: PicklistMode holds several names for one value
                var enumname = obj.GetType().GetFields().FirstOrDefault(f => f.IsLiteral && f.GetValue(null).Equals(obj))?.Name;
                // Enum names go out lower-cased, for example Single becomes "single";
                // DatetimeDisplayEnum keeps its declared casing.
                if (!(obj is DatetimeDisplayEnum))
                {
                    enumname = enumname.ToLower();
                }
                result["Value"] = enumname;
            }
            else if (obj is Type)
            {
                string name = (obj as Type).GetFullName();
                result["Value"] = name;
            }
            else if (obj is TreeNode)
            {
                // TreeNodes are sent under "Object" rather than "Value", using whatever shape the
                // node produces for serialization.
                result["Object"] = (obj as TreeNode).GetObjectForSerialization();
            }
            return result;
        }
        /// <summary>
        /// Calculates the client's offset from the server and adjusts, so that date times are always displayed in terms of the server and adjusted for the client.
        /// </summary>

        private DateTime AdjustDateForTimeZonesAndSerialization(DateTime datetime)
        {
            if (_client_time_zone == null)
            {
                _client_time_zone = ClientSettings.TimeZone ?? TimeZoneInfo.Local;

            }

            var serveroffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);

            var current = _client_time_zone.GetUtcOffset(datetime);
            var final = current - serveroffset; // the difference between what the server is adjusted to and local

            if (_utcoffset != null)
                serveroffset = serveroffset.Add((serveroffset - _utcoffset.Value));
            serveroffset = serveroffset + final; // this is the difference between server time and the client - when added, the server time is made to be identical to client time.

            // Our date will now be converted
            var newdate = datetime.Add(serveroffset);
            return newdate;
        }


        /// <summary>
        /// A new list is built on every read; only objects of these types are handed to Serialize
        /// or Deserialize, so a new enum needs adding here to get the lower-cased name form.
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get
            {
                var types = new List<Type>();
                types.Add(typeof(SelectionType));
                types.Add(typeof(LayoutType));
                types.Add(typeof(ConfirmationType));
                types.Add(typeof(FieldType));
                types.Add(typeof(PrimitiveType));
                types.Add(typeof(LaunchType));
                types.Add(typeof(ToolbarItemType));
                types.Add(typeof(SelectionType));
                types.Add(typeof(ContainerType));
                types.Add(typeof(LayoutFieldType));
                types.Add(typeof(SortDirection));
                types.Add(typeof(DatetimeDisplayEnum));
                types.Add(typeof(GridColumnType));
                types.Add(typeof(MapToolbarItemType));
                types.Add(typeof(MapDisplayType));
                types.Add(typeof(HideShowOption));
                types.Add(typeof(PicklistMode));
                types.Add(typeof(FieldSetLayout));
                types.Add(typeof(LabelAlign));
                types.Add(typeof(LocalBehavior));
                types.Add(typeof(DataAwareChangeTypeEnum));
                types.Add(typeof(SecurityBehaviorType));
                types.Add(typeof(HtmlEditorModeEnum));
                types.Add(typeof(ReturnActionConditionEnum));
                types.Add(typeof(ReactionTriggerConfiguration.ReactionTriggerEnum));
                types.Add(typeof(ChangeTemplateConfiguration.CommandSideEnum));
                types.Add(typeof(ActionConfiguration.BatchTriggerEnum));
                types.Add(typeof(TreeNode));
                types.Add(typeof(DateTime));
                types.Add(typeof(Nullable<DateTime>));
                types.Add(typeof(Guid));
                types.Add(typeof(Nullable<Guid>));
                types.Add(typeof(Type));
                types.Add(typeof(PickListRequestConfiguration));

                
                return types;
            }
        }
    }
}
#endregion
