/*
 * Defines the per-client settings record: a client, a name, default event and task alarm groups
 * and a license key. Attributes on the fields drive validation, defaults and the admin views. All
 * create, read, update and delete logic comes from the generic base through the empty App class,
 * and ClientDataPickList offers the records sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Web.Caching;
using System.Security;
using System.Threading.Tasks;


using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	[GenerateOrder("ClientDataID", "ClientID", "Name", "DefaultEventAlarmGroupID", "DefaultTaskAlarmGroupID", "LicenseKey")]
	public class ClientData : GalsanexPlatformObject<ClientData, tw_ClientData>
	{
		/// <summary>
		/// Primary key, filled with a new Guid on creation and hidden and not editable in the
		/// views.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Client Data")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Hidden]
		[Disabled]
		public System.Guid ClientDataID { get; set; }

		/// <summary>
		/// Required, and unlike the key it has no default value for a new record.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Client")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		public System.Guid ClientID { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Name")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.StringLength(150)]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public string Name { get; set; }

		/// <summary>
		/// Both alarm group IDs are required and have no default value on a new record.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Default Event Alarm Group")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		public System.Guid DefaultEventAlarmGroupID { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Default Task Alarm Group")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		public System.Guid DefaultTaskAlarmGroupID { get; set; }

		/// <summary>
		/// Required text of up to 200 characters that starts empty on a new record and can be
		/// searched in the views.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("License Key")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.StringLength(200)]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public string LicenseKey { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Created)]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Created { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Disabled]
		public System.Nullable<System.Guid> CreatedBy { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Created)]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Disabled]
		public System.Nullable<System.Guid> ModifiedBy { get; set; }

		public ClientData()
        {
        }
        public ClientData(tw_ClientData obj):base(obj)
        {
        }
        /// <summary>
        /// Every context gets a command timeout of 36000 seconds (ten hours), so long queries
        /// through it are not cut off at the shorter default.
        /// </summary>
        public override DataContext GetDataContext()
        {
            DataContext ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        /// <summary>
        /// Builds a throwaway ClientData only to call the instance GetDataContext; the caller owns
        /// the returned context and must dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get 
            {
                return (new ClientData().GetDataContext()) as PlatformDataContext;
            }
        }
		/// <summary>
		/// Always throws, so any caller asking for a system class id of this type fails at run
		/// time.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type ClientData does not have its SystemClassId set!");
		}
		public override string SecurableName
		{
			get
			{
				return "ClientData";
			}
		}

		/// <summary>
		/// Adds no members; all of its behaviour comes from GalsanexCrudApplicationLogic.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<ClientData, tw_ClientData, Full, Guid, App>
		{
		}

		public class SystemFilters
		{
		}

		//This class is an extention to ClientData Class with the purpose of extending the number of fields for the UI
		[XmlType("ClientDataFull", Namespace = "https://www.vendor.example/schemas/ClientDataFull")]
		public class Full : ClientData, IExtend<ClientData, Full>
		{
			/// <summary>
			/// Full adds no fields; its constructors copy values from an object or an argument
			/// array through ApplicationCommon.Apply.
			/// </summary>
			public Full() { }
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
		}

		public class ClientDataPickList : PickList
		{
			/// <summary>
			/// Returns every record as a name and ID pair in name order; a null or empty search
			/// yields a single "None to display" item.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				var mod = QueryModifier.EnsureDefaultSorting(null,"Name");
				PagedResult<Full> pres = null;

				var get_all = true;
				var pdict = key as ParameterDictionary ?? new ParameterDictionary();

				// Calls the base search directly with default sorting by Name, and the items keep
				// that order.
				if (get_all) pres = GalsanexCrudApplicationLogicBase<ClientData, tw_ClientData, ClientData.Full, App>.Search(mod);

				if (pres == null || pres.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display") };

				foreach (Full t in pres) items.Add(new PickListItem(t.Name.ToString(), t.ClientDataID.ToString()));
				return items;
			}
            /// <summary>
            /// The setter ignores assignments, so the type stays ClientData.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ClientData);
                }
                set
                { }
            }
			/// <summary>
			/// Returns the ClientDataView type as the finder type for this list.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.ClientDataView);
				}
			}
		}
	}
}
