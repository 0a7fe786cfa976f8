/*
 * Defines the Fund entity over tw_Fund rows, with attributes for keys, defaults, required fields,
 * lengths and admin display. The nested App class adds fund queries: by donation campaign,
 * get-or-create by title, and a public listing. It can also detach a donation from its fund.
 * FundPickList feeds selection lists, CascadingDelete refuses to delete a fund that donations
 * still reference, and Full adds a campaign title and amount raised for query results. Most data
 * access opens a fresh PlatformDataContext through NewDataContext and disposes it before
 * returning.
 */
namespace Galsanex.Platform.Application
{
#region Entity Classes

	using System;
	using System.Linq;
	using System.Data;
	using System.Linq.Expressions;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Platform.Application.Data;
	
	#endregion
	
	#region Start user code
	
	
	
	#endregion
	
	
	[GenerateOrder("FundID", "Title", "Code", "GoalAmount", "Active")] // This represents a suggested sorting order
	[CascadingDelete]
	
	public class Fund : GalsanexPlatformObject<Fund, tw_Fund>, IFilterable
	{
		/// <summary>
		/// Passes a null modifier, so no caller filter, sorting or paging is applied here.
		/// </summary>
		public static Galsanex.Common.Lib.PagedResult<Full> Search() { return App.Search(null); }
		// For any complex member you don't want generated code to delete
		#region Start Custom Members
		
		#endregion

