/*
 * Builds a multi-part-form step that shows a student's emergency contacts and asks the user to
 * confirm them, and it declares that it works on Enrollment and LeadContract records.
 * RuntimeAdditionalData works out the student's person ID for the form instance and supplies it
 * with a parent system class. RuntimeFields then passes that ID into an embedded ContactView
 * subview. DoOutsideSaveAndOrValidate reads the bound Verified and StudentPersonID properties to
 * require the checkbox and a minimum number of emergency contacts taken from a client setting.
 * EmitOutput later rebuilds a read-only summary from saved instance data, producing one HTML table
 * and one matching control for each contact it shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class EmergencyContactsForEnrollmentMPF : MPFViewBase
    {
        /// <summary>
        /// Design-time text, listed in DesignDataFields and edited with an HTML editor in
        /// DesignFields, then shown at runtime through the {{Message}} template field.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Runtime checkbox value; when the step is required and validation is requested,
        /// DoOutsideSaveAndOrValidate reports an error while this is false.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Verified { get; set; }

        /// <summary>
        /// Filled by RuntimeAdditionalData and passed to the ContactView subview as its PersonID;
        /// validation counts emergency contacts for this ID.
        /// </summary>
        [DataField]
        public Guid    StudentPersonID    { get; set; }

        /// <summary>
        /// RuntimeAdditionalData sets this to the Person system class ID, whichever branch found
        /// the student.
        /// </summary>
        [DataField]
        public int?    ParentSystemClassID  { get; set; } 

        public override string Title
        {
            get { return "Emergency Contacts for MPF"; }
        }

        public override Guid MPFBaseID
        {
            // Constant identifier for this view type; each get builds an equal Guid from the same
            // string.
            get { return new Guid("F44BFF6B-0C3F-45CC-824F-A4A85249F5A8"); }
        }

        public override bool UsesVerified
        {
            get { return true; }
        }

        public override List<int> CanOperateOnSystemClasses
        {
            get
            {
                // Instances are created only to read their system class IDs, and the list is
                // rebuilt on every get.
                return new List<int>
                {
                    new Enrollment().GetSystemClassId(),
                    new LeadContract().GetSystemClassId()
                };
            }
        }

        /// <summary>
        /// Works from the saved instance data rather than from this object's properties. It needs a
        /// saved StudentPersonID, then appends a six-row table per shown contact to the HTML,
        /// separated by HtmlDivider, and adds an equivalent control for each. If the ID is missing,
        /// or neither source returns contacts, the MPFOutput comes back with Html left unset.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data,
            List<MultiPartFormPageItemData> PageDatas)
        {
            var output = new MPFOutput();

            var StudentPersonIdData = Data.Where(x => x.PropertyName == "StudentPersonID").FirstOrDefault();
            if (StudentPersonIdData != null && !String.IsNullOrEmpty(StudentPersonIdData.TextValue))
            {
                var VerifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                bool Verified = (VerifiedData != null && Convert.ToBoolean(VerifiedData.TextValue));

                // Permanent contacts are looked up with the student's person ID as parent. The
                // same TextValue is parsed again below, so it must be a valid Guid string, or new
                // Guid throws FormatException.
                var PermContacts = Contact.App.GetByParentID(new Guid(StudentPersonIdData.TextValue));

                var YesFilter = new QueryModifier();
                YesFilter.AddColumnFilter(new ColumnFilter("IsEmergency", "System.Boolean", "true"));
                // Person joins for the student; the loop below drops the entry whose other person
                // is the student, and any entry not marked as emergency.
                var GuardianContacts = PersonJoin.App.GetListBothSidesForSummary(new Guid(StudentPersonIdData.TextValue));

                // The block runs when at least one list has entries, so Html is set even if every
                // guardian is later skipped. For example, no permanent contacts and two
                // non-emergency guardians give Html an empty string.
                if ((PermContacts != null && PermContacts.Count > 0) || (GuardianContacts != null && GuardianContacts.Count > 0))
                {
                    var html = new StringBuilder();

                    if (PermContacts != null && PermContacts.Count > 0)
                    {
                        // Permanent contacts are shown in ascending Order, and all of them are
                        // shown whether or not they are emergency contacts, unlike the guardians
                        // below.
                        foreach (Contact.Full item in PermContacts.OrderBy(x => x.Order))
                        {
                            // The address parts are joined into one line for the Address cell.
                            var CAddress = AddressHelper.MakeAddressForReportNoCrLf(
                                item.AddressLine1,
                                item.AddressLine2,
                                item.City,
                                item.Region,
                                item.PostalCode,
                                item.CountryCode).ToString();

                            // Each EmitCell takes a label, a value and two numbers; in every row
                            // the second numbers add up to 12 (4+8, 12, or 4+4+4).
                            var Rows = new List<EmitRow>();
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("First Name", item.FirstName, 1, 4),
                                new EmitCell("Last Name", item.LastName, 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Relation Type", item.RelationType, 1, 4),
                                new EmitCell("Email Address", item.EmailAddress, 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Is Emergency", YesNo(item.IsEmergency), 1, 4),
                                new EmitCell("Can Pick Up", YesNo(item.CanPickup), 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Address", NotEntered(CAddress), 3, 12)
                                }));
                            // Email Address appears twice in each table: raw in the second row and
                            // through NotEntered here.
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Email Address", NotEntered(item.EmailAddress), 3, 12)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Home Phone Number", NotEntered(item.HomePhoneNumber), 1, 4),
                                new EmitCell("Cell Phone Number", NotEntered(item.CellPhoneNumber), 1, 4),
                                new EmitCell("Work Phone Number", NotEntered(item.WorkPhoneNumber), 1, 4)
                                }));

                            var emitRows = Rows;
                            // The same rows feed both the HTML table and the control below, so the
                            // two outputs stay in step, one table per contact.
                            var partHTML = EmitTable(emitRows.ToArray());
                            html.Append(partHTML);
                            html.Append(HtmlDivider);

                            output.Controls.Add(EmitTableDevEx(emitRows.ToArray()));
                        }
                    }

                    if (GuardianContacts != null && GuardianContacts.Count > 0)
                    {
                        foreach (PersonJoin.Full item in GuardianContacts)
                        {
                            // Skips the join entry that points back to the student, comparing the
                            // Guid's string form with the saved TextValue.
                            if (item.OtherPersonID.ToString() == StudentPersonIdData.TextValue)
                                continue;

                            if (!item.IsEmergency)
                                continue;

                            // Stays empty when the person has no address, so the Address cell
                            // still receives a value to pass to NotEntered.
                            String CAddress = "";
                            if (item.Address != null)
                            {
                                CAddress = AddressHelper.MakeAddressForReportNoCrLf(
                                    item.Address.Address1,
                                    item.Address.Address2,
                                    item.Address.City,
                                    item.Address.Region,
                                    item.Address.PostalCode,
                                    item.Address.CountryCode).ToString();
                            }

                            var Rows = new List<EmitRow>();
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("First Name", item.PersonFirstname, 1, 4),
                                new EmitCell("Last Name", item.PersonLastname, 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Relation Type", item.RelativeTypeTitle, 1, 4),
                                new EmitCell("Email Address", item.DefaultEmailAddressTitle, 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Is Emergency", YesNo(item.IsEmergency), 1, 4),
                                new EmitCell("Can Pick Up", YesNo(item.CanPickup), 2, 8)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Address", NotEntered(CAddress), 3, 12)
                                }));
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Email Address", NotEntered(item.DefaultEmailAddressTitle), 3, 12)
                                }));
                            // Each phone is the first number whose type title is Home, Cell or
                            // Work; a type with no number yields null.
                            Rows.Add(new EmitRow(new[] {
                                new EmitCell("Home Phone Number", NotEntered(item.PhoneNumbers.Where(x => x.PhoneNumberTypeTitle == "Home").Select(x => x.PhoneNumberTitle).FirstOrDefault()), 1, 4),
                                new EmitCell("Cell Phone Number", NotEntered(item.PhoneNumbers.Where(x => x.PhoneNumberTypeTitle == "Cell").Select(x => x.PhoneNumberTitle).FirstOrDefault()), 1, 4),
                                new EmitCell("Work Phone Number", NotEntered(item.PhoneNumbers.Where(x => x.PhoneNumberTypeTitle == "Work").Select(x => x.PhoneNumberTitle).FirstOrDefault()), 1, 4)
                                }));

                            var emitRows = Rows;
                            var partHTML = EmitTable(emitRows.ToArray());
                            html.Append(partHTML);
                            html.Append(HtmlDivider);

                            output.Controls.Add(EmitTableDevEx(emitRows.ToArray()));
                        }
                    }
                    // Set once after both loops, so permanent contacts come first and guardians
                    // follow.
                    output.Html = html.ToString();
                }
            }
            return output;
        }

        public override List<string> DesignDataFields
        {
            get { return new List<string> { "Message" }; }
        }

        public override List<LayoutFieldConfiguration> DesignFields
        {
            get
            {
                var result = new List<LayoutFieldConfiguration> 
                { 
                    FieldConfiguration.HtmlEditor("Message", "Message to Users"),
                };

                return result;
            }
        }

        public override List<string> RuntimeDataFields
        {
            // Values bound at runtime; StudentPersonID and ParentSystemClassID come from
            // RuntimeAdditionalData, since RuntimeFields has no input for them.
            get { return new List<string> { "Verified", "StudentPersonID", "ParentSystemClassID" }; }
        }

        public override Dictionary<string, string> ViewDisplayLabels
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {"Verified", "User Accepted"}
                };
            }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                // Order on the page: the design message, the contact subview for the student
                // (StudentPersonID mapped to the subview's PersonID), then the verification prompt
                // and checkbox in a horizontal container with anchor value 100.
                var result = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{Message}}"),
                    SubviewConfiguration.Simple(null, typeof(ContactView), "FORENROLLMENTMPF")
                        .WithMap("StudentPersonID", "PersonID").WithCssClass("tw-view-no-min"),

                    ContainerConfiguration.Horizontal(
                        SizeConfiguration.AnchorValue(100),
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                            FieldConfiguration.CheckBox("Verified").WithWrapperCssClass("tw-hide-control-label")
                        })

                };

                return result;
            }
        }

        /// <summary>
        /// Resolves the student for this form instance. A request whose parent is an Enrollment
        /// gives that enrollment's person, and one whose parent is a Person gives its ID directly.
        /// A lead contract tied to the instance is checked afterwards and, when found, overwrites
        /// either value with the ID from GetOrCreatePersonIDForLeadContract.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var result = new ParameterDictionary();

            var MPFIID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            // Every lookup below depends on the instance ID, so the call throws instead of
            // returning partial data.
            if (MPFIID == null) throw new Exception("A MultiPartFormInstanceID was not provided!");
            var Requests = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(MPFIID.Value);
            if (Requests != null && Requests.Count > 0)
            {
                // When several requests exist, only the first is used.
                var Request = Requests.FirstOrDefault();
                if (Request.ParentSystemClassID == new Enrollment().GetSystemClassId())
                {

                    var StudentPerson = Person.App.GetForEnrollment(Request.ParentID);
                    if (StudentPerson != null)
                    {
                        result["StudentPersonID"] = StudentPerson.PersonID;
                    }
                }

                else if (Request.ParentSystemClassID == new Person().GetSystemClassId())
                {
                    result["StudentPersonID"] = Request.ParentID;
                }
            }

            var Contract = LeadContract.App.GetByMultiPartFormInstanceID(MPFIID.Value).FirstOrDefault();
            if (Contract != null)
            {
                result["StudentPersonID"] = LeadContract.App.GetOrCreatePersonIDForLeadContract(Contract.LeadContractID);
            }

            // Set whichever branch ran, even when no StudentPersonID was found.
            result["ParentSystemClassID"] = new Person().GetSystemClassId();
            return result;
        }

        /// <summary>
        /// Checks the bound Verified and StudentPersonID properties, not Parameters; when Validate
        /// is false it returns Success without any checks.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

            if (Validate)
            {
                if (IsRequired && !Verified)
                {
                    result.AddResult("Verified", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                }

                // Minimum count from the EmergencyContactsRequired client setting; zero or less
                // turns this check off, and it applies whether or not the step is required.
                int MinEC = ClientSettingBase<int, Platform.Application.ClientSettings.EmergencyContactsRequired>.GetValue();
                if (MinEC > 0)
                {
                    var StudentID = StudentPersonID;

                    List<Contact> Contacts = Contact.App.GetForPersonByParentIDAndAddress(StudentID);
                    if (Contacts != null) Contacts = Contacts.Where(x => x.IsEmergency).ToList();

                    List<PersonJoin> Guardians = PersonJoin.App.GetEmergencyGuardians(StudentID);

                    // Sums the permanent contacts flagged IsEmergency and the emergency guardians,
                    // with a null list counting as zero. For example, MinEC 3 with one contact and
                    // one guardian gives Count 2, and the message asks for 1 more.
                    int Count = Contacts == null ? 0 : Contacts.Count;
                    Count += Guardians == null ? 0 : Guardians.Count;

                    if (Count < MinEC)
                    {
                        // The message carries HTML line breaks and coloured spans, so it reads
                        // correctly only where it is shown as HTML.
                        result.AddResult("Contacts", String.Format(@"You must have at least {0} Emergency Contacts, counting related people.<br/>
                                                                    Please add {1} more contacts.<br/>
                                                                    <span style=""color:Red;"">Please Note</span>: Only Permanent Contacts and Contacts marked as ""Emergency: <span style=""color:Green;"">Yes</span>"" are included in this count.", 
                                                                    MinEC, MinEC - Count));
                    }
                }
            }

            return result;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            // Returns the data unchanged; no display title is derived.
            return Data;
        }
    }
}
