using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Marks a string property holding a calendar date; ApplyTo rewrites it as "yyyy-MM-dd" with
    /// the time dropped, and throws if the property is not a string.
    /// </summary>
    public class ManagedDate : FieldConfigurationAttribute
    {
        /// <summary>
        /// Converts [ManagedDateTime] values from the client zone to UTC and [ManagedDate] values
        /// to date strings. Attributes are read from type, values from obj, which may be a
        /// ParameterDictionary. Returns null for null obj, and the dictionary rather than obj when
        /// one was built.
        /// </summary>
        public static object ApplyTo(Type type, object obj, TimeZoneInfo ConvertFromTimeZone)
        {
            if (obj == null)
                return null;
            // A null zone means the server's local zone.
            ConvertFromTimeZone = ConvertFromTimeZone ?? TimeZoneInfo.Local;

            /* PERFORM DATETIME PROCESSING */

            //  get properties with [ManagedDateTime]
            var managed_datestime = type.GetProperties().Where(p => p.HasCustomAttribute(typeof(ManagedDateTime)));

            //  get the type, check for dictionary
            Type obj_type = obj.GetType();
            // The first test is on obj's runtime type but the second is on type, so a
            // Dictionary<string, object> passed as type also gets the dictionary path.
            var obj_parameter_dictionary = obj_type == typeof(ParameterDictionary) || type == typeof(Dictionary<string, object>) ? new ParameterDictionary(obj) : null;

            //  iterate, and apply DateTimeHelper
            foreach (var mdt in managed_datestime)
            {
                //  get the value / type
                object value = null;
                PropertyInfo prop = null;
                // On the object path prop stays null when obj has no property of that name; the
                // value is then null and nothing below writes.
                if (obj_parameter_dictionary == null)
                {
                    prop = obj_type.GetProperty(mdt.Name);
                    if (prop != null)
                        value = prop.GetValue(obj, null);
                }
                else
                {
                    // A missing key reads as null, so the value is left alone.
                    value = obj_parameter_dictionary.ContainsKey(mdt.Name) ? obj_parameter_dictionary[mdt.Name] : null;
                }

                //  date is not null OR it is a string (wcf rest)
                if (value is DateTime || value is DateTime? || value is string)
                {
                    if (value is string)
                    {
                        //  has Z on end?
                        string date_time = (value as string);
                        if (string.IsNullOrEmpty(date_time))
                            value = null;
                        else
                        {
                            // A trailing "Z" means the string is already UTC, and it is kept as
                            // parsed after the fraction is cut.
                            bool has_z_on_end = false;
                            if (date_time.EndsWith("Z"))
                            {
                                // "2020-03-01T10:15:00Z" becomes "2020-03-01T10:15:00".
                                date_time = date_time.Substring(0, date_time.Length - 1);
                                has_z_on_end = true;
                            }

                            //  remove any .000000 stuff
                            if (date_time.Contains("."))
                                date_time = date_time.Substring(0, date_time.LastIndexOf("."));

                            //  does this have DST?
                            var date_time_parsed = Convert.ToDateTime(date_time);
                            // The offset is looked up for the parsed local time, so it follows
                            // daylight saving in the client zone.
                            var utcOffset = ConvertFromTimeZone.GetUtcOffset(date_time_parsed);
                            // Only whole hours are appended; a zone offset of 5:30 adds "+500" and
                            // the 30 minutes are lost. A zero-hour offset appends nothing.
                            if (utcOffset.Hours != 0)
                            {
                                // Arguments are reordered by the format, so Hours 2 gives
                                // "...+200" and Hours -5 gives "...-500" because the number
                                // carries its own minus sign.
                                date_time = (string.Format("{0}{2}{1}", date_time, utcOffset.Hours * 100, utcOffset.Hours > 0 ? "+" : ""));
                            }

                            //---> CONVERT FROM STRING

                            //  convert it from the time zone
                            DateTime val = DateTime.Parse(date_time);
                            // Parse returns local time when the string has an offset, so
                            // ToUniversalTime brings it back to UTC. With "Z" removed, the value
                            // is taken as already UTC.
                            if (has_z_on_end)
                            {
                                value = val;
                            }
                            else
                            {
                                value = val.ToUniversalTime();
                            }
                        }
                    }
                    else if (value != null)
                    {
                        // Values already marked Utc are skipped so a second call does not shift
                        // them again.
                        DateTime DT = Convert.ToDateTime(value);

                        // if it's been converted already... skip it
                        if (DT.Kind == DateTimeKind.Utc)
                        {
                            continue;
                        }

                        //  strip seconds and milliseconds
                        var DT2 = new DateTime(DT.Year, DT.Month, DT.Day, DT.Hour, DT.Minute, 0);

                        //  convert it from the time zone (we already know that the value is not a string at this point)
                        value = DateTimeHelper.ConvertClientTimeToUTC(DT2, ConvertFromTimeZone);
                    }

                    //  fix it
                    if (obj_parameter_dictionary == null)
                        prop.SetValue(obj, value, null);
                    else
                        obj_parameter_dictionary[mdt.Name] = value;
                }
            }

            /* PERFORM DATE PROCESSING */

            //  get the managed dates on type
            var managed_dates = type.GetProperties().Where(p => p.HasCustomAttribute(typeof(ManagedDate)));

            //  look in property bag or in type
            foreach (var pi in managed_dates)
            {
                // Unlike the datetime pass, this looks the property up on type, not on obj's
                // runtime type.
                PropertyInfo prop = type.GetProperty(pi.Name);
                if (prop != null)
                {
                    object value = null;
                    if (obj_parameter_dictionary != null)
                    {
                        if (obj_parameter_dictionary.ContainsKey(pi.Name))
                            value = obj_parameter_dictionary[pi.Name];
                    }
                    else
                        value = prop.GetValue(obj, null);

                    //  convert
                    string str_value = value as string;
                    // Null and empty strings are left unchanged; any other value must convert with
                    // Convert.ToDateTime or this throws.
                    if (value != null && str_value != "")
                    {
                        DateTime dt = Convert.ToDateTime(value);
                        // The time part is dropped: 2020-03-01 17:45 becomes 2020-03-01 00:00,
                        // written as "2020-03-01".
                        value = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);

                        //  use formatting
                        if (value != null)
                        {
                            string output_string = string.Format("{0:yyyy}-{0:MM}-{0:dd}", value);
                            if (obj_parameter_dictionary != null)
                                obj_parameter_dictionary[pi.Name] = output_string;
                            else
                            {
                                // Only objects are checked; in a dictionary any [ManagedDate] key
                                // receives the string.
                                if (prop.PropertyType != typeof(string))
                                    throw new Exception(string.Format("A non-string property has [ManagedDate]!  This cannot be.  ({0}, {1})", obj_type.GetFullName(), prop.Name));
                                prop.SetValue(obj, output_string, null);
                            }
                        }
                    }
                }
            }

            // Callers must use the return value, since dictionary changes go to the copy and not
            // to obj.
            return obj_parameter_dictionary != null ? (object)obj_parameter_dictionary : (object)obj;
        }

        /// <summary>
        /// Rewrites [ManagedDate] string values on obj into the ToProperString form. Non-string and
        /// empty values are left alone. Returns null for null obj.
        /// </summary>
        public static object MakeManagedDatesProper(Type type, object obj)
        {
            if (obj == null)
                return null;

            /* PERFORM DATE PROCESSING */

            //  get the type, check for dictionary
            Type obj_type = obj.GetType();
            // The true argument is passed to AsDictionary; the result decides whether values are
            // read from the dictionary or from properties.
            var obj_parameter_dictionary = Extension.AsDictionary(obj, true);
            
            //  get the managed dates on type
            var managed_dates = type.GetProperties().Where(p => p.HasCustomAttribute(typeof(ManagedDate)));

            //  look in property bag or in type
            foreach (var pi in managed_dates)
            {
                // Lookup is on obj's runtime type; properties it lacks are skipped even when the
                // dictionary has the key.
                PropertyInfo prop = obj_type.GetProperty(pi.Name);
                if (prop != null)
                {
                    object value = null;
                    if (obj_parameter_dictionary != null)
                    {
                        if (obj_parameter_dictionary.ContainsKey(pi.Name))
                            value = obj_parameter_dictionary[pi.Name];
                    }
                    else
                        value = prop.GetValue(obj, null);

                    //  convert
                    string str_value = value as string;
                    if (value != null && str_value != "" && str_value != null)
                    {
                        //  reconstitute as nicely formatted date (for js)
                        var nice_date = (Extension.ToDateTime(str_value)).ToProperString();
                        // The result is written to the property on obj, even when the value was
                        // read from the dictionary.
                        prop.SetValue(obj, nice_date, null);
                    }
                }
            }

            return obj_parameter_dictionary != null ? (object)obj_parameter_dictionary : (object)obj;
        }
    }

    public class ManagedDateTime : FieldConfigurationAttribute
    {
    }

    #region "ForeignKey"

    /// <summary>
    /// Put on a property holding a key to another entity type; the constructor rejects types that
    /// do not implement IGalsanexLinqObject directly.
    /// </summary>
    public class ForeignKey : Attribute
    {
        public Type ForeignKeyType = null;
        public string ForeignTitlePropertyName = null;
        public string LocalTitlePropertyName = null;
        /// <summary>
        /// Set by GetForeignKeysAgainst on the shared attribute instance, so the last call wins for
        /// that instance.
        /// </summary>
        public string LocalColumnName = null; //   Only used when calculating a list of foreign keys.
        public string NiceName = null;
        public bool DontGenerate = false;

        public string LabelField { get { return LocalTitlePropertyName; } set { LocalTitlePropertyName = value; } }
        public string DisplayPropertyName { get { return LocalTitlePropertyName; } set { LocalTitlePropertyName = value; } }
        public string ForeignKeyViewName { get { return LocalTitlePropertyName; } set { LocalTitlePropertyName = value; } }
        public string MatchStringField { get { return ForeignTitlePropertyName; } set { ForeignTitlePropertyName = value; } }
        public string Name { get { return NiceName; } set { NiceName = value; } }
        public string ForeignKeyTypeName { get { return NiceName; } set { NiceName = value; } }
        public string foreign_key_text_property { get { return LocalTitlePropertyName; } set { LocalTitlePropertyName = value; } }
        public string friendly_name { get { return NiceName; } set { NiceName = value; } }

        public ForeignKey(Type ForeignKeyType) : this(ForeignKeyType, null, null, null) { }

        /// <summary>
        /// The named parameters after NiceName are the other names callers give the same three
        /// strings (the other type's title field, this type's title property, the nice name).
        /// </summary>
        public ForeignKey(Type ForeignKeyType = null, string ForeignTitlePropertyName = null, string LocalTitlePropertyName = null, string NiceName = null,
            Type forModelType = null, string keyObjectPropertyName = null, string displayMember = null, string nameProperty = null, string fieldNameOfOtherTable = null, string nameField = null,
            string targetDisplayColumn = null, string linkedModelPropertyName = null, string columnName = null, string refPropertyName = null, string shadowProperty = null, string displayPropertyName = null,
            string tableName = null, string displayName = null, string objectName = null, string title = null, string refPropertyNiceName = null, string alias = null, string niceName = null)
        {
            ForeignKeyType = ForeignKeyType ?? forModelType;
            ForeignTitlePropertyName = ForeignTitlePropertyName ?? keyObjectPropertyName ?? displayMember ?? nameProperty ?? fieldNameOfOtherTable ?? nameField;
            LocalTitlePropertyName = LocalTitlePropertyName ?? targetDisplayColumn ?? linkedModelPropertyName ?? columnName ?? refPropertyName ?? shadowProperty ?? displayPropertyName;
            NiceName = NiceName ?? tableName ?? displayName ?? objectName ?? title ?? refPropertyNiceName ?? alias ?? niceName;

            // Only interfaces of the type are checked, so inherited implementations through base
            // classes also pass.
            var typed_correctly = ForeignKeyType.GetInterfaces().Any(item => item == typeof(IGalsanexLinqObject));
            if (!typed_correctly)
                throw new Exception("Foreign Key attributes must specify a type which implements IGalsanexLinqObject.  The type provided does not: " + ForeignKeyType.Name);

            this.ForeignKeyType = ForeignKeyType;
            this.ForeignTitlePropertyName = ForeignTitlePropertyName;
            this.LocalTitlePropertyName = LocalTitlePropertyName;
            this.NiceName = NiceName;
        }

        public ForeignKey(Type ForeignKeyType, string ForeignTitlePropertyName, string LocalTitlePropertyName, string NiceName, bool DontGenerate)
            : this(ForeignKeyType, ForeignTitlePropertyName, LocalTitlePropertyName, NiceName)
        {
            this.DontGenerate = DontGenerate;
        }

        /// <summary>
        /// Maps property name to its first ForeignKey attribute. Null type gives null; a type
        /// without keys gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, ForeignKey> GetForeignKeysOn(Type Type)
        {
            if (Type == null)
                return null;

            Dictionary<string, ForeignKey> foreign_keys = new Dictionary<string, ForeignKey>();

            //  get properties and labels
            PropertyInfo[] properties = Type.GetProperties();
            foreach (PropertyInfo Property in properties)
            {
                object[] attributes = Property.GetCustomAttributes(typeof(ForeignKey), true);

                //  no label on a property means do not include
                if (attributes != null && attributes.Length > 0)
                {
                    //  deconstruct label
                    ForeignKey mv = attributes[0] as ForeignKey;

                    //  save it, take default prop name out
                    foreign_keys[Property.Name] = mv;
                }
            }

            return foreign_keys;
        }

        /// <summary>
        /// Uncached.
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static Dictionary<Type, Dictionary<string, ForeignKey>> GetForeignKeysAgainst(Type Type)
        {
            Dictionary<Type, Dictionary<string, ForeignKey>> foreign_keys = new Dictionary<Type, Dictionary<string, ForeignKey>>();

            // Scans this assembly plus the Person assembly when it can be loaded; if it can't,
            // only this assembly is searched.
            var asm_types = Assembly.GetExecutingAssembly().GetTypes().AsQueryable();
            var additional_asm = Type.GetType("Galsanex.Platform.Application.Person,Galsanex.Platform.Application");
            if (additional_asm != null)
                asm_types = asm_types.Union(additional_asm.Assembly.GetTypes().AsQueryable());

            //  get all instantiable things in that assembly 
            var types = asm_types
                    .Where(t => !t.IsInterface && !t.IsAbstract
                            && (t.GetInterfaces() ?? new Type[0]).Contains(typeof(IGalsanexLinqObject))
                            && t.Name != "Full"  //  FULL hack
                            && t.Name != "Composite").ToList();

            //  will filter against the final type
            foreach (var type in types)
            {
                // Types with an interface named "IExtend..." or "IComposite..." are left out.
                bool type_is_json_extended_filter_or_total = false;
                foreach (var type_interface in type.GetInterfaces())
                {
                    if (type_interface.Name.StartsWith("IExtend") || type_interface.Name.StartsWith("IComposite"))
                        type_is_json_extended_filter_or_total = true;
                }
                if (type_is_json_extended_filter_or_total)
                    continue;

                //  look against all types, and get a foreign key dictionary 
                var vals = ForeignKey.GetForeignKeysOn(type);
                if (vals != null && vals.Count > 0)
                {
                    Dictionary<string, ForeignKey> keys = null;
                    foreach (var key in vals.Keys)
                    {
                        var val = vals[key];
                        // A key aimed at the base type also counts, so keys to a base entity show
                        // up for its derived type.
                        if (val.ForeignKeyType == Type || val.ForeignKeyType == Type.BaseType)
                        {
                            if (keys == null)
                                keys = new Dictionary<string, ForeignKey>();

                            val.LocalColumnName = key;
                            keys[key] = val;
                        }
                    }

                    if (keys != null)
                        foreign_keys[type] = keys;
                }
            }

            return foreign_keys;
        }

        /// <summary>
        /// Keys on other types that point at Type, plus Type's own keys under Type itself.
        /// </summary>
        public static Dictionary<Type, Dictionary<string, ForeignKey>> GetAllForeignKeyReferencesFor(Type Type)
        {
            var foreign_keys = ForeignKey.GetForeignKeysAgainst(Type);

            //  get fields on this type
            Dictionary<string, ForeignKey> foreign_keys_on_type = ForeignKey.GetForeignKeysOn(Type);
            // Type's own entry overwrites any self-referencing entry found by
            // GetForeignKeysAgainst.
            if (foreign_keys_on_type != null && foreign_keys_on_type.Count > 0)
            {
                if (foreign_keys == null)
                    foreign_keys = new Dictionary<Type, Dictionary<string, ForeignKey>>();
                foreign_keys[Type] = foreign_keys_on_type;
            }

            return foreign_keys;
        }
    }

    #endregion

    /// <summary>
    /// Use for providing a property mapping from different sources (such as WCF service BOs)
    /// </summary>
    public class MapFrom : Attribute
    {
        public string From { get; set; }

        public MapFrom(string from)
        {
            From = from;
        }
    }

    /// <summary>
    /// 	Instructs the Galsanex ORM trigger updates across tables (useful for view tables).
    ///     Add to the type, providing the assembly level app setting that the data is housed in.  It will be used both
    ///     to get trigger additional connection strings, and to ensure BLINQ calls all updates.
    ///     It will also be used to allow both sides of the assembly to access the way to get the correct, 
    ///     distant data context.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MultipointUpdatesAttribute : Attribute
    {
        /// <summary>
        /// Holds the appSettings keys given to the attribute, in the order they were listed.
        /// </summary>
        private readonly string[] _appsetting_keys;

        public MultipointUpdatesAttribute(params string[] AppSettingKeyForConnectionString)
        {
            _appsetting_keys = AppSettingKeyForConnectionString;
        }

        /// <summary>
        /// 	Gets the decorated value given a type.
        /// </summary>
        /// <param name="type"> The type to check for decoration. </param>
        /// <returns>
        /// The decorated value, or null if the given type was not decorated.
        /// </returns>
        public static string[] GetAppKeysFor(Type type)
        {
            if (type != null)
            {
                object[] attributes = type.GetCustomAttributes(typeof(MultipointUpdatesAttribute), true);
                if (attributes != null && attributes.Length > 0)
                {
                    MultipointUpdatesAttribute tta = (MultipointUpdatesAttribute)attributes[0];
                    return tta._appsetting_keys;
                }
            }
            return null;
        }
    }

    public class SimilarityCheck : Attribute
    {
        public SimilarityCheck()
        {
            SimilarityOption = SimilarityOption.Exact;
        }

        public SimilarityCheck(SimilarityOption Option)
        {
            SimilarityOption = Option;
        }

        public SimilarityOption SimilarityOption { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class UniqueValue : Attribute
    {
        /// <summary>
        /// When set, uniqueness only applies among rows sharing this property's value.
        /// </summary>
        public string UniqueOnPropertyName { get; set; } //   Normally, something like "DepartmentID" so it will only search in their department.  Could also be something like "ParentEventAudienceID" for an event registrants
        private string PropertyName { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// True when no row other than PrimaryKeyID has Value, within the parent group when one is
        /// set. The query is built before the early return but not run.
        /// </summary>
        internal bool IsUnique<Tdata>(object PrimaryKeyID, string PrimaryKeyPropertyName, object Value, object ParentValue, System.Data.Linq.ITable<Tdata> CheckTable) where Tdata : class
        {
            var filter = CheckTable.Where(PropertyName + " = @0", Value).Where(PrimaryKeyPropertyName + " != @0", PrimaryKeyID);
            // A scoped check passes when no parent value was given, so a child saved before its
            // parent is not rejected.
            if (!String.IsNullOrEmpty(UniqueOnPropertyName) && ParentValue == null)
                return true; //  proper object graphing must pass validation where the value must be unique, but no parent value could be passed yet!
            if (!String.IsNullOrEmpty(UniqueOnPropertyName))
                filter = filter.Where(UniqueOnPropertyName + " = @0", ParentValue);

            object entry = filter
                .FirstOrDefault();
            return entry == null;
        }

        /// <summary>
        /// Checks each [UniqueValue] property that is present in Values against CheckTable. Types
        /// whose primary key is not exactly one column are never checked.
        /// </summary>
        public static ValidationResultCollection DoUniqueChecks<T, Tdata>(System.Data.Linq.ITable<Tdata> CheckTable, object PrimaryKeyID, ParameterDictionary Values)
            where T : class, IGalsanexLinqObject
            where Tdata : class
        {
            var vrs = ValidationResultCollection.Success;

            //  check to see if there is a primary key on this type.  if not, return.
            var TestInstance = Activator.CreateInstance<T>();
            var PrimaryKeys = TestInstance.PrimaryKeyNames;
            // Composite or missing keys are skipped because the query compares a single key
            // column.
            if (PrimaryKeys.Length != 1)
                return vrs;

            //  get fields with [UniqueValue]
            var UniqueProperties = new List<UniqueValue>();
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                object[] attributes = prop.GetCustomAttributes(typeof(UniqueValue), true);

                if (attributes != null && attributes.Length > 0)
                {
                    UniqueValue vld = attributes[0] as UniqueValue;
                    // Sets the name on the attribute instance returned by reflection, which
                    // IsUnique then uses to build its query.
                    vld.PropertyName = prop.Name;
                    UniqueProperties.Add(vld);
                }
            }

            //   prepare primary key name and value, foreach unique field, check if unique, if not error
            var primary_key_name = PrimaryKeys[0];
            foreach (var unique_prop in UniqueProperties)
            {
                //  only check if the value has been set on the governing type
                if (Values.ContainsKey(unique_prop.PropertyName))
                {
                    var my_prop_propertyinfo = typeof(T).GetProperty(unique_prop.PropertyName);
                    object value = CoerceData.Coerce(my_prop_propertyinfo.PropertyType, Values[unique_prop.PropertyName], unique_prop.PropertyName);
                    object parent_value = null;
                    PropertyInfo parent_prop = null;
                    // The parent value is taken from Values only; if it is missing, IsUnique
                    // passes the check.
                    if (!String.IsNullOrEmpty(unique_prop.UniqueOnPropertyName) && Values.ContainsKey(unique_prop.UniqueOnPropertyName))
                    {
                        parent_prop = typeof(T).GetProperty(unique_prop.UniqueOnPropertyName);
                        if (parent_prop == null)
                            throw new Exception(String.Format("The UniqueOnPropertyName ({0}) is not know for {1}.", unique_prop.UniqueOnPropertyName, typeof(T).Name));
                        parent_value = Values[unique_prop.UniqueOnPropertyName];
                        parent_value = CoerceData.Coerce(parent_prop.PropertyType, parent_value, unique_prop.UniqueOnPropertyName);
                    }

                    //  check if unique
                    var is_unique = unique_prop.IsUnique(PrimaryKeyID, primary_key_name, value, parent_value, CheckTable);
                    if (!is_unique)
                        vrs.AddResult(ValidationResult.InvalidField(unique_prop.PropertyName, unique_prop.ErrorMessage ?? String.Format("The value must be unique, but it already exists. ({0})", value)));
                }
            }

            return vrs;
        }
    }

    #region exceptions

    public class ItemAlreadyAddedButInactive : Exception
    {
        public ItemAlreadyAddedButInactive()
        {

        }
    }

    public class ItemAlreadyAdded : Exception
    {
        public ItemAlreadyAdded()
        {

        }
    }

    public class NotUniqueException : Exception
    {
        public NotUniqueException()
        {

        }
    }

    #endregion
}
