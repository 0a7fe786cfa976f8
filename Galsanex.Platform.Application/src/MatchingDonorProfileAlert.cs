/*
 * Emails configured recipients when an online donation matches one or more existing donor
 * profiles. GetNew builds an email Alert attached to a donation and stamped with this class's
 * system alert ID. SendAlerts returns Success at once when there are no matches, throws when the
 * donation is missing, and loads every general alert registered for this type. For each alert it
 * requires a sending account in ComparisonData and sends an HTML body with the donation details
 * and up to ten matching profiles. The overrides fix the ID, title and target types and mark the
 * alert as general.
 */
using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// General alert definition: its instances are found by type, not by a parent record.
    /// </summary>
    public class MatchingDonorProfileAlert : SystemAlertBase
    {
        /// <summary>
        /// Attaches the new alert to the donation through the donation's system class ID. An
        /// instance of this class is created only to read its fixed SystemAlertID.
        /// </summary>
        public static Alert GetNew(Guid DonationID)
        {
            Alert newAlert = Alert.App.New(DonationID, new Donation().GetSystemClassId());
            newAlert.OutputType = _EMAIL_OUTPUT_TYPE;
            newAlert.SystemAlertID = new MatchingDonorProfileAlert().SystemAlertID;
            return newAlert;
        }

        /// <summary>
        /// The list of matching profiles comes from the caller, and its order decides which ten are
        /// shown.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid DonationID, List<DonorProfile.Full> MatchingDonorProfiles)
        {
            // validation array to return
            ValidationResultCollection result = ValidationResultCollection.Success;
            // nothing to report without matching profiles
            if (MatchingDonorProfiles == null || MatchingDonorProfiles.Count == 0) return result;

            // get the donation
            Donation.Full donation = Donation.App.GetFull(DonationID);
            // make sure we dont have a problem
            if (donation == null) throw new Exception("The donation indicated does not exist!  " + DonationID.ToString());

            // get the alert for this purpose
            var alerts = Alert.App.GetGeneralFor(typeof(MatchingDonorProfileAlert));

            // One subject is shared by every alert sent below.
            string subject = string.Format("Potential Donor Match: {0}", donation.GivingName);

            // Parses each alert's ComparisonData JSON into a ParameterDictionary.
            FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

            // loop through alerts
            foreach (Alert.Full alert in alerts)
            {
                // get the body
                string body = "An online donation has been made by someone that matches a person in at least one existing donor profile. The information below :<br/>";

                // see if we need to perform the call to build the message body
                bool sendData = false;
                // Each alert must name its own sending account; a missing one throws and stops any
                // remaining alerts.
                Guid? fromEmailSendingAccountID = null;
                // now check that we have the comparison data to use
                if (!String.IsNullOrEmpty(alert.ComparisonData))
                {
                    // Absent keys fall back to false and null.
                    ParameterDictionary dictionary = (ParameterDictionary)serializer.Deserialize(alert.ComparisonData, typeof(ParameterDictionary));
                    sendData = dictionary.GetValueOr<bool>("SendData", false);
                    fromEmailSendingAccountID = dictionary.GetValueOr<Guid?>("EmailAccountID", null);
                }
                // check for something to use
                if (fromEmailSendingAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID.ToString());

                // make a nice data display of the data to the alert's body
                System.Text.StringBuilder bodyAdd = new System.Text.StringBuilder(body);
                bodyAdd.Append("<br/><br/>");
                // The g format gives short date plus short time in the current culture.
                bodyAdd.AppendFormat("Donation Date: {0:g}<br/>", donation.DonatedOn);
                bodyAdd.AppendFormat("Amount: {0:C2}<br/>", donation.Amount);
                bodyAdd.AppendFormat("Type: {0}<br/>", donation.DonationType);
                // Giving names and profile fields are HTML-encoded because they are user-entered
                // text placed in an HTML body.
                bodyAdd.AppendFormat("Giving Name: {0}<br/>", HtmlText(donation.GivingName));
                bodyAdd.AppendFormat("Donation Template: {0}<br/>", string.IsNullOrEmpty(donation.DonationTemplateTitle) ? "none" : donation.DonationTemplateTitle);
                // "none" is chosen from the ID being null, not from the title being empty.
                bodyAdd.AppendFormat("Campaign: {0}<br/>", donation.DonationCampaignID == null ? "none" : donation.DonationCampaignTitle);
                bodyAdd.AppendFormat("Fund: {0}<br/>", donation.FundID == null ? "none" : donation.FundTitle);
                bodyAdd.AppendFormat("Appeal: {0}<br/>", donation.DonationAppealID == null ? "none" : donation.DonationAppealTitle);
                bodyAdd.Append("Matching Donor Profiles:<br/>");
                // The flag is set at ten or more, the same size as the cap below. Example: 12
                // profiles gives ten lines plus the trailing note.
                bool moreThan10 = MatchingDonorProfiles.Count >= 10;
                // Profiles are taken in list order, so the caller's ordering decides which ten
                // appear.
                foreach (DonorProfile.Full profile in MatchingDonorProfiles.Take(10))
                {
                    bodyAdd.AppendFormat("     {0} ({1} {2})<br/>", HtmlText(profile.ActualGivingName), HtmlText(profile.ActualAddressTitle), HtmlText(profile.ActualEmailAddressTitle));
                }
                if (moreThan10)
                {
                    bodyAdd.Append("..and possibly more (Only showing top 10).<br/>");
                }
                body = bodyAdd.ToString();

                // send the alert
                result += Alert.App.SendEmailAlert(subject, body, fromEmailSendingAccountID.Value, alert.DistributionListID, donation.DonationID, donation.GetSystemClassId());

            }

            // return the value back to us
            return result;
        }

        /// <summary>
        /// Convert.ToString turns a null into an empty string, which HtmlEncode leaves empty.
        /// </summary>
        private static string HtmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Renders the donation data to a nicer string for email.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static string MakeNiceDataDisplayForEmail(List<MetaDataGroupItem.Full> data)
        {
            // A null or empty list yields the fallback sentence. Otherwise there is a heading plus
            // one div per item, e.g. two items give a heading and two lines.
            string result = "There was no donation data to display.";
            if (data != null && data.Count > 0)
            {
                result = "<h3>Donation Data:</h3>\r\n";
                foreach (var datum in data)
                {
                    result += string.Format("<div><b>{0}</b>: {1}</div>\r\n", datum.Title, datum.Value);
                }
            }
            return result;
        }

        #region Abstract Overrides to setup this system alert

        /// <summary>
        /// The getters return fixed values and the setters discard input.
        /// </summary>
        public override Guid SystemAlertID
        {
            get { return new Guid("65772FA5-59AD-48B6-891F-77FDDA2954A7"); }
            set { }
        }

        public override string Title
        {
            get { return "Donation with Matching Donor Profile Submitted"; }
            set { }
        }

        public override List<Type> OperatingOnTypes
        {
            // Alerts of this type are configured against donations and donor profiles.
            get { return new List<Type> { typeof(Donation), typeof(DonorProfile) }; }
            set { }
        }

        /// <summary>
        /// True means SendAlerts finds these alerts with GetGeneralFor by type.
        /// </summary>
        public override bool IsGeneralAlert
        {
            get { return true; }
            set { }
        }

        #endregion
    }
}
