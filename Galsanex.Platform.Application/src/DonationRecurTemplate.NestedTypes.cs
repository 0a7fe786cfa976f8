/*
 * Holds the nested types of the recurring-gift entity: the App helpers that write change notes to
 * SimpleLog, the Full and Composite shapes that carry joined title text, a validator, the
 * cascading-delete hook and a pick list. Delete runs in two passes: without confirmation the hook
 * only counts dependent schedules and payment subscriptions and returns a warning listing them.
 * With confirmation it deletes those children inside a read-committed scope. Linked donations
 * block deletion in both passes. The pick list searches through App and turns each Full result
 * into a label/value pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
	public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>, ITitleExpression<tw_DonationRecurTemplate>, IDonation
	{
		#region App
		public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate,
			tw_DonationRecurTemplate,
			Full,
			Guid,
			App>
		{
			private static ValidationResultCollection LogPaymentChange(Full start, Full final)
			{
				// Log results from QuickAdd are merged into vr with +=, so a failed log write
				// reaches the caller.
				var vr = ValidationResultCollection.Success;
				// Nothing is logged unless both the before and after snapshots are supplied.
				if (start != null && final != null)
				{
					var message = "";
					// A switch between offline and processor-billed payments adds its own HTML
					// line ahead of the payment details.
					if (start.OfflinePayments != final.OfflinePayments)
					{
						if (final.OfflinePayments)
							message += "Switched from Recur Billing Payments to External Automatic Payments.<br/>";
						else
							message += "Switched from External Automatic Payments to Recur Billing Payments.<br/>";
					}

					var start_payment = GetPaymentDescription(start);
					var final_payment = GetPaymentDescription(final);
					// This line is added every time, so a log entry is written whenever both
					// snapshots are given, even if the payment details match.
					message += string.Format("Payment Information changed from: <div>{0}</div><div>to</div><div>{1}</div>", start_payment, final_payment);
					if (!string.IsNullOrEmpty(message))
					{
						// The entry is keyed by the template's ID and its system class ID, which
						// ties the note to this record.
						vr += SimpleLog.App.QuickAdd(final.DonationRecurTemplateID, final.GetSystemClassId(), message);
					}
				}
				return vr;
			}

			private static ValidationResultCollection LogRestartedGift(Full final)
			{
				var vr = ValidationResultCollection.Success;
				if (final != null)
				{
					// A fixed message; the entry is keyed by record ID and system class ID, as in
					// LogPaymentChange.
					var message = "The Recurring Gift was restarted.";
					if (!string.IsNullOrEmpty(message))
					{
						vr += SimpleLog.App.QuickAdd(final.DonationRecurTemplateID, final.GetSystemClassId(), message);
					}
				}
				return vr;
			}

			private static ValidationResultCollection LogCancel(Full final)
			{
				var vr = ValidationResultCollection.Success;
				if (final != null)
				{
					// Same pattern as LogRestartedGift, with the cancel text.
					var message = "The Recurring Gift was canceled.";
					if (!string.IsNullOrEmpty(message))
					{
						vr += SimpleLog.App.QuickAdd(final.DonationRecurTemplateID, final.GetSystemClassId(), message);
					}
				}
				return vr;
			}
		}
		#endregion


		#region SystemFilters
		public class SystemFilters
		{

			public SystemFilters()
			{

			}
		}
		#endregion

		#region Composite
		[XmlType("DonationRecurTemplateComposite", Namespace = "https://schemas.example/schemas/DonationRecurTemplateComposite")]
		public class Composite : Full, IComposite<DonationRecurTemplate, DonationRecurTemplate>
		{
			public Composite()
				: base()
			{
			}

			/// <summary>
			/// Wraps the two raw data rows in new DonationRecurTemplate instances so that Target
			/// and Join hold entity objects.
			/// </summary>
			public Composite(tw_DonationRecurTemplate obj, tw_DonationRecurTemplate join)
				: base()
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = new DonationRecurTemplate(obj);
				Join = new DonationRecurTemplate(join);
			}

			/// <summary>
			/// Keeps the caller's entity references as they are instead of wrapping data rows.
			/// </summary>
			public Composite(DonationRecurTemplate obj, DonationRecurTemplate join)
				: base()
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = obj;
				Join = join;
			}

			public DonationRecurTemplate Target { get; set; }
			public DonationRecurTemplate Join { get; set; }

			/// <summary>
			/// These title fields repeat the Full ones by name; Composite inherits from Full.
			/// </summary>
			public string DonationAppealTitle { get; set; }
			public string DonationCampaignTitle { get; set; }
			public string DonationTemplateTitle { get; set; }
			public string DonorProfileTitle { get; set; }
			public string FundTitle { get; set; }
			public string MetaDataGroupTitle { get; set; }
			public string SolicitorPersonTitle { get; set; }
			public string ParentSystemClassTitle { get; set; }
		}
		#endregion

		#region Validates
		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				var result = ValidationResultCollection.Success;
				// The method adds no checks, so every record passes validation.
				var me = This as DonationRecurTemplate;
				return result;
			}
		}
		#endregion

		#region CascadingDelete
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs in two passes. With Confirmed false, it only builds a confirmation warning.
			/// With Confirmed true, it deletes the child rows. Example: 3 schedules and 2
			/// subscriptions with Confirmed false give a warning listing "3 Recur Template
			/// Schedules" and "2 Donation Subscriptions".
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				var recur_gift = to_delete as DonationRecurTemplate;
				// Any other type passed in is skipped and returns success.
				if (recur_gift == null)
					return result;

				// The scope is completed only at the end, and only when the result is successful.
				// An early return after a failed child delete leaves it uncompleted.
				using (var _scope = TransactionHelper.NewReadCommitted())
				{
					string message = "";
					int count = 0;

					var schedules = DonationRecurTemplateSchedule.App.GetByDonationRecurTemplateID(recur_gift.DonationRecurTemplateID);
					// TotalRecords is nullable; a null count fails the > 0 test, so that branch is
					// skipped.
					if (schedules != null && schedules.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var schedule in schedules)
							{
								// Each child is deleted with its own confirmed flag set to true,
								// so any cascade rules on the child run without asking again.
								result += DonationRecurTemplateSchedule.App.Delete(schedule.DonationRecurTemplateScheduleID, true);
								if (!result.WasSuccessful)
									return result;
							}
						}
						else
						{
							count = schedules.TotalRecords ?? 0;
							if (count > 0)
								message += string.Format("<b>{0}</b> Recur Template Schedules will also be deleted.<br/>", count);
						}
					}

					// Donations are checked in both passes and add an Exception result. In the
					// confirmed pass this check runs after the schedules have already been deleted
					// inside the scope.
					var donations = Donation.App.GetByDonationRecurTemplateID(recur_gift.DonationRecurTemplateID);
					if (donations != null && donations.TotalRecords > 0)
						result += ValidationResult.Exception($"Cannot delete because <b>{donations.TotalRecords}</b> Donations are tied to this Recurring Gift.  Please delete all related Donations first.");

					int count2 = 0;
					var payment_subs = PaymentSubscription.App.GetByParentID(recur_gift.DonationRecurTemplateID);
					if (payment_subs != null && payment_subs.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var donation_sub in payment_subs)
							{
								result += PaymentSubscription.App.Delete(donation_sub.PaymentSubscriptionID, true);
								if (!result.WasSuccessful)
									return result;
							}
						}
						else
						{
							count2 = payment_subs.TotalRecords ?? 0;
							if (count2 > 0)
								message += string.Format("<b>{0}</b> Donation Subscriptions will also be deleted.<br/>", count2);
						}
					}

					// The warning is only added when the message lists counts and nothing has
					// failed.
					if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
						result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

					if (result.WasSuccessful)
						_scope.Complete();

					return result;
				}
			}
		}
		#endregion

		#region Full
		[XmlType("DonationRecurTemplateFull", Namespace = "https://schemas.example/schemas/DonationRecurTemplateFull")]
		public class Full : DonationRecurTemplate, IExtend<DonationRecurTemplate, Full>
		{
			public Full()
				: base()
			{
			}

			public Full(object obj)
				: base()
			{

				// Copies values from an arbitrary source object onto this instance through
				// ApplicationCommon.Apply.
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
				: base()
			{

				ApplicationCommon.Apply(this, args);
			}

			#region Formatted/Calculated Properties
			[DataField]
			[NiceName("Donation Appeal")]
			public String DonationAppealTitle { get; set; }

			[DataField]
			[NiceName("Donation Campaign")]
			public String DonationCampaignTitle { get; set; }

			[DataField]
			[NiceName("Donation Template")]
			public String DonationTemplateTitle { get; set; }

			[DataField]
			[NiceName("Donor Profile")]
			public String DonorProfileTitle { get; set; }

			[DataField]
			[NiceName("Fund")]
			public String FundTitle { get; set; }

			[DataField]
			[NiceName("Meta Data Group")]
			public String MetaDataGroupTitle { get; set; }

			[DataField]
			[NiceName("Solicitor Person")]
			public String SolicitorPersonTitle { get; set; }

			[DataField]
			[NiceName("Parent System Class")]
			public String ParentSystemClassTitle { get; set; }

			#endregion

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }

			#region From documented services
			/// <summary>
			/// Unlike the titles above, these members carry no DataField or NiceName attribute.
			/// </summary>
			public string PaymentDescriptionDecline { get; set; }
			public string AddressTitle { get; set; }
			public string EmailAddressTitle { get; set; }
			public string PhoneNumberTitle { get; set; }
			public bool HasStarted { get; set; }
			public List<RecentRecurDonation> LatestTransactions { get; set; }
			public string DonorSearchName { get; set; }
			public decimal? TotalDonated { get; set; }
			public PaymentOptionsShape PaymentOptions { get; set; }
			public Guid OldDonationCampaignID { get; set; }
			public Guid NewDonationCampaignID { get; set; }
			public bool HasDecline { get; set; }
			public bool LatestPaymentHasDecline { get; set; }
			public string NextScheduleDate { get; set; }
			public string Now { get; set; }
			public List<PaymentSubscription.Full> PaymentSubscriptions { get; set; }
			#endregion
		}
		#endregion

		#region DonationRecurTemplatePickList

		public class DonationRecurTemplatePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> results = new List<PickListItem>();

				// Results are sorted by RecurType by default.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "RecurType");

				PagedResult<DonationRecurTemplate.Full> DonationRecurTemplates = null;

				bool cntrue = true;

				// If key is not a ParameterDictionary, an empty dictionary is used and no search
				// filter is added.
				ParameterDictionary qkey = key as ParameterDictionary ?? new ParameterDictionary();
				if (qkey != null &&
					 qkey.ContainsKey("DonationRecurTemplateID"))
				{
					// A present but null DonationRecurTemplateID value also adds no filter, so the
					// search returns all templates.
					var temp_val = qkey["DonationRecurTemplateID"];
					if (temp_val != null)
						qm.AddSearch("DonationRecurTemplateID", temp_val.ToString());
				}
				if (cntrue)
					DonationRecurTemplates = App.Search(qm);

				// An empty result returns a single placeholder item with a null value instead of
				// an empty list.
				if (DonationRecurTemplates == null || DonationRecurTemplates.TotalRecords == 0)
				{
					return new List<PickListItem>()
					{
						 new PickListItem("None to display", null)
					};
				}
				foreach (var DonationRecurTemplate in DonationRecurTemplates)
					results.Add(new PickListItem(Convert.ToString(DonationRecurTemplate.RecurType), Convert.ToString(DonationRecurTemplate.DonationRecurTemplateID)));
				return results;
			}

			public override Type OperatingOnType
			{
				get { return typeof(DonationRecurTemplate); }
				// The setter ignores any assigned value, so this property always reports
				// DonationRecurTemplate.
				set { }
			}

			public override Type FinderType
			{
				get
				{
					// Names the view type used to look up records for this pick list.
					return typeof(Platform.Application.Views.DonationRecurTemplateView);
				}
			}
		}
		#endregion
	}
}
