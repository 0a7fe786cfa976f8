/*
 * Stores and queries the link between a registration and an assessment period, which carries the
 * chosen assessment, scores and an entered percentage. The nested App class builds on the generic
 * CRUD logic: finders add column filters to a QueryModifier and call Search; the "NotEmpty"
 * methods decide which links hold a value; and GetOrCreateForRegistrationAndCourseAndStudent and
 * ReconcileForCourse create missing links from the course's assessment periods. Validates and
 * CascadingDelete are attached through the class attributes and run on save and delete. Full adds
 * display and computed fields. Some of them are filled by the named projections in
 * AdditionalSelections and others by the methods that build results.
 */
#pragma warning disable CS1591

using System;
using System.Web;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Text;
using Galsanex.Common;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The two attribute types named here are the nested Validates and CascadingDelete classes
    /// below, so every save runs the percentage check and every delete runs the narrative and
    /// matrix-answer check.
    /// </summary>
    [RegistrationJoinAssessmentPeriod.Validates, RegistrationJoinAssessmentPeriod.CascadingDelete ]
	public class RegistrationJoinAssessmentPeriod : GalsanexPlatformObject<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod>
        
    {
        
		/// <summary>
		/// Primary key, given a new Guid when a new object is created. It is hidden and disabled in
		/// forms, so users never edit it.
		/// </summary>
		[PrimaryKey ] [NewValue(NewValue.SpecialValue.NewGuid ) ] [IsRequired ] [NiceName("Registration Join Assessment Period") ] [Sortable ] [DataField ] [DoNotEncode ] [Hidden ] [Disabled ]
		public System.Guid RegistrationJoinAssessmentPeriodID { get; set; }
        
		/// <summary>
		/// Required link to the assessment period. Together with RegistrationID it identifies the
		/// record, as GetByRegistrationIDAndAssessmentPeriodID and ReconcileForCourse both assume.
		/// </summary>
		[PicklistField( PicklistName = typeof(AssessmentPeriod.AssessmentPeriodPickList), Mode = PicklistMode.DropDown ) ] [ForeignKey( typeof(AssessmentPeriod), "PublicMessage", "AssessmentPeriodTitle", "Assessment Period" ) ] [IsRequired ] [NiceName("Assessment Period") ] [Sortable ] [DataField ] [DoNotEncode ]
		public System.Guid AssessmentPeriodID { get; set; }
        
		[PicklistField( PicklistName = typeof(Registration.RegistrationPickList), Mode = PicklistMode.DropDown ) ] [ForeignKey( typeof(Registration), null, "RegistrationTitle", "Registration" ) ] [IsRequired ] [NiceName("Registration") ] [Sortable ] [DataField ] [DoNotEncode ]
		public System.Guid RegistrationID { get; set; }
        
		/// <summary>
		/// Optional chosen assessment. For courses whose AssessmentEntryType is "LetterGrade",
		/// GetByCourseIDAndNotEmpty treats a non-null value here as the record being filled in.
		/// </summary>
		[PicklistField( PicklistName = typeof(Assessment.AssessmentPickList), Mode = PicklistMode.DropDown ) ] [ForeignKey( typeof(Assessment), "Title", "AssessmentTitle", "Assessment" ) ] [NiceName("Assessment") ] [Sortable ] [DataField ] [DoNotEncode ]
		public System.Guid? AssessmentID { get; set; }
        
		[NiceName("Score") ] [Sortable ] [DataField ] [DoNotEncode ]
		public decimal? Score { get; set; }
        
		[NiceName("Unpublished Score") ] [Sortable ] [DataField ] [DoNotEncode ]
		public decimal? UnpublishedScore { get; set; }
        
		[IsRequired ] [NiceName("Created") ] [Sortable ] [DataField ] [DoNotEncode ] [Disabled ] [DatetimeDisplay( Display = DatetimeDisplayEnum.DateAndTime ) ] [NewValue(NewValue.SpecialValue.DateNow ) ]
		public System.DateTime Created { get; set; }
        
		[NiceName("Created By") ] [Sortable ] [DataField ] [DoNotEncode ] [Disabled ]
		public System.Guid? CreatedBy { get; set; }
        
		[IsRequired ] [NiceName("Modified") ] [Sortable ] [DataField ] [DoNotEncode ] [Disabled ] [DatetimeDisplay( Display = DatetimeDisplayEnum.DateAndTime ) ] [NewValue(NewValue.SpecialValue.DateNow ) ]
		public System.DateTime Modified { get; set; }
        
		[NiceName("Modified By") ] [Sortable ] [DataField ] [DoNotEncode ] [Disabled ]
		public System.Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// Entered percentage. Validates rejects values below zero but accepts null and zero. For
        /// "Percentage" courses, a non-null value counts as filled in.
        /// </summary>
        [NiceName("Percentage Entered"), Sortable, DataField, DoNotEncode ]
        public decimal? PercentageEntered { get; set; }
       
        public RegistrationJoinAssessmentPeriod() : base() { }
        /// <summary>
        /// Wraps an existing data row, as the LINQ queries below do when they project rows into
        /// objects.
        /// </summary>
        public RegistrationJoinAssessmentPeriod(tw_RegistrationJoinAssessmentPeriod obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours
        /// before it fails.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the instance method GetDataContext and its
        /// connection string. Each read returns a new context, so callers dispose it with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                var one = new RegistrationJoinAssessmentPeriod();
                return one.GetDataContext() as PlatformDataContext;
            }
        }
        
        /// <summary>
        /// Gets the System Class ID for this object.
        /// </summary>
        /// <returns>An integer that represents its primary key into tw_SystemClass.</returns>
        public override int GetSystemClassId()
        {
            return 111; //The numeric ID of this object in the Class Registry
        }
        
        /// <summary>
        /// Gets the Securable Name of a RegistrationJoinAssessmentPeriod
        /// </summary>
        public override string SecurableName 
        { 
            get { return "RegistrationJoinAssessmentPeriod";  } 
        }


        /// <summary>
        /// Static query and maintenance operations for these links, built on the generic CRUD base.
        /// It provides search_query, Search, New, Update and Delete.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, System.Guid, RegistrationJoinAssessmentPeriod.App>
        {
            /// <summary>
            /// Returns the records that are not yet joined to the given evaluation matrix item. The
            /// NOT IN subquery over the join table is composed into the standard search query, so
            /// it runs in the database before Apply pages and sorts.
            /// </summary>
            public static PagedResult<RegistrationJoinAssessmentPeriod.Full> GetNotInEvaluationMatrixItem(Guid EvaluationMatrixItemID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return search_query(ctx, modifier)
                        .Where(a => !ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Where(b => b.EvaluationMatrixItemID == EvaluationMatrixItemID).Select(b => b.RegistrationJoinAssessmentPeriodID).Contains(a.RegistrationJoinAssessmentPeriodID))
                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Gets a paged result of all RegistrationJoinAssessmentPeriods connected to an Assessment.
            /// </summary>
            /// <param name="AssessmentID">The Assessment to search by</param>
            /// <param name="modifier">An optional QueryModifier with the standard search modifiers.</param>
            /// <returns></returns>
            public static PagedResult<RegistrationJoinAssessmentPeriod.Full> GetByAssessmentID(Guid AssessmentID, QueryModifier modifier = null)
            {
                // A caller-supplied modifier is changed in place, so reusing it in a later call
                // keeps this AssessmentID filter as well.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssessmentID", "System.Guid", AssessmentID.ToString()));
                return RegistrationJoinAssessmentPeriod.App.Search(modifier);
            }

            /// <summary>
            /// Creates a new RegistrationJoinAssessmentPeriod object with its AssessmentID initialized to the supplied Guid.
            /// </summary>
            /// <param name="AssessmentID">The primary key of the Assessment to initialize this new object with.</param>
            /// <returns></returns>
            public static RegistrationJoinAssessmentPeriod NewWithAssessmentID(Guid AssessmentID)
            {
                // Only AssessmentID is preset. The other defaults, such as a new key and the
                // Created and Modified dates, come from the NewValue attributes.
                var one = App.New(new ParameterDictionary().AddTo("AssessmentID", AssessmentID));
                return one;
            }
        
            /// <summary>
            /// Gets a paged result of all RegistrationJoinAssessmentPeriods connected to an AssessmentPeriod.
            /// </summary>
            /// <param name="AssessmentPeriodID">The AssessmentPeriod to search by</param>
            /// <param name="modifier">An optional QueryModifier with the standard search modifiers.</param>
            /// <returns></returns>
            public static PagedResult<RegistrationJoinAssessmentPeriod.Full> GetByAssessmentPeriodID(Guid AssessmentPeriodID, QueryModifier modifier = null)
            {
                // Like GetByAssessmentID, this adds its filter to the caller's modifier rather
                // than to a copy.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssessmentPeriodID", "System.Guid", AssessmentPeriodID.ToString()));
                return RegistrationJoinAssessmentPeriod.App.Search(modifier);
            }

            /// <summary>
            /// Creates a new RegistrationJoinAssessmentPeriod object with its AssessmentPeriodID initialized to the supplied Guid.
            /// </summary>
            /// <param name="AssessmentPeriodID">The primary key of the AssessmentPeriod to initialize this new object with.</param>
            /// <returns></returns>
            public static RegistrationJoinAssessmentPeriod NewWithAssessmentPeriodID(Guid AssessmentPeriodID)
            {
                var one = App.New(new ParameterDictionary().AddTo("AssessmentPeriodID", AssessmentPeriodID));
                return one;
            }
        
            /// <summary>
            /// Gets a paged result of all RegistrationJoinAssessmentPeriods connected to a Registration.
            /// </summary>
            /// <param name="RegistrationID">The Registration to search by</param>
            /// <param name="modifier">An optional QueryModifier with the standard search modifiers.</param>
            /// <returns></returns>
            public static PagedResult<RegistrationJoinAssessmentPeriod.Full> GetByRegistrationID(Guid RegistrationID, QueryModifier modifier = null)
            {
                // The same in-place filter pattern. GetOrCreateForRegistrationAndCourseAndStudent
                // passes null here, so it always gets a fresh modifier.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("RegistrationID", "System.Guid", RegistrationID.ToString()));
                return RegistrationJoinAssessmentPeriod.App.Search(modifier);
            }

            /// <summary>
            /// Creates a new RegistrationJoinAssessmentPeriod object with its RegistrationID initialized to the supplied Guid.
            /// </summary>
            /// <param name="RegistrationID">The primary key of the Registration to initialize this new object with.</param>
            /// <returns></returns>
            public static RegistrationJoinAssessmentPeriod NewWithRegistrationID(Guid RegistrationID)
            {
                var one = App.New(new ParameterDictionary().AddTo("RegistrationID", RegistrationID));
                return one;
            }

            /// <summary>
            /// Named projections evaluated against each data row. Each key matches a property on
            /// Full, such as IsFinal, AssessmentPeriodTitle, NarrativeText, StudentTitle,
            /// StudentSearch, CourseTitle and CourseID.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_RegistrationJoinAssessmentPeriod, object>>> AdditionalSelections(DataContext Context)
            {
                var selections = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_RegistrationJoinAssessmentPeriod, object>>>();
                selections.Add("IsFinal", j => j.tw_AssessmentPeriod.IsFinal);
                selections.Add("AssessmentPeriodTitle", j => j.tw_AssessmentPeriod.tw_AssessmentPeriodType.Title);
                // Takes the most recently modified narrative whose type code is "NARRATIVE" and
                // whose text is neither null nor empty, and keeps its first 100 characters. When
                // there is none, the value is null.
                selections.Add("NarrativeText", j => j.tw_AssessmentNarratives
                    .Where(an => an.tw_AssessmentNarrativeType.Code == "NARRATIVE" && an.NarrativeText != null && an.NarrativeText != "")
                    .OrderByDescending(x => x.Modified)
                    .Select(t => t.NarrativeText.Substring(0, 100))
                    .FirstOrDefault());
                // Walks from registration to enrollment, admission and StudentID, then to the
                // student's PersonID, and formats the person as "Lastname, Firstname". For
                // example, Firstname "Ana" with Lastname "Reyes" gives "Reyes, Ana".
                selections.Add("StudentTitle", j => Context.GetTable<tw_Person>()
                    .Where(p => p.PersonID == Context.GetTable<tw_Student>()
                        .Where(s => s.StudentID == j.tw_Registration.tw_Enrollment.tw_Admission.StudentID)
                        .Select(x => x.PersonID)
                        .FirstOrDefault())
                    .Select(p => p.Lastname + ", " + p.Firstname)
                    .FirstOrDefault());
                // Same lookup as StudentTitle, but formatted "Firstname Lastname" ("Ana Reyes"),
                // so a search typed in natural name order can match.
                selections.Add("StudentSearch", j => Context.GetTable<tw_Person>()
                    .Where(p => p.PersonID == Context.GetTable<tw_Student>()
                        .Where(s => s.StudentID == j.tw_Registration.tw_Enrollment.tw_Admission.StudentID)
                        .Select(x => x.PersonID)
                        .FirstOrDefault())
                    .Select(p => p.Firstname + " " + p.Lastname)
                    .FirstOrDefault());
                // The course title is looked up through the registration's CourseID. It is null
                // when no course row matches.
                selections.Add("CourseTitle", j => Context.GetTable<tw_Course>()
                    .Where(x => x.CourseID == j.tw_Registration.CourseID)
                    .Select(c => c.Title)
                    .FirstOrDefault());
                selections.Add("CourseID", j => j.tw_Registration.CourseID);
                return selections;
            }

            /// <summary>
            /// Gets a RegistrationJoinAssessmentPeriod by its original keys.
            /// </summary>
            /// <param name="RegistrationID"></param>
            /// <param name="AssessmentPeriodID"></param>
            /// <returns></returns>
            public static RegistrationJoinAssessmentPeriod.Full GetByRegistrationIDAndAssessmentPeriodID(Guid RegistrationID, Guid AssessmentPeriodID)
            {
                // Both filters go on one fresh modifier, so only the record linking this
                // registration to this period matches.
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("RegistrationID", "System.Guid", RegistrationID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("AssessmentPeriodID", "System.Guid", AssessmentPeriodID.ToString()));
                var rjap_results = Search(modifier);
                // If several records match, the first one in the default search order is returned.
                // If none match, or Search returns null, the result is null.
                if(rjap_results!=null && rjap_results.TotalRecords>0)
                    return rjap_results.PagedData[0];
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// This will clear out all EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod records that are joined to the supplied RegistrationAssessmentPeriod.
            /// </summary>
            /// <param name="RegistrationJoinAssessmentPeriodID"></param>
            /// <returns></returns>
            public static ValidationResultCollection ClearMatrixAnswers(System.Guid RegistrationJoinAssessmentPeriodID)
            {
                // Failures from individual deletes are added to this collection and do not stop
                // the loop. No transaction wraps the deletes, so the ones that succeed before a
                // failure stay deleted.
                var results = ValidationResultCollection.Success;

                var EvalRegJoins = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(RegistrationJoinAssessmentPeriodID, null);

                if (EvalRegJoins != null)
                {
                    foreach (var bem in EvalRegJoins)
                    {
                        // The true argument passes the delete as already confirmed.
                        results += EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Delete(bem, true);
                    }
                }

                return results;
            }

            /// <summary>
            /// Saves a batch of edited records inside one read-committed transaction. A null or
            /// empty list returns Success without opening a scope.
            /// </summary>
            public static ValidationResultCollection UpdateQuickAssessments(List<RegistrationJoinAssessmentPeriod> Assessments)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                if (Assessments != null && Assessments.Count > 0)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        foreach (var one in Assessments)
                        {
                            // The loop keeps going after a failed update, so the returned
                            // collection holds the messages from every item.
                            results += RegistrationJoinAssessmentPeriod.App.Update(one);
                        }

                        // The scope completes only when every update succeeded. Otherwise
                        // disposing the scope rolls back the whole batch, including the updates
                        // that succeeded.
                        if (results.WasSuccessful) scope.Complete();
                    }
                }

                return results;
            }

            /// <summary>
            /// Collects the filled-in records for every registration of an enrollment, running one
            /// GetByRegistrationIDAndNotEmpty query per registration. It returns null when the
            /// registration lookup returns null, and an empty list when no registration has a
            /// filled-in record.
            /// </summary>
            public static List<RegistrationJoinAssessmentPeriod> GetByEnrollmentIDAndNotEmpty(Guid EnrollmentID)
            {

                var allReg = Registration.App.GetByEnrollmentID(EnrollmentID, null);
                if (allReg != null)
                {
                    List<RegistrationJoinAssessmentPeriod> ProcessedReg = new List<RegistrationJoinAssessmentPeriod>();
                    foreach (var reg in allReg)
                    {
                        List<RegistrationJoinAssessmentPeriod> tempProcessedReg = GetByRegistrationIDAndNotEmpty(reg.RegistrationID);
                        if (tempProcessedReg != null && tempProcessedReg.Count > 0)
                            ProcessedReg.AddRange(tempProcessedReg);
                    }

                    return ProcessedReg;
                }
                else
                    return null;
            }

            /// <summary>
            /// A record counts as filled in when the course uses "Percentage" and PercentageEntered
            /// is set, or the course uses "LetterGrade" and AssessmentID is set. Courses with any
            /// other entry type return nothing.
            /// </summary>
            public static List<RegistrationJoinAssessmentPeriod> GetByCourseIDAndNotEmpty(Guid CourseID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return (from rjap in ctx.tw_RegistrationJoinAssessmentPeriods
                            join c in ctx.tw_Courses on
                                rjap.tw_Registration.CourseID equals c.CourseID
                            where c.CourseID == CourseID && ((c.AssessmentEntryType == "Percentage" && rjap.PercentageEntered != null) || (c.AssessmentEntryType == "LetterGrade" && rjap.AssessmentID != null))
                            select new RegistrationJoinAssessmentPeriod(rjap)).ToList();
                }
            }


            /// <summary>
            /// Gets all Registration Join Assessment Period records connected to a specific Registration that have been given a value, this include AssessmentID, Narratives, and Matrix answers. 
            /// </summary>
            /// <param name="RegistrationID"></param>
            /// <returns></returns>
            public static List<RegistrationJoinAssessmentPeriod> GetByRegistrationIDAndNotEmpty(Guid RegistrationID)
            {
                using (var ctx = NewDataContext)
                {
                    // Each row carries its narratives, newest first, and its matrix answers. The
                    // nested lists are loaded when the foreach enumerates the query, while the
                    // context is still open.
                    var S = from rjap in ctx.tw_RegistrationJoinAssessmentPeriods
                            where rjap.RegistrationID == RegistrationID
                            select new
                            {
                                Join = new RegistrationJoinAssessmentPeriod(rjap),
                                Narratives = (from x in ctx.tw_AssessmentNarratives
                                              where x.RegistrationJoinAssessmentPeriodID == rjap.RegistrationJoinAssessmentPeriodID
                                              orderby x.Modified descending
                                              select x).ToList(),
                                MatrixAnswers = rjap.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.ToList()
                            };

                    List<RegistrationJoinAssessmentPeriod> PopulatedAssessments = new List<RegistrationJoinAssessmentPeriod>();
                    foreach (var x in S)
                    {
                        // A record with an assessment chosen is always included. Without one, it
                        // is included if any narrative has non-empty text, or failing that if any
                        // matrix answer has a scale item or a non-empty description.
                        if (x.Join.AssessmentID == null)
                        {
                            bool isPop = false;
                            if (x.Narratives != null && x.Narratives.Count > 0)
                            {
                                // Starts true and becomes false as soon as a narrative with text
                                // is found. A false value therefore means the record has narrative
                                // content.
                                bool hasNarrativeFlag = true;
                                foreach (var an in x.Narratives)
                                {
                                    if (!string.IsNullOrEmpty(an.NarrativeText))
                                    {
                                        hasNarrativeFlag = false;
                                        break;
                                    }
                                }
                                if (!hasNarrativeFlag)
                                {
                                    PopulatedAssessments.Add(x.Join);
                                    isPop = true;
                                }
                            }
                            // The isPop check stops a record from being added a second time when
                            // it already qualified through a narrative.
                            if (x.MatrixAnswers != null && x.MatrixAnswers.Where(ma => ma.EvaluationMatrixScaleItemID != null || !string.IsNullOrEmpty(ma.Description)).Count() > 0 && !isPop)
                            {
                                PopulatedAssessments.Add(x.Join);
                            }
                        }
                        else
                            PopulatedAssessments.Add(x.Join);
                    }

                    return PopulatedAssessments;
                }
            }

            /// <summary>
            /// Returns one Full record for each of the course's assessment periods for the
            /// registration, creating and saving any that do not exist yet. Each record is filled
            /// with student, course, term and period display values.
            /// </summary>
            public static List<RegistrationJoinAssessmentPeriod.Full> GetOrCreateForRegistrationAndCourseAndStudent(Guid RegistrationID, Guid CourseID, Guid StudentID)
            {
                // Each of the three ids must be a non-empty Guid before any lookup runs.
                ValidateParameter.EnsureGuidIsNotEmpty<RegistrationJoinAssessmentPeriod.App>(RegistrationID, "RegistrationID", "GetOrCreateForRegistrationAndCourseAndStudent");
                ValidateParameter.EnsureGuidIsNotEmpty<RegistrationJoinAssessmentPeriod.App>(CourseID, "CourseID", "GetOrCreateForRegistrationAndCourseAndStudent");
                ValidateParameter.EnsureGuidIsNotEmpty<RegistrationJoinAssessmentPeriod.App>(StudentID, "StudentID", "GetOrCreateForRegistrationAndCourseAndStudent");

                // The cutoff is the current time passed through MakeStartDate. Periods due after
                // it are treated as upcoming and are listed first.
                DateTime now = DateTime.Now.MakeStartDate();

                // Falling back to empty collections lets the loop below run without null checks
                // when a registration or course has nothing yet.
                PagedResult<RegistrationJoinAssessmentPeriod.Full> existing = RegistrationJoinAssessmentPeriod.App.GetByRegistrationID(RegistrationID, null) ?? new PagedResult<RegistrationJoinAssessmentPeriod.Full>();
                var all_periods = CourseJoinAssessmentPeriod.App.GetFullForCourse(CourseID) ?? new List<CourseJoinAssessmentPeriod.Full>();


                List<RegistrationJoinAssessmentPeriod.Full> result = new List<RegistrationJoinAssessmentPeriod.Full>();

                // Handles one ordered batch of periods and adds a record to result for each. The
                // two calls below therefore decide the order of the returned list.
                Action<List<CourseJoinAssessmentPeriod.Full>> do_periods = (periods) =>
                {
                    foreach (CourseJoinAssessmentPeriod.Full period in periods)
                    {
                        // Existing records are matched by assessment period only, because every
                        // record in the existing collection already belongs to this registration.
                        RegistrationJoinAssessmentPeriod.Full found = existing.Where(x => x.AssessmentPeriodID == period.AssessmentPeriodID).FirstOrDefault();
                        if (found != null)
                        {
                            //Always update some attributes
                            found.StudentID = StudentID;
                            // These display values are refreshed on the returned object only and
                            // are not saved back.
                            found.CourseID = CourseID;
                            found.CourseTitle = period.CourseTitle;
                            found.TermTitle = period.TermTitle;
                            if (period.AssessmentPeriodDue != null)
                                found.AssessmentPeriodDue = ClientSettingsHelper.NormalizeToClientTimezone(period.AssessmentPeriodDue.Value);
                            found.AssessmentPeriodTitle = period.AssessmentPeriodTitle;

                            result.Add(found);
                        }
                        else
                        {
                            // Built from a new object with RegistrationID preset, then given the
                            // period and display values and saved straight away through Update.
                            RegistrationJoinAssessmentPeriod.Full created = new RegistrationJoinAssessmentPeriod.Full(NewWithRegistrationID(RegistrationID));
                            created.AssessmentPeriodID = period.AssessmentPeriodID;
                            created.AssessmentPeriodTitle = period.AssessmentPeriodTitle;
                            created.CourseID = CourseID;
                            created.StudentID = StudentID;
                            created.CourseTitle = period.CourseTitle;
                            created.TermTitle = period.TermTitle;
                            if(period.AssessmentPeriodDue != null)
                                created.AssessmentPeriodDue = ClientSettingsHelper.NormalizeToClientTimezone(period.AssessmentPeriodDue.Value);
                            created.AssessmentPeriodTitle = period.AssessmentPeriodTitle;
                            ValidationResultCollection results = RegistrationJoinAssessmentPeriod.App.Update(created);
                            if (!results.WasSuccessful)
                            {
                                // The first exception, warning or fatal result becomes the thrown
                                // message, prefixed by its property code and a colon when it has
                                // one. For example, "PercentageEntered:The percentage cannot be
                                // negative.".
                                ValidationResult one = results.ExceptionsWarningsAndFatals[0];
                                string propprefix = string.IsNullOrEmpty(one.PropertyCode) ? "" : one.PropertyCode + ":";
                                // Records already created earlier in this call stay saved when
                                // this throws, because no transaction spans the loop.
                                throw new Exception(propprefix + one.Message);
                            }

                            result.Add(created);
                        }
                    }
                };

                // A period with a null due date fails the greater-than comparison, so it never
                // enters this first batch.
                var first_periods = (from x in all_periods where x.AssessmentPeriodDue > now orderby x.AssessmentPeriodDue select x).ToList();

                do_periods(first_periods);

                // Holds everything not in the first batch: periods that are past due or have no
                // due date. Sorting by the nullable date puts null due dates first, then past
                // dates ascending.
                var second_periods = (from x in all_periods where !first_periods.Contains(x) orderby x.AssessmentPeriodDue select x).ToList();

                do_periods(second_periods);

                return result;
            }
            /// <summary>
            /// This calculates missing relationships between Course Join Assessment Periods and Registrations for the specified course.
            /// </summary>
            /// <param name="CourseID"></param>
            /// <returns></returns>
            public static ValidationResultCollection ReconcileForCourse(Guid CourseID)
            {
                // Creates the missing links between every registration in the course and each of
                // the course's assessment periods. It does not change existing links.
                ValidateParameter.EnsureGuidIsNotEmpty<RegistrationJoinAssessmentPeriod.App>(CourseID, "CourseID", "ReconcileForCourse");

                ValidationResultCollection results = ValidationResultCollection.Success;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var registrations = Registration.App.GetByCourseID(CourseID, null);
                    
                    var periods = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID, null);

                    foreach(var period in periods)
                    {
                        // Loads all existing links for this period in one query, so each
                        // registration check below runs in memory instead of querying per
                        // registration.
                        var period_registrations = ctx.tw_RegistrationJoinAssessmentPeriods.Where(x=>x.AssessmentPeriodID == period.AssessmentPeriodID).ToList();
                        foreach (var reg in registrations)
                        {
                            var find = period_registrations.Where(x => x.RegistrationID == reg.RegistrationID).FirstOrDefault();
                            if (find == null)
                            {
                                // New and Update are called once for each missing registration and
                                // period pair. Their results are added together, so a failed save
                                // does not stop the remaining pairs.
                                RegistrationJoinAssessmentPeriod item = RegistrationJoinAssessmentPeriod.App.New();
                                item.RegistrationID = reg.RegistrationID;
                                item.AssessmentPeriodID = period.AssessmentPeriodID;
                                results += RegistrationJoinAssessmentPeriod.App.Update(item);
                            }
                        }
                    }
                }
                return results;
            }

            /// <summary>
            /// Updates only AssessmentID and PercentageEntered on the record named in Changes. It
            /// throws when the record id is missing.
            /// </summary>
            public static ValidationResultCollection QuickUpdate(ParameterDictionary Changes)
            {
                var RegistrationJoinAssessmentPeriodID = Changes.GetValueOr<Guid?>("RegistrationJoinAssessmentPeriodID", null);
                if (RegistrationJoinAssessmentPeriodID == null)
                    throw new Exception("RegistrationJoinAssessmentPeriodID is required to use QuickUpdate!");

                ParameterDictionary pd = new ParameterDictionary();
                // Both keys are always put into pd. A key that is absent from Changes becomes null
                // here.
                pd["AssessmentID"] = Changes.GetValueOr<Guid?>("AssessmentID", null);
                pd["PercentageEntered"] = Changes.GetValueOr<decimal?>("PercentageEntered", null);

                //change the values
                var results = App.Update(RegistrationJoinAssessmentPeriodID.Value, pd);
                
                return results;
            }
        }
        
        
        /// <summary>
        /// System filters for searching these records by enrollment, plus the text that describes a
        /// filter's settings.
        /// </summary>
        public class SystemFilters {
        /// <summary>
        /// The assessment period joins of the registrations whose enrollments Enrollment's
        /// Enrollment Query finds, through the same advanced form.
        /// </summary>
        [SystemFilter(typeof(RegistrationJoinAssessmentPeriod), Title = "Enrollment Query", AdvancedUIViewName = typeof(Galsanex.Platform.Application.Views.PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCHFORENROLLMENT", TitleMethodType = typeof(SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription")]
        public static IQueryable<Guid> EnrollmentDeepSearch(DataContext context, ParameterDictionary Parameters)
        {
            // The enrollment query stays an IQueryable, so the Contains below becomes a subquery
            // and the whole filter runs as a single database query.
            var enrollments = Enrollment.SystemFilters.EnrollmentDeepSearch(context, Parameters);
            return context.GetTable<tw_RegistrationJoinAssessmentPeriod>().Where(j => enrollments.Contains(j.tw_Registration.EnrollmentID)).Select(j => j.RegistrationJoinAssessmentPeriodID);
        }

        /// <summary>
        /// Builds an HTML summary, with lines joined by &lt;br/&gt;, of the enrollment query's
        /// parameters. Boolean flags default to false and ids default to null when absent.
        /// </summary>
        public static string EmitAdvancedEnrollmentSearchDescription( ParameterDictionary Parameters )
        {
            StringBuilder sb = new StringBuilder();
			Guid? termid              =  Parameters.GetValueOr<Guid?>( "TermID", null );
			bool  completedTerm       =  Parameters.GetValueOr<bool>( "StudentswhoCompletedTermandContinuedOn", false );
			bool  graduatedTerm       =  Parameters.GetValueOr<bool>( "StudentswhoGraduatedatendofTerm", false );
			bool  donegraduatedTerm   =  Parameters.GetValueOr<bool>( "StudentleftaftercompletingTermDidntGraduate", false );
			bool  closedTerm          =  Parameters.GetValueOr<bool>( "InmiddleoftheTerm", false );
			Guid? program_id          =  Parameters.GetValueOr<Guid?>("ProgramID", null);
			Guid? program_group_id    =  Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
			string program_choice     =  Parameters.GetValueOr<string>("ProgramChoice", null);
            
			// Without a term the summary is only a prompt. None of the other options are
			// described.
			if ((termid == null))

			{
				return "Please choose a Term";
			}
			else
			{
				// The term title always comes first. The included-student lines follow in the
				// order of the if blocks below, not the order the flags are read above.
				var term = Term.App.Get(termid.Value);
				sb.AppendFormat("By Term: {0}<br/>", term.Title);

				if (completedTerm)
				{
					sb.Append("Include: Students who Completed the Term and Continued On<br/>");
				}

				if (donegraduatedTerm)
				{
					sb.Append("Include: Students who Left after completing the Term but didn't Graduate<br/>");
				}

				if (graduatedTerm)
				{
					sb.Append("Include: Students who Graduated after the Term<br/>");
				}

				if (closedTerm)
				{
					sb.Append("Include: Students who Left in the middle of the Term<br/>");
				}

				// Only the exact choices "By Program" and "By Program Group" add a line. Each also
				// needs its id set, so any other choice adds nothing.
				if (program_choice == "By Program")
				{
					if (program_id != null)
					{
                        var programobj = Program.App.Get(program_id.Value);
                        sb.AppendFormat("For Program: {0}<br/>", programobj.Title);
					}
				}
				else if (program_choice == "By Program Group")
								{
					if (program_group_id != null)
					{
                        var programgroup = ProgramGroup.App.Get(program_group_id.Value);
                        sb.AppendFormat("For Program Group: {0}<br/>", programgroup.Title);
					}
				}

                return sb.ToString();
			}

        }
        }
        
        public class Validates : Galsanex.Common.Lib.Application.Validates {
            /// <summary>
            /// Flags a negative PercentageEntered against that property. Null, zero and any
            /// positive value pass.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                var results = ValidationResultCollection.Success;

                var rjap = This as RegistrationJoinAssessmentPeriod;

                if (rjap.PercentageEntered.HasValue && rjap.PercentageEntered.Value < 0)
                {
                    results.AddResult("PercentageEntered", "The percentage cannot be negative.");
                }

                return results;
            }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {
            /// <summary>
            /// Blocks the delete when any narratives or matrix-answer join records still reference
            /// this record. It reports both counts when both exist.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx )
            {
                var results = ValidationResultCollection.Success;
                var rjap = to_delete as RegistrationJoinAssessmentPeriod;
                // Anything that is not a RegistrationJoinAssessmentPeriod passes through with
                // Success.
                if (rjap == null)
                    return results;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var assessmentNarratives = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(rjap.RegistrationJoinAssessmentPeriodID, null);
                    if (assessmentNarratives != null && assessmentNarratives.TotalRecords > 0)
                    {
                        // The count is wrapped in <b> tags, so the message is meant to be shown as
                        // HTML.
                        results += ValidationResult.Exception(String.Format(
                            "Cannot delete because <b>{0}</b> Narratives are using the Registration Assessment Period.", assessmentNarratives.TotalRecords
                        ));
                    }

                    var scores = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(rjap.RegistrationJoinAssessmentPeriodID, null);
                    if (scores != null && scores.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(String.Format(
                            "Cannot delete because <b>{0}</b> Assessments are using the Registration Assessment Period.", scores.TotalRecords
                        ));
                    }

                    // The scope covers only the two lookups. It completes when neither check
                    // produced an exception.
                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }

            }
        }
        /// <summary>
        /// Extended form used by searches and results. It adds display fields, with the DataField
        /// ones taking titles from the foreign keys, as well as values that callers fill in
        /// themselves.
        /// </summary>
        [System.Xml.Serialization.XmlType("RegistrationJoinAssessmentPeriodFull", Namespace = "https://www.vendor.example/schemas/RegistrationJoinAssessmentPeriodFull")]
        public class Full : RegistrationJoinAssessmentPeriod, IExtend<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full>
        {
            #region Constructors
            public Full() : base() { }
            /// <summary>
            /// Fills this object from the given object by passing it to ApplicationCommon.Apply.
            /// GetOrCreateForRegistrationAndCourseAndStudent uses this to wrap a new base object.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            #endregion

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Assessment")]
            public string AssessmentTitle { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Assessment Period")]
            public string AssessmentPeriodTitle { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Registration")]
            public string RegistrationTitle { get; set; }

            /// <summary>
            /// Not a DataField. The shown code never sets it; it is filled only where a caller
            /// assigns it.
            /// </summary>
            public string AssessmentEntryType { get; set; }

            public string PercentageEnteredFormatted { get; set; }

            /// <summary>
            /// Filled by the CourseID projection in AdditionalSelections, or set directly in
            /// GetOrCreateForRegistrationAndCourseAndStudent.
            /// </summary>
            public System.Nullable<System.Guid> CourseID { get; set; }

            /// <summary>
            /// Set only by GetOrCreateForRegistrationAndCourseAndStudent here. It is not one of the
            /// projection keys.
            /// </summary>
            public Nullable<System.Guid> StudentID { get; set; }

            public string StudentTitle { get; set; }
            public string StudentSearch { get; set; }

            public string CourseTitle { get; set; }

            public string TermTitle { get; set; }

            /// <summary>
            /// When it is set by GetOrCreateForRegistrationAndCourseAndStudent, the course period's
            /// due date is first converted to the client time zone.
            /// </summary>
            public Nullable<System.DateTime> AssessmentPeriodDue { get; set; }
           
            public bool IsFinal { get; set; }

            public string NarrativeText { get; set; }

            public List<EvaluationMatrixJoin.Full> Matrices { get; set; }

            public decimal? TotalPoints { get; set; }
            public decimal? TotalPossiblePoints { get; set; }

            public string Grade { get; set; }

            /// <summary>
            /// A non-nullable counterpart of AssessmentPeriodDue. The shown code never sets it, so
            /// unless a caller sets it, it keeps the default DateTime value.
            /// </summary>
            public DateTime AssessmentPeriodDueDate { get; set; }

            public Guid AssessmentPeriodType { get; set; }

            public int AssessmentPeriodWeight { get; set; }

            public bool ExcludeFromWeighting { get; set; }
            public bool IsAverage { get; set; }


            public List<AssessmentNarrative.Full> AssessmentNarratives { get; set; }
            
            
        }

        /// <summary>
        /// Drop-down items for choosing a record, where each item shows its id as both text and
        /// value.
        /// </summary>
        public class RegistrationJoinAssessmentPeriodPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier qrymod = QueryModifier.EnsureDefaultSorting(null, "RegistrationJoinAssessmentPeriodID");
                PagedResult<RegistrationJoinAssessmentPeriod.Full> found_items = null;
                bool keyfound = true;
                // A key that is not a ParameterDictionary is replaced by an empty one. In that
                // case no search term is added and every record is listed.
                ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

                if (dict != null && dict.ContainsKey ( "RegistrationJoinAssessmentPeriodID" ))
                {
                    var keyval = dict["RegistrationJoinAssessmentPeriodID"];
                    // A null key value adds no search term, so every record is listed.
                    if (keyval != null)
                        qrymod.AddSearch("RegistrationJoinAssessmentPeriodID", keyval.ToString());
                }


                if (keyfound)
                    found_items = RegistrationJoinAssessmentPeriod.App.Search(qrymod);


                // When nothing matches, a single placeholder item with a null value is returned
                // instead of an empty list.
                if (found_items == null || found_items.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };

                // Items follow the default sort on RegistrationJoinAssessmentPeriodID set when the
                // modifier was created.
                foreach (var RegistrationJoinAssessmentPeriod_item in found_items)
                    items.Add(new PickListItem(Convert.ToString(RegistrationJoinAssessmentPeriod_item.RegistrationJoinAssessmentPeriodID), Convert.ToString(RegistrationJoinAssessmentPeriod_item.RegistrationJoinAssessmentPeriodID)));

                return items;
            }

            public override System.Type OperatingOnType
            {
                get { return typeof(RegistrationJoinAssessmentPeriod); }
                // The setter ignores assigned values, so OperatingOnType always reports this
                // class.
                set { }
            }

            public override System.Type FinderType
            {
                get { return typeof(RegistrationJoinAssessmentPeriodView); }
            }
        }


    }

}
