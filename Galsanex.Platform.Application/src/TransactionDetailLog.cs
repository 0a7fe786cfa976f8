/*
 * Models a persisted log entry that records a status string for one transaction detail at one
 * moment, with audit stamps, and nests its helper types in the entity class. App queries logs by
 * transaction detail and upserts them. AddLog loads the logs for a detail, matches one by exact
 * LogDateTime, and either rewrites its status and writes a SystemLog entry or creates a new entry.
 * Full adds the transaction detail's display title. CascadingDelete and the picklist plug the
 * entity into the delete and lookup machinery. Each data access builds a fresh
 * PlatformDataContext.
 */
namespace Galsanex.Platform.Application
{   
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib;
    using System;
    using System.Data;
    using System.Linq;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Platform.Application.Views;
    using Galsanex.Common.Lib.Validation;
    using System.Collections.Generic;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using System.Xml.Serialization;

    /// <summary>
    /// Points at the nested CascadingDelete class declared further down, so its OnBeforeDelete runs
    /// for this entity.
    /// </summary>
    [TransactionDetailLog.CascadingDelete]
    public class TransactionDetailLog : GalsanexPlatformObject<TransactionDetailLog, Galsanex.Platform.Application.Data.tw_TransactionDetailLog>
    {
        #region Primitive Properties

        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Transaction Detail Log")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid TransactionDetailLogID
		{
            get;
            set;
        }

