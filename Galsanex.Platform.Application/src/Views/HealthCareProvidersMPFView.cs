using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
  public class HealthCareProvidersMPFView : MPFViewBase
  {
    [DataField]
    [DoNotEncode]
    public string Message { get; set; }

    [DataField]
    [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
    public bool Verified { get; set; }

    [DataField]
    public Guid HealthInfoID { get; set; }

    public ViewLinkConfiguration NewForHealthInfo
    {
      get
      {
        var RetVal = new ViewLinkConfiguration();
        RetVal.ViewName = typeof(HealthCareProviderView.NiceView);
        RetVal.Command = "NEWFORHEALTHINFO";
        RetVal.LayoutCommand = "NEWFORHEALTHINFOFORM";
        RetVal.Label = LabelConfiguration.TextAndIcon("Add New Provider", "tw-icon-addnew");
        RetVal.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
        return RetVal;
      }
    }

    public override string Title
    {
      get { return "Health: Health Care Providers"; }
    }

    public override Guid MPFBaseID
    {
      get { return new Guid("C450D8E3-319B-48E6-98DA-E2755A40100F"); }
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
        var Providers = HealthCareProvider.App.GetByHealthInfoID(new Guid(HealthInfoDatum.TextValue));
        if (Providers != null && Providers.Count > 0)
        {
          var html = new System.Text.StringBuilder();
          foreach (var prov in Providers)
          {
            var FullAddress = AddressHelper.MakeAddressForReportNoCrLf(prov.AddressLine1, prov.AddressLine2, prov.City, prov.Region, prov.PostalCode, prov.CountryCode);

            var Rows = new List<EmitRow>();
            Rows.Add(new EmitRow(new EmitCell("Name", prov.Name, 1.0M, 4.0M), new EmitCell("Company", prov.Company, 1.0M, 4.0M), new EmitCell("Type", prov.Type, 1.0M, 4.0M, Styling.BoldAndBigger)));
            Rows.Add(new EmitRow(new EmitCell("Work", prov.WorkPhoneNumber, 1.0M, 4.0M), new EmitCell("Cell", prov.CellPhoneNumber, 1.0M, 4.0M), new EmitCell("Home", prov.HomePhoneNumber, 1.0M, 4.0M)));
            Rows.Add(new EmitRow(new EmitCell("Address", FullAddress, 3.0M, 12.0M)));
            Rows.Add(new EmitRow(new EmitCell("Contact in Emergency", prov.ContactInEmergency ? "Yes" : "No", 1.0M, 4.0M), new EmitCell("Email Address", prov.EmailAddress, 2.0M, 8.0M)));            
            if (!String.IsNullOrEmpty(prov.Notes))
            {
              Rows.Add(new EmitRow(new EmitCell("Notes", prov.Notes, 3.0M, 12.0M)));
            }

            var Table = EmitTable(Rows.ToArray());
            html.Append(Table);
            html.Append(HtmlDivider);

            RetVal.Controls.Add(EmitTableDevEx(Rows.ToArray()));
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
          "Verified",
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
          { "Verified", "User Accepted" }
        };
      }
    }

    public override List<LayoutFieldConfiguration> RuntimeFields
    {
      get
      {
        var LayoutItems = new List<LayoutFieldConfiguration>();
        LayoutItems.Add(FieldConfiguration.TemplateField("{{Message}}"));
        LayoutItems.Add(SubviewConfiguration.Simple("null", typeof(HealthCareProviderView.NiceView), "FORHEALTHINFOWRAPPER").WithCssClass("tw-view-no-min"));
        LayoutItems.Add(
          ContainerConfiguration.Horizontal(
            SizeConfiguration.AnchorValue(100),
            new List<LayoutFieldConfiguration>()
          {            
            FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
            FieldConfiguration.CheckBox("Verified").WithWrapperCssClass("tw-hide-control-label")
          })
        );
        return LayoutItems;
      }
    }

    public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
    {
      ParameterDictionary RetVal = new HealthInfoMPFView().RuntimeAdditionalData(Parameters);
      return RetVal;
    }

    public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
    {
      var RetVal = ValidationResultCollection.Success;
      if (Validate)
      {        
        if (IsRequired && !Verified)
        {
          RetVal.AddResult("Verified", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
        }

        if(IsRequired)
        {
          var DentistsRequired = ClientSettings.HealthCareProvidersDentistsRequired.GetValue();
          var HospitalsRequired = ClientSettings.HealthCareProvidersHospitalsRequired.GetValue();
          var PhysiciansRequired = ClientSettings.HealthCareProvidersPhysicianRequired.GetValue();

          var Providers = HealthCareProvider.App.GetByHealthInfoID(this.HealthInfoID);

          var DentistCount = Providers.Where(x => x.Type == "Dentist").Count();
          if (DentistCount < DentistsRequired)
          {
            RetVal.AddResult("Providers", String.Format("The school requires {0} Dentist providers.  Please add {1} more.", DentistsRequired, (DentistsRequired - DentistCount)));
          }

          var PhysicianCount = Providers.Where(x => x.Type == "Physician").Count();
          if (PhysicianCount < PhysiciansRequired)
          {
            RetVal.AddResult("Providers", String.Format("The school requires {0} Physician providers.  Please add {1} more.", PhysiciansRequired, (PhysiciansRequired - PhysicianCount)));
          }

          var HospitalCount = Providers.Where(x => x.Type == "Hospital").Count();
          if (HospitalCount < HospitalsRequired)
          {
            RetVal.AddResult("Providers", String.Format("The school requires {0} Hospital providers.  Please add {1} more.", HospitalsRequired, (HospitalsRequired - HospitalCount)));
          }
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
