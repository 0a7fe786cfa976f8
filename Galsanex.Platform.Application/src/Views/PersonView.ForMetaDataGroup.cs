/*
 * Builds the screen configuration for people in two ways: a general person grid with its edit
 * form, and a set of views scoped to a single meta data group. Each meta-data-group member starts
 * from a base state, layout or action of the same view (Grid, GridForm, New, NewForm, Edit,
 * EditForm, Delete) passed through RunAdjustment, then changes its command strings and items. Each
 * state's LayoutCommand matches the LayoutCommand set by its paired form, which is how the two are
 * linked. The grid and edit overrides at the end feed those base members, so the column list,
 * toolbar, sort and edit tabs carry into the scoped views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
    {

        #region ForMetaDataGroup view state

        /// <summary>
        /// Grid state for listing the people of one meta data group: rows come from
        /// Person.App.GetByMetaDataGroupID, and MetaDataGroupID is named as the property that ties
        /// the parent record to this list.
        /// </summary>
        public virtual StateConfiguration ForMetaDataGroup
        {
            get
            {
                var state = RunAdjustment(Grid);

                // These two command strings must stay equal to the LayoutCommand assigned in
                // ForMetaDataGroupForm, or the state and its layout no longer pair up.
                state.Command = "FORMETADATAGROUP";
                state.LayoutCommand = "FORMETADATAGROUPFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), nameof(Person.App.GetByMetaDataGroupID));
                state.OperatingOnTypeMatchPropertyName = nameof(PersonView.MetaDataGroupID);
                return state;
            }
        }
        /// <summary>
        /// Layout for the ForMetaDataGroup state, built from GridForm and then reworked so its
        /// commands go to the meta-data-group variants of New, Edit and Delete.
        /// </summary>
        public virtual LayoutConfiguration ForMetaDataGroupForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORMETADATAGROUPFORM";

                // Only items that are GridConfiguration match the predicate, so the as-cast below
                // cannot yield null; each lambda returns its item because ChangeBy takes the value
                // it returns.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;

                        // The group title column is removed from this grid only; GridColumns still
                        // lists it for the general grid.
                        g.ColumnSetup.RemoveBy(nameof(PersonView.MetaDataGroupTitle));

                        // The grid's own Delete entry is redirected to DeleteForMetaDataGroup and
                        // retitled to match that action's "Remove" label.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                        {
                            x.PropertyName = nameof(DeleteForMetaDataGroup);
                            x.Title = "Remove";
                            return x;
                        });
                        g.DoubleClickPropertyName = nameof(EditForMetaDataGroup);
                        // The new entry is added right after Edit before Edit is retitled; the
                        // retitle at the next step still finds Edit by PropertyName, because it
                        // changes only the Title.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForMetaDataGroup), Title = "Edit " });

                        g.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit),
                                                x =>
                                                {
                                                    x.Title = "Edit Relationship to ";
                                                    return x;
                                                });

                        return g;
                    }
                    );

                // Toolbar buttons are matched by their current property name, so "New" and
                // "Delete" must still carry those names when these calls run.
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForMetaDataGroup));

                // Sorting is adjusted only when GridForm produced no initial sort, so an existing
                // sort (for example the Title ascending one from GridInitialSort) is kept.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForMetaDataGroup));

                layout.Label = LabelConfiguration.TextOnly("People");
                // The bottom toolbar may be absent, so it is checked for null before "Tree" is
                // removed.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                // Focus is chosen last, after all item changes, so it points at a field that still
                // exists in the final layout.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        #endregion

        #region NewForMetaDataGroup view state

        /// <summary>
        /// The doubled braces are C# escapes inside an interpolated string, so the header renders
        /// the literal template text {{#with __view}}{{Title}}{{/with}} for the client to fill in.
        /// </summary>
        [TemplateField]
        public string NewForMetaDataGroupTemplate =>
                $"<div class='tw-info-header'>Add Person to Meta Data Group <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";

        /// <summary>
        /// Add state for the group-scoped view: it reuses New, with its own commands and an
        /// icon-only label (null text).
        /// </summary>
        public virtual StateConfiguration NewForMetaDataGroup
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORMETADATAGROUP";
                state.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// Form for adding a person to a meta data group, derived from NewForm.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);

                var pm = new ParameterMap("PersonTitle", "PersonTitle");

                layout.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                // MetaDataGroupID is taken out of the form, so the user never edits it here.
                layout.Items.RemoveBy(nameof(PersonView.MetaDataGroupID));
                layout.Label.Text = "Add Person to Meta Data Group";

                // Inserting at index 0 places the template header above every other item.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(PersonView.NewForMetaDataGroupTemplate)));

                // The plain PersonID field is replaced in place by a labelled column fieldset that
                // holds an auto-typed PersonID field at Anchor95 width, so its position in the
                // form is kept.
                layout.Items.ReplaceBy(
                    x => x.PropertyName == nameof(PersonView.PersonID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto(nameof( PersonID ) ).WithSize(SizeConfiguration.Anchor95)
                        }
                    });



                // The SaveNewAndContinue button is re-pointed to SaveNewAndNew, and Enter is bound
                // to the same action.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        #endregion

        #region EditForMetaDataGroup view state

        /// <summary>
        /// Edit state for a row opened from the group grid; the context menu and the double-click
        /// in ForMetaDataGroupForm lead here.
        /// </summary>
        public virtual StateConfiguration EditForMetaDataGroup
        {
            get
            {
                var state = RunAdjustment(Edit);

                state.Command = "EDITFORMETADATAGROUP";
                state.LayoutCommand = "EDITFORMETADATAGROUPFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the group-scoped view: EditForm with the MetaDataGroupID field removed.
        /// </summary>
        public virtual LayoutConfiguration EditForMetaDataGroupForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORMETADATAGROUPFORM";

                layout.Items.RemoveBy(nameof(PersonView.MetaDataGroupID));

                // Focus is marked through MarkFirstFocusField here, while the other forms in this
                // file assign FocusPropertyName from FirstFocusableField.
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        #endregion

        #region DeleteForMetaDataGroup

        /// <summary>
        /// Delete action for the group-scoped grid, reached from the toolbar and context menu
        /// entries renamed in ForMetaDataGroupForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForMetaDataGroup
        {
            get
            {
                var action = RunAdjustment(Delete);

                action.Command = "DELETEFORMETADATAGROUP";
                // Label.Text is assigned directly, so this depends on the Delete action coming
                // with a non-null Label.
                action.Label.Text = "Remove";

                return action;
            }
        }

        #endregion

        #region grid state

        /// <summary>
        /// Column list for the person grid; the FastColumnList is returned as this property's
        /// List&lt;GridColumnConfiguration&gt; type.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add(nameof(PersonView.Title), 240);
                // The three ID columns (PersonID, HeardAboutID, MetaDataGroupID) get 0 as their
                // second argument, while every other column gets a positive value.
                cols.Add(nameof(PersonView.PersonID), 0);
                cols.Add(nameof(PersonView.Firstname), 120);
                cols.Add(nameof(PersonView.MiddleName), 120);
                cols.Add(nameof(PersonView.Lastname), 120);
                cols.Add(nameof(PersonView.NamePrefix), 120);
                cols.Add(nameof(PersonView.NameSuffix), 120);
                cols.Add(nameof(PersonView.BodyHTML), 120);
                cols.Add(nameof(PersonView.Website), 120);
                cols.Add(nameof(PersonView.Company), 120);
                cols.Add(nameof(PersonView.Gender), 120);
                cols.Add(nameof(PersonView.DateOfBirth), 120);
                cols.Add(nameof(PersonView.Ethnicity), 120);
                cols.Add(nameof(PersonView.HeardAboutTitle), 120);
                cols.Add(nameof(PersonView.HeardAboutID), 0);
                cols.Add(nameof(PersonView.HeardAboutOther), 120);
                cols.Add(nameof(PersonView.HeardAboutDate), 120);
                cols.Add(nameof(PersonView.MetaDataGroupTitle), 120);
                cols.Add(nameof(PersonView.MetaDataGroupID), 0);
                cols.Add(nameof(PersonView.Active), 54);
                cols.Add(nameof(PersonView.DoNotSolicit), 108);
                return cols;
            }
        }

        /// <summary>
        /// The same "People" text is also set directly on the ForMetaDataGroupForm label.
        /// </summary>
        public override string GridLabelText
        {
            get { return "People"; }
        }

        /// <summary>
        /// Default ordering is by Title, ascending.
        /// </summary>
        public override SortBy GridInitialSort 
        {
            get { return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Takes the base grid toolbar and inserts an Active filter picklist after the item whose
        /// Type is Empty.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var config = base.GridTopToolbar();

            // The picklist filters on the boolean Active property through ActiveColumnFilter under
            // the caption "By Active Status"; the trailing arguments are passed on to Picklist as
            // given.
            config.InsertAfter(x => x.Type == ToolbarItemType.Empty,
                        ToolbarItemConfiguration.Picklist(
                            typeof(ActiveColumnFilter),
                            nameof(Active),
                            PrimitiveType.Boolean,
                            "By Active Status",
                            120,
                            false, true, false, true, "true"
                        )
            );

            return config;
        }

        #endregion

        #region common crud view state

        /// <summary>
        /// Adds PersonJoin as a further type that saves are treated as operating on; a new list is
        /// built on each read.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes
        {
            get
            {
                var result = new List<Type>();
                result.Add(typeof(PersonJoin));
                return result;
            }
        }
        #endregion

        #region Edit view state
        /// <summary>
        /// {{Title}} is template text filled from the record being edited.
        /// </summary>
        public override string EditFormTitle => "Edit Person: {{Title}}";

        /// <summary>
        /// Edit form fields: the new-form items (OverrideNewFormItems when it is non-null,
        /// otherwise NewFormFields passed through AdjustNewFormItems) followed by one tab of
        /// related-record subviews.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                // The tab is Anchor95 wide and 400 high; each subview lists related records for
                // this person under the command given as its third argument.
                items.Add(new TabConfiguration
                {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {

                            SubviewConfiguration.SimpleAsFit("Using this Person", typeof(PersonJoinView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Email Addresses", typeof(EmailAddressView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Addresses", typeof(AddressJoinView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Phone Numbers", typeof(PhoneNumberJoinView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Tasks", typeof(TaskView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Events", typeof(EventView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONOR").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Member of Donor Profiles", typeof(DonorProfileJoinView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Recurring Gifts", typeof(DonationRecurTemplateView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Registered For", typeof(RegistrationView), "FORPARENT").WithMap("PersonID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Teachers", typeof(TeacherView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Departments", typeof(DepartmentJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Payment Type Adjustments using for Approved By Person", typeof(PaymentTypeAdjustmentView), "FORPERSON").WithMap("PersonID", "ApprovedByPersonID"),
                            SubviewConfiguration.SimpleAsFit("Alumni", typeof(AlumnusView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Contacts", typeof(ContactView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Guardians", typeof(GuardianView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Guardians using for Guardian Of Person", typeof(GuardianView), "FORPERSON").WithMap("PersonID", "GuardianOfPersonID"),
                            SubviewConfiguration.SimpleAsFit("Employees", typeof(EmployeeView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Calendar Feeds", typeof(CalendarFeedView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Courses", typeof(CourseJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Multi Part Form Requests using for Responsible Person", typeof(MultiPartFormRequestView), "FORPERSON").WithMap("PersonID", "ResponsiblePersonID"),
                            SubviewConfiguration.SimpleAsFit("Activity Templates using for Supervisor Person", typeof(ActivityTemplateView), "FORPERSON").WithMap("PersonID", "SupervisorPersonID"),
                            SubviewConfiguration.SimpleAsFit("Health Infos", typeof(HealthInfoView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Volunteers", typeof(VolunteerView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Activities using for Supervisor Person", typeof(ActivityView), "FORPERSON").WithMap("PersonID", "SupervisorPersonID"),
                            SubviewConfiguration.SimpleAsFit("Term Join Program Join People", typeof(TermJoinProgramJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Term Join Program Join People", typeof(TermJoinProgramJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Person User Codes", typeof(PersonUserCodeView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Users", typeof(UserView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Leads", typeof(LeadJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Lead Applications using for Responsible Person", typeof(LeadApplicationView), "FORPERSON").WithMap("PersonID", "ResponsiblePersonID"),
                            SubviewConfiguration.SimpleAsFit("Lead Contracts using for Responsible Person", typeof(LeadContractView), "FORPERSON").WithMap("PersonID", "ResponsiblePersonID"),
                            SubviewConfiguration.SimpleAsFit("Students", typeof(StudentView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Inquiry Joins", typeof(InquiryJoinView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Extended Care Sessions", typeof(ExtendedCareSessionJoinPersonView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Extended Care Participants", typeof(ExtendedCareParticipantView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("External Customer Profiles", typeof(ExternalCustomerProfileView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Family Members", typeof(FamilyMemberView), "FORPERSON"),
                            SubviewConfiguration.SimpleAsFit("Donations using for Solicitor Person", typeof(DonationView), "FORPERSON").WithMap("PersonID", "SolicitorPersonID"),
                            SubviewConfiguration.SimpleAsFit("Donation Recur Templates using for Solicitor Person", typeof(DonationRecurTemplateView), "FORPERSON").WithMap("PersonID", "SolicitorPersonID"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Multi Part Form Instances", typeof(MultiPartFormInstanceJoinPersonView), "FORPERSON"),
                            GetModifiableTab("PersonID")
                        }
                }
                );

                return items;
            }
        }

        /// <summary>
        /// Edit-form data fields: those of the new form plus the audit fields and the two title
        /// fields, each added only if missing, so none is listed twice.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // NewFormAdditionalDataFields must be non-null, since ToList is called on it
                // directly; its existing order is kept and missing names are appended.
                var result = NewFormAdditionalDataFields;
                var list = result.ToList();
                // Example: a base of {"Title", "Created"} becomes {"Title", "Created",
                // "CreatedBy", "Modified", "ModifiedBy", "HeardAboutTitle", "MetaDataGroupTitle"}.
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(HeardAboutTitle))) list.Add(nameof(HeardAboutTitle));
                if (!list.Contains(nameof(MetaDataGroupTitle))) list.Add(nameof(MetaDataGroupTitle));

                result = list.ToArray();
                return result;
            }
        }
        #endregion

        /// <summary>
        /// NewForMetaDataGroupForm replaces this with its own label text, "Add Person to Meta Data
        /// Group".
        /// </summary>
        public override string NewFormTitle => "Add Person";

    }
}
