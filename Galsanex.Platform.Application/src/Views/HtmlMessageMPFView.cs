using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Shows a configured block of HTML. Nothing is collected from or saved for the user.
	/// </summary>
	public class HtmlMessageMPFView : MPFViewBase
	{
		[DataField]
		[NiceName("Html Text to Display")]
		[DoNotEncode]
		[IsHtmlEditor]//this doesn't do much here.
		public string HtmlMessage { get; set; }

		[DataField]
		public bool ShowOnPrint { get; set; }

		public override string Title {
			get { return "Html Text Message to User"; }
		}

		//same as [NICE] HtmlMessage MultiPartFormPageItem in the IntakeApplication module
		public override Guid MPFBaseID {
			get { return new Guid("92A136EF-71E9-4FD9-8914-038DC0811332"); }
		}

		public override List<int> CanOperateOnSystemClasses {
			get { return new List<Int32>() { new Person().GetSystemClassId(), new LeadApplication().GetSystemClassId(), new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() }; }
		}


		//usually used for validation to spit out some useful javascript message on a field without a right place for it.
		public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
		{
			MultiPartFormPageItemData HtmlMessage = PageData.Where(x=>x.PropertyName=="HtmlMessage").FirstOrDefault();
			// The stored HtmlMessage text is returned as the question, or empty when the page item
			// has none.
			return HtmlMessage == null ? "" : HtmlMessage.TextValue;
		}


		//used to generate the view a user will see when filling out their MPF
		//emits the HTML a user will see when they're filling out the page
		public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
		{
			MPFOutput Ret = new MPFOutput();

			MultiPartFormPageItemData MessageData = PageDatas.Where(X=>X.PropertyName=="HtmlMessage").FirstOrDefault();
			// Without HtmlMessage page data, placeholder text is shown rather than failing.
			string Message = MessageData == null ? "*Unknown Message*" : MessageData.TextValue;

			//should we show this on printing?
			MultiPartFormPageItemData ShowOnPrintData = PageDatas.Where(X=>X.PropertyName=="ShowOnPrint").FirstOrDefault();
			// With no ShowOnPrint data the message is shown. Convert.ToBoolean accepts "True" or
			// "False" in any case and trimmed, and null gives false; any other text throws
			// FormatException.
			bool ShowOnPrintValue = ShowOnPrintData == null ? true : Convert.ToBoolean(ShowOnPrintData.TextValue);

			//only print this if it has a ShowOnPrint and the value is set to true (most likely)
			if (ShowOnPrintValue) { 

				MultiPartFormPageItem Item = MultiPartFormPageItem.App.Get(MultiPartFormPageItemID);

				Ret.Html = EmitHtml(Message);
				Ret.Controls = new List<XRControl> { EmitHtmlDevEx(Message) };
				return Ret;
			}
			else{
				// When ShowOnPrint is false the whole output is null. Neither the HTML nor the
				// report controls then carry the message.
				return null;
			}
		}

		public override List<string> DesignDataFields
		{
			get
			{
				// important to note that below is a distinct list of data fields. No more needed.
				return new List<string>() { 
                "HtmlMessage"
                ,"ShowOnPrint"
            };
			}
		}

		public override List<LayoutFieldConfiguration> DesignFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>(){
					FieldConfiguration.CheckBox("ShowOnPrint","Show when printing")
					,FieldConfiguration.HtmlEditor("HtmlMessage","Html Text to Display to User").WithSize(SizeConfiguration.HeightValue(800))
				};
			}
		}

		public override List<string> RuntimeDataFields
		{
			get
			{
				return new List<string>();
			}
		}

		#region Function Overrides

		public override List<LayoutFieldConfiguration> RuntimeFields {
			get { return new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("{{HtmlMessage}}") }; }
		}

		public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
		{
			return Data;
		}
		public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
		{
			ParameterDictionary RetVal = new ParameterDictionary();

			return RetVal;
		}
		public override ValidationResultCollection DoOutsideSaveAndOrValidate(Galsanex.Common.Lib.ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
		{
			ValidationResultCollection RetVal = ValidationResultCollection.Success;

			return RetVal;
		}
		public override Dictionary<string, string> ViewDisplayLabels
		{
			get { return new Dictionary<string, string>();}
		}

		#endregion
	}
}
