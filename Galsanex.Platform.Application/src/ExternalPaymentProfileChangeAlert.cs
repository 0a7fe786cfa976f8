/*
 * Emails every general alert of this type when a user's external payment profile changes in the
 * portal. The profile is loaded in full and written into a plain-text summary of owner, nickname,
 * identifier, type and sub-type, followed by sections for the previous and new log entries when
 * their ids are given. The same subject and body go to every alert, each sent from the account
 * named in that alert's ComparisonData, and the message is tied to the person who owns the
 * profile.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class ExternalPaymentProfileChangeAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("BFD3DAD0-FDCF-4A0F-934C-F8151A83942B"); set { } }
        public override string Title { get => "User Payment Profile Changed in Portal"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type> { typeof(ExternalPaymentProfile) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }


        public static ValidationResultCollection SendAlerts(Guid ExternalPaymentProfileID, Guid? OldExternalPaymentProfileLogID, Guid? NewExternalPaymentProfileLogID)
        {
            var result = ValidationResultCollection.Success;
            var alerts = Alert.App.GetGeneralFor(typeof(ExternalPaymentProfileChangeAlert));
            // With no alerts configured, no profile or log is read and Success is returned.
            if (alerts != null && alerts.Count > 0)
            {
                ExternalPaymentProfile.Full eppFull = ExternalPaymentProfile.App.GetFull(ExternalPaymentProfileID);
                // The subject repeats the opening line of the body.
                string subject = string.Format("A Payment Profile for {0} {1} has been updated:", eppFull.PersonFirstname, eppFull.PersonLastname);

                var eppSB = new StringBuilder();
                eppSB.AppendFormat("A Payment Profile for {0} {1} has been updated:", eppFull.PersonFirstname, eppFull.PersonLastname);
                // AppendLine ends each line with Environment.NewLine; no HTML markup is added, so
                // the body's layout comes from plain line breaks.
                eppSB.AppendLine(string.Format("User Nickname: {0}", eppFull.Nickname));
                eppSB.AppendLine(string.Format("Last 4: {0}", eppFull.QuickIdentifier));
                eppSB.AppendLine(string.Format("Type: {0}", eppFull.TypeOfPayment));
                eppSB.AppendLine(string.Format("Sub-Type: {0}", eppFull.SubType));

                // Either log section is optional: with both ids null the body holds only the
                // profile details, and with both set the previous log comes before the new one.
                if (OldExternalPaymentProfileLogID.HasValue)
                {
                    ExternalPaymentProfileLog.Full epplFull = ExternalPaymentProfileLog.App.GetFull(OldExternalPaymentProfileLogID.Value);
                    eppSB.AppendLine("Previous Profile Log:");
                    eppSB.AppendLine(string.Format("Status: {0}", epplFull.Status));
                    // {0:d} keeps only the short date of the log time after the client-timezone
                    // shift, so the time of day is not shown.
                    eppSB.AppendLine(string.Format("Log Datetime: {0:d}", epplFull.LogDateTime.NormalizeToClientTimezone()));
                    eppSB.AppendLine(string.Format("Notes: {0}", epplFull.Notes));
                }
                if (NewExternalPaymentProfileLogID.HasValue)
                {
                    ExternalPaymentProfileLog.Full epplFull = ExternalPaymentProfileLog.App.GetFull(NewExternalPaymentProfileLogID.Value);
                    eppSB.AppendLine("New Profile Log:");
                    eppSB.AppendLine(string.Format("Status: {0}", epplFull.Status));
                    eppSB.AppendLine(string.Format("Log Datetime: {0:d}", epplFull.LogDateTime.NormalizeToClientTimezone()));
                    eppSB.AppendLine(string.Format("Notes: {0}", epplFull.Notes));
                }
                var ser = new FrameworkJavascriptSerializer();

                foreach (var a in alerts)
                {
                    Guid? EmailAccountID = null;
                    if (!String.IsNullOrEmpty(a.ComparisonData))
                    {
                        ParameterDictionary tempParams = ser.Deserialize<ParameterDictionary>(a.ComparisonData);
                        EmailAccountID = tempParams.GetValueOr<Guid?>("EmailAccountID", null);
                    }

                    // The first alert lacking an EmailAccountID throws, so alerts after it receive
                    // nothing.
                    if (!EmailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                    // The person id and the Person class id link the email to the profile owner
                    // rather than to the profile itself.
                    result += Alert.App.SendEmailAlert(subject, eppSB.ToString(), EmailAccountID.Value, a.DistributionListID, eppFull.PersonID, new Person().GetSystemClassId());
                }
            }
            return result;
        }
    }
}
