/*
 * Lists the distinct students returned by the enrollment picklist query, ordered by admission
 * name. Before the query runs, every enrollment status filter in the caller's parameters is turned
 * on.
 */
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a PickList of the Students that are enrolled in programs at a specific campus or for a specific program.
    /// </summary>
    public class StudentsForReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var dictionary = key as ParameterDictionary;
            // The nine status flags below are forced to true, overwriting whatever the caller set,
            // so each of these filters is switched on for the query. The caller's
            // ParameterDictionary is itself modified.
            try
            {
                //Getting list of Enrollments based on potential filters
             

                dictionary["StudentswhoCompletedAcademicYearandContinuedOn"] = true;
                dictionary["StudentswhoGraduatedatendofTermOrAcademicYear"] = true;
                dictionary["StudentleftafterCompletingAcademicSchoolYearDidntGraduate"] = true;
                dictionary["Inmiddleofaterm"] = true;
                dictionary["Attheendofatermbutnotinnextterminacademic"] = true;
               
                dictionary["StudentswhoCompletedTermandContinuedOn"] = true;
                dictionary["StudentswhoGraduatedatendofTerm"] = true;
                dictionary["StudentleftaftercompletingTermDidntGraduate"] = true;
                dictionary["InmiddleoftheTerm"] = true;

                var result = Enrollment.App.RunEnrollmentQueryforPicklist(dictionary);

                // A student with several enrollments appears only once: rows are grouped by
                // StudentID and the first row of each group is kept.
                return result.GroupBy(x => x.StudentID).Select(x => x.First()).OrderBy(x => x.AdmissionPersonTitle).Select(x => new PickListItem(x.AdmissionPersonTitle, x.StudentID.ToString())).ToList();
            }
            catch { }

            // Reached whenever an exception is swallowed, including when key is not a
            // ParameterDictionary and the first assignment hits a null dictionary.
            return null;
        }

       
    }
}
