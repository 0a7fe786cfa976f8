/*
 * Builds a donation report grouped by tag, where each returned item holds a tag's name and one row
 * per donation made through a donor profile linked to a person carrying that tag. Run turns the
 * parameters into a set of tag IDs and a date range. It then builds one query over tags, tagged
 * persons, their donations, campaigns, payments and payment schedules, and flattens the results
 * into DonationPerson rows. Tags whose people have no matching donations are left out of the
 * result.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
#endregion

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations {
  /// <summary>
   /// Paging and Sorting will not be needed. They just need to pass in a tag or Tag Group and they get back the values.
   /// We will not do group breakdowns here. 
  /// </summary>
  public class ByTagQuery : GalsanexReportDatasourceBase<ByAppRoleQuery.Parameters, ByTagQuery> {

    /// <summary>
    /// Accepts any parameters; no checks are made before Run.
    /// </summary>
    public override ValidationResultCollection ValidateParameters(ByAppRoleQuery.Parameters Parameters) {
      return ValidationResultCollection.Success;
    }

    public  override List<ByTagQuery> Run(ByAppRoleQuery.Parameters parameters) {
      // The filter starts with tagids null, meaning no tag restriction. Because anonymous-type
      // properties are read-only, the whole object is rebuilt below to set tag IDs.
      var filter = new {
        begindate = parameters.BeginDate.ToProperString(),
        enddate = parameters.EndDate.ToProperString(),
        tagids = (List<Guid>)null
      };
      Guid? tagID = parameters.TagID;
      Guid? tagGroupID = parameters.TagGroupID;
      // ChooseTagType decides which ID is kept when both are set. With any other value both stay,
      // and the tag group takes precedence in the branch below.
      if (parameters.ChooseTagType == "BYTAG") tagGroupID = null; else if (parameters.ChooseTagType == "BYTAGGROUP") tagID = null;

      // If the group lookup returns null, or neither ID is set, tagids stays null and every tag is
      // reported.
      if (tagGroupID != null) {
        var tagGroupTags = TagGroupJoinTag.App.GetByTagGroupID((Guid)tagGroupID, null);
        if (tagGroupTags != null) filter = new {
          begindate = filter.begindate,
          enddate = filter.enddate,
          tagids = tagGroupTags.Select(x => x.TagID).ToList()
        };
      } else if (tagID != null) filter = new {
        begindate = filter.begindate,
        enddate = filter.enddate,
        tagids = new List<Guid>() { (Guid)tagID }
      };
      using (var ctx = new PlatformDataContext(new Term().GetConnectionString())) {
        // A null begin date turns off both date filters; otherwise dates must fall between
        // begin and end, both days included. AmountPaid sums all payments on the invoice
        // regardless of date, while DueBetweenDates sums only schedules due in the range.
        var query = ctx.tw_Tags.Select(t => new {
          Tag = t,
          Persons = ctx.tw_TagJoins.Join(
            ctx.tw_Persons
            , tj => tj.ParentID
            , p => p.PersonID
            , (tj, p) => new { tj = tj, p = p }
          ).Where(tagPerson => tagPerson.tj.TagID == t.TagID).Select(tagPerson => new {
            Person = tagPerson.p, Donations = ctx.tw_Donations.GroupJoin(
                                    ctx.tw_DonationCampaigns, d => d.DonationCampaignID, cp => cp.DonationCampaignID, (d, campaign) => new { d = d, campaign = campaign }).Where(dc => ctx.tw_DonorProfileJoins.Where(dpj => dpj.ParentID == tagPerson.p.PersonID && dpj.DonorProfileID == dc.d.DonorProfileID).Count() > 0 && (filter.begindate == null || filter.begindate.CompareTo(dc.d.DonatedOn) <= 0 && filter.enddate.CompareTo(dc.d.DonatedOn) >= 0)).OrderBy(dc => dc.d.DonatedOn).Select(dc => new {
            Donation = dc.d, DonorProfileTitle = dc.d.tw_DonorProfile.GivingNameOverride != null && dc.d.tw_DonorProfile.GivingNameOverride != "" ? dc.d.tw_DonorProfile.GivingNameOverride : dc.d.tw_DonorProfile.CalculatedGivingName,
            AmountPaid = (decimal?)ctx.tw_PaymentAppliedToInvoices.Where(pai => pai.InvoiceID == dc.d.InvoiceID).Select(pai => (decimal?)pai.Amount).Sum(),
            DueBetweenDates = (decimal?)ctx.tw_PaymentSchedules.Where(ps2 => ps2.InvoiceID == (Guid?)dc.d.InvoiceID && (filter.begindate == null || filter.begindate.CompareTo(ps2.PaymentDueDate) <= 0 && filter.enddate.CompareTo(ps2.PaymentDueDate) >= 0)).Select(ps2 => (decimal?)ps2.AmountDue).Sum(),
            CampaignTitle = dc.campaign.FirstOrDefault().Title
          }).ToList()
        }).ToList()
        });

        // This narrows the already projected query to the chosen tags before the foreach below
        // runs it.
        if (filter.tagids != null) query = query.Where(x => filter.tagids.Contains(x.Tag.TagID));

        var ret = new List<ByTagQuery>();

        // Each tag yields one result item holding its name and the flattened donation rows of its
        // people.
        foreach (var t in query) {
          var q = new ByTagQuery();
          q.TagName = t.Tag.Name;
          q.People = new List<DonationPerson>();
          if (t.Persons != null) {
            foreach (var p in t.Persons) {
              // People with no donations in the date range add no rows.
              if (p.Donations == null || p.Donations.Count == 0) {
                continue;
              } else {
                foreach (var d in p.Donations) {
                  var dp = new DonationPerson();
                  // The person title is the first and last name joined by one space.
                  dp.PersonTitle = string.Format("{0} {1}", p.Person.Firstname, p.Person.Lastname);
                  dp.DonationType = d.Donation.DonationType;
                  dp.DonationAmount = d.Donation.Amount;
                  dp.DonatedOnDate = d.Donation.DonatedOn.ToDateTimeNullable();

                  dp.DonorProfileTitle = d.DonorProfileTitle;

                  //get and compute amount paid
                  dp.AmountPaid = (d.AmountPaid ?? 0);
                  dp.CampaignTitle = d.CampaignTitle;
                  dp.DueDuringDates = (d.DueBetweenDates ?? 0);

                  dp.AmountPaid = (d.AmountPaid ?? 0);
                  // The null fallback covers the whole difference, so an amount of 100 with 40
                  // paid gives 60, and a null difference gives 0.
                  dp.Balance = (dp.DonationAmount - dp.AmountPaid ?? 0);
                  dp.DonatedOnDate = d.Donation.DonatedOn.ToDateTimeNullable();
                  q.People.Add(dp);

                }
              }
            }

          }

          // Tags that produced no rows are dropped, so the result can be empty even when tags
          // match.
          if (q.People.Count > 0) ret.Add(q);
        }

        return ret;

      }

    }


    /// <summary>
    /// Name of the tag this result item covers.
    /// </summary>
    public string TagName
    {
      get;
      set;
    }

    /// <summary>
    /// One row per donation, ordered by donation date within each person.
    /// </summary>
    public List<DonationPerson> People
    {
      get;
      set;
    }
  }
}
