/*
 * Defines a multi-part form view for Enrollment records that shows an author-written message and
 * records whether the enrollee can leave campus unattended. The message is entered at design time
 * in a text area. At runtime it is shown through a template above a Yes/No radio group bound to
 * Choice. ConstructQuestion and EmitOutput read the message and the answer back by property name,
 * so the strings "Message" and "Choice" must stay equal to the property names and field lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class EnrolleeCanLeaveCampusMPFView : MPFViewBase
    {
        [DataField]
        [NiceName("Message for Display to User")]
        [DoNotEncode]
        public string Message { get; set; }

        [DataField]
        public string Choice { get; set; }

        public override string Title => "Enrollee Can Leave Campus";

        public override System.Guid MPFBaseID => new System.Guid("0a5c189e-dc68-43ad-9b8d-29a253af754d");

        /// <summary>
        /// Each access creates a new Enrollment only to read its system class id, so this view
        /// applies to that single class.
        /// </summary>
        public override List<int> CanOperateOnSystemClasses =>
            new List<int>()
            {
                new Enrollment().GetSystemClassId()
            };

        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            // Takes the first page-data entry named Message; when there is none, the
            // null-conditional makes the method return null rather than a placeholder.
            var data = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();
            return data?.TextValue;
        }

        public override MPFOutput EmitOutput(System.Guid MultiPartFormPageItemID, System.Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            var ret = new MPFOutput();
            var Choice = Data.Where(x => x.PropertyName == "Choice").FirstOrDefault();
            // A missing Choice entry and an empty answer both fall back to the HTML-escaped text
            // &lt;Not Answered&gt;, which a browser displays as <Not Answered>; a stored TextValue
            // of "No" is shown as "No".
            string ChoiceAnswer = (Choice != null && !string.IsNullOrEmpty(Choice.TextValue)) ? $"{Choice.TextValue}" : "&lt;Not Answered&gt;";

            var headerRow = new EmitRow(new[] {
                new EmitCell("Enrollee can leave campus unattended?", ChoiceAnswer, 1, 12)
                });

            // The same single row feeds both the HTML table and the DevExpress report control, so
            // both outputs show the same content.
            ret.Html = EmitTable(new EmitRow[] { headerRow });
            ret.Controls = new List<DevExpress.XtraReports.UI.XRControl>() { EmitTableDevEx(new EmitRow[] { headerRow }) };
            return ret;
        }

        public override List<string> DesignDataFields =>
            new List<string>()
            {
                "Message"
            };

        public override List<LayoutFieldConfiguration> DesignFields =>
            new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TextArea("Message")
            };

        public override List<string> RuntimeDataFields =>
            new List<string>()
            {
                "Choice"
            };

        public override Dictionary<string, string> ViewDisplayLabels =>
            new Dictionary<string, string>()
            {
              { "Choice", "User Choice"}
            };

        /// <summary>
        /// The radio group offers only Yes and No, and each stores its display text as its value.
        /// </summary>
        public override List<LayoutFieldConfiguration> RuntimeFields =>
            new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("{{Message}}"),
                FieldConfiguration.RadioGroup("Choice", null, new RadioGroupConfiguration()
                    {
                        Items = new List<PickListItem>()
                        {
                            new PickListItem("Yes", "Yes"),
                            new PickListItem("No", "No")
                        }
                    })
            };

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            //No additional data in this case.
            return null;
        }

        /// <summary>
        /// Returns success whatever IsRequired and Validate are, so this method never reports an
        /// unanswered Choice.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Leaves the instance data untouched.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
    }
}
