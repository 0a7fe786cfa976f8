/*
 * Declares a bool client setting deciding whether student identifications are generated
 * automatically, filed under Student.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentIdentificationAutoGenerate : ClientSettingBase<bool, StudentIdentificationAutoGenerate>
    {
        public override string Title
        {
            get
            {
                return "Auto Generate Student Identifications";
            }
        }
        public override string Key
        {
            get
            {
                return @"student.identification.autogenerate";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Student";
            }
        }
        /// <summary>
        /// The default is "false". The next-number setting under the same category holds the
        /// starting value for generated identifications.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "false";
            }
        }
    }
}
