/*
 * Describes one flat row of a report listing students with guardian contact details, built over
 * the Student entity and shown through StudentView. Only the view type, the fixed datasource ID,
 * the display title and the metadata parent property name are overridden; the rest are settable
 * columns. StudentGuardianHealthVaccinationQuery repeats these columns and adds vaccination text.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Datasources
{
    public class StudentGuardianQuery : GalsanexDatasourceBase<Student, StudentGuardianQuery, StudentGuardianQuery>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }
        public override Guid DatasourceID()
        {
            // Fixed identifier, distinct from the vaccination variant's, so each datasource stays
            // separate despite the shared columns.
            return new Guid("267A3116-5CA2-42D4-B460-2D89B8B19C35");
        }

        public override string DatasourceTitle()
        {
            return "Student Guardians";
        }
        public override string MetaDataParentPropertyName()
        {
            // Refers to the StudentID property by name; being a plain string, it is not updated if
            // that property is renamed.
            return "StudentID";
        }
        public Guid StudentID { get; set; }
        public Guid PersonID { get; set; }

        //Guardian
        public Guid GuardianPersonID { get; set; }
        public string GuardianFirstname { get; set; }
        public string GuardianLastname { get; set; }
        public string GuardianGender { get; set; }
        public string GuardianEmailType { get; set; }
        public string GuardianEmail { get; set; }
        public string Greeting { get; set; }
        public string GuardianAddressType { get; set; }
        public string GuardianAddress { get; set; }
        public string GuardianPhoneType { get; set; }
        public string GuardianPhone { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentLastname { get; set; }
        /// <summary>
        /// Date of birth is a string column, so its formatting is settled before the value is
        /// assigned.
        /// </summary>
        public string StudentDateOfBirth { get; set; }
        public string StudentAddress { get; set; }
        public string StudentPhone { get; set; }
        public string StudentEmail { get; set; }
        public string StudentGender { get; set; }
        public string StudentIdentificationNumber { get; set; }
        public string GovernmentIdentificationNumber { get; set; }
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        public string Notes { get; set; }
    }
}
