/*
 * Models a batch that groups requests for a multi-page form, stored through the
 * tw_MultiPartFormRequestBatch data row. The nested App class searches batches and builds them:
 * CreateOrAddToBatch loads or creates a batch, then for each target ID creates a request through
 * MultiPartFormRequest.App.QuickRequest and can email matching candidate recipients.
 * CascadingDelete refuses deletion while any request still points at the batch. Full adds the form
 * title for display, and the picklist lists every batch by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.MailChimp;
using System.Transactions;
using Galsanex.Platform.Application;


using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application {
	/// <summary>
	/// The nested CascadingDelete class below is applied as an attribute here, which ties its
	/// OnBeforeDelete check to this type.
	/// </summary>
	[MultiPartFormRequestBatch.CascadingDelete]
	public class MultiPartFormRequestBatch : GalsanexPlatformObject<MultiPartFormRequestBatch, Data.tw_MultiPartFormRequestBatch> {

		#region Properties

		/// <summary>
		/// A new sequential Guid is assigned when the record is created. The key is hidden and
		/// disabled, so forms never edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewSequentialGuid)]
        [IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Multi-Page Form Request Batch")]
		[Sortable()]
        [DataField()]
		[DoNotEncode()]
        [Hidden]
        [Disabled]
		public Guid MultiPartFormRequestBatchID { get; set; }

        /// <summary>
        /// Chosen from the MultiPartForm drop-down picklist. The foreign key attribute maps the
        /// form's Title into MultiPartFormTitle, which Full exposes.
        /// </summary>
        [PicklistField(PicklistName=typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.DropDownList)]
        [ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Multi-Page Form")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid MultiPartFormID { get; set; }

        /// <summary>
        /// Has no picklist or foreign key attribute. CreateOrAddToBatch sets it from its argument,
        /// and GetExistingFor filters on it.
        /// </summary>
        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Multi-Page Form Request Batch Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid MultiPartFormRequestBatchTypeID { get; set; }

        /// <summary>
        /// Defaults to an empty string and is capped at 100 characters. GetWithRequests and the
        /// picklist sort on it, and CreateOrAddToBatch passes it to TitleFunction when naming each
        /// request.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Public Display Title")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string PublicDisplayTitle { get; set; }

        /// <summary>
        /// New batches start as required.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Is Required")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsRequired { get; set; }

        /// <summary>
        /// Holds the due date as free text of up to 50 characters rather than a DateTime, so no
        /// date parsing happens on this entity.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Due Date")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string DueDate { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time when a record is made.
		/// </summary>
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public DateTime Created { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion

		#region Constructor

		public MultiPartFormRequestBatch() : base() { }
		/// <summary>
		/// Wraps an existing data row, as App does when it reads records back.
		/// </summary>
		public MultiPartFormRequestBatch(Data.tw_MultiPartFormRequestBatch obj) : base(obj) {
		}

        #endregion

		#region General Methods

		/// <summary>
		/// Each call makes a new PlatformDataContext. CommandTimeout is in seconds, so 36000 allows
		/// queries to run for up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext() {
			var context = new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
			return context;
		}

		/// <summary>
		/// Returns a new context on every access, so the caller owns it and must dispose it, as the
		/// using blocks in GetExistingFor and GetWithRequests do.
		/// </summary>
		protected static Data.PlatformDataContext NewDataContext { get { return new MultiPartFormRequestBatch().GetDataContext() as Data.PlatformDataContext; } }

        #endregion

        #region Special Methods

        public override int GetSystemClassId() {
			throw new Exception("The type MultiPartFormRequestBatch does not have its SystemClassId set!");
        }

        #endregion

        /// <summary>
        /// The name under which this type is secured.
        /// </summary>
        public override string SecurableName {
			get {
				return "MultiPartFormRequestBatch";
			}
		}

		#region Application Logic Class
		public new class App : GalsanexCrudApplicationLogic<MultiPartFormRequestBatch, Data.tw_MultiPartFormRequestBatch, Full, Guid, MultiPartFormRequestBatch.App>
		{

			#region Common Searches
			/// <summary>
			/// Filters the search on MultiPartFormID. If the caller passes a modifier, the filter
			/// is added to that same object, so reusing it later keeps the filter.
			/// </summary>
			public static PagedResult<Full> GetByMultiPartFormID(Guid MultiPartFormID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MultiPartFormID", "System.Guid", MultiPartFormID.ToString()));

				return Search(modifier);
			}

            /// <summary>
            /// This will create a new record and set known parent values, if any, without actually saving them to the database.  
            /// </summary> 
            /// 
            /// <param name="MultiPartFormID">The value to use for MultiPartFormID</param>
            /// 
            /// <returns>The new MultiPartFormRequestBatch object with MultiPartFormID set as indicated.</returns>
            /// 
            public new static MultiPartFormRequestBatch NewWithMultiPartFormID(Guid MultiPartFormID)
            {
                // Creates an unsaved batch with MultiPartFormID preset. Nothing reaches the
                // database until Update is called.
                MultiPartFormRequestBatch real_result = New(new ParameterDictionary().AddTo("MultiPartFormID", MultiPartFormID));

                return real_result;
            }

            #endregion

            #region Get Methods

            /// <summary>
            /// Returns every batch of the given batch type. ToList runs the query before the
            /// context is disposed.
            /// </summary>
            public static List<MultiPartFormRequestBatch.Full> GetExistingFor(Guid BatchTypeID )
            {
                using (var ctx = NewDataContext) {
                    return search_query(ctx).Where(x => x.MultiPartFormRequestBatchTypeID == BatchTypeID).ToList();
                }
            }

            #endregion

            public static List<MultiPartFormRequestBatch.Full> GetWithRequests( int? SystemClassID = null )
            {
                using (var ctx = NewDataContext)
                {
                    // Joins each batch to its form and keeps only batches with at least one
                    // request. A null SystemClassID keeps forms of every class; otherwise only
                    // forms of that class pass. Results are ordered by batch title.
                    var query = search_query(ctx).Join(ctx.tw_MultiPartForms, b => b.MultiPartFormID, mpf => mpf.MultiPartFormID, (b, mpf) => new { b, mpf }).Where(bmpf => ctx.tw_MultiPartFormRequests.Where(r => r.MultiPartFormRequestBatchID == bmpf.b.MultiPartFormRequestBatchID).Count() > 0 && ( SystemClassID == null || bmpf.mpf.SystemClassID == SystemClassID )).OrderBy(bmpf => bmpf.b.Title).Select(bmpf => bmpf.b);

                    // The query is deferred, so it must run here while the context is still open.
                    return query.ToList();
                }
            }

			/// <summary>
			/// Finds or creates the batch, adds one request per target ID and can send templated
			/// emails. Request results and email results are kept in separate collections, so email
			/// failures only change the message and never turn a successful run into a failure.
			/// </summary>
			public static ValidationResultCollection CreateOrAddToBatch( Guid? MultiPartFormRequestBatchID, Guid MultiPartFormRequestBatchTypeID, bool SendEmailAlerts, string BatchTitle, string BatchPublicDisplayTitle, Guid? MultiPartFormID, List<Guid> TargetIDs, int SystemClassIDOfTargetIDs, Func<Guid, string, string, string> TitleFunction, Func<Guid, Galsanex.Common.Lib.ParameterDictionary> AdditionalDataPerRowFunction, string BatchDueDate, bool IsRequired, Guid? EmailAccountID, string Subject, string BodyHtml, MultiPartFormRequestBatchTypeViewBase.Candidates Candidates)
            {
                var results = ValidationResultCollection.Success;
                MultiPartFormRequestBatch batch = null;
                // An existing batch ID takes priority, and the title, form and due date arguments
                // are then ignored.
                if (MultiPartFormRequestBatchID.HasValue)
                {
                    batch = Get(MultiPartFormRequestBatchID.Value);
                }
                else if (!string.IsNullOrEmpty(BatchTitle))
                {
                    // Creating a batch needs a form, so this returns at once without saving
                    // anything.
                    if (!MultiPartFormID.HasValue) { results.AddResult("MultiPartFormID", "Please indicate the form to request"); return results; }
                    batch = NewWithMultiPartFormID(MultiPartFormID.Value);
                    batch.Title = BatchTitle;
                    batch.PublicDisplayTitle = BatchPublicDisplayTitle;
                    batch.DueDate = BatchDueDate;
                    batch.IsRequired = IsRequired;
                    batch.MultiPartFormRequestBatchTypeID = MultiPartFormRequestBatchTypeID;
                    // The batch is saved before any requests are made, so its ID exists when
                    // QuickRequest links each request to it. A failed save stops the whole run.
                    results += Update(batch);
                    if (!results.WasSuccessful) return results;
                }
                // Reached when no batch ID was given and BatchTitle was empty.
                if (batch == null)
                {
                    results.AddResult("BatchTitle", "Please indicate a batch title or existing batch!");
                }
                else
                {
                    var email_results = ValidationResultCollection.Success;

                    // Read once and used in every email's PortalLink.
                    string portal_url = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.PortalUrl>.GetValue();

                    //  and proceed with adding individual MultiPartFormRequest item for each target ID
                    var mpf = MultiPartForm.App.Get(batch.MultiPartFormID);

                    var person_sysClassId = new Person().GetSystemClassId();

                    // Null when no account ID is given, but emails are only sent when
                    // EmailAccountID has a value.
                    var sender_account = EmailAccountID.HasValue ? EmailAccount.App.Get(EmailAccountID.Value) : null;

                    foreach (var TargetID in TargetIDs)
                    {
                        //get title and additional data
                        var RequestTitle = TitleFunction(TargetID, batch.Title, mpf.Title);

                        var RequestAdditionalData = AdditionalDataPerRowFunction(TargetID);

                        bool already_exists;
                        // already_exists reports whether QuickRequest found an existing request
                        // for this target. The check below uses it so that a target added to a
                        // batch again is not emailed a second time.
                        results += MultiPartFormRequest.App.QuickRequest(mpf.MultiPartFormID, TargetID, SystemClassIDOfTargetIDs, RequestTitle, RequestAdditionalData, batch.MultiPartFormRequestBatchID, out already_exists);

                        //Send Message as appropriate
                        if (SendEmailAlerts && !already_exists && Candidates!=null && EmailAccountID.HasValue && !String.IsNullOrEmpty(Subject) && !String.IsNullOrEmpty(BodyHtml))
                        {
                            // One target may map to several recipients, and all of them get a
                            // message.
                            var recipients = Candidates.GenerateFor.Where(x => x.OriginalTargetID == TargetID).ToList();

                            if (recipients != null)
                            {

                                foreach (var recipient in recipients)
                                {

                                    var person = Person.App.Get(recipient.PersonID);

                                    // Recipients with no email address, and people who are not
                                    // active, are skipped.
                                    if (!string.IsNullOrEmpty(recipient.EmailAddress) && person.Active) {

                                        var new_message = Email.App.NewWithEmailAccountID(EmailAccountID.Value);
                                        new_message.ToEmailAddresses = recipient.EmailAddress;
                                        new_message.ParentID = recipient.PersonID;
                                        new_message.ParentSystemClassID = new Person().GetSystemClassId();
                                        new_message.Subject = Subject;
                                        new_message.IsHtml = true;

                                        //add in the PortalLink param
                                        var add_data = recipient.AdditionalData ?? new ParameterDictionary();
                                        add_data["PortalLink"] = string.Format("<a href=\"{0}\">Portal</a>", portal_url);

                                        // Fills the template placeholders in BodyHtml from
                                        // add_data, including PortalLink.
                                        var Body = Common.Lib.Helpers.TextHelper.PerformSimpleTemplating(BodyHtml, add_data);
                                        new_message.Body = Body;

                                        // Results are added to email_results rather than results,
                                        // so send failures never mark the request run as failed.
                                        email_results += EmailAccount.App.SendEmailFrom(sender_account, new Email.Full(new_message), false, false);
                                    }
                                }
                            }
                        }
                    }

                    // Only when the requests succeeded is the message replaced, and only the first
                    // entry of ExceptionsWarningsAndFatals is shown.
                    if (!email_results.WasSuccessful && results.WasSuccessful)
                    {
                        results.Message = "Information Requests were generated SUCCESSFULLY  But there was a problem with some emails.  They have been saved as drafts.  Here is the error: " + email_results.ExceptionsWarningsAndFatals[0].Message;
                    }
                }

                return results;
            }
		}
		#endregion

		#region System Filters
		public class SystemFilters
		{
		}
		#endregion

        #region Cascading Delete Class

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not batches pass unchanged. Otherwise the batch may be deleted only
            /// when no MultiPartFormRequest refers to it.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                MultiPartFormRequestBatch to_delete_cast = to_delete as MultiPartFormRequestBatch;
                if (to_delete_cast == null) return results;

                // The read runs under read-committed isolation, and the scope is completed only
                // when the checks pass.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string ItemsDeleted = "";

                    //Ensure linked record count is 0
                    var MultiPartFormRequestPagedResult = MultiPartFormRequest.App.GetByMultiPartFormRequestBatchID(to_delete_cast.MultiPartFormRequestBatchID, null);
                    // Any linked request blocks deletion. For example, three requests give an
                    // exception result whose message shows the count 3.
                    if (MultiPartFormRequestPagedResult != null && MultiPartFormRequestPagedResult.TotalRecords > 0) results += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Multi-Page Form Requests are using this Multi-Page Form Request Batches for Multi-Page Form Request Batch", MultiPartFormRequestPagedResult.TotalRecords));    

                    if (!string.IsNullOrEmpty(ItemsDeleted) && results.WasSuccessful) results.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmPrompt,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + ItemsDeleted
                    });

                    if (results.WasSuccessful) scope.Complete();

                    return results;
                }
            }
        }
        #endregion
        
		#region XML serialization
		/// <summary>
		/// The full product with all the child properties and lists filled in.
		/// </summary>
		[XmlType("MultiPartFormRequestBatchFull", Namespace = "https://schemas.vendor.example/schemas/MultiPartFormRequestBatchFull")]
		public class Full : MultiPartFormRequestBatch, IExtend<MultiPartFormRequestBatch, Full>
		{
			//this will allow for the new and improved auto-registered component type.
			public Full() : base() { }
			/// <summary>
			/// Builds a Full by handing the given object to ApplicationCommon.Apply. The overload
			/// below does the same with an argument array.
			/// </summary>
			public Full( object obj ) { ApplicationCommon.Apply(this, obj); }
			public Full( object[] args ) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Filled from the linked form's Title through the foreign key mapping on
            /// MultiPartFormID.
            /// </summary>
            [DataField()]
            [NiceName("Multi-Page Form")]
            public string MultiPartFormTitle { get; set; }
		}
		#endregion

        public class MultiPartFormRequestBatchPickList : PickList
        {
            /// <summary>
            /// Lists every batch, sorted by Title, using the title as display text and the batch ID
            /// as a string value.
            /// </summary>
            public override List<PickListItem> GetItems( object key )
            {
                var results = new List<PickListItem>();

                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                var MultiPartFormRequestBatches = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<MultiPartFormRequestBatch, Galsanex.Platform.Application.Data.tw_MultiPartFormRequestBatch, MultiPartFormRequestBatch.Full, App>.Search( null);
                foreach (var MultiPartFormRequestBatch in MultiPartFormRequestBatches.OrderBy(x=>x.Title))	results.Add(new PickListItem(MultiPartFormRequestBatch.Title, Convert.ToString(MultiPartFormRequestBatch.MultiPartFormRequestBatchID )));

                return results;
            }

            /// <summary>
            /// The setter discards any value, so this picklist always works on
            /// MultiPartFormRequestBatch.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(MultiPartFormRequestBatch); ;
                }
                set
                {
                }
            }

            /// <summary>
            /// The view type used to find items for this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(MultiPartFormRequestBatchView);
                }
            }
        }
	}
}
