/*
 * Builds in-memory views of evaluation matrices for one student from lists the caller has already
 * loaded; nothing here queries a database. Both methods join matrix links to their matrices, keep
 * active links under a given parent, and order them by the link's Order. Each matrix is then
 * filled with its scale details and a two-level tree of items: top-level items and their direct
 * children, each paired with the student's answer. QueryStudentMatrix reads answers for a single
 * registration-period id. QueryStudentComparisonMatrix repeats each matrix once per assessment
 * period of the parent, so one student's answers can be compared across periods.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class StudentAssessment
    {
        public static partial class App
        {
            /// <summary>
            /// Returns one EvaluationMatrixJoin.Full per active link whose ParentID matches
            /// ParentEvaluationMatrixJoinParentID, with answers taken only from rows whose
            /// RegistrationJoinAssessmentPeriodID equals ParentRegistrationJoinAssessmentPeriodID.
            /// Only scales and scaleitems may be null. The other lists are used directly as LINQ
            /// sources, so a null there throws ArgumentNullException. An item deeper than two
            /// levels is never attached, because sub-items are gathered only for top-level items.
            /// </summary>
            public static List<EvaluationMatrixJoin.Full> QueryStudentMatrix(
                List<tw_EvaluationMatrixJoin> matrix_joins,
                List<tw_EvaluationMatrix> matrices,
                Guid ParentEvaluationMatrixJoinParentID,
                Guid ParentRegistrationJoinAssessmentPeriodID,
                List<EvaluationMatrixScale> scales,
                List<EvaluationMatrixScaleItem> scaleitems,
                List<tw_EvaluationMatrixItem> items,
                List<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod> answers
                )
            {
                // Swapping null for an empty list lets the Where calls below run without throwing.
                // A matrix whose scale is missing then just gets null scale title, description and
                // order, and no scale items.
                scales = scales ?? new List<EvaluationMatrixScale>();
                // With an empty list every ScaleItems collection below comes out empty instead of
                // the query throwing on a null source.
                scaleitems = scaleitems ?? new List<EvaluationMatrixScaleItem>();

                var ret = matrix_joins
                          .Join(matrices, emj => emj.EvaluationMatrixID, em => em.EvaluationMatrixID, (emj, em) => new { emj, em })
                          .Where(a => a.emj.ParentID == ParentEvaluationMatrixJoinParentID && a.emj.Active)
                          .Select(a => new { qpm = a, scale = ((scales == null) ? null : scales.Where(x => x.EvaluationMatrixScaleID == a.em.EvaluationMatrixScaleID).FirstOrDefault()) })
                          .OrderBy(a => a.qpm.emj.Order)
                          .Select(a => new EvaluationMatrixJoin.Full(a.qpm.emj)
                          {
                              EvaluationMatrixJoinID = a.qpm.emj.EvaluationMatrixJoinID,
                              EvaluationMatrixID = a.qpm.em.EvaluationMatrixID,
                              EvaluationMatrixTitle = a.qpm.em.DisplayTitle,
                              EvaluationMatrixScaleID = a.qpm.em.EvaluationMatrixScaleID,
                              ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpm.em.EvaluationMatrixScaleID).OrderBy(x => x.Order).ToList(),
                              EvaluationMatrixScaleTitle = (a.scale == null) ? null : a.scale.Title,
                              EvaluationMatrixScaleDescription = (a.scale == null) ? null : a.scale.Description,
                              EvaluationMatrixScaleOrder = (a.scale == null) ? null : (int?)a.scale.Order,
                              Title = a.qpm.em.Title,
                              DisplayTitle = a.qpm.em.DisplayTitle,
                              HideKeyOnReport = a.qpm.em.HideKeyOnReport,
                              HideKeyOnPortal = a.qpm.em.HideKeyOnPortal,
                              DoNotShowScale = a.qpm.em.DoNotShowScale,
                              IsForDisplayOnly = a.qpm.em.IsForDisplayOnly,
                              PublicDescription = a.qpm.em.PublicDescription,
                              EvaluationMatrixItems = items
                              .GroupJoin(answers, emi => emi.EvaluationMatrixItemID, big => big.EvaluationMatrixItemID, (emi, local_answers) => new { emi, local_answers })
                              .Select(e => new { e, answer = (e.local_answers.Where(x => x.RegistrationJoinAssessmentPeriodID == ParentRegistrationJoinAssessmentPeriodID).FirstOrDefault() ??
                                           new tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()) })
                              .OrderBy(f => f.e.emi.Order)
                              .Where(a2 => a2.e.emi.EvaluationMatrixID == a.qpm.em.EvaluationMatrixID && !a2.e.emi.ParentEvaluationMatrixItemID.HasValue)
                              .Select(a2 => new EvaluationMatrixItem.Full(a2.e.emi)
                              {
                                  EvaluationMatrixItemID = a2.e.emi.EvaluationMatrixItemID,
                                  RegistrationJoinAssessmentPeriodID = ParentRegistrationJoinAssessmentPeriodID,
                                  Title = a2.e.emi.Title,
                                  Description = a2.e.emi.Description,
                                  UseDescription = a2.e.emi.UseDescription,
                                  UseScale = a2.e.emi.UseScale && !a.qpm.em.DoNotShowScale && a.qpm.em.EvaluationMatrixScaleID.HasValue,
                                  AnswerDescription = a2.answer.Description,
                                  UseNarrative = a2.e.emi.UseNarrative,
                                  UseDescriptionOrNarrative = a2.e.emi.UseNarrative || a2.e.emi.UseDescription,
                                  AnswerEvaluationMatrixItemScaleID = a2.answer.EvaluationMatrixScaleItemID,
                                  ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpm.em.EvaluationMatrixScaleID).Select(x => new EvaluationMatrixScaleItem.Full(x)).ToList(),
                                  SubItems = items
                                  .GroupJoin(answers, emi => emi.EvaluationMatrixItemID, big => big.EvaluationMatrixItemID, (subemi, sub_local_answers) => new { subemi, sub_local_answers })
                                  .Select(f => new { f, subanswer = (f.sub_local_answers.Where(x => x.RegistrationJoinAssessmentPeriodID == ParentRegistrationJoinAssessmentPeriodID).FirstOrDefault() ??
                                           new tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()) })
                                  .OrderBy(g => g.f.subemi.Order)
                                  .Where(a3 => a3.f.subemi.ParentEvaluationMatrixItemID == a2.e.emi.EvaluationMatrixItemID)
                                  .Select(h => new EvaluationMatrixItem.Full()
                                  {
                                      EvaluationMatrixItemID = h.f.subemi.EvaluationMatrixItemID,
                                      RegistrationJoinAssessmentPeriodID = ParentRegistrationJoinAssessmentPeriodID,
                                      EvaluationMatrixID = a.qpm.em.EvaluationMatrixID,
                                      Title = h.f.subemi.Title,
                                      Description = h.f.subemi.Description,
                                      UseDescription = h.f.subemi.UseDescription,
                                      UseScale = h.f.subemi.UseScale && !a.qpm.em.DoNotShowScale && a.qpm.em.EvaluationMatrixScaleID.HasValue,
                                      UseDescriptionOrNarrative = h.f.subemi.UseNarrative || h.f.subemi.UseDescription,
                                      UseNarrative = h.f.subemi.UseNarrative,
                                      ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpm.em.EvaluationMatrixScaleID).Select(x => new EvaluationMatrixScaleItem.Full(x)).ToList(),
                                      Order = h.f.subemi.Order,
                                      AnswerDescription = h.subanswer.Description,
                                      AnswerEvaluationMatrixItemScaleID = h.subanswer.EvaluationMatrixScaleItemID
                                  }).ToList()
                              }).ToList()
                          }).ToList();

                // Every level has already been materialised with ToList, so the caller gets plain
                // lists. The outer list is empty when no active link matches the parent.
                return ret;
            }

            /// <summary>
            /// The parent id is matched against CourseID in course_join_assessment_periods, so each
            /// active link is repeated once for every assessment period joined to that course. For
            /// example, a link on a course with two periods yields two adjacent entries with the
            /// same EvaluationMatrixJoinID, differing in AssessmentPeriodID and answers. The
            /// student's answers for each period are found through
            /// registration_join_assessment_periods using RegistrationID. Unlike
            /// QueryStudentMatrix, scales and scaleitems are not replaced when null, so every list
            /// passed in must be non-null.
            /// </summary>
            public static List<EvaluationMatrixJoin.Full> QueryStudentComparisonMatrix(
                List<tw_EvaluationMatrixJoin> matrix_joins,
                List<tw_EvaluationMatrix> matrices,
                Guid ParentEvaluationMatrixJoinParentID,
                Guid RegistrationID,
                List<EvaluationMatrixScale> scales,
                List<EvaluationMatrixScaleItem> scaleitems,
                List<tw_EvaluationMatrixItem> items,
                List<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod> answers,
                List<tw_CourseJoinAssessmentPeriod> course_join_assessment_periods,
                List<tw_AssessmentPeriod> assessment_periods,
                List<tw_RegistrationJoinAssessmentPeriod> registration_join_assessment_periods
                )
            {
                // Each row is a triple of link and matrix, course-period row, and period, hence
                // the a.a.a paths to the link and matrix. reg_app_id is the first
                // RegistrationJoinAssessmentPeriodID for this student and period. It is null when
                // the student has none, because FirstOrDefault over Guid? yields null. Comparing
                // an answer's Guid with a null Guid? is false, so such a period shows the empty
                // fallback answer for every item. AssessmentPeriodTitle reads
                // tw_AssessmentPeriodType through the period, so that reference must be set on
                // each matched period. Items and sub-items are kept only when UseScale is set or
                // UseDescription is not. For example, an item with UseDescription true and
                // UseScale false is dropped, while one with neither flag stays. Here UseScale is
                // copied from the item as is, without the matrix DoNotShowScale or scale-id checks
                // applied in QueryStudentMatrix. Sorting is by the link's Order alone, so copies
                // of one link for different periods keep the order produced by the joins.
                var ret = matrix_joins
                          .Join(matrices, emj => emj.EvaluationMatrixID, em => em.EvaluationMatrixID, (emj, em) => new { emj, em })
                          .Join(course_join_assessment_periods, a => a.emj.ParentID, cjap => cjap.CourseID, (a, cjap) => new { a, cjap })
                          .Join(assessment_periods, a => a.cjap.AssessmentPeriodID, ap => ap.AssessmentPeriodID, (a, ap) => new { a, ap })
                          .Where(a => a.a.a.emj.ParentID == ParentEvaluationMatrixJoinParentID && a.a.a.emj.Active)
                          .Select(a1 => new
                          {
                              qpv = a1,
                              scale = scales.Where(x => x.EvaluationMatrixScaleID == a1.a.a.em.EvaluationMatrixScaleID).FirstOrDefault(),
                              reg_app_id = (registration_join_assessment_periods
                                            .Where(x => x.RegistrationID == RegistrationID && x.AssessmentPeriodID == a1.ap.AssessmentPeriodID)
                                            .Select(x => new Guid?(x.RegistrationJoinAssessmentPeriodID))
                                            .FirstOrDefault())
                          })
                          .OrderBy(a => a.qpv.a.a.emj.Order)
                          .Select(a => new EvaluationMatrixJoin.Full(a.qpv.a.a.emj)
                          {
                              EvaluationMatrixJoinID = a.qpv.a.a.emj.EvaluationMatrixJoinID,
                              EvaluationMatrixID = a.qpv.a.a.em.EvaluationMatrixID,
                              EvaluationMatrixTitle = a.qpv.a.a.em.DisplayTitle,
                              EvaluationMatrixScaleID = a.qpv.a.a.em.EvaluationMatrixScaleID,
                              ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpv.a.a.em.EvaluationMatrixScaleID).OrderBy(x => x.Order).ToList(),
                              EvaluationMatrixScaleTitle = (a.scale == null) ? null : a.scale.Title,
                              EvaluationMatrixScaleDescription = (a.scale == null) ? null : a.scale.Description,
                              EvaluationMatrixScaleOrder = (a.scale == null) ? null : (int?)a.scale.Order,
                              Title = a.qpv.a.a.em.Title,
                              DisplayTitle = a.qpv.a.a.em.DisplayTitle,
                              HideKeyOnReport = a.qpv.a.a.em.HideKeyOnReport,
                              HideKeyOnPortal = a.qpv.a.a.em.HideKeyOnPortal,
                              DoNotShowScale = a.qpv.a.a.em.DoNotShowScale,
                              IsForDisplayOnly = a.qpv.a.a.em.IsForDisplayOnly,
                              AssessmentPeriodID = a.qpv.ap.AssessmentPeriodID,
                              AssessmentPeriodTitle = a.qpv.ap.tw_AssessmentPeriodType.Title,
                              AssessmentPeriodDueDate = a.qpv.ap.AssessmentDueDate,
                              PublicDescription = a.qpv.a.a.em.PublicDescription,
                              EvaluationMatrixItems = items
                              .GroupJoin(answers, emi => emi.EvaluationMatrixItemID, big => big.EvaluationMatrixItemID, (emi, local_answers) => new { emi, local_answers })
                              .Select(e => new { e, answer = (e.local_answers.Where(x => x.RegistrationJoinAssessmentPeriodID == a.reg_app_id).FirstOrDefault() ??
                                           new tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()) })
                              .OrderBy(e => e.e.emi.Order)
                              .Where(a2 => a2.e.emi.EvaluationMatrixID == a.qpv.a.a.em.EvaluationMatrixID && !a2.e.emi.ParentEvaluationMatrixItemID.HasValue && (a2.e.emi.UseScale || !a2.e.emi.UseDescription))
                              .Select(a2 => new EvaluationMatrixItem.Full(a2.e.emi)
                              {
                                  EvaluationMatrixItemID = a2.e.emi.EvaluationMatrixItemID,
                                  RegistrationJoinAssessmentPeriodID = a.reg_app_id,
                                  AssessmentPeriodID = a.qpv.ap.AssessmentPeriodID,
                                  Title = a2.e.emi.Title,
                                  UseDescription = a2.e.emi.UseDescription,
                                  UseScale = a2.e.emi.UseScale,
                                  Description = a2.e.emi.Description,
                                  UseDescriptionOrNarrative = a2.e.emi.UseNarrative || a2.e.emi.UseDescription,
                                  UseNarrative = a2.e.emi.UseNarrative,
                                  AnswerDescription = a2.answer.Description,
                                  AnswerEvaluationMatrixItemScaleID = a2.answer.EvaluationMatrixScaleItemID,
                                  ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpv.a.a.em.EvaluationMatrixScaleID).Select(x => new EvaluationMatrixScaleItem.Full(x)).ToList(),
                                  SubItems = items
                                  .GroupJoin(answers, emi => emi.EvaluationMatrixItemID, big => big.EvaluationMatrixItemID, (subemi, sub_local_answers) => new { subemi, sub_local_answers })
                                  .Select(f => new { f, subanswer = (f.sub_local_answers.Where(x => x.RegistrationJoinAssessmentPeriodID == a.reg_app_id).FirstOrDefault() ??
                                           new tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()) })
                                  .OrderBy(g => g.f.subemi.Order)
                                  .Where(a3 => a3.f.subemi.ParentEvaluationMatrixItemID == a2.e.emi.EvaluationMatrixItemID && (a3.f.subemi.UseScale || !a3.f.subemi.UseDescription))
                                  .Select(h => new EvaluationMatrixItem.Full()
                                  {
                                      EvaluationMatrixItemID = h.f.subemi.EvaluationMatrixItemID,
                                      RegistrationJoinAssessmentPeriodID = a.reg_app_id,
                                      AssessmentPeriodID = a.qpv.ap.AssessmentPeriodID,
                                      EvaluationMatrixID = a.qpv.a.a.em.EvaluationMatrixID,
                                      Title = h.f.subemi.Title,
                                      Description = h.f.subemi.Description,
                                      UseDescription = h.f.subemi.UseDescription,
                                      UseScale = h.f.subemi.UseScale,
                                      UseNarrative = h.f.subemi.UseNarrative,
                                      UseDescriptionOrNarrative = h.f.subemi.UseNarrative || h.f.subemi.UseDescription,
                                      ScaleItems = scaleitems.Where(x => x.EvaluationMatrixScaleID == a.qpv.a.a.em.EvaluationMatrixScaleID).Select(x => new EvaluationMatrixScaleItem.Full(x)).ToList(),
                                      Order = h.f.subemi.Order,
                                      AnswerDescription = h.subanswer.Description,
                                      AnswerEvaluationMatrixItemScaleID = h.subanswer.EvaluationMatrixScaleItemID
                                  }).ToList()
                              }).ToList()
                          }).ToList();

                // The flat list holds one entry per pair of matching link and course period.
                // Callers compare periods by grouping entries on EvaluationMatrixJoinID or
                // EvaluationMatrixID and reading AssessmentPeriodID on each one.
                return ret;
            }
        }
    }
}
