/*
 * Describes guardian rows for the SchoolMessenger export, one per person, as a datasource whose
 * entity type argument is Student and whose view is StudentView. Links between students and
 * guardians are carried by the separate relationships datasource, which is why no relationship
 * columns appear here. Its overrides only return constants, and metadata parent is null.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources.SchoolMessenger
{
	/// <summary>
	/// Guardians, just the person. Relationship query is handeled separately.
	/// </summary>
	public class SchoolMessengerGuardiansDatasource : GalsanexDatasourceBase<Student, SchoolMessengerGuardiansDatasource, SchoolMessengerGuardiansDatasource>
	{
		public override Type ViewName()
		{
			return typeof(Views.StudentView);
		}

		public override Guid DatasourceID()
		{
			return new Guid("AE2BDF8F-8EC3-46EC-9104-5F0C805219FC");
		}

		public override string DatasourceTitle()
		{
			return "SchoolMessenger: Guardians";
		}

		public override string MetaDataParentPropertyName()
		{
			return null;
		}

		/// <summary>
		/// Text key for the row. The relationships datasource carries separate StudentID and
		/// GuardianID string columns.
		/// </summary>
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
		public string Gender { get; set; }
		public string DateOfBirth { get; set; }
		public string PrimaryPhoneType { get; set; }
	}
}
