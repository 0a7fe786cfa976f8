/*
 * Builds and sends HTML email alerts when a recurring gift template is changed or canceled. Both
 * public methods load the template by ID and fetch the general alerts registered for this alert
 * type. For each alert they read its JSON ComparisonData to find the sending email account, then
 * pass the subject, body, distribution list and template ID to Alert.App.SendEmailAlert. The
 * change path writes a detailed body, while the cancel path sends a single sentence. Results from
 * each send are merged into one ValidationResultCollection for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class RecurringGiftTemplateChangeAlert : SystemAlertBase
    {
        /// <summary>
        /// Returns the merged send results. If an alert's ComparisonData lacks EmailAccountID, the
        /// method throws and the loop stops, so earlier alerts in the list have already been sent
        /// and later ones are not.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid DonationRecurTemplateID)
        {
            ValidationResultCollection errors = ValidationResultCollection.Success;

            //Add JSON serializer so that we can convert our alert's data to a dictionary
            FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

            //Grab the donation based on the ID passed
            DonationRecurTemplate.Full donation = DonationRecurTemplate.App.GetFull(DonationRecurTemplateID);

            //Collect the alert(s) so that we know what people need notified
            List<Alert.Full> alerts = Alert.App.GetGeneralFor(typeof(RecurringGiftTemplateChangeAlert));

            // With no registered alerts the loop is skipped and Success comes back unchanged.
            foreach (Alert.Full a in alerts)
            {
                //Other information in the message for client time
                DateTime ClientDateTimeNow = ClientSettings.ClientSettingsHelper.ClientNow();

                //Form our subject, title and message
                string subject = String.Format("Recurring Gift Change Submitted @ {0:g}", ClientDateTimeNow);
                // Names are HTML-encoded because the body is assembled as HTML with br tags. title
                // is later overwritten with the whole body and sent as the message, not as a
                // heading.
                string title = String.Format("The Recurring Gift from {0} has been changed. Please consult the donation for more information.", WebUtility.HtmlEncode(donation.GivingName));
                StringBuilder o = new StringBuilder(title);
                o.Append("<br/><br/>");

                o.AppendFormat("Giving Name: {0}<br/>", WebUtility.HtmlEncode(donation.GivingName));
                o.AppendFormat("Amount: {0:C2}<br/>",donation.Amount);
                // This is the client-local time at which the alert is built, read once per alert,
                // not a date stored on the template.
                o.AppendFormat("Donated On: {0:g}<br/>", ClientDateTimeNow);
                o.AppendFormat("Next date of donation: {0}<br/>",donation.CalculatedNextRecurDate);

                if (donation.DaysOfMonth != null)
                    o.AppendFormat("Donation occurs on these days of the month: {0}<br/>", donation.DaysOfMonth);

                // When the donor profile gives no email record, or an empty address, the body
                // shows "none".
                var emailAddr = DonorProfile.App.GetActualEmailAddress(donation.DonorProfileID);

                var emailText = emailAddr == null ? null : emailAddr.Email;

                o.AppendFormat("Email Address: {0}<br/>", string.IsNullOrEmpty(emailText) ? "none" : WebUtility.HtmlEncode(emailText));

                if (!string.IsNullOrEmpty(donation.InMemoryOf))
                    o.AppendFormat("In Memory Of: {0}<br/>", WebUtility.HtmlEncode(donation.InMemoryOf));

                if (!string.IsNullOrEmpty(donation.InHonorOf))
                    o.AppendFormat("In Honor Of: {0}<br/>", WebUtility.HtmlEncode(donation.InHonorOf));
                                
                title = o.ToString();

                //Email Account
                Guid? EmailAccountID = null;
                // ComparisonData holds per-alert settings as JSON. When it is empty or has no
                // EmailAccountID key, EmailAccountID stays null and the check below throws.
                if (!string.IsNullOrEmpty(a.ComparisonData))
                {
                    ParameterDictionary alert_data = serializer.Deserialize<ParameterDictionary>(a.ComparisonData);
                    EmailAccountID = alert_data.GetValueOr("EmailAccountID", (Guid?)null);
                }
                if (EmailAccountID == null)
                    throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                Guid EmailAccountGuid = EmailAccountID ?? Guid.Empty;
                Guid distributionListGuid = a.DistributionListID;
                Guid objectId = DonationRecurTemplateID;
                // The alert's own parent class ID wins; when it is null, the DonationRecurTemplate
                // class ID is used, which matches objectId being a template ID.
                int classID = a.ParentSystemClassID ?? new DonationRecurTemplate().GetSystemClassId();

                // The += merges this send's validation results into the running collection.
                errors += Alert.App.SendEmailAlert(subject, title, EmailAccountGuid, distributionListGuid, objectId, classID);
            }

            return errors;
        }

        /// <summary>
        /// Notifies the same alert list as SendAlerts, since both query alerts registered under
        /// RecurringGiftTemplateChangeAlert. It loads the plain template rather than the Full one
        /// because only GivingName is read.
        /// </summary>
        public static ValidationResultCollection SendCancelAlerts(Guid DonationRecurTemplateID)
        {
            ValidationResultCollection errors = ValidationResultCollection.Success;

            //Add JSON serializer so that we can convert our alert's data to a dictionary
            FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

            //Grab the donation based on the ID passed
            DonationRecurTemplate donation = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

            //Collect the alert(s) so that we know what people need notified
            List<Alert.Full> alerts = Alert.App.GetGeneralFor(typeof(RecurringGiftTemplateChangeAlert));

            foreach (Alert.Full a in alerts)
            {
                //Other information in the message for client time
                DateTime ClientDateTimeNow = ClientSettings.ClientSettingsHelper.ClientNow();

                //Form our subject and title
                string subject = String.Format("Recurring Gift Cancelation Submitted @ {0:g}", ClientDateTimeNow);
                // The cancel email's body is just this sentence; no details block is appended.
                string title = String.Format("The Recurring Donation from {0} has been canceled.", WebUtility.HtmlEncode(donation.GivingName));
                                
                //Email Account
                Guid? EmailAccountID = null;
                if (!string.IsNullOrEmpty(a.ComparisonData))
                {
                    ParameterDictionary alert_data = serializer.Deserialize<ParameterDictionary>(a.ComparisonData);
                    EmailAccountID = alert_data.GetValueOr("EmailAccountID", (Guid?)null);
                }
                if (EmailAccountID == null)
                    throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                Guid EmailAccountGuid = EmailAccountID ?? Guid.Empty;
                Guid distributionListGuid = a.DistributionListID;
                Guid objectId = DonationRecurTemplateID;
                int classID = a.ParentSystemClassID ?? new DonationRecurTemplate().GetSystemClassId();

                errors += Alert.App.SendEmailAlert(subject, title, EmailAccountGuid, distributionListGuid, objectId, classID);
            }

            return errors;
        }

        #region Overrides

        /// <summary>
        /// Fixed identifier for this alert kind. The setter discards any assigned value, as do the
        /// setters of the other overrides.
        /// </summary>
        public override Guid SystemAlertID
        {
            get
            {
                return new Guid("0012a196-a698-4d9e-933c-faae83e243e7");
            }
            set { }
        }

        public override string Title
        {
            get
            {
                return "Recurring Gift Change Made By User in Portal";
            }
            set { }
        }

        /// <summary>
        /// A new one-item list holding Donation is built on every read, so edits a caller makes to
        /// it are not kept.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                List<Type> operationTypes = new List<Type>();
                operationTypes.Add(typeof(Donation));
                return operationTypes;
            }
            set { }
        }

        /// <summary>
        /// Returns true, marking this as a general alert. The two request-for-information alerts
        /// here return false and find their alerts by form ID instead.
        /// </summary>
        public override bool IsGeneralAlert
        {
            get
            {
                return true;
            }
            set { }
        }
        #endregion
    }
}
