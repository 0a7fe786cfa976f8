/*
 * Shows a lead's household contact details through an embedded subview and asks the user to
 * confirm that they are accurate. LeadID is not typed in by the user. RuntimeAdditionalData
 * derives it from the form instance by first looking for a linked lead application and then for a
 * linked lead contract. Validation on a required step demands the verification tick and a saved
 * primary household that has an address and a first guardian. EmitOutput reloads the contact shape
 * for the stored LeadID and resolves addresses, people and relation titles. ProcessHousehold then
 * turns each of the two households into rows that are emitted as HTML and as report controls.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class LeadContactUpdateMPFView : MPFViewBase
    {
        [DataField, DoNotEncode]
        public string Message { get; set; }
        [DataField, NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Verified { get; set; }
        [DataField]
        public Guid LeadID { get; set; }

        public override string Title
        {
            get
            {
                return "Lead Household Management";
            }
        }
        public override Guid MPFBaseID
        {
            get { return new Guid("F7AB69B3-9ED3-479C-BDA5-974F6AF1A436"); }
        }
        public override bool UsesVerified
        {
            get
            {
                return true;
            }
        }
        public override List<int> CanOperateOnSystemClasses
        {
            get
            {
                return new List<int>()
                {
                    new LeadApplication().GetSystemClassId(),
                    new LeadContract().GetSystemClassId()
                };
            }
        }

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput o = new MPFOutput();
            // The stored LeadID value is what drives the whole summary. Without a non-empty value,
            // the method returns a blank MPFOutput.
            MultiPartFormInstanceData PersonIDData = Data.Where(x => x.PropertyName == "LeadID").FirstOrDefault();
            if (PersonIDData != null && !string.IsNullOrEmpty(PersonIDData.TextValue))
            {

                //gather the data
                MultiPartFormInstanceData VerifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                bool Verified = VerifiedData == null ? false : Convert.ToBoolean(VerifiedData.TextValue);

                List<EmitRow> Rows = new List<EmitRow>();
                
                PublicLeadContactShape ContactShape;

                // The stored text must parse as a GUID; new Guid throws a FormatException
                // otherwise. The contact shape is looked up by that lead ID.
                ContactShape = Application.Lead.App.GetPublicLeadContactShapeNoGuessing(new Guid(PersonIDData.TextValue));
                // When no contact shape exists for the lead, the output stays empty rather than
                // showing partial rows.
                if (ContactShape == null) return o;

                Lead Lead = Application.Lead.App.Get(ContactShape.LeadID);

                // Each optional ID is resolved only when it is set. A null ID yields a null
                // address string, which ProcessHousehold shows as the household's value.
                Address Address1 = ContactShape.Household1AddressID == null ? null : Application.Address.App.Get(ContactShape.Household1AddressID.Value);
                string AddressString1 = Address1 == null ? null : AddressHelper.MakeAddressForReportNoCrLf(Address1.Address1, Address1.Address2, Address1.City, Address1.Region, Address1.PostalCode, Address1.CountryCode);

                // The name is built as "Firstname Lastname"; a missing person gives a null name,
                // which makes ProcessHousehold skip that guardian's rows.
                Person Guardian1_1 = ContactShape.Household1Guardian1PersonID == null ? null : Application.Person.App.Get(ContactShape.Household1Guardian1PersonID.Value);
                string Guardian1_1Name = Guardian1_1 == null ? null : String.Format("{0} {1}", Guardian1_1.Firstname, Guardian1_1.Lastname);
                RelativeType Guardian1_1RelativeType = ContactShape.Household1Guardian1RelativeTypeID == null ? null : Application.RelativeType.App.Get(ContactShape.Household1Guardian1RelativeTypeID.Value);
                // Picks a gender-specific title. Gender "M" or "m" gives MaleTitle, and "F" or "f"
                // gives FemaleTitle. A missing person, a null gender or any other value falls back
                // to the generic Title. The null-conditional operators keep a missing person from
                // throwing once a relative type was found.
                string Guardian1_1RelativeTypeTitle = Guardian1_1RelativeType == null ? null : Guardian1_1?.Gender?.ToLower() == "m" ? Guardian1_1RelativeType.MaleTitle : Guardian1_1?.Gender?.ToLower() == "f" ? Guardian1_1RelativeType.FemaleTitle : Guardian1_1RelativeType.Title;

                Person Guardian1_2 = ContactShape.Household1Guardian2PersonID == null ? null : Application.Person.App.Get(ContactShape.Household1Guardian2PersonID.Value);
                string Guardian1_2Name = Guardian1_2 == null ? null : String.Format("{0} {1}", Guardian1_2.Firstname, Guardian1_2.Lastname);
                RelativeType Guardian1_2RelativeType = ContactShape.Household1Guardian2RelativeTypeID == null ? null : Application.RelativeType.App.Get(ContactShape.Household1Guardian2RelativeTypeID.Value);
                string Guardian1_2RelativeTypeTitle = Guardian1_2RelativeType == null ? null : Guardian1_2?.Gender?.ToLower() == "m" ? Guardian1_2RelativeType.MaleTitle : Guardian1_2?.Gender?.ToLower() == "f" ? Guardian1_2RelativeType.FemaleTitle : Guardian1_2RelativeType.Title;

                // The argument order must match ProcessHousehold's parameter list exactly, because
                // most parameters are strings and a swap would still compile.
                Rows.AddRange(ProcessHousehold("Primary", ContactShape.Household1Choice, AddressString1, ContactShape.Household1Guardian1Choice,
                                            Guardian1_1Name, Guardian1_1RelativeTypeTitle, ContactShape.Household1Guardian1IsGuardian, ContactShape.Household1Guardian1ReceiveCommunication, ContactShape.Household1Guardian1Phone, ContactShape.Household1Guardian1Email,
                                            ContactShape.Household1Guardian2Choice,
                                            Guardian1_2Name, Guardian1_2RelativeTypeTitle, ContactShape.Household1Guardian2IsGuardian, ContactShape.Household1Guardian2ReceiveCommunication, ContactShape.Household1Guardian2Phone, ContactShape.Household1Guardian2Email));

                // The secondary household repeats the same resolution steps using the Household2
                // fields of the shape.
                Address Address2 = ContactShape.Household2AddressID == null ? null : Application.Address.App.Get(ContactShape.Household2AddressID.Value);
                string AddressString2 = Address2 == null ? null : AddressHelper.MakeAddressForReportNoCrLf(Address2.Address1, Address2.Address2, Address2.City, Address2.Region, Address2.PostalCode, Address2.CountryCode);

                Person Guardian2_1 = ContactShape.Household2Guardian1PersonID == null ? null : Application.Person.App.Get(ContactShape.Household2Guardian1PersonID.Value);
                string Guardian2_1Name = Guardian2_1 == null ? null : String.Format("{0} {1}", Guardian2_1.Firstname, Guardian2_1.Lastname);
                RelativeType Guardian2_1RelativeType = ContactShape.Household2Guardian1RelativeTypeID == null ? null : Application.RelativeType.App.Get(ContactShape.Household2Guardian1RelativeTypeID.Value);
                string Guardian2_1RelativeTypeTitle = Guardian2_1RelativeType == null ? null : Guardian2_1?.Gender?.ToLower() == "m" ? Guardian2_1RelativeType.MaleTitle : Guardian2_1?.Gender?.ToLower() == "f" ? Guardian2_1RelativeType.FemaleTitle : Guardian2_1RelativeType.Title;

                Person Guardian2_2 = ContactShape.Household2Guardian2PersonID == null ? null : Application.Person.App.Get(ContactShape.Household2Guardian2PersonID.Value);
                string Guardian2_2Name = Guardian2_2 == null ? null : String.Format("{0} {1}", Guardian2_2.Firstname, Guardian2_2.Lastname);
                RelativeType Guardian2_2RelativeType = ContactShape.Household2Guardian2RelativeTypeID == null ? null : Application.RelativeType.App.Get(ContactShape.Household2Guardian2RelativeTypeID.Value);
                string Guardian2_2RelativeTypeTitle = Guardian2_2RelativeType == null ? null : Guardian2_2?.Gender?.ToLower() == "m" ? Guardian2_2RelativeType.MaleTitle : Guardian2_2?.Gender?.ToLower() == "f" ? Guardian2_2RelativeType.FemaleTitle : Guardian2_2RelativeType.Title;
                
                // The "Secondary" title and the Household2 values produce the second block of rows
                // after the primary block.
                Rows.AddRange(ProcessHousehold("Secondary", ContactShape.Household2Choice, AddressString2, ContactShape.Household2Guardian1Choice,
                                            Guardian2_1Name, Guardian2_1RelativeTypeTitle, ContactShape.Household2Guardian1IsGuardian, ContactShape.Household2Guardian1ReceiveCommunication, ContactShape.Household2Guardian1Phone, ContactShape.Household2Guardian1Email,
                                            ContactShape.Household2Guardian2Choice,
                                            Guardian2_2Name, Guardian2_2RelativeTypeTitle, ContactShape.Household2Guardian2IsGuardian, ContactShape.Household2Guardian2ReceiveCommunication, ContactShape.Household2Guardian2Phone, ContactShape.Household2Guardian2Email));
                //Gather overall view 
                o.Html = EmitTable(Rows.ToArray());
                // Replaces the Controls list outright, so any controls already on the output are
                // discarded.
                o.Controls = new List<XRControl>() { EmitTableDevEx(Rows.ToArray()) };
            }
            return o;
        }

        /// <summary>
        /// Builds rows for one household. A household whose choice is "None" yields a single row
        /// reading None. Otherwise it yields an address row, plus two rows (name/relation/flags,
        /// then phone/email) for each guardian whose name is non-empty. For example, a household
        /// with only guardian 1 named gives three rows.
        /// </summary>
        List<EmitRow> ProcessHousehold(string HouseholdTitle, string HouseholdChoice, string Address,
                                        string Guardian1Choice, string Guardian1Name, string Guardian1RelativeTypeTitle, bool Guardian1LegalGuardian, bool Guardian1ReceiveCommunications, string Guardian1Phone, string Guardian1Email,
                                        string Guardian2Choice, string Guardian2Name, string Guardian2RelativeTypeTitle, bool Guardian2LegalGuardian, bool Guardian2ReceiveCommunications, string Guardian2Phone, string Guardian2Email)
        {
            List<EmitRow> rows = new List<EmitRow>();
            // The comparison is exact and case-sensitive. With "None", any guardian data passed in
            // is ignored.
            if (HouseholdChoice == "None")
            {
                rows.Add(new EmitRow(new EmitCell($"{HouseholdTitle} Household", "None", 4, 12)));
            }
            else
            {
                rows.Add(new EmitRow(new EmitCell($"{HouseholdTitle} Household", Address, 4, 12)));
                // A guardian with no name is left out entirely, even if a phone or email was
                // supplied.
                if (!String.IsNullOrEmpty(Guardian1Name))
                {
                    rows.Add(new EmitRow(new EmitCell("Name", Guardian1Name, 1, 4), new EmitCell("Relation", Guardian1RelativeTypeTitle, 1, 4), new EmitCell("Legal Guardian?", Guardian1LegalGuardian ? "Yes" : "No", 1, 2), new EmitCell("Receive Comm?", Guardian1ReceiveCommunications ? "Yes" : "No", 1, 2)));
                    // A null phone or email is shown as an empty string so the cell still renders.
                    rows.Add(new EmitRow(new EmitCell("Phone", Guardian1Phone == null ? "" : Guardian1Phone, 2, 6), new EmitCell("Email", Guardian1Email == null ? "" : Guardian1Email, 2, 6)));
                }
                if (!String.IsNullOrEmpty(Guardian2Name))
                {
                    rows.Add(new EmitRow(new EmitCell("Name", Guardian2Name, 1, 4), new EmitCell("Relation", Guardian2RelativeTypeTitle, 1, 4), new EmitCell("Legal Guardian?", Guardian2LegalGuardian ? "Yes" : "No", 1, 2), new EmitCell("Receive Comm?", Guardian2ReceiveCommunications ? "Yes" : "No", 1, 2)));
                    rows.Add(new EmitRow(new EmitCell("Phone", Guardian2Phone == null ? "" : Guardian2Phone, 2, 6), new EmitCell("Email", Guardian2Email == null ? "" : Guardian2Email, 2, 6)));
                }
            }
            return rows;
        }
        
        /// <summary>
        /// "Contacts" is the property name the embedded subview binds to. It appears in
        /// RuntimeDataFields but is excluded here from storage and conversion.
        /// </summary>
        public override List<string> DontStoreOrConvertDataFields
        {
            get
            {
                return new List<string>()
                {
                    "Contacts"
                };
            }
        }

        public override List<string> DesignDataFields
        {
            get
            {
                return new List<string>() {
                    "Message"
                };
            }
        }
        public override List<LayoutFieldConfiguration> DesignFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.HtmlEditor("Message","Message to Users"),
                    
                };
            }
        }

        public override List<string> RuntimeDataFields
        {
            get
            {
                return new List<string>() {
                    "Verified","LeadID","Contacts"
                };
            }
        }
        /// <summary>
        /// Output and listings show the Verified field under the label "User Accepted".
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels {
            get { return new Dictionary<string, string>()
            {
                { "Verified", "User Accepted" }
            }; }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                List<LayoutFieldConfiguration> list = new List<LayoutFieldConfiguration>();
                // The designer's Message is rendered first, above the contact subview.
                list.Add(FieldConfiguration.TemplateField("{{Message}}"));
                // Embeds PublicLeadContactView under the property name "Contacts", passing "null"
                // and "QUICKVIEWWITHGUESS" as they stand.
                list.Add(SubviewConfiguration.Simple("null",typeof(PublicLeadContactView),"QUICKVIEWWITHGUESS").WithPropertyName("Contacts").WithCssClass("tw-view-no-min"));
                // The instruction heading and the Verified checkbox share one horizontal container
                // placed after the subview, with the checkbox's own label hidden by CSS class.
                list.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                    FieldConfiguration.CheckBox("Verified").WithWrapperCssClass("tw-hide-control-label"),
                        
                }));
                    
                return list;
            }
        }

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            ParameterDictionary ret = new ParameterDictionary();
            // LeadID is recomputed from the form instance on each call instead of being entered by
            // the user, and it may be null.
            ret["LeadID"] = DeriveLeadID(Parameters);
            return ret;
        }
        /// <summary>
        /// Requires a MultiPartFormInstanceID parameter and throws when it is absent. A linked lead
        /// application takes precedence over a linked lead contract, and the first match in the
        /// returned list is used. Returns null when neither kind of record is linked.
        /// </summary>
        Guid? DeriveLeadID(ParameterDictionary Parameters)
        {
            Guid? MultiPartFormInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            if (MultiPartFormInstanceID == null) throw new Exception("A MultiPartFormInstanceID was not provided!");
            var InstanceWithParent = LeadApplication.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID.Value);
            if (InstanceWithParent != null && InstanceWithParent.Count > 0)
            {
                return InstanceWithParent.FirstOrDefault().LeadID;
            }
            var ContractWithParent = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID.Value);
            if (ContractWithParent != null && ContractWithParent.Count > 0)
            {
                return ContractWithParent.FirstOrDefault().LeadID;
            }
            return null;
        }
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            // Nothing is checked unless Validate is set. Both checks below also require
            // IsRequired.
            if (Validate)
            {
                if (IsRequired)
                {
                    if (!Verified)
                    {
                        vrc.AddResult("Verified", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                    }
                }
                if (IsRequired)
                {
                    Guid? LeadID = DeriveLeadID(Parameters);
                    // Validates what is already saved for the lead, read through the same lookup
                    // EmitOutput uses, not the values in Parameters.
                    PublicLeadContactShape ContactShape = Application.Lead.App.GetPublicLeadContactShapeNoGuessing(LeadID.Value);

                    // Checks run in order and only the first failure is reported. A missing shape
                    // and a missing primary address share the same key and message.
                    if (ContactShape == null) vrc.AddResult("Household1AddressID", "Please indicate the primary household");
                    else if (ContactShape.Household1AddressID == null)
                    {
                        vrc.AddResult("Household1AddressID", "Please indicate the primary household");
                    }
                    else if (ContactShape.Household1Guardian1PersonID == null)
                    {
                        vrc.AddResult("Household1Guardian1PersonID", "Please indicate at least one contact at the primary household.");
                    }
                }
            }
            return vrc;
        }
        /// <summary>
        /// The display title data is passed back unchanged.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
    }
}
