/*
 * Represents a thank-you batch: a titled record, tied to a donation type and a thank-you type,
 * that donations link to through one of three columns. These are the Initial, Pledge Complete and
 * Year-End links, and the batch type picks which one applies. The nested App class finds or
 * creates batches and gives each new batch a default title. It also collects the donor profiles
 * linked to a batch, with their addresses. From those profiles it builds per-donation export rows
 * and a CSV page. CascadingDelete refuses to delete a batch while donations still reference it,
 * and ThankYouPickList lists batches by title for selection fields, filtered by type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Admin.Views;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// ThankYou object used by the business logic layer (BLL).
	/// </summary>
	[ThankYou.CascadingDelete()]
	public partial class ThankYou : GalsanexPlatformObject<ThankYou, tw_ThankYou>, IFilterable
	{
		#region Properties
		
		/// <summary>
		/// Key of the batch; a new Guid is assigned on creation, and the field is hidden and
		/// read-only in forms.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Thank You")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid ThankYouID { get; set; }

		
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
		/// GetOrCreateFor matches and creates batches with the value "Gift" here, and the default
		/// title built in Update uses "Gift" when no value is given.
		/// </summary>
		[IsRequired()]
		[NiceName("Donation Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[DonationTypeForThankYouPickList]
		public string DonationType { get; set; }

		
		/// <summary>
		/// The values "Initial", "Pledge Complete" and "Year-End" decide which donation column
		/// GetListOfProfilesWithAddressesThatReceiveMailFor matches against this batch; any other
		/// value leaves the donations unfiltered by batch.
		/// </summary>
		[IsRequired()]
		[NiceName("Thank You Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(ThankYouTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "DonationType")]
		public string ThankYouType { get; set; }

		
		/// <summary>
		/// Stored as a string, and GetOrCreateFor finds batches by exact string equality on it, so
		/// it only matches when it holds the same text that ToProperString produces. A non-null
		/// value also makes the "Complete" selection true.
		/// </summary>
		[NiceName("Completed On",
			"Note: Do not select a date here until AFTER you have completed the 'thank yous.' Selecting a 'Completed On' date indicates " +
			"to the system that you are done generating the thank yous and have either created mailing labels for them, sent an email to them, " +
			"or thanked them in some other way. If you have not finished the thank yous for this batch, then leave the Completed On field blank until you have finished them.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[ManagedDate]
		public string CompletedOn { get; set; }

		
		/// <summary>
		/// Filled in by the provider on save rather than by the caller.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.SetByProvider)]
		public System.DateTime Created { get; set; }

		
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Nullable<System.Guid> CreatedBy { get; set; }

		
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.SetByProvider)]
		public System.DateTime Modified { get; set; }

		
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Nullable<System.Guid> ModifiedBy { get; set; }
		#endregion
		
		#region Construction
		/// <summary>
		/// Constructor must exist in class.
		/// </summary>
		public ThankYou()
			: base()
		{
		}

		/// <summary>
		/// Constructor must exist in class.
		/// </summary>
		/// <param name="obj">Populates business layer object with operative fields.</param>
		public ThankYou(tw_ThankYou obj)
			: base(obj)
		{
		}
		#endregion

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a single command run up to ten hours,
			// which gives room for the large joins used by the export methods.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Builds a throwaway ThankYou only to reach the overridable GetDataContext. Each read
			// returns a new context, so every caller must dispose it, as the using blocks below
			// do.
			get { return new ThankYou().GetDataContext() as PlatformDataContext; }
		}

		#region IFilterable Members
		/// <summary>
		/// Counts the records that pass a saved filter or filter condition. The id goes into a
		/// fresh QueryModifier, the base search query is built, the modifier is applied, and the
		/// result is counted in the database.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier query_mod = new QueryModifier();
			query_mod.FilterID = FilterIDOrFilterConditionID;

			using (PlatformDataContext ctx = NewDataContext)
			{
                var query = App.search_query(ctx, query_mod);

                int out_int = query.Apply(ctx, query_mod).Count();
                return out_int;
			}
		}
		#endregion

		public override int GetSystemClassId()
		{
			// Calling this always throws, because no system class id is defined for this type.
			throw new Exception("The type ThankYou does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "ThankYou"; }
		}

		#region ThankYou.App Class
		public partial class App : GalsanexCrudApplicationLogic<ThankYou, tw_ThankYou, Full, System.Guid, App>
		{
            /// <summary>
            /// Adds a computed column named "Complete", the same name as Full.Complete, that is
            /// true when CompletedOn has any value.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ThankYou, object>>> AdditionalSelections(DataContext Context)
            {
				Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ThankYou, object>>> ret =
					new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ThankYou, object>>>();

				ret.Add("Complete", t => t.CompletedOn != null);

				return ret;
            }

            #region Update
			/// <summary>
			/// Hides the inherited Update so that a new batch saved without a title gets one. The
			/// default title is only built when no record exists for the key and the Title in
			/// Changes is empty.
			/// </summary>
			public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
				var o = Get(PrimaryKeyID);

				var title = Changes.GetValueOr<string>("Title", "");
				if (o == null && string.IsNullOrEmpty(title))
				{
					// Missing types fall back to "Initial" and "Gift". For example, with
					// DonationType "Gift" and ThankYouType "Year-End", the title becomes the
					// current date in yyyy-MM-dd form followed by " (Gift Year-End Thank You)".
					var type = Changes.GetValueOr<String>("ThankYouType", "Initial");
					var kind = Changes.GetValueOr<String>("DonationType", "Gift");
					var created = DateTime.Now;

					title = String.Format("{0:yyyy-MM-dd} ({1} {2} Thank You)", created, kind, type);

					// The generated title is written back into Changes, so the base Update saves
					// it like any other change.
					Changes["Title"] = title;
				}

                // Calls the base class explicitly, because the unqualified name Update resolves to
                // this hiding method.
                return GalsanexCrudApplicationLogic<ThankYou, tw_ThankYou, Full, Guid, App>.Update(PrimaryKeyID, Changes);
            }
            #endregion

			/// <summary>
			/// Returns the first Gift batch whose CompletedOn equals the normalized date, or else
			/// creates and saves an Initial Gift batch with that date. Convert.ToDateTime throws on
			/// text it cannot parse.
			/// </summary>
			public static ThankYou GetOrCreateFor(string ThankYouDate)
			{
				var date = Convert.ToDateTime(ThankYouDate).ToProperString();

				using (PlatformDataContext ctx = NewDataContext)
				{
					var ty = (from tys in ctx.tw_ThankYous
                                where tys.DonationType == "Gift" &&
                                        tys.CompletedOn == date
							select new ThankYou(tys)).FirstOrDefault();

					if (ty == null)
					{
						var new_ty = App.New();
						new_ty.DonationType = "Gift";
						new_ty.CompletedOn = date;
						new_ty.ThankYouType = "Initial";
						new_ty.Title = String.Format("Initial Thank You for {0:d}", date);

						// When the save fails, the code falls through and returns ty, which is
						// null at this point, so callers get null instead of an unsaved batch.
						var result = App.Update(new_ty);
						if (result.WasSuccessful)
							return new_ty;
					}

					return ty;
				}
			}

			/// <summary>
			/// Collects the donor profiles, with their actual address, for the donations linked to
			/// a batch, one entry per donation, ordered by giving name. When DonationIDs is null or
			/// empty, it is filled with every donation that Donation.App.GetForThankYou returns for
			/// the batch.
			/// </summary>
			public static List<DonorProfile.Full> GetListOfProfilesWithAddressesThatReceiveMailFor(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Paging is cleared on the caller's own modifier, which changes it for the
					// caller too, so the donor search returns every match instead of one page.
					if (modifier != null)
						modifier.Paging = null;

					// The batch type read here chooses both the donations used to fill DonationIDs
					// and the link column used in the filter below.
					var ty = Get(ThankYouID);
					var type = ty.ThankYouType;

					if (DonationIDs == null || DonationIDs.Count == 0)
					{
						var _list = Donation.App.GetForThankYou(ThankYouID, type, ty.DonationType, modifier);
						DonationIDs = _list.Select(x => x.DonationID).ToList();
					}

					var e = ctx.tw_Donations.AsQueryable();

					if (type == "Initial")
						e = e.Where(d => d.InitialThankYouID == ThankYouID);
					else if (type == "Pledge Complete")
						e = e.Where(d => d.PledgeCompleteThankYouID == ThankYouID);
					else if (type == "Year-End")
						e = e.Where(d => d.YearEndThankYouID == ThankYouID);

					var donations = e;

					// The modifier's filters and search narrow the donor profiles, and the inner
					// join below keeps only donations whose donor passes them.
					var donors = DonorProfile.App.search_query(ctx, modifier);

					// Both joins are inner joins, so a donation drops out when its donor profile
					// is filtered away or when the profile's ActualAddressID matches no address
					// row.
					var profiles = 
                        (from d in donations
						join dp in donors
						on d.DonorProfileID equals dp.DonorProfileID
						join a in ctx.tw_Addresses
						on dp.ActualAddressID equals a.AddressID
						select new DonorProfile.Full(dp)
						{
							ActualAddressID = dp.ActualAddressID,
							ActualAddressTitle = dp.ActualAddressTitle,
							ActualAddress = new Address(a),
							ActualEmailAddressID = dp.ActualEmailAddressID,
							ActualEmailAddressTitle = dp.ActualEmailAddressTitle,
							ActualPhoneNumberID = dp.ActualPhoneNumberID,
							ActualPhoneNumberTitle = dp.ActualPhoneNumberTitle,
							ActualGreeting = dp.ActualGreeting,
							ActualGivingName = dp.ActualGivingName,
							City = a.City,
							Region = a.Region,
							PostalCode = a.PostalCode,
							DonationID = (Guid?)d.DonationID,
							DonatedLastYear = dp.DonatedLastYear,
							DonatedPreviousThreeYears = dp.DonatedPreviousThreeYears,
							DonatedYearToDate = dp.DonatedYearToDate,
							DonorProfileID = dp.DonorProfileID
						}
					);

					var retlist = profiles.ToList();

					// The DonationIDs filter and the sort by ActualGivingName run in memory after
					// the database query. DonationID.Value is always set, because the projection
					// fills it from the joined donation.
					retlist = profiles.ToList()
						.Where(x => DonationIDs.Contains(x.DonationID.Value))
						.OrderBy(x => x.ActualGivingName)
						.ToList();

					return retlist;
                }
			}

            /// <summary>
            /// Returns an empty string when there are no export rows. Otherwise it returns a CSV
            /// page with 29 fixed columns, then one column per custom field key seen in any
            /// donation, sorted by title.
            /// </summary>
            public static string ExportAsCSVString(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
            {
                string str = "";

                var dict = GetExportData(ThankYouID, DonationIDs, modifier);

                if (dict != null && dict.Count > 0)
                {
                    Dictionary<string, string> meta_strings = new Dictionary<string, string>();

                    // First pass: builds a map from each custom field key to a column title, using
                    // the title of a matching group item when one is found and the key itself when
                    // none is.
                    foreach (Guid g in dict.Keys)
                    {
                        var dpd = dict[g];

                        var mds = dpd.GetValueOr<List<MetaDataValue>>("MetaDatas", null);

                        if (mds != null && mds.Count > 0)
                        {
                            var mgis = dpd.GetValueOr<List<MetaDataGroupItem>>("MetaDataGroupItems", null);
                            foreach (var md in mds)
                            {
                                // A key is set when it is new, or replaced when its stored title
                                // is still the bare key. For example, if one donation has key "sz"
                                // with no group items and a later one has a group item titled
                                // "Size", the column ends up titled "Size".
                                if (!meta_strings.ContainsKey(md.Key) || (meta_strings.ContainsKey(md.Key) && meta_strings[md.Key] == md.Key))
                                {
                                    string title = md.Key;

                                    if (mgis != null)
                                    {
                                        var mgi = mgis.Where(x => x.Key == md.Key).FirstOrDefault();

                                        if (mgi != null)
                                            title = mgi.Title;
                                    }

                                    meta_strings[md.Key] = title;
                                }
                            }
                        }
                    }

                    var g0 = dict.Keys.FirstOrDefault();

                    var dpd_def = dict[g0];

                    List<string[]> rows = new List<string[]>();

                    // The order of these 29 headers must match the order of the 29 values in
                    // rowval below, since columns are matched only by position.
                    var header = new List<string>()
                    {
                        "Donation Type", 
                        "Donated On", 
                        "Giving Name",
                        "Amount",
                        "Amount Paid",
                        "Last Payment Due",
                        "First Name",
                        "Last Name",
                        "Address1",
                        "Address2",
                        "City",
                        "Region",
                        "PostalCode",
                        "CountryCode",
                        "Email",
                        "Phone",
                        "Appeal Title",
                        "Appeal Code",
                        "Campaign Title",
                        "Campaign Begin Date",
                        "Campaign End Date",
                        "Campaign Goal Amount",
                        "Campaign Code",
                        "Fund Title",
                        "Fund Code",
                        "Custom Form Fields",
                        "Personal Note",                        
                        "Note From Donor",
                        "Internal Note"
                    };

                    if (meta_strings != null && meta_strings.Count > 0)
                    {
                        // Custom columns are sorted by title, and the per-row loop below walks
                        // meta_strings in the same order so that each value lands under its
                        // header.
                        var ms = meta_strings.OrderBy(x => x.Value).Select(x => x.Value).ToList();

                        header.AddRange(ms);
                    }
                    
                    rows.Add(header.ToArray());

                    List<string> rowvals = new List<string>();

                    foreach (Guid g in dict.Keys)
                    {
                        var dpd = dict[g];

                        List<string> meta_vals = new List<string>();

                        string meta_text = "";

                        var mds = dpd.GetValueOr<List<MetaDataValue>>("MetaDatas", null);

                        if (mds != null)
                        {

                            bool first = true;
                            // Every known key adds exactly one cell, with an empty string for
                            // donations that lack the key, so all rows that have a MetaDatas list
                            // get the same number of custom cells.
                            foreach (var md_key in meta_strings.OrderBy(x => x.Value))
                            {
                                var md = mds.Where(x => x.Key == md_key.Key).FirstOrDefault();

                                if (md != null)
                                {

                                    var val = MetaDataValue.App.GetDisplayValue(md) ?? "";
                                    // Newlines are removed so that a multi-line answer still fits
                                    // in a single cell.
                                    val = val.Replace(Environment.NewLine, "");

                                    if (!String.IsNullOrEmpty(val))
                                    {
                                        if (first)
                                            first = false;
                                        else
                                            meta_text += ", ";

                                        meta_text += String.Format("{0}:{1}", md.Key, val);
                                    }
                                    meta_vals.Add(val);
                                }
                                else
                                    meta_vals.Add("");
                            }
                        }

                        // Missing keys, such as the campaign dates when a donation has no
                        // campaign, come out as empty strings.
                        var rowval = new List<string>()
                        {
                            dpd.GetValueOr<string>("DonationType", ""), 
                            dpd.GetValueOr<string>("DonatedOn", ""), 
                            dpd.GetValueOr<string>("GivingName", ""),
                            dpd.GetValueOr<string>("DonatedAmount", ""),
                            dpd.GetValueOr<string>("AmountPaid", ""),
                            dpd.GetValueOr<string>("LastPaymentDueDate", ""),
                            dpd.GetValueOr<string>("Firstname", ""),
                            dpd.GetValueOr<string>("Lastname", ""),
                            dpd.GetValueOr<string>("Address1", ""),
                            dpd.GetValueOr<string>("Address2", ""),
                            dpd.GetValueOr<string>("City", ""),
                            dpd.GetValueOr<string>("Region", ""),
                            dpd.GetValueOr<string>("PostalCode", ""),
                            dpd.GetValueOr<string>("CountryCode", ""),
                            dpd.GetValueOr<string>("EmailAddress", ""),
                            dpd.GetValueOr<string>("PhoneNumber", ""),
                            dpd.GetValueOr<string>("AppealTitle", ""),
                            dpd.GetValueOr<string>("AppealCode", ""),
                            dpd.GetValueOr<string>("CampaignTitle", ""),
                            dpd.GetValueOr<string>("CampaignBeginDate", ""),
                            dpd.GetValueOr<string>("CampaignEndDate", ""),
                            dpd.GetValueOr<string>("CampaignGoalAmount", ""),
                            dpd.GetValueOr<string>("CampaignCode", ""),
                            dpd.GetValueOr<string>("FundTitle", ""),
                            dpd.GetValueOr<string>("FundCode", ""),
                            dpd.GetValueOr<string>("MetaDataText", ""),
                            dpd.GetValueOr<string>("PersonalizedNote", ""),
                            dpd.GetValueOr<string>("DonorsNote", ""),
                            dpd.GetValueOr<string>("InternalNote", "")
                        };

                        rowval.AddRange(meta_vals);

                        rows.Add(rowval.ToArray());
                    }

                    // All rows, the header included, are handed to ValueSeparated<CSV>.MakePage,
                    // and the text it returns is the result.
                    str = ValueSeparated<CSV>.MakePage(rows.ToArray());
                }

                return str;
            }

            /// <summary>
            /// The export rows of the batch, by donation: the donation, its donor's name, mailing
            /// address, email and phone, its appeal, campaign and fund, and its custom form values
            /// (MetaDatas with their group's items), for the donors that receive mail.
            /// </summary>
            public static Dictionary<Guid, ParameterDictionary> GetExportData(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
            {
                var ret = new Dictionary<Guid, ParameterDictionary>();
                // One profile entry per donation comes in from the join; each donation is loaded
                // in full, and its export fields are flattened into a ParameterDictionary keyed by
                // DonationID.
                foreach (var dp in GetListOfProfilesWithAddressesThatReceiveMailFor(ThankYouID, DonationIDs, modifier))
                {
                    var d = Donation.App.GetFull(dp.DonationID.Value);
                    // A donation that cannot be loaded is skipped, and a donation already added
                    // keeps its first row.
                    if (d == null || ret.ContainsKey(d.DonationID))
                        continue;
                    // A profile without a loaded address gets an empty Address, so the address
                    // fields hold whatever a new Address contains.
                    var a = dp.ActualAddress ?? new Address();
                    var row = new ParameterDictionary();
                    row["DonationType"] = d.DonationType;
                    row["DonatedOn"] = d.DonatedOn;
                    row["GivingName"] = d.GivingName;
                    // The "C2" format uses the current culture; for example, 25 becomes "$25.00"
                    // under en-US. A null AmountPaid is written as 0.
                    row["DonatedAmount"] = string.Format("{0:C2}", d.Amount);
                    row["AmountPaid"] = string.Format("{0:C2}", d.AmountPaid ?? 0M);
                    row["LastPaymentDueDate"] = d.LastPaymentScheduleDueDate.HasValue ? d.LastPaymentScheduleDueDate.Value.ToShortDateString() : "";
                    row["Firstname"] = dp.Firstname;
                    row["Lastname"] = dp.Lastname;
                    row["Address1"] = a.Address1;
                    row["Address2"] = a.Address2;
                    row["City"] = a.City;
                    row["Region"] = a.Region;
                    row["PostalCode"] = a.PostalCode;
                    row["CountryCode"] = a.CountryCode;
                    row["EmailAddress"] = dp.ActualEmailAddressTitle;
                    row["PhoneNumber"] = dp.ActualPhoneNumberTitle;
                    row["AppealTitle"] = d.DonationAppealTitle;
                    row["AppealCode"] = d.AppealCode;
                    row["CampaignTitle"] = d.DonationCampaignTitle;
                    row["CampaignCode"] = d.CampaignCode;
                    // The campaign dates and goal are only set when the donation has a campaign id
                    // and that campaign can be loaded. Otherwise those keys are absent, and the
                    // CSV shows them as empty.
                    if (d.DonationCampaignID.HasValue)
                    {
                        var campaign = DonationCampaign.App.Get(d.DonationCampaignID.Value);
                        if (campaign != null)
                        {
                            row["CampaignBeginDate"] = campaign.BeginDate;
                            row["CampaignEndDate"] = campaign.EndDate;
                            row["CampaignGoalAmount"] = string.Format("{0:C2}", campaign.GoalAmount);
                        }
                    }
                    row["FundTitle"] = d.FundTitle;
                    row["FundCode"] = d.FundCode;
                    row["PersonalizedNote"] = d.PersonalizedNote;
                    row["DonorsNote"] = d.DonorsNote;
                    row["InternalNote"] = d.Note;

                    // The raw value list is stored under "MetaDatas", and, when the donation has a
                    // group, the group's items are stored under "MetaDataGroupItems".
                    // ExportAsCSVString reads both to build the custom columns and their titles.
                    var mds = MetaDataValue.App.GetByParentID(d.DonationID).Cast<MetaDataValue>().ToList();
                    row["MetaDatas"] = mds;
                    if (d.MetaDataGroupID.HasValue)
                        row["MetaDataGroupItems"] = MetaDataGroupItem.App.GetByMetaDataGroupID(d.MetaDataGroupID.Value).Cast<MetaDataGroupItem>().ToList();
                    // Builds the "Custom Form Fields" cell as Key:Value pairs joined by ", ",
                    // leaving out empty values and removing newlines. For example, values sz=L and
                    // clr=(empty) give "sz:L".
                    row["MetaDataText"] = string.Join(", ", mds.Select(md => new { md.Key, Value = (MetaDataValue.App.GetDisplayValue(md) ?? "").Replace(Environment.NewLine, "") })
                        .Where(x => x.Value != "").Select(x => x.Key + ":" + x.Value));
                    ret[d.DonationID] = row;
                }
                return ret;
            }

            /// <summary>
            /// The members, with their default address that receives mail, of the donor profiles
            /// that GetListOfProfilesWithAddressesThatReceiveMailFor gives for this batch.
            /// </summary>
            public static List<DonorProfile.Full> GetListOfPersonsInProfilesWithAddressesThatReceiveMailFor(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
            {
                // Distinct is applied because a donor with several donations in the batch appears
                // once per donation in the profile list.
                var profileIDs = GetListOfProfilesWithAddressesThatReceiveMailFor(ThankYouID, DonationIDs, modifier)
                    .Select(x => x.DonorProfileID).Distinct().ToList();

                using (PlatformDataContext ctx = NewDataContext)
                {
                    return DonorProfile.App.PersonsInProfilesWithAddressesThatReceiveMail(ctx, profileIDs);
                }
            }
		}
		#endregion

		#region SystemFilters Class
		public class SystemFilters
		{
		}
		#endregion

		#region CascadingDelete Class
		/// <summary>
		/// Tied to ThankYou through the CascadingDelete attribute on the class, so it runs before a
		/// batch is deleted.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(
				object to_delete, bool Confirmed, DataContext ctx)
			{
				// Anything that is not a ThankYou passes with a successful result.
				var result = ValidationResultCollection.Success;

				var ty = to_delete as ThankYou;
				if (ty == null) return result;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
					String MessageFormat = "";

					// Each of the three checks counts the donations that point at this batch
					// through one link column. Any count above zero adds an exception result that
					// reports that count.
					var donation = Donation.App.GetByInitialThankYouID(ty.ThankYouID);
					if (donation != null && donation.TotalRecords > 0)
						result += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Donations are using this Thank Yous for Initial Thank You", donation.TotalRecords));

					var donation2 = Donation.App.GetByPledgeCompleteThankYouID(ty.ThankYouID);
					if (donation2 != null && donation2.TotalRecords > 0)
						result += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Donations are using this Thank Yous for Pledge Complete Thank You", donation2.TotalRecords));

					var donation3 = Donation.App.GetByYearEndThankYouID(ty.ThankYouID);
					if (donation3 != null && donation3.TotalRecords > 0)
						result += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Donations are using this Thank Yous for Year End Thank You", donation3.TotalRecords));

					if (!String.IsNullOrEmpty(MessageFormat) && result.WasSuccessful)
					{
						result.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
							Message = "Are you sure you want to delete this record?<br/><br/>" + MessageFormat
						});
					}

					// The transaction scope is completed only when no check failed; otherwise it
					// is disposed without Complete, and its work is rolled back.
					if (result.WasSuccessful)
						scope.Complete();

					return result;
                }
			}
		}
		#endregion

		#region Full Class
		/// <summary>
		/// Extended form of the batch that also carries computed values; both constructors that
		/// take arguments copy fields through ApplicationCommon.Apply.
		/// </summary>
		[XmlTypeAttribute("ThankYouFull", Namespace = "https://www.jalmevo.example/schemas/ThankYouFull")]
        public class Full : ThankYou, IExtend<ThankYou, Full>
		{
			#region Construction
            public Full()
			{
			}

			public Full(object obj) 
			{
                ApplicationCommon.Apply(this, obj);
			}

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
			#endregion
			
            /// <summary>
            /// Nullable, because the flag is only filled when the "Complete" selection is part of
            /// the query.
            /// </summary>
            public bool? Complete { get; set; }
        }
		#endregion

        /// <summary>
        /// Supplies the batch choices for pick fields, with each item showing the batch Title and
        /// carrying its ThankYouID as text.
        /// </summary>
        public class ThankYouPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var li = new List<PickListItem>();

                // Results are sorted by Title unless the modifier already sets a sort.
                var query_mod = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<ThankYou.Full> custom = null;
                bool successful = true;
                // A key that is not a ParameterDictionary is treated as an empty one, so no
                // filters are applied and all batches are listed.
                ParameterDictionary properties = key as ParameterDictionary ?? new ParameterDictionary();

                if (properties != null)
                {
                    if (properties.ContainsKey("ThankYouType"))
                    {
                        // The explicit string cast throws if the value stored under this key is
                        // not a string; the same holds for DonationType below.
                        query_mod.AddColumnFilter(new ColumnFilter("ThankYouType", "System.String", (String)properties["ThankYouType"]));
                    }
                    if (properties.ContainsKey("DonationType"))
                    {
                        query_mod.AddColumnFilter(new ColumnFilter("DonationType", "System.String", (String)properties["DonationType"]));
                    }
                }

                // A non-null ThankYouID is added as a search term rather than a column filter.
                if (properties != null && properties.ContainsKey("ThankYouID"))
                {
                    var id = properties["ThankYouID"];
                    if (id != null)
                        query_mod.AddSearch("ThankYouID", id.ToString());
                }

                if (successful)
                    custom = App.Search(query_mod);

                // When nothing matches, one placeholder item with the text "None to display" is
                // returned instead of an empty list.
                if (custom == null || custom.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display")
                    };
                }

                foreach (var fil in custom)
                    li.Add(new PickListItem(Convert.ToString(fil.Title), Convert.ToString(fil.ThankYouID)));

                return li;
            }
            /// <summary>
            /// The setter ignores any value, so the type is always ThankYou.
            /// </summary>
            public override Type OperatingOnType { get { return typeof (ThankYou); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.ThankYouView); } }
        }
	}
}
