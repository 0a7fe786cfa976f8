/*
 * Configures a create, read, update and delete view over join records that each pair one truancy
 * rule with one attendance status, keyed by a Guid. The attributed properties describe the
 * record's columns: its key, the two foreign keys with their display titles, and audit stamps. Two
 * mirrored groups of members show the same records from either side of the link. Each group has a
 * grid state, its form layout, a scoped new state and form, a scoped delete action, and links to
 * the other entity's view. Toolbar and context-menu entries reach those members by property name,
 * so the strings must match member names exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using SLL = Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the record type, its Full and App variants, the tw_
    /// table type, and Guid as the key type.
    /// </summary>
    public class TruancyRuleJoinAttendanceStatusView : CrudViewBaseSimple<TruancyRuleJoinAttendanceStatus, TruancyRuleJoinAttendanceStatus.Full, TruancyRuleJoinAttendanceStatus.App, tw_TruancyRuleJoinAttendanceStatus, System.Guid>
    {
            /// <summary>
            /// The primary key is hidden, disabled and required, and its initial value comes from
            /// the NewValue attribute rather than from user input.
            /// </summary>
            [Sortable]
	    [DataField]
	    [Hidden]
	    [DoNotEncode]
	    [PrimaryKey]
        [IsRequired]
        [Disabled]
	    [NewValue((NewValue.SpecialValue)(-666666))]
        [NiceName("Truancy Rule Join Attendance Status")]
	    public virtual Guid TruancyRuleJoinAttendanceStatusID { get; set;}

            /// <summary>
            /// The foreign key holds the rule's Guid, while TruancyRuleTitle supplies the text
            /// shown for it; the picklist runs in Light mode.
            /// </summary>
            [Sortable]
	    [DataField]
	    [DoNotEncode]
	    [PicklistField(PicklistName = typeof(TruancyRule.TruancyRulePickList), Mode=PicklistMode.Light)]
	    [ForeignKey(typeof(TruancyRule), "TruancyRuleID", "TruancyRuleTitle", "Truancy Rule")]
        [IsRequired]
        [NiceName("Truancy Rule")]
	    public virtual Guid TruancyRuleID { get; set;}

            
	    /// <summary>
	    /// Not virtual and not required: a display-only title that feeds the grid column, the
	    /// initial sort and the edit header, and is searchable.
	    /// </summary>
	    [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Truancy Rule")]
	    public string TruancyRuleTitle { get; set;}

            /// <summary>
            /// The picklist renders its entries through the {{Text}} override template; the foreign
            /// key's second argument is null, unlike TruancyRuleID's.
            /// </summary>
            [Sortable]
	    [DataField]
	    [DoNotEncode]
	    [PicklistField(PicklistName = typeof(AttendanceStatusWithGroupPickList), Mode=PicklistMode.Light, DisplayOverrideTemplate = @"{{Text}}")]
	    [ForeignKey(typeof(AttendanceStatus), null, "AttendanceStatusTitle", "Attendance Status")]
        [IsRequired]
        [NiceName("Attendance Status")]
	    public virtual Guid AttendanceStatusID { get; set;}

            
	    /// <summary>
	    /// Display title for the attendance status, used by the grid, search and the edit header
	    /// template.
	    /// </summary>
	    [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Attendance Status")]
	    public string AttendanceStatusTitle { get; set;}

            /// <summary>
            /// Created and Modified are disabled and required, and get their initial values from
            /// the same NewValue special value.
            /// </summary>
            [Sortable]
	    [DataField]
	    [DoNotEncode]
        [IsRequired]
        [NiceName("Created")]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.NullDisplayMDYDateOnly)]
	    public virtual System.DateTime Created { get; set;}

            /// <summary>
            /// Nullable, so a record may carry no creator; it is disabled and reaches the edit form
            /// only through EditFormAdditionalDataFields.
            /// </summary>
            [Sortable]
	    [DataField]
	    [DoNotEncode]
        [NiceName("Created By")]
        [Disabled]
	    public virtual Guid? CreatedBy { get; set;}

            [Sortable]
	    [DataField]
	    [DoNotEncode]
        [IsRequired]
        [NiceName("Modified")]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.NullDisplayMDYDateOnly)]
	    public virtual System.DateTime Modified { get; set;}

            [Sortable]
	    [DataField]
	    [DoNotEncode]
        [NiceName("Modified By")]
        [Disabled]
	    public virtual Guid? ModifiedBy { get; set;}


        /// <summary>
        /// Grid state for records seen from a truancy rule; its LayoutCommand must equal the one
        /// set in ForTruancyRuleForm, or the state and its layout will not pair up.
        /// </summary>
        public virtual StateConfiguration ForTruancyRule
        {
            get
            {
                return RunAdjustment(Grid)._(x =>
                {
                    x.Command = "FORTRUANCYRULE";
                    x.LayoutCommand = "FORTRUANCYRULEFORM";
                    // Rows are loaded by invoking GetByTruancyRuleID on the App type, matched on
                    // the TruancyRuleID property named next.
                    x.Method = MethodConfiguration.MethodInvoke(typeof(TruancyRuleJoinAttendanceStatus.App), "GetByTruancyRuleID");
                    x.OperatingOnTypeMatchPropertyName = "TruancyRuleID";
                    var types = x.OperatingOnTypes ?? new List<Type>();
					if (!types.Contains(typeof(AttendanceStatus))) types.Add(typeof(AttendanceStatus));
					if (!types.Contains(typeof(TruancyRule))) types.Add(typeof(TruancyRule));
                });
            }
        }
        
        /// <summary>
        /// Grid layout paired with ForTruancyRule, which rewires the base grid's menus and toolbar
        /// to the members scoped to a truancy rule.
        /// </summary>
        public virtual LayoutConfiguration ForTruancyRuleForm
        {
            get
            {
                return RunAdjustment(GridForm)._(x =>
                {
                    x.LayoutCommand = "FORTRUANCYRULEFORM";
                    // Only items that are GridConfiguration instances are changed; every other
                    // layout item passes through untouched.
                    x.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var grid = a as GridConfiguration;
                        // The title column is dropped because this grid is shown from the
                        // truancy-rule side.
                        grid.ColumnSetup.RemoveBy("TruancyRuleTitle");
                        grid.ContextMenu.ChangeBy(c => c.PropertyName == "Delete", c =>
                        {
                            c.PropertyName = "DeleteForTruancyRule";
                            c.Title = "Remove";
                            return c;
                        });
                        grid.DoubleClickPropertyName = "EditForTruancyRuleForm";
                        // The new entry is inserted before the Edit entry is retitled; its
                        // property name is not "Edit", so the ChangeBy below leaves its title
                        // alone.
                        grid.ContextMenu.InsertAfter(c => c.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTruancyRuleForm", Title = "Edit AttendanceStatus" });
                        grid.ContextMenu.ChangeBy(c => c.PropertyName == "Edit", c =>
                        {
                            c.Title = "Edit Relationship to AttendanceStatus";
                            return c;
                        });
                        return grid;
                    });
                    // The toolbar's New button is renamed so it opens NewForTruancyRule instead of
                    // the plain New state.
                    x.TopToolbar.ChangePropertyName("New", "NewForTruancyRule");
                    // AdjustGridSort runs only when no initial sort is set, so an existing sort is
                    // kept.
                    if (x.InitialSort == null) AdjustGridSort(x);
                    x.TopToolbar.InsertBefore(c => c.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTruancyRuleForm"));
                    x.TopToolbar.ChangePropertyName("Delete", "DeleteForTruancyRule");
                    x.Label = LabelConfiguration.TextOnly("Using this Truancy Rule");
                    if (x.BottomToolbar != null)
                        x.BottomToolbar.RemoveBy("Tree");
                    // Focus is computed last, after every change to Items, so it points at a field
                    // still present in the layout.
                    x.FocusPropertyName = FirstFocusableField(x.Items);
                });
            }
        }

        /// <summary>
        /// Handlebars-style template that prints TruancyRuleID read from the __view context inside
        /// a header div.
        /// </summary>
        [TemplateField]
        public string NewForTruancyRuleTemplate{
            get
            {
                return @"<div class='tw-info-header'>Add Attendance Status to Truancy Rule <b>{{#with __view}}{{TruancyRuleID}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Scoped new state; the toolbar entry renamed in ForTruancyRuleForm reaches it, and its
        /// LayoutCommand selects NewForTruancyRuleForm.
        /// </summary>
        public virtual StateConfiguration NewForTruancyRule
        {
            get
            {
                return RunAdjustment(New)._(x =>
                {
                    x.Command = "NEWFORTRUANCYRULE";
                    x.LayoutCommand = "NEWFORTRUANCYRULEFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }

        /// <summary>
        /// Removes the TruancyRuleID field, prepends the header template and wraps the
        /// AttendanceStatusID field in a labelled fieldset. RemoveBy runs before ReplaceBy, but the
        /// two target different fields, so their order does not matter.
        /// </summary>
        public virtual LayoutConfiguration NewForTruancyRuleForm
        {
            get
            {
                return RunAdjustment(NewForm)._(x =>
                {
                    var parameterMap = new ParameterMap("AttendanceStatusTitle", "AttendanceStatusTitle");

                    x.LayoutCommand = "NEWFORTRUANCYRULEFORM";
                    x.Items.RemoveBy("TruancyRuleID");
                    x.Label.Text = "Add Attendance Status to Truancy Rule";
                    // Index 0 places the template header above every other field.
                    x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTruancyRuleTemplate"));
                    x.Items.ReplaceBy(
                        (f => f.PropertyName == "AttendanceStatusID"),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Attendance Status or create a new one..."),
                            Layout = FieldSetLayout.Fields,
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("AttendanceStatusID").WithSize(SizeConfiguration.Anchor95),
                            }
                        }
                    );

                    // The SaveNewAndContinue button becomes SaveNewAndNew, and SetEnter binds the
                    // Enter key to that same action.
                    x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    x.TopToolbar.SetEnter("SaveNewAndNew");
                    x.FocusPropertyName = FirstFocusableField(x.Items);
                });
            }
        }

        /// <summary>
        /// Built from the overridden Delete, so it keeps the "Removing..." mask and only changes
        /// the command and label text.
        /// </summary>
        public virtual ActionConfiguration DeleteForTruancyRule
        {
            get
            {
                return RunAdjustment(Delete)._(x =>
                {
                    x.Command = "DELETEFORTRUANCYRULE";
                    x.Label.Text = "Remove";
                });
            }
        }
        
        /// <summary>
        /// Opens AttendanceStatusView with the EDIT command in a window, and needs a selected row
        /// before it is enabled; the grid's double-click and added menu entry both reach it by
        /// name.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTruancyRuleForm
        {
            get
            {
                return new ViewLinkConfiguration { ViewName = typeof(AttendanceStatusView) }._(x =>
                {
                    x.Command = "EDIT";
                    x.Label = LabelConfiguration.TextAndIcon("Edit Attendance Status", "tw-icon-edit");
                    x.Launch = LaunchConfiguration.Window;
                    x.Selection = SelectionConfiguration.RequiredAndEnableOn();
                });
            }
        }

        /// <summary>
        /// Listing "*" under IgnoreParameters sets this link apart from the edit link, which
        /// instead requires a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration NewAttendanceStatusForTruancyRule
        {
            get
            {
                return new ViewLinkConfiguration { ViewName = typeof(AttendanceStatusView) }._(x =>
                {
                    x.Command = "NEW";
                    x.Label = LabelConfiguration.TextAndIcon("Create New Attendance Status", "tw-icon-edit");
                    x.Launch = LaunchConfiguration.Window;
                    x.IgnoreParameters = new List<string> { "*" };
                });
            }
        }
        
        
        /// <summary>
        /// Mirror of ForTruancyRule for the attendance-status side: loads through
        /// GetByAttendanceStatusID and matches on AttendanceStatusID.
        /// </summary>
        public virtual StateConfiguration ForAttendanceStatus
        {
            get
            {
                return RunAdjustment(Grid)._(x =>
                {
                    x.Command = "FORATTENDANCESTATUS";
                    x.LayoutCommand = "FORATTENDANCESTATUSFORM";
                    x.Method = MethodConfiguration.MethodInvoke(typeof(TruancyRuleJoinAttendanceStatus.App), "GetByAttendanceStatusID");
                    x.OperatingOnTypeMatchPropertyName = "AttendanceStatusID";
                    var types = x.OperatingOnTypes ?? new List<Type>();
					if (!types.Contains(typeof(AttendanceStatus))) types.Add(typeof(AttendanceStatus));
					if (!types.Contains(typeof(TruancyRule))) types.Add(typeof(TruancyRule));
                });
            }
        }
        
        /// <summary>
        /// Mirror of ForTruancyRuleForm: drops the attendance status title column and routes New,
        /// Delete and double-click to the attendance-status-scoped members.
        /// </summary>
        public virtual LayoutConfiguration ForAttendanceStatusForm
        {
            get
            {
                return RunAdjustment(GridForm)._(x =>
                {
                    x.LayoutCommand = "FORATTENDANCESTATUSFORM";
                    x.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("AttendanceStatusTitle");
                        grid.ContextMenu.ChangeBy(c => c.PropertyName == "Delete", c =>
                        {
                            c.PropertyName = "DeleteForAttendanceStatus";
                            c.Title = "Remove";
                            return c;
                        });
                        grid.DoubleClickPropertyName = "EditForAttendanceStatusForm";
                        // As on the other side, the inserted entry is not named "Edit", so the
                        // retitling below skips it.
                        grid.ContextMenu.InsertAfter(c => c.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAttendanceStatusForm", Title = "Edit AttendanceStatus" });
                        grid.ContextMenu.ChangeBy(c => c.PropertyName == "Edit", c =>
                        {
                            c.Title = "Edit Relationship to AttendanceStatus";
                            return c;
                        });
                        return grid;
                    });
                    x.TopToolbar.ChangePropertyName("New", "NewForAttendanceStatus");
                    if (x.InitialSort == null) AdjustGridSort(x);
                    x.TopToolbar.InsertBefore(c => c.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAttendanceStatusForm"));
                    x.TopToolbar.ChangePropertyName("Delete", "DeleteForAttendanceStatus");
                    // Label replaces the whole LabelConfiguration, whereas the new forms set only
                    // Label.Text.
                    x.Label = LabelConfiguration.TextOnly("Belongs to Truancy Rules");
                    if (x.BottomToolbar != null)
                        x.BottomToolbar.RemoveBy("Tree");
                    x.FocusPropertyName = FirstFocusableField(x.Items);
                });
            }
        }

        [TemplateField]
        public string NewForAttendanceStatusTemplate{
            get
            {
                return @"<div class='tw-info-header'>Add Attendance Status <b>{{#with __view}}{{null}}{{/with}}</b> to Truancy Rule</div>";
            }
        }

        /// <summary>
        /// Scoped new state reached from ForAttendanceStatusForm's renamed New button; its
        /// LayoutCommand selects NewForAttendanceStatusForm.
        /// </summary>
        public virtual StateConfiguration NewForAttendanceStatus
        {
            get
            {
                return RunAdjustment(New)._(x =>
                {
                    x.Command = "NEWFORATTENDANCESTATUS";
                    x.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }

        /// <summary>
        /// Mirror of NewForTruancyRuleForm with the roles swapped: AttendanceStatusID is removed
        /// and the TruancyRuleID field is wrapped in the fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForAttendanceStatusForm
        {
            get
            {
                return RunAdjustment(NewForm)._(x =>
                {
                    var parameterMap = new ParameterMap("TruancyRuleID", "TruancyRuleTitle");

                    x.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                    x.Items.RemoveBy("AttendanceStatusID");
                    x.Label.Text = "Add Truancy Rule to Attendance Status";
                    x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAttendanceStatusTemplate"));
                    x.Items.ReplaceBy(
                        (f => f.PropertyName == "TruancyRuleID"),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Truancy Rule or create a new one..."),
                            Layout = FieldSetLayout.Fields,
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("TruancyRuleID").WithSize(SizeConfiguration.Anchor95),
                            }
                        }
                    );

                    x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    x.TopToolbar.SetEnter("SaveNewAndNew");
                    x.FocusPropertyName = FirstFocusableField(x.Items);
                });
            }
        }

        /// <summary>
        /// Inherits the mask from the overridden Delete, like DeleteForTruancyRule.
        /// </summary>
        public virtual ActionConfiguration DeleteForAttendanceStatus
        {
            get
            {
                return RunAdjustment(Delete)._(x =>
                {
                    x.Command = "DELETEFORATTENDANCESTATUS";
                    x.Label.Text = "Remove";
                });
            }
        }
        
        /// <summary>
        /// Edit link from the attendance-status side; it opens TruancyRuleView in a window and
        /// needs a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForAttendanceStatusForm
        {
            get
            {
                return new ViewLinkConfiguration { ViewName = typeof(TruancyRuleView) }._(x =>
                {
                    x.Command = "EDIT";
                    x.Label = LabelConfiguration.TextAndIcon("Edit Truancy Rule", "tw-icon-edit");
                    x.Launch = LaunchConfiguration.Window;
                    x.Selection = SelectionConfiguration.RequiredAndEnableOn();
                });
            }
        }

        /// <summary>
        /// Same shape as NewAttendanceStatusForTruancyRule, but it opens TruancyRuleView.
        /// </summary>
        public virtual ViewLinkConfiguration NewTruancyRuleForAttendanceStatus
        {
            get
            {
                return new ViewLinkConfiguration { ViewName = typeof(TruancyRuleView) }._(x =>
                {
                    x.Command = "NEW";
                    x.Label = LabelConfiguration.TextAndIcon("Create New Truancy Rule", "tw-icon-edit");
                    x.Launch = LaunchConfiguration.Window;
                    x.IgnoreParameters = new List<string> { "*" };
                });
            }
        }
        


        /// <summary>
        /// The three Guid columns are listed with width 0 and the two title columns with width 120,
        /// in this order.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return
            new FastColumnList
            {
                {"TruancyRuleJoinAttendanceStatusID", 0},
                {"TruancyRuleTitle", 120},
                {"TruancyRuleID", 0},
                {"AttendanceStatusTitle", 120},
                {"AttendanceStatusID", 0}
            };
        } }

		public override string GridLabelText
        {
            get
            {
                return "Truancy Rule Join Attendance Statuses";
            }
        }

		/// <summary>
		/// Grid rows start sorted by TruancyRuleTitle in ascending order; the scoped grid forms
		/// call AdjustGridSort only when their InitialSort is null.
		/// </summary>
		public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "TruancyRuleTitle", Direction = SortDirection.ASC };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return @"Edit  Attendance Status to Truancy Rule ";
            }
        }

        /// <summary>
        /// Shows both titles at the top of the edit form; they reach the form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Attendance Status :&nbsp;&nbsp;<b>{{AttendanceStatusTitle}}</b><br/><br/>Truancy Rule:&nbsp;&nbsp;<b>{{TruancyRuleTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when it is not null, otherwise from
        /// AdjustNewFormItems(NewFormFields). Both InsertAt(0) calls put their item first, so the
        /// header ends up first, followed by the button row. The two ID fields are then removed, so
        /// the link cannot be changed from the edit form, and the modifiable fieldset is appended
        /// last.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get { return (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields))._(x =>
        {
            x.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                new List<LayoutFieldConfiguration> { FieldConfiguration.Button("EditForAttendanceStatusForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                                                     FieldConfiguration.Button("EditForTruancyRuleForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                                   }));
            x.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
            x.RemoveBy("AttendanceStatusID");
            x.RemoveBy("TruancyRuleID");
            x.Add(GetModifiableFieldset("TruancyRuleJoinAttendanceStatusID"));
        }); } }

        /// <summary>
        /// Extends the new-form list, which holds only the key, with the audit fields and both
        /// titles. Each Contains check skips a name already present, so no entry is added twice.
        /// With the base list shown, the result has seven names in the order added.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get {
            var sourceArray = NewFormAdditionalDataFields;
            var list = sourceArray.ToList();
             if(!list.Contains("Created")) list.Add("Created");
             if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
             if(!list.Contains("Modified")) list.Add("Modified");
             if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
             if(!list.Contains("TruancyRuleTitle")) list.Add("TruancyRuleTitle");
             if(!list.Contains("AttendanceStatusTitle")) list.Add("AttendanceStatusTitle");
            sourceArray = list.ToArray();
            return sourceArray;
        } }

        public override string NewFormTitle
        {
            get
            {
                return @"Add  Attendance Status to Truancy Rule ";
            }
        }

        /// <summary>
        /// The new form asks for exactly the two foreign keys; the scoped new forms remove one of
        /// them and wrap the other in a fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto("TruancyRuleID"),
            FieldConfiguration.Auto("AttendanceStatusID")
        }; } }

        /// <summary>
        /// Only the key is sent as extra data on create; EditFormAdditionalDataFields builds its
        /// list on top of this one.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[]
        {
            "TruancyRuleJoinAttendanceStatusID"
        }; } }


        /// <summary>
        /// Delete is labelled "Remove" with a remove icon, in line with the "Remove" titles on the
        /// scoped delete actions.
        /// </summary>
        public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }
        /// <summary>
        /// Overrides the base delete to show "Removing..." while it runs; DeleteForTruancyRule and
        /// DeleteForAttendanceStatus are built from this property, so they share the mask.
        /// </summary>
        public override ActionConfiguration Delete { get { return base.Delete._(x =>
        {
            x.Mask = "Removing...";
        }); } }
    }
}
