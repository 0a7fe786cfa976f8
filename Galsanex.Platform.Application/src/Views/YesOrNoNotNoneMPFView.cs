/*
 * Defines a multi-part form item that shows a message written at design time and asks the user to
 * answer Yes or No. The designer stores the text under "Message", and at runtime the answer is
 * stored under "Choice". EmitOutput pairs the message with the stored answer in a single two-cell
 * row. That row is rendered both as HTML and as a report control. Validation only complains when
 * the item is required and no choice has been made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Web.UI;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    public class YesOrNoNotNoneMPFView : MPFViewBase
    {
        #region Design Portions
        /// <summary>
        /// Property name used for the runtime answer in stored data, field layout, labels and
        /// validation results alike.
        /// </summary>
        public const string _CHOICE_MARKER = "Choice";

        [DataField]
        [NiceName("Message for Display to User")]
        [DoNotEncode]
        public string Message { get; set; }

        [DataField]
        public string Choice { get; set; }

        public override string Title
        {
            get
            {
                return "Yes or No (not None) Choice";
            }
        }

        /// <summary>
        /// Returns a fixed Guid, so every call yields the same value.
        /// </summary>
        public override Guid MPFBaseID
        {
            get
            {
                return new Guid("A7095556-D6D1-4D24-B761-D1C42C989C3C");
            }
        }

        /// <summary>
        /// Creates a throwaway instance of each of the four classes just to read its system class
        /// ID.
        /// </summary>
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
        #endregion


        #region Question Construction
        /// <summary>
        /// Takes the first page data entry named "Message". If there is none, it shows "*Unknown
        /// Message*".
        /// </summary>
        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            var messageItem = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();

            return messageItem == null ? "*Unknown Message*" : messageItem.TextValue;
        }
        #endregion


        #region Output Emission
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            #region Pieces we know we'll need
            var answer = Data.Where(x => x.PropertyName == _CHOICE_MARKER).FirstOrDefault();
            // A missing or empty answer becomes an HTML-escaped "<Not Answered>", so the angle
            // brackets show as text in the HTML output.
            var answerText = answer != null && !String.IsNullOrEmpty(answer.TextValue) ? answer.TextValue : "&lt;Not Answered&gt;";
            var pageMessage = PageDatas.Where(X => X.PropertyName == "Message").FirstOrDefault();
            var pageMessageText = pageMessage == null ? "*Unknown Message*" : pageMessage.TextValue;
            #endregion

            #region Construct output
            var output = new MPFOutput();

            #region Cell emission
            var cellQ = new EmitCell("Question", pageMessageText, 1, 8);
            var cellA = new EmitCell("Answer", answerText, 1, 4);
            #endregion

            #region Row emission
            // The same row feeds both the HTML table and the DevExpress control, keeping the web
            // and report outputs identical.
            var row = new EmitRow(new[] { cellQ, cellA });
            #endregion

            output.Html = EmitTable(row);

            output.Controls = new List<XRControl>
            {
                EmitTableDevEx(row)
            };
            #endregion

            return output;
        }
        #endregion


        #region Form Design Handling
        public override List<string> DesignDataFields
        {
            get
            {
                return new List<string>
                {
                    "Message"
                };
            }
        }

        public override List<LayoutFieldConfiguration> DesignFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TextArea("Message", "null")
                };
            }
        }
        #endregion
     

        #region Form Runtime Handling
        public override List<string> RuntimeDataFields
        {
            get
            {
                return new List<string>
                {
                    _CHOICE_MARKER
                };
            }
        }

        public override Dictionary<string, string> ViewDisplayLabels
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { _CHOICE_MARKER, "User Choice" },
                };
            }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
				    FieldConfiguration.TemplateField("{{Message}}"),
                    FieldConfiguration.RadioGroup(_CHOICE_MARKER, "null", new RadioGroupConfiguration 
                    {
				        Items = new List<PickListItem>
                        {
                            new PickListItem("Yes", "Yes"),
                            new PickListItem("No", "No")
                        }
                    })
                };
            }
        }

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            return null;
        }

        /// <summary>
        /// Checks the bound Choice property, not Parameters, and only when Validate is true. With
        /// IsRequired false, or with any choice made, it returns Success unchanged. For a page item
        /// titled "Photo consent", the message reads "You must choose Yes or No for 'Photo consent'
        /// before continuing."
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var result = ValidationResultCollection.Success;

            if (Validate)
            {
                if (IsRequired && String.IsNullOrEmpty(Choice))
                {
                    var tit = Parameters.GetValueOr<string>("PageItemTitle", null);
                    if (String.IsNullOrEmpty(tit))
                        result.AddResult(_CHOICE_MARKER, "You must choose Yes or No before continuing.");
                    else
                        result.AddResult(_CHOICE_MARKER, string.Format("You must choose Yes or No for '{0}' before continuing.", tit));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the data unchanged, with no custom display title.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
        #endregion
    }
}
