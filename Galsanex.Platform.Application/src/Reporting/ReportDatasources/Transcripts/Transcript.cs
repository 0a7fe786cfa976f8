/*
 * Holds one student's transcript as a flat set of properties for a report: identity, school and
 * address fields, a list of programs with an overall summary, and ready-made display strings. The
 * short-form query fills several display strings after the base transcripts query returns. These
 * are the student info line, the school address, the core requirement summary, the cumulative GPA
 * line and the report message. It may also prepend outside programs to Programs and fold their
 * credits and GPA into OverallSummary.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
    public class Transcript
    {
        public Guid AdmissionID { get; set; }

        /// <summary>
        /// The short-form query reads and rewrites GPA, GPATotalCreditsUsed, CreditsEarned and the
        /// college admission GPA fields here when outside programs are merged, and dereferences it
        /// with no null check.
        /// </summary>
        public TranscriptProgramSummary OverallSummary { get; set; }

        /// <summary>
        /// Outside programs are inserted at index 0 by the short-form query, so they precede the
        /// programs supplied by the base query.
        /// </summary>
        public List<TranscriptProgram> Programs { get; set; }
        public CoreRequirementJoin.Full CoreRequirementSummary { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string StudentNameDisplay { get; set; }
        public string ClassOfTitle { get; set; }
        public string ClassOfGraduationDate { get; set; }
        public bool IsGraduated { get; set; }
        /// <summary>
        /// Kept as text; the short form parses it with Extension.ToDateTime and leaves it out of
        /// the header if that parse throws.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }

        public string Enrolled { get; set; }
        /// <summary>
        /// Graduation date as text, parsed the same way as DateOfBirth for the short-form header.
        /// </summary>
        public string Graduated { get; set; }

        public string SchoolTitle { get; set; }
        public string SchoolAddress1 { get; set; }
        public string SchoolAddress2 { get; set; }
        public string SchoolCity { get; set; }
        public string SchoolState { get; set; }
        public string SchoolZipCode { get; set; }
        public string SchoolPhoneNumber { get; set; }
        /// <summary>
        /// The short form overwrites this with the single-line address followed by a newline and
        /// the phone number.
        /// </summary>
        public string SchoolAddressDisplay { get; set; }
		public string TranscriptNotes { get; set; }

        public string StudentPrimaryAddressForDisplay { get; set; }
        public string StudentSecondaryAddressForDisplay { get; set; }
        public string AssessmentSummary { get; set; }
        public string HonorsAssessmentSummary { get; set; }
        public string TranscriptMessage { get; set; }
        public string AdmissionNotes { get; set; }
        public string GuardiansForDisplay { get; set; }

        public string StudentInfoDisplayForShortForm { get; set; }
        public string StudentPrimaryAddressSalutation { get; set; }
        public string StudentSecondaryAddressSalutation { get; set; }

        public string CummulativeGPADescription { get; set; }

        public string ReportMessage { get; set; }

        public Guid? StudentPersonID { get; set; }
        public Guid StudentID { get; set; }
        public string DiplomaTypeCode { get; set; }
        public string GraduationProgramOfStudyCode { get; set; }
        public int CurrentGradeLevel { get; set; }

        public decimal? CommunitServiceHoursTotal { get; set; }
    }
}
