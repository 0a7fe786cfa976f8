/*
 * Declares the stored fields of a lead record and the data access built on them. Each property's
 * attributes set its label, whether it is required, its default for new records, its length limit,
 * its picklist and its foreign-key display column. The partial Lead class wraps tw_Lead rows and
 * opens PlatformDataContext instances through NewDataContext. Filter counting and the nested App
 * queries each open such a context and run search_query plus QueryModifier.Apply inside it. App
 * also offers lookups by admission or class-of, which add a column filter and call Search, and
 * factories that preset one of those keys.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web;
using JalmeVo.Common;

namespace Galsanex.Platform.Application

{
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, ITitleExpression<tw_Lead>
    {
		/// <summary>
		/// Primary key that gets a new Guid when a record is created; it is hidden and disabled, so
		/// users never edit it.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid LeadID { get; set; }

		/// <summary>
		/// Required link to SuperTerm, shown through its Title under the column name
		/// "SuperTermTitle" with the label "Academic Year".
		/// </summary>
		[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Single)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(SuperTerm), nameof(SuperTerm.Title), "SuperTermTitle", "Academic Year")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Academic Year")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid SuperTermID { get; set; }


		/// <summary>
		/// DynamicPropertyName ties this picklist to the SuperTermID property by its string name,
		/// so renaming that property means updating this string too.
		/// </summary>
		[PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.Single, DynamicPropertyName = "SuperTermID")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Program), nameof(Galsanex.Platform.Application.Program.Title), "ProgramTitle", "Program")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ProgramID { get; set; }

		/// <summary>
		/// Kept as a string of at most 50 characters rather than a DateTime; new records default to
		/// the current time.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Date Of Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue(NewValue.SpecialValue.Now)]
		[ManagedDate]
		public string DateOfLead { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Firstname")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Firstname { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Lastname")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Lastname { get; set; }

		[NiceName("Html Note")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsHtmlEditor]
		[NewValue("")]
		public string HtmlNote { get; set; }

		/// <summary>
		/// Required flag that defaults to false; it is shown as Yes, No or unknown.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Name Not Known")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool NameNotKnown { get; set; }

		[NiceName("Gender")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(20)]
		[NewValue("")]
		[GenderPickList]
		public string Gender { get; set; }

		[NiceName("Date Of Birth")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public string DateOfBirth { get; set; }

		/// <summary>
		/// DisableFinder is set on this picklist, and on the LeadSource one, but on no other
		/// picklist in this class.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadFamilyTypePickList), DisableFinder = true, Mode = PicklistMode.Single)]
		[NiceName("Family Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string FamilyType { get; set; }

		[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Single)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Term), nameof(Term.Title), "StartingTermTitle", "Starting Term")]
		[NiceName("Starting Term")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? StartingTermID { get; set; }

		[NiceName("SEVIS", "This option is used for schools that have exchange students that are part of SEVIS (Student and Exchange Visitor Information System). When used for leads this allows the user to filter for anyone that is using this option. This does not change how the lead is handled, rather it is just a way to label and filter for leads.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsSEVIS { get; set; }

		[NiceName("Is Reenrollment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsReenrollment { get; set; }

		/// <summary>
		/// Points back to another Lead record through the lead picklist. Unlike the other Guid
		/// links, it has no ForeignKey attribute, so no title column is declared for it.
		/// </summary>
		[PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Single)]
		[NiceName("Reenrollment From Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? ReenrollmentFromLeadID { get; set; }

		/// <summary>
		/// The text lead source. It carries the same "Lead Source" label as LeadSourceID below,
		/// which has no picklist or foreign key.
		/// </summary>
		[NiceName("Lead Source")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(LeadSourcePickList), DisableFinder = true, Mode = PicklistMode.Single)]
		public string LeadSource { get; set; }

		[NiceName("Lead Source")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? LeadSourceID { get; set; }

		[PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.Single)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(HeardAbout), nameof(HeardAbout.Title), "HeardAboutTitle", "Heard About")]
		[NiceName("Heard About")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? HeardAboutID { get; set; }

		[NiceName("Heard About Other")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(200)]
		[NewValue("")]
		public string HeardAboutOther { get; set; }

		[NiceName("Heard About Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		[ManagedDate]
		public string HeardAboutDate { get; set; }

		[PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Single)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ClassOf), nameof(ClassOf.Title), "ClassOfTitle", "Class Of")]
		[NiceName("Class Of")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? ClassOfID { get; set; }

		[PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.Single)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Student), nameof(Student.StudentIdentification), "StudentTitle", "Student")]
		[NiceName("Student")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? StudentID { get; set; }

		/// <summary>
		/// The admission picklist is keyed by the StudentID property through DynamicPropertyName.
		/// Its foreign-key display uses Admission.AdmittedDate rather than a title.
		/// </summary>
		[PicklistField(PicklistName = typeof(Admission.AdmissionPickList), Mode = PicklistMode.Single, DynamicPropertyName = "StudentID")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Admission), nameof(Admission.AdmittedDate), "AdmissionTitle", "Admission")]
		[NiceName("Admission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? AdmissionID { get; set; }

		/// <summary>
		/// Required, and defaults to false like the other flags.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Is Self Applicant", "This option is designed for leads who are self-applicants. Self-applicants are their own legal guardians and so are treated a little differently when they are admitted and enrolled into the school. When a lead <strong>is not</strong> a self-applicant, a distinct person record is generated for the guardian(s) the moment the lead is first created and then, later, a separate and distinct person record is also generated for the lead (e.g., the child student) when the lead is admitted into the school (a total of 2 person records, one for the guardian, one for the lead). When a lead <strong>is</strong> a self-applicant, a single person record is generated for the applicant either at the time the lead is first created (if the applicant lists him or herself as their own guardian) OR at the time the lead is admitted into the school (if the applicant did not list him or herself as their own guardian). In short, the guardian/related people section of leads is used differently for self-applicants: it is used to store address and contact information for the applicant and to create a person record for the applicant.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsSelfApplicant { get; set; }


        /// <summary>
        /// Audit timestamp that defaults to now when a record is created; it is disabled, so users
        /// never set it in the editor.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }

		[NiceName("Middle Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string MiddleName { get; set; }

		[NiceName("Student Identification")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string StudentIdentification { get; set; }
		[NiceName("Government Identification", "Please note that this field is not encrypted so we do not recommend storing any information that is highly sensitive. You may, however, obfuscate this field so that the data stored in the field cannot be viewed unless the field is clicked. To obfuscate this field, go to System > Client Settings and click on the 'Persons and Roles' tab. Then check the box for 'Obfuscate Student GovernmentID in Admin.'")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string GovernmentIdentification { get; set; }

		[NiceName("Tracking Data")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]
		public string TrackingData { get; set; }

		/// <summary>
		/// Parameterless constructor, also used by NewDataContext just to reach GetDataContext.
		/// </summary>
		public Lead() : base() { }
        /// <summary>
        /// Builds the Lead around an existing tw_Lead row handed to the base class.
        /// </summary>
        public Lead(tw_Lead obj) : base(obj) {}

        /// <summary>
        /// Returns a new context on each call, so the caller owns it and must dispose it.
        /// CommandTimeout is in seconds, so 36000 allows each command up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Creates a throwaway Lead only to reuse the GetDataContext override. The as-cast yields
        /// null if that override ever returns a different context type.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Lead().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Kept as an expression tree so the query provider can translate it into the query. For
        /// example, Firstname "Ann" and Lastname "Lee" give "Ann Lee"; empty names still leave the
        /// single space.
        /// </summary>
        Expression<Func<tw_Lead, string>> ITitleExpression<tw_Lead>.GetTitleExpression(DataContext ctx)
        {
            return l => l.Firstname + " " + l.Lastname;
        }

        public override Type GetEditorViewType()
        {
			return typeof(Galsanex.Platform.Application.Views.LeadView);
        }

        /// <summary>
        /// The same Guid is placed in FilterID whether it names a filter or a filter condition. The
        /// base search query then gets that modifier applied and its rows counted.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier()
            {
                FilterID = FilterIDOrFilterConditionID
            };

            // Count() runs the query inside the using block, because the context is disposed when
            // the block ends.
            using (var db = NewDataContext)
            {
                var query = App.search_query(db, modifier);

                var count = query.Apply(db, modifier).Count();

                return count;
            }
        }

        public override int GetSystemClassId()
        {
			return 6000;
        }

        public override string SecurableName
        {
            get { return "Lead"; }
        }

        public new partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
        {
			/// <summary>
			/// Returns leads with no LeadJoinPerson row for the given person. The subquery of
			/// linked LeadIDs is built on the same context, so it becomes part of one query.
			/// </summary>
			public static PagedResult<Lead.Full> GetNotInPerson(System.Guid PersonID, QueryModifier modifier = null) 
			{
				using (var db = Lead.NewDataContext)
				{
					var joins = LeadJoinPerson.App.table(db);

					var query = search_query(db, modifier)
						.Where(a => !joins.Where(b => b.PersonID == PersonID).Select(b => b.LeadID).Contains(a.LeadID));

					// Apply runs the query and pages it before the using block disposes the
					// context.
					return query.Apply(db, modifier);
				}
			}
			
			/// <summary>
			/// Filters leads by admission. A modifier passed in by the caller is changed, because
			/// the column filter is added to it directly.
			/// </summary>
			public static PagedResult<Lead.Full> GetByAdmissionID(System.Guid AdmissionID, QueryModifier modifier = null)
			{
				if ( modifier == null )
				{
					modifier = new QueryModifier();
				}
			
				// The Guid goes in as its string form together with a type name, which is the form
				// ColumnFilter takes here.
				modifier.AddColumnFilter(new ColumnFilter("AdmissionID", "System.Guid", AdmissionID.ToString()));

				return App.Search(modifier);
			}
			
			/// <summary>
			/// Creates a new lead with AdmissionID preset through the same parameter-dictionary
			/// path that App.New uses for defaults.
			/// </summary>
			public static Lead NewWithAdmissionID(System.Guid AdmissionID)
			{
				var ret = App.New(new ParameterDictionary()
					.AddTo("AdmissionID", AdmissionID));
					
				return ret;				
			}			
			/// <summary>
			/// Same pattern as GetByAdmissionID but filters on ClassOfID. A caller's modifier keeps
			/// the added filter after the call.
			/// </summary>
			public static PagedResult<Lead.Full> GetByClassOfID(System.Guid ClassOfID, QueryModifier modifier = null)
			{
				if ( modifier == null )
				{
					modifier = new QueryModifier();
				}
			
				modifier.AddColumnFilter(new ColumnFilter("ClassOfID", "System.Guid", ClassOfID.ToString()));

				return App.Search(modifier);
			}
			
			/// <summary>
			/// Creates a new lead with only ClassOfID preset.
			/// </summary>
			public static Lead NewWithClassOfID(System.Guid ClassOfID)
			{
				var ret = App.New(new ParameterDictionary()
					.AddTo("ClassOfID", ClassOfID));
					
				return ret;				
			}						
        }
    }
}
