/*
 * Emails truancy rule violations to the distribution lists of the alerts attached to each violated
 * rule. The alert type's properties return fixed values and ignore sets. SendAlerts works in two
 * passes. The first walks the violations, looks up the alerts per rule, and files each violation
 * into a map of distribution list to student to violations. The second builds one HTML email per
 * distribution list from that map and sends it. The sending account comes from the first alert
 * whose ComparisonData yields an EmailAccountID, and every email shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class TruancyRuleViolationAlert : SystemAlertBase
    {
        public override Guid SystemAlertID
        {
            get
            {
                return new Guid("94C3565E-1299-4685-9E98-47242D607A49");
            }
            set { }
        }

        public override string Title
        {
            get
            {
                return "Truancy Rule Violated";
            }
            set { }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                List<Type> o = new List<Type>();
                o.Add(typeof(Punishment));

                return o;
            }
            set { }
        }

        public override bool IsGeneralAlert
        {
            get
            {
                return false;
            }
            set { }
        }

        public static ValidationResultCollection SendAlerts(List<TruancyRuleViolation> violations)
        {
            // A null list sends nothing and reports Success.
            if (violations == null)
                return ValidationResultCollection.Success;

            // Violations are filed in student-name order, so each student's list fills in that
            // order.
            var sorted_by_student_name = violations.OrderBy(v => v.StudentTitle);
            // Keyed first by DistributionListID, then by StudentID, so a student hit by several
            // rules on the same list gets one section in that list's email.
            var map = new Dictionary<Guid, Dictionary<Guid, List<TruancyRuleViolation>>>();
            // Caches the alerts per TruancyRuleID so each rule's alerts are fetched once, even
            // when many violations share a rule; a null result is cached too.
            var rules = new Dictionary<Guid, PagedResult<Galsanex.Platform.Application.Alert.Full>>();
            Guid? emailaccountid = null;
            // The emails are linked to the distribution list record, so the class ID is
            // DistributionList's.
            int pscid = new DistributionList().GetSystemClassId();
            const string subject = "Truancy Violations Alert";
            // The header is built once, with the send time converted from UTC to client time, and
            // then copied as the start of each list's body.
            string body_format = string.Format("Truancy Violations Alert<br/>Sent on {0:g}<br/><br/><h2>Violations:</h2><br/>", Common.Lib.DateTimeHelper.ConvertUTCTimeToClientTime(DateTime.UtcNow));

            //group the violations by rule (require alerts to be sent)
            return ValidationResultCollection.WhileSuccessfulForEachInTx(sorted_by_student_name, (v) =>
                {
                    PagedResult<Galsanex.Platform.Application.Alert.Full> alerts = null;

                    if (!rules.ContainsKey(v.ViolatedRule.TruancyRuleID))
                    {
                        alerts = Galsanex.Platform.Application.Alert.App.GetByParentID(v.ViolatedRule.TruancyRuleID);
                        rules.Add(v.ViolatedRule.TruancyRuleID, alerts);
                    }
                    else
                        alerts = rules[v.ViolatedRule.TruancyRuleID];

                    if(alerts != null)
                    {
                        foreach(var l in alerts)
                        {
                            Dictionary<Guid, List<TruancyRuleViolation>> dist;

                            // Once an account has been found, later alerts' ComparisonData is not
                            // read, so one account sends all the emails.
                            if (!emailaccountid.HasValue && !string.IsNullOrEmpty(l.ComparisonData))
                            {
                                var ser = new FrameworkJavascriptSerializer();
                                var d = ser.Deserialize<ParameterDictionary>(l.ComparisonData);
                                emailaccountid = d.GetValueOr<Guid?>("EmailAccountID", null);
                            }

                            if (!map.ContainsKey(l.DistributionListID))
                                map[l.DistributionListID] = new Dictionary<Guid, List<TruancyRuleViolation>>();

                            dist = map[l.DistributionListID];

                            if (!dist.ContainsKey(v.StudentID))
                                dist[v.StudentID] = new List<TruancyRuleViolation>();

                            dist[v.StudentID].Add(v);
                        }
                    }

                    return ValidationResultCollection.Success;
                },

                //then once we've finished that
                () =>
            {
                // Second pass: one email per distribution list that received at least one
                // violation.
                return ValidationResultCollection.WhileSuccessfulForEach(map.Keys, (distrib_id) =>
                {
                    int new_violations_waiting = 0;
                    string body_fmt = body_format;
                    var studentmap = map[distrib_id];

                    if (studentmap.Count > 0)
                    {
                        var sb = new StringBuilder();
                        foreach (var sid in studentmap.Keys)
                        {
                            var violationList = studentmap[sid];
                            if (violationList.Count > 0)
                            {
                                bool first = true;

                                // Ordering by the bool puts rules without an auto-created
                                // punishment (false) first, so waiting violations lead each
                                // student's section.
                                foreach (var v in violationList.OrderBy(x => x.ViolatedRule.AutoCreatePunishment))
                                {
                                    // The student's name is written once, above their first
                                    // violation.
                                    if (first)
                                    {
                                        first = false;
                                        sb.AppendFormat("<b>{0}</b><br/>\r\n", v.StudentTitle);
                                    }
                                    sb.AppendFormat("{0}&nbsp;&nbsp;<i>{1}</i>&nbsp;&nbsp;({2})<br/><ol>", v.ViolatedRule.AutoCreatePunishment ? "<span style=\"color:Green\">Punishment Created:</span>" : "<span style=\"color:Red; font-weight:bold\">Rule Violation Waiting:</span>", v.ViolatedRule.Title, v.ViolatedRule.PunishmentTypeTitle);

                                    if (!v.ViolatedRule.AutoCreatePunishment)
                                        new_violations_waiting++;

                                    // Each attendance record shows its date and its arrival
                                    // status, falling back to the departure status when the
                                    // arrival title is empty.
                                    foreach (var q in v.ViolatedOn)
                                    {
                                        sb.AppendLine(string.Format("<li>{0:d}: {1}</li>", q.AttendedOn, !string.IsNullOrEmpty(q.ArrivalStatusTitle) ? q.ArrivalStatusTitle + " (arrival)" : q.DepartureStatusTitle + " (departure)"));
                                    }

                                    sb.AppendLine("</ol><br/><br/>");
                                }
                            }
                        }

                        // Example: 3 waiting violations give "There are 3 waiting Truancy
                        // Violations!" and 1 gives "There are 1 waiting Truancy Violation!", while
                        // 0 adds no banner.
                        if (new_violations_waiting > 0)
                        {
                            body_fmt += string.Format("<h1 style=\"Color:Red\">There are {0} waiting Truancy Violation{1}!</h1><br/>", new_violations_waiting, new_violations_waiting > 1 ? "s" : "");
                        }

                        var body_add = sb.ToString();
                        // If no student had any violations the body stays empty and nothing is
                        // sent for that list.
                        if (!string.IsNullOrEmpty(body_add))
                        {
                            body_fmt = body_fmt + body_add;

                            // The distribution list ID is passed both as the recipients and as the
                            // linked record, matching the class ID taken from DistributionList.
                            return Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, body_fmt, emailaccountid.Value, distrib_id, distrib_id, pscid);
                        }
                    }

                    return ValidationResultCollection.Success;
                });
            });
        }
    }
}
