/*
 * Configures the admin screens for records that link a person to an extended care session, with an
 * application role type, an optional session group, an order and an active flag. The data-field
 * properties describe the columns and their editors. Two families of state and layout properties
 * scope the same grid and new-record form either to one person or to one session, and each reworks
 * the copy of the generic Grid, GridForm, New, NewForm or Delete configuration that RunAdjustment
 * returns. Each state's LayoutCommand string must equal the LayoutCommand set by its matching
 * layout property. The data-binding overrides supply the grid columns, the default sort and the
 * field lists that the generic forms start from.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// The view works on the ExtendedCareSessionJoinPerson entity, its Full and App types and the
    /// tw_ExtendedCareSessionJoinPerson data class, keyed by a Guid.
    /// </summary>
    public class ExtendedCareSessionJoinPersonView : CrudViewBaseSimple<ExtendedCareSessionJoinPerson, ExtendedCareSessionJoinPerson.Full, ExtendedCareSessionJoinPerson.App, Galsanex.Platform.Application.Data.tw_ExtendedCareSessionJoinPerson, Guid> {
        #region Data Fields
        /// <summary>
        /// Firstname and Lastname are plain data fields with no editor attributes;
        /// AdjustGridDataFields requests them so the person finder's "{{Lastname}}, {{Firstname}}"
        /// title template on PersonID has values to fill.
        /// </summary>
        [DataField]
        public string Firstname {get;set;}
        [DataField]
        public string Lastname {get;set;}
        /// <summary>
        /// Takes the base list of grid data fields and appends Firstname and Lastname without
        /// checking for duplicates, so a base list that already names them will hold them twice.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields){
            var fields = base.AdjustGridDataFields(DataFields);
            fields.Add("Firstname");
            fields.Add("Lastname");
            return fields;
        }
        #endregion
        #region CRUD Support
        /// <summary>
        /// Primary key: a new record gets a fresh Guid, and the field is required but hidden and
        /// disabled, so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Extended Care Session Join Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExtendedCareSessionJoinPersonID {get;set;}

        /// <summary>
        /// The person picker is dynamic with type-ahead off and no option to create a new person,
        /// and it shows PersonTitle as its display text; the ForeignKey attribute ties PersonTitle
        /// to the person's Title.
        /// </summary>
        [PicklistField(TurnOffTypeAhead=true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Dynamic, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PersonID {get;set;}

        /// <summary>
        /// Display title of the linked person; EditFormAdditionalDataFields asks for it so the
        /// HeaderForEdit template can show it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// The session picker uses a static list, and the ForeignKey attribute ties
        /// ExtendedCareSessionTitle to the session's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.Static)]
        [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExtendedCareSessionID {get;set;}

        /// <summary>
        /// Display title of the linked session; the per-session grid layout removes this column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Session")]
        public string ExtendedCareSessionTitle { get; set; }

        /// <summary>
        /// The role type has a static picklist but no ForeignKey attribute, so no title property is
        /// paired with it and the grid shows the ApplicationRoleTypeID column directly.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareApplicationRoleTypePicklist), Mode = PicklistMode.Static)]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ApplicationRoleTypeID {get;set;}

        /// <summary>
        /// Nullable and without IsRequired, so a link may have no session group; its title goes to
        /// ExtendedCareSessionGroupTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList), Mode = PicklistMode.Static)]
        [ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "ExtendedCareSessionGroupTitle", "Session Group")]
        [NiceName("Extended Care Session Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ExtendedCareSessionGroupID {get;set;}

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Session Group")]
        public string ExtendedCareSessionGroupTitle { get; set; }

        /// <summary>
        /// GridInitialSort sorts on this field, so it sets the default row order of the grids.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order {get;set;}

        /// <summary>
        /// New links start as active; the grid shows the value as an Active or Inactive span, and
        /// the toolbar filter added in GridTopToolbar filters on it.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
        public virtual bool Active {get;set;}

        /// <summary>
        /// Set to the current time on a new record and disabled in the form; Modified works the
        /// same way.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.DateTimeNow)]
        public virtual DateTime Created {get;set;}

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy {get;set;}

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.DateTimeNow)]
        public virtual DateTime Modified {get;set;}

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy {get;set;}

#endregion
#region Allowed State Methods
        /// <summary>
        /// Per-person grid state: it loads rows through the App type's GetByPersonID method and
        /// matches the operating-on record by its PersonID property.
        /// </summary>
        public virtual StateConfiguration ForPerson {
            get {
                var result = RunAdjustment(Grid);
                result.Command = "FORPERSON";
                result.LayoutCommand = "FORPERSONFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionJoinPerson.App), "GetByPersonID");
                result.OperatingOnTypeMatchPropertyName = "PersonID";
                // When OperatingOnTypes is already a list, Person and ExtendedCareSession are
                // added only if absent, so reading the property again adds no duplicates.
                var operatingOn = result.OperatingOnTypes ?? new List<Type>();
                if(!operatingOn.Contains(typeof(Person))) operatingOn.Add(typeof(Person));
                if(!operatingOn.Contains(typeof(ExtendedCareSession))) operatingOn.Add(typeof(ExtendedCareSession));
                return result;
            }
        }
        /// <summary>
        /// Per-person grid layout, shown when the ForPerson state sends its FORPERSONFORM layout
        /// command.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm {
            get {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORPERSONFORM";
                // Each grid item in the layout is changed in place: the person column is dropped,
                // Delete becomes the per-person remove action, and editing is pointed at the
                // linked session.
                Galsanex.Common.Admin.Views.Extensions.ChangeBy(result.Items, a=> a is GridConfiguration, a => { 
                    var grid = a as GridConfiguration; 
                    Galsanex.Common.Admin.Views.Extensions.RemoveBy(grid.ColumnSetup, "PersonTitle"); 
                    grid.ContextMenu.ChangeBy(x =>  x.PropertyName == "Delete", x => { 
                        x.PropertyName = "DeleteForPerson"; 
                        x.Title = "Remove"; 
                        return x; 
                    }); 
                    grid.DoubleClickPropertyName = "EditForPersonForm";
                    // The new item goes in after Edit before Edit is retitled; its property name
                    // is EditForPersonForm, so the next ChangeBy, which matches only "Edit",
                    // leaves it alone.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForPersonForm", Title = "Edit Person" } );
                    grid.ContextMenu.ChangeBy(x =>  x.PropertyName == "Edit", x => { 
                        x.Title = "Edit Relationship to Person"; 
                        return x; 
                    }); 
                    return grid; 
                });
                // New and Delete on the top toolbar are renamed to the per-person actions, so a
                // new record opens NewForPerson and a removal runs DeleteForPerson.
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar, "New", "NewForPerson");
                // A layout with no initial sort gets one from AdjustGridSort; GridInitialSort
                // sorts on Order.
                if(result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar,"Delete","DeleteForPerson");
                result.Label = LabelConfiguration.TextOnly("Belongs to Extended Care Sessions");
                // The bottom toolbar may be null, so the Tree item is removed only when a bottom
                // toolbar exists.
                if(result.BottomToolbar != null) Galsanex.Common.Admin.Views.Extensions.RemoveBy(result.BottomToolbar, "Tree");
                // Worked out after every item change, so the focus field comes from the final item
                // list.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Header for the per-person new form; {{#with __view}}{{Title}}{{/with}} writes the Title
        /// of the current view's record.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate {
            get {
                return "<div class='tw-info-header'>Add Person <b>{{#with __view}}{{Title}}{{/with}}</b> to Extended Care Session</div>";
            }
        }
        /// <summary>
        /// Per-person new-record state that opens the NEWFORPERSONFORM layout with an add-new icon
        /// and no label text.
        /// </summary>
        public virtual StateConfiguration NewForPerson {
            get {
                var result = RunAdjustment(New);
                result.Command = "NEWFORPERSON";
                result.LayoutCommand = "NEWFORPERSONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New-record form for the per-person case: the PersonID field is removed, the template
        /// header is placed first, and the session picker is wrapped in a fieldset at 95% anchor
        /// width.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm {
            get {
                var result = RunAdjustment(NewForm);
                var extendedCareSessionMap = new ParameterMap("Title","ExtendedCareSessionTitle");
                result.LayoutCommand = "NEWFORPERSONFORM";
                Galsanex.Common.Admin.Views.Extensions.RemoveBy(result.Items, "PersonID");
                result.Label.Text = "Add Extended Care Session to Person";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                Galsanex.Common.Admin.Views.Extensions.ReplaceBy(result.Items, x => x.PropertyName == "ExtendedCareSessionID", new FieldSetConfiguration(){
                    Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>(){
                        FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // SaveNewAndContinue is renamed to SaveNewAndNew and made the Enter action, so
                // pressing Enter saves and starts another link.
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
                Galsanex.Common.Admin.Views.Extensions.SetEnter(result.TopToolbar, "SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Per-person remove action; it starts from this view's Delete, which sets the
        /// "Removing..." mask, and changes only the command and label.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson {
            get {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORPERSON";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Opens the linked session in ExtendedCareSessionView with the EDIT command in a new
        /// window; a selected row is required.
        /// </summary>
        public virtual ViewLinkConfiguration EditForPersonForm {
            get {
                return new ViewLinkConfiguration { 
                    ViewName =  typeof(ExtendedCareSessionView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Extended Care Session", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        /// <summary>
        /// Opens PersonView with the NEW command in a new window; "*" is its only entry in
        /// IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareSessionForPerson {
            get {
                return new ViewLinkConfiguration { 
                    ViewName =  typeof(PersonView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Extended Care Session", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>(){"*"}
                };
            }
        }
        /// <summary>
        /// Per-session grid state: it loads rows through the App type's GetByExtendedCareSessionID
        /// method and matches the operating-on record by its ExtendedCareSessionID property.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSession {
            get {
                var result = RunAdjustment(Grid);
                result.Command = "FOREXTENDEDCARESESSION";
                result.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionJoinPerson.App), "GetByExtendedCareSessionID");
                result.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                // When OperatingOnTypes is already a list, the same two types are added only if
                // absent, as in ForPerson.
                var operatingOn = result.OperatingOnTypes ?? new List<Type>();
                if(!operatingOn.Contains(typeof(Person))) operatingOn.Add(typeof(Person));
                if(!operatingOn.Contains(typeof(ExtendedCareSession))) operatingOn.Add(typeof(ExtendedCareSession));
                return result;
            }
        }
        /// <summary>
        /// Per-session grid layout: it drops the session title column, points Delete at
        /// DeleteForExtendedCareSession and editing at EditForExtendedCareSessionForm, in the same
        /// order of steps as ForPersonForm.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareSessionForm {
            get {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                Galsanex.Common.Admin.Views.Extensions.ChangeBy(result.Items, a=> a is GridConfiguration, a => { 
                    var grid = a as GridConfiguration; 
                    Galsanex.Common.Admin.Views.Extensions.RemoveBy(grid.ColumnSetup, "ExtendedCareSessionTitle"); 
                    grid.ContextMenu.ChangeBy(x =>  x.PropertyName == "Delete", x => { 
                        x.PropertyName = "DeleteForExtendedCareSession"; 
                        x.Title = "Remove"; 
                        return x; 
                    }); 
                    grid.DoubleClickPropertyName = "EditForExtendedCareSessionForm";
                    // As in ForPersonForm, the item is inserted before Edit is retitled, so the
                    // retitling only reaches the original Edit entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareSessionForm", Title = "Edit Person" } );
                    grid.ContextMenu.ChangeBy(x =>  x.PropertyName == "Edit", x => { 
                        x.Title = "Edit Relationship to Person"; 
                        return x; 
                    }); 
                    return grid; 
                });
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar, "New", "NewForExtendedCareSession");
                if(result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForExtendedCareSessionForm"));
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar,"Delete","DeleteForExtendedCareSession");
                result.Label = LabelConfiguration.TextOnly("Using this Extended Care Session");
                // The Tree item is removed only when a bottom toolbar exists.
                if(result.BottomToolbar != null) Galsanex.Common.Admin.Views.Extensions.RemoveBy(result.BottomToolbar, "Tree");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Header for the per-session new form, showing the current view's Title in bold.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareSessionTemplate {
            get {
                return "<div class='tw-info-header'>Add Person to Extended Care Session <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Per-session new-record state that opens the NEWFOREXTENDEDCARESESSIONFORM layout.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSession {
            get {
                var result = RunAdjustment(New);
                result.Command = "NEWFOREXTENDEDCARESESSION";
                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New-record form for the per-session case: the ExtendedCareSessionID field is removed,
        /// and the person picker is wrapped in a fieldset under a template header.
        /// </summary>
        public virtual LayoutConfiguration NewForExtendedCareSessionForm {
            get {
                var result = RunAdjustment(NewForm);
                var extendedCareSessionMap = new ParameterMap("Title","PersonTitle");
                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                Galsanex.Common.Admin.Views.Extensions.RemoveBy(result.Items, "ExtendedCareSessionID");
                result.Label.Text = "Add Person to Extended Care Session";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"));
                Galsanex.Common.Admin.Views.Extensions.ReplaceBy(result.Items, x => x.PropertyName == "PersonID", new FieldSetConfiguration(){
                    Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>(){
                        FieldConfiguration.Auto("PersonID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // As in the per-person form, Enter runs the renamed SaveNewAndNew action.
                Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(result.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
                Galsanex.Common.Admin.Views.Extensions.SetEnter(result.TopToolbar, "SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Per-session remove action, built from this view's Delete with its own command.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSession {
            get {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFOREXTENDEDCARESESSION";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Opens the linked person in PersonView for editing in a new window; a selected row is
        /// required.
        /// </summary>
        public virtual ViewLinkConfiguration EditForExtendedCareSessionForm {
            get {
                return new ViewLinkConfiguration { 
                    ViewName =  typeof(PersonView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        /// <summary>
        /// Opens ExtendedCareSessionView with the NEW command in a new window; "*" is its only
        /// entry in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewPersonForExtendedCareSession {
            get {
                return new ViewLinkConfiguration { 
                    ViewName =  typeof(ExtendedCareSessionView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>(){"*"}
                };
            }
        }
#endregion
#region Data Binding
        /// <summary>
        /// Columns in display order with their widths: the three Guid key columns get width 0,
        /// Active gets 54, and every other column gets 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                var result = new FastColumnList();
                result.Add("ExtendedCareSessionJoinPersonID",0);
                result.Add("PersonTitle",120);
                result.Add("PersonID",0);
                result.Add("ExtendedCareSessionTitle",120);
                result.Add("ExtendedCareSessionID",0);
                result.Add("ApplicationRoleTypeID",120);
                result.Add("ExtendedCareSessionGroupID",120);
                result.Add("Order",120);
                result.Add("Active",54);
                return result;
            }
        }
        public override string GridLabelText {
            get {
                return "Extended Care Session Join People";
            }
        }
        /// <summary>
        /// Default sort for the grids; ForPersonForm and ForExtendedCareSessionForm rely on it
        /// through AdjustGridSort when no initial sort is set.
        /// </summary>
        public override SortBy GridInitialSort {
            get {
                return new SortBy() { PropertyName = "Order" };
            }
        }
        /// <summary>
        /// Puts an "By Active Status" boolean picklist right after the grid search button,
        /// filtering on Active with "true" as its last argument.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar(){
            var result = base.GridTopToolbar();
            result.InsertAfter(t => t.Type == ToolbarItemType.GridSearchButton, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),"Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return result;
        }
        /// <summary>
        /// Concatenation gives "Edit  Person to Extended Care Session ", spaces kept exactly as
        /// written.
        /// </summary>
        public override string EditFormTitle {
            get {
                return "Edit" + " " + " Person to Extended Care Session " + "";
            }
        }
        /// <summary>
        /// Edit-form header that fills {{PersonTitle}} and {{ExtendedCareSessionTitle}};
        /// EditFormAdditionalDataFields asks for both so the template has values.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit {
            get {
                return "<div style='padding: 10px;'>" + 
                    "Person :&nbsp;&nbsp;" + "<b>{{PersonTitle}}</b>" + "<br/><br/>" + 
                    "Extended Care Session:&nbsp;&nbsp;" + "<b>{{ExtendedCareSessionTitle}}</b>" +
                    "</div>";
            }
        }
        /// <summary>
        /// Builds the edit form from the new-form items, taking OverrideNewFormItems when it is set
        /// and otherwise the adjusted NewFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The button row is inserted at index 0 and then the header is inserted at index
                // 0, so the header ends up first and the buttons second.
                result.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() { 
                    FieldConfiguration.Button("EditForPersonForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForExtendedCareSessionForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                result.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // PersonID and ExtendedCareSessionID are removed from the edit form, so an
                // existing link's two ends can only be viewed through the header and buttons.
                Galsanex.Common.Admin.Views.Extensions.RemoveBy(result, "PersonID");
                Galsanex.Common.Admin.Views.Extensions.RemoveBy(result, "ExtendedCareSessionID");
                // The fieldset built by GetModifiableFieldset for the key field goes at the end of
                // the form.
                result.Add(GetModifiableFieldset("ExtendedCareSessionJoinPersonID"));
                return result;
            }
        }
        /// <summary>
        /// Copies the new-form extra fields into a list and adds each audit and title field only if
        /// it is absent. With NewFormAdditionalDataFields as defined here this gives 8 entries: the
        /// key, Created, CreatedBy, Modified, ModifiedBy and the three title fields.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var result = NewFormAdditionalDataFields;
                var fields = result.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("PersonTitle")) fields.Add("PersonTitle");
                if (!fields.Contains("ExtendedCareSessionTitle")) fields.Add("ExtendedCareSessionTitle");
                if (!fields.Contains("ExtendedCareSessionGroupTitle")) fields.Add("ExtendedCareSessionGroupTitle");
                result = fields.ToArray();
                return result;
            }
        }
        public override string NewFormTitle {
            get {
                return "Add" + " " + " Person to Extended Care Session " + "";
            }
        }
        /// <summary>
        /// Fields of the new form in order; EditFormFields and both per-context new forms start
        /// from this list and then remove or wrap entries.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>() { 
                    FieldConfiguration.Auto("PersonID"),
                    FieldConfiguration.Auto("ExtendedCareSessionID"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("ExtendedCareSessionGroupID"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }
        /// <summary>
        /// The key is the only extra data field on the new form, and the edit form's list is built
        /// on top of it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[] {
                    "ExtendedCareSessionJoinPersonID"
                };
            }
        }
        /// <summary>
        /// Delete shows "Remove" with the remove icon rather than a delete wording.
        /// </summary>
        public override LabelConfiguration DeleteLabel {
            get {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }
        /// <summary>
        /// The base delete action gets the "Removing..." mask while it runs; DeleteForPerson and
        /// DeleteForExtendedCareSession both start from this property.
        /// </summary>
        public override ActionConfiguration Delete {
            get {
                var result = base.Delete;
                result.Mask = "Removing...";
                return result;
            }
        }
#endregion
    }
}
