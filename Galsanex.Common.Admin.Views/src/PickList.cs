using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Web.Security;
using Galsanex.Common.Admin.Interfaces;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Extension = Galsanex.Common.Lib.Extension;


namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Specifies the behavior and entry/exit points for Picklist support
    /// </summary>
    [Serializable, AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public abstract class PickList : FieldConfigurationAttribute
    {
        /// <summary>
        /// The app-settings key that names the concrete IPicklistDatabaseAccess type; it also
        /// appears in the exception text when that type cannot be found.
        /// </summary>
        private const string _database_access_type_key = "Galsanex.Framework.PicklistDatabaseAccessType";
        public abstract List<PickListItem> GetItems(object key = null);
        public List<PickListItem> GetItems() => GetItems(null);

        /// <summary>
        /// Returns whatever GetItems yields for the key, unchanged; the serializer created here is
        /// never used on the list.
        /// </summary>
        public List<PickListItem> GetPickList(object key = null)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            return GetItems(key);
        }

        public virtual PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            return config;
        }

        // helper method to change a List<T> to Picklist

        public List<PickListItem> ConvertListToPickList<T>(List<T> data, string text_property, string data_property, bool use_none)
        {
            // The "<None>" entry is added before the null check, so a null data list with use_none
            // set still yields that one entry.
            var items = new List<PickListItem>();
            if (use_none) items.Add(new PickListItem("<None>", ""));
            if (data == null) return items;
            Type t = typeof(T);
            System.Reflection.PropertyInfo propText = t.GetProperty(text_property);
            System.Reflection.PropertyInfo propValue = t.GetProperty(data_property);
            // If either property name does not resolve on T, no records are added and only the
            // optional "<None>" entry comes back.
            if (propText != null && propValue != null)
            {
                foreach (T record in data)
                {
                    // A null value property becomes an empty string, so such a record reads the
                    // same as the "<None>" entry.
                    string id = "";
                    var value = propValue.GetValue(record, null);
                    if (value != null)
                    {
                        id = value.ToString();
                    }
                    // The text property is cast to string, so a text property of any other type
                    // throws InvalidCastException here.
                    items.Add(new PickListItem((string)propText.GetValue(record, null), id));
                }
            }

            return items;
        }
        public string PickListName
        {
            // The picklist is identified by its runtime type's full name, so a subclass gets its
            // own name.
            get { return Extension.GetFullName(GetType()); }
        }
        public virtual string EmptyText { get; set; }
        public virtual bool IsPublic { get; set; }
        public virtual FinderConfiguration FinderEdit
        {
            get { return null; }
        }
        public virtual FinderConfiguration FinderNew
        {
            get { return null; }
        }
        /// <summary>
        /// Additional data that should get tacked onto the datasource payload when doing a new operation from a finder
        /// This should be a serializable collection of name value pairs and nested namevalue pairs
        /// </summary>
        public virtual ParameterDictionary FinderNewAdditionalData
        {
            get { return null; }
        }
        public virtual Type FinderType
        {
            get { return null; }
        }

        private string _property_name = null;
        private bool _listenfordatachanges = true;

        public virtual ViewSecurity SecureWith { get; set; }

        public Guid? DatabasePicklistID { get; set; }

        public static List<PickListItem> GetDatabaseItems(Guid PicklistID)
        {
            // Each access builds a new access object from configuration; nothing is cached between
            // calls.
            IPicklistDatabaseAccess item = PicklistDatabaseAccessObject;
            if (item != null)
            {
                return item.GetPickListItems(PicklistID);
            }
            else
            {
                // Thrown both when the key is absent and when the configured type cannot be loaded
                // or does not implement IPicklistDatabaseAccess.
                throw new Exception("A picklist database access object type has not been set in config.  Check key " + _database_access_type_key);
            }
        }

        // strongly bind the picklist to hold one or more specific types of objects

        public virtual Type OperatingOnType { get; set; }
        public virtual List<Type> OperatingOnTypes { get; set; }

        // by default, refresh the picklist whenever the underlying object properties change

        public virtual bool ListenForDataChanges
        {
            get { return _listenfordatachanges; }
            set { _listenfordatachanges = value; }
        }

        // allow new and allow blank are two distinct things - allow blank indicates that they can select NULL

        public bool AllowNew { get; set; }
        public bool AllowBlank { get; set; }

        // React to properites - this should be all the other properites on the object that this property's picklist depends on -- there
        // is no guarantee the other props are showing on the form, only that when changed, it should trigger a refresh of the list
        // from an anomymous server side call

        public string[] ReactToProperties { get; set; }

        public static IPicklistDatabaseAccess PicklistDatabaseAccessObject
        {
            get
            {
                string typename = ConfigurationManager.AppSettings[_database_access_type_key];
                if (!String.IsNullOrEmpty(typename))
                {
                    // Type.GetType returns null for a name it cannot resolve, so the type name
                    // usually needs to be assembly-qualified when the type lives in another
                    // assembly.
                    var t = Type.GetType(typename);
                    if (t != null)
                    {
                        var o = Activator.CreateInstance(t);
                        // A type that loads but does not implement the interface yields null here
                        // rather than an exception.
                        return o as IPicklistDatabaseAccess;
                    }
                }
                return null;
            }
        }
    }

    public class PickListItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public bool Default { get; set; }
        /// <summary>
        /// Used for Typeahead for per row data tokens and facets
        /// </summary>
        public string[] Tokens { get; set; }

        /// <summary>
        /// title and description are other names for the text, key for the value.
        /// </summary>
        public PickListItem(string text = null, string value = null, string title = null, string key = null, string description = null)
        {
            Text = text ?? title ?? description;
            Value = value ?? key;
        }
        public PickListItem(string text, string value, bool def) : this(text, value)
        {
            Default = def;
        }
        public PickListItem() { }
    }
    public class SerializableListItem
    {
        public string text { get; set; }
        public string value { get; set; }
    }
}
