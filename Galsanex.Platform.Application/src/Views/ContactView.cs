/*
 * Configures how Contact records are listed, created and edited: grid columns, new and edit forms,
 * and many named states, layouts and actions that are selected by their Command and LayoutCommand
 * strings. Most members take a base state, layout or action, pass it through RunAdjustment, and
 * then change its command, layout command, method, toolbar or items. Later members often build on
 * earlier ones, as the portal variants do with the person-full ones. The save actions work out a
 * contact's parent from a system class ID plus a person, address or generic parent ID before
 * calling Contact.App.Update. The nested NiceView and ParentFinderView types handle join-style
 * editing and attaching contacts to an existing parent.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application.Views
{

    /// <summary>
    /// Contact views keyed by a Guid ContactID. Each state below names a LayoutCommand, and that
    /// string must equal the LayoutCommand set by one of the layout properties. For example,
    /// ForPersonFull's "FORPERSONFULLFORM" pairs with ForPersonFullForm, so renaming one side
    /// without the other leaves the state without its form.
    /// </summary>
    public class ContactView : CrudViewBaseSimple<Contact, Contact.Full, Contact.App, Data.tw_Contact, Guid>
    {
        /// <summary>The Contact records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Contact.App), "GetByParentSystemClassID"));


        #region New-for-person / portal

        #region Special Form Fields

        /// <summary>
        /// Household address the new contact is tied to when Address is the parent class chosen in
        /// NewForPersonFullForm. The save lambdas read it under the AddressID key and reject an
        /// Address-class save that lacks it.
        /// </summary>
        [DataField]
        [NiceName("Address of Household")]
        [PicklistField(PicklistName = typeof(AddressJoin.AddressJoinPickList), Mode = PicklistMode.Simple, OperatingOnType = typeof(AddressJoin))]
        public Guid? AddressID { get; set; }

        /// <summary>
        /// PersonFirstName and PersonLastName fill the {{PersonFirstName}} {{PersonLastName}}
        /// placeholders in the radio-group labels of NewForPersonFullForm, which adds both as data
        /// fields.
        /// </summary>
        [DataField]
        public string PersonFirstName { get; set; }

        [DataField]
        public string PersonLastName { get; set; }

        /// <summary>
        /// Always reads "New Person" and has no setter. The PersonChoice radio group therefore
        /// opens on that choice, and the FirstName/LastName row, which shows only while
        /// PersonChoice equals "New Person", is visible from the start.
        /// </summary>
        [DataField]
        public string PersonChoice
        {
            get
            {
                return "New Person";
            }
        }

        /// <summary>
        /// Person to copy details from. A change to it fires the ExistingPersonInfo reaction in
        /// NewForPersonFullForm, which returns name, address, phone and email values taken from
        /// that person's records.
        /// </summary>
        [DataField]
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.SendKey, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [NiceName("Get info from existing person")]
        public Guid? ExistingPersonID { get; set; }

        /// <summary>
        /// Set by the ForEnrollmentMpf lambda and read by the two data-awareness rules in
        /// ForEnrollmentMpfForm, which use it to decide which block of the form shows.
        /// </summary>
        [DataField]
        public Boolean HasContacts { get; set; }

        [DataField]
        public List<PersonJoin.Full> RelatedPeople { get; set; }

        #endregion

        #region New Person Advanced Special Views

        #region For Enrollment

        /// <summary>
        /// Enrollment state that loads no contact rows of its own. Its lambda only adds a
        /// HasContacts flag to the incoming parameters and returns them, so that the
        /// FORENROLLMENTMPFFORM layout can switch between an add-contact button and the contacts
        /// subview.
        /// </summary>
        public StateConfiguration ForEnrollmentMpf
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORENROLLMENTMPF",
                    LayoutCommand = "FORENROLLMENTMPFFORM",
                    OperatingOnTypes = new List<Type>() { typeof(Contact) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Boolean HasContacts = false;

                        // Check if person has any contacts

                        Guid? PersonID = p.GetValueOr<Guid?>("PersonID", null);

                        // Without a PersonID in the parameters, no lookup is made and the flag
                        // stays false.
                        if (PersonID.HasValue)
                        {
                            HasContacts = Contact.App.HasContacts(PersonID.Value);
                        }

                        // The flag is written into the same parameter dictionary that the lambda
                        // returns, and that is how the value reaches the layout's HasContacts data
                        // field.
                        p["HasContacts"] = HasContacts;

                        return p;
                    })
                };
            }
        }
        
        /// <summary>
        /// Form for the enrollment state. PersonID and HasContacts are declared as data fields and
        /// ListenForDataChanges is on, so the two rules below follow the flag. When HasContacts is
        /// false, the horizontal block with the "Additional Contacts" header and the
        /// NewForPersonFullForPortal button shows. When it is true, the FORPERSONFULLFORPORTAL
        /// contacts subview shows instead. The permanent contacts summary subview carries no
        /// data-awareness rule.
        /// </summary>
        public LayoutConfiguration ForEnrollmentMpfForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "FORENROLLMENTMPFFORM",
                    DataFields = new List<string> { "PersonID", "HasContacts" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("PortalPermanentContactsMessage"),
                            new FastHoriz {
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(1), new List<LayoutFieldConfiguration>() {
                                        FieldConfiguration.TemplateField("<div class=\"page-header\"><h1 class=\"tw-view-title\">Additional Contacts</h1></div>"),
                                        FieldConfiguration.Button("NewForPersonFullForPortal")
                                    })
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "HasContacts", Type = DataAwareChangeTypeEnum.Equals, Value = false }
                        
                            },
                            SubviewConfiguration.Simple("Additional Contacts", typeof(ContactView), "FORPERSONFULLFORPORTAL")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasContacts", Type = DataAwareChangeTypeEnum.Equals, Value = true })
                                .WithCssClass("tw-view-no-min"),
                            SubviewConfiguration.SimpleAsFit("Permanent Contacts", typeof(PersonJoinView), "SUMMARY")
                                .WithForceSelectParentDataAsParameters()
                        }
                }; ;
            }
        }

        #endregion

        #region For Person Full

        /// <summary>
        /// Person-full grid state. It keeps the base grid state but lists rows through
        /// Contact.App.GetForPersonFull and pairs with ForPersonFullForm. The portal and student
        /// states below start from this one, so a change to its method reaches them too.
        /// </summary>
        public StateConfiguration ForPersonFull
        {
            get
            {
                var States = RunAdjustment(base.Grid);

                States.Command = "FORPERSONFULL";
                States.LayoutCommand = "FORPERSONFULLFORM";
                States.Method = MethodConfiguration.MethodInvoke(typeof(Contact.App), "GetForPersonFull");
                
                return States;
            }
        }

        /// <summary>
        /// Portal copy of ForPersonFull: the same GetForPersonFull method, SecureWith cleared, and
        /// the portal grid layout.
        /// </summary>
        public StateConfiguration ForPersonFullForPortal
        {
            get
            {
                var States = RunAdjustment(ForPersonFull);

                States.SecureWith = null;
                States.Command = "FORPERSONFULLFORPORTAL";
                States.LayoutCommand = "FORPERSONFULLFORPORTALFORM";

                return States;
            }
        }

        /// <summary>
        /// Same as ForPersonFullForPortal except for its command and its FORSTUDENTFORPORTALFORM
        /// layout, which adds the permanent-contacts message and a header above the grid.
        /// </summary>
        public StateConfiguration ForStudentForPortal
        {
            get
            {
                var States = RunAdjustment(ForPersonFull);

                States.SecureWith = null;
                States.Command = "FORSTUDENTFORPORTAL";
                States.LayoutCommand = "FORSTUDENTFORPORTALFORM";

                return States;
            }
        }

        #endregion

        #region New For Person Full

        /// <summary>
        /// New-contact state for the person-full screen. Its data comes from
        /// Contact.App.GetNewFullForPerson, and its form is NewForPersonFullForm, whose
        /// SaveNewForPerson button performs the save. SecureWith is cleared here, so
        /// NewForPersonFullForPortal inherits the cleared value.
        /// </summary>
        public StateConfiguration NewForPersonFull
        {
            get
            {
                var States = RunAdjustment(New);

                States.SecureWith = null;
                States.Command = "NEWFORPERSONFULL";
                States.LayoutCommand = "NEWFORPERSONFULLFORM";
                States.Method = MethodConfiguration.MethodInvoke(typeof(Contact.App), "GetNewFullForPerson");

                return States;
            }
        }

        /// <summary>
        /// Changes only the command and layout. The GetNewFullForPerson method and the cleared
        /// SecureWith come from NewForPersonFull.
        /// </summary>
        public StateConfiguration NewForPersonFullForPortal
        {
            get
            {
                var States = RunAdjustment(NewForPersonFull);

                States.Command = "NEWFORPERSONFULLFORPORTAL";
                States.LayoutCommand = "NEWFORPERSONFULLFORPORTALFORM";

                return States;
            }
        }

        #endregion

        #region Edit For Person Full

        /// <summary>
        /// Edit state for the person-full grid, reached through the Edit toolbar button that
        /// ForPersonFullForm renames to point here. The label becomes "Edit" with the edit icon.
        /// </summary>
        public StateConfiguration EditForPersonFull
        {
            get
            {
                var States = RunAdjustment(base.Edit);

                States.Command = "EDITFORPERSONFULL";
                States.LayoutCommand = "EDITFORPERSONFULLFORM";
                States.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");

                return States;
            }
        }

        /// <summary>
        /// Portal edit state. Its layout, EditForPersonFullForPortalForm, sends saves to the portal
        /// save actions.
        /// </summary>
        public StateConfiguration EditForPersonFullForPortal
        {
            get
            {
                var States = RunAdjustment(EditForPersonFull);

                States.SecureWith = null;
                States.Command = "EDITFORPERSONFULLFORPORTAL";
                States.LayoutCommand = "EDITFORPERSONFULLFORPORTALFORM";

                return States;
            }
        }

        #endregion

        #region Saves / Updates

        /// <summary>
        /// Shared save lambda behind every portal save action below. The steps run in this order:
        /// require ContactID and ParentSystemClassID, resolve ParentID from the class, write both
        /// values back into the parameters, read the stored contact, update it, read it again, and
        /// then try to send change alerts. The class is compared against the IDs that new Person
        /// and Address instances report.
        /// </summary>
        public MethodConfiguration SaveMethodForPortal
        {
            get
            {
                return
                    MethodConfiguration.LambdaMethod((p) =>
                    {
                        var ContactID = p.GetValueOr<Guid?>("ContactID", null);

                        // A missing ContactID or ParentSystemClassID throws an exception rather
                        // than returning a validation result, so the caller gets an exception
                        // instead of a field message.
                        if (!ContactID.HasValue)
                            throw (new Exception("A ContactID was not provided!"));

                        Int32? ParentSystemClassID = p.GetValueOr<Int32?>("ParentSystemClassID", null);

                        if (!ParentSystemClassID.HasValue)
                            throw (new Exception("A ParentSystemClassID was not provided!"));

                        // ParentID stays null for any class other than Person or Address, and that
                        // null is what gets written into the parameters below.
                        Guid? ParentID = null;

                        // For a Person parent, PersonID comes first and ParentID second. For
                        // example, PersonID = P and ParentID = Q give P. With PersonID absent the
                        // result is Q, and with both absent it is null.
                        if (ParentSystemClassID == (new Person()).GetSystemClassId())
                        {
                            ParentID = p.GetValueOr<Guid?>("PersonID", p.GetValueOr<Guid?>("ParentID", null));
                        }
                        else if (ParentSystemClassID == (new Address()).GetSystemClassId())
                        {
                            // For an Address parent, AddressID comes first and then ParentID. Only
                            // this branch stops early: when neither key is present, it returns a
                            // failure keyed to AddressID and nothing is updated.
                            ParentID = p.GetValueOr<Guid?>("AddressID", p.GetValueOr<Guid?>("ParentID", null));

                            if (!ParentID.HasValue)
                            {
                                var Failure = ValidationResultCollection.Success;
                                Failure.AddResult("AddressID", "Please indicate the Address to tie this Contact to!");

                                return Failure;
                            }
                        }

                        // The resolved values replace whatever the parameters carried, so
                        // Contact.App.Update sees the parent chosen above rather than the raw form
                        // values.
                        p["ParentSystemClassID"] = ParentSystemClassID;
                        p["ParentID"] = ParentID;

                        // The contact is read before and after the update so the alert code gets
                        // both the old and the new state. The first argument is true when no
                        // stored contact existed before the update.
                        var oldContact = Contact.App.Get(ContactID.Value);
                        var Result = Contact.App.Update(ContactID.Value, p);
                        var newContact = Contact.App.Get(ContactID.Value);

                        // Alerts are attempted only after a successful update. Any exception they
                        // throw is logged through SystemLog.App.Quick, and a failure of the
                        // logging itself is swallowed, so an alert problem cannot replace the
                        // update result.
                        try
                        {
                            if (Result.WasSuccessful)
                                ContactUpdateAlert.SendAlerts(oldContact == null, oldContact, newContact);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                SystemLog.App.Quick("Unable to send an alert: " + ex.Message, ex.StackTrace);
                            }
                            catch { }
                        }

                        // The caller receives the update's own validation result, whether or not
                        // an alert was sent.
                        return Result;
                    });
            }
        }

        /// <summary>
        /// Portal save for a new contact. It keeps the other settings of SaveNewAndClose, swaps in
        /// SaveMethodForPortal and clears SecureWith. The toolbar of NewForPersonFullForPortalForm
        /// points here.
        /// </summary>
        public ActionConfiguration SaveNewForPersonForPortal
        {
            get
            {
                var Action = RunAdjustment(SaveNewAndClose);

                Action.Command = "SAVENEWFORPERSONFORPORTAL";
                Action.Method = SaveMethodForPortal;
                Action.SecureWith = null;

                return Action;
            }
        }

        /// <summary>
        /// Portal save for an existing contact, built on SaveAndClose and using the shared portal
        /// lambda.
        /// </summary>
        public ActionConfiguration SaveForPersonForPortal
        {
            get
            {
                var Action = RunAdjustment(SaveAndClose);

                Action.Command = "SAVEFORPERSONFORPORTAL";
                Action.Method = SaveMethodForPortal;
                Action.SecureWith = null;

                return Action;
            }
        }

        /// <summary>
        /// Non-portal save used by NewForPersonFullForm. It runs the same required-value checks and
        /// class branches as SaveMethodForPortal, with two differences: PersonID and AddressID are
        /// read without falling back to ParentID, and there are no before-and-after reads and no
        /// alerts.
        /// </summary>
        public ActionConfiguration SaveNewForPerson
        {
            get
            {
                var Action = RunAdjustment(SaveNewAndClose);

                Action.SecureWith = null;
                Action.Command = "SAVENEWFORPERSON";
                Action.Method =
                    MethodConfiguration.LambdaMethod((p) =>
                    {
                        var ContactID = p.GetValueOr<Guid?>("ContactID", null);

                        if (!ContactID.HasValue)
                            throw (new Exception("A ContactID was not provided!"));

                        Int32? ParentSystemClassID = p.GetValueOr<Int32?>("ParentSystemClassID", null);

                        if (!ParentSystemClassID.HasValue)
                            throw (new Exception("A ParentSystemClassID was not provided!"));

                        Guid? ParentID = null;

                        if (ParentSystemClassID == (new Person()).GetSystemClassId())
                        {
                            // Example: when ParentSystemClassID equals Person's class ID and
                            // PersonID is absent, ParentID stays null here even if a ParentID key
                            // was passed in.
                            ParentID = p.GetValueOr<Guid?>("PersonID", null);
                        }
                        else if (ParentSystemClassID == (new Address()).GetSystemClassId())
                        {
                            ParentID = p.GetValueOr<Guid?>("AddressID", null);

                            if (!ParentID.HasValue)
                            {
                                var Failure = ValidationResultCollection.Success;
                                Failure.AddResult("AddressID", "Please indicate the Address to tie this Contact to!");

                                return Failure;
                            }
                        }

                        p["ParentSystemClassID"] = ParentSystemClassID;
                        p["ParentID"] = ParentID;

                        // Contact.App.Update receives the contact ID and the whole parameter
                        // dictionary, including the ParentID and ParentSystemClassID written just
                        // above.
                        return
                            Contact.App.Update(ContactID.Value, p);
                    });

                return Action;
            }
        }

        /// <summary>
        /// Portal save-and-close: the settings of SaveAndClose combined with the portal save
        /// lambda.
        /// </summary>
        public ActionConfiguration SaveAndCloseForPortal
        {
            get
            {
                var Action = RunAdjustment(SaveAndClose);

                Action.SecureWith = null;
                Action.Command = "SAVEANDCLOSEFORPORTAL";
                Action.Method = SaveMethodForPortal;

                return Action;
            }
        }

        /// <summary>
        /// Portal plain save built on Save. EditForPersonFullForPortalForm renames its Save button
        /// to this action.
        /// </summary>
        public ActionConfiguration SaveForPortal
        {
            get
            {
                var Action = RunAdjustment(Save);

                Action.SecureWith = null;
                Action.Command = "SAVEFORPORTAL";
                Action.Method = SaveMethodForPortal;

                return Action;
            }
        }

        /// <summary>
        /// Starts from SaveNewForPerson and then replaces its lambda with SaveMethodForPortal, so
        /// only the non-method settings of SaveNewForPerson carry over.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseForPortal
        {
            get
            {
                var Action = RunAdjustment(SaveNewForPerson);

                Action.SecureWith = null;
                Action.Command = "SAVENEWANDCLOSEFORPORTAL";
                Action.Method = SaveMethodForPortal;

                return Action;
            }
        }

        /// <summary>
        /// Portal delete that the portal grid toolbars use in place of Delete. The deletion goes
        /// through Contact.App.DeleteForPortal instead of the base action's method.
        /// </summary>
        public ActionConfiguration DeleteForPortal
        {
            get
            {
                var Action = RunAdjustment(Delete);

                Action.Command = "DELETEFORPORTAL";
                Action.SecureWith = null;
                Action.Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete");
                Action.Method = MethodConfiguration.MethodInvoke(typeof(Contact.App), "DeleteForPortal");

                return Action;
            }
        }

        #endregion

        #region Form Layouts and Grid Columns

        #region For Person Full

        /// <summary>
        /// Admin grid of a person's additional contacts. Starting from the base grid form, it sorts
        /// by Order, puts a NewForPersonFull button first in the toolbar and sends Edit to
        /// EditForPersonFull. It then adds a 50-wide Order column at the front of the first grid,
        /// drops the bottom toolbar, places the guidance message on top, and appends the permanent
        /// contacts summary.
        /// </summary>
        public LayoutConfiguration ForPersonFullForm
        {
            get
            {
                var Layout = RunAdjustment(base.GridForm);

                Layout.LayoutCommand = "FORPERSONFULLFORM";
                Layout.InitialSort = new SortBy { PropertyName = "Order" };

                Layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForPersonFull"));
                Layout.TopToolbar.ChangePropertyName("Edit", "EditForPersonFull");

                // Adds Order to the data fields so that rows carry the value named by the Order
                // column and by the initial sort.
                Layout.DataFields.Add("Order");

                // GetFirstGrid finds the grid among the form's items. Both the grid and the form
                // get a non-breaking space as their empty text, so an empty list shows a blank
                // area.
                var SubGrid = Layout.Items.GetFirstGrid();
                SubGrid.EmptyTemplate = "&nbsp;";

                (Layout as FormConfiguration).EmptyDatasetText = "&nbsp;";

                SubGrid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("Order", 50));

                Layout.BottomToolbar = null;

                // This is inserted at index 0 after the grid changes, which puts the message above
                // the grid. The HTML is sent exactly as written.
                Layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<p class='alert alert-info tw-simple-contacts-msg'><span class='text-danger'>Important:</span> This table is for additional contacts (e.g., emergency contacts) that are not already listed as related people. <strong>Related people</strong> are permanent contacts that have full <em>person records</em> in JalmeVo such as guardians and siblings that appear in the people table. <strong>Additional contacts</strong> are simple contacts that are only listed here and are used only in cases of emergencies or when identifying if the contact is authorized to pick up the student from school. Follow these guidelines when adding additional contacts: <span style='display: list-item;list-style-position: inside;color: #3a87ad;margin: 5px 0 0 20px;'><strong>Do not</strong> add anyone already listed as a related person, doing so will cause the\u00A0student to have\u00A0duplicated contacts.</span><span style='display: list-item;list-style-position: inside;color: #3a87ad;margin: 0 0 0 20px;'><strong>Do</strong> add authorized unrelated people such as a nanny, babysitter, friend, or neighbor.</span><span style='display: list-item;list-style-position: inside;color: #3a87ad;margin: 0 0 0 20px;'><strong>Do</strong> add any authorized family members not already listed as a related person.</span><span style='display: list-item;list-style-position: inside;color: #3a87ad;margin: 0 0 0 20px;'><strong>Do</strong> add other authorized members of the school (e.g., parents of a student's classmate) who may be contacted in case of an emergency.</span></p>"));
                Layout.Label = LabelConfiguration.TextOnly("Additional Contacts");
                // Both notes go into a single template. The markup gives the admin wording and the
                // portal wording separate CSS classes.
                Layout.Items.Add(FieldConfiguration.TemplateField(@"
                                <h5 class='tw-permanent-contact-msg-for-admin'><em>Note: The permanent contacts listed below are here for reference only; they <strong>cannot</strong> be edited here. You must edit them from the Related People tab instead. There is no need to add these people to the table of additional contacts above, doing so will result in duplicated contacts on directories and reports.</em></h5> <h5 class='tw-permanent-contact-msg-for-portal'><em>Note: The permanent contacts listed below are here for reference only; they <strong>cannot</strong> be edited here. Some of these contacts may have their own JalmeVo user account. For privacy considerations, these contacts may only be edited by the account users themselves when they log in to their portal or by an administrator of the school. There is no need to add these people to the table above, doing so will cause the student to have duplicated contacts. If changes must be made to the permanent contacts below, please notify an administrator.</em></h5>"));
                // Appended after the notes, so the permanent contacts summary sits at the bottom
                // of the form.
                Layout.Items.Add(SubviewConfiguration.SimpleAsFit("Permanent Contacts", typeof(PersonJoinView), "SUMMARY").WithForceSelectParentDataAsParameters());
                Layout.CssClass = "tw-for-person-full-form-grid";

                return Layout;
            }
        }

        /// <summary>
        /// Portal grid of a person's additional contacts. It is like ForPersonFullForm, except that
        /// new, edit, double-click and delete all go to the portal states and actions, row
        /// checkmarks are hidden, and the label is removed. No guidance message or summary subview
        /// is added.
        /// </summary>
        public LayoutConfiguration ForPersonFullForPortalForm
        {
            get
            {
                var Layout = RunAdjustment(base.GridForm);

                Layout.LayoutCommand = "FORPERSONFULLFORPORTALFORM";
                Layout.InitialSort = new SortBy { PropertyName = "Order" };
                Layout.CssClass = "tw-remove-min-height tw-remove-simple-contacts-msg-for-portal";

                Layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForPersonFullForPortal"));
                Layout.TopToolbar.ChangePropertyName("Edit", "EditForPersonFullForPortal");
                Layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPortal");

                Layout.DataFields.Add("Order");

                var SubGrid = Layout.Items.GetFirstGrid();
                SubGrid.EmptyTemplate = "&nbsp;";

                (Layout as FormConfiguration).EmptyDatasetText = "&nbsp;";

                SubGrid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("Order", 50));
                SubGrid.DoubleClickPropertyName = "EditForPersonFullForPortal";
                SubGrid.HideCheckmarks = true;

                Layout.BottomToolbar = null;
                Layout.Label = null;

                Layout.CssClass = "tw-for-person-full-form-grid";

                return Layout;
            }
        }

        /// <summary>
        /// Student portal grid. It has the same grid settings as ForPersonFullForPortalForm, plus a
        /// permanent-contacts message and an "Additional Contacts" header above the grid and the
        /// permanent contacts summary below it.
        /// </summary>
        public LayoutConfiguration ForStudentForPortalForm
        {
            get
            {
                var Layout = RunAdjustment(base.GridForm);

                Layout.LayoutCommand = "FORSTUDENTFORPORTALFORM";
                Layout.InitialSort = new SortBy { PropertyName = "Order" };
                Layout.CssClass = "tw-remove-min-height tw-remove-simple-contacts-msg-for-portal";

                Layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForPersonFullForPortal"));
                Layout.TopToolbar.ChangePropertyName("Edit", "EditForPersonFullForPortal");
                Layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPortal");

                Layout.DataFields.Add("Order");

                var SubGrid = Layout.Items.GetFirstGrid();
                SubGrid.EmptyTemplate = "&nbsp;";

                (Layout as FormConfiguration).EmptyDatasetText = "&nbsp;";

                SubGrid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("Order", 50));
                SubGrid.DoubleClickPropertyName = "EditForPersonFullForPortal";
                SubGrid.HideCheckmarks = true;

                Layout.BottomToolbar = null;
                Layout.Label = null;

                // The string names the PortalPermanentContactsMessage template property further
                // down; it is not literal markup. The header that follows goes to index 1,
                // directly under it.
                Layout.Items.InsertAt(0, FieldConfiguration.TemplateField("PortalPermanentContactsMessage"));
                Layout.Items.InsertAt(1, FieldConfiguration.TemplateField("<div class=\"page-header\"><h1 class=\"tw-view-title\">Additional Contacts</h1></div>"));
                Layout.Items.Add(SubviewConfiguration.SimpleAsFit("Permanent Contacts", typeof(PersonJoinView), "SUMMARY").WithForceSelectParentDataAsParameters());

                Layout.CssClass = "tw-for-person-full-form-grid";

                return Layout;
            }
        }

        /// <summary>
        /// New-contact form for the person-full screen. It adds six data fields and then builds the
        /// top of the form. Index 0 is a radio group that picks Person or Address (household) as
        /// parent. Index 1 is the AddressID picker, shown only for Address. Index 2 is the
        /// PersonChoice radio group. Index 3 is a FirstName/LastName row shown only for "New
        /// Person". Index 4 is the ExistingPersonID picker, shown only for "Existing Person".
        /// </summary>
        public LayoutConfiguration NewForPersonFullForm
        {
            get
            {
                var Layout = RunAdjustment(NewForm);

                Layout.LayoutCommand = "NEWFORPERSONFULLFORM";

                Layout.DataFields.Add("AddressID");
                Layout.DataFields.Add("PersonFirstName");
                Layout.DataFields.Add("PersonLastName");
                Layout.DataFields.Add("ParentSystemClassID");
                Layout.DataFields.Add("PersonChoice");
                Layout.DataFields.Add("ExistingPersonID");

                // The radio values are the class IDs as strings, which is why the AddressID rule
                // compares against Address's ID converted with ToString. FirstName and LastName
                // are removed after the first three insertions, so they appear only in the new row
                // at index 3.
                Layout.Items = Layout.Items
                    .InsertAt(0, FieldConfiguration.RadioGroup("ParentSystemClassID", "Add a new contact to:", new RadioGroupConfiguration
                        {
                            Items = new List<PickListItem>
                            {
                                new PickListItem("{{PersonFirstName}} {{PersonLastName}}'s personal record", new Person().GetSystemClassId().ToString()),
                                new PickListItem("All individuals in {{PersonFirstName}} {{PersonLastName}}'s household", new Address().GetSystemClassId().ToString())
                            }
                        })
                        .WithQuickTip("<div>You may add contacts to either a <span style='font-style:italics; font-weight: bold'>person's individual record</span> or to the records of <span style='font-style:italics; font-weight: bold'>all individuals living with a person in his/her household</span>.<br/><br />For example, you can add a contact just for John or if John lives in a household with his mother Mary, his father Bob, and his sister Sue then you can add the contact to the entire household, in which case John, Mary, Bob, and Sue would all have the contact added to their records as well.</div>")
                        .WithCssClass("tw-newcontact-added-choices-wrapper"))
                    .InsertAt(1, FieldConfiguration.Auto("AddressID")
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ParentSystemClassID", Value = new Address().GetSystemClassId().ToString(), Type = DataAwareChangeTypeEnum.Equals }))
                    .InsertAt(2, FieldConfiguration.RadioGroup("PersonChoice", "Type in the contact's info, or use an existing person's info?", new RadioGroupConfiguration
                        {
                            Items = new PersonChoicePickList().GetItems(null)
                        }))
                    .RemoveBy("FirstName")
                    .RemoveBy("LastName")
                    .InsertAt(3, new Fast.Horizontal(new Fast.Fields.Horizontal { "FirstName", "LastName" })
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PersonChoice", Value = "New Person", Type = DataAwareChangeTypeEnum.Equals }))
                    .InsertAt(4, FieldConfiguration.Auto("ExistingPersonID")
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PersonChoice", Value = "Existing Person", Type = DataAwareChangeTypeEnum.Equals }));

                // The save button becomes SaveNewForPerson, whose lambda reads
                // ParentSystemClassID, PersonID and AddressID from these fields.
                Layout.TopToolbar = Layout.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveNewForPerson");

                // A single reaction: when ExistingPersonID changes, ExistingPersonInfo runs and
                // returns values whose property names match the form's fields, such as FirstName,
                // City and HomePhoneNumber.
                Layout.Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(new String[] { "ExistingPersonID" }),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("ExistingPersonInfo", (p) =>
                        {
                            var ExistingPersonID = p.GetValueOr<Guid?>("ExistingPersonID", null);

                            // When no person is chosen, or the ID finds no person, the reaction
                            // returns null instead of a values object.
                            if (!ExistingPersonID.HasValue)
                                return null;

                            var ExistingPerson = Person.App.Get(ExistingPersonID.Value);

                            if (ExistingPerson == null)
                                return null;

                            var DefaultAddress = AddressJoin.App.GetDefaultForParent(ExistingPerson.PersonID);
                            var PhoneNumbers = PhoneNumberJoin.App.GetByParentID(ExistingPerson.PersonID, null);

                            // Phone numbers are matched by type title, lower-cased, with a null
                            // title treated as empty, and the first match wins. Example: numbers
                            // typed "Home", "CELL" and "Fax" give a home number and a cell number,
                            // and the work number is empty.
                            var HomePhone = PhoneNumbers.Where(x => (x.PhoneNumberTypeTitle ?? "").ToLower() == "home").FirstOrDefault();
                            var CellPhone = PhoneNumbers.Where(x => (x.PhoneNumberTypeTitle ?? "").ToLower() == "cell").FirstOrDefault();
                            var WorkPhone = PhoneNumbers.Where(x => (x.PhoneNumberTypeTitle ?? "").ToLower() == "work").FirstOrDefault();

                            // When no default address or email record exists, each field derived
                            // from it is an empty string rather than null.
                            var DefaultEmail = Galsanex.Platform.Application.EmailAddress.App.GetDefaultForParent(ExistingPerson.PersonID);

                            return new
                            {
                                AddressLine1 = DefaultAddress == null ? "" : DefaultAddress.Address1,
                                AddressLine2 = DefaultAddress == null ? "" : DefaultAddress.Address2,
                                City = DefaultAddress == null ? "" : DefaultAddress.City,
                                Region = DefaultAddress == null ? "" : DefaultAddress.Region,
                                PostalCode = DefaultAddress == null ? "" : DefaultAddress.PostalCode,
                                CountryCode = DefaultAddress == null ? "" : DefaultAddress.CountryCode,
                                FirstName = ExistingPerson.Firstname,
                                LastName = ExistingPerson.Lastname,
                                EmailAddress = DefaultEmail == null ? "" : DefaultEmail.Email,
                                HomePhoneNumber = HomePhone == null ? "" : HomePhone.PhoneNumberTitle,
                                WorkPhoneNumber = WorkPhone == null ? "" : WorkPhone.PhoneNumberTitle,
                                CellPhoneNumber = CellPhone == null ? "" : CellPhone.PhoneNumberTitle
                            };
                        })
                    }
                };

                return Layout;
            }
        }

        /// <summary>
        /// Plain edit form given the EDITFORPERSONFULLFORM layout command.
        /// EditForPersonFullForPortalForm builds on it.
        /// </summary>
        public LayoutConfiguration EditForPersonFullForm
        {
            get
            {
                var Layout = RunAdjustment(EditForm);

                Layout.LayoutCommand = "EDITFORPERSONFULLFORM";

                return Layout;
            }
        }

        /// <summary>
        /// Portal edit form. It adds ParentID and ParentSystemClassID as data fields so that
        /// SaveMethodForPortal receives them, points Save and SaveAndClose at the portal actions,
        /// and removes every TabConfiguration item from the form.
        /// </summary>
        public LayoutConfiguration EditForPersonFullForPortalForm
        {
            get
            {
                var Layout = RunAdjustment(EditForPersonFullForm);

                Layout.DataFields.Add("ParentID");
                Layout.DataFields.Add("ParentSystemClassID");

                Layout.LayoutCommand = "EDITFORPERSONFULLFORPORTALFORM";

                Layout.TopToolbar.ChangePropertyName("Save", "SaveForPortal");
                Layout.TopToolbar.ChangePropertyName("SaveAndClose", "SaveAndCloseForPortal");

                Layout.Items.RemoveBy(x => x is TabConfiguration);

                Layout.TopToolbar = Layout.TopToolbar.ChangePropertyName("SaveAndClose", "SaveForPersonForPortal");

                return Layout;
            }
        }

        /// <summary>
        /// Portal version of NewForPersonFullForm. With the positions set there, RemoveAt(2) drops
        /// the PersonChoice radio group. The list then shifts down by one, so RemoveAt(3) drops the
        /// ExistingPersonID picker that started at index 4. The FirstName/LastName row stays and is
        /// visible because PersonChoice reads "New Person". Reactions are cleared along with the
        /// picker that triggered them.
        /// </summary>
        public LayoutConfiguration NewForPersonFullForPortalForm
        {
            get
            {
                var Layout = RunAdjustment(NewForPersonFullForm);

                Layout.Items.RemoveAt(2);
                Layout.Items.RemoveAt(3);

                Layout.LayoutCommand = "NEWFORPERSONFULLFORPORTALFORM";
                Layout.TopToolbar = Layout.TopToolbar.ChangePropertyName("SaveNewForPerson", "SaveNewForPersonForPortal");
                Layout.Reactions = null;

                return Layout;
            }
        }

        /// <summary>
        /// Fixed HTML notice referenced by name from ForEnrollmentMpfForm and
        /// ForStudentForPortalForm.
        /// </summary>
        [TemplateField]
        public string PortalPermanentContactsMessage
        {
            get
            {
                return @"<span class=""label label-info"" style=""font-size: 14px;color: #4e7a8f;border-color: #7aa1b4;background-color: #eaf3f7 !important;white-space: normal;text-align: left;height: initial;line-height: normal;""><i class=""icon-exclamation-circle"" style=""vertical-align: middle;""></i> The information for the people listed as <strong>permanent contacts</strong> (e.g., other guardians, people who may have their own parent portal accounts, etc.) cannot be edited from this form; you must contact the school if you wish to make changes to these records. You may, however, edit or add new ""simple contacts"" (e.g., non-guardians, neighbors, babysitters, etc.) in the ""Additional Contacts"" section below. Please do NOT add anyone listed as a permanent contact to the additional contacts list, otherwise you will have duplicate contacts.</span>";
            }
        }

        /// <summary>
        /// Override column list. ContactID is kept with width 0, and the "Tied To" and "Type"
        /// columns show the parent's title and its class title.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>
                           {
                               GridColumnConfiguration.Simple("ContactID", 0),
                               GridColumnConfiguration.Simple("ParentTitle", 200, "Tied To"),
                               GridColumnConfiguration.Simple("ParentSystemClassTitle", 90, "Type"),
                               GridColumnConfiguration.Simple("FirstName", 300),
                               GridColumnConfiguration.Simple("LastName", 300),
                               GridColumnConfiguration.Simple("RelationType", 300),
                               GridColumnConfiguration.Simple("IsEmergency", 100),
                               GridColumnConfiguration.Simple("CanPickup", 100),
                               GridColumnConfiguration.Simple("HomePhoneNumber", 100),
                               GridColumnConfiguration.Simple("CellPhoneNumber", 100),
                               GridColumnConfiguration.Simple("WorkPhoneNumber", 100),
                               GridColumnConfiguration.Simple("EmailAddress", 100)
                           };
            }
        }

        /// <summary>
        /// Edit-form items hook. It drops the last item of the incoming list and then appends one
        /// tab that holds the import log map subview, which maps ContactID to OurID, and the
        /// modifiable tab for ContactID. The list must hold at least one item, because
        /// RemoveAt(Count - 1) throws ArgumentOutOfRangeException on an empty list.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields.RemoveAt(Fields.Count - 1);

            var ImportLogMap = GetModifiableTab("ContactID");

            var To = new TabConfiguration
            {
                Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("ContactID", "OurID"),
                            ImportLogMap
                        }
            };

            Fields.Add(To);

            return Fields;
        }

        /// <summary>
        /// New-form items laid out in rows: name; relation and email; the emergency, pickup and
        /// order flags; three phone numbers; country; address lines; and city, region and postal
        /// code. CountryCode sits above Region, whose picklist depends on it. ParentID,
        /// ParentSystemClassID and PersonID are not included.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                var FormFields = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal { "FirstName", "LastName" }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.PicklistNoFinder("RelationType"), FieldConfiguration.Auto("EmailAddress") }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { "IsEmergency", "CanPickup", "Order" }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { "HomePhoneNumber", "CellPhoneNumber", "WorkPhoneNumber" }),
                        FieldConfiguration.Auto("CountryCode"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { "AddressLine1", "AddressLine2" }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { "City", "Region", "PostalCode" })
                    };

                return FormFields;
            }
        }

        /// <summary>
        /// Both this method and ChangeEditForParentForm set the initial focus on FirstName and
        /// return the same layout object they were given.
        /// </summary>
        public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout)
        {
            layout.FocusPropertyName = "FirstName";

            return layout;
        }

        public LayoutConfiguration ChangeEditForParentForm(LayoutConfiguration layout)
        {
            layout.FocusPropertyName = "FirstName";

            return layout;
        }

        /// <summary>
        /// Removes the EditForParent button from the toolbar of the layout passed in and returns
        /// that same layout.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("EditForParent");

            return layout;
        }

        #endregion

        #endregion

        #region Parent Finder

        /// <summary>
        /// Display title of the record the contact is tied to, which users can sort and search in
        /// the grid.
        /// </summary>
        [DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public String ParentTitle { get; set; }

        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public String ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Per-row editor view for the parent, resolved by TraitHelper from the row's
        /// ParentSystemClassID. EditParentDynamic reads it through GetViewNameFromPropertyName. The
        /// empty setter ignores any value assigned to it.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(base.GetFromTransformObject<Int32?>("ParentSystemClassID"));
            }
            set { }
        }

        /// <summary>
        /// Command that EditParentDynamic sends when it opens the parent's editor.
        /// </summary>
        [DataField]
        public String EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Name of the parent's primary key, which EditParentDynamic uses to pass the row's
        /// ParentID. It resolves the class ID to a type, creates it through
        /// Activator.CreateInstance (which needs a public parameterless constructor), and returns
        /// the first key name. A missing class ID, an unknown type, a type that is not an
        /// IGalsanexLinqObject, or an empty key list all give null.
        /// </summary>
        [DataField]
        public String MapParentIDToOnEdit
        {
            get
            {
                var scID = base.GetFromTransformObject<Int32?>("ParentSystemClassID");

                if (scID.HasValue)
                {
                    var type = SystemClass.App.GetType(scID.Value);

                    if (type != null)
                    {
                        var instance = Activator.CreateInstance(type) as IGalsanexLinqObject;

                        if (instance != null)
                        {
                            var pkNames = instance.PrimaryKeyNames;

                            if (pkNames.Length > 0) return pkNames.First();
                        }
                    }
                }

                return null;
            }
            set { }
        }

        #region Contact Fields

        /// <summary>
        /// Primary key. A new record gets a fresh Guid.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Contact"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid ContactID { get; set; }

        /// <summary>
        /// ParentID together with ParentSystemClassID identifies the record the contact belongs to,
        /// such as a person or an address. The save lambdas fill in both.
        /// </summary>
        [IsRequired, NiceName("Tied To"), Sortable, DataField, DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Class of the parent record. The foreign key attribute exposes its title as
        /// ParentSystemClassTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Simple)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired, NiceName("Type of Parent"), Sortable, DataField, DoNotEncode]
        public virtual Int32 ParentSystemClassID { get; set; }

        /// <summary>
        /// Optional linked person. Its title is supplied through PersonTitle.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.SendKey, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [NiceName("Person"), Sortable, DataField, DoNotEncode]
        public virtual Guid? PersonID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Person")]
        public String PersonTitle { get; set; }

        [NiceName("First Name"), IsRequired, Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public virtual String FirstName { get; set; }

        [NiceName("Last Name"), IsRequired, Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public virtual String LastName { get; set; }

        [NiceName("Relation Type"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        [PicklistField(PicklistName = typeof(RelativeTypeTextPickList), AllowNew = true, Mode = PicklistMode.Simple)]
        public virtual String RelationType { get; set; }

        [NiceName("Home Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String HomePhoneNumber { get; set; }

        [NiceName("Cell Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String CellPhoneNumber { get; set; }

        [NiceName("Work Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String WorkPhoneNumber { get; set; }

        /// <summary>
        /// Both LinkPrimary flags are nullable and default to true on a new record.
        /// </summary>
        [NiceName("Link Primary Phone Number"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean? LinkPrimaryPhoneNumber { get; set; }

        [NiceName("Email Address"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
        public virtual String EmailAddress { get; set; }

        [NiceName("Secondary Email Address"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
        public virtual String SecondaryEmailAddress { get; set; }

        [NiceName("Link Primary Email Address"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean? LinkPrimaryEmailAddress { get; set; }

        [NiceName("Address Line1"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public virtual String AddressLine1 { get; set; }

        [NiceName("Address Line2"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String AddressLine2 { get; set; }

        [NiceName("City"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String City { get; set; }

        /// <summary>
        /// The Region picklist takes the CountryCode value through DynamicPropertyName.
        /// </summary>
        [NiceName("Region"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Simple, DynamicPropertyName = "CountryCode")]
        public virtual String Region { get; set; }

        [NiceName("Postal Code"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual String PostalCode { get; set; }

        [NiceName("Country Code"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), WorldCountryPickList]
        public virtual String CountryCode { get; set; }

        [NiceName("Note"), DataField, DoNotEncode, Searchable, IsTextArea, NewValue("")]
        public virtual String Note { get; set; }

        /// <summary>
        /// IsEmergency and CanPickup are required and default to true on a new contact.
        /// </summary>
        [IsRequired, NiceName("Is Emergency"), Sortable, DataField, DoNotEncode, BoolDisplay("<span style=\"color:Green\">Yes</span>", "<span style=\"color:Red;\">No</span>", "unknown"), NewValue(true)]
        public virtual Boolean IsEmergency { get; set; }

        [IsRequired, NiceName("Can Pick Up"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean CanPickup { get; set; }

        /// <summary>
        /// Order drives GridInitialSort and the leading column of the person-full grids. It is
        /// required and has no NewValue default.
        /// </summary>
        [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual Int32 Order { get; set; }

        /// <summary>
        /// Created and Modified default to the current time and are disabled on forms.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        /// <summary>
        /// Sets the state's OperatingOnTypes to Contact followed by each type TraitHelper returns
        /// for Contact. When TraitHelper returns null, the list holds only Contact.
        /// </summary>
        public StateConfiguration ChangeForContact(StateConfiguration state)
        {
            var x = new List<Type> { typeof(Contact) };

            var y = TraitHelper.GetOperatingOnTypesFor<Contact>();

            if (y != null) foreach (var z in y) x.AddTo(z);

            state.OperatingOnTypes = x;

            return state;
        }

        /// <summary>
        /// Puts the ParentFinder link first in the toolbar, removes New, and sends the
        /// EditForContactForm button to EditParentDynamic instead.
        /// </summary>
        public LayoutConfiguration ChangeForContactForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));

            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForContactForm", "EditParentDynamic");

            return layout;
        }
        #endregion

        #region For Person

        /// <summary>
        /// Link that opens a new-record view in a window, with the view name taken from the row's
        /// ViewName property. On return, the SaveParentFinderNew action runs with every returned
        /// parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
                    {
                        ActionPropertyName = "SaveParentFinderNew",
                        ReturnParameters = new List<String> { "*" }
                    })
                };
            }
        }

        /// <summary>
        /// Creates a contact tied to the record just made through ParentFinderNew. The class ID is
        /// read under SystemClassID, or under SystemClassId when the first key is absent, and the
        /// parent ID comes from PrimaryKeyID. If either value is missing, the action returns
        /// success without saving anything.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var scID = p.GetValueOr<Int32?>("SystemClassID", null) ?? p.GetValueOr<Int32?>("SystemClassId", null);
                        var id = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        if (!scID.HasValue) return ValidationResult.Successful;
                        if (!id.HasValue) return ValidationResult.Successful;

                        // The new contact takes its other values from the parameters, and then its
                        // parent ID and class are overwritten with the values read above.
                        var ta = Contact.App.New(p);
                        ta.ParentID = id.Value;
                        ta.ParentSystemClassID = scID.Value;

                        return Contact.App.Update(ta);
                    })
                };
            }
        }

        /// <summary>
        /// Opens ParentFinderView in a window with the FIND command, mapping ContactID and ParentID
        /// between the two views.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("ContactID", "ParentID")
                };
            }
        }

        #region Related People in Person (Edit [Student/Parent])

        /// <summary>
        /// Finder that attaches a contact to the parent the user picks. OnSelect builds a contact
        /// from the parameters, sets the chosen parent and class, and uses PrimaryKeyID as the
        /// ContactID (Guid.Empty when absent) before calling Contact.App.Update.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Contact, Contact>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, Int32 ParentSystemClassID, ParameterDictionary Parameters)
            {
                var r = Contact.App.New(Parameters);
                r.ParentID = ParentID;
                r.ParentSystemClassID = ParentSystemClassID;

                r.ContactID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                return Contact.App.Update(r);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    return new List<Type> { typeof(Contact) };
                }
            }

            /// <summary>
            /// Picklist-driven creation whose target type is Contact.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(Contact);
                    }
                }
            }
        }

        /// <summary>
        /// Contacts linked to a person through PersonID, listed by Contact.App.GetByPersonID. The
        /// operating-on record is matched on PersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var Layout = RunAdjustment(base.Grid);

                Layout.Command = "FORPERSON";
                Layout.LayoutCommand = "FORPERSONFORM";
                Layout.Method = MethodConfiguration.MethodInvoke(typeof(Contact.App), "GetByPersonID");
                Layout.OperatingOnTypeMatchPropertyName = "PersonID";

                return Layout;
            }
        }

        #region For Person form

        /// <summary>
        /// Grid form for ForPerson. In each grid item it drops the PersonTitle column, turns the
        /// context menu's Delete into a "Remove" entry that calls DeleteForPerson, and makes a
        /// double-click open the parent's editor through EditParentDynamic. The base sort is
        /// applied only when no initial sort is set.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var Layout = RunAdjustment(base.GridForm);

                Layout.LayoutCommand = "FORPERSONFORM";

                Layout.Items.ChangeBy(x => x is GridConfiguration, a =>
                                                                       {
                                                                           var sg = a as GridConfiguration;

                                                                           sg.ColumnSetup.RemoveBy("PersonTitle");
                                                                           sg.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                                x =>
                                                                                {
                                                                                    x.PropertyName = "DeleteForPerson";
                                                                                    x.Title = "Remove";

                                                                                    return x;
                                                                                }
                                                                           );

                                                                           sg.DoubleClickPropertyName = "EditParentDynamic";

                                                                           return sg;
                                                                       });

                if (Layout.InitialSort == null) AdjustGridSort(Layout);

                Layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                Layout.Label = LabelConfiguration.TextOnly("Contacts");
                // BottomToolbar can be null here, hence the check before the Tree button is
                // removed.
                if (Layout.BottomToolbar != null) Layout.BottomToolbar.RemoveBy("Tree");
                Layout.FocusPropertyName = FirstFocusableField(Layout.Items);

                return Layout;
            }
        }

        #endregion

        #region New for Person

        /// <summary>
        /// Header template for NewForPersonForm. The {{#with __view}}{{Title}}{{/with}} block
        /// prints the Title of the __view object.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Contact to Person <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New-contact state for a person. Its label has an icon and no text.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var States = RunAdjustment(New);

                States.Command = "NEWFORPERSON";
                States.LayoutCommand = "NEWFORPERSONFORM";
                States.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return States;
            }
        }

        /// <summary>
        /// Removes the PersonID field, puts the header template first, and wraps ContactID in a
        /// horizontal field set. SaveNewAndContinue becomes SaveNewAndNew, which the Enter key also
        /// triggers.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var Layout = RunAdjustment(NewForm);

                var TitleMap = new ParameterMap("ContactTitle", "ContactTitle");

                Layout.LayoutCommand = "NEWFORPERSONFORM";

                Layout.Items.RemoveBy("PersonID");
                // Relies on the NewForm layout having a Label; setting Text on a null Label would
                // throw.
                Layout.Label.Text = "Add Contact to Person";
                Layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                Layout.Items.ReplaceBy(x => x.PropertyName == "ContactID", new FieldSetConfiguration()
                                                        {
                                                            Label = LabelConfiguration.TextOnly("Find an existing Contact or create a new one..."),
                                                            Layout = FieldSetLayout.Horizontal,
                                                            Items = new List<LayoutFieldConfiguration>() 
                                                                { FieldConfiguration.Auto("ContactID").WithSize(SizeConfiguration.Anchor95) }
                                                        }
                    );
                Layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                Layout.TopToolbar.SetEnter("SaveNewAndNew");
                Layout.FocusPropertyName = FirstFocusableField(Layout.Items);

                return Layout;
            }
        }

        #endregion

        #region For edit person

        /// <summary>
        /// Edit state for a person's contact. Its label has an icon and no text.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var States = RunAdjustment(Edit);

                States.Command = "EDITFORPERSON";
                States.LayoutCommand = "EDITFORPERSONFORM";
                States.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return States;
            }
        }

        /// <summary>
        /// Edit form without the PersonID field. MarkFirstFocusField sets the focus on the fields
        /// that remain.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var Layout = RunAdjustment(EditForm);

                Layout.LayoutCommand = "EDITFORPERSONFORM";

                Layout.Items.RemoveBy("PersonID");

                MarkFirstFocusField(Layout.Items);

                return Layout;
            }
        }

        /// <summary>
        /// Base delete action relabelled "Remove". The base Delete action must carry a Label for
        /// the text to be set.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var x = RunAdjustment(Delete);
                x.Command = "DELETEFORPERSON";
                x.Label.Text = "Remove";

                return x;
            }
        }

        #endregion

        #endregion

        #region For Parent

        /// <summary>
        /// Contacts of any parent, listed by Contact.App.GetByParentID. Unlike the person states,
        /// this one starts from Grid directly rather than through RunAdjustment.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var Layout = Grid;

                Layout.Command = "FORPARENT";
                Layout.LayoutCommand = "FORPARENTFORM";
                Layout.Method = MethodConfiguration.MethodInvoke(typeof(Contact.App), "GetByParentID");

                return Layout;
            }
        }

        #region For Parent Form

        /// <summary>
        /// Grid for a parent's contacts. The parent columns and data fields are removed. In the
        /// context menu, an "Edit Contact" entry follows Edit, and Edit is retitled "Edit
        /// Relationship to Contact". In the toolbar, Edit and Delete become EditForParent and
        /// DeleteForParent, NewForParent comes first, and EditParentDynamic is removed before the
        /// list is cleaned up.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var Layout = GridForm;

                Layout.LayoutCommand = "FORPARENTFORM";

                Layout.Items.ChangeBy(x => x is GridConfiguration, a =>
                                                                       {
                                                                           var sg = a as GridConfiguration;

                                                                           sg.ColumnSetup.RemoveBy("ParentID");
                                                                           sg.ColumnSetup.RemoveBy("ParentTitle");
                                                                           sg.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                                                                           sg.DoubleClickPropertyName = "EditContact";
                                                                           sg.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                                                                new ContextMenuConfiguration
                                                                                {
                                                                                    PropertyName = "EditContact",
                                                                                    Title = "Edit Contact"
                                                                                }
                                                                           );
                                                                           sg.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                                                                                x =>
                                                                                {
                                                                                    x.Title = "Edit Relationship to Contact";

                                                                                    return x;
                                                                                }
                                                                           );

                                                                           return sg;
                                                                       });

                AdjustGridSort(Layout);

                var nf = Layout.DataFields;

                nf.Remove("ParentID");
                nf.Remove("ParentTitle");
                nf.Remove("ParentSystemClassTitle");

                // This is inserted before the Edit rename below, so the predicate still finds the
                // item under the name Edit.
                Layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditContact"));

                Layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                Layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

                Layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                Layout.TopToolbar.RemoveBy("EditParentDynamic");

                Layout.Label = LabelConfiguration.TextOnly("Contacts");

                Layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(Layout.TopToolbar);

                if (Layout.BottomToolbar != null) Layout.BottomToolbar.RemoveBy("Tree");

                return Layout;
            }
        }

        #endregion

        #region New For Parent

        /// <summary>
        /// New state for a parent with an icon-only label. NewForParentForm drops the parent
        /// fields.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var States = New;

                States.Command = "NEWFORPARENT";
                States.LayoutCommand = "NEWFORPARENTFORM";
                States.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return States;
            }
        }

        /// <summary>
        /// Removes ParentID and ParentSystemClassID from the new form and wraps ContactID in a
        /// field set, which receives the initial focus.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var Layout = NewForm;

                var TitleMap = new ParameterMap("ContactTitle", "ContactTitle");

                Layout.LayoutCommand = "NEWFORPARENTFORM";

                Layout.Items.RemoveBy("ParentID");
                Layout.Items.RemoveBy("ParentSystemClassID");
                Layout.Items.ReplaceBy(x => x.PropertyName == "ContactID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Contact or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>() 
                        { FieldConfiguration.Auto("ContactID").WithSize(SizeConfiguration.Anchor95) }
                }
                    );
                Layout.FocusPropertyName = "ContactID";

                return Layout;
            }
        }

        #endregion

        #region Edit for Parent

        /// <summary>
        /// Edit state relabelled "Edit Order", matching EditButtonLabel.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var States = Edit;

                States.Command = "EDITFORPARENT";
                States.LayoutCommand = "EDITFORPARENTFORM";
                States.Label = LabelConfiguration.TextAndIcon("Edit Order", "tw-icon-edit-relation");

                return States;
            }
        }

        /// <summary>
        /// Edit form without the parent fields. The focus goes to the first remaining focusable
        /// field.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var Layout = EditForm;

                Layout.LayoutCommand = "EDITFORPARENTFORM";

                Layout.Items.RemoveBy("ParentID");
                Layout.Items.RemoveBy("ParentSystemClassID");

                MarkFirstFocusField(Layout.Items);

                return Layout;
            }
        }

        /// <summary>
        /// Label for the edit button: the same "Edit Order" text and relation icon that
        /// EditForParent uses.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Edit Order", "tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Opens this view's EDIT command in a window for the selected row. The selection setting
        /// requires a row and enables the link only when one is selected.
        /// </summary>
        public virtual ViewLinkConfiguration EditContact
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ContactView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Contact", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens a blank new-contact window. IgnoreParameters "*" keeps every incoming parameter
        /// from reaching it.
        /// </summary>
        public virtual ViewLinkConfiguration NewContact
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ContactView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Contact", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<String>{ "*" }
                };
            }
        }

        /// <summary>
        /// Delete action for the parent grid with its label text set to null. The base Delete
        /// action must carry a Label for this to work.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var x = Delete;
                x.Command = "DELETEFORPARENT";
                x.Label.Text = null;

                return x;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #region Grid

        #region GridColumns

        /// <summary>
        /// Full grid column list. The zero-width columns carry values without taking space.
        /// EditorViewType, MapParentIDToOnEdit and EditParentCommand are among them, and
        /// EditParentDynamic names them as the sources of its view, key mapping and command.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var x = new FastColumnList();

                x.Add("ContactID", 0);
                x.Add("ParentID", 0);
                x.Add("ParentTitle", 200);
                x.Add("EditorViewType", 0);
                x.Add("MapParentIDToOnEdit", 0);
                x.Add("EditParentCommand", 0);
                x.Add("ParentSystemClassID", 0);
                x.Add("ParentSystemClassTitle", 100);
                x.Add("PersonTitle", 120);
                x.Add("PersonID", 0);
                x.Add("FirstName", 120);
                x.Add("LastName", 120);
                x.Add("RelationType", 120);
                x.Add("HomePhoneNumber", 120);
                x.Add("CellPhoneNumber", 120);
                x.Add("WorkPhoneNumber", 120);
                x.Add("LinkPrimaryPhoneNumber", 198);
                x.Add("EmailAddress", 120);
                x.Add("SecondaryEmailAddress", 120);
                x.Add("LinkPrimaryEmailAddress", 207);
                x.Add("AddressLine1", 120);
                x.Add("AddressLine2", 120);
                x.Add("City", 120);
                x.Add("Region", 120);
                x.Add("PostalCode", 120);
                x.Add("CountryCode", 120);
                x.Add("Note", 120);
                x.Add("IsEmergency", 99);
                x.Add("CanPickup", 81);
                x.Add("Order", 120);

                return x;
            }
        }

        #endregion

        public override String GridLabelText
        {
            get
            {
                return "Contacts";
            }
        }

        /// <summary>
        /// Rows start in ascending Order.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Removes New from the inherited toolbar and then calls Cleanup on the list.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var tt = base.GridTopToolbar();
            tt.RemoveBy("New").Cleanup();

            return tt;
        }

        /// <summary>
        /// Edit state that opens the parent record's own editor. The view, command and key name
        /// come from each row's EditorViewType, EditParentCommand and MapParentIDToOnEdit values,
        /// and the row's ParentID is mapped to that key name. Example: a row tied to a class whose
        /// first key is PersonID sends its ParentID as PersonID with the command EDIT.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var States = base.Edit;

                States.Command = "EDITPARENTDYNAMIC";
                States.GetViewNameFromPropertyName = "EditorViewType";
                States.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                States.GetCommandFromPropertyName = "EditParentCommand";
                States.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

                return States;
            }
        }

        #endregion

        #region Edit/New


        public override String EditFormTitle
        {
            get
            {
                return "Edit Contact";
            }
        }

        /// <summary>
        /// Edit form built from the new-form items. In this class OverrideNewFormItems never
        /// returns null, so AdjustNewFormItems(NewFormFields) serves as the fallback for a subclass
        /// that returns null. The parent fields are removed and the modifiable fieldset for
        /// ContactID is appended.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var x = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                x.RemoveBy("ParentID");
                x.RemoveBy("ParentSystemClassID");

                x.Add(GetModifiableFieldset("ContactID"));

                return x;
            }
        }

        /// <summary>
        /// Starts from the new form's extra data fields and adds the audit and parent fields, each
        /// only when it is absent. Starting from { "ContactID" }, the result is ten names:
        /// ContactID, Created, CreatedBy, Modified, ModifiedBy, ParentID, ParentSystemClassID,
        /// ParentTitle, ParentSystemClassTitle and PersonTitle.
        /// </summary>
        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                var x = NewFormAdditionalDataFields;

                var y = x.ToList();

                if (!y.Contains("Created")) y.Add("Created");
                if (!y.Contains("CreatedBy")) y.Add("CreatedBy");
                if (!y.Contains("Modified")) y.Add("Modified");
                if (!y.Contains("ModifiedBy")) y.Add("ModifiedBy");
                if (!y.Contains("ParentID")) y.Add("ParentID");
                if (!y.Contains("ParentSystemClassID")) y.Add("ParentSystemClassID");
                if (!y.Contains("ParentTitle")) y.Add("ParentTitle");
                if (!y.Contains("ParentSystemClassTitle")) y.Add("ParentSystemClassTitle");
                if (!y.Contains("PersonTitle")) y.Add("PersonTitle");

                x = y.ToArray();

                return x;
            }
        }


        public override String NewFormTitle
        {
            get
            {
                return "Add Contact";
            }
        }

        /// <summary>
        /// Flat list of every contact field in one column, which EditFormFields falls back to when
        /// OverrideNewFormItems returns null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                               {
                                   FieldConfiguration.Auto("ParentID"),
                                   FieldConfiguration.Auto("ParentSystemClassID"),
                                   FieldConfiguration.Auto("PersonID"),
                                   FieldConfiguration.Auto("FirstName"),
                                   FieldConfiguration.Auto("LastName"),
                                   FieldConfiguration.Auto("RelationType"),
                                   FieldConfiguration.Auto("HomePhoneNumber"),
                                   FieldConfiguration.Auto("CellPhoneNumber"),
                                   FieldConfiguration.Auto("WorkPhoneNumber"),
                                   FieldConfiguration.Auto("LinkPrimaryPhoneNumber"),
                                   FieldConfiguration.Auto("EmailAddress"),
                                   FieldConfiguration.Auto("SecondaryEmailAddress"),
                                   FieldConfiguration.Auto("LinkPrimaryEmailAddress"),
                                   FieldConfiguration.Auto("AddressLine1"),
                                   FieldConfiguration.Auto("AddressLine2"),
                                   FieldConfiguration.Auto("City"),
                                   FieldConfiguration.Auto("Region"),
                                   FieldConfiguration.Auto("PostalCode"),
                                   FieldConfiguration.Auto("CountryCode"),
                                   FieldConfiguration.Auto("Note"),
                                   FieldConfiguration.Auto("IsEmergency"),
                                   FieldConfiguration.Auto("CanPickup"),
                                   FieldConfiguration.Auto("Order")
                               };
            }
        }

        /// <summary>
        /// ContactID travels with the new form as an extra data field, so the generated Guid key is
        /// carried along.
        /// </summary>
        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                return new String[] { "ContactID" };
            }
        }

        #endregion

        #region Nice View

        /// <summary>
        /// Join-style view of contacts with the same fields as ContactView plus several title
        /// fields. Its grid lists composites through SearchComposites, and it creates and updates
        /// records through the Contact.App functions returned below. The setters on these overrides
        /// discard any assigned value, so each of these members has a fixed value.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Contact, Contact.Full, Contact.App, Data.tw_Contact, Guid, Contact, Contact.Composite, Guid, ContactView.NiceView>
        {
            [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Contact"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
            public virtual Guid ContactID { get; set; }

            [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.SendKey, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
            [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
            [NiceName("Person"), Sortable, DataField, DoNotEncode]
            public virtual Guid? PersonID { get; set; }

            [NiceName("First Name"), IsRequired, Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
            public virtual String FirstName { get; set; }

            [NiceName("Last Name"), IsRequired, Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
            public virtual String LastName { get; set; }

            [NiceName("Relation Type"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
            [PicklistField(PicklistName = typeof(RelativeTypeTextPickList), AllowNew = true, Mode = PicklistMode.Simple)]
            public virtual String RelationType { get; set; }

            [NiceName("Home Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String HomePhoneNumber { get; set; }

            [NiceName("Cell Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String CellPhoneNumber { get; set; }

            [NiceName("Work Phone Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String WorkPhoneNumber { get; set; }

            [NiceName("Link Primary Phone Number"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
            public virtual Boolean? LinkPrimaryPhoneNumber { get; set; }

            [NiceName("Email Address"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
            public virtual String EmailAddress { get; set; }

            [NiceName("Secondary Email Address"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
            public virtual String SecondaryEmailAddress { get; set; }

            [NiceName("Link Primary Email Address"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
            public virtual Boolean? LinkPrimaryEmailAddress { get; set; }

            [NiceName("Address Line1"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
            public virtual String AddressLine1 { get; set; }

            [NiceName("Address Line2"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String AddressLine2 { get; set; }

            [NiceName("City"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String City { get; set; }

            [NiceName("Region"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Simple, DynamicPropertyName = "CountryCode")]
            public virtual String Region { get; set; }

            [NiceName("Postal Code"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
            public virtual String PostalCode { get; set; }

            [NiceName("Country Code"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), WorldCountryPickList]
            public virtual String CountryCode { get; set; }

            [NiceName("Note"), DataField, DoNotEncode, Searchable, IsTextArea, NewValue("")]
            public virtual String Note { get; set; }

            [IsRequired, NiceName("Is Emergency"), Sortable, DataField, DoNotEncode, BoolDisplay("<span style=\"color:Green\">Yes</span>", "<span style=\"color:Red;\">No</span>", "unknown"), NewValue(true)]
            public virtual Boolean IsEmergency { get; set; }

            [IsRequired, NiceName("Can Pick Up"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
            public virtual Boolean CanPickup { get; set; }

            [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
            public virtual Int32 Order { get; set; }

            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            [DataField, NiceName("Parent System Class")]
            public String ParentSystemClassTitle { get; set; }

            [DataField, NiceName("Person")]
            public String PersonTitle { get; set; }

            [DataField, NiceName("Parent")]
            public String ParentTitle { get; set; }

            [DataField, NiceName("Phone Number Type")]
            public Guid? PublicPhoneNumberTypeID { get; set; }

            public String PersonFirstName { get; set; }

            public String PersonLastName { get; set; }

            public String Address1 { get; set; }

            public String Address2 { get; set; }

            public String Gender { get; set; }

            /// <summary>
            /// Adds Contact to the base grid's operating-on types before returning the state.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var States = base.Grid;

                    States.OperatingOnTypes.Add(typeof(Contact));

                    return States;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // Uses OverrideGridMethodConfiguration when it is set. Otherwise, reflection
                    // looks up SearchComposites(Guid, QueryModifier) on Contact.App, and GetMethod
                    // returns null if no such overload exists.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Contact.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            public override Type MainViewType
            {
                get { return typeof(ContactView); }
                set { }
            }

            public override Type JoinConcernViewType
            {
                get { return typeof(ContactView); }
                set { }
            }

            /// <summary>
            /// Name of the property that supplies a joined contact's title.
            /// </summary>
            public override String JoinConcernTitlePropertyName
            {
                get { return "ContactTitle"; }
                set { }
            }

            public override String QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a Contact!"; }
                set { }
            }

            public override String QuickSaveMask
            {
                get { return "Saving Contact"; }
                set { }
            }

            public override String AddLinkText
            {
                get { return "[+] Add Contact..."; }
                set { }
            }

            /// <summary>
            /// Method groups bound to Contact.App. New takes a Guid and an Int32, NewComposite also
            /// takes a string, and both update functions return a validation result collection.
            /// </summary>
            public override Func<Guid, Int32, Contact> MethodForNewJoinObject
            {
                get { return Contact.App.New; }
                set { }
            }

            public override Func<Contact, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return Contact.App.Update; }
                set { }
            }

            public override Func<Guid, Int32, String, Contact.Composite> MethodForNewComposite
            {
                get { return Contact.App.NewComposite; }
                set { }
            }

            public override Func<Contact.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Contact.App.UpdateComposite; }
                set { }
            }
        }

        #endregion
    }
}
