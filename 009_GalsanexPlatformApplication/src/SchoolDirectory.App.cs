using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class SchoolDirectory
    {
        /// <summary>
        /// Plain data carriers for the directory tree. Each program holds its students, and each
        /// student holds their guardians.
        /// </summary>
        public partial class App
        {
            public class Program
            {
                public Guid ProgramID { get; set; }
                public string Title { get; set; }
                public int Order { get; set; }
                public List<Student> Students { get; set; }
                /// <summary>
                /// Nullable, so a program may have no parent. ParentProgramTitle is carried
                /// alongside so the title needs no separate lookup.
                /// </summary>
                public Guid? ParentProgramID { get; set; }
                public string ParentProgramTitle { get; set; }
            }

            public class Student
            {
                public Guid StudentID { get; set; }
                public Guid? ProgramID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                public Guid PersonID { get; set; }
                public List<Guardian> Guardians { get; set; }
                public Guid? MetaDataGroupID { get; set; }
                public bool IsPublic { get; set; }
                //the view to use for this student to load custom layouts
                public string ViewName { get; set; }
            }

            public class Guardian
            {
                public Guid PersonID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                /// <summary>
                /// Guardian contact details are kept as the titles of the default address, email
                /// and phone number only.
                /// </summary>
                public string DefaultAddressTitle { get; set; }
                public string DefaultEmailAddressTitle { get; set; }
                public string DefaultPhoneNumberTitle { get; set; }
            }
        }
    }
}
