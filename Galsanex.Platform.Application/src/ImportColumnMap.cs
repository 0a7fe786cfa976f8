/*
 * Defines a stored map from the column names in an import log's rows to target column names, and
 * applies that map. ImportColumnMap is the persisted record tied to one ImportType and one
 * ImportLog. Its nested App class queries and creates maps, lists a log's incoming columns from
 * its first row, and rewrites every row of a log through the map's ImportColumnMapItem entries
 * before exporting the log as CSV. Full adds display titles for the related type and log.
 * CascadingDelete hooks into deletes, and ImportColumnMapPickList supplies Title/ID pairs sorted
 * by Title.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Web.UI;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;
#endregion

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Contains the properties and methods required to run the GalsanexWeb framework for ImportColumnMap.
	/// </summary>
	
	[ImportColumnMap.CascadingDelete()]
	public class ImportColumnMap : GalsanexPlatformObject<ImportColumnMap, tw_ImportColumnMap>
	{
		#region Properties
		
		/// <summary>
		/// New records get a fresh Guid as their key. The key is hidden and disabled in generated
		/// forms.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Import Column Map")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid ImportColumnMapID
		{ 
			get; 
			set; 
		}
		
		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public String Title
		{ 
			get; 
			set; 
		}
		
		/// <summary>
		/// The identifier of the ImportType that this ImportColumnMap is in relationship with.
		/// </summary>
		[PicklistField(PicklistName = typeof(ImportType.ImportTypePickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(ImportType), "Title", "ImportTypeTitle", "Import Type")]
		[IsRequired()]
		[NiceName("Import Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid ImportTypeID
		{ 
			get; 
			set; 
		}
		
		/// <summary>
		/// The identifier of the ImportLog that this ImportColumnMap is in relationship with.
		/// </summary>
		[PicklistField(PicklistName = typeof(ImportLog.ImportLogPickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(ImportLog), "Filename", "ImportLogTitle", "Import Log")]
		[IsRequired()]
		[NiceName("Import Log")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid ImportLogID
		{ 
			get; 
			set; 
		}
		
		[NiceName("Notes")]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[IsTextArea()]
		[NewValue("")]
		public String Notes
		{ 
			get; 
			set; 
		}
		
		/// <summary>
		/// Created and Modified both default to the current time when a record is made, and users
		/// cannot edit them.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created
		{ 
			get; 
			set; 
		}
		
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy
		{ 
			get; 
			set; 
		}
		
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified
		{ 
			get; 
			set; 
		}
		
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy
		{ 
			get; 
			set; 
		}
		#endregion
		
		#region Constructors
		public ImportColumnMap() : base() {	}
		
		public ImportColumnMap(tw_ImportColumnMap obj) : base(obj)
		{       	
		
		}
		#endregion
		
		#region Configuration
		/// <summary>
		/// LINQ to SQL counts CommandTimeout in seconds, so 36000 allows each command up to 10
		/// hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());
			ctx.CommandTimeout = 36000;
			return ctx;
		}

		/// <summary>
		/// Builds a throwaway instance only to reuse the connection string lookup and timeout from
		/// GetDataContext.
		/// </summary>
		protected static PlatformDataContext NewDataContext {
			get {
                return new ImportColumnMap().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// Any framework path that asks this type for its system class id gets this exception.
		/// </summary>
		public override Int32 GetSystemClassId() {
			throw new Exception("The type ImportColumnMap does not have its SystemClassId set!");
		}
		public override string SecurableName
		{
			get { return "ImportColumnMap"; }
		}

        public class App : GalsanexCrudApplicationLogic<ImportColumnMap, tw_ImportColumnMap, ImportColumnMap.Full, Guid, ImportColumnMap.App>
		{

            /// <summary>
            /// The caller's modifier is changed in place: the ImportLogID filter is added to it, so
            /// reusing one modifier across calls piles up filters. GetByImportTypeID below works
            /// the same way.
            /// </summary>
            public static PagedResult<Full> GetByImportLogID(Guid ImportLogID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ImportLogID", "System.Guid", ImportLogID.ToString()));
                return ImportColumnMap.App.Search(modifier);
            }

            public static ImportColumnMap NewWithImportLogID(Guid ImportLogID)
            {
                // Returns an unsaved map with ImportLogID preset. NewWithImportTypeID presets
                // ImportTypeID the same way.
                ImportColumnMap item = New(new ParameterDictionary().AddTo("ImportLogID", ImportLogID));
                return item;
            }
			public static PagedResult<Full> GetByImportTypeID(Guid ImportTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ImportTypeID", "System.Guid", ImportTypeID.ToString()));
                return ImportColumnMap.App.Search(modifier);
            }

            public static ImportColumnMap NewWithImportTypeID(Guid ImportTypeID)
            {
                ImportColumnMap item = New(new ParameterDictionary().AddTo("ImportTypeID", ImportTypeID));
                return item;
            }

            /// <summary>
            /// Column names are the keys of the first row's RowData, deserialized as a
            /// ParameterDictionary. Only that row is read, so a column found only in later rows is
            /// not listed. A log with no first row throws.
            /// </summary>
            public static List<string> GetColumnsFor(Guid ImportLogID)
            {
                ImportLogLineItem first_row = ImportLogLineItem.App.GetFirstRow(ImportLogID);
                if (first_row == null) throw new Exception("There was no first row for the import log!");

                FrameworkJavascriptSerializer s = new FrameworkJavascriptSerializer();
                ParameterDictionary data = s.Deserialize<ParameterDictionary>(first_row.RowData);
                List<string> ret = data.Keys.ToList<string>();

                return ret;
            }

            /// <summary>
            /// Rewrites each line's RowData in place, saves it, and then returns the whole log as
            /// CSV from ImportLog.App.GetAsCSV.
            /// </summary>
            public static string ApplyMapToImportLogAndReturnAsCSV(Guid ImportColumnMapID, Guid ImportLogID)
            {
                FrameworkJavascriptSerializer s = new FrameworkJavascriptSerializer();

                PagedResult<ImportColumnMapItem.Full> items = ImportColumnMapItem.App.GetByImportColumnMapID(ImportColumnMapID, null);
                PagedResult<ImportLogLineItem.Full> lines = ImportLogLineItem.App.GetByImportLogID(ImportLogID, null);
                ImportLog l = ImportLog.App.Get(ImportLogID);
                ImportType t = ImportType.App.Get(l.ImportTypeID);

                // Keyed by IncomingColumnName. If two items share an incoming name, the later one
                // in the search result replaces the earlier one.
                Dictionary<string, ImportColumnMapItem> map = new Dictionary<string, ImportColumnMapItem>();

                foreach (ImportColumnMapItem.Full item in items)
                {
                    ImportColumnMapItem map_item = new ImportColumnMapItem();
                    ParameterDictionary d = new ParameterDictionary(item);
                    map_item.ApplyDictionary(d);

                    string in_column_name = map_item.IncomingColumnName;
                    map[in_column_name] = map_item;
                }

                ImportLogLineItem first_row = ImportLogLineItem.App.GetFirstRow(ImportLogID);
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                ParameterDictionary data = s.Deserialize<ParameterDictionary>(first_row.RowData);

                foreach (ImportLogLineItem.Full line in lines)
                {
                    ParameterDictionary rowdata = s.Deserialize<ParameterDictionary>(line.RowData);
                    ParameterDictionary new_row_data = new ParameterDictionary();

                    // Example: a map item "First Name" → "Firstname" turns the row {"First
                    // Name":"Ann","Zip":"123"} into {"Firstname":"Ann","Zip":"123"}. Zip has no
                    // map item, so the else branch copies it unchanged. A map item with an empty
                    // MapToColumnName also keeps its column as it is.
                    foreach (string col_name in rowdata.Keys)
                    {
                        if (map.ContainsKey(col_name) && !string.IsNullOrEmpty(map[col_name].MapToColumnName))
                        {
                            string out_column_name = map[col_name].MapToColumnName;

                            // A target name starting with "*" is not a column. It asks the
                            // ImportType's transform for this type code to produce the output
                            // columns, using the cell value, the column name and the whole row.
                            if (out_column_name.StartsWith("*"))
                            {
                                ParameterDictionary checkIfTransformed = ImportType.App.ApplyTransform(
                                    t.Code,
                                    out_column_name,
                                    Convert.ToString(rowdata[col_name]),
                                    col_name,
                                    rowdata
                                );
                                // Only a non-empty transform result is merged. A null or empty
                                // result drops this column from the new row, and merged keys can
                                // overwrite columns already written.
                                if (checkIfTransformed != null && checkIfTransformed.Keys.Count > 0) new_row_data.ApplyDictionary(checkIfTransformed);
                            }
                            else
                            {
                                new_row_data[out_column_name] = rowdata[col_name];
                            }
                        }
                        else new_row_data[col_name] = rowdata[col_name];
                    }

                    line.RowData = s.Serialize(new_row_data);
                    // Save results build up across all lines, so one failing line does not stop
                    // the rest from being saved.
                    vrc += ImportLogLineItem.App.Update(line);
                }

                // One failing line is enough to throw before any CSV is produced.
                if (!vrc.WasSuccessful) throw new Exception("One or more import lines could not be saved with the column map applied!");

                return ImportLog.App.GetAsCSV(ImportLogID);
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
			/// Adds a confirmation warning when ConfirmationQuestion is non-empty; otherwise it
			/// returns Success. Objects that are not an ImportColumnMap return Success untouched.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;
				ImportColumnMap me = to_delete as ImportColumnMap;
				if (me == null) return vrc;
				
				using (TransactionScope ts = TransactionHelper.NewReadCommitted()) 
				{
					string ConfirmationQuestion = "";

					if (!string.IsNullOrEmpty(ConfirmationQuestion) && vrc.WasSuccessful) 
						vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmationQuestion});

					if (vrc.WasSuccessful) ts.Complete();
					return vrc;
				}
			}
		}

		/// <summary>
		/// This class extends ImportColumnMap to include referenced fields. 
		/// </summary>
		[XmlType("ImportColumnMapFull", Namespace = "https://schemas.example/schemas/ImportColumnMapFull")]
		public class Full : ImportColumnMap, IExtend<ImportColumnMap, Full>
		{
			/// <summary>
			/// The object and object[] constructors copy matching values in through
			/// ApplicationCommon.Apply.
			/// </summary>
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			
			/// <summary>
			/// ImportLogTitle and ImportTypeTitle are the target names given in the ForeignKey
			/// attributes on ImportLogID and ImportTypeID.
			/// </summary>
			[DataField()]
			[NiceName("Import Log")]
			public String ImportLogTitle { get; set; }
			
			[DataField()]
			[NiceName("Import Type")]
			public String ImportTypeTitle { get; set; }
			
		}
		#endregion
		
		
		#region PickLists
		
		public class ImportColumnMapPickList : PickList
		{
			/// <summary>
			/// Returns every map sorted by Title. When the key is a ParameterDictionary holding a
			/// non-null ImportColumnMapID, the search is narrowed to that id.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				QueryModifier m = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<ImportColumnMap.Full> matches = null;
				var found_view = true;
				// A key that is not a ParameterDictionary becomes an empty one, so no filter is
				// applied.
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

				if (dict != null)
				{
				}
				if (dict != null && dict.ContainsKey("ImportColumnMapID"))
				{
					object keydata = dict["ImportColumnMapID"];
					if (keydata != null) m.AddSearch("ImportColumnMapID", keydata.ToString());
				}

				if (found_view)	matches = ImportColumnMap.App.Search(m);

				//now start to filter, show none to display if nothing.
				if (matches == null || matches.TotalRecords == 0)
				{
                    // With no matches, the list holds one "None to display" item whose value is
                    // null instead of being empty.
                    return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (ImportColumnMap.Full rec in matches) items.Add(new PickListItem(Convert.ToString(rec.Title), Convert.ToString(rec.ImportColumnMapID)));
					return items;
				}
			}

			public override Type OperatingOnType
			{
				get { return typeof(ImportColumnMap); }
				// The setter ignores its value, so the type is always ImportColumnMap.
				set { }
			}

            public override Type FinderType
            {
                get { return typeof(Views.ImportColumnMapView); }
            }
		}
		#endregion
	}
}
