/*
 * Extends Employee with read-side fields for listings and search: display titles of the linked
 * role, email address and person, a joined first and last name, and slots for related records. The
 * title properties match the names given in the ForeignKey attributes on Employee.
 * PersonNiceTitle, Firstname, Lastname and Gender match the keys returned by
 * App.AdditionalSelections.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class Employee
    {
        [XmlType("EmployeeFull", Namespace = "https://www.jalmevo.example/schemas/EmployeeFull")]
        public class Full : Employee, IExtend<Employee, Full>
        {
            #region Constructores
            public Full() { }
            /// <summary>
            /// Hands this instance and the source object to ApplicationCommon.Apply.
            /// GetListForPortal builds each row this way from a search result, then sets the title
            /// fields again in its initializer.
            /// </summary>
            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion Constructores

            [DataField]
            [NiceName("Role")]
            [Searchable]
            [Sortable]
            public String ApplicationRoleTypeTitle { get; set; }

            [DataField]
            [NiceName("Email Address")]
            public String EmailAddressTitle { get; set; }

            [DataField]
            [NiceName("Person")]
            [Searchable]
            [Sortable]
            public String PersonTitle { get; set; }

            public List<Note.Full> NoteRecords { get; set; }

            /// <summary>
            /// Holds the person's first and last name joined by a single space, as built in
            /// AdditionalSelections.
            /// </summary>
            [DataField]
            [NiceName("Name")]
            [Searchable]
            [Sortable]
            public String PersonNiceTitle { get; set; }

            public String Firstname { get; set; }

            public String Lastname { get; set; }
            public String Gender { get; set; }
            public Person Person { get; set; }
            public Address Address { get; set; }
            public EmailAddress EmailAddress { get; set; }
            public PhoneNumber PhoneNumber { get; set; }

            public String Extension { get; set; }

        }

    }
}
