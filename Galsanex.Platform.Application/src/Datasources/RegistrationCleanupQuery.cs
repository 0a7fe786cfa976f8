/*
 * Builds a flat report of registrations for cleanup work. GetRawData turns the parameter
 * dictionary into arguments for Registration.App.AdvancedSearch, then projects each result into a
 * new instance of this class. Each instance holds only student, teacher, term, period, program,
 * course, assessment and narrative text. The class is its own row type, so its eleven string
 * properties are the columns. Assessment period titles that parse as dates are reformatted into
 * the client's timezone along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {
    public class RegistrationCleanupQuery : GalsanexDatasourceBase<Registration, RegistrationCleanupQuery, RegistrationCleanupQuery> {

        public override List<RegistrationCleanupQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            // TermID and AssessmentPeriodID are read as nullable but passed with .Value below, so
            // both must be present. A null one throws InvalidOperationException before any search
            // runs.
            Guid? TermID = Parameters.GetValueOr<Guid?>("TermID");
            Guid? AssessmentPeriodID = Parameters.GetValueOr<Guid?>("AssessmentPeriodID");
            string ProgramType = Parameters.GetValueOr<string>("ProgramType");
            Guid? ProgramID = Parameters.GetValueOr<Guid?>("ProgramID");
            Guid? ProgramGroupID = Parameters.GetValueOr<Guid?>("ProgramGroupID");

            // Keeps only the ID that matches ProgramType: "Program" clears ProgramGroupID,
            // "ProgramGroup" clears ProgramID, and any other value, null included, clears both.
            // For example, ProgramType "ProgramGroup" with both IDs supplied searches by the group
            // alone.
            if (ProgramType == "Program") ProgramGroupID = null;
            else if (ProgramType == "ProgramGroup") ProgramID = null;
            else {
                ProgramID = null;
                ProgramGroupID = null;
            }

            Guid? StudentID = Parameters.GetValueOr<Guid?>("StudentID");
            Guid? TeacherID = Parameters.GetValueOr<Guid?>("TeacherID");
            Guid? CourseID = Parameters.GetValueOr<Guid?>("CourseID");
            bool? NarrativeType = Parameters.GetValueOr<bool?>("NarrativeType");
            string AssessmentString = Parameters.GetValueOr<string>("AssessmentString");

            Guid? CreditTypeID = Parameters.GetValueOr<Guid?>("CreditTypeID");

            var returnData = Registration.App.AdvancedSearch(TermID.Value, AssessmentPeriodID.Value, ProgramID, ProgramGroupID,
                AssessmentString, NarrativeType, StudentID, TeacherID, CourseID, CreditTypeID, modifier, Selected).PagedData;

            // Select is lazy, so the lambda runs once per row when ToList is called at the end. It
            // also writes the reformatted title back into the search result item x itself, not
            // only into the new row.
            var cleanedResults = returnData.Select(x => {
                var assessmentPeriod = x.AssessmentPeriodTitle.ToDateTimeNullable();
                if (assessmentPeriod != null)
                {
                    // The "g" format gives the current culture's short date plus short time, so
                    // the converted title drops seconds. A title that does not parse as a date is
                    // left as it was.
                    x.AssessmentPeriodTitle = String.Format("{0:g}", assessmentPeriod.Value.NormalizeToClientTimezone());
                }

                // Only these eleven fields are copied; StudentName comes from EnrollmentTitle and
                // Report from AssessmentNarrativeText.
                var returnItem = new RegistrationCleanupQuery()
                {
                    StudentName = x.EnrollmentTitle,
                    StudentFirstName = x.FirstName,
                    StudentLastName = x.LastName,
                    TeacherFirstName = x.TeacherFirstName,
                    TeacherLastName = x.TeacherLastName,
                    Term = x.TermTitle,
                    AssessmentPeriod = x.AssessmentPeriodTitle,
                    Program = x.ProgramTitle,
                    Course = x.CourseTitle,
                    Assessment = x.AssessmentTitle,
                    Report = x.AssessmentNarrativeText
                };

                return returnItem;
            });

            return cleanedResults.ToList();
        }

        public override Type ViewName() {
            return typeof(RegistrationView);
        }

        public override Guid DatasourceID() {
            return new Guid("DC449615-C3D6-4A36-82DB-A4AEBE2DAC0C");
        }

        public override string DatasourceTitle() {
            return "Registration Cleanup Query";
        }

        public override string MetaDataParentPropertyName() {
            // Returns null, and none of this row type's properties is a Guid key.
            return null;
        }
        
        public string StudentName { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string TeacherFirstName { get; set; }
        public string TeacherLastName { get; set; }
        public string Term { get; set; }
        public string AssessmentPeriod { get; set; }
        public string Program { get; set; }
        public string Course { get; set; }
        public string Assessment { get; set; }
        public string Report { get; set; }

    }
}
