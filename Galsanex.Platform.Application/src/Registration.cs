/*
 * Defines the stored registration record: the course, the enrollment that registers for it, the
 * credit type and the share of credit earned, plus flags for transcripts, reports and GPAs and
 * audit fields. Attributes on each property set the key, defaults for new records, required
 * checks, pick lists, labels and display. The CascadingDelete attribute ties deletion to the guard
 * in Registration.CascadingDelete. The class also counts filter matches for IFilterable and
 * reports its system class ID and securable name.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    [NotesTrait]
    [GenerateOrder(new string[] { "RegistrationID", "CourseID", "EnrollmentID", "CreditTypeID", "PercentageOfCredit", "OnTranscript", "InGPA", "IsHonors" })]
    [Registration.CascadingDelete]
    public partial class Registration : GalsanexPlatformObject<Registration, Data.tw_Registration>, IFilterable, ITitleExpression<Data.tw_Registration>
    {
        // Primary key, given a new Guid for each new record. Hidden and Disabled keep it out of
        // editing.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Registration")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid RegistrationID { get; set; }

        // Chosen through the course finder pick list. ForeignKey maps the course's Title to
        // CourseTitle on Full.
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [IsRequired]
        [NiceName("Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid CourseID { get; set; }

        // Labelled Registrant. Candidates come from StudentsCanRegisterForPickList, and
        // EnrollmentTitle on Full holds the display text.
        [PicklistField(PicklistName = typeof(StudentsCanRegisterForPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Enrollment), null, "EnrollmentTitle", "Enrollment")]
        [IsRequired]
        [NiceName("Registrant")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid EnrollmentID { get; set; }

        // New records take the credit type's default through the foreign key. NewFull also sets it
        // from CreditType.App.GetDefault.
        [NewValue(NewValue.SpecialValue.GetDefaultFromForeignKey)]
        [PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(CreditType), "Title", "CreditTypeTitle", "CreditType")]
        [IsRequired]
        [NiceName("Credit Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid CreditTypeID { get; set; }

        // Required yet nullable. NewFull sets it to 100.
        [IsRequired]
        [NiceName("Percentage Of Credit Earned", "This field will only affect a student's earned credits (not the attempted credits) for a course. <strong>Attempted Credits</strong> (also known as course credits or possible credits) are the total number of possible credits that may be earned in a course (these are assigned when a course is created). The percentage you enter here in the 'Percentage of Credit Earned' field will affect a student's <strong>Earned Credits</strong>. The student's earned credits for the course will be a percent (entered in this field) of the attempted credits; by default students earn 100% of the attempted credits if they receive a passing grade for the course, but you may change this. For example, suppose the course is assigned 4 possible credits. If you enter 50% in this field, then the attempted credits will be 4 credits but the earned credits will be reduced to 2 credits. If you leave 100% in the field, then the attempted credits and the earned credits will both be 4 credits. If you are curious about how this affects transcripts, JalmeVo offers several transcript reports and you may choose to hide the attempted credits column on many of these transcript reports. Attempted credits do not affect GPAs, only earned credits affect GPAs.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? PercentageOfCredit { get; set; }

        // Defaults to false on new records, but NewFull copies the course's OnTranscript instead.
        [NiceName("Show on Transcript")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool OnTranscript { get; set; }

        // Defaults to false, but NewFull copies the course's InGPA.
        [NiceName("Count Toward GPA", "NOTE: This option works ONLY if the 'Earn Credit' option in the 'Credit Type' is enabled. This is ignored if 'Earn Credit' is disabled.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool InGPA { get; set; }

        // Defaults to false, but NewFull copies the course's IsHonors. It is separate from
        // IsWeighted.
        [NiceName("Honors", "Courses for this Student will show up as honors on transcripts. Note that this option does not turn on Weighted Assessment Values. For that please use 'Is Weighted'")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsHonors { get; set; }

        // Set to the current time on new records and shown as a short date and time. It is
        // disabled for editing.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Created { get; set; }

        // Optional and disabled for editing.
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        // Set to the current time on new records, like Created.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        // Defaults to true on new records, but NewFull copies the course's value.
        [IsRequired]
        [NiceName("In College Admission GPA", "NOTE: This option works ONLY if the 'Earn Credit' option in the 'Credit Type' is enabled. This is ignored if 'Earn Credit' is disabled.<br /><br />Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool InCollegeAdmissionGPA { get; set; }

        // NewFull does not touch this, so it keeps the value that New() gives it.
        [IsRequired]
        [NiceName("Is Repeat", "This will mark this registration as a repeat course for the student. That means the student is retaking this course.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsRepeat { get; set; }

        // Defaults to true, but NewFull copies the course's OnReport.
        [IsRequired]
        [NiceName("Show On Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool OnReport { get; set; }

        // Defaults to false, but NewFull copies the course's IsWeighted.
        [IsRequired]
        [NiceName("Is Weighted", "Assessments for this Student will use the weighted values.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsWeighted { get; set; }

        // NewDataContext builds a throwaway instance with this to reach GetDataContext.
        public Registration()
        {
        }

        // Wraps a tw_Registration row, as Get and Composite do.
        public Registration(Data.tw_Registration obj) : base(obj)
        {
        }

        // Counts registrations matching a saved filter or filter condition. The ID goes into a
        // fresh QueryModifier, search_query applies it, and Count enumerates whatever Apply
        // returns.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = GalsanexCrudApplicationLogicBase<Registration, Data.tw_Registration, Registration.Full, Registration.App>.search_query(ctx, modifier);
                return query.Apply(ctx, modifier).Count();
            }
        }

        public override int GetSystemClassId()
        {
            // Fixed class ID for registrations, the same kind of value
            // RegisterStudentForCourseFromCanvas stores as ParentSystemClassID for a student.
            return 1300;
        }

        public override string SecurableName
        {
            get { return "Registration"; }
        }
    }
}
