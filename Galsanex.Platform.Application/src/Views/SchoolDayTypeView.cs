/*
 * Declares the list, create and edit screens for school day type records on a generic CRUD view
 * base. Each data field carries attributes for its label, sorting, new-record value and
 * editability. The edit layout starts from OverrideNewFormItems, which is never null here, and
 * appends a tab of related subviews. The edit form's extra data fields are the new form's ones
 * plus the four audit fields. Grid columns, initial sort and titles are plain overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class SchoolDayTypeView : CrudViewBaseSimple<SchoolDayType, SchoolDayType.Full, SchoolDayType.App, tw_SchoolDayType, Guid>
    {
        
        /// <summary>
        /// Puts Title alone, then two full-width horizontal rows of flags, with
        /// IncludeInHoursReport placed before Default, unlike the order in NewFormFields. A new
        /// list is built on every read, so EditFormFields can append to it without changing later
        /// results.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration> { 
                FieldConfiguration.Auto("Title"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("TakeDailyAttendance"), 
                        FieldConfiguration.Auto("TakeClassAttendance"), 
                        FieldConfiguration.Auto("HalfDay")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("DayOff"), 
                        FieldConfiguration.Auto("EmployeeWorkDay"), 
                        FieldConfiguration.Auto("IncludeInHoursReport"),
                        FieldConfiguration.Auto("Default")
                })};
            }
        }
        #region Data Fields

        /// <summary>
        /// The primary key is hidden and disabled, so users never edit it, and each new record gets
        /// a fresh Guid.
        /// </summary>
        [IsRequired]
        [NiceName("School Day Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        public virtual System.Guid SchoolDayTypeID { get; set; }
    
    
        /// <summary>
        /// Required and searchable, at most 100 characters, and empty on a new record.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }


        /// <summary>
        /// Like the other required flags below, it shows as Yes/No/unknown and starts true on a new
        /// record.
        /// </summary>
        [IsRequired]
        [NiceName("Take Daily Attendance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool TakeDailyAttendance { get; set; }
    
    
        [IsRequired]
        [NiceName("Take Class Attendance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool TakeClassAttendance { get; set; }
    
    
        [IsRequired]
        [NiceName("Half Day")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool HalfDay { get; set; }
    
    
        [IsRequired]
        [NiceName("Day Off")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool DayOff { get; set; }
    
    
        [IsRequired]
        [NiceName("Employee Work Day")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool EmployeeWorkDay { get; set; }


        /// <summary>
        /// The only flag that isn't marked IsRequired and the only one that starts false.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }


        [IsRequired]
        [NiceName("Include In Hours Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
        public virtual bool IncludeInHoursReport { get; set; }

    
        /// <summary>
        /// Disabled and set from server time when the record is new, as Modified is.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.MonthDayYear)]
        [NewValue(NewValue.SpecialValue.ServerNow)]
        public virtual System.DateTime Created { get; set; }
    
    
        /// <summary>
        /// Nullable and disabled, with no new-record value declared. ModifiedBy follows the same
        /// pattern.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.MonthDayYear)]
        [NewValue(NewValue.SpecialValue.ServerNow)]
        public virtual System.DateTime Modified { get; set; }
    
    
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }
        #endregion
    
        /// <summary>
        /// Columns appear in the order they are added, each with a pixel width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get 
            {FastColumnList c = new FastColumnList();
                c.Add("Title", 240);
                // The key is listed with width 0, between Title and the flags.
                c.Add("SchoolDayTypeID", 0);
                c.Add("TakeDailyAttendance", 171);
                c.Add("TakeClassAttendance", 171);
                c.Add("HalfDay", 63);
                c.Add("DayOff", 54);
                c.Add("EmployeeWorkDay", 135);
                c.Add("Default", 63);
                c.Add("IncludeInHoursReport", 180);
                return c;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "School Day Types";
            }
        }

        /// <summary>
        /// Rows first sort by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }
        public override string EditFormTitle
        {
            // The {{Title}} token names the Title field inside the heading text.
            get { return "Edit School Day Type: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems always returns a list in this class, so the
                // AdjustNewFormItems branch is not reached. The list is fresh, so the Add below
                // only affects this result.
                List<LayoutFieldConfiguration> l = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab sits under the field rows at 95% anchor and 400 high. The two subviews
                // share the "FORSCHOOLDAYTYPE" argument, and the third item is built from the key
                // name.
                l.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> {
                    SubviewConfiguration.SimpleAsFit("Holiday Lists", typeof(HolidayListView), "FORSCHOOLDAYTYPE"),
                    SubviewConfiguration.SimpleAsFit("School Days", typeof(SchoolDayView), "FORSCHOOLDAYTYPE"),
                    GetModifiableTab("SchoolDayTypeID"),
                }});
                return l;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from NewFormAdditionalDataFields and adds each audit field only if it is
                // absent, so none appears twice. With the current base list the result is
                // SchoolDayTypeID, Created, CreatedBy, Modified, ModifiedBy.
                string[] fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains("Created"))
                    list.Add("Created");
                if (!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if (!list.Contains("Modified"))
                    list.Add("Modified");
                if (!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");
                
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add School Day Type"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A flat, single-column list of the editable fields. EditFormFields does not use
                // it, because OverrideNewFormItems is not null.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("TakeDailyAttendance"),
                    FieldConfiguration.Auto("TakeClassAttendance"),
                    FieldConfiguration.Auto("HalfDay"),
                    FieldConfiguration.Auto("DayOff"),
                    FieldConfiguration.Auto("EmployeeWorkDay"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("IncludeInHoursReport"),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Holds only the key field, which none of the visible form layouts include.
                return new string[]
            {"SchoolDayTypeID"
            };
            }

        }


    }

}
