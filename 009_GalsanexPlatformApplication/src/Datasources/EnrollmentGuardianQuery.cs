using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Guardians per enrollment, over the same Enrollment entity and EnrollmentView as the student
    /// source, under its own ID.
    /// </summary>
    public class EnrollmentGuardianQuery : GalsanexDatasourceBase<Enrollment, EnrollmentGuardianQuery, EnrollmentGuardianQuery>
    {
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(EnrollmentView);
        }

        public override Guid DatasourceID()
        {
            // Keep this value fixed and different from the student source's ID, even though both
            // sources share a view and a parent property.
            return new Guid("B62F1C30-0196-4BF2-AA2A-F0F5AD835D40");
        }

        public override string DatasourceTitle()
        {
            return "Enrollment Guardians";
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match a property on this class. EnrollmentID is declared below.
            return "EnrollmentID";
        }

        #endregion
        #region Properties
        public Guid EnrollmentID { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Guardian columns use the Guardian prefix and student columns the Student prefix.
        /// PersonID, Greeting and Notes carry neither prefix.
        /// </summary>
        public Guid GuardianPersonID { get; set; }
        [NiceName("Program")]
        public string ProgramTitle { get; set; }
        [NiceName("Term")]
        public string TermTitle { get; set; }
        public string MatriculationStatus { get; set; }
        public string GuardianFirstname { get; set; }
        public string GuardianLastname { get; set; }
        public string GuardianGender { get; set; }
        public string GuardianEmailType { get; set; }
        public string GuardianEmail { get; set; }
        public string Greeting { get; set; }
        public string GuardianAddressType { get; set; }
        public string GuardianAddress { get; set; }
        public string GuardianAddressLine1 { get; set; }
        public string GuardianAddressLine2 { get; set; }
        public string GuardianCity { get; set; }
        public string GuardianRegion { get; set; }
        public string GuardianPostalCode { get; set; }
        public string GuardianCountryCode { get; set; }
        public string GuardianPhoneType { get; set; }
        public string GuardianPhone { get; set; }
        public string EnrollmentDate { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentLastname { get; set; }
        public string StudentDateOfBirth { get; set; }
        public string StudentAddress { get; set; }
        public string StudentAddressLine1 { get; set; }
        public string StudentAddressLine2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhone { get; set; }
        public string StudentEmail { get; set; }
        public string StudentGender { get; set; }
        public string StudentIdentification { get; set; }
        public string StudentSchoolDistrict { get; set; }
        /// <summary>
        /// MetaDatas is the only member marked DoNotExport here. The Guid IDs above are not marked.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        public string Notes { get; set; }
        #endregion

    }
}
