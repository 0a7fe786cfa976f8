/*
 * Defines the inquiry record and its persisted fields. The field attributes drive the primary key,
 * new-record defaults, required checks, sorting, search, and the pick lists and foreign-key titles
 * used by generated views. Class-level traits add tasks, tags, documents and cascading delete. The
 * class also implements the filter, task, email, title and user-aware interfaces that let shared
 * platform code list, title, count and restrict inquiries. Data access goes through
 * NewDataContext, which calls GetDataContext to open a PlatformDataContext with a long command
 * timeout. GetSystemClassId identifies inquiries as the parent of tasks, workflow states and
 * metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
	[TasksTrait]
	[TagsTrait]
	[DocumentsTrait(typeof(Inquiry.App), "GetDocumentMetaData")]
	[GenerateNiceView]
	[GenerateOrder(
		"InquiryID",
		"MetaDataGroupID",
		"InquiryType",
		"InquiryMethod",
		"InquiryStatus",
		"Firstname",
		"Lastname",
		"Gender",
		"InquiryFor",
		"DateOfInquiry",
		"ParentWorkflowID",
		"HeardAboutID",
        "HeardAboutOther",
		"HeardAboutDate",
		"DateOfBirth",
		"StudentID",
		"UseExistingAdmissionID")]
	[Inquiry.CascadingDelete]
	public partial class Inquiry : GalsanexPlatformObject<Inquiry, tw_Inquiry>, IEmailable, IFilterable, IFilterQualifier, ITaskable, ITitleExpression<tw_Inquiry>, IUserAware<Inquiry.Full>
	{
        #region Properties

        /// <summary>
        /// Generated as a new Guid for new records, and marked hidden and disabled in views.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid InquiryID { get; set; }

        /// <summary>
        /// Chooses the custom form whose questions UpdateWithMetaData validates and
        /// GetQuickViewShape shows. When it is null, GetQuickViewShape falls back to a client
        /// setting.
        /// </summary>
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Strict)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MetaDataGroupID { get; set; }

        /// <summary>
        /// Defaults to now for new records. CreateFromTemplate uses the current UTC time when no
        /// date is given.
        /// </summary>
        [IsRequired]
        [NiceName("Date Of Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        [DoNotConvertDateTime]
        public DateTime DateOfInquiry { get; set; }

        /// <summary>
        /// The pick list allows typing a new category, so values are free text up to 50 characters.
        /// GetUniqueInquiryTypes lists the distinct values in use.
        /// </summary>
        [IsRequired]
        [NiceName("Inquiry Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(InquiryTypePickList), AllowNew = true, Mode = PicklistMode.Strict, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Types")]
        public string InquiryType { get; set; }

        /// <summary>
        /// Required program ID, displayed through InquiryForTitle. The finder maps the chosen
        /// program's ProgramID onto this field.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), JITDisplayPropertyName = "InquiryForTitle", FinderEditMapJSON = "{\"InquiryFor\":\"ProgramID\"}", AllowNew = false, EmptyText = "Select a program from list or create new", Tooltip = "List of Programs", ListWidth = 150)]
        [ForeignKey(typeof(Program), "Title", "InquiryForTitle", "Inquiry For")]
        [IsRequired]
        [NiceName("Program Inquiring About")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid InquiryFor { get; set; }

        /// <summary>
        /// Like InquiryType, this is free text up to 50 characters. CreateFromTemplate takes the
        /// template's method when it is empty.
        /// </summary>
        [IsRequired]
        [NiceName("Source of Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(InquiryMethodPickList), AllowNew = true, Mode = PicklistMode.Strict, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Sources")]
        public string InquiryMethod { get; set; }

        /// <summary>
        /// Starts as "Active"; MarkComplete sets it to "Completed".
        /// </summary>
        [NiceName("Inquiry Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(InquiryStatusPickList), AllowNew = false, EmptyText = "Select an inquiry status from list")]
        [NewValue("Active")]
        public string InquiryStatus { get; set; }

        [IsRequired]
        [NiceName("Firstname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Firstname { get; set; }

        [IsRequired]
        [NiceName("Lastname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Lastname { get; set; }

        [NiceName("Gender")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [GenderPickList]
        public string Gender { get; set; }

        /// <summary>
        /// The workflow group. GetFull computes progress from it, and changing it through
        /// UpdateWithMetaData creates the first task of its first child workflow.
        /// </summary>
        [PicklistField(PicklistName = typeof(WorkflowsWithoutChildrenPickList), Mode = PicklistMode.Strict, FinderEditMapJSON = "{\"ParentWorkflowID\":\"WorkflowID\"}", FinderType = typeof(WorkflowView))]
        [ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "ParentWorkflow")]
        [NiceName("Workflow Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ParentWorkflowID { get; set; }

        [PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.Strict, FinderType = typeof(HeardAboutView), Tooltip = "List of Sources")]
        [ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "HeardAbout")]
        [NiceName("Heard About")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? HeardAboutID { get; set; }

        [NiceName("Heard About Other")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        public string HeardAboutOther { get; set; }

        [NiceName("Heard About Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DoNotConvertDateTime]
        public DateTime? HeardAboutDate { get; set; }

        [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Strict)]
        [ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of")]
        [NiceName("Class Of")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ClassOfID { get; set; }

        [PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.Strict)]
        [ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
        [NiceName("Student")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? StudentID { get; set; }

        /// <summary>
        /// Its pick list depends on StudentID. When it is set, AdditionalSelections reports it as
        /// AdmissionID instead of looking up an admission by InquiryID.
        /// </summary>
        [PicklistField(PicklistName = typeof(AdmissionsForInquiryPickList), Mode = PicklistMode.Strict, DynamicPropertyName = "StudentID")]
        [ForeignKey(typeof(Admission), "AdmittedDate", "UseExistingAdmissionTitle", "Use Existing Admission")]
        [NiceName("Use Existing Admission")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? UseExistingAdmissionID { get; set; }

        /// <summary>
        /// Academic year. Together with DateOfBirth and the client cutoff setting it yields
        /// AgeAtCutoff, and GetLackingSuperTerm finds inquiries where it is null.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Strict)]
        [ForeignKey(typeof(SuperTerm), "Code", "SuperTermTitle", "Academic Year")]
        [NiceName("Academic Year Interested In")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? SuperTermID { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        [NiceName("Date Of Birth")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DoNotConvertDateTime]
        public DateTime? DateOfBirth { get; set; }

        [NiceName("Tracking Data")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string TrackingData { get; set; }

        #endregion

        public Inquiry()
        {
        }

        public Inquiry(tw_Inquiry obj) : base(obj)
        {
        }

        /// <summary>
        /// Each read opens a new context from a throwaway Inquiry, so the caller owns it and must
        /// dispose it, as the using blocks in App do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Inquiry().GetDataContext() as PlatformDataContext;
            }
        }
        
        #region Static Methods

        /// <summary>A class containing filters defined in the database that are specific to the Inquiry class.
        /// These are loaded as the filters are needed when building runtime views for the run-time admin tool.</summary>
		public class SystemFilters
		{

            /// <summary>Returns the inquiries that are tagged with the TagID identified.</summary>
            /// <param name="Context">The System.Data.Linq.DataContext this call is running on.</param>
            /// <param name="Parameters">A ParameterDictionary containing the parameters required for invocation.</param>
            /// <returns>An IQueryable containing the keys (PrimaryKey) for the Inquiry that meet the filter's conditions</returns>
			[SystemFilter(typeof(Inquiry), TitleMethodType = typeof(Galsanex.Platform.Application.Person.App), TitleMethodName = "SetTaggedTitle", DescriptionTemplate = "Tagged With {TagID}")]
			[Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
			[Parameter("IncludeInactive", "Boolean", Order = 1, IsRequired = false)]
			public static IQueryable<Guid> TaggedWith(DataContext Context, ParameterDictionary Parameters)
			{
				// Without a TagID, the filter returns null rather than an empty query.
				Guid? TagID = Parameters.GetValueOr<Guid?>("TagID", null);
				bool IncludeInactive = Parameters.GetValueOr("IncludeInactive", false);

				if (TagID.HasValue)
				{
					// By default only active tag joins count; IncludeInactive also returns
					// inquiries whose tag join is inactive. The join to tw_Inquiry keeps only tag
					// joins whose parent is an inquiry.
					if (IncludeInactive)
						return from tagjoin in Context.GetTable<tw_TagJoin>()
								join p in Context.GetTable<tw_Inquiry>() on tagjoin.ParentID equals p.InquiryID
								where tagjoin.TagID == TagID.Value
								select tagjoin.ParentID;
					else
						return from tagjoin in Context.GetTable<tw_TagJoin>()
								join p in Context.GetTable<tw_Inquiry>() on tagjoin.ParentID equals p.InquiryID
								where tagjoin.TagID == TagID.Value && tagjoin.Active
								select tagjoin.ParentID;
				}
				else
					return null;
			}
		}
        #endregion

        #region Business LogicMethods

        public override string SecurableName
        {
            get
            {
                return "Inquiry";
            }
        }

        /// <summary>
        /// Pages over all inquiries with the modifier and turns each row into a qualifier titled by
        /// first and last name. Each qualifier points at InquiryView and maps its ID to InquiryID.
        /// </summary>
        PagedResult<FilterQualifier> IFilterQualifier.GetQualifiers(QueryModifier modifier)
        {
            using (var ctx = NewDataContext)
            {
                var query = from i in ctx.tw_Inquiries
                            select i;

                return query.Apply(ctx, modifier, i =>
                {
                    FilterQualifier fq = new FilterQualifier();
                    fq.QualifierID = i.InquiryID;
                    fq.Title = string.Format("{0} {1}", i.Firstname, i.Lastname);
                    fq.EditorViewType = typeof(InquiryView).AssemblyQualifiedName;
                    fq.TypeDescription = "Inquiry";
                    fq.MapQualifierIDTo = "InquiryID";

                    return fq;
                });
            }
        }

        Type IFilterQualifier.GetEditorViewType()
        {
            return typeof(InquiryView);
        }

        string IFilterQualifier.GetQualifierTitle()
        {
            return string.Format("{0} {1}", Firstname, Lastname);
        }

        string IFilterQualifier.GetPrimaryKeyName()
        {
            return "InquiryID";
        }

        /// <summary>
        /// The task title is the first name, last name, a comma and the inquiry date in short date
        /// format.
        /// </summary>
        string ITaskable.GetTitle()
        {
            return string.Format("{0} {1}, {2:d}", Firstname, Lastname, DateOfInquiry);
        }

        Type ITaskable.TaskParentEditorType
        {
            get { return typeof(InquiryView); }
        }

        /// <summary>
        /// Kept as a string concatenation expression so it can be translated into the database
        /// query, unlike the formatted titles above.
        /// </summary>
        Expression<Func<tw_Inquiry, string>> ITitleExpression<tw_Inquiry>.GetTitleExpression(DataContext ctx)
        {
            return i => i.Firstname + " " + i.Lastname;
        }

        /// <summary>
        /// Returns null when the inquiry is missing. Otherwise the full record becomes the template
        /// dictionary, with RelatedPerson set to the joined person owning the recipient address, or
        /// null.
        /// </summary>
        ParameterDictionary IEmailable.GetParentAsDictionary(Guid ParentID, string ToEmailAddress, ParameterDictionary Parameters)
        {
            var i = Inquiry.App.GetFull(ParentID);

            if (i == null)
                return null;

            RelatedPerson rp = Inquiry.App.GetRelatedPersonByEmail(i, ToEmailAddress);

            i.RelatedPerson = rp;

            ParameterDictionary pd = new ParameterDictionary(i);

            return pd;
        }

        IQueryable<Full> IUserAware<Full>.ApplyUserAwareExpression(DataContext Context, IQueryable<Full> Query)
        {
            // CurrentUserID is a user ID and is mapped to a person before filtering. With no user,
            // or no person for that user, the query is returned unrestricted.
            var personid = PermissionHelper.CurrentUserID;

            if (!personid.HasValue) return Query;

            Person.Full p = Person.App.GetByUserID(personid.ToString());

            if (p == null) return Query;

            personid = p.PersonID;


            // Keeps only inquiries the person is joined to through tw_InquiryJoin.
            return Query.Where(x => Context.GetTable<tw_InquiryJoin>().Where(j => j.PersonID == personid).Select(y => y.InquiryID).Contains(x.InquiryID));
        }

        public override System.Type GetEditorViewType()
        {
            return typeof(InquiryView);
        }

        /// <summary>
        /// Counts inquiries matching one saved filter or filter condition by building a modifier
        /// that sets only FilterID.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier qm = new QueryModifier();

            qm.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var query = Inquiry.App.search_query(ctx, qm);

                int Count = query.Apply(ctx, qm).Count();

                return Count;
            }
        }
        #endregion

        public override DataContext GetDataContext()
        {
            // Returns a new context on every call. The LINQ to SQL CommandTimeout is in seconds,
            // so 36000 allows ten hours per command.
            return new PlatformDataContext(this.GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        public override int GetSystemClassId()
        {
            // Constant class ID. It is stored as ParentSystemClassID on tasks and passed with
            // workflow states and metadata whose parent is an inquiry.
            return 1000;
        }
    }
}
