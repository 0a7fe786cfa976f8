using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using System.Data.Common;
using Newtonsoft.Json;
using System.Dynamic;
using System.Data.SqlClient;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the Guardian entity, its Full and App types, the
    /// tw_Guardian type and a Guid key. Besides holding configuration, the view's own attributed
    /// properties are the field list that forms and grids bind to.
    /// </summary>
    public class GuardianView : CrudViewBaseSimple<Guardian, Guardian.Full, Guardian.App, tw_Guardian, Guid>
    {
        /// <summary>
        /// Lists guardian rows looked at from the ward's side. It keeps ForPerson's grid setup but
        /// loads through GetByGuardianOfPersonID and matches on GuardianOfPersonID in place of the
        /// inherited PersonID.
        /// </summary>
        public StateConfiguration ForGuardianOf
        {
            get
            {
                // Starts from a copy of ForPerson. Anything not reassigned below is inherited
                // from it.
                var state = RunAdjustment(ForPerson);
                // Command and LayoutCommand are plain strings; LayoutCommand names the
                // ForGuardianOfForm property below, so renaming either one means changing the
                // other.
                state.Command = "ForGuardianOf".EnforceAllCommandCase();
                state.LayoutCommand = "ForGuardianOfForm".EnforceAllCommandCase();
                // The method is found by its name as a string on Guardian.App, so renaming that
                // method will not update this line.
                state.Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetByGuardianOfPersonID");
                state.OperatingOnTypeMatchPropertyName = "GuardianOfPersonID";
                return state;
            }
        }

        /// <summary>
        /// Built from scratch rather than through RunAdjustment, so it inherits nothing from Grid.
        /// It loads through GetAllForPerson and limits the operating type to Guardian.
        /// </summary>
        public StateConfiguration Full
        {
            get
            {
                var state = new StateConfiguration
                {
                    Command = "Full".EnforceAllCommandCase(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetAllForPerson"),
                    LayoutCommand = "FullForm".EnforceAllCommandCase(),
                    OperatingOnTypes = new List<Type> {typeof (Guardian)}
                };
                return state;
            }
        }

        /// <summary>
        /// Add state used from FullForm's toolbar. It keeps everything from New except the command,
        /// layout command and the "Add Guardian" label.
        /// </summary>
        public StateConfiguration NewGuardian
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NewGuardian".EnforceAllCommandCase();
                state.LayoutCommand = "NewGuardianForm".EnforceAllCommandCase();
                state.Label = LabelConfiguration.TextAndIcon("Add Guardian", "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Starts from ForPersonForm, so its grid already has the PersonTitle column removed and
        /// uses the ForPerson toolbar and context menu names. GuardianOfPersonTitle is added to
        /// DataFields before the PersonTitle item is replaced, so the replacement field has a value
        /// to show.
        /// </summary>
        public LayoutConfiguration ForGuardianOfForm
        {
            get
            {
                var layout = RunAdjustment(ForPersonForm);
                layout.LayoutCommand = "ForGuardianOfForm".EnforceAllCommandCase();
                layout.DataFields.Add("GuardianOfPersonTitle");
                layout.Items.ReplaceBy("PersonTitle", FieldConfiguration.Auto("GuardianOfPersonTitle"));
                return layout;
            }
        }

        /// <summary>
        /// Unfiltered grid of all guardian links. The PersonTitle column is relabelled "Guardian"
        /// and the GuardianOfPersonTitle column "Ward", so each row reads guardian then ward.
        /// </summary>
        public LayoutConfiguration FullForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FullForm".EnforceAllCommandCase();
                layout.Label = LabelConfiguration.TextOnly("Guardians");
                var grid = layout.Items.GetFirstGrid();
                // ChangeBy applies the lambda to each column whose PropertyName matches; if no
                // column matches, the label is simply not set.
                grid.ColumnSetup.ChangeBy(x => x.PropertyName == "PersonTitle",
                    x =>
                    {
                        x.Label = LabelConfiguration.TextOnly("Guardian");
                        return x;
                    });
                grid.ColumnSetup.ChangeBy(x => x.PropertyName == "GuardianOfPersonTitle",
                    x =>
                    {
                        x.Label = LabelConfiguration.TextOnly("Ward");
                        return x;
                    });
                // A double-click runs the EditGuardianPerson link declared below, which opens the
                // person editor.
                grid.DoubleClickPropertyName = "EditGuardianPerson";
                // The stock New button is relabelled "Add Ward", and NewGuardian is inserted just
                // after it with a ParameterMap that pairs PersonID with GuardianOfPersonID.
                layout.TopToolbar.ChangeBy("New", x => x.WithLabel(LabelConfiguration.TextAndIcon("Add Ward", "tw-icon-addnew")));
                layout.TopToolbar.InsertAfter("New", ToolbarItemConfiguration.Action("NewGuardian").WithMap(new ParameterMap("PersonID", "GuardianOfPersonID")));
                // Both links are inserted after the same "Edit" item, so the order of these two
                // calls decides the order in which the two buttons end up.
                layout.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action("EditGuardianPerson"));
                layout.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action("EditWardPerson"));

                return layout;
            }
        }

    

        /// <summary>
        /// New form for the NewGuardian state; GuardianOfPersonTitle is added to DataFields so the
        /// form has the ward's title available.
        /// </summary>
        public LayoutConfiguration NewGuardianForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NewGuardianForm".EnforceAllCommandCase();
                layout.DataFields.Add(nameof(GuardianOfPersonTitle));
                layout.Label = LabelConfiguration.TextOnly("Add Guardian");
                return layout;
            }
        }

     
        /// <summary>
        /// Opens PersonView's EDIT command in a window, passing GuardianOfPersonID as PersonID. A
        /// row must be selected, and the button is enabled only when one is. ChangeForPersonForm
        /// wires it to double-click and to the toolbar.
        /// </summary>
        public ViewLinkConfiguration EditPerson
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(PersonView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit");
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                link.Launch = LaunchConfiguration.Window;
                link.ParameterMapping = new ParameterMap(nameof(GuardianOfPersonID), "PersonID");
                return link;
            }

        }
        /// <summary>
        /// Same as EditPerson but targets PersonView.NiceView with an "Edit Ward" label; FullForm
        /// places it on its toolbar.
        /// </summary>
        public ViewLinkConfiguration EditWardPerson
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(PersonView.NiceView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Ward", "tw-icon-edit");
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                link.Launch = LaunchConfiguration.Window;
                link.ParameterMapping = new ParameterMap(nameof(GuardianOfPersonID), "PersonID");
                return link;
            }

        }
        /// <summary>
        /// Targets PersonView.NiceView like EditWardPerson. Unlike EditWardPerson and EditPerson,
        /// it sets no ParameterMapping. FullForm uses it for double-click.
        /// </summary>
        public ViewLinkConfiguration EditGuardianPerson
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(PersonView.NiceView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Guardian", "tw-icon-edit");
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                link.Launch = LaunchConfiguration.Window;
                return link;
            }

        }
        /// <summary>
        /// In the edit form, the person fields are shown as text rather than pickers. PersonID's
        /// item is replaced with a template reading PersonTitle, and the GuardianOfPersonID field
        /// is given a template reading GuardianOfPersonTitle. Both title fields are added to
        /// DataFields first so those templates have data.
        /// </summary>
        public override Common.Admin.Views.LayoutConfiguration AdjustEditForm(Common.Admin.Views.LayoutConfiguration layout)
        {
            layout.DataFields.Add("PersonTitle");
            layout.DataFields.Add("GuardianOfPersonTitle");
            layout.Items.ReplaceBy("PersonID", FieldConfiguration.TemplateField("<div style=\"font-size: 16px\">Guardian: {{PersonTitle}}</div>"));
            layout.Items.ChangeBy(nameof(GuardianOfPersonID), x =>
            {
                (x as FieldConfiguration).WithTemplate("{{GuardianOfPersonTitle}}");
                return x;
            });
            return layout;
        }

        /// <summary>
        /// PersonTitle is the JITDisplayPropertyName of the PersonID picklist, so it is added to
        /// the new form's data fields.
        /// </summary>
        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("PersonTitle");
        }

        /// <summary>
        /// New records are created through Guardian.App's NewFull method, found by its name.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(Guardian.App), "NewFull");

        /// <summary>
        /// Relabels the two person pickers from NewFormFields, PersonID as "Guardian" and
        /// GuardianOfPersonID as "Ward", and titles the form "Add Ward".
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Add Ward");
            layout.Items.ChangeBy(nameof(PersonID), x =>
            {
                 x.Label = LabelConfiguration.TextOnly("Guardian");
                
                return x;
            });
            layout.Items.ChangeBy(nameof(GuardianOfPersonID), x =>
            {
                x.Label = LabelConfiguration.TextOnly("Ward");

                return x;
            });
            return layout;
        }


        /// <summary>
        /// Adjusts a given person-grid layout in place and returns it. The null check lets layouts
        /// without a grid pass through, while the EditPerson button is still added after Edit.
        /// </summary>
        public LayoutConfiguration ChangeForPersonForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            if (grid != null) grid.DoubleClickPropertyName = "EditPerson";
            layout.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action(nameof(EditPerson)));
            return layout;
        }

        /// <summary>
        /// Primary key. A new Guid is assigned on creation, and the field is hidden and disabled,
        /// so users never enter it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Guardian"), Sortable, DataField, DoNotEncode, Common.Admin.Views.Hidden, Disabled]
        public virtual Guid GuardianID { get; set; }

        /// <summary>
        /// The guardian person, picked from the person picklist one at a time. Its display text
        /// comes from PersonTitle, and its foreign key points at Person.
        /// </summary>
        [PicklistField(PicklistName=typeof(Platform.Application.Person.PersonPickList), Mode=PicklistMode.Single, JITDisplayPropertyName = nameof(PersonTitle)), ForeignKey(typeof(Person), null, "PersonTitle", "Person"), IsRequired, NiceName("Guardian"), Sortable, DataField, DoNotEncode]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// Display text for PersonID, searchable and sortable in grids; EditForm and the
        /// ForGuardianOf layouts read it by name.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// The ward person. FinderEditMapJSON pairs GuardianOfPersonID with PersonID for the
        /// picklist's finder, and the display text comes from GuardianOfPersonTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.Person.PersonPickList), FinderEditMapJSON= "{'GuardianOfPersonID':'PersonID'}", Mode = PicklistMode.Single, JITDisplayPropertyName = nameof(GuardianOfPersonTitle)), ForeignKey(typeof(Person), null, "GuardianOfPersonTitle", "Guardian Of Person"), IsRequired, NiceName("Ward"), Sortable, DataField, DoNotEncode]
        public virtual Guid GuardianOfPersonID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Guardian Of Person")]
        public string GuardianOfPersonTitle { get; set; }

        /// <summary>
        /// Shown as Yes/No; new records start as true.
        /// </summary>
        [NiceName("Legal Guardian"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No"), NewValue(true)]
        public virtual bool LegalGuardian { get; set; }

        /// <summary>
        /// Role type chosen from the guardian role-type picklist; its foreign key reads the Title
        /// of ApplicationRoleType into ApplicationRoleTypeTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.GuardianApplicationRoleTypePicklist), Mode = PicklistMode.Multiple), ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), IsRequired, NiceName("Application Role Type"), Sortable, DataField, DoNotEncode]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Application Role Type")]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// The display strings are HTML spans, and DoNotEncode is set on the field. New records
        /// start active, and GridTopToolbar's filter works on this field.
        /// </summary>
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>"), NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Required number; GridInitialSort sorts grids on it in ascending order.
        /// </summary>
        [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Created and Modified both take a fresh timestamp on creation and are disabled, so users
        /// cannot edit them.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.AndHoursAndMinutes), NewValue(NewValue.SpecialValue.NewTimeStamp)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.AndHoursAndMinutes), NewValue(NewValue.SpecialValue.NewTimeStamp)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

//ForApplicationRoleType

        public virtual StateConfiguration ForApplicationRoleType
        {
            // Grid of guardian links limited to one application role type. It is loaded through
            // GetByApplicationRoleTypeID and matched on ApplicationRoleTypeID, with the rest
            // coming from Grid.
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "ForApplicationRoleType".EnforceAllCommandCase();
                state.LayoutCommand = "ForApplicationRoleTypeForm".EnforceAllCommandCase();
                state.Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetByApplicationRoleTypeID");
                state.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
                return state;
            }
        }

        /// <summary>
        /// The grid is found by type test inside ChangeBy, so every GridConfiguration item in the
        /// layout gets this treatment. The role type column is dropped because this state is
        /// already limited to one role type.
        /// </summary>
        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "ForApplicationRoleTypeForm".EnforceAllCommandCase();
                layout.Items.ChangeBy(a => (a as GridConfiguration) != null,
                    a =>
                    {

                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
                        // Delete is turned into a role-type-scoped "Remove" action, matching the
                        // DeleteForApplicationRoleType action below.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForApplicationRoleType";
                            x.Title = "Remove";
                            return x;
                        });
                        grid.DoubleClickPropertyName = "EditForApplicationRoleType";
                        // The new EditForApplicationRoleType entry is inserted after "Edit". The
                        // retitle that follows matches only PropertyName "Edit", so the inserted
                        // entry keeps its own "Edit " title.
                        grid.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration
                            {
                                PropertyName = "EditForApplicationRoleType",
                                Title = "Edit "
                            });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                // The toolbar New and Delete buttons are pointed at the role-type-scoped state and
                // action. A default sort is applied only when GridForm has not already set
                // InitialSort.
                layout.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                layout.Label = LabelConfiguration.TextOnly("Guardians");
                // BottomToolbar may be null, hence the null-conditional; the Tree item is removed
                // when a bottom toolbar exists.
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header HTML for the role-type new form. The {{#with __view}} block reads Title from the
        /// __view object in the template data.
        /// </summary>
        [TemplateField]
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Guardian to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state for the role-type grid; the label has an icon and no text.
        /// </summary>
        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                var state = RunAdjustment(New);
				state.Command = "NewForApplicationRoleType".EnforceAllCommandCase();
				state.LayoutCommand = "NewForApplicationRoleTypeForm".EnforceAllCommandCase();
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// The role-type field is removed because the grid this form comes from is already limited
        /// to one role type. The header template goes in at index 0, so it renders above every
        /// field.
        /// </summary>
        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("GuardianTitle", "GuardianTitle");
                layout.LayoutCommand = "NewForApplicationRoleTypeForm".EnforceAllCommandCase();
                layout.Items.RemoveBy("ApplicationRoleTypeID");
				layout.Label.Text = "Add Guardian to Application Role Type";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForApplicationRoleTypeTemplate)));
				// Any item whose PropertyName is GuardianID is wrapped in a vertical fieldset
				// labelled for finding or creating a guardian.
				layout.Items.ReplaceBy(x => x.PropertyName==nameof(GuardianID),
						new FieldSetConfiguration { Label=LabelConfiguration.TextOnly("Find an existing Guardian or create a new one..."), Layout=FieldSetLayout.Vertical, Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto(nameof(GuardianID)).WithSize(SizeConfiguration.Anchor95)
						} });
				// SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to it, so pressing
				// Enter saves and opens a blank form for the next entry.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the role-type grid; it uses EditForApplicationRoleTypeForm and an
        /// icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForApplicationRoleType
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EditForApplicationRoleType".EnforceAllCommandCase();
                state.LayoutCommand = "EditForApplicationRoleTypeForm".EnforceAllCommandCase();
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// The edit form without the role-type field; MarkFirstFocusField is applied to the
        /// remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EditForApplicationRoleTypeForm".EnforceAllCommandCase();
                layout.Items.RemoveBy("ApplicationRoleTypeID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Delete action renamed for the role-type grid and labelled "Remove". The label text is
        /// set on the Label inherited from Delete.
        /// </summary>
        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                var state = RunAdjustment(Delete);
                state.Command = "DeleteForApplicationRoleType".EnforceAllCommandCase();
				state.Label.Text = "Remove";
                return state;
            }
        }

