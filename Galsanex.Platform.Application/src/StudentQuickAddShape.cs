/*
 * Carries the fields of a quick student add as plain properties: the student's details, admission,
 * enrollment and deferral choices, and up to two parents, with any further related persons kept in
 * a list. It holds no logic; all checking and saving happen in the code that receives it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public class StudentQuickAddShape
    {
        public Guid StudentID { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentMiddleName { get; set; }
        public string StudentLastName { get; set; }
        public string StudentGender { get; set; }
        public DateTime? StudentDateOfBirth { get; set; }
        public string StudentEmailAddress { get; set; }
        public string StudentHomePhone { get; set; }
        public string StudentCellPhone { get; set; }
        /// <summary>
        /// The address properties are virtual, so a derived shape can override them; the other
        /// student fields cannot be overridden.
        /// </summary>
        public virtual string StudentAddress1 { get; set; }
        public virtual string StudentAddress2 { get; set; }
        public virtual string StudentCity { get; set; }
        public virtual string StudentRegion { get; set; }
        public virtual string StudentPostalCode { get; set; }
        public virtual string StudentCountryCode { get; set; }

        /// <summary>
        /// Each bool flag is false unless set, so a new shape asks for no admission and no
        /// enrollment.
        /// </summary>
        public bool DoAdmission { get; set; }

        public bool SelfApplicant { get; set; } // Is this student applying with themselves?
        public string NewChoice { get; set; }

        public bool AlsoEnroll { get; set; } // Should we enroll them in the same request?

        public bool AlsoFutureEnroll { get; set; }

        public Guid? AdmittedTermID { get; set; }
        public Guid? AdmittedProgramID { get; set; }

        public Guid? DeferTermID { get; set; }
        public Guid? DeferProgramID { get; set; }
        public string DeferredNote { get; set; }
        /// <summary>
        /// DeferUntilDate and AdmittedDate are strings, not DateTime values, so no date parsing or
        /// checking happens in this class.
        /// </summary>
        public string DeferUntilDate { get; set; }
        public string AdmittedDate { get; set; }

        /// <summary>
        /// The optional Guid ids stay null unless set, which tells them apart from a chosen record.
        /// </summary>
        public Guid? ClassOfID { get; set; }

        public string StudentIdentification { get; set; }

        public string GovernmentIdentification { get; set; }

        /// <summary>
        /// Declared as a string, unlike the Guid ids elsewhere, so the text is kept as the caller
        /// sent it.
        /// </summary>
        public string Parent1NameOrPersonID { get; set; }
        public string Parent1Gender { get; set; }
        public Guid? Parent1RelativeTypeID { get; set; }
        public DateTime? Parent1DateOfBirth { get; set; }
        public string Parent1EmailAddress { get; set; }
        public string Parent1HomePhone { get; set; }
        public string Parent1CellPhone { get; set; }
        public string Parent1WorkPhone { get; set; }
        public virtual string Parent1Address1 { get; set; }
        public virtual string Parent1Address2 { get; set; }
        public virtual string Parent1City { get; set; }
        public virtual string Parent1Region { get; set; }
        public virtual string Parent1PostalCode { get; set; }
        public virtual string Parent1CountryCode { get; set; }

        /// <summary>
        /// The second parent has the same fields as the first, including the work phone and virtual
        /// address fields.
        /// </summary>
        public string Parent2NameOrPersonID { get; set; }
        public string Parent2Gender { get; set; }
        public Guid? Parent2RelativeTypeID { get; set; }
        public DateTime? Parent2DateOfBirth { get; set; }
        public string Parent2EmailAddress { get; set; }
        public string Parent2HomePhone { get; set; }
        public string Parent2CellPhone { get; set; }
        public string Parent2WorkPhone { get; set; }
        public virtual string Parent2Address1 { get; set; }
        public virtual string Parent2Address2 { get; set; }
        public virtual string Parent2City { get; set; }
        public virtual string Parent2Region { get; set; }
        public virtual string Parent2PostalCode { get; set; }
        public virtual string Parent2CountryCode { get; set; }

        /// <summary>
        /// Not initialised, so it is null until a caller assigns a list.
        /// </summary>
        public List<GuardianHouseholdShape> RelatedPersons { get; set; }
    }

}
