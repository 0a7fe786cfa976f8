/*
 * Describes one flat row of a guardian-facing student report that also carries vaccination
 * summaries, built over the Student entity and shown through StudentView. The class overrides only
 * the view type, the fixed datasource ID, the display title and the metadata parent property name;
 * every other member is a settable column. It repeats StudentGuardianQuery column for column and
 * adds four vaccination text columns at the end.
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
    public class StudentGuardianHealthVaccinationQuery : GalsanexDatasourceBase<Student, StudentGuardianHealthVaccinationQuery, StudentGuardianHealthVaccinationQuery>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }
        public override Guid DatasourceID()
        {
            // Fixed identifier for this datasource, distinct from the StudentGuardianQuery
            // identifier, so the two can be told apart even though their columns overlap.
            return new Guid("0E78503A-F9B2-4A73-87AE-67F861204D3F");
        }

        public override string DatasourceTitle()
        {
            return "Student Health Vaccinations for Guardians";
        }
        public override string MetaDataParentPropertyName()
        {
            // Matches the StudentID property below by name; as a plain string it does not follow a
            // rename of that property.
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
        public string StudentDateOfBirth { get; set; }
        public string StudentAddress { get; set; }
        public string StudentPhone { get; set; }
        public string StudentEmail { get; set; }
        public string StudentGender { get; set; }
        public string StudentIdentificationNumber { get; set; }
        public string GovernmentIdentificationNumber { get; set; }
        /// <summary>
        /// Only the metadata value list is marked DoNotExport; the plain columns around it carry no
        /// such attribute.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The four vaccination columns are plain strings; this class neither fills nor splits
        /// them.
        /// </summary>
        public string MissingVaccinations { get; set; }
        public string CompletedVaccinations { get; set; }
        public string MissingRequiredVaccinations { get; set; }
        public string CompletedRequiredVaccinations { get; set; }
    }
}
