/*
 * Stores and looks up links between a record ID in an outside system and a record in one of our
 * tables, kept as rows of tw_ImportLogMap. The nested App class opens a new PlatformDataContext
 * for each call through NewDataContext and runs its queries and writes inside that context's using
 * block. Get turns an outside ID into our ID, first from a stored link and then by treating the
 * outside ID as a GUID that may already be a key in the named table.
 * ForceReconcileForOutsideSystemID and Force write links, Full carries parent details for display,
 * and the pick list turns search results into items.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Linq.Dynamic;
using Galsanex.Common.Lib;
using Galsanex.Common;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
namespace Galsanex.Platform.Application
{
	public class ImportLogMap : GalsanexPlatformObject<ImportLogMap, tw_ImportLogMap>
	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewOrNextCountGuid)]
		[IsRequired]
		[NiceName("Import Log Map")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid ImportLogMapID {get; set;}
		[IsRequired]
		[NiceName("Outside System ID")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string OutsideSystemID {get; set;}
		[IsRequired]
		[NiceName("Outside System Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string OutsideSystemName {get; set;}
		/// <summary>
		/// OurID pairs with OurTable: Get's fallback looks it up as the key column of the table
		/// that OurTable names.
		/// </summary>
		[IsRequired]
		[NiceName("Our")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid OurID {get; set;}
		/// <summary>
		/// Holds a table name with the tw_ prefix, such as "tw_Program" as built by NewForProgram;
		/// Get derives both the entity type and the key column from it.
		/// </summary>
		[IsRequired]
		[NiceName("Our Table")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string OurTable {get; set;}
		/// <summary>
		/// New objects default to the current UTC time; the App methods that insert rows set
		/// Created and Modified from DateTime.UtcNow themselves.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.NewCreatedDateTimeUTC)]
		public DateTime Created {get; set;}
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> CreatedBy {get; set;}
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.NewCreatedDateTimeUTC)]
		public DateTime Modified {get; set;}
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> ModifiedBy {get; set;}
		public ImportLogMap()
		{
		}
		public ImportLogMap(tw_ImportLogMap obj)
			: base(obj)
		{
		}
		/// <summary>
		/// The command timeout is in seconds, so 36000 allows each command up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext() => new PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is needed only because GetDataContext is an instance
				// method; each caller owns the returned context and disposes it with using.
				return new ImportLogMap().GetDataContext() as PlatformDataContext;
			}
		}
		public override int GetSystemClassId()
		{
			// Any caller that asks for a system class id for this type gets this exception.
			throw new Exception("The type ImportLogMap does not have its SystemClassId set!");
		}
		public override string SecurableName => "ImportLogMap";
		public class App : GalsanexCrudApplicationLogic<ImportLogMap, tw_ImportLogMap, Full, Guid, ImportLogMap.App>
		{
			/// <summary>
			/// Returns each OutsideSystemName once across all rows, in no stated order.
			/// </summary>
			public static List<string> GetExternalDBNames()
			{
				using (PlatformDataContext _db = NewDataContext)
				{
					var result = _db.tw_ImportLogMaps.Select(ilm => ilm.OutsideSystemName);
					// ToList runs the query here, inside the using block; the query is lazy and
					// could not run after the context is disposed.
					return result.Distinct().ToList();
				}
			}
			/// <summary>
			/// Returns an ImportLogMap whose OurID is set, or null when no link is found; in the
			/// "jalmevo" and fallback cases only OurID is filled and nothing is saved.
			/// </summary>
			public static ImportLogMap Get(string OutsideSystemID, string OutsideSystemName, string OurTable)
			{
				using (PlatformDataContext _db = NewDataContext)
				{
					// For records from "jalmevo" the outside ID is already our own ID in GUID form.
					if (!string.IsNullOrEmpty(OurTable) && !string.IsNullOrEmpty(OutsideSystemName) && OutsideSystemName.ToLower() == "jalmevo")
					{
						try
						{
							return new ImportLogMap() { OurID = new Guid(OutsideSystemID) };
						}
						catch (Exception)
						{
							// A malformed ID raises this exception here instead of going on to the
							// stored lookup.
							throw new Exception("The ExternalDbName was " + RebrandingConfig.SystemName + " but the ExternalDbID is not in the form of a GUID!");
						}
					}

					var result = from i in _db.tw_ImportLogMaps where i.OutsideSystemID == OutsideSystemID && i.OurTable == OurTable && i.OutsideSystemName == OutsideSystemName select new ImportLogMap(i);
					// If several rows match, one is taken with no ordering given.
					var entry = result.FirstOrDefault();
					if (entry != null)
						return entry;
					// If the outside ID is a GUID that already exists as an ID in OurTable, use it directly.
					try
					{
						Guid guid = new Guid(OutsideSystemID);
						// Fallback when no stored link exists. Both the entity type and its key
						// column come from OurTable: "tw_Program" gives type
						// Galsanex.Platform.Application.Data.tw_Program and column "ProgramID". If
						// any step fails, such as a non-GUID OutsideSystemID, an unknown table or
						// a missing column, the empty catch lets the method return null.
						Type type = Type.GetType("Galsanex.Platform.Application.Data." + OurTable + ",Galsanex.Platform.Application");
						string idColumn = OurTable.Replace("tw_", "") + "ID";
						// With OurTable "tw_Program" this builds the Dynamic LINQ filter
						// "ProgramID=@0", passing the GUID as a parameter; any matching row
						// counts.
						bool matches = _db.GetTable(type).AsQueryable().Where(idColumn + "=@0", guid).Count() > 0;
						if (matches)
							return new ImportLogMap() { OurID = guid };
					}
					catch
					{
					}
					// Reached when there is no stored link and the fallback found no row or threw.
					return null;
				}
			}

			public static PagedResult<ImportLogMap.Full> GetExistingForOurID(Guid OurID, QueryModifier modifier = null)
			{
				using (PlatformDataContext _db = NewDataContext)
				{
					// Only four columns are projected, so ImportLogMapID, Created and the other
					// fields keep default values in the results, which are sorted by OurTable.
					IQueryable<ImportLogMap.Full> result = from x in _db.tw_ImportLogMaps where x.OurID == OurID orderby x.OurTable select new ImportLogMap.Full { OurID = x.OurID, OurTable = x.OurTable, OutsideSystemID = x.OutsideSystemID, OutsideSystemName = x.OutsideSystemName };
					// Apply receives the open context, so it runs before the using block disposes
					// it.
					return result.Apply(_db, modifier);
				}
			}

			/// <summary>
			/// Makes the outside ID point at the given table and record. It inserts a link when
			/// none exists for that system name and ID, and otherwise rewrites the existing row. It
			/// always returns Success; database errors surface as exceptions.
			/// </summary>
			public static ValidationResultCollection ForceReconcileForOutsideSystemID(string OutsideSystemID, string OutsideSystemName, string OurTable, Guid OurID)
			{
				tw_ImportLogMap map;
				using (PlatformDataContext _db = NewDataContext)
				{
					// Matches on outside system name and ID only, so an existing link is moved to
					// the OurTable and OurID passed in.
					map = _db.tw_ImportLogMaps.Where(x => x.OutsideSystemName == OutsideSystemName && x.OutsideSystemID == OutsideSystemID).FirstOrDefault();
					if (map == null)
					{
						map = new tw_ImportLogMap()
						{
							ImportLogMapID = Guid.NewGuid(),
							OurID = OurID,
							OurTable = OurTable,
							Created = DateTime.UtcNow,
							CreatedBy = PermissionHelper.CurrentUserID,
							Modified = DateTime.UtcNow,
							ModifiedBy = PermissionHelper.CurrentUserID,
							OutsideSystemID = OutsideSystemID,
							OutsideSystemName = OutsideSystemName,
						};
						_db.tw_ImportLogMaps.InsertOnSubmit(map);
						_db.SubmitChanges();
					}
					else
					{
						// A write happens only when something differs, so a link that is already
						// correct costs no update; Modified and ModifiedBy are left unchanged.
						if (map.OurID != OurID || map.OurTable != OurTable)
						{
							map.OurID = OurID;
							map.OurTable = OurTable;
							_db.SubmitChanges();
						}
					}
				}
				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Matches on all four values, so unlike ForceReconcileForOutsideSystemID it inserts a
			/// new row when the outside ID is already linked elsewhere. Several rows can then exist
			/// for one outside ID, and Get takes one of them.
			/// </summary>
			public static ValidationResultCollection Force(string OutsideSystemID, string OutsideSystemName, string OurTable, Guid OurID)
			{
				tw_ImportLogMap map;
				using (PlatformDataContext _db = NewDataContext)
				{
					map = _db.tw_ImportLogMaps.Where(x => x.OurTable == OurTable && x.OurID == OurID && x.OutsideSystemName == OutsideSystemName && x.OutsideSystemID == OutsideSystemID).FirstOrDefault();
					if (map == null)
					{
						map = new tw_ImportLogMap()
						{
							ImportLogMapID = Guid.NewGuid(),
							OurID = OurID,
							OurTable = OurTable,
							Created = DateTime.UtcNow,
							CreatedBy = PermissionHelper.CurrentUserID,
							Modified = DateTime.UtcNow,
							ModifiedBy = PermissionHelper.CurrentUserID,
							OutsideSystemID = OutsideSystemID,
							OutsideSystemName = OutsideSystemName,
						};
						_db.tw_ImportLogMaps.InsertOnSubmit(map);
						_db.SubmitChanges();
					}
					else
					{
						if (map.OutsideSystemID != OutsideSystemID)
						{
							map.OutsideSystemID = OutsideSystemID;
							_db.SubmitChanges();
						}
					}
				}
				return ValidationResultCollection.Success;
			}

			public static List<ImportLogMap> GetByOurTable(string OurTable)
			{
				using (PlatformDataContext _db = NewDataContext)
				{
					// Whole rows are wrapped through the ImportLogMap constructor; the list is
					// empty when no row names that table.
					IQueryable<ImportLogMap> result = from x in _db.tw_ImportLogMaps where x.OurTable == OurTable select new ImportLogMap(x);
					return result.ToList();
				}
			}

			/// <summary>
			/// Builds an unsaved link for a lead status with OutsideSystemName "Internal". OurTable
			/// comes out as "tw_LeadStatus", the form Get expects.
			/// </summary>
			public static ImportLogMap.Full NewForLeadStatus(Guid LeadStatusID)
			{
				LeadStatus leadStatus = LeadStatus.App.Get(LeadStatusID);
				// App.New() supplies the defaults, which Full(object) copies in through
				// ApplicationCommon.Apply; the initializer then overrides the listed fields.
				var model = new ImportLogMap.Full(App.New()) {
					OurID = LeadStatusID,
					OurTable = "tw_" + nameof(LeadStatus),
					ParentType = nameof(LeadStatus),
					OutsideSystemName = "Internal",
					ParentTitle = leadStatus.Title,
				};
				return model;
			}

			/// <summary>
			/// Same as NewForLeadStatus, giving OurTable "tw_Program" and the program's title as
			/// ParentTitle.
			/// </summary>
			public static ImportLogMap.Full NewForProgram(Guid ProgramID)
			{
				Program program = Program.App.Get(ProgramID);
				var model = new ImportLogMap.Full(App.New()) {
					OurID = ProgramID,
					OurTable = "tw_" + nameof(Program),
					ParentType = nameof(Program),
					OutsideSystemName = "Internal",
					ParentTitle = program.Title,
				};
				return model;
			}

			public static PagedResult<ImportLogMap.Full> SearchForUsers(Guid OurID, QueryModifier modifier = null)
			{
				using (PlatformDataContext _db = NewDataContext)
				{
					// The OurID filter is added to search_query's base query before Apply, so
					// paging counts only this record's links.
					IQueryable<ImportLogMap.Full> result = from i in search_query(_db, modifier) where i.OurID == OurID select i;
					return result.Apply(_db, modifier);
				}
			}
		}
		public class SystemFilters
		{}
		/// <summary>
		/// Full adds ParentType and ParentTitle, which are not data columns; the NewFor methods
		/// fill them for display.
		/// </summary>
		[XmlType("ImportLogMapFull", Namespace = "https://schemas.example/schemas/ImportLogMapFull")]
		public class Full : ImportLogMap, IExtend<ImportLogMap, Full>
		{
			public Full()
			{
			}
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			///<summary>ParentType</summary>
			public string ParentType { get; set; }
			public string ParentTitle { get; set; }
		}

		public class ImportLogMapPickList : PickList
		{
			/// <summary>
			/// Items show OutsideSystemID as text and ImportLogMapID as value, sorted by
			/// OutsideSystemID. When nothing is found, a single placeholder item with a null value
			/// is returned.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> Items = new List<PickListItem>();
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "OutsideSystemID");
				PagedResult<ImportLogMap.Full> list = null;
				var execute = true;
				// A key that is not a ParameterDictionary, null included, becomes an empty
				// dictionary, so no filter is added.
				ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
				if (pd != null && pd.ContainsKey("ImportLogMapID"))
				{
					Object oImportLogMapID = pd["ImportLogMapID"];
					if (oImportLogMapID != null)
						qm.AddSearch("ImportLogMapID", oImportLogMapID.ToString());
				}
				if (execute)
					list = ImportLogMap.App.Search(qm);
				if (list == null || list.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				foreach (ImportLogMap.Full i in list)
					Items.Add(new PickListItem(Convert.ToString(i.OutsideSystemID), Convert.ToString(i.ImportLogMapID)));
				return Items;
			}

			/// <summary>
			/// The setter discards values, so the type stays fixed to ImportLogMap.
			/// </summary>
			public override Type OperatingOnType { get => typeof(ImportLogMap); set { } }

			public override Type FinderType => typeof(ImportLogMapView);
		}
	}
}
