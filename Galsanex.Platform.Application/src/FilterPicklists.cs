/*
 * Supplies the pick lists used to build filters: the types a filter can operate on, that type's
 * properties, candidate values for one property, other filters usable as conditions, logical
 * operators, opening parentheses, a single quick filter and a list of super terms. Most lists read
 * a ParameterDictionary passed as the key, using entries such as ParentFilterID, OperatingOnType,
 * PropertyName and QuickFilterID. The lists are linked through a type name stored on a filter's
 * OperatingOnType: it is resolved with Type.GetType, and reflection over that type supplies
 * property names, their attributes and their types. A missing parameter or failed lookup usually
 * leaves an empty list, though a few lists return null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Offers candidate values for one property of the parent filter's type, taken from a picklist
    /// on the property, a bool pair, or the user list.
    /// </summary>
    public class PropertyValuesPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Resolves PropertyName on the parent filter's type and picks a source for the values. The
        /// source is the property's own picklist if it has one, else True/False for bool or bool?,
        /// else the user list for CreatedBy/ModifiedBy. For example, a bool property "Active"
        /// yields ("True","true") and ("False","false"). Any property matching none of these gives
        /// an empty list.
        /// </summary>
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            // The ?? means parameters is never null, so the check below always passes; a key of
            // another type acts as an empty dictionary and gives an empty list.
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            if (parameters != null)
            {
                var propertyName = parameters.GetValueOr<string>("PropertyName", null);
                if (propertyName != null && parameters.ContainsKey("ParentFilterID"))
                {
                    // Only a Guid-typed ParentFilterID is read here; without a usable parent
                    // filter the list stays empty.
                    var parentFilterID = parameters.GetValueOr<Guid>("ParentFilterID", Guid.Empty);
                    // Guid.Empty, the fallback passed to GetValueOr, is treated the same as having
                    // no parent filter.
                    if (parentFilterID != Guid.Empty)
                    {
                        // The parent filter is looked up only to learn its OperatingOnType; a null
                        // result leaves the list empty.
                        var parentFilter = GalsanexCrudApplicationLogic<Filter, Data.tw_Filter, Filter.Full, Guid, Filter.App>.Get(parentFilterID);
                        if (parentFilter != null && !String.IsNullOrEmpty(parentFilter.OperatingOnType))
                        {
                            // Type.GetType returns null for a name it cannot resolve, for example
                            // a type outside the calling assembly and mscorlib that is not given
                            // assembly-qualified, so such filters yield no values.
                            Type systemClassType = Type.GetType(parentFilter.OperatingOnType);
                            if (systemClassType != null)
                            {
                                // GetProperty matches the public property name exactly and
                                // case-sensitively; an unknown name gives null and an empty list.
                                var property = systemClassType.GetProperty(propertyName);
                                if (property != null)
                                {
                                    var attributes = property.GetCustomAttributes(true);
                                    Galsanex.Common.Admin.Views.PickList picklist = null;
                                    // The first PicklistField or PickList attribute wins; a
                                    // PicklistField type is created via Activator and needs a
                                    // parameterless constructor.
                                    foreach (var attribute in attributes)
                                    {
                                        if (attribute is Galsanex.Common.Admin.Views.PicklistField)
                                        {
                                            var type = (attribute as Galsanex.Common.Admin.Views.PicklistField).PicklistName;
                                            // If PicklistName is not a PickList type, the as cast
                                            // yields null; since the loop has already broken, the
                                            // bool and audit-user branches below are used instead.
                                            picklist = Activator.CreateInstance(type) as Galsanex.Common.Admin.Views.PickList;
                                            break;
                                        }
                                        else
                                            if (attribute is Galsanex.Common.Admin.Views.PickList)
                                            {
                                                picklist = attribute as Galsanex.Common.Admin.Views.PickList;
                                                break;
                                            }
                                    }
                                    if (picklist != null)
                                    {
                                        // The delegated picklist gets the same key, so it sees all
                                        // the original parameters.
                                        items = picklist.GetItems(key);
                                    }
                                    else
                                    {
                                        // The bool test and the audit-user test are separate ifs,
                                        // so a property that met both would get True/False
                                        // followed by the users.
                                        if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
                                        {
                                            // Values are lower-case "true"/"false" while labels
                                            // are capitalised.
                                            items = new List<Common.Admin.Views.PickListItem>()
                                            {
                                                new Common.Admin.Views.PickListItem("True", "true"),
                                                new Common.Admin.Views.PickListItem("False", "false")
                                            };
                                        }
                                        // Audit user properties list every user as "Person
                                        // (username)" with the UserID as value, ordered by person.
                                        if (property.Name == "CreatedBy" || property.Name == "ModifiedBy")
                                        {
                                            // Each user's UserID string becomes the stored value,
                                            // so a chosen item identifies a user by ID rather than
                                            // by the displayed name.
                                            var users = User.App.Search(null);
                                            if (users != null)
                                            {
                                                foreach (var user in users.OrderBy(x => x.PersonTitle))
                                                {
                                                    items.Add(new Common.Admin.Views.PickListItem(string.Format("{0} ({1})", user.PersonTitle, user.UserName), user.UserID.ToString()));
                                                }
                                            }
                                        }
                                    }



                                }
                            }
                        }
                    }
                }
            }
            return items;
        }
    }

    /// <summary>
    /// Narrows the base system class list to types implementing IFilterable; each Value is passed
    /// to Type.GetType, so it must be a name that method can resolve.
    /// </summary>
    public class FilterableOperatingOnTypesPickList : SystemClassNamePickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // Starts from the base class's system class list and keeps each surviving item's Text
            // and Value unchanged, in the base order.
            var systemClasses = base.GetItems(key);
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            if (systemClasses != null)
            {
                foreach (var systemClass in systemClasses)
                {
                    Type type = Type.GetType(systemClass.Value);
                    // Only types for which HasInterface reports IFilterable are kept; all other
                    // base items are dropped.
                    if (type.HasInterface(typeof(IFilterable))) items.Add(new Common.Admin.Views.PickListItem(systemClass.Text, systemClass.Value));
                }
            }
            return items;
        }
    }
    /// <summary>
    /// Lists other filters that can be used as a condition inside the parent filter given by
    /// ParentFilterID.
    /// </summary>
    public class FiltersForFilterConditionPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Starts from the published or owned filters and optionally narrows them to types
        /// compatible with OperatingOnType. It then lists active ones, sorted, excluding the
        /// parent. A label reads like "Students: Honor Roll (last count: 42)", or "(last count:
        /// none)" when LastCount is null; the value is the FilterID.
        /// </summary>
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            var parentFilterID = parameters.GetValueOr<Guid?>("ParentFilterID", null);
            // The null passed to SearchPublishedOrOwned is handed on as is; a null result gives an
            // empty list.
            var filters = Filter.App.SearchPublishedOrOwned(null);
            if (filters != null)
            {
                var operatingOnType = parameters.GetValueOr<string>("OperatingOnType", null);
                if (!String.IsNullOrEmpty(operatingOnType))
                {
                    // With an OperatingOnType, only filters whose type is in the compatible list
                    // remain; a null list applies no restriction.
                    var operatingOnTypeNames = Filter.App.GetOperatingOnTypeCanFilterWith(operatingOnType);
                    var validFilters = new List<Filter.Full>();
                    foreach (var filter in filters)
                    {
                        // Compatibility is an exact string match between filter.OperatingOnType
                        // and the names returned for the requested type.
                        if (operatingOnTypeNames == null || operatingOnTypeNames.Contains(filter.OperatingOnType)) validFilters.Add(filter);
                    }
                    // Wrapped back into PagedResult so the later enumeration works on the same
                    // variable.
                    filters = new PagedResult<Filter.Full>() { PagedData = validFilters };
                }
                // OrderBy is stable, so the second OrderBy makes OperatingOnTitle the primary key
                // and Title the tie-break.
                foreach (var filter in filters.Where(x => x.Active).OrderBy(x => x.Title).OrderBy(x => x.OperatingOnTitle))
                {
                    // Without ParentFilterID nothing is listed; with it, the parent filter itself
                    // is left out.
                    if (parentFilterID.HasValue && filter.FilterID != parentFilterID)
                        items.Add(new Common.Admin.Views.PickListItem(String.Format("{0}: {1} (last count: {2})", filter.OperatingOnTitle, filter.Title, !filter.LastCount.HasValue ? "none" : filter.LastCount.ToString()), filter.FilterID.ToString()));
                }
            }
            // Empty when no filters are found or ParentFilterID is absent, never null.
            return items;
        }
        /// <summary>
        /// Always reports Filter; assignments are ignored.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                // Fixes this list's type to Filter regardless of what callers assign.
                return typeof(Filter);
            }
            set
            {
            }
        }
    }
    /// <summary>
    /// Lists the public properties of a type for choosing the field a filter condition tests, with
    /// the property name as value and its NiceName text as label where available.
    /// </summary>
    public class FilterablePropertiesPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// An OperatingOnType parameter takes precedence; only when it is absent or empty is the
        /// parent filter's type used. Unlike PropertyValuesPickList, ParentFilterID is read here as
        /// Guid?.
        /// </summary>
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();

            if (parameters != null)
            {
                Type operatingOnType = null;
                var operatingOnTypeName = parameters.GetValueOr<string>("OperatingOnType", null);
                if (!String.IsNullOrEmpty(operatingOnTypeName))
                {
                    // An unresolvable name leaves operatingOnType null, and no properties are
                    // listed.
                    operatingOnType = Type.GetType(operatingOnTypeName);
                }
                else
                    if (parameters.ContainsKey("ParentFilterID"))
                    {
                        var defaultFilterID = parameters.GetValueOr<Guid?>("ParentFilterID", null);
                        if (defaultFilterID.HasValue)
                        {
                            var parentFilter = GalsanexCrudApplicationLogic<Filter, Data.tw_Filter, Filter.Full, Guid, Filter.App>.Get(defaultFilterID.Value);
                            if (parentFilter != null && !String.IsNullOrEmpty(parentFilter.OperatingOnType))
                            {
                                operatingOnType = Type.GetType(parentFilter.OperatingOnType);
                            }
                        }
                    }

                // MetaDataValue is never offered properties.
                if (operatingOnType != null && operatingOnType != typeof(MetaDataValue))
                {
                    // Primary key names come from an instance of the type when it implements
                    // IGalsanexLinqObject; other types exclude no keys.
                    string[] primaryKeyNames = null;
                    IGalsanexLinqObject linqObj = null;
                    if (typeof(IGalsanexLinqObject).IsAssignableFrom(operatingOnType))
                    {
                        // Instantiated only to read PrimaryKeyNames; needs a parameterless
                        // constructor.
                        linqObj = Activator.CreateInstance(operatingOnType) as IGalsanexLinqObject;
                    }
                    if (linqObj != null)
                    {
                        primaryKeyNames = linqObj.PrimaryKeyNames;
                    }
                    else primaryKeyNames = new string[0];

                    var auditItems = new List<PickListItem>();
                    // GetProperties returns every public property, including static ones, in an
                    // order the runtime does not guarantee, which is why the results are sorted
                    // afterwards.
                    var properties = operatingOnType.GetProperties();
                    foreach (var property in properties)
                    {
                        // Properties marked IgnoreForFilterableProperties are skipped before any
                        // other check.
                        if (property.HasCustomAttribute(typeof(IgnoreForFilterableProperties)))
                        {
                            continue;
                        }
                        // Exclusion and the audit grouping test the raw property name, not the
                        // NiceName text.
                        var name = property.Name;
                        // Primary keys and SecurableName are never offered.
                        if (!primaryKeyNames.Contains(name) && name != "SecurableName")
                        {
                            var text = name;
                            var descriptionAttributes = property.GetCustomAttributes(typeof(Galsanex.Common.Admin.Views.NiceNameAttribute), true);
                            // NiceName is used only when exactly one is present; otherwise the raw
                            // property name shows.
                            if (descriptionAttributes != null && descriptionAttributes.Length == 1)
                            {
                                var descriptionAttribute = descriptionAttributes[0] as Galsanex.Common.Admin.Views.NiceNameAttribute;
                                text = descriptionAttribute.Text;
                            }
                            var item = new PickListItem(text, property.Name);
                            // Audit fields are kept apart and appended after the rest, each group
                            // sorted by text, e.g. "Age, Name" then "Created, Modified".
                            if (name == "Created" || name == "CreatedBy" || name == "Modified" || name == "ModifiedBy")
                                auditItems.Add(item);
                            else items.Add(item);
                        }
                    }

                    // Sorting by Text orders by the NiceName label where one exists, so a property
                    // can sort apart from its raw name.
                    items = items.AsQueryable().OrderBy(item => item.Text).ToList<PickListItem>();
                    if (auditItems.Count > 0)
                    {
                        // Audit items always follow the sorted main list, even if their text would
                        // sort earlier.
                        items.AddRange(auditItems.OrderBy(x => x.Text));
                    }
                }
            }

            return items;
        }
    }

    /// <summary>
    /// Lists the super terms returned by GetUsedBySnapshotsForLoggedInGuardian, with Title as label
    /// and SuperTermID as value; the key's contents are not used.
    /// </summary>
    public class SuperTermsWithSnapshotForLoggedInGuardianPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            // parameters is never null after the ??, so this return does not occur.
            if (parameters == null) return null;
            var superTerms = SuperTerm.App.GetUsedBySnapshotsForLoggedInGuardian();
            // Null rather than an empty list when the lookup returns null.
            if (superTerms == null) return null;
            // Newest term first by BeginDate.
            return superTerms.OrderByDescending(x => x.BeginDate).Select(x => new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();
        }
    }

    public class FilterOperatorPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// A fixed list of four logical operators for joining filter conditions; the key is
        /// ignored.
        /// </summary>
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem("And", "And"));
            items.Add(new Common.Admin.Views.PickListItem("Or", "Or"));
            // Values have no space ("AndNot", "OrNot") while labels do.
            items.Add(new Common.Admin.Views.PickListItem("And Not", "AndNot"));
            items.Add(new Common.Admin.Views.PickListItem("Or Not", "OrNot"));
            return items;
        }
        /// <summary>
        /// Always public; assignments are ignored.
        /// </summary>
        public override bool IsPublic
        {
            get
            {
                // Reports the list as public regardless of any assignment.
                return true;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// A fixed list of opening parenthesis counts for a filter condition; the key is ignored.
    /// </summary>
    public class OpenParensPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            // The value is the paren count as a string, 0 to 3; deeper nesting cannot be chosen.
            items.Add(new Common.Admin.Views.PickListItem("None", "0"));
            items.Add(new Common.Admin.Views.PickListItem("(", "1"));
            items.Add(new Common.Admin.Views.PickListItem("((", "2"));
            items.Add(new Common.Admin.Views.PickListItem("(((", "3"));
            return items;
        }
        /// <summary>
        /// Always reports public; assignments are ignored.
        /// </summary>
        public override bool IsPublic
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Shows only the filter named by QuickFilterID, labelled by its title with its FilterID as
    /// value.
    /// </summary>
    public class QuickFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            if (parameters != null)
            {
                var quickFilterID = parameters.GetValueOr<Guid?>("QuickFilterID", null);
                // Lists at most the one filter named by QuickFilterID; otherwise empty.
                if(quickFilterID.HasValue){
                    // A missing or unknown filter gives an empty list, not null.
                    var quickFilter = GalsanexCrudApplicationLogic<Filter, Data.tw_Filter, Filter.Full, Guid, Filter.App>.Get(quickFilterID.Value);
                    if (quickFilter != null)
                    {
                        items.Add(new Common.Admin.Views.PickListItem(quickFilter.Title, quickFilter.FilterID.ToString()));
                    }
                }
            }
            return items;
        }
    }
}
