/*
 * Row shape for the SchoolMessenger relationships export, pairing a student with another person.
 * Like the other SchoolMessenger datasources, it sits on Student and StudentView, returns null as
 * metadata parent and keeps every column as a string.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources.SchoolMessenger
{
	public class SchoolMessengerRelationshipsDatasource : GalsanexDatasourceBase<Student, SchoolMessengerRelationshipsDatasource, SchoolMessengerRelationshipsDatasource>
	{
		public override Type ViewName()
		{
			return typeof(Views.StudentView);
		}

		public override Guid DatasourceID()
		{
			return new Guid("7A642B79-EC13-448F-AF79-258D054893BE");
		}

		public override string DatasourceTitle()
		{
			return "SchoolMessenger: Relationships";
		}

		public override string MetaDataParentPropertyName()
		{
			return null;
		}

		/// <summary>
		/// IsGuardian and IsEmergency are strings, not bools, so no boolean conversion happens in
		/// this class.
		/// </summary>
		public string StudentID { get; set; }
		public string GuardianID { get; set; }
		public string RelativeType { get; set; }
		public string IsGuardian { get; set; }
		public string IsEmergency { get; set; }
		public string PersonName { get; set; }
		public string OtherPersonName { get; set; }
	}
}
