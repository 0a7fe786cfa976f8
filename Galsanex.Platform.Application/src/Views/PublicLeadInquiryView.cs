/*
 * Configures a public lead inquiry screen through properties the view framework reads: data fields
 * carry the student, two guardians, addresses and tracking values; state properties pair a Command
 * with the LayoutCommand of a form built further down; action properties run the buttons. A
 * visitor opens NEW or a self-applicant state, the form's reactions recompute MetaDataGroupID from
 * program and term, and a submit copies the posted dictionary into an OnlineLeadInquiry saved by
 * LeadInquiry.App.SaveNewOnlineInquiry, then switches to a success, redirect or portal application
 * view. Client settings read inside getters decide visible and required fields; portal variants
 * reuse a fresh base configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using System.ComponentModel.DataAnnotations;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    using Extensions = Galsanex.Common.Admin.Views.Extensions;

    /// <summary>
    /// Every configuration property below is a getter that builds its object when it is read, so
    /// client settings such as InquiryShowAddresses, OnlineInquiryRequireAddress or the redirect
    /// URL are read at that moment and not cached. The [DataField] properties name the keys that
    /// travel in the parameter dictionary p handed to each lambda, and the string names passed to
    /// buttons and toolbars match member names of this class.
    /// </summary>
    [PublicView]
    public class PublicLeadInquiryView : ViewConfiguration
    {
        /// <summary>
        /// Fallback text used by both Success and SuccessSelf when Lead.App.GetSuccessTextFor
        /// returns null or an empty string for the submitted lead, so the success page never shows
        /// a blank message area for a known lead.
        /// </summary>
        const string _default_success_text = "Thank you! Your inquiry was submitted successfully.";

        /// <summary>
        /// Flag maintained by the InformationRequired reaction in NewForPortalApplicationForm.
        /// While it equals true that form hides the relation picker, the second guardian fieldset
        /// and the Continue to Application button, and shows the edit prompt with its Edit Info to
        /// Continue button instead.
        /// </summary>
        [DataField] public bool InformationRequired { get; set; }

        /// <summary>
        /// Address type chosen from the public address type picklist with the finder disabled;
        /// EditPersonFieldsForm carries it among its data fields, while new addresses saved by
        /// SaveEditPersonFields take the default address type instead.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PublicAddressTypesPickList)
            , DisableFinder = true, Mode = PicklistMode.Dynamic)
        , Galsanex.Common.Admin.Views.NiceName("Address Type"), IsRequired]
        public Guid? AddressTypeID { get; set; }


        /// <summary>
        /// Set to true through the Data of a successful Signup result; SuccessForm hides its
        /// account prompt and the container holding the Create New Account button when this equals
        /// true, so a guardian who has just signed up isn't offered the same step again.
        /// </summary>
        [DataField] public bool HideCreateAccount { get; set; }

        /// <summary>
        /// Computed from PermissionHelper.LoggedIn on every read, and the empty setter discards any
        /// posted value. SuccessForm and SuccessSelfForm hide the account prompt and Create New
        /// Account button when it is true and show the admissions portal panel instead.
        /// </summary>
        [DataField] public bool LoggedIn { get { return PermissionHelper.LoggedIn; } set { } }

        /// <summary>
        /// Identifier of the lead; Success and SuccessSelf read it from p to fetch the lead's
        /// success text, and every metadata subview maps it onto its ParentID so the extra answers
        /// attach to this lead.
        /// </summary>
        [DataField] public Guid LeadID { get; set; }

        [DataField] public Guid LeadInquiryTemplateID { get; set; }

        /// <summary>
        /// Student name and the matching Lastname, Gender and DateOfBirth keys describe the child
        /// in the guardian forms; in the self-applicant forms the same keys hold the applicant's
        /// own details, and SignupSelf signs up with Firstname and Lastname.
        /// </summary>
        [DataField, NiceName("Student First Name"), IsRequired] public string Firstname { get; set; }

        /// <summary>
        /// Written only by the ProgramID/SuperTermID reactions; each metadata subview watches it
        /// with ChangedFrom, so a new group id reloads the extra question set and an empty string
        /// returned by a reaction clears it.
        /// </summary>
        [DataField] public Guid? MetaDataGroupID { get; set; }

        [DataField, IsRequired, Galsanex.Common.Admin.Views.NiceName("Student Last Name")] public string Lastname { get; set; }

        /// <summary>
        /// Answers collected by the MetaDataGroupDynamicForm subview, bound through
        /// WithPropertyName("MetaDatas"); the submit actions that read the query string also add
        /// those pairs into this dictionary before saving.
        /// </summary>
        [DataField] public ParameterDictionary MetaDatas { get; set; }

        /// <summary>
        /// Three keys share GenderPickList: Gender belongs to the student, PersonGender to the
        /// primary guardian and OtherPersonGender to the secondary guardian; the two relation
        /// pickers filter on the guardian keys.
        /// </summary>
        [DataField, Galsanex.Common.Admin.Views.NiceName("Gender"), PicklistField(PicklistName = typeof(GenderPickList), Mode = PicklistMode.Static)] public string Gender { get; set; }

        [DataField, Galsanex.Common.Admin.Views.NiceName("Gender"), PicklistField(PicklistName = typeof(GenderPickList), Mode = PicklistMode.Static)] public string PersonGender { get; set; }

        /// <summary>
        /// Marked ManagedDate and required on the forms only when OnlineInquiryRequireDateOfBirth
        /// is on.
        /// </summary>
        [DataField, NiceName("Date of Birth"), ManagedDate] public string DateOfBirth { get; set; }

        /// <summary>
        /// The program list is dynamic on SuperTermID, so choosing a term refreshes the available
        /// programs, and AllowNew is false so only listed programs can be picked. ProgramID and
        /// SuperTermID together trigger the MetaDataGroupID reactions, and the NEW and success
        /// states list both in IgnoreParameters.
        /// </summary>
        [DataField, IsRequired, PicklistField(PicklistName = typeof(ProgramsTiedToSuperTermByEnrollmentConfigurationPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "SuperTermID", AllowNew = false, EmptyText = "Select program ...", ListWidth = 200), NiceName("What program are you inquiring about?")]
        public Guid ProgramID { get; set; }

        /// <summary>
        /// Term list from CurrentSuperTermsWithWorkflowConfigPickList; the forms always place this
        /// picker before ProgramID because the program list depends on it.
        /// </summary>
        [DataField, IsRequired, NiceName("Desired enrollment term or school year"), DoNotEncode
        , Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(CurrentSuperTermsWithWorkflowConfigPickList), Mode = PicklistMode.Dynamic)]
        public Guid SuperTermID { get; set; }

        /// <summary>
        /// Primary guardian identity; SaveEditPersonFields writes PersonFirstname and
        /// PersonLastname back onto the Person record, and Signup needs both together with
        /// EmailAddress to create an account.
        /// </summary>
        [DataField, NiceName("Primary Guardian First Name"), IsRequired, DoNotEncode]
        public string PersonFirstname { get; set; }

        [DataField, NiceName("Primary Guardian Last Name"), IsRequired, DoNotEncode]
        public string PersonLastname { get; set; }

        [DataField, NiceName("Address Line 1")]
        public string Address1 { get; set; }

        [DataField, NiceName("Address Line 2")]
        public string Address2 { get; set; }

        [DataField, NiceName("City")]
        public string City { get; set; }

        /// <summary>
        /// Region list is dynamic on CountryCode, and AllowNew lets a visitor type a region that
        /// isn't listed, which matters for countries whose regions the list doesn't cover.
        /// </summary>
        [DataField, NiceName("State"), Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.Dynamic)]
        public string Region { get; set; }

        /// <summary>
        /// Unlike the other address fields this has no backing store: the getter reports the
        /// company country and the empty setter drops whatever the form posts, so the property
        /// never reflects the visitor's pick, while SaveEditPersonFields reads CountryCode straight
        /// from p.
        /// </summary>
        [DataField, NiceName("Country"), DoNotEncode, WorldCountryPickList]
        public virtual string CountryCode
        {
            get
            {
                string countrycode = CompanyCountry.GetValue();
                // Falls back to "US" when CompanyCountry is null or empty; a stored value such as
                // "CA" is returned unchanged.
                if (string.IsNullOrEmpty(countrycode)) countrycode = "US";
                return countrycode;
            }
            set { }
        }

        [DataField, NiceName("Zip Code")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Relation list is dynamic on PersonGender so the offered relationships follow the primary
        /// guardian's gender; IgnoreOnRefresh names the student and secondary gender keys so
        /// changing those doesn't refresh this picker. AllowBlank is false, so a relation must be
        /// chosen.
        /// </summary>
        [DataField, NiceName("Relation to Student"), IsRequired, PicklistField(PicklistName = typeof(PublicRelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "PersonGender", IgnoreOnRefresh = "Gender,OtherPersonGender", AllowNew = false, AllowBlank = false, EmptyText = "Select relationship..")]
        public Guid RelativeTypeID { get; set; }

        /// <summary>
        /// Required only through InquiryRequireEmailAddress: the contact blocks mark the field
        /// required and SaveEditPersonFields rejects an empty value when that setting is on.
        /// </summary>
        [DataField, NiceName("Email Address")]
        public string EmailAddress { get; set; }

        [DataField, NiceName("Phone Number")]
        public string PhoneNumber { get; set; }

        [DataField, NiceName("Gender"), PicklistField(PicklistName = typeof(GenderPickList), Mode = PicklistMode.Static)]
        public string OtherPersonGender { get; set; }

        /// <summary>
        /// Secondary guardian names are IsRequired on the model, yet the fieldset that holds them
        /// carries the 2ND injection token and is removed from the forms when
        /// PublicInquiryShowTwoGuardians is off.
        /// </summary>
        [DataField, NiceName("Secondary Guardian First Name"), IsRequired]
        public string OtherPersonFirstname { get; set; }

        [DataField, NiceName("Secondary Guardian Last Name"), IsRequired]
        public string OtherPersonLastname { get; set; }

        [DataField, NiceName("Address Line 1")]
        public string OtherAddress1 { get; set; }

        [DataField, NiceName("Address Line 2")]
        public string OtherAddress2 { get; set; }

        [DataField, NiceName("City")]
        public string OtherCity { get; set; }

        [DataField, NiceName("State"), Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.Dynamic)]
        public string OtherRegion { get; set; }

        /// <summary>
        /// Same rule as CountryCode for the secondary guardian: it reports the company country or
        /// "US", and posted values are dropped by the empty setter.
        /// </summary>
        [DataField, NiceName("Country"), DoNotEncode, WorldCountryPickList]
        public virtual string OtherCountryCode
        {
            get
            {
                string countrycode = CompanyCountry.GetValue();
                if (string.IsNullOrEmpty(countrycode)) countrycode = "US";
                return countrycode;
            }
            set { }
        }

        [DataField, NiceName("Zip Code")]
        public string OtherPostalCode { get; set; }

        /// <summary>
        /// Mirror of RelativeTypeID for the secondary guardian: the list filters on
        /// OtherPersonGender and ignores refreshes caused by the student and primary guardian
        /// gender keys.
        /// </summary>
        [DataField, NiceName("Relation to Student"), IsRequired, PicklistField(PicklistName = typeof(PublicRelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "OtherPersonGender", IgnoreOnRefresh = "Gender,PersonGender", AllowNew = false, AllowBlank = false, EmptyText = "Select relationship..")]
        public Guid OtherRelativeTypeID { get; set; }

        [DataField, NiceName("Email Address")]
        public string OtherEmailAddress { get; set; }

        [DataField, NiceName("Phone Number")]
        public string OtherPhoneNumber { get; set; }

        /// <summary>
        /// A non-null PersonID marks a known person: OnlineInquiryForm then shows the Me/New
        /// choice, SelfApplicantForm shows the stored name instead of editable fields, and
        /// SaveEditPersonFields updates that person.
        /// </summary>
        [DataField] public Guid? PersonID { get; set; }
        [DataField] public Guid? OtherPersonID { get; set; }

        [DataField] public Guid? AddressID { get; set; }

        [DataField] public Guid? OtherAddressID { get; set; }

        /// <summary>
        /// SaveEditPersonFields updates the phone row with this id in place when it is present, and
        /// otherwise creates a new phone and joins it to the person.
        /// </summary>
        [DataField] public Guid? PhoneNumberID { get; set; }

        [DataField] public Guid? OtherPhoneNumberID { get; set; }

        [DataField] public string InquiryType { get; set; }

        /// <summary>
        /// HTML shown on SuccessForm and SuccessSelfForm below the divider; the success states fill
        /// it from the lead's success text before copying p onto the returned object.
        /// </summary>
        [DataField, DoNotEncode] public string SuccessTemplate { get; set; }

        /// <summary>
        /// Rendered as the first item of every inquiry and application form built here.
        /// </summary>
        [DataField, DoNotEncode] public string IntroductionTemplate { get; set; }

        /// <summary>
        /// Shown together with HeardAboutOther in the guardian forms only when
        /// InquiryShowHeardAbout is on; the two self-applicant forms always place the pair.
        /// </summary>
        [DataField, NiceName("How did you hear about us?"), PublicHeardAboutPickList] public Guid? HeardAboutID { get; set; }

        [DataField, NiceName("If you heard about us some other way, please list it here")] public string HeardAboutOther { get; set; }

        /// <summary>
        /// When this box is checked, every secondary address field hides, because each shares a
        /// data-awareness rule that shows it only while UseAddressForOther is not true.
        /// </summary>
        [DataField, NiceName("Use Same Address as other Contact")] public bool UseAddressForOther { get; set; }

        [TemplateField]
        public string EmailOrAddressTemplate
        {
            get
            {
                // The address sentence follows OnlineInquiryRequireAddress, the same setting
                // SaveEditPersonFields and the InformationRequired reaction check. With the
                // setting on the template reads "Please provide an email address or phone number.
                // Address is REQUIRED."; with it off the last sentence becomes "Address is
                // optional.".
                string addValue = OnlineInquiryRequireAddress.GetValue() ? "Address is REQUIRED." : "Address is optional.";
                return string.Format("<b>Please provide an email address or phone number.  {0}</b></div>", addValue);
            }
        }

        /// <summary>
        /// Opens EditPersonFieldsForm for the selected record. Its lambda returns the parameter
        /// dictionary unchanged, so the dialog starts from the values already on the calling form
        /// rather than reloading the person.
        /// </summary>
        public StateConfiguration EditPersonFields
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditPersonFields",
                    LayoutCommand = "EditPersonFieldsForm",
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        return p;
                    })
                };
            }
        }

        public StateConfiguration SelfApplicant
        {
            get
            {
                // Starts from a freshly built OnlineInquiry state, keeping its Loading mask,
                // inline launch, auto-selection and PUBLIC origin, then swaps command, layout and
                // loader for the self-applicant flow. OnlineInquiry builds a new object on every
                // read, so these assignments never alter the NEW state itself.
                StateConfiguration cfg = OnlineInquiry;

                cfg.Command = "SELFAPPLICANT";
                cfg.LayoutCommand = "SELFAPPLICANTFORM";
                // The self-applicant loader GetNewOnlineInquiryForSelfApplicant replaces
                // GetNewOnlineInquiry; the derived states SelfApplicantForPortal and
                // SelfApplicantApplication inherit it.
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(LeadInquiry.App), "GetNewOnlineInquiryForSelfApplicant");
                // Reassigned to a new list holding the same two keys, so ProgramID and SuperTermID
                // stay in the ignore list exactly as on the base state.
                cfg.IgnoreParameters = new List<string>() { "ProgramID", "SuperTermID" };

                return cfg;
            }
        }

        public StateConfiguration SelfApplicantForPortal
        {
            get
            {
                // Layers on SelfApplicant, inheriting its loader and ignore list, and only renames
                // command and layout; SELFAPPLICANTFORPORTALFORM is the LayoutCommand of
                // SelfApplicationForPortalForm, which adds a Close toolbar.
                StateConfiguration cfg = SelfApplicant;

                cfg.Command = "SELFAPPLICANTFORPORTAL";
                cfg.LayoutCommand = "SELFAPPLICANTFORPORTALFORM";

                return cfg;
            }
        }

        public StateConfiguration SelfApplicantApplication
        {
            get
            {
                // Also layered on SelfApplicant; SELFAPPLICANTAPPLICATIONFORM is the LayoutCommand
                // of SelfApplicationApplicationForm, whose button runs
                // SubmitSelfApplicantApplication.
                StateConfiguration cfg = SelfApplicant;

                cfg.Command = "SELFAPPLICANTAPPLICATION";
                cfg.LayoutCommand = "SELFAPPLICANTAPPLICATIONFORM";

                return cfg;
            }
        }

        public StateConfiguration OnlineInquiryForPortal
        {
            get
            {
                // Portal copy of the NEW state with the same loader; its layout is
                // OnlineInquiryFormForPortal, the inquiry form with its submit button pointed at
                // SubmitOnlineFormForPortal and a Close toolbar.
                StateConfiguration cfg = OnlineInquiry;

                cfg.Command = "NEWFORPORTAL";
                cfg.LayoutCommand = "ONLINEINQUIRYFORMFORPORTAL";

                return cfg;
            }
        }

        public StateConfiguration NewForPortalApplication
        {
            get
            {
                // Portal entry into the application path: the inquiry is loaded by
                // GetNewOnlineInquiry as for NEW but shown with NewForPortalApplicationForm, whose
                // Continue to Application button runs SubmitOnlineApplicationForm.
                StateConfiguration cfg = OnlineInquiry;

                cfg.Command = "NEWFORPORTALAPPLICATION";
                cfg.LayoutCommand = "NEWFORPORTALAPPLICATIONFORM";

                return cfg;
            }
        }

        public StateConfiguration OnlineInquiry
        {
            get
            {
                // Base state every inquiry variant derives from. It loads a blank inquiry through
                // LeadInquiry.App.GetNewOnlineInquiry, shows ONLINEINQUIRYFORM inline, and is
                // reopened by the Submit Another Inquiry button on SuccessForm, which names the
                // OnlineInquiry member.
                return new StateConfiguration()
                {
                    Command = "NEW",
                    Mask = "Loading",
                    Launch = LaunchConfiguration.Inline,
                    LayoutCommand = "ONLINEINQUIRYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadInquiry.App), "GetNewOnlineInquiry"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OriginCode = "PUBLIC",
                    IgnoreParameters = new List<string>() { "ProgramID", "SuperTermID" }
                };
            }
        }

        public StateConfiguration Success
        {
            get
            {
                // Target of SubmitOnlineForm when no redirect URL is configured; its lambda builds
                // the object shown on SUCCESSFORM from the values still present in p.
                return new StateConfiguration()
                {
                    Command = "SUCCESS",
                    LayoutCommand = "SUCCESSFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                    IgnoreParameters = new List<string>() { "ProgramID", "SuperTermID" },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // LeadID is optional: without it no success text is looked up, and
                        // SuccessTemplate keeps whatever p already carries, possibly nothing.
                        Guid? LeadID = p.GetValueOr<Guid?>("LeadID", null);

                        if (LeadID.HasValue)
                        {
                            string successText = Lead.App.GetSuccessTextFor(LeadID.Value);

                            // Empty or missing lead text falls back to the default sentence.
                            // Writing into p before ApplyDictionary is what makes the text land on
                            // the new OnlineLeadInquiry.
                            if (string.IsNullOrEmpty(successText)) successText = _default_success_text;
                            p["SuccessTemplate"] = successText;
                        }

                        OnlineLeadInquiry guy = new OnlineLeadInquiry();
                        guy.ApplyDictionary(p);

                        // Program and term are reset to Guid.Empty after the copy so the success
                        // object carries no selection, matching the IgnoreParameters list on the
                        // same two keys.
                        guy.SuperTermID = Guid.Empty;
                        guy.ProgramID = Guid.Empty;

                        return guy;
                    })
                };
            }
        }
        
        public StateConfiguration SuccessSelf
        {
            get
            {
                // Same lambda as Success but shown with SUCCESSSELFFORM, whose buttons lead back
                // into the self-applicant flow; SubmitSelfApplicant switches here when no redirect
                // URL is set.
                return new StateConfiguration()
                {
                    Command = "SUCCESSSELF",
                    LayoutCommand = "SUCCESSSELFFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                    IgnoreParameters = new List<string>() { "ProgramID", "SuperTermID" },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Guid? LeadID = p.GetValueOr<Guid?>("LeadID", null);

                        if (LeadID.HasValue)
                        {
                            // Lookup and fallback behave exactly as in Success: a lead without its
                            // own success text shows the default sentence.
                            string successText = Lead.App.GetSuccessTextFor(LeadID.Value);

                            if (string.IsNullOrEmpty(successText)) successText = _default_success_text;
                            p["SuccessTemplate"] = successText;
                        }

                        OnlineLeadInquiry guy = new OnlineLeadInquiry();
                        guy.ApplyDictionary(p);

                        guy.SuperTermID = Guid.Empty;
                        guy.ProgramID = Guid.Empty;

                        return guy;
                    })
                };
            }
        }

        public StateConfiguration RedirectSuccess
        {
            get
            {
                // Chosen by SubmitOnlineForm instead of SUCCESS when
                // RedirectURLForInquiryFormSubmission is non-empty. It has no method, so its
                // layout only emits the redirect script.
                return new StateConfiguration()
                {
                    Command = "REDIRECTSUCCESS",
                    LayoutCommand = "REDIRECTSUCCESSFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                };
            }
        }

        public StateConfiguration RedirectSuccessSelf
        {
            get
            {
                // Self-applicant counterpart of REDIRECTSUCCESS, chosen by SubmitSelfApplicant
                // under the same redirect setting.
                return new StateConfiguration()
                {
                    Command = "REDIRECTSUCCESSSELF",
                    LayoutCommand = "REDIRECTSUCCESSSELFFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                };
            }
        }

        public ActionConfiguration SaveEditPersonFields
        {
            get
            {
                // Saves the edit dialog onto the existing person and their default email, phone
                // and address, then closes the dialog. The keys listed for ApplyParametersOnReturn
                // are the guardian summary values shown on NewForPortalApplicationForm.
                return new ActionConfiguration()
                {
                    Command = "SaveEditPersonFields",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
                    Close = true,
                    CausesDataChange = true,
                    ResetDirty = true,
                    ApplyParametersOnReturn = new List<string>()
                    {
                        "PersonFirstname", "PersonLastname", "EmailAddress", "PhoneNumber", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "PersonGender"
                    },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // All writes share one read-committed transaction that is marked complete
                        // only at the very end, after every step reported success.
                        using (var t = TransactionHelper.NewReadCommitted())
                        {
                            // col starts successful and accumulates each save result through +=;
                            // every write below is guarded by WasSuccessful, so the first failure
                            // stops all later writes.
                            ValidationResultCollection col = ValidationResultCollection.Success;

                            // Without a PersonID nothing is read or written: the initial success
                            // collection is returned and the transaction is never marked complete.
                            Guid? personID = p.GetValueOr<Guid?>("PersonID", null);

                            if (personID.HasValue)
                            {

                                var person = Person.App.Get(personID.Value);

                                // Each name passes the stored value as the fallback, so the person
                                // keeps it when p supplies none. The Person row itself is only
                                // saved near the end, after its contact rows.
                                person.Firstname = p.GetValueOr<string>("PersonFirstname", person.Firstname);
                                person.Lastname = p.GetValueOr<string>("PersonLastname", person.Lastname);
                                person.Gender = p.GetValueOr<string>("PersonGender", person.Gender);

                                string emailAddress = p.GetValueOr<string>("EmailAddress", null);

                                // An empty email is a validation failure only when
                                // InquiryRequireEmailAddress is on; with the setting off the empty
                                // value goes on to be written to the default email row.
                                if (string.IsNullOrEmpty(emailAddress) && InquiryRequireEmailAddress.GetValue())
                                    col.AddResult("Email Address", "An Email Address is required for this form");


                                string phoneNumber = p.GetValueOr<string>("PhoneNumber", null);



                                if (col.WasSuccessful)
                                {
                                    // Picks the person's default email by parent id; when several
                                    // rows are flagged default, the first one returned is edited.
                                    var email = Galsanex.Platform.Application.EmailAddress.App.GetByParentID(personID.Value).PagedData
                                        .Where(x => x.Default)
                                        .FirstOrDefault();

                                    if (email != null)
                                    {
                                        // Both the title and the address of the existing row take
                                        // the posted value.
                                        email.EmailAddressTitle = emailAddress;
                                        email.Email = emailAddress;
                                        col += Galsanex.Platform.Application.EmailAddress.App.Update(email);
                                    }
                                    else
                                    {
                                        // No default email yet: a new row is created under the
                                        // person, with the person's system class id as parent
                                        // class, flagged default and with the publish, email and
                                        // emergency flags cleared.
                                        email = new Galsanex.Platform.Application.EmailAddress.Full(Galsanex.Platform.Application.EmailAddress.App.New());

                                        email.ParentID = person.PersonID;
                                        email.ParentSystemClassID = person.GetSystemClassId();
                                        email.Email = emailAddress;
                                        email.Default = true;
                                        email.IsEmergency = false;
                                        email.DoNotPublish = false;
                                        email.DoNotEmail = false;

                                        col += Galsanex.Platform.Application.EmailAddress.App.Update(email);
                                    }
                                }



                                if (col.WasSuccessful)
                                {

                                    // With a PhoneNumberID present, an empty number is rejected
                                    // with "Phone number is required"; otherwise that existing
                                    // phone row is updated in place.
                                    Guid? phoneNumberID = p.GetValueOr<Guid?>("PhoneNumberID", null);
                                    if (phoneNumberID.HasValue)
                                    {
                                        if (string.IsNullOrEmpty(phoneNumber))
                                            col.AddResult("Phone Number", "Phone number is required");
                                        else
                                        {
                                            var phone = Galsanex.Platform.Application.PhoneNumber.App.Get(phoneNumberID.Value);
                                            phone.Number = phoneNumber;
                                            col += Galsanex.Platform.Application.PhoneNumber.App.Update(phone);
                                        }
                                    }
                                    else
                                    {

                                        // Without a PhoneNumberID a new phone is saved from the
                                        // posted value, and only when that save succeeds is it
                                        // joined to the person as the default number with the
                                        // default phone type.
                                        var phone = Galsanex.Platform.Application.PhoneNumber.App.New();

                                        phone.Number = phoneNumber;
                                        phone.Extension = null;
                                        phone.DoNotPublish = false;

                                        col += Galsanex.Platform.Application.PhoneNumber.App.Update(phone);

                                        if (col.WasSuccessful)
                                        {
                                            var phoneJoin = new PhoneNumberJoin.Full(PhoneNumberJoin.App.NewWithPhoneNumberID(phone.PhoneNumberID));
                                            phoneJoin.PhoneNumberTypeID = PhoneNumberType.App.GetDefaultID();
                                            phoneJoin.ParentID = person.PersonID;
                                            phoneJoin.ParentSystemClassID = person.GetSystemClassId();
                                            phoneJoin.Default = true;

                                            col += PhoneNumberJoin.App.Update(phoneJoin);
                                        }
                                    }
                                }


                                // Address parts use null fallbacks, so in the update below a key
                                // that p doesn't carry overwrites the stored value with null
                                // rather than keeping it.
                                string address1 = p.GetValueOr<string>("Address1", null);
                                string address2 = p.GetValueOr<string>("Address2", null);
                                string city = p.GetValueOr<string>("City", null);
                                string region = p.GetValueOr<string>("Region", null);
                                string postal = p.GetValueOr<string>("PostalCode", null);
                                string countryCode = p.GetValueOr<string>("CountryCode", null);

                                //check the OnlineInquiryRequireAddress


                                if (OnlineInquiryRequireAddress.GetValue())
                                {
                                    if (string.IsNullOrEmpty(address1))
                                        col.AddResult("Address", "This form requires an address");

                                }




                                if (col.WasSuccessful)
                                {
                                    // The person's default AddressJoin decides which address row
                                    // is edited; when one exists the Address it points at is
                                    // overwritten field by field.
                                    var addressJoinFull = AddressJoin.App.GetByParentID(personID.Value).PagedData
                                        .Where(x => x.Default)
                                        .FirstOrDefault();

                                    if (addressJoinFull != null)
                                    {
                                        var addr = Address.App.Get(addressJoinFull.AddressID);

                                        addr.Address1 = address1;
                                        addr.Address2 = address2;
                                        addr.City = city;
                                        addr.Region = region;
                                        addr.PostalCode = postal;
                                        addr.CountryCode = countryCode;

                                        col += Address.App.Update(addr);
                                    }
                                    else
                                    {
                                        //make the join with the default address type and the default Join
                                        var addr = Address.App.New();

                                        addr.Address1 = address1;
                                        addr.Address2 = address2;
                                        addr.City = city;
                                        addr.Region = region;
                                        addr.PostalCode = postal;
                                        addr.CountryCode = countryCode;

                                        col += Address.App.Update(addr);

                                        if (col.WasSuccessful)
                                        {
                                            // A brand-new address is joined to the person through
                                            // their system class with the default address type,
                                            // and the join is flagged for mail, official
                                            // documents, default, default billing and default
                                            // shipping.
                                            var join = new AddressJoin.Full(AddressJoin.App.NewWithParentSystemClassID(person.GetSystemClassId()));

                                            join.ParentID = person.PersonID;
                                            join.AddressID = addr.AddressID;
                                            join.AddressTypeID = AddressType.App.GetDefaultAddressTypeID();

                                            join.ReceiveMail = true;
                                            join.SendOfficialDocs = true;
                                            join.Default = true;
                                            join.DefaultBilling = true;
                                            join.DefaultShipping = true;

                                            col += AddressJoin.App.Update(join);
                                        }
                                    }
                                }



                                // The Person is saved after its contact rows, and t.Complete is
                                // reached only when that save succeeded too.
                                if (col.WasSuccessful) col += Person.App.Update(person);
                                if (col.WasSuccessful) t.Complete();

                                if (col.WasSuccessful)
                                {
                                    // On success an anonymous object of the saved values is
                                    // returned instead of col; after any failure the code falls
                                    // through and returns col with its messages.
                                    return new
                                    {
                                        Firstname = person.Firstname,
                                        Lastname = person.Lastname,
                                        EmailAddress = emailAddress,
                                        PhoneNumber = phoneNumber,
                                        Address1 = address1,
                                        Address2 = address2,
                                        City = city,
                                        Region = region,
                                        PostalCode = postal,
                                        CountryCode = countryCode,
                                        PersonGender = person.Gender
                                    };
                                }
                            }

                            return col;
                        }
                    })
                };
            }
        }

        public ActionConfiguration Signup
        {
            get
            {
                // Creates an account for the primary guardian from the success page;
                // IncludeQueryStringAsPropertyName passes the page's query string under the key
                // QueryString.
                return new ActionConfiguration()
                {
                    Command = "SIGNUP",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Signup", "tw-icon-viewnote"),
                    IncludeQueryStringAsPropertyName = "QueryString",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        string firstname = p.GetValueOr<string>("PersonFirstname", null);
                        string lastname = p.GetValueOr<string>("PersonLastname", null);
                        string email = p.GetValueOr<string>("EmailAddress", null);

                        // All three of PersonFirstname, PersonLastname and EmailAddress must be
                        // non-empty; if any is missing the action throws rather than returning a
                        // validation collection.
                        if (!string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(lastname) && !string.IsNullOrEmpty(email))
                        {

                            var col = WebSecurity.Signup(firstname, lastname, email, true);

                            if (col.WasSuccessful)
                            {
                                // A successful signup names the address the instructions went to,
                                // and Data carries HideCreateAccount = true, which SuccessForm
                                // uses to hide the account prompt and button.
                                col.Message = "An Email was sent to " + email + " with instructions on creating a new account.";
                                col.Data = new ParameterDictionary("HideCreateAccount", true);
                            }

                            return col;
                        }
                        else
                        {
                            throw new Exception("Firstname, lastname or Email Address was not provided so I cannot send a Signup link.");
                        }
                    })
                };
            }
        }

        public ActionConfiguration SignupSelf
        {
            get
            {
                // Signup from SuccessSelfForm: it reads the student Firstname and Lastname keys,
                // which the self-applicant forms label as the visitor's own name, and returns
                // WebSecurity.Signup's result unchanged.
                return new ActionConfiguration()
                {
                    Command = "SIGNUPSELF",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Signup", "tw-icon-viewnote"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        string firstname = p.GetValueOr<string>("Firstname", null);
                        string lastname = p.GetValueOr<string>("Lastname", null);
                        string email = p.GetValueOr<string>("EmailAddress", null);

                        // Same precondition as Signup: first name, last name and email must all be
                        // non-empty or an exception is thrown.
                        if (!string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(lastname) && !string.IsNullOrEmpty(email))
                        {
                            return WebSecurity.Signup(firstname, lastname, email, true);
                        }
                        else
                        {
                            throw new Exception("Firstname, lastname or Email Address was not provided so I cannot send a Signup link.");
                        }
                    })
                };
            }
        }
        
        public ActionConfiguration SubmitOnlineApplicationForm
        {
            get
            {
                // Submits the portal application form. The posted values become an
                // OnlineLeadInquiry flagged as an application, and on success the view changes to
                // LeadApplicationView with its VIEWFORPORTAL command.
                return new ActionConfiguration()
                {
                    Command = "SUBMITONLINEAPPLICATIONFORM",
                    Label = LabelConfiguration.TextOnly("Submit Application"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        OnlineLeadInquiry inquiry = new OnlineLeadInquiry();

                        inquiry.ApplyDictionary(p);

                        // Set after ApplyDictionary so this value takes precedence over anything
                        // the copy placed on the inquiry.
                        inquiry.IsApplication = true;

                        //get the query string parameters and add to the metadatas

                        Dictionary<string, object> qsd = p.GetValueOr<Dictionary<string, object>>("QueryStringDictionary", null);
                        // MetaDatas is null when the copy supplied no answers, so an empty
                        // dictionary is created before the query-string pairs are added.
                        inquiry.MetaDatas = inquiry.MetaDatas ?? new ParameterDictionary();
                        // The loop reads the dictionary that IncludeQueryStringAsPropertyName on
                        // this action names as QueryStringDictionary, and relies on that entry
                        // being present in p.
                        foreach (var kvp in qsd)
                        {
                            inquiry.MetaDatas.Add(kvp.Key, kvp.Value);
                        }

                        ValidationResultCollection col = LeadInquiry.App.SaveNewOnlineInquiry(inquiry);

                        return col;
                    }),
                    Mask = "Saving your application...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Lead) },
                    OnSuccessChangeToViewName = typeof(LeadApplicationView).GetFullName(),
                    OnSuccessChangeToCommand = "VIEWFORPORTAL",
                    IncludeQueryStringAsPropertyName = "QueryStringDictionary"
                };
            }
        }

        public ActionConfiguration SubmitOnlineForm
        {
            get
            {
                // Main inquiry submit: copies the form into an OnlineLeadInquiry, records the
                // page's query-string pairs both as metadata and as a TrackingData string, then
                // saves through LeadInquiry.App.SaveNewOnlineInquiry. The redirect-or-success
                // target is read from RedirectURLForInquiryFormSubmission when this getter runs: a
                // non-empty URL leads to REDIRECTSUCCESS, otherwise to SUCCESS.
                return new ActionConfiguration()
                {
                    Command = "SUBMIT",
                    Label = LabelConfiguration.TextOnly("Submit Inquiry"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        OnlineLeadInquiry inquiry = new OnlineLeadInquiry();

                        inquiry.ApplyDictionary(p);

                        //get the query string parameters and buildup the tracking data
                        Dictionary<string, object> qsd = p.GetValueOr<Dictionary<string, object>>("QueryStringDictionary", null);
                        // Same null guard as the application submit, so the query-string pairs
                        // always have a dictionary to go into.
                        inquiry.MetaDatas = inquiry.MetaDatas ?? new ParameterDictionary();
                        // tempstr joins each pair's KeyValuePair text, which prints as "[key,
                        // value]", with & between pairs; i only tells the first pair apart so no
                        // leading & is added.
                        string tempstr = "";
                        int i = 0;
                        foreach (var kvp in qsd)
                        {
                            inquiry.MetaDatas.Add(kvp.Key, kvp.Value);

                            if (i != 0)
                            {
                                tempstr += "&" + kvp;
                            }
                            else
                            {
                                tempstr += kvp;
                            }
                            ++i;
                        }
                        // The replacements strip the brackets and turn the separator into =.
                        // Example: pairs src=ad and id=7 build "[src, ad]&[id, 7]", which becomes
                        // "src=ad&id=7"; an empty query string leaves TrackingData as an empty
                        // string.
                        inquiry.TrackingData = tempstr.Replace("[", "").Replace("]","").Replace(", ", "=");

                        ValidationResultCollection col = LeadInquiry.App.SaveNewOnlineInquiry(inquiry);

                        return col;
                    }),
                    Mask = "Saving your inquiry...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OnSuccessChangeToCommand = !string.IsNullOrEmpty(ClientSettings.RedirectURLForInquiryFormSubmission.GetValue()) ? "REDIRECTSUCCESS" : "SUCCESS",
                    ResetDirty = true,
                    CausesDataChange = true,
                    IncludeQueryStringAsPropertyName = "QueryStringDictionary"
                };
            }
        }

        public ActionConfiguration SubmitOnlineFormForPortal
        {
            get
            {
                // Portal variant built on a fresh SubmitOnlineForm: the command becomes
                // SUBMITFORPORTAL, no command change follows success, the dialog closes, and Lead
                // is declared as the type it operates on.
                var outray = SubmitOnlineForm;

                outray.Command += "FORPORTAL";
                outray.OnSuccessChangeToCommand = null;

                outray.Close = true;
                outray.OperatingOnTypes = new List<Type>() { typeof(Lead) };

                // The original lambda is captured before Method is replaced, because calling
                // outray.Method inside the new lambda would invoke the wrapper itself.
                var olImethod = outray.Method;

                outray.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // The wrapped method returns a ValidationResultCollection, so the cast yields
                    // that collection and a successful save gets a portal confirmation message.
                    var col = olImethod.Invoke(p) as ValidationResultCollection;
                    if (col.WasSuccessful)
                    {
                        col.Message = "The inquiry was submitted successfully.";
                    }
                    return col;
                });

                return outray;
            }
        }

        public ActionConfiguration SubmitSelfApplicant
        {
            get
            {
                // Self-applicant submit: the same metadata and tracking-data handling as
                // SubmitOnlineForm plus SelfApplicantMode; success goes to SUCCESSSELF or
                // REDIRECTSUCCESSSELF by the same redirect setting.
                return new ActionConfiguration()
                {
                    Command = "SUBMITSELFAPPLICANT",
                    Label = LabelConfiguration.TextOnly("Submit Inquiry"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {

                        OnlineLeadInquiry inquiry = new OnlineLeadInquiry();

                        inquiry.ApplyDictionary(p);

                        //get the query string parameters and buildup the tracking data
                        Dictionary<string, object> qsd = p.GetValueOr<Dictionary<string, object>>("QueryStringDictionary", null);
                        inquiry.MetaDatas = inquiry.MetaDatas ?? new ParameterDictionary();

                        string tempstr = "";
                        int i = 0;
                        foreach (var kvp in qsd)
                        {
                            inquiry.MetaDatas.Add(kvp.Key, kvp.Value);

                            if (i != 0)
                            {
                                tempstr += "&" + kvp;
                            }
                            else
                            {
                                tempstr += kvp;
                            }
                            ++i;
                        }
                        // Same formatting as in SubmitOnlineForm: "[key, value]" pairs joined by &
                        // become key=value pairs joined by &.
                        inquiry.TrackingData = tempstr.Replace("[", "").Replace("]", "").Replace(", ", "=");


                        // Set after ApplyDictionary, so self-applicant mode holds regardless of
                        // what the copy placed on the inquiry.
                        inquiry.SelfApplicantMode = true;

                        ValidationResultCollection col = LeadInquiry.App.SaveNewOnlineInquiry(inquiry);

                        return col;
                    }),
                    Mask = "Saving your inquiry...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OnSuccessChangeToCommand = !string.IsNullOrEmpty(ClientSettings.RedirectURLForInquiryFormSubmission.GetValue()) ? "REDIRECTSUCCESSSELF" : "SUCCESSSELF",
                    ResetDirty = true,
                    CausesDataChange = true,
                    IncludeQueryStringAsPropertyName = "QueryStringDictionary"
                };
            }
        }

        public ActionConfiguration SubmitSelfApplicantApplication
        {
            get
            {
                // Self-applicant application submit: sets both SelfApplicantMode and IsApplication
                // after the copy, does not merge the query string into the metadata, and on
                // success switches to LeadApplicationView's VIEWFORPORTAL command.
                return new ActionConfiguration()
                {
                    Command = "SUBMITSELFAPPLICANTAPPLICATION",
                    Label = LabelConfiguration.TextOnly("Submit Application"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        OnlineLeadInquiry inquiry = new OnlineLeadInquiry();

                        inquiry.ApplyDictionary(p);

                        inquiry.SelfApplicantMode = true;

                        inquiry.IsApplication = true;

                        ValidationResultCollection col = LeadInquiry.App.SaveNewOnlineInquiry(inquiry);

                        return col;
                    }),
                    Mask = "Saving your inquiry...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OnSuccessChangeToViewName = typeof(LeadApplicationView).GetFullName(),
                    OnSuccessChangeToCommand = "VIEWFORPORTAL",
                    ResetDirty = true,
                    CausesDataChange = true,
                    IncludeQueryStringAsPropertyName = "QueryStringDictionary"
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Close action referenced by name from the portal and edit toolbars.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        public LayoutConfiguration EditPersonFieldsForm
        {
            get
            {
                // Edit dialog opened by EditPersonFields, with Save running SaveEditPersonFields.
                // The guardian's names are carried as data and shown only in the label, so no
                // editable name field exists, matching the note that name changes go through the
                // school.
                var outie = new FormConfiguration()
                {
                    LayoutCommand = "EditPersonFieldsForm",
                    DataFields = new List<string>() { "PersonID", "PersonFirstname", "PersonLastname", "EmailAddress", "PhoneNumber", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "AddressTypeID", "PersonGender" },
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SaveEditPersonFields") },
                    Label = LabelConfiguration.TextOnly("Update Info for {{PersonFirstname}} {{PersonLastname}}"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("EmailAddress"),
                        FieldConfiguration.Auto("PhoneNumber"),
                        FieldConfiguration.Auto("Address1"),
                        FieldConfiguration.Auto("Address2"),
                        FieldConfiguration.Auto("City"),
                        FieldConfiguration.Auto("Region"),
                        FieldConfiguration.Auto("PostalCode"),
                        FieldConfiguration.Auto("CountryCode"),
                        FieldConfiguration.Auto("PersonGender"),
                        FieldConfiguration.TemplateField("*Please contact the school for name changes"),
                    }
                };

                return outie;
            }
        }

        public LayoutConfiguration SuccessForm
        {
            get
            {
                // Success page for the guardian flow. With AllowAnonymousUserSignup off only the
                // Submit Another Inquiry button, a divider and the success text remain.
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();

                if (AllowAnonymousUserSignup.GetValue())
                {
                    // Account prompt, hidden when LoggedIn equals true or when HideCreateAccount
                    // equals true after a signup.
                    items.Add(FieldConfiguration.TemplateField("<div class=\"tw-validations-target-parent\"></div><div style='clear: left; margin-bottom: 5px; width: 298px;padding: 15px 10px;border: 1px solid;border-radius: 12px;}'><i class='icon-lightbulb-o' style='font-size: 18px;'></i> If you would like to keep track of your family's inquiry and admission process or fill out an application, click the <strong style='color: #69AA46!important;'>\"Create New Account\"</strong> button below. If you want to fill out another inquiry for a different child, click the <strong style='color: #478FCA;'>\"Submit Another Inquiry\"</strong> button below.</div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HideCreateAccount", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }));
                    // Container with the Create New Account button that runs Signup; the button
                    // hides for a logged-in user and the whole container hides once
                    // HideCreateAccount is true.
                    items.Add(ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("Signup", LabelConfiguration.TextAndIcon("Create New Account", "tw-icon-person")).WithCssClass("btn-success").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }) }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HideCreateAccount", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }));
                    // Shown only while LoggedIn is true, pointing an existing user to the
                    // admissions portal instead of offering a new account.
                    items.Add(ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("<div><strong style='color: #FF892A!important;'>Cannot Create New Account</strong><br />We've detected that you already have an account. Click the button below to log in to the admissions portal.</div><div class='tw-simple-container'><a href='/admissions' class='btn btn-app btn-xs btn-success  tw-icon-person longtxt col-sm-12'><i class='icon-external-link '></i><span>Go to Admissions Portal</span></a></div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.ShowWhenEqual }) }));
                }

                // The button names the OnlineInquiry state, reopening a blank NEW form for another
                // child.
                items.Add(FieldConfiguration.Button("OnlineInquiry", LabelConfiguration.TextAndIcon("Submit Another Inquiry", "tw-icon-edit")));


                items.Add(FieldConfiguration.TemplateField("<hr style='margin-top: 10px;margin-bottom: -5px;border: 0;border-top: 1px solid #c5d0dc;float: left;width: 100%;' />"));

                // Renders SuccessTemplate, filled by the Success state from the lead or the
                // default sentence.
                items.Add(FieldConfiguration.TemplateField("SuccessTemplate", true).WithCssClass("tw-inquiry-online-success-template"));

                return new FormConfiguration()
                {
                    LayoutCommand = "SUCCESSFORM",
                    Unstyled = true,
                    Size = SizeConfiguration.WidthValue(500),
                    NoBreadcrumbs = true,
                    IgnoreDirty = true,
                    CssClass = "tw-inquiry-online-success-template-container",
                    DataFields = new List<string>() { "InquiryTemplateID", "SuccessTemplate", "LoggedIn" },
                    Items = items
                };
            }
        }

        public LayoutConfiguration RedirectSuccessForm
        {
            get
            {
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();

                // A null or empty setting becomes an empty string so the prefix test below can run
                // safely on it.
                string website = ClientSettings.RedirectURLForInquiryFormSubmission.GetValue();

                if (string.IsNullOrEmpty(website))
                    website = "";

                items.Add(FieldConfiguration.TemplateField(string.Format("<script type=\"text/javascript\">window.top.location.href=\"{0}\";</script>", website.StartsWith("http") ? website : "http://" + website)));

                return new FormConfiguration()
                {
                    LayoutCommand = "REDIRECTSUCCESSFORM",
                    Items = items
                };
            }
        }

        public LayoutConfiguration SuccessSelfForm
        {
            get
            {
                // Self-applicant success page: the same layout as SuccessForm, but its signup
                // button runs SignupSelf and Submit Another Inquiry reopens the SelfApplicant
                // state; only LoggedIn controls the account items here.
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();

                if (AllowAnonymousUserSignup.GetValue())
                {
                    items.Add(FieldConfiguration.TemplateField("<div style='clear: left; margin-bottom: 5px; width: 298px;padding: 15px 10px;border: 1px solid;border-radius: 12px;}'><i class='icon-lightbulb-o' style='font-size: 18px;'></i> If you would like to keep track of your family's inquiry and admission process or fill out an application, click the <strong style='color: #69AA46!important;'>\"Create New Account\"</strong> button below. If you want to fill out another inquiry for a different child, click the <strong style='color: #478FCA;'>\"Submit Another Inquiry\"</strong> button below.</div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }));
                    items.Add(FieldConfiguration.Button("SignupSelf", LabelConfiguration.TextAndIcon("Create New Account", "tw-icon-person")).WithCssClass("btn-success").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenEqual }));
                    items.Add(ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("<div><strong style='color: #FF892A!important;'>Cannot Create New Account</strong><br />We've detected that you already have an account. Click the button below to log in to the admissions portal.</div><div class='tw-simple-container'><a href='/admissions' class='btn btn-app btn-xs btn-success  tw-icon-person longtxt col-sm-12'><i class='icon-external-link '></i><span>Go to Admissions Portal</span></a></div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "LoggedIn", Value = "true", Type = DataAwareChangeTypeEnum.ShowWhenEqual }) }));
                } 

                // Names the SelfApplicant state, so another inquiry starts in the self-applicant
                // flow rather than the guardian one.
                items.Add(FieldConfiguration.Button("SelfApplicant", LabelConfiguration.TextAndIcon("Submit Another Inquiry", "tw-icon-edit")));


                items.Add(FieldConfiguration.TemplateField("<hr style='margin-top: 10px;margin-bottom: -5px;border: 0;border-top: 1px solid #c5d0dc;float: left;width: 100%;' />"));

                items.Add(FieldConfiguration.TemplateField("SuccessTemplate", true).WithCssClass("tw-inquiry-online-success-template"));

                return new FormConfiguration()
                {
                    LayoutCommand = "SUCCESSSELFFORM",
                    Unstyled = true,
                    Size = SizeConfiguration.WidthValue(500),
                    NoBreadcrumbs = true,
                    CssClass = "tw-inquiry-online-success-template-container",
                    DataFields = new List<string>() { "InquiryTemplateID", "SuccessTemplate", "LoggedIn" },
                    Items = items
                };
            }
        }

        public LayoutConfiguration RedirectSuccessSelfForm
        {
            get
            {
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();

                // Same null-to-empty guard as RedirectSuccessForm.
                string website = ClientSettings.RedirectURLForInquiryFormSubmission.GetValue();

                if (string.IsNullOrEmpty(website))
                    website = "";

                items.Add(FieldConfiguration.TemplateField(string.Format("<script type=\"text/javascript\">window.top.location.href=\"{0}\";</script>", website.Contains("http") ? website : "http://" + website)));

                return new FormConfiguration()
                {
                    LayoutCommand = "REDIRECTSUCCESSSELFFORM",
                    Items = items
                };
            }
        }

        public LayoutConfiguration OnlineInquiryFormForPortal
        {
            get
            {
                // Takes a freshly built OnlineInquiryForm, so its settings-driven items and the
                // 2ND removal already apply, then renames its layout, points the submit button at
                // the portal action and adds a Close toolbar.
                var olif = OnlineInquiryForm;
                olif.LayoutCommand = "ONLINEINQUIRYFORMFORPORTAL";
                // Passes the old and new action names to Extensions.ChangePropertyName over the
                // form items, so the Submit Inquiry button runs SubmitOnlineFormForPortal and its
                // close-on-success wrapper.
                Extensions.ChangePropertyName(olif.Items, "SubmitOnlineForm", "SubmitOnlineFormForPortal");

                olif.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

                return olif;
            }
        }


        public List<LayoutFieldConfiguration> ContractItems
        {
            get
            {
                // Editable primary guardian block shown when the visitor chooses New; the email
                // field is required only when InquiryRequireEmailAddress is on. A new list is
                // built on every read, so the forms can append address fields without affecting
                // one another.
                return new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99),new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("PersonFirstname"),
                        FieldConfiguration.Auto("PersonLastname"),
                    })
                    .WithLabelWidth(70),
                   ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99),new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("PersonGender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) })
                    })
                    .WithLabelWidth(70),
                    FieldConfiguration.TemplateField("EmailOrAddressTemplate"),
                    FieldConfiguration.Auto("EmailAddress").WithRequired(InquiryRequireEmailAddress.GetValue()),
                    FieldConfiguration.Auto("PhoneNumber"),
                };
            }
        }

        public List<LayoutFieldConfiguration> ContractItemsNoEdit
        {
            get
            {
                // Read-only summary of the primary guardian shown when the visitor chooses Me,
                // rendering the stored name, email and phone through {{...}} placeholders.
                return new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99),new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("{{PersonFirstname}} {{PersonLastname}}"),
                    })
                    .WithLabelWidth(70),
                    FieldConfiguration.TemplateField("{{EmailAddress}}"),
                    FieldConfiguration.TemplateField("{{PhoneNumber}}"),
                };
            }
        }

        public LayoutConfiguration OnlineInquiryForm
        {
            get
            {
                // One data-awareness object shared by every secondary address field: they show
                // only while UseAddressForOther is not true.
                DataAwareChangeConfiguration dcCfg = new DataAwareChangeConfiguration()
                {
                    PropertyName = "UseAddressForOther",
                    Type = DataAwareChangeTypeEnum.ShowWhenNotEqual,
                    Value = true
                };

                // Date of birth is required only when OnlineInquiryRequireDateOfBirth is on; the
                // term picker comes before the program picker because the program list depends on
                // the chosen term.
                List<LayoutFieldConfiguration> studentContainerItems = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Firstname"),
                        FieldConfiguration.Auto("Lastname")
                    }).WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("Gender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                        
                        FieldConfiguration.Auto("DateOfBirth").WithRequired(OnlineInquiryRequireDateOfBirth.GetValue())
                    }).WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("SuperTermID"),
                        FieldConfiguration.Auto("ProgramID")
                    })
                };


                // The heard-about pair is appended after term and program only when
                // InquiryShowHeardAbout is on.
                if (InquiryShowHeardAbout.GetValue())
                {
                    studentContainerItems.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(new Fields.Horizontal()
                    {
                        FieldConfiguration.Auto("HeardAboutID"),
                        FieldConfiguration.Auto("HeardAboutOther")
                    }));
                }

                // ContractItems returns a new list, so the AddRange below changes only this form's
                // copy.
                List<LayoutFieldConfiguration> primaryItems = ContractItems;

                var primaryItemsNoEdit = ContractItemsNoEdit;


                List<LayoutFieldConfiguration> secondaryItems = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("OtherPersonFirstname"),
                        FieldConfiguration.Auto("OtherPersonLastname")
                    })
                    .WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99),new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("OtherPersonGender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                        FieldConfiguration.Auto("OtherRelativeTypeID"),
                    })
                    .WithLabelWidth(70),
                    FieldConfiguration.TemplateField("EmailOrAddressTemplate"),
                    FieldConfiguration.Auto("OtherEmailAddress"),
                    FieldConfiguration.Auto("OtherPhoneNumber")
                };

                // Address fields go into the editable primary block and, behind the
                // UseAddressForOther checkbox, into the secondary block; the read-only Me summary
                // never shows addresses.
                if (InquiryShowAddresses.GetValue())
                {
                    primaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CountryCode"),
                        FieldConfiguration.Auto("Address1"),
                        FieldConfiguration.Auto("Address2"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(2)),
                        })
                        .WithLabelWidth(60),
                    });

                    secondaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.CheckBox("UseAddressForOther"),
                        FieldConfiguration.Auto("OtherCountryCode").WithDataAwareness(dcCfg),
                        FieldConfiguration.Auto("OtherAddress1").WithDataAwareness(dcCfg),
                        FieldConfiguration.Auto("OtherAddress2").WithDataAwareness(dcCfg),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("OtherCity").WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dcCfg),
                            FieldConfiguration.Auto("OtherRegion").WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dcCfg),
                            FieldConfiguration.Auto("OtherPostalCode").WithSize(SizeConfiguration.FlexValue(2)).WithDataAwareness(dcCfg),
                        })
                        .WithLabelWidth(60),
                    });
                }

                // Layout: introduction, student fieldset, metadata subview, contact fieldset, the
                // collapsible second guardian fieldset tagged 2ND, a note and the submit button.
                // In the contact fieldset the Me/New radio and its spacer hide while PersonID is
                // null; Me shows the read-only summary and New the editable block, while the
                // relation picker always stays visible.
                var cfg = new FormConfiguration()
                {
                    LayoutCommand = "ONLINEINQUIRYFORM",
                    Size = SizeConfiguration.WidthValue(500),
                    Unstyled = true,
                    NoBreadcrumbs = true,
                    NoPolling = true,
                    DataFields = new List<string>()
                    {
                        "LeadInquiryTemplateID", "LeadID", "MetaDataGroupID", "ProgramID", "SuperTermID", "Firstname", "Lastname", "Gender", "DateOfBirth", 
                        "RelativeTypeID", "OtherRelativeTypeID", "PersonID", "AddressID", "EmailAddressID", "PhoneNumberID",
                        "PersonFirstname", "PersonLastname", "PersonGender", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "MetaDatas", "EmailAddress", 
                        "PhoneNumber", "PhoneNumberID", "MetaDatas", 
                        "PersonGender", "HeardAboutID", "HeardAboutOther", 

                        "IntroductionTemplate", "OtherPersonFirstname", "OtherPersonLastname", "OtherPersonGender", "OtherAddress1", 
                        "OtherAddress2", "OtherCity", "OtherRegion", "OtherPostalCode", "OtherCountryCode", "OtherEmailAddress", "OtherPhoneNumber",
                        "UseAddressForOther", "OtherPersonID", "OtherAddressID", "OtherPhoneNumberID", "PersonChoice"
                    },
                    FocusPropertyName = "Firstname",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("IntroductionTemplate", true),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Student Information"),
                            LabelWidth = 100,
                            Items = studentContainerItems
                        },
                        SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLYNOEMPTY")
                            .WithMap("LeadID","ParentID")
                            .WithPropertyName("MetaDatas")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "MetaDataGroupID",
                                Type = DataAwareChangeTypeEnum.ChangedFrom
                            }),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Contact Information"),
                            Collapsible = false,
                            LabelWidth = 100,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.RadioGroup("PersonChoice", null, new RadioGroupConfiguration() { Items = new List<PickListItem>()
                                {
                                    new PickListItem("Me","Me"),
                                    new PickListItem("New","New")
                                }}).WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "PersonID", Value = null, Type = DataAwareChangeTypeEnum.HideWhenEqual}),
                                
                                FieldConfiguration.TemplateField("<br/>").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "PersonID", Value = null, Type = DataAwareChangeTypeEnum.HideWhenEqual}),

                                new FieldSetConfiguration()
                                {
                                    Items = primaryItemsNoEdit,
                                    DataAwareness = new DataAwareChangeConfiguration(){ PropertyName = "PersonChoice", Type = DataAwareChangeTypeEnum.ShowWhenEqual, Value="Me"}
                                },

                                new FieldSetConfiguration()
                                {
                                    Items = primaryItems,
                                    DataAwareness = new DataAwareChangeConfiguration(){ PropertyName = "PersonChoice", Type = DataAwareChangeTypeEnum.ShowWhenEqual, Value="New"}
                                },

                                FieldConfiguration.Auto("RelativeTypeID")
                            }
                        },

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Click to add another guardian's contact information"),
                            Collapsible = true,
                            Collapsed = true,
                            LabelWidth = 100,
                            InjectionToken = "2ND",
                            Items = secondaryItems
                        },

                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<strong>Note:</strong> Please only click the Submit button once, it may take a moment.")
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper"),

                       ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Button("SubmitOnlineForm").WithLabel(LabelConfiguration.TextAndIcon("Submit Inquiry", "tw-icon-save"))
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper")
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                             // Re-runs whenever program or term changes: with both chosen it
                             // returns the enrollment configuration's InquiryMetaDataGroupID,
                             // otherwise an empty MetaDataGroupID, which the subview's ChangedFrom
                             // awareness uses to reload or clear the extra questions.
                             Trigger = new ReactionTriggerConfiguration("ProgramID","SuperTermID"),
                             ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Cacl",(p)=>
                             {
                                 Guid? pid = p.GetValueOr<Guid?>("ProgramID",null);
                                 Guid? stid = p.GetValueOr<Guid?>("SuperTermID",null);

                                 // Either value missing short-circuits before the configuration
                                 // lookup, so a half-filled selection clears the question group.
                                 if(!pid.HasValue || !stid.HasValue)
                                     return new { MetaDataGroupID = "" };

                                 var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(stid.Value,pid.Value,false);

                                 if(config != null && config.InquiryMetaDataGroupID.HasValue)
                                 {
                                     return new { MetaDataGroupID = config.InquiryMetaDataGroupID };
                                 }
                              
                                 // A configuration without an inquiry group, or no configuration
                                 // at all, clears the field the same way a missing selection does.
                                 return new { MetaDataGroupID = "" };
                             })
                        }
                    }
                };

                if (!PublicInquiryShowTwoGuardians.GetValue())
                {
                    // Items tagged with the 2ND injection token, here the secondary guardian
                    // fieldset, are dropped when the two-guardian setting is off; RemoveBy's
                    // result replaces the item list.
                    cfg.Items = cfg.Items.RemoveBy(x => x.InjectionToken == "2ND");
                }
                
                return cfg;
            }
        }


        public LayoutConfiguration NewForPortalApplicationForm
        {
            get
            {
                // Portal application form for a known guardian: contact details appear read-only
                // with Edit buttons opening EditPersonFields, and InformationRequired hides the
                // way forward until the required email or address is filled.
                DataAwareChangeConfiguration dcCfg = new DataAwareChangeConfiguration()
                {
                    PropertyName = "UseAddressForOther",
                    Type = DataAwareChangeTypeEnum.ShowWhenNotEqual,
                    Value = true
                };

                List<LayoutFieldConfiguration> studentContainerItems = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Firstname"),
                        FieldConfiguration.Auto("Lastname")
                    }).WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("Gender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                        FieldConfiguration.Auto("DateOfBirth").WithRequired(OnlineInquiryRequireDateOfBirth.GetValue())
                    }).WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("SuperTermID"),
                        FieldConfiguration.Auto("ProgramID")
                    })
                };


                if (InquiryShowHeardAbout.GetValue())
                {
                    studentContainerItems.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(new Fields.Horizontal()
                    {
                        FieldConfiguration.Auto("HeardAboutID"),
                        FieldConfiguration.Auto("HeardAboutOther")
                    }));
                }

                // As in OnlineInquiryForm, the fresh ContractItems list receives the address
                // fields, though this form's contact fieldset shows the read-only summary lines
                // instead.
                List<LayoutFieldConfiguration> primaryItems = ContractItems;

                var primaryItemsNoEdit = ContractItemsNoEdit;


                List<LayoutFieldConfiguration> secondaryItems = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("OtherPersonFirstname"),
                        FieldConfiguration.Auto("OtherPersonLastname")
                    })
                    .WithLabelWidth(70),
                    ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99),new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("OtherPersonGender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                        FieldConfiguration.Auto("OtherRelativeTypeID"),
                    })
                    .WithLabelWidth(70),
                    FieldConfiguration.TemplateField("EmailOrAddressTemplate"),
                    FieldConfiguration.Auto("OtherEmailAddress"),
                    FieldConfiguration.Auto("OtherPhoneNumber")
                };

                if (InquiryShowAddresses.GetValue())
                {
                    primaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CountryCode"),
                        FieldConfiguration.Auto("Address1"),
                        FieldConfiguration.Auto("Address2"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(2))
                        })
                        .WithLabelWidth(60),
                    });

                    secondaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.CheckBox("UseAddressForOther"),
                        FieldConfiguration.Auto("OtherCountryCode").WithDataAwareness(dcCfg),
                        FieldConfiguration.Auto("OtherAddress1").WithDataAwareness(dcCfg),
                        FieldConfiguration.Auto("OtherAddress2").WithDataAwareness(dcCfg),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("OtherCity").WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dcCfg),
                            FieldConfiguration.Auto("OtherRegion").WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dcCfg),
                            FieldConfiguration.Auto("OtherPostalCode").WithSize(SizeConfiguration.FlexValue(2)).WithDataAwareness(dcCfg)
                        })
                        .WithLabelWidth(60)
                    });
                }

                // The summary lines carry Change data awareness on their own keys, and this form
                // alone sets ListenForDataChanges. AddressIsRequired and EmailAddressIsRequired
                // are read by the summary templates, which print a red required note only when the
                // matching value is empty and its flag is set.
                var cfg = new FormConfiguration()
                {
                    LayoutCommand = "NEWFORPORTALAPPLICATIONFORM",
                    Size = SizeConfiguration.WidthValue(500),
                    Unstyled = true,
                    NoBreadcrumbs = true,
                    NoPolling = true,
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "LeadInquiryTemplateID", "LeadID", "MetaDataGroupID", "ProgramID", "SuperTermID", "Firstname", "Lastname", "Gender", "DateOfBirth", 
                        "RelativeTypeID", "PersonID", "AddressID", "EmailAddressID", "PhoneNumberID",
                        "PersonFirstname", "PersonLastname", "PersonGender", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "MetaDatas", "EmailAddress", 
                        "PhoneNumber", "PhoneNumberID", "MetaDatas", 
                        "PersonGender", "HeardAboutID", "HeardAboutOther", 

                        "IntroductionTemplate", "OtherPersonFirstname", "OtherPersonLastname", "OtherPersonGender", "OtherAddress1", 
                        "OtherAddress2", "OtherCity", "OtherRegion", "OtherPostalCode", "OtherCountryCode", "OtherEmailAddress", "OtherPhoneNumber",
                        "UseAddressForOther","PersonChoice","AddressIsRequired","EmailAddressIsRequired", "InformationRequired"
                    },
                    FocusPropertyName = "Firstname",
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("IntroductionTemplate", true),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Student Information"),
                            LabelWidth = 100,
                            Items = studentContainerItems
                        },
                        SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLYNOEMPTY")
                            .WithMap("LeadID","ParentID")
                            .WithPropertyName("MetaDatas")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "MetaDataGroupID",
                                Type = DataAwareChangeTypeEnum.ChangedFrom
                            }),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Contact Information for {{PersonFirstname}} {{PersonLastname}}"),
                            Collapsible = false,
                            LabelWidth = 100,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("EditPersonFields").WithLabel(LabelConfiguration.TextAndIcon("Edit Your Information", "tw-icon-edit")),
                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>(){
                                    FieldConfiguration.TemplateField("{{PersonFirstname}} {{PersonLastname}}")
                                })
                                .WithLabelWidth(70),
                                FieldConfiguration.TemplateField("{{#empty EmailAddress}}{{#if EmailAddressIsRequired}}<font color=\"red\">***Email Address is required***</font><br/>{{/if}}{{/empty}}Email: {{EmailAddress}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="EmailAddress", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("Phone Number: {{PhoneNumber}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="PhoneNumber", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("{{#empty Address1}}{{#if AddressIsRequired}}<font color=\"red\">***Address is required***</font><br/>{{/if}}{{/empty}}Address Line 1: {{Address1}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="Address1", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("{{#notEmpty Address2}}Address Line 2:{{Address2}}{{/notEmpty}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="Address2", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("City: {{City}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="City", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("Region: {{Region}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="Region", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.TemplateField("Zip: {{PostalCode}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName ="PostalCode", Type = DataAwareChangeTypeEnum.Change }),
                                FieldConfiguration.Auto("RelativeTypeID").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "InformationRequired", Value = true, Type = DataAwareChangeTypeEnum.HideWhenEqual }),
                                FieldConfiguration.TemplateField("Additional Information is required to continue, please edit your contact information before proceeding").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "InformationRequired", Value = true, Type = DataAwareChangeTypeEnum.ShowWhenEqual }),
                                FieldConfiguration.Button("EditPersonFields").WithLabel(LabelConfiguration.TextAndIcon("Edit Info to Continue", "tw-icon-wrench")).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "InformationRequired", Value = true, Type = DataAwareChangeTypeEnum.ShowWhenEqual }),
                            }
                        },

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Expand to Add Another Guardian's Contact Information"),
                            Collapsible = true,
                            Collapsed = true,
                            LabelWidth = 100,
                            InjectionToken = "2ND",
                            Items = secondaryItems,
                            DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "InformationRequired", Value = true, Type = DataAwareChangeTypeEnum.HideWhenEqual }
                        },

                       ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Button("SubmitOnlineApplicationForm").WithLabel(LabelConfiguration.TextAndIcon("Continue to Application", "tw-icon-save"))
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "InformationRequired", Value = true, Type = DataAwareChangeTypeEnum.HideWhenEqual }),
                    },

                    Reactions = new List<ReactionConfiguration>()
                    {

                        new ReactionConfiguration()
                        {
                             // Same MetaDataGroupID reaction as OnlineInquiryForm, reading the
                             // configuration's InquiryMetaDataGroupID.
                             Trigger = new ReactionTriggerConfiguration("ProgramID","SuperTermID"),
                             ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Cacl",(p)=>
                             {
                                 Guid? pid = p.GetValueOr<Guid?>("ProgramID",null);
                                 Guid? stid = p.GetValueOr<Guid?>("SuperTermID",null);

                                 if(!pid.HasValue || !stid.HasValue)
                                     return new { MetaDataGroupID = "" };

                                 var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(stid.Value,pid.Value,false);

                                 if(config != null && config.InquiryMetaDataGroupID.HasValue)
                                 {
                                     return new { MetaDataGroupID = config.InquiryMetaDataGroupID };
                                 }
                              
                                 return new { MetaDataGroupID = "" };
                             })
                             
                        },
                        new ReactionConfiguration()
                        {
                            Trigger = new ReactionTriggerConfiguration("Address1","EmailAddress"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("InformationRequired reaction method for inquiries",(p)=>
                            {
                                // Starts from the posted flag and clears it only when both
                                // requirements are met: req1 holds when no address is required or
                                // Address1 is non-empty, req2 likewise for the email.
                                bool reaction = p.GetValueOr<bool>("InformationRequired",false);

                                 bool req1 = false;
                                 bool req2 = false;
                 
                                // Example: with the address setting on and Address1 "12 Main St",
                                // req1 becomes true; with Address1 empty it stays false.
                                if(OnlineInquiryRequireAddress.GetValue())
                                {   
                                    string addr1 = p.GetValueOr<string>("Address1",null);
                                    if(!string.IsNullOrEmpty(addr1)) req1 = true;  
                                }
                                else
                                {
                                     req1 = true;  
                                }
                   
                                if(InquiryRequireEmailAddress.GetValue())
                                {
                                    string email = p.GetValueOr<string>("EmailAddress",null);
                                    if(!string.IsNullOrEmpty(email)) req2 = true;               
                                }
                                else
                                {
                                    req2 = true;           
                                }
                                
                                // The flag is only ever cleared here, never set. Example: address
                                // required with Address1 empty and email not required gives req1
                                // false and req2 true, so the posted value is returned unchanged.
                                if(req2 && req1) reaction = false;
                                
                                return new { InformationRequired = reaction };
                            })
                        }
                    }
                };

                if (!PublicInquiryShowTwoGuardians.GetValue())
                {
                    cfg.Items = cfg.Items.RemoveBy(x => x.InjectionToken == "2ND");
                }

                return cfg;
            }
        }

        public LayoutConfiguration SelfApplicationForPortalForm
        {
            get
            {
                // Reuses a fresh SelfApplicantForm with the portal LayoutCommand and a Close
                // toolbar; items and reactions are otherwise identical.
                var olif = SelfApplicantForm;
                olif.LayoutCommand = "SELFAPPLICANTFORPORTALFORM";

                olif.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

                return olif;
            }
        }

        public LayoutConfiguration SelfApplicantForm
        {
            get
            {
                // Contact list for the self-applicant: the email/address prompt, the email
                // (required per InquiryRequireEmailAddress) and phone, then address fields when
                // InquiryShowAddresses is on.
                var secondaryItems = new List<LayoutFieldConfiguration>()
                {
                        FieldConfiguration.TemplateField("EmailOrAddressTemplate"),
                        FieldConfiguration.Auto("EmailAddress").WithRequired(InquiryRequireEmailAddress.GetValue()),
                        FieldConfiguration.Auto("PhoneNumber"),

                };

                if (InquiryShowAddresses.GetValue())
                {
                    secondaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CountryCode"),
                        FieldConfiguration.Auto("Address1"),
                        FieldConfiguration.Auto("Address2"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(2)),
                        })
                        .WithLabelWidth(60),
                    });
                }

                // Student-as-applicant form with no second guardian and no Me/New choice. The name
                // fields appear twice: editable while PersonID equals the string "null", and as
                // {{Firstname}}/{{Lastname}} templates otherwise, so a known person sees their
                // stored name. The heard-about pair is always shown.
                var cfg = new FormConfiguration()
                {
                    LayoutCommand = "SELFAPPLICANTFORM",
                    Size = SizeConfiguration.WidthValue(500),
                    Unstyled = true,
                    NoBreadcrumbs = true,
                    NoPolling = true,
                    DataFields = new List<string>()
                    {
                        "LeadInquiryTemplateID", "LeadID", "MetaDataGroupID", "ProgramID", "SuperTermID", "Firstname", "Lastname", "Gender", "DateOfBirth",
                        "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "MetaDatas", "EmailAddress",
                        "PhoneNumber", "PersonID"
                    },
                    FocusPropertyName = "Firstname",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("IntroductionTemplate", true),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Inquiry"),
                            LabelWidth = 100,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("Firstname").WithLabel(LabelConfiguration.TextOnly("Your First Name")),
                                    FieldConfiguration.Auto("Lastname").WithLabel(LabelConfiguration.TextOnly("Your Last Name"))
                                }).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PersonID", Value="null", Type = DataAwareChangeTypeEnum.ShowWhenEqual}),

                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("Firstname").WithTemplate("{{Firstname}}").WithLabel(LabelConfiguration.TextOnly("Your First Name")),
                                    FieldConfiguration.Auto("Lastname").WithTemplate("{{Lastname}}").WithLabel(LabelConfiguration.TextOnly("Your Last Name"))
                                }).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PersonID", Value="null", Type = DataAwareChangeTypeEnum.HideWhenEqual}),

                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.RadioGroup("Gender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                                    FieldConfiguration.Auto("DateOfBirth").WithRequired(OnlineInquiryRequireDateOfBirth.GetValue())
                                })
                                .WithLabelWidth(70),

                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("SuperTermID"),
                                    FieldConfiguration.Auto("ProgramID")
                                }),

                                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Fields.Horizontal()
                                {
                                    FieldConfiguration.Auto("HeardAboutID"),
                                    FieldConfiguration.Auto("HeardAboutOther")
                                })
                            }
                        },

                        SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLYNOEMPTY")
                            .WithMap("LeadID","ParentID")
                            .WithPropertyName("MetaDatas")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "MetaDataGroupID",
                                Type = DataAwareChangeTypeEnum.ChangedFrom
                            }),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Contact Information"),
                            Collapsible = false,
                            LabelWidth = 100,
                            Items = secondaryItems
                        },

                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<strong>Note:</strong> Please only click the Submit button once, it may take a moment.")
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper"),

                       ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Button("SubmitSelfApplicant").WithLabel(LabelConfiguration.TextAndIcon("Submit Inquiry", "tw-icon-save"))
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper")
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                             // Same MetaDataGroupID reaction as the guardian forms, reading the
                             // inquiry question group.
                             Trigger = new ReactionTriggerConfiguration("ProgramID","SuperTermID"),
                             ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Cacl",(p)=>
                             {
                                 Guid? pid = p.GetValueOr<Guid?>("ProgramID",null);
                                 Guid? stid = p.GetValueOr<Guid?>("SuperTermID",null);

                                 if(!pid.HasValue || !stid.HasValue)
                                     return new { MetaDataGroupID = "" };

                                 var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(stid.Value,pid.Value,false);

                                 if(config != null && config.InquiryMetaDataGroupID.HasValue)
                                 {
                                     return new { MetaDataGroupID = config.InquiryMetaDataGroupID };
                                 }

                                 return new { MetaDataGroupID = "" };
                             })
                        }
                    }
                };

                return cfg;
            }
        }

        public LayoutConfiguration SelfApplicationApplicationForm
        {
            get
            {
                // Same contact list as SelfApplicantForm: prompt, email required per setting,
                // phone, and addresses when InquiryShowAddresses is on.
                var secondaryItems = new List<LayoutFieldConfiguration>()
                {
                        FieldConfiguration.TemplateField("EmailOrAddressTemplate"),
                        FieldConfiguration.Auto("EmailAddress").WithRequired(InquiryRequireEmailAddress.GetValue()),
                        FieldConfiguration.Auto("PhoneNumber"),

                };

                if (InquiryShowAddresses.GetValue())
                {
                    secondaryItems.AddRange(new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CountryCode"),
                        FieldConfiguration.Auto("Address1"),
                        FieldConfiguration.Auto("Address2"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(6)),
                            FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(2)),
                        })
                        .WithLabelWidth(60),
                    });
                }

                // Application variant of the self-applicant form: names are always editable, there
                // is a Close toolbar and no fixed width, and its button runs
                // SubmitSelfApplicantApplication.
                var cfg = new FormConfiguration()
                {
                    LayoutCommand = "SELFAPPLICANTAPPLICATIONFORM",
                    Unstyled = true,
                    NoBreadcrumbs = true,
                    NoPolling = true,
                    DataFields = new List<string>()
                    {
                        "LeadInquiryTemplateID", "LeadID","MetaDataGroupID", "ProgramID", "SuperTermID", "Firstname", "Lastname", "Gender", "DateOfBirth",
                        "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "MetaDatas", "EmailAddress",
                        "PhoneNumber"
                    },
                    FocusPropertyName = "Firstname",
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("IntroductionTemplate", true),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Application"),
                            LabelWidth = 100,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("Firstname").WithLabel(LabelConfiguration.TextOnly("Your First Name")),
                                    FieldConfiguration.Auto("Lastname").WithLabel(LabelConfiguration.TextOnly("Your Last Name"))
                                })
                                .WithLabelWidth(70),

                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.RadioGroup("Gender", null, new RadioGroupConfiguration() { Items = new GenderPickList().GetItems(null) }),
                                    FieldConfiguration.Auto("DateOfBirth").WithRequired(OnlineInquiryRequireDateOfBirth.GetValue())
                                })
                                .WithLabelWidth(70),

                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("SuperTermID"),
                                    FieldConfiguration.Auto("ProgramID")
                                }),

                                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Fields.Horizontal()
                                {
                                    FieldConfiguration.Auto("HeardAboutID"),
                                    FieldConfiguration.Auto("HeardAboutOther")
                                })
                            }
                        },

                        SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLYNOEMPTY")
                            .WithMap("LeadID","ParentID")
                            .WithPropertyName("MetaDatas")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "MetaDataGroupID",
                                Type = DataAwareChangeTypeEnum.ChangedFrom
                            }),

                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Contact Information"),
                            Collapsible = false,
                            LabelWidth = 100,
                            Items = secondaryItems
                        },

                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<strong>Note:</strong> Please only click the Submit button once, it may take a moment.")
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper"),

                       ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Button("SubmitSelfApplicantApplication").WithLabel(LabelConfiguration.TextAndIcon("Submit Inquiry", "tw-icon-save"))
                        })
                        .WithCssClass("tw-submit-inquiry-button-wrapper")
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                             Trigger = new ReactionTriggerConfiguration("ProgramID","SuperTermID"),
                             ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Cacl",(p)=>
                             {
                                 Guid? pid = p.GetValueOr<Guid?>("ProgramID",null);
                                 Guid? stid = p.GetValueOr<Guid?>("SuperTermID",null);

                                 if(!pid.HasValue || !stid.HasValue)
                                     return new { MetaDataGroupID = "" };

                                 var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(stid.Value,pid.Value,false);

                                 // Unlike the other reactions this one reads
                                 // ApplicationMetaDataGroupID, so the subview shows the
                                 // application question set rather than the inquiry one; a missing
                                 // group clears the field.
                                 if(config != null && config.ApplicationMetaDataGroupID.HasValue)
                                 {
                                     return new { MetaDataGroupID = config.ApplicationMetaDataGroupID };
                                 }

                                 return new { MetaDataGroupID = "" };
                             })
                        }
                    }
                };

                return cfg;
            }
        }

    }
}
