/*
 * Declares the employee row shape for the SchoolMessenger export as a datasource over Employee,
 * with itself as both row type and self type. It overrides only the identifying members (view, ID,
 * title and metadata parent) and adds no data-loading logic of its own.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources.SchoolMessenger
{
	/// <summary>
	/// Employees, just the relevant data.
	/// </summary>
	public class SchoolMessengerEmployeeDatasource : GalsanexDatasourceBase<Employee, SchoolMessengerEmployeeDatasource, SchoolMessengerEmployeeDatasource>
	{
		public override Type ViewName()
		{
			return typeof(Views.EmployeeView);
		}

		public override Guid DatasourceID()
		{
			return new Guid("5F2F0B4D-0EFB-491F-986B-D087D387DFC7");
		}

		public override string DatasourceTitle()
		{
			return "SchoolMessenger: Employees";
		}

		public override string MetaDataParentPropertyName()
		{
			// Returns null, unlike the person and volunteer queries, so no property is named as
			// metadata parent.
			return null;
		}

		/// <summary>
		/// Every column is a string, including the identifier and date of birth, so this class
		/// applies no Guid or date typing.
		/// </summary>
		public string EmployeeID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string PrimaryPhone { get; set; }
		public string Phone2 { get; set; }
		public string Phone3 { get; set; }
		public string Phone4 { get; set; }
		public string Phone5 { get; set; }
		public string SMS { get; set; }
		public string EmailAddress { get; set; }
		public string EmailAddress2 { get; set; }
		public string EmployeeRole { get; set; }
		public string EmployeeTitle { get; set; }
		public string EmployeePosition { get; set; }
		public string Gender { get; set; }
		public string DateOfBirth { get; set; }
		public string PrimaryPhoneType { get; set; }
	}
}
