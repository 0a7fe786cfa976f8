using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using System.Collections;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Lib.Serialization;

namespace Galsanex.Common.Admin
{
    public class JavascriptHelper
    {
        public static FrameworkJavascriptSerializer GetFrameworkJavascriptSerializer(TimeSpan? utcoffset)
        {
            // Register with custom converters
            var serializer = new FrameworkJavascriptSerializer();

            serializer.RegisterConverters(new JavaScriptConverter[] { new FrameworkJavascriptConverter(utcoffset) });
            return serializer;
        }
        public static FrameworkJavascriptSerializer GetFrameworkJavascriptSerializer()
        {
            return GetFrameworkJavascriptSerializer(null);
        }
    }

    // For convenience, we are wrapping a standard JavascriptSerializer
    public class FrameworkJavascriptSerializer : JavaScriptSerializer
    {
        public bool JqueryDateFormat = false;

        public string Serialize(object data)
        {
            return this.Serialize(data, false);
        }

        public string Serialize(object data, bool IncludeNull)
        {
            if (IncludeNull)
                return SimpleJSON.SerializeWithNullIntact(data);
            return SimpleJSON.Serialize(data);

        }

        public string SecureSerialize(ResultConfiguration result, ParameterMap map, ViewConfiguration view, LayoutConfiguration layout, bool IncludeNull)
        {
            if (result.Failure || result.List == null)
                return this.Serialize(result);
            if (layout != null && layout.ReportMode)
            {
                return this.SerializeForReport(result);
            }
            if (layout != null && layout.DontFilterDataFields)
            {
                // 12.2 - some datasets may not have the fields we need to filter / format - this exits with config before we hit those parts. 
                return SimpleJSON.Serialize(result);
            }
            // We break this into two parts. First is the hint which isn't serialized so as to not waste computation. Second is the actual data.
            // Without this, we take the time doublecheck datetime, thus adding to the computation time. When done separately, only dates get adjusted.
            var list = AdjustResultForViewAndLayout(result, map, view, layout);
            // Serialize the outer part and backfill in the datalist.
            string body = "ZZZ_REPLACE_ME_XXX";
            result.List = new List<string>() { body };
            body = SimpleJSON.Serialize(result.List);

            var inner = SimpleJSON.Serialize(result);
            var resultdata = SimpleJSON.Serialize(list);
            return inner.Replace(body, resultdata);
        }
        public List<ParameterDictionary> AdjustResultForViewAndLayout(ResultConfiguration result, ParameterMap map, ViewConfiguration view, LayoutConfiguration layout)
        {
            var timezone = ClientSettings.TimeZone ?? TimeZoneInfo.Local;
            var useroffset = result.UtcOffset;
            TimeSpan twclient_offset = timezone.BaseUtcOffset;
            if (timezone.IsDaylightSavingTime(DateTime.UtcNow)) twclient_offset = twclient_offset.Add(new TimeSpan(1, 0, 0));


            var list = new List<ParameterDictionary>();
            List<string> date_ignore = new List<string>(); // we already hvae a date - do not process it any further.
            List<string> force_date_to_string = new List<string>();
            List<string> simple_date = new List<string>(); // just treat it as a regular date - no more conversion.
            List<string> encode_ignore = new List<string>();
            List<string> properties = new List<string>();
            List<string> propertynames = null;
            var viewtype = view != null ? view.GetType() : null;
            Dictionary<string, string> propdictionary = new Dictionary<string, string>();
            var securitydictionary = view == null ? null : view.GetFieldSecurities();
            bool userdatafields = false;
            // Get the property names from the LayoutFields that we need to map.
            if (view != null)
            {
                var viewdatafields = view.GetDataFields();
                if (layout != null && layout.DataFields != null)
                {
                    properties = layout.DataFields;
                    userdatafields = properties != null && properties.Contains("*");
                }
                else
                {
                    if (viewdatafields != null)
                    {
                        foreach (string key in viewdatafields.Keys)
                        {
                            properties.Add(viewdatafields[key].PropertyName);
                        }
                    }
                }
                if (viewdatafields != null)
                foreach (var key in viewdatafields.Keys)
                {
                    // date may not need conversion
                    if (viewdatafields[key].Attributes.ContainsKey("DoNotConvertDateTime") || viewdatafields[key].Attributes.ContainsKey("ManagedDate"))
                        date_ignore.Add(viewdatafields[key].PropertyName);
                    // date needs to be converted into string
                    if (viewdatafields[key].Attributes.ContainsKey("ForceDateTimeToManagedDateString"))
                        force_date_to_string.Add(viewdatafields[key].PropertyName);
                    // field may not need to be encoded for html
                    if (viewdatafields[key].Attributes.ContainsKey("DoNotEncode"))
                        encode_ignore.Add(viewdatafields[key].PropertyName);
                    // field needs to be treated as a simple date - for example "BirthDate" will not need timezone conversions - it's a matter of legality.
                    if (viewdatafields[key].Attributes.ContainsKey("TreatAsSimpleDate"))
                        simple_date.Add(viewdatafields[key].PropertyName);
                }
                if (properties == null || properties.Count == 0)
                    throw new Exception("No datafields could be found for serializing results.  Please provide the DataFields in your layout so I know which fields to return.");
                if (securitydictionary == null)
                    securitydictionary = new Dictionary<string, ViewSecurity>();
                var targettype = result.GetListsTargetType();
                foreach (string property in properties)
                {
                    bool NeverSerialize = false;
                    // First we need to check to see if we have a Never Serialize annotation on our guy.
                    var viewtypeproperty = viewtype.GetProperty(property);
                    if (viewtypeproperty != null && Extension.HasCustomAttribute(viewtypeproperty, typeof(NeverSerialize)))
                        continue;  // This loop happens once for each property we have.
                    if (!string.IsNullOrEmpty(property))
                    {
                        var p = targettype.GetProperty(property);
                        if (p != null)
                        {
                            if (securitydictionary.ContainsKey(property))
                            {
                                if (securitydictionary.ContainsKey(property) && !securitydictionary[property].IsSecure())
                                    continue; // Someone has specified no access.
                            }
                            NeverSerialize = true;
                        }
                        else
                        {
                            if (viewtype.GetProperty(property) != null)
                            {
                                NeverSerialize = true;
                            }
                        }
                    }
                    if (NeverSerialize)
                        if (map != null)
                        {
                            string mapped_to = map != null && map.ContainsKey(property) ? map[property] : property;
                            propdictionary[property] = mapped_to;
                        }
                        else
                        {
                            propdictionary[property] = property;
                        }
                }
            }
            // if the view is not available, we don't know which fields we're allowed to return, so return all at our own risk because we are trusting the usage at this stage.


            #region Rename and delete datafields that will be deserialized.
            bool propertyAlreadyExamined = false; // for user fields - once they're loaded there is no need to load them again!
            foreach (var o in result.List)
            {
                if (o == null)
                    continue;
                IDictionary<string, object> dic = o as IDictionary<string, object>;
                var targettype = o.GetType(); // we cannot know the target type of a dynamic object?
                if (dic != null && userdatafields && !propertyAlreadyExamined) // this means we were expected to load all the results anyway. 
                {
                    propertyAlreadyExamined = true;
                    propdictionary = new Dictionary<string, string>();
                    foreach (var key in dic.Keys)
                        if (!securitydictionary.ContainsKey(key) || securitydictionary[key].IsSecure())
                            propdictionary[key] = key; // name becomes name
                }

                if (view != null && viewtype != null && layout != null && propertynames == null)
                {
                    propertynames = new List<string>();
                    foreach (var key in properties)
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            if (propdictionary.ContainsKey(key) && (!securitydictionary.ContainsKey(key) || securitydictionary[key].IsSecure()))
                            {
                                PropertyInfo p = targettype.GetProperty(key);
                                PropertyInfo vp = viewtype.GetProperty(key);
                                // this is to support searches on user objects - otherwise it syncs the dynamic object up to the view's properties.
                                if (p == null && vp != null && dic == null)
                                    propertynames.Add(key);
                            }
                        }
                    }
                }
                #endregion

