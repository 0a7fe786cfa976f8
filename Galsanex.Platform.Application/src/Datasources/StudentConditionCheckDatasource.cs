/*
 * Declares a health-condition datasource over HealthInfo records, shown with HealthInfoView and
 * given a default sort by the string "Lastname". It overrides no GetRawData, so the class serves
 * as both the row type and the column list, keyed by HealthInfoID.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {
    public class StudentConditionCheckDatasource : GalsanexDatasourceBase<HealthInfo, StudentConditionCheckDatasource, StudentConditionCheckDatasource> {
        public override Guid DatasourceID() {
            return new Guid("D4E9BDFD-2228-4B9A-A599-13EA854473B4");
        }
        public override Type ViewName() {
            return typeof(HealthInfoView);
        }

        public override string DatasourceTitle() {
            return "Student Condition Check";
        }

        public override SortBy SortIfNone() {
            // The sort target is given as a string, with no compile-time link to the properties
            // below.
            return new SortBy { PropertyName = "Lastname"};
        }

        public override string MetaDataParentPropertyName() {
            return "HealthInfoID";
        }

        /// <summary>
        /// This is the only property carrying ForcePopulateForMapping, and its name is also the
        /// value MetaDataParentPropertyName returns.
        /// </summary>
        [ForcePopulateForMapping]
        public Guid HealthInfoID { get; set; }
        public string Firstname { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string DateofBirth { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }
        public string CurrentEnrollmentProgram { get; set; }
        public string CurrentEnrollmentAcademicYear { get; set; }
        public string CurrentEnrollmentTerm { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Severity { get; set; }
        public string Symptoms { get; set; }
        public string Treatment { get; set; }
        /// <summary>
        /// Verified is a string, whereas the contact and Active flags below are bool.
        /// </summary>
        public string Verified { get; set; }
        public bool ContactPhysician { get; set; }
        public bool ContactGuardian { get; set; }
        public bool Active { get; set; }
        public string Notes { get; set; }
        public string GuardianInfo { get; set; }
    }
}
