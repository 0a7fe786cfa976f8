/*
 * Defines a multi-part-form step that shows a designer-written message above a text area and
 * stores what the user types as UserText. The message is entered at design time and rendered at
 * runtime through a template field. Validation checks only that some text was entered when the
 * step is required. EmitOutput builds a one-cell summary from saved data, labelled by the message
 * or, when that is empty, by the page item's title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class GenericTextAreaMPFView : MPFViewBase
    {
        /// <summary>
        /// Set at design time; it serves as the question text in ConstructQuestion and as the label
        /// of the summary cell.
        /// </summary>
        [DataField]
        [NiceName("Message for Display to User")]
        [DoNotEncode]
        public string Message { get; set; }


        [DataField]
        public string UserText { get; set; }

        public override string Title
        {
            get { return "Generic Text Area for gathering large text."; }
        }

        public override Guid MPFBaseID
        {
            get { return new Guid("33BB1ED7-B4C7-4045-9B4C-3C36E9103D07"); }
        }

        public override List<int> CanOperateOnSystemClasses
        {
            get
            {
                return new List<int>
                {
                    new Person().GetSystemClassId(),
                    new LeadApplication().GetSystemClassId(),
                    new Enrollment().GetSystemClassId(),
                    new LeadContract().GetSystemClassId()
                };
            }
        }

        /// <summary>
        /// Requires a Message entry in PageData: without one, FirstOrDefault yields null and
        /// reading TextValue throws NullReferenceException.
        /// </summary>
        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            var mesg = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();
            return mesg.TextValue;
        }

        
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            var output = new MPFOutput();

            var ChosenData = Data.Where(x => x.PropertyName == "UserText").FirstOrDefault();
            // Missing or empty text shows the already-encoded placeholder &lt;Not Answered&gt;;
            // user text is HTML-encoded so any markup in it appears as plain text.
            string Text = !(ChosenData != null && !String.IsNullOrEmpty(ChosenData.TextValue)) ? "&lt;Not Answered&gt;" : System.Net.WebUtility.HtmlEncode(ChosenData.TextValue);

            var TitleData = PageDatas.Where(x => x.PropertyName == "Message").FirstOrDefault();
            string Message = (TitleData == null) ? "" : TitleData.TextValue;

            // When no Message was designed, the label falls back to the page item's own Title,
            // loading the item by its ID through the generic CRUD logic.
            if (String.IsNullOrEmpty(Message))
            {
                var item = Common.Lib.Application.GalsanexCrudApplicationLogic<MultiPartFormPageItem, Data.tw_MultiPartFormPageItem, MultiPartFormPageItem.Full, Guid, MultiPartFormPageItem.App>.Get(MultiPartFormPageItemID);
                Message = item.Title;
            }

            // A single cell whose last number is 12, labelled by the message and holding the
            // answer; the same row feeds both the HTML and the control output.
            var row = new EmitRow(new EmitCell(Message, Text, 1, 12));

            output.Html = EmitTable(new EmitRow[] { row });
            output.Controls.Add(EmitTableDevEx(new EmitRow[] { row }));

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
                    FieldConfiguration.TextArea("Message")
                };

                return result;
            }
        }

        public override List<string> RuntimeDataFields
        {
            get { return new List<string> { "UserText" }; }
        }

        public override Dictionary<string, string> ViewDisplayLabels
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {"UserText", "Text Entered"}
                };
            }
        }


        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                var result = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{Message}}"),
                    FieldConfiguration.TextArea("UserText")
                };

                return result;
            }
        }

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            // Returns null because this step supplies no extra runtime values.
            return null;
        }

        /// <summary>
        /// Unlike the emergency-contact view, this check runs whatever Validate is. A required step
        /// with null or empty UserText gets one error, while text of only spaces passes.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

            if (IsRequired && String.IsNullOrEmpty(UserText))
            {
                result.AddResult("UserText", "You must supply text.");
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
