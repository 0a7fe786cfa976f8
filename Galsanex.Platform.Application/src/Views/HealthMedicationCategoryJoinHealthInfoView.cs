/*
 * Defines the admin view for records that tie a medication category to a health info record, with
 * an optional link to a health condition, plus the medication details such as name, type, form,
 * dates and refrigeration. The outer view builds grids, new and edit forms, and three families of
 * scoped states, one for each parent key (HealthConditionJoinHealthInfoID, HealthInfoID,
 * HealthMedicationCategoryID). Each family pairs a state, whose Command and LayoutCommand strings
 * must match its form's LayoutCommand, with new, delete and edit-link members. The nested NiceView
 * subclass derives from the outer view and changes those members for a portal-style screen: it
 * adds a wrapper that shows either a "no medications" prompt or the list, a file upload and
 * download, and it sets SecureWith to null on its states and actions.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Binds the CRUD base to the HealthMedicationCategoryJoinHealthInfo entity, its Full and App
    /// types, the tw_ data class and a Guid key. The public properties marked DataField act as the
    /// view's field model, and the StateConfiguration, LayoutConfiguration, ActionConfiguration and
    /// ViewLinkConfiguration properties are the members that layouts and toolbars refer to by
    /// property-name strings. Renaming any of those properties breaks each string that names it,
    /// for example "EditForHealthInfoForm" in EditFormFields.
    /// </summary>
    public class HealthMedicationCategoryJoinHealthInfoView : CrudViewBaseSimple<HealthMedicationCategoryJoinHealthInfo, HealthMedicationCategoryJoinHealthInfo.Full,HealthMedicationCategoryJoinHealthInfo.App, Data.tw_HealthMedicationCategoryJoinHealthInfo, System.Guid>
    {
        #region Overrides


        /// <summary>
        /// Extra data field with no database column of its own in this class; the edit and
        /// new-for-health-info forms add it to DataFields so the "{{PersonTitle}}" placeholder in
        /// their labels can be filled.
        /// </summary>
        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Rebuilds the edit layout so it uses the same body as the new form, while keeping the
        /// tabs that the base edit layout already had.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Both names are registered as data fields so their values travel with the form even
            // when no visible input shows them; PersonTitle feeds the label on the next step.
            layout.DataFields.Add("PersonTitle");
            layout.DataFields.Add("HealthMedicationCategoryID");

            layout.Label = LabelConfiguration.TextOnly("Medication for {{PersonTitle}}");
            // Removes any tab that embeds this same view type, so the edit form doesn't show a
            // copy of itself inside its own tabs.
            layout.Items.RemoveTab(typeof(HealthMedicationCategoryJoinHealthInfoView));
            // The remaining tabs are captured before Items is replaced two lines below; reversing
            // this order would lose them, because the replacement list from NewForm has none.
            var firsttabs = layout.Items.GetFirstTabs();
            // RunAdjustment(NewForm) produces the new-form layout, whose Items come from
            // AdjustNewForm, so the edit and new forms share one field arrangement.
            var layoutnew = RunAdjustment(NewForm);
            layout.Items = layoutnew.Items;
            // Appends the saved tabs after the new-form fields, which places them below the data
            // entry rows.
            layout.Items.Add(firsttabs);
            return layout;
        }

        /// <summary>
        /// Replaces the whole item list with a fixed arrangement: five horizontal rows of two
        /// fields each, then Frequency, Instructions, Warnings and SideEffects on rows of their
        /// own. HealthInfoID doesn't appear in this list, so forms built from it don't show that
        /// field. Any field added to the entity must be added here as well to appear on the new and
        /// edit forms.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "HealthMedicationCategoryID", "HealthConditionJoinHealthInfoID"}),
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "MedicationName","Type"}),
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "PrescribedDate","ExpirationDate"}),
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "Form","Refridgerate"}),
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "Verified","Active"}),
                FieldConfiguration.Auto("Frequency"),
                FieldConfiguration.Auto("Instructions"),
                FieldConfiguration.Auto("Warnings"),
                FieldConfiguration.Auto("SideEffects"),
            };
            // The incoming layout object is changed in place and returned, so its label, toolbars
            // and data fields from the caller stay as they were.
            return layout;
        }

        /// <summary>
        /// Points the New state at the App type's NewWithPersonIntact method and gives it a "New"
        /// label with the add icon; no property or attribute in this class refers to it by name.
        /// </summary>
        public StateConfiguration ChangeNewForHealthInfo(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryJoinHealthInfo.App), "NewWithPersonIntact");
            state.Label = LabelConfiguration.TextAndIcon("New", "garmevio-icon-addnew");
            return state;
        }
        /// <summary>
        /// Adds PersonTitle so the label can show the person, then takes its items from the new
        /// form so this form matches AdjustNewForm's arrangement.
        /// </summary>
        public LayoutConfiguration ChangeNewForHealthInfoForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("PersonTitle");
            layout.Items = RunAdjustment(NewForm).Items;
            layout.Label = LabelConfiguration.TextOnly("Add Medication for {{PersonTitle}}");
            return layout;
        }
        /// <summary>
        /// Removes the toolbar item named "EditForHealthInfoForm" and makes double-clicking a row
        /// in the first grid run "Edit" instead of the edit link to the category view.
        /// </summary>
        public LayoutConfiguration ChangeForHealthInfoForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("EditForHealthInfoForm");
            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "Edit";
            return layout;
        }

        /// <summary>
        /// Reports the entity's system class id, which the Documents subview in EditFormFields maps
        /// to ParentSystemClassID so documents attach to this record type.
        /// </summary>
        [DataField()]
        public int SystemClassID
        {
            get
            {
                // A fresh entity instance is created on every read only to query its class id; no
                // state from the current record is used.
                var item = new HealthMedicationCategoryJoinHealthInfo();
                return item.GetSystemClassId();
            }
            // The empty setter lets the form binder assign a value without error; any incoming
            // value is dropped and the getter always recomputes.
            set { }
        }

        #endregion


        #region Datafields

        /// <summary>
        /// Unique identifier.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NextPrimaryKeyValue)]
        [IsRequired()]
        [NiceName("Health Medication Category Join Health Info")]
        [Sortable()]
        [DataField()]
        [Disabled]
        [Hidden]
        [DoNotEncode]
        public virtual Guid HealthMedicationCategoryJoinHealthInfoID { get; set; }

        /// <summary>
        /// Foreign key to Health Medication Category.
        /// </summary>
        [ForeignKey(typeof(HealthMedicationCategory), "Title", "HealthMedicationCategoryTitle", "Category")]
        [PicklistField(PicklistName = typeof(HealthMedicationCategory.HealthMedicationCategoryPickList), Mode = PicklistMode.Remote)]
        [IsRequired()]
        [NiceName("Category")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        public virtual Guid HealthMedicationCategoryID { get; set; }

        /// <summary>
        /// A friendly informational name for Health Medication Category.
        /// </summary>
        [NiceName("Category")]
        [DataField()]
        [Sortable()]
        [Searchable]
        public string HealthMedicationCategoryTitle { get; set; }

        /// <summary>
        /// Foreign key to Health Info.
        /// </summary>
        [ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Remote)]
        [IsRequired()]
        [NiceName("Health Info")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        public virtual Guid HealthInfoID { get; set; }

        /// <summary>
        /// A friendly informational name for Health Info.
        /// </summary>
        [NiceName("Health Info")]
        [DataField()]
        [Sortable()]
        [Searchable]
        public string HealthInfoTitle { get; set; }

        /// <summary>
        /// Foreign key to Health Condition Join Health Info.
        /// </summary>
        [ForeignKey(typeof(HealthConditionJoinHealthInfo), null, "HealthConditionJoinHealthInfoTitle", "Taken For")]
        [PicklistField(PicklistName = typeof(HealthConditionJoinHealthInfoForPersonPickList), Mode = PicklistMode.Remote)]
        [NiceName("Taken For")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        public virtual Nullable<Guid> HealthConditionJoinHealthInfoID { get; set; }
        
        /// <summary>
        /// A friendly informational name for Health Condition Join Health Info.
        /// </summary>
        [NiceName("Taken For")]
        [DataField()]
        [Sortable()]
        [Searchable]
        public string HealthConditionJoinHealthInfoTitle { get; set; }

        /// <summary>
        /// The medication's name.
        /// </summary>
        [IsRequired()]
        [NiceName("Medication")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable()]
        [NewValue("")]
        public virtual String MedicationName { get; set; }

        /// <summary>
        /// The type or category of medication. Can be picklist or arbitrary user input.
        /// </summary>
        [IsRequired()]
        [NiceName("Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        [HealthMedicationTypePickList()]
        public virtual String Type { get; set; }

        /// <summary>
        /// The form or structure of the medication. Can be picklist or arbitrary user text.
        /// </summary>
        [NiceName("Form")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        [HealthMedicationFormPickList()]
        public virtual String Form { get; set; }

        /// <summary>
        /// The Verified or not. This is a freeform text that can be either date or arbitrary user input.
        /// </summary>
        [NiceName("Verified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        [ManagedDate]
        public virtual String Verified { get; set; }

        /// <summary>
        /// Any medication instructions.
        /// </summary>
        [NiceName("Instructions")]
        [DataField()]
        [DoNotEncode]
        [Searchable()]
        [NewValue("")]
        [IsTextArea]
        public virtual String Instructions { get; set; }

        /// <summary>
        /// The frequency in which the medication is to be taken.
        /// </summary>
        [NiceName("Frequency")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable()]
        [NewValue("")]
        public virtual String Frequency { get; set; }

        /// <summary>
        /// Any warnings that apply to taking the medication.
        /// </summary>
        [NiceName("Warnings")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable()]
        [NewValue("")]
        [IsTextArea]
        public virtual String Warnings { get; set; }

        /// <summary>
        /// Any side effects that might occur with taking the medication.
        /// </summary>
        [NiceName("Side Effects")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable()]
        [NewValue("")]
        [IsTextArea]
        public virtual String SideEffects { get; set; }

        /// <summary>
        /// The date the medication was prescribed.
        /// </summary>
        [NiceName("Prescribed Date")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        [ManagedDate]
        public virtual String PrescribedDate { get; set; }

        /// <summary>
        /// The medication expiration date.
        /// </summary>
        [NiceName("Expiration Date")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        [ManagedDate]
        public virtual String ExpirationDate { get; set; }

        /// <summary>
        /// Indicates whether to refrigerate the medication.
        /// </summary>
        [IsRequired()]
        [NiceName("Refrigerate")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual Boolean Refridgerate { get; set; }

        /// <summary>
        /// Indicates whether the record is Active and ready to be used. Or not.
        /// </summary>
        [IsRequired()]
        [NiceName("Active")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [BoolDisplay("<span class='garmevio-active'>Active</span>", "<span class='garmevio-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual Boolean Active { get; set; }

        /// <summary>
        /// Time the record was created.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.RecordCreationTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// User who created the record.
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled()]
        public virtual Nullable<Guid> CreatedBy { get; set; }

        /// <summary>
        /// Time the record was modified.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.RecordCreationTime)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// User who modified the record.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled()]
        public virtual Nullable<Guid> ModifiedBy { get; set; }

        #endregion

        #region ForHealthConditionJoinHealthInfo

        /// <summary>
        /// Grid state for the rows belonging to one HealthConditionJoinHealthInfo record; its
        /// LayoutCommand must stay equal to the LayoutCommand set in
        /// ForHealthConditionJoinHealthInfoForm.
        /// </summary>
        public virtual StateConfiguration ForHealthConditionJoinHealthInfo
        {
            get
            {
                // Starts from the adjusted standard Grid state so columns, sort and toolbars from
                // the base carry over, then overrides the command, layout and data method.
                var state = RunAdjustment(Grid);
                state.Command = "FORHEALTHCONDITIONJOINHEALTHINFO";
                state.LayoutCommand = "FORHEALTHCONDITIONJOINHEALTHINFOFORM";
                // Rows come from the App type's GetByHealthConditionJoinHealthInfoID, and
                // OperatingOnTypeMatchPropertyName names the field the parent's key is matched
                // against.
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryJoinHealthInfo.App), "GetByHealthConditionJoinHealthInfoID");
                state.OperatingOnTypeMatchPropertyName = "HealthConditionJoinHealthInfoID";
                // The Contains checks keep HealthInfo and HealthMedicationCategory from being
                // listed twice when the adjusted Grid state already has them.
                var ootype = state.OperatingOnTypes ?? new List<Type>();
                if (!ootype.Contains(typeof(HealthInfo))) ootype.Add(typeof(HealthInfo));
                if (!ootype.Contains(typeof(HealthMedicationCategory))) ootype.Add(typeof(HealthMedicationCategory));
                return state;
            }
        }

        /// <summary>
        /// Grid form used inside a HealthConditionJoinHealthInfo record; it renames the generic
        /// actions to their relation-scoped versions and hides the column that would repeat the
        /// fixed parent.
        /// </summary>
        public virtual LayoutConfiguration ForHealthConditionJoinHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORHEALTHCONDITIONJOINHEALTHINFOFORM";
                // ChangeBy applies the lambda to every grid item in the layout and substitutes
                // whatever the lambda returns.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The parent condition is fixed for this grid, so its title column would show
                    // the same value on every row.
                    grid.ColumnSetup.RemoveBy("HealthConditionJoinHealthInfoTitle");
                    // The context menu's Delete is rerouted to
                    // DeleteForHealthConditionJoinHealthInfo, which shows as "Remove" to match the
                    // relation-scoped delete action.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForHealthConditionJoinHealthInfo";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForHealthConditionJoinHealthInfoForm";
                    // The new menu item is placed after "Edit" before the next step retitles
                    // "Edit"; the retitle matches only the exact name "Edit", so it leaves this
                    // inserted item's title alone.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForHealthConditionJoinHealthInfoForm",
                        Title = "Edit HealthInfo"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });
                    return grid;
                });
                // Renaming the toolbar's New makes it open the scoped new state, whose form drops
                // the condition field that the parent already supplies.
                layout.TopToolbar.ChangePropertyName("New", "NewForHealthConditionJoinHealthInfo");
                // AdjustGridSort runs only when the layout has no initial sort, so a sort already
                // set upstream is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForHealthConditionJoinHealthInfoForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthConditionJoinHealthInfo");
                layout.Label = LabelConfiguration.TextOnly("Health Medication Category Join Health Infos");
                // BottomToolbar can be null, so the check avoids a null dereference when removing
                // the "Tree" item.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first field that FirstFocusableField finds in the adjusted
                // items, so it follows any reordering above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header markup placed at the top of NewForHealthConditionJoinHealthInfoForm through a
        /// TemplateField that names this property; the text inside the bold tag renders through the
        /// __view context.
        /// </summary>
        [TemplateField]
        public string NewForHealthConditionJoinHealthInfoTemplate
        {
            get
            {
                return "<div class='garmevio-info-header'>Add Health Info to Health Medication Category <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New state used from the condition-scoped grid; its Command and LayoutCommand must match
        /// the strings used in NewForHealthConditionJoinHealthInfoForm.
        /// </summary>
        public virtual StateConfiguration NewForHealthConditionJoinHealthInfo
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORHEALTHCONDITIONJOINHEALTHINFO";
                state.LayoutCommand = "NEWFORHEALTHCONDITIONJOINHEALTHINFOFORM";
                // A null text leaves only the add icon on the button.
                state.Label = LabelConfiguration.TextAndIcon(null, "garmevio-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form for adding a row from a condition's context; the condition key field is taken
        /// out because the parent supplies that value.
        /// </summary>
        public virtual LayoutConfiguration NewForHealthConditionJoinHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                
                layout.LayoutCommand = "NEWFORHEALTHCONDITIONJOINHEALTHINFOFORM";
                layout.Items.RemoveBy("HealthConditionJoinHealthInfoID");
                layout.Label.Text = "Add Health Info to Health Medication Category";
                // Inserting at index 0 puts the template header above every other field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthConditionJoinHealthInfoTemplate"));
                // The replacement only takes effect if an item named
                // HealthMedicationCategoryJoinHealthInfoID is in the list; it wraps that field in
                // an anchored field set at 95 percent width.
                layout.Items.ReplaceBy(x => x.PropertyName == "HealthMedicationCategoryJoinHealthInfoID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Health Medication Category Join Health Info or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items =  new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("HealthMedicationCategoryJoinHealthInfoID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Renames the save-and-continue action to SaveNewAndNew and binds Enter to it, so
                // pressing Enter saves and opens a blank form for the next entry.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Scoped delete built from this view's Delete, so it keeps the "Removing..." mask set
        /// there, with its own command and a "Remove" label.
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthConditionJoinHealthInfo
        {
            get
            {
                var act = RunAdjustment(Delete);
                act.Command = "DELETEFORHEALTHCONDITIONJOINHEALTHINFO";
                act.Label.Text = "Remove";
                return act;
            }
        }

        /// <summary>
        /// Link that opens HealthMedicationCategoryView in EDIT mode in a window;
        /// RequiredAndEnableOn means it needs a selected row before it can run.
        /// </summary>
        public virtual ViewLinkConfiguration EditForHealthConditionJoinHealthInfoForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthMedicationCategoryView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Health Medication Category", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Link that opens HealthConditionJoinHealthInfoView in NEW mode in a window;
        /// IgnoreParameters with "*" keeps the current context values from being passed to the
        /// opened view.
        /// </summary>
        public virtual ViewLinkConfiguration NewHealthMedicationCategoryForHealthConditionJoinHealthInfo
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthConditionJoinHealthInfoView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Health Medication Category", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        #endregion
        #region ForHealthInfo

        /// <summary>
        /// Grid state for the rows belonging to one HealthInfo record; the rows come from
        /// GetByHealthInfoID, and NiceView's wrapper calls that same method to set HasMeds.
        /// </summary>
        public virtual StateConfiguration ForHealthInfo
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORHEALTHINFO";
                state.LayoutCommand = "FORHEALTHINFOFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryJoinHealthInfo.App), "GetByHealthInfoID");
                state.OperatingOnTypeMatchPropertyName = "HealthInfoID";
                var ootype = state.OperatingOnTypes ?? new List<Type>();
                if (!ootype.Contains(typeof(HealthInfo))) ootype.Add(typeof(HealthInfo));
                if (!ootype.Contains(typeof(HealthMedicationCategory))) ootype.Add(typeof(HealthMedicationCategory));
                return state;
            }
        }

        /// <summary>
        /// Grid form used inside a HealthInfo record; it follows the same steps as the
        /// condition-scoped form, but with the HealthInfo names and commands.
        /// </summary>
        public virtual LayoutConfiguration ForHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORHEALTHINFOFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // HealthInfoTitle is fixed by the parent record, so its column is removed from
                    // this grid.
                    grid.ColumnSetup.RemoveBy("HealthInfoTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForHealthInfo";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens EditForHealthInfoForm, which edits the linked
                    // medication category in its own window and not this join row.
                    grid.DoubleClickPropertyName = "EditForHealthInfoForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForHealthInfoForm",
                        Title = "Edit HealthInfo"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });
                    return grid;
                });
                // The toolbar's New is rerouted to NewForHealthInfo, whose form removes
                // HealthInfoID and NiceView shows as its add button.
                layout.TopToolbar.ChangePropertyName("New", "NewForHealthInfo");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForHealthInfoForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthInfo");
                // This label is replaced by null in NiceView.ForHealthInfoForm, so it shows only
                // in the outer view.
                layout.Label = LabelConfiguration.TextOnly("Belongs to Health Medication Categories");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header for NewForHealthInfoForm; inside the __view context it prints
        /// HealthInsuranceCompany, which is also the display field named in HealthInfoID's
        /// ForeignKey attribute.
        /// </summary>
        [TemplateField]
        public string NewForHealthInfoTemplate
        {
            get
            {
                return "<div class='garmevio-info-header'>Add Health Info <b>{{#with __view}}{{HealthInsuranceCompany}}{{/with}}</b> to Health Medication Category</div>";
            }
        }
        /// <summary>
        /// New state started from a HealthInfo context; NiceView overrides it to clear SecureWith.
        /// </summary>
        public virtual StateConfiguration NewForHealthInfo
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORHEALTHINFO";
                state.LayoutCommand = "NEWFORHEALTHINFOFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "garmevio-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form for adding a medication to a health info record: HealthInfoID is removed since
        /// the parent supplies it, and HealthMedicationCategoryID is wrapped in a "find or create"
        /// field set.
        /// </summary>
        public virtual LayoutConfiguration NewForHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                
                layout.LayoutCommand = "NEWFORHEALTHINFOFORM";
                // RemoveBy by name does nothing if the field is absent, as it is with the
                // AdjustNewForm arrangement, which never lists HealthInfoID.
                layout.Items.RemoveBy("HealthInfoID");
                layout.Label.Text = "Add Health Medication Category to Health Info";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthInfoTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "HealthMedicationCategoryID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Health Medication Category or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items =  new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("HealthMedicationCategoryID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Same Enter binding as the other scoped new forms; NiceView later removes
                // SaveNewAndNew from this toolbar, which leaves Enter bound to a name that is no
                // longer on it.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Scoped delete with command DELETEFORHEALTHINFO; it inherits the mask from this view's
        /// Delete override.
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthInfo
        {
            get
            {
                var act = RunAdjustment(Delete);
                act.Command = "DELETEFORHEALTHINFO";
                act.Label.Text = "Remove";
                return act;
            }
        }

        /// <summary>
        /// Opens the selected row's medication category in HealthMedicationCategoryView for
        /// editing; a row must be selected before it can run.
        /// </summary>
        public virtual ViewLinkConfiguration EditForHealthInfoForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthMedicationCategoryView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Health Medication Category", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens HealthInfoView in NEW mode in a window, and the "*" entry drops all context
        /// parameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewHealthMedicationCategoryForHealthInfo
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthInfoView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Health Medication Category", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        #endregion
        #region ForHealthMedicationCategory

        /// <summary>
        /// Grid state for the rows belonging to one medication category, loaded with
        /// GetByHealthMedicationCategoryID and matched on HealthMedicationCategoryID.
        /// </summary>
        public virtual StateConfiguration ForHealthMedicationCategory
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORHEALTHMEDICATIONCATEGORY";
                state.LayoutCommand = "FORHEALTHMEDICATIONCATEGORYFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryJoinHealthInfo.App), "GetByHealthMedicationCategoryID");
                state.OperatingOnTypeMatchPropertyName = "HealthMedicationCategoryID";
                var ootype = state.OperatingOnTypes ?? new List<Type>();
                if (!ootype.Contains(typeof(HealthInfo))) ootype.Add(typeof(HealthInfo));
                if (!ootype.Contains(typeof(HealthMedicationCategory))) ootype.Add(typeof(HealthMedicationCategory));
                return state;
            }
        }

        /// <summary>
        /// Grid form shown inside a medication category; here the edit link targets HealthInfoView
        /// because the category side is the fixed parent.
        /// </summary>
        public virtual LayoutConfiguration ForHealthMedicationCategoryForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORHEALTHMEDICATIONCATEGORYFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The category title column is removed because every row shares the parent
                    // category.
                    grid.ColumnSetup.RemoveBy("HealthMedicationCategoryTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForHealthMedicationCategory";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-click opens EditForHealthMedicationCategoryForm, which edits the
                    // linked health info record in a window.
                    grid.DoubleClickPropertyName = "EditForHealthMedicationCategoryForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForHealthMedicationCategoryForm",
                        Title = "Edit HealthInfo"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForHealthMedicationCategory");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForHealthMedicationCategoryForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthMedicationCategory");
                // Label text that shows above the grid when it is embedded in a category record.
                layout.Label = LabelConfiguration.TextOnly("Using this Health Medication Category");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header for NewForHealthMedicationCategoryForm, rendering Title from the __view context
        /// inside the bold tag.
        /// </summary>
        [TemplateField]
        public string NewForHealthMedicationCategoryTemplate
        {
            get
            {
                return "<div class='garmevio-info-header'>Add Health Info to Health Medication Category <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New state used from the category-scoped grid; its LayoutCommand must equal the one set
        /// in NewForHealthMedicationCategoryForm.
        /// </summary>
        public virtual StateConfiguration NewForHealthMedicationCategory
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORHEALTHMEDICATIONCATEGORY";
                state.LayoutCommand = "NEWFORHEALTHMEDICATIONCATEGORYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "garmevio-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New form in a category context: the category field is removed and HealthInfoID is
        /// wrapped in a "find or create" field set.
        /// </summary>
        public virtual LayoutConfiguration NewForHealthMedicationCategoryForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                
                layout.LayoutCommand = "NEWFORHEALTHMEDICATIONCATEGORYFORM";
                // The category is supplied by the parent, so its picker is taken off the form.
                layout.Items.RemoveBy("HealthMedicationCategoryID");
                layout.Label.Text = "Add Health Info to Health Medication Category";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthMedicationCategoryTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "HealthInfoID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Health Info or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items =  new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("HealthInfoID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Scoped delete with command DELETEFORHEALTHMEDICATIONCATEGORY and the "Remove" label.
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthMedicationCategory
        {
            get
            {
                var act = RunAdjustment(Delete);
                act.Command = "DELETEFORHEALTHMEDICATIONCATEGORY";
                act.Label.Text = "Remove";
                return act;
            }
        }

        /// <summary>
        /// Opens HealthInfoView in EDIT mode for the selected row's health info;
        /// RequiredAndEnableOn ties it to a selection.
        /// </summary>
        public virtual ViewLinkConfiguration EditForHealthMedicationCategoryForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthInfoView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Health Info", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens HealthMedicationCategoryView in NEW mode in a window without passing context
        /// parameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewHealthInfoForHealthMedicationCategory
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthMedicationCategoryView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Health Info", "garmevio-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        #endregion

        #region Overrides for CrudViewBaseSimple
        /// <summary>
        /// Column list for the standard grid: 0 is the width for each key column, 120 for text
        /// columns, 108 for Refridgerate and 54 for Active. The scoped grid forms start from this
        /// list and then remove the parent's title column.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                {
                    { "HealthMedicationCategoryJoinHealthInfoID", 0 },
                    { "HealthMedicationCategoryTitle", 120 },
                    { "HealthMedicationCategoryID", 0 },
                    { "HealthInfoTitle", 120 },
                    { "HealthInfoID", 0 },
                    { "HealthConditionJoinHealthInfoTitle", 120 },
                    { "HealthConditionJoinHealthInfoID", 0 },
                    { "MedicationName", 120 },
                    { "Type", 120 },
                    { "Form", 120 },
                    { "Verified", 120 },
                    { "Instructions", 120 },
                    { "Frequency", 120 },
                    { "Warnings", 120 },
                    { "SideEffects", 120 },
                    { "PrescribedDate", 120 },
                    { "ExpirationDate", 120 },
                    { "Refridgerate", 108 },
                    { "Active", 54 },
                };
            }
        }

        /// <summary>
        /// Grid label text; the condition-scoped grid form sets the same text again on its own
        /// label.
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Health Medication Category Join Health Infos";
            }
        }

        /// <summary>
        /// The grid sorts by category title ascending by default; the scoped forms call
        /// AdjustGridSort only when no initial sort is present.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "HealthMedicationCategoryTitle",
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Adds an "By Active Status" picklist filter on the Active field, 120 wide, right after
        /// the first spacer in the base toolbar.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            // InsertAfter places the filter after the item matching the spacer test; NiceView's
            // ForHealthInfoForm later removes spacers and picklists, so this filter doesn't show
            // there.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Spacer, ToolbarItemConfiguration.Picklist(
                    typeof(ActiveColumnFilter), "Active", PrimitiveType.Text, "By Active Status", width: 120
            ));
            return toolbar;
        }

        #region Overrides for CrudViewBase

        /// <summary>
        /// The doubled space and the trailing space in this title are kept as written.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Health Info to Health Medication Category ";
            }
        }

        /// <summary>
        /// Read-only header for the edit form that shows the linked health info and category
        /// titles; EditFormAdditionalDataFields adds both title fields so the placeholders have
        /// values.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>"
                     + "Health Info :&nbsp;&nbsp;<b>{{HealthInfoTitle}}</b>"
                     + "<br/>"
                     + "<br/>"
                     + "Health Medication Category:&nbsp;&nbsp;<b>{{HealthMedicationCategoryTitle}}</b>"
                     + "</div>";
            }
        }


        /// <summary>
        /// Builds the edit form from the new-form items: a header, two edit-link buttons, the
        /// remaining fields, then a tab strip with documents and the modification tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when set; otherwise NewFormFields passes through
                // AdjustNewFormItems, so edit and new forms start from the same field list.
                var formitems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The button row goes in at index 0 first and the header goes in at index 0 after
                // it, so the final order is header, buttons, then fields.
                formitems.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForHealthInfoForm")
                        .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForHealthMedicationCategoryForm")
                        .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                formitems.InsertAt(0,FieldConfiguration.TemplateField("HeaderForEdit"));
                // Both keys are removed as editable fields because the header shows their titles
                // and the buttons open the linked records for editing.
                formitems.RemoveBy("HealthInfoID");
                formitems.RemoveBy("HealthMedicationCategoryID");
                // The tab strip is 400 high; NiceView.EditForm removes every TabConfiguration, so
                // neither the documents subview nor the modifiable tab shows there.
                formitems.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT")
                            .WithMap(new string[]
                            {
                                "HealthMedicationCategoryJoinHealthInfoID", "ParentID",
                                "SystemClassID", "ParentSystemClassID"
                            }),
                        GetModifiableTab("HealthMedicationCategoryJoinHealthInfoID")
                    }
                });
                return formitems;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and adds audit and title fields, skipping any
        /// already present. For example, the three new-form entries plus seven additions give ten
        /// names with no duplicates.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var items = NewFormAdditionalDataFields;
                var list = items.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("HealthMedicationCategoryTitle")) list.Add("HealthMedicationCategoryTitle");
                if (!list.Contains("HealthInfoTitle")) list.Add("HealthInfoTitle");
                if (!list.Contains("HealthConditionJoinHealthInfoTitle")) list.Add("HealthConditionJoinHealthInfoTitle");
                // The list is converted back to an array because the property's type is string[].
                items = list.ToArray();
                return items;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add  Health Info to Health Medication Category ";
            }
        }


        /// <summary>
        /// Default field order for the new form: the three keys first, then the medication details,
        /// flags last.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("HealthMedicationCategoryID")
                    ,FieldConfiguration.Auto("HealthInfoID")
                    ,FieldConfiguration.Auto("HealthConditionJoinHealthInfoID")

                    ,FieldConfiguration.Auto("MedicationName")
                    ,FieldConfiguration.Auto("Type")
                    ,FieldConfiguration.Auto("Form")
                    ,FieldConfiguration.Auto("Verified")
                    ,FieldConfiguration.Auto("Instructions")
                    ,FieldConfiguration.Auto("Frequency")
                    ,FieldConfiguration.Auto("Warnings")
                    ,FieldConfiguration.Auto("SideEffects")
                    ,FieldConfiguration.Auto("PrescribedDate")
                    ,FieldConfiguration.Auto("ExpirationDate")
                    ,FieldConfiguration.Auto("Refridgerate")
                    ,FieldConfiguration.Auto("Active")
                };
            }
        }
        /// <summary>
        /// Fields carried with the new form without an input of their own: the record key,
        /// ParentView and SystemClassID.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    "HealthMedicationCategoryJoinHealthInfoID",
                    "ParentView", "SystemClassID"
                };
            }
        }

        /// <summary>
        /// Label and icon used for delete; the scoped delete actions set their label text to
        /// "Remove" as well.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "garmevio-icon-remove");
            }
        }
        /// <summary>
        /// Adds a "Removing..." mask to the base delete; every scoped delete above and NiceView's
        /// Delete build on this getter, so all of them show the mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var delete = base.Delete;
                delete.Mask = "Removing...";
                return delete;
            }
        }

        #endregion


        #endregion



        #region Subclasses

        /// <summary>
        /// Portal-facing version of the view: it trims forms, adds upload, download and a wrapper
        /// that switches on HasMeds, and clears SecureWith on the states and actions it overrides.
        /// </summary>
        public class NiceView : HealthMedicationCategoryJoinHealthInfoView
        {
            #region Overrides

            /// <summary>
            /// Holds the uploaded file from the FileUpload field that NewForm adds when the portal
            /// upload setting is on.
            /// </summary>
            [DataField()]
            public System.Web.HttpPostedFile VerificationDocument { get; set; }
            /// <summary>
            /// Drives the Download button's visibility on the edit form; the button shows only
            /// while HasFile equals true.
            /// </summary>
            [DataField()]
            public bool HasFile { get; set; }
            /// <summary>
            /// Set by the ForHealthInfoWrapper method and read by the wrapper form's data-aware
            /// items to choose between the prompt and the list.
            /// </summary>
            [DataField()]
            public bool HasMeds { get; set; }


            #region ForHealthInfoWrapper and Form

            /// <summary>
            /// Entry state for the wrapper: it doesn't load rows itself but computes HasMeds for
            /// the health info in the parameters.
            /// </summary>
            public StateConfiguration ForHealthInfoWrapper
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "FORHEALTHINFOWRAPPER",
                        LayoutCommand = "FORHEALTHINFOWRAPPERFORM",
                        OperatingOnTypes = new List<Type> { typeof(HealthMedicationCategoryJoinHealthInfo) },
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // HasMeds defaults to false, so a missing or null HealthInfoID shows
                            // the "No Medications" prompt and not the list.
                            bool hasmeds = false;
                            var healthinfo = p.GetValueOr<Guid?>("HealthInfoID", null);
                            if (healthinfo.HasValue)
                            {
                                // A null result and an empty list are treated the same; for
                                // example, 0 rows gives false and 2 rows gives true.
                                var hmcs = HealthMedicationCategoryJoinHealthInfo.App.GetByHealthInfoID(healthinfo.Value);
                                hasmeds = hmcs != null && hmcs.Count > 0;
                            }
                            // The flag is written back into the same parameter dictionary, which
                            // is returned as the form's data.
                            p["HasMeds"] = hasmeds;
                            return p;
                        })
                    };
                }
            }

            /// <summary>
            /// Wrapper layout with two data-aware parts, driven by HasMeds: an add button with a
            /// prompt when it is false, and the embedded FORHEALTHINFO grid when it is true.
            /// </summary>
            public LayoutConfiguration ForHealthInfoWrapperForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORHEALTHINFOWRAPPERFORM",
                        DataFields = new List<string> { "HealthInfoID", "HasMeds" },
                        NoBreadcrumbs = true,
                        ListenForDataChanges = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                            {
                                FieldConfiguration.Button("NewForHealthInfo").Flex(2),
                                FieldConfiguration.TemplateField("<h6>No Medications listed.  Please add any that apply.</h6>").Flex(10)
                            }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasMeds", Type = DataAwareChangeTypeEnum.FieldValueEquals, Value = false }),
                            SubviewConfiguration.Simple("null", typeof(NiceView), "FORHEALTHINFO")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasMeds", Type = DataAwareChangeTypeEnum.FieldValueEquals, Value = true })
                                .WithCssClass("garmevio-view-no-min")
                    }
                    };
                }
            }

            #endregion

            /// <summary>
            /// Portal new form: Verified is removed, breadcrumbs are off, and an upload field set
            /// is added only when the client setting allows uploads.
            /// </summary>
            public override LayoutConfiguration NewForm
            {
                get
                {
                    var layout = base.NewForm;
                    layout.Items.RemoveBy("Verified");
                    layout.NoBreadcrumbs = true;
                    // The client setting is read on every build of the form, so changing it
                    // affects the next form build.
                    if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.HealthMedicationAllowUploadInPortal>.GetValue())
                    {
                        // VerificationDocument is added to DataFields so the posted file reaches
                        // the property of the same name.
                        layout.DataFields.Add("VerificationDocument");
                        layout.Items.Add(new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Upload Verification Document"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.FileUpload("VerificationDocument")
                            }
                        });

                    }
                    return layout;
                }
            }

            /// <summary>
            /// Action that looks up the document attached to the selected row and streams it as a
            /// file; the EditForm button refers to it by the name "Download".
            /// </summary>
            public ActionConfiguration Download
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "DOWNLOAD",
                        Label = LabelConfiguration.TextAndIcon("Download", "garmevio-icon-download"),
                        Selection = SelectionConfiguration.IsRequired(),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // If the selected row's key is missing, the parameters come back
                            // unchanged, without DocumentID or Filename.
                            var healthmedi = p.GetValueOr<Guid?>("HealthMedicationCategoryJoinHealthInfoID", null);
                            if (healthmedi.HasValue)
                            {
                                // The document type comes from HealthConditionJoinHealthInfo.App's
                                // health info document type, and GetUniqueForJoin looks up a
                                // document for this join record with that type.
                                var type = HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType();
                                var doc = Document.App.GetUniqueForJoin(healthmedi.Value, type.DocumentTypeID );
                                if (doc != null)
                                {
                                    p["DocumentID"] = doc.DocumentID;
                                    p["Filename"] = doc.Filename;
                                }
                            }
                            return p;
                        }),
                        Mask = "Downloading",
                        GetDownloadData = result =>
                        {
                            // Reads DocumentID from the first item of the result list and fetches
                            // its bytes; the Filename set in the method fills the "{{Filename}}"
                            // download name.
                            var items = result.List as System.Collections.Generic.IEnumerable<ParameterDictionary>;
                            var first = items.FirstOrDefault();
                            var id = first.GetValueOr<Guid?>("DocumentID",null);
                            return Document.App.GetFileDataFor(id.Value);
                        }, 
                        DownloadMimeType = null,
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}"
                    };
                }
            }

            #region EditForm and Tabs

            /// <summary>
            /// Portal edit form: it drops the tabs and the Verified field, adds a conditional
            /// Download button, and relabels the condition picker.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    var layout = base.EditForm;
                    // Removing every TabConfiguration also drops the Documents subview and
                    // modifiable tab added in EditFormFields.
                    layout.Items.RemoveBy(x => x is TabConfiguration);
                    layout.Items.RemoveBy("Verified");
                    layout.NoBreadcrumbs = true;
                    // HasFile must be a data field for the data-aware rule on the Download button
                    // to see its value.
                    layout.DataFields.Add("HasFile");
                    layout.Items.Add(FieldConfiguration.Button("Download")
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "HasFile",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.FieldValueEquals
                        }));
                    // Only the label of the HealthConditionJoinHealthInfoID field changes; its
                    // picklist stays the for-person picklist named on the property.
                    layout.Items.ChangeBy("HealthConditionJoinHealthInfoID", x => 
                    {
                        x.Label = LabelConfiguration.TextOnly("Condition this medication is taken for (from this child's Allergies and Conditions)");
                        return x;
                    });
                    return layout;
                }
            }

            #endregion

            #region ForHealthInfo SubView Grid and Form

            /// <summary>
            /// Clears SecureWith on the inherited ForHealthInfo state, so the base value is not
            /// applied to this state.
            /// </summary>
            public override StateConfiguration ForHealthInfo
            {
                get
                {
                    var state = base.ForHealthInfo;
                    state.SecureWith = null;
                    return state;
                }
            }

            /// <summary>
            /// Embedded grid for the wrapper: the label, bottom toolbar and breadcrumbs are
            /// removed, checkmarks are hidden and the columns are listed anew.
            /// </summary>
            public override LayoutConfiguration ForHealthInfoForm
            {
                get
                {
                    var layout = base.ForHealthInfoForm;
                    layout.Label = null;
                    layout.BottomToolbar = null;
                    layout.NoBreadcrumbs = true;
                    var grid = layout.Items.GetFirstGrid();
                    grid.HideCheckmarks = true;
                    // Replaces the inherited columns entirely, so the earlier removal of
                    // HealthInfoTitle no longer matters; the key columns keep width 0.
                    grid.ColumnSetup = new FastColumnList
                    {
                        {"HealthMedicationCategoryJoinHealthInfoID", 0 },
                        {"HealthMedicationCategoryTitle", 120 },
                        {"MedicationName", 120 },
                        {"HealthMedicationCategoryID", 0 },
                        {"Instructions", 120 },
                        {"HealthInfoID", 0 },
                        {"HealthConditionJoinHealthInfoTitle", 120 },
                        {"HealthConditionJoinHealthInfoID", 0 },
                        {"ExpirationDate", 120 },
                        {"Warnings", 120 },
                        {"Frequency", 120 },
                        {"Refridgerate", 108 },
                        { "Type", 120 },
                        { "Form", 120 },
                        { "SideEffects", 120 }
                    };
                    // Removing spacers, help and picklist items also removes the Active filter
                    // that GridTopToolbar placed after the spacer.
                    layout.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.Spacer || x.Type == ToolbarItemType.Help || x.Type == ToolbarItemType.Picklist);
                    return layout;
                }
            }

            #endregion


            #region NewForHealthInfo SubView Tab
            /// <summary>
            /// Clears SecureWith on the inherited new state so the wrapper's add button uses it
            /// without the base value.
            /// </summary>
            public override StateConfiguration NewForHealthInfo
            {
                get
                {
                    var state = base.NewForHealthInfo;
                    state.SecureWith = null;
                    return state;
                }
            }

            /// <summary>
            /// Removes SaveNewAndNew, which the base form created by renaming SaveNewAndContinue,
            /// so the user saves without moving to another blank form.
            /// </summary>
            public override LayoutConfiguration NewForHealthInfoForm
            {
                get
                {
                    var layout = base.NewForHealthInfoForm;
                    layout.TopToolbar.RemoveBy("SaveNewAndNew");
                    layout.NoBreadcrumbs = true;
                    return layout;
                }
            }

            #endregion


            #region Changes for SaveAndClose/SaveAndContinue
            
            /// <summary>
            /// The save actions used by the new form have SecureWith cleared, matching the cleared
            /// new state.
            /// </summary>
            public override ActionConfiguration SaveNewAndContinue
            {
                get 
                {
                    var save = base.SaveNewAndContinue;
                    save.SecureWith = null;
                    return save; 
                }
            }
            /// <summary>
            /// Same change for save-and-close, so both save paths of the new form have SecureWith
            /// cleared.
            /// </summary>
            public override ActionConfiguration SaveNewAndClose
            {
                get
                {
                    var save = base.SaveNewAndClose;
                    save.SecureWith = null;
                    return save;
                }
            }

            #endregion

            #region Changes for authorization
            /// <summary>
            /// The edit state, its save action and delete have SecureWith cleared, so none of them
            /// uses the base value.
            /// </summary>
            public override StateConfiguration Edit
            { 
                get
                {
                    var state = base.Edit;
                    state.SecureWith = null;
                    return state;
                }
            }
            public override ActionConfiguration SaveAndClose
            {
                get 
                {
                    var save = base.SaveAndClose;
                    save.SecureWith = null;
                    return save;
                }
            }

            /// <summary>
            /// Starts from the outer view's Delete, which keeps the "Removing..." mask, and then
            /// clears SecureWith.
            /// </summary>
            public override ActionConfiguration Delete
            {
                get
                {
                    var del = base.Delete;
                    del.SecureWith = null;
                    return del;
                }
            }

            #endregion

            #endregion
        }

        #endregion

    }
}
