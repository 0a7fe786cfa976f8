using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Views
{
  public class HealthConditionsMPFView : MPFViewBase
  {
    [DataField]
    [DoNotEncode]
    public string Message { get; set; }

    [DataField]
    [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
    public bool Agree { get; set; }

    [DataField]
    public Guid HealthInfoID { get; set; }

    public override string Title
    {
      get { return "Health: Allergies and Health Conditions"; }
    }

    public override Guid MPFBaseID
    {
      get { return new Guid("28F4A8A3-3EDA-4D0B-B9B8-A20E66E9DA9E"); }
    }

    public override bool UsesVerified
    {
      get { return true; }
    }

    public override List<int> CanOperateOnSystemClasses
    {
      get
      {
        return new List<int>
        {
          new Person().GetSystemClassId(),
          new Enrollment().GetSystemClassId(),
          new LeadContract().GetSystemClassId()
        };
      }
    }

    public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
    {
      var RetVal = new MPFOutput();
      var HealthInfoDatum = Data.Where(x => x.PropertyName == "HealthInfoID").FirstOrDefault();
      if (HealthInfoDatum != null && !String.IsNullOrEmpty(HealthInfoDatum.TextValue))
      {
        var VerifiedDatum = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
        var Verified = VerifiedDatum != null && Convert.ToBoolean(VerifiedDatum.TextValue);
        var Conditions = HealthConditionJoinHealthInfo.App.GetByHealthInfoID(new Guid(HealthInfoDatum.TextValue));
        if (Conditions != null && Conditions.Count > 0)
        {
          var AllowUploads = ClientSettings.HealthConditionAllowUploadInPortal.GetValue();
          var html = new System.Text.StringBuilder();
          foreach (var hcjhi in Conditions)
          {
            var SeverityString = new HealthConditionSeverityPickList().GetTitle(hcjhi.Severity);
            var RowsList = new List<EmitRow>();            
            RowsList.Add(new EmitRow(new EmitCell("Category", hcjhi.HealthConditionTitle, 1.0M, 6.0M), new EmitCell("Severity", SeverityString, 1.0M, 6.0M)));
            RowsList.Add(new EmitRow(new EmitCell("Contact Physician", YesNo(hcjhi.ContactPhysician), 1.0M, 6.0M), new EmitCell("Contact Guardian", YesNo(hcjhi.ContactGuardian), 1.0M, 6.0M)));
            var Rows = RowsList;

            if (!String.IsNullOrEmpty(hcjhi.Symptoms)) Rows.Add(new EmitRow(new EmitCell("Symptoms", hcjhi.Symptoms, 2.0M, 12.0M)));
            if (!String.IsNullOrEmpty(hcjhi.Treatment)) Rows.Add(new EmitRow(new EmitCell("Treatment", hcjhi.Treatment, 2.0M, 12.0M)));
            if (!String.IsNullOrEmpty(hcjhi.Notes)) Rows.Add(new EmitRow(new EmitCell("Notes", hcjhi.Notes, 2.0M, 12.0M)));
                        
            if (AllowUploads)
            {
              var DocumentText = "&lt;Not uploaded&gt;";
              Guid? DocumentID = null;

              var Docs = DocumentJoin.App.GetByParentID(hcjhi.HealthConditionJoinHealthInfoID);
              if (Docs != null && Docs.Count > 0)
              {
                var FirstDoc = Document.App.Get(Docs.FirstOrDefault().DocumentID);                
                DocumentText = FirstDoc.Filename;
                DocumentID = FirstDoc.DocumentID;
              }

              var Cell = new EmitCell("Verification Document", DocumentText, 2.0M, 12.0M);
              if (DocumentID.HasValue)
              {
                Cell.AttachDocumentHooks = true;
                Cell.DocumentID = DocumentID;
              }
              var Row = new EmitRow(Cell);
              Rows.Add(Row);
            }

            var RowsArray = Rows.ToArray();

            var Table = EmitTable(RowsArray);
            html.Append(Table);
            html.Append(HtmlDivider);

            RetVal.Controls.Add(EmitTableDevEx(RowsArray));
          }
          RetVal.Html = html.ToString();
        }
      }

      return RetVal;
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
          FieldConfiguration.HtmlEditor("Message", "Message to Users", HtmlEditorModeEnum.All)
        };
      }
    }

    public override List<string> RuntimeDataFields
    {
      get
      {
        return new List<string>() { 
          "Agree",
          "HealthInfoID"                    
        };
      }
    }

    public override Dictionary<string, string> ViewDisplayLabels
    {
      get
      {
        return new Dictionary<string, string>
        {
          { "Agree", "User Accepted" }
        };
      }
    }

    public override List<LayoutFieldConfiguration> RuntimeFields
    {
      get
      {
        var LayoutItems = new List<LayoutFieldConfiguration>();
        LayoutItems.Add(FieldConfiguration.TemplateField("{{Message}}"));
        LayoutItems.Add(SubviewConfiguration.Simple("null", typeof(HealthConditionJoinHealthInfoView.NiceView), "FORHEALTHINFOWRAPPER").WithCssClass("tw-view-no-min"));
        LayoutItems.Add(
          ContainerConfiguration.Horizontal(
            SizeConfiguration.AnchorValue(100),
            new List<LayoutFieldConfiguration>()
          {            
            FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
            FieldConfiguration.CheckBox("Agree").WithWrapperCssClass("tw-hide-control-label")
          })
        );
        return LayoutItems;
      }
    }

    public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
    {
      return new HealthInfoMPFView().RuntimeAdditionalData(Parameters);
    }

    public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
    {
      var RetVal = ValidationResultCollection.Success;
      if (Validate)
      {        
        if (IsRequired && !Agree)
        {
          RetVal.AddResult("Agree", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
        }
      }
      return RetVal;
    }

    public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
    {
      return Data;
    }
  }
}
