/*
 * Builds a single school record from client settings and exposes it as a datasource row. The three
 * properties marked with NiceName are the row's columns. GetRawData reads the customer identifier,
 * name and zip from client settings and returns a one-item list; it does not use its parameters,
 * modifier or selection list. The other overrides return the view type, a fixed identifier and a
 * title.
 */
namespace Galsanex.Platform.Application.Datasources.Office365;

using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Views;
using Student = Galsanex.Platform.Application.Student;

public class Office365SchoolDatasource : GalsanexDatasourceBase<Student, Office365SchoolDatasource, Office365SchoolDatasource>
{
    [NiceName("SIS ID")]
    public string sis_id { get; set; }
    [NiceName("Name")]
    public string name { get; set; }
    [NiceName("Zip")]
    public string zip { get; set; }

    public override List<Office365SchoolDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
    {
        
        // The three settings are read again on every call, so a changed setting shows up on the
        // next fetch.
        var JalmeVoCustomerID = ClientSettingBase<Guid, JalmeVoClientID>.GetValue();
        var CustomerName = ClientSettingBase<string, CompanyName>.GetValue();
        var CustomerZip = ClientSettingBase<string, CompanyZipCode>.GetValue();
        
        return new List<Office365SchoolDatasource>
        {
            new()
            {
                // ToString gives the hyphenated 36-character Guid form, and ToLower keeps the SIS
                // ID lowercase.
                sis_id = JalmeVoCustomerID.ToString().ToLower(),
                name = CustomerName,
                zip = CustomerZip
            }
        };
    }

    public override Type ViewName()
    {
        return typeof(StudentView);
    }

    public override Guid DatasourceID()
    {
        // The same constant Guid is returned on every call.
        return new Guid("7A78B641-6A79-49E6-A0D3-3B4F3D618BD0");
    }

    public override string DatasourceTitle()
    {
        return "Office365: Schools";
    }

    public override string MetaDataParentPropertyName()
    {
        return null;
    }
}
