/*
 * Defines an Enrollment Query system filter on Student that turns a term, academic year or date
 * choice, plus program and outcome flags, into the IDs of matching students. It settles which time
 * basis to use. It then hands that choice and nine Boolean outcome flags to
 * Enrollment.App.CreateSuperTermAndTermLogicForEnrollments to get matching enrollment IDs. Those
 * enrollments are narrowed by program or program group and each is projected to its admission's
 * StudentID. The result is an unexecuted query, so it runs only when the caller enumerates it or
 * composes it further.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using JalmeVo.Common;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, tw_Student>, IFilterable, ITitleExpression<tw_Student>
    { // methods
        public partial class SystemFilters
        {
            [SystemFilter(typeof(Student), Title = "Enrollment Query", AdvancedUIViewName = typeof(PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCHFORSTUDENT", TitleMethodType = typeof(SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription"), Galsanex.Common.Lib.Parameter("TermChoice", "String", Order = 5, PickListType = typeof(TermChoiceWithDatePickList), IsRequired = false), Galsanex.Common.Lib.Parameter("SuperTermID", "Guid", Title = "Academic Year", Order = 10, PickListType = typeof(SuperTerm.SuperTermPickList), IsRequired = false), Galsanex.Common.Lib.Parameter("TermID", "Guid", Order = 20, PickListType = typeof(Term.TermPickList), IsRequired = false), Galsanex.Common.Lib.Parameter("Date", "DateTime", Order = 30, IsRequired = false), Galsanex.Common.Lib.Parameter("ProgramChoice", "String", Order = 40, PickListType = typeof(ProgramChoicePickList), IsRequired = false), Galsanex.Common.Lib.Parameter("ProgramID", "Guid", Order = 45, PickListType = typeof(Program.ProgramPickList), IsRequired = false), Galsanex.Common.Lib.Parameter("ProgramGroupID", "Guid", Order = 50, PickListType = typeof(ProgramGroup.ProgramGroupPickList), IsRequired = false), Galsanex.Common.Lib.Parameter("IncludeStudents", "Boolean", Order = 70), Galsanex.Common.Lib.Parameter("StudentswhoCompletedAcademicYearandContinuedOn", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("StudentswhoCompletedTermandContinuedOn", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("StudentswhoGraduatedatendofTermOrAcademicYear", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("StudentswhoGraduatedatendofTerm", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("StudentleftafterCompletingAcademicSchoolYearDidntGraduate", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("StudentleftaftercompletingTermDidntGraduate", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("Inmiddleofaterm", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("InmiddleoftheTerm", "Boolean", Order = 90), Galsanex.Common.Lib.Parameter("Attheendofatermbutnotinnextterminacademic", "Boolean", Order = 90)]
            public static IQueryable<Guid> EnrollmentDeepSearch(System.Data.Linq.DataContext context, Galsanex.Common.Lib.ParameterDictionary Parameters)
            {
                var term_choice = Parameters.GetValueOr("TermChoice", default(string));
                var super_term_id = Parameters.GetValueOr<Guid?>("SuperTermID", default(Guid?));
                var term_id = Parameters.GetValueOr<Guid?>("TermID", default(Guid?));
                var date = Parameters.GetValueOr<DateTime?>("Date", default(DateTime?));
                // A missing TermChoice is inferred with Academic Year first, then Term, then Date,
                // and Guid.Empty counts as unset. Example: SuperTermID and TermID both set gives
                // By Academic Year. A Date equal to DateTime.MinValue still picks By Date but is
                // cleared below.
                if (string.IsNullOrEmpty(term_choice) && super_term_id.HasValue && super_term_id != Guid.Empty) term_choice = "By Academic Year";
                else if (string.IsNullOrEmpty(term_choice) && term_id.HasValue && term_id != Guid.Empty) term_choice = "By Term";
                else if (string.IsNullOrEmpty(term_choice) && date.HasValue) term_choice = "By Date";
                // Reached only when no choice was given and none could be inferred.
                if (string.IsNullOrEmpty(term_choice)) throw new Exception("Please choose a Term, Academic Year, or Date.");
                // The date survives only for By Date, so a date sent with By Term or By Academic
                // Year is ignored.
                if (term_choice != "By Date") date = null;
                else if (date == DateTime.MinValue) date = null;
                // Each outcome flag defaults to false. Parameter names do not line up one-to-one
                // with variable names: Inmiddleofaterm feeds the term variable, while
                // InmiddleoftheTerm feeds the super-term one.
                var _includeHasCompleteAcademicYearAndContinuedToNextAcademicYear = Parameters.GetValueOr("StudentswhoCompletedAcademicYearandContinuedOn", false);
                var _includeHasGraduatedEndOfYear = Parameters.GetValueOr("StudentswhoGraduatedatendofTermOrAcademicYear", false);
                var _includeHasLeftInMiddleOfYear = Parameters.GetValueOr("StudentleftafterCompletingAcademicSchoolYearDidntGraduate", false);
                var _enrollmentsInMiddleOfTerm = Parameters.GetValueOr("Inmiddleofaterm", false);
                var _includeEnrollmentAreDormant = Parameters.GetValueOr("Attheendofatermbutnotinnextterminacademic", false);
                var _includeHasCompleteTermAndContinuedToNextTerm = Parameters.GetValueOr("StudentswhoCompletedTermandContinuedOn", false);
                var _includeHasGraduatedEndOfTerm = Parameters.GetValueOr("StudentswhoGraduatedatendofTerm", false);
                var _includeHasLeftInMiddleOfTerm = Parameters.GetValueOr("StudentleftaftercompletingTermDidntGraduate", false);
                var _enrollmentsInMiddleOfSuperTerm = Parameters.GetValueOr("InmiddleoftheTerm", false);
                var program_id = Parameters.GetValueOr<Guid?>("ProgramID", default(Guid?));
                var program_group_id = Parameters.GetValueOr<Guid?>("ProgramGroupID", default(Guid?));
                var programChoice = Parameters.GetValueOr("ProgramChoice", default(string));
                var start_program_id = Parameters.GetValueOr<Guid?>("StartProgramID", default(Guid?));
                var end_program_id = Parameters.GetValueOr<Guid?>("EndProgramID", default(Guid?));
                var today_date = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                // Arguments are positional, so the nine flags must stay in this order to match the
                // callee. The program values are passed here, and the program filter is also
                // applied again below.
                var attrition_logic = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(context, term_choice, term_id, super_term_id, date.ToProperString(), programChoice, program_id, program_group_id, start_program_id, end_program_id, _includeHasCompleteAcademicYearAndContinuedToNextAcademicYear, _includeHasGraduatedEndOfYear, _includeHasLeftInMiddleOfYear, _enrollmentsInMiddleOfTerm, _includeEnrollmentAreDormant, _includeHasCompleteTermAndContinuedToNextTerm, _includeHasGraduatedEndOfTerm, _includeHasLeftInMiddleOfTerm, _enrollmentsInMiddleOfSuperTerm, false);
                // Contains over the returned ID set stays inside the query expression rather than
                // being evaluated here.
                var enrollments = context.GetTable<tw_Enrollment>().Where(e => attrition_logic.Contains(e.EnrollmentID));
                // Applied only when ProgramChoice names the matching mode and its ID has a value.
                // For By Program Group, an enrollment passes when its term program's ProgramID is
                // among the group's ProgramGroupJoinProgram rows. Any other ProgramChoice leaves
                // the enrollments as returned above.
                if (programChoice == "By Program" && program_id.HasValue) enrollments = enrollments.Where(x => x.tw_TermJoinProgram.ProgramID == program_id);
                else if (programChoice == "By Program Group" && program_group_id.HasValue) enrollments = enrollments.Where(x => context.GetTable<tw_ProgramGroupJoinProgram>().Where(pg => pg.ProgramGroupID == program_group_id).Select(pg => pg.ProgramID).Contains(x.tw_TermJoinProgram.ProgramID));
                // Yields one ID per enrollment with no Distinct, so a student with several
                // matching enrollments appears several times.
                var results = enrollments.Select(e => e.tw_Admission.StudentID);
                return results;
            }
        }
    }
}
