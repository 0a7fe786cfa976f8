/*
 * Declares per-course feedback rows for CourseView: course, student, receiver and provider IDs
 * plus the assessment, reflection and narrative text. Rows sort by CourseTitle when no sort is
 * given. Unlike the other datasources here, it names no metadata parent property.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class FeedbackPerCourseQuery : GalsanexDatasourceBase<Course, FeedbackPerCourseQuery, FeedbackPerCourseQuery>
    {
        public override Guid DatasourceID()
        {
            return new Guid("1D8DBC85-29B6-43F4-9A1E-7BEC23CB796A");
        }

        public override Type ViewName()
        {
            return typeof(CourseView);
        }

        public override string DatasourceTitle()
        {
            return "Feedback Per Course Query";
        }

        public override SortBy SortIfNone()
        {
            // Direction is left unset, so the ordering uses whatever SortBy defaults to.
            return new SortBy { PropertyName = "CourseTitle"};
        }

        public override string MetaDataParentPropertyName()
        {
            // Returns null, so no property is named as the metadata parent.
            return null;
        }

        #region Properties (maintains values from the query)
    
        /// <summary>
        /// Guid properties default to Guid.Empty when unset.
        /// </summary>
        public Guid CourseID { get; set; }
        public Guid StudentID { get; set; }
        public Guid FeedbackReceiverID { get; set; }
        public Guid FeedbackProviderID { get; set; }

        public string CourseTitle { get; set; }
        public string StudentFullName { get; set; }
        public string CourseAssessment { get; set; }
        public string ReflectionPrompt { get; set; }
        public string ReflectionResponse { get; set; }
        public string TeacherNarrative { get; set; }

        #endregion
        #region Methods
        #endregion

    }
}
