/*
 * Builds summary rows for enrollment and outstanding-form reports from LINQ to SQL queries over a
 * PlatformDataContext. The two enrollment entry points look up the term IDs and a title, then
 * share CountsByProgram to produce one row per program. The two outstanding-form reports load
 * joined rows into memory, filter and group them there, and pass each group's StartedOn,
 * CompletedOn and CanceledOn strings to CountForms, which adds to the counters on an
 * OutstandingFormsItem. Each public method opens its own context and disposes it when it returns,
 * so every result is turned into a list before then.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.Linq;
using System.Security.Cryptography;
using Galsanex;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    public class EnrollmentWidgets {
        /// <summary>
        /// Private and nested, so only members of EnrollmentWidgets can build or read these items.
        /// The start, completion and cancel times are held as strings, so they must be parsed
        /// before they can be compared or sorted as dates.
        /// </summary>
        private class MPFRequestItem {
            public Guid MultiPartFormRequestID { get; set; }
            public Guid MultiPartFormID { get; set; }
            public string MultiPartFormTitle { get; set; }
            public Guid MPFInstanceID { get; set; }
            public Guid MultiPartFormRequestBatchID { get; set; }
            public string MultiPartFormRequestBatchTitle { get; set; }
            public string MPFInstanceDueDate { get; set; }
            public string StartedOn { get; set; }
            public string CompletedOn { get; set; }
            public string CanceledOn { get; set; }
            /// <summary>
            /// FormDueDate is nullable, so a form with no due date holds null. FormDueDateString is
            /// a separate property, and nothing in this class keeps the two in step.
            /// </summary>
            public DateTime? FormDueDate { get; set; }
            public string FormDueDateString { get; set; }
        }
        /// <summary>
        /// Holds one row per lead contract joined to its form instance. When
        /// OutstandingContractFormsDataByForm builds it, a contract with no form instance has
        /// Guid.Empty in MultiPartFormID and MPFInstanceID and null in its three date strings.
        /// </summary>
        private class ContractFormsInstanceItem {
            public Guid MultiPartFormID { get; set; }
            public string MultiPartFormTitle { get; set; }
            public Guid MPFInstanceID { get; set; }
            public string MPFInstanceDueDate { get; set; }
            public string StartedOn { get; set; }
            public string CompletedOn { get; set; }
            public string CanceledOn { get; set; }
            /// <summary>
            /// Unlike the string date fields, Created is a non-nullable DateTime, so it stays
            /// DateTime.MinValue if never assigned.
            /// </summary>
            public DateTime Created { get; set; }
            public Guid ProgramID { get; set; }
            public int ProgramOrder { get; set; }
            public string ProgramTitle { get; set; }
            public Guid LeadID { get; set; }
            public string LeadFirstName { get; set; }
            public string LeadLastName { get; set; }
            public bool IsReenrollment { get; set; }
            public string LeadType { get; set; }
            public string ContractDate { get; set; }
            public bool ReleaseToParents { get; set; }

            /// <summary>
            /// The contract, enrollment and re-enrollment due dates and their program overrides are
            /// all held side by side as strings. This class does not choose between them.
            /// </summary>
            public string ContractDueDateOverride { get; set; }
            public string LeadEnrollmentConfigurationTitle { get; set; }
            public Guid LeadEnrollmentConfigurationSuperTermID { get; set; }
            public string EnrollmentContractDueDate { get; set; }
            public string ReEnrollmentContractDueDate { get; set; }
            public string EnrollmentContractProgramOverrideDueDate { get; set; }
            public string ReEnrollmentContractProgramOverrideDueDate { get; set; }
            public bool HasSplitContract { get; set; }
        }
        /// <summary>
        /// Used as the grouping key for contract rows. ProgramItemComparer compares only ProgramID
        /// and IsReenrollment, so ProgramOrder and Count play no part in grouping.
        /// </summary>
        private class ProgramItem {
             public Guid ProgramID { get; set; }
             public bool IsReenrollment { get; set; }
             public int ProgramOrder { get; set; }
             public int Count { get; set; }
        }
        public static class App {
            /// <summary>
            /// One row per program: enrollments (distinct students) and attritions over every term of the academic year.
            /// </summary>
            public static IEnumerable<EnrollmentCountsItem> GetEnrollmentsBySuperTerm(Guid SuperTermID) {
                using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) {
                    // If no super term matches, the title falls back to "" and termIDs may be
                    // empty. An empty termIDs matches no enrollment, so the result is an empty
                    // list rather than an error.
                    var superTerm = ctx.tw_SuperTerms.FirstOrDefault(s => s.SuperTermID == SuperTermID);
                    // termIDs is a list in memory, so the later termIDs.Contains calls are sent to
                    // the database as a list of values.
                    var termIDs = ctx.tw_Terms.Where(t => t.SuperTermID == SuperTermID).Select(t => t.TermID).ToList();
                    return CountsByProgram(ctx, termIDs, superTerm != null ? superTerm.Title : "");
                }
            }

            /// <summary>
            /// One row per program: enrollments and attritions in the one term.
            /// </summary>
            public static IEnumerable<EnrollmentCountsItem> GetEnrollmentsByTerm(Guid TermID) {
                using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) {
                    var term = ctx.tw_Terms.FirstOrDefault(t => t.TermID == TermID);
                    // The term ID is passed on even if no term row matched; only the title falls
                    // back to "".
                    return CountsByProgram(ctx, new List<Guid> { TermID }, term != null ? term.Title : "");
                }
            }

            private static List<EnrollmentCountsItem> CountsByProgram(PlatformDataContext ctx, List<Guid> termIDs, string termTitle) {
                // Gives one row per enrollment in any of the terms. A student enrolled in the same
                // program in two terms appears twice here and is counted once later through
                // Distinct on AdmissionID.
                var enrolled = (from e in ctx.tw_Enrollments
                                join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                where termIDs.Contains(tjp.TermID)
                                select new { tjp.ProgramID, tjp.TermID, e.AdmissionID }).ToList();
                // Counts a withdrawal against the program the student was admitted to, using the
                // Withdrawn flag on the matriculation status.
                var left = (from ad in ctx.tw_AdmissionDetails
                            join tjp in ctx.tw_TermJoinPrograms on ad.AdmittedTermJoinProgramID equals tjp.TermJoinProgramID
                            join ms in ctx.tw_MatriculationStatus on ad.MatriculationStatusID equals ms.MatriculationStatusID
                            where termIDs.Contains(tjp.TermID) && ms.Withdrawn
                            select new { tjp.ProgramID, ad.AdmissionID }).ToList();
                // The program list comes only from enrollments, so a program with withdrawals but
                // no enrollments gets no row.
                var programIDs = enrolled.Select(e => e.ProgramID).Distinct().ToList();
                var programs = ctx.tw_Programs.Where(p => programIDs.Contains(p.ProgramID)).ToList();
                return (from p in programs
                        orderby p.Order, p.Title
                        select new EnrollmentCountsItem {
                            ProgramID = p.ProgramID,
                            TermID = termIDs.Count == 1 ? termIDs[0] : Guid.Empty,
                            ProgramDisplayTitle = p.Title,
                            TermDisplayTitle = termTitle,
                            EnrollmentCount = enrolled.Where(e => e.ProgramID == p.ProgramID).Select(e => e.AdmissionID).Distinct().Count(),
                            EnrolledLeftCount = left.Where(l => l.ProgramID == p.ProgramID).Select(l => l.AdmissionID).Distinct().Count()
                        }).ToList();
            }

            /// <summary>
            /// One row per request batch of the form that still has incomplete requests, leaving out
            /// batches whose due date is more than ExpirationDays in the past.
            /// </summary>
            public static IEnumerable<OutstandingFormsItem> OutstandingMPFFormsDataByForm(Guid? MultiPartFormID, int ExpirationDays) {
                using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) {
                    // These are inner joins, so a batch with no requests, or a request with no
                    // instance, never appears.
                    var rows = (from b in ctx.tw_MultiPartFormRequestBatches
                                join f in ctx.tw_MultiPartForms on b.MultiPartFormID equals f.MultiPartFormID
                                join r in ctx.tw_MultiPartFormRequests on b.MultiPartFormRequestBatchID equals r.MultiPartFormRequestBatchID
                                join i in ctx.tw_MultiPartFormInstances on r.MultiPartFormInstanceID equals i.MultiPartFormInstanceID
                                where b.MultiPartFormID == MultiPartFormID
                                select new MPFRequestItem {
                                    MultiPartFormRequestID = r.MultiPartFormRequestID,
                                    MultiPartFormID = f.MultiPartFormID,
                                    MultiPartFormTitle = f.Title,
                                    MPFInstanceID = i.MultiPartFormInstanceID,
                                    MultiPartFormRequestBatchID = b.MultiPartFormRequestBatchID,
                                    MultiPartFormRequestBatchTitle = b.Title,
                                    MPFInstanceDueDate = b.DueDate,
                                    StartedOn = i.StartedOn,
                                    CompletedOn = i.CompletedOn,
                                    CanceledOn = i.CanceledOn
                                }).ToList();
                    // Example: with ExpirationDays 30, a due date 31 days before today is below
                    // the cutoff and skipped, while one exactly 30 days before today is kept. A
                    // negative value moves the cutoff into the future.
                    var cutoff = DateTime.Today.AddDays(-ExpirationDays);
                    var items = new List<OutstandingFormsItem>();
                    foreach (var batch in rows.GroupBy(r => r.MultiPartFormRequestBatchID)) {
                        var first = batch.First();
                        DateTime due;
                        // The due date string is parsed with the current culture. A null or
                        // unparseable value becomes no due date, so that batch is never expired
                        // and sorts last.
                        DateTime? dueDate = DateTime.TryParse(first.MPFInstanceDueDate, out due) ? due : (DateTime?)null;
                        if (dueDate.HasValue && dueDate.Value < cutoff)
                            continue;
                        var item = new OutstandingFormsItem {
                            MultiPartFormRequestBatchID = batch.Key,
                            MultiPartFormRequestBatchTitle = first.MultiPartFormRequestBatchTitle,
                            MultiPartFormID = first.MultiPartFormID,
                            MultiPartFormTitle = first.MultiPartFormTitle,
                            IsRequired = ctx.tw_MultiPartFormRequestBatches.Where(b => b.MultiPartFormRequestBatchID == batch.Key).Select(b => b.IsRequired).FirstOrDefault(),
                            FormDueDate = dueDate,
                            FormDueDateString = dueDate.HasValue ? dueDate.Value.ToShortDateString() : ""
                        };
                        // The array order started, completed, canceled is the order CountForms
                        // reads by index.
                        CountForms(item, batch.Select(r => new[] { r.StartedOn, r.CompletedOn, r.CanceledOn }));
                        // Keeps a batch only if at least one of its requests is neither canceled
                        // nor completed.
                        if (item.FormsNotCompletedCount > 0)
                            items.Add(item);
                    }
                    // Replacing a null due date with DateTime.MaxValue puts undated batches after
                    // every dated one.
                    return items.OrderBy(i => i.FormDueDate ?? DateTime.MaxValue).ThenBy(i => i.MultiPartFormRequestBatchTitle).ToList();
                }
            }

            /// <summary>
            /// Per program and lead type (new or re-enrollment) of the academic year: leads whose contract
            /// is not yet released (Unsent) and how far the released contracts have got.
            /// </summary>
            public static IEnumerable<OutstandingFormsItem> OutstandingContractFormsDataByForm(Guid? SuperTermID, Guid? ProgramGroupID, string EnrollmentType) {
                using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) {
                    // null means no program group filter. A group with no programs gives an empty
                    // list, which then removes every row.
                    var programIDs = ProgramGroupID.HasValue ? ctx.tw_ProgramGroupJoinPrograms.Where(j => j.ProgramGroupID == ProgramGroupID.Value).Select(j => j.ProgramID).ToList() : null;
                    // The instance join is a left outer join, so contracts with no form instance
                    // still produce rows. Only leads of the given super term are loaded.
                    var rows = (from lc in ctx.tw_LeadContracts
                                join l in ctx.tw_Leads on lc.LeadID equals l.LeadID
                                join p in ctx.tw_Programs on l.ProgramID equals p.ProgramID
                                join i in ctx.tw_MultiPartFormInstances on lc.MultiPartFormInstanceID equals (Guid?)i.MultiPartFormInstanceID into ins
                                from i in ins.DefaultIfEmpty()
                                where l.SuperTermID == SuperTermID
                                select new ContractFormsInstanceItem {
                                    // A released contract without an instance has null in all
                                    // three dates, so CountForms counts it as sent and not
                                    // started.
                                    MultiPartFormID = i != null ? i.MultiPartFormID : Guid.Empty,
                                    MPFInstanceID = i != null ? i.MultiPartFormInstanceID : Guid.Empty,
                                    StartedOn = i != null ? i.StartedOn : null,
                                    CompletedOn = i != null ? i.CompletedOn : null,
                                    CanceledOn = i != null ? i.CanceledOn : null,
                                    ProgramID = p.ProgramID,
                                    ProgramOrder = p.Order,
                                    ProgramTitle = p.Title,
                                    LeadID = l.LeadID,
                                    IsReenrollment = l.IsReenrollment,
                                    ContractDate = lc.DateOfContract,
                                    ContractDueDateOverride = lc.DueDateOverride,
                                    ReleaseToParents = lc.ReleaseToParents
                                }).ToList();
                    // The program and lead-type filters run in memory after all rows for the super
                    // term are loaded.
                    if (programIDs != null)
                        rows = rows.Where(r => programIDs.Contains(r.ProgramID)).ToList();
                    // Any EnrollmentType other than the two pick-list values keeps both new leads
                    // and re-enrollments.
                    if (EnrollmentType == NewOrReenrollmentLeadsPickList.NewOnly)
                        rows = rows.Where(r => !r.IsReenrollment).ToList();
                    else if (EnrollmentType == NewOrReenrollmentLeadsPickList.ReenrollmentOnly)
                        rows = rows.Where(r => r.IsReenrollment).ToList();

                    var items = new List<OutstandingFormsItem>();
                    // Each group's key is the ProgramItem built from its first row, so the key's
                    // ProgramOrder comes from that row.
                    foreach (var g in rows.GroupBy(r => new ProgramItem { ProgramID = r.ProgramID, IsReenrollment = r.IsReenrollment, ProgramOrder = r.ProgramOrder }, new ProgramItemComparer())) {
                        // Only contracts released to parents take part in the form counts.
                        var sent = g.Where(r => r.ReleaseToParents).ToList();
                        var item = new OutstandingFormsItem {
                            ProgramID = g.Key.ProgramID,
                            ProgramOrder = g.Key.ProgramOrder,
                            ProgramTitle = g.First().ProgramTitle,
                            FormLeadType = g.Key.IsReenrollment ? "Re-Enrollment" : "New",
                            EligibleForForm = g.Count(r => !r.ReleaseToParents)
                        };
                        CountForms(item, sent.Select(r => new[] { r.StartedOn, r.CompletedOn, r.CanceledOn }));
                        // Unlike the form-batch report, every group is added, even one with no
                        // outstanding forms.
                        items.Add(item);
                    }
                    // The default string comparison puts "New" before "Re-Enrollment" within a
                    // program.
                    return items.OrderBy(i => i.ProgramOrder).ThenBy(i => i.ProgramTitle).ThenBy(i => i.FormLeadType).ToList();
                }
            }

            private class ProgramItemComparer : IEqualityComparer<ProgramItem> {
                public bool Equals(ProgramItem a, ProgramItem b) { return a.ProgramID == b.ProgramID && a.IsReenrollment == b.IsReenrollment; }
                /// <summary>
                /// Both the hash and Equals use ProgramID and IsReenrollment, so equal keys always
                /// hash alike.
                /// </summary>
                public int GetHashCode(ProgramItem p) { return p.ProgramID.GetHashCode() ^ p.IsReenrollment.GetHashCode(); }
            }

            /// <summary>
            /// Fills the sent/started/completed counts from each form's StartedOn, CompletedOn and CanceledOn; canceled forms are left out.
            /// </summary>
            private static void CountForms(OutstandingFormsItem item, IEnumerable<string[]> forms) {
                // Canceled forms are skipped entirely and are not even counted as sent. The
                // counters are added to, never reset, so calling this twice on one item adds the
                // counts together.
                foreach (var f in forms.Where(f => string.IsNullOrEmpty(f[2]))) {
                    // Keeps the rule that Sent equals Completed plus NotCompleted, and
                    // NotCompleted equals Started plus NotStarted. Example: triples (s,c,null),
                    // (s,null,null), (null,null,null) and (s,null,x) give Sent 3, Completed 1,
                    // NotCompleted 2, Started 1 and NotStarted 1.
                    item.FormsSentCount++;
                    if (!string.IsNullOrEmpty(f[1]))
                        item.FormsCompletedCount++;
                    else {
                        item.FormsNotCompletedCount++;
                        if (string.IsNullOrEmpty(f[0]))
                            item.FormsNotStartedCount++;
                        else
                            item.FormsStartedCount++;
                    }
                }
            }
        }
    }
}
