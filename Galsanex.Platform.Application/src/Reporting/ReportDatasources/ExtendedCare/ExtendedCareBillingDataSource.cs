/*
 * Produces extended-care billing statements for a date range, either for one participant chosen by
 * ID or, when the ID is empty, for each participant the participant search returns. For each
 * participant it fetches the charge lines. The bill-to person, whole-session values, totals and
 * name all come from the first line. It then joins the bill-to person's guardians into a
 * newline-separated name block, shifts every line's dates into the client time zone, and builds a
 * school address block from client settings. Each statement becomes one datasource instance whose
 * LineItems the report lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting;


namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Billing DataSource
    /// </summary>
    public class ExtendedCareBillingDataSource : GalsanexReportDatasourceBase<ExtendedCareBillingDataSource.Parameters, ExtendedCareBillingDataSource>
    {

        /// <summary>
        /// Validates the given parameter
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            // The ID is GUID text. Run parses it with new Guid, which throws FormatException on
            // text that is not a GUID.
            if (String.IsNullOrEmpty(Parameters.ExtendedCareParticipantID)) result.AddResult("ExtendedCareParticipantID","Please select a participant");
            // Both dates are required because both branches of Run read BeginDate.Value and
            // EndDate.Value, which throw when empty.
            if (!Parameters.BeginDate.HasValue || !Parameters.EndDate.HasValue) result.AddResult("Date","Please Provide a Date Range");

            return result;
        }

        /// <summary>
        /// Parameters
        /// </summary>
        public class Parameters
        {
            /// <summary>
            /// GUID text of the participant. An empty value selects the all-participants path in
            /// Run.
            /// </summary>
            public string ExtendedCareParticipantID { get; set; }
            public string ParticipantName { get; set; }
            public DateTime? BeginDate { get; set; }
            public DateTime? EndDate { get; set; }
        }

        /// <summary>
        /// Returns the line items - one per charge category
        /// </summary>
        public List<ExtendedCareBillingLineItem> LineItems { get; set; }

        /// <summary>
        /// Returns the school address
        /// </summary>
        public string SchoolAddressForDisplay { get; set; }

        /// <summary>
        /// The parent name for display
        /// </summary>
        public string ParentNameForDisplay { get; set; }

        /// <summary>
        /// The whole session charge
        /// </summary>
        public decimal WholeSessionCharge { get; set; }

        /// <summary>
        /// The whole session description
        /// </summary>
        public string WholeSessionDescription { get; set; }

        /// <summary>
        /// Determines if it's a whole session or not
        /// </summary>
        public bool IsWholeSession { get; set; }

        //Returns the Total for the participant
        public decimal Total { get; set; }

        //Returns total charges for the participant
        public decimal TotalCharges { get; set; }

        //Returns total fees for the participant
        public decimal TotalFees { get; set; }

        //Returns total overtime for the participant
        public decimal TotalOvertime { get; set; }

        /// <summary>
        /// Provide the participant name
        /// </summary>
        public string ParticipantName { get; set; }

        /// <summary>
        /// Runs the report
        /// </summary>
        /// <param name="Parameters">The parameters</param>
        /// <returns>A list of datasources for the report</returns>
        public override List<ExtendedCareBillingDataSource> Run(Parameters Parameters)
        {

            // Collects one statement per participant that gets through the checks below.
            var result = new List<ExtendedCareBillingDataSource>();
            // A null or empty ID takes the all-participants path. Any other value is parsed as a
            // single participant's GUID.
            if (String.IsNullOrEmpty(Parameters.ExtendedCareParticipantID))
            {
                // Search is called with no arguments, and each participant it returns is billed
                // over the same date range.
                var participants = ExtendedCareParticipant.App.Search();
                foreach (var participant in participants)
                {

                    // Charge lines for this participant between the requested dates. Most of the
                    // statement is read from these lines.
                    var lineItems = ExtendedCareParticipant.App.ExtendedCareBillingCharges(participant.ExtendedCareParticipantID, Parameters.BeginDate.Value, Parameters.EndDate.Value);
                    if (lineItems == null || lineItems.Count == 0) return new List<ExtendedCareBillingDataSource>(); //No records, then return an empty collection

                    //Find out who to bill
                    var BillToPersonID = lineItems.First().PersonID;
                    // The whole-session values are read from the first line only and apply to the
                    // statement as a whole.
                    decimal WholeSessionCharge = lineItems.First().WholeSessionCharge;
                    string WholeSessionDescription = lineItems.First().WholeSessionDescription;
                    bool IsWholeSession = lineItems.First().IsWholeSession;

                    //Get the guardians
                    var guardians = Guardian.App.GetByGuardianOfPersonID(BillToPersonID);
                    // Guardian titles are joined with newlines and no leading separator. Titles A,
                    // B and C give "A\nB\nC", and no guardians leave an empty string.
                    string parentNames = "";
                    foreach (var guardian in guardians)
                    {

                        if (String.IsNullOrEmpty(parentNames)) parentNames += guardian.PersonTitle;
                        else parentNames += "\n" + guardian.PersonTitle;
                    }

                    //Add to data source
                    var dataSource = new ExtendedCareBillingDataSource();

                    //checks to see what timezone  and adjusts for the local timing
                    foreach (var line in lineItems)
                    {
                        // Each line is rewritten in place through NormalizeToClientTimezone, so
                        // the LineItems handed to the report already carry client-zone times.
                        line.BillingBeginDate = ClientSettingsHelper.NormalizeToClientTimezone(line.BillingBeginDate);
                        line.BillingEndDate = ClientSettingsHelper.NormalizeToClientTimezone(line.BillingEndDate);
                        // Check-in and check-out are nullable and are converted only when set, so
                        // a line without a check-out keeps null.
                        if (line.BillingCheckInDateTime != null) line.BillingCheckInDateTime = ClientSettingsHelper.NormalizeToClientTimezone((DateTime)line.BillingCheckInDateTime);
                        if (line.BillingCheckOutDateTime != null) line.BillingCheckOutDateTime = ClientSettingsHelper.NormalizeToClientTimezone((DateTime)line.BillingCheckOutDateTime);
                        line.OccurrenceBeginDateTime = ClientSettingsHelper.NormalizeToClientTimezone(line.OccurrenceBeginDateTime);
                        line.OccurrenceEndDateTime = ClientSettingsHelper.NormalizeToClientTimezone(line.OccurrenceEndDateTime);
                    }

                    // Assigned after the time zone loop, so the statement holds the converted
                    // lines.
                    dataSource.LineItems = lineItems;
                    dataSource.ParentNameForDisplay = parentNames;
                    dataSource.WholeSessionCharge = WholeSessionCharge;
                    dataSource.WholeSessionDescription = WholeSessionDescription;
                    dataSource.IsWholeSession = IsWholeSession;
                    // The totals and name come from the first line, like the whole-session values:
                    // AllLineTotal becomes Total and AllChargeTotal becomes TotalCharges.
                    dataSource.Total = lineItems.First().AllLineTotal;
                    dataSource.TotalCharges = lineItems.First().AllChargeTotal;
                    dataSource.TotalFees = lineItems.First().AllFeeTotal;
                    dataSource.TotalOvertime = lineItems.First().AllOvertimeTotal;
                    dataSource.ParticipantName = lineItems.First().Name;

                    //Get school address
                    var CompanyName = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyName>.GetValue();
                    // The address settings are read again for every participant, and each
                    // statement gets the same block.
                    var AddressLine1 = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyAddressLine1>.GetValue();
                    var AddressLine2 = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyAddressLine2>.GetValue();
                    var City = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyCity>.GetValue();
                    var State = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyState>.GetValue();
                    var Zip = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyZipCode>.GetValue();
                    var Phone = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyPhoneNumber>.GetValue();
                    var Country = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyCountry>.GetValue() ?? "US";
                    var WebSite = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.PublicWebsiteUrl>.GetValue();



                    string SchoolAddress = "";
                    if (!String.IsNullOrEmpty(CompanyName)) SchoolAddress = (CompanyName + "\n");
                    if (!String.IsNullOrEmpty(AddressLine1)) SchoolAddress += String.Format("{0}", AddressLine1);
                    if (!String.IsNullOrEmpty(AddressLine2)) SchoolAddress += String.Format(" {0}", AddressLine2);
                    // This newline is added whenever the block already has any text, even when
                    // that text is only the company name.
                    if (!String.IsNullOrEmpty(SchoolAddress)) SchoolAddress += "\n";
                    if (!String.IsNullOrEmpty(City)) SchoolAddress += City;
                    if (!String.IsNullOrEmpty(State)) SchoolAddress += String.Format(", {0}", State);
                    if (!String.IsNullOrEmpty(Zip)) SchoolAddress += String.Format(" {0}", Zip);

                    // Plain text with embedded newlines, ready to show as a multi-line block.
                    dataSource.SchoolAddressForDisplay = SchoolAddress;

                    result.Add(dataSource);
                }
                //If ExtendedCareParticipantID has a value                
            } else {
                // The single-participant path parses the ID with new Guid, which throws
                // FormatException on non-GUID text. Its .Value reads of the dates depend on
                // ValidateParameters having passed.
                var lineItems = ExtendedCareParticipant.App.ExtendedCareBillingCharges(new Guid(Parameters.ExtendedCareParticipantID), Parameters.BeginDate.Value, Parameters.EndDate.Value);
                    if (lineItems == null || lineItems.Count == 0) return new List<ExtendedCareBillingDataSource>(); //No records, then return an empty collection

                    //Find out who to bill
                    var BillToPersonID = lineItems.First().PersonID;
                    // From here the steps match the all-participants branch, producing a single
                    // statement.
                    decimal WholeSessionCharge = lineItems.First().WholeSessionCharge;
                    string WholeSessionDescription = lineItems.First().WholeSessionDescription;
                    bool IsWholeSession = lineItems.First().IsWholeSession;

                    //Get the guardians
                    var guardians = Guardian.App.GetByGuardianOfPersonID(BillToPersonID);
                    // Same newline join of guardian titles: two guardians X and Y give "X\nY".
                    string parentNames = "";
                    foreach (var guardian in guardians)
                    {

                        if (String.IsNullOrEmpty(parentNames)) parentNames += guardian.PersonTitle;
                        else parentNames += "\n" + guardian.PersonTitle;
                    }

                    //Add to data source
                    var dataSource = new ExtendedCareBillingDataSource();

                    //checks to see what timezone  and adjusts for the local timing
                    foreach (var line in lineItems)
                    {
                        // Converts the lines in place to the client time zone before they are
                        // attached to the statement.
                        line.BillingBeginDate = ClientSettingsHelper.NormalizeToClientTimezone(line.BillingBeginDate);
                        line.BillingEndDate = ClientSettingsHelper.NormalizeToClientTimezone(line.BillingEndDate);
                        if (line.BillingCheckInDateTime != null) line.BillingCheckInDateTime = ClientSettingsHelper.NormalizeToClientTimezone((DateTime)line.BillingCheckInDateTime);
                        if (line.BillingCheckOutDateTime != null) line.BillingCheckOutDateTime = ClientSettingsHelper.NormalizeToClientTimezone((DateTime)line.BillingCheckOutDateTime);
                        line.OccurrenceBeginDateTime = ClientSettingsHelper.NormalizeToClientTimezone(line.OccurrenceBeginDateTime);
                        line.OccurrenceEndDateTime = ClientSettingsHelper.NormalizeToClientTimezone(line.OccurrenceEndDateTime);
                    }

                    // The lines are attached after conversion, so the report sees client-zone
                    // times.
                    dataSource.LineItems = lineItems;
                    dataSource.ParentNameForDisplay = parentNames;
                    dataSource.WholeSessionCharge = WholeSessionCharge;
                    dataSource.WholeSessionDescription = WholeSessionDescription;
                    dataSource.IsWholeSession = IsWholeSession;
                    // Totals and name are read from the first line only.
                    dataSource.Total = lineItems.First().AllLineTotal;
                    dataSource.TotalCharges = lineItems.First().AllChargeTotal;
                    dataSource.TotalFees = lineItems.First().AllFeeTotal;
                    dataSource.TotalOvertime = lineItems.First().AllOvertimeTotal;
                    dataSource.ParticipantName = lineItems.First().Name;

                    //Get school address
                    var CompanyName = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyName>.GetValue();
                    // Address settings are read here for the single statement.
                    var AddressLine1 = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyAddressLine1>.GetValue();
                    var AddressLine2 = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyAddressLine2>.GetValue();
                    var City = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyCity>.GetValue();
                    var State = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyState>.GetValue();
                    var Zip = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyZipCode>.GetValue();
                    var Phone = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyPhoneNumber>.GetValue();
                    var Country = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.CompanyCountry>.GetValue() ?? "US";
                    var WebSite = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.PublicWebsiteUrl>.GetValue();



                    // Builds the same "Name\nLine1 Line2\nCity, State Zip" layout as the other
                    // branch.
                    string SchoolAddress = "";
                    if (!String.IsNullOrEmpty(CompanyName)) SchoolAddress = (CompanyName + "\n");
                    if (!String.IsNullOrEmpty(AddressLine1)) SchoolAddress += String.Format("{0}", AddressLine1);
                    if (!String.IsNullOrEmpty(AddressLine2)) SchoolAddress += String.Format(" {0}", AddressLine2);
                    if (!String.IsNullOrEmpty(SchoolAddress)) SchoolAddress += "\n";
                    if (!String.IsNullOrEmpty(City)) SchoolAddress += City;
                    if (!String.IsNullOrEmpty(State)) SchoolAddress += String.Format(", {0}", State);
                    if (!String.IsNullOrEmpty(Zip)) SchoolAddress += String.Format(" {0}", Zip);

                    dataSource.SchoolAddressForDisplay = SchoolAddress;

                    // This branch adds at most one statement.
                    result.Add(dataSource);
            }
            
            // Statements appear in search order for the all-participants path, or as one item for
            // a single participant.
            return result;
        }
    }
}
