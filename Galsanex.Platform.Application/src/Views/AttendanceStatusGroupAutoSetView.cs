/*
 * Defines the admin view for auto-set rules. Each rule ties an attendance status to optional
 * arrival and departure statuses, with flags saying whether each may be changed. The attributed
 * properties declare the record's fields, and the overridden members build its grid, new form and
 * edit form. The ForAttendanceStatus group of states and layouts reuses the base Grid, GridForm,
 * New, NewForm, Edit, EditForm and Delete configurations, runs them through RunAdjustment, and
 * renames their commands. This lets the rules show as a sub-list whose rows are loaded by
 * GetByArrivalAttendanceStatusID. Each state's LayoutCommand string must equal the LayoutCommand
 * set on its matching form.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to AttendanceStatusGroupAutoSet, its Full and App nested
    /// types, the tw_AttendanceStatusGroupAutoSet type, and a Guid primary key.
    /// </summary>
    public class AttendanceStatusGroupAutoSetView : CrudViewBaseSimple<
        AttendanceStatusGroupAutoSet,
        AttendanceStatusGroupAutoSet.Full,
        AttendanceStatusGroupAutoSet.App,
        tw_AttendanceStatusGroupAutoSet,
        System.Guid
    >
    {

        /// <summary>
        /// GridColumns does not list this column; AdjustGridColumns adds it to the grid.
        /// </summary>
        [DataField]
        [NiceName("Arrival Status Group")]
        public string ArrivalAttendanceStatusGroupTitle { get; set; }

        [DataField]
        [NiceName("Departure Status Group")]
        public string DepartureAttendanceStatusGroupTitle { get; set; }


        /*
        Configuration
        */

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Each insert is located by property name, so the result reads ...,
            // ArrivalAttendanceStatusGroupTitle (140), ArrivalAttendanceStatusTitle, ...,
            // DepartureAttendanceStatusGroupTitle (140), DepartureAttendanceStatusTitle.
            // AttendanceStatusTitle widens from the 120 set in GridColumns to 200.
            return Columns
                .InsertBefore(x => x.PropertyName == "ArrivalAttendanceStatusTitle", GridColumnConfiguration.Simple("ArrivalAttendanceStatusGroupTitle", 140))
                .InsertBefore(x => x.PropertyName == "DepartureAttendanceStatusTitle", GridColumnConfiguration.Simple("DepartureAttendanceStatusGroupTitle", 140))
                .ChangeWidth("AttendanceStatusTitle", 200)
                ;
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {

            // The rename must run before the ChangeBy on "SaveNewAndNew" below, which looks the
            // button up by its new name.
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

            // Enter moves from save-and-close to save-and-new, so several rules can be keyed in
            // one after another without reopening the form.
            layout.TopToolbar.ChangeBy("SaveNewAndClose", x => { x.ENTER = false; return x; });
            layout.TopToolbar.ChangeBy("SaveNewAndNew", x => { x.ENTER = true; return x; });

            // Focus skips OnType, which already starts as "Self" through its NewValue.
            layout.FocusPropertyName = "AttendanceStatusID";

            return layout;
        }


        /*
        Common Fields
        */

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.GuidEmpty)]
        [IsRequired]
        [NiceName("Attendance Status Group Auto Set")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid  AttendanceStatusGroupAutoSetID { get; set; }

        /// <summary>
        /// Required text of at most 50 characters, defaulting to "Self"; GridInitialSort orders the
        /// grid by this field.
        /// </summary>
        [IsRequired]
        [NiceName("On Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [AutoSetOnSettingsPickList]
        [NewValue("Self")]
        public virtual string OnType { get; set; }

        /// <summary>
        /// The only required status link. Its picklist is searched, and the chosen entry shows just
        /// its Text; the grid shows the name through AttendanceStatusTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(AttendanceStatusWithGroupPickList), Mode = PicklistMode.Search, DisplayOverrideTemplate = "{{Text}}")]
        [ForeignKey(typeof(AttendanceStatus), null, "AttendanceStatusTitle", "Attendance Status")]
        [IsRequired]
        [NiceName("Attendance Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid AttendanceStatusID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Attendance Status")]
        public string AttendanceStatusTitle { get; set; }

        /// <summary>
        /// Nullable and not required, so a rule may leave the arrival status unchanged. The foreign
        /// key reads the status's Title into ArrivalAttendanceStatusTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(ArrivalAttendanceStatusPickList), Mode = PicklistMode.Search, DisplayOverrideTemplate = "{{Text}}")]
        [ForeignKey(typeof(AttendanceStatus), "Title", "ArrivalAttendanceStatusTitle", "Arrival Status")]
        [NiceName("Change Arrival Status To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? ArrivalAttendanceStatusID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Arrival Status")]
        public string ArrivalAttendanceStatusTitle { get; set; }

        /// <summary>
        /// New rules start with arrival changes allowed.
        /// </summary>
        [IsRequired]
        [NiceName("Can Change Arrival")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool CanChangeArrival { get; set; }

        /// <summary>
        /// Optional departure target; it works like ArrivalAttendanceStatusID, with its own
        /// picklist and DepartureAttendanceStatusTitle as the title field.
        /// </summary>
        [PicklistField(PicklistName = typeof(DepartureAttendanceStatusPickList), Mode = PicklistMode.Search, DisplayOverrideTemplate = "{{Text}}")]
        [ForeignKey(typeof(AttendanceStatus), "Title", "DepartureAttendanceStatusTitle", "Departure Status")]
        [NiceName("Change Departure Status To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? DepartureAttendanceStatusID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Departure Status")]
        public string DepartureAttendanceStatusTitle { get; set; }

        [IsRequired]
        [NiceName("Can Change Departure")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool CanChangeDeparture { get; set; }

        /// <summary>
        /// Stamped with the current time on new records and disabled in forms;
        /// EditFormAdditionalDataFields adds these audit fields to the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /*
        SubInterface Constants
        */
        public virtual StateConfiguration ForAttendanceStatus
        {
            get
            {
                // The sub-list's rows are found by matching the parent's id against
                // ArrivalAttendanceStatusID and are loaded through
                // App.GetByArrivalAttendanceStatusID. "FORATTENDANCESTATUSFORM" must match the
                // LayoutCommand set in ForAttendanceStatusForm.
                StateConfiguration state = RunAdjustment(this.Grid);
                state.Command = "FORATTENDANCESTATUS";
                state.LayoutCommand = "FORATTENDANCESTATUSFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(AttendanceStatusGroupAutoSet.App), nameof(AttendanceStatusGroupAutoSet.App.GetByArrivalAttendanceStatusID));
                state.OperatingOnTypeMatchPropertyName = "ArrivalAttendanceStatusID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForAttendanceStatusForm
        {
            get
            {
                // Starts from the base grid form and changes only the GridConfiguration items
                // inside it.
                LayoutConfiguration layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORATTENDANCESTATUSFORM";

                layout.Items.ChangeBy
                    (
                        a => a is GridConfiguration,
                        a =>
                        {
                            var grid = (GridConfiguration)a;

                            // Drops the arrival title column, which shows the property the
                            // sub-list matches its parent on.
                            grid
                            .ColumnSetup.RemoveBy("ArrivalAttendanceStatusTitle");

                            // Delete in the context menu routes to DeleteForAttendanceStatus,
                            // whose action is also labelled "Remove".
                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAttendanceStatus"; x.Title = "Remove"; return x; });
                            grid.DoubleClickPropertyName = "EditForAttendanceStatus";
                            // The extra entry goes after Edit, found by PropertyName, so retitling
                            // Edit on the next line does not affect where it lands.
                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAttendanceStatus", Title = "Edit " });
                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                            return grid;
                        }
                    )
                    ;

                // New and Delete on the toolbar are renamed so they run the ForAttendanceStatus
                // states rather than the plain ones.
                layout.TopToolbar.ChangePropertyName("New", "NewForAttendanceStatus");
                // AdjustGridSort only runs when the base layout brought no initial sort, so an
                // existing sort is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForAttendanceStatus");
                layout.Label = LabelConfiguration.TextOnly("Attendance Status Group Auto Sets");
                // The null-conditional call copes with a layout that has no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        [TemplateField]
        public string NewForAttendanceStatusTemplate
        {
            get
            {
                // The {{#with __view}} block reads Title from the __view object, which fills the
                // header in bold.
                return @"<div class='tw-info-header'>Add Attendance Status Group Auto Set to Attendance Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForAttendanceStatus
        {
            get
            {
                // Copies the base New state under its own command and pairs it with
                // NEWFORATTENDANCESTATUSFORM, passing a null text with an add-new icon.
                StateConfiguration state = RunAdjustment(this.New);
                state.Command = "NEWFORATTENDANCESTATUS";
                state.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForAttendanceStatusForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.NewForm);
                ParameterMap parameters = new ParameterMap("AttendanceStatusGroupAutoSetTitle", "AttendanceStatusGroupAutoSetTitle");
                layout.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                // The arrival status link is taken off the form; it is the property
                // ForAttendanceStatus matches the sub-list on.
                layout.Items.RemoveBy("ArrivalAttendanceStatusID");
                layout.Label.Text = "Add Attendance Status Group Auto Set to Attendance Status";
                // Index 0 puts the template header above every other item.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForAttendanceStatusTemplate)));

                // The record id field is wrapped in a labelled fieldset and sized with Anchor95.
                layout.Items.ReplaceBy(x => x.PropertyName == "AttendanceStatusGroupAutoSetID",
                    new FieldSetConfiguration { 
                        Label = LabelConfiguration.TextOnly("Find an existing Attendance Status Group Auto Set or create a new one..."),
                        Layout = FieldSetLayout.FormWithLabel,
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("AttendanceStatusGroupAutoSetID").WithSize(SizeConfiguration.Anchor95)
                        }
                    })
                ;

                // Same toolbar rename as AdjustNewForm, with Enter then bound to save-and-new
                // through SetEnter.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                
                
                // Focus is worked out again because the header template now sits first.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForAttendanceStatus
        {
            get
            {
                // Copies the base Edit state under EDITFORATTENDANCESTATUS, with an edit icon.
                StateConfiguration state = RunAdjustment(this.Edit);
                state.Command = "EDITFORATTENDANCESTATUS";
                state.LayoutCommand = "EDITFORATTENDANCESTATUSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForAttendanceStatusForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORATTENDANCESTATUSFORM";
                // As in the new form, the arrival status link is removed when editing inside the
                // sub-list.
                layout.Items.RemoveBy("ArrivalAttendanceStatusID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForAttendanceStatus
        {
            get
            {
                // Copies the base Delete action under its own command and relabels it "Remove".
                ActionConfiguration state = RunAdjustment(this.Delete);
                state.Command = "DELETEFORATTENDANCESTATUS";
                state.Label.Text = "Remove";
                return state;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each id column has width 0 and sits next to its title column. The order here is
                // the base order that AdjustGridColumns inserts into.
                var list = new FastColumnList();
                list.Add(nameof(AttendanceStatusGroupAutoSetID), 0);
                list.Add(nameof(OnType), 120);
                list.Add(nameof(AttendanceStatusTitle), 120);
                list.Add(nameof(AttendanceStatusID), 0);
                list.Add(nameof(ArrivalAttendanceStatusTitle), 120);
                list.Add(nameof(ArrivalAttendanceStatusID), 0);
                list.Add(nameof(CanChangeArrival), 144);
                list.Add(nameof(DepartureAttendanceStatusTitle), 120);
                list.Add(nameof(DepartureAttendanceStatusID), 0);
                list.Add(nameof(CanChangeDeparture), 162);
                return list;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Attendance Status Group Auto Sets";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Default sort is OnType ascending; ForAttendanceStatusForm calls AdjustGridSort
                // only when a layout lacks an initial sort.
                return new SortBy
                {
                    PropertyName = nameof(OnType),
                    Direction = SortDirection.Ascending,
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Attendance Status Group Auto Set";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form reuses the new-form items, with OverrideNewFormItems taking
                // precedence when set, and then appends the modifiable fieldset for the key.
                // Changes to NewFormFields therefore also reach the edit form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset(nameof(AttendanceStatusGroupAutoSetID)));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form extras and appends each name only if it is absent. With
                // the single key entry from NewFormAdditionalDataFields, the result has 8 names:
                // the key, four audit fields and three status titles.
                var fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(AttendanceStatusTitle))) list.Add(nameof(AttendanceStatusTitle));
                if (!list.Contains(nameof(ArrivalAttendanceStatusTitle))) list.Add(nameof(ArrivalAttendanceStatusTitle));
                if (!list.Contains(nameof(DepartureAttendanceStatusTitle))) list.Add(nameof(DepartureAttendanceStatusTitle));
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Attendance Status Group Auto Set";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The six fields appear in this order on the new form; the record key is sent
                // through NewFormAdditionalDataFields instead.
                return new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto(nameof(OnType)),
                FieldConfiguration.Auto(nameof(AttendanceStatusID)),
                FieldConfiguration.Auto(nameof(ArrivalAttendanceStatusID)),
                FieldConfiguration.Auto(nameof(CanChangeArrival)),
                FieldConfiguration.Auto(nameof(DepartureAttendanceStatusID)),
                FieldConfiguration.Auto(nameof(CanChangeDeparture)),
            };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key travels with the new form's data even though no visible field lists it.
                return new string[]
                {
                    "AttendanceStatusGroupAutoSetID",
                };
            }
        }

    }
}
