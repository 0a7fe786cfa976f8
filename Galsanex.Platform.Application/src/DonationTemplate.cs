using System;
using System.Data;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Each of the attached Validates, AlertsTrait and CascadingDelete types hooks into this class
	/// by attribute rather than by a call in this file. The nested Validates and CascadingDelete
	/// classes below are the ones named here, so renaming them means changing these attributes as
	/// well.
	/// </summary>
	[DonationTemplate.Validates]
	[AlertsTrait()]
	[DonationTemplate.CascadingDelete]
	public class DonationTemplate : GalsanexPlatformObject<DonationTemplate, tw_DonationTemplate>, IFilterable, ITitleAndDescription
	{
		#region Properties

		/// <summary>
		/// A fresh Guid is assigned when the object is created. Hidden and Disabled keep the key
		/// out of user editing.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Donation Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid DonationTemplateID { get; set; }

		/// <summary>
		/// A new record starts with an empty title and still has to pass IsRequired, the
		/// 100-character limit and UniqueValue before it is saved. App.Get(string) looks a template
		/// up by this title and takes the first match.
		/// </summary>
		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		[UniqueValue()]
		public string Title { get; set; }

		[NiceName("Description")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[IsTextArea()]
		public string Description { get; set; }

		/// <summary>
		/// The third ForeignKey argument names the Full property that receives the joined title.
		/// Renaming either side means changing both. A null value leaves the form with no default
		/// campaign.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
		[NiceName("Default Campaign", "This is the default, pre-selected campaign that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation campaign will default to the campaign chosen here. However, an administrator can change the campaign at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked for the campaign you select here (unless you let the user select the campaign on their own). Note: You may leave this empty if you don't want a campaign pre-selected by default.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? DonationCampaignID { get; set; }

		[PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
		[NiceName("Default Fund", "This is the default, pre-selected fund that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation fund will default to the fund chosen here. However, an administrator can change the fund at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked for the fund you select here (unless you let the user select the fund on their own). Note: You may leave this empty if you don't want a fund pre-selected by default.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? FundID { get; set; }

		[PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "Donation Appeal")]
		[NiceName("Default Appeal", "This is the default, pre-selected appeal that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation appeal will default to the apeal chosen here. However, an administrator can change the appeal at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked as originating from the appeal you select here (unless you let the user select the appeal on their own). Note: You may leave this empty if you don't want an appeal pre-selected by default.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? DonationAppealID { get; set; }

		/// <summary>
		/// The key in FinderEditMapJSON is this property's name as a plain string, so a rename must
		/// also change the JSON. The finder returns the picked template through its TemplateID
		/// property.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "TemplateID", FinderNewReturnPropertyName = "TemplateID", FinderEditMapJSON = "{ \"OneTimeGiftSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), "Title", "OneTimeGiftSuccessTemplateTitle", "One Time Gift Success Template")]
		[NiceName("One Time Gift Success Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? OneTimeGiftSuccessTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "TemplateID", FinderNewReturnPropertyName = "TemplateID", FinderEditMapJSON = "{ \"PledgeSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), "Title", "PledgeSuccessTemplateTitle", "Pledge Success Template")]
		[NiceName("Pledge Success Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? PledgeSuccessTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "TemplateID", FinderNewReturnPropertyName = "TemplateID", FinderEditMapJSON = "{ \"RecurGiftSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), "Title", "RecurGiftSuccessTemplateTitle", "Recur Gift Success Template")]
		[NiceName("Recur Gift Success Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? RecurGiftSuccessTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "TemplateID", FinderNewReturnPropertyName = "TemplateID", FinderEditMapJSON = "{ \"PaymentMadeAgainstPledgeSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), "Title", "PaymentMadeAgainstPledgeSuccessTemplateTitle", "Payment Made Against Pledge Success Template")]
		[NiceName("Payment Made Against Pledge Success Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? PaymentMadeAgainstPledgeSuccessTemplateID { get; set; }

		/// <summary>
		/// This works like the success-template fields, except the finder returns
		/// ConfirmationEmailTemplateID. It also sends the NEWFORDONATIONTEMPLATE command when a new
		/// email template is created from this field.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "ConfirmationEmailTemplateID", FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"OneTimeGiftConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), "Title", "OneTimeGiftConfirmationEmailTemplateTitle", "One Time Gift Confirmation Email Template")]
		[NiceName("One Time Gift Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? OneTimeGiftConfirmationEmailTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "ConfirmationEmailTemplateID", FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"PledgeCreatedConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), "Title", "PledgeCreatedConfirmationEmailTemplateTitle", "Pledge Created Confirmation Email Template")]
		[NiceName("Pledge Created Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? PledgeCreatedConfirmationEmailTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "ConfirmationEmailTemplateID", FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"PledgePaymentMadeConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), "Title", "PledgePaymentMadeConfirmationEmailTemplateTitle", "Pledge Payment Made Confirmation Email Template")]
		[NiceName("Pledge Payment Made Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? PledgePaymentMadeConfirmationEmailTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "ConfirmationEmailTemplateID", FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"RecurGiftCreatedConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), "Title", "RecurGiftCreatedConfirmationEmailTemplateTitle", "Recur Gift Created Confirmation Email Template")]
		[NiceName("Recur Gift Created Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? RecurGiftCreatedConfirmationEmailTemplateID { get; set; }

		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.Edit, FinderEditReturnPropertyName = "ConfirmationEmailTemplateID", FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"RecurGiftPaymentMadeConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), "Title", "RecurGiftPaymentMadeConfirmationEmailTemplateTitle", "Recur Gift Payment Made Confirmation Email Template")]
		[NiceName("Recur Gift Payment Made Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? RecurGiftPaymentMadeConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Here the id of the custom form's field group is stored. A null value means the donation
		/// form gets no extra questions.
		/// </summary>
		[PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Edit)]
		[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
		[NiceName("Custom Form", "Customize your donation form by adding your own custom fields to the form. These will act as additional donation form questions when users fill out your donation form.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid? MetaDataGroupID { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time when the object is created.
		/// Disabled keeps them out of user editing.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }
		#endregion

		#region Constructors

		public DonationTemplate() : base()
		{
		}

		public DonationTemplate(tw_DonationTemplate obj) : base(obj)
		{
		}
		#endregion

		
		public override DataContext GetDataContext()
		{
			// LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a command to run for up
			// to ten hours. Every call builds a new context, and the caller owns it and must
			// dispose it.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is created only to reach the instance-level GetDataContext
				// and its connection string. Each read of this property opens a separate context,
				// so every use belongs in a using block, as GetFilterCount and Get do.
				return new DonationTemplate().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// This is an explicit interface implementation, so it can only be called through an
		/// IFilterable reference. The one id is stored as FilterID whether it names a filter or a
		/// filter condition.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var mod = new QueryModifier();
			mod.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				var query = App.search_query(ctx, mod);
				var results = query.Apply(ctx, mod);
				// Count() runs the query here, inside the using block, so the SQL executes while
				// the context is still open. Returning the unexecuted query would leave it tied to
				// a disposed context.
				var count = results.Count();
				return count;
			}
		}

		public override int GetSystemClassId()
		{
			return 1501;
		}

		public override string SecurableName
		{
			get
			{
				// This is a string literal, so renaming the class leaves the securable name
				// unchanged.
				return "DonationTemplate";
			}
		}

		/// <summary>
		/// The DonationTemplate Full object is an extension of DonationTemplate
		/// and pulls in additional fields from queries that join other tables.
		/// </summary>
		[XmlType("DonationTemplateFull", Namespace="https://www.schemas.example/schemas/DonationTemplateFull")]
		public class Full : DonationTemplate, IExtend<DonationTemplate, Full>
		{
			#region Full-only Constructors

			public Full()
				: base()
			{
			}
			
			/// <summary>
			/// The body runs after base() returns, so values copied from obj by
			/// ApplicationCommon.Apply overwrite any defaults set during base construction.
			/// </summary>
			public Full(object obj)
				: base()
			{
				
				ApplicationCommon.Apply(this, obj);
			}
			
			/// <summary>
			/// This works like the object overload, but the values come from an argument array.
			/// </summary>
			public Full(object[] args)
				: base()
			{
				ApplicationCommon.Apply(this, args);
			}
			#endregion
						

			/// <summary>
			/// Title from <see cref="OneTimeGiftConfirmationEmailTemplate"/>.
			/// </summary>
			[DataField()]
			[NiceName("One Time Gift Confirmation Email Template")]
			public string OneTimeGiftConfirmationEmailTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="PledgeCreatedConfirmationEmailTemplate"/>.
			/// </summary>
			[DataField()]
			[NiceName("Pledge Created Confirmation Email Template")]
			public string PledgeCreatedConfirmationEmailTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="PledgePaymentMadeConfirmationEmailTemplate"/>.
			/// </summary>
			[DataField()]
			[NiceName("Pledge Payment Made Confirmation Email Template")]
			public string PledgePaymentMadeConfirmationEmailTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="RecurGiftCreatedConfirmationEmailTemplate"/>.
			/// </summary>
			[DataField()]
			[NiceName("Recur Gift Created Confirmation Email Template")]
			public string RecurGiftCreatedConfirmationEmailTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="RecurGiftPaymentMadeConfirmationEmailTemplate"/>.
			/// </summary>
			[DataField()]
			[NiceName("Recur Gift Payment Made Confirmation Email Template")]
			public string RecurGiftPaymentMadeConfirmationEmailTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="DonationAppeal"/>.
			/// </summary>
			[DataField()]
			[NiceName("Donation Appeal")]
			public string DonationAppealTitle { get; set; }

			/// <summary>
			/// Title from <see cref="DonationCampaign"/>.
			/// </summary>
			[DataField()]
			[NiceName("Donation Campaign")]
			public string DonationCampaignTitle { get; set; }

			/// <summary>
			/// Title from <see cref="Fund"/>.
			/// </summary>
			[DataField()]
			[NiceName("Fund")]
			public string FundTitle { get; set; }

			/// <summary>
			/// Title from <see cref="MetaDataGroup"/>.
			/// </summary>
			[DataField()]
			[NiceName("Custom Form")]
			public string MetaDataGroupTitle { get; set; }

			/// <summary>
			/// Title from <see cref="Template"/>.
			/// </summary>
			[DataField()]
			[NiceName("One Time Gift Success Template")]
			public string OneTimeGiftSuccessTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="Template"/>.
			/// </summary>
			[DataField()]
			[NiceName("Payment Made Against Pledge Success Template")]
			public string PaymentMadeAgainstPledgeSuccessTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="Template"/>.
			/// </summary>
			[DataField()]
			[NiceName("Pledge Success Template")]
			public string PledgeSuccessTemplateTitle { get; set; }

			/// <summary>
			/// Title from <see cref="Template"/>.
			/// </summary>
			[DataField()]
			[NiceName("Recur Gift Success Template")]
			public string RecurGiftSuccessTemplateTitle { get; set; }
            public Guid OldDonationCampaignID { get; set; }
            public Guid NewDonationCampaignID { get; set; }
        }

		#region Pick Lists
		
		/// <summary>
		/// The PickList for common uses.
		/// </summary>
		public class DonationTemplatePickList : PickList
		{
			#region Implement PickList
			/// <summary>
			/// The key argument is ignored, and every template is listed by title. When the search
			/// returns null or no records, the list holds a single "None to display" item with a
			/// null value, so callers never receive an empty list.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> result = new List<PickListItem>();
				// With no caller-supplied modifier, the query is sorted by Title.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Full> entities = null;
				var perform_query = true;
				if (perform_query)
					entities = App.Search(modifier);

				if (entities is null || entities.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}

				foreach (var entity in entities)
					result.Add(new PickListItem(Convert.ToString(entity.Title), Convert.ToString(entity.DonationTemplateID)));

				return result;
			}

			public override Type OperatingOnType
			{
				get { return typeof(DonationTemplate); }
				// The operating type is fixed, and any value assigned to it is discarded.
				set { }
			}

			public override Type FinderType { get; } = typeof(Galsanex.Platform.Application.Views.DonationTemplateView);
			#endregion
		}
		#endregion	
		#region Validation

		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				var result = ValidationResultCollection.Success;
				var val = this.This as DonationTemplate;

				return result;
			}
		}

		#endregion
		#region Application Object
		/// <summary>
		/// This holds the CRUD and lookup logic for donation templates. Keys are Guid, and searches
		/// return Full rows that carry the joined titles.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<DonationTemplate, tw_DonationTemplate, Full, Guid, App>
		{
			/// <summary>
			/// Get by OneTimeGiftConfirmationEmailTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByOneTimeGiftConfirmationEmailTemplateID(Guid OneTimeGiftConfirmationEmailTemplateID, QueryModifier modifier = null)
			{
				// Every GetBy method follows this pattern. A null modifier is replaced with a
				// fresh one, but a supplied modifier is the same object the filter is added to, so
				// the caller sees the added filter afterward. Because the id parameter is a
				// non-nullable Guid, these methods cannot select templates whose link is unset.
				modifier = modifier ?? new QueryModifier();
				// The value is sent as a string together with its type name "System.Guid". The
				// column name is also a plain string and must match the property name exactly.
				modifier.AddColumnFilter(new ColumnFilter("OneTimeGiftConfirmationEmailTemplateID", "System.Guid", OneTimeGiftConfirmationEmailTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property OneTimeGiftConfirmationEmailTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithOneTimeGiftConfirmationEmailTemplateID(Guid OneTimeGiftConfirmationEmailTemplateID)
			{
				// The dictionary key is the property name as a string, so renaming the property
				// means changing this key as well. The same holds for every NewWith method below.
				var res = New(new ParameterDictionary().AddTo("OneTimeGiftConfirmationEmailTemplateID", OneTimeGiftConfirmationEmailTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by PledgeCreatedConfirmationEmailTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByPledgeCreatedConfirmationEmailTemplateID(Guid PledgeCreatedConfirmationEmailTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PledgeCreatedConfirmationEmailTemplateID", "System.Guid", PledgeCreatedConfirmationEmailTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property PledgeCreatedConfirmationEmailTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithPledgeCreatedConfirmationEmailTemplateID(Guid PledgeCreatedConfirmationEmailTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("PledgeCreatedConfirmationEmailTemplateID", PledgeCreatedConfirmationEmailTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by PledgePaymentMadeConfirmationEmailTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByPledgePaymentMadeConfirmationEmailTemplateID(Guid PledgePaymentMadeConfirmationEmailTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PledgePaymentMadeConfirmationEmailTemplateID", "System.Guid", PledgePaymentMadeConfirmationEmailTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property PledgePaymentMadeConfirmationEmailTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithPledgePaymentMadeConfirmationEmailTemplateID(Guid PledgePaymentMadeConfirmationEmailTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("PledgePaymentMadeConfirmationEmailTemplateID", PledgePaymentMadeConfirmationEmailTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by RecurGiftCreatedConfirmationEmailTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByRecurGiftCreatedConfirmationEmailTemplateID(Guid RecurGiftCreatedConfirmationEmailTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RecurGiftCreatedConfirmationEmailTemplateID", "System.Guid", RecurGiftCreatedConfirmationEmailTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property RecurGiftCreatedConfirmationEmailTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithRecurGiftCreatedConfirmationEmailTemplateID(Guid RecurGiftCreatedConfirmationEmailTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("RecurGiftCreatedConfirmationEmailTemplateID", RecurGiftCreatedConfirmationEmailTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by RecurGiftPaymentMadeConfirmationEmailTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByRecurGiftPaymentMadeConfirmationEmailTemplateID(Guid RecurGiftPaymentMadeConfirmationEmailTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RecurGiftPaymentMadeConfirmationEmailTemplateID", "System.Guid", RecurGiftPaymentMadeConfirmationEmailTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property RecurGiftPaymentMadeConfirmationEmailTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithRecurGiftPaymentMadeConfirmationEmailTemplateID(Guid RecurGiftPaymentMadeConfirmationEmailTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("RecurGiftPaymentMadeConfirmationEmailTemplateID", RecurGiftPaymentMadeConfirmationEmailTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by DonationAppealID.
			/// </summary>
			public static PagedResult<Full> GetByDonationAppealID(Guid DonationAppealID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonationAppealID", "System.Guid", DonationAppealID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property DonationAppealID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithDonationAppealID(Guid DonationAppealID)
			{
				var res = New(new ParameterDictionary().AddTo("DonationAppealID", DonationAppealID));
				
				return res;
			}
			
			/// <summary>
			/// Get by DonationCampaignID.
			/// </summary>
			public static PagedResult<Full> GetByDonationCampaignID(Guid DonationCampaignID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonationCampaignID", "System.Guid", DonationCampaignID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property DonationCampaignID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithDonationCampaignID(Guid DonationCampaignID)
			{
				var res = New(new ParameterDictionary().AddTo("DonationCampaignID", DonationCampaignID));
				
				return res;
			}
			
			/// <summary>
			/// Get by FundID.
			/// </summary>
			public static PagedResult<Full> GetByFundID(Guid FundID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("FundID", "System.Guid", FundID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property FundID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithFundID(Guid FundID)
			{
				var res = New(new ParameterDictionary().AddTo("FundID", FundID));
				
				return res;
			}
			
			/// <summary>
			/// Get by MetaDataGroupID.
			/// </summary>
			public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property MetaDataGroupID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithMetaDataGroupID(Guid MetaDataGroupID)
			{
				var res = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
				
				return res;
			}
			
			/// <summary>
			/// Get by OneTimeGiftSuccessTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByOneTimeGiftSuccessTemplateID(Guid OneTimeGiftSuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OneTimeGiftSuccessTemplateID", "System.Guid", OneTimeGiftSuccessTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property OneTimeGiftSuccessTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithOneTimeGiftSuccessTemplateID(Guid OneTimeGiftSuccessTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("OneTimeGiftSuccessTemplateID", OneTimeGiftSuccessTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by PaymentMadeAgainstPledgeSuccessTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByPaymentMadeAgainstPledgeSuccessTemplateID(Guid PaymentMadeAgainstPledgeSuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PaymentMadeAgainstPledgeSuccessTemplateID", "System.Guid", PaymentMadeAgainstPledgeSuccessTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property PaymentMadeAgainstPledgeSuccessTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithPaymentMadeAgainstPledgeSuccessTemplateID(Guid PaymentMadeAgainstPledgeSuccessTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("PaymentMadeAgainstPledgeSuccessTemplateID", PaymentMadeAgainstPledgeSuccessTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by PledgeSuccessTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByPledgeSuccessTemplateID(Guid PledgeSuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PledgeSuccessTemplateID", "System.Guid", PledgeSuccessTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property PledgeSuccessTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithPledgeSuccessTemplateID(Guid PledgeSuccessTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("PledgeSuccessTemplateID", PledgeSuccessTemplateID));
				
				return res;
			}
			
			/// <summary>
			/// Get by RecurGiftSuccessTemplateID.
			/// </summary>
			public static PagedResult<Full> GetByRecurGiftSuccessTemplateID(Guid RecurGiftSuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RecurGiftSuccessTemplateID", "System.Guid", RecurGiftSuccessTemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Create a new <see cref="DonationTemplate" /> instance with property RecurGiftSuccessTemplateID set
			/// to the supplied paramter.
			/// Does not write to the database, but simply initializes the class with some default values.
			/// </summary>
			public static DonationTemplate NewWithRecurGiftSuccessTemplateID(Guid RecurGiftSuccessTemplateID)
			{
				var res = New(new ParameterDictionary().AddTo("RecurGiftSuccessTemplateID", RecurGiftSuccessTemplateID));
				
				return res;
			}
			public static ValidationResultCollection Donate(Guid DonationTemplateID, decimal Amount)
			{
				var results = ValidationResultCollection.Success;
				return results;
			}

			/// <summary>
			/// Find a single <see cref="DonationTemplate"/> by its Title property.
			/// </summary>
			public static DonationTemplate Get(string Title)
			{
				using (var ctx = NewDataContext)
				{
					// FirstOrDefault executes the query before the context is disposed at the end
					// of the using block.
					return ctx.tw_DonationTemplates.Where(x => x.Title == Title).Select(x => new DonationTemplate(x)).FirstOrDefault();
				}
			}
		}
		#endregion

		#region System Filters
		public class SystemFilters
		{
		}
		#endregion System Filters
		#region CascadingDelete

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// An argument that is not a DonationTemplate passes straight through with a successful
			/// result and no checks. The Confirmed flag and the supplied ctx are not read here.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				var delete_me = to_delete as DonationTemplate;
				if (delete_me is null)
					return result;

				// Work in this scope uses read-committed isolation. If Complete is not called,
				// disposing the scope rolls back whatever ran inside it.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var cascadeLogic = "";

					if ((!string.IsNullOrEmpty(cascadeLogic)) && result.WasSuccessful)
					{
						// The Continue warning level turns this into a yes/no confirmation shown
						// to the user. The message is built as HTML, which is why the line breaks
						// are <br/> tags.
						result.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Continue,
							Message = "Are you sure you want to delete this record?<br/><br/>" + cascadeLogic
						});
					}

					// The scope is completed only on success, so any failure rolls back the work
					// done inside it.
					if (result.WasSuccessful)
						scope.Complete();

					return result;
				}
			}
		}

		#endregion
	}
}
