/*
 * A form step that shows a person's contact details and asks the user to confirm, with a checkbox,
 * that they are correct. At run time it shows the configured message, subviews for addresses,
 * email addresses and phone numbers, and the checkbox. EmitOutput reads the stored ParentID, loads
 * that Person, and builds a name table plus one table each for addresses, phone numbers and email
 * addresses. It appends each table both as a DevExpress control and as HTML. Validation checks
 * only the checkbox, and only when the step is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;

using DevExpress.XtraReports.UI;


namespace Galsanex.Platform.Application.Views
{
    public class VerifyPersonAPEDataMPF : MPFViewBase
    {
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// The NiceName text is the checkbox statement the user agrees to; on display the value is
        /// labelled "User Accepted".
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Verified { get; set; }

        /// <summary>
        /// EmitOutput reads this value back from stored text and parses it as a Guid to load the
        /// Person.
        /// </summary>
        [DataField]
        public Guid ParentID { get; set; }

        [DataField]
        public int? ParentSystemClassID { get; set; }

        public override string Title => "Verify Person's Address, Phone, and Email Address information";

        public override Guid MPFBaseID => new Guid("4C4A82A8-D069-4E43-8F41-A5F3995C841A");

        public override List<int> CanOperateOnSystemClasses => new List<int> { new Person().GetSystemClassId() };

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput output = new MPFOutput();

            // When no ParentID row exists or its text is empty, the output is returned with no
            // controls and no HTML.
            MultiPartFormInstanceData parentData = Data.Where(x => x.PropertyName == "ParentID").FirstOrDefault();
            if (parentData != null && !string.IsNullOrEmpty(parentData.TextValue))
            {
                var parentPageItemData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                bool wasVerified = parentPageItemData != null && Convert.ToBoolean(parentPageItemData.TextValue);

                // new Guid throws a FormatException if the stored text is not a valid Guid.
                Person.Full parent = Person.App.GetFull(new Guid(parentData.TextValue));

                var rowsR = new List<EmitRow>();
                rowsR.Add(new EmitRow(new[] {
                    new EmitCell("First Name", parent.Firstname, 1, 4),
                    new EmitCell("Last Name", parent.Lastname, 2, 8)
                }));

                var rows = rowsR;
                output.Controls.Add(EmitTableDevEx(rows.ToArray()));
                // Html is built with += so that the sections join in order; every section after
                // the name table is preceded by a line break.
                output.Html += EmitTable(rows.ToArray());

                if (parent.Addresses != null && parent.Addresses.Count > 0)
                {
                    rows = new List<EmitRow>();
                    bool first = true;
                    // Sorting descending on Default puts default entries first, and ties keep
                    // their stored order. Only the first row gets the "Addresses" label and, if it
                    // is the default, a "(Default) " prefix; later rows have a null label. For
                    // example, a default Home address and a Work address give "(Default) Home: …"
                    // and then "Work: …".
                    foreach (var address in parent.Addresses.OrderByDescending(x => x.Default))
                    {
                        var theAddress = AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode);
                        if (first)
                        {
                            first = false;
                            rows.Add(new EmitRow(new[] { new EmitCell("Addresses", $"{(address.Default ? "(Default) " : "")}{address.AddressTypeTitle}: {theAddress}", 1, 12) }));
                        }
                        else
                        {
                            rows.Add(new EmitRow(new[] { new EmitCell(null, $"{address.AddressTypeTitle}: {theAddress}", 1, 12) }));
                        }
                    }

                    output.Controls.Add(EmitTableDevEx(true, rows.ToArray()));
                    output.Html += "<br/>" + EmitTable(true, rows.ToArray());
                }

                // Phone numbers follow the same pattern: default first, with the label and default
                // prefix only on the first row.
                if(parent.PhoneNumbers != null && parent.PhoneNumbers.Count > 0)
                {
                    rows = new List<EmitRow>();
                    bool first = true;
                    foreach (var phoneNumber in parent.PhoneNumbers.OrderByDescending(x => x.Default))
                    {
                        
                        if (first)
                        {
                            first = false;
                            rows.Add(new EmitRow(new[] { new EmitCell("Phone Numbers", $"{(phoneNumber.Default ? "(Default) " : "")}{phoneNumber.PhoneNumberTypeTitle}: {phoneNumber.PhoneNumberTitle}", 1, 12) }));
                        }
                        else
                        {
                            rows.Add(new EmitRow(new[] { new EmitCell(null, $"{phoneNumber.PhoneNumberTypeTitle}: {phoneNumber.PhoneNumberTitle}", 1, 12) }));
                        }


                    }

                    output.Controls.Add(EmitTableDevEx(true, rows.ToArray()));
                    output.Html += "<br/>" + EmitTable(true, rows.ToArray());
                }

                // Email addresses follow the same pattern; a list that is null or empty adds no
                // section at all.
                if (parent.EmailAddresses != null && parent.EmailAddresses.Count > 0)
                {
                    rows = new List<EmitRow>();
                    bool first = true;
                    foreach (var ea in parent.EmailAddresses.OrderByDescending(x => x.Default))
                    {

                        if (first)
                        {
                            first = false;
                            rows.Add(new EmitRow(new[] { new EmitCell("Email Addresses", $"{(ea.Default? "(Default) " : "")}{ea.EmailTypeTitle}: {ea.EmailAddressTitle}", 1, 12) }));
                        }
                        else
                        {
                            rows.Add(new EmitRow(new[] { new EmitCell(null, $"{ea.EmailTypeTitle}: {ea.EmailAddressTitle}", 1, 12) })); 
                        }

 
                    }

                    output.Controls.Add(EmitTableDevEx(true, rows.ToArray()));
                    output.Html += "<br/>" + EmitTable(true, rows.ToArray());
                }

            }
            
            return output;
        }

        public override List<string> DesignDataFields => new List<string>
        {
            nameof(Message)
        };

        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>() { { nameof(Verified), "User Accepted" } };

        public override List<LayoutFieldConfiguration> DesignFields =>
            new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.HtmlEditor(nameof(Message), "Message to Users"),
            };

        /// <summary>
        /// ParentID and ParentSystemClassID are runtime data even though the layout below shows no
        /// control for them.
        /// </summary>
        public override List<string> RuntimeDataFields => new List<string>() { nameof(Verified), nameof(ParentID), nameof(ParentSystemClassID), nameof(Message) };

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                List<LayoutFieldConfiguration> f = new List<LayoutFieldConfiguration>();

                f.Add(FieldConfiguration.TemplateField("{{Message}}"));
                f.Add(SubviewConfiguration.Simple("Addresses", typeof(MyAccountAddressJoinNiceView), "NICE").WithCssClass("tw-space-after-nice-view"));
                f.Add(SubviewConfiguration.Simple("Email Addresses", typeof(MyAccountEmailAddressView), "NICE").WithCssClass("tw-space-after-nice-view"));
                f.Add(SubviewConfiguration.Simple("Phone Numbers", typeof(MyAccountPhoneNumberJoinNiceView), "NICE").WithCssClass("tw-space-after-nice-view"));


                // The heading and checkbox sit in one horizontal container; the wrapper class
                // hides the checkbox's own label, so the NiceName statement does not appear there.
                f.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100),
                    new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                        FieldConfiguration.CheckBox(nameof(Verified)).WithWrapperCssClass("tw-hide-control-label")
                    }
                ));

                return f;
            }
        }

        /// <summary>
        /// Always returns an empty dictionary, never null.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var dict = new ParameterDictionary();

            return dict;
        }

        /// <summary>
        /// Reads the Verified property rather than Parameters, so it relies on that property
        /// already holding the posted value. The Validate flag is ignored, and when the step is not
        /// required it always returns Success.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            ValidationResultCollection retVals = ValidationResultCollection.Success;

            if(IsRequired && !Verified)
            {
                retVals.AddResult(nameof(Verified), $"You must agree that contact information is correct by checking the box.");
            }

            return retVals;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data) => Data;
    }
}
