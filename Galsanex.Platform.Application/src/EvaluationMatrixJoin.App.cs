/*
 * Runs the data access and business rules for join rows that attach an evaluation matrix to a
 * parent record, such as a course or a course template. GetAssessmentShapeForCourse builds a
 * student's view of a course's matrices with saved answers for one assessment period, and
 * SaveEvaluationMatrixShape writes the edited answers of that shape back. The composite members
 * merge a join with its matrix so both can be read and saved as one object. CascadingDelete calls
 * GetAssessmentsAgainstMatrixForErrorMessage to block removal once answers exist. Writes that span
 * several rows run in a read-committed scope, and the scope is completed only when every step
 * succeeded.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using System.Collections.Generic;
using System.Transactions;
using System.Xml.XPath;
using System.Xml.Schema;

using System.ComponentModel;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
using SqlMetal = System.Data.Linq.DataContext;

namespace Galsanex.Platform.Application
{
    #region tw_EvaluationMatrixJoin Specific Logic
    /// <summary>
    /// This class is the operating object for EvaluationMatrixJoin.  It is what is used to get data from
    /// the database and is the "business" logic object.
    /// </summary>
    public partial class EvaluationMatrixJoin
    {

        #region tw_EvaluationMatrixJoin Traits Definition
        public partial class App : GalsanexCrudApplicationLogic<EvaluationMatrixJoin, tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, Guid, App>
        {
            /// <summary>
            /// The evaluation matrices of the course (set on the course or its course template),
            /// each with its active items and the student's answers for the assessment period.
            /// Empty when the student has no registration in the course for that period.
            /// </summary>
            public static List<Full> GetAssessmentShapeForCourse(Guid CourseID, Guid StudentID, Guid AssessmentPeriodID)
            {
                // The context is disposed at the end of the block, so the query below must be
                // fully materialised with ToList before it returns.
                using (var ctx = NewDataContext)
                {
                    // FirstOrDefault yields the default when the course ID has no row, and then
                    // only joins on the course itself can match.
                    var templateID = ctx.tw_Courses.Where(c => c.CourseID == CourseID).Select(c => c.CourseTemplateID).FirstOrDefault();
                    // Finds the student's registration in this course for this period through the
                    // enrollment's admission. The cast to Guid? makes "no match" come back as null
                    // instead of Guid.Empty, which the next line depends on.
                    var rjapID = (from r in ctx.tw_RegistrationJoinAssessmentPeriods
                                  join reg in ctx.tw_Registrations on r.RegistrationID equals reg.RegistrationID
                                  where reg.CourseID == CourseID && r.AssessmentPeriodID == AssessmentPeriodID && reg.tw_Enrollment.tw_Admission.StudentID == StudentID
                                  select (Guid?)r.RegistrationJoinAssessmentPeriodID).FirstOrDefault();
                    // A student with no registration for the period has nothing to answer, so an
                    // empty shape is returned rather than items with no period to save against.
                    if (!rjapID.HasValue) return new List<Full>();

                    // Loads all answers for this registration period in one query, so each item
                    // below is matched in memory instead of by a query per item.
                    var answers = ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Where(a => a.RegistrationJoinAssessmentPeriodID == rjapID.Value).ToList();
                    // Takes active joins on the course or on its template, ordered by Order. For
                    // example, a join on the course with Order 1 and one on its template with
                    // Order 2 come back course first. The null check stops a course without a
                    // template from matching on a null parent.
                    var joins = search_query(ctx).Where(j => j.Active && (j.ParentID == CourseID || (templateID != null && j.ParentID == templateID))).OrderBy(j => j.Order).ToList();
                    foreach (var j in joins)
                    {
                        // Stamps the period on each join so callers of the shape know which period
                        // the answers belong to.
                        j.AssessmentPeriodID = AssessmentPeriodID;
                        // A null page of items is treated as an empty list, and inactive items are
                        // dropped, so only active items reach the student.
                        j.EvaluationMatrixItems = (EvaluationMatrixItem.App.GetByEvaluationMatrixID(j.EvaluationMatrixID).PagedData ?? new List<EvaluationMatrixItem.Full>()).Where(i => i.Active).ToList();
                        foreach (var item in j.EvaluationMatrixItems)
                        {
                            // An item with no saved answer gets a null answer object, which gives
                            // null description and scale values below.
                            var answer = answers.FirstOrDefault(a => a.EvaluationMatrixItemID == item.EvaluationMatrixItemID);
                            // Every item carries the registration period ID, even when unanswered.
                            // SaveEvaluationMatrixShape reads it with .Value, so it needs it to be
                            // set.
                            item.RegistrationJoinAssessmentPeriodID = rjapID;
                            item.AnswerDescription = answer == null ? null : answer.Description;
                            item.AnswerEvaluationMatrixItemScaleID = answer == null ? null : answer.EvaluationMatrixScaleItemID;
                        }
                    }
                    return joins;
                }
            }

            /// <summary>
            /// "Student in Course (Term)" for each registration, in the join's course (or the
            /// courses of its course template), that has values entered for items of the matrix.
            /// </summary>
            public static List<string> GetAssessmentsAgainstMatrixForErrorMessage(Guid EvaluationMatrixJoinID)
            {
                // Returns an empty list when the join does not exist, so a caller that checks the
                // count sees no blocking usage.
                using (var ctx = NewDataContext)
                {
                    // The join row supplies the matrix ID and the parent ID, which scope the
                    // search for entered values.
                    var matrixJoin = ctx.tw_EvaluationMatrixJoins.FirstOrDefault(x => x.EvaluationMatrixJoinID == EvaluationMatrixJoinID);
                    if (matrixJoin == null) return new List<string>();
                    // Kept as a query and not materialised, so the Contains below becomes a
                    // subquery run in the database. Rows match the join's matrix, and courses
                    // count when the parent is the course itself or its template.
                    var registrationIDs = from v in ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
                                          join i in ctx.tw_EvaluationMatrixItems on v.EvaluationMatrixItemID equals i.EvaluationMatrixItemID
                                          join r in ctx.tw_RegistrationJoinAssessmentPeriods on v.RegistrationJoinAssessmentPeriodID equals r.RegistrationJoinAssessmentPeriodID
                                          join reg in ctx.tw_Registrations on r.RegistrationID equals reg.RegistrationID
                                          join c in ctx.tw_Courses on reg.CourseID equals c.CourseID
                                          where i.EvaluationMatrixID == matrixJoin.EvaluationMatrixID && (c.CourseID == matrixJoin.ParentID || c.CourseTemplateID == matrixJoin.ParentID)
                                          select r.RegistrationID;
                    // ToList runs the query first, because the string.Format text is built in
                    // memory. Each string reads like "name in course title (term title)".
                    return GalsanexCrudApplicationLogicBase<Registration, tw_Registration, Registration.Full, Registration.App>.search_query(ctx)
                        .Where(x => registrationIDs.Contains(x.RegistrationID)).ToList()
                        .Select(x => string.Format("{0} in {1} ({2})", x.SearchName, x.CourseTitle, x.TermTitle)).ToList();
                }
            }

            #region Application Units
            /// <summary>
            /// Adds the filter to the modifier passed in, so a modifier reused across calls keeps
            /// the filters it has gathered.
            /// </summary>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).FullName, ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The parameter dictionary lets New seed ParentSystemClassID on the new object.
            /// </summary>
            public static EvaluationMatrixJoin NewWithParentSystemClassID(int ParentSystemClassID)
            {
                return New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
            }

            /// <summary>
            /// Same filter-then-Search pattern as GetByParentSystemClassID, and it also changes the
            /// caller's modifier.
            /// </summary>
            public static PagedResult<Full> GetByEvaluationMatrixID(Guid EvaluationMatrixID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixID", typeof(Guid).FullName, EvaluationMatrixID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Seeds EvaluationMatrixID through New's parameter dictionary, as
            /// NewWithParentSystemClassID does for its field.
            /// </summary>
            public static EvaluationMatrixJoin NewWithEvaluationMatrixID(Guid EvaluationMatrixID)
            {
                return New(new ParameterDictionary().AddTo("EvaluationMatrixID", EvaluationMatrixID));
            }

            /// <summary>
            /// Builds on New(), so attribute defaults such as a fresh key and Active = true come
            /// first, and the two parent fields are set after them.
            /// </summary>
            public static EvaluationMatrixJoin New(Guid ParentID, int ParentSystemClassID)
            {
                EvaluationMatrixJoin NewObj = New();
                NewObj.ParentID = ParentID;
                NewObj.ParentSystemClassID = ParentSystemClassID;
                return NewObj;
            }

            /// <summary>
            /// Used by AddTo and DeleteByParentID to read the joins of one parent.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Attaches a matrix to a parent only once. A second call with the same matrix and
            /// parent finds the existing join and returns Success without writing.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid EvaluationMatrixID, Guid ParentID, int ParentSystemClassID)
            {
                bool found = false;
                var evmjs = GetByParentID(ParentID, null);
                // Only scans when the parent already has joins; otherwise found stays false and a
                // new join is created.
                if(evmjs != null && evmjs.TotalRecords > 0)
                {
                    foreach (var evmj in evmjs)
                    {
                        if (evmj.EvaluationMatrixID == EvaluationMatrixID)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // The new join starts from New(ParentID, ParentSystemClassID) defaults, and
                    // only the matrix ID is added before Update saves it.
                    var newevmj = New(ParentID, ParentSystemClassID);
                    newevmj.EvaluationMatrixID = EvaluationMatrixID;
                    return Update(newevmj);
                } 

                return ValidationResultCollection.Success;
            }

            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // All deletes share one transaction, so a failure part way through rolls back the
                // joins deleted before it.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection result = ValidationResultCollection.Success;
                    var emjs = GetByParentID(ParentID, null);
                    if (emjs != null)
                    {
                        foreach (var emj in emjs)
                        {
                            // Each result is added to the running total, and the loop stops at the
                            // first failure so no further deletes run.
                            var res = Delete(emj, true);
                            result += res;
                            if (!res.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    // The scope is only completed when every delete succeeded; disposing it
                    // uncompleted discards the work.
                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            //get a list of all items that are used by a matrix, but not from the CURRENT PARENTID/EVALUATIONMATRIXID (the list shouldn't count this one)
            public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid EvaluationMatrixID)
            {
                // Joins on the given parent are left out by comparing ParentID, so the result
                // lists only the other parents.
                var retval = new List<AlsoUsedBy>();
                var qm = new QueryModifier();

                //just get any usages of this matrix.
                var evmjs = GetByEvaluationMatrixID(EvaluationMatrixID, qm);
                foreach (var evmj in evmjs)
                {
                    if (evmj.ParentID != ParentID)
                    {
                        retval.Add(new AlsoUsedBy() { ParentID = evmj.ParentID, ParentSystemClassID = evmj.ParentSystemClassID, ParentTitle = evmj.ParentTitle, ParentSystemClassTitle = evmj.ParentSystemClassTitle });
                    }
                }

                return retval;
            }
            #endregion

            #region Composites
            /// <summary>
            /// Saves the matrix first and the join only if that worked, in one transaction, so a
            /// failed join save also undoes the matrix save.
            /// </summary>
            public static ValidationResultCollection Update(EvaluationMatrixJoin.Composite comp)
            {
                var result = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    result += EvaluationMatrix.App.Update(comp.Target);
                    if (result.WasSuccessful)
                    {
                        result += EvaluationMatrixJoin.App.Update(comp.Join);
                    }
                    if (result.WasSuccessful) scope.Complete();
                }
                return result;
            }

            /// <summary>
            /// The parent filter is applied before the modifier's paging and sorting in Apply.
            /// </summary>
            public static PagedResult<EvaluationMatrixJoin.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The inner join drops any join row whose matrix is not returned by the matrix query.
            /// The same modifier goes to both base queries. Each composite takes the join fields
            /// from the join row and the matrix fields from the matrix row.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(SqlMetal ctx, QueryModifier modifier = null)
            {
                var query = search_query(ctx, modifier);
                var target_query = EvaluationMatrix.App.search_query(ctx, modifier);

                return from obj in query
                       join t in target_query on obj.EvaluationMatrixID equals t.EvaluationMatrixID
                       select new Composite()
                       {
                           EvaluationMatrixJoinID = obj.EvaluationMatrixJoinID,
                           EvaluationMatrixID = obj.EvaluationMatrixID,
                           ParentID = obj.ParentID,
                           ParentSystemClassID = obj.ParentSystemClassID,
                           Order = obj.Order,
                           Active = obj.Active,
                           ShowComparisonMatrix = obj.ShowComparisonMatrix,
                           Created = obj.Created,
                           CreatedBy = obj.CreatedBy,
                           Modified = obj.Modified,
                           ModifiedBy = obj.ModifiedBy,
                           PublicDescription = obj.PublicDescription,
                           Title = t.Title,
                           DisplayTitle = t.DisplayTitle,
                           EvaluationMatrixScaleID = t.EvaluationMatrixScaleID,
                           HideKeyOnReport = t.HideKeyOnReport,
                           HideKeyOnPortal = t.HideKeyOnPortal,
                           DoNotShowScale = t.DoNotShowScale,
                           IsForDisplayOnly = t.IsForDisplayOnly,
                           ParentSystemClassTitle = obj.ParentSystemClassTitle,
                           EvaluationMatrixTitle = obj.EvaluationMatrixTitle,
                           EvaluationMatrixScaleTitle = t.EvaluationMatrixScaleTitle,
                           ParentTitle = obj.ParentTitle
                       };
            }

            /// <summary>
            /// Both keys go through the modifier as column filters, and FirstOrDefault returns null
            /// when the parent has no join to that matrix.
            /// </summary>
            public static EvaluationMatrixJoin.Composite Get(Guid EvaluationMatrixID, Guid ParentID)
            {
                QueryModifier qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
                qm.AddColumnFilter(new ColumnFilter("EvaluationMatrixID", typeof(Guid).FullName, EvaluationMatrixID.ToString()));
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, qm).Select(s => s);
                    return query.Apply(ctx, qm).FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds an unsaved matrix and an unsaved join. Copying the new matrix's ID onto the
            /// join links them, so saving both later keeps the join pointing at the new matrix.
            /// </summary>
            public static EvaluationMatrixJoin.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = EvaluationMatrix.App.New();
                var join = EvaluationMatrixJoin.App.New(ParentID, ParentSystemClassID);

                join.EvaluationMatrixID = target.EvaluationMatrixID;
                var comp = new EvaluationMatrixJoin.Composite(target, join);
                return comp;
            }

            /// <summary>
            /// When EvaluationMatrix carries an expand trait, the values it expands from From are
            /// applied to the composite. With no trait the plain composite is returned.
            /// </summary>
            public static EvaluationMatrixJoin.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var comp = NewComposite(ParentID, ParentSystemClassID);
                var trait_expand = TraitAttribute.CreateOn<ExpandsTrait, EvaluationMatrix>(comp.Target);
                if (trait_expand != null) comp.ApplyDictionary(trait_expand.Expand(From));
                return comp;
            }

            /// <summary>
            /// Splits the flat composite into a matrix and a join by copying its properties onto
            /// each.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(EvaluationMatrixJoin.Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    EvaluationMatrix target = new EvaluationMatrix();
                    target.CopyProperties(obj);

                    EvaluationMatrixJoin join = new EvaluationMatrixJoin();
                    join.CopyProperties(obj);

                    ValidationResultCollection result = ValidationResultCollection.Success;

                    try
                    {
                        result += EvaluationMatrix.App.Update(target);
                    }
                    catch (FoundSimilar fs)
                    {
                        join.EvaluationMatrixID = fs.SimilarObject.GetValue<Guid>("EvaluationMatrixID");
                    }

                    if (result.WasSuccessful) result += EvaluationMatrixJoin.App.Update(join);

                    // Completed only if both saves succeeded; otherwise both writes are discarded
                    // together.
                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Exposes the linked matrix's Active flag as an extra selectable value named
            /// "ActiveForMatrix" for each join row.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_EvaluationMatrixJoin, object>>> AdditionalSelections(SqlMetal Context)
            {
                var retval = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_EvaluationMatrixJoin, object>>>();
                retval.Add("ActiveForMatrix", x => x.tw_EvaluationMatrix.Active);
                return retval;
            }

            /// <summary>
            /// Given an evaluation matrix ID, this method returns all courses where this evaluation
            /// matrix is not yet used.
            /// </summary>
            /// <param name="EvaluationMatrixID"></param>
            /// <returns></returns>
            public static PagedResult<EvaluationMatrixJoin.Full> SearchCourses(Guid EvaluationMatrixID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // The parent class ID comes from Course, so each returned row is shaped as a
                    // prospective join to a course.
                    int courseSCID = new Course().GetSystemClassId();
                    
                    var courses = Course.App.search_query(ctx, null);
                    // Keeps a course only when no join links that course to this matrix, whatever
                    // its active state.
                    var nocourseswithevalmatrix = courses.Where(c => ctx.tw_EvaluationMatrixJoins.Where(ev => ev.ParentID == c.CourseID && ev.EvaluationMatrixID == EvaluationMatrixID).Count() == 0);
                    // Each row is an unsaved Full filled with course details, ready to be offered
                    // as a new join; the modifier is applied after this projection.
                    var results = nocourseswithevalmatrix
                        .Select(c => new EvaluationMatrixJoin.Full()
                        {
                            ParentID = c.CourseID,
                            ParentSystemClassID = courseSCID,
                            ParentTitle = c.Title,
                            TermID = c.TermID,
                            TermTitle = c.TermTitle,
                            TeacherID = c.TeacherID,
                            TeacherTitle = c.TeacherTitle,
                            EvaluationMatrixID = EvaluationMatrixID
                        }
                        );

                    return results.Apply(ctx, modifier);
                }
            }
            #endregion

            /// <summary>
            /// A null shape or a join without items writes nothing and returns Success. Each item
            /// is upserted with its description and scale item through
            /// EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update.
            /// </summary>
            public static ValidationResultCollection SaveEvaluationMatrixShape(List<Full> Shape)
            {
                var result = ValidationResultCollection.Success;

                if (Shape != null)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {

                        foreach (var evaluationMatrixJoin in Shape)
                        {

                            if (evaluationMatrixJoin.EvaluationMatrixItems != null)
                            {

                                // save off answers
                                foreach (var evaluationMatrixItem in evaluationMatrixJoin.EvaluationMatrixItems)
                                {
                                    string Description = evaluationMatrixItem.AnswerDescription;
                                    Guid? EvaluationMatrixScaleItemID = evaluationMatrixItem.AnswerEvaluationMatrixItemScaleID;
                                    // .Value throws when the item has no registration period ID,
                                    // so the shape must come from GetAssessmentShapeForCourse or
                                    // carry the same ID.
                                    Guid RegistrationJoinAssessmentPeriodID = evaluationMatrixItem.RegistrationJoinAssessmentPeriodID.Value;

                                    result += EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(evaluationMatrixItem.EvaluationMatrixItemID, RegistrationJoinAssessmentPeriodID, Description, EvaluationMatrixScaleItemID);

                                    if (!result.WasSuccessful)
                                    {
                                        // Returning here leaves the scope uncompleted, so answers
                                        // saved earlier in this call are rolled back.
                                        return result; // we are in a transaction so break out
                                    }

                                }

                            }


                        }

                        if (result.WasSuccessful) scope.Complete();

                    }
                }

                return result;
            }
        }
        #endregion
        #region Applicability
        public class SystemFilters
        {
        }
        #endregion
        #region Composite Definition
        /// <summary>
        /// Serialises under its own XML type name, separate from the Full view it inherits.
        /// </summary>
        [System.Xml.Serialization.XmlType("EvaluationMatrixComposite", Namespace = "https://schemas.example/EvaluationMatrixComposite")]
        public class Composite : EvaluationMatrixJoin.Full, IComposite<EvaluationMatrix, EvaluationMatrixJoin>
        {
            public Composite()
            {
            }

            /// <summary>
            /// Fills the flat fields from both raw rows and keeps business-object copies of them in
            /// Target and Join.
            /// </summary>
            public Composite(tw_EvaluationMatrix obj, tw_EvaluationMatrixJoin join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = new EvaluationMatrix(obj);
                Join = new EvaluationMatrixJoin(join);
            }

            /// <summary>
            /// Same as the row-based constructor, but the given objects are kept as they are in
            /// Target and Join.
            /// </summary>
            public Composite(EvaluationMatrix obj, EvaluationMatrixJoin join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = obj;
                Join = join;
            }

            public EvaluationMatrix Target { get; set; }
            public EvaluationMatrixJoin Join { get; set; }

            /// <summary>
            /// These "new" properties hide the inherited ones of the same name, so the composite
            /// and its base class can hold different values.
            /// </summary>
            public new string Title { get; set; }
            public new string DisplayTitle { get; set; }
            public new Guid? EvaluationMatrixScaleID { get; set; }
            public new bool HideKeyOnReport { get; set; }
            public new bool HideKeyOnPortal { get; set; }
            public new bool DoNotShowScale { get; set; }
            public new bool IsForDisplayOnly { get; set; }
            public new string EvaluationMatrixScaleTitle { get; set; }
        }
        #endregion
        #region Delete Rules
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Blocks the delete when any student has values entered for the join's matrix in its
            /// course or template courses, and shows at most ten of them. Other objects pass
            /// through with Success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, SqlMetal ctx)
            {
                var result = ValidationResultCollection.Success;
                var join = to_delete as EvaluationMatrixJoin;
                if (join == null) return result;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    List<string> assessments = EvaluationMatrixJoin.App.GetAssessmentsAgainstMatrixForErrorMessage(join.EvaluationMatrixJoinID);
                    if (assessments != null && assessments.Count > 0)
                    {
                        string top = string.Join("<br/>", assessments.Take(10).ToList());
                        result += ValidationResult.Exception("Cannot remove this Evaluation Matrix because it is already being used for grading!<br/>The top 10 instances of Students with matrix items set are shown next:<br/>" + top);
                        return result;
                    }

                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }
        }
        #endregion
    }

    #endregion
}
