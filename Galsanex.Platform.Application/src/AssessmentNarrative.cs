/*
 * Extends the narrative with Full, which carries the stored fields plus joined titles, assessment
 * and course details, feedback, Canvas data and access flags for display and editing. An instance
 * starts empty or is filled from another object through ApplicationCommon.Apply;
 * GetNewOrExistingForStudentInCourse fills one from the result of New().
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class AssessmentNarrative
    {
        [System.Xml.Serialization.XmlType("AssessmentNarrativeFull", Namespace = "https://www.studentrecords.example/schemas/AssessmentNarrativeFull")]
        public partial class Full
            : AssessmentNarrative
            , Galsanex.Common.Lib.Application.IExtend<AssessmentNarrative, AssessmentNarrative.Full>
        {
            public Full()
                : base()
            {
            }

            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply; the array overload
            /// below does the same with an argument list.
            /// </summary>
            public Full(object obj)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Title columns named by the ForeignKey attributes on the base type's narrative-type
            /// and period-link fields.
            /// </summary>
            [DataField]
            [NiceName("Assessment Narrative Type")]
            public string AssessmentNarrativeTypeTitle { get; set; }

            [DataField]
            [NiceName("Registration Join Assessment Period")]
            public string RegistrationJoinAssessmentPeriodTitle { get; set; }
            /// <summary>
            /// Copied from the period-link record when an existing narrative is chosen;
            /// AssessmentTitle and AssessmentID are also set from the link for new narratives.
            /// </summary>
            public decimal? PercentageEntered { get; set; }
            public string AssessmentEntryType { get; set; }
            public Guid? AssessmentPeriodID { get; set; }
            public Guid? AssessmentID { get; set; }
            public string AssessmentTitle { get; set; }
            
              public List<EvaluationMatrixJoin.Full> MatrixData { get; set; }
              
              /// <summary>
              /// Set by GetNewOrExistingForStudentInCourse: HideNarrative from the course's period
              /// link, PublicMessage from the assessment period, and ReadOnly from the close date
              /// or from edit permission.
              /// </summary>
              public bool HideNarrative { get; set; }
              public string PublicMessage { get; set; }
              public bool ReadOnly { get; set; }
              /// <summary>
              /// Filled from the type's Code through the App's AdditionalSelections and compared
              /// with the requested type code.
              /// </summary>
              public string AssessmentNarrativeTypeCode { get; set; }
              public string PersonTitle { get; set; }
              public string CourseTitle { get; set; }
              public Guid? CourseID { get; set; }
              public Guid? RegistrationID { get; set; }
              public string StudentFeedback { get; set; }
              public string TeacherFeedbackInquiry { get; set; }
              public bool ShowStudentFeedback { get; set; }
              public Guid? FeedbackProviderID { get; set; }
              public string StudentProgramFeedback { get; set; }
              public string TeacherProgramFeedbackInquiry { get; set; }
              public bool ShowStudentProgramFeedback { get; set; }
              public Guid? ProgramFeedbackProviderID { get; set; }
              public string ProgramTitle { get; set; }
              public string CanvasNarrativeText { get; set; }
              public bool CanvasEnabled { get; set; }
              public bool CanvasAuthenticated { get; set; }
              public DateTime CanvasNarrativeModified { get; set; }
              public string CanvasNarrativeModifiedBy { get; set; }
              public AssessmentNarrative.Full CanvasNarrative { get; set; }
              public DateTime ModifiedClientTime { get; set; }
              public string ModifiedByUserName { get; set; }
        }
    }
}
