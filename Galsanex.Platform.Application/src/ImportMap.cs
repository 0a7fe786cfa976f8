/*
 * Records how rows from an imported source table map to records in the platform. Each entry pairs
 * a source table name and integer ID with a target table name and Guid, and is stamped with the
 * UTC import time. The nested App class is the entry point: Create replaces any mapping for the
 * same source pair, and the Get and Delete methods look up or remove mappings from either side.
 * Each App method opens its own context through NewDataContext and disposes it before returning. A
 * pick list offers mappings labelled by source table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System.Transactions;
using System.IO;

namespace Galsanex.Platform.Application
{	
	[GenerateOrder("ImportMapID", "OldTable", "NewTable", "OldID", "NewID", "Imported")]
	public class ImportMap : GalsanexPlatformObject<ImportMap, Platform.Application.Data.tw_ImportMap>
	{
		[PrimaryKey]		
		[NewValue(NewValue.SpecialValue.NewUniqueIdentifier)]
		[NiceName("Import Map")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[IsRequired]
		[Hidden]
		[Disabled]
		public Guid ImportMapID {get; set;}
		[NiceName("Old Table")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(200)]
		[NewValue("")]
		[IsRequired]
		[Searchable]
		public string OldTable {get; set;}
		[NiceName("New Table")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(200)]
		[NewValue("")]
		[IsRequired]
		[Searchable]
		public string NewTable {get; set;}
		/// <summary>
		/// OldID is the integer key of the source row; together with OldTable it identifies a
		/// mapping in Create, Get and DeleteByOldTable.
		/// </summary>
		[NiceName("Old")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[IsRequired]
		public int OldID {get; set;}
		/// <summary>
		/// The reverse lookup Get(DataTable, Guid) matches NewID together with OldTable, not
		/// NewTable.
		/// </summary>
		[NiceName("New")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[IsRequired]
		public Guid NewID {get; set;}
		[NiceName("Imported")]
		[Sortable]
		[DataField]		
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.NewDateTime)]
		[IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithSeconds)]
		public DateTime Imported {get; set;}				
		// Constructors
		public ImportMap()
		{}
		public ImportMap(Platform.Application.Data.tw_ImportMap obj) : base(obj) {}

		/// <summary>
		/// Each call builds a new context on the configured connection with a command timeout of
		/// 3600*10 = 36000 seconds, so one command may run up to ten hours before timing out.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 3600*10 };
		}
        /// <summary>
        /// Creates a throwaway ImportMap only to reach the instance GetDataContext, so each read
        /// yields a fresh context that the caller must dispose, as the App methods do with using.
        /// </summary>
        protected static new Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get { return new ImportMap().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext; }
        }
		/// <summary>
		/// Always throws, so any caller asking this type for a system class id fails with this
		/// message.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type ImportMap does not have its SystemClassId set!");
		}
	
		public override string SecurableName
		{
			get
			{
				return "ImportMap";
			}
		}
		public class App : GalsanexCrudApplicationLogic<ImportMap, global::Galsanex.Platform.Application.Data.tw_ImportMap, Full, Guid, App>
		{
        	public static ValidationResultCollection Create(string old_table, string new_table, int old_id, Guid new_id)
            {
                ImportMap im = new ImportMap()
                {
                    ImportMapID = Guid.NewGuid(),
                    OldTable = old_table,
                    NewTable = new_table,
                    OldID = old_id,
                    NewID = new_id,
                    Imported = DateTime.UtcNow
                };
                //remove an existing import map item
                Guid exists = App.Get(old_table, old_id);
                // Get returns Guid.Empty when the source pair has no mapping. Otherwise every
                // matching row is deleted first, so re-importing a source row replaces its mapping
                // instead of adding a second one. Both branches then save the new record through
                // the base Update.
                if (exists == Guid.Empty)
                    return GalsanexCrudApplicationLogic<ImportMap, global::Galsanex.Platform.Application.Data.tw_ImportMap, Full, Guid, App>.Update(im); //create
                else
                {
                    App.DeleteByOldTable(old_table, old_id);
                    return GalsanexCrudApplicationLogic<ImportMap, global::Galsanex.Platform.Application.Data.tw_ImportMap, Full, Guid, App>.Update(im); //create                
                }


            }

            /// <summary>
            /// Removes all mappings for the source pair in a single SubmitChanges; when nothing
            /// matches, there are no deletes to submit.
            /// </summary>
            public static void DeleteByOldTable(string old_table, int old_id)
            {
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    var l = from im in dc.tw_ImportMaps where im.OldTable == old_table && im.OldID == old_id select im;
                    var list = l.ToList();
                    if (list != null)
                    {
                        dc.tw_ImportMaps.DeleteAllOnSubmit(list);
                        dc.SubmitChanges();
                    }
                }
            }
            /// <summary>
            /// Mirrors DeleteByOldTable but is keyed by the target side, removing all mappings that
            /// point at a given target table and Guid.
            /// </summary>
            public static void DeleteByNewTable(string new_table, Guid new_id)
            {
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    var l = from im in dc.tw_ImportMaps where im.NewTable == new_table && im.NewID == new_id select im;
                    var list = l.ToList();
                    if (list != null)
                    {
                        dc.tw_ImportMaps.DeleteAllOnSubmit(list);
                        dc.SubmitChanges();
                    }
                }
            }
            /// <summary>
            /// Keys the mapping by names: the DataTable's TableName and the target Type's simple
            /// Name. For example, a target type ImportResultType is stored as "ImportResultType".
            /// The DataTable lookups find the mapping only through a table with the same TableName.
            /// </summary>
            public static ValidationResultCollection Create(System.Data.DataTable OldTable, Type NewTableType, int OldID, Guid NewID)
            {
                ValidationResultCollection res = ImportMap.App.Create(OldTable.TableName, NewTableType.Name, OldID, NewID);

                return res;
            }

            public static List<ImportMap> GetForOldTable(DataTable OldTable)
            {
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    string oldtable_name = OldTable.TableName;

                    var l = from im in dc.tw_ImportMaps where im.OldTable == oldtable_name select new ImportMap(im);

                    // ToList runs the query while the context is still open; a deferred query
                    // returned from here would be enumerated after the using block disposed the
                    // context.
                    return l.ToList();

                }
            }
            public static Guid Get(string old_table, int old_id)
            {
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    var l = from im in dc.tw_ImportMaps where im.OldTable == old_table && im.OldID == old_id select im.NewID;

                    return l.FirstOrDefault();
                }
            }
            public static Guid Get(DataTable OldTable, int OldID)
            {
                return App.Get(OldTable.TableName, OldID);
            }
            /// <summary>
            /// The cast to int? makes FirstOrDefault return null when nothing matches, so a missing
            /// mapping is not confused with a source ID of 0.
            /// </summary>
            public static int? Get(DataTable old_table, Guid NewID)
            {
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    var l = from im in dc.tw_ImportMaps where im.OldTable == old_table.TableName && im.NewID == NewID select (int?)im.OldID;

                    return l.FirstOrDefault();
                }
            }
						public App()
			{ }
		}
		
		public class SystemFilters
		{
		}
				
		[XmlType(TypeName = "ImportMapFull", Namespace = "https://www.schemas.example/schemas/ImportMapFull")]
		public class Full : ImportMap, IExtend<ImportMap, Full>
		{			
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}
		
		public class ImportMapPickList : PickList
		{
			/// <summary>
			/// Ignores the key and loads mappings sorted by OldTable by default. An empty result
			/// yields a single "None to display" item with a null value. Otherwise each mapping
			/// becomes an item labelled with its source table and valued with its ImportMapID as a
			/// string.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{								
				List<PickListItem> items = new List<PickListItem>();
				QueryModifier qm = Common.Lib.QueryModifier.EnsureDefaultSorting(null, "OldTable");				
				PagedResult<ImportMap.Full> objlist = null;
				bool load_data = true;
								
				ParameterDictionary keyvals = key as ParameterDictionary;								
				if (keyvals == null)
            		keyvals = new ParameterDictionary();
    			if (keyvals != null)
    			{	//do nothing
				}

    			if (load_data)
            		objlist = App.Search(qm);

            	if (objlist == null || objlist.TotalRecords == 0)            	
					return new List<PickListItem>()
					{
						new PickListItem("None to display", null),
					};
            
				foreach (ImportMap.Full o in objlist)
				{
					items.Add(new PickListItem(o.OldTable.ToString(), o.ImportMapID.ToString()));		
				}
				return items;
			}
			public override System.Type OperatingOnType
			{
				// The setter discards its value, so the reported type is always ImportMap.
				set { }
				get
				{
					return typeof(ImportMap);
				}
			}

            public override Type FinderType
            {
                get
                {
                    return typeof(global::Galsanex.Platform.Application.Views.ImportMapView);
                }
            }
		}		
	}
}