        /// <summary>
        /// The ForeignKey attribute names TransactionDetailTitle as the display column, the same
        /// name Full exposes below.
        /// </summary>
        [ForeignKey(typeof(TransactionDetail), "TransactionType", "TransactionDetailTitle", "Transaction Detail")]
        [PicklistField(Mode = PicklistMode.Cascade, PicklistName = typeof(TransactionDetail.TransactionDetailPickList))]
        [IsRequired]
        [NiceName("Transaction Detail")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        public System.Guid TransactionDetailID
		{
            get;
            set;
        }

        [IsRequired]
        [NiceName("Transaction Status")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public System.String TransactionStatus
		{
            get;
            set;
        }

        /// <summary>
        /// AddLog uses this value together with TransactionDetailID to decide whether an entry
        /// already exists, so it acts as part of a logical key.
        /// </summary>
        [IsRequired]
        [NiceName("Log Date Time")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimePicker)]
        [ManagedDate]
        public System.DateTime LogDateTime
		{
            get;
            set;
        }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        [Disabled]
        public System.DateTime Created
		{
            get;
            set;
        }

        [NiceName("Created By")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy
		{
            get;
            set;
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public System.DateTime Modified
		{
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy
		{
            get;
            set;
        }

        #endregion
        #region Constructors

		public TransactionDetailLog() : base()
		{
		}
		
		public TransactionDetailLog(Galsanex.Platform.Application.Data.tw_TransactionDetailLog obj) : base(obj)
        {
        }

		#endregion

        public override System.Data.Linq.DataContext GetDataContext() 
        { 
          // LINQ to SQL measures CommandTimeout in seconds, so 36000 allows a command to run for
          // up to 10 hours. Each call returns a new context that the caller owns and must dispose.
          return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 }; 
        }

		/// <summary>
		/// Builds a throwaway instance only to reach GetDataContext, so every read of this property
		/// yields a separate context.
		/// </summary>
		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext { get { return new TransactionDetailLog().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext; } }

		public override int GetSystemClassId()
		{
			// Always throws, so any code asking this type for its system class id gets an
			// exception instead of a number.
			throw new System.Exception("The type TransactionDetailLog does not have its SystemClassId set!");
		}

		public override string SecurableName
		{ 
			get 
			{  
				return "TransactionDetailLog";
			} 
		}

    public class App : GalsanexCrudApplicationLogic <TransactionDetailLog, Galsanex.Platform.Application.Data.tw_TransactionDetailLog, Galsanex.Platform.Application.TransactionDetailLog.Full, System.Guid, Galsanex.Platform.Application.TransactionDetailLog.App>
    {
	    /// <summary>
        /// Returns TransactionDetailLogs where TransactionDetailID = the given TransactionDetailID
        /// </summary>
        /// <param name="TransactionDetailID">TransactionDetailID to query by.</param>
        /// <param name="modifier">Optional query modifier.</param>
        /// <returns>Collection of TransactionDetailLogs.</returns>
	    public static PagedResult<Full> GetByTransactionDetailID(System.Guid TransactionDetailID, QueryModifier modifier = null)
	    {
            // A modifier passed in by the caller gets the column filter added to that same object,
            // not to a copy.
            modifier = modifier == null ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("TransactionDetailID", typeof(System.Guid).ToString(), TransactionDetailID.ToString()));
            return Search(modifier);
        }

		/// <summary>
        /// Returns a TransactionDetailLog object marked as New using the TransactionDetailID as its key.
        /// </summary>
        /// <param name="TransactionDetailID">Will be used as the TransactionDetailID for the new record.</param>
        /// <returns>The object you requested.</returns>
	    public static TransactionDetailLog NewWithTransactionDetailID(System.Guid TransactionDetailID)
	    {
            // Only presets TransactionDetailID on the new object. Nothing is saved until Update is
            // called on it.
            TransactionDetailLog item = New(new ParameterDictionary().AddTo("TransactionDetailID", TransactionDetailID));
            return item;
        }
        
        /// <summary>
        /// Adds a TransactionDetailLog for the given TransactionDetailID and LogDateTime if none exists.
        /// If one exists with a different TransactionStatus, its TransactionStatus is updated and the change is logged.
        /// </summary>
        public static ValidationResultCollection AddLog(System.Guid TransactionDetailID, System.DateTime LogDateTime, string TransactionStatus)
        {
            var results = ValidationResultCollection.Success;

            // Matching uses exact DateTime equality, ticks included, and only rows in PagedData
            // are checked. If several rows match, the first one is used.
            Full item = GetByTransactionDetailID(TransactionDetailID, null).PagedData.Where(x => x.LogDateTime == LogDateTime).FirstOrDefault();
            if (item != null)
            {//Check if the results don't match
                // Ordinal, case-sensitive string comparison. Two nulls count as equal, so no
                // update happens in that case.
                if(item.TransactionStatus != TransactionStatus)
                {
                    // Built before the assignment so it still holds the old status. For example,
                    // Pending then Settled gives "Transaction Detail Log has changed from Pending
                    // to Settled".
                    string update_results = $"Transaction Detail Log has changed from {item.TransactionStatus} to {TransactionStatus}";                    
                    item.TransactionStatus = TransactionStatus;
                    results += Update(item);

                    // Logs the message together with the combined results, whether or not the
                    // update succeeded.
                    SystemLog.App.LogResults(update_results, results);
                }

                // When the status is unchanged, no write happens and the untouched Success
                // collection is returned.
                return results;
            }

            // New() supplies the attribute defaults, such as a fresh key and the Created and
            // Modified times, before the caller's values are set.
            item = new Full(New());
            item.TransactionDetailID = TransactionDetailID;
            item.LogDateTime = LogDateTime;
            item.TransactionStatus = TransactionStatus;
           
            // Unlike the update path, creating a new entry writes no SystemLog message.
            results += Update(item);
            return results;
        }
    }

	public class SystemFilters
		{

			public SystemFilters()
			{

			}

		}

  

    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
        /// <summary>
        /// Any object that is not a TransactionDetailLog gets an immediate success, without a
        /// transaction scope being opened.
        /// </summary>
        public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
        {
            var results = ValidationResultCollection.Success;
            var src = to_delete as TransactionDetailLog;
            if(src == null) { return results; }

            using (var ts = TransactionHelper.NewReadCommitted())
            {
                var view = "";

                if (!string.IsNullOrEmpty(view))
                { 
                    if(results.WasSuccessful)
                    {
                        results.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Prompt,
                            Message = $"Are you sure you want to delete this record?<br/><br/>{view}"
                        }); 
                    }
                }

                // The scope is completed only when every check succeeded, so a failed check leaves
                // it uncompleted when it is disposed.
                if (results.WasSuccessful) { ts.Complete(); }
                return results;
            }
        }
    }

    /// <summary>
    /// Sets the XML type name and namespace used when Full is serialized.
    /// </summary>
    [XmlType("TransactionDetailLogFull", Namespace = "https://www.vendor.example/schemas/TransactionDetailLogFull")]
    public class Full : TransactionDetailLog, IExtend<TransactionDetailLog, Full>
    {

        #region Constructors

        public Full() : base() { }
        public Full(object obj) { ApplicationCommon.Apply(this, obj); }
        public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        #endregion

        /// <summary>
        /// Carries the title of the linked transaction detail, which the base entity does not
        /// store.
        /// </summary>
        [DataField]        
        [NiceName("Transaction Detail")]
        public System.String TransactionDetailTitle { get; set; }
    }

     #region Views

    public class TransactionDetailLogPickList: PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary filter = key as ParameterDictionary;

            return null;
        }

        public override Type OperatingOnType
        {
            get { return typeof(TransactionDetailLog); }
            // Assignments are ignored, so the operating type always stays TransactionDetailLog.
            set { }
        }

        public override Type FinderType
        {
            // Lookups for this picklist go through TransactionDetailLogView.
            get { return typeof(TransactionDetailLogView); }
        }
    }


#endregion

    }

  
}//Namespace
