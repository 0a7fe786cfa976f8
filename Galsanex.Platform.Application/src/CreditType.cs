/*
 * Defines the credit type record, which holds a title, whether it earns credit, whether it counts
 * toward the GPA and the college admission GPA, a default flag and audit stamps, and maps it onto
 * tw_CreditType rows. Attributes drive the generated edit screens, the column order and the values
 * given to new records. The nested App class supplies lookups, and each one opens and disposes its
 * own PlatformDataContext. Before a delete, CascadingDelete checks dependent records inside a
 * read-committed transaction. It either blocks the delete, removes dependents once the user has
 * confirmed, or returns a warning that asks for confirmation.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.ModelBinding;
using System.Web.Security;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;


using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    [HasDefaultTrait]
    [GenerateIgnoreEditTabs(typeof(CurriculaJoinCourseTemplateView), typeof(EnrollmentView), typeof(ProgramView), typeof(RegistrationView))]
	[GenerateOrder("CreditTypeID", "Default", "Title", "EarnCredit", "InGPA", "InCollegeAdmissionGPA")]
	[CreditType.CascadingDelete]
	public partial class CreditType : GalsanexPlatformObject<CreditType, tw_CreditType>, IFilterable
	{
		/// <summary>
		/// NewValue for a credit type key: the credit type marked Default.
		/// </summary>
		public const NewValue.SpecialValue DefaultValue = NewValue.SpecialValue.GetDefaultFromForeignKey;

		/// <summary>
		/// New records get a fresh Guid here, and the key is hidden and disabled, so users never
		/// edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Credit Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid CreditTypeID { get; set; }

		/// <summary>
		/// App.Get(string) finds a record by equality on this value and takes the first match, so
		/// duplicate titles resolve to whichever row the query returns first.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
        [Searchable]
        [NewValue("")]
		public String Title { get; set; }

		[IsRequired]
		[NiceName("Earn Credit")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public Boolean EarnCredit { get; set; }

		[IsRequired]
		[NiceName("Count Toward GPA")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public Boolean InGPA { get; set; }

		/// <summary>
		/// App.GetDefault returns the first record with this flag set, or null when no record has
		/// it.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public Boolean Default { get; set; }

		/// <summary>
		/// Created and Modified are stamped with the current time when a record is new, while
		/// CreatedBy and ModifiedBy are nullable and get no new value here.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithAddedTime)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithAddedTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

        [IsRequired]
        [NiceName("Count Toward College Admission GPA", "NOTE: This option works ONLY if the 'Earn Credit' option is enabled. This is ignored if 'Earn Credit' is disabled.<br /><br />Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean InCollegeAdmissionGPA { get; set; }

		public CreditType() { }

		/// <summary>
		/// Wraps an existing tw_CreditType row by passing it to the base class.
		/// </summary>
		public CreditType(tw_CreditType obj)
			: base(obj)
		{
			
        }

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 allows a command to run for up to ten hours. Each
		/// call returns a new context, and the caller owns it and must dispose it.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) 
            { 
                CommandTimeout = 36000 
            };
		}
		/// <summary>
		/// Builds a throwaway CreditType only to reach GetDataContext. Each read yields a separate
		/// context, which is why the callers below wrap it in using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new CreditType().GetDataContext() as PlatformDataContext;
			}
		}

        /// <summary>
        /// Counts the records that match a filter. It puts the id into a QueryModifier, applies it
        /// to the App search query and calls Count while the context is still open. The query runs
        /// inside the using block, before the context is disposed.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var qm = new QueryModifier() { FilterID = FilterIDOrFilterConditionID };
            using (PlatformDataContext ctx = NewDataContext)
            {
                var returnData = App.search_query(ctx, qm);
                var r = returnData.Apply(ctx, qm);
                return r.Count();
            }
        }

        public override int GetSystemClassId()
        {
            // Every call throws, so any code path that needs a system class id fails for this
            // type.
            throw new Exception("The type CreditType does not have its SystemClassId set!");
        }

        /// <summary>
        /// A fixed name is used when permissions are checked for this type.
        /// </summary>
        public override string SecurableName
        {
            get { return "CreditType"; }
        }

		#region Nested Classes

        public class App : GalsanexCrudApplicationLogic<CreditType, tw_CreditType, Full, Guid, App>
        {
            /// <summary>
            /// Runs the search query with no modifier, keeps the records flagged Default and
            /// materialises the first one before the context is disposed.
            /// </summary>
            public static CreditType GetDefault()
            {
                using (var ctx = NewDataContext)
                {
                    var returnData = search_query(ctx, null)
                        .Where(ct => ct.Default);
                    return returnData.FirstOrDefault();
                }
            }

            /// <summary>
            /// Projects each matching row into a CreditType inside the open context, so the caller
            /// receives a detached object, or null when no title matches.
            /// </summary>
            public static CreditType Get(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_CreditTypes.Where(x => x.Title == Title).Select(x => new CreditType(x)).FirstOrDefault();
                }
            }
        }
        public class SystemFilters
		{
		}       

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Input that is not a CreditType returns Success straight away, so the delete goes
            /// ahead without any dependency checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var vr = ValidationResultCollection.Success;
                var obj = to_delete as CreditType;
                if (obj == null)
                    return vr;

                // Dependent deletes and checks share one transaction. Work enlisted in it is
                // rolled back if the block exits without Complete.
                using (var txn = TransactionHelper.NewReadCommitted())
                {
                    //DELETE CurriculaJoinCourseTemplate ALL
                    var message = "";

                    int count = 0;
                    // Curricula join course templates are cascaded. When Confirmed is true, each
                    // one is deleted. Otherwise only their count goes into the confirmation
                    // message; for example, 3 templates add "3 Curricula Join Course Templates
                    // will also be deleted."
                    var rs_CurriculaJoinCourseTemplate = CurriculaJoinCourseTemplate.App.GetByCreditTypeID(obj.CreditTypeID, null);
                    if (rs_CurriculaJoinCourseTemplate != null && rs_CurriculaJoinCourseTemplate.TotalRecords != null && rs_CurriculaJoinCourseTemplate.TotalRecords > 0)
                    {
                        if(Confirmed)
                        {
                            foreach (var item in rs_CurriculaJoinCourseTemplate)
                            {        
                                vr += CurriculaJoinCourseTemplate.App.Delete(item.CurriculaJoinCourseTemplateID, true);
                            }
                        }
                        else
                        {
                            count = (int)rs_CurriculaJoinCourseTemplate.TotalRecords;
                            if (count > 0)
                                message += string.Format("<b>{0}</b> Curricula Join Course Templates will also be deleted.<br/>", count);
                        }
                    }

                    //NO DELETE Enrollment BLOCK
                    count = 0;
                    // Any enrollment that uses this credit type adds an error whether or not the
                    // delete was confirmed, so it always blocks the delete.
                    var rs_Enrollment = Galsanex.Platform.Application.Enrollment.App.GetByCreditTypeID(obj.CreditTypeID, null);
                    if (rs_Enrollment != null && rs_Enrollment.TotalRecords != null && rs_Enrollment.TotalRecords > 0)
                    {
                        count = (int)rs_Enrollment.TotalRecords;
                        if (count > 0)
                            vr += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Enrollments are using this Credit Type", rs_Enrollment.TotalRecords));
                    }

                    //NO DELETE Program BLOCK
                    var rs_Program = Galsanex.Platform.Application.Program.App.GetByDefaultCreditTypeID(obj.CreditTypeID, null);
                    // Programs that use this credit type as their default credit type also block
                    // the delete, whatever the value of Confirmed.
                    if (rs_Program != null && rs_Program.TotalRecords != null && rs_Program.TotalRecords > 0)
                        vr += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Programs are using this Credit Type", rs_Program.TotalRecords));

                    //DELETE Registration ALL
                    count = 0;
                    // When confirmed, registrations are deleted one by one. When unconfirmed, they
                    // add a blocking error instead of a line in the warning message, so an
                    // unconfirmed delete with registrations fails rather than asking for
                    // confirmation.
                    var rs_Registration = Registration.App.GetByCreditTypeID(obj.CreditTypeID, null);
                    if (rs_Registration != null && rs_Registration.TotalRecords != null && rs_Registration.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var item in rs_Registration)
                            {
                                vr += Registration.App.Delete(item.RegistrationID, true);
                            }
                        }
                        else
                        {
                            count = (int)rs_Registration.TotalRecords;
                            if (count > 0)
                                vr += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registrations are using this Credit Type", rs_Registration.TotalRecords));
                        }
                    }
                    // The confirmation warning is added only when cascaded templates were counted
                    // and nothing blocked the delete. With 2 templates and no enrollments,
                    // programs or registrations, the caller gets "Are you sure you want to delete
                    // this record?" followed by the template line.
                    if (!string.IsNullOrEmpty(message) && vr.WasSuccessful)
                        vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
                    // The transaction is completed only when no error was added, so a blocked
                    // delete rolls back any dependent deletes made earlier in this method.
                    if (vr.WasSuccessful)
                        txn.Complete();
                    return vr;
                }
            }


        }

		/// <summary>
		/// This is the extended type that App uses. Its constructors hand one object, or an array
		/// of objects, to ApplicationCommon.Apply to populate the new instance.
		/// </summary>
		[XmlType("CreditTypeFull", Namespace = "https://www.studentrecords.example/schemas/CreditTypeFull")]
		public class Full : CreditType, IExtend<CreditType, Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
			
		}


		#endregion
    }
}
