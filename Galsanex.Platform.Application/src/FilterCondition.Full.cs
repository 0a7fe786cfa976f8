/*
 * Extends a filter condition with values used for display and runtime editing, such as titles of
 * related filters, operating types, quick filter state, the nesting level and typed copies of
 * Value. The application logic fills these values; they are not stored in the condition's own row.
 * The object constructors copy matching properties from another object into the new instance.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class FilterCondition
    {

        /// <summary>
        /// Description for Full
        /// </summary>
        [XmlType("FilterConditionFull", Namespace = "https://www.vendor.example/schemas/FilterConditionFull")]
        public class Full : FilterCondition, IExtend<FilterCondition, Full>
        {
            /// <summary>
            /// Instantiates a new instance of Full
            /// </summary>
            public Full()
            {
            }

            /// <summary>
            /// Instantiates a new instance of Full
            /// </summary>
            public Full(object obj)
            {
                // This is how rows such as FilterHeirarchy results and plain FilterCondition
                // instances become Full objects.
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Instantiates a new instance of Full
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// The name matches the third argument of the ForeignKey attribute on ParentFilterID.
            /// </summary>
            [DataField]
            [NiceName("Parent Filter")]
            public String ParentFilterTitle { get; set; }

            /// <summary>
            /// The name matches the third argument of the ForeignKey attribute on FilterID.
            /// </summary>
            [DataField]
            [NiceName("Filter")]
            public String FilterTitle { get; set; }

            /// <summary>
            /// This holds a type name that Type.GetType can resolve, while FilterOperatingOnType
            /// holds a system class title for display.
            /// </summary>
            public string OperatingOnType { get; set; }

            public String FilterOperatingOnType { get; set; }

            public Nullable<Guid> AggregateFilterID { get; set; }

            public string AggregateConditional { get; set; }

            public string AggregateValue { get; set; }

            /// <summary>
            /// This is computed per row as "nested filter not published", and Search uses it to
            /// move FilterID into QuickFilterID.
            /// </summary>
            public Nullable<bool> IsQuickFilter { get; set; }

            public Nullable<Guid> QuickFilterID { get; set; }

            public bool IgnoreAndAnyAutomaticConversion { get; set; }

            public int HierarchyLevel { get; set; }

            /// <summary>
            /// This holds "datetime", "number" or another derived type, and it decides which typed
            /// value field receives Value.
            /// </summary>
            public String PropertyType { get; set; }

            public String DateTimeValue { get; set; }

            public Nullable<decimal> NumberValue { get; set; }

            public String TextValue { get; set; }

            /// <summary>
            /// These parameters are set only for system filter conditions when runtime values are
            /// applied.
            /// </summary>
            public ParameterDictionary SystemFilterParameters { get; set; }
            
        }
    }
}
