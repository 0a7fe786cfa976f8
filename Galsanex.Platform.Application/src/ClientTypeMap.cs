/*
 * Maps the tw_ClientTypeMap table to a platform object whose attributes drive keys, defaults,
 * validation and display. The nested App class looks rows up by UniqueCode and throws unless a row
 * exists and has a ValueID. Searches return Full objects, and the pick list turns these into
 * Title/ID items sorted by Title, optionally narrowed to one ClientTypeMapID. Each data access
 * opens its own PlatformDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public class ClientTypeMap : GalsanexPlatformObject<ClientTypeMap, Data.tw_ClientTypeMap>
	{
		#region Primitive Properties 

		/// <summary>
		/// Primary key, filled with a new GUID when an object is created, and kept hidden and
		/// disabled in forms.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Client Type Map")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid ClientTypeMapID { get; set; }

		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string Title { get; set; }

		/// <summary>
		/// App lookups match on this field and take the first row found, so duplicate codes are not
		/// rejected here.
		/// </summary>
		[IsRequired()]
		[NiceName("Unique Code")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string UniqueCode { get; set; }

		[IsRequired()]
		[NiceName("Class Name")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string ClassName { get; set; }

		/// <summary>
		/// Nullable so a row can exist before its value is chosen; the App lookups throw while it
		/// is unset.
		/// </summary>
		[NiceName("Value")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? ValueID { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time when a new object is built.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }

		#endregion


		public ClientTypeMap() : base() { }

		public ClientTypeMap(Data.tw_ClientTypeMap obj) : base(obj) { }

		/// <summary>
		/// Builds a new context on every call; CommandTimeout is in seconds, so 36000 allows ten
		/// hours per command.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}


		/// <summary>
		/// Creates a throwaway instance only to reach GetDataContext and its connection string; the
		/// caller owns the context and must dispose it, as App does with using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new ClientTypeMap().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// Throws on every call, so any code asking this type for its SystemClassId fails.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type ClientTypeMap does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "ClientTypeMap"; }
		}
		#region App

		public class App : GalsanexCrudApplicationLogic<ClientTypeMap, Data.tw_ClientTypeMap, Full, Guid, App>
		{
			/// <summary>
			/// FirstOrDefault runs the query before the using block disposes the context. A missing
			/// code and a row without ValueID raise two different exceptions, each naming the code.
			/// </summary>
			public static ClientTypeMap GetByUniqueCodeUnforgiving(string UniqueCode)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					IQueryable<ClientTypeMap> q = ctx.tw_ClientTypeMaps.Where(ctm => ctm.UniqueCode == UniqueCode).Select(ctm => new ClientTypeMap(ctm));
					ClientTypeMap map = q.FirstOrDefault();
					if (map == null)
						throw new Exception("The unique code, " + UniqueCode + " was passed to ClientTypeMap but it does not exist in the ClientTypeMap table!");
					if (!map.ValueID.HasValue)
						throw new Exception("The unique code, " + UniqueCode + " passed to ClientTypeMap does not have its Value set!  Please have someone set this in the Client Type Map.");
					return map;
				}
			}
			public static Guid GetValueForUniqueCodeUnforgiving(string UniqueCode)
			{
				ClientTypeMap map = GetByUniqueCodeUnforgiving(UniqueCode);
				// ValueID is known to be set here, because GetByUniqueCodeUnforgiving throws when
				// it is not.
				return map.ValueID.Value;
			}
		}

		#endregion

		#region SystemFilters

		public class SystemFilters
		{
		}

		#endregion

		#region Full Class

		/// <summary>
		/// Search results come back as Full; the object constructors copy matching values in
		/// through ApplicationCommon.Apply.
		/// </summary>
		[XmlType("ClientTypeMapFull", Namespace = "https://www.vendor.example/schemas/ClientTypeMapFull")]
		public class Full : ClientTypeMap, IExtend<ClientTypeMap, Full>
		{
			public Full() : base() { }

			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
		}

		#endregion

		public class ClientTypeMapPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();
				// Sorting by Title is applied when no sort is given, so items appear in title
				// order.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<Full> coll = null;
				#region Rules
				bool resturnrules = true;



				// A key that is not a ParameterDictionary becomes an empty dictionary, so the
				// search below runs unfiltered.
				ParameterDictionary keydict = key as ParameterDictionary ?? new ParameterDictionary();

				if (keydict != null && keydict.ContainsKey("ClientTypeMapID"))
				{
					object id = keydict["ClientTypeMapID"];
					// A present but null ClientTypeMapID adds no search term, which also leaves
					// the list unfiltered.
					if (id != null)
						qm.AddSearch("ClientTypeMapID", id.ToString());
				}




				if (resturnrules)
					coll = ClientTypeMap.App.Search(qm);
				// With no matches, the list holds one "None to display" item whose value is null,
				// so callers never get an empty list.
				if (coll == null || coll.TotalRecords == 0)
				{
					var noneitem = new PickListItem("None to display", null);
					return new List<PickListItem> { noneitem };
				}
				foreach (Full item in coll)
					items.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.ClientTypeMapID)));
				return items;
				#endregion
			}
			public override Type OperatingOnType
			{
				get { return typeof(ClientTypeMap); }
				// Assignments are ignored; the type is fixed to ClientTypeMap.
				set { }
			}
			public override Type FinderType
			{
				get { return typeof(ClientTypeMapView); }
			}
		}
	}
}
