/*
 * Declares the parent, school and section export rows for a ParentSquare feed, along with the
 * file-transfer settings used to deliver them. Only ParentSquareSchoolsDatasource builds its own
 * rows here: it returns a single row made from client settings. The other two datasources declare
 * their columns and identity only. ParentSquareHelper reads appSettings and fills gaps. An empty
 * output path becomes a folder beside the site root, an empty or older hostname becomes a fixed
 * host, and the port is derived from the hostname before any configured value is consulted.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;
using System;
using System.IO;
using System.Web;
using System.Data.Linq;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Datasources.ParentSquare
{
    /// <summary>
    /// Declares the parent export columns as public string properties. It overrides no data method
    /// here.
    /// </summary>
    public class ParentSquareParentsDatasource : GalsanexDatasourceBase<Person, ParentSquareParentsDatasource, ParentSquareParentsDatasource>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("BCFA334D-8661-4CEB-A001-0D59FBF7882A");
        }

        public override string DatasourceTitle()
        {
            return "ParentSquare: Parents";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        // Columns to output

        public string school_id { get; set; }
        public string external_id { get; set; }
        public string student_id { get; set; }
        public string info_student_first_name { get; set; }
        public string info_student_last_name { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string mobile { get; set; }
        public string address { get; set; }
        public string language { get; set; }
    }

    /// <summary>
    /// Settings read from appSettings on every access. Unlike Office365Helper, it falls back to
    /// defaults for the path, the hostname and the port.
    /// </summary>
    public class ParentSquareHelper
    {
        public const string _PARENTSQUARE_OUTPUT_PATH_KEY = "Galsanex.Platform.Application.ParentSquare.ExportLocation";

        public const string _PARENTSQUARE_HOSTNAME_KEY = "Galsanex.Platform.Application.ParentSquare.HostName";
        public const string _PARENTSQUARE_USERNAME_KEY = "Galsanex.Platform.Application.ParentSquare.UserName";
        public const string _PARENTSQUARE_PASSWORD_KEY = "Galsanex.Platform.Application.ParentSquare.Password";
        public const string _PARENTSQUARE_PORT_KEY = "Galsanex.Platform.Application.ParentSquare.Port";

        public static string ParentSquareOutputPath
        {
            get
            {
                string path = System.Configuration.ConfigurationManager.AppSettings[_PARENTSQUARE_OUTPUT_PATH_KEY];

                // The fallback calls HttpContext.Current.Server.MapPath, so it needs a current
                // HTTP request. Outside one, HttpContext.Current is null and the call throws.
                if (string.IsNullOrEmpty(path))
                {
                    // default to a folder beside the site root.

                    DirectoryInfo directory = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/")).Parent;
                    // A site root of C:\web\app maps to the parent C:\web, giving
                    // C:\web\ParentSquare\ with a trailing backslash.
                    path = directory.FullName + "\\" + "ParentSquare" + "\\";

                }

                return path;
            }
        }

        public static string ParentSquareHostname
        {
            get
            {
                string test = System.Configuration.ConfigurationManager.AppSettings[_PARENTSQUARE_HOSTNAME_KEY];
                // An empty setting and the older host value both resolve to the same fixed host,
                // so this property never returns null or empty.
                if (string.IsNullOrEmpty(test) || test == "sftp.parentsquare.com") // old value, update to sftp2.parentsquare.com
                {
                    test = "sftp2.parentsquare.com";
                }
                return test;
            }
        }

        public static string ParentSquareUserName
        {
            get
            {
                string test = System.Configuration.ConfigurationManager.AppSettings[_PARENTSQUARE_USERNAME_KEY];

                return test;
            }
        }

        public static string ParentSquarePassword
        {
            get
            {
                string test = System.Configuration.ConfigurationManager.AppSettings[_PARENTSQUARE_PASSWORD_KEY];

                return test;
            }
        }

        public static int ParentSquarePort
        {
            get
            {

                // When the hostname resolves to the fixed host, the port is always 22 and the port
                // key is ignored. Because an empty hostname also resolves to that host, the port
                // key only matters when a different host is configured.
                if (ParentSquareHostname == "sftp2.parentsquare.com") //ssh is 22
                {
                    return 22;
                }


                try
                {
                    // A missing key converts to 0, which falls to the else branch below.
                    int test = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings[_PARENTSQUARE_PORT_KEY]);
                    // Zero and negative values are rejected. A value of 2222 is returned as is,
                    // while 0 or -5 gives 21.
                    if (test > 0)
                    {
                        return test;
                    }
                    else
                    {
                        return 21;
                    }

                }
                catch (Exception)
                {
                    // Non-numeric or out-of-range text throws inside Convert.ToInt32 and also
                    // falls back to 21.
                    return 21;

                }

            }
        }
    }

    public class ParentSquareSchoolsDatasource : GalsanexDatasourceBase<Student, ParentSquareSchoolsDatasource, ParentSquareSchoolsDatasource>
    {

        /// <summary>
        /// Ignores the parameters, modifier and selection and always returns exactly one row, built
        /// from three client settings.
        /// </summary>
        public override List<ParentSquareSchoolsDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            Guid SchoolID = ClientSettingBase<Guid, JalmeVoClientID>.GetValue();
            string CompanyName = ClientSettingBase<string, ClientSettings.CompanyName>.GetValue();
            string CompanyZip = ClientSettingBase<string, ClientSettings.CompanyZipCode>.GetValue();

            // Lowercased so it matches the school_id format used elsewhere, such as the Office365
            // rows.
            string CleanSchoolID = SchoolID.ToString().ToLower();

            return new List<ParentSquareSchoolsDatasource>
            {
                new ParentSquareSchoolsDatasource {
                   school_id = CleanSchoolID,
                   school_name = CompanyName,
                   school_zip = CompanyZip
               }
            };

        }

        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("CB74D26D-9627-4E1E-B73A-4083D79AF2BA");
        }

        public override string DatasourceTitle()
        {
            return "ParentSquare: Schools";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        public string school_id { get; set; }
        public string school_name { get; set; }
        public string school_zip { get; set; }

    }
    /// <summary>
    /// Declares the section export columns, including a staff ID and informational teacher names.
    /// Its generic argument is Course, and it overrides no data method here.
    /// </summary>
    public class ParentSquareSectionsDatasource : GalsanexDatasourceBase<Course, ParentSquareSectionsDatasource, ParentSquareSectionsDatasource>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("51673D16-1114-482C-8AA1-32B76CE3B917");
        }

        public override string DatasourceTitle()
        {
            return "ParentSquare: Sections";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }



        public string school_id { get; set; }
        public string section_id { get; set; }
        public string staff_id { get; set; }
        public string info_teacher_first_name { get; set; }
        public string info_teacher_last_name { get; set; }
        public string course_name { get; set; }




    }

}