                #region Correct date-dependent info.

                ParameterDictionary r = new ParameterDictionary();
                r.BasedOn = o;
                var convert = new Func<string, object, object>((propertyname, datavalue) =>
                {
                    // Editable date controls CANNOT be altered by the individual users, or else they would save the wrong info back.
                    // The purpose of serializing them IS to view the info in perspective of the client, but only in order to edit them.

                    // treatasdate should mean just that - no timezone conversions - nothing - just date.
                    if (simple_date.Contains(propertyname) && ((datavalue is Nullable<DateTime> && datavalue != null) || datavalue is DateTime))
                    {
                        DateTime d = DateTime.MinValue;
                        if (datavalue is Nullable<DateTime>)
                            d = ((Nullable<DateTime>)datavalue).Value;
                        else
                            d = Convert.ToDateTime(datavalue);
                    }
                    // This date should not be accompanied with any timezone logic or anything -- it is already the correct value.
                    else if (date_ignore.Contains(propertyname) && ((datavalue is Nullable<DateTime> && datavalue != null) || datavalue is DateTime))
                    {
                        DateTime d = DateTime.MinValue;
                        if (datavalue is Nullable<DateTime>)
                            d = ((Nullable<DateTime>)datavalue).Value;
                        else
                            d = Convert.ToDateTime(datavalue);
                    }
                    // Need to HTML Encode this post-haste before sending back in order to protect against attacks.
                    else if (datavalue is string && !encode_ignore.Contains(propertyname))
                    {
                        string s = (datavalue as string);
                        datavalue = HttpUtility.HtmlEncode(s);
                    }
                    if (force_date_to_string.Contains(propertyname))
                    {
                        if ((datavalue is Nullable<DateTime> && datavalue != null) || datavalue is DateTime)
                        {
                            datavalue = Convert.ToDateTime(datavalue).ToProperString();
                        }
                    }

                    // Convert to local time and apply serializer corrections.
                    if (!date_ignore.Contains(propertyname) && !simple_date.Contains(propertyname))
                    {
                        if ((datavalue is Nullable<DateTime> && datavalue != null) || datavalue is DateTime)
                        {
                            DateTime d = DateTime.MinValue;
                            if (datavalue is Nullable<DateTime>)
                                d = ((Nullable<DateTime>)datavalue).Value;
                            else
                                d = Convert.ToDateTime(datavalue);
                            if (d != DateTime.MinValue)
                            {
                                if (d.Kind == DateTimeKind.Unspecified)
                                    d = DateTime.SpecifyKind(d, DateTimeKind.Utc);
                                if (d.Kind == DateTimeKind.Utc)
                                {
                                    d = TimeZoneInfo.ConvertTimeFromUtc(d, timezone);
                                    if (useroffset != null)
                                        d = d.Add(twclient_offset - useroffset.Value);
                                }
                                datavalue = d;
                            }
                        }
                    }

                    return datavalue;
                });

