/*
 * Declares the data fields of the lead editing view and arranges the form shown when a new lead is
 * created. The attributes on each property mark it as a data field and set its display name,
 * defaults, length limits, picklist source and foreign-key title column. AdjustNewForm takes the
 * layout passed in and replaces its focus field, rows of fields, two subviews and one reaction.
 * The reaction looks up a custom form group whenever the academic year or program changes. The
 * custom-form subview watches the same MetaDataGroupID property that the reaction returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{

    public partial class LeadView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Galsanex.Platform.Application.Data.tw_Lead, System.Guid>
    {

        /// <summary>
        /// Overwrites the layout's Items and Reactions outright rather than appending, so anything
        /// the caller put in those lists is dropped; the same instance is returned.
        /// </summary>
        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustNewForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
        {
            // The string must match a property name below; Firstname is the second row's first
            // field.
            layout.FocusPropertyName = "Firstname";
            // Each Horizontal container is one row at Anchor95 size, and fields are listed left to
            // right. In the first row the Flex weights 6, 3 and 3 sum to 12, so DateOfLead gets
            // the largest share. The Gender radio items are rebuilt from GenderPickList each time
            // this method runs.
            layout.Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
            {
                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("DateOfLead").Flex(6),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("IsSEVIS").Flex(3),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("IsSelfApplicant").Flex(3)
                }),

                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Firstname"),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Lastname"),
                }),
                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.DatePicker("DateOfBirth","Date of Birth", new DatePickerConfiguration()
                    {
                        
                    }),
                    Galsanex.Common.Admin.Views.FieldConfiguration.RadioGroup("Gender", "Gender", new RadioGroupConfiguration()
                    {
                        Items = new GenderPickList().GetItems(null)
                    })
                }),



                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("SuperTermID").WithQuickTip("If the academic year you are looking for is not showing up in this field, then that means it has not been set up yet. Instructions for setting up a new academic year may be found by going to the People table (People > People Records) and clicking on the Help button. WARNING: If someone else at the school typically handles the setup of new academic years, we highly recommend contacting them for assistance before embarking on this yourself."),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("ProgramID").WithQuickTip("You must select an academic year first before any programs will be listed here. If, even after selecting a new academic year, you are still unable to see the program you would like to select, then that means the program has not been set up correctly for the selected academic year yet. Contact the super admin at your school for assistance on resolving this. If further assistance is needed after that, please contact support@helpdesk.example."),
                }),
                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Picklist("HeardAboutID").Flex(5).WithQuickTip("This field is for marketing purposes. You may use this field in the future to query for the most effective ways that prospects have heard about your institution."),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("HeardAboutOther").Flex(5),
                }),
                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("LeadSource").WithQuickTip("This field is used to identify how the lead was created. All leads created from the public inquiry form will have a lead source that reflects this fact. When you or a staff member fills out the Quick Add Lead form, you may select an existing option from this dropdown. Some schools prefer to have just two options, one to identify those leads that came from the public inquiry form and one to identify those that came from the internal Quick Add Lead form. Other schools prefer to have more options. If you wish to add a new option, just type it into the field. The next time you or one of your staff members uses the Quick Add Lead form to create a new lead, your new option will be available as well. Keep in mind, these additional options are only available from the Quick Add Lead form so all inquiries from the public inquiry form will continue to have one and only one source but leads created from the Quick Add Lead form may have as many options as you choose."),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("FamilyType").WithQuickTip("Used for internal purposes and for querying. This field is optional. Use it (or not) as you see fit. You may add new values to this dropdown by simply typing them in."),
                }),
                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                {
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("StudentIdentification").WithQuickTip("If you wish to manually create student ID numbers, you may type it in here now. JalmeVo can automate this instead if you choose. If you have more questions about this process, please contact us by emailing support@helpdesk.example. Do NOT put social security numbers in here. This field is not encrypted and may potentially appear in the teacher portal."),
                    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("GovernmentIdentification").WithQuickTip("This is a secondary type of ID you may use. Some countries require a government ID for all students, this field is here to serve that need. However, we advise not storing US social security numbers here because this field is not encrypted. However, this field is only available in the JalmeVo admin, so it is a little more secure than the Student Identification field.")
                }),
                Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("Lead Internal Custom Form", typeof(MetaDataGroupDynamicForm),"GRID").WithMap(new [] { "LeadID", "ParentID"}).WithPropertyName("MetaDatas").WithSize(SizeConfiguration.Anchor95).WithDataAwareness(new DataAwareChangeConfiguration()
                {
                    PropertyName = "MetaDataGroupID",
                    Type = DataAwareChangeTypeEnum.Merge
                }),
                Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("Add related people", typeof(LeadJoinPersonView.NiceView), "QUICKADD")
                            .WithMap(new Galsanex.Common.Lib.ParameterMap()
                            {
                                {"LeadID", "ParentID"},
                                {"SystemClassID", "ParentSystemClassID"}
                            }).WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95).WithPropertyName("RelatedPersons"),

            };

            // One reaction recomputes MetaDataGroupID. The custom-form subview above is configured
            // to Merge on changes to that property, which ties the two together.
            layout.Reactions = new List<ReactionConfiguration>()
            {
                new ReactionConfiguration()
                {
                    // Fires when either ProgramID or SuperTermID changes, since the lookup needs
                    // both.
                    Trigger = new ReactionTriggerConfiguration("ProgramID", "SuperTermID"),
                    ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Cacl", (p) => {
                        // Both IDs are read as nullable Guids with null as the fallback, so a
                        // missing or empty value comes through as null instead of throwing.
                        var programID = p.GetValueOr<Guid?>("ProgramID", null);
                        var superTermID = p.GetValueOr<Guid?>("SuperTermID", null);
                        // Without both an academic year and a program there is nothing to look up.
                        // An empty MetaDataGroupID is returned so any previously chosen group is
                        // cleared.
                        if (!programID.HasValue || !superTermID.HasValue)
                            return new { MetaDataGroupID = "" }; // bad values
                        // Read under the key "IsReenrollmentLead", defaulting to false when the
                        // posted values lack it. It is the third part of the lookup key.
                        var isReenrollmentLead = p.GetValueOr<bool>("IsReenrollmentLead", false);
                        // Finds the enrollment configuration for this academic year, program and
                        // reenrollment flag. For example, year A, program B and false can give a
                        // different form group than A, B and true.
                        var item = LeadEnrollmentConfigurationJoinProgram.App.GetFor(superTermID.Value, programID.Value, isReenrollmentLead);
                        // A configuration row can exist without a lead form group, so both a
                        // non-null row and a set LeadMetaDataGroupID are needed to return a value.
                        if (item != null && item.LeadMetaDataGroupID.HasValue)
                        {
                            return new { MetaDataGroupID = item.LeadMetaDataGroupID };
                        }

                        // Same empty result as for missing inputs, so the caller cannot tell "no
                        // inputs" from "no configured group".
                        return new { MetaDataGroupID = "" }; // failed to find a match
                    })
                }
            };
            // The caller gets back the same object it passed in, now mutated.
            return layout;
        }


        /// <summary>
        /// Exposed as a data field so the related-people subview can map it to ParentSystemClassID.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        public int SystemClassID
        {
            // Computed on every read by creating a new Lead and asking for its class id, so the
            // value never depends on stored data.
            get { return (new Lead()).GetSystemClassId(); }
            // Writes are ignored, so binding a posted value never changes the computed class id.
            set { }
        }
        /// <summary>
        /// The key gets a fresh Guid for new records and is hidden and disabled, so users never
        /// type it. LeadID is also mapped to ParentID for both subviews in the new form.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired,
        NiceName("Lead"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Hidden, Galsanex.Common.Admin.Views.Disabled]
        public virtual System.Guid LeadID { get; set; }


        /// <summary>
        /// Required academic year. The ForeignKey names SuperTerm.Title and SuperTermTitle as the
        /// column and property that carry the readable title. ProgramID's picklist depends on this
        /// value.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.DynamicPostback),
        ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year"), 
        IsRequired, NiceName("Academic Year"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid SuperTermID { get; set; }

        /// <summary>
        /// Title companion for SuperTermID, named in its ForeignKey; it is the searchable text form
        /// of the academic year.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Academic Year")]
        public string SuperTermTitle { get; set; }


        /// <summary>
        /// DynamicPropertyName ties the program list to SuperTermID, so the choices depend on the
        /// selected academic year. This matches the quick tip that programs appear only after a
        /// year is chosen.
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.DynamicPostback, DynamicPropertyName = "SuperTermID"),
        ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program"), 
        IsRequired, NiceName("Program"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid ProgramID { get; set; }

        /// <summary>
        /// Title companion for ProgramID, drawn from Program.Title per its ForeignKey.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Program")]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// The lead date is held as a string of up to 50 characters, not a DateTime. It defaults to
        /// the current time for new records and is marked ManagedDate.
        /// </summary>
        [IsRequired, NiceName("Date Of Lead"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, 
        StringLength(50), NewValue(NewValue.SpecialValue.Now), ManagedDate]
        public virtual string DateOfLead { get; set; }

        /// <summary>
        /// Required, but its new value is an empty string, so the user must supply it. The new form
        /// focuses this field first.
        /// </summary>
        [IsRequired, NiceName("Firstname"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, 
        StringLength(100), NewValue("")]
        public virtual string Firstname { get; set; }

        [IsRequired, NiceName("Lastname"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, 
        StringLength(100), NewValue("")]
        public virtual string Lastname { get; set; }

        /// <summary>
        /// Rich text note edited with the HTML editor. It is searchable but not sortable and is not
        /// placed in the new-form layout.
        /// </summary>
        [NiceName("Html Note"), Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Searchable, IsHtmlEditor, NewValue("")]
        public virtual string HtmlNote { get; set; }

        /// <summary>
        /// Required boolean that defaults to false; it is shown as Yes or No.
        /// </summary>
        [IsRequired, NiceName("Name Not Known"), Galsanex.Common.Admin.Views.Sortable, 
        Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No"), NewValue(false)]
        public virtual bool NameNotKnown { get; set; }

        /// <summary>
        /// Up to 20 characters. The same GenderPickList supplies the radio items in the new form.
        /// </summary>
        [NiceName("Gender"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Searchable, StringLength(20), NewValue(""), GenderPickList]
        public virtual string Gender { get; set; }

        /// <summary>
        /// A string date like DateOfLead, but it starts empty instead of at the current time, since
        /// a birth date has no sensible default.
        /// </summary>
        [NiceName("Date Of Birth"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Searchable, StringLength(50), NewValue(""), ManagedDate]
        public virtual string DateOfBirth { get; set; }

        /// <summary>
        /// The finder is disabled on this picklist. The quick tip in the new form says users may
        /// type new values, so any string up to 50 characters can be stored.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadFamilyTypePickList), DisableFinder = true, Mode = PicklistMode.DynamicPostback), NiceName("Family Type"),
        Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Searchable, StringLength(50), NewValue("")]
        public virtual string FamilyType { get; set; }



        /// <summary>
        /// Optional starting term. Unlike ProgramID, its picklist has no DynamicPropertyName, so it
        /// is not narrowed by the academic year.
        /// </summary>
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.DynamicPostback),
        ForeignKey(typeof(Term), "Title", "StartingTermTitle", "Starting Term"), 
        NiceName("Starting Term"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? StartingTermID { get; set; }

        /// <summary>
        /// Title companion for StartingTermID, from Term.Title.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Starting Term")]
        public string StartingTermTitle { get; set; }

        /// <summary>
        /// A label used only for filtering, as its help text states. It defaults to false and sits
        /// in the first row of the new form.
        /// </summary>
        [NiceName("SEVIS", "This option is used for schools that have exchange students that are part of SEVIS (Student and Exchange Visitor Information System). When used for leads this allows the user to filter for anyone that is using this option. This does not change how the lead is handled, rather it is just a way to label and filter for leads."), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No"), NewValue(false)]
        public virtual bool IsSEVIS { get; set; }

        /// <summary>
        /// Defaults to false and is not on the new form. The reaction reads a differently named
        /// key, IsReenrollmentLead, not this property.
        /// </summary>
        [NiceName("Is Reenrollment"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No"), NewValue(false)]
        public virtual bool IsReenrollment { get; set; }



        /// <summary>
        /// Optional link to another lead, chosen from the lead picklist; no ForeignKey or title
        /// companion is declared for it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.DynamicPostback),
        NiceName("Reenrollment From Lead"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? ReenrollmentFromLeadID { get; set; }



        /// <summary>
        /// Free-text source of up to 255 characters, chosen from a picklist with the finder
        /// disabled. This string, not LeadSourceID, is the one placed on the new form.
        /// </summary>
        [NiceName("Lead Source"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, StringLength(255), NewValue(""), PicklistField(PicklistName = typeof(LeadSourcePickList), DisableFinder = true, Mode = PicklistMode.DynamicPostback)]
        public virtual string LeadSource { get; set; }


        /// <summary>
        /// Shares the display name "Lead Source" with the string field above, but it is a nullable
        /// Guid with no picklist or foreign key attached.
        /// </summary>
        [NiceName("Lead Source"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? LeadSourceID { get; set; }


        /// <summary>
        /// Optional; it appears on the new form as a picklist next to HeardAboutOther.
        /// </summary>
        [PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.DynamicPostback),
        ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "Heard About"),
        NiceName("Heard About"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? HeardAboutID { get; set; }

        /// <summary>
        /// Title companion for HeardAboutID, from HeardAbout.Title.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Heard About")]
        public string HeardAboutTitle { get; set; }


        /// <summary>
        /// Free text up to 200 characters beside the Heard About picklist in the new form.
        /// </summary>
        [NiceName("Heard About Other"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, StringLength(200), NewValue("")]
        public virtual string HeardAboutOther { get; set; }

        /// <summary>
        /// A managed string date shown as date only; it has no NewValue default, unlike DateOfLead.
        /// </summary>
        [NiceName("Heard About Date"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.NiceDateOnly), ManagedDate]
        public virtual string HeardAboutDate { get; set; }




        /// <summary>
        /// Optional graduating-class link with ClassOfTitle as its title companion.
        /// </summary>
        [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.DynamicPostback),
        ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of"),
        NiceName("Class Of"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? ClassOfID { get; set; }

        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Class Of")]
        public string ClassOfTitle { get; set; }


        /// <summary>
        /// The ForeignKey uses Student.StudentIdentification, not a name, as the readable value
        /// held in StudentTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.DynamicPostback),
        ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student"),
        NiceName("Student"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? StudentID { get; set; }

        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Student")]
        public string StudentTitle { get; set; }

        /// <summary>
        /// DynamicPropertyName makes the admission choices depend on StudentID. The title companion
        /// shows the admitted date.
        /// </summary>
        [PicklistField(PicklistName = typeof(Admission.AdmissionPickList), Mode = PicklistMode.DynamicPostback, DynamicPropertyName = "StudentID"),
        ForeignKey(typeof(Admission), "AdmittedDate", "AdmissionTitle", "Admission"),
        NiceName("Admission"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Guid? AdmissionID { get; set; }

        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.Sortable, Searchable, NiceName("Admission")]
        public string AdmissionTitle { get; set; }



        /// <summary>
        /// Required and defaulting to false. Its help text describes how person records differ for
        /// self-applicants, and it sits in the first row of the new form.
        /// </summary>
        [IsRequired, NiceName("Is Self Applicant", "This option is designed for leads who are self-applicants. Self-applicants are their own legal guardians and so are treated a little differently when they are admitted and enrolled into the school. When a lead <strong>is not</strong> a self-applicant, a distinct person record is generated for the guardian(s) the moment the lead is first created and then, later, a separate and distinct person record is also generated for the lead (e.g., the child student) when the lead is admitted into the school (a total of 2 person records, one for the guardian, one for the lead). When a lead <strong>is</strong> a self-applicant, a single person record is generated for the applicant either at the time the lead is first created (if the applicant lists him or herself as their own guardian) OR at the time the lead is admitted into the school (if the applicant did not list him or herself as their own guardian). In short, the guardian/related people section of leads is used differently for self-applicants: it is used to store address and contact information for the applicant and to create a person record for the applicant."), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No"), NewValue(false)]
        public virtual bool IsSelfApplicant { get; set; }



        /// <summary>
        /// Set to the current time for new records and disabled so the user cannot edit it.
        /// </summary>
        [IsRequired, NiceName("Created"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled; no default is declared here, so nothing in this view fills it.
        /// </summary>
        [NiceName("Created By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, it defaults to now for new records and is disabled in the form.
        /// </summary>
        [IsRequired, NiceName("Modified"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled with no declared default, mirroring CreatedBy.
        /// </summary>
        [NiceName("Modified By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Optional, up to 50 characters and empty by default. It is not placed in the new-form
        /// layout, which shows only first and last name.
        /// </summary>
        [NiceName("Middle Name"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, 
        Galsanex.Common.Admin.Views.Searchable, StringLength(50), NewValue("")]
        public virtual string MiddleName { get; set; }

    }
}
