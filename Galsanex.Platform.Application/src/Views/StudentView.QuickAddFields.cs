/*
 * Configures the student admin view: its grid, its edit and new forms, variants used when a
 * student is shown for one person, and a QuickAdd field set for creating a student with admission,
 * deferral and up to two parents in one form. Edit-form settings are built from the new-form
 * settings: EditFormFields starts from the new-form items and appends a tab of related subviews,
 * and EditFormAdditionalDataFields extends NewFormAdditionalDataFields with audit and title
 * fields. The person variants pass the base EditForm and Delete configurations through
 * RunAdjustment and then change the command and the items. QuickAdd is a nested ViewConfiguration
 * whose properties carry attributes for the form framework; several of them have fixed getters and
 * ignore assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, tw_Student, Guid>
	{
        /// <summary>
        /// Edit layout for use under a person. It starts from EditForm passed through
        /// RunAdjustment, gives the result its own layout command, and removes the PersonID item,
        /// so this form offers no person picker. Each read builds the configuration again.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                LayoutConfiguration ret = RunAdjustment(EditForm);
                // The command string is what tells this layout apart from the plain edit form,
                // which is otherwise the same apart from the removed item.
                ret.LayoutCommand = "EDITFORPERSONFORM";
                ret.Items.RemoveBy("PersonID");

                // Runs after the removal, so the first-focus marking works on the reduced item
                // list and not on the list that still held PersonID.
                MarkFirstFocusField(ret.Items);

                return ret;
            }
        }

        /// <summary>
        /// Delete action for use under a person: the adjusted Delete configuration with its own
        /// command and the button label changed to "Remove". The label is changed on the object
        /// that RunAdjustment returned.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var ret = RunAdjustment(Delete);
                ret.Command = "DELETEFORPERSON";
                ret.Label.Text = "Remove";
                return ret;
            }
        }

        /// <summary>
        /// A new column list is built on each read. StudentID and PersonID are listed with 0 where
        /// the two visible text columns get 120, so the grid still carries both ID values alongside
        /// PersonTitle and StudentIdentification.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList()
        {
            { "StudentID", 0 },
            { "PersonTitle", 120 },
            { "PersonID", 0 },
            { "StudentIdentification", 120 },
            
        };

        public override string GridLabelText => "Students";

        /// <summary>
        /// Sorts ascending on PersonTitle, which is also one of the grid columns, so the first load
        /// is ordered by the person title shown in the grid.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "PersonTitle", Direction = SortDirection.Asc };

        public override string EditFormTitle => "Edit Student";

        /// <summary>
        /// Edit-form fields. It uses OverrideNewFormItems when that is not null, otherwise the
        /// result of AdjustNewFormItems applied to a fresh NewFormFields list, and then appends one
        /// tab of subviews for the student's related records. Every read appends that tab to
        /// whichever list was chosen, so the edit form shows the new-form fields followed by the
        /// tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab is sized by Anchor95AndHeight(400). The first four subviews receive a
                // WithMap array that names StudentID and SystemClassID alongside the subview's
                // attendee or parent fields. The next eight only pass the FORSTUDENT command.
                // GetModifiableTab("StudentID") closes the list.
                ret.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400),  Items = 
                    new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Attendance", typeof(AttendanceView), "FORATTENDEE").WithMap(
                            new string[] { "StudentID", "AttendeeID", "SystemClassID", "AttendeeSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Punishments", typeof(PunishmentView), "FORPARENT").WithMap(
                            new string[] { "StudentID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap(
                            new string[] { "StudentID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap(
                            new string[] { "StudentID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Alumni", typeof(AlumnusView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Attrition Status Joins", typeof(AttritionStatusJoinView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("College Admission Exams", typeof(CollegeAdmissionExamView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Feedback Providers", typeof(FeedbackProviderView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Outside Super Terms", typeof(OutsideSuperTermView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Inquiries", typeof(InquiryView), "FORSTUDENT"),
                        SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView), "FORSTUDENT"),
                        GetModifiableTab("StudentID")
                    }
                });
                // Returns the same list that was read or built at the start, with the tab now
                // added at its end.
                return ret;
            }
        }

        /// <summary>
        /// Extra data fields for the edit form: the new-form names plus seven audit and title
        /// names, in the order listed below. Each name is added only if absent, so a name already
        /// present in the new-form list is never repeated. Example: the three new-form names
        /// StudentID, ParentView and SystemClassID give ten entries, those three followed by
        /// Created through MetaDataGroupTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// The source array is only read. ToList makes a separate list, so the appends
				// below never change the array that NewFormAdditionalDataFields returned.
				var ret = NewFormAdditionalDataFields;
                var retL = ret.ToList();
                // The Contains checks keep the result free of duplicates even when an override of
                // NewFormAdditionalDataFields already includes some of these names.
                if (!retL.Contains("Created")) retL.Add("Created");
                if (!retL.Contains("CreatedBy")) retL.Add("CreatedBy");
                if (!retL.Contains("Modified")) retL.Add("Modified");
                if (!retL.Contains("ModifiedBy")) retL.Add("ModifiedBy");
                if (!retL.Contains("PersonTitle")) retL.Add("PersonTitle");
                if (!retL.Contains("ApplicationRoleTypeTitle")) retL.Add("ApplicationRoleTypeTitle");
                if (!retL.Contains("MetaDataGroupTitle")) retL.Add("MetaDataGroupTitle");
				// ret now points at a new array built from the list. The array first read into it
				// stays unchanged.
				ret = retL.ToArray();
				return ret;
			}
		}

		public override string NewFormTitle => "Add Student";

		/// <summary>
		/// Fields on the add form, each resolved by FieldConfiguration.Auto from its name. A new
		/// list is returned on every read, so items that EditFormFields appends do not build up
		/// here across reads.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto("PersonID"),
            FieldConfiguration.Auto("StudentIdentification"),
            FieldConfiguration.Auto("GovernmentIdentification"),
            FieldConfiguration.Auto("ApplicationRoleTypeID"),
            FieldConfiguration.Auto("MetaDataGroupID"),
        };

		/// <summary>
		/// Data fields the new form carries beyond its visible items. EditFormAdditionalDataFields
		/// extends this set, so a name added here also reaches the edit form.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[] { "StudentID", "ParentView", "SystemClassID" };

        public partial class QuickAdd : Common.Admin.Views.ViewConfiguration
        {
            /// <summary>
            /// QuickAdd collects in one form a new student, the admission and deferral choices, and
            /// up to two parents. Only the attributes on each property drive the form. StudentID is
            /// a plain DataField with no display name.
            /// </summary>
            [Common.Admin.Views.DataField()]
            public Guid StudentID { get; set; }

            /// <summary>
            /// First name and last name are the only student name fields marked Required. The
            /// middle name is optional.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("First Name"), Common.Admin.Views.Required]
            public string StudentFirstName { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Government Identification")]
            public string GovernmentIdentification { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Middle Name")]
            public string StudentMiddleName { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Last Name"), Common.Admin.Views.Required]
            public string StudentLastName { get; set; }

            /// <summary>
            /// Gender is picked from GenderPickList and not typed. The parent gender fields below
            /// use the same picklist.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Gender"), GenderPickList]
            public string StudentGender { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Date of Birth")]
            public DateTime? StudentDateOfBirth { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Email Address")]
            public string StudentEmailAddress { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Home Phone")]
            public string StudentHomePhone { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Cell Phone")]
            public string StudentCellPhone { get; set; }

            [IsRequired]
            [Common.Admin.Views.NiceName("Address Line 1")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string StudentAddress1 { get; set; }

            [Common.Admin.Views.NiceName("Address Line 2")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string StudentAddress2 { get; set; }

            [IsRequired]
            [Common.Admin.Views.NiceName("City")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string StudentCity { get; set; }

            [Common.Admin.Views.NiceName("Region / State")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string StudentRegion { get; set; }

            [Common.Admin.Views.NiceName("Zip / Postal Code")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(20)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string StudentPostalCode { get; set; }

            [Common.Admin.Views.NiceName("Country")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(10)]
            [Common.Admin.Views.Searchable]
            [NewValue("US"), WorldCountryPickList]
            public virtual string StudentCountryCode
            {
                // Reads the company country and falls back to "US" only when GetValue returns
                // null. An empty string returned by GetValue is passed through unchanged.
                get => CompanyCountry.GetValue() ?? "US";
                // The setter discards its value, so a country picked on the form is never stored
                // here. Reads always give the company country, or "US".
                set { }
            }

            /// <summary>
            /// Dates for admission and deferral are held as strings marked ManagedDate, unlike the
            /// DateTime? birth dates, so this class does no date parsing for them.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Admitted Date"), ManagedDate]
            public string AdmittedDate { get; set; }

            [Common.Admin.Views.DataField()]
            [ManagedDate, Common.Admin.Views.NiceName("Defer Until")]
            public string DeferUntilDate { get; set; }

            /// <summary>
            /// The getter is fixed to true and the setter ignores input. Unchecking the box on the
            /// form therefore never changes what this property reports, even though the long label
            /// describes keeping or clearing the checkbox.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Admit this student?", "This will add an admission record for the student. You may create a student record without admitting the student but it is recommended you do this only when you are not yet sure the student will be actively participating in school (such as by taking courses) at some point. In most other cases, especially when adding a student who has already been admitted and is actively taking courses (or you are certain they will in the future) go ahead and keep this box checked to admit the student., ")]
            public bool DoAdmission { get => true; set { } }

            /// <summary>
            /// Chosen from FutureTermsPickList. DeferProgramID below reads this value to build its
            /// choices.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Future term (and academic year) to enroll student into")]
            [Common.Admin.Views.PicklistField(PicklistName = typeof(FutureTermsPickList))]
            public Guid? DeferTermID { get; set; }

            /// <summary>
            /// The program choices depend on DeferTermID through DynamicPropertyName, so the list
            /// follows the term picked above. Mode Required makes a pick required in this picklist.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Program that student will be enrolled in upon return")]
            [Common.Admin.Views.PicklistField(PicklistName = typeof(DeferProgramsInTermPickList), Mode = Common.Admin.Views.PicklistMode.Required, DynamicPropertyName = "DeferTermID")]
            public Guid? DeferProgramID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Deferral Note")]
            public string DeferredNote { get; set; }

            /// <summary>
            /// Unlike DoAdmission and AlsoEnroll, this flag is an ordinary auto-property, so the
            /// form can set it either way.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Enroll this student in a future term")]
            public bool AlsoFutureEnroll { get; set; }

            /// <summary>
            /// Fixed to true with an ignoring setter, like DoAdmission, so the first-enrollment
            /// choice always reads as checked.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Check this box to make the student's first enrollment the same as the admission term and program selected above")]
            public bool AlsoEnroll { get => true; set { } }

            /// <summary>
            /// Admission program and class year both use picklists in Required mode. The admission
            /// term below uses Term.TermPickList with no mode given.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Admit to Program")]
            [Common.Admin.Views.PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = Common.Admin.Views.PicklistMode.Required)]
            public Guid? AdmittedProgramID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Class Of")]
            [Common.Admin.Views.PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = Common.Admin.Views.PicklistMode.Required)]
            public Guid? ClassOfID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Admit to Term")]
            [Term.TermPickList]
            public Guid? AdmittedTermID { get; set; }

            /// <summary>
            /// A free-text student identifier with no length limit here, separate from the
            /// GovernmentIdentification field.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Student ID")]
            public string StudentIdentification { get; set; }

            /// <summary>
            /// Parent 1 is given as one free string. No splitting or lookup of this value happens
            /// in this class.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Name")]
            public string Parent1NameOrPersonID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Gender"), GenderPickList]
            public string Parent1Gender { get; set; }

            /// <summary>
            /// Carries only a display name, with no picklist attribute, unlike the gender field
            /// just above it.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Relation to Student")]
            public Guid? Parent1RelativeTypeID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Date of Birth")]
            public DateTime? Parent1DateOfBirth { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Email Address")]
            public string Parent1EmailAddress { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Home Phone")]
            public string Parent1HomePhone { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Cell Phone")]
            public string Parent1CellPhone { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Work Phone")]
            public string Parent1WorkPhone { get; set; }


            [IsRequired]
            [Common.Admin.Views.NiceName("Address Line 1")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent1Address1 { get; set; }

            [Common.Admin.Views.NiceName("Address Line 2")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent1Address2 { get; set; }

            [IsRequired]
            [Common.Admin.Views.NiceName("City")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent1City { get; set; }

            [Common.Admin.Views.NiceName("Region / State")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent1Region { get; set; }

            [Common.Admin.Views.NiceName("Zip / Postal Code")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(20)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent1PostalCode { get; set; }

            [Common.Admin.Views.NiceName("Country")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(10)]
            [Common.Admin.Views.Searchable]
            [NewValue("US"), WorldCountryPickList]
            public virtual string Parent1CountryCode
            {
                // Same fixed country as the student: the company country, or "US" when that is
                // null, with assignments ignored.
                get => CompanyCountry.GetValue() ?? "US";
                set { }
            }

            /// <summary>
            /// Parent 2 repeats the Parent 1 field set name for name, including the same picklists
            /// and limits.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Name")]
            public string Parent2NameOrPersonID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Gender"), GenderPickList]
            public string Parent2Gender { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Relation to Student")]
            public Guid? Parent2RelativeTypeID { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Date of Birth")]
            public DateTime? Parent2DateOfBirth { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Email Address")]
            public string Parent2EmailAddress { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Home Phone")]
            public string Parent2HomePhone { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Cell Phone")]
            public string Parent2CellPhone { get; set; }

            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("Work Phone")]
            public string Parent2WorkPhone { get; set; }

            [IsRequired]
            [Common.Admin.Views.NiceName("Address Line 1")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent2Address1 { get; set; }

            [Common.Admin.Views.NiceName("Address Line 2")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent2Address2 { get; set; }

            [IsRequired]
            [Common.Admin.Views.NiceName("City")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent2City { get; set; }

            [Common.Admin.Views.NiceName("Region / State")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(50)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent2Region { get; set; }

            [Common.Admin.Views.NiceName("Zip / Postal Code")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(20)]
            [Common.Admin.Views.Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Parent2PostalCode { get; set; }

            [Common.Admin.Views.NiceName("Country")]
            [Common.Admin.Views.Sortable]
            [Common.Admin.Views.DataField]
            [Common.Admin.Views.DoNotEncode]
            [Common.Lib.Application.StringLength(10)]
            [Common.Admin.Views.Searchable]
            [NewValue("US"), WorldCountryPickList]
            public virtual string Parent2CountryCode
            {
                // Like the other two country properties, this returns the company country or "US"
                // and keeps nothing that is assigned.
                get => CompanyCountry.GetValue() ?? "US";
                set { }
            }

            /// <summary>
            /// A plain auto-property set from the form's checkbox, with no fixed value.
            /// </summary>
            [Common.Admin.Views.DataField()]
            [Common.Admin.Views.NiceName("The Student is a Self-Applicant")]
            public bool SelfApplicant { get; set; }
        }
	}
}
