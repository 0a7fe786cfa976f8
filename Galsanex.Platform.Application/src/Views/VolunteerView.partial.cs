/*
 * Configures the admin CRUD view for Volunteer records: attribute-tagged properties define the
 * record fields, and overrides shape the grid, new form and edit form built by CrudViewBaseSimple.
 * Extra states scope the grid to one person or to one application role type. Each scoped state
 * passes a base state, layout or action (Grid, GridForm, New, NewForm, Edit, EditForm, Delete)
 * through RunAdjustment and then renames its Command, LayoutCommand and toolbar or context-menu
 * property names so that buttons open the scoped variants. A state's LayoutCommand must equal the
 * LayoutCommand set on its matching layout property, or the state will not find its form. The
 * person summary state returns either the volunteer or a flag, and its form shows or hides
 * controls through the NotYet field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Linq;
using System.Dynamic;
using System.Runtime.InteropServices;

namespace Galsanex.Platform.Application.Views
{
    public partial class VolunteerView : CrudViewBaseSimple<Volunteer, Volunteer.Full, Volunteer.App, tw_Volunteer, Guid>
    {
        /// <summary>
        /// Computed from a fresh Volunteer on every read. The empty setter discards any assigned
        /// value, so binding can write to it without effect. AdjustEditForm adds it to the edit
        /// form's data fields for the custom-form subview mapping.
        /// </summary>
        [DataField]
        public int SystemClassID { get { return (new Volunteer()).GetSystemClassId(); } set { } }

        /// <summary>
        /// Listed in the grid data fields by AdjustGridDataFields, so it is sent to the grid and
        /// can be searched.
        /// </summary>
        [DataField, Searchable]
        public string SearchName { get; set; }

        /// <summary>
        /// Read only through data awareness on SummaryForPersonForm: true shows the "not a
        /// volunteer yet" row and hides the edit button.
        /// </summary>
        [DataField]
        public bool NotYet { get; set; }
        
        /// <summary>
        /// Read on each access from VolunteerSystemMetaDataGroupID, and assignments are ignored.
        /// The edit form maps it to MetaDataGroupID for the custom-fields subview, and the
        /// fieldset's show/hide rule reads it.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID { get { return VolunteerSystemMetaDataGroupID.GetValue(); } set { } }

        #region Custom State definitions

        #region Summary for Person Action

        /// <summary>
        /// Secured by the Volunteer VIEW permission. Its LayoutCommand must match
        /// SummaryForPersonForm.LayoutCommand.
        /// </summary>
        public StateConfiguration SummaryForPerson
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "SUMMARYFORPERSON",
                    LayoutCommand = "SUMMARYFORPERSONFORM",
                    SecureWith = new ViewSecurity(typeof(Volunteer), "VIEW"),
                    OperatingOnTypes = new List<Type>() { typeof(Volunteer) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Read as a nullable Guid so a missing or empty PersonID is caught here
                        // instead of casting to a default Guid.
                        Guid? personID = p.GetValueOr<Guid?>("PersonID");

                        if (!personID.HasValue)
                            throw new Exception("A PersonID was not provided!");

                        // When the person has no volunteer record, a single true value holder is
                        // returned instead of a record. The summary form's data fields include
                        // NotYet, which drives its show and hide rules.
                        Volunteer.Full volunteer = Volunteer.App.GetSummaryForPerson((Guid)personID);

                        if (null == volunteer)
                        {
                            return new List<object>() { new ValueHolder<bool>(true) };
                        }
                        else
                        {
                            return new List<Volunteer.Full>() { volunteer };
                        }
                    })
                };
            }
        }

        #endregion

        #region Summary for Person Action Form

        /// <summary>
        /// Two rows are kept in the layout, and NotYet chooses between them: a message with a
        /// NewForPerson button shown when NotYet is true, and an EditForPerson button hidden when
        /// it is true. ListenForDataChanges lets the swap follow data updates.
        /// </summary>
        public LayoutConfiguration SummaryForPersonForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "SUMMARYFORPERSONFORM",
                    DataFields = new List<string>() { "NotYet", "VolunteerID" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
                        {
                            FieldConfiguration.TemplateField("This person is not a volunteer yet!  Click the button to start making them into a volunteer!"),
                            FieldConfiguration.Button("NewForPerson")
                        }).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "NotYet",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Show
                        }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Button("EditForPerson").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                        }).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "NotYet",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Hide
                        })
                    }
                };
            }
        }

        #endregion

        #region Export Artifact

        /// <summary>
        /// Built on the key field VolunteerID, with VolunteerStandardQuery as both the source list
        /// and the main query. The first name, "ExportVolunteer", is the one AdjustGridForm adds to
        /// the toolbar as an action.
        /// </summary>
        public ViewLinkConfiguration ExportVolunteer
        {
            get
            {
                return ExportMapView.CreateFor("ExportVolunteer", "VolunteerID",
                        LabelConfiguration.TextAndIcon("Export Volunteer", "tw-icon-export"),
                        "ExportVolunteer", new List<IGalsanexDatasource>() { new VolunteerStandardQuery() }, new VolunteerStandardQuery()
                );
            }
        }
        
        #endregion

        #endregion

        #region Grid customization

        #region Initial Grid Sort

        /// <summary>
        /// Differs from GridInitialSort below, which sorts by Title. The two overrides are separate
        /// and each returns its own value.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {                
                return "PersonTitle";
            }
        }

        #endregion

        #region Censor the built-in VolunteerView table fields that we don't need for display

        /// <summary>
        /// Ignores the incoming list, so any field added to the base grid data must be added here
        /// to reach the grid.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return new List<string>() { "VolunteerID", "PersonTitle", "ApplicationRoleTypeTitle", "SearchName" }; // Just build an entirely new list of datafields with VolunteerID and all display fields.
        }

        #endregion

        #region Censor the built-in VolunteerView grid fields

        /// <summary>
        /// Discards whatever columns are passed in and keeps two visible 200-wide columns. Both
        /// names are in the list from AdjustGridDataFields, so they have data.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {

            return new List<GridColumnConfiguration>() {

                GridColumnConfiguration.Simple("PersonTitle", 200),
                GridColumnConfiguration.Simple("ApplicationRoleTypeTitle", 200)
                
            };

        }

        #endregion

        #region Adjust the Grid Form

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Relabels the existing Delete toolbar item so users see that only the volunteer
            // record is removed, not the person.
            layout.TopToolbar.ChangeBy("Delete", x => x.WithLabel(LabelConfiguration.TextAndIcon("Remove Volunteer Record<br />(Not Person)", "tw-icon-delete")));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportVolunteer"));
            // The filter name is built by reflection from Volunteer.SystemFilters. Renaming
            // EnrollmentDeepSearch there would make GetMethod return null.
            layout.TopToolbar.Add(ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query", "tw-icon-query"),
                    SystemFilter.ConstructName(typeof(Volunteer.SystemFilters).GetMethod("EnrollmentDeepSearch"))));
            // Uses the same class id that the SystemClassID field exposes, so the categorized
            // filters are those of Volunteer.
            layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFiltersCategorized(new Volunteer().GetSystemClassId()));
            layout.TopToolbar.Add(ToolbarItemConfiguration.FiltersInToolbar(typeof(Volunteer)));

            return layout;
        }

        #endregion

        #region Adjust the Edit Form

        /// <summary>
        /// Order matters here. The first tab is taken from the existing items before Items is
        /// replaced, then placed last in the new list. Reversing the steps would lose the tab and
        /// its subviews.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // These two computed fields must be in the data for the WithMap calls below to pass
            // them to the subviews as ParentSystemClassID and MetaDataGroupID.
            layout.DataFields.AddRange(new string[] {"SystemMetaDataGroupID", "SystemClassID"});

            TabConfiguration mainTab = layout.Items.GetFirstTabs();
            // Index 3 is counted in the tab's own item list. For the tab built in EditFormFields,
            // it lands after the three volunteer subviews and before the modifiable tab.
            mainTab.Items.InsertAt(3, SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT")
                .WithMap("VolunteerID", "ParentID", "SystemClassID", "ParentSystemClassID"));

            // The new item list leaves out Title, which NewFormFields includes. PersonID is shown
            // through the PersonTitle template, which EditFormAdditionalDataFields adds to the
            // data.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("PersonID").WithTemplate("{{PersonTitle}}"),
                FieldConfiguration.Auto("ApplicationRoleTypeID"),
                FieldConfiguration.CheckBox("AlertsOptOut"),
                new FieldSetConfiguration
                {
                    Collapsed = true, Collapsible = true, Label = LabelConfiguration.TextOnly("Custom Fields (From Client Settings)"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY").WithMap("VolunteerID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID")
                            .WithPropertyName("SystemMetaDatas")
                            .WithSize(SizeConfiguration.AnchorValue(99))
                    },
                    DataAwareness = new DataAwareChangeConfiguration()
                    { PropertyName = "SystemMetaDataGroupID", Value = "null", Type = DataAwareChangeTypeEnum.Hide }
                },
                mainTab
            };

            return layout;

        }

        #endregion

        #region Adjust the New Form

        /// <summary>
        /// Title is in NewFormFields but removed here. New records then take Title from its
        /// NewValue of an empty string.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Items.RemoveBy("Title");

            return layout;
        }

        #endregion

        #endregion

        #region Field Definitions

        /// <summary>
        /// The primary key is hidden and disabled. New rows get the default-Guid special value, and
        /// NewFormAdditionalDataFields keeps it in the new form's data.
        /// </summary>
        [PrimaryKey, DataField, Sortable, NiceName("Volunteer"), Hidden, DoNotEncode, IsRequired, Disabled, NewValue(NewValue.SpecialValue.DefaultGuid)]
        public virtual Guid VolunteerID { get; set; }

        /// <summary>
        /// Typeahead picklist over Person. JITDisplayPropertyName points at PersonTitle, which the
        /// ForeignKey attribute also names as the display property.
        /// </summary>
        [PicklistField(
            EmptyText = "Start Typing Person's Name",
            PicklistName = typeof(Person.PersonPickList),
            Mode = PicklistMode.Typeahead,
            TurnOffTypeAhead = true,
            JITDisplayPropertyName = "PersonTitle")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person"), DataField, Sortable, NiceName("Person"), DoNotEncode]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// Display text paired with PersonID. The grid columns, edit template and initial grid sort
        /// property use it.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Limited to 100 characters. It starts empty on new records because AdjustNewForm removes
        /// it from the new form.
        /// </summary>
        [DataField, Sortable, DoNotEncode, NiceName("Title"), StringLength(100), Searchable, NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Required; chosen from a tree picklist. The scoped role-type forms remove this field
        /// because the parent supplies it.
        /// </summary>
        [PicklistField(PicklistName = typeof(ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.Tree),
        ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), DataField, Sortable, NiceName("Application Role Type"), DoNotEncode, IsRequired]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        [DataField, Sortable, NiceName("Application Role Type"), Searchable]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// Required, and new records start with true, so alerts are opted out unless a user clears
        /// the box.
        /// </summary>
        [DataField, Sortable, NiceName("Alerts Opt Out"), DoNotEncode, BoolDisplay("Yes", "No", "unknown"), IsRequired, NewValue(true)]
        public virtual bool AlertsOptOut { get; set; }

        /// <summary>
        /// Created and Modified default to now on new records. All four audit fields are disabled
        /// and reach the edit form through EditFormAdditionalDataFields.
        /// </summary>
        [DataField, Sortable, NiceName("Created"), DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), IsRequired]
        public virtual DateTime Created { get; set; }

        [DataField, Sortable, NiceName("Created By"), DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [DataField, Sortable, NiceName("Modified"), DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), IsRequired]
        public virtual DateTime Modified { get; set; }

        [DataField, Sortable, NiceName("Modified By"), DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion
        
        #region Governing States

      #region For Application Role Type

        /// <summary>
        /// Reuses the main grid state but loads rows through
        /// Volunteer.App.GetByApplicationRoleTypeID, matched on ApplicationRoleTypeID.
        /// FORAPPLICATIONROLETYPEFORM must match ForApplicationRoleTypeForm.
        /// </summary>
        public virtual StateConfiguration ForApplicationRoleType
        {
            get
            {
                StateConfiguration state_configuration = RunAdjustment(Grid);

                state_configuration.Command = "FORAPPLICATIONROLETYPE";
                state_configuration.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                state_configuration.Method = MethodConfiguration.MethodInvoke(typeof(Volunteer.App), "GetByApplicationRoleTypeID");
                state_configuration.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";

                return state_configuration;
            }
        }

        #endregion

      #region For Application Role Type Form

        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                // Only GridConfiguration items are changed. The role-type title column is removed
                // because every row shares the same parent.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid_configuration = a as GridConfiguration;
                    grid_configuration.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
                    grid_configuration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForApplicationRoleType";
                        x.Title = "Remove";
                        return x;
                    });
                    grid_configuration.DoubleClickPropertyName = "EditForApplicationRoleType";
                    // Inserted before the next line runs. That line matches PropertyName "Edit"
                    // only, so the new EditForApplicationRoleType entry keeps its own title.
                    grid_configuration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForApplicationRoleType", Title = "Edit " });
                    grid_configuration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return grid_configuration;
                });
                
                // Points New and, below, Delete at the scoped variants so new and removed rows
                // stay tied to the current role type.
                layout.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");

                // Sets the default sort only when the base layout has no initial sort.
                if (null == layout.InitialSort)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");

                // NOTE: Change the generic template/label
                layout.Label = LabelConfiguration.TextOnly("Volunteers");

                // NOTE: With a different grid here (so, not the primary grid), we need to eliminate the "Tree" functionality.
                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");

                // NOTE: Find the focus field so that the grid receives focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

      #endregion

      #region New For Application Role Type
   
        [TemplateField]
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                // Header inserted at the top of NewForApplicationRoleTypeForm. It reads Title
                // inside the __view context.
                return "<div class='tw-info-header'>Add Volunteer to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                // Reuses the New state with an icon-only label. Its LayoutCommand routes to
                // NewForApplicationRoleTypeForm.
                StateConfiguration state_configuration = RunAdjustment(this.New);

                state_configuration.Command = "NEWFORAPPLICATIONROLETYPE";
                state_configuration.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                state_configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state_configuration;
            }
        }

      #endregion

      #region New For Application Role Type Form

        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);

                layout.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // The role type comes from the parent context, so the picker is removed before the
                // header is inserted at index 0.
                layout.Items.RemoveBy("ApplicationRoleTypeID");
                layout.Label.Text = "Add Volunteer to Application Role Type";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
                // Any item whose PropertyName is VolunteerID is wrapped in a table fieldset sized
                // to 95 percent.
                layout.Items.ReplaceBy(x => x.PropertyName == "VolunteerID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Volunteer or create a new one..."),
                    Layout = FieldSetLayout.Table,
                    Items = new List<LayoutFieldConfiguration>{
                                FieldConfiguration.Auto("VolunteerID").WithSize(SizeConfiguration.Anchor95)
                            }
                });
                // Save-and-continue becomes save-and-new, and Enter triggers it, so several
                // volunteers can be added in a row. Focus is computed last so it reflects the
                // final item order.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

      #endregion

      #region Edit For Application Role Type

        public virtual StateConfiguration EditForApplicationRoleType
        {
            get
            {
                StateConfiguration state_configuration = RunAdjustment(Edit);

                state_configuration.Command = "EDITFORAPPLICATIONROLETYPE";
                state_configuration.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
                state_configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state_configuration;
            }
        }

      #endregion

      #region Edit For Application Role Type Form

        public virtual LayoutConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                // Built from EditForm after AdjustEditForm has rebuilt the items, so the
                // ApplicationRoleTypeID field removed here is the top-level one added there.
                LayoutConfiguration layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
                layout.Items.RemoveBy("ApplicationRoleTypeID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

      #endregion

      #region Delete For Application Role Type

        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                // The command name matches the property name that ForApplicationRoleTypeForm gives
                // the toolbar and context-menu delete entries.
                ActionConfiguration action_configuration = RunAdjustment(this.Delete);

                action_configuration.Command = "DELETEFORAPPLICATIONROLETYPE";
                action_configuration.Label.Text = "Remove";

                return action_configuration;
            }
        }

      #endregion
                
      #region For Person

        /// <summary>
        /// Person-scoped mirror of ForApplicationRoleType. Rows come from GetByPersonID matched on
        /// PersonID, and the layout is FORPERSONFORM.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                StateConfiguration state_configuration = RunAdjustment(Grid);

                state_configuration.Command = "FORPERSON";
                state_configuration.LayoutCommand = "FORPERSONFORM";
                state_configuration.Method = MethodConfiguration.MethodInvoke(typeof(Volunteer.App), "GetByPersonID");
                state_configuration.OperatingOnTypeMatchPropertyName = "PersonID";

                return state_configuration;
            }
        }

        #endregion

        #region For Person Form

        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                // Same grid rewrite as the role-type form, except the PersonTitle column is
                // removed and the entries point at the person-scoped states.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid_configuration = a as GridConfiguration;
                    grid_configuration.ColumnSetup.RemoveBy("PersonTitle");
                    grid_configuration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForPerson";
                        x.Title = "Remove";
                        return x;
                    });
                    grid_configuration.DoubleClickPropertyName = "EditForPerson";
                    grid_configuration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit " });
                    grid_configuration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return grid_configuration;
                });
                
                // New and Delete are renamed to the person-scoped variants; the default sort is
                // applied only when none is set.
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");

                if (null == layout.InitialSort)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                // NOTE: Change the generic template/label
                layout.Label = LabelConfiguration.TextOnly("Volunteers");

                // NOTE: With a different grid here (so, not the primary grid), we need to eliminate the "Tree" functionality.
                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");

                // NOTE: Find the focus field so that the grid receives focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        #endregion
        
        #region New For Person
   
        /// <summary>
        /// Header placed first in NewForPersonForm by its property name.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Volunteer to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                // Reuses New; NEWFORPERSONFORM must match NewForPersonForm.LayoutCommand.
                // SummaryForPersonForm's button targets this state.
                StateConfiguration state_configuration = RunAdjustment(this.New);

                state_configuration.Command = "NEWFORPERSON";
                state_configuration.LayoutCommand = "NEWFORPERSONFORM";
                state_configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state_configuration;
            }
        }

        #endregion

        #region New For Person Form

        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);

                layout.LayoutCommand = "NEWFORPERSONFORM";
                // The person comes from the parent, so the picker is removed. The rest follows the
                // role-type version: header, VolunteerID fieldset, save-and-new on Enter, focus
                // set last.
                layout.Items.RemoveBy("PersonID");
                layout.Label.Text = "Add Volunteer to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "VolunteerID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Volunteer or create a new one..."),
                    Layout = FieldSetLayout.Table,
                    Items = new List<LayoutFieldConfiguration>{
                                FieldConfiguration.Auto("VolunteerID").WithSize(SizeConfiguration.Anchor95)
                            }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        #endregion
        
        #region Edit For Person

        public virtual StateConfiguration EditForPerson
        {
            get
            {
                // Target of the grid double-click, of the summary form's EditForPerson button, and
                // of the person grid's inserted context-menu entry.
                StateConfiguration state_configuration = RunAdjustment(Edit);

                state_configuration.Command = "EDITFORPERSON";
                state_configuration.LayoutCommand = "EDITFORPERSONFORM";
                state_configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state_configuration;
            }
        }

        #endregion

        #region Edit For Person Form

        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORPERSONFORM";
                // Removes the top-level PersonID field that AdjustEditForm placed in the edit
                // layout.
                layout.Items.RemoveBy("PersonID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        #endregion

        #region Delete For Person

        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                // Command name matches the DeleteForPerson entries set up in ForPersonForm.
                ActionConfiguration action_configuration = RunAdjustment(this.Delete);

                action_configuration.Command = "DELETEFORPERSON";
                action_configuration.Label.Text = "Remove";

                return action_configuration;
            }
        }

        #endregion
                
      #endregion
        
        #region Grid and Edit/New Form display overrides

        #region Grid Columns

        /// <summary>
        /// Each title column is listed next to its id column, and the id columns have width 0.
        /// AdjustGridColumns receives a list of columns and returns its own.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
	            {
                    {"Title", 240  },
                    {"VolunteerID", 0  },
                    {"PersonTitle", 120  },
                    {"PersonID", 0  },
                    {"ApplicationRoleTypeTitle", 120  },
                    {"ApplicationRoleTypeID", 0  },
                    {"AlertsOptOut", 108  },
	            };
            }
        }

        #endregion

        #region Grid Label Text

        public override string GridLabelText
        {
            get { return "Volunteers"; }
        }

        #endregion

        #region Grid Initial Sort

        public override SortBy GridInitialSort
        {
            // Ascending by Title. Scoped forms fall back to the default sort through
            // AdjustGridSort only when they have no initial sort.
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }

        #endregion

        #region Edit Form Title

        public override string EditFormTitle
        {
            // The {{Title}} placeholder is filled from the record being edited.
            get { return "Edit Volunteer: {{Title}}"; }
        }

        #endregion

        #region Edit Form Fields

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the same items as the new form (an override if one is set, otherwise
                // the adjusted NewFormFields), then adds one tab of child subviews. AdjustEditForm
                // later finds this tab as the first tab.
                List<LayoutFieldConfiguration> layout = OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);

                layout.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.SimpleAsFit("Volunteer Work Requirements", typeof(VolunteerWorkRequirementView), "FORVOLUNTEER"),
                    SubviewConfiguration.SimpleAsFit("Volunteer Signups", typeof(VolunteerSignupView), "FORVOLUNTEER"),
                    SubviewConfiguration.SimpleAsFit("Volunteer Work Log Miscs", typeof(VolunteerWorkLogMiscView), "FORVOLUNTEER"),
                    GetModifiableTab("VolunteerID")
                }
                });

                return layout;
            }
        }

        #endregion

        #region Edit Form Additional Data Fields

        public override string[] EditFormAdditionalDataFields
        {
            get {

                // Extends the new-form extras without duplicates. From {"VolunteerID"}, each
                // Contains check fails and six names are added, giving seven entries.
                string[] flds = NewFormAdditionalDataFields;
                List<string> flds_list = flds.ToList();

                    if (!flds_list.Contains("Created")) flds_list.Add("Created");
                    if (!flds_list.Contains("CreatedBy")) flds_list.Add("CreatedBy");
                    if (!flds_list.Contains("Modified")) flds_list.Add("Modified");
                    if (!flds_list.Contains("ModifiedBy")) flds_list.Add("ModifiedBy");
                    if (!flds_list.Contains("PersonTitle")) flds_list.Add("PersonTitle");
                    if (!flds_list.Contains("ApplicationRoleTypeTitle")) flds_list.Add("ApplicationRoleTypeTitle");

                    flds = flds_list.ToArray();

                return flds;
            
            }
        }

        #endregion
        
        #region New Form Title

        public override string NewFormTitle
        {
            get { return "Add Volunteer"; }
        }

        #endregion

        #region New Form Fields

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("PersonID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("AlertsOptOut")
                };
            }
        }

        #endregion

        #region New Form Additional Data Fields

        public override string[] NewFormAdditionalDataFields
        {
            get {

                // Only the key is added, so new records carry VolunteerID even though no visible
                // field shows it.
                return new string[] { "VolunteerID"};

            }
        }

        #endregion

        #endregion
        
    }
}
