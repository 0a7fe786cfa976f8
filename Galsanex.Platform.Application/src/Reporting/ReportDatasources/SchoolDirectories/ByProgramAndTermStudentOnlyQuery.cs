/*
 * Builds a student-only directory by running ByTermThenProgramQuery and keeping one row per
 * student ID. The Parameters object is changed in place, so the caller sees the defaults and the
 * query receives them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByProgramAndTermStudentOnlyQuery : GalsanexReportDatasourceBase<
            ByTermThenProgramQuery.Parameters,
            FlatStudentParent>
    {
        public override List<FlatStudentParent> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            // With no term type chosen, it uses the by-term mode and turns on all three completion
            // categories.
            if (String.IsNullOrEmpty(Parameters.ChooseTermType))
            {
                Parameters.ChooseTermType = "By Term";
                Parameters.StudentswhoCompletedTermandContinuedOn = true;
                Parameters.StudentleftaftercompletingTermDidntGraduate = true;
                Parameters.StudentswhoGraduatedatendofTerm = true;
            }
            var result = new ByTermThenProgramQuery().Run(Parameters);
            var returnVal = new List<FlatStudentParent>();
            if (!Parameters.ShowStudentBirthday)
            {
                //Blank out all birth day
                foreach (FlatStudentParent sp in result)
                {
                    sp.StudentDob = null;
                }
            }
            foreach (FlatStudentParent student in result)
            {
                // The first row returned for a student wins, so a student listed under two
                // programs keeps only the earlier program's row.
                if (returnVal.Where(x => x.StudentID == student.StudentID).FirstOrDefault() == null)
                    returnVal.Add(student);
            }
            return returnVal;
        }
    }
}
