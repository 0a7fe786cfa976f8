/*
 * Shows a designer-set fee with a message, asks the user to tick an agreement box, and reports the
 * fee, the answer and the payment status as a summary. Message and FeeAmount are design-time
 * fields, while Agree is the only value the user fills in at runtime. RuntimeAdditionalData sets
 * Agree to false when no value has been submitted yet. DoOutsideSaveAndOrValidate rejects an
 * unticked box on a required, validated step. EmitOutput builds one summary row from the stored
 * instance data, the page item data and the latest invoice status, and emits that row as HTML and
 * as a report control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using System.Dynamic;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Views
{
    public class FeeMPFView : MPFViewBase
    {
        [DataField, DoNotEncode]
        public string Message { get; set; }
        [DataField]
        public decimal? FeeAmount { get; set; }
        [DataField, NiceName("Check here to agree to this fee")]
        public bool Agree { get; set; }


        public override string Title
        {
            get
            {
                return "Fee";
            }
        }
        public override Guid MPFBaseID
        {
            get { return new Guid("5033E896-605F-4D15-8BD8-4755E92E4B50"); }
        }

        public override List<int> CanOperateOnSystemClasses
        {
            get
            {
                return new List<int>()
                {
                    new Person().GetSystemClassId(),
                    new LeadApplication().GetSystemClassId(),
                    new LeadContract().GetSystemClassId(),
                    new Enrollment().GetSystemClassId(),
                };
            }
        }

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput o = new MPFOutput();

            //gather the data
            MultiPartFormInstanceData AgreedData = Data.Where(x => x.PropertyName == "Agree").FirstOrDefault();
            // A missing record or empty text gives an HTML-escaped "<Not Answered>". Otherwise
            // Convert.ToBoolean parses the stored text, so "True" gives "Yes", "False" gives "No",
            // and any other non-boolean text throws a FormatException.
            string Agreed = AgreedData == null || String.IsNullOrEmpty(AgreedData.TextValue) ? "&lt;Not Answered&gt;" : Convert.ToBoolean(AgreedData.TextValue) ? "Yes" : "No";
            // FeeAmount is a design field, so it is read from the page item data rather than from
            // the user's instance data.
            MultiPartFormPageItemData FeeData = PageDatas.Where(X => X.PropertyName == "FeeAmount").FirstOrDefault();
            // Formatted as currency with two decimals in the current culture; for example, "25.5"
            // becomes $25.50 under en-US.
            string Fee = FeeData == null ? "*Unknown Fee Amount*" : String.Format("{0:C2}", Convert.ToDecimal(FeeData.TextValue));

            string Paid = "";
            // Payment state comes from the invoice tied to this form instance, not from anything
            // stored in this step.
            InvoiceLatestStatus ils = MultiPartFormInstance.App.GetLatestInvoiceStatus(MultiPartFormInstanceID);
            if (ils == null)
            {
                Paid = "&lt;Payment step not complete&gt;";
            }
            else
            {
                // Any status other than these three leaves Paid as an empty string.
                if (ils.Status == InvoiceLatestStatusEnum.PaidInFull) Paid = "Yes";
                else if (ils.Status == InvoiceLatestStatusEnum.Pending) Paid = "Payment is pending";
                else if (ils.Status == InvoiceLatestStatusEnum.Declined) Paid = "Payment was declined";
            }

            //emit the output
            EmitRow r = new EmitRow(new EmitCell("Fee Amount", Fee), new EmitCell("Agreed", Agreed), new EmitCell("Paid", Paid));
            // The same row feeds both the HTML output and the DevExpress report table, so the two
            // stay consistent.
            o.Html = EmitTable(r);
            o.Controls.Add(EmitTableDevEx(r));
            return o;
        }


        public override List<string> DesignDataFields
        {
            get
            {
                return new List<string>() {
                    "Message","FeeAmount"
                };
            }
        }
        public override List<LayoutFieldConfiguration> DesignFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.MoneyField("FeeAmount", null, new MoneyFieldConfiguration() {AllowNegative=false}),
                    FieldConfiguration.HtmlEditor("Message","Message to User"),
                    
                };
            }
        }

        public override List<string> RuntimeDataFields
        {
            get
            {
                return new List<string>() {
                    "Agree"
                };
            }
        }
        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField(@"{{Message}}<br/>Fee Amount: ${{FeeAmount}}"),
                    FieldConfiguration.CheckBox("Agree"),
                        
                };
            }
        }

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            // Only an absent or null Agree value is seeded to false, so the checkbox starts
            // unticked; returning null adds nothing when a value already exists.
            if (Parameters.GetValueOr<bool?>("Agree", null) == null)
            {
                ParameterDictionary ret = new ParameterDictionary();
                ret["Agree"] = false;
                return ret;
            }
            else
            {
                return null;
            }
        }

        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            // Checks the bound Agree property rather than Parameters, and only when the step is
            // both required and being validated.
            if ((Validate && IsRequired) && !Agree)
            {
                vrc.AddResult("Agree", "You must agree to this fee.");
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
        /// <summary>
        /// An empty map means no display label overrides for this view.
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels
        {
            get
            {
                return new Dictionary<string, string>()
                {
                };
            }
        }
    }
}
