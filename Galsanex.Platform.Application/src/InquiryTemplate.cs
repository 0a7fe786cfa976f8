/*
 * Defines the inquiry template record, the metadata its admin screens use, and its data access.
 * Attributes on each property drive labels, validation, picklists and foreign-key lookups. The
 * nested App class supplies static search, creation, copy and distinct-value queries through the
 * generic CRUD base or a fresh PlatformDataContext. Full adds the display titles named by the
 * ForeignKey attributes, CascadingDelete runs before a record is removed, and
 * InquiryTemplatePickList turns a title-sorted search into picklist items.
 */
using System;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Collections.Generic;
using System.Transactions;
using System.Linq;
using System.Linq.Dynamic;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The CascadingDelete attribute ties the nested CascadingDelete class below to this type.
	/// </summary>
	[AlertsTrait]
	[GenerateOrder("InquiryTemplateID","TemplateID","Title","Description","DefaultTaskTemplateID","InitialWorkflowID","InquiryMethod","SuccessTemplateID")]
	[InquiryTemplate.CascadingDelete]
	public class InquiryTemplate : GalsanexPlatformObject<InquiryTemplate,tw_InquiryTemplate>
	{
		/// <summary>
		/// Key column, hidden and disabled on forms so users cannot edit it; Copy gives each
		/// duplicate a new value from Guid.NewGuid().
		/// </summary>
		[PrimaryKey()]
		[NewValue((NewValue.SpecialValue)(-666666))]
		[IsRequired()]
		[NiceName("Inquiry Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden]
		[Disabled]
		public System.Guid InquiryTemplateID {get; set; }

		/// <summary>
		/// Optional; the ForeignKey attribute names MetaDataGroupTitle, the Full property that
		/// carries the linked group's Title.
		/// </summary>
		[Common.Admin.Views.PicklistField(PicklistName=typeof(MetaDataGroup.MetaDataGroupPickList), Mode=PicklistMode.Selector)]
		[ForeignKey(typeof(MetaDataGroup),"Title","MetaDataGroupTitle","Meta Data Group")]
		[NiceName("Custom Form","Customize your inquiry form by adding your own custom fields to the form. These will act as additional inquiry questions when users fill out your inquiry form.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid? MetaDataGroupID {get; set; }

		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[StringLength(100)]
		[Searchable()]
		[NewValue("")]
		public System.String Title {get; set; }

		[NiceName("Description")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[StringLength(1000)]
		[Searchable()]
		[NewValue("")]
		[IsTextArea]
		public System.String Description {get; set; }

		[Common.Admin.Views.PicklistField(PicklistName=typeof(TaskTemplate.TaskTemplatePickList), Mode=PicklistMode.Selector)]
		[ForeignKey(typeof(TaskTemplate),"Title","DefaultTaskTemplateTitle","DefaultTaskTemplate")]
		[NiceName("Default Task Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid? DefaultTaskTemplateID {get; set; }

		/// <summary>
		/// The picklist sends the extra JSON parameter SystemClassID 1000 with its requests, a
		/// value separate from the 1001 that GetSystemClassId returns.
		/// </summary>
		[Common.Admin.Views.PicklistField(PicklistName=typeof(Workflow.WorkflowPickList), Mode=PicklistMode.Selector, AdditionalJSONParameters="{\"SystemClassID\": 1000 }")]
		[ForeignKey(typeof(Workflow),"Title","InitialWorkflowTitle","InitialWorkflow")]
		[NiceName("Initial Workflow")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid? InitialWorkflowID {get; set; }

		/// <summary>
		/// Required, at most 50 characters; AllowNew lets a user type a value not yet in the list,
		/// and GetUniqueInquiryMethods reads back the distinct values stored.
		/// </summary>
		[IsRequired()]
		[NiceName("Source of Inquiry")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[StringLength(50)]
		[Searchable()]
		[NewValue("")]
		[Common.Admin.Views.PicklistField(PicklistName=typeof(InquiryTemplateMethodPickList), AllowNew=true, Mode=PicklistMode.Selector, EmptyText="Select from list or Type a new name and hit 'Enter'", Tooltip="List of Inquiry Sources")]
		public System.String InquiryMethod {get; set; }

		/// <summary>
		/// The finder commands differ from those of SuccessTemplateID; FinderEditMapJSON maps this
		/// property onto the picked Template's TemplateID, and a newly created template hands back
		/// its TemplateID.
		/// </summary>
		[Common.Admin.Views.PicklistField(PicklistName=typeof(InquiriesTemplatePickList),FinderNewCommand="NEWINTRO",FinderEditCommand="EDITINTRO",Mode=PicklistMode.Selector,FinderNewReturnPropertyName="TemplateID",FinderEditMapJSON="{\"IntroTemplateID\":\"TemplateID\"}")]
		[ForeignKey(typeof(Template),"Title","IntroTemplateTitle","Intro Template")]
		[NiceName("Inquiry Introduction Text")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid? IntroTemplateID {get; set; }

		[Common.Admin.Views.PicklistField(PicklistName=typeof(InquiriesTemplatePickList),FinderNewCommand="NEWSUCCESS",FinderEditCommand="EDITSUCCESS",Mode=PicklistMode.Selector,FinderNewReturnPropertyName="TemplateID",FinderEditMapJSON="{\"SuccessTemplateID\":\"TemplateID\"}")]
		[ForeignKey(typeof(Template),"Title","SuccessTemplateTitle","Successful Inquiry Text")]
		[NiceName("Successful Inquiry Text")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid? SuccessTemplateID {get; set; }

		/// <summary>
		/// Required and disabled, and it uses the same NewValue special value as Modified.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		[NewValue((NewValue.SpecialValue)(-666665))]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.FullDate)]
		public System.DateTime Created {get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public System.Guid? CreatedBy {get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		[NewValue((NewValue.SpecialValue)(-666665))]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.FullDate)]
		public System.DateTime Modified {get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled]
		public System.Guid? ModifiedBy {get; set; }

		public InquiryTemplate()
		{
		}

		/// <summary>
		/// Builds the business object from a row instance by handing that row to the base
		/// constructor.
		/// </summary>
		public InquiryTemplate(tw_InquiryTemplate obj) : base (obj)
		{
		}

		public override DataContext GetDataContext()
		{
			// Each call opens a new context; CommandTimeout is in seconds, so 36000 lets a command
			// run for up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Static code has no instance, so a new InquiryTemplate is built just to call
			// GetDataContext; the caller owns the returned context and must dispose it, as
			// GetUniqueInquiryMethods does with using.
			get { return (new InquiryTemplate().GetDataContext()) as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			return 1001;
		}

		public override string SecurableName
		{
			get { return "InquiryTemplate"; }
		}

		/// <summary>
		/// Static entry points keyed by Guid; Search, Get, New and Update come from the generic
		/// base, and Search returns Full rows so the linked titles come along.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<InquiryTemplate, tw_InquiryTemplate, InquiryTemplate.Full, Guid, App>
		{
			/// <summary>Retrieves a list of InquiryTemplate associated with the Template using IntroTemplateID.</summary>
			/// <param name="IntroTemplateID"></param>
			/// <param name="modifier"></param>
			/// <returns>PagedResult<InquiryTemplate> List of InquiryTemplate</returns>
			public static PagedResult<InquiryTemplate.Full> GetByIntroTemplateID(Guid IntroTemplateID, QueryModifier modifier = null)
			{
				// A null modifier is replaced with a fresh one; a modifier passed in is changed in
				// place, so the caller's object keeps the added filter afterwards.
				modifier = modifier ?? new QueryModifier();
				// The Guid is passed as its string form, tagged with the type name System.Guid.
				modifier.AddColumnFilter(new ColumnFilter("IntroTemplateID", "System.Guid", IntroTemplateID.ToString()));
				return Search(modifier);
			}
			/// <summary>Returns a new InquiryTemplate with IntroTemplateID set.</summary>
			/// <returns>InquiryTemplate new instance with IntroTemplateID set to passed value.</returns>
			public static InquiryTemplate NewWithIntroTemplateID(Guid IntroTemplateID)
			{
				// New receives a one-entry ParameterDictionary, so the returned record starts with
				// IntroTemplateID already set.
				var inquiryTemplate = New(new ParameterDictionary().AddTo("IntroTemplateID", IntroTemplateID));
				return inquiryTemplate;
			}
			/// <summary>Retrieves a list of InquiryTemplate associated with the Template using SuccessTemplateID.</summary>
			/// <param name="SuccessTemplateID"></param>
			/// <param name="modifier"></param>
			/// <returns>PagedResult<InquiryTemplate> List of InquiryTemplate</returns>
			public static PagedResult<InquiryTemplate.Full> GetBySuccessTemplateID(Guid SuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern as GetByIntroTemplateID, filtering on SuccessTemplateID instead.
				modifier.AddColumnFilter(new ColumnFilter("SuccessTemplateID", "System.Guid", SuccessTemplateID.ToString()));
				return Search(modifier);
			}
			/// <summary>Returns a new InquiryTemplate with SuccessTemplateID set.</summary>
			/// <returns>InquiryTemplate new instance with SuccessTemplateID set to passed value.</returns>
			public static InquiryTemplate NewWithSuccessTemplateID(Guid SuccessTemplateID)
			{
				var inquiryTemplate = New(new ParameterDictionary().AddTo("SuccessTemplateID", SuccessTemplateID));
				return inquiryTemplate;
			}
			/// <summary>Retrieves a list of InquiryTemplate associated with the Workflow using InitialWorkflowID.</summary>
			/// <param name="InitialWorkflowID"></param>
			/// <param name="modifier"></param>
			/// <returns>PagedResult<InquiryTemplate> List of InquiryTemplate</returns>
			public static PagedResult<InquiryTemplate.Full> GetByInitialWorkflowID(Guid InitialWorkflowID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern again, filtering on InitialWorkflowID.
				modifier.AddColumnFilter(new ColumnFilter("InitialWorkflowID", "System.Guid", InitialWorkflowID.ToString()));
				return Search(modifier);
			}
			/// <summary>Returns a new InquiryTemplate with InitialWorkflowID set.</summary>
			/// <returns>InquiryTemplate new instance with InitialWorkflowID set to passed value.</returns>
			public static InquiryTemplate NewWithInitialWorkflowID(Guid InitialWorkflowID)
			{
				var inquiryTemplate = New(new ParameterDictionary().AddTo("InitialWorkflowID", InitialWorkflowID));
				return inquiryTemplate;
			}
			/// <summary>Retrieves a list of InquiryTemplate associated with the MetaDataGroup using MetaDataGroupID.</summary>
			/// <param name="MetaDataGroupID"></param>
			/// <param name="modifier"></param>
			/// <returns>PagedResult<InquiryTemplate> List of InquiryTemplate</returns>
			public static PagedResult<InquiryTemplate.Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern again, filtering on MetaDataGroupID.
				modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));
				return Search(modifier);
			}
			/// <summary>Returns a new InquiryTemplate with MetaDataGroupID set.</summary>
			/// <returns>InquiryTemplate new instance with MetaDataGroupID set to passed value.</returns>
			public static InquiryTemplate NewWithMetaDataGroupID(Guid MetaDataGroupID)
			{
				var inquiryTemplate = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
				return inquiryTemplate;
			}
			/// <summary>Retrieves a list of InquiryTemplate associated with the TaskTemplate using DefaultTaskTemplateID.</summary>
			/// <param name="DefaultTaskTemplateID"></param>
			/// <param name="modifier"></param>
			/// <returns>PagedResult<InquiryTemplate> List of InquiryTemplate</returns>
			public static PagedResult<InquiryTemplate.Full> GetByDefaultTaskTemplateID(Guid DefaultTaskTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern again, filtering on DefaultTaskTemplateID.
				modifier.AddColumnFilter(new ColumnFilter("DefaultTaskTemplateID", "System.Guid", DefaultTaskTemplateID.ToString()));
				return Search(modifier);
			}
			/// <summary>Returns a new InquiryTemplate with DefaultTaskTemplateID set.</summary>
			/// <returns>InquiryTemplate new instance with DefaultTaskTemplateID set to passed value.</returns>
			public static InquiryTemplate NewWithDefaultTaskTemplateID(Guid DefaultTaskTemplateID)
			{
				var inquiryTemplate = New(new ParameterDictionary().AddTo("DefaultTaskTemplateID", DefaultTaskTemplateID));
				return inquiryTemplate;
			}
			/// <summary>
			/// Duplicates a template by loading it, copying its properties onto a new instance, and
			/// giving the copy a new key and a suffixed title; it then saves the copy with Update
			/// and returns Update's validation results.
			/// </summary>
			public static ValidationResultCollection Copy( Guid InquiryTemplateID)
			{
				// An empty Guid is rejected before any lookup.
				ValidateParameter.EnsureGuidIsNotEmpty<Template>(InquiryTemplateID, "InquiryTemplateID", "Copy", true);
				//Retrieve the existing template.
				var oldRecord = Get(InquiryTemplateID);
				// A missing source record stops the copy here, before anything is created or
				// saved.
				ValidateParameter.CheckNull(oldRecord, "The inquiry template I am supposed to copy does not exist! (" + InquiryTemplateID.ToString());
				//Create a new instance of the inquiry template.
				var newRecord = New();
				//Copy all of the properties of the existing inquiry template to the new one.
				newRecord.CopyProperties(oldRecord);
				//Change the required properties for the new copied inquiry template.
				newRecord.InquiryTemplateID = Guid.NewGuid();
				// For example, a template titled Web Form becomes Web Form - Copy, and copying
				// that copy gives Web Form - Copy - Copy.
				newRecord.Title = newRecord.Title + " - Copy";
				//Update the new copy, and return the validation results.
				return Update(newRecord);
			}

			/// <summary>
			/// Returns each distinct InquiryMethod value across all templates, sorted.
			/// </summary>
			public static List<string> GetUniqueInquiryMethods()
			{
				// The context is disposed when the block ends, so ToList has to run the query
				// inside it.
				using(var ctx = NewDataContext)
				{
					var result = ctx.tw_InquiryTemplates.OrderBy(u => u.InquiryMethod).Select(u => u.InquiryMethod);
					// Sorting and Distinct are added to the query before ToList executes it
					// against the database.
					return result.OrderBy(x => x).Distinct().ToList();


				}
			}
		}


		public class SystemFilters
		{
			public SystemFilters() { }
		}


		///<summary>Delegate that performs cascading record deletion.</summary>
		public class CascadingDelete: Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Receives the record that is about to be deleted; input that is not an
			/// InquiryTemplate returns Success without opening a transaction.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;

				InquiryTemplate inquirytemplate = to_delete as InquiryTemplate;
				if(inquirytemplate == null)
					return vrc;

				// Work runs in a read-committed TransactionScope; if Complete is not called,
				// disposing the scope rolls the transaction back.
				using(TransactionScope ts = TransactionHelper.NewReadCommitted())
				{

					string s = "";

					// Adds a confirmation Alert, with s appended after the question, only when s
					// holds text and no earlier result has failed.
					if(!string.IsNullOrEmpty(s) && vrc.WasSuccessful)
						vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Alert, Message = "Are you sure you want to delete this record?<br/><br/>" + s });

					// The transaction is committed only while the results are still successful.
					if ( vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}
		}

		/// <summary>
		/// XmlType gives serialized instances the type name InquiryTemplateFull in their own
		/// namespace.
		/// </summary>
		[XmlType("InquiryTemplateFull", Namespace = "https://www.schemas.example/schemas/InquiryTemplateFull")]
		public class Full : InquiryTemplate, IExtend<InquiryTemplate, InquiryTemplate.Full>
		{
			/// <summary>
			/// Each title property's name matches the third argument of a ForeignKey attribute
			/// above and holds the linked record's Title for display.
			/// </summary>
			[DataField()]
			[NiceName("Intro Template")]
			public string IntroTemplateTitle {get; set;}
			[DataField()]
			[NiceName("Success Text")]
			public string SuccessTemplateTitle {get; set;}
			[DataField()]
			[NiceName("Initial Workflow")]
			public string InitialWorkflowTitle {get; set;}
			[DataField()]
			[NiceName("Custom Form")]
			public string MetaDataGroupTitle {get; set;}
			[DataField()]
			[NiceName("Default Task Template")]
			public string DefaultTaskTemplateTitle {get; set;}

			public Full() { }

			/// <summary>
			/// Fills this instance from an arbitrary object through ApplicationCommon.Apply; the
			/// array overload below does the same from an argument list.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
		}


		public class InquiryTemplatePickList : PickList
		{
			/// <summary>
			/// Searches templates sorted by Title and turns each result into an item, with the
			/// title as text and the ID string as value.
			/// </summary>
			public  override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				// Starts from no modifier, with Title as the default sort.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<InquiryTemplate.Full> resultset = null;
				bool customFilter = true;
				ParameterDictionary shortcut = key as ParameterDictionary ?? new ParameterDictionary();
				if (shortcut != null)
				{
				}
				if(customFilter)
					resultset = App.Search(qm);

				// A missing or empty result yields one placeholder item whose value is null, so
				// the returned list always has at least one entry.
				if(resultset == null || resultset.TotalRecords == 0)
					return new List<PickListItem>()
					{
						new PickListItem("None to display", null),
					};

				// One item is added per template, in Title order, with the key's string form as
				// the value.
				foreach(var r in resultset)
					items.Add(new PickListItem(r.Title.ToString(), r.InquiryTemplateID.ToString()));

				return items;
			}

			public  override Type OperatingOnType
			{
				get
				{
					return typeof(InquiryTemplate);
				}
				// Assignments are discarded, so the getter keeps returning InquiryTemplate.
				set
				{
				}
			}

			public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
			{
				// Forces Selector mode on the given configuration and returns that same object.
				config.Mode = PicklistMode.Selector;
				return config;
			}

			public override Type FinderType
			{
				get
				{
					// The finder opened from this picklist is InquiryTemplateView.
					return typeof(Views.InquiryTemplateView);
				}
			}
		}


	}
}