//ForPerson

        public virtual StateConfiguration ForPerson
        {
            // Grid of guardian links for one person, loaded through GetByPersonID and matched on
            // PersonID. ForGuardianOf is built on this state, so edits here also change that state
            // unless it overrides them.
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "ForPerson".EnforceAllCommandCase();
                state.LayoutCommand = "ForPersonForm".EnforceAllCommandCase();
                state.Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetByPersonID");
                state.OperatingOnTypeMatchPropertyName = "PersonID";
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForApplicationRoleTypeForm but scoped to a person. The PersonTitle column is
        /// removed, and Delete and Edit are redirected to DeleteForPerson and EditForPerson.
        /// ForGuardianOfForm is built on this layout and inherits all of it.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "ForPersonForm".EnforceAllCommandCase();
                layout.Items.ChangeBy(a => (a as GridConfiguration) != null,
                    a =>
                    {

                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("PersonTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForPerson";
                            x.Title = "Remove";
                            return x;
                        });
                        grid.DoubleClickPropertyName = "EditForPerson";
                        grid.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration
                            {
                                PropertyName = "EditForPerson",
                                Title = "Edit "
                            });
                        // This retitle matches only PropertyName "Edit", so the EditForPerson
                        // entry inserted just before keeps its "Edit " title.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // AdjustGridSort runs only if GridForm left InitialSort unset, so a sort already
                // set there is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                layout.Label = LabelConfiguration.TextOnly("Guardians");
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header HTML placed at index 0 of NewForPersonForm.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Guardian to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state for the person grid; NewForPersonForm is its layout, and the label has an icon
        /// only.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var state = RunAdjustment(New);
				state.Command = "NewForPerson".EnforceAllCommandCase();
				state.LayoutCommand = "NewForPersonForm".EnforceAllCommandCase();
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// PersonID is removed from the form. The GuardianID item is wrapped in a find-or-create
        /// fieldset, and Enter is bound to SaveNewAndNew, as in the role-type variant.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("GuardianTitle", "GuardianTitle");
                layout.LayoutCommand = "NewForPersonForm".EnforceAllCommandCase();
                layout.Items.RemoveBy("PersonID");
				layout.Label.Text = "Add Guardian to Person";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForPersonTemplate)));
				layout.Items.ReplaceBy(x => x.PropertyName==nameof(GuardianID),
						new FieldSetConfiguration { Label=LabelConfiguration.TextOnly("Find an existing Guardian or create a new one..."), Layout=FieldSetLayout.Vertical, Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto(nameof(GuardianID)).WithSize(SizeConfiguration.Anchor95)
						} });
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the person grid, using EditForPersonForm and an icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EditForPerson".EnforceAllCommandCase();
                state.LayoutCommand = "EditForPersonForm".EnforceAllCommandCase();
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// EditForm without the PersonID field; MarkFirstFocusField is applied to what remains.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EditForPersonForm".EnforceAllCommandCase();
                layout.Items.RemoveBy("PersonID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Delete action renamed for the person grid and labelled "Remove"; ForPersonForm's toolbar
        /// and context menu point at it.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var state = RunAdjustment(Delete);
                state.Command = "DeleteForPerson".EnforceAllCommandCase();
				state.Label.Text = "Remove";
                return state;
            }
        }

        /// <summary>
        /// Key columns (GuardianID, PersonID, GuardianOfPersonID, ApplicationRoleTypeID) are listed
        /// with width 0, each next to its title column. Title columns and Order are 120 wide,
        /// LegalGuardian is 117 and Active is 54.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var list = new FastColumnList();

                list.Add("GuardianID", 0);
                list.Add("PersonTitle", 120);
                list.Add("PersonID", 0);
                list.Add("GuardianOfPersonTitle", 120);
                list.Add("GuardianOfPersonID", 0);
                list.Add("LegalGuardian", 117);
                list.Add("ApplicationRoleTypeTitle", 120);
                list.Add("ApplicationRoleTypeID", 0);
                list.Add("Active", 54);
                list.Add("Order", 120);


                return list;
            }
        }

        public override string GridLabelText => "Guardians";

        /// <summary>
        /// Sorts grids by Order, ascending.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy {PropertyName = nameof(Order), Direction = SortDirection.Ascending };

        /// <summary>
        /// Adds a filter picklist on Active, labelled "By Active Status" and 120 wide, after the
        /// first item in the base toolbar that matches the separator test.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var list = base.GridTopToolbar();

            list.InsertAfter(t => t.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"));


            return list;
        }




		//Edit

        public override string EditFormTitle => "Edit Guardian";

        /// <summary>
        /// The edit form reuses the new form's fields, taking OverrideNewFormItems when it is set
        /// and otherwise the adjusted NewFormFields. Any field added to NewFormFields therefore
        /// also shows up here, followed by the modifiable fieldset for GuardianID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                items.Add(GetModifiableFieldset(nameof(GuardianID)));

                return items;
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and adds the audit and title fields, skipping
        /// names already present. From ["GuardianID"], the result has eight names, in the order
        /// they are added.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var x = fields.ToList();

                //Custom fields
                if (!x.Contains(nameof(Created))) x.Add(nameof(Created));
                if (!x.Contains(nameof(CreatedBy))) x.Add(nameof(CreatedBy));
                if (!x.Contains(nameof(Modified))) x.Add(nameof(Modified));
                if (!x.Contains(nameof(ModifiedBy))) x.Add(nameof(ModifiedBy));
				if (!x.Contains(nameof(PersonTitle))) x.Add(nameof(PersonTitle));
				if (!x.Contains(nameof(GuardianOfPersonTitle))) x.Add(nameof(GuardianOfPersonTitle));
				if (!x.Contains(nameof(ApplicationRoleTypeTitle))) x.Add(nameof(ApplicationRoleTypeTitle));

                fields = x.ToArray();

                return fields;
            }
        }

        //Edit

		//New

        public override string NewFormTitle => "Add Guardian";

        /// <summary>
        /// The order here is the order of fields on the new and edit forms. AdjustNewForm relabels
        /// the first two, and the For* new forms remove PersonID or ApplicationRoleTypeID by name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(PersonID)),
                    FieldConfiguration.Auto(nameof(GuardianOfPersonID)),
                    FieldConfiguration.Auto(nameof(LegalGuardian)),
                    FieldConfiguration.Auto(nameof(ApplicationRoleTypeID)),
                    FieldConfiguration.Auto(nameof(Active)),
                    FieldConfiguration.Auto(nameof(Order))
                };
            }
        }

        /// <summary>
        /// Only the key travels as an extra data field on create; EditFormAdditionalDataFields
        /// builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[]
                {
                    nameof(GuardianID)
                };
            }
        }

        //New



        public class NiceView : NiceCrudViewBase<Guardian, Guardian.Full, Guardian.App, tw_Guardian, Guid, NiceView>
        {
            /// <summary>
            /// State for a logged-in guardian's own wards. It is built from scratch and loads
            /// through GetWardsForLoggedIn, with WardsForm as its layout.
            /// </summary>
            public StateConfiguration Wards
            {
                get
                {
                    var state = new StateConfiguration
                    {
                        Command = "Wards".EnforceAllCommandCase(),
                        Method = MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetWardsForLoggedIn"),
                        LayoutCommand = "WardsForm".EnforceAllCommandCase()
                    };
                    return state;
                }
            }

            /// <summary>
            /// Opens StudentPortalView's VIEW command in a window for the selected row, passing
            /// GuardianOfPersonID as PersonID. A selection is required.
            /// </summary>
            public ViewLinkConfiguration ViewStudent
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    link.ViewName = typeof(StudentPortalView);
                    link.Command = "VIEW";
                    link.Selection = SelectionConfiguration.IsRequired();
                    link.Label = LabelConfiguration.TextOnly("View");
                    link.Launch = LaunchConfiguration.Window;
                    link.ParameterMapping = new ParameterMap(nameof(GuardianOfPersonID), "PersonID");
                    return link;
                }

            }


            /// <summary>
            /// Built from a new FormConfiguration rather than from a base form, so only the three
            /// listed data fields are loaded, and rows are sorted by the ward's title.
            /// </summary>
            public LayoutConfiguration WardsForm
            {
                get
                {

                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "WardsForm".EnforceAllCommandCase();
                    layout.DataFields = new List<string>()
                    {
                        "GuardianOfPersonID",
                        "GuardianOfPersonTitle",
                        "LatestProgramTitle",
                    };
                    layout.InitialSort = new SortBy { PropertyName = nameof(GuardianOfPersonTitle) };
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row runs ViewStudent; checkmarks are hidden, so
                            // the grid offers no row checkboxes.
                            DoubleClickPropertyName = nameof(ViewStudent),
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple(nameof(GuardianOfPersonTitle), 300, "Student Name"),
                                GridColumnConfiguration.Simple(nameof(LatestProgramTitle), 300, "Latest Program"),
                                GridColumnConfiguration.Simple(nameof(ViewStudent), 100, "View Student")
                            }
                        }
                    };


                    return layout;
                }
            }

            /// <summary>
            /// These fields mirror GuardianView's field properties with the same attributes, so
            /// NiceView describes the same columns. The title fields below carry fewer attributes
            /// than in the main view.
            /// </summary>
            [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Guardian"), Sortable, DataField, DoNotEncode, Common.Admin.Views.Hidden, Disabled]
            public virtual Guid GuardianID { get; set; }

            [PicklistField(PicklistName = typeof(Platform.Application.Person.PersonPickList), Mode = PicklistMode.Single, JITDisplayPropertyName = nameof(PersonTitle)), ForeignKey(typeof(Person), null, "PersonTitle", "Person"), IsRequired, NiceName("Guardian"), Sortable, DataField, DoNotEncode]
            public virtual Guid PersonID { get; set; }

            [PicklistField(PicklistName = typeof(Platform.Application.Person.PersonPickList), FinderEditMapJSON = "{'GuardianOfPersonID':'PersonID'}", Mode = PicklistMode.Single, JITDisplayPropertyName = nameof(GuardianOfPersonTitle)), ForeignKey(typeof(Person), null, "GuardianOfPersonTitle", "Guardian Of Person"), IsRequired, NiceName("Ward"), Sortable, DataField, DoNotEncode]
            public virtual Guid GuardianOfPersonID { get; set; }

            [NiceName("Legal Guardian"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No"), NewValue(true)]
            public virtual bool LegalGuardian { get; set; }

            [PicklistField(PicklistName = typeof(Platform.Application.GuardianApplicationRoleTypePicklist), Mode = PicklistMode.Multiple), ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), IsRequired, NiceName("Application Role Type"), Sortable, DataField, DoNotEncode]
            public virtual Guid ApplicationRoleTypeID { get; set; }

            [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>"), NewValue(true)]
            public virtual bool Active { get; set; }

            [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
            public virtual int Order { get; set; }

            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.AndHoursAndMinutes), NewValue(NewValue.SpecialValue.NewTimeStamp)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.AndHoursAndMinutes), NewValue(NewValue.SpecialValue.NewTimeStamp)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            [DataField, NiceName("Application Role Type")]
            public string ApplicationRoleTypeTitle { get; set; }

            [DataField, NiceName("Person")]
            public string PersonTitle { get; set; }

            [DataField, Sortable, NiceName("Guardian Of Person")]
            public string GuardianOfPersonTitle { get; set; }

            /// <summary>
            /// The properties from here down to FamilyID have no attributes. WardsForm reads
            /// LatestProgramTitle by name.
            /// </summary>
            public string Programs { get; set; }

            public string Gender { get; set; }

            public string DateOfBirth { get; set; }

            public string LatestProgramTitle { get; set; }

            public string DefaultAddressTitle { get; set; }

            public string DefaultEmailAddressTitle { get; set; }

            public string DefaultPhoneNumberTitle { get; set; }

            public Address DefaultAddress { get; set; }

            public List<AddressJoin.Full> Addresses { get; set; }

            public List<PhoneNumberJoin.Full> PhoneNumbers { get; set; }

            public List<EmailAddress.Full> EmailAddresses { get; set; }

            public string WardFirstName { get; set; }

            public string WardLastName { get; set; }

            public Guid WardStudentID { get; set; }

            public string WardCurrentEnrollmentForDirectory { get; set; }

            public string WardLeftStatus { get; set; }

            public string WardLastEnrollment { get; set; }

            public string LatestEnrollment { get; set; }

            public string WardAllEnrollments { get; set; }

            public Guid FamilyID { get; set; }

            /// <summary>
            /// Marked as a DataField. Each read asks a new Guardian for its system class id, and
            /// the empty setter discards any value assigned to it.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get { return new Guardian().GetSystemClassId(); }
                set { }
            }

            /// <summary>
            /// Both mapping names are empty strings.
            /// </summary>
            public override string FastStringMapsToPropertyName => "";

            public override string TitlePropertyName => "";

            public override string QuickAddEmptyStringErrorMessage => "Please provide a title.";

            public override string QuickSaveMask => "Saving...";

            public override string AddLinkText => "[+] Add new Guardian";

            /// <summary>
            /// Links back to GuardianView; the grid label is taken from that view's GridForm label,
            /// through MainViewObject.
            /// </summary>
            public override Type MainViewType => typeof(GuardianView);

            public override LabelConfiguration GridLabel => MainViewObject.GridForm.Label;
        }
    }
}
