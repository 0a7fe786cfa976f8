/*
 * Defines several system alert types. Each one's static send method looks up the general alerts
 * configured for that type, builds an HTML subject and body from the event data, and emails it
 * through Alert.App.SendEmailAlert once per configured alert. Each alert's ComparisonData is
 * deserialized as a ParameterDictionary to find the EmailAccountID to send from. A missing value
 * throws, so alerts later in the list are not sent. Results from every send are combined into one
 * ValidationResultCollection that starts as Success and is returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using GalsanexCrudApplication = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<
    Galsanex.Platform.Application.Person,
    Galsanex.Platform.Application.Data.tw_Person,
    Galsanex.Platform.Application.Person.Full,
    System.Guid,
    Galsanex.Platform.Application.Person.App>;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Summarizes upcoming payment schedules, grouped by due date and then by payment plan and
    /// profile, as one HTML body sent to each configured alert.
    /// </summary>
    public class UpcomingPaymentPlanAlert : SystemAlertBase
    {
        /// <summary>
        /// The getter builds the same constant ID on every read and the empty setter ignores
        /// assignments, so the alert's identity cannot be changed; the Title, OperatingOnTypes and
        /// IsGeneralAlert overrides in every type here follow the same pattern.
        /// </summary>
        public override Guid SystemAlertID { get => new Guid("2AF18AFD-3AA3-4A9B-9DFF-7E271A84C025"); set { } }
        public override string Title { get => "Upcoming Payment Plan Payment Alert"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(PaymentPlan) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }

        /// <summary>
        /// The schedules are grouped only when at least one alert exists; with no alerts
        /// configured, Success is returned unchanged.
        /// </summary>
        public static ValidationResultCollection SendAlerts(List<PaymentSchedule.Full> PaymentSchedules)
        {
            // Each send's result is added to this collection with the plus operator, so the caller
            // sees the combined outcome of all sends.
            var errors = ValidationResultCollection.Success;

            var alerts = Alert.App.GetGeneralFor(typeof(UpcomingPaymentPlanAlert));

            // A null or empty alert list skips all body building and sending.
            if (alerts != null && alerts.Count > 0)
            {
                var subject = $"Upcoming Automatic Payments";

                var sb = new StringBuilder();

                // organize by date
                foreach (var group in PaymentSchedules.GroupBy(g => g.PaymentDueDate).OrderBy(x => x.Key))
                {
                    // Outer groups are ordered by ascending PaymentDueDate, and each heading's
                    // Total sums AmountRemaining over every schedule due that date, zero rows
                    // included. Example: rows (D, plan A, profile P, 50), (D, A, P, 25) and (D, B,
                    // Q, 10) give one heading for D with Total 85.
                    var dateToRun = group.Key;
                    // total amount to upcoming
                    sb.AppendFormat("<h4>Payments Scheduled to run on {0}. Total: {1:C}</h4><ul>", dateToRun, group.Sum(x => x.AmountRemaining));
                    // Within a date, rows are grouped by the pair of plan ID and external profile
                    // ID, so one plan charged to two profiles yields two list items. Continuing
                    // the example, A/P shows 75 and B/Q shows 10.
                    foreach (var profData in group.GroupBy(g => new { PaymentPlanID = g.PaymentPlanID, PaymentProfileID = g.ExternalPaymentProfileID }))
                    {
                        // The first row of the group supplies the owner and plan titles shown for
                        // the whole group.
                        var profGroup = profData.First();
                        sb.AppendFormat("<li>{0} - {1} ({2:C})", WebUtility.HtmlEncode(Convert.ToString(profGroup.InvoiceOwnerTitle)), WebUtility.HtmlEncode(Convert.ToString(profGroup.PaymentPlanTitle)), profData.Sum(x => x.AmountRemaining));

                        foreach (var invoiceSchedule in profData)
                        {
                            // Each schedule gets its own nested list, so a schedule with
                            // AmountRemaining of zero or less leaves an empty nested list instead
                            // of an invoice line.
                            sb.Append("<ul>");

                            if (invoiceSchedule.AmountRemaining > 0)
                            {
                                sb.AppendFormat("<li>Invoice Number: {0} Amount to Run: {1:C}</li>", WebUtility.HtmlEncode(Convert.ToString(invoiceSchedule.InvoiceNumber)), invoiceSchedule.AmountRemaining);
                            }

                            sb.Append("</ul>");
                        }

                        sb.Append("</li>");
                    }
                    sb.Append("</ul>");
                }

                // One serializer is reused to read every alert's ComparisonData.
                var javascriptSerializer = new FrameworkJavascriptSerializer();

                foreach (var alert in alerts)
                {
                    // The EmailAccountID entry in ComparisonData chooses the account the email is
                    // sent from. Empty data or a missing key leaves this null, which throws below
                    // and stops the loop after any alerts already sent.
                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    // The body is identical for every alert. The distribution list ID is passed
                    // both as the recipient list and as the related record, with the
                    // DistributionList class ID.
                    errors += Alert.App.SendEmailAlert(subject, sb.ToString(), emailAccountID.Value, alert.DistributionListID, alert.DistributionListID, new DistributionList().GetSystemClassId());
                }
            }

            return errors;
        }
    }

    /// <summary>
    /// Notifies configured alerts that a volunteer signed up for an activity, and names who made
    /// the change when a user is logged in.
    /// </summary>
    public class VolunteerSignupAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("7081A7DD-85BC-4CE0-A7C7-C160E75F85A0"); set { } }
        public override string Title { get => "Volunteer Signup Occurs"; set { } }

        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(VolunteerSignup) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }



        /// <summary>
        /// The titles appear as given in the subject but HTML-encoded in the body.
        /// </summary>
        public static ValidationResultCollection SendSignupAlert(string ActivityTitle, string VolunteerTitle, Guid VolunteerSignupID)
        {
            var errors = ValidationResultCollection.Success;

            var alerts = Alert.App.GetGeneralFor(typeof(VolunteerSignupAlert));

            if (alerts != null && alerts.Count > 0)
            {
                // The timestamp is the current UTC time converted to the client time zone and
                // formatted with the short date and time pattern.
                var subject = $"Volunteer Signup occurred for {ActivityTitle} by {VolunteerTitle} on {Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow):g}";

                var javascriptSerializer = new FrameworkJavascriptSerializer();

                // The body opens with the encoded subject, so the same summary is readable inside
                // the message.
                var body = new StringBuilder(WebUtility.HtmlEncode(subject));
                body.Append("<br/><br/>");

                // With no logged-in user, the body holds only the subject line. Otherwise it adds
                // the user name and, when the user's PersonID resolves to a person, that person's
                // first and last name.
                var loggedInUser = User.App.GetLoggedIn();

                if (loggedInUser != null)
                {
                    body.AppendFormat("Changed by User: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(loggedInUser.UserName)));
                    var userPersonID = loggedInUser.PersonID;

                    var personForUser = GalsanexCrudApplication.Get(userPersonID);
                    if (personForUser != null) body.AppendFormat("Person tied to the User: {0} {1}<br/>", WebUtility.HtmlEncode(Convert.ToString(personForUser.Firstname)), WebUtility.HtmlEncode(Convert.ToString(personForUser.Lastname)));
                }

                var bodyHTML = body.ToString();

                // Rewrites any "Parent Title" text in the body to "Record Title" before sending.
                bodyHTML = bodyHTML.Replace("Parent Title", "Record Title");

                foreach (var alert in alerts)
                {

                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    // Here the related record is the signup itself, tagged with the
                    // VolunteerSignup class ID.
                    errors += Alert.App.SendEmailAlert(subject, bodyHTML, emailAccountID.Value, alert.DistributionListID, VolunteerSignupID, new VolunteerSignup().GetSystemClassId());

                }
            }
            return errors;
        }
    }

    /// <summary>
    /// Tells configured alerts that a payment was submitted through My Account for a given owner
    /// and amount.
    /// </summary>
    public class MyAccountPaymentSubmittedAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("421b4835-2496-4176-9e42-1bc34f7b6bd0"); set { } }
        public override string Title { get => "User Account Payment Submitted in Portal"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(Payment) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }

        public static ValidationResultCollection SendUpdateAlerts(Guid PersonID, string PaymentOwnerTitle, decimal Amount)
        {
            var errors = ValidationResultCollection.Success;

            var alerts = Alert.App.GetGeneralFor(typeof(MyAccountPaymentSubmittedAlert));

            if (alerts != null && alerts.Count > 0)
            {

                var javascriptSerializer = new FrameworkJavascriptSerializer();

                // The amount uses currency format with two decimals, so 12.5 shows as $12.50 under
                // an en-US culture; only the owner title is HTML-encoded.
                var body = string.Format("{0} submitted a payment through My Account for the amount {1:C2}", WebUtility.HtmlEncode(PaymentOwnerTitle), Amount);
             
                var subject = $"User Account Payment Submitted in Portal";

                foreach (var alert in alerts)
                {

                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    // Each email is linked to the paying person's record through the Person class
                    // ID.
                    errors += Alert.App.SendEmailAlert(subject, body, emailAccountID.Value, alert.DistributionListID, PersonID, new Person().GetSystemClassId());

                }
            }
            return errors;
        }
    }

    /// <summary>
    /// Alerts configured recipients when an emergency contact is added, changed or deleted in the
    /// portal, listing the contact's field values.
    /// </summary>
    public class ContactUpdateAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("E9212555-17EE-4938-AE46-6915B0D7DBB8"); set { } }

        public override string Title { get => "Contact Changed in Portal"; set { } }

        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(Contact) }; set { } }

        public override bool IsGeneralAlert { get => true; set { } }

        /// <summary>
        /// Creates an email alert bound to one contact record and stamped with this type's
        /// SystemAlertID.
        /// </summary>
        public static Alert GetNew(Guid ContactID)
        {
            var newAlert = Alert.App.New(ContactID, new Contact().GetSystemClassId());
            newAlert.OutputType = _EMAIL_OUTPUT_TYPE;
            newAlert.SystemAlertID = new ContactUpdateAlert().SystemAlertID;

            return newAlert;
        }

        /// <summary>
        /// IsInsert selects the wording "Added" or "Changed". OldContact and NewContact are
        /// compared field by field, and NewContact.ParentID is looked up both as a person and as an
        /// address, because the contact may belong to either.
        /// </summary>
        public static ValidationResultCollection SendAlerts(bool IsInsert, Contact OldContact, Contact NewContact)
        {
            var errors = ValidationResultCollection.Success;

            var alerts = Alert.App.GetGeneralFor(typeof(ContactUpdateAlert));

            if (alerts != null && alerts.Count > 0)
            {
                // Enrollment titles are joined with commas, or the text "not enrolled" is used
                // when none are found.
                var person = GalsanexCrudApplication.Get(NewContact.ParentID);
                var currentEnrollments = Enrollment.App.GetCurrentEnrollmentsForPersonsStudent(NewContact.ParentID);
                string currentEnrollmentsString = currentEnrollments != null && currentEnrollments.Count > 0 ? String.Join(", ", currentEnrollments.Select(x => $"{x.Title}")) : "not enrolled";

                var address = GalsanexCrudApplicationLogic<Address, Data.tw_Address, Address.Full, Guid, Address.App>.Get(NewContact.ParentID);

                //Build a field change list since we need to include it in the alert
                int changeCount = 0;
                // MakeComparison returns the HTML change list, with entries separated by line
                // breaks and each field label wrapped in bold, and reports through changeCount how
                // many of the listed fields differ. Only these named properties are compared.
                string changeList = TextHelper.MakeComparison(
                    out changeCount,
                    OldContact,
                    NewContact,
                    "<br/>",
                    x => $"<b>{x}</b>",
                    "FirstName",
                    "LastName",
                    "RelationType",
                    "HomePhoneNumber",
                    "CellPhoneNumber",
                    "WorkPhoneNumber",
                    "EmailAddress",
                    "AddressLine1",
                    "AddressLine2",
                    "City",
                    "Region",
                    "PostalCode",
                    "CountryCode",
                    "IsEmergency",
                    "CanPickup"
                    );

                if (changeCount == 0) return errors; //No actual changes made for some reason, so we exit before sending email alerts.

                // A person's full name is preferred; otherwise the parent is described by its
                // formatted single-line address.
                var parentTitle = person != null ? $"{person.Firstname} {person.Lastname}" : AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode);

                var subject = $"Emergency Contact {NewContact.FirstName} {NewContact.LastName} {(IsInsert ? "Added" : "Changed")} for {parentTitle} on {ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow):g}";

                var javascriptSerializer = new FrameworkJavascriptSerializer();
                var body = new StringBuilder();
                // The person name, enrollment text, address and user name are HTML-encoded here,
                // while the change list is appended exactly as MakeComparison built it.
                body.AppendFormat("An emergency contact {0} was made in Portal<br/>", (IsInsert) ? "addition" : "change");
                body.Append("<br/>");

                // The student section is used when a person exists; the address section appears
                // only when no person was found.
                if(person != null)
                {
                    body.Append("<br/>");
                    body.AppendFormat("Emergency Contact for Student: {0} {1} (Current Enrollment(s): {2})<br/>", WebUtility.HtmlEncode(Convert.ToString(person.Firstname)), WebUtility.HtmlEncode(Convert.ToString(person.Lastname)), WebUtility.HtmlEncode(currentEnrollmentsString));
                }
                else if (address != null)
                {
                    body.Append("<br/>");
                    body.AppendFormat("Emergency Contact for Address: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode))));
                }

                body.Append(changeList);

                // This local variable, named User, holds PermissionHelper's current user rather
                // than the User.App.GetLoggedIn lookup the volunteer alert uses.
                var User = PermissionHelper.CurrentUser;

                if (User != null) body.AppendFormat("Changed by User: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(User.UserName)));

                var bodyHTML = body.ToString();

                foreach (var alert in alerts)
                {
                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    // Each email is linked to the contact record itself and its own class ID.
                    errors += Alert.App.SendEmailAlert(subject, bodyHTML, emailAccountID.Value, alert.DistributionListID, NewContact.ContactID, NewContact.GetSystemClassId());
                }
            }
            return errors;
        }

        /// <summary>
        /// Builds a deletion notice for a removed contact whose parent may be an address or a
        /// person, and sends it to every alert configured for ContactUpdateAlert.
        /// </summary>
        public static ValidationResultCollection SendDeleteAlerts(Contact.Full Removed)
        {
            var errors = ValidationResultCollection.Success;

            var alerts = Alert.App.GetGeneralFor(typeof(ContactUpdateAlert));

            if (alerts != null && alerts.Count > 0)
            {
                var address = GalsanexCrudApplicationLogic<Address, Data.tw_Address, Address.Full, Guid, Address.App>.Get(Removed.ParentID);
                var person = GalsanexCrudApplicationLogic<Person, Data.tw_Person, Person.Full, Guid, Person.App>.Get(Removed.ParentID);

                string parentTitle = "";
                // Here the address is checked before the person, the reverse of SendAlerts; when
                // neither exists, the parent title stays empty.
                if(address != null)
                {
                    parentTitle = AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode);
                }
                else if(person != null)
                {
                    parentTitle = $"{person.Firstname} {person.Lastname}";
                }

                // ParentTitle is set on the removed contact before the comparison because it is
                // the first field listed below.
                Removed.ParentTitle = parentTitle;

                var subject = $"Contact for {parentTitle} deleted by {PermissionHelper.CurrentUserName} in the Portal on {ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow):g}";

                var javascriptSerializer = new FrameworkJavascriptSerializer();

                int i = 0;
                // The removed contact is the old side and null the new side. Unlike SendAlerts, no
                // early return depends on the count written to i.
                string changeList = TextHelper.MakeComparison(
                        out i,
                        Removed,
                        null,
                        "<br/>",
                        x => $"<b>{x}</b>", //Bold the fieldname to differentiate
                        "ParentTitle",
                        "FirstName",
                        "LastName",
                        "RelationType",
                        "HomePhoneNumber",
                        "CellPhoneNumber",
                        "WorkPhoneNumber",
                        "EmailAddress",
                        "AddressLine1",
                        "AddressLine2",
                        "City",
                        "Region",
                        "PostalCode",
                        "IsEmergency",
                        "CanPickup"
                        );

                var body = new StringBuilder("A contact was deleted in My Account<br/><br/>");
                body.Append("<br/>");
                body.Append(changeList);
                body.AppendFormat("Deleted by User: {0}", WebUtility.HtmlEncode(Convert.ToString(PermissionHelper.CurrentUserName)));

                // Rewrites any "Parent Title" text in the body to "Contact For".
                var bodyHTML = body.ToString().Replace("Parent Title", "Contact For");

                foreach (var alert in alerts)
                {
                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    errors += Alert.App.SendEmailAlert(subject, bodyHTML, emailAccountID.Value, alert.DistributionListID, Removed.ContactID, Removed.GetSystemClassId());

                }
            }
            return errors;
        }

        /// <summary>
        /// Renders metadata items as a heading followed by one div per item with a bold title. A
        /// null or empty list returns a fixed message instead.
        /// </summary>
        private static string MakeNiceDataDisplayForEmail(List<MetaDataGroupItem.Full> data)
        {
            var rtnVal = "There was no contact data to display.";

            if (data != null && data.Count > 0)
            {
                rtnVal = "<h3>Contact Data:</h3>\r\n";
                foreach (var item in data)
                {
                    rtnVal += $"<div><b>{item.Title}</b>: {item.Value}</div>\r\n";
                }
            }

            return rtnVal;
        }
    }

    /// <summary>
    /// Represents the system alert that is triggered when a Lead inquiry was submitted.
    /// </summary>
    public class PublicLeadInquirySubmittedAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("3c974adc-6778-4c2f-a4d6-cee8184793f9"); set { } }
        public override string Title { get => "Public Inquiry Submitted"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(Inquiry) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }

        /// <summary>
        /// Creates an email alert bound to a lead record, using the Lead class ID and this type's
        /// SystemAlertID.
        /// </summary>
        public static Alert GetNew(Guid LeadID)
        {
            var newAlert = Alert.App.New(LeadID, new Lead().GetSystemClassId());
            newAlert.OutputType = _EMAIL_OUTPUT_TYPE;
            newAlert.SystemAlertID = new PublicLeadInquirySubmittedAlert().SystemAlertID;
            return newAlert;
        }

        /// <summary>
        /// The lead is loaded before the alerts, so a missing lead throws even when no alerts are
        /// configured.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid LeadID)
        {
            // Starts as Success, and each alert's send result is added to it.
            ValidationResultCollection errors = ValidationResultCollection.Success;

            var lead = GalsanexCrudApplicationLogic<Lead, Data.tw_Lead, Lead.Full, Guid, Lead.App>.GetFull(LeadID);

            if (lead == null) throw new Exception("The lead indicated does not exist!  " + LeadID);

            var alerts = Alert.App.GetGeneralFor(typeof(PublicLeadInquirySubmittedAlert));

            if (alerts != null && alerts.Count > 0)
            {
                // One client-time timestamp feeds both the subject and the "Inquired On" line, so
                // the two agree.
                var now = ClientSettingsHelper.ClientNow();
                var subject = $"Public Inquiry {lead.LeadSource} Submitted For {lead.SuperTermTitle} {lead.ProgramTitle} @ {now:g}";

                var javascriptSerializer = new FrameworkJavascriptSerializer();

                foreach (var alert in alerts)
                {
                    // The body and the related-people lookup are rebuilt on every pass of this
                    // loop, but their content does not depend on the alert.
                    var body = $"A new public Inquiry has been submitted:<br/><br/>";

                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    var sb = new StringBuilder(body);

                    var peopleRelated = LeadJoinPerson.App.GetFullByLeadID(lead.LeadID);

                    var peopleRelatedString = "";
                    // Each related person gets a Contact line, then address, email and phone lines
                    // only when those values are present, then a blank line that separates
                    // entries.
                    foreach (var plr in peopleRelated)
                    {
                        peopleRelatedString += $"<br/>Contact: {WebUtility.HtmlEncode(Convert.ToString(plr.PersonTitle))}<br/>";

                        // address
                        if (plr.PersonAddress != null)
                        {
                            var addr = plr.PersonAddress;
                            var addrString = AddressHelper.MakeAddressForReportNoCrLf(addr.Address1, addr.Address2, addr.City, addr.Region, addr.PostalCode, addr.CountryCode);
                            peopleRelatedString += $"Address: {WebUtility.HtmlEncode(Convert.ToString(addrString))}<br/>";
                        }
                        // email
                        if (!string.IsNullOrEmpty(plr.PersonEmail)) peopleRelatedString += $"Email Address: {WebUtility.HtmlEncode(plr.PersonEmail)}<br/>";
                        // phone
                        if (plr.PersonPhone != null) peopleRelatedString += $"Phone Number: {WebUtility.HtmlEncode(Convert.ToString(plr.PersonPhone.Number))}<br/>";

                        peopleRelatedString += "<br/>";
                    }


                    sb.Append("<br/><br/>");
                    sb.AppendFormat("First Name: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(lead.Firstname)));
                    sb.AppendFormat("Last Name: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(lead.Lastname)));
                    sb.AppendFormat("Inquired On: {0:g}<br/>", now);
                    sb.AppendFormat("Method: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(lead.LeadSource)));
                    sb.AppendFormat("Gender: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(lead.Gender)));
                    sb.AppendFormat("Inquired For: {0}<br/>", WebUtility.HtmlEncode(Convert.ToString(lead.ProgramTitle)));


                    // The Related People section is added only when the lookup returned at least
                    // one person.
                    if (peopleRelated != null && peopleRelated.Count > 0)
                    {
                        sb.AppendFormat("<br/>Related People:<br/>{0}<br/>", peopleRelatedString);
                    }

                    body = sb.ToString();

                    errors += Alert.App.SendEmailAlert(subject, body, emailAccountID.Value, alert.DistributionListID, lead.LeadID, lead.GetSystemClassId());
                }
            }
            return errors;
        }

        /// <summary>
        /// Renders metadata items as a heading followed by one div per item with a bold title. A
        /// null or empty list returns a fixed message instead.
        /// </summary>
        private static string MakeNiceDataDisplayForEmail(List<MetaDataGroupItem.Full> data)
        {
            var rtnVal = "There was no inquiry data to display.";

            if (data != null && data.Count > 0)
            {
                rtnVal = "<h3>Inquiry Data:</h3>\r\n";
                foreach (var item in data)
                {
                    rtnVal += $"<div><b>{item.Title}</b>: {item.Value}</div>\r\n";
                }
            }

            return rtnVal;
        }
    }

    /// <summary>
    /// Alerts configured recipients when a membership user signs up, naming the login provider when
    /// one was given and the linked person when one is found.
    /// </summary>
    public class UserSignupAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("72F7A61D-E7A0-46AF-AC19-04689DE463FC"); set { } }
        public override string Title { get => "User Signup"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type>() { typeof(User) }; set { } }
        public override bool IsGeneralAlert { get => true; set { } }

        public static ValidationResultCollection SendAlerts(string Username, string ProviderName)
        {
            var errors = ValidationResultCollection.Success;
            // The user is looked up by name in ASP.NET Membership, and an unknown name returns
            // Success without sending anything.
            var member = System.Web.Security.Membership.GetUser(Username);

            if (member == null) return ValidationResultCollection.Success;

            // ProviderUserKey is converted to a string to find the person tied to this user; the
            // result may be null.
            var person = Person.App.GetByUserID(Convert.ToString(member.ProviderUserKey));

            var alerts = Alert.App.GetGeneralFor(typeof(UserSignupAlert));

            if (alerts != null && alerts.Count > 0)
            {
                // The format puts the client-time timestamp in slot 0 and the person's first name,
                // last name and email in slots 1 to 3. With no person, those slots render empty
                // through the null-conditional accesses.
                var subject = string.Format(Galsanex.Common.Lib.RebrandingConfig.SystemName + " User Signup ({1} {2} as {3}) on {0:g}", ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow), person?.Firstname, person?.Lastname, person?.Email, Username);
                var body = $"The user <b>{WebUtility.HtmlEncode(Username)}</b> signed-up";

                // The provider phrase is appended only when a provider name is non-empty.
                if (!string.IsNullOrEmpty(ProviderName)) body += $" using {WebUtility.HtmlEncode(ProviderName)}";

                if (person != null) body += $"<br/>Tied to person {WebUtility.HtmlEncode(Convert.ToString(person.Firstname))} {WebUtility.HtmlEncode(Convert.ToString(person.Lastname))} ({WebUtility.HtmlEncode(Convert.ToString(person.Email))})";

                body += ".";

                var javascriptSerializer = new FrameworkJavascriptSerializer();

                foreach (var alert in alerts)
                {
                    Guid? emailAccountID = null;
                    if (!string.IsNullOrEmpty(alert.ComparisonData))
                    {
                        var compData = javascriptSerializer.Deserialize<ParameterDictionary>(alert.ComparisonData);
                        emailAccountID = compData.GetValueOr<Guid?>("EmailAccountID");
                    };
                    if (!emailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID);

                    // The related record ID is the membership key parsed as a Guid, and -1 is
                    // passed as the class ID.
                    errors += Alert.App.SendEmailAlert(subject, body, emailAccountID.Value, alert.DistributionListID, new Guid(Convert.ToString(member.ProviderUserKey)), -1);
                }
            }

            return errors;
        }
    }
}
