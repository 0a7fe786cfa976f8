using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

using Data = Galsanex.Platform.Application.Data;
using System.Text.RegularExpressions;
using System.Transactions;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [SuperTerm.CascadingDelete]
    [SuperTerm.Validates]
    [SchoolDaysTrait(typeof(TermJoinProgram.App), "GetAttendees")]
    [GenerateOrder("SuperTermID", "Title", "Description", "Code", "BeginDate", "EndDate")]
    public partial class SuperTerm : GalsanexPlatformObject<SuperTerm, Data.tw_SuperTerm>, IFilterable
    {
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Academic Year")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid SuperTermID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public string Description { get; set; }

        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string Code { get; set; }

        [IsRequired]
        [NiceName("Begin Date", "This date determines when the term begins. This affects many areas in the system. For instance, attendance for the term cannot be taken prior to this date, also teachers will not see their current courses for this term prior to this date. If you wish to take attendance or display current courses in the teacher portal, you must change this to an earlier date.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        [ManagedDate]
        public string BeginDate { get; set; }

        [IsRequired]
        [NiceName("End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        [ManagedDate]
        public string EndDate { get; set; }

        [NiceName("Work Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        [IsRequired]
        public string WorkBeginDate { get; set; }

        [NiceName("Work End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        [IsRequired]
        public string WorkEndDate { get; set; }

        /// <summary>
        /// Tells when this SuperTerm record was initially created.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAbbreviated)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }


        #region "Constructor Region"

        public SuperTerm() : base() { }
        public SuperTerm(Data.tw_SuperTerm obj) : base(obj) { }

        #endregion


        #region "Finders and Views"

        /// <summary>
        /// Returns a Platform DataContext.
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command to run for ten hours.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Use this method within a single block of code where you plan to do multiple actions against the DataContext so you don't create a DataContext for ever call.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            // Each read of this property builds a new context, and the caller must dispose it.
            get { return new SuperTerm().GetDataContext() as Data.PlatformDataContext; }
        }

        #endregion

        #region "GetFilterCount"

        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // The ID may be either a filter or a filter condition. The count uses the same search
            // query the list uses.
            var qm = new QueryModifier() { FilterID = FilterIDOrFilterConditionID };
            using(var ctx = NewDataContext)
            {
                var q = App.search_query(ctx, qm);
                int count = q.Apply(ctx, qm).Count();
                return count;
            }
        }

        #endregion


        #region "Declaring ClassId Region"

        public override int GetSystemClassId()
        {
            return 102;
        }

        #endregion

        public override string SecurableName
        {
            get { return "SuperTerm"; }
        }


        #region "Declaring Get, GetAll, GetActive, Update, Delete, and other common methods"

        /// <summary>
        /// Declared Delete Requirements and Special Validation Conditions.  This class is only specified/called when a Delete is attempted.  The Confirm
        /// paramenter tells you whether the User has already confirmed that teh record has cascade deletions that need to be performed, if any.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                var obj = to_delete as SuperTerm;

                //Add entries for any associated records, if need be
                if (obj == null) return vrc; //If obj was null, the validation for that will pass through this and go to AddNew and fail appropriately.

                using (var tsop = TransactionHelper.NewReadCommitted())
                {
                    string message = "";

                    #region Term Validation

                    //Terms
                    PagedResult<Term.Full> terms = Term.App.GetBySuperTermID(obj.SuperTermID);
                    // Terms always block the delete, even when the user has confirmed. The term
                    // count is checked before any requirement is deleted.
                    if (terms != null && terms.TotalRecords > 0) vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Terms are using this Academic Years", terms.TotalRecords));

                    #endregion

                    #region Volunteer Hours Requirement Validation

                    //VolunteerWorkRequirements
                    int requirements_count = 0;
                    var requirements = VolunteerWorkRequirement.App.GetBySuperTermID(obj.SuperTermID);
                    if (requirements != null && requirements.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var vwr in requirements)
                            {
                                // Deletes run only after confirmation. If terms also exist, the
                                // collection has already failed, so the scope is not completed and
                                // these deletes are rolled back.
                                vrc += VolunteerWorkRequirement.App.Delete(vwr.VolunteerWorkRequirementID, true);
                            }
                        }
                        else
                        {
                            requirements_count = requirements.TotalRecords.Value;
                            // Without confirmation, nothing is deleted. The count is only gathered
                            // for the confirmation prompt.
                            if (requirements_count > 0) message += string.Format("<b>{0}</b> Volunteer Work Requirements will also be deleted.<br/>", requirements_count);
                        }
                    }

                    // The prompt is added only when nothing blocks the delete. A blocked delete
                    // returns just its errors.
                    if (!string.IsNullOrEmpty(message) && vrc.WasSuccessful)
                    {
                        vrc.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Safe,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });
                    }


                    #endregion

                    // The requirement deletes persist only when every step succeeded.
                    if (vrc.WasSuccessful) tsop.Complete();

                    return vrc;
                }
            }
        }

        /// <summary>
        /// This is where we declare the RETRIEVE NEW FORM, VIEW, and EDIT SAVE ACTION special-case unique security rights, access, and validation
        /// conditions for this record.  This class is only executed or called when you call Edit() or Update() in code, or click a [Save] button, etc.
        /// on this record.
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<SuperTerm, Data.tw_SuperTerm, Full, System.Guid, App>
        {
            #region "Special Update/Save override"
            public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The old record is read before saving so the dates can be compared afterwards.
                var obj_old = Get(PrimaryKeyID);
                // Update is hidden by "new" in this class, so the base update is called
                // explicitly.
                var result = GalsanexCrudApplicationLogic<SuperTerm, Data.tw_SuperTerm, Full, System.Guid, App>.Update(PrimaryKeyID, Changes);
                if (obj_old != null && result.WasSuccessful)
                {
                    var obj = Get(PrimaryKeyID);
                    // Only Begin and End dates trigger the reminder; changes to the work dates do
                    // not. The reminder replaces the result's message.
                    if (obj.BeginDate != obj_old.BeginDate || obj.EndDate != obj_old.EndDate)
                    {
                        result.Message = "Academic School Year Dates were changed: Don't forget to Reconcile School Days.";
                    }
                }
                return result;
            }


            #endregion

            #region "Special Save"
            public static ValidationResultCollection GenerateAllAttendanceFor(Guid SuperTermID)
            {
                var superterm = Get(SuperTermID);
                if (superterm == null) { throw new Exception("The Academic Year was unknown! " + SuperTermID); }

                // RequiresNew gives this work its own transaction with a one-hour timeout,
                // separate from any transaction the caller has. It commits only when every day
                // succeeds.
                var ts = new TransactionScope(TransactionScopeOption.RequiresNew, new TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted, Timeout = new TimeSpan(1, 0, 0) });
                using (ts)
                {

                    // The SchoolDay class id is passed with each day's ID to say which kind of
                    // record the attendance list belongs to.
                    var class_id = new SchoolDay().GetSystemClassId();
                    var school_days = SchoolDay.App.GetByParentID(superterm.SuperTermID);
                    var vrc = ValidationResultCollection.WhileSuccessfulForEach(school_days, sd =>
                    {
                        try
                        {
                            var result = Attendance.App.ReconcileListFor(sd.SchoolDayID, class_id, sd.Date.ToDateTime(), false, true, false);
                            return ValidationResultCollection.Success;
                        }
                        catch(Exception e)
                        {
                            e = e.GetActualException();
                            // A day on which attendance is not taken counts as a success, so the
                            // remaining days are still processed.
                            if (e is AttendanceIsNotTakenForThisDay) return ValidationResultCollection.Success;
                            var vrc_exception = ValidationResultCollection.Success;
                            if (e is ValidationException)
                            {
                                // Rethrowing leaves the scope without Complete, so the attendance
                                // for every day already reconciled in this call is rolled back as
                                // well.
                                throw e;
                            }
                            // Any other exception becomes a failed result. The collection then
                            // fails, and the scope below is not completed.
                            vrc_exception.Add(e);
                            return vrc_exception;
                        }

                    });

                    if (vrc.WasSuccessful) ts.Complete();

                    return vrc;
                }

            }
            #endregion

            #region "Special GetAll and Query"

            /// <summary>
            /// Retrieves a list of SuperTerms with associated LeadEnrollmentConfigurations, in descending order.
            /// </summary>
            /// <param name="ProgramID"></param>
            /// <param name="ActiveOnly"></param>
            /// <returns></returns>
            public static List<SuperTerm> GetTiedToProgramByEnrollmentConfigurationAll(Guid ProgramID, bool ActiveOnly = false)
            {
                using (var ctx = NewDataContext)
                {
                    var q = ctx.tw_SuperTerms
                       .Where(s => ctx.tw_LeadEnrollmentConfigurations
                            .Join(ctx.tw_LeadEnrollmentConfigurationJoinPrograms,
                                   l => l.LeadEnrollmentConfigurationID,
                                    lp => lp.LeadEnrollmentConfigurationID,
                                   (l, lp) => new { l, lp })
                            .Where(joined => (joined.lp.ProgramID ==
                                ProgramID && !joined.lp.tw_LeadWorkflowConfiguration.IsReenrollment &&
                                ((ActiveOnly == false) || (joined.lp.Active &&
                                joined.l.Active)))).Select(joined =>
                                joined.l.SuperTermID).Contains(s.SuperTermID)
                        ).OrderByDescending(s => s.Title).Select(s => new SuperTerm(s));

                    var list = new List<SuperTerm>();
                    foreach (var st in q)
                    {
                        // This keeps the first occurrence of each year, so the descending Title
                        // order survives. Each check scans the list built so far.
                        if (list.Where(x => x.SuperTermID == st.SuperTermID).Count() == 0) list.Add(st);
                    }
                    return list;
                }
            }

            /// <summary>
            /// Retrieves a list of SuperTerms with associated LeadEnrollmentConfigurations, in descending order (by BeginDate).
            /// </summary>
            /// <returns></returns>
            public static List<SuperTerm> GetHasLeadEnrollmentConfiguration()
            {
                using (var ctx = NewDataContext)
                {
                    var q =
                        from s in ctx.tw_SuperTerms
                        where ctx.tw_LeadEnrollmentConfigurations.Where(l => l.Active).Select(l => l.SuperTermID).Contains(s.SuperTermID)
                        orderby s.BeginDate descending
                        select new SuperTerm(s) { BeginDate = s.BeginDate };
                    return q.ToList();
                }
            }

            /// <summary>
            /// Gets all SuperTerms AFTER the specified SuperTermID order by BeginDate
            /// </summary>
            /// <param name="SuperTermID"></param>
            /// <returns></returns>
            public static List<SuperTerm.Full> GetAfter(Guid SuperTermID)
            {
                using (var ctx = NewDataContext)
                {
                    var q =
                        from st in search_query(ctx)
                        where st.SuperTermID == SuperTermID
                        orderby st.BeginDate
                        select st;
                    // This throws InvalidOperationException when no record has the given ID.
                    var rec = q.First();
                    
                    //Then proceed with the I need records after record in order question to the database
                    var q2 =
                        from st in search_query(ctx)
                        where st.BeginDate.CompareTo(rec.BeginDate) > 0
                        orderby st.BeginDate
                        select st;
                    return q2.ToList();
                }
            }

            #endregion


            #region "Special Get"
            /// <summary>
            /// Gets a record by the specified code.
            /// </summary>
            /// <param name="Code"></param>
            /// <returns></returns>
            public static SuperTerm GetByCode(string Code)
            {
                using (var ctx = NewDataContext)
                {
                    var q =
                        from st in search_query(ctx)
                        where st.Code == Code
                        select st;
                    return q.FirstOrDefault();

                }
            }

            /// <summary>
            /// Gets a record by the specified Date. (Returns the first record found within SuerTerm dates.
            /// </summary>
            /// <param name="Date"></param>
            /// <returns></returns>
            public static SuperTerm.Full GetForDate(DateTime Date)
            {
                using (var ctx = NewDataContext)
                {
                    var q =
                        from st in search_query(ctx)
                        where (Convert.ToDateTime(st.BeginDate) <= Date && Convert.ToDateTime(st.EndDate) >= Date)
                        orderby st.BeginDate
                        select st;
                    return q.FirstOrDefault();
                }
            }
            #endregion

            /// <summary>
            /// Saves a complete deep copy of a SuperTerm
            /// </summary>
            /// <param name="SuperTermID"></param>
            /// <param name="Title"></param>
            /// <param name="Description"></param>
            /// <param name="Code"></param>
            /// <param name="BeginDate"></param>
            /// <param name="EndDate"></param>
            /// <returns></returns>
            public static ValidationResultCollection SaveDeepCopy(Guid SuperTermID, string Title, string Description, string Code, DateTime BeginDate, DateTime EndDate, 
                DateTime? WorkBeginDate, DateTime? WorkEndDate, List<Term> Terms, bool CopyAssessmentPeriods)
            {
                var st = Get(SuperTermID);
                if (st == null) throw new Exception("The Academic Year being copied could not be found! (" + SuperTermID + ")");

                var new_st = New();
                new_st.Title = Title;
                new_st.Description = Description;
                new_st.Code = Code;
                new_st.BeginDate = BeginDate.ToProperString();
                new_st.EndDate = EndDate.ToProperString();
                // Work dates are optional in this call and may be null.
                new_st.WorkBeginDate = WorkBeginDate.ToProperString();
                new_st.WorkEndDate = WorkEndDate.ToProperString();

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // The year is saved first so the terms below can point to its SuperTermID.
                    var vrc = Update(new_st);

                    if (vrc.WasSuccessful)
                    {
                        // Only TermID is used to look up joins and periods. Titles, codes and
                        // dates come from the passed Term objects, and Terms must not be null.
                        foreach(var t in Terms)
                        {
                            //Save a new Term.  Leave all values except SuperTermID the same
                            if (t.TermID == Guid.Empty) throw new Exception("An empty GUID was provided in a Term, so I cannot copy it!  Please fix this situation.");
                            var new_t = Term.App.NewWithSuperTermID(new_st.SuperTermID);
                            new_t.Title = t.Title;
                            new_t.Description = t.Description;
                            new_t.Code = t.Code;
                            // Term dates are copied unchanged, unlike the assessment due dates
                            // below.
                            new_t.BeginDate = t.BeginDate;
                            new_t.EndDate = t.EndDate;
                            new_t.TranscriptAbbreviation = t.TranscriptAbbreviation ?? "";
                            vrc += Term.App.Update(new_t);

                            // Returning here also skips Complete, so everything saved so far is
                            // rolled back.
                            if (!vrc.WasSuccessful) return vrc;

                            //Now save any associations for the Term, and that is just TermJoinPrograms AFAIK
                            var prog_joins = TermJoinProgram.App.GetByTermID(t.TermID);
                            if (prog_joins != null && prog_joins.Count > 0)
                            {
                                //for each program, save a new association with the same program to the new term
                                foreach(var prog_join in prog_joins)
                                {
                                    var prog_join_new = TermJoinProgram.App.NewWithProgramID(prog_join.ProgramID);
                                    prog_join_new.TermID = new_t.TermID;
                                    // A failed join does not stop the loop, but it keeps the scope
                                    // at the end from completing.
                                    vrc += TermJoinProgram.App.Update(prog_join_new);
                                }
                            }

                            //Copy over Assessment Periods
                            if (CopyAssessmentPeriods)
                            {
                                //Duplicate Assessment Periods
                                var assPackets = AssessmentPeriod.App.GetByTermID(t.TermID);
                                foreach (var assp in assPackets)
                                {
                                    var newAssp = AssessmentPeriod.App.NewWithTermID(new_t.TermID);
                                    // This uses the same one-year shift as the deep copy screen.
                                    // For example, 2024-09-03 plus one year is 2025-09-03; 2025 is
                                    // not a leap year, so it becomes 2025-09-02. AddYears turns a
                                    // 29 February into 28 February before the days are subtracted.
                                    newAssp.AssessmentDueDate = assp.AssessmentDueDate.AddYears(1).AddDays(DateTime.IsLeapYear(assp.AssessmentDueDate.AddYears(1).Year) ? -2 : -1);
                                    // AssociateDueDate is optional and is shifted only when it is
                                    // present.
                                    if (assp.AssociateDueDate != null) newAssp.AssociateDueDate = assp.AssociateDueDate.Value.AddYears(1).AddDays(DateTime.IsLeapYear(assp.AssociateDueDate.Value.AddYears(1).Year) ? -2 : -1);
                                    newAssp.AssessmentPeriodTypeID = assp.AssessmentPeriodTypeID;
                                    newAssp.IsFinal = assp.IsFinal;
                                    newAssp.PublicMessage = assp.PublicMessage;
                                    newAssp.ReleaseToParents = assp.ReleaseToParents;
                                    newAssp.WeightPercentage = assp.WeightPercentage;
                                    newAssp.ExcludeFromWeighting = assp.ExcludeFromWeighting;
                                    vrc += AssessmentPeriod.App.Update(newAssp);
                                }
                            }
                        }
                        
                    }

                    if (vrc.WasSuccessful) ts.Complete();

                    return vrc;
                }
            }

            /// <summary>
            /// Just like a normal GetFull, but ensures certain properties of the full object have their status in tact.
            /// Currently Sets WorkDatesExist, AttendanceStatus, and SchoolDaysStatus
            /// </summary>
            /// <param name="SuperTermID"></param>
            /// <returns></returns>
            public static SuperTerm.Full GetFullWithStatusIntact(Guid SuperTermID)
            {
                var st = GetFull(SuperTermID);

                if (st != null)
                {
                    // This is true only when both work dates are non-empty.
                    st.WorkDatesExist = !string.IsNullOrEmpty(st.WorkBeginDate) && !string.IsNullOrEmpty(st.WorkEndDate);

                    bool show_school_days_reconcile;
                    // Each status call also reports whether its reconcile button should be shown.
                    st.SchoolDaysStatus = SchoolDay.App.GetDisplayStatusForSuperTerm(SuperTermID, out show_school_days_reconcile);
                    st.ShowGenerateDays = show_school_days_reconcile;

                    bool show_attendance_reconcile;
                    st.AttendanceStatus = Attendance.App.GetDisplayStatusForSuperTerm(SuperTermID, out show_attendance_reconcile);
                    st.ShowGenerateAttendance = show_attendance_reconcile;
                    // Date changes are offered for every record found.
                    st.ShowChangeDates = true;
                }

                return st;
            }

            /// <summary>
            /// Gets the SuperTerm prepared for the Deep Copy Screen: all dates are moved forward by one year
            /// and the year digits in Title and Code are replaced by placeholders.
            /// </summary>
            /// <param name="SuperTermID"></param>
            /// <returns></returns>
            public static SuperTerm.Full GetFullForDeepCopy(Guid SuperTermID)
            {
                    var st = GetFull(SuperTermID);

                    if (st != null)
                    {

                        DateTime begin = st.BeginDate.ToDateTime();
                        // Each date moves forward one year and then back one day, or two when the
                        // target year is a leap year. For example, Tuesday 2023-09-05 plus one
                        // year is 2024-09-05; 2024 is a leap year, so it becomes 2024-09-03, also
                        // a Tuesday. DateTime.ToString() writes the date and time in the current
                        // culture's format.
                        var beginAdv = begin.AddYears(1).AddDays(DateTime.IsLeapYear(begin.AddYears(1).Year) ? -2 : -1).ToString();
                        DateTime end = st.EndDate.ToDateTime();
                        var endAdv = end.AddYears(1).AddDays(DateTime.IsLeapYear(end.AddYears(1).Year) ? -2 : -1).ToString();
                        DateTime wbegin = st.WorkBeginDate.ToDateTime();
                        var wbeginAdv = wbegin.AddYears(1).AddDays(DateTime.IsLeapYear(wbegin.AddYears(1).Year) ? -2 : -1).ToString();
                        DateTime wend = st.WorkEndDate.ToDateTime();
                        var wendAdv = wend.AddYears(1).AddDays(DateTime.IsLeapYear(wend.AddYears(1).Year) ? -2 : -1).ToString();

                        st.BeginDate = beginAdv;
                        st.EndDate = endAdv;
                        st.WorkBeginDate = wbeginAdv;
                        st.WorkEndDate = wendAdv;
                        // The title is kept here before the placeholders overwrite it.
                        st.OriginalTitleForDeepCopy = st.Title;
                        string newTitle = st.Title;
                        // Every run of four digits becomes "20XX", so "2023-2024" becomes
                        // "20XX-20XX". A run of three digits such as "123" does not match here.
                        newTitle = Regex.Replace(newTitle, @"\d{4}", "20XX");
                        // This second pass runs only when the title has no four-digit run. "SY
                        // 23-24" becomes "SY XX-XX", and "123" becomes "XX3".
                        if (newTitle == st.Title) newTitle = Regex.Replace(newTitle, @"\d{2}", "XX"); //Default the year to XX if the first regex replace didn't work
                        st.Title = newTitle;
                        string newCode = st.Code;
                        newCode = Regex.Replace(newCode, @"\d{4}", "20XX");
                        if (newCode == st.Code) newCode = Regex.Replace(newCode, @"\d{2}", "XX"); //Default the year to XX if the first regex replace didn't work
                        st.Code = newCode;

                    }

                return st;
            }

            /// <summary>
            /// The academic years holding a term the admission is enrolled in.
            /// </summary>
            private static IQueryable<tw_SuperTerm> enrolled_super_terms(PlatformDataContext ctx, Guid AdmissionID)
            {
                return (from e in ctx.tw_Enrollments
                        join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                        join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                        join st in ctx.tw_SuperTerms on t.SuperTermID equals st.SuperTermID
                        where e.AdmissionID == AdmissionID
                        select st).Distinct();
            }

            /// <summary>
            /// Of the admission's academic years that have begun by the given date, the latest ones
            /// (as Term.App.GetLatestFor does for terms). Dates are yyyy-MM-dd text.
            /// </summary>
            public static List<SuperTerm> GetLatestFor(Guid AdmissionID, string Date)
            {
                var date = Convert.ToDateTime(Date).ToProperString();
                using (var ctx = NewDataContext)
                {
                    var begun = enrolled_super_terms(ctx, AdmissionID).Where(st => string.Compare(st.BeginDate, date) <= 0).ToList();
                    var latest = begun.Select(st => st.BeginDate).OrderByDescending(d => d).FirstOrDefault();
                    return begun.Where(st => st.BeginDate == latest).OrderBy(st => st.Title).Select(st => new SuperTerm(st)).ToList();
                }
            }

            /// <summary>
            /// The admission's academic years whose begin and end dates cover the given date.
            /// </summary>
            public static List<SuperTerm> GetByDateFor(Guid AdmissionID, string Date)
            {
                var date = Convert.ToDateTime(Date).ToProperString();
                using (var ctx = NewDataContext)
                {
                    return enrolled_super_terms(ctx, AdmissionID)
                        .Where(st => string.Compare(st.BeginDate, date) <= 0 && string.Compare(st.EndDate, date) >= 0)
                        .ToList().OrderBy(st => st.Title).Select(st => new SuperTerm(st)).ToList();
                }
            }

            /// <summary>
            /// The academic years of the courses that have progress snapshots released to parents
            /// and in which a ward of the logged-in guardian is registered. Null when nobody is
            /// logged in.
            /// </summary>
            public static List<SuperTerm> GetUsedBySnapshotsForLoggedInGuardian()
            {
                var person = Person.App.GetLoggedInPerson();
                if (person == null) return null;
                using (var ctx = NewDataContext)
                {
                    var wards = ctx.tw_Guardians.Where(g => g.PersonID == person.PersonID && g.Active).Select(g => g.GuardianOfPersonID);
                    var courses = ctx.tw_Registrations.Where(r => wards.Contains(r.tw_Enrollment.tw_Admission.tw_Student.PersonID)).Select(r => r.CourseID);
                    var years = ctx.tw_GradebookStudentProgresses.Where(s => s.ReleaseToParents && courses.Contains(s.CourseID)).Select(s => s.tw_Course.tw_Term.SuperTermID).Inline();
                    return ctx.tw_SuperTerms.Where(t => years.Contains((Guid?)t.SuperTermID)).ToList().Select(t => new SuperTerm(t)).ToList();
                }
            }
        }




        #endregion

        #region "System Filters"

        public class SystemFilters
        {
            
        }

        #endregion

        #region "SuperTerm Validation"
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                var obj = This as SuperTerm;

                // Both work checks run only when BeginDate and WorkBeginDate are filled in.
                if (!string.IsNullOrEmpty(obj.BeginDate) && !string.IsNullOrEmpty(obj.WorkBeginDate))
                {
                    // The work window must enclose the academic year: WorkBeginDate on or before
                    // BeginDate, and WorkEndDate on or after EndDate. For a year running
                    // 2024-09-03 to 2025-06-13, a work begin of 2024-08-26 passes, and 2024-09-04
                    // fails.
                    if (Convert.ToDateTime(obj.WorkBeginDate) > Convert.ToDateTime(obj.BeginDate)) vrc.AddResult(ValidationResult.InvalidField("WorkBeginDate", "Cannot be after the Begin Date of the Academic Year."));
                    if (Convert.ToDateTime(obj.WorkEndDate) < Convert.ToDateTime(obj.EndDate)) vrc.AddResult(ValidationResult.InvalidField("WorkEndDate", "Cannot be before the End Date of the Academic Year."));
                }

                return vrc;
            }
        }
        #endregion

        /// <summary>
        /// An expanded version of a SuperTerm, which contains inner classes used on forms and other methods
        /// </summary>
        [XmlType("SuperTermFull", Namespace = "https://www.schoolsuite.example/schemas/SuperTermFull")]
        public class Full : SuperTerm, IExtend<SuperTerm, Full>
        {
            public Full() : base() { }
            public Full(object obj) : base() { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Tells whether a WorkBeginDate and WorkEndDate exist (the Bool of '&&')
            /// </summary>
            public bool WorkDatesExist { get; set; }

            /// <summary>
            /// Tells the Attendance Taken status pertaining to the AcademicYear
            /// </summary>
            public string AttendanceStatus { get; set; }

            /// <summary>
            /// Tells the School Days generated status pertaining to the AcademicYear
            /// </summary>
            public string SchoolDaysStatus { get; set; }

            /// <summary>
            /// Indicates whether or not the 'Generate Attendance' button should be shown with the AttendanceStatus
            /// </summary>
            public bool ShowGenerateAttendance { get; set; }

            /// <summary>
            /// Indicates whether or not the 'Generate Days' button should be shown with the SchoolDaysStatus
            /// </summary>
            public bool ShowGenerateDays { get; set; }

            /// <summary>
            /// Indicates whether Begin and End Dates can be changed.
            /// </summary>
            public bool ShowChangeDates { get; set; }

            /// <summary>
            /// Used for the Deep Copy screen
            /// </summary>
            public List<Term.Full> Terms { get; set; }

            /// <summary>
            /// Used for the Deep Copy screen
            /// </summary>
            public string OriginalTitleForDeepCopy { get; set; }
        }


        /// <summary>
        /// Utilized by the D4 Form for lookups on related Pick Lists (Display forms - Field -> Settings -> Lookup Table Name -> Edit That Value to give a Pick List)
        /// </summary>
        public class SuperTermPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>(); //Prepare the container that gets sent to the Form for the dropdown box
                // Years are listed with the latest BeginDate first.
                QueryModifier qm = QueryModifier.SingleSort("BeginDate", SortDirection.Descending); //Get everything
                PagedResult<SuperTerm.Full> results = null;

                bool valid_key = true;


                //Retrieves the entire set of SuperTerms, and sorts them so they are proper
                if (valid_key) results = SuperTerm.App.Search(qm);

                if (results == null || results.TotalRecords == 0) //There were no results, that is OK
                {
                    // When there are no years, a single placeholder item with a null value is
                    // returned.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // The value of each item is the SuperTermID as text.
                foreach (var result in results) items.Add(new PickListItem(result.Title.ToString(), result.SuperTermID.ToString()));
                return items;
            }

            /// <summary>
            /// The setter ignores the value, so the type is always SuperTerm.
            /// </summary>
            public override System.Type OperatingOnType { get { return typeof(SuperTerm); } set { } }
            public override System.Type FinderType { get { return typeof(Views.SuperTermView); } }
            public override bool IsPublic { get { return true; } set { base.IsPublic = value; } }
        }

        /// <summary>
        /// Used for the Deep Copy screen: the code of the year being copied.
        /// </summary>
        public string OriginalCodeForDeepCopy { get; set; }
    }
}
