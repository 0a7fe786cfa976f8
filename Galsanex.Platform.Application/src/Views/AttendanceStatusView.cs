/*
 * Defines the framework view for attendance status records, with attributes on each property
 * telling the base class how that field is keyed, labelled, sorted, searched, shown and filled in
 * on new records. The base grid, new and edit states are shaped by overriding the column, label,
 * sort, toolbar and form-field members. The edit form reuses the new-form field list and adds a
 * tab of related subviews. A second set of states, named ForAttendanceStatusGroup, starts from the
 * base Grid, GridForm, New, NewForm, Edit, EditForm and Delete configurations through
 * RunAdjustment. It then renames their commands and toolbar or menu entries so they point at one
 * another, and the grid loads rows through GetByAttendanceStatusGroupID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;



namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Binds the view to AttendanceStatus, its Full and App types and the Data.tw_AttendanceStatus
    /// record, keyed by Guid.
    /// </summary>
    public class AttendanceStatusView
        : CrudViewBaseSimple<AttendanceStatus, AttendanceStatus.Full, AttendanceStatus.App, Data.tw_AttendanceStatus, Guid>
    {
        #region [ Data fields ]

        /// <summary>
        /// Key field: each new record gets a fresh Guid, and it is hidden and disabled on forms. It
        /// is passed as extra form data through NewFormAdditionalDataFields rather than as a
        /// visible field.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Attendance Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AttendanceStatusID { get; set; }

        /// <summary>
        /// Nullable, so a status may have no group. The ForeignKey attribute names
        /// AttendanceStatusGroupTitle as the property that carries the group's Title next to this
        /// ID.
        /// </summary>
        [PicklistField(PicklistName = typeof(AttendanceStatusGroup.AttendanceStatusGroupPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(AttendanceStatusGroup), "Title", "AttendanceStatusGroupTitle", "Attendance Status Group")]
        [NiceName("Attendance Status Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? AttendanceStatusGroupID { get; set; }

        /// <summary>
        /// Display companion of AttendanceStatusGroupID. Unlike the other fields it is not virtual
        /// and carries no DoNotEncode. The group-scoped grid drops its column, and the edit form
        /// adds it as extra data.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Attendance Status Group")]
        public string AttendanceStatusGroupTitle { get; set; }

        /// <summary>
        /// Required and capped at 100 characters. New records start with this field blank.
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

        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string Abbreviation { get; set; }

        /// <summary>
        /// The only flag that starts false on new records, and it is not marked required.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Required and has no NewValue, so new records start at the int default of 0.
        /// GridInitialSort orders rows by this field, ascending.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Starts true on new records, like MissingNote, Present, OnAttendanceReports, Active and
        /// ShowOnKey.
        /// </summary>
        [IsRequired]
        [NiceName("Is Excused")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsExcused { get; set; }

        [IsRequired]
        [NiceName("Missing Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool MissingNote { get; set; }

        [IsRequired]
        [NiceName("Present")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool Present { get; set; }

        [IsRequired]
        [NiceName("On Attendance Reports")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool OnAttendanceReports { get; set; }

        /// <summary>
        /// The display strings are HTML spans carrying the tw-active and tw-inactive classes
        /// instead of plain Yes/No. This is also the field behind the Active picklist filter that
        /// GridTopToolbar adds.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        [IsRequired]
        [NiceName("Show On Key")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool ShowOnKey { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled on forms. It and the other three
        /// audit fields are absent from the form items and only travel as extra data added by
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region [ Properties with specific context advice (including virtuals that help branch to different contexts.) ]

        /// <summary>
        /// Group-scoped grid state built from Grid. Its LayoutCommand must equal the one set in
        /// ForAttendanceStatusGroupForm, or the two will not be paired. Rows come from
        /// AttendanceStatus.App.GetByAttendanceStatusGroupID, and AttendanceStatusGroupID is named
        /// as the property to match.
        /// </summary>
        public virtual StateConfiguration ForAttendanceStatusGroup
        {
            get
            {
                var aresult = RunAdjustment(Grid);
                aresult.Command = "FORATTENDANCESTATUSGROUP";
                aresult.LayoutCommand = "FORATTENDANCESTATUSGROUPFORM";
                aresult.Method = MethodConfiguration.MethodInvoke(typeof(AttendanceStatus.App),
                    "GetByAttendanceStatusGroupID");
                aresult.OperatingOnTypeMatchPropertyName = "AttendanceStatusGroupID";
                return aresult;
            }
        }

        /// <summary>
        /// Group-scoped grid layout built from GridForm. In every GridConfiguration item it drops
        /// the group title column, retargets Delete and the double-click action to the group-scoped
        /// states, and adds a group-scoped Edit menu entry.
        /// </summary>
        public virtual LayoutConfiguration ForAttendanceStatusGroupForm
        {
            get
            {
                var aresult = RunAdjustment(GridForm);
                aresult.LayoutCommand = "FORATTENDANCESTATUSGROUPFORM";
                aresult.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var gcon = a as GridConfiguration;
                    gcon.ColumnSetup.RemoveBy("AttendanceStatusGroupTitle");
                    gcon.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForAttendanceStatusGroup";
                        x.Title = "Remove";
                        return x;
                    });
                    gcon.DoubleClickPropertyName = "EditForAttendanceStatusGroup";
                    // The new entry is inserted before the original Edit is retitled. The ChangeBy
                    // below still matches only the original, because the inserted entry's
                    // PropertyName is EditForAttendanceStatusGroup, not Edit.
                    gcon.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration { PropertyName = "EditForAttendanceStatusGroup", Title = "Edit " });
                    gcon.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return gcon;
                });
                // Toolbar New and Delete are pointed at the group-scoped states. The grid sort is
                // adjusted only when the base layout supplies no InitialSort.
                aresult.TopToolbar.ChangePropertyName("New", "NewForAttendanceStatusGroup");
                if (aresult.InitialSort == null) AdjustGridSort(aresult);
                aresult.TopToolbar.ChangePropertyName("Delete", "DeleteForAttendanceStatusGroup");
                aresult.Label =
                    LabelConfiguration.TextOnly("Attendance Statuses");
               
                // BottomToolbar may be null here, so the Tree item is removed only when a toolbar
                // exists.
                if (aresult.BottomToolbar != null) aresult.BottomToolbar.RemoveBy("Tree");
                aresult.FocusPropertyName = FirstFocusableField(aresult.Items);
                return aresult;
            }
        }

        /// <summary>
        /// Template shown at the top of the group-scoped new form, inserted at index 0 by
        /// NewForAttendanceStatusGroupForm. It reads Title inside a {{#with __view}} block.
        /// </summary>
        [TemplateField]
        public string NewForAttendanceStatusGroupTemplate
        {
            get
            {
                return
                    "<div class='tw-info-header'>Add Attendance Status to Attendance Status Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state for the group scope. It links to NewForAttendanceStatusGroupForm through the
        /// shared LayoutCommand and shows only the add-new icon, since the label text is null.
        /// </summary>
        public virtual StateConfiguration NewForAttendanceStatusGroup
        {
            get
            {
                var aresult = RunAdjustment(New);
                aresult.Command = "NEWFORATTENDANCESTATUSGROUP";
                aresult.LayoutCommand = "NEWFORATTENDANCESTATUSGROUPFORM";
                aresult.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return aresult;
            }
        }

        /// <summary>
        /// Starts from NewForm, removes the group picker, puts the header template first and wraps
        /// any AttendanceStatusID item in a horizontal fieldset at Anchor95 width.
        /// </summary>
        public virtual LayoutConfiguration NewForAttendanceStatusGroupForm
        {
            get
            {
                var aresult = RunAdjustment(NewForm);
                var map = new ParameterMap("AttendanceStatusTitle", "AttendanceStatusTitle");
                aresult.LayoutCommand = "NEWFORATTENDANCESTATUSGROUPFORM";
                aresult.Items.RemoveBy("AttendanceStatusGroupID");
                aresult.Label.Text = "Add Attendance Status to Attendance Status Group";
                aresult.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAttendanceStatusGroupTemplate"));
                aresult.Items.ReplaceBy(x => x.PropertyName == "AttendanceStatusID",
                    new FieldSetConfiguration
                    {
                        Label =
                            LabelConfiguration.TextOnly("Find an existing Attendance Status or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items =
                            new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("AttendanceStatusID").WithSize(SizeConfiguration.Anchor95)
                            }
                    });
                // The save-and-continue button becomes save-and-new, and Enter is bound to it, so
                // pressing Enter saves and opens another blank form.
                aresult.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                aresult.TopToolbar.SetEnter("SaveNewAndNew");
                aresult.FocusPropertyName = FirstFocusableField(aresult.Items);
                return aresult;
            }
        }

        /// <summary>
        /// Edit state for the group scope, linked to EditForAttendanceStatusGroupForm by its
        /// LayoutCommand and shown with only the edit icon.
        /// </summary>
        public virtual StateConfiguration EditForAttendanceStatusGroup
        {
            get
            {
                var aresult = RunAdjustment(Edit);
                aresult.Command = "EDITFORATTENDANCESTATUSGROUP";
                aresult.LayoutCommand = "EDITFORATTENDANCESTATUSGROUPFORM";
                aresult.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return aresult;
            }
        }

        /// <summary>
        /// Same as EditForm without the group picker. Focus is set with MarkFirstFocusField,
        /// whereas the other forms use FirstFocusableField.
        /// </summary>
        public virtual LayoutConfiguration EditForAttendanceStatusGroupForm
        {
            get
            {
                var aresult = RunAdjustment(EditForm);
                aresult.LayoutCommand = "EDITFORATTENDANCESTATUSGROUPFORM";
                aresult.Items.RemoveBy("AttendanceStatusGroupID");
                MarkFirstFocusField(aresult.Items);
                return aresult;
            }
        }

        /// <summary>
        /// Delete action for the group scope, relabelled Remove. It sets Label.Text directly, so it
        /// needs the base Delete to supply a Label.
        /// </summary>
        public virtual ActionConfiguration DeleteForAttendanceStatusGroup
        {
            get
            {
                var aresult = RunAdjustment(Delete);
                aresult.Command = "DELETEFORATTENDANCESTATUSGROUP";
                aresult.Label.Text = "Remove";
                return aresult;
            }
        }
        #endregion


        #region [ Setup for the base Grid state. ]
        /// <summary>
        /// Columns appear in the order they are added, with widths as given. Both ID columns are
        /// listed with width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var flist = new FastColumnList();
                flist.Add("Title", 240);
                flist.Add("AttendanceStatusID", 0);
                flist.Add("AttendanceStatusGroupTitle", 120);
                flist.Add("AttendanceStatusGroupID", 0);
                flist.Add("Abbreviation", 120);
                flist.Add("Default", 63);
                flist.Add("Order", 120);
                flist.Add("IsExcused", 81);
                flist.Add("MissingNote", 99);
                flist.Add("Present", 63);
                flist.Add("OnAttendanceReports", 171);
                flist.Add("Active", 54);
                flist.Add("ShowOnKey", 81);
                return flist;
            }
        } 

        public override string GridLabelText
        {
            get
            {
                return "Attendance Statuses";
            }
        }

        /// <summary>
        /// Initial order is by Order, ascending, so a status with Order 1 is listed before one with
        /// Order 5.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Takes the base toolbar and inserts an Active filter picklist, built on
        /// ActiveColumnFilter and labelled By Active Status, after the item matching
        /// ToolbarItemType.Picklist.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var baseToolbar = base.GridTopToolbar();
            baseToolbar.InsertAfter(t => t.Type == (ToolbarItemType.Picklist),
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active",
                PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return baseToolbar;
        }
        #endregion
        #region [ Setup for the base Edit State. ]
        /// <summary>
        /// {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Attendance Status: {{Title}}";
            }
        }

        /// <summary>
        /// Reuses the new-form items, OverrideNewFormItems when set, otherwise NewFormFields passed
        /// through AdjustNewFormItems, then appends one tab of subviews opened in their
        /// FORATTENDANCESTATUS state.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fieldList = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // WithMap sends this record's AttendanceStatusID as the named column of the
                // related view. That is why the arrival and departure subviews of the same view
                // type show different rows. The subviews without a map use the default link.
                fieldList.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items =
                        new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Attendance Status Group Auto Sets using for Arrival Attendance Status", typeof(AttendanceStatusGroupAutoSetView), "FORATTENDANCESTATUS").WithMap("AttendanceStatusID", "ArrivalAttendanceStatusID"),
                                    SubviewConfiguration.SimpleAsFit("Attendance Status Group Auto Sets using for Departure Attendance Status", typeof(AttendanceStatusGroupAutoSetView), "FORATTENDANCESTATUS").WithMap("AttendanceStatusID", "DepartureAttendanceStatusID"),
                                    SubviewConfiguration.SimpleAsFit("Attendance Status Group Auto Sets", typeof(AttendanceStatusGroupAutoSetView), "FORATTENDANCESTATUS"),
                                    SubviewConfiguration.SimpleAsFit("Belongs to Truancy Rules", typeof(TruancyRuleJoinAttendanceStatusView), "FORATTENDANCESTATUS"),
                                    SubviewConfiguration.SimpleAsFit("Attendances using for Arrival Status", typeof(AttendanceView), "FORATTENDANCESTATUS").WithMap("AttendanceStatusID", "ArrivalStatusID"),
                                    SubviewConfiguration.SimpleAsFit("Attendances using for Departure Status", typeof(AttendanceView), "FORATTENDANCESTATUS").WithMap("AttendanceStatusID", "DepartureStatusID"),
                            GetModifiableTab("AttendanceStatusID")
                        }
                });

                return fieldList;
            }
        }

        /// <summary>
        /// Copies NewFormAdditionalDataFields into a list and appends each missing name, using
        /// Contains to skip duplicates. Starting from { AttendanceStatusID }, the result is
        /// AttendanceStatusID, Created, CreatedBy, Modified, ModifiedBy,
        /// AttendanceStatusGroupTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var additionalFieldsIn = NewFormAdditionalDataFields;
                var additionalFieldsOut = additionalFieldsIn.ToList();
                if (!additionalFieldsOut.Contains("Created")) additionalFieldsOut.Add("Created");
                if (!additionalFieldsOut.Contains("CreatedBy")) additionalFieldsOut.Add("CreatedBy");
                if (!additionalFieldsOut.Contains("Modified")) additionalFieldsOut.Add("Modified");
                if (!additionalFieldsOut.Contains("ModifiedBy")) additionalFieldsOut.Add("ModifiedBy");
                if (!additionalFieldsOut.Contains("AttendanceStatusGroupTitle"))
                    additionalFieldsOut.Add("AttendanceStatusGroupTitle");
                additionalFieldsIn = additionalFieldsOut.ToArray();
                return additionalFieldsIn;
            }
        }
        #endregion
        #region [ Setup for the base New State. ]
        public override string NewFormTitle
        {
            get
            {
                return "Add Attendance Status";
            }
        }

        /// <summary>
        /// Builds a new list on each call, in display order. EditFormFields appends its tab to this
        /// list, and NewForAttendanceStatusGroupForm removes the group picker from it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("AttendanceStatusGroupID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Abbreviation"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("IsExcused"),
                    FieldConfiguration.Auto("MissingNote"),
                    FieldConfiguration.Auto("Present"),
                    FieldConfiguration.Auto("OnAttendanceReports"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("ShowOnKey")
                };
            }
        }

        /// <summary>
        /// The key is carried as extra data on new forms because it is not one of the NewFormFields
        /// items.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "AttendanceStatusID" };
            }
        }
        #endregion
    }
}
