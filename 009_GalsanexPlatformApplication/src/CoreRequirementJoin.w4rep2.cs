using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;

namespace Galsanex.Platform.Application
{
    public partial class CoreRequirementJoin
    {
        public partial class App
        {
            /// <summary>
            /// The core requirement join with its areas in order, each area's Earned being the
            /// credits the admission's transcript classes in the area's courses earn (credits times
            /// the registration's percent, when both the credit type and grade earn credit) plus
            /// the transfer credit of the student's outside assessments counted toward it. Null
            /// when there is no such join.
            /// </summary>
            public static CoreRequirementJoin.Full GetFullRequirementSummaryForStudent(Guid AdmissionID, Guid CoreRequirementJoinID)
            {
                var items = TranscriptsQuery.GetTranscriptItems(AdmissionID, null, null, null, null, null, null)
                    .Where(a => a.Items != null).SelectMany(a => a.Items)
                    .Where(x => x.RegOnTranscript && x.ClassOnTranscript).ToList();
                using (var ctx = NewDataContext)
                {
                    var join = ctx.tw_CoreRequirementJoins.FirstOrDefault(j => j.CoreRequirementJoinID == CoreRequirementJoinID);
                    if (join == null) return null;
                    var full = new CoreRequirementJoin.Full(join);
                    full.CoreRequirementTitle = ctx.tw_CoreRequirements.Where(c => c.CoreRequirementID == join.CoreRequirementID).Select(c => c.Title).FirstOrDefault();
                    full.ProgramTitle = ctx.tw_Programs.Where(p => p.ProgramID == join.ProgramID).Select(p => p.Title).FirstOrDefault();
                    full.ProgramGroupTitle = ctx.tw_ProgramGroups.Where(p => p.ProgramGroupID == join.ProgramGroupID).Select(p => p.Title).FirstOrDefault();

                    var studentID = ctx.tw_Admissions.Where(a => a.AdmissionID == AdmissionID).Select(a => a.StudentID).FirstOrDefault();
                    var outsideAssessmentIDs = (from o in ctx.tw_OutsideSuperTerms
                                                join c in ctx.tw_OutsideCourses on o.OutsideSuperTermID equals c.OutsideSuperTermID
                                                join x in ctx.tw_OutsideAssessments on c.OutsideCourseID equals x.OutsideCourseID
                                                where o.StudentID == studentID
                                                select x.OutsideAssessmentID).ToList();
                    var areas = ctx.tw_CoreRequirementAreas.Where(a => a.CoreRequirementJoinID == CoreRequirementJoinID).OrderBy(a => a.Order).ToList();
                    var areaIDs = areas.Select(a => a.CoreRequirementAreaID).ToList();
                    var areaCourses = ctx.tw_CoreRequirementAreaJoinCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();
                    var areaOutside = ctx.tw_CoreRequirementAreaJoinOutsideCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();

                    full.Areas = areas.Select(area =>
                    {
                        var courseIDs = areaCourses.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID).Select(a => a.CourseID).ToList();
                        var result = new CoreRequirementArea.Full(area);
                        result.CoreRequirementTitle = full.CoreRequirementTitle;
                        result.CaptureType = join.CaptureType;
                        result.ProgramTitle = full.ProgramTitle;
                        result.ProgramGroupTitle = full.ProgramGroupTitle;
                        result.Earned = items.Where(x => courseIDs.Contains(x.CourseID)).Sum(x => x.CreditTypeEarnCredit && x.AssessmentEarnsCredit ? x.ClassCredits * x.RegPercentOfCredit / 100m : 0m)
                            + areaOutside.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID && outsideAssessmentIDs.Contains(a.OutsideAssessmentID)).Sum(a => a.CreditsWorth);
                        return result;
                    }).ToList();
                    return full;
                }
            }
        }
    }
}