		#region Properties
		
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.System_NewGuid)]
		[IsRequired()]
		
		[Galsanex.Common.Admin.Views.NiceName("Fund")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]public System.Guid FundID
		{
			get;
			set;
		}

		/// <summary>
		/// Title is required and capped at 100 characters; GetOrCreateByTitle matches on it exactly
		/// and derives Code from it.
		/// </summary>
		[IsRequired()]
		
		[Galsanex.Common.Admin.Views.NiceName("Title")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[StringLength(100)]
        [Searchable]
		[NewValue("")]
		[DoNotEncode()]
		public string Title
		{
			get;
			set;
		}

		/// <summary>
		/// Code has no IsRequired, so it may stay at its empty default; up to 50 characters.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Code")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[StringLength(50)]
        [Searchable]
		[NewValue("")]
		[DoNotEncode()]public string Code
		{
			get;
			set;
		}

		/// <summary>
		/// Required decimal, shown through the money template rather than as a raw number.
		/// </summary>
		[IsRequired()]
		
		[Galsanex.Common.Admin.Views.NiceName("Goal Amount")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[TemplateColumnDisplay(TemplateText = "{{money GoalAmount}}")]
		[DoNotEncode()]
		public decimal GoalAmount
		{
			get;
			set;
		}

		/// <summary>
		/// New funds start active; inactive funds are left out of GetPublic and out of the picklist
		/// unless already selected.
		/// </summary>
		[NewValue(true)]
		
		[Galsanex.Common.Admin.Views.NiceName("Active")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[DoNotEncode()]
		public bool Active
		{
			get;
			set;
		}

		/// <summary>
		/// Defaults to true, so a new fund appears in GetPublic unless switched off or made
		/// inactive.
		/// </summary>
		[NewValue(true)]
		[IsRequired()]
		
		[Galsanex.Common.Admin.Views.NiceName("Is Public")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[BoolDisplay("Yes", "No", "unknown")]
		[DoNotEncode()]
		public bool IsPublic
		{
			get;
			set;
		}

		/// <summary>
		/// Stamped with the current time on creation and disabled for editing, like Modified.
		/// </summary>
		[IsRequired()]
		[NewValue(NewValue.SpecialValue.System_Now)]
		
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeMedium)]
		[DoNotEncode()]public System.DateTime Created
		{
			get;
			set;
		}

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[DoNotEncode()]
		[Disabled()]public System.Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired()]
		[NewValue(NewValue.SpecialValue.System_Now)]
		
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeMedium)]
		[DoNotEncode()]public System.DateTime Modified
		{
			get;
			set;
		}

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[DoNotEncode()]
		[Disabled()]public System.Guid? ModifiedBy
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a fund may belong to no campaign; the ForeignKey attribute names
		/// DonationCampaignTitle as the display column filled on Full.
		/// </summary>
		[ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.DonationCampaign.DonationCampaignPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.ForeignKeySingleSelectALL)]
		[Galsanex.Common.Admin.Views.NiceName("Donation Campaign")]
        [Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DataField()]
		[DoNotEncode()]
		public Guid? DonationCampaignID
		{
			get;
			set;
		}

		#endregion

		#region Methods

		public Fund () : base()
		{
		}

		public Fund (tw_Fund obj)
			: base(obj)
		{
		}

		/// <summary>
		/// Each call builds a new context that the caller must dispose; CommandTimeout is in
		/// seconds, so 36000 allows a command to run for ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			PlatformDataContext dataContext = new PlatformDataContext(GetConnectionString());
			dataContext.CommandTimeout = 36000;
			return dataContext;
		}

		/// <summary>
		/// Creates a throwaway Fund only to reach GetDataContext; every read returns a separate
		/// context owned by the caller.
		/// </summary>
		protected static PlatformDataContext NewDataContext {
			get { return new Fund().GetDataContext() as PlatformDataContext; }
		}

		#region IFilterable Members

		/// <summary>
		/// Wraps the id as FilterID, builds the base search query, applies the modifier's filter
		/// and counts the matching rows inside one disposed context.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier()
				{
					FilterID = FilterIDOrFilterConditionID
				};
			using(var dataContext = Fund.NewDataContext)
			{
				var qry = Fund.App.search_query(dataContext, modifier);
				int total = qry.Apply(dataContext, modifier).Count();
				return total;
			}
		}

		#endregion

		/// <summary>
		/// Always throws, so any caller that asks a Fund for its system class id gets an exception.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type Fund does not have its SystemClassId set!");
		}
		
		public override string SecurableName
		{
			get {
				return "Fund";
			}
		}
		
		#endregion
		
		#region Application Logic
		
		public class App : GalsanexCrudApplicationLogic<Fund, tw_Fund, Full, Guid, Fund.App>
		{
			#region GetByDonationCampaignID
			
			/// <summary>
			/// When a modifier is passed in, the campaign filter is added to that same object. A
			/// reused modifier therefore carries the filter into later calls.
			/// </summary>
			public static PagedResult<Full> GetByDonationCampaignID(Guid DonationCampaignID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DonationCampaignID", "System.Guid", DonationCampaignID.ToString()));
				return GalsanexCrudApplicationLogicBase<Fund, tw_Fund, Full, Fund.App>.Search(modifier);
			}

			#endregion
			
			#region NewWithDonationCampaignID
			
			/// <summary>
			/// Pre-sets DonationCampaignID through the parameter dictionary handed to New.
			/// </summary>
			public static Fund NewWithDonationCampaignID(Guid DonationCampaignID)
			{
				return New(new ParameterDictionary().AddTo("DonationCampaignID", DonationCampaignID));
			}

            #endregion

            #region RemoveDonationFromFund

            /// <summary>
            /// Given a donation, this sets the FundID to null so it is no longer associated with a fund.
            /// </summary>
            public static ValidationResultCollection RemoveDonationFromFund(Guid DonationID)
			{
                // An unknown DonationID is not an error: the method returns Success without
                // changing anything. Otherwise the caller gets Donation.App.Update's validation
                // result.
                var donation = Donation.App.Get(DonationID);
                if (donation != null)
                {
                    donation.FundID = null;
                    return Donation.App.Update(donation);
                }
                return ValidationResultCollection.Success;
			}
			#endregion

			#region GetOrCreateByTitle

			/// <summary>
			/// Returns the first row whose Title matches exactly. Otherwise it creates and saves a
			/// fund whose Code is the upper-cased title without spaces, e.g. "General Fund" gives
			/// "GENERALFUND". A null Title with no match throws at ToUpper, and a failed save
			/// throws instead of returning results.
			/// </summary>
			public static Fund GetOrCreateByTitle(string Title)
			{
				using (var dataContext = Fund.NewDataContext)
				{
					var match = dataContext.tw_Funds.Where(x => x.Title == Title).FirstOrDefault();
					if (match != null)
					{
						return new Fund(match);
					}

					var result = New();
					result.Title = Title;
					result.Code = Title.ToUpper().Replace(" ", "");
					if (!Update(result).WasSuccessful)
						throw new Exception("The fund could not be saved.");
					return result;
				}
			}

			#endregion

			#region GetPublic
            
            public static List<Full> GetPublic(Guid? DonationCampaignID)
            {
                using (var dataContext = Fund.NewDataContext)
                {
                    // All rows passing the filters are public, so the IsPublic ordering puts no
                    // fund ahead of another and the list is effectively ordered by Title. A null
                    // DonationCampaignID keeps funds from every campaign. ToList runs the query
                    // before the context is disposed.
                    return Fund.App.search_query(dataContext, null)
                        .Where(x => x.Active && x.IsPublic)
                        .Where(x => DonationCampaignID == null || x.DonationCampaignID == DonationCampaignID)
                        .OrderByDescending(x => x.IsPublic)
                        .ThenBy(x => x.Title)
                        .ToList();
                }
            }
            #endregion
        }
		
		#endregion
		
		#region Picklist
		

		public class FundPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();
				// Sorts by Title; no filter or paging is set on the modifier.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Fund.Full> pgResults = null;
				bool should_search = true;
				var parms = key as ParameterDictionary ?? new ParameterDictionary();
				// A key that is not a ParameterDictionary is treated as empty, leaving
				// CurrentFundID null.
				Guid? CurrentFundID = parms.GetValueOr<Guid?>("FundID", default(Guid?));
				
				if (should_search)
					pgResults = Fund.App.Search(modifier);

				// With no rows, the list holds one "None to display" item whose value is null.
				if (pgResults == null || pgResults.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var item in pgResults)
					{
						// Skips inactive funds unless one is the fund currently selected, so an
						// edit form can still show its existing value. If every fund is inactive
						// and none is current, the list comes back empty rather than with the
						// placeholder.
						if (!item.Active && item.FundID != CurrentFundID) continue;
						items.Add(new PickListItem(item.Title.ToString(), item.FundID.ToString()));
					}

					return items;
				}
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(Fund);
				}
				// Assignments are ignored; the type is fixed to Fund.
				set
				{
				}
			}

			public override Type FinderType
			{
				get { 
					return typeof(Galsanex.Platform.Application.Views.FundView);
				}
			}
		}
		
		#endregion
		

		public class SystemFilters
		{

		}
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			#region Cascading Delete
			
			/// <summary>
			/// Anything that is not a Fund passes unchecked. Otherwise every donation still
			/// pointing at this fund blocks deletion, and the count appears in the message.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
                ValidationResultCollection retval = ValidationResultCollection.Success;
                var typed = to_delete as Fund;

                if (typed == null) return retval;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string ConfirmMessage = "";

                    #region Tests for ability to delete

                    var DonationResults = Galsanex.Platform.Application.Donation.App.GetByFundID(typed.FundID, null);
                    if (DonationResults != null && DonationResults.TotalRecords > 0)
                        retval += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Donations are using this Funds", DonationResults.TotalRecords));


                    // ConfirmMessage is only ever the empty string assigned above, so this branch
                    // adds no confirmation prompt as written.
                    if (String.IsNullOrEmpty(ConfirmMessage) == false && retval.WasSuccessful)
                        retval.AddResult(new ValidationResult()
                        {
                            Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage,
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm
                        });

                    // The scope is completed only when no blocking result was added; otherwise it
                    // is disposed uncompleted.
                    if (retval.WasSuccessful) scope.Complete();
                    return retval;
                    #endregion
                }
			}


			#endregion
		}

		#region Full Query

		/// <summary>
		/// Subclass used as the query result row, serialized under the FundFull XML type name.
		/// </summary>
		[XmlType("FundFull", Namespace="https://www.schemas.example/schemas/FundFull")]
		public class Full : Fund, IExtend<Fund, Fund.Full>
		{

			public Full()
			{
			}

			/// <summary>
			/// Wraps the single object in a one-element array and hands it to the same Apply call
			/// used by the array constructor.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[]args)
			{
				ApplicationCommon.Apply(this, args);
			}
			
			/// <summary>
			/// Its name matches the display column named in the ForeignKey attribute on
			/// DonationCampaignID.
			/// </summary>
			[DataField()] [NiceName("Donation Campaign")]
			public string DonationCampaignTitle { get; set; }

			/// <summary>
			/// Nullable and without a DataField attribute, unlike DonationCampaignTitle.
			/// </summary>
			public decimal? AmountRaised { get; set; }
			#region Start Custom Members

			#endregion
		}

		#endregion
	}
}
