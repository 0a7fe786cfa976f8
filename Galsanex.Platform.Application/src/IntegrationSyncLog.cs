/*
 * Defines the integration sync log record: a GUID-keyed row with an integration code and audit
 * stamps, mapped to tw_IntegrationSyncLog through the platform base class. The nested App class
 * supplies CRUD operations, Full is the extended representation it works with, and the picklist is
 * tied to a view type. Before a log is deleted, CascadingDelete looks up the IntegrationData rows
 * that reference it. An unconfirmed delete returns a warning with their count. A confirmed delete
 * removes them one by one inside a read-committed transaction.
 */
namespace Galsanex.Platform.Application
{
	using Galsanex.Platform.Application.Data;
	using System;
	using System.Xml.Serialization;
	using System.Web.Security;
	using System.Web.Configuration;
	using System.Transactions;
	using System.Data.Linq;
	using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Datasources;
    using System.Collections.Generic;


    [CascadingDelete]
	[Serializable]
	public class IntegrationSyncLog : GalsanexPlatformObject<IntegrationSyncLog, tw_IntegrationSyncLog>
	{

		/// <summary>
		/// The key gets a new value when the object is created, and it is hidden and disabled in
		/// generated forms.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.New), IsRequired()]
		[NiceName("Integration Sync Log"), Sortable, DataField(), DoNotEncode(), Hidden(), Disabled()]
		public System.Guid IntegrationSyncLogID { get; set; }

		/// <summary>
		/// Required, at most 50 characters, and starts as an empty string. It is the only
		/// searchable field on this type.
		/// </summary>
		[IsRequired()]
		[NiceName("Integration Code"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(50), NewValue("")]
		public String IntegrationCode { get; set; }

		/// <summary>
		/// Created and Modified both start at the current time and are disabled, so forms show them
		/// but do not edit them.
		/// </summary>
		[IsRequired()]
		[NiceName("Created"), Sortable, DataField(), DoNotEncode(), Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		/// <summary>
		/// Nullable, so a record can exist with no creator recorded.
		/// </summary>
		[NiceName("Created By"), Sortable, DataField(), DoNotEncode(), Disabled()]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified"), Sortable, DataField(), DoNotEncode(), Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField(), DoNotEncode(), Disabled()]
		public System.Guid? ModifiedBy { get; set; }


		#region Constructors
		public IntegrationSyncLog()
			: base()
		{
		}

		/// <summary>
		/// Wraps an existing data row by passing it to the base class.
		/// </summary>
		public IntegrationSyncLog(Data.tw_IntegrationSyncLog obj)
			: base(obj)
		{
		}
		#endregion

		#region Data Context Logic

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout=36000};
        }

        protected static PlatformDataContext NewDataContext
        {
            // A static member cannot call the instance GetDataContext, so a throwaway instance is
            // built just to reach it. The cast yields null if the context is not a
            // PlatformDataContext.
            get { return new IntegrationSyncLog().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region SystemClassID

        public override int GetSystemClassId()
        {
            // Fixed class id 9000 for this type.
            return 9000;
        }

        #endregion

        #region Informational

        public override string SecurableName
        {
            get { return "IntegrationSyncLog"; }
        }

        #endregion

        #region Application Logic

        /// <summary>
        /// Empty body: all CRUD behaviour comes from the generic base, parameterised with this
        /// type, its data row, Full and a Guid key.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<IntegrationSyncLog, tw_IntegrationSyncLog, IntegrationSyncLog.Full, System.Guid, IntegrationSyncLog.App>
        {

        }

        #endregion

        #region SystemFilters

        public class SystemFilters
        {

        }

        #endregion

        #region Cascading Deletes

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns success at once when to_delete is not an IntegrationSyncLog, null included.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                var obj = to_delete as IntegrationSyncLog;
                if (obj == null) return results;

            
                // The lookup and the child deletes share one read-committed scope, which is
                // completed only at the end and only when everything succeeded.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    String warning_message = "";
                    int record_count = 0;
            
        
                    var IntegrationDatas = Galsanex.Platform.Application.IntegrationData.App.GetByIntegrationSyncLogID(obj.IntegrationSyncLogID);
        
                    if(IntegrationDatas != null && IntegrationDatas.TotalRecords>0)
                    {
                        if (Confirmed)
                        {
                            // Confirmed path: each child is deleted with its own confirmed flag
                            // set. The loop returns at the first failure, before the scope is
                            // completed.
                            foreach (Galsanex.Platform.Application.IntegrationData.Full o in IntegrationDatas)
                            {
                                results += Galsanex.Platform.Application.IntegrationData.App.Delete(o.IntegrationDataID, true);
                                if (!results.WasSuccessful) return results;
                            }

                        }
                        else
                        {
                            // Unconfirmed path: it only counts the children. For example, 3 linked
                            // rows give "<b>3</b> Integration Datas will also be deleted.", and
                            // the caller is asked to confirm.
                            record_count = IntegrationDatas.TotalRecords.GetValueOrDefault();
                
                            if (record_count > 0) warning_message += String.Format("<b>{0}</b> Integration Datas will also be deleted.<br/>", record_count);
                        }
                    }
            

                    // The warning becomes a Delete_Warning result that starts with the
                    // confirmation question. Only the unconfirmed path produces it.
                    if (!String.IsNullOrEmpty(warning_message) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Delete_Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning_message });

                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }

        }

		#endregion

        #region Complete Representation

        [XmlType(TypeName = "IntegrationSyncLogFull", Namespace = "https://www.jalmevo.com/schemas/IntegrationSyncLogFull")]
        [Serializable]
        public class Full : IntegrationSyncLog, IExtend<IntegrationSyncLog, IntegrationSyncLog.Full>
        {

            public Full()
            {


            }

            /// <summary>
            /// A single object is wrapped in a one-element array, so both constructors go through
            /// the same Apply call with this instance as target.
            /// </summary>
            public Full(Object obj)
            {

                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new Object[] { obj });

            }

            public Full(Object[] args)
            {

                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);

            }



        }
        #endregion 


        #region PickLists

        public class IntegrationSyncLogPickList : Galsanex.Common.Admin.Views.PickList
        {

            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var d = key as ParameterDictionary;





                // Returns null for every key, so this picklist offers no items of its own.
                return null;
            }

            public override Type OperatingOnType
            {
                get { return typeof(Galsanex.Platform.Application.IntegrationSyncLog); }
                // The setter discards its value; the getter always reports IntegrationSyncLog.
                set { }
            }

            public override Type FinderType
            {
                // Names the view type used to find records for this picklist.
                get { return typeof(Galsanex.Platform.Application.Views.IntegrationSyncLogView); }
            }
        }

        #endregion

	}


}
