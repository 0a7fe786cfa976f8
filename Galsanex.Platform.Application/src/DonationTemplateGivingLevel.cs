/*
 * Models one giving level of a donation template: a row of tw_DonationTemplateGivingLevel with a
 * title, amount, optional reward, display order and a default flag. The App class adds
 * template-scoped queries: it lists levels through the shared Search, creates a level already
 * bound to a template, and reads the template's default level from a fresh PlatformDataContext.
 * The CascadingDelete hook runs before a delete and returns a validation result. Full adds the
 * template title, and the pick list turns a search into title/ID items ordered by Order.
 */
using System;
using System.Data;
using System.Linq;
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
	[OrderedTrait()]
    [HasDefaultTrait("Default", "DonationTemplateID")]
    [CascadingDelete()]
    public partial class DonationTemplateGivingLevel : GalsanexPlatformObject<DonationTemplateGivingLevel, tw_DonationTemplateGivingLevel>
	{
		#region LinqToSql Properties
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Donation Template Giving Level")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid DonationTemplateGivingLevelID { get; set; }
		
		/// <summary>
		/// Every level belongs to one template. The ForeignKey attribute names the template's Title
		/// and exposes it as DonationTemplateTitle on Full, and the editable picklist supplies the
		/// choices.
		/// </summary>
		[PicklistField(PicklistName=typeof(DonationTemplate.DonationTemplatePickList), Mode=PicklistMode.Editable)]
		[ForeignKey(typeof(DonationTemplate), "Title", "DonationTemplateTitle", "Donation Template")]
		[IsRequired]
		[NiceName("Donation Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid DonationTemplateID { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public String Title { get; set; }
		
		[NiceName("Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public String Description { get; set; }
		
		[NiceName("Reward")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		public String Reward { get; set; }
		
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public Int32 Order { get; set; }
		
		/// <summary>
		/// This is the per-template default flag, tied to DonationTemplateID by HasDefaultTrait,
		/// and GetDefault looks up the row where it is true.
		/// </summary>
		[IsRequired]
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public Boolean Default { get; set; }
		
		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Decimal Amount { get; set; }
		
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
		[NewValue(true)]
		public Boolean Active { get; set; }
		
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
        public DonationTemplateGivingLevel() : base() {}
        public DonationTemplateGivingLevel(tw_DonationTemplateGivingLevel obj) : base(obj) {}
		#endregion Constructors
		
		#region Required Methods
		/// <summary>
		/// Each call builds a new PlatformDataContext on this object's connection string, with a
		/// command timeout of 36000 seconds (ten hours); the caller owns it and must dispose it.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
        /// <summary>
        /// This gives static code a data context by creating a throwaway instance, so that the
        /// instance method GetDataContext and its connection string can be used.
        /// </summary>
        protected static PlatformDataContext NewDataContext { 
			get { return new DonationTemplateGivingLevel().GetDataContext() as PlatformDataContext; } 
		}
		
		/// <summary>
		/// Calling this always throws, so nothing may rely on a system class id for this type.
		/// </summary>
		public override int GetSystemClassId() 
		{ 
			throw new Exception("The type DonationTemplateGivingLevel does not have its SystemClassId set!"); 
		}
		
		public override String SecurableName 
		{ 
			get { return "DonationTemplateGivingLevel"; } 
		}
		#endregion Required Methods

		#region Specialized Methods
		
		#region Application-Level
		public class App : GalsanexCrudApplicationLogic<DonationTemplateGivingLevel, tw_DonationTemplateGivingLevel, Full, Guid, App>
		{
            /// <summary>
            /// Adds an equality filter on DonationTemplateID to the given modifier, or to a new one
            /// when it is null, then runs the shared Search. A modifier passed in is changed in
            /// place, so reusing it across calls stacks up filters.
            /// </summary>
            public static PagedResult<Full> GetByDonationTemplateID(Guid DonationTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DonationTemplateID", "System.Guid", DonationTemplateID.ToString()));

                return GalsanexCrudApplicationLogicBase<DonationTemplateGivingLevel, tw_DonationTemplateGivingLevel, Full, App>.Search(modifier);
            }

			/// <summary>
			/// Creates a new level through the shared New, passing DonationTemplateID as a preset
			/// parameter.
			/// </summary>
			public static DonationTemplateGivingLevel NewWithDonationTemplateID(Guid DonationTemplateID)
			{
				return GalsanexCrudApplicationLogicBase<DonationTemplateGivingLevel, tw_DonationTemplateGivingLevel, Full, App>.New(new ParameterDictionary().AddTo("DonationTemplateID", DonationTemplateID));
			}

            /// <summary>
            /// Returns the first level of the template whose Default flag is set, or null when none
            /// is. FirstOrDefault runs the query inside the using block, so the result is
            /// materialized before the context is disposed.
            /// </summary>
            public static DonationTemplateGivingLevel GetDefault(Guid DonationTemplateID)
            {
                using (var db = NewDataContext)
                {
                    return db.tw_DonationTemplateGivingLevels.Where(x => x.DonationTemplateID == DonationTemplateID && x.Default).Select(x => new DonationTemplateGivingLevel(x)).FirstOrDefault();
                }
            }
		}
		#endregion Application-Level
		
		#region System Filters
		public class SystemFilters
		{
		}
		#endregion System Filters

		#region Built-In Delete Restrictions
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Returns Success for anything that isn't a DonationTemplateGivingLevel. Otherwise it
			/// opens a read-committed transaction, may append a UserIntentConfirmation warning
			/// built from additional, and completes the transaction only while the result is still
			/// successful.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection ret = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				DonationTemplateGivingLevel d = to_delete as DonationTemplateGivingLevel;
				if (d == null) return ret;

				using (var trans = TransactionHelper.NewReadCommitted())
				{
					String additional = ""; // When it's empty nothing will occur, else it should be markup (presumably a list)
					if (!String.IsNullOrEmpty(additional) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.UserIntentConfirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + additional
						});

					if (ret.WasSuccessful) trans.Complete();
					return ret;
				}
			}
		}
		#endregion Built-In Delete Restrictions

		#region Extender classes
		[XmlType("DonationTemplateGivingLevelFull", Namespace="https://www.jalmevo.com/schemas/DonationTemplateGivingLevelFull")]
		public class Full : DonationTemplateGivingLevel, IExtend<DonationTemplateGivingLevel, Full>
		{
			public Full() : base() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Its name matches the field named in the ForeignKey attribute on DonationTemplateID,
            /// which refers to the template's Title.
            /// </summary>
            [DataField]
            [NiceName("Donation Template")]
            public String DonationTemplateTitle { get; set; }
            public String DisplayText { get; set; }

		}
		
		public class DonationTemplateGivingLevelPickList : PickList
		{
			/// <summary>
			/// Builds items from a search sorted by Title by default. A
			/// DonationTemplateGivingLevelID entry in a ParameterDictionary key narrows the search
			/// to that level and wins over a DonationTemplateID entry. Any other key, including
			/// null, searches every level.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				var ret = new List<PickListItem>();
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Full> objs = null;
				var should_query_for_data = true;

				var parameters = key as ParameterDictionary ?? new ParameterDictionary();

				if (parameters != null  && parameters.ContainsKey("DonationTemplateGivingLevelID"))
				{
					var uid = parameters["DonationTemplateGivingLevelID"];
					if (uid != null) qm.AddSearch("DonationTemplateGivingLevelID", uid.ToString());
				}
				else if (parameters != null && parameters.ContainsKey("DonationTemplateID"))
				{
					var uid = parameters["DonationTemplateID"];
					if (uid != null) qm.AddSearch("DonationTemplateID", uid.ToString());
				}
				if (should_query_for_data)
				{
					objs = GalsanexCrudApplicationLogicBase<DonationTemplateGivingLevel, tw_DonationTemplateGivingLevel, Full, App>.Search(qm);
				}
				// When nothing is found, a single placeholder item with a null value is returned,
				// so the list is never empty.
				if (objs == null || objs.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				// Rows are reordered in memory by Order, and because OrderBy is stable, equal
				// Order values keep their Title order. For example, Gold (Order 2) and Silver
				// (Order 1) come out as Silver, Gold.
				foreach (Full obj in objs.OrderBy(x => x.Order))
							ret.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.DonationTemplateGivingLevelID)));
				return ret;
			}
			public override Type OperatingOnType { get { return typeof(DonationTemplateGivingLevel); } set { } }
			public override Type FinderType { get { return typeof(DonationTemplateGivingLevelView); } }
		}
		#endregion Extender classes

		#endregion Specialized Methods
	}
}