                if (view != null)
                {
                    foreach (string key in propdictionary.Keys)
                    {
                        var dt = targettype.GetProperty(key);


                        if (dt != null)
                        {
                            var d = dt.GetValue(o, null);
                            d = convert(key, d);
                            r[propdictionary[key]] = d;
                        }
                        else // try dictionary value
                        {

                            // this is a dynamic type, not initially present in the view -- we would know that such dynamic fields exist at this time so we do not
                            // need to convert to string terms.
                            if (dic != null && dic.ContainsKey(key))
                            {
                                var z = convert(key, dic[key]);
                                r[propdictionary[key]] = z;
                            }
                        }
                    }
                    if (propertynames != null)
                    {
                        view.TransformObject = o;
                        view.TransformParameters = result.UsedParameters;

                        foreach (string key in propertynames)
                        {
                            PropertyInfo p = viewtype.GetProperty(key);
                            if (p != null && Extension.HasCustomAttribute(p, typeof(DataFieldAttribute)))
                            {
                                r[propdictionary[key]] = p.GetValue(view, null);
                            }
                        }
                    }
                    if (r.Count > 0)
                        list.Add(r);
                }
                else
                {
                    foreach (var p in targettype.GetProperties())
                    {
                        var val = p.GetValue(o, null);
                        val = convert(p.Name, val);
                        r[p.Name] = val;
                    }
                    if (r.Count > 0)
                        list.Add(r);
                }
                #endregion
            }

            return list;
        }

        /// <summary>
        /// Condenses our list of items into a serializable format for report generators.
        /// </summary>
        public string SerializeForReport(ResultConfiguration result)
        {
            string r = "";
            var list = result.List;
            var simplelist = new List<object>();
            if (list != null && list.GetCount() > 0)
            {
                foreach (var x in list)
                {
                    if (x != null)
                    {
                        if (x is IDictionary)
                            simplelist.Add(x as IDictionary);
                        else
                            simplelist.Add(x.AsDictionary());
                    }
                }
            }
            result.List = simplelist;
            r = this.Serialize(result);
            return r;
        }

        TimeZoneInfo _client_time_zone = null;

        private DateTime CompensateForDateTimeConversion(DateTime datetime, TimeSpan? utcoffset)
        {
            var serveroffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
            var clientutcoffset = utcoffset == null ? 0 : utcoffset.Value.TotalHours;
            var diff = -(-serveroffset + clientutcoffset);
            return datetime.AddHours(diff);
        }

    }

}
