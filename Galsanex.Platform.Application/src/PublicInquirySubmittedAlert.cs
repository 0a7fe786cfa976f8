/*
 * Emails the recipients configured on an inquiry template when a public inquiry is submitted
 * against it. GetNew builds an email Alert attached to an inquiry, stamped with this class's
 * system alert ID. SendAlerts throws if the inquiry or template is missing, loads the alerts whose
 * parent is the template, and builds one subject using the inquiry time shifted to the client's
 * time zone. For each alert, ComparisonData gives the sending account and whether to append the
 * inquirer's details and related contacts, and each send result is added into the returned
 * collection.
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
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Alert definition whose instances hang off an inquiry template as their parent.
    /// </summary>
    public class PublicInquirySubmittedAlert : SystemAlertBase
    {
        /// <summary>
        /// Attaches the new alert to the inquiry through the inquiry's system class ID. An instance
        /// of this class is created only to read its fixed SystemAlertID.
        /// </summary>
        public static Alert GetNew(Guid InquiryID)
        {
            Alert newAlert = Alert.App.New(InquiryID, new Inquiry().GetSystemClassId());
            newAlert.OutputType = _EMAIL_OUTPUT_TYPE;
            newAlert.SystemAlertID = new PublicInquirySubmittedAlert().SystemAlertID;
            return newAlert;
        }

        /// <summary>
        /// The template is passed in separately from the inquiry and is what the alerts are looked
        /// up by.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid InquiryID, Guid InquiryTemplateID)
        {
            // validation array to return
            ValidationResultCollection result = ValidationResultCollection.Success;
            // get the inquiry
            Inquiry.Full inquiry = Inquiry.App.GetFull(InquiryID);
            // make sure we dont have a problem
            if (inquiry == null) throw new Exception("The inquiry indicated does not exist!  " + InquiryID.ToString());

            // get the InquiryTemplate
            InquiryTemplate template = InquiryTemplate.App.Get(InquiryTemplateID);
            // make sure we dont have a problem
            if (template == null) throw new Exception("The Inquiry template tied to this alert does not exist! " + InquiryTemplateID.ToString());

            // get the alert for this purpose
            var alerts = Alert.App.GetByParentID(InquiryTemplateID, null);

            // With no alerts on the template, Success is returned and nothing is sent.
            if (alerts != null && alerts.PagedData.Count > 0)
            {
                // convert to client tz
                var eventDataClientTz = Convert.ToDateTime(inquiry.DateOfInquiry);
                // Converted to the client's time zone so the subject shows local time. The g
                // format gives short date and time.
                eventDataClientTz = ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(eventDataClientTz);
                string subject = string.Format("Public Inquiry {0} Submitted @ {1:g}", inquiry.InquiryType, eventDataClientTz);

                // Parses each alert's ComparisonData JSON into a ParameterDictionary.
                FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

                

                // loop through alerts
                foreach (Alert.Full alert in alerts)
                {
                    // get the body
                    string body = string.Format("A new public Inquiry has been submitted for the Inquiry template:<br/><h2>" + template.Title + "</h2>");

                    // see if we need to perform the call to build the message body
                    bool sendData = false;
                    // Each alert must name its own sending account; a missing one throws and stops
                    // any remaining alerts.
                    Guid? fromEmailSendingAccountID = null;
                    // now check that we have the comparison data to use
                    if (!String.IsNullOrEmpty(alert.ComparisonData))
                    {
                        // SendData defaults to false and EmailAccountID to null when a key is
                        // absent, so without SendData only the template heading is sent.
                        ParameterDictionary dictionary = (ParameterDictionary)serializer.Deserialize(alert.ComparisonData, typeof(ParameterDictionary));
                        sendData = dictionary.GetValueOr<bool>("SendData", false);
                        fromEmailSendingAccountID = dictionary.GetValueOr<Guid?>("EmailAccountID", null);
                    }
                    // check for something to use
                    if (fromEmailSendingAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID.ToString());

                    // check to see if we should proceed
                    if (sendData)
                    {
                            // make a nice data display of the data to the alert's body
                            System.Text.StringBuilder bodyAdd = new System.Text.StringBuilder(body);

                        // related people
                        var relatedPeople = InquiryJoin.App.GetFullByInquiryID(inquiry.InquiryID);
                        // Built fresh for each alert that asks for data; each contact block ends
                        // with an extra break.
                        string relatedPeopleString = "";
                        foreach (var rel in relatedPeople)
                        {
                            relatedPeopleString += string.Format("<br/>Contact: {0}<br/>", HtmlText(rel.PersonTitle));
                            // Address, email and phone lines appear only when that value exists
                            // for the person.
                            if (rel.PersonAddress != null)
                            {
                                var address = rel.PersonAddress;
                                // Joins the address parts into one line, which is then
                                // HTML-encoded.
                                var addrForReport = AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode);
                                relatedPeopleString += string.Format("Address: {0}<br/>", HtmlText(addrForReport));
                            }
                            if (!String.IsNullOrEmpty(rel.PersonEmail))
                                relatedPeopleString += string.Format("Email Address: {0}<br/>", HtmlText(rel.PersonEmail));
                            if (rel.PersonPhone != null)
                                relatedPeopleString += string.Format("Phone Number: {0}<br/>", HtmlText(rel.PersonPhone.Number));
                            relatedPeopleString += "<br/>";
                        }

                        bodyAdd.Append("<br/><br/>");
                            bodyAdd.AppendFormat("First Name: {0}<br/>", HtmlText(inquiry.Firstname));
                            bodyAdd.AppendFormat("Last Name: {0}<br/>", HtmlText(inquiry.Lastname));
                            // Normalized again here because DateOfInquiry itself is stored
                            // unshifted.
                            bodyAdd.AppendFormat("Inquired On: {0:g}<br/>", ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(inquiry.DateOfInquiry));
                            bodyAdd.AppendFormat("Source of Inquiry: {0}<br/>", HtmlText(inquiry.InquiryMethod));
                            bodyAdd.AppendFormat("Gender: {0}<br/>", HtmlText(inquiry.Gender));
                            bodyAdd.AppendFormat("Inquired For: {0}<br/>", HtmlText(inquiry.InquiryForTitle));
                        // The section is omitted when no related people were found.
                        if (relatedPeople != null && relatedPeople.Count > 0)
                        {
                            bodyAdd.AppendFormat("<br/>Related People:<br/>{0}<br/>", relatedPeopleString);
                        }
                        body = bodyAdd.ToString();
                        
                    }

                    // send the alert
                    result += Alert.App.SendEmailAlert(subject, body, fromEmailSendingAccountID.Value, alert.DistributionListID, inquiry.InquiryID, inquiry.GetSystemClassId());
                }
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
        /// Renders the inquiry data to a nicer string for email.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static string MakeNiceDataDisplayForEmail(List<MetaDataGroupItem.Full> data)
        {
            // A null or empty list yields the fallback sentence; otherwise there is a heading plus
            // one div per item.
            string result = "There was no inquiry data to display.";
            if (data != null && data.Count > 0)
            {
                result = "<h3>Inquiry Data:</h3>\r\n";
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
            get { return new Guid("3C974ADC-6778-4C2F-A4D6-CEE8184793F9"); }
            set { }
        }

        public override string Title
        {
            get { return "Public Inquiry Submitted"; }
            set { }
        }

        public override List<Type> OperatingOnTypes
        {
            get { return new List<Type> { typeof(Inquiry) }; }
            set { }
        }

        /// <summary>
        /// False means alerts are found by their parent ID (the inquiry template) rather than by
        /// GetGeneralFor.
        /// </summary>
        public override bool IsGeneralAlert
        {
            get { return false; }
            set { }
        }

        #endregion
    }
}
