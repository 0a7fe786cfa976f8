/*
 * Provides the option lists for lead and lead-contract screens. Most classes return fixed
 * label/value pairs whose values are public constants, and several show a descriptive label while
 * storing a shorter code. Three lists are driven by data: they read IDs or search text from a
 * ParameterDictionary passed as key, query LeadContract, LeadJoinPerson or Lead through their App
 * accessors, and turn the rows into labels with IDs as values. Missing input is reported
 * differently by each of these: null, an empty list, or a single placeholder item whose value is
 * null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	public class LeadContractEmailAlertFrequencyPickList : Galsanex.Common.Admin.Views.PickList
	{
		public const string EachSignature = "After Each Signature";
		public const string AllSignaturesComplete = "After All Signatures Completed";
		public const string EachSignatureAndAllSignaturesCompleted = "Both (Each Signature and All Signatures Completed)";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem> 
			{
				new PickListItem(EachSignature, EachSignature),
				new PickListItem(AllSignaturesComplete, AllSignaturesComplete),
				new PickListItem(EachSignatureAndAllSignaturesCompleted, EachSignatureAndAllSignaturesCompleted)
			};
		}
	}

	/// <summary>
	/// "Yes" stores AllGuardians and "No" stores ResponsiblePersonOnly.
	/// </summary>
	public class LeadContractGuardianOnlySignaturePicklist : Galsanex.Common.Admin.Views.PickList
	{
		public const string AllGuardians = "AllGuardians";
		public const string ResponsiblePersonOnly = "ResponsiblePersonOnly";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem> 
			{
				new PickListItem("Yes (all guardians must sign)", AllGuardians),
				new PickListItem("No (only one guardian is needed)", ResponsiblePersonOnly)
			};
		}
	}

	/// <summary>
	/// Labels differ from values: "Tuition Total" stores TUITION_SUBTOTAL, and the two balance
	/// options store the shorter constants.
	/// </summary>
	public class LeadContractPaymentScheduleDiscountPickList : Galsanex.Common.Admin.Views.PickList
	{
		public const string TUITION_SUBTOTAL = "Tuition Subtotal";
		public const string TUITION_BALANCE = "Tuition Balance";
		public const string INVOICE_TOTAL = "Invoice Total";
		public const string INVOICE_TOTAL_BALANCE = "Invoice Total Balance";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem> 
			{
				new PickListItem("Tuition Total", TUITION_SUBTOTAL),
				new PickListItem("Tuition Balance (Tuition total minus deposit)", TUITION_BALANCE),
				new PickListItem(INVOICE_TOTAL, INVOICE_TOTAL),
				new PickListItem("Invoice Balance (Total minus initial payment)", INVOICE_TOTAL_BALANCE)
			};
		}
	}

	/// <summary>
	/// Display order differs from the constant order: the one-per-contract option sits second and
	/// stores None.
	/// </summary>
	public class LeadContractRelativeAndGuardianSignaturePicklist : Galsanex.Common.Admin.Views.PickList
	{
		public const string GuardiansOnly = "GuardiansOnly";
		public const string AllRelatives = "AllRelatives";
		public const string None = "None";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem> 
			{
				new PickListItem("All Guardians (multiple per contract)", GuardiansOnly),
				new PickListItem("First Person/Guardian to Claim Contract Only (one per contract)", None),
				new PickListItem("All Lead Relatives (Guardian & Non-Guardians)", AllRelatives)
			};
		}
	}

	/// <summary>
	/// Labels equal values; the qualified PaymentSchedule name refers to this class's own constant.
	/// </summary>
	public class LeadContractSubTypePickList : Galsanex.Common.Admin.Views.PickList
	{
		public const string Main = "Main";
		public const string Insurance = "Insurance";
		public const string Deposit = "Deposit";
		public const string PaymentSchedule = "PaymentSchedule";
		public const string Reserve = "Reserve";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem>
					{
						new PickListItem(Main, Main),
						new PickListItem(Insurance, Insurance),
						new PickListItem(Deposit, Deposit),
						new PickListItem(LeadContractSubTypePickList.PaymentSchedule, LeadContractSubTypePickList.PaymentSchedule),
						new PickListItem(Reserve, Reserve)
					};
		}
	}


	/// <summary>
	/// Lists the lead's guardians who are not yet the responsible person on any of that lead's
	/// contracts. Returns null when no lead can be resolved or the lead has no persons, and an
	/// empty list when every guardian is already assigned.
	/// </summary>
	public class LeadContractUnassignedResponsiblePersonsPickList : Galsanex.Common.Admin.Views.PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary ksi = key as ParameterDictionary ?? new ParameterDictionary();
			if (ksi != null)
			{
				Guid? leadID = ksi.GetValueOr<Guid?>("LeadID", null);
				if (!leadID.HasValue)
				{
					// With no LeadID in the key, the lead is found through LeadContractID; if that
					// is absent or the contract is not found, null is returned.
					Guid? leadContractID = ksi.GetValueOr<Guid?>("LeadContractID", null);
					if (!leadContractID.HasValue)
					{
						return null;
					}

					LeadContract leadContract = LeadContract.App.Get(leadContractID.Value);
					if (leadContract == null)
					{
						return null;
					}

					leadID = leadContract.LeadID;

				}
				if (leadID.HasValue)
				{
					PagedResult<LeadContract.Full> leadContracts = LeadContract.App.GetByLeadID(leadID.Value, null);
					List<LeadJoinPerson.Full> persons = LeadJoinPerson.App.GetByLeadID(leadID.Value, null).ToList();
					if (persons == null || persons.Count == 0)
					{
						return null;
					}

					List<LeadJoinPerson.Full> to_remove = new List<LeadJoinPerson.Full>();
					// Matches are collected first and removed after both loops, because removing
					// from persons while enumerating it would throw. Example: guardians A, B and C
					// where one contract names B as responsible person leaves A and C.
					foreach(LeadContract.Full c1 in leadContracts)
					{
						foreach(LeadJoinPerson.Full p1 in persons)
						{
							if (c1.ResponsiblePersonID.Equals(p1.PersonID))
								to_remove.Add(p1);
						}
					}
					persons.RemoveAll(x => to_remove.Contains(x));
					// Non-guardians are dropped only here, after removal; items are sorted by
					// PersonTitle and carry PersonID as the value.
					List<PickListItem> items = persons.Where(x => x.IsGuardian == true).OrderBy(x => x.PersonTitle).Select(x => new PickListItem(x.PersonTitle, x.PersonID.ToString())).ToList();
					return items;
				}
			}
			return null;
		}

	}

	public class TuitionInvoiceStatusFilterPickList : Galsanex.Common.Admin.Views.PickList
	{
		public const string PaidInFull = "Paid in Full";
		public const string Current = "Current";
		public const string PastDue = "Past Due";
		public const string NoInvoice = "No Invoice";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem>
					{
						new PickListItem(PaidInFull, PaidInFull),
						new PickListItem(Current, Current),
						new PickListItem(PastDue, PastDue),
						new PickListItem(NoInvoice, NoInvoice)
					};
		}
	}

	/// <summary>
	/// Labels equal values, so a stored tab name can be compared directly with these constants.
	/// </summary>
	public class LeadEditTabsPickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string STATUS_EDIT = "Status/Edit";
		public const string SUMMARY_QUICK_VIEW = "Lead Summary";
		public const string WORKFLOW = "Workflow";
		public const string CUSTOM_FORMS = "Custom Forms";
		
		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem>
					{
						new PickListItem(STATUS_EDIT, STATUS_EDIT),
						new PickListItem(SUMMARY_QUICK_VIEW, SUMMARY_QUICK_VIEW),
						new PickListItem(WORKFLOW, WORKFLOW),
						new PickListItem(CUSTOM_FORMS, CUSTOM_FORMS)
					};	
		}
	}

	public class LeadJoinPersonFromLeadPickList : Galsanex.Common.Admin.Views.PickList 
	{
		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary ksi = key as ParameterDictionary ?? new ParameterDictionary();
			if (ksi != null && ksi.ContainsKey("LeadID"))
			{
				QueryModifier qm = new QueryModifier();
				qm.AddColumnFilter(new ColumnFilter("LeadID", "Guid", ksi.GetValueOr<string>("LeadID", null)));
				// A missing LeadID value falls back to Guid.Empty.
				List<LeadJoinPerson.Full> lp = LeadJoinPerson.App.GetForLeadMissingFamily(ksi.GetValueOr<Guid>("LeadID", Guid.Empty));
				if (lp != null && lp.Count > 0)
					return (lp.GroupBy(g => new { PersonFamilyID = g.FamilyID, g.PersonID })
							.Select(group =>
							{
								var person = group.First();
								person.PersonFamilyAccountTitle = string.Join(", ", group.Select(x => x.PersonFamilyAccountTitle));
								return person;
							})).Select(x => new PickListItem(string.IsNullOrEmpty(x.PersonFamilyAccountTitle) ? (x.PersonFirstname + " " + x.PersonLastname + " ") : (x.PersonFirstname + " " + x.PersonLastname + " " + "(Existing: " +  x.PersonFamilyAccountTitle + ")"), x.PersonID.ToString())).ToList();
				else
				{
					// The placeholder carries a null value instead of a person ID.
					return new List<PickListItem> { new PickListItem("No Related Persons found", null) };
				}
			}
			else
			{
				return new List<PickListItem> { new PickListItem("Select a Lead", null) }; //should not be possible, but just in case.
			}
		}
	}

	/// <summary>
	/// Labels equal values, so the stored setting is the full descriptive text.
	/// </summary>
	public class LeadOnHoldWidgetOrderingTypePicklist : Galsanex.Common.Admin.Views.PickList
	{
		public const string OldestOnHoldDateFirst = "By Oldest On Hold Date";
		public const string NewestOnHoldDateFirst = "By Newest On Hold Date";
		public const string OldestLeadDateFirst = "By Oldest Lead Creation Date";
		public const string NewestLeadDateFirst = "By Newest Lead Creation Date";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			result.Add(new PickListItem(OldestOnHoldDateFirst, OldestOnHoldDateFirst));
			result.Add(new PickListItem(NewestOnHoldDateFirst, NewestOnHoldDateFirst));
			result.Add(new PickListItem(OldestLeadDateFirst, OldestLeadDateFirst));
			result.Add(new PickListItem(NewestLeadDateFirst, NewestLeadDateFirst));
			return result;
		}
	}

	public class LeadsWithPotentialFamilliesPickList : Galsanex.Common.Admin.Views.PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary ksi = key as ParameterDictionary ?? new ParameterDictionary();
			if (ksi != null)
			{
				QueryModifier qm = new QueryModifier();
				// SelectTop limits results by paging from the first row; without it no paging is
				// set.
				int? top = ksi.GetValueOr<int?>("SelectTop", null);
				if(top.HasValue)
				{
					qm.Paging = new Common.Lib.Linq.PageBy() { Start = 0, Limit = top.Value };
				}

				// Without a Search key an empty list is returned, even when SelectTop is given.
				if(ksi.ContainsKey("Search"))
				{
					string search = ksi["Search"] as string;

					List<SearchTerm> st = new List<SearchTerm>();
					// The same text is searched against both Firstname and Lastname.
					st.Add(new SearchTerm(){PropertyName = "Firstname", Value = search});
					st.Add(new SearchTerm(){PropertyName = "Lastname", Value = search});
					qm.Searches = st;

					List<Lead.Full> foundLeads = Lead.App.Search(qm).PagedData;

					// Label example: "Firstname Lastname - " followed by the lead's SuperTermCode;
					// the value is the LeadID string.
					return foundLeads.Select(x => new PickListItem(x.Firstname + " " + x.Lastname + " - " + x.SuperTermCode, x.LeadID.ToString())).ToList();
				}
			}

			return new List<PickListItem>();
		}
	}
}
