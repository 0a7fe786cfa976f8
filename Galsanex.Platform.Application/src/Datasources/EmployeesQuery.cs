/*
 * Turns employee records into flat, string-formatted report rows. GetRawData inner-joins the
 * employee search query to person rows on PersonID. Each match is projected into Employee.Full,
 * with its default address, email, phone, extension and notes fetched by subqueries. The result is
 * optionally narrowed to selected IDs, then paged and sorted through the caller's modifier. Each
 * row is then copied into an EmployeesQuery, with UTC dates shifted to the client timezone. The
 * remaining overrides return constants: the datasource ID, view type, title, fallback sort on
 * Lastname and the metadata parent property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Data;
using System.ComponentModel.DataAnnotations;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Acts both as the datasource and as its own row type, so GetRawData returns a list of
    /// instances of this class.
    /// </summary>
    public class EmployeesQuery : GalsanexDatasourceBase<Employee, EmployeesQuery, EmployeesQuery>
    {
        public override List<EmployeesQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // All query building, paging and row formatting stay inside this block, because the
            // context is disposed when it ends.
            using (var ctx = new Employee().NewDataContext)
            {
                var q1 = Employee.App.search_query(ctx, null);
                var q2 = ctx.tw_Persons;

                // Because Join is an inner join, employees with no tw_Persons row sharing their
                // PersonID produce no row at all.
                IQueryable<Employee.Full> query =  
                
                q1.Join(q2,
                    em => em.PersonID,
                    p => p.PersonID,
                    (em, p) => new Employee.Full(em)
                    {
                        // Employee fields
                        EmployeeID = em.EmployeeID,
                        ApplicationRoleTypeTitle = em.ApplicationRoleTypeTitle,
                        PersonNiceTitle = em.PersonNiceTitle,
                        PersonTitle = em.PersonTitle,
                        Title = em.Title,
                        Position = em.Position,
                        Active = em.Active,
                        StartDate = em.StartDate,
                        EmployeeIdentification = em.EmployeeIdentification,
                        ShowInDirectory = em.ShowInDirectory,
                        LeftDate = em.LeftDate,
                        LeftReason = em.LeftReason,

                        // Person fields
                        Firstname = p.Firstname,
                        Lastname = p.Lastname,

                        // Person Object
                        Person = new Person(p),

                        // Related records
                        Address = ctx.tw_Addresses
                            .Join(ctx.tw_AddressJoins, a => a.AddressID, aj => aj.AddressID,
                                (a, aj) => new { a, aj })
                            .Where(aj => (aj.aj.ParentID == p.PersonID && aj.aj.Default == true))
                            .Select(aj => new Address(aj.a))
                            .FirstOrDefault(),

                        EmailAddress = (em.EmailAddressID != null) ? new EmailAddress(ctx.tw_EmailAddresses.Where(e => e.EmailAddressID == em.EmailAddressID).FirstOrDefault()) : null,
                        PhoneNumber = ctx.tw_PhoneNumbers
                            .Join(ctx.tw_PhoneNumberJoins, ph => ph.PhoneNumberID, pj => pj.PhoneNumberID,
                                (ph, pj) => new { ph, pj })
                            .Where(pj => (pj.pj.ParentID == p.PersonID && pj.pj.Default == true))
                            .Select(pj => new PhoneNumber(pj.ph))
                            .FirstOrDefault(),

                        // Extra fields
                        Extension = ctx.tw_PhoneNumbers
                            .Join(ctx.tw_PhoneNumberJoins, ph => ph.PhoneNumberID, pj => pj.PhoneNumberID,
                                (ph, pj) => new { ph, pj })
                            .Where(pj => (pj.pj.ParentID == p.PersonID && pj.pj.Default == true))
                            .Select(pj => pj.pj.Extension)
                            .FirstOrDefault(),

                        // Note records
                        NoteRecords = ctx.tw_Notes
                            .Where(n => n.ParentID == em.EmployeeID)
                            .Select(n => new Note.Full(n) {
                                UserTitle = ctx.tw_Users.Where(u => u.UserID == n.CreatedBy).Select(u => u.UserName).FirstOrDefault()
                            }).ToList()
                    });

                // If Selected is specified, filter on that here.  
                if (Selected != null) query = query.Where(x => (Selected.Contains(x.EmployeeID)));

                // Get tiemzone
                TimeZoneInfo timezone = Galsanex.Platform.Application.ClientSettings.Timezone.GetValue();

                // The Selected filter is added before Apply, so paging and sorting act only on the
                // selected employees.
                PagedResult<Employee.Full> p_list = query.Apply(ctx, modifier);

                List<EmployeesQuery> ret_list = new List<EmployeesQuery>();

                // Each r is a materialized Employee.Full; Address, PhoneNumber and EmailAddress on
                // it may be null when no default record was found.
                foreach (var r in p_list)
                {
                    Person p = r.Person;
                    Address a = r.Address;
                    // Rows without a default address get an empty string rather than null, so the
                    // column is never null.
                    String AddressString = a != null ? AddressHelper.MakeAddressForReportNoCrLf(a.Address1, a.Address2, a.City, a.Region, a.PostalCode, a.CountryCode) : "";
                    PhoneNumber pn = r.PhoneNumber;
                    // The phone number and extension columns both fall back to an empty string
                    // when there is no default phone.
                    String ph = pn != null ? pn.Number : "";

                    // Looks up the join rows for this phone number restricted to ParentID equal to
                    // the person. Only if the projected Extension is non-empty is pn.Extension
                    // replaced with the Extension of the first join row found. Otherwise
                    // pn.Extension keeps whatever value it already held.
                    if (pn != null)
                    {
                            QueryModifier ext_modifier = new QueryModifier();
                            ext_modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", p.PersonID.ToString()));

                            // Get the default phone number (there should only ever be one)
                            PhoneNumberJoin.Full file_page_phone_number = PhoneNumberJoin.App.GetByPhoneNumberID(r.PhoneNumber.PhoneNumberID, ext_modifier).FirstOrDefault();
                            if (file_page_phone_number != null)
                            {
                                if (!String.IsNullOrEmpty(r.Extension))
                                {
                                    pn.Extension = file_page_phone_number.Extension;
                                }
                            }

                    }

                    // The email column becomes an empty string when the employee has no
                    // EmailAddressID.
                    EmailAddress e = r.EmailAddress;
                    String em = e != null ? e.Email : "";

                    // Copies person fields from r.Person, which was built from the joined
                    // tw_Persons row, and employee fields from r itself.
                    var s = new EmployeesQuery () {
                        EmployeeID = r.EmployeeID,
                        Firstname = p.Firstname,
                        Lastname = p.Lastname,
                        Gender = p.Gender,
                        AppRole = r.ApplicationRoleTypeTitle,
                        Title = r.Title,
                        Position = r.Position,
                        DefaultAddressTitle = AddressString,
                        DefaultEmailAddressTitle = em,
                        DefaultPhoneNumberTitle = ph,
                        PhoneExtension = pn != null ? pn.Extension : "",
                        PersonID = p.PersonID,
                        EmployeeIdentificationNumber = r.EmployeeIdentification,
                        StartDate = String.Format("{0:d}", (r.StartDate == null) ? null : (DateTime?)TimeZoneInfo.ConvertTimeFromUtc(r.StartDate.Value, timezone)),
                        LeftDate = String.Format("{0:d}", (r.LeftDate == null ) ? null : (DateTime?)TimeZoneInfo.ConvertTimeFromUtc(r.LeftDate.Value, timezone)),
                        LeftReason = r.LeftReason,
                        Active = r.Active
                    };

                    // Each note renders as "text (user name, short date)", and the notes are
                    // joined with ", ", giving for instance "A (u1, d1), B (u2, d2)". An empty
                    // note list yields an empty string. UserTitle is null when no user matches
                    // CreatedBy, which leaves that slot blank.
                    if (r.NoteRecords != null)
                    {
                        s.Notes = String.Join(", ", r.NoteRecords.Select(n => string.Format("{0} ({1}, {2:d})", n.NoteText, n.UserTitle, TimeZoneInfo.ConvertTimeFromUtc(n.Created, timezone))));
                    }

                    // Only rows on the page returned by Apply are formatted and added.
                    ret_list.Add(s);
                }

                return ret_list;

            }
        }

        /// <summary>
        /// These properties are the columns of each report row; every date is held as a
        /// preformatted string, and Active stays a bool.
        /// </summary>
        public Guid? EmployeeID { get; set; }
        public Guid? PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public string Title { get; set; }
        public string Position { get; set; }
        public string EmployeeIdentificationNumber { get; set; }
        public string StartDate { get; set; }
        public string LeftDate { get; set; }
        public string LeftReason { get; set; }
        public string AppRole { get; set; }
        [NiceName("Address")]
        public string DefaultAddressTitle { get; set; }
        [NiceName("Email Address")]
        public string DefaultEmailAddressTitle { get; set; }
        [NiceName("Phone Number")]
        public string DefaultPhoneNumberTitle { get; set; }
        public string PhoneExtension { get; set; }
        public string Notes { get; set; }

        public bool Active { get; set; }

     	public override System.Guid DatasourceID()
     	{
     		// Builds a new Guid from the same literal on every call, so the value returned never
     		// varies.
     		return new Guid("B3183601-B15C-4B2D-B6AB-27B80B293CC2");
     	}

		/// <summary>
		/// Parameterless constructor, used by GetRawData's object initializer when creating each
		/// row.
		/// </summary>
		public EmployeesQuery()  : base()
		{
		}
     	
     	public override Type ViewName()
		{
     		return typeof(Views.EmployeeView);
     	}
     	
     	public override string DatasourceTitle()
     	{
     		return "Employees Query";
     	}
     	
     	/// <summary>
     	/// Supplies a sort on the Lastname property of this row type.
     	/// </summary>
     	public override SortBy SortIfNone()
     	{
     		return new SortBy { PropertyName = "Lastname" };
     	}

        /// <summary>
        /// Returns the name of this class's EmployeeID property as a plain string.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "EmployeeID";
        }
    }
}
