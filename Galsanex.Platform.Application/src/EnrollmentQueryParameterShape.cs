/*
 * Holds the filter values for an enrollment query as plain settable properties, with no logic or
 * validation of its own.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Transactions;



namespace Galsanex.Platform.Application
{
    public class EnrollmentQueryParameterShape
    {
        /// <summary>
        /// Each Guid? property here and below starts as null until a caller sets it.
        /// </summary>
        public Guid? SuperTermID { get; set; }
        public Guid? TermID { get; set; }
        /// <summary>
        /// The run date is kept as an unparsed string, so this class checks no date format.
        /// </summary>
        public string RunOnDate { get; set; }
        public string ChooseProgramType { get; set; }
        public string ChooseTermType { get; set; }
        public Guid? ProgramID { get; set; }
        public Guid? ProgramGroupID { get; set; }
        public Guid? StartProgramID { get; set; }
        public Guid? EndProgramID { get; set; }
        public Guid? EnrollmentID { get; set; }
        /// <summary>
        /// These flags start false, and nothing here stops several from being set together.
        /// </summary>
        public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
        public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
        public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
        public bool Inmiddleofaterm { get; set; }
        public bool Attheendofatermbutnotinnextterminacademic { get; set; }
        public bool StudentswhoCompletedTermandContinuedOn { get; set; }
        public bool StudentswhoGraduatedatendofTerm { get; set; }
        public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
        public bool InmiddleoftheTerm { get; set; }
        
    }
}
