/*
 * Application logic for enrollments. It sets up new enrollment forms, enrolls an admission or a
 * lead into a term-and-program pairing, and builds LINQ-to-SQL queries of enrollment IDs filtered
 * by term, program and how the student left. CreateSuperTermAndTermLogicForEnrollments is the
 * shared core: the date, today, academic-year and picklist queries all call it, either with fixed
 * flags or with values unpacked from an EnrollmentQueryParameterShape. Its IQueryable<Guid> is
 * meant to be combined with Contains against tables of the same data context the caller passed in,
 * inside that caller's using block. The creation paths save through Update and report problems as
 * a ValidationResultCollection, apart from the few checks that throw.
 */
namespace Galsanex.Platform.Application
{
    // ORM : LINQ-to-SQL

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Galsanex.Common.Admin;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Admin.Views;

    using Galsanex.Platform.Application.Data;

    public partial class Enrollment : GalsanexPlatformObject<Enrollment, Galsanex.Platform.Application.Data.tw_Enrollment>, IFilterable, Galsanex.Common.Lib.Application.ITitleExpression<Galsanex.Platform.Application.Data.tw_Enrollment>
    {
        #region Application Logic Class

        public partial class App : GalsanexCrudApplicationLogic<Enrollment, Galsanex.Platform.Application.Data.tw_Enrollment,
            Enrollment.Full, Guid, App>
        {
            /// <summary>
            /// Each entry maps a column name to an expression over a tw_Enrollment row, so the
            /// value is computed inside the query by following the admission, student, person and
            /// term-program links rather than loaded separately.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_Enrollment, object>>> AdditionalSelections(
                System.Data.Linq.DataContext Context)
            {
                string now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                // SearchName reads "First Last" while AdmissionPersonTitle reads "Last, First"
                // through a correlated subquery on the person table. TermTitle reads, for example,
                // "Academic year: Year One, Term: Fall (F1)".
                return new Dictionary<string, Expression<Func<tw_Enrollment, object>>>()
                {
                    { "SearchName", x => x.tw_Admission.tw_Student.tw_Person.Firstname + " " + x.tw_Admission.tw_Student.tw_Person.Lastname },
                    { "TermTitle", x => "Academic year: " + x.tw_TermJoinProgram.tw_Term.tw_SuperTerm.Title + ", Term: " + x.tw_TermJoinProgram.tw_Term.Title + " (" + x.tw_TermJoinProgram.tw_Term.Code + ")" },
                    { "ProgramTitle", x => x.tw_TermJoinProgram.tw_Program.Title },
                    { "ProgramOrder", x => x.tw_TermJoinProgram.tw_Program.Order },
                    { "AdmissionPersonTitle", x => Context.GetTable<tw_Person>().Where(p => p.PersonID == x.tw_Admission.tw_Student.tw_Person.PersonID).Select(p => p.Lastname + ", " + p.Firstname).FirstOrDefault() },
                    { "StudentID", x => x.tw_Admission.StudentID },
                    { "PersonID", x => x.tw_Admission.tw_Student.PersonID },
                    { "TermID", x => x.tw_TermJoinProgram.TermID },
                    { "ProgramID", x => x.tw_TermJoinProgram.ProgramID },
                    { "SuperTermID", x => x.tw_TermJoinProgram.tw_Term.SuperTermID },
                };
            }
            /// <summary>
            /// Hides the base New and returns a Full with defaults filled in: the student from the
            /// parameters, today's enrollment date and the working term from client settings. It
            /// then resolves which admission the form is for.
            /// </summary>
            public static new Full New(ParameterDictionary AdditionalValues)
            {
                Full result = new Full(GalsanexCrudApplicationLogicBase<Enrollment, Galsanex.Platform.Application.Data.tw_Enrollment,
                    Enrollment.Full, App>.New(AdditionalValues)); //have to make full here, or else the class gets changed.
                {
                    result.StudentID = AdditionalValues.GetValueOr<Guid?>("StudentID", null);
                    result.EnrollmentDate = DateTime.Now.ToProperString();
                    result.TermID = ClientSettingBase<Guid?, ClientSettings.WorkingTerm>.GetValue();
                    // An admission already set by the base New takes priority, and only its
                    // display title is loaded. The student-based lookup below runs only when no
                    // admission is set.
                    if (result.AdmissionID != Guid.Empty)
                    {
                        Admission.Full f = Admission.App.GetFull(result.AdmissionID);
                        if (f != null)
                        {
                            result.AdmissionPersonTitle = f.StudentTitle;
                        }
                    }
                    else if (result.StudentID != null)
                    {
                        // The title shown for the student path comes from the student's
                        // SearchName, i.e. "First Last".
                        Student.Full student = Student.App.GetFull(result.StudentID.Value);
                        result.AdmissionPersonTitle = student.SearchName;
                        var admissions = Admission.App.GetByStudentID(result.StudentID.Value);
                        // A null list and an empty list are treated alike: the form is hidden and
                        // flagged as having no admissions.
                        if (admissions == null || admissions.Count() == 0)
                        {
                            result.HasNoAdmissions = true;
                            result.HideForm = true;
                        }
                        else
                        {
                            var noneleft = admissions.Where(x => !x.CurrentlyLeft);
                            if (noneleft.Count() == 0)
                            {
                            }
                            else
                            {
                                // At least one admission is still active, so the form is shown and
                                // all three flags are cleared.
                                result.HasOnlyLeftAdmissions = false;
                                result.HideForm = false;
                                result.HasNoAdmissions = false;
                                // With several active admissions the one with the greatest
                                // AdmittedDate wins, and its ID becomes the enrollment's
                                // admission.
                                var admission = noneleft.OrderByDescending(x => x.AdmittedDate).FirstOrDefault();
                                result.AdmissionID = admission.AdmissionID;
                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Enrolls an existing admission into the pairing of TermID and ProgramID and saves it,
            /// returning Update's validation results. A missing pairing throws instead of returning
            /// a validation message. TieToLeadID may be null.
            /// </summary>
            public static ValidationResultCollection QuickEnroll(Guid AdmissionID, string EnrollmentDate, Guid TermID, Guid ProgramID, Guid? TieToLeadID)
            {
                TermJoinProgram tjp = TermJoinProgram.App.Get(TermID, ProgramID);
                if (tjp == null)
                    throw new BigException("The Program indicated is not part of the Term, please try a different Program");

                // NewWithAdmissionID gives a record already bound to the admission; only the date,
                // pairing and lead are set on top of it.
                Enrollment e = NewWithAdmissionID(AdmissionID);
                e.EnrollmentDate = EnrollmentDate;
                e.TermJoinProgramID = tjp.TermJoinProgramID;
                e.LeadID = TieToLeadID;

                ValidationResultCollection result = Update(e);

                return result;
            } //QuickEnroll

            #region Queries

            /// <summary>
            /// Builds the enrollment rows for a picklist from the parameter dictionary. It passes
            /// IgnoreAttrition as true, so only the term and program choices narrow the result and
            /// the leaving flags in the shape have no effect.
            /// </summary>
            public static List<Enrollment.Full> RunEnrollmentQueryforPicklist(ParameterDictionary dict)
            {
                using (PlatformDataContext c = Enrollment.NewDataContext)
                {
                    EnrollmentQueryParameterShape enr_shape = new EnrollmentQueryParameterShape();
                    enr_shape.ApplyDictionary(dict);

                    var enrollments_query =
                        CreateSuperTermAndTermLogicForEnrollments(c, enr_shape.ChooseTermType,
                            enr_shape.TermID, enr_shape.SuperTermID,
                            enr_shape.RunOnDate, enr_shape.ChooseProgramType,
                            enr_shape.ProgramID, enr_shape.ProgramGroupID,
                            enr_shape.StartProgramID, enr_shape.EndProgramID,
                            enr_shape.StudentswhoCompletedAcademicYearandContinuedOn, enr_shape.StudentswhoGraduatedatendofTermOrAcademicYear,
                            enr_shape.StudentleftafterCompletingAcademicSchoolYearDidntGraduate, enr_shape.Inmiddleofaterm,
                            enr_shape.Attheendofatermbutnotinnextterminacademic, enr_shape.StudentswhoCompletedTermandContinuedOn,
                            enr_shape.StudentswhoGraduatedatendofTerm, enr_shape.StudentleftaftercompletingTermDidntGraduate,
                            enr_shape.InmiddleoftheTerm, true);

                    // search_query rows are kept only when their ID appears in the ID query, which
                    // is translated into the same SQL statement on context c.
                    var enrollments = Enrollment.App.search_query(c)
                        .Where(x => enrollments_query.Contains(x.EnrollmentID));

                    var enrollments_picklist =
                        enrollments.OrderBy(x => x.AdmissionPersonTitle);

                    // ToList runs the query while c is still open; returning the IQueryable from
                    // inside the using block would leave it tied to a disposed context.
                    List<Enrollment.Full> pl = enrollments_picklist.ToList();

                   return pl;
                }
            } //RunEnrollmentQueryforPicklist

            /// <summary>
            /// Returns the first enrollment with this admission and pairing, or null when there is
            /// none.
            /// </summary>
            public static Enrollment.Full GetAlready(Guid AdmissionID, Guid TermJoinProgramID)
            {
                using (PlatformDataContext c = Enrollment.NewDataContext)
                {
                    var ens = Enrollment.App.search_query(c)
                       .Where(e => e.AdmissionID == AdmissionID && e.TermJoinProgramID == TermJoinProgramID);

                    return ens.FirstOrDefault();
                }
            } //GetAlready

            /// <summary>
            /// Uses the "By Date" choice with no program choice. Because the choice is not "By
            /// Term", the flags resolve to keepContinued, keepGraduated and keepLeft true and
            /// keepMiddle false. Students who left before their term's last day are therefore
            /// dropped. A ProperDate that does not parse falls back to the client's today.
            /// </summary>
            public static IQueryable<Guid> CreateEnrollmentLogicForDate(System.Data.Linq.DataContext Context, string ProperDate)
            {
                return CreateSuperTermAndTermLogicForEnrollments(Context, "By Date", null, null, //just to get the enrollment logic
                        ProperDate, null, null, null, null, null,
                        true, true, true, false, false, true, true, true, false, false);
            }

            public static IQueryable<Guid> CreateEnrollmentLogicForToday(System.Data.Linq.DataContext Context)
            {
                // The client's current time is turned into a string here and parsed back to a date
                // inside CreateSuperTermAndTermLogicForEnrollments.
                string now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                return CreateSuperTermAndTermLogicForEnrollments(Context, "By Date", null, null, //just to get the enrollment logic
                        now, null, null, null, null, null,
                        true, true, true, false, false, true, true, true, false, false);
            }

            /// <summary>
            /// The IDs of the enrollments in the chosen terms ("By Term": TermID; "By Academic Year":
            /// the terms of SuperTermID; "By Date": the terms running on RunOnDate) and programs
            /// (Program.App.GetListOfProgramsManagedForProgramChoice; no choice means all). Unless
            /// IgnoreAttrition, an enrollment is kept only when the flag for how its student went
            /// through the term is set: no leaving during the term (completed and continued on), left
            /// before the term's end (in the middle of the term), or left on its last day, graduated
            /// or not. The "By Term" flags apply to "By Term", the others to the other choices.
            /// </summary>
            public static IQueryable<Guid> CreateSuperTermAndTermLogicForEnrollments(System.Data.Linq.DataContext Context,
                string ChooseTermType, Guid? TermID, Guid? SuperTermID, string RunOnDate,
                string ChooseProgramType, Guid? ProgramID, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID,
                bool StudentswhoCompletedAcademicYearandContinuedOn, bool StudentswhoGraduatedatendofTermOrAcademicYear,
                bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate, bool Inmiddleofaterm,
                bool Attheendofatermbutnotinnextterminacademic, bool StudentswhoCompletedTermandContinuedOn,
                bool StudentswhoGraduatedatendofTerm, bool StudentleftaftercompletingTermDidntGraduate,
                bool InmiddleoftheTerm, bool IgnoreAttrition)
            {
                var terms = Context.GetTable<tw_Term>().AsQueryable();
                // Any other value of ChooseTermType, including null, leaves every term in play.
                // "By Term" with a null TermID matches no term.
                if (ChooseTermType == "By Term")
                    terms = terms.Where(t => t.TermID == TermID);
                else if (ChooseTermType == "By Academic Year")
                    terms = terms.Where(t => t.SuperTermID == SuperTermID);
                else if (ChooseTermType == "By Date")
                {
                    // RunOnDate is parsed if possible, otherwise the client's current date is
                    // used. Only the date part of the client time is taken, so the term checks
                    // below compare whole days.
                    DateTime on = RunOnDate.ToDateTimeNullable() ?? ClientSettings.ClientSettingsHelper.ClientNow().Date;
                    // Term dates are stored as strings and converted in the query. Both ends are
                    // inclusive, so a term running from day 1 to day 100 still matches on day 100.
                    terms = terms.Where(t => Convert.ToDateTime(t.BeginDate) <= on && Convert.ToDateTime(t.EndDate) >= on);
                }

                // One row per enrollment in a selected term, carrying the admission, the program
                // and the term's begin and end for the attrition checks.
                var query = from e in Context.GetTable<tw_Enrollment>()
                            join tjp in Context.GetTable<tw_TermJoinProgram>() on e.TermJoinProgramID equals tjp.TermJoinProgramID
                            join t in terms on tjp.TermID equals t.TermID
                            select new { e.EnrollmentID, e.AdmissionID, tjp.ProgramID, Begin = Convert.ToDateTime(t.BeginDate), End = Convert.ToDateTime(t.EndDate) };

                // A null program list applies no program filter. Otherwise only enrollments in the
                // listed programs remain.
                var programs = Program.App.GetListOfProgramsManagedForProgramChoice(ChooseProgramType, ProgramID, ProgramGroupID, StartProgramID, EndProgramID);
                if (programs != null)
                    query = query.Where(x => programs.Contains(x.ProgramID));

                if (!IgnoreAttrition)
                {
                    bool byTerm = ChooseTermType == "By Term";
                    bool keepContinued = byTerm ? StudentswhoCompletedTermandContinuedOn : StudentswhoCompletedAcademicYearandContinuedOn;
                    bool keepMiddle = byTerm ? InmiddleoftheTerm : Inmiddleofaterm;
                    bool keepGraduated = byTerm ? StudentswhoGraduatedatendofTerm : StudentswhoGraduatedatendofTermOrAcademicYear;
                    // For the non-term choices, either of the two end-of-term flags enables
                    // keeping students who left on the last day without graduating.
                    bool keepLeft = byTerm ? StudentleftaftercompletingTermDidntGraduate : (StudentleftafterCompletingAcademicSchoolYearDidntGraduate || Attheendofatermbutnotinnextterminacademic);
                    // Leaving events are admission log rows with a non-empty LeftDate, joined to
                    // their matriculation status to know whether that leave was a graduation.
                    var left = from l in Context.GetTable<tw_AdmissionLog>()
                               join m in Context.GetTable<tw_MatriculationStatus>() on l.MatriculationStatusID equals m.MatriculationStatusID
                               where l.LeftDate != null && l.LeftDate != ""
                               select new { l.AdmissionID, Left = Convert.ToDateTime(l.LeftDate), m.Graduated };
                    // The four tests are ORed, so an enrollment stays if any enabled case matches.
                    // For a term spanning day 1 to day 100: no leave in that span passes
                    // keepContinued; a leave on day 40 passes keepMiddle; a leave on day 100 with
                    // a graduated status passes keepGraduated, and with a non-graduated status
                    // passes keepLeft. With all four flags false, nothing is returned.
                    query = query.Where(x =>
                        (keepContinued && !left.Any(l => l.AdmissionID == x.AdmissionID && l.Left >= x.Begin && l.Left <= x.End))
                        || (keepMiddle && left.Any(l => l.AdmissionID == x.AdmissionID && l.Left >= x.Begin && l.Left < x.End))
                        || (keepGraduated && left.Any(l => l.AdmissionID == x.AdmissionID && l.Left == x.End && l.Graduated))
                        || (keepLeft && left.Any(l => l.AdmissionID == x.AdmissionID && l.Left == x.End && !l.Graduated)));
                }

                // Only the IDs are projected, so callers can test membership with Contains inside
                // their own queries.
                return query.Select(x => x.EnrollmentID).Inline();
            }

            /// <summary>
            /// The programs of the person's student's current enrollments: in the terms running
            /// today, or in the academic year SuperTermID when one is given.
            /// </summary>
            public static List<Program> GetCurrentEnrollmentsForPersonsStudent(Guid PersonID, Guid? SuperTermID = null)
            {
                // The ID query is built on ctx so that it can be joined into the program query
                // below as one SQL statement.
                using (PlatformDataContext ctx = Enrollment.NewDataContext)
                {
                    // With an academic year given, the same fixed flags as the date variant are
                    // used, so students who left mid-term are left out.
                    var enrollments = SuperTermID.HasValue
                        ? CreateSuperTermAndTermLogicForEnrollments(ctx, "By Academic Year", null, SuperTermID, null, null, null, null, null, null,
                            true, true, true, false, false, true, true, true, false, false)
                        : CreateEnrollmentLogicForToday(ctx);
                    // Distinct runs in SQL on program rows. The Program wrappers are made after
                    // ToList, because their constructor cannot be translated into SQL.
                    return (from e in ctx.tw_Enrollments
                            where enrollments.Contains(e.EnrollmentID) && e.tw_Admission.tw_Student.PersonID == PersonID
                            select e.tw_TermJoinProgram.tw_Program).Distinct().ToList().Select(p => new Program(p)).ToList();
                }
            }

            /// <summary>
            /// Unpacks the shape into the full parameter list, keeping the caller's
            /// IgnoreAttrition.
            /// </summary>
            public static IQueryable<Guid> CreateSuperTermAndTermLogicForEnrollments(
               System.Data.Linq.DataContext Context, EnrollmentQueryParameterShape enr_shape, bool IgnoreAttrition)
            {
                    return CreateSuperTermAndTermLogicForEnrollments(Context, enr_shape.ChooseTermType,
                            enr_shape.TermID, enr_shape.SuperTermID,
                            enr_shape.RunOnDate, enr_shape.ChooseProgramType,
                            enr_shape.ProgramID, enr_shape.ProgramGroupID,
                            enr_shape.StartProgramID, enr_shape.EndProgramID,
                            enr_shape.StudentswhoCompletedAcademicYearandContinuedOn, enr_shape.StudentswhoGraduatedatendofTermOrAcademicYear,
                            enr_shape.StudentleftafterCompletingAcademicSchoolYearDidntGraduate, enr_shape.Inmiddleofaterm,
                            enr_shape.Attheendofatermbutnotinnextterminacademic, enr_shape.StudentswhoCompletedTermandContinuedOn,
                            enr_shape.StudentswhoGraduatedatendofTerm, enr_shape.StudentleftaftercompletingTermDidntGraduate,
                            enr_shape.InmiddleoftheTerm, IgnoreAttrition);
            } //CreateSuperTermAndTermLogicForEnrollments

            #endregion Queries

            #region Enroll Lead

            /// <summary>
            /// Enrolls a lead's admission into the pairing of TermID and ProgramID. A lead with no
            /// admission throws. A missing pairing returns a validation message naming the term and
            /// program instead of throwing.
            /// </summary>
            public static ValidationResultCollection EnrollLead(Guid LeadID, Guid TermID, Guid ProgramID, string EnrollmentDate)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                Lead l = Lead.App.Get(LeadID);
                if (!l.AdmissionID.HasValue)
                    throw new Exception("The Lead is not tied to an Admission and cannot be used for Enrollment.");

                //check if this lead can be enrolled in the term and program sent
                TermJoinProgram tjp = TermJoinProgram.App.Get(TermID, ProgramID);
                if (tjp == null)
                {
                    Term t = Term.App.Get(TermID);
                    Program p = Program.App.Get(ProgramID);
                    vrc.AddResult("TermID", string.Format("I was able to admit the inquiry, but was unable to enroll:  The term and program are not tied together so I cannot enroll.  Term is {0} and Program is {1}", t.Title, p.Title));
                    return vrc;
                }

                if (tjp != null)
                {
                    // If the admission already has an enrollment in this pairing, success is
                    // returned and nothing new is saved.
                    var ens = GetByAdmissionID(l.AdmissionID.Value).PagedData;
                    if (ens != null && ens.Count() > 0)
                    {
                        Enrollment.Full ef =
                            ens.Where(x => x.TermJoinProgramID == tjp.TermJoinProgramID).FirstOrDefault();

                        if (ef != null) //in case they click through twice
                        {
                            return vrc;
                        }
                    }

                    // The date defaults to the client's now and is overwritten below when
                    // EnrollmentDate is non-empty.
                    Enrollment e = NewWithAdmissionID(l.AdmissionID.Value);
                    e.EnrollmentDate = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                    e.TermJoinProgramID = tjp.TermJoinProgramID;
                    e.LeadID = l.LeadID;

                    //if an enrollment date is sent, use that instead:
                    if(!string.IsNullOrEmpty(EnrollmentDate))
                        e.EnrollmentDate = EnrollmentDate;

                    //pull the picture for this inquiry
                    Picture.Full logo = Picture.App.GetByParentID(l.LeadID).FirstOrDefault();
                    if (vrc.WasSuccessful && logo != null)
                    {
                        // A lead without a StudentID is looked up with Guid.Empty.
                        Person.Full student = Person.App.GetByStudentID(l.StudentID.GetValueOrDefault()).FirstOrDefault();

                        //if inquiry was a reenrollment, remove their current pictures for that person:
                        if (student != null && l.IsReenrollment)
                        {
                            // For a re-enrollment the person's existing pictures are removed
                            // first, so the check below finds none and the lead's picture replaces
                            // them.
                            vrc += Picture.App.RemovePicturesFor(student.PersonID, true);
                        }

                        if (student != null)
                        {
                            // The lead's picture is copied only when the person has no picture, so
                            // an existing photo is kept for enrollments that are not
                            // re-enrollments.
                            var pic = Picture.App.GetByParentID(student.PersonID).PagedData.FirstOrDefault();
                            if (pic == null)
                            {
                                Picture p = Picture.App.New();
                                p.ParentID = student.PersonID;
                                p.ParentSystemClassID = student.GetSystemClassId();
                                p.ImageData = logo.ImageData;
                                vrc += Picture.App.Update(p);
                            }
                        }
                    }

                    // vrc collects the picture results through +=. The enrollment is saved only if
                    // every earlier step succeeded.
                    if (vrc.WasSuccessful)
                        vrc += App.Update(e);
                }

                return vrc;
            } //EnrollLead

            #endregion Enroll Lead

            #region Other Methods

            /// <summary>
            /// Takes the student's latest admission, then that admission's enrollment with the
            /// greatest EnrollmentDate. Returns null when there is no admission or no enrollment.
            /// EnrollmentDate is a string, so the ordering is by its text.
            /// </summary>
            public static Full GetLatest(Guid StudentID)
            {
                Admission.Full f = Admission.App.GetLatest(StudentID);
                if (f == null) return null;

                var st = App.GetByAdmissionID(f.AdmissionID);
                if (st == null || st.Count == 0) return null;

                return st.OrderByDescending(x => x.EnrollmentDate).FirstOrDefault();

            } //GetLatest

            /// <summary>
            /// Builds metadata for a document attached to an enrollment by walking enrollment,
            /// admission, student and person, and storing each ID as a string. A missing ParentID
            /// throws. An unknown enrollment gives an empty dictionary.
            /// </summary>
            public static Dictionary<string, string> GetDocumentMetaData(ParameterDictionary p)
            {
                var result = new Dictionary<string, string>();
                Guid? ParentID = p.GetValueOr<Guid?>("ParentID", null);

                if (!ParentID.HasValue)
                    throw new Exception("A ParentID is required to upload to an Enrollment!");

                Enrollment.Full enrollment = Enrollment.App.GetFull(ParentID.Value);

                if (enrollment != null)
                {
                    result["EnrollmentID"] = enrollment.EnrollmentID.ToString();
                    result["AdmissionID"] = enrollment.AdmissionID.ToString();
                    Admission admission = Admission.App.Get(enrollment.AdmissionID);
                    result["StudentID"] = admission.StudentID.ToString();
                    Student student = Student.App.Get(admission.StudentID);
                    result["PersonID"] = student.PersonID.ToString();
                }

                return result;
            }

            #endregion Other Methods
        }

        #endregion Application Logic Class
    }
}
