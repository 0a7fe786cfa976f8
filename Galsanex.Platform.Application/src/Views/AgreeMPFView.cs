/*
 * A multi-part form step that shows a stored HTML message and a checkbox the respondent ticks to
 * agree to it. At design time only "Message" is captured, and at runtime only the "Agree" value is
 * collected. EmitOutput reads the saved "Agree" answer and the design-time message, and renders
 * both an HTML table and DevExpress report controls. It uses a stacked layout when the message is
 * long or contains markup. When the step is required, validation fails unless the Agree property
 * is true. RuntimeAdditionalData supplies false for "Agree" when the parameters carry no value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class AgreeMPFView : MPFViewBase
    {
        /// <summary>
        /// One string serves as the runtime field name, the instance-data property looked up in
        /// EmitOutput, the display label and the text shown for an agreed answer.
        /// </summary>
        public const string _AGREE_MARKER = "Agree";

        [DataField, NiceName("Message to Agree To"), DoNotEncode]

        public string Message{get;set;}
        /// <summary>
        /// Bound to the runtime checkbox; DoOutsideSaveAndOrValidate reads this property rather
        /// than the incoming parameters.
        /// </summary>
        [DataField, NiceName("I Agree to the condition")]

        public bool Agree { get; set; }

        public override string Title
        {
            get { return "Agree To"; }
        }

        public override Guid MPFBaseID
        {
            // A fixed Guid is returned on every call, so this step type keeps the same identifier
            // across runs.
            get { return new Guid("7C6087A5-1352-4D78-8D2B-18D22E9F8472"); }
        }

            

        public override List<int> CanOperateOnSystemClasses
        {
            // A new list is built on each read, holding four system class ids, each taken from a
            // fresh entity instance.
            get { return new List<int> { new Person().GetSystemClassId(),
                                         new LeadApplication().GetSystemClassId(),
                                         new Enrollment().GetSystemClassId(),
                                         new LeadContract().GetSystemClassId()
            };
            
            }
        }

        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            // The question text is the design-time "Message" page datum, with "*Unknown Message*"
            // used when no such datum exists.
            var msg = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();
            
            return msg == null ? "*Unknown Message*" : msg.TextValue;

        }

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {

            var Result = new MPFOutput();

            // Only the first "Agree" datum is used, and a missing one leaves the answer
            // unanswered.
            var ans = Data.Where(x => x.PropertyName == _AGREE_MARKER).FirstOrDefault();

            // Null means "not answered". It stays null when the datum is missing or empty, or when
            // Convert.ToBoolean throws, since the catch discards the exception; for example "yes"
            // stays null, while "True" or "false" parse.
            bool? a;
            a = null;
            if (ans != null && !string.IsNullOrEmpty(ans.TextValue))
            try
            {
                a = Convert.ToBoolean(ans.TextValue);
            }
            catch { 
            }

            // The page item is loaded only for its Title, which labels the answer cell.
            var Item = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<MultiPartFormPageItem, Galsanex.Platform.Application.Data.tw_MultiPartFormPageItem, MultiPartFormPageItem.Full, Guid, MultiPartFormPageItem.App>.Get(MultiPartFormPageItemID);

            // This is the same Message lookup and fallback as in ConstructQuestion, repeated here
            // because EmitOutput receives the page data separately.
            var msgQ = PageDatas.Where(X => X.PropertyName == "Message").FirstOrDefault();

            var Message = msgQ == null ? "*Unknown Message*" : msgQ.TextValue;

            //If it's big, do it later
           
            if (Message.Length > 200 || (Message.Contains("<") && Message.Contains("/>")))
            {
                // This branch runs for messages over 200 characters, or for any message containing
                // both "<" and "/>", as a markup guess. A 250-character plain message lands here.
                // The message is emitted as its own block above a one-cell answer row whose
                // numbers match the 8 + 4 used by the two cells below. The answer reads "&lt;Not
                // Answered&gt;" for null, "Agree" for true and "Not Agreed" for false.
                var row1 = new EmitRow(
                new EmitCell[] {
                        new EmitCell(Item.Title, a.HasValue == false ? "&lt;Not Answered&gt;" : a.Value ? _AGREE_MARKER:"Not Agreed", 1, 12)
                    });

                Result.Html = EmitHtml(Message) + EmitTable(
                    new EmitRow[] {
                         row1
                    });

                var html1 = EmitTableDevEx(
               new EmitRow[] {
                         row1
                    });

                var html0 = EmitHtmlDevEx(Message);

                // TopF is set to the message control's BottomF plus 14, so the answer table starts
                // below the message in the report instead of overlapping it.
                html1.TopF = html0.BottomF + 14;

                Result.Controls = new List<DevExpress.XtraReports.UI.XRControl> { html0, html1};

            }
            else
            {
                // A short plain message fits in the same row as the answer: the message cell
                // first, then an "Agree" cell with the same answer text as above.
                var row1 = new EmitRow(
                    new EmitCell[] {
                        new EmitCell(Item.Title, Message, 1, 8),
                        new EmitCell(_AGREE_MARKER, a.HasValue == false ? "&lt;Not Answered&gt;" : a.Value ? _AGREE_MARKER:"Not Agreed", 1, 4)
                    });

                Result.Html = EmitTable(
                    new EmitRow[] {
                         row1
                    });

                Result.Controls = new List<DevExpress.XtraReports.UI.XRControl>
                {
                    EmitTableDevEx(
                    new EmitRow[] {
                         row1
                    })
                };
            }

            return Result;
        }

        /// <summary>
        /// Design time stores only the message; the agree value exists only at runtime.
        /// </summary>
        public override List<string> DesignDataFields
        {
            get { return new List<string> { "Message" }; }
        }

        public override List<LayoutFieldConfiguration> DesignFields
        {
            get 
            { return new List<LayoutFieldConfiguration> {
                FieldConfiguration.HtmlEditor("Message", "Message to Display")
            
            };
            }
        }

        public override List<string> RuntimeDataFields
        {
            get { return new List<string> { _AGREE_MARKER }; }
        }

        public override Dictionary<string, string> ViewDisplayLabels
        {
            get { return new Dictionary<string, string> { { _AGREE_MARKER, _AGREE_MARKER } }; }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get {
                // At runtime the message is rendered through the "{{Message}}" template and
                // followed by a checkbox bound to "Agree".
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.TemplateField("{{Message}}"),
                    FieldConfiguration.CheckBox(_AGREE_MARKER)
            
            };
            }
        }

        /// <summary>
        /// Only available when running the survey. Used to add
        /// things like the Username, as in the case of a login form.
        /// Your state should contain all of this, you cannot trust the client
        /// to send you the correst values.
        /// </summary>
        /// <param name="Parameters">Parameters</param>
        /// <returns>A view state object or a runtime state object that will be passed to the
        /// Fields as subfields in a LayoutConfiguration.</returns>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var Ret = new ParameterDictionary();

            // A missing value, or one read as null, is defaulted to false. When a value is
            // present, the returned dictionary is empty.
            var Q = Parameters.GetValueOr<bool?>(_AGREE_MARKER, null);

            if (Q == null)
                Ret[_AGREE_MARKER] = false;

            return Ret;
        }

        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            // The result starts as success and gains one error only when the step is required and
            // Agree is false. An optional step therefore never fails here.
            var Result = ValidationResultCollection.Success;

            if (IsRequired)
            {
                if (!Agree)
                {
                    Result.AddResult(_AGREE_MARKER, "You must agree to this condition.");
                }

            }
            

            return Result;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            // The data is returned unchanged, so this step adds no display title.
            return Data;
        }
    }
}
