/*
 * Holds the contact details gathered for one lead: up to two households, each with an address and
 * up to two guardians with name, gender, email, phone, relationship type and two flags, plus an
 * open-ended AdditionalMetaData bag. It is a plain data shape with no behaviour; only the
 * constructor assigns values. Each household and guardian has a Choice string alongside both an
 * existing-record ID and free-text fields, and nothing here checks that they agree. Household 1
 * and household 2 mirror each other field for field.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;
using System.Transactions;
using System.Security.Cryptography;

using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Net.Mail;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public class PublicLeadContactShape {

        /// <summary>
        /// The constructor sets these six defaults: household 1 "New", household 2 "None", and
        /// every guardian "Existing"; all other members start null, false or Guid.Empty.
        /// </summary>
        public PublicLeadContactShape() {
            this.Household1Choice = "New";
            this.Household1Guardian1Choice = "Existing";
            this.Household1Guardian2Choice = "Existing";

            this.Household2Choice = "None";
            this.Household2Guardian1Choice = "Existing";
            this.Household2Guardian2Choice = "Existing";
        }

        /// <summary>
        /// LeadID is non-nullable, so it reads Guid.Empty until assigned.
        /// </summary>
        public Guid LeadID { get; set; }

        /// <summary>
        /// The ID fields are nullable and stay null unless set.
        /// </summary>
        public Guid? Household1AddressID { get; set; }
        public Guid? Household1Guardian1PersonID { get; set; }
        public Guid? Household1Guardian2PersonID { get; set; }

        public Guid? Household2AddressID { get; set; }
        public Guid? Household2Guardian1PersonID { get; set; }
        public Guid? Household2Guardian2PersonID { get; set; }


        /// <summary>
        /// Choices are plain strings, not an enum, so any spelling or case can be assigned; the
        /// default here is "New".
        /// </summary>
        public string Household1Choice { get; set; }

        //For creating households/addresses of lead people 
        public string Household1Address1 { get; set; }
        public string Household1Address2 { get; set; }
        public string Household1City { get; set; }
        public string Household1Region { get; set; }
        public string Household1PostalCode { get; set; }
        /// <summary>
        /// Address parts are free text with no length or format check in this class.
        /// </summary>
        public string Household1CountryCode { get; set; }

        public string Household1Guardian1Choice { get; set; }
        //For First Guardian
        public string Household1Guardian1Firstname { get; set; }
        public string Household1Guardian1Lastname { get; set; }
        public string Household1Guardian1Gender { get; set; }
        public string Household1Guardian1Email { get; set; }
        public string Household1Guardian1Phone { get; set; }
        /// <summary>
        /// The relationship type is nullable and left null by default.
        /// </summary>
        public Guid? Household1Guardian1RelativeTypeID { get; set; }

        /// <summary>
        /// These flags default to false, so the guardian role and communication are off unless set.
        /// </summary>
        public bool Household1Guardian1IsGuardian { get; set; }
        public bool Household1Guardian1ReceiveCommunication { get; set; }

        public string Household1Guardian2Choice { get; set; }

        //For Second Guardian
        public string Household1Guardian2Firstname { get; set; }
        public string Household1Guardian2Lastname { get; set; }
        public string Household1Guardian2Gender { get; set; }
        public string Household1Guardian2Email { get; set; }
        public string Household1Guardian2Phone { get; set; }
        public Guid? Household1Guardian2RelativeTypeID { get; set; }

        public bool Household1Guardian2IsGuardian { get; set; }
        public bool Household1Guardian2ReceiveCommunication { get; set; }





        /// <summary>
        /// Household 2 defaults to "None", though its guardian choices still default to "Existing".
        /// </summary>
        public string Household2Choice { get; set; }

        //For creating households/addresses of lead people 
        public string Household2Address1 { get; set; }
        public string Household2Address2 { get; set; }
        public string Household2City { get; set; }
        public string Household2Region { get; set; }
        public string Household2PostalCode { get; set; }
        public string Household2CountryCode { get; set; }

        /// <summary>
        /// This guardian choice defaults to "Existing" even when household 2 stays "None".
        /// </summary>
        public string Household2Guardian1Choice { get; set; }
        //For First Guardian
        public string Household2Guardian1Firstname { get; set; }
        public string Household2Guardian1Lastname { get; set; }
        public string Household2Guardian1Gender { get; set; }
        public string Household2Guardian1Email { get; set; }
        public string Household2Guardian1Phone { get; set; }
        public Guid? Household2Guardian1RelativeTypeID { get; set; }

        public bool Household2Guardian1IsGuardian { get; set; }
        public bool Household2Guardian1ReceiveCommunication { get; set; }

        public string Household2Guardian2Choice { get; set; }

        //For Second Guardian
        public string Household2Guardian2Firstname { get; set; }
        public string Household2Guardian2Lastname { get; set; }
        public string Household2Guardian2Gender { get; set; }
        public string Household2Guardian2Email { get; set; }
        public string Household2Guardian2Phone { get; set; }
        public Guid? Household2Guardian2RelativeTypeID { get; set; }

        /// <summary>
        /// Both flags default to false, as for household 1.
        /// </summary>
        public bool Household2Guardian2IsGuardian { get; set; }
        public bool Household2Guardian2ReceiveCommunication { get; set; }

        /// <summary>
        /// Not initialised, so it stays null until a caller assigns a ParameterDictionary; readers
        /// must check for null.
        /// </summary>
        public ParameterDictionary AdditionalMetaData { get; set; }
        //there may be other information included, so I'm placing this section in.
    }
}
