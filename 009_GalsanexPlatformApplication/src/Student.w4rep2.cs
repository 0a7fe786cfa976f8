using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App
        {
            /// <summary>
            /// The students enrolled in the term, else in any term of the school year, else in any
            /// term overlapping BeginDate to EndDate (an unset date is no bound), in programs from
            /// StartProgramID to EndProgramID by program order and in the program group when given.
            /// Without ShowAttritionStudents, students whose admission has left as of today (its
            /// latest log has a leaving status and date on or before today, as SearchFull reads
            /// it) are left out.
            /// </summary>
            public static List<Full> FindBy(Guid? TermID, Guid? SuperTermID, DateTime? BeginDate, DateTime? EndDate, Guid? StartProgramID, Guid? EndProgramID, Guid? ProgramGroupID, bool ShowAttritionStudents)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var termIDs = ctx.tw_Terms.ToList().Where(t =>
                        TermID.HasValue ? t.TermID == TermID.Value
                        : SuperTermID.HasValue ? t.SuperTermID == SuperTermID.Value
                        : (!EndDate.HasValue || (t.BeginDate.ToDateTimeNullable() ?? DateTime.MinValue) <= EndDate.Value)
                            && (!BeginDate.HasValue || (t.EndDate.ToDateTimeNullable() ?? DateTime.MaxValue) >= BeginDate.Value))
                        .Select(t => t.TermID).ToList();

                    var programs = ctx.tw_Programs.ToList();
                    Func<Guid?, int?> orderOf = id => programs.Where(p => p.ProgramID == id).Select(p => (int?)p.Order).FirstOrDefault();
                    var startOrder = orderOf(StartProgramID);
                    var endOrder = orderOf(EndProgramID);
                    var grouped = ProgramGroupID.HasValue ? ctx.GetTable<tw_ProgramGroupJoinProgram>().Where(g => g.ProgramGroupID == ProgramGroupID.Value).Select(g => g.ProgramID).ToList() : null;
                    var programIDs = programs.Where(p => (!startOrder.HasValue || p.Order >= startOrder.Value) && (!endOrder.HasValue || p.Order <= endOrder.Value)
                        && (grouped == null || grouped.Contains(p.ProgramID))).Select(p => p.ProgramID).ToList();

                    var admissionIDs = from e in ctx.tw_Enrollments
                                       join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                       where termIDs.Contains(tjp.TermID) && programIDs.Contains(tjp.ProgramID)
                                       select e.AdmissionID;
                    if (!ShowAttritionStudents)
                    {
                        var today_str = Galsanex.Common.Lib.Extension.ToProperString(ClientSettingsHelper.ClientNow());
                        var left = from a in ctx.tw_Admissions
                                   let log = a.tw_AdmissionLogs.Where(al => string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).FirstOrDefault()
                                   where log != null && log.LeftStatusID != null && log.LeftDate != null && log.LeftDate != "" && string.Compare(today_str, log.LeftDate) >= 0
                                   select a.AdmissionID;
                        admissionIDs = admissionIDs.Where(id => !left.Contains(id));
                    }
                    var studentIDs = ctx.tw_Admissions.Where(a => admissionIDs.Contains(a.AdmissionID)).Select(a => a.StudentID);
                    return search_query(ctx, null).Where(s => studentIDs.Contains(s.StudentID)).ToList();
                }
            }
        }
    }
}
