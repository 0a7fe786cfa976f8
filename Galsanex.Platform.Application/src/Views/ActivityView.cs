/*
 * Describes how the admin screens and the volunteer portal show and edit Activity records.
 * Attributed properties define the record's data fields, and overrides set its grid columns and
 * its new and edit forms. Named states, actions and layouts are matched by Command and
 * LayoutCommand strings, and each state here uses the same LayoutCommand string as one layout
 * property. The variants for an activity template, activity type, volunteer event, supervising
 * person, generic parent or system class start from the shared Grid, GridForm, New, Edit and
 * Delete configurations. Each renames their commands and removes the field its context already
 * supplies. The nested ParentFinderView attaches an Activity to a parent record, and the nested
 * NiceView builds the portal's opportunity, signup and time-slot views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin view of Activity records keyed by Guid, built on CrudViewBaseSimple with Activity,
    /// Activity.Full, Activity.App and the tw_Activity data type. Most properties return a fresh
    /// configuration each time they are read, so one property can start from another and change it.
    /// </summary>
    public class ActivityView : CrudViewBaseSimple<Activity,Activity.Full,Activity.App,Data.tw_Activity,Guid>
    {
        /// <summary>The Activity records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Activity.App), "GetByParentSystemClassID"));

        #region Actionable Properties

        /// <summary>
        /// Holds the user's choice on ADDTOVOLUNTEEREVENTFORM. The picklist is list-only and offers
        /// only activities not already in the volunteer event. AddExistingToVolunteerEvent reads
        /// the value from the posted parameters under this exact name.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ActivitiesNotInVolunteerEventPickList), Mode = PicklistMode.ListOnly)]
        public Guid? ExistingActivityID { get; set; }
        

        /// <summary>
        /// Opens NEWFROMTEMPLATEFORM, a new-activity form that is first filled from an Activity
        /// Template. The initial record comes from Activity.App.GetNew, which is looked up by its
        /// name string. The mask text is shown while that call runs.
        /// </summary>
        public StateConfiguration NewFromTemplate
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "NEWFROMTEMPLATE";
                result.LayoutCommand = "NEWFROMTEMPLATEFORM";
                result.Label = LabelConfiguration.TextOnly("New from Activity Template");
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetNew");
                result.Mask = "Loading...";
                return result;
            }
        }

        /// <summary>
        /// Opens the small "add existing" form. Its lambda runs first to check the volunteer event
        /// and to put that event's title into the parameters.
        /// </summary>
        public StateConfiguration AddToVolunteerEvent
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "ADDTOVOLUNTEEREVENT";
                result.LayoutCommand = "ADDTOVOLUNTEEREVENTFORM";
                result.Label = LabelConfiguration.TextOnly("Add Existing");
                result.Method = MethodConfiguration.LambdaMethod(
                    delegate(ParameterDictionary p)
                    {
                        // The VolunteerEventID parameter has to be passed in by the calling
                        // screen. A missing value and an unknown id both throw, so the form never
                        // opens without a real event.
                        var volunteerEventID = p.GetValueOr<Guid?>("VolunteerEventID",null);
                        if (volunteerEventID == null)
                            throw new Exception("A VolunteerEventID was not provided, I cannot proceed.");
                        var volunteerEvent = VolunteerEvent.App.Get(volunteerEventID.Value);
                        if (volunteerEvent == null)
                            throw new Exception("The VolunteerEventID provided did not match any known Volunteer Event.");
                        // The parameter dictionary is changed in place and returned. The
                        // {{VolunteerEventTitle}} placeholder in AddToVolunteerEventForm's label
                        // reads this key.
                        p["VolunteerEventTitle"] = volunteerEvent.Title;
                        return p;
                    });
                return result;
            }
        }

        /// <summary>
        /// Save button of AddToVolunteerEventForm. It needs a selected record, picks the first one
        /// on its own, closes the window, resets the dirty flag, and reports that Activity data
        /// changed.
        /// </summary>
        public ActionConfiguration AddExistingToVolunteerEvent
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "ADDEXISTINTOVOLUNTEEREVENT";
                result.Label = LabelConfiguration.TextAndIcon("Add", "tw-icon-saveandclose");
                result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                result.ResetDirty = true;
                result.Close = true;
                result.CausesDataChange = true;
                result.OperatingOnTypes = new List<Type> { typeof(Activity) };
                result.Method = MethodConfiguration.LambdaMethod(
                    delegate(ParameterDictionary p)
                    {
                        // Starts from the shared success collection and adds results to it. A
                        // missing choice therefore comes back as a message on the
                        // ExistingActivityID field, not as an exception as in AddToVolunteerEvent.
                        var result2 = ValidationResultCollection.Success;
                        var existingActivityID = p.GetValueOr<Guid?>("ExistingActivityID", null);
                        if (existingActivityID == null)
                        {
                            result2.AddResult("ExistingActivityID", "Please select an existing Activity");
                            return result2;
                        }
                        // VolunteerEventID is posted back because AddToVolunteerEventForm lists it
                        // among its DataFields even though no visible field shows it.
                        var volunteerEventID = p.GetValueOr<Guid?>("VolunteerEventID",null);
                        // The collection returned by SetVolunteerEvent is combined with result2
                        // through the collection's + operator, and the combined result is returned
                        // to the caller.
                        result2 += Activity.App.SetVolunteerEvent( existingActivityID.Value, volunteerEventID.Value );
                        return result2;
                    });
                return result;
            }
        }

        /// <summary>
        /// Holds only a command and a save method, with no label or toolbar settings.
        /// SaveNewAndClose and SaveNewAndContinue read its Method so that both buttons save through
        /// the same lambda.
        /// </summary>
        public ActionConfiguration SaveNew
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "SAVEENEW";
                result.Method = MethodConfiguration.LambdaMethod(
                    delegate(ParameterDictionary p)
                    {
                        // A blank Activity is filled from the posted form values by
                        // ApplyDictionary. It is then passed to CreateFromTemplate instead of the
                        // plain save, so the template-driven new form and the usual new form both
                        // go through this path.
                        var activity = new Activity();
                        activity.ApplyDictionary(p);
                        return Activity.App.CreateFromTemplate(activity);
                    });
                return result;
            }
        }

        /// <summary>
        /// Hides the inherited member with 'new'. It takes the standard SaveAndClose action,
        /// changes it in place, and keeps its label, close and toolbar behaviour while routing the
        /// save to SaveNew's lambda.
        /// </summary>
        public new ActionConfiguration SaveNewAndClose
        {
            get
            {
                var result = SaveAndClose;
                result.Command = "SAVENEWANDCLOSE";
                // Each read of SaveNew builds a new ActionConfiguration, and only its Method is
                // taken from it.
                result.Method = SaveNew.Method;
                result.Dirty = null;
                return result;
            }
        }

        /// <summary>
        /// Works like SaveNewAndClose but starts from SaveAndContinue, so the window stays open
        /// after saving. AdjustNewForm and NewFromTemplateForm put this action second in their
        /// toolbars.
        /// </summary>
        public new ActionConfiguration SaveNewAndContinue
        {
            get
            {
                var result = SaveAndContinue;
                result.Command = "SAVENEWANDCONTINUE";
                result.Method = SaveNew.Method;
                result.Dirty = null;
                return result;
            }
        }

        #endregion

        #region LayoutConfigurations

        /// <summary>
        /// Form built from nothing rather than from a base layout. It has one visible picker, while
        /// VolunteerEventID and VolunteerEventTitle travel as data fields only. The title fills the
        /// label, and the id is read back by AddExistingToVolunteerEvent.
        /// </summary>
        public LayoutConfiguration AddToVolunteerEventForm
        {
            get
            {
                var result = new FormConfiguration();
                result.LayoutCommand = "ADDTOVOLUNTEEREVENTFORM";
                result.DataFields = new List<string> { "VolunteerEventID", "VolunteerEventTitle", "ExistingActivityID" };
                result.Label = LabelConfiguration.TextOnly("Add existing Activity to {{VolunteerEventTitle}}");
                // Toolbar entries refer to properties by name. "AddExistingToVolunteerEvent" is
                // the action defined above, and "Close" comes from the base view.
                result.TopToolbar = new List<ToolbarItemConfiguration> { 
                    ToolbarItemConfiguration.Action("AddExistingToVolunteerEvent"),
                    ToolbarItemConfiguration.Action("Close")
                };
                result.Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExistingActivityID") };
                return result;
            }
        }

        /// <summary>
        /// Starts from the standard NewForm and changes it in steps. It removes the parent fields,
        /// makes sure Instructions is carried as data, adds the save-and-continue button, puts the
        /// template picker first, and adds a reaction that copies template values into the form.
        /// </summary>
        public LayoutConfiguration NewFromTemplateForm
        {
            get
            {
                var result = NewForm;
                result.LayoutCommand = "NEWFROMTEMPLATEFORM";

                // A template-based activity is made without a parent, so both halves of the parent
                // reference (record id and system class) are removed together.
                result.Items.RemoveBy("ParentID");
                result.Items.RemoveBy("ParentSystemClassID");

                // The check keeps Instructions from being added twice when NewForm already carries
                // it. The template reaction below returns an Instructions value that needs this
                // data field.
                if (!result.DataFields.Contains("Instructions"))
                    result.DataFields.Add("Instructions");
                result.TopToolbar.InsertAt(1,ToolbarItemConfiguration.Action("SaveNewAndContinue"));

                // Index 0 puts the template picker at the top of the form, so the template is
                // chosen before the fields it fills.
                result.Items.InsertAt(0, FieldConfiguration.Auto("ActivityTemplateID"));
                // Assigning a new list replaces any reactions NewForm already had, not adds to
                // them.
                result.Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        // Runs each time ActivityTemplateID changes. The returned object's
                        // property names must match the form's field names, since they are the
                        // values placed back into the form.
                        Trigger = new ReactionTriggerConfiguration("ActivityTemplateID"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("ActivityTemplateChanges",
                             delegate(ParameterDictionary p)
                             {
                                 // No template chosen, or an id that matches no template, returns
                                 // null from the reaction.
                                 var olID = p.GetValueOr<Guid?>("ActivityTemplateID",null);
                                 if (olID == null) return null;
                                 var item = ActivityTemplate.App.Get(olID.Value);
                                 if (item == null) return null;
                                 // Null Description and Instructions become empty strings. The
                                 // template's DefaultBlockSizeInMinutes is returned under the
                                 // form's name DefaultBlockSizeMinutes. For example, a template
                                 // with DefaultBlockSizeInMinutes 30 and no Description gives
                                 // DefaultBlockSizeMinutes = 30 and Description = "".
                                 return new { Description = item.Description ?? "", Instructions = item.Instructions ?? "", ActivityTypeID = item.ActivityTypeID, SupervisorPersonID = item.SupervisorPersonID, DefaultBlockSizeMinutes = item.DefaultBlockSizeInMinutes, Title = item.Title };
                            })
                    }
                };

                return result;
            }
        }


        #endregion

        /// <summary>
        /// Changes the main grid layout in three steps: it may add a warning, then replaces the
        /// toolbar, then may add a help button.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The warning is added only while the VolunteersUseOnlyMisc client setting is true. It
            // goes at index 0, so it sits above the grid.
            if (ClientSettingBase<bool,ClientSettings.VolunteersUseOnlyMisc>.GetValue())
            {
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<span style=\"color:Red;\">The Volunteers Module is set to ONLY use Misc Work Logs.  Activities will not be visible in the portal!  You can change this in Client Settings."));
            }
            // Replaces the whole toolbar rather than editing it. Both New and NewFromTemplate sit
            // under one grouped "New" button, which is the grouped item that
            // ChangeForVolunteerEventForm later extends.
            layout.TopToolbar = new List<ToolbarItemConfiguration> {
                ToolbarItemConfiguration.GroupedActions( LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"), new string[] { "New", "NewFromTemplate" }),
                ToolbarItemConfiguration.Action("Edit"),
                ToolbarItemConfiguration.Action("Delete")
            };
            // The feature is looked up by this view type and the layout name "GRIDFORM". The help
            // button is added, with FeatureID as its parameter, only when a feature id is found.
            var fid = Feature.App.GetFeatureIDForViewLayout(typeof(ActivityView), "GRIDFORM");
            if (fid != null)
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", fid)));
            return layout;
        }

        /// <summary>
        /// Drops three columns that GridColumns defines. Instructions and the two parent titles
        /// stay out of the main grid, while the zero-width helper columns stay in. Each RemoveBy
        /// returns the list, so the calls chain.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns
                .RemoveBy("Instructions")
                .RemoveBy("ParentTitle")
                .RemoveBy("ParentSystemClassTitle");
        }

        /// <summary>
        /// The edit form must not change an activity's template or its parent link, so these three
        /// fields are removed.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .RemoveBy("ActivityTemplateID")
                .RemoveBy("ParentID")
                .RemoveBy("ParentSystemClassID");
        }

        /// <summary>
        /// Takes the base New state and lists Title, ActivityTypeID and Description under
        /// IgnoreParameters. ChangeNewForActivityType and ChangeNewForActivityTemplate set the list
        /// back to null for their contexts.
        /// </summary>
        public override StateConfiguration New
        {
            get
            {
                var result = base.New;
                result.IgnoreParameters = new List<string>
                {
                    "Title",
                    "ActivityTypeID",
                    "Description"
                };
                return result;
            }
        }

        /// <summary>
        /// Ignores the incoming Fields and always returns these seven names. The
        /// ActivityTemplateID, ParentID and ParentSystemClassID entries of NewFormFields therefore
        /// do not appear through this path. EditFormFields calls this method too, so the edit form
        /// starts from the same seven.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return new Galsanex.Common.Admin.Views.Fast.Fields
            {
                "Title",
                "ActivityTypeID",
                "Description",
                "Instructions",
                "SupervisorPersonID",
                "VolunteerEventID",
                "DefaultBlockSizeMinutes"
            };
        }

        /// <summary>
        /// Index 1 puts SaveNewAndContinue right after the first toolbar item. The contextual New
        /// forms later rename this entry to SaveNewAndNew, so they rely on it being here.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(1,ToolbarItemConfiguration.Action("SaveNewAndContinue"));
            return layout;
        }

        #region State Configurations

        /// <summary>
        /// Double-clicking a grid row opens Edit. AddToVolunteerEvent is appended to the first
        /// toolbar item that has grouped actions, which is the "New" group that AdjustGridForm
        /// builds. When no grouped item exists, the toolbar is left as it is.
        /// </summary>
        public LayoutConfiguration ChangeForVolunteerEventForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "Edit";
            var tb = layout.TopToolbar.Where(x => x.GroupedActionPropertyNames != null).FirstOrDefault();
            if(tb != null)
            {
                tb.GroupedActionPropertyNames.Add("AddToVolunteerEvent");               
            }
            return layout;
        }

        /// <summary>
        /// The layout is cast to FormConfiguration to reach its grid and toolbar. The first toolbar
        /// item is removed whatever it is, and CleanupToolbarList then tidies what remains. The
        /// original Layout reference is returned, and it is the same object that was changed.
        /// </summary>
        public LayoutConfiguration ChangeForActivityTemplateForm(LayoutConfiguration Layout)
        {
            var layout = Layout as FormConfiguration;
            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "Edit";
            layout.TopToolbar.RemoveAt(0);
            layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
            return Layout;
        }

        /// <summary>
        /// Clearing IgnoreParameters undoes the list set in New, so that no parameter names are
        /// listed as ignored in this context.
        /// </summary>
        public StateConfiguration ChangeNewForActivityType(StateConfiguration State)
        {
            State.IgnoreParameters = null;
            return State;
        }

        public StateConfiguration ChangeNewForActivityTemplate(StateConfiguration State)
        {
            State.IgnoreParameters = null;
            return State;
        }

        #endregion

        #region Join Properties

        /// <summary>
        /// Title of the linked parent record, filled by a join. It is sortable and searchable, but
        /// AdjustGridColumns removes it from the main grid and ForParentForm removes it from its
        /// own grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Display name of the parent's system class, the text counterpart of ParentSystemClassID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        #endregion

        #region Extra Properties

        /// <summary>
        /// Computed per row from ParentSystemClassID through TraitHelper. The empty setter lets
        /// data binding assign it without effect. EditParentDynamic reads it to choose which editor
        /// view opens for the row's parent.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }
        [DataField]
        public string EditParentCommand
        {
            // Fixed command "EDIT" that EditParentDynamic uses for the parent's editor. It is
            // exposed as a data field so the command can be read from the row.
            get { return "EDIT"; }
        }

        [DataField]
        public string MapParentIDToOnEdit
        {
            // Returns the name of the first primary key of the parent's type, so EditParentDynamic
            // can hand ParentID to that editor under the name it expects. It returns null when
            // ParentSystemClassID is null, when the class maps to no type, when the type is not an
            // IGalsanexLinqObject, or when it declares no keys.
            get
            {
                var ssi = GetFromTransformObject<int?>("ParentSystemClassID");
                if(ssi != null)
                {
                    var ty = SystemClass.App.GetType(ssi.Value);
                    if (ty != null)
                    {
                        // The parent type is created only to read its PrimaryKeyNames, so it needs
                        // a public parameterless constructor. A type that is not an
                        // IGalsanexLinqObject makes the 'as' cast return null, which leads to the
                        // null result.
                        var oo = Activator.CreateInstance(ty) as IGalsanexLinqObject;
                        if (oo != null)
                        {
                            var ss = oo.PrimaryKeyNames;
                            if (ss.Length > 0)
                                return ss[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        #endregion

        /// <summary>
        /// Primary key. A new record gets the next Guid through NewValue. It is hidden and
        /// disabled, so it is never typed in on the forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NextIntOrGuid)]
        [IsRequired]
        [NiceName("Activity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ActivityID { get; set; }

        /// <summary>
        /// Required and a non-nullable Guid, so every activity belongs to one category. The
        /// ForeignKey attribute names the ActivityType Title column, shown through the
        /// ActivityTypeTitle property and labelled "Activity Category".
        /// </summary>
        [PicklistField(PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = PicklistMode.ListOnly)]
        [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "Activity Category")]
        [IsRequired]
        [NiceName("Activity Category", "Activity categories help you group and organize your volunteer activities. For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. Categories can be used when running reports and they also permit volunteers to filter opportunities by activity categories in the portal.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ActivityTypeID { get; set; }
        /// <summary>
        /// Text form of ActivityTypeID filled by the join, and the column shown in grids.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Activity Category")]
        public string ActivityTypeTitle { get; set; }

        /// <summary>
        /// Optional link to the ActivityTemplate the activity was made from. NewFromTemplateForm's
        /// reaction reads it, and the edit form removes it.
        /// </summary>
        [PicklistField(PicklistName = typeof(ActivityTemplate.ActivityTemplatePickList), Mode = PicklistMode.ListOnly)]
        [ForeignKey(typeof(ActivityTemplate), "Title", "ActivityTemplateTitle", "Activity Template")]
        [NiceName("Activity Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ActivityTemplateID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Activity Template")]
        public string ActivityTemplateTitle { get; set; }

        /// <summary>
        /// Id of the parent record. Its record type is named by ParentSystemClassID, so the two are
        /// set together, as in SaveParentFinderNew and ParentFinderView.OnSelect.
        /// </summary>
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ParentID { get; set; }

        /// <summary>
        /// System class of the parent record. The picklist is select-only. EditorViewType and
        /// MapParentIDToOnEdit both work from this value.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.SelectOnly)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? ParentSystemClassID { get; set; }
        
        /// <summary>
        /// Required title of at most 100 characters that starts empty on new records. The grid
        /// sorts on it by default.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Optional text area of at most 1000 characters. Its help text says it is shown in the
        /// volunteer portal.
        /// </summary>
        [NiceName("Description", "This field is optional, but we highly recommend you use it. Activity descriptions appear in the volunteer portal.<br /><br />Example:<br />We need volunteers to come in on March 4 to install the windows in the main office.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// Text area with no StringLength attribute, unlike Title and Description.
        /// </summary>
        [NiceName("Instructions", "This field is optional, but we highly recommend you use it. Instructions help volunteers know exactly what is required of them when they volunteer for this activity. These instructions appear in the volunteer portal.<br /><br />Tip: It's often helpful to lay out instructions as a series of steps such as:<br />1) Stop by the main office to pick up the room keys the day before your volunteer activity.<br />2) Arrive at school at 7am on the day of your volunteer activity<br />3) Use the keys to get access to the supplies from Room 101<br />4) When you are done with the activity, put supplies back in Room 101<br />5) Notify the staff that you have dropped the keys off in the main office mailbox")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public virtual string Instructions { get; set; }

        /// <summary>
        /// Optional supervising person. The picker uses text search with a finder window, does not
        /// allow new people, and shows the name through SupervisorPersonTitle. The ForeignKey
        /// passes null for the display column.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.TextPickAndFind, JITDisplayPropertyName = "SupervisorPersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "SupervisorPersonTitle", "Supervisor Person")]
        [NiceName("Supervisor Person", "This field is optional and mainly for record keeping. This field allows you to designate a supervisor for this activity. Any person from your person table can be designated as the supervisor.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? SupervisorPersonID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Supervisor Person")]
        public string SupervisorPersonTitle { get; set; }

        /// <summary>
        /// Optional volunteer event. ForVolunteerEvent filters on it, and
        /// AddExistingToVolunteerEvent sets it for an existing activity.
        /// </summary>
        [PicklistField(PicklistName = typeof(VolunteerEvent.VolunteerEventPickList), Mode = PicklistMode.ListOnly)]
        [ForeignKey(typeof(VolunteerEvent), "Title", "VolunteerEventTitle", "Volunteer Event")]
        [NiceName("Volunteer Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? VolunteerEventID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Volunteer Event")]
        public string VolunteerEventTitle { get; set; }

        /// <summary>
        /// Non-nullable minutes per signup block, 60 on a new record. The template reaction can
        /// overwrite it from DefaultBlockSizeInMinutes.
        /// </summary>
        [NiceName("Default Block Size (In Minutes)", "This is the default length of time in minutes for each block of time for this activity. A block is the minimum amount of time that each volunteer must commit to the activity. Volunteers can sign up for multiple blocks if they want to volunteer more time. Don't worry if you don't know the precise length of time for the blocks yet, you can always edit this value later.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(60)]
        public virtual int DefaultBlockSizeMinutes { get; set; }
        
        /// <summary>
        /// Audit timestamp that is required, disabled, and set to the current time on new records.
        /// EditFormAdditionalDataFields adds it so it travels with the edit form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.WeekdayMonthDayYearTime)]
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
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.WeekdayMonthDayYearTime)]
        public virtual DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Builds OperatingOnTypes starting with Activity. Any types that TraitHelper returns for
        /// Activity are then added through AddTo. Only otTopLevel is initialised in the
        /// declaration, and otAdjust is assigned on the next line.
        /// </summary>
        public StateConfiguration ChangeForActivity(StateConfiguration state)
        {
            List<Type> otAdjust, otTopLevel = new List<Type> { typeof(Activity) };
            otAdjust = TraitHelper.GetOperatingOnTypesFor<Activity>();
            if (otAdjust != null) foreach (var ty in otAdjust) otTopLevel.AddTo(ty);
            state.OperatingOnTypes = otTopLevel;
            return state;
        }
        /// <summary>
        /// Adds ParentFinder as the first toolbar item and removes New. The toolbar entry
        /// EditForActivityForm is renamed to EditParentDynamic, so the button opens the parent's
        /// editor.
        /// </summary>
        public LayoutConfiguration ChangeForActivityForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForActivityForm", "EditParentDynamic");
            return layout;
        }
        /// <summary>
        /// "Add New" link whose target view is read from the ViewName property. When the window
        /// returns, SaveParentFinderNew runs with every returned parameter, since "*" is the list's
        /// only entry.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var result = new ViewLinkConfiguration
                   {
                       Command = "NEW",
                       GetViewNameFromPropertyName = "ViewName",
                       Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                       Launch = LaunchConfiguration.Window.WithReturnAction(
                           new ReturnActionConfiguration
                           {
                               ActionPropertyName = "SaveParentFinderNew",
                               ReturnParameters = new List<string>{"*"}
                           })
                       
                   };
                return result;
            }
        }
        /// <summary>
        /// Runs when the window opened by ParentFinderNew returns. It creates an Activity from the
        /// returned parameters and links it to the record given by SystemClassID and PrimaryKeyID.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "PARENTFINDERSAVENEW";
                result.CausesDataChange = true;

                result.Method = MethodConfiguration.LambdaMethod(
                delegate(ParameterDictionary p)
                {

                    // Reads the key as "SystemClassID" and, if absent, as "SystemClassId", so
                    // either casing from the returning view works.
                    var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                    var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID",null);
                    // A missing class or key returns success without saving anything, so closing
                    // the window without a record does not count as an error.
                    if (systemClassID == null) return ValidationResult.Successful;
                    if (primaryKeyID == null) return ValidationResult.Successful;
                    // Activity.App.New builds the record from the same parameters. The parent link
                    // is set next, then Update saves the record and its result is returned.
                    var activity = Activity.App.New(p);
                    activity.ParentID = new Guid?(primaryKeyID.Value);
                    activity.ParentSystemClassID = new int?(systemClassID.Value);
                    return Activity.App.Update(activity);
                });
                return result;
            }
        }
        /// <summary>
        /// "Add Existing" link that opens the nested ParentFinderView in a window with the FIND
        /// command. The ParameterMap pairs this view's ActivityID with the ParentID name.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(ActivityView.ParentFinderView);
                result.Command = "FIND";
                result.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;
                result.ParameterMapping = new ParameterMap("ActivityID", "ParentID");
                return result;
            }
        }
        /// <summary>
        /// Grid of the activities that use one activity template, loaded through
        /// Activity.App.GetByActivityTemplateID by name. ActivityTemplateID is the property matched
        /// against the context. The For…Type, For…VolunteerEvent and ForPerson states below follow
        /// the same pattern.
        /// </summary>
        public virtual StateConfiguration ForActivityTemplate
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORACTIVITYTEMPLATE";
                result.LayoutCommand = "FORACTIVITYTEMPLATEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetByActivityTemplateID");
                result.OperatingOnTypeMatchPropertyName = "ActivityTemplateID";
                return result;
            }
        }
        /// <summary>
        /// Grid layout for the template context. It hides the template column, turns Delete into
        /// Remove, makes double-click open the parent's editor, applies a default sort, renames the
        /// toolbar Delete, removes the Tree tool and sets the focus.
        /// </summary>
        public virtual LayoutConfiguration ForActivityTemplateForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORACTIVITYTEMPLATEFORM";
                // ChangeBy edits only the items that are a GridConfiguration. The lambda must
                // return the grid, because the returned value is what ChangeBy keeps.
                result.Items.ChangeBy(a => a is GridConfiguration, (LayoutFieldConfiguration a) => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ActivityTemplateTitle");
                    // The context-menu Delete now calls DeleteForActivityTemplate under the title
                    // "Remove". Its command is set by the DeleteForActivityTemplate property
                    // below.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (ContextMenuConfiguration x) => { x.PropertyName = "DeleteForActivityTemplate"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid; });
                // The default sort is applied only when the layout has no initial sort yet, so a
                // sort already set is kept.
                if(result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForActivityTemplate");
                result.Label = LabelConfiguration.TextOnly("Activities");
                // BottomToolbar can be null here, so it is checked before "Tree" is removed.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        /// <summary>
        /// Header text for the new-in-template form. {{#with __view}} takes Title from the __view
        /// object, so the header shows the template's title rather than the new activity's.
        /// </summary>
        [TemplateField]
        public string NewForActivityTemplateTemplate
        {
            get { return "<div class='tw-info-header'>Add Activity to Activity Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        /// <summary>
        /// New state for the template context. It shows only an icon because the label text is
        /// null.
        /// </summary>
        public virtual StateConfiguration NewForActivityTemplate
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORACTIVITYTEMPLATE";
                result.LayoutCommand = "NEWFORACTIVITYTEMPLATEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New form for the template context. The template field is removed, a header goes on top,
        /// the ActivityID field is wrapped in a "find or create" field set, and the
        /// save-and-continue button becomes save-and-new.
        /// </summary>
        public virtual LayoutConfiguration NewForActivityTemplateForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORACTIVITYTEMPLATEFORM";
                result.Items.RemoveBy("ActivityTemplateID");
                result.Label.Text = "Add Activity to Activity Template";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForActivityTemplateTemplate"));
                // ReplaceBy swaps the item whose PropertyName is ActivityID for a field set that
                // contains the same field at Anchor95 size.
                result.Items.ReplaceBy(x => x.PropertyName == "ActivityID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ActivityID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });

                // This rename works only if SaveNewAndContinue is already in the toolbar, as
                // AdjustNewForm puts it. SetEnter then makes SaveNewAndNew the Enter-key action.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");

                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        /// <summary>
        /// Edit state for the template context, shown with only the edit icon.
        /// </summary>
        public virtual StateConfiguration EditForActivityTemplate
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORACTIVITYTEMPLATE";
                result.LayoutCommand = "EDITFORACTIVITYTEMPLATEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Edit form for the template context. The template field is removed because the context
        /// sets it. MarkFirstFocusField then marks the first field in the remaining list.
        /// </summary>
        public virtual LayoutConfiguration EditForActivityTemplateForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORACTIVITYTEMPLATEFORM";
                result.Items.RemoveBy("ActivityTemplateID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Standard Delete with its own command and the label "Remove". ForActivityTemplateForm's
        /// context menu and toolbar are renamed to call this action.
        /// </summary>
        public virtual ActionConfiguration DeleteForActivityTemplate
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORACTIVITYTEMPLATE";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Same pattern as ForActivityTemplate, for the activities of one activity type. It loads
        /// through GetByActivityTypeID and matches on ActivityTypeID.
        /// </summary>
        public virtual StateConfiguration ForActivityType
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORACTIVITYTYPE";
                result.LayoutCommand = "FORACTIVITYTYPEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetByActivityTypeID");
                result.OperatingOnTypeMatchPropertyName = "ActivityTypeID";
                return result;
            }
        }
        /// <summary>
        /// Type-context grid layout. It follows ForActivityTemplateForm step by step, but removes
        /// the ActivityTypeTitle column and routes Delete to DeleteForActivityType.
        /// </summary>
        public virtual LayoutConfiguration ForActivityTypeForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORACTIVITYTYPEFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (LayoutFieldConfiguration a) => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ActivityTypeTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (ContextMenuConfiguration x) => { x.PropertyName = "DeleteForActivityType"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid; 
                });
                if(result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForActivityType");
                result.Label = LabelConfiguration.TextOnly("Activities");
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        /// <summary>
        /// Header for the new-in-type form, showing the type's Title from the __view object.
        /// </summary>
        [TemplateField]
        public string NewForActivityTypeTemplate
        {
            get { return "<div class='tw-info-header'>Add Activity to Activity Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        public virtual StateConfiguration NewForActivityType
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORACTIVITYTYPE";
                result.LayoutCommand = "NEWFORACTIVITYTYPEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// Removes ActivityTypeID because the type context supplies it. The rest matches
        /// NewForActivityTemplateForm and also relies on AdjustNewForm's SaveNewAndContinue entry
        /// for the SaveNewAndNew rename.
        /// </summary>
        public virtual LayoutConfiguration NewForActivityTypeForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORACTIVITYTYPEFORM";
                result.Items.RemoveBy("ActivityTypeID");
                result.Label.Text = "Add Activity to Activity Type";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForActivityTypeTemplate"));
                result.Items.ReplaceBy(x => x.PropertyName == "ActivityID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ActivityID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        public virtual StateConfiguration EditForActivityType
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORACTIVITYTYPE";
                result.LayoutCommand = "EDITFORACTIVITYTYPEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Edit form for the type context, without the ActivityTypeID field.
        /// </summary>
        public virtual LayoutConfiguration EditForActivityTypeForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORACTIVITYTYPEFORM";
                result.Items.RemoveBy("ActivityTypeID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Delete action behind the "Remove" entries of ForActivityTypeForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForActivityType
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORACTIVITYTYPE";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Activities of one volunteer event, loaded through GetByVolunteerEventID and matched on
        /// VolunteerEventID.
        /// </summary>
        public virtual StateConfiguration ForVolunteerEvent
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORVOLUNTEEREVENT";
                result.LayoutCommand = "FORVOLUNTEEREVENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetByVolunteerEventID");
                result.OperatingOnTypeMatchPropertyName = "VolunteerEventID";
                return result;
            }
        }
        /// <summary>
        /// Volunteer-event grid layout. It removes the VolunteerEventTitle column and routes Delete
        /// to DeleteForVolunteerEvent.
        /// </summary>
        public virtual LayoutConfiguration ForVolunteerEventForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORVOLUNTEEREVENTFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (LayoutFieldConfiguration a) => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("VolunteerEventTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (ContextMenuConfiguration x) => { x.PropertyName = "DeleteForVolunteerEvent"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid; 
                });
                if(result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForVolunteerEvent");
                result.Label = LabelConfiguration.TextOnly("Activities");
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        [TemplateField]
        public string NewForVolunteerEventTemplate
        {
            get { return "<div class='tw-info-header'>Add Activity to Volunteer Event <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        public virtual StateConfiguration NewForVolunteerEvent
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORVOLUNTEEREVENT";
                result.LayoutCommand = "NEWFORVOLUNTEEREVENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New form for the volunteer-event context. VolunteerEventID is removed, and the header
        /// template above shows the event's Title.
        /// </summary>
        public virtual LayoutConfiguration NewForVolunteerEventForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORVOLUNTEEREVENTFORM";
                result.Items.RemoveBy("VolunteerEventID");
                result.Label.Text = "Add Activity to Volunteer Event";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForVolunteerEventTemplate"));
                result.Items.ReplaceBy(x => x.PropertyName == "ActivityID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ActivityID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        public virtual StateConfiguration EditForVolunteerEvent
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORVOLUNTEEREVENT";
                result.LayoutCommand = "EDITFORVOLUNTEEREVENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Edit form for the event context, without the VolunteerEventID field.
        /// </summary>
        public virtual LayoutConfiguration EditForVolunteerEventForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORVOLUNTEEREVENTFORM";
                result.Items.RemoveBy("VolunteerEventID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Delete action behind the "Remove" entries of ForVolunteerEventForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForVolunteerEvent
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORVOLUNTEEREVENT";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Activities that a person supervises, loaded through GetBySupervisorPersonID and matched
        /// on SupervisorPersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORPERSON";
                result.LayoutCommand = "FORPERSONFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetBySupervisorPersonID");
                result.OperatingOnTypeMatchPropertyName = "SupervisorPersonID";
                return result;
            }
        }
        /// <summary>
        /// Person-context grid layout. It removes the SupervisorPersonTitle column and routes
        /// Delete to DeleteForPerson.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORPERSONFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (LayoutFieldConfiguration a) => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("SupervisorPersonTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (ContextMenuConfiguration x) => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid; });
                if(result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                result.Label = LabelConfiguration.TextOnly("Activities");
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        /// <summary>
        /// Header for the new-in-person form. Inside the {{#with __view}} block the placeholder is
        /// {{null}}, not {{Title}} as in the other headers.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get { return "<div class='tw-info-header'>Add Activity to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>"; }
        }
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORPERSON";
                result.LayoutCommand = "NEWFORPERSONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New form for the person context. SupervisorPersonID is removed because the person
        /// context supplies it.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORPERSONFORM";
                result.Items.RemoveBy("SupervisorPersonID");
                result.Label.Text = "Add Activity to Person";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                result.Items.ReplaceBy(x => x.PropertyName == "ActivityID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ActivityID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                
                result.FocusPropertyName = FirstFocusableField( result.Items );
                return result;
            }
        }
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORPERSON";
                result.LayoutCommand = "EDITFORPERSONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Edit form for the person context, without the SupervisorPersonID field.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORPERSONFORM";
                result.Items.RemoveBy("SupervisorPersonID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Delete action behind the "Remove" entries of ForPersonForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORPERSON";
                result.Label.Text = "Remove";
                return result;
            }
        }
        /// <summary>
        /// Grid of the activities linked to one parent record through GetByParentID. Unlike the
        /// other contexts, it starts from Grid without RunAdjustment and sets no
        /// OperatingOnTypeMatchPropertyName.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var result = Grid;
                result.Command = "FORPARENT";
                result.LayoutCommand = "FORPARENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetByParentID");
                return result;
            }
        }
        /// <summary>
        /// Grid layout for a parent record. It hides the parent columns and data fields, separates
        /// "edit the relationship" from "edit the activity", and sets the toolbar to NewForParent,
        /// EditActivity, EditForParent and DeleteForParent.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var result = GridForm;
                result.LayoutCommand = "FORPARENTFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (LayoutFieldConfiguration a) => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    // Double-click opens the activity itself through EditActivity. The row's Edit
                    // entry is relabelled as editing the relationship.
                    grid.DoubleClickPropertyName = "EditActivity";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditActivity", Title = ("Edit Activity")});
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Activity"; return x; });
                    return grid; });
                // Applied here whether or not an initial sort exists, unlike the other context
                // layouts that check InitialSort first.
                AdjustGridSort(result);
                // Removing these names from DataFields stops the parent values from being
                // requested for this grid, which the removed columns no longer need.
                var fields = result.DataFields;
                fields.Remove("ParentID");
                fields.Remove("ParentTitle");
                fields.Remove("ParentSystemClassTitle");
                // Must run before Edit is renamed. The predicate looks for an item named "Edit",
                // and after the next line no item has that name, so EditActivity would not be
                // inserted.
                result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditActivity"));
                result.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                result.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                // Removes the parent-editor button. Here the grid is already shown inside the
                // parent, so that button has no use.
                result.TopToolbar.RemoveBy("EditParentDynamic");
                result.Label = LabelConfiguration.TextOnly("Activities");
                result.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(result.TopToolbar);
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");
                return result;
            }
        }
        /// <summary>
        /// New state for the parent context, shown with only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var result = New;
                result.Command = "NEWFORPARENT";
                result.LayoutCommand = "NEWFORPARENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// New form for the parent context. Both parent fields are removed because the parent
        /// supplies them. Focus is set directly to ActivityID instead of through
        /// FirstFocusableField.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var result = NewForm;
                result.LayoutCommand = "NEWFORPARENTFORM";
                result.Items.RemoveBy("ParentID");
                result.Items.RemoveBy("ParentSystemClassID");
                result.Items.ReplaceBy(x => x.PropertyName == "ActivityID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ActivityID")
                            .WithSize(SizeConfiguration.Anchor95)
                    }
                });
                result.FocusPropertyName = "ActivityID";
                return result;
            }
        }
        /// <summary>
        /// Edit state for the relationship to the parent, shown with only the edit-relation icon.
        /// EditButtonLabel below uses the same icon.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var result = Edit;
                result.Command = "EDITFORPARENT";
                result.LayoutCommand = "EDITFORPARENTFORM";
                result.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return result;
            }
        }
        /// <summary>
        /// Relationship edit form without the two parent fields. MarkFirstFocusField marks the
        /// first of the remaining fields.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var result = EditForm;
                result.LayoutCommand = "EDITFORPARENTFORM";
                result.Items.RemoveBy("ParentID");
                result.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }
        /// <summary>
        /// Opens this same view's EDIT state in a window for the selected row, so the activity
        /// record is edited rather than its link to the parent. A selection is required.
        /// </summary>
        public virtual ViewLinkConfiguration EditActivity
        {
            get
            {
               var result = new ViewLinkConfiguration();
               result.ViewName = typeof(ActivityView);
               result.Command = "EDIT";
               result.Label = LabelConfiguration.TextAndIcon("Edit Activity", "tw-icon-edit");
               result.Launch = LaunchConfiguration.Window;
               result.Selection = SelectionConfiguration.RequiredAndEnableOn();
               return result;
            }
        }
        /// <summary>
        /// Opens this view's NEW state in a window. "*" in IgnoreParameters covers every incoming
        /// parameter name.
        /// </summary>
        public virtual ViewLinkConfiguration NewActivity
        {
            get
            {
               var result = new ViewLinkConfiguration();
               result.ViewName = typeof(ActivityView);
               result.Command = "NEW";
               result.Label = LabelConfiguration.TextAndIcon("Create New Activity", "tw-icon-addnew");
               result.Launch = LaunchConfiguration.Window;
               result.IgnoreParameters = new List<string> { "*" };
               return result;
            }
        }
        /// <summary>
        /// Takes the standard Delete, gives it its own command and sets its label text to null. The
        /// label object itself is kept.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var result = Delete;
                result.Command = "DELETEFORPARENT";
                result.Label.Text = null;
                return result;
            }
        }
        /// <summary>
        /// Columns are listed in display order with pixel widths. The zero-width entries carry ids
        /// and the helper values EditorViewType, MapParentIDToOnEdit and EditParentCommand in each
        /// row, so EditParentDynamic can read them from a selected row.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var result = new FastColumnList();
                result.Add("Title", 240);
                result.Add("ActivityID", 0);

                result.Add("Description", 120);
                result.Add("Instructions", 120);
                result.Add("ActivityTemplateTitle", 120);
                result.Add("ActivityTemplateID", 0);
                result.Add("ActivityTypeTitle", 120);
                result.Add("ActivityTypeID", 0);
                result.Add("SupervisorPersonTitle", 120);
                result.Add("SupervisorPersonID", 0);
                result.Add("DefaultBlockSizeMinutes", 120);
                result.Add("ParentID", 0);
                result.Add("ParentTitle", 200);
                result.Add("EditorViewType", 0);
                result.Add("MapParentIDToOnEdit", 0);
                result.Add("EditParentCommand", 0);
                result.Add("ParentSystemClassID", 0);
                result.Add("ParentSystemClassTitle", 100);
                return result;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Activities";
            }
        }
        /// <summary>
        /// Grids start sorted by Title, A to Z. The context layouts call AdjustGridSort when their
        /// layout has no initial sort of its own.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }
        /// <summary>
        /// Removes "New" from the base grid toolbar, then calls Cleanup on the list returned by
        /// RemoveBy.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var result = base.GridTopToolbar();
            result.RemoveBy("New").Cleanup();
            return result;
        }
        /// <summary>
        /// Edit state whose target is chosen per row. The view comes from EditorViewType, the
        /// command from EditParentCommand, and ParentID is passed under the name that
        /// MapParentIDToOnEdit gives. For example, if the parent type's first key is
        /// VolunteerEventID, the row's ParentID goes to that editor as VolunteerEventID with the
        /// command EDIT.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var result = Edit;
                result.Command = "EDITPARENTDYNAMIC";
                result.GetViewNameFromPropertyName = "EditorViewType";
                result.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                result.GetCommandFromPropertyName = "EditParentCommand";
                result.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Window title for editing. {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Activity: {{Title}}";
            }
        }
        /// <summary>
        /// Uses OverrideNewFormItems when it is set and otherwise the adjusted new-form list, so
        /// the new and edit forms show the same fields. It removes the parent fields and adds a tab
        /// with the activity's time slots and the modifiable tab keyed on ActivityID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var result = OverrideNewFormItems ?? AdjustNewFormItems( NewFormFields );
                result.RemoveBy("ParentID");
                result.RemoveBy("ParentSystemClassID");
                result.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>{
                    SubviewConfiguration.SimpleAsFit("Activity Time Slots", typeof(ActivityTimeSlotView), "FORACTIVITY"),
                    GetModifiableTab("ActivityID")
                }});
                return result;
            }
        }
        /// <summary>
        /// Starts from NewFormAdditionalDataFields and adds the audit fields, the parent ids and
        /// titles, and the join titles, each only if it is not already present. With this class's
        /// NewFormAdditionalDataFields the result holds 13 names: ActivityID plus the twelve added
        /// here.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var r = fields.ToList();
                if (!r.Contains("Created"))
                    r.Add("Created");
                if (!r.Contains("CreatedBy"))
                    r.Add("CreatedBy");
                if (!r.Contains("Modified"))
                    r.Add("Modified");
                if (!r.Contains("ModifiedBy"))
                    r.Add("ModifiedBy");
                if (!r.Contains("ParentID"))
                    r.Add("ParentID");
                if (!r.Contains("ParentSystemClassID"))
                    r.Add("ParentSystemClassID");
                if (!r.Contains("ParentTitle"))
                    r.Add("ParentTitle");
                if (!r.Contains("ParentSystemClassTitle"))
                    r.Add("ParentSystemClassTitle");
                if (!r.Contains("ActivityTypeTitle"))
                    r.Add("ActivityTypeTitle");
                if (!r.Contains("ActivityTemplateTitle"))
                    r.Add("ActivityTemplateTitle");
                if (!r.Contains("SupervisorPersonTitle"))
                    r.Add("SupervisorPersonTitle");
                if (!r.Contains("VolunteerEventTitle"))
                    r.Add("VolunteerEventTitle");
                fields = r.ToArray();
                return fields;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Activity";
            }
        }
        /// <summary>
        /// The ten default new-form fields in display order. AdjustNewFormItems replaces this list,
        /// so it takes effect only where the list is used without that adjustment.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                var result = new List<LayoutFieldConfiguration>{
                   FieldConfiguration.Auto("ActivityTypeID"),
                   FieldConfiguration.Auto("ActivityTemplateID"),
                   FieldConfiguration.Auto("ParentID"),
                   FieldConfiguration.Auto("ParentSystemClassID"),
                   FieldConfiguration.Auto("Title"),
                   FieldConfiguration.Auto("Description"),
                   FieldConfiguration.Auto("Instructions"),
                   FieldConfiguration.Auto("SupervisorPersonID"),
                   FieldConfiguration.Auto("VolunteerEventID"),
                   FieldConfiguration.Auto("DefaultBlockSizeMinutes")
                };
                return result;
            }
        }
        /// <summary>
        /// ActivityID travels with the new form as a data field without a visible field.
        /// EditFormAdditionalDataFields starts from this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]{
                   "ActivityID"
                };
            }
        }

        /// <summary>
        /// Finder that links an Activity to a chosen parent record of any system class. The
        /// ParentFinder link opens it.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Activity, Activity>
        {
            /// <summary>
            /// Builds an Activity from the incoming parameters and sets both parent fields from the
            /// chosen record. ActivityID is taken from PrimaryKeyID, or Guid.Empty when that key is
            /// absent. The record is then saved with Update and its result returned.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var item = Activity.App.New(Parameters);
                item.ParentID = new Guid?(ParentID);
                item.ParentSystemClassID = new int?(ParentSystemClassID);
                item.ActivityID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);
                return Activity.App.Update(item);
            }
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    return new List<Type> { typeof(Activity) };
                }
            }

            /// <summary>
            /// Picklist-creation helper for the finder, whose TargetType is Activity.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { 
                        return typeof(Activity);
                    }
                }
            }
        }
        /// <summary>
        /// Portal and join view of activities. It supplies the opportunity list, signup form and
        /// time-slot signup action, plus the delegates and texts that NiceOpenJoinCrudViewBase
        /// needs to create and save join objects and composites.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Activity,Activity.Full,Activity.App,Data.tw_Activity,Guid,Activity,Activity.Composite,Guid,ActivityView.NiceView>
        {
            #region Actionable Properties

            /// <summary>
            /// Takes the base Grid state and adds Activity to its OperatingOnTypes.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var result = base.Grid;
                    result.OperatingOnTypes.Add(typeof(Activity));
                    return result;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // OverrideGridMethodConfiguration wins when set. Otherwise GetMethod picks the
                    // SearchComposites overload that takes exactly a Guid and a QueryModifier.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Activity.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// Activities of a volunteer event grouped by time slot, from
            /// ActivityTimeSlot.App.GetShapeForVolunteerEvent and shown by ByTimeSlotForm.
            /// </summary>
            public StateConfiguration ByTimeSlot
            {
                get
                {
                    var result = new StateConfiguration();
                    result.Command = "BYTIMESLOT";
                    result.LayoutCommand = "BYTIMESLOTFORM";
                    result.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), "GetShapeForVolunteerEvent");
                    return result;
                }
            }

            /// <summary>
            /// The same event grouped by activity type, from
            /// ActivityType.App.GetShapeForVolunteerEvent and shown by ByActivityTypeForm.
            /// </summary>
            public StateConfiguration ByActivityType
            {
                get
                {
                    var result = new StateConfiguration();
                    result.Command = "BYACTIVITYTYPE";
                    result.LayoutCommand = "BYACTIVITYTYPEFORM";
                    result.Method = MethodConfiguration.MethodInvoke(typeof(ActivityType.App), "GetShapeForVolunteerEvent");
                    return result;
                }
            }

            /// <summary>
            /// Portal list of open opportunities. Its OperatingOnTypes names VolunteerSignup, the
            /// same type that the signup actions declare.
            /// </summary>
            public StateConfiguration Opportunities
            {
                get
                {
                    var result = new StateConfiguration();
                    result.Command = "OPPORTUNITIES";
                    result.LayoutCommand = "OPPORTUNITIESFORM";
                    result.OperatingOnTypes = new List<Type>{typeof(VolunteerSignup)};
                    result.Method = MethodConfiguration.LambdaMethod(
                        delegate(ParameterDictionary p)
                        {
                            var volunteerID = p.GetValueOr<Guid?>("VolunteerID",null);
                            // Uses the caller's query modifiers when there are any, then replaces
                            // their Sorts. Results are always ordered by BeginDate newest first
                            // and then Title A to Z, whatever sort the client asked for.
                            var q = p.GetQueryModifiers() ?? new QueryModifier();
                            q.Sorts = new List<SortBy>
                            {
                                new SortBy {PropertyName = "BeginDate", Direction = SortDirection.Descending},
                                new SortBy {PropertyName = "Title", Direction = SortDirection.Ascending}
                            };
                            return Activity.App.GetNonOccurrenceVolunteerOpportunities(volunteerID, q);
                        });
                    return result;
                }
            }

            /// <summary>
            /// Opens the signup form for the selected opportunity. The data comes from
            /// GetFullNonOccurrenceWithTimeSlotSummary, and a selection is required.
            /// </summary>
            public StateConfiguration Signup
            {
                get
                {
                    var result = new StateConfiguration();
                    result.Command = "SIGNUP";
                    result.LayoutCommand = "SIGNUPFORM";
                    result.Method = MethodConfiguration.MethodInvoke(typeof(Activity.App), "GetFullNonOccurrenceWithTimeSlotSummary");
                    result.Selection = SelectionConfiguration.IsRequired();
                    return result;
                }
            }
            /// <summary>
            /// Removes the logged-in volunteer's signups through
            /// VolunteerSignup.App.RemoveNonOccurrenceFromActivityForLoggedIn. SignupForm shows
            /// this button only when HasSignups is true.
            /// </summary>
            public ActionConfiguration RemoveSignup
            {
                get
                {
                    var result = new ActionConfiguration();
                    result.Command = "REMOVESIGNUP";
                    result.Label = LabelConfiguration.TextAndIcon("Remove Signup(s)", "tw-icon-remove");
                    result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    result.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerSignup.App), "RemoveNonOccurrenceFromActivityForLoggedIn");
                    result.ResetDirty = true;
                    result.Close = true;
                    result.CausesDataChange = true;
                    result.OperatingOnTypes = new List<Type> { typeof(VolunteerSignup) };
                    return result;
                }
            }

            /// <summary>
            /// Signup button of SignupForm. It collects the block counts chosen on each time slot,
            /// makes signups for the logged-in volunteer and sends an alert when that succeeds.
            /// </summary>
            public ActionConfiguration SignupForTimeSlots
            {
                get
                {
                    var result = new ActionConfiguration();
                    result.Command = "SIGNUPFORTIMESLOTS";
                    result.Label = LabelConfiguration.TextAndIcon("Signup for Time Slots", "tw-icon-thumbs-up");
                    result.Selection = SelectionConfiguration.UseSelectAll("Signups");
                    result.Mask = "Signing up for activity...";
                    result.Close = true;
                    result.CausesDataChange = true;
                    result.ResetDirty = true;
                    result.OperatingOnTypes = new List<Type>{typeof(VolunteerSignup)};
                    result.Method = MethodConfiguration.LambdaMethod(
                        delegate(ParameterDictionary p)
                        {
                            // Without a logged-in volunteer the action returns null and makes no
                            // signups.
                            var volunteer = Volunteer.App.GetLoggedIn();
                            if (volunteer == null)
                                return null;
                            // "Signups" is an array of objects, and each one carries a "Slots"
                            // array. Entries without slots are skipped.
                            var d = p.GetValueOr<object[]>("Signups", null);
                            if (d != null)
                            {
                                var signups = new List<VolunteerSignup>();

                                foreach (var signup in d)
                                {
                                    var ss = new ParameterDictionary(signup);
                                    if (ss == null)
                                        continue;
                                    var e = ss.GetValueOr<object[]>("Slots", null);
                                    if (e == null)
                                        continue;
                                    foreach (var slot in e)
                                    {
                                        var o = new ParameterDictionary(slot);
                                        var n = o.GetValueOr<int?>("Blocks", null);
                                        var k = o.GetValueOr<bool>("HasWorked", false);
                                        // A slot counts only when it has not been worked and its
                                        // Blocks value is present and above zero. A slot with
                                        // Blocks 0 or HasWorked true adds nothing.
                                        if (k == false && n != null && n.Value > 0)
                                        {
                                            var g = o.GetValueOr<Guid?>("ActivityTimeSlotID", null);
                                            if (g != null)
                                            {
                                                // Slots whose id is missing or matches no
                                                // ActivityTimeSlot are skipped.
                                                var qqq = ActivityTimeSlot.App.Get(g.Value);
                                                if (qqq != null)
                                                {
                                                    // Caps the request at the slot's NeededBlocks. For
                                                    // example, Blocks 5 on a slot with NeededBlocks 3
                                                    // becomes a signup for 3 blocks.
                                                    if (n > qqq.NeededBlocks)
                                                        n = qqq.NeededBlocks;
                                                    signups.Add(new VolunteerSignup { ActivityTimeSlotID = g.Value, NumberOfBlocks = n.Value });
                                                }
                                            }
                                        }
                                    }
                                }
                                // When no slot qualified, control falls through to the success
                                // result, so an empty submission counts as success.
                                if (signups.Count > 0)
                                {
                                    var vr = ActivityTimeSlot.App.Signup(volunteer.VolunteerID, signups);
                                    if (vr.WasSuccessful)
                                    {
                                        // The alert and the success message are produced only when
                                        // ActivityTimeSlot.App.Signup reports success. Otherwise
                                        // its validation result is returned as it is.
                                        var ActivityID = p.GetValueOr<Guid?>("ActivityID", null);
                                        var act = Activity.App.Get(ActivityID.Value);
                                        VolunteerSignupAlert.SendSignupAlert(act.Title, volunteer.PersonTitle, ActivityID.Value);
                                        vr.Message = "You were signed up to the activities!";
                                    }
                                    return vr;
                                }
                            }
                            return ValidationResultCollection.Success;
                        });

                    return result;
                }
            }


            #endregion

            #region LayoutConfigurations


            #region Fields

            /// <summary>
            /// Time slots nested under one activity type, which the inner list of
            /// ByActivityTypeForm reads.
            /// </summary>
            [DataField]
            public List<ActivityTimeSlot.Full> SubTimeSlots { get; set; }

            /// <summary>
            /// Activity types nested under one date, which the inner list of ByTimeSlotForm reads.
            /// </summary>
            [DataField]
            public List<ActivityType.Full> SubTypes { get; set; }

            [DataField]
            public string ActivityTitle { get; set; }

            /// <summary>
            /// Number of blocks chosen on one slot. SignupForm shows it as a dropdown, and
            /// SignupForTimeSlots reads it back as "Blocks".
            /// </summary>
            [DataField]
            [NiceName("Select amount of time to volunteer")]
            public int Blocks { get; set; }

            /// <summary>
            /// Integer block limits and counts. The BlocksExplain template reads properties with a
            /// "Display" suffix instead.
            /// </summary>
            [DataField]
            public int TotalMin { get; set; }
            
            [DataField]
            public int TotalMax { get; set; }

            [DataField]
            public int YourMin { get; set; }

            [DataField]
            public int YourMax { get; set; }

            [DataField]
            public int AlreadySignedUp { get; set; }

            [DataField]
            public int AlreadyLoggedDisplay { get; set; }

            /// <summary>
            /// Preformatted occurrence texts. OccurrenceDateDisplay is the group label in both
            /// grouped forms.
            /// </summary>
            [DataField]
            public string OccurrenceBeginDateTimeString { get; set; }

            [DataField]
            public string OccurrenceEndDateTimeString { get; set; }

            [DataField]
            public string OccurrenceDateDisplay { get; set; }

            #endregion
            /// <summary>
            /// HTML list shown in each slot's signup box. It explains the minimum and maximum, the
            /// volunteer's current signup, the time already logged and how much can be added or
            /// removed.
            /// </summary>
            [TemplateField]
            public string BlocksExplain
            {
                get { return "<ul><li>Each volunteer may sign up for a minimum of {{TotalMinDisplay}} and maximum of {{TotalMaxDisplay}}</li>\r\n                            <li>You signed up for {{AlreadySignedUpDisplay}}</li>\r\n                            <li>You have already logged {{AlreadyLoggedDisplay}} of work</li>\r\n                            <li>You may remove up to {{YourMinDisplay}} or add up to {{YourMaxDisplay}} to your signup</li></ul>"; }
            }

            /// <summary>
            /// Two-level collapsible list. The outer groups are labelled by occurrence date, the
            /// inner ones by activity type over SubTypes, and each inner group embeds
            /// ActivityTypeView.NiceView with VOLUNTEEREVENTSUB. The toolbar filters by
            /// ActivityTypeID and has a search box.
            /// </summary>
            public LayoutConfiguration ByTimeSlotForm
            {
                get
                {
                    var result = new FormConfiguration();
                    result.LayoutCommand = "BYTIMESLOTFORM";
                    result.DataFields = new List<string> { "ActivityTimeSlotID", "Title", "OccurrenceBeginDateTimeString", "OccurrenceEndDateTimeString", "OccurrenceDateDisplay", "VolunteerEventID", "SubTypes" };
                    result.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Picklist(typeof(ActivityTypesOfVolunteerEventPickList), "ActivityTypeID", PrimitiveType.Guid, "By Type", 100, true, false, true),
                        ToolbarItemConfiguration.Search
                    };
                    result.EmptyDatasetText = "No activities to display.";
                    result.Items = new List<LayoutFieldConfiguration> {
                        new InlineListConfiguration { Items = new List<LayoutFieldConfiguration>{
                            new FieldSetConfiguration {
                                CssClass = "tw-volevent-first-level",
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("{{OccurrenceDateDisplay}}"),
                                Items = new List<LayoutFieldConfiguration> {
                                    new InlineListConfiguration {PropertyName = "SubTypes", Items = new List<LayoutFieldConfiguration>{
                                        new FieldSetConfiguration {
                                            CssClass = "tw-volevent-second-level",
                                            Collapsed = true,
                                            Collapsible = true,
                                            Label = LabelConfiguration.TextOnly("{{Title}}"),
                                            Items = new List<LayoutFieldConfiguration> {
                                                SubviewConfiguration.Simple("null", typeof(ActivityTypeView.NiceView), "VOLUNTEEREVENTSUB")
                                            }
                                        }
                                    }}
                                }
                            }
                        }}
                    };
                    return result;
                }
            }

            /// <summary>
            /// Mirror of ByTimeSlotForm with the levels swapped. The outer groups are activity
            /// types, the inner ones are SubTimeSlots labelled by date showing
            /// ActivityTimeSlotView.NiceView, and the toolbar filters by day as an int FilterByDay.
            /// </summary>
            public LayoutConfiguration ByActivityTypeForm
            {
                get
                {
                    var result = new FormConfiguration();
                    result.LayoutCommand = "BYACTIVITYTYPEFORM";
                    result.DataFields = new List<string> { "ActivityTypeID", "VolunteerEventID", "Title", "SubTimeSlots" };
                    result.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Picklist(typeof(DaysOfVolunteerEventPickList), "FilterByDay", PrimitiveType.Int, "By Day", 100, true, false, true),
                        ToolbarItemConfiguration.Search
                    };
                    result.EmptyDatasetText = "No activities to display.";
                    result.Items = new List<LayoutFieldConfiguration> {
                        new InlineListConfiguration { Items = new List<LayoutFieldConfiguration>{
                            new FieldSetConfiguration {
                                CssClass = "tw-volevent-first-level",
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("{{Title}}"),
                                Items = new List<LayoutFieldConfiguration> {
                                    new InlineListConfiguration {PropertyName = "SubTimeSlots", Items = new List<LayoutFieldConfiguration>{
                                        new FieldSetConfiguration {
                                            CssClass = "tw-volevent-second-level",
                                            Collapsed = true,
                                            Collapsible = true,
                                            Label = LabelConfiguration.TextOnly("{{OccurrenceDateDisplay}}"),
                                            Items = new List<LayoutFieldConfiguration> {
                                                SubviewConfiguration.Simple("null", typeof(ActivityTimeSlotView.NiceView), "VOLUNTEEREVENTSUB")
                                            }
                                        }
                                    }}
                                }
                            }
                        }}
                    };
                    return result;
                }
            }

            /// <summary>
            /// Paged grid of opportunities without checkboxes, filterable by activity type and
            /// searchable. The Signup column comes first, and ListenForDataChanges is set on the
            /// form.
            /// </summary>
            public LayoutConfiguration OpportunitiesForm
            {
                get
                {
                    var result = new FormConfiguration();
                    result.LayoutCommand = "OPPORTUNITIESFORM";
                    result.DataFields = new List<string> { "ActivityID", "Title", "Description", "ActivityTypeTitle", "Instructions",
                        "SupervisorPersonTitle", "ActivityBlockSizeDescription", "BlocksAvailable" ,"BlocksTotal" };
                    result.ListenForDataChanges = true;
                    result.Label = LabelConfiguration.TextOnly("");
                    result.EmptyDatasetText = "No opportunities to display";
                    result.TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.Picklist(typeof(ActivityType.ActivityTypePickList), "ActivityTypeID", PrimitiveType.Guid, "By Activity Type", 200, true),
                        ToolbarItemConfiguration.Search
                    };
                    result.Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration {
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("Signup",100),
                                GridColumnConfiguration.Simple("Title",200),
                                GridColumnConfiguration.Simple("ActivityTypeTitle",120),
                                GridColumnConfiguration.Simple("SupervisorPersonTitle",120),
                                GridColumnConfiguration.Simple("BlocksAvailable",60),
                                GridColumnConfiguration.Simple("BlocksTotal",60)
                            }
                        }
                    };
                    result.BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    };
                    return result;
                }
            }

            /// <summary>
            /// Signup page for one activity. It shows the title, description and instructions, then
            /// one block per time slot with a block chooser and a collapsed list of current
            /// signups, then the signup and remove buttons.
            /// </summary>
            public LayoutConfiguration SignupForm
            {
                get
                {
                    var result = new FormConfiguration();
                    result.LayoutCommand = "SIGNUPFORM";
                    result.DataFields = new List<string>
                    {
                        "ActivityID",
                        "Title",
                        "Description",
                        "SignupButtonTitle",
                        "Instructions",
                        "SupervisorUserTitle",
                        "Slots",
                        "HasSignups"
                    };
                    result.Label = LabelConfiguration.TextOnly("Signup for Activity");
                    result.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                    result.CssClass = "tw-signup-form-wrapper";
                    // The {{#empty}} blocks show a fallback sentence when Description or
                    // Instructions is empty, and {{#each Signups}} lists each volunteer with their
                    // minutes.
                    result.Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
                                <h2>{{Title}}</h2>
                                <p><span style='font-weight: bold'>Description:</span><br />{{#empty Description}}<span style='font-style: italic'>There is no description for this volunteer opportunity.</span>{{/empty}}{{Description}}</p>
                                <p><span style='font-weight: bold'>Instructions:</span><br />{{#empty Instructions}}<span style='font-style: italic'>There are no instructions for this volunteer opportunity.</span>{{/empty}}{{Instructions}}</p>                                
                            "),
                        new InlineListConfiguration
                        {
                            PropertyName = "Slots",
                            CssClass = "tw-time-slots-sign-up-wrapper",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("<h4>Time Slot: {{Title}} (Need: {{NeededBlocksDisplay}}, Min: {{TotalMinDisplay}}, Max: {{TotalMaxDisplay}})</h4>").WithCssClass("tw-signup-form-time-slot-title"),
                                new FieldSetConfiguration{
                                    Collapsible = false,
                                    Collapsed = false,
                                    CssClass = "tw-time-slot-signup-box",
                                    Items = new List<LayoutFieldConfiguration>{
                                        FieldConfiguration.TemplateField("<h5>Volunteer for this opportunity</h5>"),
                                        FieldConfiguration.TemplateField("BlocksExplain"),
                                        FieldConfiguration.Auto("Blocks").WithCssClass("tw-time-slot-signup-blocks-dropdown")
                                    }
                                },
                                new FieldSetConfiguration{
                                    Label = LabelConfiguration.TextOnly("Click here to view all volunteers who signed up for this opportunity"),
                                    Collapsed = true,    
                                    CssClass = "tw-block-volunteers-already-signed-up-wrapper",                                
                                    Items = new List<LayoutFieldConfiguration>{
                                        FieldConfiguration.TemplateField(@"<div><h5>People signed up for this volunteer opportunity:</h5>
                                                                                <ul>
                                                                                {{#empty Signups}}<li style='list-style: none;'>No one is currently signed up for this activity time slot.</li>{{/empty}}
                                                                                {{#each Signups}}
                                                                                    <li>
                                                                                    {{VolunteerTitle}} signed up for {{NumberOfMinutesDisplay}}.
                                                                                    </li>
                                                                                {{/each}}
                                                                                </ul>
                                                                                </div>").WithCssClass("tw-time-slot-existing-signups")
                                    }
                                }
                            }
                        },
                        FieldConfiguration.Button("SignupForTimeSlots",LabelConfiguration.TextAndIcon("{{SignupButtonTitle}}", "tw-icon-thumbs-up")).WithCssClass("col-xs-12"),
                        FieldConfiguration.Button("RemoveSignup").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "HasSignups", Type = DataAwareChangeTypeEnum.Value, Value = true})
                    };

                    return result;
                }
            }
            #endregion
            #region Join Properties

            /// <summary>
            /// The join overrides below return fixed values from their getters. Their setters are
            /// empty, so assignments to them have no effect.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(ActivityView);
                }
                set
                {

                }
            }

            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(ActivityView);
                }
                set
                {

                }
            }

            /// <summary>
            /// The activity title in the join is read from ActivityTitle, a data field declared on
            /// this view.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "ActivityTitle";
                }
                set
                {

                }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide an Activity!";
                }
                set
                {

                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Activity";
                }
                set
                {

                }
            }

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Activity...";
                }
                set
                {

                }
            }

            /// <summary>
            /// Method-group conversions that give the base class Activity.App's creation and save
            /// methods for join objects and composites. The (Guid, int) and (Guid, int, string)
            /// overloads are chosen by the Func signatures.
            /// </summary>
            public override Func<Guid, int, Activity> MethodForNewJoinObject
            {
                get
                {
                    return Activity.App.New;
                }
                set
                {

                }
            }

            public override Func<Activity, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return Activity.App.Update;
                }
                set
                {

                }
            }

            public override Func<Guid, int, string, Activity.Composite> MethodForNewComposite
            {
                get
                {
                    return Activity.App.NewComposite;
                }
                set
                {

                }
            }

            public override Func<Activity.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return Activity.App.UpdateComposite;
                }
                set
                {

                }
            }

            #endregion

            #region Extra Properties
            /// <summary>
            /// These properties repeat the outer view's field definitions with the same attributes,
            /// so this view shows the same labels, limits and default values.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NextIntOrGuid)]
            [IsRequired]
            [NiceName("Activity")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid ActivityID { get; set; }

            [PicklistField(PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = PicklistMode.ListOnly)]
            [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "Activity Category")]
            [IsRequired]
            [NiceName("Activity Category", "Activity categories help you group and organize your volunteer activities. For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. Categories can be used when running reports and they also permit volunteers to filter opportunities by activity categories in the portal.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid ActivityTypeID { get; set; }

            [PicklistField(PicklistName = typeof(ActivityTemplate.ActivityTemplatePickList), Mode = PicklistMode.ListOnly)]
            [ForeignKey(typeof(ActivityTemplate), "Title", "ActivityTemplateTitle", "Activity Template")]
            [NiceName("Activity Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ActivityTemplateID { get; set; }

            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Title { get; set; }

            [NiceName("Description", "This field is optional, but we highly recommend you use it. Activity descriptions appear in the volunteer portal.<br /><br />Example:<br />We need volunteers to come in on March 4 to install the windows in the main office.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(1000)]
            [Searchable]
            [NewValue("")]
            [IsTextArea]
            public virtual string Description { get; set; }

            [NiceName("Instructions", "This field is optional, but we highly recommend you use it. Instructions help volunteers know exactly what is required of them when they volunteer for this activity. These instructions appear in the volunteer portal.<br /><br />Tip: It's often helpful to lay out instructions as a series of steps such as:<br />1) Stop by the main office to pick up the room keys the day before your volunteer activity.<br />2) Arrive at school at 7am on the day of your volunteer activity<br />3) Use the keys to get access to the supplies from Room 101<br />4) When you are done with the activity, put supplies back in Room 101<br />5) Notify the staff that you have dropped the keys off in the main office mailbox")]
            [DataField]
            [DoNotEncode]
            [IsTextArea]
            [Searchable]
            [NewValue("")]
            public virtual string Instructions { get; set; }

            [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.TextPickAndFind, JITDisplayPropertyName = "SupervisorPersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
            [ForeignKey(typeof(Person), null, "SupervisorPersonTitle", "Supervisor Person")]
            [NiceName("Supervisor Person", "This field is optional and mainly for record keeping. This field allows you to designate a supervisor for this activity. Any person from your person table can be designated as the supervisor.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? SupervisorPersonID { get; set; }

            [PicklistField(PicklistName = typeof(VolunteerEvent.VolunteerEventPickList), Mode = PicklistMode.ListOnly)]
            [ForeignKey(typeof(VolunteerEvent), "Title", "VolunteerEventTitle", "Volunteer Event")]
            [NiceName("Volunteer Event")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? VolunteerEventID { get; set; }

            [NiceName("Default Block Size (In Minutes)", "This is the default length of time in minutes for each block of time for this activity. A block is the minimum amount of time that each volunteer must commit to the activity. Volunteers can sign up for multiple blocks if they want to volunteer more time. Don't worry if you don't know the precise length of time for the blocks yet, you can always edit this value later.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(60)]
            public virtual int DefaultBlockSizeMinutes { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.WeekdayMonthDayYearTime)]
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
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.WeekdayMonthDayYearTime)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Join titles. The NiceNames here differ from the outer view's, for example "Activity
            /// Type" instead of "Activity Category".
            /// </summary>
            [DataField]
            [NiceName("Activity Template")]
            public string ActivityTemplateTitle { get; set; }
            [DataField]
            [NiceName("Activity Type")]
            public string ActivityTypeTitle { get; set; }
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Volunteer Event")]
            public string VolunteerEventTitle { get; set; }
            [DataField]
            [NiceName("Supervisor Person")]
            public string SupervisorPersonTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
            /// <summary>
            /// Text of SignupForm's signup button, put in through {{SignupButtonTitle}}.
            /// </summary>
            [DataField]
            public string SignupButtonTitle { get; set; }
            /// <summary>
            /// Drives the data-aware RemoveSignup button, which is shown when this value is true.
            /// </summary>
            [DataField]
            public bool HasSignups { get; set; }
            /// <summary>
            /// These counters carry no DataField attribute, unlike their neighbours.
            /// BlocksAvailable and BlocksTotal are still named in OpportunitiesForm's DataFields
            /// and columns.
            /// </summary>
            public int AvailableTimeSlotCount { get; set; }
            public int AvailableMinutes { get; set; }
            public int BlocksAvailable { get; set; }
            public int BlocksTotal { get; set; }
            
            /// <summary>
            /// Time slots listed by SignupForm's inline list under the "Slots" name.
            /// </summary>
            public List<ActivityTimeSlot.Full> Slots { get; set; }

            #endregion
        }
    }

}
