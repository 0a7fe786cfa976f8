/*
 * Defines the import log record stored in tw_ImportLog, with attributes on each property that
 * declare keys, defaults, display names and picklist behaviour. The nested App class queries logs
 * by import type or user, loads one log with its line items and their actions in a single LINQ
 * query, and exports the line items' row data as CSV. CascadingDelete runs before a log is
 * deleted: it either deletes the log's line items or returns a confirmation warning that counts
 * them. Full adds the ImportTypeTitle and UserTitle display fields named by the ForeignKey
 * attributes, plus a LineItems list. ImportLogPickList builds dropdown entries from a search
 * sorted by filename.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using System.Web.SessionState;
using Microsoft.VisualBasic;


namespace Galsanex.Platform.Application {
    // Cascading delete logic for ImportLog
	[ImportLog.CascadingDelete]
	public class ImportLog  : GalsanexPlatformObject<ImportLog, tw_ImportLog>  {
	

		/// <summary>
		/// The key is filled with a new Guid when a record is created, and it is hidden and
		/// disabled so users never enter or change it.
		/// </summary>
		[
			PrimaryKey()
			,NewValue(NewValue.SpecialValue.NewGuid)
			,IsRequired()
			,NiceName("Import Log")
			,Sortable()
			,DataField()
			,DoNotEncode()
            ,Hidden()
            ,Disabled()
		]
		public Guid ImportLogID { get; set; }
	
	
		/// <summary>
		/// Shown as a dropdown from the import type picklist; the ForeignKey attribute ties it to
		/// ImportType's Title column and to the ImportTypeTitle field on Full.
		/// </summary>
		[
			PicklistField(PicklistName = typeof(ImportType.ImportTypePickList), Mode = PicklistMode.Dropdown)
			,ForeignKey(typeof(ImportType), "Title", "ImportTypeTitle", "Import Type")
			,IsRequired()
			,NiceName("Import Type")
			,Sortable()
			,DataField()
			,DoNotEncode()
		]
		public Guid ImportTypeID { get; set; }
	
	
		[
			PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Dropdown)
			,ForeignKey(typeof(User), "UserName", "UserTitle", "User")
			,IsRequired()
			,NiceName("User")
			,Sortable()
			,DataField()
			,DoNotEncode()
		]
		public Guid UserID { get; set; }
	
	
		/// <summary>
		/// Only the date part is displayed, even though the full DateTime is stored.
		/// </summary>
		[DatetimeDisplay(Display =DatetimeDisplayEnum.DateOnly), 
			ManagedDateTime(),
			IsRequired()
			,NiceName("Imported On")
			,Sortable()
			,DataField()
			,DoNotEncode()
		]
		public DateTime ImportedOn { get; set; }
	
	
		/// <summary>
		/// The raw imported content is kept as a Binary; unlike Filename it has no NewValue
		/// default.
		/// </summary>
		[
			IsRequired()
			,NiceName("Original Data")
			,Sortable()
			,DataField()
			,DoNotEncode()
		]
		public Binary OriginalData { get; set; }
	
	
		/// <summary>
		/// Limited to 255 characters and defaults to an empty string; the picklist below sorts by
		/// this field and uses it as each item's label.
		/// </summary>
		[StringLength(255),
			NewValue("")
			,IsRequired()
			,NiceName("Filename")
			,Sortable()
			,DataField()
			,DoNotEncode()
			,Searchable()
		]
		public string Filename { get; set; }
	
	
		/// <summary>
		/// Created and Modified both default to the UTC time at creation, and both are disabled so
		/// forms do not edit them.
		/// </summary>
		[
			IsRequired()
			,NewValue(NewValue.SpecialValue.DateTimeUtcNow)
			,NiceName("Created")
			,Sortable()
			,DataField()
			,DoNotEncode()
            ,Disabled()
		]
		public DateTime Created { get; set; }
	
	
		[
			NiceName("Created By")
			,Sortable()
			,DataField()
			,DoNotEncode()
            ,Disabled()
		]
		public Guid? CreatedBy { get; set; }
	
	
		[
			IsRequired()
			,NewValue(NewValue.SpecialValue.DateTimeUtcNow)
			,NiceName("Modified")
			,Sortable()
			,DataField()
			,DoNotEncode()
			,Disabled()
		]
		public DateTime Modified { get; set; }
	
	
		[
			NiceName("Modified By")
			,Sortable()
			,DataField()
			,DoNotEncode()
			,Disabled()
		]
		public Guid? ModifiedBy { get; set; }
	public ImportLog()  : base() { }

			public ImportLog(Data.tw_ImportLog obj)
				: base(obj)
			{
			}

			/// <summary>
			/// Every call builds a new PlatformDataContext, so the caller owns it and must dispose
			/// it. CommandTimeout is in seconds, so 36000 allows a command to run for up to ten
			/// hours.
			/// </summary>
			public override DataContext GetDataContext()
			{
				PlatformDataContext db = new PlatformDataContext(GetConnectionString());
				db.CommandTimeout = 36000;
				return db;
			}

			/// <summary>
			/// Builds a throwaway ImportLog only to reach the instance method GetDataContext; each
			/// read returns a fresh context that the caller must dispose, as GetActionsShape does
			/// with using.
			/// </summary>
			protected static PlatformDataContext NewDataContext
			{
				get
				{
					return new ImportLog().GetDataContext() as PlatformDataContext;
				}
			}
	
			public override int GetSystemClassId()
			{
				// This function returns the System Class ID of the ImportLog table.
				return 3500;
			}
	
			
            public override string SecurableName
            {
                get
                {
					// This name is used in conjunction with Security.  If you create a new secure function, the SecurableName and the FunctionName together make up the unique identifier of that function.
                    return "ImportLog";
                } 
            } 
	

		public class App : GalsanexCrudApplicationLogic<ImportLog, Data.tw_ImportLog, Full, Guid, App>
		{
		

			/// <summary>
			/// A null modifier is replaced by a new one; a modifier passed in gets the ImportTypeID
			/// filter added to that same object, so reusing one modifier across calls carries
			/// earlier filters along.
			/// </summary>
			public static PagedResult<Full> GetByImportTypeID(Guid ImportTypeID, QueryModifier modifier = null)
			{
				// Creates a list of ImportLogs by selecting all records where the ImportLog's ImportTypeID is equivalent to the key value.
				modifier = (modifier ?? new QueryModifier());
				modifier.AddColumnFilter(new ColumnFilter("ImportTypeID", typeof(Guid).FullName, ImportTypeID.ToString()));
				return (Search(modifier));
			}
		
		
            public static ImportLog NewWithImportTypeID(Guid ImportTypeID)
            {
				// Creates a new empty ImportLog object with its ImportTypeID default attribute set equal to the ImportTypeID parameter.
				var obj = New( new ParameterDictionary().AddTo("ImportTypeID", ImportTypeID) );
				return obj;
            }
		

			public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
			{
				// Creates a list of ImportLogs by selecting all records where the ImportLog's UserID is equivalent to the key value.
				modifier = (modifier ?? new QueryModifier());
				modifier.AddColumnFilter(new ColumnFilter("UserID", typeof(Guid).FullName, UserID.ToString()));
				return (Search(modifier));
			}
		
		
            public static ImportLog NewWithUserID(Guid UserID)
            {
				// Creates a new empty ImportLog object with its UserID default attribute set equal to the UserID parameter.
				var obj = New( new ParameterDictionary().AddTo("UserID", UserID) );
				return obj;
            }

            /// <summary>
            /// Builds the whole shape in one query: the log, its line items ordered by RowNumber,
            /// and each item's actions ordered by Created. FirstOrDefault yields null when no log
            /// has that ID.
            /// </summary>
            public static Full GetActionsShape(Guid ImportLogID, bool HasUnresolvedOnly)
            {
                using (var ctx = ImportLog.NewDataContext)
                {
                    var ll = ctx.tw_ImportLogs.Where(il => il.ImportLogID == ImportLogID)
                        .Select(il => new Full(il)
                        {
                            LineItems = (from lineitems in ctx.tw_ImportLogLineItems
                                         where lineitems.ImportLogID == il.ImportLogID
                                         orderby (lineitems.RowNumber)
                                         select new ImportLogLineItem.Full(lineitems)
                                         {
                                             Actions = ctx.tw_ImportLogLineItemActions.Where(actions => actions.ImportLogLineItemID == lineitems.ImportLogLineItemID).OrderBy(actions => actions.Created).Select(actions => new ImportLogLineItemAction.Full(actions)).ToList()
                                         }).ToList()
                        })
                        .FirstOrDefault();

                    // Filtering happens in memory after loading. A line is kept only if at least
                    // one of its actions has Resolved false, and lines whose Actions is null are
                    // dropped.
                    if (ll != null && HasUnresolvedOnly)
                    {
                        List<ImportLogLineItem.Full> ll2 = new List<ImportLogLineItem.Full>();
                        foreach (ImportLogLineItem.Full line in ll.LineItems)
                        {
                            if (line.Actions != null)
                            {
                                var found = line.Actions.Where(x => x.Resolved == false).Count() > 0;
                                if (found)
                                    ll2.Add(line);
                            }
                        }

                        ll.LineItems = ll2;

                    }

                    // With HasUnresolvedOnly set, null means either that the log is missing or
                    // that no line qualifies. Without it, a log that exists but has no line items
                    // is still returned.
                    if (HasUnresolvedOnly && (ll == null || ll.LineItems == null || ll.LineItems.Count == 0))
                        return null;

                    return ll;
                }
            }

            /// <summary>
            /// Each line item's RowData is deserialized into a ParameterDictionary keyed by its row
            /// number, and the header is the union of all keys in first-seen order. For example,
            /// row 1 {A,B} and row 2 {B,C} give the header A,B,C, row 1 as "a,b," and row 2 as
            /// ",b,c". A repeated row number overwrites the earlier entry.
            /// </summary>
            public static string GetAsCSV(Guid ImportLogID)
            {
                // use a dictionary of row number to line item that contains a parameter dictionary
                ImportLog importLog = ImportLog.App.Get(ImportLogID);
                PagedResult<ImportLogLineItem.Full> lineItems = ImportLogLineItem.App.GetByImportLogID(ImportLogID);

                FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();
                List<string> all_columns = new List<string>();
                Dictionary<int, ParameterDictionary> dict = new Dictionary<int, ParameterDictionary>();
                foreach (ImportLogLineItem.Full lineItem in lineItems)
                {
                    ParameterDictionary pd = serializer.Deserialize<ParameterDictionary>(lineItem.RowData);
                    dict[lineItem.RowNumber] = pd;

                    foreach (string k in pd.Keys)
                        if (!all_columns.Contains(k))
                            all_columns.Add(k);
                }

                StringBuilder sb = new StringBuilder();
                string line1 = Galsanex.Common.Lib.Serialization.BaseClasses.ValueSeparated<Galsanex.Common.Lib.Serialization.CSV>.MakeLine(all_columns.ToArray());
                sb.AppendLine(line1);

                // Rows are written in ascending row number, whatever order the line items came
                // back in.
                foreach (int x in dict.Keys.OrderBy(x => x))
                {
                    List<string> columns = new List<string>();
                    ParameterDictionary pd = dict[x];
                    foreach (string col in all_columns)
                    {
                        // A key missing from this row leaves an empty cell, so every line has
                        // exactly as many fields as the header.
                        if (pd.ContainsKey(col))
                            columns.Add(Convert.ToString(pd[col]));
                        else
                            columns.Add("");
                    }
                    
                    string line = Galsanex.Common.Lib.Serialization.BaseClasses.ValueSeparated<Galsanex.Common.Lib.Serialization.CSV>.MakeLine(columns.ToArray());
                    sb.AppendLine(line);
                }

                return sb.ToString();

            }

		}
	 

		public class SystemFilters
		{
		

		}
	 
		 
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Any object that is not an ImportLog passes through with the initial Success result.
			/// The work runs inside a read-committed scope, and ts.Complete is called only when
			/// every result so far succeeded.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection re = ValidationResultCollection.Success;

				// this line is used to determine if this is the table being deleted, so it rarely should need changing
				ImportLog importlog = to_delete as ImportLog;
				if (importlog == null)
					return re;

				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string query = "";
					int count = 0;

					PagedResult<Galsanex.Platform.Application.ImportLogLineItem.Full> lineItems = Galsanex.Platform.Application.ImportLogLineItem.App.GetByImportLogID((importlog).ImportLogID);
					if (lineItems != null && lineItems.TotalRecords > 0)
					{
						// When confirmed, each line item is deleted through the generic CRUD
						// Delete with confirmation already given, and every returned result is
						// added to re. When not confirmed, nothing is deleted and the count goes
						// into the prompt; 3 items produce "<b>3</b> Import Log Line Items will
						// also be deleted.<br/>".
						if (Confirmed)
						{
							foreach (var lineItemrecord in lineItems)
								re += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItem, Galsanex.Platform.Application.Data.tw_ImportLogLineItem, Galsanex.Platform.Application.ImportLogLineItem.Full, System.Guid, ImportLogLineItem.App>.Delete(lineItemrecord.ImportLogLineItemID, true);
						}
						else
						{
							count = (int)lineItems.TotalRecords;
							if (count > 0)
								query += string.Format("<b>{0}</b> Import Log Line Items will also be deleted.<br/>", count);
						}

					}

					// The OperationCanceled warning holding the prompt is added only when there
					// are line items to report, so a log with none is deleted without a question.
					if (!String.IsNullOrEmpty(query) && re.WasSuccessful)
						re.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OperationCanceled, Message = "Are you sure you want to delete this record?<br/><br/>" + query });
					if (re.WasSuccessful)
						ts.Complete();

					return re;
				}
			}
		}
	 

		[System.Xml.Serialization.XmlType("ImportLogFull", Namespace = "https://www.vendor.example/schemas/ImportLogFull")]
		public class Full : ImportLog, IExtend<ImportLog, Full>
		{
			public Full()
				: base()
			{ 
			}

			/// <summary>
			/// Copies matching values from obj through ApplicationCommon.Apply; GetActionsShape
			/// calls this inside its projection to build a Full from a tw_ImportLog row.
			/// </summary>
			public Full(object obj)
				: this()
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
				: this()
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField()]
			[NiceName("Import Type")]
			public string ImportTypeTitle { get; set; }
			
			[DataField()]
			[NiceName("User")]
			public string UserTitle { get; set; }
	
			/// <summary>
			/// Only GetActionsShape fills this list in the code shown; other loads leave it null.
			/// </summary>
			public List<Galsanex.Platform.Application.ImportLogLineItem.Full> LineItems { get; set; }

		}


		public class ImportLogPickList : Galsanex.Common.Admin.Views.PickList
		{
			/// <summary>
			/// A key that is not a ParameterDictionary is treated as empty. An ImportLogID entry
			/// narrows the search to that ID, otherwise all logs come back sorted by Filename.
			/// Because criteriaIsEntered is always true, the search always runs.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> pickList = new List<PickListItem>();
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Filename");
				PagedResult<ImportLog.Full> results = null;
				bool criteriaIsEntered = true;
				ParameterDictionary Params = key as ParameterDictionary ?? new ParameterDictionary();

				if (Params != null && Params.ContainsKey("ImportLogID"))
				{
					var ImportLogID = Params["ImportLogID"];
					if (ImportLogID != null)
						qm.AddSearch("ImportLogID", ImportLogID.ToString());
				}


				if (criteriaIsEntered)
					results = App.Search(qm);

				// An empty result gives a single "None to display" item, so the dropdown is never
				// empty.
				if (results == null || results.TotalRecords == 0)
					return new List<PickListItem>() { new PickListItem("None to display") };

				// The label is the Filename and the value is the ImportLogID converted to a
				// string.
				foreach (ImportLog.Full result in results)
					pickList.Add(new PickListItem(Convert.ToString(result.Filename), Convert.ToString(result.ImportLogID)));

				return pickList;
			}


			/// <summary>
			/// The getter always returns ImportLog, and the setter discards whatever is assigned.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(ImportLog);
				}
				set
				{
				}
			}
			/// <summary>
			/// Points the picklist's finder at ImportLogView.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(Views.ImportLogView);
				}
			}
		}
	}
}
