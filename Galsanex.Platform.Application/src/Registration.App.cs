/*
 * Query and write logic for registrations, each tying an enrollment to a course. Lookups narrow
 * the shared search query in one of two ways: they add column filters to a QueryModifier and call
 * Search, or they add Where clauses to search_query and call Apply. Each lookup opens its own
 * PlatformDataContext through NewDataContext and disposes it before returning.
 * AdditionalSelections supplies computed columns such as the final assessment, student name, term
 * and left status. RegisterStudentForCourse builds a registration from course defaults through
 * NewFull unless one already exists for that enrollment and course, and the Canvas variant then
 * records the Canvas user ID against the student.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Registration  : ITitleExpression<Data.tw_Registration>
    {
     
		
        public partial class App : GalsanexCrudApplicationLogic<Registration , Data.tw_Registration, Full, Guid, App>
        {
        	
            /// <summary>
            /// Returns registrations with no join row for the given gradebook entry. The inner
            /// query lists the registration IDs already joined to that entry and the outer Where
            /// keeps the rest, so an entry with no joins yields every registration the modifier
            /// allows.
            /// </summary>
            public static PagedResult<Registration.Full> GetNotInGradebookEntry(Guid GradebookEntryID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var jTable = GalsanexCrudApplicationLogicBase<RegistrationJoinGradebookEntry, Data.tw_RegistrationJoinGradebookEntry, RegistrationJoinGradebookEntry.Full, RegistrationJoinGradebookEntry.App>.table(ctx);
                    return search_query(ctx, modifier).Where(a => !jTable.Where(b => b.GradebookEntryID == GradebookEntryID).Select(b => b.RegistrationID).Contains(a.RegistrationID)).Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Same anti-join as GetNotInGradebookEntry, run against the assessment-period join
            /// table, so registrations already linked to the period are left out.
            /// </summary>
            public static PagedResult<Registration.Full> GetNotInAssessmentPeriod(Guid AssessmentPeriodID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var jTable = GalsanexCrudApplicationLogicBase<RegistrationJoinAssessmentPeriod, Data.tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App>.table(ctx);
                    return search_query(ctx, modifier).Where(a => !jTable.Where(b => b.AssessmentPeriodID == AssessmentPeriodID).Select(b => b.RegistrationID).Contains(a.RegistrationID)).Apply(ctx, modifier);
                }
            }
            
            
                
            public static PagedResult<Registration.Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a fresh one. A modifier passed in is changed in
                // place, so the caller's object still holds the CourseID filter afterwards.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CourseID", typeof(Guid).ToString(), CourseID.ToString()));
                
                return Search(modifier);
            }

            public static Registration NewWithCourseID(Guid CourseID)
            {
                // New receives CourseID through a ParameterDictionary, so the new registration
                // starts with that course. NewWithCreditTypeID and NewWithEnrollmentID follow the
                // same pattern.
                var newObject = New(new ParameterDictionary().AddTo("CourseID", CourseID));
                return newObject;
            }
            
            public static PagedResult<Registration.Full> GetByCreditTypeID(Guid CreditTypeID, QueryModifier modifier = null)
            {
                // As in GetByCourseID, a modifier the caller passes in gains this filter.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CreditTypeID", typeof(Guid).ToString(), CreditTypeID.ToString()));
                
                return Search(modifier);
            }

            public static Registration NewWithCreditTypeID(Guid CreditTypeID)
            {
                var newObject = New(new ParameterDictionary().AddTo("CreditTypeID", CreditTypeID));
                return newObject;
            }
            
            public static PagedResult<Registration.Full> GetByEnrollmentID(Guid EnrollmentID, QueryModifier modifier = null)
            {
                // As in GetByCourseID, a modifier the caller passes in gains this filter.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EnrollmentID", typeof(Guid).ToString(), EnrollmentID.ToString()));
                
                return Search(modifier);
            }

            public static Registration NewWithEnrollmentID(Guid EnrollmentID)
            {
                var newObject = New(new ParameterDictionary().AddTo("EnrollmentID", EnrollmentID));
                return newObject;
            }
            

            
			/// <summary>
			/// Builds named computed columns as expressions over a tw_Registration row and Context,
			/// so the query provider can translate them. The keys share names with properties on
			/// Full.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_Registration, object>>> AdditionalSelections(DataContext Context)
            {
                var additionalSelections = new Dictionary<string, Expression<Func<tw_Registration, object>>>();
		        
		        // FirstOrDefault takes the first final-period join row per registration. The
		        // result is the percentage entered plus "%".
		        additionalSelections.Add("FinalAssessment", x =>  x.tw_Course.AssessmentEntryType == "LetterGrade" ? 
                    Context.GetTable<tw_RegistrationJoinAssessmentPeriod>().Where(rjap => rjap.RegistrationID == x.RegistrationID && Context.GetTable<tw_AssessmentPeriod>().Where(ap => ap.AssessmentPeriodID == rjap.AssessmentPeriodID && ap.IsFinal == true).Count() > 0).FirstOrDefault().PercentageEntered.ToString() + "%" :
                    Context.GetTable<tw_RegistrationJoinAssessmentPeriod>().Where(rjap => rjap.RegistrationID == x.RegistrationID && Context.GetTable<tw_AssessmentPeriod>().Where(ap => ap.AssessmentPeriodID == rjap.AssessmentPeriodID && ap.IsFinal == true).Count() > 0).FirstOrDefault().PercentageEntered.ToString() + "%");
                // The student is reached through enrollment, admission and student, and is then
                // looked up again in tw_Student to read SearchName.
                additionalSelections.Add("SearchName", x => Context.GetTable<tw_Student>().Where(st => st.StudentID == x.tw_Enrollment.tw_Admission.tw_Student.StudentID).FirstOrDefault().SearchName);
                // The term title comes from the registration's course.
                additionalSelections.Add("TermTitle", x => Context.GetTable<tw_Course>().Where(c => c.CourseID == x.CourseID).FirstOrDefault().tw_Term.Title);
       			additionalSelections.Add("StudentID", x => x.tw_Enrollment.tw_Admission.StudentID);           
                // Left, LeftStatus and LeftDate come from the student's admission log that began last
                // on or before today, as the admission screens' CurrentlyLeft and left status read it.
                var today_str = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                // The bool? cast lets FirstOrDefault return null when no log has begun by today,
                // and ?? false turns that null into false. If the latest such log has LeftStatusID
                // set, Left is true.
                additionalSelections.Add("Left", x => Context.GetTable<tw_AdmissionLog>().Where(al => al.AdmissionID == x.tw_Enrollment.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).Select(al => (bool?)(al.LeftStatusID != null)).FirstOrDefault() ?? false);
                // With no log begun by today, LeftStatus is null, and so is LeftDate on the next
                // line.
                additionalSelections.Add("LeftStatus", x => Context.GetTable<tw_AdmissionLog>().Where(al => al.AdmissionID == x.tw_Enrollment.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).Select(al => al.tw_MatriculationStatusLeft.Title).FirstOrDefault());
                additionalSelections.Add("LeftDate", x => Context.GetTable<tw_AdmissionLog>().Where(al => al.AdmissionID == x.tw_Enrollment.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).Select(al => al.LeftDate).FirstOrDefault());
		        return additionalSelections;
		    }

            /// <summary>
            /// Lists a course's registrations with a short narrative preview. The base query is
            /// built without the modifier, which is applied only in Apply, together with a callback
            /// that runs on each row.
            /// </summary>
            public static PagedResult<Registration.Full> GetByCourse(Guid CourseID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // AssessmentNarrativeText comes from this registration's final-period join
                    // rows. They are joined to non-empty narratives ordered by Modified
                    // descending, and the first result is cut to its first 50 characters.
                    return search_query(ctx, null).Where(r => r.CourseID == CourseID).Select(r => new Full(r)
                    {
                        RegistrationID = r.RegistrationID,
                        AssessmentID = r.AssessmentID,
                        AssessmentPeriodTitle = r.AssessmentPeriodTitle,
                        AssessmentTitle = r.AssessmentTitle,
                        CourseTitle = r.CourseTitle,
                        CreditTypeTitle = r.CreditTypeTitle,
                        PercentageOfCredit = r.PercentageOfCredit,
                        EnrollmentTitle = r.EnrollmentTitle,
                        FinalAssessment = r.FinalAssessment,
                        SearchName = r.SearchName,
                        TermTitle = r.TermTitle,
                        InCollegeAdmissionGPA = r.InCollegeAdmissionGPA,
                        InGPA = r.InGPA,
                        IsHonors = r.IsHonors,
                        IsWeighted = r.IsWeighted,
                        OnTranscript = r.OnTranscript,
                        OnReport = r.OnReport,
                        ProgramTitle = r.ProgramTitle,
                        AssessmentNarrativeText = ctx.tw_RegistrationJoinAssessmentPeriods
                            .Where(rjap => rjap.RegistrationID == r.RegistrationID)
                            .Where(rjap => ctx.tw_AssessmentPeriods.Where(ap => ap.AssessmentPeriodID == rjap.AssessmentPeriodID && ap.IsFinal).Count() > 0)
                            .Join(ctx.tw_AssessmentNarratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified),
                                a => a.RegistrationJoinAssessmentPeriodID,
                                a => a.RegistrationJoinAssessmentPeriodID,
                                (a, y) => y.NarrativeText.Substring(0, 50))
                            .FirstOrDefault(),
                    }).Apply(ctx, modifier, x =>
                    {
                        // The HTML is reduced to text first, so the length test below sees the
                        // cleaned text.
                        if (!string.IsNullOrEmpty(x.AssessmentNarrativeText)) x.AssessmentNarrativeText = TextHelper.GetCleanTextFromHtml(x.AssessmentNarrativeText);

                        // A cleaned preview of 49 characters or more counts as cut off and gets
                        // "..." appended. For example, a 50-character snippet that cleans to 40
                        // characters is shown without it. Any '<' left after cleaning becomes a
                        // space in both branches.
                        if (!string.IsNullOrEmpty(x.AssessmentNarrativeText) && x.AssessmentNarrativeText.Length >= 49)
                        {
                            x.AssessmentNarrativeText = x.AssessmentNarrativeText.Replace('<', ' ');
                            
                            x.AssessmentNarrativeText += "...";
                        }
                        else if (!string.IsNullOrEmpty(x.AssessmentNarrativeText))
                            x.AssessmentNarrativeText = x.AssessmentNarrativeText.Replace('<', ' ');
                        
                        return x;
                    });
                }
            }
            public static PagedResult<Registration.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // StudentID is the field that AdditionalSelections derives from the
                    // enrollment's admission.
                    var tmp = search_query(ctx, modifier).Where(x => x.StudentID == StudentID);
                    
                    return tmp.Apply(ctx, modifier);
                }
            }
            
            /// <summary>
            /// Finds a student's registration in a course by filtering on CourseID and StudentID.
            /// It returns the first item of the returned page, or null when Search returns null or
            /// nothing matches.
            /// </summary>
            public static Full FindFor(Guid CourseID, Guid StudentID)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CourseID", typeof(Guid).ToString(), CourseID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("StudentID", typeof(Guid).ToString(), StudentID.ToString()));

                var ret = Search(modifier);


                return ret?.TotalRecords > 0 ? ret.PagedData[0] : null;
            }

            public static PagedResult<Registration.Full> GetByEnrollment(Guid EnrollmentID, QueryModifier modifier = null)
            {
                // EnrollmentID is checked against Guid.Empty before any data context is opened.
                ValidateParameter.EnsureGuidIsNotEmpty<App>(EnrollmentID, "EnrollmentID", "GetByEnrollment", true);
                using (var ctx = NewDataContext)
                {
                    return search_query(ctx, modifier).Where(r => r.EnrollmentID == EnrollmentID).Apply(ctx, modifier);
                }
            }


            /// <summary>
            /// Starts from New() with fixed defaults: 100 percent of credit, the default credit
            /// type, and transcript and report on. It then overwrites the six flags with the
            /// course's values, so the course's settings win. CourseID must name an existing
            /// course, because its fields are read directly. The title takes the form "Title,
            /// TermTitle", for example "Algebra, Fall".
            /// </summary>
            public static Full NewFull(Guid CourseID)
            {
                const int percent = 100;
                var registration = new Full(New())
                {
                    CourseID = CourseID,
                    InGPA = true,
                    InCollegeAdmissionGPA = true,
                    IsHonors = false,
                    IsWeighted = false,
                    OnTranscript = true,
                    OnReport = true,
                    PercentageOfCredit = percent,
                    CreditTypeID = CreditType.App.GetDefault().CreditTypeID
                };

                var c = Course.App.GetFull(CourseID);
                registration.CourseTitle = $"{c.Title}, {c.TermTitle}";
                registration.InGPA = c.InGPA;
                registration.InCollegeAdmissionGPA = c.InCollegeAdmissionGPA;
                registration.OnTranscript = c.OnTranscript;
                registration.OnReport = c.OnReport;
                registration.IsHonors = c.IsHonors;
                registration.IsWeighted = c.IsWeighted;
                
                return registration;
            }
            
            /// <summary>
            /// Returns the base registration for an enrollment and course pair, or null when none
            /// exists. RegisterStudentForCourse relies on this to skip duplicates.
            /// </summary>
            public static Registration Get(Guid EnrollmentID, Guid CourseID)
            {
                using (var ctx = NewDataContext)
                {
                    var table = ctx.tw_Registrations.Where(r => r.EnrollmentID == EnrollmentID && r.CourseID == CourseID).Select(r => new Registration(r));
                    return table.FirstOrDefault();
                }
            }
            
            /// <summary>
            /// Registers the student, then records the Canvas user ID as an IntegrationData entry
            /// on the student. Both steps run inside one read-committed transaction scope.
            /// </summary>
            public static ValidationResultCollection RegisterStudentForCourseFromCanvas(Guid EnrollmentID, Guid CourseID, int CanvasUserID)
            {
          
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var rv = RegisterStudentForCourse(EnrollmentID, CourseID);
                    
                    if (rv.WasSuccessful)
                    {
                        // StudentID is read from the Data dictionary that RegisterStudentForCourse
                        // fills. When it is missing, a Student result is added, which the next
                        // WasSuccessful check sees.
                        var data = rv.Data as ParameterDictionary;
                        var StudentID = data.GetValueOr<Guid?>("StudentID", null);
                        if (!StudentID.HasValue) rv.AddResult("Student", "Unable to find studentID");
                        
                        if (rv.WasSuccessful)
                        {
                            // The entry is keyed by the User type's full name and "id", and holds
                            // the Canvas user ID as text. It is attached to the student through
                            // the student's ID and system class ID.
                            var id = IntegrationData.App.New();
                            id.Namespace = typeof(User).FullName;
                            id.Key = "id";
                            id.Value = CanvasUserID.ToString();
                            id.Type = 4;
                            id.ParentID = StudentID.GetValueOrDefault();
                            id.ParentSystemClassID = new Student().GetSystemClassId();
                            rv += IntegrationData.App.Update(id);
                        }
                    }
                        
                    // Complete is called only when registration and the integration entry both
                    // succeeded.
                    if (rv.WasSuccessful) ts.Complete();
                    return rv;
                }
                
            }
            
            /// <summary>
            /// Adds the enrollment to the course unless it is already registered. A repeat call
            /// with the same pair returns success without writing anything.
            /// </summary>
            public static ValidationResultCollection RegisterStudentForCourse(Guid EnrollmentID, Guid CourseID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<App>(CourseID, "CourseID", "RegisterStudentForCourse", true);
                var vrc = ValidationResultCollection.Success;
                // An empty EnrollmentID is reported as a validation message and returns before any
                // query runs.
                if (EnrollmentID == Guid.Empty)
                {
                    vrc.AddResult("EnrollmentID", "Please select a student.");
                    return vrc;
                }

                using (var ctx = NewDataContext)
                {
                    var enrollments = ctx.tw_Enrollments;
                    var admissions = ctx.tw_Admissions;

                    // FirstOrDefault on a Guid projection yields Guid.Empty when the enrollment or
                    // its admission is not found.
                    var StudentID = (from e in enrollments join a in admissions on e.AdmissionID equals a.AdmissionID where e.EnrollmentID == EnrollmentID select a.StudentID).FirstOrDefault();
                    // Data carries the student's ID under both StudentID and PrimaryKeyID, even on
                    // the early return below.
                    vrc.Data = new ParameterDictionary("StudentID", StudentID) {{"PrimaryKeyID", StudentID}};
                    
                    var registration = Get(EnrollmentID, CourseID);
                    if (registration != null) return vrc; //Found matching registration. Don't need to do anything.

                    // NewFull supplies the course defaults. The enrollment is set afterwards, and
                    // the record is saved through the base Update, whose results are merged into
                    // vrc.
                    var reg = NewFull(CourseID);
                    reg.EnrollmentID = EnrollmentID;
                    vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Registration, Galsanex.Platform.Application.Data.tw_Registration, Registration.Full, Guid, Registration.App>.Update(reg);
                    
                }

                return vrc;
            }

            // Students of the given registrations (registration -> enrollment -> admission).
            private static IQueryable<Guid> StudentIDsFor(PlatformDataContext ctx, List<Guid> RegistrationIDs)
            {
                return from r in ctx.tw_Registrations
                       join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                       join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                       where RegistrationIDs.Contains(r.RegistrationID)
                       select a.StudentID;
            }

            // Guardians of the students of the given registrations.
            private static IQueryable<Guid> GuardianIDsFor(PlatformDataContext ctx, List<Guid> RegistrationIDs)
            {
                var students = StudentIDsFor(ctx, RegistrationIDs);
                return ctx.tw_Guardians.Where(g => students.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID);
            }

            // Persons among PersonIDs whose default address receives mail, each once, by name.
            private static PagedResult<Person.Full> PersonsWithDefaultAddressThatReceivesMail(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, QueryModifier modifier)
            {
                // The modifier reaches only Person.App.search_query, while Apply runs with null.
                // Contains and Any test membership instead of joining rows, which keeps a person
                // with several matching addresses from repeating.
                return Person.App.search_query(ctx, modifier)
                    .Where(p => PersonIDs.Contains(p.PersonID)
                        && ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.Default && aj.ReceiveMail))
                    .OrderBy(p => p.Lastname).ThenBy(p => p.Firstname)
                    .Apply(ctx, null);
            }

            // Default addresses of PersonIDs that receive mail, each household once.
            private static PagedResult<Address.Full> HouseholdsThatReceiveMailFor(PlatformDataContext ctx, IQueryable<Guid> PersonIDs)
            {
                // An address shared by several people matches once, because addresses are filtered
                // with Contains over the joins' address IDs. Rows are ordered by FamilySalutation.
                return Address.App.search_query(ctx, null)
                    .Where(a => ctx.tw_AddressJoins
                        .Where(aj => PersonIDs.Contains(aj.ParentID) && aj.ReceiveMail && aj.Default)
                        .Select(aj => aj.AddressID)
                        .Contains(a.AddressID))
                    .OrderBy(a => a.FamilySalutation)
                    .Apply(ctx, null);
            }

            /// <summary>
            /// Registration IDs lead to students, then to the students who have a default address
            /// that receives mail. Sorting is by last name, then first name.
            /// </summary>
            public static PagedResult<Person.Full> GetStudentListWithAddressesThatReceiveMail(List<Guid> RegistrationIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return PersonsWithDefaultAddressThatReceivesMail(ctx, StudentIDsFor(ctx, RegistrationIDs), modifier);
                }
            }

            /// <summary>
            /// Same as the student list, but for the students' guardians.
            /// </summary>
            public static PagedResult<Person.Full> GetGuardianListWithAddressesThatReceiveMail(List<Guid> RegistrationIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return PersonsWithDefaultAddressThatReceivesMail(ctx, GuardianIDsFor(ctx, RegistrationIDs), modifier);
                }
            }

            /// <summary>
            /// Returns addresses rather than persons. No modifier is taken, so the order is
            /// FamilySalutation only.
            /// </summary>
            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForStudents(List<Guid> RegistrationIDs)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return HouseholdsThatReceiveMailFor(ctx, StudentIDsFor(ctx, RegistrationIDs));
                }
            }

            /// <summary>
            /// Same as the student households, but for the guardians' addresses.
            /// </summary>
            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForGuardians(List<Guid> RegistrationIDs)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return HouseholdsThatReceiveMailFor(ctx, GuardianIDsFor(ctx, RegistrationIDs));
                }
            }
        }

		
		/// <summary>
		/// Editing a registration uses RegistrationView.
		/// </summary>
		public override Type GetEditorViewType()
            {
                return typeof (Galsanex.Platform.Application.Views.RegistrationView);
            }


        /// <summary>
        /// Each read creates a new PlatformDataContext through a throwaway Registration instance,
        /// so the caller owns it and must dispose it, as every method here does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Registration().GetDataContext() as PlatformDataContext;
            }
        }   	 

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a query run for up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
		
		
		/// <summary>
		/// A registration's title is the student's SearchName, reached through enrollment,
		/// admission and student. It matches the SearchName column in AdditionalSelections.
		/// </summary>
		Expression<Func<Data.tw_Registration, string>> ITitleExpression<Data.tw_Registration>.GetTitleExpression(DataContext ctx)
        {
            return x => ctx.GetTable<tw_Student>().Where(st => st.StudentID == x.tw_Enrollment.tw_Admission.tw_Student.StudentID).FirstOrDefault().SearchName;
        }

        
    }
}
