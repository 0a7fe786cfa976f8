/*
 * Defines a multi-page form record, its stored fields with their display and default settings, and
 * the static App logic that queries, copies, updates, deletes and sends completion alerts for
 * forms. Data access goes through NewDataContext, which builds a new PlatformDataContext on every
 * access, so each query method wraps it in a using block and materializes its result before the
 * block ends. Copy walks the tree from form to pages to items to item data. CascadingDelete walks
 * pages, request batches and instances. Both run inside a read-committed transaction and call
 * Complete only when every step succeeded. The nested Validates and CascadingDelete classes are
 * attached through attributes on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application{
	#region Validates and CascadingDeletes, etc. traits

	// These attributes attach the nested Validates and CascadingDelete classes below, so saves run
	// Validate and deletes run OnBeforeDelete.
	[MultiPartForm.Validates]
	[MultiPartForm.CascadingDelete]

	#endregion

	public partial class MultiPartForm:GalsanexPlatformObject<MultiPartForm,tw_MultiPartForm>{



		/// <summary>
		/// A new Guid is assigned on creation; the field is hidden and disabled, so users never
		/// edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired()]
		[NiceName("Multi-Page Form")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid MultiPartFormID { get; set; }

		/// <summary>
		/// Defaults to an empty string on creation, but is required. Copy appends " - Copy" to it.
		/// </summary>
		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public String Title { get; set; }

		/// <summary>
		/// The system classes that a MPF can have are:
		/// Enrollment, Person, Lead Application, Lead Contract.
		/// </summary>
		[MultiPartFormSystemClassesPickList]
        [ForeignKey(typeof(SystemClass), "Title", "SystemClassTitle", "Form Used For")]
		[IsRequired()]
		[NiceName("Form Used For", "<ul> <li><strong>Enrollments:</strong> Collects data about a <em>student enrolled in the school</em>. Primarily used to send to parents of students to provide information about their child. Sample information collected by this form: a student's emergency contacts, a student's health records, documents to be stored in a student's record. If you intend to collect information about a student, select 'Enrollments' as your MPF form.</li>" +
			"<li><strong>People:</strong> Collects data about a <em>person</em> themself. Primarily used to send directly to parents, volunteers, students, donors and others to provide information about <em>themselves</em>. This form is <em>NOT</em> meant to be sent to a person to fill out information about someone else (e.g., their child). Sample information collected by this form: a person's contact information (address, email, phone, etc.), a person's health records, a person's volunteering preferences, etc. If you intend to collect information about a person themself, select 'People' as your MPF form.</li>" +
			"<li><strong>Lead Applications:</strong> Used for online applications. It can be filled out by the parent of a student or by the student self-applicant themself during the admissions process.</li>" +
			"<li><strong>Lead Contracts:</strong> Used for online enrollment contracts. It can be filled out by the parent of a student or by the student self-applicant themself during the enrollment process. Contract forms may contain fees and tuition costs that can be collected online .</li></ul>")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Int32 SystemClassID { get; set; }

		/// <summary>
		/// Defaults to true, so new forms require a signature until it is unchecked.
		/// </summary>
		[IsRequired()]
		[NiceName("Require Signature")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(true)]
		public Boolean RequireSignature { get; set; }

		/// <summary>
		/// Defaults to "Any", and the choices come from the MultiPartFormsSignaturesAllowedPickList
		/// attribute.
		/// </summary>
		[IsRequired()]
		[NiceName("Signatures Allowed", "Check the box next to 'Require Signature' if you wish to require a signature for submission of the form. Then, in the drop-down field labeled 'Signatures Allowed' select the type of signature you allow: (A) the 'eSignature' option will require an electronic signature where the user types in their name into a field at the end of the form, (B) the 'Offline' option will require that the user print out the form, physically sign it and then mail it with their signature(s) to your institution (don't worry, you'll still have the digital version of the form so you won't have to re-enter any data that the user already entered), (C) the 'Any' option allows either form of signature to fulfill the signature requirement." +
			"<br /><br />NOTE: When a user submits an electronic signature, the following message will appear above the signature box (this message cannot be edited):" +
			"<br />\"By my signature below, I certify the information I provided on and in connection with this form is true, accurate and complete. I also certify that I have reviewed all policies set forth in this form and agree to them.\"")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("Any")]
		[MultiPartFormsSignaturesAllowedPickList]
		public String SignaturesAllowed { get; set; }

		/// <summary>
		/// Defaults to "Any". Validates rejects "Any" and "Credit Card" when no payment processor
		/// is configured, so with no processor a new form saved with its defaults fails validation
		/// until this is changed.
		/// </summary>
		[IsRequired()]
		[NiceName("Payments Allowed", "If you will not require any payment for any reason upon submission of the form, you may ignore the 'Payments Allowed' field. If you will be requiring some kind of payment upon submission of this form (e.g., application fee, field trip fee, tuition deposit, etc.) then you may select the type of payment allowed. Some payment options (Credit Card and eCheck) require an Authorize.net payment gateway account. If you would like to accept such kinds of payments and have not set up an account with Authorize.net, contact support@studentsuite.example for further assistance.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("Any")]
		[MultiPartFormsPaymentsAllowedPickList]
		public String PaymentsAllowed { get; set; }

		/// <summary>
		/// Set to the current time on creation and disabled for editing.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		/// <summary>
		/// Nullable, with no default, so records may carry no creator id.
		/// </summary>
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Also starts at the current time on creation; like Created it is disabled in the editor.
		/// </summary>
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		/// <summary>
		/// Nullable like CreatedBy, so it can stay empty.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Where should the logo go?
		/// </summary>
		[NiceName("Show Logo")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("None")]
		public String ShowLogo { get; set; }

		/// <summary>
		/// Where should the address go of the rstate
		/// </summary>
		[NiceName("Show Address")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("None")]
		public String ShowAddress { get; set; }

		/// <summary>
		/// Defaults to false, so page numbers are off until enabled.
		/// </summary>
		[IsRequired()]
		[NiceName("Show Page Numbers")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public Boolean ShowPageNumbers { get; set; }

		/// <summary>
		/// Defaults to false. Turning it on through App.Update requires the watermark image file to
		/// exist when called within a web request.
		/// </summary>
		[IsRequired()]
		[NiceName("Include Watermark")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public Boolean IncludeWatermark { get; set; }

		/// <summary>
		/// Defaults to false, so the cover-costs option is offered only when enabled.
		/// </summary>
		[IsRequired()]
		[NiceName("Enable 'Help Us Cover Costs' Option", "When you accept online payments, your nonprofit pays a small fee to Authorize.net to process that transaction (typically, between 0.75% for ACH/eCheck and 2.9% + $0.30/transaction for credit cards). " +
            "By enabling 'Help Us Cover Costs,' you can offer the payer the option of covering the minor added fee of processing their online payment in the form of a small one-time donation to your organization that is added to their subtotal. " +
            "You can easily adjust the percentage added from your JalmeVo 'Client Settings > Multi-Page Forms' tab or turn the feature off altogether by leaving this box unchecked. " +
            "This benefits both you and the payer: your organization recoups processing costs while the payer is assured that 100% of their intended payment goes to a cause they support. " +
            "(Note: these small one-time additional payments to cover fees will be treated like any other actual donations to your organization and will use the donation template settings you " +
            "select in 'Client Settings > Donations' to determine the campaign of the donation, the confirmation emails the donor receives, etc.)")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public Boolean ShowHelpUsCoverCosts { get; set; }

		#region constructors
		/// <summary>
		/// Parameterless constructor used by NewDataContext and by the framework when it creates
		/// new records.
		/// </summary>
		public MultiPartForm(){}

		/// <summary>
		/// Wraps a database row; GetFirstPage-style projections and GetForPage use this to turn
		/// tw_MultiPartForm rows into objects.
		/// </summary>
		public MultiPartForm(tw_MultiPartForm obj):base(obj){}

		#endregion

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 allows queries to run up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext(){
			return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000};
		}

		protected static PlatformDataContext NewDataContext{
			get{
				// Creates a throwaway instance only to reach GetDataContext. Each access returns a
				// new context that the caller must dispose, which is why every use below sits in a
				// using block.
				return new MultiPartForm().GetDataContext() as PlatformDataContext;
			}
		}

		#region SystemClass

		public override int GetSystemClassId () {
			return 6510;
		}

		#endregion

		/// <summary>
		/// The name of this object in the Securables system.
		/// </summary>
		public override string SecurableName {
			get {
				// Must match the name this object is registered under for permission checks.
				return "MultiPartForm";
			}
		}

		#region static methods and inner classes to make this object work within the JalmeVo App/Crudappp framework

		public partial class App:GalsanexCrudApplicationLogic<MultiPartForm, tw_MultiPartForm, Full, Guid, App>{

			/// <summary>
			/// How many items (widgets) on this form's pages hold data stored by filled-out forms.
			/// </summary>
			public static int GetCountOfItemsWithInstanceData(Guid MultiPartFormID)
			{
				using(var ctx = NewDataContext)
				{
					// Joins pages to their items and keeps items that have at least one data row.
					// It counts items, not data rows: one item with five data rows adds 1.
					// CascadingDelete relies on this count being zero before it deletes anything.
					return (from p in ctx.tw_MultiPartFormPages
							join i in ctx.tw_MultiPartFormPageItems on p.MultiPartFormPageID equals i.MultiPartFormPageID
							where p.MultiPartFormID == MultiPartFormID && ctx.tw_MultiPartFormPageItemDatas.Any(d => d.MultiPartFormPageItemID == i.MultiPartFormPageItemID)
							select i).Count();
				}
			}

			/// <summary>
			/// Get MultiPartForms by SystemClass (Enrollment, EducationPlan, Person...)
			/// </summary>
			/// <param name="SystemClassID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static PagedResult<Full> GetBySystemClassID(int SystemClassID, QueryModifier modifier = null)
			{
				// When the caller passes a modifier, that same object gets the filter added to it,
				// so the caller's modifier is changed by this call.
				modifier = modifier ?? new QueryModifier();
				// The filter compares the column to the id's text form with type name
				// "System.Int32", e.g. SystemClassID 7 gives a filter value of "7".
				modifier.AddColumnFilter(new ColumnFilter("SystemClassID", typeof(Int32).ToString(), SystemClassID.ToString()));
				return App.Search(modifier);
			}

			/// <summary>
			/// Make a new MultiPartForm from SystemClassID (Enrollment, EducationPlan, Person...)
			/// </summary>
			/// <param name="SystemClassID"></param>
			/// <returns></returns>
			public static MultiPartForm NewWithSystemClassID(int SystemClassID)
			{
				// Passes SystemClassID through New's parameter dictionary so the new form starts
				// with that type preset. Other fields take their attribute defaults.
				var obj = New(new ParameterDictionary().AddTo("SystemClassID",SystemClassID));
				return obj;
			}

			public static MultiPartFormPage GetFirstPage(Guid MultiPartFormID)
			{
				using(var ctx = NewDataContext)
				{
					// The first page is the one with the lowest Order. Returns null when the form
					// has no pages. FirstOrDefault runs the query before the context is disposed.
					return ctx.tw_MultiPartFormPages.Where(x=>x.MultiPartFormID == MultiPartFormID).OrderBy(x=>x.Order).Select(x=>new MultiPartFormPage(x)).FirstOrDefault();
				}
			}

			/// <summary>
			/// Update and check for watermark.
			/// </summary>
			/// <param name="PrimaryKeyID"></param>
			/// <param name="Changes"></param>
			/// <returns></returns>
			public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				// The check runs only when the change set turns the watermark on and a web request
				// is present. Outside a request, or when the flag is absent or false, the base
				// update runs unchecked.
				if(Changes.GetValueOr<bool>("IncludeWatermark", false) && HttpContext.Current != null)
				{
					// MapPath resolves the application-relative path to a file on disk, so the
					// watermark image must be deployed under client-assets/images/watermarks.
					bool exists = System.IO.File.Exists(HttpContext.Current.Server.MapPath("~\\client-assets\\images\\watermarks\\mpf.png"));
					if(!exists)
					{
						var vrc = ValidationResultCollection.Success;
						vrc.AddResult("ShowWatermark", "Show Watermark was indicated for the Multi page Form but we do not have a watermark image on file for your school.  Please email " + RebrandingConfig.SupportEmail + " and mention \"Watermarks for Multi Page Forms\" for further instructions.");
						// Returns the message without calling the base Update, so none of the
						// changes are saved.
						return vrc;
					}
				}
				// Explicit call to the base implementation, since this static method hides the
				// inherited Update with the same signature.
				return GalsanexCrudApplicationLogic<MultiPartForm, tw_MultiPartForm, Full, Guid, App>.Update(PrimaryKeyID, Changes);
			}

			public static ValidationResultCollection Copy(Guid MultiPartFormID)
			{
				var vrc = ValidationResultCollection.Success;

				// Loads the source form first so a missing id throws before any transaction is
				// opened.
				var original = App.Get(MultiPartFormID);

				if(original == null) throw new Exception("The MultiPartForm indicated for copy does not exist!");

				using(var txn= TransactionHelper.NewReadCommitted())
				{
					// The new form takes every property of the original, then gets a fresh key so
					// it does not collide with the source record.
					var mpf = App.New();
					mpf.CopyProperties(original);
					mpf.MultiPartFormID = Guid.NewGuid();
					// For example, a form titled "Intake" is copied as "Intake - Copy".
					mpf.Title = mpf.Title + " - Copy";
					// This one-argument Update is not the watermark-checking overload above, which
					// takes an id and a change set.
					vrc += App.Update(mpf);
					// Each early return leaves the scope without reaching Complete, so the partial
					// copy is never marked complete.
					if(!vrc.WasSuccessful) return vrc;

					var original_pages = MultiPartFormPage.App.GetByMultiPartFormID(original.MultiPartFormID);
					foreach(MultiPartFormPage.Full p in original_pages)
					{
						var page = MultiPartFormPage.App.New();
						page.CopyProperties(p);
						page.MultiPartFormPageID = Guid.NewGuid();
						// Each copied page is pointed at the new form's id; otherwise it would
						// stay attached to the original.
						page.MultiPartFormID = mpf.MultiPartFormID;
						vrc += MultiPartFormPage.App.Update(page);

						if(!vrc.WasSuccessful) return vrc;

						// Items are read by the original page's id but are attached below to the
						// new page's id.
						var original_items =  MultiPartFormPageItem.App.GetByMultiPartFormPageID(p.MultiPartFormPageID);
						foreach(MultiPartFormPageItem.Full i in original_items)
						{
							var item = MultiPartFormPageItem.App.New();
							item.CopyProperties(i);
							item.MultiPartFormPageItemID = Guid.NewGuid();
							item.MultiPartFormPageID = page.MultiPartFormPageID;
							vrc += MultiPartFormPageItem.App.Update(item);
							if(!vrc.WasSuccessful) return vrc;

							// Data rows stored against each original item are copied too, re-keyed
							// and attached to the new item.
							var iteminstances = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(i.MultiPartFormPageItemID);
							foreach(MultiPartFormPageItemData.Full id in iteminstances)
							{
								var iid = MultiPartFormPageItemData.App.New();
								iid.CopyProperties(id);
								iid.MultiPartFormPageItemDataID = Guid.NewGuid();
								iid.MultiPartFormPageItemID = item.MultiPartFormPageItemID;
								
								vrc += MultiPartFormPageItemData.App.Update(iid);

								if(!vrc.WasSuccessful) return vrc;
							}
						}
					}

					// Complete is reached only when no step returned early, so the whole copy is
					// committed together or not at all.
					if(vrc.WasSuccessful) txn.Complete();
				}
				return vrc;
			}


			public static MultiPartForm GetForPage(Guid MultiPartFormPageID)
			{
				using(var ctx = NewDataContext){
					
					// Finds the form that owns a page by joining the page row to its form row.
					// Returns null when no page has that id.
					var result = from p in ctx.tw_MultiPartFormPages
					join mpf in ctx.tw_MultiPartForms on p.MultiPartFormID equals mpf.MultiPartFormID

						where p.MultiPartFormPageID == MultiPartFormPageID
						select new MultiPartForm(mpf);

					return result.FirstOrDefault();
				}
			}


			public static ValidationResultCollection SendCompletionAlert(Guid MultiPartFormInstanceID, string PaymentChoiceFrom = null)
			{

				// Looks up the filled-out instance and then its form; the form's SystemClassID
				// chooses which alert system is used.
				var mpfi = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);
				var mpf = MultiPartForm.App.Get(mpfi.MultiPartFormID);

				// Lead contracts and lead applications send their own alerts for the first linked
				// record. If none is linked, control falls through to the request lookup below.
				if(mpf.SystemClassID == new LeadContract().GetSystemClassId())
				{
					var contracts = LeadContract.App.GetByMultiPartFormInstanceID(mpfi.MultiPartFormInstanceID).PagedData;
					if(contracts != null && contracts.Count > 0)
					{
						// PaymentChoiceFrom is passed only to the lead contract and lead
						// application alerts; the request alerts below do not receive it.
						return LeadContractMPFCompletedAlert.SendAlerts(contracts.FirstOrDefault().LeadContractID, PaymentChoiceFrom);	
					}
				}
				else if(mpf.SystemClassID == new LeadApplication().GetSystemClassId())
				{
					var leapps = LeadApplication.App.GetByMultiPartFormInstanceID(mpfi.MultiPartFormInstanceID).PagedData;
					if(leapps != null && leapps.Count > 0 )
					{
						var leap = leapps.FirstOrDefault();
						return LeadApplicationMPFCompletedAlert.SendAlerts(leap.LeadApplicationID, PaymentChoiceFrom);
					}
				}

				//if it's not a Lead Application, it does not use the Lead Application Completed alert system, it uses the
				//Request for information system

				var requests = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData ?? new List<MultiPartFormRequest.Full>();
				// A null PagedData is replaced by an empty list, so FirstOrDefault yields null
				// rather than throwing.
				var request = requests.FirstOrDefault();

				//if it can't find a request, well, it's not a request for information
				if(request == null)return ValidationResultCollection.Success;
				else if(mpf.SystemClassID == new Person().GetSystemClassId())
				{	
					// Person and Enrollment forms send request-for-information alerts keyed by the
					// request id, not the instance id.
					return RequestForInformationPersonCompleteAlert.SendAlerts(request.MultiPartFormRequestID);
				}
				else if(mpf.SystemClassID == new Enrollment().GetSystemClassId())
				{	
					return RequestForInformationEnrollmentCompleteAlert.SendAlerts(request.MultiPartFormRequestID);
				}

				// Any other form type with a request sends nothing and still reports success.
				return ValidationResultCollection.Success;
			}

			
			/// <summary>
			/// Get a list of MultiPartForm Full records that have instances that currently have undeleted requests.
			/// PagedResult will NOT function.
			/// </summary>
			/// <param name="SystemClassID">Optional SystemClassID filter that can be specified to limit results</param>
			/// <returns></returns>
			public static List<MultiPartForm.Full> GetWithRequests(Int32? SystemClassID = null)
			{
				using(var ctx = NewDataContext){
					// Keeps forms that have at least one request whose instance belongs to the
					// form. A null SystemClassID disables the type filter. The whole matching set
					// is returned as a list rather than a page.
					var result = from mpf in search_query(ctx, null)
						where ctx.tw_MultiPartFormRequests.Where(r=>r.tw_MultiPartFormInstance.MultiPartFormID == mpf.MultiPartFormID).Count() > 0
							&& (SystemClassID == null || SystemClassID == mpf.SystemClassID)
						//ALWAYS sort by Title
						orderby mpf.Title
						select mpf;

					return result.ToList();
				}
			}

			public static PagedResult<MultiPartForm.Full> SearchInformationRequests(QueryModifier modifier = null)
			{
				// Information-request forms are the Enrollment and Person types; their ids come
				// from each class's GetSystemClassId.
				var info_request_types = new List<Int32>(){ new Enrollment().GetSystemClassId(), new Person().GetSystemClassId(),};
				using(var ctx = NewDataContext){
					var result = search_query(ctx, modifier);
					result = result.Where(x=>info_request_types.Contains(x.SystemClassID));
					// The type filter is applied before Apply, so the modifier's paging and
					// sorting work only on these two types.
					return result.Apply(ctx, modifier);
				}
			}

			public static PagedResult<MultiPartForm.Full> SearchForLeadApplications(QueryModifier modifier = null)
			{
				// Same pattern as SearchInformationRequests, limited to the lead application form
				// type.
				var info_request_types = new List<Int32>(){ new LeadApplication().GetSystemClassId()};
				using(var ctx = NewDataContext){
					var result = search_query(ctx, modifier);
					result = result.Where(x=>info_request_types.Contains(x.SystemClassID));
					return result.Apply(ctx, modifier);
				}
			}

			public static PagedResult<MultiPartForm.Full> SearchForLeadContracts(QueryModifier modifier = null)
			{
				// Same pattern again, limited to the lead contract form type.
				var info_request_types = new List<Int32>(){ new LeadContract().GetSystemClassId()};
				using(var ctx = NewDataContext){
					var result = search_query(ctx, modifier);
					result = result.Where(x=>info_request_types.Contains(x.SystemClassID));
					return result.Apply(ctx, modifier);
				}
			}

		}
		#endregion

		#region Helper inner classes

		#region SystemFilters

		/// <summary>
		/// Empty container with no filters defined.
		/// </summary>
		public class SystemFilters
		{

		}
		#endregion

		#region Validates

		public class Validates : global::Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				var result = ValidationResultCollection.Success;

				// The framework supplies the record being validated through This; it is cast back
				// to a form here.
				var mpf = this.This as MultiPartForm;

				// Without a configured processor, "Credit Card" and "Any" are rejected, leaving
				// only other payment choices valid.
				if(!Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET && (mpf.PaymentsAllowed == "Credit Card" || mpf.PaymentsAllowed == "Any")){
					result.AddResult("PaymentsAllowed", "Credit card payments cannot be used; your school does not have a payment processor setup.  Please set Payments Allowed to Checks Only");
				}

				// SystemClassID is an int, so an unset value arrives as 0 and is reported as
				// missing.
				if(mpf.SystemClassID == 0){
					result.AddResult("SystemClassID", "Please indicate what type of data this Multi Page Form will be used for");
				}

				return result;
			}
		}

		#endregion

		#region CascadingDeletes

		public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;

				// Anything that is not a form passes through with a success result.
				var delete = to_delete as MultiPartForm;

				if(delete == null)
					return result;

				using(var txn= TransactionHelper.NewReadCommitted())
				{

					#region Check MultiPartFormPage
					string warning = "";

					// Forms whose widgets already hold filled-out data are blocked outright. In
					// that case pages, batches and instances are neither deleted nor counted.
					int item_instances = MultiPartForm.App.GetCountOfItemsWithInstanceData(delete.MultiPartFormID);
					if(item_instances > 0) 
					{
						result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Page Items (Widgets) under this Form have Instance Data.  This means Forms using this Page have already been filled out.", item_instances));
					}
					else
					{
						// Each child group follows the same two-pass rule: without confirmation it
						// only counts rows into the warning, and once confirmed it deletes each
						// row, stopping at the first failure.
						int mpf_pages = 0;
						var mpfps = MultiPartFormPage.App.GetByMultiPartFormID(delete.MultiPartFormID);
						if(mpfps != null && mpfps.TotalRecords > 0) 
						{
							if(Confirmed)
							{
								foreach(MultiPartFormPage.Full tw_MultiPartFormPage in mpfps)
								{
									result += MultiPartFormPage.App.Delete(tw_MultiPartFormPage.MultiPartFormPageID, true);
									if(!result.WasSuccessful) return result;
								}
							}
							else 
							{
								// A missing TotalRecords counts as 0, which adds no warning line.
								mpf_pages = mpfps.TotalRecords.GetValueOrDefault();
								if(mpf_pages > 0) warning += string.Format("<b>{0}</b> Multi Part Form Pages will also be deleted.<br/>", mpf_pages);	
							}
						
						}
					#endregion

					#region Check MPFRequestBatchs

						// Request batches for the form are handled the same way as pages: counted
						// for the warning first, deleted once confirmed.
						int mpf_batchs = 0;
						var mpfrbs = MultiPartFormRequestBatch.App.GetByMultiPartFormID(delete.MultiPartFormID);
						if(mpfrbs != null && mpfrbs.TotalRecords > 0) 
						{
							if(Confirmed)
							{
								foreach(MultiPartFormRequestBatch.Full tw_MultiPartFormRequestBatch in mpfrbs)
								{
									result += MultiPartFormRequestBatch.App.Delete(tw_MultiPartFormRequestBatch.MultiPartFormRequestBatchID, true);
									if(!result.WasSuccessful) return result;
								}
							}
							else 
							{
								mpf_batchs = mpfrbs.TotalRecords.GetValueOrDefault();
								if(mpf_batchs > 0) warning += string.Format("<b>{0}</b> Multi Part Form Request Batches will also be deleted.<br/>", mpf_batchs);	
							}
						
						}
					#endregion

					#region Check MPFInstances

						// Instances of the form follow the same rule; they are deleted only on the
						// confirmed pass.
						int mpf_instances = 0;
						var mpfis = MultiPartFormInstance.App.GetByMultiPartFormID(delete.MultiPartFormID);
						if(mpfis != null && mpfis.TotalRecords > 0) 
						{
							if(Confirmed)
							{
								foreach(MultiPartFormInstance.Full tw_MultiPartFormInstance in mpfis)
								{
									result += MultiPartFormInstance.App.Delete(tw_MultiPartFormInstance.MultiPartFormInstanceID, true);
									if(!result.WasSuccessful) return result;
								}
							}
							else 
							{
								mpf_instances = mpfis.TotalRecords.GetValueOrDefault();
								if(mpf_instances > 0) warning += string.Format("<b>{0}</b> Multi Part Form Instances will also be deleted.<br/>", mpf_instances);	
							}
						
						}
						#endregion
					}
					#region Check Lead Enrollment Configurations that have a MPF Application and MPF Contract assigned
					{
						
						// The lead enrollment configuration check runs even when deletion is
						// already blocked by instance data, so both reasons can be reported
						// together.
						var aconfigs = LeadEnrollmentConfigurationJoinProgram.App.GetByApplicationMultiPartFormID(delete.MultiPartFormID);
						if(aconfigs != null && aconfigs.TotalRecords > 0)
						{
							result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Lead Enrollment Configuration Programs are using this form for Application Multi Part Form", aconfigs.TotalRecords));
						}

						//contract multi part form
						var xconfigs = LeadEnrollmentConfigurationJoinProgram.App.GetByContractMultiPartFormID(delete.MultiPartFormID);
						// Contract assignments are checked separately from application
						// assignments, and each adds its own blocking message.
						if(xconfigs != null && xconfigs.TotalRecords > 0)
						{
							result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Lead Enrollment Configuration Programs are using this form for Contract Multi Part Form", xconfigs.TotalRecords));
						}


					}
					#endregion

					//single warning for pages and series
					if(!string.IsNullOrEmpty(warning) && result.WasSuccessful)
						result.AddResult(new ValidationResult(){
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Cancel,
							Message = "Are you sure you want to delete this record?<br/><br/>" + warning
						});
					// For example, 3 pages and 2 batches give a two-line warning and a
					// Cancel-level prompt; the caller repeats the delete with Confirmed true,
					// which then deletes them. Complete runs only when no blocking result was
					// added.
					if(result.WasSuccessful) txn.Complete();
					return result;
				}

			}

		}

		#endregion

		#region PickLists

		#region MultiPartFormPickList

		public class MultiPartFormPickList:PickList{

			public override List<PickListItem> GetItems(object key)
			{
				// Each form becomes an item labelled "Title - SystemClassTitle" with the form id
				// as its value.
				var items = new List<PickListItem>();
				// Results are sorted by Title by default.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<MultiPartForm.Full> pr = null;
				bool shouldSearch = true;

				// A key that is not a ParameterDictionary is replaced by an empty one, so no
				// constraint is applied.
				ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
				if(parms != null)
				{
				
				//Check to see if there is a MultiPartFormID constraint. If there is return just that one
				if(parms != null && parms.ContainsKey("MultiPartFormID"))
				{
					// When a MultiPartFormID is given, the search narrows to that one form. A null
					// value adds no constraint.
					var val = parms["MultiPartFormID"];
					if(val != null) modifier.AddSearch("MultiPartFormID", val.ToString());
				}
			}//endif parms != null

			if(shouldSearch) pr = App.Search(modifier);

			// An empty result gives a single "None to display" entry with a null value instead of
			// an empty list.
			if(pr == null || pr.TotalRecords == 0)
			{
				return new List<PickListItem>()
				{
					new PickListItem("None to display",null)
				};
			}

			foreach(MultiPartForm.Full mpf in pr)
				items.Add(new PickListItem(string.Format("{0} - {1}", mpf.Title,mpf.SystemClassTitle), Convert.ToString(mpf.MultiPartFormID)));

			return items;
		}

		/// <summary>
		/// The setter ignores any assigned value; the type is always MultiPartForm.
		/// </summary>
		public override Type OperatingOnType {
			get {
				return typeof(MultiPartForm);
			}
			set {
			}
		}
		/// <summary>
		/// Tells the framework which view to open to search for a form.
		/// </summary>
		public override Type FinderType {
			get {
				return typeof(MultiPartFormView);
			}
		}
	}//end class MultiPartFormPickList

	#endregion

	#endregion

		#endregion

		#region full class

		/// <summary>
		///Contains the full meta information for this class.
		/// </summary>
		[XmlType("MultiPartFormFull", Namespace = "https://www.studentsuite.example/schemas/MultiPartFormFull")]
		public class Full:MultiPartForm, IExtend<MultiPartForm, Full>{



			/// <summary>
			///The <see cref="Galsanex.Common.Admin.Views.NiceName"/> to display in <see cref="Galsanex.Common.Admin.Views.DataField"/> to indicate
			///which <see cref="SystemClass"/> this <see cref="MultiPartForm"/> is used for.
			/// </summary>
			[DataField()]
			[NiceName("System Class")]
			public System.String SystemClassTitle { get; set; }


			/// <summary>
			/// Parameterless constructor for the framework and XML serialization.
			/// </summary>
			public Full(){}

			/// <summary>
			/// Fills this instance from one source object through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj){
				ApplicationCommon.Apply(this, new[]{obj});
			}

			/// <summary>
			/// Same as the single-object constructor, but it fills from several source objects in
			/// the order given.
			/// </summary>
			public Full(object[] args){
				ApplicationCommon.Apply(this, args);
			}
		}

		#endregion

	}

}
