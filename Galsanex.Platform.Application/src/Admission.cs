using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    [ NotesTrait ]
    [ DocumentsTrait(typeof(Admission.App), "GetDocumentMetaData") ]
    [ GenerateOrder("AdmissionID", "StudentID", "StudentTitle", "AdmittedProgramID", "AdmittedDate", "AdmittedTermID", "MatriculationStatusID", "ClassOfID", "GraduationDate", "IncludeInRankings", "TranscriptNotes") ]
    [ Admission.CascadingDelete ]
    public partial class Admission : GalsanexPlatformObject<Admission, tw_Admission>, IFilterable
    {
        public static Admission Get(System.Guid AdmissionID) { return App.Get(AdmissionID); }
        /// <summary>
        /// The key is a fresh Guid assigned on creation. It is hidden and disabled, so editors
        /// never set it by hand.
        /// </summary>
        [ PrimaryKey ]
        [ NewValue(NewValue.SpecialValue.NewGuid) ]
        [ IsRequired ]
        [ NiceName("Admission") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ Galsanex.Common.Admin.Views.Hidden ]
        [ Disabled ]
        public Guid AdmissionID { get; set; }

        /// <summary>
        /// Student is the one link marked required with a non-nullable Guid, so every admission
        /// belongs to exactly one student.
        /// </summary>
        [ PicklistField(PicklistName=typeof(Student.StudentPickList), Mode=PicklistMode.Required, EmptyText="Enter a student's name or select from list", Tooltip="List of Inquiry Methods") ]
        [ ForeignKey(typeof(Student), null, "StudentTitle", "Student") ]
        [ IsRequired ]
        [ NiceName("Student") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid StudentID { get; set; }

        [ PicklistField(PicklistName=typeof(Inquiry.InquiryPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(Inquiry), "InquiryType", "InquiryTitle", "Inquiry") ]
        [ NiceName("Inquiry") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? InquiryID { get; set; }

        [ PicklistField(PicklistName=typeof(Program.ProgramPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(Program), "Title", "AdmittedProgramTitle", "Admitted Program") ]
        [ NiceName("Admitted Program") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? AdmittedProgramID { get; set; }

        /// <summary>
        /// The date is held as a string, with date-only display. It is required, while
        /// GraduationDate below is optional.
        /// </summary>
        [ DatetimeDisplay(Display=DatetimeDisplayEnum.Date) ]
        [ ManagedDate ]
        [ Searchable ]
        [ NiceName("Admitted Date") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ IsRequired ]
        public string AdmittedDate { get; set; }

        /// <summary>
        /// The property is a nullable Guid but is marked required, so a null value is left to the
        /// required-field check to reject.
        /// </summary>
        [ PicklistField(PicklistName=typeof(Term.TermPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(Term), "Title", "AdmittedTermTitle", "Admitted Term") ]
        [ IsRequired ]
        [ NiceName("Admitted Term") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? AdmittedTermID { get; set; }

        /// <summary>
        /// IGNORE means no default value is set when a new record is created.
        /// </summary>
        [ PicklistField(PicklistName=typeof(CreditType.CreditTypePickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(CreditType), "Title", "DefaultCreditTypeTitle", "Default Credit Type") ]
        [ NewValue(NewValue.SpecialValue.IGNORE) ]
        [ NiceName("Default Credit Type") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? DefaultCreditTypeID { get; set; }

        /// <summary>
        /// ClassOfID is a non-nullable Guid and is required, so every admission names a graduating
        /// class.
        /// </summary>
        [ PicklistField(PicklistName=typeof(ClassOf.ClassOfPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of") ]
        [ IsRequired ]
        [ NiceName("Class Of") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid ClassOfID { get; set; }

        [ DatetimeDisplay(Display=DatetimeDisplayEnum.Date) ]
        [ ManagedDate ]
        [ Searchable ]
        [ NiceName("Graduation Date") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public string GraduationDate { get; set; }

        /// <summary>
        /// Notes start as an empty string, not null, and are capped at 1000 characters.
        /// </summary>
        [ Searchable ]
        [ IsTextArea ]
        [ StringLength(1000) ]
        [ NewValue("") ]
        [ NiceName("Transcript Notes") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public string TranscriptNotes { get; set; }

        /// <summary>
        /// New admissions start outside the rankings until this is turned on.
        /// </summary>
        [ BoolDisplay("Yes", "No", "unknown") ]
        [ NewValue(false) ]
        [ NiceName("Include In Rankings") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public bool IncludeInRankings { get; set; }

        [ PicklistField(PicklistName=typeof(SchoolDistrict.SchoolDistrictPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(SchoolDistrict), "Title", "SchoolDistrictTitle", "School District") ]
        [ NiceName("School District") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? SchoolDistrictID { get; set; }

        /// <summary>
        /// Null means no GPA has been recorded. CumulativeGPALastUpdated holds the time of the last
        /// change.
        /// </summary>
        [ NiceName("CumulativeGPA") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public decimal? CumulativeGPA { get; set; }

        [ ManagedDateTime ]
        [ NiceName("CumulativeGPA Last Updated") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public DateTime? CumulativeGPALastUpdated { get; set; }

        /// <summary>
        /// Null means no rank has been recorded. ClassRankLastUpdated holds the time of the last
        /// change.
        /// </summary>
        [ NiceName("Class Rank") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public int? ClassRank { get; set; }

        [ NiceName("Class Rank Last Updated") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public DateTime? ClassRankLastUpdated { get; set; }

        /// <summary>
        /// Capped at 100 characters and starts as an empty string.
        /// </summary>
        [ Searchable ]
        [ StringLength(100) ]
        [ NewValue("") ]
        [ NiceName("Program Title Override") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public string ProgramTitleOverride { get; set; }

        /// <summary>
        /// Set to the current date when the record is created, and disabled for editing.
        /// </summary>
        [ DatetimeDisplay(Display=DatetimeDisplayEnum.Date) ]
        [ NewValue(NewValue.SpecialValue.NewDate) ]
        [ IsRequired ]
        [ NiceName("Created") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ Disabled ]
        public DateTime Created { get; set; }

        [ NiceName("Created By") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ Disabled ]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts at the creation date, and is disabled for editing.
        /// </summary>
        [ DatetimeDisplay(Display=DatetimeDisplayEnum.Date) ]
        [ NewValue(NewValue.SpecialValue.NewDate) ]
        [ IsRequired ]
        [ NiceName("Modified") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ Disabled ]
        public DateTime Modified { get; set; }

        [ NiceName("Modified By") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        [ Disabled ]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Capped at 1000 characters and starts as an empty string.
        /// </summary>
        [ Searchable ]
        [ StringLength(1000) ]
        [ NewValue("") ]
        [ NiceName("Core Requirement Note") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public string CoreRequirementNote { get; set; }

        [ PicklistField(PicklistName=typeof(DiplomaType.DiplomaTypePickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(DiplomaType), "Title", "DiplomaTypeTitle", "Diploma Type") ]
        [ NewValue(NewValue.SpecialValue.IGNORE) ]
        [ NiceName("Diploma Type") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? DiplomaTypeID { get; set; }

        [ PicklistField(PicklistName=typeof(GraduationProgramOfStudy.GraduationProgramOfStudyPickList), Mode=PicklistMode.Required) ]
        [ ForeignKey(typeof(GraduationProgramOfStudy), "Title", "GraduationProgramOfStudyTitle", "Graduation Program Of Study") ]
        [ NewValue(NewValue.SpecialValue.IGNORE) ]
        [ NiceName("Graduation Program Of Study/Academic Major") ]
        [ Sortable ]
        [ DataField ]
        [ DoNotEncode ]
        public Guid? GraduationProgramOfStudyID { get; set; }
        
        /// <summary>
        /// The second constructor wraps an existing tw_Admission row instead of starting an empty
        /// object.
        /// </summary>
        public Admission() : base() {}
        public Admission(tw_Admission obj) : base(obj) {}
    

        public override DataContext GetDataContext() {
            PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
            // CommandTimeout is in seconds, so 36000 lets one command run for up to 10 hours
            // (36000 / 3600). Every context from this method gets that limit, including the ones
            // NewDataContext hands out for filter counts.
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        
        protected static PlatformDataContext NewDataContext {
            get {
                // A throwaway Admission is built only to reach the instance GetDataContext, so the
                // static helpers get the same connection string and timeout. The caller owns the
                // returned context and must dispose it.
                return (new Admission()).GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// AdmissionView is the editor opened for this record.
        /// </summary>
        public override Type GetEditorViewType() {
            return typeof(AdmissionView);
        }

        // GetTheFilterCount()
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID) {
            var modifier = new QueryModifier();
            // The one argument may be either a saved filter ID or a filter condition ID. Both go
            // into FilterID unchanged.
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (PlatformDataContext ctx = NewDataContext) {
            // The base search query comes first, then the modifier's saved filter is applied to it
            // on the same context.
            var query = App.search_query(ctx, modifier);
                // Count() runs the query here, before the using block disposes the context. A
                // deferred query returned from this block could not be enumerated afterwards.
                return query.Apply(ctx, modifier).Count();
            }
        }        
        
    public override int GetSystemClassId() {
      return 1400;
    }

    /// <summary>
    /// Security checks for this class use the name "Admission".
    /// </summary>
    public override string SecurableName
    {
      get
      {
        return "Admission";
      }
    }


    public partial class App : GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>
    {
        /// <summary>
        /// The student's latest admission (the one admitted last), or null when the student has none.
        /// </summary>
        public static Admission.Full GetLatest(Guid StudentID)
        {
            return GetByStudentID(StudentID).OrderByDescending(x => x.AdmittedDate.ToDateTimeNullable()).FirstOrDefault();
        }
        /// <summary>
        /// The admissions with an enrollment in the term (GetByTerm), or in the term for the program.
        /// </summary>
        public static List<Admission.Full> GetByTerm(Guid TermID) { return GetByTermAndProgram(TermID, null); }
        public static List<Admission.Full> GetByTermAndProgram(Guid TermID, Guid? ProgramID)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                var termJoinPrograms = ctx.tw_TermJoinPrograms.Where(t => t.TermID == TermID && (ProgramID == null || t.ProgramID == ProgramID)).Select(t => t.TermJoinProgramID);
                var admissionIDs = ctx.tw_Enrollments.Where(e => termJoinPrograms.Contains(e.TermJoinProgramID)).Select(e => e.AdmissionID).Inline();
                return search_query(ctx, null).Where(a => admissionIDs.Contains(a.AdmissionID)).ToList();
            }
        }
      
        
        /* Get an instance of Admission by the forign key idenifier for ClassOf.
         */         
        public static PagedResult<Admission.Full> GetByClassOfID(Guid ClassOfID, QueryModifier modifier = null) {
            // A null modifier becomes an empty one. A modifier passed in is changed by this call,
            // not copied, so the column filter below stays on the caller's object.
            modifier = (modifier != null) ? modifier : new QueryModifier();
            // The filter carries the type's full name and the value as text. For a Guid the name
            // is "System.Guid", and ToString() gives the 36-character hyphenated form, so this
            // matches rows whose ClassOfID equals that value.
            modifier.AddColumnFilter(new ColumnFilter("ClassOfID", ClassOfID.GetType().FullName, ClassOfID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for ClassOf
        public static Admission NewWithClassOfID(Guid ClassOfID) {
            // Only ClassOfID is passed in. Every other field is left to New and its defaults.
            Admission obj = New(new ParameterDictionary().AddTo("ClassOfID",ClassOfID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for DiplomaType.
         */         
        public static PagedResult<Admission.Full> GetByDiplomaTypeID(Guid DiplomaTypeID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("DiplomaTypeID", DiplomaTypeID.GetType().FullName, DiplomaTypeID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for DiplomaType
        public static Admission NewWithDiplomaTypeID(Guid DiplomaTypeID) {
            Admission obj = New(new ParameterDictionary().AddTo("DiplomaTypeID",DiplomaTypeID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for GraduationProgramOfStudy.
         */         
        public static PagedResult<Admission.Full> GetByGraduationProgramOfStudyID(Guid GraduationProgramOfStudyID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("GraduationProgramOfStudyID", GraduationProgramOfStudyID.GetType().FullName, GraduationProgramOfStudyID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for GraduationProgramOfStudy
        public static Admission NewWithGraduationProgramOfStudyID(Guid GraduationProgramOfStudyID) {
            Admission obj = New(new ParameterDictionary().AddTo("GraduationProgramOfStudyID",GraduationProgramOfStudyID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for SchoolDistrict.
         */         
        public static PagedResult<Admission.Full> GetBySchoolDistrictID(Guid SchoolDistrictID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("SchoolDistrictID", SchoolDistrictID.GetType().FullName, SchoolDistrictID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for SchoolDistrict
        public static Admission NewWithSchoolDistrictID(Guid SchoolDistrictID) {
            Admission obj = New(new ParameterDictionary().AddTo("SchoolDistrictID",SchoolDistrictID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for Student.
         */         
        public static PagedResult<Admission.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("StudentID", StudentID.GetType().FullName, StudentID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for Student
        public static Admission NewWithStudentID(Guid StudentID) {
            Admission obj = New(new ParameterDictionary().AddTo("StudentID",StudentID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for Program.
         */         
        public static PagedResult<Admission.Full> GetByAdmittedProgramID(Guid AdmittedProgramID, QueryModifier modifier = null) {
            // AdmittedProgramID is nullable on the record, so admissions with no admitted program
            // never match this filter.
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("AdmittedProgramID", AdmittedProgramID.GetType().FullName, AdmittedProgramID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for Program
        public static Admission NewWithAdmittedProgramID(Guid AdmittedProgramID) {
            Admission obj = New(new ParameterDictionary().AddTo("AdmittedProgramID",AdmittedProgramID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for CreditType.
         */         
        public static PagedResult<Admission.Full> GetByDefaultCreditTypeID(Guid DefaultCreditTypeID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("DefaultCreditTypeID", DefaultCreditTypeID.GetType().FullName, DefaultCreditTypeID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for CreditType
        public static Admission NewWithDefaultCreditTypeID(Guid DefaultCreditTypeID) {
            Admission obj = New(new ParameterDictionary().AddTo("DefaultCreditTypeID",DefaultCreditTypeID));
            return obj;
        }
        
        /* Get an instance of Admission by the forign key idenifier for Term.
         */         
        public static PagedResult<Admission.Full> GetByAdmittedTermID(Guid AdmittedTermID, QueryModifier modifier = null) {
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("AdmittedTermID", AdmittedTermID.GetType().FullName, AdmittedTermID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for Term
        public static Admission NewWithAdmittedTermID(Guid AdmittedTermID) {
            Admission obj = New(new ParameterDictionary().AddTo("AdmittedTermID",AdmittedTermID));
            return obj;
        }
        
        
        
        /* Get an instance of Admission by the forign key idenifier for Inquiry.
         */         
        public static PagedResult<Admission.Full> GetByInquiryID(Guid InquiryID, QueryModifier modifier = null) {
            // InquiryID is nullable on the record but the argument is a plain Guid. This lookup
            // only finds admissions linked to an inquiry and can never select rows with no
            // inquiry.
            modifier = (modifier != null) ? modifier : new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("InquiryID", InquiryID.GetType().FullName, InquiryID.ToString()));
            return Search(modifier);
        }
 
        // Return a new Admission with a new by the foreign table indentifier for Inquiry
        public static Admission NewWithInquiryID(Guid InquiryID) {
            Admission obj = New(new ParameterDictionary().AddTo("InquiryID",InquiryID));
            return obj;
        }

        /// <summary>
        /// The student's admission history for the consolidated log form: one row per begin or
        /// leave date of any admission log, newest first, and in each row one item per
        /// admission (in the order they began). The admission whose log begins or ends on that
        /// date shows the status in its item; the others are placeholders, coloured while that
        /// admission is open on the date. Green marks an admission, red a withdrawal and blue a
        /// graduation. Log dates are yyyy-MM-dd text, so they compare as text.
        /// </summary>
        public static ConsolidatedShape GetConsolidatedForStudent(Guid StudentID)
        {
            var admissions = GetByStudentID(StudentID).PagedData;
            var logs = admissions.SelectMany(a => AdmissionLog.App.GetListForUI(a.AdmissionID)).ToList();
            var ordered = admissions.OrderBy(a => logs.Where(l => l.AdmissionID == a.AdmissionID).Select(l => l.BeginDate).DefaultIfEmpty("").Min()).ToList();
            var statuses = MatriculationStatus.App.Search().PagedData.ToDictionary(s => s.MatriculationStatusID);

            var events = logs.Select(l => new { Log = l, On = l.BeginDate, Left = false })
                .Concat(logs.Where(l => !string.IsNullOrEmpty(l.LeftDate)).Select(l => new { Log = l, On = l.LeftDate, Left = true }))
                .OrderByDescending(x => x.On).ToList();

            var shape = new ConsolidatedShape { StudentID = StudentID, Rows = new List<ConsolidatedShapeRow>() };
            foreach (var ev in events)
            {
                MatriculationStatus.Full status = null;
                Guid? statusID = ev.Left ? ev.Log.LeftStatusID : ev.Log.MatriculationStatusID;
                if (statusID.HasValue) statuses.TryGetValue(statusID.Value, out status);
                bool graduated = ev.Left && status != null && status.Graduated;
                bool withdrawn = ev.Left && !graduated;
                string color = graduated ? "blue" : (withdrawn ? "red" : "green");

                var row = new ConsolidatedShapeRow { OccurredOn = ev.On, BarColor = color, Items = new List<ConsolidatedShapeItem>() };
                foreach (var a in ordered)
                {
                    if (a.AdmissionID == ev.Log.AdmissionID)
                    {
                        row.Items.Add(new ConsolidatedShapeItem
                        {
                            AdmissionID = a.AdmissionID,
                            AdmissionLogID = ev.Log.AdmissionLogID,
                            Color = color,
                            Title = ev.Left ? ev.Log.LeftStatusTitle : ev.Log.MatriculationStatusTitle,
                            TermTitle = a.AdmittedTermTitle,
                            ProgramTitle = a.AdmittedProgramTitle,
                            IsWithdrawn = withdrawn,
                            IsGraduated = graduated
                        });
                    }
                    else
                    {
                        bool open = logs.Any(l => l.AdmissionID == a.AdmissionID && string.Compare(l.BeginDate, ev.On) <= 0
                                                  && (string.IsNullOrEmpty(l.LeftDate) || string.Compare(l.LeftDate, ev.On) >= 0));
                        row.Items.Add(new ConsolidatedShapeItem { Placeholder = true, AdmissionID = a.AdmissionID, Color = open ? "green" : "transparent" });
                    }
                }
                shape.Rows.Add(row);
            }
            return shape;
        }

        /// <summary>
        /// Makes the admission's student an alumnus, as Alumnus.App.CreateFor does for each
        /// student of a term: a student who already is one is left as is (Created 0);
        /// otherwise a record with the default alumnus role, or the one given, is saved
        /// (Created 1). The graduation date is kept only on the graduation choice. A failed
        /// save throws, so the caller's status change does not run.
        /// </summary>
        public static void MakeAlumnus(Guid? ApplicationRoleTypeID, Guid AdmissionID, out int Created, string Choice, string GraduationDate)
        {
            Created = 0;
            var admission = Get(AdmissionID);
            if (admission == null) throw new ValidationException("The admission could not be found.");

            var alums = Alumnus.App.GetByStudentID(admission.StudentID, null);
            if (alums != null && alums.Count > 0) return;

            var student = Student.App.Get(admission.StudentID);
            var alumnus = Alumnus.App.NewWithAppRole(null);
            alumnus.StudentID = admission.StudentID;
            alumnus.PersonID = student.PersonID;
            if (ApplicationRoleTypeID.HasValue) alumnus.ApplicationRoleTypeID = ApplicationRoleTypeID.Value;
            if (Choice == "Select a Graduation Date") alumnus.GraduationDate = GraduationDate;

            var result = Alumnus.App.Update(alumnus);
            if (!result.WasSuccessful) throw new ValidationException(result.Message);
            Created = 1;
        }

        /// <summary>
        /// The rows of the matriculation status change tool: the still open admissions enrolled
        /// in the term's program, by student, each with its AdmissionID and StudentTitle. Empty
        /// until both a term and a program are chosen.
        /// </summary>
        public static List<Admission.Full> GetForMatriculationStatusChangeTool(Guid? TermID, Guid? ProgramID)
        {
            if (!TermID.HasValue || !ProgramID.HasValue) return new List<Admission.Full>();
            var tjp = TermJoinProgram.App.Get(TermID.Value, ProgramID.Value);
            if (tjp == null) return new List<Admission.Full>();
            var admissionIDs = Enrollment.App.GetByTermJoinProgramID(tjp.TermJoinProgramID).PagedData.Select(e => e.AdmissionID).Distinct().ToList();
            return admissionIDs.Select(id => GetFull(id))
                .Where(a => a != null && AdmissionLog.App.IsLogOpen(AdmissionLog.App.GetLatest(a.AdmissionID)))
                .OrderBy(a => a.StudentTitle).ToList();
        }

        /// <summary>
        /// The rows of Update Matriculation Status Based On Latest Enrollment: the admissions whose
        /// status is MatriculationStatusID and whose latest enrollment is in the academic year (and
        /// the program, when one is chosen), by student. Empty until a status and a year are chosen.
        /// </summary>
        public static List<Admission.Full> GetForStatusChange(Guid? SuperTermID, Guid? ProgramID, Guid? MatriculationStatusID)
        {
            if (!SuperTermID.HasValue || !MatriculationStatusID.HasValue) return new List<Admission.Full>();
            List<Guid> admissionIDs;
            using (var ctx = NewDataContext)
            {
                admissionIDs = ctx.tw_Enrollments.Where(e => e.tw_TermJoinProgram.tw_Term.SuperTermID == SuperTermID)
                    .Select(e => e.AdmissionID).Distinct().ToList();
            }
            var result = new List<Admission.Full>();
            foreach (var id in admissionIDs)
            {
                var latest = Enrollment.App.GetByAdmissionID(id).PagedData.OrderByDescending(e => e.EnrollmentDate).First();
                var log = AdmissionLog.App.GetLatest(id);
                if (latest.SuperTermID == SuperTermID && (!ProgramID.HasValue || ProgramID == Guid.Empty || latest.ProgramID == ProgramID)
                    && log != null && log.MatriculationStatusID == MatriculationStatusID)
                {
                    var admission = GetFull(id);
                    // The list's program column is the last enrolled program.
                    admission.AdmittedProgramTitle = latest.ProgramTitle;
                    result.Add(admission);
                }
            }
            return result.OrderBy(a => a.StudentTitle).ToList();
        }

        /// <summary>
        /// The matriculation status change tool's action for the admissions checked in its list
        /// (drawn from TermID and ProgramID): each open log is changed as ChangeOpenToStatus
        /// does for the choice, a graduation taking the graduated status and an attrition
        /// LeftMatriculationStatusID. With CreateAlumni each student is first made an alumnus.
        /// All run in one transaction; the first failure stops and undoes the run.
        /// </summary>
        public static ValidationResultCollection BulkChangeMatriculation(List<Guid> AdmissionIDs, Guid TermID, Guid ProgramID, string ChangeChoice, string GraduationDate,
            Guid? LeftMatriculationStatusID, string LeftDate, string LeftReason, string AttritionStatus, bool CreateAlumni, Guid? ApplicationRoleTypeID)
        {
            var result = ValidationResultCollection.Success;
            bool graduation = ChangeChoice == "Select a Graduation Date";
            Guid? statusID = graduation ? MatriculationStatus.App.GetOrCreateGraduated().MatriculationStatusID : LeftMatriculationStatusID;
            int changed = 0, alumni = 0;
            using (var scope = TransactionHelper.NewReadCommitted())
            {
                foreach (var id in AdmissionIDs)
                {
                    if (CreateAlumni)
                    {
                        int made;
                        MakeAlumnus(ApplicationRoleTypeID, id, out made, ChangeChoice, GraduationDate);
                        alumni += made;
                    }
                    result += ChangeOpenToStatus(id, statusID, ChangeChoice, GraduationDate, LeftDate, LeftReason, AttritionStatus, null);
                    if (!result.WasSuccessful) break;
                    changed++;
                }
                if (result.WasSuccessful)
                {
                    result.Message = string.Format("{0} admissions were changed and {1} alumni records were created.", changed, alumni);
                    scope.Complete();
                }
            }
            return result;
        }

        /// <summary>
        /// Merges the admission MergeAdmissionID into AdmissionID: its enrollments move over,
        /// and so do its logs unless DontKeepLogs (then they are deleted with it). The merged
        /// admission is deleted last. When logs are moved, the kept admission's logs must still
        /// be in order, or nothing is changed.
        /// </summary>
        public static ValidationResultCollection Merge(Guid AdmissionID, Guid MergeAdmissionID, bool DontKeepLogs)
        {
            var result = ValidationResultCollection.Success;
            using (var scope = TransactionHelper.NewReadCommitted())
            {
                using (var ctx = NewDataContext)
                {
                    foreach (var e in ctx.tw_Enrollments.Where(x => x.AdmissionID == MergeAdmissionID))
                        e.AdmissionID = AdmissionID;
                    if (!DontKeepLogs)
                        foreach (var l in ctx.tw_AdmissionLogs.Where(x => x.AdmissionID == MergeAdmissionID))
                            l.AdmissionID = AdmissionID;
                    ctx.SubmitChanges();
                }

                if (!DontKeepLogs) result += AdmissionLog.App.ValidateLogsAreInOrder(AdmissionLog.App.GetListForUI(AdmissionID));
                if (result.WasSuccessful) result += Delete(MergeAdmissionID, true);
                if (result.WasSuccessful) scope.Complete();
            }
            return result;
        }

        /// <summary>
        /// The student's admissions with at least one log, each with its logs (newest first) and
        /// its latest log. Log dates are yyyy-MM-dd text, so they compare as text.
        /// </summary>
        static List<Full> GetWithLogs(Guid StudentID)
        {
            var admissions = GetByStudentID(StudentID).PagedData ?? new List<Full>();
            foreach (var a in admissions)
            {
                a.Logs = AdmissionLog.App.GetListForUI(a.AdmissionID);
                a.LatestAdmissionLog = a.Logs.FirstOrDefault();
            }
            return admissions.Where(a => a.LatestAdmissionLog != null).ToList();
        }

        static bool HasBegun(Full a, string today) { return a.Logs.Any(l => string.Compare(l.BeginDate, today) <= 0); }

        static bool IsOpenOn(Full a, string today)
        {
            return a.Logs.Any(l => string.Compare(l.BeginDate, today) <= 0 && (string.IsNullOrEmpty(l.LeftDate) || string.Compare(l.LeftDate, today) > 0));
        }

        /// <summary>
        /// The student's admissions open today: a log began on or before today and has not left yet.
        /// </summary>
        public static List<Full> GetCurrentlyOpenFor(Guid StudentID)
        {
            var today = ClientSettingsHelper.ClientNow().ToProperString();
            return GetWithLogs(StudentID).Where(a => IsOpenOn(a, today)).ToList();
        }

        /// <summary>
        /// The student's admissions that began in the past and are closed today.
        /// </summary>
        public static List<Full> GetPastClosed(Guid StudentID)
        {
            var today = ClientSettingsHelper.ClientNow().ToProperString();
            return GetWithLogs(StudentID).Where(a => HasBegun(a, today) && !IsOpenOn(a, today)).ToList();
        }

        /// <summary>
        /// The student's admission that begins soonest after today, or null when none is waiting.
        /// </summary>
        public static Full GetFirstFutureAdmission(Guid StudentID)
        {
            var today = ClientSettingsHelper.ClientNow().ToProperString();
            return GetWithLogs(StudentID).Where(a => !HasBegun(a, today)).OrderBy(a => a.Logs.Min(l => l.BeginDate)).FirstOrDefault();
        }
    }

    }
}
