using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	public partial class DocumentTemplateJoin
	{
		public partial class App
		{
			/// <summary>
			/// The document templates attached to a course: joins whose parent is the course or one
			/// of its course/assessment-period joins.
			/// </summary>
			public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					var cjapIDs = db.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == CourseID).Select(x => x.CourseJoinAssessmentPeriodID);
					var q = search_query(db, modifier).Where(dtj => dtj.ParentID == CourseID || cjapIDs.Contains(dtj.ParentID));
					return q.Apply(db, modifier);
				}
			}
		}
	}
}
