/*
 * Holds the values for one student ID card: name parts and a combined name, the program with its
 * sort order, the date of birth as text, and the photo as both a Bitmap and a Binary. It also
 * holds the student and government identifiers, each paired with a show flag.
 */
using System;
using System.Web;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Drawing;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.StudentIdentification
{
    public class StudentIDCard
    {
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Name { get; set; }
        public string Program { get; set; }
        public int ProgramOrder { get; set; }
        public string DateOfBirth { get; set; }
        public Bitmap Picture { get; set; }
        public Binary PictureByteArray { get; set; }
        public String StudentIdentification { get; set; }
        public bool ShowStudentIdentification { get; set; }
        public String GovernmentIdentification { get; set; }
        public bool ShowGovernmentIdentification { get; set; }
    }
}
