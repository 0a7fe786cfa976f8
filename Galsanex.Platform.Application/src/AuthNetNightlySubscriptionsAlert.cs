using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AuthNetNightlySubscriptionsAlert : SystemAlertBase
    {
        public static ValidationResultCollection SendAlerts(string Subject, string Body, int issues)
        {
            // validation array to return
            ValidationResultCollection result = ValidationResultCollection.Success;
            // get the alert for this purpose
            var alerts = Alert.App.GetGeneralFor(typeof(AuthNetNightlySubscriptionsAlert));
            // setup serializer for comparing data
            FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

            // loop through alerts
            foreach (Alert.Full alert in alerts)
            {
                // see if we need to perform the call to build the message body
                Guid? fromEmailSendingAccountID = null;
                // now check that we have the comparison data to use
                if (!String.IsNullOrEmpty(alert.ComparisonData))
                {
                    ParameterDictionary dictionary = (ParameterDictionary)serializer.Deserialize(alert.ComparisonData, typeof(ParameterDictionary));
                    fromEmailSendingAccountID = dictionary.GetValueOr<Guid?>("EmailAccountID", null);
                }
                // check for something to use
                if (fromEmailSendingAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID.ToString());

                // see if we have issues to send
                if (issues > 0)
                {
                    // add the support address as BCC
                    result += Alert.App.SendEmailAlertWithBCC(Subject, Body, fromEmailSendingAccountID.Value, alert.DistributionListID, alert.DistributionListID, new DistributionList().GetSystemClassId(), "support@vendor.example");
                }
                else
                {
                    // if the toggle is true, send the email alert
                    if (!ClientSettingBase<bool, ClientSettings.AuthNetAlertOnErrorOnly>.GetValue())
                        result += Alert.App.SendEmailAlertWithBCC(Subject, Body, fromEmailSendingAccountID.Value, alert.DistributionListID, alert.DistributionListID, new DistributionList().GetSystemClassId(), "support@vendor.example");
                }
            }
            // return the value back to us
            return result;
        }

        #region Abstract Overrides to setup this system alert

        public override Guid SystemAlertID
        {
            get { return new Guid("5029F9A7-8F53-4EC2-A7AC-547D02800731"); }
            set { }
        }

        public override string Title
        {
            get { return "AuthNet Nightly Reconcile Email"; }
            set { }
        }

        public override List<Type> OperatingOnTypes
        {
            get { return new List<Type> { typeof(Donation), typeof(DonationRecurTemplate) }; }
            set { }
        }

        public override bool IsGeneralAlert
        {
            get { return true; }
            set { }
        }

        #endregion
    }
}
