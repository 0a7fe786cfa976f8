/*
 * Declares a student datasource whose string columns carry Office365-style labels. It supplies a
 * fixed ID, a title and a view type, and gives no metadata parent property. Each column's NiceName
 * attribute sets its display label, which can differ from the property name.
 */
using System;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Datasources.Office365
{
    public class Office365StudentDatasource : GalsanexDatasourceBase<Student, Office365StudentDatasource, Office365StudentDatasource>
    {
        public override Type ViewName()
        {
            return typeof(EmployeeView);
        }
        
        public override Guid DatasourceID()
        {
            return new Guid("A4C70AEC-720D-4BED-9137-3562B00CCF02");
        }

        public override string DatasourceTitle()
        {
            return "Office365: Students";
        }

        public override string MetaDataParentPropertyName()
        {
            // Returning null means no property is named for linking rows to parent metadata,
            // unlike datasources that return a key name.
            return null;
        }

        [NiceName("SIS ID")]
        public string external_id {set;get;}
        [NiceName("School SIS ID")]
        public string school_id {set;get;}
        [NiceName("Username")]
        public string username {set;get;}
        [NiceName("First Name")]
        public string first_name {set;get;}
        [NiceName("Last Name")]
        public string last_name {set;get;}
        [NiceName("Password")]
        public string password {set;get;}
        [NiceName("Grade")]
        public string grade_level {set;get;}
        [NiceName("Secondary Email")]
        public string email {set;get;}
        /// <summary>
        /// The property is named mobile but is labelled "Student Number", so the column heading
        /// shows the label rather than the property name.
        /// </summary>
        [NiceName("Student Number")]
        public string mobile { set; get; }
        /// <summary>
        /// program_order is the only non-string column; it is an int, so it defaults to 0 when not
        /// set.
        /// </summary>
        [NiceName("INFO: Program Order")]
        public int program_order {set;get;}
        [NiceName("INFO: Student Guid")]
        public string student_id {set;get;}
    }
}
