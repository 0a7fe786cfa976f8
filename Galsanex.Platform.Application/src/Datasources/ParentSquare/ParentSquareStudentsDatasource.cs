/*
 * Declares the student datasource type. Its overrides give the view type, a constant identifier, a
 * display title and a null parent property name. Its public properties make up the columns of each
 * student row.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper;
using System.Linq.Expressions;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Datasources.ParentSquare {
	/// <summary>
	/// Like the roster datasource, this class is its own row type, as its generic arguments show.
	/// </summary>
	public class ParentSquareStudentsDatasource : GalsanexDatasourceBase<Student, ParentSquareStudentsDatasource, ParentSquareStudentsDatasource> {

		public override Type ViewName() {
			return typeof(StudentView);
		}

		public override Guid DatasourceID() {
			return Guid.Parse("FC3E193A-1AE8-4265-A648-7945E4DFB966");
		}
		public override string DatasourceTitle() {
			return "ParentSquare: Students";
		}

		public override string MetaDataParentPropertyName() {
			return null;
		}

		public string school_id { get; set; }
		public string external_id { get; set; }
		public string student_id { get; set; }
		public string first_name { get; set; }
		public string last_name { get; set; }
		public string grade_level { get; set; }
		/// <summary>
		/// This is the only int column. It defaults to 0 when unset, while the string columns
		/// default to null.
		/// </summary>
		public int info_program_order { get; set; }
		public string email { get; set; }
		public string mobile { get; set; }
	}
}
