/*
 * Student rows for the SchoolMessenger export, one per person, built on the Student entity and
 * StudentView. Program enrollment is flattened into the ProgramAbbreviation column rather than
 * given its own datasource. The contact columns match the guardian datasource, so both exports
 * share the same phone and email layout.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources.SchoolMessenger
{
	/// <summary>
	/// Students, just the person. Programs will be exported as flat fields.
	/// </summary>
	public class SchoolMessengerStudentsDatasource : GalsanexDatasourceBase<Student, SchoolMessengerStudentsDatasource, SchoolMessengerStudentsDatasource>
	{
		public override Type ViewName()
		{
			return typeof(Views.StudentView);
		}

		public override Guid DatasourceID()
		{
			return new Guid("2925B601-6CDE-4709-8F3C-786264DE8B1D");
		}

		public override string DatasourceTitle()
		{
			return "SchoolMessenger: Students";
		}

		public override string MetaDataParentPropertyName()
		{
			return null;
		}

		public string PersonID { get; set; }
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
		/// <summary>
		/// This is the only column the student rows have that the guardian rows lack.
		/// </summary>
		public string ProgramAbbreviation { get; set; }
		public string Gender { get; set; }
		public string DateOfBirth { get; set; }
		public string PrimaryPhoneType { get; set; }
	}
}
