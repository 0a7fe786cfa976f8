using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ThankYou
    {
        public partial class App : GalsanexCrudApplicationLogic<ThankYou, tw_ThankYou, Full, System.Guid, App>
        {
            /// <summary>
            /// The export rows of the batch, by donation: the donation, its donor's name, mailing
            /// address, email and phone, its appeal, campaign and fund, and its custom form values
            /// (MetaDatas with their group's items), for the donors that receive mail.
            /// </summary>
            public static Dictionary<Guid, ParameterDictionary> GetExportData(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
            {
                var ret = new Dictionary<Guid, ParameterDictionary>();
                foreach (var dp in GetListOfProfilesWithAddressesThatReceiveMailFor(ThankYouID, DonationIDs, modifier))
                {
                    var d = Donation.App.GetFull(dp.DonationID.Value);
                    if (d == null || ret.ContainsKey(d.DonationID))
                        continue;
                    var a = dp.ActualAddress ?? new Address();
                    var row = new ParameterDictionary();
                    row["DonationType"] = d.DonationType;
                    row["DonatedOn"] = d.DonatedOn;
                    row["GivingName"] = d.GivingName;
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

                    var mds = MetaDataValue.App.GetByParentID(d.DonationID).Cast<MetaDataValue>().ToList();
                    row["MetaDatas"] = mds;
                    if (d.MetaDataGroupID.HasValue)
                        row["MetaDataGroupItems"] = MetaDataGroupItem.App.GetByMetaDataGroupID(d.MetaDataGroupID.Value).Cast<MetaDataGroupItem>().ToList();
                    row["MetaDataText"] = string.Join(", ", mds.Select(md => new { md.Key, Value = (MetaDataValue.App.GetDisplayValue(md) ?? "").Replace(Environment.NewLine, "") })
                        .Where(x => x.Value != "").Select(x => x.Key + ":" + x.Value));
                    ret[d.DonationID] = row;
                }
                return ret;
            }
        }
    }
}
