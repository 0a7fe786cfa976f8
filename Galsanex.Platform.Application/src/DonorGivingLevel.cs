/*
 * Models a donor giving level: a row of tw_DonorGivingLevel with a title and a money amount, each
 * marked UniqueValue, plus an active flag and audit fields. The App class inherits the shared CRUD
 * logic with no additions, and Full adds nothing beyond its constructors. The pick list turns a
 * search into title/ID items.
 */
using System;
using System.Transactions;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class DonorGivingLevel : GalsanexPlatformObject<DonorGivingLevel, tw_DonorGivingLevel>
	{
		#region LinqToSql Properties
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Donor Giving Level")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid DonorGivingLevelID { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		[UniqueValue]
		public String Title { get; set; }
		
		/// <summary>
		/// The amount is marked as money and shown through the template column text {{money
		/// Amount}} rather than as the raw decimal.
		/// </summary>
		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[UniqueValue]
		[IsMoney]
		[TemplateColumnDisplay(TemplateText="{{money Amount}}")]
		public Decimal Amount { get; set; }
		
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
		[NewValue(true)]
		public Boolean Active { get; set; }
		
		/// <summary>
		/// Created and Modified take their initial value on a new object and are disabled for
		/// editing; the By fields are nullable Guids.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UseInitialValue)]
		public DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UseInitialValue)]
		public DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		
		#endregion LinqToSql Properties
		
		#region Constructors
        public DonorGivingLevel() : base() {}
        public DonorGivingLevel(tw_DonorGivingLevel obj) : base(obj) {}
		#endregion Constructors
		
		#region Required Methods
		/// <summary>
		/// Each call returns a new PlatformDataContext on this object's connection string with a
		/// 36000-second command timeout, and the caller must dispose it.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
        /// <summary>
        /// This gives static code a data context by creating a throwaway instance just to reach the
        /// instance method GetDataContext.
        /// </summary>
        protected static PlatformDataContext NewDataContext { 
			get { return new DonorGivingLevel().GetDataContext() as PlatformDataContext; } 
		}
		
		/// <summary>
		/// This always throws, so this type supplies no system class id.
		/// </summary>
		public override int GetSystemClassId() 
		{ 
			throw new Exception("The type DonorGivingLevel does not have its SystemClassId set!"); 
		}
		
		public override String SecurableName 
		{ 
			get { return "DonorGivingLevel"; } 
		}
		#endregion Required Methods

		#region Specialized Methods
		
		#region Application-Level
		public class App : GalsanexCrudApplicationLogic<DonorGivingLevel, tw_DonorGivingLevel, Full, Guid, App>
		{
		}
		#endregion Application-Level
		
		#region System Filters
		public class SystemFilters
		{
		}
		#endregion System Filters

		#region Extender classes
		[XmlType("DonorGivingLevelFull", Namespace="https://www.jalmevo.com/schemas/DonorGivingLevelFull")]
		public class Full : DonorGivingLevel, IExtend<DonorGivingLevel, Full>
		{
			public Full() : base() { }
			/// <summary>
			/// Fills the instance from the given object through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}
		
		public class DonorGivingLevelPickList : PickList
		{
			/// <summary>
			/// Searches with a default Title sort. The search is narrowed to one level when the key
			/// is a ParameterDictionary holding a non-null DonorGivingLevelID; any other key
			/// searches every level.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				var ret = new List<PickListItem>();
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Full> objs = null;
				var should_query_for_data = true;

				var parameters = key as ParameterDictionary ?? new ParameterDictionary();

				if (parameters != null  && parameters.ContainsKey("DonorGivingLevelID"))
				{
					var uid = parameters["DonorGivingLevelID"];
					if (uid != null) qm.AddSearch("DonorGivingLevelID", uid.ToString());
				}
				if (should_query_for_data)
				{
					objs = GalsanexCrudApplicationLogicBase<DonorGivingLevel, tw_DonorGivingLevel, Full, App>.Search(qm);
				}
				// An empty or missing result yields one placeholder item with a null value.
				if (objs == null || objs.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				// Items keep the search order, with no in-memory re-sort, unlike the donation
				// template giving level pick list.
				foreach (Full obj in objs)
							ret.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.DonorGivingLevelID)));
				return ret;
			}
			public override Type OperatingOnType { get { return typeof(DonorGivingLevel); } set { } }
			public override Type FinderType { get { return typeof(DonorGivingLevelView); } }
		}
		#endregion Extender classes

		#endregion Specialized Methods
	}
}
