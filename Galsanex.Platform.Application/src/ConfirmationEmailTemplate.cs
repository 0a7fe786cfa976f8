/*
 * Defines a stored confirmation email record, tied to one datasource, whose property attributes
 * describe how each column is labelled, checked, defaulted and mapped. The nested App class loads
 * these records and sends mail. SetupConfirmationEmail fetches a template, runs its datasource for
 * one selected record, and renders subject and body against that row; the two send methods then
 * hand the result to EmailAccount.App.SendEndUserManagedEmail. CascadingDelete refuses deletion
 * while any donation template still references the record in one of five slots, checking inside a
 * read-committed transaction. The pick list offers templates sorted by title, optionally narrowed
 * to one datasource, and Full adds the datasource's marker list for editing.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.Linq;
using System.Linq;

using System.Collections.Generic;
using System.Transactions;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Names the nested CascadingDelete class, whose OnBeforeDelete refuses deletion while donation
	/// templates still point at this record.
	/// </summary>
	[ConfirmationEmailTemplate.CascadingDelete()]
	public class ConfirmationEmailTemplate : GalsanexPlatformObject<ConfirmationEmailTemplate, Data.tw_ConfirmationEmailTemplate>
	{

		/// <summary>
		/// Key of the record; Get, GetFull and the five DonationTemplate relation lookups in the
		/// delete check all take this value.
		/// </summary>
		[PrimaryKey()]
		[NewValue(-666666)]
		[IsRequired()]
		[NiceName("Confirmation Email Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid ConfirmationEmailTemplateID { get; set; }
		/// <summary>
		/// Selects the datasource whose rows fill the markers: SetupConfirmationEmail runs it, the
		/// marker helpers list its markers, and the pick list can filter on it.
		/// </summary>
		[IsRequired()]
		[NiceName("Datasource")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(255)]
		public Guid DatasourceID { get; set; }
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
		/// The subject also goes through server-side templating, so markers work here as well as in
		/// the body.
		/// </summary>
		[IsRequired()]
		[NiceName("Subject")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(200)]
		[NewValue("")]
		public string Subject { get; set; }
		/// <summary>
		/// Body text with markers, rendered against a single datasource row in
		/// SetupConfirmationEmail before sending.
		/// </summary>
		[IsRequired()]
		[NiceName("Template Text")]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[IsTextArea()]
		[NewValue("")]
		public string TemplateText { get; set; }
		/// <summary>
		/// Displayed with the first markup when true and the second when false.
		/// </summary>
		[IsRequired()]
		[NiceName("Active")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
		[NewValue(true)]
		public bool Active { get; set; }
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(-666665)]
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
		[NewValue(-666665)]
		public DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }



		public ConfirmationEmailTemplate() { }

		/// <summary>
		/// Builds the record from a data row; the base class does the mapping.
		/// </summary>
		public ConfirmationEmailTemplate(Data.tw_ConfirmationEmailTemplate obj) : base(obj) { }

		#region Data Context
		/// <summary>
		/// Each call returns a new PlatformDataContext on the configured connection string; LINQ to
		/// SQL reads CommandTimeout in seconds, so 36000 allows queries up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		/// <summary>
		/// Creates a throwaway instance only to reach the instance GetDataContext, so each read
		/// yields a fresh context that the caller owns.
		/// </summary>
		protected static Data.PlatformDataContext NewDataContext
		{
			get { return new ConfirmationEmailTemplate().GetDataContext() as Data.PlatformDataContext; }
		}
		#endregion // Data Context

		#region Implemented Logic Members
		#region System Class Id
		public override int GetSystemClassId()
		{
			throw new Exception("The type ConfirmationEmailTemplate does not have its SystemClassId set!");
		}
		#endregion // System Class Id
		#region Securable Name
		public override string SecurableName
		{
			get { return "ConfirmationEmailTemplate"; }
		}
		#endregion // Securable Name
		#endregion // Implemented Logic Members



		#region App Class
		/// <summary>
		/// The application logic class for the main Crud
		/// logic class (ConfirmationEmailTemplate) for this table.
		/// This is an iportant class that encapsulates all 
		/// database interaction with the parent table as well 
		/// as the configuration and defining of
		/// the securables for that table.
		/// </summary>
		/// <remarks>This class should never be 
		/// referenced directly, 
		/// instead use local method definitions within
		/// the ConfirmationEmailTemplate class for access.
		/// It is designed for usage within the application
		/// logic aspect of the Galsanex Platform.</remarks>
		public class App : GalsanexCrudApplicationLogic<ConfirmationEmailTemplate, Data.tw_ConfirmationEmailTemplate, ConfirmationEmailTemplate.Full, Guid, ConfirmationEmailTemplate.App>
		{
			/// <summary>
			/// Wraps a new blank record in Full; when a datasource id is given, it sets
			/// DatasourceID and fills the marker list so an editor can show the markers it offers.
			/// With null, the blank record's datasource stays and no markers are set.
			/// </summary>
			public static ConfirmationEmailTemplate.Full NewFull(Guid? DatasourceID, string DynamicFormTitle)
			{
				ConfirmationEmailTemplate.Full result = new Full(New());
				if (DatasourceID.HasValue)
				{
					string x = Template.App.GetDatasourceItemsDisplayForMarkers(DatasourceID);
					result.DatasourceAvailableMarkers = x;
					result.DatasourceID = DatasourceID.Value;
				}
				return result;
			}

			/// <summary>
			/// Loads the stored record, then looks up the markers of that record's own datasource.
			/// </summary>
			public static ConfirmationEmailTemplate.Full GetFullWithMarkers(Guid ConfirmationEmailTemplateID)
			{
				ConfirmationEmailTemplate.Full result = GetFull(ConfirmationEmailTemplateID);
				var availableMarkers = Template.App.GetDatasourceItemsDisplayForMarkers(result.DatasourceID);
				result.DatasourceAvailableMarkers = availableMarkers;
				return result;
			}


			/// <summary>
			/// Renders the template for the record picked by SelectID and sends it to EmailAddress
			/// through SendEndUserManagedEmail, linked to the parent by ParentID and
			/// ParentSystemClassID; it returns the sender's validation results.
			/// </summary>
			public static ValidationResultCollection SendConfirmationEmail(Guid ConfirmationEmailTemplateID, Guid EmailAccountID, Guid ParentID, int ParentSystemClassID, string EmailAddress, Guid SelectID)
			{
				// standard substitutions
				string subject_with_substitutions = "";
				string body_with_substitutions = "";
				// Both strings are overwritten by the out parameters, so the empty starting values
				// are never sent.
				SetupConfirmationEmail(ConfirmationEmailTemplateID, out subject_with_substitutions, out body_with_substitutions, SelectID);



				bool isDonationBool = false;
				// A Donation instance is created only to read its class id; the last send flag is
				// true only when the parent's class id matches it, and is false for a parent of
				// any other class.
				if (new Donation().GetSystemClassId() == ParentSystemClassID)
				{
					isDonationBool = true;
				}


				bool useReceiptableGiftConfirmationTemplateInsteadOfStandardConfirmationEmail = false;
				
				
				return EmailAccount.App.SendEndUserManagedEmail(ParentID, ParentSystemClassID, EmailAddress, subject_with_substitutions, body_with_substitutions, true, useReceiptableGiftConfirmationTemplateInsteadOfStandardConfirmationEmail,isDonationBool);
			}

			/// <summary>
			/// Same rendering as SendConfirmationEmail, but it always sends with the last flag true
			/// and the one before it false, and it can put gift matching instructions ahead of the
			/// body.
			/// </summary>
			public static ValidationResultCollection SendConfirmationEmailForSuccessfulPublicDonation(Guid ConfirmationEmailTemplateID, Guid EmailAccountID, Guid ParentID, int ParentSystemClassID, string EmailAddress, Guid SelectID, bool AppendGiftMatchingInstructions)
			{
				// standard substitutions
				string subject_with_substitutions = "";
				string body_with_substitutions = "";
				SetupConfirmationEmail(ConfirmationEmailTemplateID, out subject_with_substitutions, out body_with_substitutions, SelectID);


				// Example: snippet X and rendered body B give "<div>X</div>B". A missing or empty
				// snippet leaves the body unchanged.
				if(AppendGiftMatchingInstructions)
				{
					string gift_matching_instructions = Snippet.App.GetHtml("gift.matching.instructions");
					if (!string.IsNullOrEmpty(gift_matching_instructions))
					{
						body_with_substitutions = string.Format("<div>{0}</div>{1}", gift_matching_instructions, body_with_substitutions);
					}
				}

				return EmailAccount.App.SendEndUserManagedEmail(ParentID, ParentSystemClassID, EmailAddress, subject_with_substitutions, body_with_substitutions, true, false, true);
			}

			/// <summary>
			/// Loads the template, runs its datasource restricted to SelectID, and renders the body
			/// and then the subject against the first returned row; with no rows, row is null and
			/// templating receives null.
			/// </summary>
			private static void SetupConfirmationEmail(Guid ConfirmationEmailTemplateID, out string Subject, out string Body, Guid SelectID)
			{
				var template = Get(ConfirmationEmailTemplateID);
				Subject = template.Subject;
				Body = template.TemplateText;
				var ds = DatasourceHelper.GetDatasource(template.DatasourceID);
				// RunToDictionaries takes a list of ids; a one-element list asks only for the
				// record being confirmed.
				List<Guid> ids = new System.Collections.Generic.List<Guid>()
				{
					SelectID
				};
				var dataRows = ds.RunToDictionaries(null, ids);
				// Only the first row is used; any further rows for the same id are ignored.
				var row = dataRows.FirstOrDefault();

				// The raw text is wrapped in temporary Template objects because
				// DoServerSideTemplating takes a Template rather than a string.
				Body = Template.App.DoServerSideTemplating(new Template() { TemplateText = Body }, row);
				Subject = Template.App.DoServerSideTemplating(new Template() { TemplateText = Subject }, row);
			}

		}
		#endregion // App Class



		#region System Filters
		public class SystemFilters
		{
		}
		#endregion // System Filters



		#region Cascading Delete
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Returns Success for any object that is not a ConfirmationEmailTemplate. Otherwise it
			/// counts the donation templates that reference this id in each slot, and every nonzero
			/// count adds its own exception result, so a template used in two slots yields two
			/// messages.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection to_return = ValidationResultCollection.Success;
				ConfirmationEmailTemplate data = to_delete as ConfirmationEmailTemplate;

				if (data == null)
				{
					return to_return;
				}

				// When any check fails, the scope is disposed without Complete, and under
				// TransactionScope rules the transaction is rolled back.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
				string StringOfPartialDeleteImpact = "";
					
				var relation0 =
					DonationTemplate.App.GetByOneTimeGiftConfirmationEmailTemplateID(data.ConfirmationEmailTemplateID, null);
				// A null result or a zero count means no donation template uses this template for
				// one-time gifts; a count of 3 produces a message showing <b>3</b>.
				if (relation0 != null && relation0.TotalRecords > 0)
				{
					to_return += ValidationResult.Exception("Cannot delete because <b>" + relation0.TotalRecords + "</b> Donation Templates are using this Confirmation Email Templates for One Time Gift Confirmation Email Template");
				}
		
		
				var relation1 =
					DonationTemplate.App.GetByPledgeCreatedConfirmationEmailTemplateID(data.ConfirmationEmailTemplateID, null);
				if (relation1 != null && relation1.TotalRecords > 0)
				{
					to_return += ValidationResult.Exception("Cannot delete because <b>" + relation1.TotalRecords + "</b> Donation Templates are using this Confirmation Email Templates for Pledge Created Confirmation Email Template");
				}
		
		
				var relation2 =
					DonationTemplate.App.GetByPledgePaymentMadeConfirmationEmailTemplateID(data.ConfirmationEmailTemplateID, null);
				if (relation2 != null && relation2.TotalRecords > 0)
				{
					to_return += ValidationResult.Exception("Cannot delete because <b>" + relation2.TotalRecords + "</b> Donation Templates are using this Confirmation Email Templates for Pledge Payment Made Confirmation Email Template");
				}
		
		
				var relation3 =
					DonationTemplate.App.GetByRecurGiftCreatedConfirmationEmailTemplateID(data.ConfirmationEmailTemplateID, null);
				if (relation3 != null && relation3.TotalRecords > 0)
				{
					to_return += ValidationResult.Exception("Cannot delete because <b>" + relation3.TotalRecords + "</b> Donation Templates are using this Confirmation Email Templates for Recur Gift Created Confirmation Email Template");
				}
		
		
				var relation4 =
					DonationTemplate.App.GetByRecurGiftPaymentMadeConfirmationEmailTemplateID(data.ConfirmationEmailTemplateID, null);
				if (relation4 != null && relation4.TotalRecords > 0)
				{
					to_return += ValidationResult.Exception("Cannot delete because <b>" + relation4.TotalRecords + "</b> Donation Templates are using this Confirmation Email Templates for Recur Gift Payment Made Confirmation Email Template");
				}
		
			
		
					if (!String.IsNullOrEmpty(StringOfPartialDeleteImpact) && to_return.WasSuccessful)
					{
						to_return.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WITH_CONFIRM,
							Message = "Are you sure you want to delete this record?<br/><br/>" + StringOfPartialDeleteImpact
						});
					}

					if (to_return.WasSuccessful)
					{
						scope.Complete();
					}
				} // TransactionScope

				return to_return;
			}
		}
		#endregion // Cascading Delete

		#region Full Class
		[XmlType("ConfirmationEmailTemplateFull", Namespace = "https://www.sis-vendor.example/schemas/ConfirmationEmailTemplateFull")]
		public class Full : ConfirmationEmailTemplate, IExtend<ConfirmationEmailTemplate, ConfirmationEmailTemplate.Full>
		{
			/// <summary>
			/// Display text of the markers offered by the chosen datasource, filled by NewFull and
			/// GetFullWithMarkers.
			/// </summary>
			public string DatasourceAvailableMarkers { get; set; }

			public Full() { }

			/// <summary>
			/// Copies values from the given object through ApplicationCommon.Apply; NewFull passes
			/// a fresh record here.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

		}
		#endregion // Full Class

		public class ConfirmationEmailTemplatePickList : PickList
		{
			/// <summary>
			/// Starts from the PagedData of Search(null), or an empty list if that is null, and may
			/// filter by datasource. No matches give a single "None to display" item with a null
			/// value; otherwise items are ordered by title with the id string as value, so titles B
			/// and A list as A, then B.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{

				List<PickListItem> pickList = new List<PickListItem>();
				var dunno = ConfirmationEmailTemplate.App.Search(null).PagedData;
				var data = dunno ?? new List<ConfirmationEmailTemplate.Full>();

				// A key of any other type, including null, falls back to an empty dictionary,
				// which applies no filter.
				ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();
				
				if(parameters != null)
				{
					// The filter is applied only when FilterByDatasourceId is present and
					// non-null; otherwise every template stays.
					Guid? filterByDatasourceId = parameters.GetValueOr<Guid?>("FilterByDatasourceId", null);
					if(filterByDatasourceId.HasValue)
					{
						data = data.Where(x => x.DatasourceID == filterByDatasourceId.Value).ToList();
					}
				}

				if (data == null || data.Count == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}

				foreach (ConfirmationEmailTemplate.Full x in data.OrderBy(x => x.Title))
				{
					pickList.Add(new PickListItem(x.Title, Convert.ToString(x.ConfirmationEmailTemplateID)));
				}

				return pickList;
			}

			/// <summary>
			/// Always reports ConfirmationEmailTemplate; the setter discards any assigned value.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(ConfirmationEmailTemplate);
				}
				set
				{
					// do nothing
				}
			}

			/// <summary>
			/// Returns the view type paired with this pick list.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(Views.ConfirmationEmailTemplateView);
				}
			}

		}
	}

}
