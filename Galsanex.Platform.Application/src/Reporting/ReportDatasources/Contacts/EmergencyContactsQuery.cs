/*
 * Builds an emergency-contact report with one entry per student. Each entry holds the student's
 * directory fields, a contact for each directory row that names a parent, and optional health
 * lists. Run converts its parameters with CopyTo and runs ByTermThenProgramQuery, then groups the
 * rows by StudentID. For each student it finds the health info by PersonID and fetches providers,
 * permissions and conditions only when that health info exists and the matching Display flag is
 * set. Those lists are then shared with every contact. ValidateParameters defaults ChooseTermType
 * to "By Term" and requires the matching term or school-year ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Contacts
{
	/// <summary>
	/// The class is its own row type. Each instance Run returns is one student entry, and its
	/// Contacts list holds one EmergencyContactParentQuery per parent row.
	/// </summary>
	public class EmergencyContactsQuery:GalsanexReportDatasourceBase<EmergencyContactsQuery.Parameters,EmergencyContactsQuery>
	{
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var _output = ValidationResultCollection.Success;
			// This writes the default back into the caller's parameters, so later code sees "By
			// Term" too.
			if(String.IsNullOrEmpty(Parameters.ChooseTermType)) Parameters.ChooseTermType = "By Term";
			if (Parameters.ChooseTermType == "By Term")
			{
				if(!Parameters.TermID.HasValue) _output.AddResult("TermID","Please select a term!");
			}
			else
			{
				if(!Parameters.SuperTermID.HasValue)_output.AddResult("SuperTermID","Please select a school year!");
			}
			return _output;
		}

        /// <summary>
        /// One entry per student of the directory rows (ByTermThenProgramQuery with these
        /// parameters), holding its first row, with each of the student's relatives in Contacts and,
        /// when asked for, the providers, releases and permissions, and allergies (conditions) on
        /// the student's health info.
        /// </summary>
        public override List<EmergencyContactsQuery> Run(Parameters Parameters)
        {
            // A student with several parents appears on several rows here, one per parent. Those
            // rows are regrouped below.
            var rows = new SchoolDirectories.ByTermThenProgramQuery().Run(SchoolDirectories.ByTermThenProgramQuery.CopyTo<SchoolDirectories.ByTermThenProgramQuery.Parameters>(Parameters));
            var result = new List<EmergencyContactsQuery>();
            // One data context serves every student's health-info lookup in the loop.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
                foreach (var student in rows.GroupBy(x => x.StudentID))
                {
                    // Student fields come from the group's first row. Parent fields copied onto
                    // the entry also come from that first row only.
                    var item = SchoolDirectories.ByTermThenProgramQuery.CopyTo<EmergencyContactsQuery>(student.First());
                    // Matches on the student's PersonID. Casting to Guid? makes FirstOrDefault
                    // return null, not an empty Guid, when there is no health record.
                    Guid? health_info_id = (from s in ctx.tw_Students
                                            where s.StudentID == student.Key
                                            join h in ctx.tw_HealthInfos on s.PersonID equals h.PersonID
                                            select (Guid?)h.HealthInfoID).FirstOrDefault();
                    // Without a health record, or with a Display flag off, the matching list is
                    // never assigned and stays null.
                    if (health_info_id.HasValue)
                    {
                        if (Parameters.DisplayPhysicianInformation) item.Providers = HealthCareProvider.App.GetByHealthInfoID(health_info_id.Value).ToList();
                        if (Parameters.DisplayReleasesAndPermissions) item.Permissions = HealthPermissionJoinHealthInfo.App.GetByHealthInfoID(health_info_id.Value).ToList();
                        if (Parameters.DisplayAllergies) item.Conditions = HealthConditionJoinHealthInfo.App.GetByHealthInfoID(health_info_id.Value).ToList();
                    }
                    // Only rows with a ParentID become contacts. For example, a group of three
                    // rows with two parent IDs gives two contacts, and a student with no parent
                    // rows gets an empty list.
                    item.Contacts = student.Where(x => x.ParentID.HasValue).Select(x => SchoolDirectories.ByTermThenProgramQuery.CopyTo<EmergencyContactParentQuery>(x)).ToList();
                    // Lists are reference types, so every contact points at the same list
                    // instances as the student entry. Changing one list changes it for all of
                    // them.
                    item.Contacts.ForEach(c => { c.Providers = item.Providers; c.Permissions = item.Permissions; c.Conditions = item.Conditions; });
                    result.Add(item);
                }
            return result;
        }

        /// <summary>
        /// Copied from the group's first row, like the student fields below.
        /// </summary>
        public string ProgramTitle { get; set; }
        public string TermTitle { get; set; }

        /*for student*/
        //demographic
        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }

        //address
        public string StudentAddressDisplay { get; set; }
        public string StudentAddress1 { get; set; }
        public string StudentAddress2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }

        //Phones
        public string StudentPhonesDisplay { get; set; }
        public string StudentPrimaryPhone { get; set; }

        //Emails
        public string StudentPrimaryEmail { get; set; }

        public DateTime? StudentDob { get; set; }

        /*For Parents*/

        //demographic
        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }

        //address
        public string ParentAddressDisplay { get; set; }
        public string ParentAddress1 { get; set; }
        public string ParentAddress2 { get; set; }
        public string ParentCity { get; set; }
        public string ParentRegion { get; set; }
        public string ParentPostalCode { get; set; }
        public string ParentCountryCode { get; set; }

        //Phones
        public string ParentPrimaryPhone { get; set; }
        public string ParentPrimaryPhoneType { get; set; }

        //Emails
        public string ParentPrimaryEmail { get; set; }
        public DateTime? ParentDob { get; set; }

        public string ParentGuardianType { get; set; }
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }

        /// <summary>
        /// These three lists are null unless Run found health info and the matching Display flag
        /// was set.
        /// </summary>
        public List<HealthCareProvider.Full> Providers { get; set; }
        public List<HealthPermissionJoinHealthInfo.Full> Permissions { get; set; }
        public List<HealthConditionJoinHealthInfo.Full> Conditions { get; set; }

        /// <summary>
        /// One contact per directory row of this student that has a ParentID.
        /// </summary>
        public List<EmergencyContactParentQuery> Contacts { get; set; }

        public bool ParentAddressDoNotPublish { get; set; }
        public bool ParentPrimaryEmailDoNotPublish { get; set; }
        public bool ParentPrimaryPhoneDoNotPublish { get; set; }

        public bool StudentAddressDoNotPublish { get; set; }
        public bool StudentPhoneDoNotPublish { get; set; }
        public bool StudentEmailAddressDoNotPublish { get; set; }

        /// <summary>
        /// Extends the directory parameters, so the same term, school-year and program choices
        /// drive the row query. Run reads only the three Display flags among the added members.
        /// </summary>
        public class Parameters : SchoolDirectories.ByTermThenProgramQuery.Parameters
        {
            /// <summary>
            /// When true and health info exists, Run loads the student's health-care providers.
            /// </summary>
            public bool DisplayPhysicianInformation { get; set; }
            public bool DisplayReleasesAndPermissions { get; set; }
            /// <summary>
            /// When true and health info exists, Run loads the student's health conditions into
            /// Conditions.
            /// </summary>
            public bool DisplayAllergies { get; set; }
            public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
            public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
            public bool Inmiddleofaterm { get; set; }
            public bool Attheendofatermbutnotinnextterminacademic { get; set; }
            public bool StudentswhoCompletedTermandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTerm { get; set; }
            public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
            public bool InmiddleoftheTerm { get; set; }
        }

        /// <summary>
        /// A parent-level row built by CopyTo from one directory row. It has the same fields as the
        /// outer entry except Contacts.
        /// </summary>
        public class EmergencyContactParentQuery
        {
            public string ProgramTitle { get; set; }
            public string TermTitle { get; set; }

            /*for student*/
            //demographic
            public Guid? StudentID { get; set; }
            public string StudentTitle { get; set; }
            public string StudentFirstName { get; set; }
            public string StudentLastName { get; set; }

            //address
            public string StudentAddressDisplay { get; set; }
            public string StudentAddress1 { get; set; }
            public string StudentAddress2 { get; set; }
            public string StudentCity { get; set; }
            public string StudentRegion { get; set; }
            public string StudentPostalCode { get; set; }
            public string StudentCountryCode { get; set; }

            //Phones
            public string StudentPhonesDisplay { get; set; }
            public string StudentPrimaryPhone { get; set; }

            //Emails
            public string StudentPrimaryEmail { get; set; }

            public DateTime? StudentDob { get; set; }

            /*For Parents*/

            //demographic
            public Guid? ParentID { get; set; }
            public string ParentTitle { get; set; }
            public string ParentFirstName { get; set; }
            public string ParentLastName { get; set; }

            //address
            public string ParentAddressDisplay { get; set; }
            public string ParentAddress1 { get; set; }
            public string ParentAddress2 { get; set; }
            public string ParentCity { get; set; }
            public string ParentRegion { get; set; }
            public string ParentPostalCode { get; set; }
            public string ParentCountryCode { get; set; }

            //Phones
            public string ParentPrimaryPhone { get; set; }
            public string ParentPrimaryPhoneType { get; set; }

            //Emails
            public string ParentPrimaryEmail { get; set; }
            public DateTime? ParentDob { get; set; }

            public string ParentGuardianType { get; set; }
            public string IsEmergency { get; set; }
            public string CanPickup { get; set; }
            public string HomePhoneNumber { get; set; }  
            public string CellPhoneNumber { get; set; }
            public string WorkPhoneNumber { get; set; }
            public bool IsGuardian { get; set; }
            public string RelationTitle { get; set; }

            /// <summary>
            /// Assigned from the owning student entry, so these are the same list instances that
            /// entry holds.
            /// </summary>
            public List<HealthCareProvider.Full> Providers { get; set; }
            public List<HealthPermissionJoinHealthInfo.Full> Permissions { get; set; }
            public List<HealthConditionJoinHealthInfo.Full> Conditions { get; set; }

            public bool ParentAddressDoNotPublish { get; set; }
            public bool ParentPrimaryEmailDoNotPublish { get; set; }
            public bool ParentPrimaryPhoneDoNotPublish { get; set; }

            public bool StudentAddressDoNotPublish { get; set; }
            public bool StudentPhoneDoNotPublish{ get; set; }
            public bool StudentEmailAddressDoNotPublish { get; set; }

        }
    }
}
