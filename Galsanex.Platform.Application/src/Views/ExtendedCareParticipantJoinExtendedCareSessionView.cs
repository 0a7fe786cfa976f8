/*
 * Defines how the platform's generic create/read/update/delete screens show the records that link
 * an extended-care participant to an extended-care session. Almost every property builds a
 * configuration object (state, layout, action or view link) by starting from a base configuration
 * such as Grid, New, GridForm, NewForm or Delete, often passed through RunAdjustment. It then
 * overwrites names, toolbars and grid menus. Each state's LayoutCommand string must equal the
 * LayoutCommand that its layout property sets, and toolbar or menu entries refer to actions and
 * links in this class by property name. Several getters start from another getter's result, so
 * renaming a command, toolbar entry or property in one group can break the screens built on top of
 * it. The data-field properties at the end of the class supply the column, key, picklist and
 * default-value metadata that these layouts draw on.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.Linq;
    using System.Dynamic;
    using Galsanex.Common;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application;
    using Galsanex.Platform.Application.Data;

    /// <summary>
    /// The generic arguments tie this view to the ExtendedCareParticipantJoinExtendedCareSession
    /// entity, its Full and App variants, the tw_ExtendedCareParticipantJoinExtendedCareSession
    /// type and a Guid key. The App type is the one whose methods the filtered states below name in
    /// MethodInvoke calls.
    /// </summary>
    public class ExtendedCareParticipantJoinExtendedCareSessionView : CrudViewBaseSimple<ExtendedCareParticipantJoinExtendedCareSession,
        ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App, tw_ExtendedCareParticipantJoinExtendedCareSession, Guid>
    {
        #region Request Properties

        /// <summary>
        /// This is a display-only participant name that has no attributes linking it to a table.
        /// AdjustGridColumns inserts a column for it right after the participant title column.
        /// AdjustGridForm adds it to the grid's data fields and sorts the grid by it. The
        /// participant sub-view grid removes its column again.
        /// </summary>
        [NiceName("Participant")]
        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Firstname and Lastname are data fields that are not shown as items. Templates fill in
        /// their {{Firstname}} and {{Lastname}} placeholders, both in the new sub-view form label
        /// and in the edit-form header built by AdjustEditForm.
        /// </summary>
        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }
        #endregion

        #region Participant and Session Views

        /// <summary>
        /// This is the grid state for one participant's sessions. It starts from the adjusted Grid
        /// state and fetches rows through the App method GetByExtendedCareParticipantID, matching
        /// on ExtendedCareParticipantID. Its LayoutCommand must equal the one set in
        /// ForExtendedCareParticipantSubViewForm, or the state and layout are not paired. Except
        /// for the command names, it matches ForExtendedCareParticipant.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareParticipantSubView
        {
            get
            {
                var viewProps = base.RunAdjustment(this.Grid);
                viewProps.Command = "ForExtendedCareParticipantSubView";
                viewProps.LayoutCommand = "ForExtendedCareParticipantSubViewForm";
                viewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "GetByExtendedCareParticipantID");
                viewProps.OperatingOnTypeMatchPropertyName = "ExtendedCareParticipantID";

                // The Contains checks keep each of the two related types in the list at most once,
                // even when the base state already lists one of them. The same block appears in
                // every filtered state below.
                var operatingOnTypes = viewProps.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(ExtendedCareSession))) operatingOnTypes.Add(typeof(ExtendedCareSession));
                if (!operatingOnTypes.Contains(typeof(ExtendedCareParticipant))) operatingOnTypes.Add(typeof(ExtendedCareParticipant));
                return viewProps;
            }
        }
        /// <summary>
        /// This new-record state belongs to the participant sub-view. It shows only the add icon
        /// with no text, and creates the record through the App method NewForParticipant instead of
        /// the default new method. The sub-view form's toolbar reaches it because its "New" entry
        /// is renamed to this property's name.
        /// </summary>
        public StateConfiguration NewForExtendedCareParticipantSubView
        {
            get
            {
                var newViewProps = base.RunAdjustment(this.New);
                newViewProps.Command = "NewForExtendedCareParticipantSubView";
                newViewProps.LayoutCommand = "NewForExtendedCareParticipantSubViewForm";
                newViewProps.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                newViewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "NewForParticipant");
                return newViewProps;
            }
        }
        /// <summary>
        /// Reuses everything ForExtendedCareSession sets, including the GetByExtendedCareSessionID
        /// method and the session ID match. Only the two command names change, so this state must
        /// be paired with a layout whose LayoutCommand is "GridForSessionForm".
        /// </summary>
        public StateConfiguration GridForSession
        {
            get
            {
                var viewProps = this.ForExtendedCareSession;
                viewProps.Command = "GridForSession";
                viewProps.LayoutCommand = "GridForSessionForm";
                return viewProps;
            }
        }
        /// <summary>
        /// Built the same way as GridForSession, on top of ForExtendedCareSession. It pairs with
        /// the ForSessionForm layout, which changes the toolbar's New button so that it leads to
        /// NewForSession.
        /// </summary>
        public StateConfiguration ForSession
        {
            get
            {
                var viewProps = this.ForExtendedCareSession;
                viewProps.Command = "ForSession";
                viewProps.LayoutCommand = "ForSessionForm";
                return viewProps;
            }
        }
        /// <summary>
        /// Starts from NewForExtendedCareSession and keeps its settings. It then renames the
        /// commands so that the NewForSessionForm layout is used, and replaces the icon-only label
        /// with the text "New EC" plus the add icon.
        /// </summary>
        public StateConfiguration NewForSession
        {
            get
            {
                var newViewProps = this.NewForExtendedCareSession;
                newViewProps.Command = "NewForSession";
                newViewProps.LayoutCommand = "NewForSessionForm";
                newViewProps.Label = LabelConfiguration.TextAndIcon("New EC", "tw-icon-addnew");
                return newViewProps;
            }
        }
        /// <summary>
        /// Exposes the inherited SaveNewAndClose action under a new command name. NewForSessionForm
        /// puts this action first on its toolbar, in place of the save buttons it removes.
        /// </summary>
        public ActionConfiguration NewForSessionAction
        {
            get
            {
                var action = this.SaveNewAndClose;
                action.Command = "NewForSessionAction";
                return action;
            }
        }
        /// <summary>
        /// Returns the inherited save-and-close action but keeps the command name
        /// "SaveNewAndClose". As a result, this property and SaveNewAndClose trigger the same
        /// command.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseAdmin
        {
            get
            {
                var action = this.SaveNewAndClose;
                action.Command = "SaveNewAndClose";
                return action;
            }
        }
        /// <summary>
        /// This is the grid layout for the participant sub-view. It lists the sessions of one
        /// participant, starting with a session-title column. It also gives the
        /// participant-specific remove action and two edit paths: the inherited "Edit" for the join
        /// record itself, and "EditForExtendedCareParticipantForm", which opens the session view.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareParticipantSubViewForm
        {
            get
            {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "ForExtendedCareParticipantSubViewForm";
                // Sorts by session title. Since InitialSort is set here, the null check further
                // down does not call AdjustGridSort in this getter.
                layout.InitialSort = new SortBy { PropertyName = "ExtendedCareSessionTitle" };
                // Only the grid items of the layout are changed. The session title is inserted as
                // the first column at width 120, and both participant name columns are dropped,
                // because every row in this view belongs to the participant selected through
                // ExtendedCareParticipantID.
                layout.Items.ChangeBy(x => x is GridConfiguration, x =>
                {
                    var grid = x as GridConfiguration;
                    grid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("ExtendedCareSessionTitle", 120));
                    grid.ColumnSetup.RemoveBy("ExtendedCareParticipantTitle");
                    grid.ColumnSetup.RemoveBy("PersonTitle");
                    // Points the grid's Delete menu entry at DeleteForExtendedCareParticipant and
                    // shows it as "Remove". That action carries the command
                    // "DELETEFOREXTENDEDCAREPARTICIPANT" and the "Removing..." mask inherited from
                    // Delete.
                    grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Delete", x1 =>
                          {
                              x1.PropertyName = "DeleteForExtendedCareParticipant";
                              x1.Title = "Remove";
                              return x1;
                          });
                    // Unlike the generated For… layouts, which open the related view on
                    // double-click, this grid opens the join record's own Edit form.
                    grid.DoubleClickPropertyName = "Edit";
                    // The new "Edit Bridge" entry is placed after the entry whose PropertyName is
                    // "Edit". The change that follows only retitles that entry and keeps its
                    // PropertyName, so the lookup does not depend on which of the two steps runs
                    // first.
                    grid.ContextMenu.InsertAfter(x1 => x1.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForExtendedCareParticipantForm", Title = "Edit Bridge", IconClass = "tw-icon-wrench" });
                    grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Edit", x1 =>
                          {
                              x1.Title = "Edit Relationship to ExtendedCareSession";
                              return x1;
                          });
                    return grid;
                });
                // Makes the toolbar's New button start NewForExtendedCareParticipantSubView, so
                // that new rows are created through the App method NewForParticipant.
                layout.TopToolbar.ChangePropertyName("New","NewForExtendedCareParticipantSubView");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // Inserts the session edit link at toolbar index 2, that is, as the third item,
                // counted after the New rename above.
                layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("EditForExtendedCareParticipantForm"));
                layout.TopToolbar.ChangePropertyName("Delete","DeleteForExtendedCareParticipant");
                layout.Label = LabelConfiguration.TextOnly("Using this Extended Care Participant");
                // Some base layouts have no bottom toolbar, so the Tree button is removed only
                // when a bottom toolbar exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first field that FirstFocusableField finds among the items as
                // they are after all the changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// This is the form for registering the participant of the sub-view for a session. It adds
        /// Firstname and Lastname as data fields so that the label template can show the name. It
        /// removes the participant and form-instance pickers from the items, leaving the session
        /// picker as the main choice.
        /// </summary>
        public LayoutConfiguration NewForExtendedCareParticipantSubViewForm
        {
            get
            {
                var layout = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("Title", "ExtendedCareSessionTitle");
                layout.DataFields.Add("Firstname");
                layout.DataFields.Add("Lastname");
                layout.LayoutCommand = "NewForExtendedCareParticipantSubViewForm";
                layout.Items.RemoveBy("ExtendedCareParticipantID");
                layout.Items.RemoveBy("MultiPartFormInstanceID");
                // The {{Firstname}} and {{Lastname}} placeholders are filled from the two data
                // fields added above. If either field is removed from DataFields, the label loses
                // that part of the name.
                layout.Label.Text = "Register {{Firstname}} {{Lastname}} for Extended Care Session";
                // Wraps the session picker in a horizontal fieldset with a search-or-create
                // caption. The fieldset holds the same ExtendedCareSessionID field, sized with
                // SizeConfiguration.Anchor95.
                layout.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSessionID", new FieldSetConfiguration{
                  Label = LabelConfiguration.TextOnly("Find an existing Session or create a new one...")
                  ,Layout = FieldSetLayout.Horizontal
                  ,Items = new List<LayoutFieldConfiguration>{
                      FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
                  }
                }
                );
                // The base save-and-continue button becomes "SaveNewAndNew", and Enter is bound to
                // it, so pressing Enter saves the record and opens a new blank form.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Starts from the full ForExtendedCareSessionForm layout. That getter renames the
        /// toolbar's New entry to "NewForExtendedCareSession", which is the entry removed here; if
        /// that rename changes, the removal here finds nothing. NewForSession is then placed first
        /// on the toolbar.
        /// </summary>
        public LayoutConfiguration ForSessionForm
        {
            get
            {
                var layout = this.ForExtendedCareSessionForm;
                layout.LayoutCommand = "ForSessionForm";
                layout.TopToolbar.RemoveBy("NewForExtendedCareSession");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForSession"));
                return layout;
            }
        }
        /// <summary>
        /// Starts from NewForExtendedCareSessionForm and changes its save buttons.
        /// NewForSessionAction goes first, and the two default save buttons are removed.
        /// "SaveNewAndNew" exists here only because the base getter renamed "SaveNewAndContinue" to
        /// that name.
        /// </summary>
        public LayoutConfiguration NewForSessionForm
        {
            get
            {
                var layout = this.NewForExtendedCareSessionForm;
                layout.LayoutCommand = "NewForSessionForm";
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForSessionAction"));
                layout.TopToolbar.RemoveBy("SaveNewAndClose");
                layout.TopToolbar.RemoveBy("SaveNewAndNew");
                layout.Items.RemoveBy("MultiPartFormInstanceID");
                return layout;
            }
        }

        #endregion

        #region Adjustments

        /// <summary>
        /// The input is the column list built from GridColumns. PersonTitle is inserted at width
        /// 120 right after the participant title, and four columns are then set to width 0 while
        /// staying in the setup. For example, participant title 120 becomes participant title 0,
        /// followed by PersonTitle 120. Each call works on the list returned by the call before it.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns
                .InsertAfter(x => x.PropertyName == "ExtendedCareParticipantTitle", GridColumnConfiguration.Simple("PersonTitle", 120))
                .ChangeWidth("ExtendedCareParticipantTitle", 0)
                .ChangeWidth("ExtendedCareSessionTitle", 0)
                .ChangeWidth("MultiPartFormInstanceTitle", 0)
                .ChangeWidth("PreferredExtendedCareSessionGroupID", 0);
        }

        /// <summary>
        /// Adds the three name fields to the grid's data fields so that the PersonTitle column and
        /// the templates have values. The grid is then sorted ascending by PersonTitle instead of
        /// by the participant title that GridInitialSort names.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("Firstname");
            layout.DataFields.Add("Lastname");
            layout.DataFields.Add("PersonTitle");
            layout.InitialSort = new SortBy { PropertyName = "PersonTitle", Direction = SortDirection.Ascending };
            return layout;
        }

        /// <summary>
        /// Replaces the edit form's data fields and items entirely, so nothing the base layout
        /// added to them survives.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The participant and session IDs and the session title stay in the data list even
            // though they have no editable item. The header template needs Firstname, Lastname and
            // ExtendedCareSessionTitle.
            layout.DataFields = new List<string>
            {
                "ExtendedCareParticipantJoinExtendedCareSessionID",
                "ExtendedCareParticipantID",
                "Firstname",
                "Lastname",
                "ExtendedCareSessionID",
                "ExtendedCareSessionTitle",
                "PreferredExtendedCareSessionGroupID",
                "Notes",
                "IsApproved"
            };
            // After the read-only header come three editable fields: preferred group, notes and
            // the approval checkbox. The fieldset that GetModifiableFieldset builds for the
            // primary key comes last.
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("<h3>{{Firstname}} {{Lastname}} registered for {{ExtendedCareSessionTitle}}</h3>")
                ,FieldConfiguration.Auto("PreferredExtendedCareSessionGroupID")
                ,FieldConfiguration.Auto("Notes")
                ,FieldConfiguration.CheckBox("IsApproved")
                ,GetModifiableFieldset("ExtendedCareParticipantJoinExtendedCareSessionID")
            };
            return layout;
        }

        #endregion

        #region DataFields

        /// <summary>
        /// This Guid key identifies the join record itself. It is required, hidden and disabled,
        /// and its value for new records comes from NewValue.SpecialValue.Empty.
        /// NewFormAdditionalDataFields carries it as a data field without any visible item.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NiceName("Extended Care Participant Join Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Empty)]
        [Hidden]
        [Disabled]
        public virtual Guid ExtendedCareParticipantJoinExtendedCareSessionID { get; set; }

        /// <summary>
        /// The participant is chosen from a drop-down of ExtendedCareParticipantPickList. Unlike
        /// the other foreign keys, its ForeignKey attribute passes null as the second argument. The
        /// name to display comes through ExtendedCareParticipantTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareParticipant.ExtendedCareParticipantPickList), Mode = PicklistMode.DropDownList)]
        [ForeignKey(typeof(ExtendedCareParticipant), null, "ExtendedCareParticipantTitle", "Extended Care Participant")]
        [IsRequired]
        [NiceName("Extended Care Participant")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExtendedCareParticipantID { get; set; }
        /// <summary>
        /// This title field gives the grid and the edit header a readable participant name, because
        /// the ID is only a Guid. The grid column for it is kept at width 0 by AdjustGridColumns.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Participant")]
        public string ExtendedCareParticipantTitle { get; set; }

        /// <summary>
        /// The session drop-down uses ExtendedCareSessionNewPickList. Its title column, "Title",
        /// feeds ExtendedCareSessionTitle, which the sub-view grid, the edit header and the sort
        /// all use.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionNewPickList), Mode = PicklistMode.DropDownList)]
        [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExtendedCareSessionID { get; set; }
        /// <summary>
        /// Session title, listed in EditFormAdditionalDataFields so that the HeaderForEdit template
        /// can show it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Session")]
        public string ExtendedCareSessionTitle { get; set; }

        /// <summary>
        /// This field is optional because its type is Guid? and it has no IsRequired.
        /// DynamicPropertyName ties the drop-down of ExtendedCareSessionGroupInSessionPickList to
        /// the value of ExtendedCareSessionID.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSessionGroupInSessionPickList), Mode = PicklistMode.DropDownList, DynamicPropertyName = "ExtendedCareSessionID")]
        [ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "PreferredExtendedCareSessionGroupTitle", "Preferred Session Group")]
        [NiceName("Preferred Session Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? PreferredExtendedCareSessionGroupID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Preferred Session Group")]
        public string PreferredExtendedCareSessionGroupTitle { get; set; }

        /// <summary>
        /// This optional link is shown through the instance's Description column, which feeds
        /// MultiPartFormInstanceTitle. Most of the new forms in this view remove its picker.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.DropDownList)]
        [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Multi Part Form Instance")]
        [NiceName("Multi Part Form Instance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MultiPartFormInstanceID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi Part Form Instance")]
        public string MultiPartFormInstanceTitle { get; set; }

        /// <summary>
        /// The text area holds up to 2000 characters. It can be searched and starts out with the
        /// NewValue("") default.
        /// </summary>
        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(2000)]
        [NewValue("")]
        [Searchable]
        [IsTextArea]
        public virtual string Notes { get; set; }

        /// <summary>
        /// New records start out approved because of NewValue(true). The values display as "Yes",
        /// "No" or "unknown".
        /// </summary>
        [IsRequired]
        [NiceName("Is Approved")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsApproved { get; set; }

        /// <summary>
        /// This audit timestamp is required and disabled. New records receive the CreateDate
        /// special value, and Modified below starts from the same special value.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CreateDate)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy and ModifiedBy are nullable and have no new-value attribute. They become data
        /// fields only through EditFormAdditionalDataFields.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.CreateDate)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region Views

        #region ForExtendedCareSessionGroup
        /// <summary>
        /// Each "For…" group from here on follows one pattern. There is a filtered grid state with
        /// its layout, a template header, a new state with its form, a renamed delete action, and
        /// two links that open other views. This group filters rows through
        /// GetByPreferredExtendedCareSessionGroupID on PreferredExtendedCareSessionGroupID. Its
        /// upper-case command names must match those in the layout getters.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSessionGroup
        {
            get
            {
                var viewProps = base.RunAdjustment(this.Grid);
                viewProps.Command = "FOREXTENDEDCARESESSIONGROUP";
                viewProps.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
                viewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "GetByPreferredExtendedCareSessionGroupID");
                viewProps.OperatingOnTypeMatchPropertyName = "PreferredExtendedCareSessionGroupID";

                var operatingOnTypes = viewProps.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(ExtendedCareSession))) operatingOnTypes.Add(typeof(ExtendedCareSession));
                if (!operatingOnTypes.Contains(typeof(ExtendedCareParticipant))) operatingOnTypes.Add(typeof(ExtendedCareParticipant));
                return viewProps;
            }
        }
        /// <summary>
        /// The grid drops the group-title column and renames Delete to this group's remove action.
        /// A double-click or the added menu entry opens EditForExtendedCareSessionGroupForm, which
        /// points at ExtendedCareParticipantView.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareSessionGroupForm
        {
            get
            {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
                layout.Items.ChangeBy(x => x is GridConfiguration, x =>
                                      {  
                        var grid = x as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("PreferredExtendedCareSessionGroupTitle");
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Delete", x1 => 
                              {
                                  x1.PropertyName = "DeleteForExtendedCareSessionGroup";
                                  x1.Title = "Remove";
                                  return x1;
                              });
                        grid.DoubleClickPropertyName = "EditForExtendedCareSessionGroupForm";
                        grid.ContextMenu.InsertAfter(x1 => x1.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForExtendedCareSessionGroupForm", Title = "Edit ExtendedCareSession" });
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Edit", x1 => 
                              {
                                  x1.Title = "Edit Relationship to ExtendedCareSession";
                                  return x1;
                              });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New","NewForExtendedCareSessionGroup");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // Unlike the sub-view layout, which inserts at a fixed index, this places the link
                // in front of whichever toolbar entry has the PropertyName "Edit".
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForExtendedCareSessionGroupForm"));
                layout.TopToolbar.ChangePropertyName("Delete","DeleteForExtendedCareSessionGroup");
                layout.Label = LabelConfiguration.TextOnly("Extended Care Participant Join Extended Care Sessions");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #region TEMPLATE - NewForExtendedCareSessionGroupTemplate
        /// <summary>
        /// The Handlebars-style block reads Title from the __view object, so the header shows the
        /// Title value of the current parent view.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareSessionGroupTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session to Extended Care Participant <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        #endregion
        /// <summary>
        /// Starts from the adjusted New state with an icon-only label. Its LayoutCommand selects
        /// NewForExtendedCareSessionGroupForm.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSessionGroup
        {
            get
            {
                var newViewProps = base.RunAdjustment(this.New);
                newViewProps.Command = "NEWFOREXTENDEDCARESESSIONGROUP";
                newViewProps.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
                newViewProps.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newViewProps;
            }
        }
        /// <summary>
        /// Removes the preferred-group picker from the items and places the header template first.
        /// It then wraps the primary-key field in a search-or-create fieldset and binds Enter to
        /// the renamed SaveNewAndNew button.
        /// </summary>
        public virtual LayoutConfiguration NewForExtendedCareSessionGroupForm
        {
            get
            {
                var layout = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("ExtendedCareParticipantJoinExtendedCareSessionTitle", "ExtendedCareParticipantJoinExtendedCareSessionTitle");
                layout.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
                layout.Items.RemoveBy("PreferredExtendedCareSessionGroupID");
                layout.Label.Text = "Add Extended Care Session to Extended Care Participant";
                layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForExtendedCareSessionGroupTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareParticipantJoinExtendedCareSessionID", new FieldSetConfiguration{
                  Label = LabelConfiguration.TextOnly("Find an existing Extended Care Participant Join Extended Care Session or create a new one...")
                  ,Layout = FieldSetLayout.Horizontal
                  ,Items = new List<LayoutFieldConfiguration>{
                      FieldConfiguration.Auto("ExtendedCareParticipantJoinExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
                  }
                }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Because this.Delete is the override at the end of this class, this action also gets the
        /// "Removing..." mask. It then receives its own command name and the "Remove" label text.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSessionGroup
        {
            get 
            {
                var newViewProps = base.RunAdjustment(this.Delete);
                newViewProps.Command = "DELETEFOREXTENDEDCARESESSIONGROUP";
                newViewProps.Label.Text = "Remove";
                return newViewProps;
            }
        }
        /// <summary>
        /// Opens ExtendedCareParticipantView with the "EDIT" command in a window. A selected row is
        /// required, and the link is enabled only when a row is selected.
        /// </summary>
        public virtual ViewLinkConfiguration EditForExtendedCareSessionGroupForm
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareParticipantView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
             }
        }
        /// <summary>
        /// Opens ExtendedCareSessionGroupView with the "NEW" command in a window. The '*' entry in
        /// IgnoreParameters lists every parameter as ignored, and unlike the edit links this link
        /// needs no selection.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareParticipantForExtendedCareSessionGroup
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareSessionGroupView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> {"*"};
                return viewLink;
             }
        }
        #endregion
        
        #region ForMultiPartFormInstance
        /// <summary>
        /// Same pattern as the session-group group. Rows are fetched through
        /// GetByMultiPartFormInstanceID and matched on MultiPartFormInstanceID, and the commands
        /// pair with ForMultiPartFormInstanceForm.
        /// </summary>
        public virtual StateConfiguration ForMultiPartFormInstance
        {
            get
            {
                var viewProps = base.RunAdjustment(this.Grid);
                viewProps.Command = "FORMULTIPARTFORMINSTANCE";
                viewProps.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                viewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "GetByMultiPartFormInstanceID");
                viewProps.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";

                var operatingOnTypes = viewProps.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(ExtendedCareSession))) operatingOnTypes.Add(typeof(ExtendedCareSession));
                if (!operatingOnTypes.Contains(typeof(ExtendedCareParticipant))) operatingOnTypes.Add(typeof(ExtendedCareParticipant));
                return viewProps;
            }
        }
        /// <summary>
        /// The grid drops the form-instance title column, uses the DeleteForMultiPartFormInstance
        /// action, and opens EditForMultiPartFormInstanceForm on double-click or from the menu.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
            get
            {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                layout.Items.ChangeBy(x => x is GridConfiguration, x =>
                                      {  
                        var grid = x as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Delete", x1 => 
                              {
                                  x1.PropertyName = "DeleteForMultiPartFormInstance";
                                  x1.Title = "Remove";
                                  return x1;
                              });
                        grid.DoubleClickPropertyName = "EditForMultiPartFormInstanceForm";
                        grid.ContextMenu.InsertAfter(x1 => x1.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForMultiPartFormInstanceForm", Title = "Edit ExtendedCareSession" });
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Edit", x1 => 
                              {
                                  x1.Title = "Edit Relationship to ExtendedCareSession";
                                  return x1;
                              });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New","NewForMultiPartFormInstance");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForMultiPartFormInstanceForm"));
                layout.TopToolbar.ChangePropertyName("Delete","DeleteForMultiPartFormInstance");
                layout.Label = LabelConfiguration.TextOnly("Extended Care Participant Join Extended Care Sessions");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #region TEMPLATE - NewForMultiPartFormInstanceTemplate
        /// <summary>
        /// Shows the Description value of the __view object, which matches the Description column
        /// named in the form-instance ForeignKey attribute.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormInstanceTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session to Extended Care Participant <b>{{#with __view}}{{Description}}{{/with}}</b></div>";
            }
        }
        #endregion
        public virtual StateConfiguration NewForMultiPartFormInstance
        {
            get
            {
                var newViewProps = base.RunAdjustment(this.New);
                newViewProps.Command = "NEWFORMULTIPARTFORMINSTANCE";
                newViewProps.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                newViewProps.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newViewProps;
            }
        }
        /// <summary>
        /// Removes the form-instance picker, places the template header first, and wraps the
        /// primary-key field in a horizontal fieldset. It uses the same SaveNewAndNew rename and
        /// Enter binding as the other new forms.
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
            get
            {
                var layout = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("ExtendedCareParticipantJoinExtendedCareSessionTitle", "ExtendedCareParticipantJoinExtendedCareSessionTitle");
                layout.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                layout.Items.RemoveBy("MultiPartFormInstanceID");
                layout.Label.Text = "Add Extended Care Session to Extended Care Participant";
                layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareParticipantJoinExtendedCareSessionID", new FieldSetConfiguration{
                  Label = LabelConfiguration.TextOnly("Find an existing Extended Care Participant Join Extended Care Session or create a new one...")
                  ,Layout = FieldSetLayout.Horizontal
                  ,Items = new List<LayoutFieldConfiguration>{
                      FieldConfiguration.Auto("ExtendedCareParticipantJoinExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
                  }
                }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Gets the "Removing..." mask from the Delete override. It has its own command and label
        /// so that the form-instance grid's menu and toolbar can point at it.
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
            get 
            {
                var newViewProps = base.RunAdjustment(this.Delete);
                newViewProps.Command = "DELETEFORMULTIPARTFORMINSTANCE";
                newViewProps.Label.Text = "Remove";
                return newViewProps;
            }
        }
        /// <summary>
        /// Edits the participant of the selected row in ExtendedCareParticipantView, in a window,
        /// and needs a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForMultiPartFormInstanceForm
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareParticipantView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
             }
        }
        /// <summary>
        /// Opens MultiPartFormInstanceView with the "NEW" command in a window, with '*' listed in
        /// IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareParticipantForMultiPartFormInstance
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(MultiPartFormInstanceView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> {"*"};
                return viewLink;
             }
        }
        #endregion
        
        #region ForExtendedCareSession
        /// <summary>
        /// This grid state filters by ExtendedCareSessionID through GetByExtendedCareSessionID.
        /// GridForSession and ForSession start from this getter, so changes to the method or match
        /// property here also affect them.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSession
        {
            get
            {
                var viewProps = base.RunAdjustment(this.Grid);
                viewProps.Command = "FOREXTENDEDCARESESSION";
                viewProps.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                viewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "GetByExtendedCareSessionID");
                viewProps.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";

                var operatingOnTypes = viewProps.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(ExtendedCareSession))) operatingOnTypes.Add(typeof(ExtendedCareSession));
                if (!operatingOnTypes.Contains(typeof(ExtendedCareParticipant))) operatingOnTypes.Add(typeof(ExtendedCareParticipant));
                return viewProps;
            }
        }
        /// <summary>
        /// This is the grid of participants registered for one session. The session-title column is
        /// removed, and a double-click opens the participant through
        /// EditForExtendedCareSessionForm. ForSessionForm starts from this layout and expects a
        /// toolbar entry named "NewForExtendedCareSession" that it can remove.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareSessionForm
        {
            get
            {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                layout.Items.ChangeBy(x => x is GridConfiguration, x =>
                                      {  
                        var grid = x as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ExtendedCareSessionTitle");
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Delete", x1 => 
                              {
                                  x1.PropertyName = "DeleteForExtendedCareSession";
                                  x1.Title = "Remove";
                                  return x1;
                              });
                        grid.DoubleClickPropertyName = "EditForExtendedCareSessionForm";
                        grid.ContextMenu.InsertAfter(x1 => x1.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForExtendedCareSessionForm", Title = "Edit ExtendedCareSession" });
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Edit", x1 => 
                              {
                                  x1.Title = "Edit Relationship to ExtendedCareSession";
                                  return x1;
                              });
                    return grid;
                });
                // ForSessionForm removes the toolbar entry by this exact name, so the two names
                // must stay the same.
                layout.TopToolbar.ChangePropertyName("New","NewForExtendedCareSession");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForExtendedCareSessionForm"));
                layout.TopToolbar.ChangePropertyName("Delete","DeleteForExtendedCareSession");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Extended Care Participants");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #region TEMPLATE - NewForExtendedCareSessionTemplate
        /// <summary>
        /// The __view Title is placed in the middle of the sentence, naming the session to which a
        /// participant is being added.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareSessionTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session <b>{{#with __view}}{{Title}}{{/with}}</b> to Extended Care Participant</div>";
            }
        }
        #endregion
        /// <summary>
        /// Icon-only new state for the session grid. NewForSession starts from it and replaces the
        /// label and command names.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSession
        {
            get
            {
                var newViewProps = base.RunAdjustment(this.New);
                newViewProps.Command = "NEWFOREXTENDEDCARESESSION";
                newViewProps.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                newViewProps.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newViewProps;
            }
        }
        /// <summary>
        /// The session is the fixed side here, so its picker is removed and the participant picker
        /// is wrapped in a search-or-create fieldset. NewForSessionForm starts from this layout and
        /// depends on the SaveNewAndNew rename made below.
        /// </summary>
        public virtual LayoutConfiguration NewForExtendedCareSessionForm
        {
            get
            {
                var layout = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("ExtendedCareParticipantTitle", "ExtendedCareParticipantTitle");
                layout.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                layout.Items.RemoveBy("ExtendedCareSessionID");
                layout.Label.Text = "Add Extended Care Participant to Extended Care Session";
                layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareParticipantID", new FieldSetConfiguration{
                  Label = LabelConfiguration.TextOnly("Find an existing Extended Care Participant or create a new one...")
                  ,Layout = FieldSetLayout.Horizontal
                  ,Items = new List<LayoutFieldConfiguration>{
                      FieldConfiguration.Auto("ExtendedCareParticipantID").WithSize(SizeConfiguration.Anchor95)
                  }
                }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// The session grid's remove action. It gets the mask from the Delete override and then its
        /// own command and "Remove" text.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSession
        {
            get 
            {
                var newViewProps = base.RunAdjustment(this.Delete);
                newViewProps.Command = "DELETEFOREXTENDEDCARESESSION";
                newViewProps.Label.Text = "Remove";
                return newViewProps;
            }
        }
        /// <summary>
        /// Opens ExtendedCareParticipantView for the selected row. EditFormFields also shows it as
        /// a button that selects the first row automatically.
        /// </summary>
        public virtual ViewLinkConfiguration EditForExtendedCareSessionForm
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareParticipantView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
             }
        }
        /// <summary>
        /// Opens ExtendedCareSessionView with the "NEW" command in a window, listing '*' in
        /// IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareParticipantForExtendedCareSession
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareSessionView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Extended Care Participant", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> {"*"};
                return viewLink;
             }
        }
        #endregion
        
        #region ForExtendedCareParticipant
        /// <summary>
        /// Same filter as ForExtendedCareParticipantSubView, through GetByExtendedCareParticipantID
        /// on ExtendedCareParticipantID, but with upper-case command names that pair with
        /// ForExtendedCareParticipantForm.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareParticipant
        {
            get
            {
                var viewProps = base.RunAdjustment(this.Grid);
                viewProps.Command = "FOREXTENDEDCAREPARTICIPANT";
                viewProps.LayoutCommand = "FOREXTENDEDCAREPARTICIPANTFORM";
                viewProps.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), "GetByExtendedCareParticipantID");
                viewProps.OperatingOnTypeMatchPropertyName = "ExtendedCareParticipantID";

                var operatingOnTypes = viewProps.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(ExtendedCareSession))) operatingOnTypes.Add(typeof(ExtendedCareSession));
                if (!operatingOnTypes.Contains(typeof(ExtendedCareParticipant))) operatingOnTypes.Add(typeof(ExtendedCareParticipant));
                return viewProps;
            }
        }
        /// <summary>
        /// The participant-title column is removed, because the rows share one participant. Both a
        /// double-click and the added menu entry use EditForExtendedCareParticipantForm, which
        /// opens ExtendedCareSessionView.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareParticipantForm
        {
            get
            {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FOREXTENDEDCAREPARTICIPANTFORM";
                layout.Items.ChangeBy(x => x is GridConfiguration, x =>
                                      {  
                        var grid = x as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ExtendedCareParticipantTitle");
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Delete", x1 => 
                              {
                                  x1.PropertyName = "DeleteForExtendedCareParticipant";
                                  x1.Title = "Remove";
                                  return x1;
                              });
                        grid.DoubleClickPropertyName = "EditForExtendedCareParticipantForm";
                        grid.ContextMenu.InsertAfter(x1 => x1.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForExtendedCareParticipantForm", Title = "Edit ExtendedCareSession" });
                        grid.ContextMenu.ChangeBy(x1 => x1.PropertyName == "Edit", x1 => 
                              {
                                  x1.Title = "Edit Relationship to ExtendedCareSession";
                                  return x1;
                              });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New","NewForExtendedCareParticipant");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForExtendedCareParticipantForm"));
                layout.TopToolbar.ChangePropertyName("Delete","DeleteForExtendedCareParticipant");
                layout.Label = LabelConfiguration.TextOnly("Using this Extended Care Participant");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #region TEMPLATE - NewForExtendedCareParticipantTemplate
        /// <summary>
        /// This template uses {{null}} inside the __view block where the other templates name a
        /// title field.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareParticipantTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session to Extended Care Participant <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }
        #endregion
        public virtual StateConfiguration NewForExtendedCareParticipant
        {
            get
            {
                var newViewProps = base.RunAdjustment(this.New);
                newViewProps.Command = "NEWFOREXTENDEDCAREPARTICIPANT";
                newViewProps.LayoutCommand = "NEWFOREXTENDEDCAREPARTICIPANTFORM";
                newViewProps.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newViewProps;
            }
        }
        /// <summary>
        /// The participant is the fixed side here, so its picker is removed and the session picker
        /// is wrapped in a search-or-create fieldset below the template header.
        /// </summary>
        public virtual LayoutConfiguration NewForExtendedCareParticipantForm
        {
            get
            {
                var layout = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("Title", "ExtendedCareSessionTitle");
                layout.LayoutCommand = "NEWFOREXTENDEDCAREPARTICIPANTFORM";
                layout.Items.RemoveBy("ExtendedCareParticipantID");
                layout.Label.Text = "Add Extended Care Session to Extended Care Participant";
                layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForExtendedCareParticipantTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSessionID", new FieldSetConfiguration{
                  Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session or create a new one...")
                  ,Layout = FieldSetLayout.Horizontal
                  ,Items = new List<LayoutFieldConfiguration>{
                      FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
                  }
                }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// The remove action for both participant grids, the generated one and the sub-view. Both
        /// rename their Delete entries to this property.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareParticipant
        {
            get 
            {
                var newViewProps = base.RunAdjustment(this.Delete);
                newViewProps.Command = "DELETEFOREXTENDEDCAREPARTICIPANT";
                newViewProps.Label.Text = "Remove";
                return newViewProps;
            }
        }
        /// <summary>
        /// Points at ExtendedCareSessionView, not at the participant view, so "edit" here edits the
        /// session of the selected row. The sub-view toolbar, its "Edit Bridge" menu entry and an
        /// EditFormFields button all use this link.
        /// </summary>
        public virtual ViewLinkConfiguration EditForExtendedCareParticipantForm
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareSessionView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Extended Care Session", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
             }
        }
        /// <summary>
        /// Opens ExtendedCareParticipantView with the "NEW" command in a window, listing '*' in
        /// IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareSessionForExtendedCareParticipant
        {
             get
             {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ExtendedCareParticipantView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Extended Care Session", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> {"*"};
                return viewLink;
             }
        }
        #endregion

        #endregion

        #region Grid Configuration

        /// <summary>
        /// This is the full column list before AdjustGridColumns runs. Each title column has width
        /// 120, the ID columns are added with no width, and IsApproved has width 90, giving eleven
        /// columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("ExtendedCareParticipantJoinExtendedCareSessionID");
                columns.Add("ExtendedCareParticipantTitle", 120);
                columns.Add("ExtendedCareParticipantID");
                columns.Add("ExtendedCareSessionTitle", 120);
                columns.Add("ExtendedCareSessionID");
                columns.Add("PreferredExtendedCareSessionGroupTitle", 120);
                columns.Add("PreferredExtendedCareSessionGroupID");
                columns.Add("MultiPartFormInstanceTitle", 120);
                columns.Add("MultiPartFormInstanceID");
                columns.Add("Notes", 120);
                columns.Add("IsApproved", 90);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Extended Care Participant Join Extended Care Sessions";
            }
        }

        /// <summary>
        /// This ascending participant-title sort is the default for the grid. AdjustGridForm sets
        /// its own PersonTitle sort on the grid form layout.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "ExtendedCareParticipantTitle", Direction = SortDirection.Ascending };
            }
        }

        #endregion

        #region Edit Form Configuration

        public override string EditFormTitle
        {
            get
            {
                return "Edit  Extended Care Session to Extended Care Participant ";
            }
        }

        #region TEMPLATE - HeaderForEdit
        /// <summary>
        /// Shows the session and participant titles above the edit form. Both titles are loaded as
        /// data because EditFormAdditionalDataFields adds them.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>" +
                    "Extended Care Session :&nbsp;&nbsp;<b>{{ExtendedCareSessionTitle}}</b>"+
                    "<br/><br/>" +
                    "Extended Care Participant:&nbsp;&nbsp;<b>{{ExtendedCareParticipantTitle}}</b>"+
                    "</div>";
            }
        }
        #endregion

        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, and otherwise from NewFormFields after
        /// AdjustNewFormItems. Both inserts go to index 0, so the header ends up above the button
        /// row. If the adjustment leaves the six new-form fields as they are, the result has eight
        /// items: header, buttons, preferred group, form instance, notes, approval, and the
        /// modifiable fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                // This row holds the two edit links as buttons, a participant edit and a session
                // edit. Each requires a selection and selects the first row automatically.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(size: SizeConfiguration.Anchor95AndHeight(70), items: new List<LayoutFieldConfiguration>{   FieldConfiguration.Button("EditForExtendedCareSessionForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                                                        ,FieldConfiguration.Button("EditForExtendedCareParticipantForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())}
                                                                ));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The two foreign-key pickers are removed, because the header and the two buttons
                // show and edit those records instead.
                fields.RemoveBy("ExtendedCareSessionID");
                fields.RemoveBy("ExtendedCareParticipantID");
                fields.Add(GetModifiableFieldset("ExtendedCareParticipantJoinExtendedCareSessionID"));
                return fields;
            }
        }
        /// <summary>
        /// Starts from the new form's data fields and appends the audit fields and the four title
        /// fields. The Contains checks keep the list free of duplicates. With the current
        /// single-entry new-form list, the result has nine names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = this.NewFormAdditionalDataFields;
                var fieldList = fields.ToList();
                if (!fieldList.Contains("Created")) fieldList.Add("Created");
                if (!fieldList.Contains("CreatedBy")) fieldList.Add("CreatedBy");
                if (!fieldList.Contains("Modified")) fieldList.Add("Modified");
                if (!fieldList.Contains("ModifiedBy")) fieldList.Add("ModifiedBy");
                if (!fieldList.Contains("ExtendedCareParticipantTitle")) fieldList.Add("ExtendedCareParticipantTitle");
                if (!fieldList.Contains("ExtendedCareSessionTitle")) fieldList.Add("ExtendedCareSessionTitle");
                if (!fieldList.Contains("PreferredExtendedCareSessionGroupTitle")) fieldList.Add("PreferredExtendedCareSessionGroupTitle");
                if (!fieldList.Contains("MultiPartFormInstanceTitle")) fieldList.Add("MultiPartFormInstanceTitle");
                return  fieldList.ToArray();
            }
        }

        #endregion

        #region New Form Configuration

        public override string NewFormTitle
        {
            get
            {
                return "Add  Extended Care Session to Extended Care Participant ";
            }
        }

        /// <summary>
        /// The new form shows one field per foreign key, then notes and approval. It has no
        /// primary-key item, because that key travels as an additional data field.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ExtendedCareParticipantID")
                    ,FieldConfiguration.Auto("ExtendedCareSessionID")
                    ,FieldConfiguration.Auto("PreferredExtendedCareSessionGroupID")
                    ,FieldConfiguration.Auto("MultiPartFormInstanceID")
                    ,FieldConfiguration.Auto("Notes")
                    ,FieldConfiguration.Auto("IsApproved")
                };
            }
        }
        /// <summary>
        /// Keeps the join record's key in the form data even though no item shows it.
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] {"ExtendedCareParticipantJoinExtendedCareSessionID"};
            }
        }

        #endregion

        #region Delete Configuration

        /// <summary>
        /// Gives the delete action the "Remove" text and a remove icon, matching the "Remove"
        /// titles that the grid menus use.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Every per-parent delete action above starts from this.Delete, so each of them shows the
        /// "Removing..." mask while it runs.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }

        #endregion
    }
}
