/*
 * Declares a datasource over Course whose columns are a section's SIS ID, its school's SIS ID and
 * the section name. These columns are labelled through NiceName. The class does not override
 * GetRawData, so its rows come from whatever the base class produces.
 */
namespace Galsanex.Platform.Application.Datasources.Office365;

using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Views;
using Course = Galsanex.Platform.Application.Course;

public class Office365SectionDatasource : GalsanexDatasourceBase<Course, Office365SectionDatasource, Office365SectionDatasource>
{
    [NiceName("SIS ID")]
    public string section_id { get; set; }
    [NiceName("School SIS ID")]
    public string school_id { get; set; }
    [NiceName("Section Name")]
    public string course_name { get; set; }

    public override Type ViewName()
    {
        return typeof(StudentView);
    }

    public override Guid DatasourceID()
    {
        // The same constant Guid is returned on every call, and it differs from the schools
        // datasource's Guid.
        return new Guid("AB06CC0F-10AA-4F32-A472-2D6D3A22247E");
    }

    public override string DatasourceTitle()
    {
        return "Office365: Sections";
    }

    public override string MetaDataParentPropertyName()
    {
        return null;
    }
}
