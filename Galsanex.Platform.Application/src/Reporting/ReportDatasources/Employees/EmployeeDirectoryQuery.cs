/*
 * Builds the employee directory report. Run loads active, directory-visible employees with their
 * person and role type rows. It then loads default addresses, email addresses and phone numbers
 * for all of those people in three queries keyed by person ID, and assembles one row per employee
 * in memory. The class is also the row type: its properties are the report columns. Parameters
 * only switches the birth date and cell number columns on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Employees
{
	public class EmployeeDirectoryQuery : GalsanexReportDatasourceBase<EmployeeDirectoryQuery.Parameters, EmployeeDirectoryQuery>
	{
		public class Parameters
		{
			public string ReportTitle { get; set; }
			public bool ShowDOB { get; set; }
			public bool ShowCellNumber { get; set; }
		}


		/// <summary>
		/// Every input is accepted. Run never reads ReportTitle, and the two flags default to
		/// false, which leaves those columns null.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			return ValidationResultCollection.Success;
		}




		/// <summary>
		/// One row per active employee shown in the directory, ordered by role type, then last and
		/// first name: the default address, the employee's (else the default) email, and the home,
		/// cell and work numbers by their phone type titles. Birth dates and cell numbers are
		/// filled only when asked for.
		/// </summary>
		public override List<EmployeeDirectoryQuery> Run(Parameters Parameters)
		{
			using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
			{
				// The inner joins drop any employee whose person or role type row is missing.
				// ToList fixes the set, so the person IDs below come from this one result.
				var employees = (from e in ctx.tw_Employees
								 where e.Active && e.ShowInDirectory
								 join p in ctx.tw_Persons on e.PersonID equals p.PersonID
								 join r in ctx.tw_ApplicationRoleTypes on e.ApplicationRoleTypeID equals r.ApplicationRoleTypeID
								 select new { e, p, r }).ToList();
				// Each of the next three queries filters on this list, so one query per table
				// covers every employee.
				var personIDs = employees.Select(x => x.p.PersonID).ToList();
				var addresses = (from j in ctx.tw_AddressJoins
								 where personIDs.Contains(j.ParentID) && j.Default
								 join a in ctx.tw_Addresses on j.AddressID equals a.AddressID
								 select new { j.ParentID, a }).ToList();
				var emails = ctx.tw_EmailAddresses.Where(m => personIDs.Contains(m.ParentID)).ToList();
				// Each phone carries its type title, which is later used to sort it into home,
				// work or cell. An extension on the join wins over the number's own: a null join
				// extension with a number extension of "12" gives "12".
				var phones = (from j in ctx.tw_PhoneNumberJoins
							  where personIDs.Contains(j.ParentID)
							  join n in ctx.tw_PhoneNumbers on j.PhoneNumberID equals n.PhoneNumberID
							  join t in ctx.tw_PhoneNumberTypes on j.PhoneNumberTypeID equals t.PhoneNumberTypeID
							  select new { j.ParentID, t.Title, n.Number, Extension = j.Extension ?? n.Extension }).ToList();
				return employees.Select(x =>
				{
					var address = addresses.Where(a => a.ParentID == x.p.PersonID).Select(a => a.a).FirstOrDefault();
					// The employee's chosen EmailAddressID is used when it matches a loaded email,
					// which means one whose ParentID is a listed person. Otherwise the person's
					// emails are ordered with Default true first: one default and one non-default
					// gives the default, and with no default the first email found is taken.
					var email = emails.FirstOrDefault(m => x.e.EmailAddressID.HasValue && m.EmailAddressID == x.e.EmailAddressID.Value)
						?? emails.Where(m => m.ParentID == x.p.PersonID).OrderByDescending(m => m.Default).FirstOrDefault();
					var mine = phones.Where(n => n.ParentID == x.p.PersonID).ToList();
					// Only the first number titled exactly "Work" is used, for the work number,
					// extension and formatted columns alike.
					var work = mine.FirstOrDefault(n => n.Title == "Work");
					// WorkPhoneFormatted joins number and extension: "555-0100" with extension
					// "12" gives "555-0100 x12". A null or empty extension gives the bare number.
					var row = new EmployeeDirectoryQuery
					{
						EmployeeID = x.e.EmployeeID,
						ApplicationRoleTypeTitle = x.r.Title,
						AppRoleOrder = x.r.Order,
						Title = x.e.Title,
						Lastname = x.p.Lastname,
						Firstname = x.p.Firstname,
						AddressTitle = address == null ? null : AddressHelper.MakeAddressForReportNoCrLf(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode),
						EmailAddress = email == null ? null : email.Email,
						HomePhoneNumber = mine.Where(n => n.Title == "Home").Select(n => n.Number).FirstOrDefault(),
						WorkPhoneNumber = work == null ? null : work.Number,
						WorkPhoneNumberExtension = work == null ? null : work.Extension,
						WorkPhoneFormatted = work == null ? null : string.IsNullOrEmpty(work.Extension) ? work.Number : work.Number + " x" + work.Extension
					};
					// Cell is the first number titled "Cell" or "Mobile", and stays null while
					// ShowCellNumber is false.
					if (Parameters.ShowCellNumber) row.CellPhoneNumber = mine.Where(n => n.Title == "Cell" || n.Title == "Mobile").Select(n => n.Number).FirstOrDefault();
					if (Parameters.ShowDOB) row.DateOfBirth = x.p.DateOfBirth.ToDateTimeNullable();
					// Sorting happens in memory after the rows are built: by the role type's
					// Order, then last name, then first name.
					return row;
				}).OrderBy(x => x.AppRoleOrder).ThenBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();
			}
		}

		public Guid EmployeeID { get; set; }
		public string ApplicationRoleTypeTitle { get; set; }
		/// <summary>
		/// Copied from the role type's Order so that Run can sort on it.
		/// </summary>
		public int AppRoleOrder { get; set; }
		public string Title { get; set; }
		public string Lastname { get; set; }
		public string Firstname { get; set; }
		public string AddressTitle { get; set; }
		public string EmailAddress { get; set; }
		public string HomePhoneNumber { get; set; }
		public string CellPhoneNumber { get; set; }
		public string WorkPhoneNumber { get; set; }
		public string WorkPhoneNumberExtension { get; set; }
		public string WorkPhoneFormatted { get; set; }
		public DateTime? DateOfBirth { get; set; }
	}
}
