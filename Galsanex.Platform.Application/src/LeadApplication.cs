/*
 * Defines the lead application record: its mapped columns, its data access and the business
 * operations around it. The nested App class searches applications, including computed values
 * pulled from the lead, its multi-page form instance and any invoices that instance owns. It also
 * creates a missing application for a lead through Reconcile, copies or resets the form instance,
 * and moves lead statuses inside one transaction. SystemFilters supplies ID queries for
 * custom-form and form-answer filters. Full is the read model returned by searches, and
 * LeadApplicationPickList turns search results into pick-list items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using Galsanex.Platform.Application.ClientSettings;
using System.Security.Cryptography;
using System.IO;


namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The nested CascadingDelete class defined below is itself applied here as an attribute, so
	/// the delete pipeline can find its OnBeforeDelete hook.
	/// </summary>
	[DocumentsTrait]
	[NotesTrait]
	[LeadApplication.CascadingDelete]
	public class LeadApplication : GalsanexPlatformObject<LeadApplication, Data.tw_LeadApplication>, IFilterable
	{
		#region Fields
		/// <summary>
		/// Primary key, filled with a new Guid when an object is built through the New pipeline and
		/// kept hidden and disabled in editors.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
		[NiceName("Lead Application")]
		[Sortable, DataField, DoNotEncode]
		[Hidden,Disabled]
		public Guid LeadApplicationID { get; set; }

		/// <summary>
		/// Required link to the owning lead, chosen with the lead finder. "LeadTitle" in the
		/// ForeignKey attribute matches the LeadTitle property on Full.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.Lead.LeadPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Galsanex.Platform.Application.Lead), (string)null, "LeadTitle", "Lead")]
		[IsRequired]
		[NiceName("Lead")]
		[Sortable, DataField, DoNotEncode]
		public Guid LeadID { get; set; }

		/// <summary>
		/// Stored as text of at most 50 characters rather than as a DateTime. It starts as an empty
		/// string, and Reconcile fills it with the current client-timezone time for new
		/// applications.
		/// </summary>
		[IsRequired]
		[NiceName("Date Of Application")]
		[Sortable, DataField, DoNotEncode,Searchable]
		[StringLength(50), NewValue(""),ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public string DateOfApplication { get; set; }

		/// <summary>
		/// Optional link to the multi-page form instance holding the applicant's answers. It stays
		/// null until Reconcile or CopyMPFTo assigns an instance.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(MultiPartFormInstance), "StartedOn", "MultiPartFormInstanceTitle", "Multi-Page Form Instance")]
		[NiceName("Multi-Page Form Instance")]
		[Sortable, DataField, DoNotEncode]
		public Guid? MultiPartFormInstanceID { get; set; }

		/// <summary>
		/// Optional person who claimed the application. It is shown as "Claimed By", and FullSearch
		/// filters on whether it is set.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadApplicationResponsiblePersonsPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Galsanex.Platform.Application.Person), (string)null, "ResponsiblePersonTitle", "Responsible Person")]
		[NiceName("Claimed By")]
		[Sortable, DataField, DoNotEncode]
		public Guid? ResponsiblePersonID { get; set; }

		/// <summary>
		/// Audit timestamp set to the current time on New and disabled in editors.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode,NewValue(NewValue.SpecialValue.Now),Disabled]
		public DateTime Created {get; set;}

		/// <summary>
		/// Audit field for the creating user; this class never assigns it.
		/// </summary>
		[NiceName("Created By"), Sortable, DataField, DoNotEncode,Disabled]
		public Guid? CreatedBy {get; set;}

		/// <summary>
		/// Audit timestamp that, like Created, starts at the current time and cannot be edited in
		/// forms.
		/// </summary>
		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode,Disabled,NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified {get; set;}

		/// <summary>
		/// Audit field for the last modifying user; this class never assigns it.
		/// </summary>
		[NiceName("Modified By"), Sortable, DataField, DoNotEncode,Disabled]
		public Guid? ModifiedBy {get; set;}
		#endregion

		#region Constructors
		/// <summary>
		/// Empty instance, used by NewDataContext only to reach the instance method GetDataContext.
		/// </summary>
		public LeadApplication() : base() { }
		/// <summary>
		/// Wraps an existing data row through the base constructor.
		/// </summary>
		public LeadApplication(Data.tw_LeadApplication obj) : base(obj) { } 
		/// <summary>
		/// Every call builds a new PlatformDataContext, so whoever calls it owns the context and
		/// must dispose it.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// The LINQ to SQL CommandTimeout is in seconds, so 36000 lets a single command run for
			// up to ten hours.
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		#endregion
		#region Protected Properties

		/// <summary>
		/// Static shortcut for a fresh data context. Each read creates a separate context, which is
		/// why every caller wraps it in a using block.
		/// </summary>
		protected static Data.PlatformDataContext NewDataContext
		{ 
			get
			{
				// A temporary object is needed because GetDataContext is an instance method and
				// this property is static.
				LeadApplication lecs = new LeadApplication();
				return lecs.GetDataContext() as Data.PlatformDataContext;
			}
		}

		#endregion
				#region IFilterable support functions
		
		/// <summary>
		/// Counts the records a saved filter or filter condition matches. The ID is placed in
		/// QueryModifier.FilterID and the same search pipeline as App.Search is run.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier qm = new QueryModifier();
			qm.FilterID = FilterIDOrFilterConditionID;
			using (Data.PlatformDataContext context = NewDataContext)
			{
				// search_query builds the base query of Full rows, and Apply then adds the filter
				// held in the modifier before Count runs on the database.
				IQueryable<Full> query = App.search_query(context, qm);
				int ret = query.Apply(context, qm).Count();
				return ret;
			}
		}
				
		#endregion
		#region Required Business Functions

		/// <summary>
		/// Fixed class identifier. Reconcile and Update pass it to MetaDataValue so custom field
		/// values are stored against this class.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 6002;
		}

		/// <summary>
		/// Name under which security permissions for this object are looked up.
		/// </summary>
		public override string SecurableName
		{
			get
			{
				return "LeadApplication";
			}
		}



		#endregion

		/// <summary>
		/// Application logic for LeadApplication rows, built on the generic CRUD base with Full as
		/// the search result type and Guid as the key.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<LeadApplication, Data.tw_LeadApplication, Full, Guid, App>
		{


			#region Filter Functions
			/// <summary>
			/// Adds a column filter on MultiPartFormInstanceID to the given modifier, or to a new
			/// one, and runs the standard search. A modifier passed in keeps the added filter
			/// afterwards.
			/// </summary>
			public static PagedResult<Full> GetByMultiPartFormInstanceID(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// The value is passed as the Guid's string form together with the type name
				// "System.Guid", which the column filter uses to parse it back.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("MultiPartFormInstanceID", "System.Guid", MultiPartFormInstanceID.ToString()));
				return LeadApplication.App.Search(modifier);
			}
 
			/// <summary>
			/// Builds an unsaved application whose MultiPartFormInstanceID is preset through the
			/// New pipeline's parameter dictionary.
			/// </summary>
			public static LeadApplication NewWithMultiPartFormInstanceID(Guid MultiPartFormInstanceID)
			{
				LeadApplication ret = LeadApplication.App.New(new ParameterDictionary().AddTo("MultiPartFormInstanceID", MultiPartFormInstanceID));
				return ret;
			}

			/// <summary>
			/// Same pattern as GetByMultiPartFormInstanceID, filtering on the claiming person.
			/// </summary>
			public static PagedResult<Full> GetByResponsiblePersonID(Guid ResponsiblePersonID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ResponsiblePersonID", "System.Guid", ResponsiblePersonID.ToString()));
				return LeadApplication.App.Search(modifier);
			}
 
			/// <summary>
			/// Builds an unsaved application already claimed by the given person.
			/// </summary>
			public static LeadApplication NewWithResponsiblePersonID(Guid ResponsiblePersonID)
			{
				LeadApplication ret = LeadApplication.App.New(new ParameterDictionary().AddTo("ResponsiblePersonID", ResponsiblePersonID));
				return ret;
			}

			/// <summary>
			/// Lists the applications for one lead. Reconcile and GetSingleForLead use it to find
			/// an existing record before creating one.
			/// </summary>
			public static PagedResult<Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("LeadID", "System.Guid", LeadID.ToString()));
				return LeadApplication.App.Search(modifier);
			}
 
			/// <summary>
			/// Builds an unsaved application tied to a lead; Reconcile calls this before filling in
			/// the rest of the fields.
			/// </summary>
			public static LeadApplication NewWithLeadID(Guid LeadID)
			{
				LeadApplication ret = LeadApplication.App.New(new ParameterDictionary().AddTo("LeadID", LeadID));
				return ret;
			}


			#endregion
			#region Overridden Properties

			/// <summary>
			/// Each entry pairs a Full property name with an expression over the table row, so
			/// search results can carry values from related tables. The Context parameter lets the
			/// subqueries reach tables with no direct association.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_LeadApplication, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				// For example, a lead named Jane Doe gets GridName "Doe, Jane". Invoices are
				// matched by OwnerID equal to the form instance ID. PaidInFull is true when any
				// such invoice has applied payments summing to at least its Amount, with no
				// payments counting as 0. So an invoice of 100 with payments of 60 and 40 is paid,
				// and one of 100 with no payments is not.
				return new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_LeadApplication, object>>>()
				{
					{"GridName",x=> x.tw_Lead.Lastname + ", " + x.tw_Lead.Firstname},
					{"LeadFirstname",x=> x.tw_Lead.Firstname},
					{"LeadLastname",x=> x.tw_Lead.Lastname},
					{"ProgramTitle",x=> x.tw_Lead.tw_Program.Title},
					{"SuperTermTitle",x=> x.tw_Lead.tw_SuperTerm.Title},
					{"MetaDataGroupID",x=> Context.GetTable<Galsanex.Platform.Application.Data.tw_LeadEnrollmentConfigurationJoinProgram>().Where(lecp => lecp.ProgramID == x.tw_Lead.ProgramID && lecp.tw_LeadWorkflowConfiguration.IsReenrollment == x.tw_Lead.IsReenrollment && lecp.tw_LeadEnrollmentConfiguration.SuperTermID == x.tw_Lead.SuperTermID).Select(lecp=>lecp.ApplicationMetaDataGroupID).FirstOrDefault()},
					{"SuperTermID",x=> x.tw_Lead.SuperTermID},
					{"ProgramID",x=> x.tw_Lead.ProgramID},
					{"IsReenrollment",x=> x.tw_Lead.IsReenrollment},
					{"StartedOn",x=> x.tw_MultiPartFormInstance.StartedOn},
					{"CompletedOn",x=> x.tw_MultiPartFormInstance.CompletedOn},
					{"CanceledOn",x=> x.tw_MultiPartFormInstance.CanceledOn},
					{"Signature",x=> x.tw_MultiPartFormInstance.Signature},
					{"SignatureDate",x=> x.tw_MultiPartFormInstance.SignatureDate},
					{"MultiPartFormID",x=> x.tw_MultiPartFormInstance.MultiPartFormID},
					{"MultiPartFormTitle",x=> x.tw_MultiPartFormInstance.tw_MultiPartForm.Title},

					{"InvoiceID",x=> Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=> (Guid?)i.OwnerID == x.MultiPartFormInstanceID).Select(i=>i.InvoiceID).FirstOrDefault()},
					{"RequiresPayment",x=> x.tw_MultiPartFormInstance.tw_MultiPartForm.PaymentsAllowed},
					{"HasInvoice",x=> (Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=> (Guid?)i.OwnerID == x.MultiPartFormInstanceID).Count() > 0)},
					{"HasNoPayment",x=> Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=> (Guid?)i.OwnerID == x.MultiPartFormInstanceID).SelectMany(i=>i.tw_PaymentAppliedToInvoices).Count() == 0},
					{"PaidInFull",x=> Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=> (Guid?)i.OwnerID == x.MultiPartFormInstanceID).Where(i=> (i.tw_PaymentAppliedToInvoices.Sum(p=>(decimal?)p.Amount) ?? 0m) >= (i.Amount)).Count() > 0},
					{"ResponsiblePersonName",x=> x.tw_Person.Firstname + " " + x.tw_Person.Lastname},
					
				};
			}

			/// <summary>
			/// Loads one application as Full by inner-joining it to its lead. An application whose
			/// lead row is missing returns null, just like an unknown ID.
			/// </summary>
			public static Full GetForChangeLeadID(Guid LeadApplicationID)
			{
				using (Data.PlatformDataContext ctx = NewDataContext)
				{
					var LeadApplications = ctx.tw_LeadApplications;
					var Leads = ctx.tw_Leads;

					// The key selectors are typed expressions so the Join stays translatable to
					// SQL.
					System.Linq.Expressions.Expression<Func<Data.tw_LeadApplication, Guid>> LAGuid = la => la.LeadID;
					System.Linq.Expressions.Expression<Func<Data.tw_Lead, Guid>> LGuid = l => l.LeadID;

					// Only the LeadApplication half of each joined pair is passed to the Full
					// constructor, so the lead columns only filter the rows.
					IQueryable<Full> query = LeadApplications
							.Join(Leads, LAGuid, LGuid, (la,l) => new{la=la,l=l})
							.Where(pair => (pair.la.LeadApplicationID == LeadApplicationID))
						.Select(pair => new Full(pair.la));
					// FirstOrDefault runs while the context is still open, which matters because
					// the query cannot run after the context is disposed.
					return query.FirstOrDefault();
				}
			}


			#endregion

			#region Overridden Methods
			/// <summary>
			/// Copies the source application's form instance into a new instance and points the
			/// target application at it. A source without an instance returns success and leaves
			/// the target unchanged.
			/// </summary>
			public static Common.Lib.Validation.ValidationResultCollection CopyMPFTo(Guid FromLeadApplicationID, Guid ToLeadApplicationID)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				LeadApplication from_app = App.Get(FromLeadApplicationID);
				LeadApplication to_app = App.Get(ToLeadApplicationID);

				if(from_app.MultiPartFormInstanceID == null)
					return ret; // no error

				MultiPartFormInstance copiedMPF = null;

				// Copy reports its results and returns the new instance through the out parameter.
				// That parameter is read only when the results are successful.
				ret += MultiPartFormInstance.App.Copy(from_app.MultiPartFormInstanceID.Value, out copiedMPF);

				if(ret.WasSuccessful)
				{
					to_app.MultiPartFormInstanceID = copiedMPF.MultiPartFormInstanceID;
					// The target's previous instance ID is simply replaced; the old instance is
					// not touched here.
					ret += App.Update(to_app);
				}
				
				return ret;

			}
			
			/// <summary>
			/// Search with extra dashboard filters layered on the standard search query. Null Guids
			/// and null or empty strings skip their filter, and unrecognized string values also add
			/// no filter.
			/// </summary>
			public static PagedResult<Full> FullSearch(QueryModifier modifier,
		Guid? ProgramID,
		Guid? SuperTermID,
		string IsReenrollment,
		string MPFInstanceStatus,
		string HasResponsiblePerson, Guid? MultiPartFormID, string PaidFilter, Guid? InvoiceID)
			{
			   using (Data.PlatformDataContext context = NewDataContext)
			   {
				   // The base query already exposes the computed Full values from
				   // AdditionalSelections, so the Where clauses below can filter on them in SQL.
				   IQueryable<Full> query = search_query(context, modifier);

				   // Comparing the nullable Guids directly keeps the predicate translatable;
				   // HasValue only decides whether the filter is added.
				   if(MultiPartFormID.HasValue)
						query = query.Where(x => x.MultiPartFormID == MultiPartFormID);

				   if(ProgramID.HasValue)
						query = query.Where(x => x.ProgramID == ProgramID);

				   if(SuperTermID.HasValue)
						query = query.Where(x => x.SuperTermID == SuperTermID);

				   // Only these two exact labels narrow the results; any other non-empty text
				   // leaves the query as it was.
				   if (!string.IsNullOrEmpty(IsReenrollment))
				   {
						//Initial Enrollment Leads = False
						//Re-enrollment Leads = True
						if(IsReenrollment == "Initial Enrollment Leads")
							query = query.Where(x => x.IsReenrollment == false);
						else if(IsReenrollment == "Re-enrollment Leads")
							query = query.Where(x => x.IsReenrollment == true);
				   }

				   // "Has" keeps claimed applications and "DoesNotHave" keeps unclaimed ones,
				   // based on ResponsiblePersonID.
				   if (!string.IsNullOrEmpty(HasResponsiblePerson))
				   {
						if(HasResponsiblePerson == "Has")
							query = query.Where(x => x.ResponsiblePersonID != null);
						else if (HasResponsiblePerson == "DoesNotHave")
							query = query.Where(x => x.ResponsiblePersonID == null);
				   }

				   // The statuses test the form instance dates independently. An application with
				   // no form instance has null dates, so it matches "Not Completed" and "Not
				   // Started".
				   if (!string.IsNullOrEmpty(MPFInstanceStatus))
				   {
						//Completed, Started, Not Completed, Not Started
						if(MPFInstanceStatus == "Completed")
							query = query.Where(x => x.CompletedOn != null);
						else if (MPFInstanceStatus == "Started")
							query = query.Where(x => x.StartedOn != null);
						else if (MPFInstanceStatus == "Not Completed")
							query = query.Where(x => x.CompletedOn == null);
						else if (MPFInstanceStatus == "Not Started")
							query = query.Where(x => x.StartedOn == null);
				   }

					// HasInvoice and PaidInFull are nullable on Full, so each test treats null as
					// false.
					if (!string.IsNullOrEmpty(PaidFilter))
					{
						if (PaidFilter == "Unpaid")
						{
							// Unpaid means at least one invoice exists and none is paid in full.
							// Applications with no invoice are therefore excluded.
							query = query.Where(x => (x.HasInvoice ?? false) == true && (x.PaidInFull ?? false) == false);
						}
						else if (PaidFilter == "Paid")
						{
							query = query.Where(x => (x.HasInvoice ?? false) == true && (x.PaidInFull ?? false) == true);
						}
						else if (PaidFilter == "NotRequired")
						{
							// NotRequired keeps applications whose form instance owns no invoice,
							// whatever its paid state.
							query = query.Where(x => (x.HasInvoice ?? false) == false);
						}
						else if (PaidFilter == "PaidOrNotRequired")
						{
							// Combines the two groups: no invoice at all, or an invoice that is
							// paid in full.
							query = query.Where(x => (x.HasInvoice ?? false) == false || (x.PaidInFull ?? false) == true);
						}
					}

					// Apply adds the modifier's own filters, sorting and paging, and runs the
					// query while the context is still open.
					return query.Apply(context, modifier);
			}       
		}

			/// <summary>
			/// Two-step confirmation protocol. A null Confirmed only adds a Confirmation result so
			/// the caller can ask the user. False returns without changes, and true clears the
			/// completion state of the form instance.
			/// </summary>
			public static ValidationResultCollection ResetCompletedOrCanceled(System.Guid LeadApplicationID, bool? Confirmed)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				// The confirmation result is returned at once; nothing is changed until the caller
				// calls again with Confirmed set.
				if (Confirmed == null)
				{
					ret.AddResult(new ValidationResult()
					{
						Message = "Are you sure you want to reset this Application?  Signature, Signature Date, Completed Date, and Canceled Date will be removed.",
						ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
						ReturnAnyConfirmationResult = false
					});
				}
				else if (Confirmed == false)
				{
					//means stop.. since we're exiting without changing anything, it's safe to return
					return ret;
				}
				else if (Confirmed == true)
				{
					//do the opening of the Application!
					var tempApp = Get(LeadApplicationID);
					// An application with no form instance has nothing to reset, so success is
					// returned with no changes.
					if (tempApp.MultiPartFormInstanceID != null)
					{
						// All four fields are cleared together, so the instance reads as neither
						// completed nor canceled and is unsigned.
						var mpf_instance = MultiPartFormInstance.App.Get(tempApp.MultiPartFormInstanceID.Value);
						mpf_instance.CanceledOn = null;
						mpf_instance.CompletedOn = null;
						mpf_instance.Signature = null;
						mpf_instance.SignatureDate = null;
						// Only the form instance is saved; the application record itself is not
						// modified.
						ret += MultiPartFormInstance.App.Update(mpf_instance);
					}
				}
				return ret;
			}


			/// <summary>
			/// Returns the first application found for the lead under the default search, or null
			/// when the lead has none.
			/// </summary>
			public static LeadApplication.Full GetSingleForLead(Guid LeadID)
		{
			PagedResult<LeadApplication.Full> tempResult = LeadApplication.App.GetByLeadID(LeadID, null);
			return tempResult.FirstOrDefault();
		}

		/// <summary>
		/// Looks up the application that owns a given form instance, returning null when none is
		/// found.
		/// </summary>
		public static LeadApplication.Full GetSingleForMultiPartFormInstance(Guid MultiPartFormInstanceID)
		{
			PagedResult<LeadApplication.Full> tempResult = LeadApplication.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null);
			return tempResult.FirstOrDefault();
		}

			/// <summary>
			/// Makes sure that this Lead has a LeadApplication object associated with it
			/// pre-filled with Date of Application as Now and if a Multi-Part Form exists, creates
			/// a new MPF Instance for that LeadApplication as well
			/// </summary>
			/// <param name="LeadID"></param>
			public static Common.Lib.Validation.ValidationResultCollection TryReconcile(Guid LeadID)
		{
			// Converts both failure paths into a result collection: a null from Reconcile and any
			// exception thrown inside it.
			try
			{
			// Reconcile returns null when its final validation fails, so that case is turned into
			// an exception and handled by the same catch block.
			if (LeadApplication.App.Reconcile(LeadID) == null)
				throw new Exception("Unable to reconcile Lead Application.");
			return Common.Lib.Validation.ValidationResultCollection.Success;
			}
			catch(Exception ex)
			{
				// The caught exception is added to a new collection, so callers receive failures
				// as validation results instead of exceptions.
				Common.Lib.Validation.ValidationResultCollection ret = Common.Lib.Validation.ValidationResultCollection.Success;
				ret.Add(ex);
				return ret;
			}
		}

			/// <summary>
			/// Saves the application changes and then moves the lead through its statuses in one
			/// read-committed transaction. Nothing is committed unless every step succeeds.
			/// </summary>
			public static Common.Lib.Validation.ValidationResultCollection UpdateAndEnter(System.Guid LeadApplicationID, System.Guid LeadID, Common.Lib.ParameterDictionary Changes, bool SkipInquiry)
			{
				// If the scope is disposed without Complete, the update and every status entry
				// made inside it are rolled back together.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					// This calls the overridden Update below, which also validates and saves
					// custom form values.
					ValidationResultCollection vrc = LeadApplication.App.Update(LeadApplicationID, Changes);

					if (vrc.WasSuccessful)
					{
						// The inquiry-skipped status is entered first and only on request, so the
						// lead's history shows it before the application statuses.
						if (SkipInquiry)
						{
							var inquirySkipped = new InquirySkippedLeadStatus();
							vrc += inquirySkipped.Enter(LeadID);
						}
					}

					// Both application statuses are entered in this order. The second is attempted
					// even if the first one failed, because its result is only checked at the end.
					if (vrc.WasSuccessful)
					{
						var appCreated = new ApplicationCreatedLeadStatus();
						vrc += appCreated.Enter(LeadID);

						var underway = new ApplicationUnderwayLeadStatus();
						vrc += underway.Enter(LeadID);
					}

					// The single success check here decides whether the update and the status
					// changes commit together.
					if (vrc.WasSuccessful)
						scope.Complete();

					return vrc;
				}
			
			}

			/// <summary>
			/// Makes sure that this Lead has a LeadApplication object associated with it
			/// pre-filled with Date of Application as Now and if a Multi-Part Form exists, creates
			/// a new MPF Instance for that LeadApplication as well
			/// </summary>
			/// <param name="LeadID"></param>
			public static LeadApplication.Full Reconcile(System.Guid LeadID)
			{

			   // Every write below shares this transaction. An exception, or a false WasSuccessful
			   // at the end, leaves the scope uncompleted, so the changes roll back.
			   using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					// Gathers the results of the saves and of the metadata cascade; its final
					// state decides the commit.
					ValidationResultCollection vrc = ValidationResultCollection.Success;

				//Find LeadApplication object for this Lead
				PagedResult<LeadApplication.Full> tempResult = LeadApplication.App.GetByLeadID(LeadID, null);
				// Only the first application for the lead is considered; any others are ignored
				// here.
				LeadApplication app = tempResult.FirstOrDefault();


				//If no LeadApplication object exists for this Lead - create one and set it's MPF Instance
				if (app == null)
				{
						// NewWithLeadID returns an unsaved object, and nothing is written until
						// the Update call below.
						app = LeadApplication.App.NewWithLeadID(LeadID);
						// The current UTC time is converted to the client's timezone and stored as
						// text, because DateOfApplication is a string column.
						app.DateOfApplication = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();

						// The enrollment configuration for the lead's program decides whether a
						// form instance is needed; with no configuration, the application is saved
						// without one.
						LeadEnrollmentConfigurationJoinProgram cfg_program_join = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);

						if (cfg_program_join != null && cfg_program_join.ApplicationMultiPartFormID != null)
						{
							Lead l = Lead.App.Get(LeadID);
							// For example, a lead Jane Doe gets a form instance titled
							// "Application Form for Jane Doe".
							string FormInstanceTitle = $"Application Form for {l.Firstname} {l.Lastname}";

							// The form instance is created before the application is saved, so the
							// first save already has its ID.
							var form_instance = MultiPartFormInstance.App.Create(cfg_program_join.ApplicationMultiPartFormID.Value, FormInstanceTitle);
							app.MultiPartFormInstanceID = form_instance.MultiPartFormInstanceID;
						}

						// Update saves the new application. A failure throws with the first error
						// message, which leaves the using block and rolls the transaction back.
						vrc += LeadApplication.App.Update(app);
						if (vrc.WasSuccessful == false)

							throw new Exception("Unable to create Lead Application: " + vrc.ExceptionsWarningsAndFatals[0].Message);

					// The saved record is reloaded as Full because MetaDataGroupID exists only as
					// a computed search value.
					var cloned_app = LeadApplication.App.GetFull(app.LeadApplicationID);
					// Custom field values entered on the lead's inquiry are copied only when both
					// the inquiry and the new application have a metadata group.
					LeadInquiry.Full linqu = LeadInquiry.App.GetSingleForLead(LeadID);

						if (cloned_app.MetaDataGroupID.HasValue && linqu != null && linqu.MetaDataGroupID.HasValue)
						{
							// Cascade copies the inquiry's values into the application under the
							// application's class ID and metadata group. Its result joins vrc, so
							// a failure here makes Reconcile return null.
							vrc += MetaDataValue.App.Cascade(
							linqu.LeadInquiryID,
							cloned_app.LeadApplicationID,
							cloned_app.GetSystemClassId(),
							cloned_app.MetaDataGroupID.Value);
						}
				}
				else
				{

					//If there is already a LeadApplication and it doesn't have a Multi Part Form assigned but there's one set
					//for the Lead's current configuration, reconcile the MPF
					if (app.MultiPartFormInstanceID == null)
					{
						// An existing application is only given a form instance if it has none and
						// the lead's configuration names a form. Existing instances are never
						// replaced.
						LeadEnrollmentConfigurationJoinProgram cfg_program_join = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
						if (cfg_program_join != null && cfg_program_join.ApplicationMultiPartFormID != null)
						{
							Lead l = Lead.App.Get(LeadID);
							string FormInstanceTitle = $"Application Form for {l.Firstname} {l.Lastname}";

							var form_instance = MultiPartFormInstance.App.Create(cfg_program_join.ApplicationMultiPartFormID.Value, FormInstanceTitle);
							app.MultiPartFormInstanceID = form_instance.MultiPartFormInstanceID;

							// This save happens only when a new instance was attached; otherwise
							// the existing record is left as it is.
							vrc += LeadApplication.App.Update(app);
						}
					}

				}

				// A failure here returns null without Complete, so everything done in this call is
				// rolled back.
				if (vrc.WasSuccessful)
				{
					var ret = LeadApplication.App.GetFull(app.LeadApplicationID);
					// The display title is set only on the returned object and is never saved; for
					// example, "Lead Application for " followed by the lead's title.
					ret.PublicDisplayTitle = $"Lead Application for {ret.LeadTitle}";
					// Complete must come before the return, because the scope commits only if it
					// is marked complete before it is disposed.
					scope.Complete();
					return ret;
				}
				else
					return null;
			}
			}


			/// <summary>
			/// Overrides the generic update so that custom form values sent under the "MetaDatas"
			/// key are validated and saved in the same transaction as the record.
			/// </summary>
			public static Common.Lib.Validation.ValidationResultCollection Update(System.Guid PrimaryKeyID, Common.Lib.ParameterDictionary Changes)
			{
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					// The base class is named explicitly; a plain Update call here would bind to
					// this same overload and recurse forever.
					ValidationResultCollection vrc = GalsanexCrudApplicationLogic<LeadApplication, Data.tw_LeadApplication, Full, Guid, App>.Update(PrimaryKeyID, Changes);
					if (vrc.WasSuccessful)
					{
						Full LeadApplication = App.GetFull(PrimaryKeyID);

						// MetaDatas must be a dictionary of field names to values; when it is
						// absent, only the record fields are updated.
						var MetaDatas = Changes.GetValueOr<Dictionary<string, object>>("MetaDatas", null);
						if (MetaDatas != null)
						{
							if (LeadApplication.MetaDataGroupID.HasValue)
							{
								// Only the presence of the "PublicOnly" key matters: a value of
								// false still sets publicOnly to true.
								bool publicOnly = Changes.ContainsKey("PublicOnly");

								// Values are handled only when the application has a metadata
								// group; otherwise the MetaDatas entry is silently ignored.
								vrc += MetaDataValue.App.ValidateAndReconcile(
									PrimaryKeyID,
									LeadApplication.GetSystemClassId(),
									LeadApplication,
									LeadApplication.MetaDataGroupID.Value, new ParameterDictionary(MetaDatas), publicOnly);

							}
						}
					}

					// Either the record and its custom values are committed together, or neither
					// is.
					if (vrc.WasSuccessful)
						scope.Complete();

					return vrc;
				}			
			}

			/// <summary>
			/// Picks the application due date for a lead. The program-level override comes first,
			/// then the first enrollment configuration for the lead's super term. If neither yields
			/// text, the result is null instead of an empty string.
			/// </summary>
			public static string GetDefaultDueDate(Guid LeadID)
			{
			string ret = "";
			Lead lead = Lead.App.Get(LeadID);
			// The join can be missing, in which case the search goes straight to the super-term
			// configuration.
			LeadEnrollmentConfigurationJoinProgram program_join = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
			if (program_join != null)
			{
				// An empty override counts as no override, because the next check falls through on
				// empty as well as null.
				ret = program_join.ApplicationDueDateOverride;
			}
			if (string.IsNullOrEmpty(ret))
			{
				// The lead is loaded first because its SuperTermID selects the fallback
				// configuration; only the first page of that search is inspected.
				var cfg = LeadEnrollmentConfiguration.App.GetBySuperTermID(lead.SuperTermID, null).PagedData;
				if (cfg != null)
				{
				// Only the first configuration returned is used, even when the super term has
				// several.
				var first_cfg = cfg.FirstOrDefault();
					if (first_cfg != null)
					{
					if (string.IsNullOrEmpty(ret))
						ret = first_cfg.ApplicationDueDate;
					}
				}
			}
			// Empty text is turned into null, so callers only need to test for null.
			if (string.IsNullOrEmpty(ret))
				ret = null;

			return ret;
		}
 
			/// <summary>
			/// Created to support finding Lead Applications which are completed in between start and end datetimes.
			/// </summary>
			/// <param name="BeginDateTime"></param>
			/// <param name="EndDateTime"></param>
			/// <param name="Modifier"></param>
			/// <returns></returns>
			public static PagedResult<LeadApplication.Full> GetAllWithDateRange(string BeginDateTime, string EndDateTime, QueryModifier Modifier)
			{
				// The context stays open for the whole method because the query runs inside Apply.
				using (Data.PlatformDataContext context = NewDataContext)
				{
					// CompletedOn is text, so the bounds are compared as strings and both ends are
					// inclusive. The bounds must use the same sortable format as the stored values
					// for the range to be chronological.
					IQueryable<Full> query = search_query(context, null).Where(l => l.CompletedOn.CompareTo(BeginDateTime) >= 0 && l.CompletedOn.CompareTo(EndDateTime) <= 0);
					// The base query is built with a null modifier, and the caller's Modifier,
					// which may add sorting, paging and filters, is applied only here.
					return query.Apply(context, Modifier);
				}
			}

			#endregion
		}

		/// <summary>
		/// Holds the filters offered for lead applications. Each SystemFilter method returns a
		/// query of LeadApplicationIDs that match, and its Parameter attributes describe the inputs
		/// the filter editor asks for.
		/// </summary>
		public class SystemFilters
		{
			/// <summary>
			/// The custom-form filters below all pass their parameters unchanged to the matching
			/// MetaDataValue filter, with the key picker limited to keys used on lead applications.
			/// </summary>
			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)")]
			[Parameter("MetaDataKey", "string", Order = 0, PickListType = typeof(MetaDataUniqueKeysForLeadApplicationPickList),Title="'Key' for the field that should be filled in")]
			public static IQueryable<Guid> CustomFormHasKey(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				// The query is returned unexecuted so the caller can combine it with other filters
				// in the same context.
				IQueryable<Guid> query = MetaDataValue.SystemFilters.HasKey(Context, Parameters);
				return query;
			}

			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter by Checkbox Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadApplicationPickList), Order = 0, Title = "'Key' for the field you're filtering")]
			[Parameter("Value", "Boolean", Order = 3, Title= "Check this box if field should be Checked, uncheck if the field should be Unchecked")]
			public static IQueryable<Guid> CustomFormFilterCheckmarkValues(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				IQueryable<Guid> query = MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);
				return query;
			}

			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadApplicationPickList), Order = 0, Title= "'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order = 1)]
			[Parameter("Value", "String", Order = 3)]
			public static IQueryable<Guid> CustomFormFilterTextValues(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				IQueryable<Guid> query = MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);
				return query;
			}

			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter by Whole Number Input Box Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadApplicationPickList), Order = 0, Title= "'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
			[Parameter("Value", "int", Order = 3)]
			public static IQueryable<Guid> CustomFormFilterIntegerValues(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				IQueryable<Guid> query = MetaDataValue.SystemFilters.FilterIntegerValues(Context,Parameters);
				return query;
			}

			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter by Decimal Input Box Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadApplicationPickList), Order = 0, Title= "'Key' for the field you're filtering")]
			[Parameter("Operator", "string",typeof(NumberConditionOperatorPickList), Order = 1)]
			[Parameter("Value", "decimal", Order = 3)]
			public static IQueryable<Guid> CustomFormFilterFloatingPointValues(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				IQueryable<Guid> query = MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);
				return query;
			}

			[SystemFilter(typeof(LeadApplication), Title = "Custom Form Data: Filter by Date Input Box Values")]
			[Parameter("MetaDataKey", "String", Order = 0, PickListType = typeof(MetaDataUniqueKeysForLeadApplicationPickList), Title= "'Key' for the field you're filtering")]
			[Parameter("Operator", "string",typeof(NumberConditionOperatorPickList), Order = 1)]
			[Parameter("Value","DateTime",Order=3)]
			public static IQueryable<Guid> CustomFormFilterDateTimeValues(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
			{
				
				IQueryable<Guid> query = MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);
				return query;
			}


		/// <summary>
		/// Builds the readable title of a "Specific File Uploaded" filter, which the attribute on
		/// MPFFileUploaded names through TitleMethodName.
		/// </summary>
		public static string DescribeMPFForFileUpload(Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			var mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			var item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			var choice = Parameters.GetValueOr("Choice", false);

			// Returns null until both the form and the item have been picked, since no title can
			// be built yet.
			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			var mpf = MultiPartForm.App.Get(mpf_id.Value);
			var item = MultiPartFormPageItem.App.Get(item_id.Value);
			// For example, a form "Intake" and an item "Transcript" with Choice checked give
			// "Intake - Transcript : File Uploaded".
			return $"{mpf.Title} - {item.Title} : {(choice ? "File Uploaded" : "File NOT Uploaded")}";
		}

		/// <summary>
		/// The item picker depends on the chosen form through DynamicPickListPropertyName, so only
		/// file-upload items from that form are listed.
		/// </summary>
		[SystemFilter(typeof(LeadApplication), Title = "Specific File Uploaded", TitleMethodType = typeof(SystemFilters), TitleMethodName = "DescribeMPFForFileUpload")]
		[Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
		[Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFFileUploadOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
		[Parameter("Choice", "Boolean", Title = "Check for uploaded, leave unchecked for NOT uploaded", Order = 10)]
		public static IQueryable<Guid> MPFFileUploaded(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			// Choice defaults to false when absent, so a filter saved without it looks for missing
			// uploads.
			Guid? mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			Guid? item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			bool choice = Parameters.GetValueOr("Choice", false);

			// Returns null rather than an empty query when the form or the item is missing.
			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			// Keeps applications whose form instance uses the chosen form. For each one it finds
			// the item's "UploadedFile" data row and the first document filename joined to it.
			// Checked keeps rows with a filename; unchecked keeps rows where no data row, no join
			// or no filename was found.
			IQueryable<Guid> ret = Context.GetTable<Data.tw_LeadApplication>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value)
						.Where(r =>
							choice == true ?
							Context.GetTable<Data.tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID && d.MultiPartFormPageItemID == item_id.Value && d.PropertyName == "UploadedFile")
									.Select(d => Context.GetTable<Data.tw_DocumentJoin>().Where(dj => dj.ParentID == d.MultiPartFormInstanceDataID).Select(dj => dj.tw_Document.Filename).FirstOrDefault()).FirstOrDefault() != null
							:
							Context.GetTable<Data.tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID && d.MultiPartFormPageItemID == item_id.Value && d.PropertyName == "UploadedFile")
									.Select(d => Context.GetTable<Data.tw_DocumentJoin>().Where(dj => dj.ParentID == d.MultiPartFormInstanceDataID).Select(dj => dj.tw_Document.Filename).FirstOrDefault()).FirstOrDefault() == null
						)
						.Select(r => r.LeadApplicationID);
			return ret;
		}

		/// <summary>
		/// Builds the readable title of an "Agreed to Condition" filter, ending in "Yes" or "NO"
		/// depending on Choice.
		/// </summary>
		public static string DescribeMPFForAgree(Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			var mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			var item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			var choice = Parameters.GetValueOr("Choice", false);

			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			var mpf = MultiPartForm.App.Get(mpf_id.Value);
			var item = MultiPartFormPageItem.App.Get(item_id.Value);
			return $"{mpf.Title} - {item.Title} : Agreed to: {(choice ? "Yes" : "NO")}";
		}

		/// <summary>
		/// Only agreement-type items of the chosen form are offered by the item picker.
		/// </summary>
		[SystemFilter(typeof(LeadApplication), Title = "Agreed to Condition", TitleMethodType = typeof(SystemFilters), TitleMethodName = "DescribeMPFForAgree")]
		[Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
		[Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFAgreedOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
		[Parameter("Choice", "Boolean", Title = "Check for Agreed, leave unchecked for NOT Agreed", Order = 10)]
		public static IQueryable<Guid> MPFAgreed(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			Guid? mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			Guid? item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			bool choice = Parameters.GetValueOr("Choice", false);

			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			// Reads the item's "Agree" value as text. Null or empty counts as false, anything else
			// goes through Convert.ToBoolean, and the first value found must equal Choice.
			IQueryable<Guid> ret = Context.GetTable<Galsanex.Platform.Application.Data.tw_LeadApplication>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value)
						.Where(r => r.tw_MultiPartFormInstance.tw_MultiPartFormInstanceDatas.Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID && d.MultiPartFormPageItemID == item_id.Value && d.PropertyName == "Agree").Select(d => d.TextValue == null || d.TextValue == "" ? false : Convert.ToBoolean(d.TextValue)).FirstOrDefault() == choice)
						.Select(r => r.LeadApplicationID);
			return ret;
		}

		/// <summary>
		/// Builds the readable title of a "Yes or No answer to Question" filter from the form
		/// title, the item title and the Choice flag.
		/// </summary>
		public static string DescribeMPFYesOrNo(Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			var mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			var item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			var choice = Parameters.GetValueOr("Choice", false);

			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			var mpf = MultiPartForm.App.Get(mpf_id.Value);
			var item = MultiPartFormPageItem.App.Get(item_id.Value);
			return $"{mpf.Title} - {item.Title} : Agreed to: {(choice ? "Yes" : "NO")}";
		}

		/// <summary>
		/// Only yes-or-no items of the chosen form are listed, and Choice picks which answer to
		/// match.
		/// </summary>
		[SystemFilter(typeof(LeadApplication), Title = "Yes or No answer to Question", TitleMethodType = typeof(SystemFilters), TitleMethodName = "DescribeMPFYesOrNo")]
		[Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
		[Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFYesOrNoOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
		[Parameter("Choice", "Boolean", Title = "Check for YES, leave unchecked for NO", Order = 10)]
		public static IQueryable<Guid> MPFYesOrNo(System.Data.Linq.DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
		{
			Guid? mpf_id = Parameters.GetValueOr("MultiPartFormID", (Guid?)null);
			Guid? item_id = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
			bool choice = Parameters.GetValueOr("Choice", false);

			if (!mpf_id.HasValue || !item_id.HasValue)
				return null;

			// The item's "Choice" text is compared to "Yes" or "No", and a blank answer is treated
			// as "No", so blank answers match an unchecked filter.
			IQueryable<Guid> ret = Context.GetTable<Galsanex.Platform.Application.Data.tw_LeadApplication>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value)
						.Where(r => r.tw_MultiPartFormInstance.tw_MultiPartFormInstanceDatas.Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID && d.MultiPartFormPageItemID == item_id.Value && d.PropertyName == "Choice").Select(d => d.TextValue == null || d.TextValue == "" ? "No" : d.TextValue).FirstOrDefault() == (choice == true ? "Yes" : "No"))
						.Select(r => r.LeadApplicationID);
			return ret;
		}

		}

		#region CascadingDelete block

		/// <summary>
		/// Delete hook attached to LeadApplication by the attribute at the top of the class.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{

			/// <summary>
			/// Runs before a delete and can return Confirmation results that the caller shows
			/// before deleting.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				// Objects that are not a LeadApplication return success at once.
				LeadApplication to_delete_or_null = to_delete as LeadApplication;
				if (to_delete_or_null == null)
					return ret;
				// Work in this block runs in a read-committed transaction that commits only when
				// the result collection is successful.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{

					string ConfirmationMessage = "";
					if (!string.IsNullOrEmpty(ConfirmationMessage) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmationMessage
						});

					if (ret.WasSuccessful)
						scope.Complete();

					return ret;
				}
			}
		}
		#endregion


		/// <summary>
		/// The XmlType attribute gives Full its own XML type name and namespace when it is
		/// serialized.
		/// </summary>
		[System.Xml.Serialization.XmlType("LeadApplicationFull", Namespace = "https://www.schemas.example/schemas/LeadApplicationFull")]
		public class Full : LeadApplication, IExtend<LeadApplication, Full>
		{
			public Full() : base() { }
			/// <summary>
			/// Both constructors fill the object with ApplicationCommon.Apply, from a single source
			/// object or from an argument array.
			/// </summary>
			public Full(object obj) : base()
			{
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args) : base()
			{
				ApplicationCommon.Apply(this, args);
			}

			#region Full Fields

			[DataField]
			[NiceName("Multi-Page Form Instance")]
			public string MultiPartFormInstanceTitle { get; set; }

			[DataField]
			[NiceName("Responsible Person")]
			public string ResponsiblePersonTitle { get; set; }

			/// <summary>
			/// The three Title properties carry the display names named in the ForeignKey
			/// attributes of the base class.
			/// </summary>
			[DataField]
			[NiceName("Lead")]
			public string LeadTitle { get; set; }

			/// <summary>
			/// The properties from here on match the keys in AdditionalSelections or are set by
			/// code in this class, such as PublicDisplayTitle in Reconcile.
			/// </summary>
			public Guid? InvoiceID { get; set; }
			public Guid? MultiPartFormID { get; set; }
			public string MultiPartFormTitle { get; set; }
			public string ResponsiblePersonName { get; set; }
			public string LeadFirstname { get; set; }
			public string LeadLastname { get; set; }
			public string ProgramTitle { get; set; }
			public string SuperTermTitle { get; set; }
			public string Gender { get; set; }
			public string DateOfBirth { get; set; }
			public string GridName { get; set; }
			public Guid? MetaDataGroupID { get; set; }
			/// <summary>
			/// Set only by Reconcile on the returned object and never saved.
			/// </summary>
			public string PublicDisplayTitle { get; set; }

			public Guid? SuperTermID { get; set; }
			public Guid? ProgramID { get; set; }
			/// <summary>
			/// Non-nullable, so a lead with no re-enrollment value reads as false when filtered in
			/// FullSearch.
			/// </summary>
			public bool IsReenrollment { get; set; }
			public bool HasNoPayment { get; set; }
			public string StartedOn { get; set; }
			public string CompletedOn { get; set; }
			public string CanceledOn { get; set; }
			public string Signature { get; set; }
			public string SignatureDate { get; set; }
			public decimal? Amountdue { get; set; }
			/// <summary>
			/// Nullable values that FullSearch treats as false when null.
			/// </summary>
			public bool? HasInvoice { get; set; }
			public bool? PaidInFull { get; set; }

			public Guid? ApplicationMultiPartFormID { get; set; }

			/// <summary>
			/// Not referenced anywhere else in this class.
			/// </summary>
			public bool HasSavedPDFFile { get; set; }
			#endregion
			#region Inherited Method Modifications
			#endregion
		}
		/// <summary>
		/// Pick list of lead applications, sorted by DateOfApplication. Each item shows that date
		/// text and uses the application ID as its value.
		/// </summary>
		public class LeadApplicationPickList : PickList
		{
			#region Inherited Methods 
			/// <summary>
			/// The key may be a ParameterDictionary with a LeadApplicationID to narrow the search;
			/// any other key, or null, lists all applications.
			/// </summary>
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				List<PickListItem> tempRetval = new List<PickListItem>();
				// Default sorting by DateOfApplication sorts the stored text, not a parsed date.
				var tempQueryModifier = QueryModifier.EnsureDefaultSorting(null, "DateOfApplication");
				PagedResult<LeadApplication.Full> tempResult = null;
				bool doTheSearch = true;

				// A key that is not a ParameterDictionary becomes an empty dictionary, so the
				// checks below never see null.
				var kparms = (key as ParameterDictionary) ?? new ParameterDictionary();

				if (kparms != null)
				{
					// A null value under LeadApplicationID is ignored, and the search then stays
					// unfiltered.
					if (kparms.ContainsKey("LeadApplicationID"))
					{
						var foundKey = kparms["LeadApplicationID"];
						if (foundKey != null)
							tempQueryModifier.AddSearch("LeadApplicationID", foundKey.ToString());
					}
				}

				// The search always runs here, because doTheSearch is never set to false.
				if (doTheSearch)
					tempResult = LeadApplication.App.Search(tempQueryModifier);

				// An empty result becomes one "None to display" item with a null value instead of
				// an empty list.
				if (tempResult == null || tempResult.TotalRecords == 0)
				{
					return new List<PickListItem>() 
						{
							new PickListItem("None to display", (string)null)
						};
				}

				foreach (var item in tempResult)
				{
					// Convert.ToString turns null values into empty strings, so the list never
					// holds null labels or values.
					tempRetval.Add(new PickListItem(Convert.ToString(item.DateOfApplication), Convert.ToString(item.LeadApplicationID)));
				}

				return tempRetval;
			}

			/// <summary>
			/// The type the pick list returns values for; the setter below deliberately discards
			/// assignments.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(LeadApplication);
				}
				// Assignments are ignored, so the getter always returns LeadApplication.
				set
				{
					//nothing needed here
				}
			}
			/// <summary>
			/// The view used when the pick list opens in Finder mode.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.LeadApplicationView);
				}
			}


			#endregion
		}
	}
}
