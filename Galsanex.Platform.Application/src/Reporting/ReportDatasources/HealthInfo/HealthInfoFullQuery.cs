/*
 * Builds the rows of a student health report: one row per student, carrying personal details,
 * health records, emergency contacts and custom fields. Run first rewrites the program and term
 * selection parameters into one consistent filter and fetches the matching students. It then loads
 * all health records in bulk and attaches each student's share to that student's row. Each row
 * also gets its address, its guardian and contact lines, and display strings built from the option
 * flags. The health filter options can drop a student's row from the result. ValidateParameters
 * accepts any parameter set, so Run receives the parameters exactly as entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using System.Text.RegularExpressions;
using System.Net;
using Galsanex.Platform.Application.Reporting.Objects.HealthInfo;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.HealthInfo
{
    /// <summary>
    /// The class plays two roles: the datasource that runs the query, and the row type that Run
    /// returns as a list, with one instance per student.
    /// </summary>
    public class HealthInfoFullQuery : GalsanexReportDatasourceBase<HealthInfoFullQuery.Parameters, HealthInfoFullQuery>
    {
        /// <summary>
        /// Run uses this constructor to create each report row; the properties are filled by an
        /// object initializer afterwards.
        /// </summary>
        public HealthInfoFullQuery()
        {

        }

        /// <summary>
        /// Options for one report run. Run changes several of them during parameter cleanup, so a
        /// caller that reuses an instance sees the adjusted values afterwards.
        /// </summary>
        public class Parameters
        {
            #region Selection Conditions

            /// <summary>
            /// Cleared by Run when ChooseTermType is "By Term"; passed together with TermID to
            /// Student.App.FindBy.
            /// </summary>
            public Guid? SuperTermID { get; set; }

            /// <summary>
            /// Cleared by Run when ChooseTermType is "By Academic Year".
            /// </summary>
            public Guid? TermID { get; set; }

            /// <summary>
            /// Program Identication....values In ('By Program','By Program Group','By Range')
            /// </summary>
            public string ChooseProgramType { get; set; }


            /// <summary>
            /// Term Identication....values In ('By Term','By Academic Year');
            /// </summary>
            public string ChooseTermType { get; set; }

            /// <summary>
            /// Program Filter ...used only if ChooseProgramType = 'By Program'
            /// </summary>
            public Guid? ProgramID { get; set; }

            /// <summary>
            /// Program Group Filter ...used only if ChooseProgramType = 'By Program Group'
            /// </summary>
            public Guid? ProgramGroupID { get; set; }

            /// <summary>
            /// Starting Program Filter ...used only if ChooseProgramType = 'By Range'
            /// </summary>
            public Guid? StartProgramID { get; set; }

            /// <summary>
            /// Ending Program Filter ...used only if ChooseProgramType = 'By Range'
            /// </summary>
            public Guid? EndProgramID { get; set; }


            /// <summary>
            /// if we're to show info for just one student
            /// </summary>
            public Guid? StudentID { get; set; }
            #endregion

            #region Display Conditions

            /// <summary>
            /// display all guardian's phone numbers?
            /// </summary>
            public bool DisplayAllGuardianPhones { get; set; }

            /// <summary>
            /// display all guardian's addresses?
            /// </summary>
            public bool DisplayAllGuardianAddresses { get; set; }


            /// <summary>
            /// display alternate contact other phones?
            /// </summary>
            public bool DisplayAllContactPhones { get; set; }


            /// <summary>
            /// When set, each guardian or related person gets the default email of the person
            /// chosen by the relation's direction, and each simple contact gets its stored
            /// EmailAddress.
            /// </summary>
            public bool DisplayContactDefaultEmailAddress { get; set; }

            /// <summary>
            /// When set, the student's default address is formatted into StudentAddress; otherwise
            /// StudentAddress stays null.
            /// </summary>
            public bool DisplayStudentAddress { get; set; }

            /// <summary>
            /// When set, a student is kept only if at least one of their conditions has this ID.
            /// </summary>
            public Guid? HealthConditionID { get; set; }

            /// <summary>
            /// When set, a student is kept only if at least one of their vaccinations has this ID.
            /// </summary>
            public Guid? HealthVaccinationID { get; set; }

            /// <summary>
            /// When set, a student is kept only if at least one of their medications is in this
            /// category.
            /// </summary>
            public Guid? HealthMedicationCategoryID { get; set; }

            /// <summary>
            /// When set, a student is dropped if any of their conditions has this ID.
            /// </summary>
            public Guid? MissingHealthConditionID { get; set; }

            /// <summary>
            /// When set, a student is dropped if any of their vaccinations has this ID.
            /// </summary>
            public Guid? MissingHealthVaccinationID { get; set; }

            /// <summary>
            /// When set, a student is dropped if any of their medications is in this category.
            /// </summary>
            public Guid? MissingHealthMedicationCategoryID { get; set; }

            /// <summary>
            /// show Emergency Contacts who aren't marked as such?
            /// </summary>
            public bool ShowNonEmergencyContacts { get; set; }


            /// <summary>
            /// hide the Guardian/related person information? Overrides the ShowNonEmergencyContacts option.
            /// </summary>
            public bool HideRelatedPeople { get; set; }

            /// <summary>
            /// hide Related People who are not Guardians?
            /// </summary>
            public bool HideNonGuardianRelatedPeople { get; set; }

            /// <summary>
            /// hide the Alternate Contact information?
            /// </summary>
            public bool HideSimpleContacts { get; set; }

            /// <summary>
            /// show the date vaccinated?
            /// </summary>
            public bool ShowVaccinatedDate { get; set; }

            /// <summary>
            /// Only applies to vaccinations that have an ExemptionType; it appends the exemption
            /// date in parentheses.
            /// </summary>
            public bool ShowVaccinationExemptionDate { get; set; }

            /// <summary>
            /// include Attrition's?
            /// </summary>
            public bool ShowAttritionStudents { get; set; }



            /// <summary>
            /// accentuate the custom field questions?
            /// </summary>
            public bool AccentuateCustomFieldQuestions { get; set; }


            /// <summary>
            /// accentuate the custom field answers?
            /// </summary>
            public bool AccentuateCustomFieldAnswers { get; set; }


            /// <summary>
            /// hide custom field headers?
            /// </summary>
            public bool HideCustomFieldHeaders { get; set; }


            /// <summary>
            /// hide info the custom field informational text?
            /// </summary>
            public bool HideCustomFieldInformationText { get; set; }

            #endregion
        }

        #region Main Report Object

        /// <summary>
        /// PersonID is the key that links every health list, address, relation and contact lookup
        /// to this student.
        /// </summary>
        public Guid PersonID { get; set; }
        public Guid StudentID { get; set; }
        /// <summary>
        /// "Lastname, Firstname", for example "Doe, Jane"; Firstname and Lastname are also kept
        /// separately.
        /// </summary>
        public string Name { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string ProgramTitle { get; set; }
        public string SuperTermTitle { get; set; }
        /// <summary>
        /// Already formatted as MM/dd/yyyy; empty when the student has no birth date.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string StudentAddress { get; set; }
        /// <summary>
        /// The student's general health record, or null when none exists; the insurance and custom
        /// field sections are filled only when it is present.
        /// </summary>
        public Galsanex.Platform.Application.HealthInfo.Full Info { get; set; }
        /// <summary>
        /// Custom fields that remain after header, information and layout items are filtered; stays
        /// null when Info is null or the group setting has no value.
        /// </summary>
        public List<MetaDataGroupItem.Full> MetaDatas { get; set; }
        /// <summary>
        /// Guardians and related people come first, then simple contacts, all in one list.
        /// </summary>
        public List<GuardianContact> EmergencyContacts { get; set; }
        public List<HealthCareProvider.Full> Providers { get; set; }
        public List<HealthConditionJoinHealthInfo.Full> Conditions { get; set; }
        public List<HealthMedicationCategoryJoinHealthInfo.Full> Medications { get; set; }
        public List<HealthPermissionJoinHealthInfo.Full> Permissions { get; set; }
        public List<HealthVaccinationJoinHealthInfo.Full> Vaccinations { get; set; }
        /// <summary>
        /// Copied from the student record for each row.
        /// </summary>
        public System.Drawing.Bitmap Picture { get; set; }
        public System.Data.Linq.Binary PictureByteArray { get; set; }

        #endregion

        /// <summary>
        /// Always returns success; Run handles missing or conflicting options itself during
        /// parameter cleanup.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Returns an empty list when the selection finds no students. Students are also left out
        /// when any health filter rejects them.
        /// </summary>
        public override List<HealthInfoFullQuery> Run(Parameters Parameters)
        {
            // Bulk queries run through this context and are materialized with ToList inside the
            // using block; the per-student helper lookups below do not receive it.
            using (PlatformDataContext db = new PlatformDataContext(new Employee().GetConnectionString()))
            {

                #region Parameter Cleanup
                // Check Super/Academic Term ID parameter nulls based on the provided configuration options
                if (Parameters.ChooseTermType == "By Term")
                {
                    // "By Term" filters on TermID alone. Any other ChooseTermType value, including
                    // null, leaves both term IDs as given.
                    Parameters.SuperTermID = null;
                }
                else if (Parameters.ChooseTermType == "By Academic Year")
                {
                    // "By Academic Year" filters on SuperTermID alone.
                    Parameters.TermID = null;
                }

                // Check up/down program ID parameter nulls based on the provided configuration options
                if (Parameters.ChooseProgramType == "By Program")
                {
                    // A single program becomes a range whose start and end are the same program,
                    // because FindBy takes a start/end pair rather than a single ID.
                    Parameters.StartProgramID = Parameters.ProgramID;
                    Parameters.EndProgramID = Parameters.ProgramID;
                    Parameters.ProgramGroupID = null;
                }
                else if (Parameters.ChooseProgramType == "By Program Group")
                {
                    // Group selection clears the range, so FindBy filters on ProgramGroupID alone.
                    Parameters.StartProgramID = null;
                    Parameters.EndProgramID = null;
                    Parameters.ProgramID = null;
                }
                else if (Parameters.ChooseProgramType == "By Range")
                {
                    // For "By Range", only the group filter is cleared and the range is passed on
                    // as given.
                    Parameters.StartProgramID = Parameters.StartProgramID;
                    Parameters.EndProgramID = Parameters.EndProgramID;
                    Parameters.ProgramGroupID = null;
                }
                #endregion

                // Read once per run; the same group ID drives the custom field lookup for every
                // student's health record.
                var healthInfoMetaDataGroupID = HealthInfoSystemMetaDataGroupID.GetValue();

                // Collects only rows that pass the skip filters; it is also the empty result
                // returned early.
                List<HealthInfoFullQuery> reports = new List<HealthInfoFullQuery>();

                //get the general front-end stuff
                var students = Student.App.FindBy(Parameters.TermID, Parameters.SuperTermID, null, null, Parameters.StartProgramID, Parameters.EndProgramID, Parameters.ProgramGroupID, Parameters.ShowAttritionStudents);

                // Returns before any health data is loaded when no student matches the term and
                // program selection.
                if (students == null || students.Count == 0) return reports;

                // The single-student filter is applied after FindBy. A student outside the term or
                // program selection therefore gives an empty report.
                if (Parameters.StudentID != null)
                    students = students.Where(x => x.StudentID == Parameters.StudentID.Value).ToList();

                // get other data
                bool show_emergency = Parameters.ShowNonEmergencyContacts;
                // These flags are copied into locals and read inside the relation and contact
                // loops below.
                bool hide_related = Parameters.HideRelatedPeople;
                bool hide_nonguardian = Parameters.HideNonGuardianRelatedPeople;
                bool hide_simple = Parameters.HideSimpleContacts;

                // Used to limit the health info query to the selected students before it runs.
                List<Guid> person_ids = students.Select(x => x.PersonID).ToList();

                // Only this query is restricted to the selected people; the five lists below load
                // every row and are split per student in memory.
                var healthinfos = Galsanex.Platform.Application.HealthInfo.App.search_query(db).Where(x => person_ids.Contains(x.PersonID)).ToList();

                // Every medication, vaccination, provider, condition and permission row is loaded
                // here; each report row later takes the entries whose PersonID matches its
                // student.
                var medications = HealthMedicationCategoryJoinHealthInfo.App.search_query(db).ToList();

                var vaccinations = HealthVaccinationJoinHealthInfo.App.search_query(db).ToList();

                var providers = HealthCareProvider.App.search_query(db).ToList();

                var conditions = HealthConditionJoinHealthInfo.App.search_query(db).ToList();

                var permissions = HealthPermissionJoinHealthInfo.App.search_query(db).ToList();


                // The company country is passed to the address formatter as the local country;
                // when the setting is empty, "US" is used instead.
                string countryCode = ClientSettingBase<string, CompanyCountry>.GetValue();

                if (string.IsNullOrEmpty(countryCode))
                    countryCode = "US";

                // build report
                foreach (var student in students)
                {
                    // get the concat info object
                    var info = healthinfos.Where(x => x.PersonID == student.PersonID).FirstOrDefault();

                    // Report rows share the item objects from the bulk lists; the formatting steps
                    // below write display fields straight onto those objects.
                    var report = new HealthInfoFullQuery()
                    {
                        StudentID = student.StudentID,
                        PersonID = student.PersonID,
                        Name = student.Lastname + ", " + student.Firstname,
                        Lastname = student.Lastname,
                        Firstname = student.Firstname,
                        ProgramTitle = student.CurrentProgramTitle,
                        SuperTermTitle = student.CurrentSuperTermTitle,
                        DateOfBirth = String.Format("{0:MM/dd/yyyy}", student.DateOfBirth.ToDateTimeNullable()),

                        Info = info,
                        Medications = medications.Where(x => x.PersonID == student.PersonID).ToList(),
                        Vaccinations = vaccinations.Where(x => x.PersonID == student.PersonID).ToList(),
                        Providers = providers.Where(x => x.PersonID == student.PersonID).ToList(),
                        Conditions = conditions.Where(x => x.PersonID == student.PersonID).ToList(),
                        Permissions = permissions.Where(x => x.PersonID == student.PersonID).ToList(),
                        Picture = student.Picture
                    };

                    #region Create student address object
                    // An address is looked up only when requested, and a student without a default
                    // address keeps StudentAddress null.
                    if (Parameters.DisplayStudentAddress)
                    {
                        // The student's default address, or null when there is none.
                        var address = AddressJoin.App.GetDefaultForParent(report.PersonID);

                        // build address
                        if (address != null)
                        {
                            // Builds a one-line address from the parts, given both the address
                            // country and the company country.
                            string as_addr = AddressHelper.MakeAddressForReportNoCrLf(
                                address.Address1, address.Address2, address.City,
                                address.Region, address.PostalCode, address.CountryCode,
                                countryCode, null
                            );

                            // Set only when a default address was found.
                            report.StudentAddress = as_addr;
                        }
                    }
                    #endregion

                    #region Pickup Guardian/Emergency Contact Information
                    // Guardian and related-person entries are added first, then simple contacts,
                    // so the final list keeps that order.
                    var gmerged_contacts = new List<GuardianContact>();

                    // Get Guardians and Related Peoples.
                    var grelateds = PersonJoin.App.GetListBothSides(student.PersonID, false, false);
                    // HideRelatedPeople skips this whole block, whatever ShowNonEmergencyContacts
                    // says. Without ShowNonEmergencyContacts, only relations flagged as emergency
                    // are kept. OrderByDescending puts guardians (true) before others (false), and
                    // because LINQ ordering is stable, each group keeps the order returned by
                    // GetListBothSides.
                    if (grelateds != null && !hide_related)
                    {
                        // add additional stuff
                        foreach (var re in grelateds

                            // police off only emergency if it's asked for...
                            .Where(x => show_emergency || x.IsEmergency)

                            // guardians jump to the top of the list
                            .OrderByDescending(x => x.IsGuardian))
                        {
                            // if we're hiding non-guardian related people, skip..
                            if (hide_nonguardian && !re.IsGuardian)
                                continue;

                            // A relation can be stored with the student on either side. When the
                            // student is OtherPersonID, the related person is PersonID, and the
                            // relation title has to be read from the counterpart side.
                            bool is_primary = re.OtherPersonID == student.PersonID;
                            // Phones and addresses below belong to this related person, not to the
                            // student.
                            Guid other_person_id = is_primary ? re.PersonID : re.OtherPersonID;

                            // phone ...
                            var othphones = PhoneNumberJoin.App.GetByParentID(other_person_id).PagedData ?? new List<PhoneNumberJoin.Full>();
                            // The default phone becomes PrimaryPhone and is taken out of the list
                            // so it is not repeated in OtherPhones.
                            var othphone = othphones.Where(x => x.Default).FirstOrDefault();

                            // Removes that entry from the list fetched for this person only.
                            if (othphone != null) othphones.Remove(othphone);


                            //addresses
                            var addresses = AddressJoin.App.GetByParentID(other_person_id).PagedData ?? new List<AddressJoin.Full>();

                            // Names are picked by the relation's IsReverse flag, which is separate
                            // from is_primary above.
                            var resfirst = re.IsReverse ? re.PersonFirstname : re.OtherPersonFirstname;
                            // The last name uses the same IsReverse choice as the first name.
                            var reslast = re.IsReverse ? re.PersonLastname : re.OtherPersonLastname;

                            // Guardians get " *" added to Name. PrimaryPhone is "555-0100 x12"
                            // when an extension exists, "555-0100" without one, and empty when
                            // there is no default phone. OtherPhones is sorted by phone type, for
                            // example "555-0101 (Home), 555-0102 x3 (Work)". AllAddresses puts one
                            // address per line, each followed by its type.
                            var mre = new GuardianContact()
                            {
                                Firstname = resfirst,
                                Lastname = reslast,
                                Name = resfirst + " " + reslast + (re.IsGuardian ? " *" : ""),
                                Guardian = re.IsGuardian ? "Yes" : "No",
                                Relation = is_primary ? re.CounterpartRelativeTypeTitle : re.RelativeTypeTitle,
                                PrimaryPhone = $"{othphone?.PhoneNumberTitle}{(string.IsNullOrEmpty(othphone?.Extension) ? "" : " x" + othphone?.Extension)}",
                                IsEmergency = re.IsEmergency,
                                CanPickup = re.CanPickup,
                                OtherPhones = othphones == null ? "" : string.Join(", ", othphones.OrderBy(x => x.PhoneNumberTypeTitle).Select(x => $"{x.PhoneNumberTitle}{(string.IsNullOrEmpty(x.Extension) ? "" : " x" + x.Extension)} ({x.PhoneNumberTypeTitle})")),
                                AllAddresses = addresses == null ? "" : string.Join(Environment.NewLine, addresses.OrderBy(x => x.AddressTypeTitle).Select(x => $"{x.AddressTitle} ({x.AddressTypeTitle})"))
                            };

                            // primary email
                            if (Parameters.DisplayContactDefaultEmailAddress)
                            {
                                // The email owner is chosen by IsReverse, like the names.
                                Guid defEmailPersonId = re.IsReverse ? re.PersonID : re.OtherPersonID;
                                // Null when that person has no default email; PrimaryEmail then
                                // stays unset.
                                var fullEmail = EmailAddress.App.GetDefaultForParent(defEmailPersonId);

                                if (fullEmail != null)
                                {
                                    // Only the address text is copied, not the whole email record.
                                    mre.PrimaryEmail = fullEmail.Email;
                                }
                            }

                            // some people don't want all this data...
                            if (!Parameters.DisplayAllGuardianPhones)
                                mre.OtherPhones = null;

                            // Clears the address list when DisplayAllGuardianAddresses is off.
                            if (!Parameters.DisplayAllGuardianAddresses)
                                mre.AllAddresses = null;


                            // Added in the filtered, guardian-first order from the loop above.
                            gmerged_contacts.Add(mre);
                        }
                    }
                    //end guardians.
                    #endregion

                    #region Pickup Contact Information (non-Guardians and non-Related People).
                    var contacts = Contact.App.GetForPersonFull(student.PersonID, null).PagedData ?? new List<Contact.Full>();

                    // HideSimpleContacts skips the simple contacts entirely. The list is never
                    // null here because of the fallback above.
                    if (contacts != null && !hide_simple)
                    {
                        // add additional stuff
                        foreach (var c in contacts.Where(x => x.IsEmergency | show_emergency).OrderBy(x => x.LastName).ThenBy(x => x.FirstName))
                        {

                            // Contacts are filtered the same way as relations and sorted by last
                            // name, then first name. PrimaryPhone is the cell number, else home,
                            // else work; it can be empty when none is stored. Guardian is blank
                            // because simple contacts have no guardian flag.
                            var mcon = new GuardianContact()
                            {
                                Firstname = c.FirstName,
                                Lastname = c.LastName,
                                Name = $"{c.FirstName} {c.LastName}",
                                Guardian = "",
                                Relation = c.RelationType,
                                CanPickup = c.CanPickup,
                                IsEmergency = c.IsEmergency,
                                PrimaryPhone = !string.IsNullOrEmpty(c.CellPhoneNumber) ? c.CellPhoneNumber : (!string.IsNullOrEmpty(c.HomePhoneNumber) ? c.HomePhoneNumber : c.WorkPhoneNumber),
                            };

                            // primary email
                            if (Parameters.DisplayContactDefaultEmailAddress)
                                mcon.PrimaryEmail = c.EmailAddress;

                            // other phones
                            if (Parameters.DisplayAllContactPhones && !string.IsNullOrEmpty(mcon.PrimaryPhone))
                            {
                                // Other phones are listed only when a primary phone exists. The
                                // home and work numbers that differ from the primary one are
                                // joined here. For example, with cell A, home B and work C the
                                // result is "B (home),  C (work)"; with only home B and work C it
                                // is " C (work)".
                                string others = "";

                                // A home number that became the primary phone is not listed again.
                                if (c.HomePhoneNumber != mcon.PrimaryPhone && !string.IsNullOrEmpty(c.HomePhoneNumber))
                                    others += $"{c.HomePhoneNumber} (home)";

                                // The separator depends on whether a home entry was already added;
                                // the work entry starts with a space either way.
                                if (c.WorkPhoneNumber != mcon.PrimaryPhone && !string.IsNullOrEmpty(c.WorkPhoneNumber))
                                    others += $"{(string.IsNullOrEmpty(others) ? "" : ", ")} {c.WorkPhoneNumber} (work)";

                                // Without DisplayAllContactPhones, OtherPhones stays unset for
                                // simple contacts.
                                mcon.OtherPhones = others;
                            }
                        
                            // Appended after all guardian and related entries.
                            gmerged_contacts.Add(mcon);
                        }
                    }
                    //end contacts.
                    #endregion

                    //finalize emergency contact
                    report.EmergencyContacts = gmerged_contacts;

                    #region Conditions Report Info
                    // Conditions are formatted before the skip filters run, so rows that get
                    // dropped still have their condition objects changed.
                    if (report.Conditions != null)
                    {
                        // Each condition gets a severity label and two forms of its detail fields.
                        foreach (var cond in report.Conditions)
                        {
                            // The label is the pick-list text whose Value equals
                            // Severity.ToString(); it stays null when no item matches.
                            cond.SeverityDisplay = new HealthConditionSeverityPickList().GetItems()
                                .Where(x => x.Value == cond.Severity.ToString())
                                .Select(x => x.Text).FirstOrDefault();

                            // Details holds the raw text, while DetailInfoDisplay holds HTML with
                            // the same fields encoded. Only non-empty fields are added, in the
                            // order Symptoms, Treatment, Notes, Verified.
                            List<PickListItem> details = new List<PickListItem>();
                            StringBuilder sbdetails = new StringBuilder();
                            // Empty fields add neither a line nor a detail entry.
                            if (!string.IsNullOrEmpty(cond.Symptoms))
                            {
                                sbdetails.AppendFormat("<b>Symptoms:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Symptoms));
                                details.Add(new PickListItem("Symptoms", cond.Symptoms));
                            }

                            // Treatment follows the same pattern: encoded in the HTML, raw in the
                            // details list.
                            if (!string.IsNullOrEmpty(cond.Treatment))
                            {
                                sbdetails.AppendFormat("<b>Treatment:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Treatment));
                                details.Add(new PickListItem("Treatment", cond.Treatment));
                            }

                            // Notes follows the same pattern.
                            if (!string.IsNullOrEmpty(cond.Notes))
                            {
                                sbdetails.AppendFormat("<b>Notes:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Notes));
                                details.Add(new PickListItem("Notes", cond.Notes));
                            }

                            // Verified is last, after Notes.
                            if (!string.IsNullOrEmpty(cond.Verified))
                            {
                                sbdetails.AppendFormat("<b>Verified:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Verified));
                                details.Add(new PickListItem("Verified", cond.Verified));
                            }

                            // An empty string when all four fields are empty.
                            cond.DetailInfoDisplay = sbdetails.ToString();
                            // An empty list when all four fields are empty.
                            cond.Details = details;
                        }

                        // The highest Severity comes first; equal severities are sorted by title.
                        report.Conditions = report.Conditions.OrderByDescending(x => x.Severity).ThenBy(x => x.HealthConditionTitle).ToList();
                    }
                    #endregion

                    #region Skip Conditions
                    // A student without the required condition is skipped with continue, so no row
                    // is added for them.
                    if (Parameters.HealthConditionID != null)
                    {
                        // A null list counts as not having the condition.
                        if (report.Conditions == null || report.Conditions.Where(x => x.HealthConditionID == Parameters.HealthConditionID.Value).Count() == 0)
                            continue;
                    }

                    // A student who has the excluded condition is skipped.
                    if (Parameters.MissingHealthConditionID != null)
                    {
                        // Any matching entry excludes the student.
                        if (report.Conditions.Where(x => x.HealthConditionID == Parameters.MissingHealthConditionID.Value).Count() != 0)
                            continue;
                    }
                    #endregion

                    #region Skip Vaccinations

                    // Same rule as conditions: the chosen vaccination must be present.
                    if (Parameters.HealthVaccinationID != null)
                    {
                        // A null list counts as not having it.
                        if (report.Vaccinations == null || report.Vaccinations.Where(x => x.HealthVaccinationID == Parameters.HealthVaccinationID.Value).Count() == 0)
                            continue;
                    }

                    // A student who has the excluded vaccination is skipped.
                    if (Parameters.MissingHealthVaccinationID != null)
                    {
                        // Any match drops the row.
                        if (report.Vaccinations.Where(x => x.HealthVaccinationID == Parameters.MissingHealthVaccinationID.Value).Count() != 0)
                            continue;
                    }
                    #endregion

                    #region Skip Medications
                    // The student must have a medication in the chosen category.
                    if (Parameters.HealthMedicationCategoryID != null)
                    {
                        // A null list counts as none.
                        if (report.Medications == null || report.Medications.Where(x => x.HealthMedicationCategoryID == Parameters.HealthMedicationCategoryID.Value).Count() == 0)
                            continue;
                    }

                    // A student with a medication in the excluded category is skipped.
                    if (Parameters.MissingHealthMedicationCategoryID != null)
                    {
                        // Any match drops the row.
                        if (report.Medications.Where(x => x.HealthMedicationCategoryID == Parameters.MissingHealthMedicationCategoryID.Value).Count() != 0)
                            continue;
                    }
                    #endregion

                    #region Medications Report info

                    // This runs only for students that passed every skip filter.
                    if (report.Medications != null)
                    {
                        // Each medication gets a status summary, an HTML block and a detail list.
                        foreach (var cond in report.Medications)
                        {
                            // As with conditions, details holds raw text and sbdetails holds
                            // encoded HTML.
                            List<PickListItem> details = new List<PickListItem>();
                            StringBuilder sbdetails = new StringBuilder();

                            // The summary joins the encoded parts, each ending in ";". For
                            // example, Form "tablet" with refrigeration set gives "form:
                            // tablet;<span color='#FF0000'>refrigerate</span>".
                            StringBuilder sbstatus = new StringBuilder();

                            // The prescribed date is added only when present.
                            if (!string.IsNullOrEmpty(cond.PrescribedDate))
                                sbstatus.AppendFormat("prescribed: {0};", WebUtility.HtmlEncode(cond.PrescribedDate));

                            // The expiry date is added only when present.
                            if (!string.IsNullOrEmpty(cond.ExpirationDate))
                                sbstatus.AppendFormat("expires: {0};", WebUtility.HtmlEncode(cond.ExpirationDate));

                            // The form is added only when present.
                            if (!string.IsNullOrEmpty(cond.Form))
                                sbstatus.AppendFormat("form: {0};", WebUtility.HtmlEncode(cond.Form));

                            // The refrigerate marker carries markup and has no trailing ";".
                            if (cond.Refridgerate)
                                sbstatus.Append("<span color='#FF0000'>refrigerate</span>");

                            // Empty when no part applied.
                            string status = sbstatus.ToString();

                            // The summary is added unencoded, because its text parts were already
                            // encoded when they were appended.
                            if (!string.IsNullOrEmpty(status))
                            {
                                // The detail entry holds the markup version of the summary.
                                details.Add(new PickListItem("Info Summary", status));

                                // The summary goes in italics at the top of the HTML block.
                                sbdetails.AppendFormat("<b>Info Summary:</b>:<i>{0}</i><br/>", status);
                            }

                            // Frequency is encoded in the HTML and raw in the details list.
                            if (!string.IsNullOrEmpty(cond.Frequency))
                            {
                                // Appended after the summary line.
                                sbdetails.AppendFormat("<b>Frequency:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Frequency));
                                // Raw text is kept for the details list.
                                details.Add(new PickListItem("Frequency", cond.Frequency));
                            }

                            // Instructions follows the same pattern.
                            if (!string.IsNullOrEmpty(cond.Instructions))
                            {
                                sbdetails.AppendFormat("<b>Instructions:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Instructions));
                                details.Add(new PickListItem("Instructions", cond.Instructions));
                            }

                            // Warnings follows the same pattern.
                            if (!string.IsNullOrEmpty(cond.Warnings))
                            {
                                sbdetails.AppendFormat("<b>Warnings:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Warnings));
                                details.Add(new PickListItem("Warnings", cond.Warnings));
                            }

                            // Side Effects follows the same pattern.
                            if (!string.IsNullOrEmpty(cond.SideEffects))
                            {
                                sbdetails.AppendFormat("<b>Side Effects:</b> {0}<br/>", WebUtility.HtmlEncode(cond.SideEffects));
                                details.Add(new PickListItem("Side Effects", cond.SideEffects));
                            }

                            // Verified is the last field.
                            if (!string.IsNullOrEmpty(cond.Verified))
                            {
                                sbdetails.AppendFormat("<b>Verified:</b> {0}<br/>", WebUtility.HtmlEncode(cond.Verified));
                                details.Add(new PickListItem("Verified", cond.Verified));
                            }

                            // An empty string when nothing applied.
                            cond.DetailInfoDisplay = sbdetails.ToString();
                            // An empty list when nothing applied.
                            cond.Details = details;
                        }
                    }
                    #endregion

                    #region Permissions Report Info
                    // Each permission gets a display answer.
                    if (report.Permissions != null)
                    {
                        // The type of answer shown depends on whether agreement is required.
                        foreach (var p in report.Permissions)
                        {
                            // Required permissions show "Not Answered" when Agree is null,
                            // otherwise "Agreed" or "Not Agreed"; the others show their free-text
                            // Answer.
                            if (p.RequiredToAgree)
                                p.AnswerDisplay = !p.Agree.HasValue ? "Not Answered" : (p.Agree.Value ? "Agreed" : "Not Agreed");
                            else
                                p.AnswerDisplay = p.Answer;
                        }
                    }
                    #endregion

                    #region Vaccinations Report Info
                    // Each vaccination gets a status line, and its title may gain a dose number.
                    if (report.Vaccinations != null)
                    {
                        // Exemption takes precedence: any non-empty ExemptionType means the status
                        // is an exemption.
                        foreach (var cond in report.Vaccinations)
                        {
                            // For example, ExemptionType "Medical" gives "Medical Exemption", or
                            // "Medical Exemption (date)" when the exemption date is requested and
                            // present.
                            if (!string.IsNullOrEmpty(cond.ExemptionType))
                            {
                                // The date is added after this text only when requested.
                                cond.StatusDisplay = cond.ExemptionType + " Exemption";

                                // Requires both the option and a non-empty date.
                                if (Parameters.ShowVaccinationExemptionDate && !string.IsNullOrEmpty(cond.ExemptionDate))
                                    cond.StatusDisplay += string.Format(" ({0})", cond.ExemptionDate);
                            }
                            else
                            {
                                // Anything without an exemption type shows as vaccinated.
                                cond.StatusDisplay = "Vaccinated";
                                // The date is added only when requested and present.
                                if (Parameters.ShowVaccinatedDate && !string.IsNullOrEmpty(cond.VaccinatedDate))
                                    cond.StatusDisplay += string.Format(" ({0})", cond.VaccinatedDate);
                            }
                         
                            // The title is rewritten in place, for example "MMR" with DoseInt 2
                            // becomes "MMR (2)".
                            if (!string.IsNullOrEmpty(cond.Dose))
                                cond.HealthVaccinationTitle = string.Format("{0} ({1})", cond.HealthVaccinationTitle, cond.DoseInt.ToString());
                        }
                    }
                    #endregion

                    #region Health Info Report
                    // Insurance and custom fields are handled only when the student has a health
                    // info record.
                    if (info != null)
                    {
                        //Insurance Display: basically the ins company and possibly the policy
                        info.InsuranceDisplay = info.HealthInsuranceCompany;

                        // For example, company "Plan A" with policy "123" gives "Plan A (policy
                        // #:123)". Without a policy number, only the company is shown.
                        if (!string.IsNullOrEmpty(info.HealthInsurancePolicyNumber))
                            info.InsuranceDisplay += string.Format(" (policy #:{0})", info.HealthInsurancePolicyNumber);

                        #region metadatas
                        // Custom fields are loaded only when the group setting has a value;
                        // otherwise MetaDatas stays null.
                        if (healthInfoMetaDataGroupID != null)
                        {
                            // The stored values for this health record are wrapped for lookup when
                            // the group's items are built for display.
                            var myMetaDatas = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(info.HealthInfoID));
                            // Null when the group has no items for this record.
                            var metaDatas = !healthInfoMetaDataGroupID.HasValue ? null : MetaDataGroup.App.GetItemsForDisplayForParent(healthInfoMetaDataGroupID.Value, info.HealthInfoID, myMetaDatas, false);
                            // Items are collected here and removed after the loop, because
                            // removing from a List while a foreach runs over it throws.
                            var removeMetaDatas = new List<MetaDataGroupItem.Full>();
                            // Null means nothing to process.
                            if (metaDatas != null)
                            {

                                // Each item is either kept with a FullDisplay text or marked for
                                // removal.
                                foreach (var fld in metaDatas)
                                {
                                    // A header is shown as plain text unless headers are hidden.
                                    if (fld.Type == "header")
                                    {
                                        if (!Parameters.HideCustomFieldHeaders)
                                        {
                                            // Tags and &nbsp; become spaces, runs of whitespace
                                            // collapse, and the ends are trimmed, e.g.
                                            // "<p>Allergy&nbsp;notes</p>" becomes "Allergy notes".
                                            var removed = Regex.Replace(Regex.Replace(fld.AdditionalText, @"<[^>]+>|&nbsp;", " "), @"\s+", " ").Trim();
                                            // The tag-free text becomes the display.
                                            fld.FullDisplay = removed;
                                        }
                                        else
                                        {
                                            // Marked for removal after the loop.
                                            removeMetaDatas.Add(fld);
                                        }
                                    }
                                    else if (fld.Type == "information")
                                    {
                                        // Information text is cleaned the same way as headers.
                                        if (!Parameters.HideCustomFieldInformationText)
                                        {
                                            // Same HTML-to-text cleanup as for headers.
                                            var removed = Regex.Replace(Regex.Replace(fld.AdditionalText, @"<[^>]+>|&nbsp;", " "), @"\s+", " ").Trim();
                                            fld.FullDisplay = removed;
                                        }
                                        else
                                        {
                                            // Marked when informational text is hidden.
                                            removeMetaDatas.Add(fld);
                                        }
                                    }
                                    else if (fld.Type == "begin_horizontal" || fld.Type == "end_horizontal")
                                    {
                                        // Horizontal layout markers are always removed.
                                        removeMetaDatas.Add(fld);
                                    }
                                    else // only custom fields go here...
                                    {
                                        // Builds "Title: Value". With both accent options on, a
                                        // field "Allergies" with value "Peanuts" becomes
                                        // "<<Allergies>>: *Peanuts*".
                                        fld.FullDisplay = string.Format("{0}: {1}",
                                                    Parameters.AccentuateCustomFieldQuestions ? "<<" + fld.Title + ">>" : fld.Title,
                                                    Parameters.AccentuateCustomFieldAnswers ? "*" + fld.Value?.ToString() + "*" : fld.Value
                                                    );
                                    }
                                }
                            }

                            // Removal happens only after the loop has finished.
                            foreach (var fld in removeMetaDatas)
                            {
                                // Removes the marked item from the list.
                                metaDatas.Remove(fld);
                            }

                            // Remaining items keep their order from the group.
                            report.MetaDatas = metaDatas;
                        }
                        #endregion
                    }
                    #endregion

                    // Only rows that passed every skip filter reach this line.
                    reports.Add(report);
                }

                // Rows follow the order of the student list returned by FindBy.
                return reports;
            }
        }
    }
}
