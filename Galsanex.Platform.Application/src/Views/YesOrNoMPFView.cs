/*
 * Defines a general multi-part form view that shows an author-written message and records a Yes or
 * No answer for Person, LeadApplication, Enrollment and LeadContract records. The message is
 * entered at design time in a text area and is shown at runtime through a template above a radio
 * group bound to Choice. ConstructQuestion and EmitOutput look up the message and the answer by
 * property name and put in placeholders when either is missing. When validation is requested for a
 * required item, DoOutsideSaveAndOrValidate checks this instance's Choice and reports an error
 * under _CHOICE_MARKER.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class YesOrNoMPFView : MPFViewBase
    {
        /// <summary>
        /// This key is shared by the runtime field list, the display label, the radio group and the
        /// validation result. It must equal the Choice property name and the "Choice" literal used
        /// in EmitOutput.
        /// </summary>
        public const string _CHOICE_MARKER = "Choice";

        [DataField]
        [NiceName("Message for Display to User")]
        [DoNotEncode]
        public string Message { get; set; }

        [DataField]
        public string Choice { get; set; }

        public override string Title => "Yes or No Choice";

        public override System.Guid MPFBaseID => new System.Guid("a64b0910-a529-429c-8d58-7df420972f0b");

        public override List<int> CanOperateOnSystemClasses =>
            new List<int>()
            {
                new Galsanex.Platform.Application.Person().GetSystemClassId(),
                new Galsanex.Platform.Application.LeadApplication().GetSystemClassId(),
                new Galsanex.Platform.Application.Enrollment().GetSystemClassId(),
                new Galsanex.Platform.Application.LeadContract().GetSystemClassId()
            };

        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            var data = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();
            // A missing Message entry yields the visible text *Unknown Message* instead of null.
            return data == null ? "*Unknown Message*" : data.TextValue;
        }

        public override MPFOutput EmitOutput(System.Guid MultiPartFormPageItemID, System.Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            var ret = new MPFOutput();
            var Choice = Data.Where(x => x.PropertyName == "Choice").FirstOrDefault();
            string ChoiceAnswer = (Choice != null && !string.IsNullOrEmpty(Choice.TextValue)) ? $"{Choice.TextValue}" : "&lt;Not Answered&gt;";
            // The question comes from page data rather than instance data and uses the same
            // *Unknown Message* fallback as ConstructQuestion, so each answer is printed next to
            // the message it replied to.
            var QuestionInstance = PageDatas.FirstOrDefault(X => X.PropertyName == "Message");
            string Question = (QuestionInstance == null) ? "*Unknown Message*" : QuestionInstance.TextValue;
            // Builds one row with a Question cell followed by an Answer cell, and passes that row
            // to both the HTML emitter and the DevExpress emitter below.
            var headerRow = new EmitRow(new[] {
                new EmitCell("Question", Question, 1, 8),
                new EmitCell("Answer", ChoiceAnswer, 1, 4)
                });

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
                _CHOICE_MARKER
            };

        public override Dictionary<string, string> ViewDisplayLabels =>
            new Dictionary<string, string>()
            {
              { _CHOICE_MARKER, "User Choice"}
            };

        public override List<LayoutFieldConfiguration> RuntimeFields =>
            new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("{{Message}}"),
                FieldConfiguration.RadioGroup(_CHOICE_MARKER, null, new RadioGroupConfiguration()
                    {
                        Items = new List<PickListItem>()
                        {
                            new PickListItem("Yes", "Yes"),
                            new PickListItem("No", "No"),
                            new PickListItem("Not Answered", null)
                        }
                    })
            };

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            //No additional data in this case.
            return null;
        }

        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            // Starts from the success collection and only adds errors to it, so when Validate or
            // IsRequired is false it is returned with nothing added.
            var Results = ValidationResultCollection.Success;
            if (Validate)
            {
                if (IsRequired)
                {
                    // Reads this view's own Choice property rather than Parameters, so Choice must
                    // already hold the submitted answer; null and an empty string both count as
                    // unanswered.
                    if (string.IsNullOrEmpty(Choice))
                    {
                        string ItemTitle = Parameters.GetValueOr<string>("PageItemTitle");
                        // Without a non-empty page item title the message stays generic; with a
                        // title such as Consent it reads "You must choose Yes or No for 'Consent'
                        // before continuing."
                        if (string.IsNullOrEmpty(ItemTitle))
                            Results.AddResult(_CHOICE_MARKER, $"You must choose Yes or No before continuing.");
                        else
                            Results.AddResult(_CHOICE_MARKER, $"You must choose Yes or No for '{ItemTitle}' before continuing.");
                    }
                }
            }
            return Results;
        }

        /// <summary>
        /// Returns the data unchanged.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
    }
}
