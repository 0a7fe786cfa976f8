/*
 * Supplies option lists for picker controls. Each class overrides GetItems(key) and returns
 * PickListItem pairs of display text and stored value. Most lists are fixed, and many of those
 * sort by display text before returning, so the order they are added in does not set the order
 * shown. The data-driven lists read parameters from key when it is a ParameterDictionary. They
 * query EvaluationMatrixItem.App, Filter.App or SystemClass.App, or use reflection on a type named
 * in those parameters to choose filters or condition operators.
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
	/// Offers the three reenrollment choices, and their stored values are the public constants
	/// below. Code that reads a selection can compare it against these constants.
	/// </summary>
	public class ReenrollmentActionsPickList : PickList
	{
        /// <summary>
        /// These strings are what gets stored for a selection, so changing one means earlier stored
        /// selections no longer match it.
        /// </summary>
        public const string Upgrade = "Upgrade";
        public const string Downgrade = "Downgrade";
        public const string KeepSame = "KeepSame";

		public override List<PickListItem> GetItems(Object key) 
		{
			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
			List<PickListItem> ret = new List<PickListItem>();

            // The list is not sorted, so the items appear in the order added: promote, keep,
            // demote. KeepSame sits between the other two.
            ret.Add(new PickListItem("Promote students to next program/grade", ReenrollmentActionsPickList.Upgrade));
            ret.Add(new PickListItem("Keep students in the same program/grade", ReenrollmentActionsPickList.KeepSame));
            ret.Add(new PickListItem("Demote students to previous program/grade", ReenrollmentActionsPickList.Downgrade));

			return ret;
		}
	}

    /// <summary>
    /// The stored values are the strings "true" and "null", not a boolean or a null reference, so
    /// whatever reads the selection receives text.
    /// </summary>
    public class ShowAllRegistrationPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
            List<PickListItem> ret = new List<PickListItem>();

            ret.Add(new PickListItem("Show All", "true"));
            ret.Add(new PickListItem("Show only for this Program", "null"));

            return ret;
        }
    }

    /// <summary>
    /// Lists the active top-level items of a single evaluation matrix, identified by the
    /// EvaluationMatrixID parameter.
    /// </summary>
    public class EvaluationMatrixItemNoParentPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
            Guid? evaluationMatrixID = parms.GetValueOr<Guid?>("EvaluationMatrixID", null);

            // A missing or null EvaluationMatrixID throws instead of returning an empty list, so
            // every caller has to supply it.
            if (!evaluationMatrixID.HasValue)
                throw new Exception("An EvaluationMatrixID is required when using EvaluationMatrixItemNoParentPickList");

            // The result keeps the order GetActiveWithNoParent returns, because this method does
            // no sorting. Each item's value is its ID converted to text.
            List<EvaluationMatrixItem> items = EvaluationMatrixItem.App.GetActiveWithNoParent(evaluationMatrixID.Value);
            List<PickListItem> ret = new List<PickListItem>();

            foreach (EvaluationMatrixItem emi in items)
                ret.Add(new PickListItem(emi.Title, emi.EvaluationMatrixItemID.ToString()));

            return ret;
        }
    }

    /// <summary>
    /// Works out a system class id from the parameters, creates an instance of the type registered
    /// for that id, and lists that type's system filters sorted by title.
    /// </summary>
    public class AggregateFilterPickList : PickList
    {
        /// <summary>
        /// The setter discards assignments, so OperatingOnType always reports Filter.
        /// </summary>
        public override Type OperatingOnType { get { return typeof(Filter); } set { } }
        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            // There is no fallback dictionary here, so a null or non-dictionary key skips
            // resolution and the method returns an empty list.
            ParameterDictionary parms = key as ParameterDictionary;
            int? systemClassId = null;
            object tempValue;

            if (parms != null)
            {
                tempValue = null;      
                // Only the first key present is used, checked in this order:
                // OperatesOnSystemClassID, OperatingOnType, WorkflowType. OperatingOnType is
                // resolved to a class id here, so tempValue stays null for that key.
                if (parms.ContainsKey("OperatesOnSystemClassID"))
                    tempValue = parms["OperatesOnSystemClassID"];
                else if (parms.ContainsKey("OperatingOnType"))
                {
                    // OperatingOnType may hold either a type name string or a numeric class id. A
                    // non-string value goes through Convert.ToInt32, which turns a null value into
                    // class id 0 and throws on values it cannot convert.
                    string opTypeName = parms["OperatingOnType"] as string;

                    if (opTypeName != null)
                    {
                        // Type.GetType returns null for a name it cannot resolve, which leaves
                        // systemClassId null. CreateInstance needs a parameterless constructor,
                        // and a failure there is not caught in this branch.
                        Type opType = Type.GetType(opTypeName);
                        IGalsanexPlatformObject opObj = opType != null ? Activator.CreateInstance(opType) as IGalsanexPlatformObject : null;

                        if (opObj != null)
                            systemClassId = opObj.GetSystemClassId();
                    }
                    else
                        systemClassId = Convert.ToInt32(parms["OperatingOnType"]);
                }
                else if (parms.ContainsKey("WorkflowType"))
                    tempValue = parms["WorkflowType"];

                // When tempValue is still null, either because no key was found or because
                // OperatingOnType was handled above, a FilterType parameter is consulted. Its
                // result replaces any id already set from OperatingOnType. A string is parsed as a
                // short: "42" gives 42, "40000" throws OverflowException, and "abc" throws
                // FormatException, and none of these exceptions are caught.
                if (tempValue is int)
                    systemClassId = (int)tempValue;
                else if (tempValue is int?)
                    systemClassId = (int?)tempValue;
                else if (tempValue is string)
                    systemClassId = short.Parse((string)tempValue);
                else if (parms.ContainsKey("FilterType"))
                {
                    // Any failure while resolving FilterType is caught, for example a null name,
                    // an unknown type or a failed construction. This is the only path that returns
                    // null instead of a list.
                    try
                    {
                        string filterType = parms["FilterType"] as string;
                        Type type = Type.GetType(filterType);
                        IGalsanexPlatformObject filterObj = Activator.CreateInstance(type) as IGalsanexPlatformObject;

                        // A type that does not implement IGalsanexPlatformObject leaves
                        // systemClassId null, which gives an empty list.
                        if (filterObj != null)
                            systemClassId = filterObj.GetSystemClassId();
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }

            if (systemClassId.HasValue)
            {
                // An id that maps to no type gives an empty list.
                Type t = SystemClass.App.GetType(systemClassId.Value);

                if (t != null)
                {
                    // The instance exists only so that GetSystemFilters can be called. A type that
                    // does not implement IHasSystemFilters gives an empty list.
                    IHasSystemFilters typeObj = Activator.CreateInstance(t) as IHasSystemFilters;

                    if (typeObj != null)
                    {
                        List<SystemFilter> systemFilters = typeObj.GetSystemFilters();

                        if (systemFilters != null)
                        {
                            foreach (SystemFilter sf in systemFilters)
                            {
                                items.Add(new PickListItem(sf.Title, sf.SystemFilterID));
                            }
                        }
                    }
                }
            }

            // OrderBy is stable, so filters with the same title keep the order GetSystemFilters
            // returned them in.
            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// Lists each distinct class that filters operate on. The value is the class's type name, the
    /// same kind of string the other lists here read from their OperatingOnType parameter.
    /// </summary>
    public class AvailableFilterOperatingTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            List<SystemClass> systemClasses = Filter.App.GetUniqueOperatingOnTypes();
            
            if (systemClasses != null)
            {
                foreach (SystemClass sc in systemClasses.OrderBy(x => x.Title))
                    items.Add(new PickListItem(sc.Title, sc.FullyQualifiedTypeName));
            }

            return items;
        }
    }

    /// <summary>
    /// Each stored value is the number of closing parentheses as text, from "0" for None up to "3".
    /// The items keep the order they are added in.
    /// </summary>
    public class ClosingParensPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> ret = new List<PickListItem>();

            ret.Add(new PickListItem("None", "0"));
            ret.Add(new PickListItem(")", "1"));
            ret.Add(new PickListItem("))", "2"));
            ret.Add(new PickListItem(")))", "3"));

            return ret;
        }
    }

    /// <summary>
    /// Equal is the only operator offered for booleans, so the sort has nothing to reorder.
    /// </summary>
    public class BooleanConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Equal", "Equal"));

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// A leading "!" in a value marks the negated operator, for example "!Equal". After sorting by
    /// text the order is Equal, Greater Than, Greater Than Or Equal, Less Than, Less Than or Equal,
    /// Not Equal.
    /// </summary>
    public class DateTimeConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Equal", "Equal"));
            items.Add(new PickListItem("Not Equal", "!Equal"));
            items.Add(new PickListItem("Less Than", "LessThan"));
            items.Add(new PickListItem("Less Than or Equal", "LessThanOrEqual"));
            items.Add(new PickListItem("Greater Than", "GreaterThan"));
            items.Add(new PickListItem("Greater Than Or Equal", "GreaterThanOrEqual"));

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// A smaller numeric set that leaves out the or-equal comparisons.
    /// </summary>
    public class BasicNumberConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Equal", "Equal"));
            items.Add(new PickListItem("Not Equal", "!Equal"));
            items.Add(new PickListItem("Less Than", "LessThan"));
            items.Add(new PickListItem("Greater Than", "GreaterThan"));

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// Offers the same six operators and values as DateTimeConditionOperatorPickList.
    /// </summary>
    public class NumberConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Equal", "Equal"));
            items.Add(new PickListItem("Not Equal", "!Equal"));
            items.Add(new PickListItem("Less Than", "LessThan"));
            items.Add(new PickListItem("Less Than or Equal", "LessThanOrEqual"));
            items.Add(new PickListItem("Greater Than", "GreaterThan"));
            items.Add(new PickListItem("Greater Than Or Equal", "GreaterThanOrEqual"));

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    public class PersonFiltersPickList : PickList
    {
        /// <summary>
        /// Switches the picker to autocomplete mode by changing the passed configuration and
        /// returning that same object.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Autocomplete;
            return config;
        }
        /// <summary>
        /// Lists the filters that belong to the Person system class, keeping only published ones
        /// and sorting them by title. Each value is the filter ID as text.
        /// </summary>
        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            PagedResult<Filter.Full> filters = Filter.App.GetBySystemClassID(new Person().GetSystemClassId(), null);

            if (filters != null)
            {
                foreach (Filter.Full filter in filters.Where(x => x.IsPublished).OrderBy(x => x.Title))
                    items.Add(new PickListItem(filter.Title, filter.FilterID.ToString()));
            }

            return items;
        }
    }

    /// <summary>
    /// Sorting by text interleaves the positive and negated forms: Contains, Does not Contain, Does
    /// not End With, Does not Start With, Ends With, Equal, Not Equal, Starts With.
    /// </summary>
    public class StringConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Equal", "Equal"));
            items.Add(new PickListItem("Not Equal", "!Equal"));
            items.Add(new PickListItem("Contains", "Contains"));
            items.Add(new PickListItem("Does not Contain", "!Contains"));
            items.Add(new PickListItem("Starts With", "StartsWith"));
            items.Add(new PickListItem("Does not Start With", "!StartsWith"));
            items.Add(new PickListItem("Ends With", "EndsWith"));
            items.Add(new PickListItem("Does not End With", "!EndsWith"));

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// Chooses condition operators according to the CLR type of the property named by PropertyName
    /// on the filtered type. Without that information it falls back to a general list.
    /// </summary>
    public class ConditionOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            bool hasCustomItems = false;
            ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                if (parms.ContainsKey("PropertyName"))
                {
                    Type opType = null;
                    // A non-empty OperatingOnType takes precedence, and only when it is absent or
                    // empty is the type taken from the parent filter.
                    string operatingOnType = parms.GetValueOr<string>("OperatingOnType", null);

                    if (!String.IsNullOrEmpty(operatingOnType))
                    {
                        opType = Type.GetType(operatingOnType);
                    }
                    else if (parms.ContainsKey("ParentFilterID"))
                    {
                        Guid? parentFilterID = parms.GetValueOr<Guid?>("ParentFilterID", null);

                        if (parentFilterID.HasValue)
                        {
                            // If the parent filter is not found or has a blank OperatingOnType,
                            // opType stays null and the general list is used.
                            Filter parentFilter = Filter.Get(parentFilterID.Value);

                            if (parentFilter != null && !String.IsNullOrEmpty(parentFilter.OperatingOnType))
                            {
                                opType = Type.GetType(parentFilter.OperatingOnType);
                            }
                        }
                    }

                    if (opType != null)
                    {
                        string propertyName = parms.GetValueOr<string>("PropertyName", null);

                        if (!String.IsNullOrEmpty(propertyName))
                        {
                            // The lookup matches public properties by exact, case-sensitive name.
                            // If nothing matches, the general list is used.
                            System.Reflection.PropertyInfo property = opType.GetProperty(propertyName);

                            if (property != null)
                            {
                                // A string property tagged with ManagedDate or ManagedDateTime is
                                // treated as a date, so it gets the date operators instead of the
                                // text ones.
                                bool isStringDate = property.CustomAttributes.Where(x => x.AttributeType == typeof(ManagedDate) || x.AttributeType == typeof(ManagedDateTime)).Count() > 0;
                                Type realGetType = property.PropertyType;

                                // Plain strings get text matching plus Empty and NotEmpty, but no
                                // ordering comparisons.
                                if (realGetType == typeof(string) && !isStringDate)
                                {
                                    hasCustomItems = true;

                                    items.Add(new PickListItem("Equal", "Equal"));
                                    items.Add(new PickListItem("Not Equal", "!Equal"));
                                    items.Add(new PickListItem("Empty Value", "Empty"));
                                    items.Add(new PickListItem("Non-Empty Value", "NotEmpty"));
                                    items.Add(new PickListItem("Contains", "Contains"));
                                    items.Add(new PickListItem("Does not Contain", "!Contains"));
                                    items.Add(new PickListItem("Starts With", "StartsWith"));
                                    items.Add(new PickListItem("Does not Start With", "!StartsWith"));
                                    items.Add(new PickListItem("Ends With", "EndsWith"));
                                    items.Add(new PickListItem("Does not End With", "!EndsWith"));
                                }
                                else if (realGetType == typeof(int) || realGetType == typeof(int?) || realGetType == typeof(decimal) || realGetType == typeof(decimal?))
                                {
                                    hasCustomItems = true;

                                    items.Add(new PickListItem("Equal", "Equal"));
                                    items.Add(new PickListItem("Not Equal", "!Equal"));
                                    items.Add(new PickListItem("Empty Value", "Empty"));
                                    items.Add(new PickListItem("Non-Empty Value", "NotEmpty"));
                                    items.Add(new PickListItem("Greater Than", "GreaterThan"));
                                    items.Add(new PickListItem("Greater Than or Equal", "GreaterThanOrEqual"));
                                    items.Add(new PickListItem("Less Than", "LessThan"));
                                    items.Add(new PickListItem("Less Than or Equal", "LessThanOrEqual"));
                                }
                                else if (realGetType == typeof(DateTime) || realGetType == typeof(DateTime?) || isStringDate)
                                {
                                    hasCustomItems = true;

                                    items.Add(new PickListItem("Equal", "Equal"));
                                    items.Add(new PickListItem("Not Equal", "!Equal"));
                                    items.Add(new PickListItem("Empty Value", "Empty"));
                                    items.Add(new PickListItem("Non-Empty Value", "NotEmpty"));
                                    items.Add(new PickListItem("Greater Than", "GreaterThan"));
                                    items.Add(new PickListItem("Greater Than or Equal", "GreaterThanOrEqual"));
                                    items.Add(new PickListItem("Less Than", "LessThan"));
                                    items.Add(new PickListItem("Less Than or Equal", "LessThanOrEqual"));
                                }
                                else if (realGetType == typeof(Guid) || realGetType == typeof(Guid?))
                                {
                                    hasCustomItems = true;

                                    items.Add(new PickListItem("Equal", "Equal"));
                                    items.Add(new PickListItem("Not Equal", "!Equal"));
                                    items.Add(new PickListItem("Empty Value", "Empty"));
                                    items.Add(new PickListItem("Non-Empty Value", "NotEmpty"));
                                }
                                else if (realGetType == typeof(bool) || realGetType == typeof(bool?))
                                {
                                    hasCustomItems = true;

                                    items.Add(new PickListItem("Equal", "Equal"));
                                    items.Add(new PickListItem("Not Equal", "!Equal"));
                                    items.Add(new PickListItem("Empty Value", "Empty"));
                                    items.Add(new PickListItem("Non-Empty Value", "NotEmpty"));
                                }                                
                            }
                        }
                    }
                }
            }

            // This general list is used for any unresolved type, missing property or unmatched
            // property type. It combines the text and comparison operators but leaves out Empty
            // and NotEmpty.
            if (!hasCustomItems)
            {
                items.Add(new PickListItem("Equal", "Equal"));
                items.Add(new PickListItem("Not Equal", "!Equal"));
                items.Add(new PickListItem("Contains", "Contains"));
                items.Add(new PickListItem("Does not Contain", "!Contains"));
                items.Add(new PickListItem("Starts With", "StartsWith"));
                items.Add(new PickListItem("Does not Start With", "!StartsWith"));
                items.Add(new PickListItem("Ends With", "EndsWith"));
                items.Add(new PickListItem("Does not End With", "!EndsWith"));
                items.Add(new PickListItem("Greater Than", "GreaterThan"));
                items.Add(new PickListItem("Greater Than or Equal", "GreaterThanOrEqual"));
                items.Add(new PickListItem("Less Than", "LessThan"));
                items.Add(new PickListItem("Less Than or Equal", "LessThanOrEqual"));
            }

            return items.AsQueryable().OrderBy(item => item.Text).ToList();
        }
    }

    /// <summary>
    /// These lists are deliberately not sorted, because a text sort would give "10", "100", "25",
    /// "250", "50". As written they stay in ascending numeric order.
    /// </summary>
    public class PageSizePickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("10", "10"),
                new PickListItem("25", "25"),
                new PickListItem("50", "50"),
                new PickListItem("100", "100"),
                new PickListItem("250", "250")
            };
        }
    }

    /// <summary>
    /// Only two operators are offered, and they keep the order they are added in.
    /// </summary>
    public class SimpleDateOperatorPickList : PickList
    {
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(Object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("Before", "Before"),
                new PickListItem("After", "After")                
            };
        }
    }
}
