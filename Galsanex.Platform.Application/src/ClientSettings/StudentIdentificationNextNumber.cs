/*
 * Declares an int client setting holding the next student identification number, under Student.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentIdentificationNextNumber : ClientSettingBase<int, StudentIdentificationNextNumber>
    {
        public override string Title
        {
            get
            {
                return "Next Student Identification Number";
            }
        }
        public override string Key
        {
            get
            {
                return @"student.identification.nextnumber";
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
        /// The default text "1000" sets where numbering starts. Nothing in this class advances the
        /// value, so any increment happens in other code that writes the setting.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "1000";
            }
        }
    }
}
