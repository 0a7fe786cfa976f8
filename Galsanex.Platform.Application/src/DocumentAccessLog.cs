/*
 * Records one access to a document: which document and version, when, by which user and from which
 * IP address, stored through the tw_DocumentAccessLog row type. Callers normally go through the
 * nested App class, whose Create stamps the current UTC time, fills the fields and saves through
 * the inherited Update. GetByDocumentID and the picklist both read through the shared Search with
 * a QueryModifier. Full adds the referenced document's title for display, and CascadingDelete runs
 * its check inside a read-committed transaction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Data.Linq.Mapping;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Names the nested CascadingDelete class below as the delete handler for this type.
	/// </summary>
	[DocumentAccessLog.CascadingDelete]
    public class DocumentAccessLog : GalsanexPlatformObject<DocumentAccessLog, tw_DocumentAccessLog>
    {
        /// <summary>
        /// Key of the log row; the NewValue attribute asks for a fresh Guid when a record is
        /// created, so callers of Create never set it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Document Access Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid DocumentAccessLogID
        {
            get;
			set;
        }

        /// <summary>
        /// Chosen by ID from the document picklist; the ForeignKey attribute pairs Document's Title
        /// with the DocumentTitle property that Full carries.
        /// </summary>
        [PicklistField(PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.ByID)]
        [ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
        [IsRequired]
        [NiceName("Document")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid DocumentID
        {
            get;
			set;
        }

        [IsRequired]
        [NiceName("Version")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int Version
        {
            get;
			set;
        }

        [IsRequired]
        [NiceName("Access Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [ManagedDateTime]
        public DateTime AccessDate
        {
            get;
			set;
        }

        /// <summary>
        /// Nullable and not required, so an access can be logged without a known user, matching the
        /// Guid? parameter of Create.
        /// </summary>
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? UserID
        {
            get;
			set;
        }

        [NiceName("IP Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string IPAddress
        {
            get;
			set;
        }


        public DocumentAccessLog()
        {
        }
        
        public DocumentAccessLog(tw_DocumentAccessLog obj) : base(obj)
        {
        }
                    
        /// <summary>
        /// Each call builds a new PlatformDataContext with a CommandTimeout of 36000 seconds, ten
        /// hours, so long queries on this table are not cut off early.
        /// </summary>
        public override DataContext GetDataContext()
        {
            var context = new PlatformDataContext(GetConnectionString());
            context.CommandTimeout = 36000;
            return context;
        }
        
        /// <summary>
        /// Creates a throwaway instance only to reach GetDataContext, so every read hands back a
        /// separate context that the caller owns.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new DocumentAccessLog().GetDataContext() as PlatformDataContext;
            }
        }
		

        /// <summary>
        /// Any call throws, so code that asks this type for its system class id fails at that
        /// point.
        /// </summary>
        public override int GetSystemClassId()
        {
			throw new Exception("The type DocumentAccessLog does not have its SystemClassId set!");		
        }

        #region Business Logic

        public override string SecurableName
        {
            get
            {
                return "DocumentAccessLog";
            }
        }

		public class App : GalsanexCrudApplicationLogic<DocumentAccessLog, tw_DocumentAccessLog, DocumentAccessLog.Full, Guid, App>
		{
			/// <summary>
			/// A null modifier is replaced by an empty one; a supplied modifier is changed in place
			/// by the DocumentID filter, so reusing it later keeps that filter.
			/// </summary>
			public static PagedResult<DocumentAccessLog.Full> GetByDocumentID(Guid DocumentID, QueryModifier modifier = null)
	        {
	            modifier = modifier ?? new QueryModifier();
	            modifier.AddColumnFilter(new ColumnFilter("DocumentID", "System.Guid", DocumentID.ToString()));
	            return GalsanexCrudApplicationLogicBase<DocumentAccessLog, tw_DocumentAccessLog, DocumentAccessLog.Full, App>.Search(modifier);
	        }

	        public static DocumentAccessLog NewWithDocumentID(Guid DocumentID)
	        {
				// Seeds the new record with DocumentID through the parameter dictionary rather
				// than setting the property afterwards.
				var newDocumentAccessLog = GalsanexCrudApplicationLogicBase<DocumentAccessLog, tw_DocumentAccessLog, DocumentAccessLog.Full, App>.New(new ParameterDictionary().AddTo("DocumentID", DocumentID));
	            return newDocumentAccessLog;
	        }

	        /// <summary>
	        /// Returns the validation results from Update, not the saved record; AccessDate is
	        /// always the server's current UTC time and cannot be supplied.
	        /// </summary>
	        public static ValidationResultCollection Create(Guid DocumentID, int Version, string IPAddress, Guid? UserID)
	        {
	                            var newDocumentAccessLog = GalsanexCrudApplicationLogicBase<DocumentAccessLog, tw_DocumentAccessLog, DocumentAccessLog.Full, App>.New();
                newDocumentAccessLog.AccessDate = DateTime.UtcNow;
                newDocumentAccessLog.DocumentID = DocumentID;
                newDocumentAccessLog.IPAddress = IPAddress;
                newDocumentAccessLog.UserID = UserID;
                newDocumentAccessLog.Version = Version;
                return Update(newDocumentAccessLog);
	        }
	    }

        #endregion

        public class SystemFilters
        {
        }        

        #region CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                var documentaccesslogToDelete = to_delete as DocumentAccessLog;
                if (documentaccesslogToDelete == null)
                    return results;

                // The transaction is completed only when every check succeeded; otherwise
                // disposing it at the end of the using block rolls it back.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
					var userStyle = "";
					if (!string.IsNullOrEmpty(userStyle) && results.WasSuccessful)
                    results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + userStyle });

                    if (results.WasSuccessful)
                        trans.Complete();
                    
                    return results;
                }
            }
        }
        #endregion

		#region Extension class

        /// <summary>
        /// Fixes the XML element name and namespace used when Full is serialized, independent of
        /// the CLR class name.
        /// </summary>
        [XmlType("DocumentAccessLogFull", Namespace = "https://www.vendor.example/schemas/DocumentAccessLogFull")]
        public class Full : DocumentAccessLog, IExtend<DocumentAccessLog, DocumentAccessLog.Full>
        {
            public Full()
            {
            }

            /// <summary>
            /// Fills the new instance from an arbitrary object through ApplicationCommon.Apply,
            /// used when results are built from query rows.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Document")]
            public string DocumentTitle
            {
                get;
                set;
            }
		}
		#endregion

        #region Extenders

        #region PickList
        public class DocumentAccessLogPickList : PickList
        {
            /// <summary>
            /// Results are sorted by IPAddress and optionally narrowed to one DocumentAccessLogID
            /// taken from a ParameterDictionary key; any other kind of key, including null, gives
            /// an unfiltered search.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                // Build a list to be returned
                List<PickListItem> pickListItems = new List<PickListItem>();
                // Setup query modifier and sorting
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "IPAddress");
                // By default, do search
                bool doBaseSearch = true;
                // Setup object for return
                PagedResult<DocumentAccessLog.Full> searchResults = null;
                // Add searching criteria based upon the key
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                // The null check cannot fail here, since parameters falls back to an empty
                // dictionary.
                if (parameters != null && parameters.ContainsKey("DocumentAccessLogID"))
                {
                    var DocumentAccessLogID = parameters["DocumentAccessLogID"];
                    if (DocumentAccessLogID != null)
                        modifier.AddSearch("DocumentAccessLogID", DocumentAccessLogID.ToString());
                }
                if (doBaseSearch)
                    searchResults = GalsanexCrudApplicationLogicBase<DocumentAccessLog, tw_DocumentAccessLog, DocumentAccessLog.Full, App>.Search(modifier);

                // With no matches the list holds one "None to display" item with a null value, so
                // the control never receives an empty list.
                if (searchResults == null || searchResults.TotalRecords == 0)
                {
                    return new List<PickListItem> {
                        new PickListItem("None to display", null)
                    };
                }
                else
                {
                    // Each item shows the IP address and carries the record's Guid as a string;
                    // for example, two logs from one address give two items with the same label
                    // and different values.
                    foreach (var item in searchResults)
                        pickListItems.Add(new PickListItem(Convert.ToString(item.IPAddress), Convert.ToString(item.DocumentAccessLogID)));
                    return pickListItems;
                }
            }

            // This is the Type of real object the picklist is meant to pick for.
            public override Type OperatingOnType
            {
                get { return typeof(Galsanex.Platform.Application.DocumentAccessLog); }
                // The setter ignores assignments, so the type stays fixed to DocumentAccessLog.
                set { }
            }

			public override Type FinderType
			{
                // Names the view type the picklist uses for finding records.
                get { return typeof(Galsanex.Platform.Application.Views.DocumentAccessLogView); }
			}
        }

    #endregion
    #endregion
    }
}
