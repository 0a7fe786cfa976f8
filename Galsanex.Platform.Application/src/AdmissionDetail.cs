using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// A wrapper class for tw_AdmissionDetail.
	/// <para>Admission Status Details are the facts concerning the individual status changes that occurred during the entire Admission process.</para>
	///</summary>
	[GenerateOrder( new string[] { 
			"AdmissionDetailID",
			"AdmissionID",
			"MatriculationStatusID",
			"AdmittedTermJoinProgramID",
			"AdmittedDate",
			"LeftDate",
			"Reason",
		})]
	[AdmissionDetail.CascadingDelete]
	public partial class AdmissionDetail : GalsanexPlatformObject<AdmissionDetail, tw_AdmissionDetail>, IFilterable
	{
		// The key gets a new Guid when a record is created. It is hidden and disabled, so users
		// never edit it.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Admission Detail")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid AdmissionDetailID { get; set; }

		// The ForeignKey attribute fills AdmissionTitle on Full from the Admission's
		// TranscriptNotes.
		[PicklistField(PicklistName = typeof(Admission.AdmissionPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Admission), "TranscriptNotes", "AdmissionTitle", "Admission")]
		[IsRequired]
		[NiceName("Admission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid AdmissionID { get; set; }

		[PicklistField(PicklistName = typeof(MatriculationStatus.MatriculationStatusPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(MatriculationStatus), "Title", "MatriculationStatusTitle", "Matriculation Status")]
		[IsRequired]
		[NiceName("Matriculation Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid MatriculationStatusID { get; set; }

		[NiceName("Reason")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(255)]
		[NewValue("")]
		[Searchable]
		public string Reason { get; set; }

		// AdmittedDate and LeftDate are strings, not DateTime, so GetNewLeft orders records by
		// AdmittedDate as strings.
		[IsRequired]
		[NiceName("Admitted Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.CurrentTimeString)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[ManagedDate]
		[Searchable]
		public string AdmittedDate { get; set; }

		[PicklistField(PicklistName = typeof(TermJoinProgram.TermJoinProgramPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(TermJoinProgram), null, "AdmittedTermJoinProgramTitle", "Admitted To")]
		[IsRequired]
		[NiceName("Admitted Term and Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid AdmittedTermJoinProgramID { get; set; }

		// LeftDate has no default and is not required. GetNewLeft reuses a record only while its
		// LeftDate is null.
		[NiceName("Left Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[ManagedDate]
		[Searchable]
		public string LeftDate { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentTimeString)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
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
		[NewValue(NewValue.SpecialValue.CurrentTimeString)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		// default constructor
		public AdmissionDetail():base()
		{
		}
		
		// tw_AdmissionDetail constructor
		public AdmissionDetail(tw_AdmissionDetail obj) : base(obj)
		{
			
		}

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		// Each read returns a new context, and the caller must dispose it, as the using blocks
		// here do.
		protected static PlatformDataContext NewDataContext
		{
			get { return new AdmissionDetail().GetDataContext() as PlatformDataContext; }
		}

		// The id goes into FilterID whether it names a filter or a filter condition.
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier() { FilterID = FilterIDOrFilterConditionID };

            using (PlatformDataContext ctx = NewDataContext)
            {
				var query = App.search_query(ctx, modifier);
				// Count() runs inside the using block, so the query executes before the context is
				// disposed.
				int result = query.Apply(ctx, modifier).Count();
				return result;
            }

		}

		public override int GetSystemClassId()
		{
			return 1401;
		}

		/// <summary>
		/// This is important for the UI.
		/// <para>It is the name used to identify the root /Admin/ node of the object.</para>
		/// </summary>
		public override string SecurableName { get { return "AdmissionDetail"; } }

		/// <summary>
		/// App is used to access this class.
		/// <para>Members of App includes Get, New, Update and Delete methods.</para>
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<AdmissionDetail, tw_AdmissionDetail, Full, Guid, App>
		{
			/// <summary>
			/// Gets a list of AdmissionDetails with a given MatriculationStatusID.
			/// </summary>
			/// <param name="MatriculationStatusID">The MatriculationStatusID to look for.</param>
			/// <param name="modifier">An optional QueryModifier all your choices for getting exactly the results you want.  Your MatriculationStatusID search criterion is automaticall added to it.</param>
			public static PagedResult<AdmissionDetail.Full> GetByMatriculationStatusID(Guid MatriculationStatusID, QueryModifier modifier = null)
			{
				// A null modifier is replaced, so callers may pass null. A modifier that is passed
				// in is changed in place by the added column filter.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MatriculationStatusID", "System.Guid", MatriculationStatusID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new AdmissionDetail with the given MatriculationStatusID.
			/// </summary>
			/// <param name="MatriculationStatusID">the MatriculationStatusID to build the new AdmissionDetail with.</param>
			/// <returns>Full of new AdmissionDetail with MatriculationStatusID</returns>
			public static AdmissionDetail NewWithMatriculationStatusID( Guid MatriculationStatusID)
			{
				// Only MatriculationStatusID is set here. Other fields take their NewValue
				// defaults.
				AdmissionDetail result = New(
					new ParameterDictionary()
						.AddTo("MatriculationStatusID", MatriculationStatusID)
				);
				return result;
			}
			/// <summary>
			/// Gets a list of AdmissionDetails with a given AdmittedTermJoinProgramID.
			/// </summary>
			/// <param name="AdmittedTermJoinProgramID">The AdmittedTermJoinProgramID to look for.</param>
			/// <param name="modifier">An optional QueryModifier all your choices for getting exactly the results you want.  Your AdmittedTermJoinProgramID search criterion is automaticall added to it.</param>
			public static PagedResult<AdmissionDetail.Full> GetByAdmittedTermJoinProgramID(Guid AdmittedTermJoinProgramID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AdmittedTermJoinProgramID", "System.Guid", AdmittedTermJoinProgramID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new AdmissionDetail with the given AdmittedTermJoinProgramID.
			/// </summary>
			/// <param name="AdmittedTermJoinProgramID">the AdmittedTermJoinProgramID to build the new AdmissionDetail with.</param>
			/// <returns>Full of new AdmissionDetail with AdmittedTermJoinProgramID</returns>
			public static AdmissionDetail NewWithAdmittedTermJoinProgramID( Guid AdmittedTermJoinProgramID)
			{
				AdmissionDetail result = New(
					new ParameterDictionary()
						.AddTo("AdmittedTermJoinProgramID", AdmittedTermJoinProgramID)
				);
				return result;
			}
			/// <summary>
			/// Gets a list of AdmissionDetails with a given AdmissionID.
			/// </summary>
			/// <param name="AdmissionID">The AdmissionID to look for.</param>
			/// <param name="modifier">An optional QueryModifier all your choices for getting exactly the results you want.  Your AdmissionID search criterion is automaticall added to it.</param>
			public static PagedResult<AdmissionDetail.Full> GetByAdmissionID(Guid AdmissionID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AdmissionID", "System.Guid", AdmissionID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new AdmissionDetail with the given AdmissionID.
			/// </summary>
			/// <param name="AdmissionID">the AdmissionID to build the new AdmissionDetail with.</param>
			/// <returns>Full of new AdmissionDetail with AdmissionID</returns>
			public static AdmissionDetail NewWithAdmissionID( Guid AdmissionID)
			{
				AdmissionDetail result = New(
					new ParameterDictionary()
						.AddTo("AdmissionID", AdmissionID)
				);
				return result;
			}
			/// <summary>
			/// Adds StatusIsLeft and StatusIsCompleted to each Full row, read from the status's
			/// Withdrawn and Graduated flags.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_AdmissionDetail, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				Dictionary<string, System.Linq.Expressions.Expression<System.Func<tw_AdmissionDetail, object>>> extraElements = new Dictionary<string, System.Linq.Expressions.Expression<System.Func<tw_AdmissionDetail, object>>>();

				extraElements.Add("StatusIsLeft", p => p.tw_MatriculationStatus.Withdrawn);
				extraElements.Add("StatusIsCompleted", p => p.tw_MatriculationStatus.Graduated);


				return extraElements;
			}

			public static AdmissionDetail New( Guid AdmissionID)
			{
				// An empty AdmissionID is rejected before the record is built.
				ValidateParameter.EnsureGuidIsNotEmpty<AdmissionDetail>(AdmissionID, "AdmissionID", "GetNew", true);

				var obj = New();
				obj.AdmissionID = AdmissionID;
				return obj;
			}

			/// <summary>
			/// Notice that this method is NOT named Save.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection SaveAndSetStatusAndChangeAdmissionsProgramAndTerm(AdmissionDetail obj)
			{
				var results = ValidationResultCollection.Success;

				// Everything below runs in one read-committed transaction. If any step fails, the
				// scope is not completed and the Admission update rolls back with the rest.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					// This is checked first so that a missing choice returns a validation message
					// rather than an exception. Returning here leaves the scope uncompleted.
					if (obj.AdmittedTermJoinProgramID == Guid.Empty)
					{
						results.AddResult("AdmittedTermJoinProgramID", "Please indicate the new Term and Program.");
						return results;
					}

					var admission = Admission.App.Get(obj.AdmissionID);
					var termJoinProgram = TermJoinProgram.App.Get(obj.AdmittedTermJoinProgramID);

					// A missing TermJoinProgram throws, which leaves the transaction uncommitted.
					if (termJoinProgram == null)
						throw new Exception("The Admitted Program is not part of the Admitted Term so I cannot mark the Admission as Left!!");

					// The Admission's program and term are copied from the chosen TermJoinProgram,
					// so both records point at the same term and program pair.
					admission.AdmittedProgramID = termJoinProgram.ProgramID;
					admission.AdmittedTermID = termJoinProgram.TermID;

					results += Admission.App.Update(admission);
					// The detail is saved only after the Admission update succeeds.
					if (results.WasSuccessful)
					{
						obj.AdmittedTermJoinProgramID = termJoinProgram.TermJoinProgramID;
						// The detail takes the Admission's AdmittedDate when it has one, otherwise
						// the current UTC time.
						obj.AdmittedDate = string.IsNullOrEmpty(admission.AdmittedDate) ? DateTime.UtcNow.ToProperString() : admission.AdmittedDate;
						results += App.Update(obj);
						if (results.WasSuccessful)
						{
							results += Admission.App.Update(admission);
							var matriculationStatus = MatriculationStatus.App.Get(obj.MatriculationStatusID);
							if (matriculationStatus != null)
							{
								var student = Student.App.Get(admission.StudentID);
								if (student != null)
								{
								}
							}
						}
					}

					// The commit requires every accumulated result to be successful.
					if (results.WasSuccessful)
						scope.Complete();
				}

				return results;
			}

            /// <summary>
            /// Returns the latest detail of the admission by AdmittedDate when it is still open.
            /// Otherwise builds an unsaved withdrawal record. Nothing is saved here.
            /// </summary>
            public static AdmissionDetail GetNewLeft(Guid AdmissionID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // do we have one?
                    AdmissionDetail result =
                        ctx.tw_AdmissionDetails.Where(ad => ad.AdmissionID == AdmissionID)
                            .OrderByDescending(ad => ad.AdmittedDate).Select(ad => new AdmissionDetail(ad)).FirstOrDefault();

                    // A new record is built when the admission has no details, or when the
                    // latest one already has a LeftDate.
                    if (result == null || result.LeftDate != null)
                    {
                        var admission = Admission.App.Get(AdmissionID);
                        result = New(AdmissionID);
                        var withdrawn = MatriculationStatus.App.GetWithdrawnStatus();
                        // AdmittedDate and LeftDate both come from MakeStartDate on local time.
                        // This differs from GetForReadmit, which uses UTC.
                        result.AdmittedDate = DateTime.Now.MakeStartDate().ToProperString();
                        result.LeftDate = DateTime.Now.MakeStartDate().ToProperString();
                        result.MatriculationStatusID = withdrawn.MatriculationStatusID;

                        // The TermJoinProgram lookup needs both a term and a program, so a missing
                        // one throws before the query runs.
                        if (!admission.AdmittedTermID.HasValue)
                            throw new Exception("I cannot mark the Admission as Left because it does not have an Admitted Term.");
                        if (!admission.AdmittedProgramID.HasValue)
                            throw new Exception("I cannot mark the Admission as Left because it does not have an Admitted Program.");
                        // setting program, term
                        var termJoinProgram =
                            ctx.tw_TermJoinPrograms.Where(t => t.TermID == admission.AdmittedTermID && t.ProgramID == admission.AdmittedProgramID).Select(t => new TermJoinProgram(t)).
                                FirstOrDefault();
                        // The term and program pair must exist in tw_TermJoinPrograms. Otherwise
                        // the required AdmittedTermJoinProgramID cannot be set, and the method
                        // throws.
                        if (termJoinProgram != null)
                            result.AdmittedTermJoinProgramID = termJoinProgram.TermJoinProgramID;
                        else
                            throw new Exception("A TermJoinProgramID could not be derived for this Admission Detail!  The AdmissionID is " + AdmissionID.ToString());
                    }
                    return result;
                }
            }


            /// <summary>
            /// Builds an unsaved readmission record dated now in UTC. MatriculationStatusID keeps
            /// its default, so the caller must set it.
            /// </summary>
            public static AdmissionDetail GetForReadmit(Guid AdmissionID)
			{
				var admission = Admission.App.Get(AdmissionID);
				var result = New(AdmissionID);

				result.AdmittedDate = DateTime.UtcNow.ToProperString();

				// If the Admission lacks a term or program, or no TermJoinProgram matches,
				// AdmittedTermJoinProgramID stays empty.
				// SaveAndSetStatusAndChangeAdmissionsProgramAndTerm then rejects the record.
				if (admission.AdmittedTermID.HasValue && admission.AdmittedProgramID.HasValue)
				{
					var ca = TermJoinProgram.App.Get(admission.AdmittedTermID.Value, admission.AdmittedProgramID.Value);
					if (ca != null)
						result.AdmittedTermJoinProgramID = ca.TermJoinProgramID;
				}

				return result;


			}
			
		} // end App


		public class SystemFilters
		{
		} // end system filters

		// This hook is attached through the CascadingDelete attribute on the class.
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// A chance to do some sanity checks.
			/// <para>You are handed the object that is to be deleted.</para>
			/// </summary>
			/// <param name="to_delete">the object that is to be deleted.</param>
			/// <param name="Confirmed">true if we have confirmed the operation with the user in an earlier step.</param>
			/// <param name="ctx">The DataContext that should be used.</param>
			/// <returns>Return a failed <see cref="ValidationResultCollection"/> to disallow the delete.</returns>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				// I like to initialize to success.
				var results = ValidationResultCollection.Success;

				// look for the object we are managing
				var entity = to_delete as AdmissionDetail;
				// Objects of any other type pass through without checks.
				if (entity == null) // if we didn't get one
					return results; // success

				// run the entity through a controlled operation
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					string showWarning = "";
					if (string.IsNullOrEmpty(showWarning) == false && results.WasSuccessful)
						results.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Stop,
							Message = "Are you sure you want to delete this record?<br/><br/>" + showWarning
						});

					if (results.WasSuccessful)
						scope.Complete();

					// return results
					return results;

				} // end transaction block 
			} // end OnBeforeDelete  
		} // end CascadingDelete
	}

} // end namespace
