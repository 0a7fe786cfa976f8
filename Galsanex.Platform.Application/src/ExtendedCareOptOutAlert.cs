/*
 * Notifies every general alert of this type that a participant was opted out of one occurrence of
 * an extended care session. Signup, participant, session and occurrence records are read only once
 * and formatted into a single HTML sentence, and the same subject and body go to each alert's
 * distribution list. Each alert's ComparisonData must carry an EmailAccountID; the first alert
 * without one throws and ends the run.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public class ExtendedCareOptOutAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("A5AAA353-7DA0-4433-BD87-053BF9D95AA2");  set { } }
        public override string Title { get => "Extended Care Opt Out Notification"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type> { typeof(ExtendedCareSignup)}; set { } }
        public override bool IsGeneralAlert { get => true; set { } }

        public static ValidationResultCollection SendAlerts(Guid ExtendedCareSignupID)
        {
            var result = ValidationResultCollection.Success;
            var alerts = Alert.App.GetGeneralFor(typeof(ExtendedCareOptOutAlert));
            // Without any configured alert the method returns Success before touching the data
            // layer.
            if (alerts != null && alerts.Count > 0)
            {
                // The signup is used without a null check, so the id must refer to an existing
                // signup.
                ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);
                ExtendedCareParticipant.Full part = ExtendedCareParticipant.App.GetFull(signup.ExtendedCareParticipantID);
                ExtendedCareSession session = ExtendedCareSession.App.Get(signup.ExtendedCareSessionID);
                Occurrence occ = Occurrence.App.Get(signup.OccurrenceID);

                string subject = "Opt Out of Extended Care Occurrence";
                // The occurrence start is shown in the current culture's long date pattern after
                // the client-timezone shift; all text values are HTML-encoded.
                string html = string.Format("{0} {1} was opted out of {2} ocurring on {3:D}.", WebUtility.HtmlEncode(part.Firstname), WebUtility.HtmlEncode(part.Lastname), WebUtility.HtmlEncode(session.Title), occ.BeginDateTime.NormalizeToClientTimezone());

                var ser = new FrameworkJavascriptSerializer();
                foreach (var a in alerts)
                {
                    Guid? EmailAccountID = null;
                    if (!String.IsNullOrEmpty(a.ComparisonData))
                    {
                        ParameterDictionary tempParams = ser.Deserialize<ParameterDictionary>(a.ComparisonData);
                        EmailAccountID = tempParams.GetValueOr<Guid?>("EmailAccountID", null);
                    }

                    if (!EmailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                    // Each send result is added to the running collection, and the email is tied
                    // to the signup record.
                    result += Alert.App.SendEmailAlert(subject, html, EmailAccountID.Value, a.DistributionListID, ExtendedCareSignupID, new ExtendedCareSignup().GetSystemClassId());
                }
            }
            return result;
        }

    }

}
