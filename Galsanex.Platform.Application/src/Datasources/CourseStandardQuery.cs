/*
 * Produces one flat reporting row per course: the course search query shaped by the modifier is
 * projected into CourseStandardQuery rows. Each row is enriched with creator and modifier user
 * names, a registration count, comma-joined related lists and up to three teacher names, all
 * within a single projection. The result is optionally narrowed to selected course IDs and
 * materialized before the data context closes. The class serves as both the datasource and its row
 * type, and its overrides supply the fixed ID, view type, title and default sort.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class CourseStandardQuery : GalsanexDatasourceBase<Course, CourseStandardQuery, CourseStandardQuery>
    {
        /// <summary>
        /// Parameters is not read here; the result depends only on modifier and Selected, and a
        /// null or empty Selected means no ID filter.
        /// </summary>
        public override List<CourseStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<System.Guid> Selected)
        {
            // The context is disposed when this block ends, so the query has to be enumerated
            // inside it, which is why ToList runs before returning.
            using (var ctx = new Data.PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                // Both the base course query and its search conditions come from the modifier, and
                // the projection below is built on top of that filtered query.
                var query = Course.App.search_query(ctx, modifier).PrepareQueryWithSearches(ctx, modifier);
                // CreatedBy and ModifiedBy hold user names, or null when no user matches the
                // stored ID. List fields are joined with ", " and are empty when nothing is
                // linked. Tags and matrices sort alphabetically, programs by Order, and assessment
                // periods by due date as "type (date)". Teacher1 to Teacher3 take the first three
                // "Lastname, Firstname" names alphabetically, so Adams, Brown, Cole and Diaz fill
                // Adams, Brown, Cole and drop Diaz, while unfilled slots stay null.
                var query1 = query.Select(c => new CourseStandardQuery()
                {
                    CourseID = c.CourseID,
                    Title = c.Title,
                    CourseTemplateID = c.CourseTemplateID,
                    CourseTemplateTitle = c.CourseTemplateTitle,
                    CourseNumber = c.CourseNumber,
                    AutoRegister = c.AutoRegister,
                    Created = c.Created,
                    CreatedBy = ctx.tw_Users.Where(u => u.UserID == c.CreatedBy).Select(u => u.UserName).FirstOrDefault(),
                    DepartmentID = c.DepartmentID,
                    DepartmentTitle = c.DepartmentTitle,
                    Description = c.Description,
                    Credits = c.Credits,
                    HideGradebook = c.HideGradebook,
                    HoursOfInstruction = c.HoursOfInstruction,
                    IgnoreOnSchedules = c.IgnoreOnSchedules,
                    InGPA = c.InGPA,
                    IsHonors = c.IsHonors,
                    Modified = c.Modified,
                    ModifiedBy = ctx.tw_Users.Where(u => u.UserID == c.ModifiedBy).Select(u => u.UserName).FirstOrDefault(),
                    OnReport = c.OnReport,
                    OnTranscript = c.OnTranscript,
                    ProgramGroupID = c.ProgramGroupID,
                    ProgramGroupTitle = c.ProgramGroupTitle,
                    TermID = c.TermID,
                    TermTitle = c.TermTitle,
                    TermCode = c.TermCode,
                    NumberofStudentsRegistered = ctx.tw_Registrations.Where(x => x.CourseID == c.CourseID).Count(),
                    AssessmentPeriodsList = string.Join(", ", ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == c.CourseID).Select(x => x.tw_AssessmentPeriod).OrderBy(x => x.AssessmentDueDate).Select(x => x.tw_AssessmentPeriodType.Title + " (" + x.AssessmentDueDate.ToString() + ")")),
                    TagList = string.Join(", ", ctx.tw_TagJoins.Where(x => x.ParentID == c.CourseID).Select(x => x.tw_Tag.Name).OrderBy(x => x)),
                    ProgramsList = string.Join(", ", ctx.tw_ProgramJoinCourses.Where(x => x.CourseID == c.CourseID).OrderBy(x => x.tw_Program.Order).Select(x => x.tw_Program.Title)),
                    EvaluationMatrixList = string.Join(", ", ctx.tw_EvaluationMatrixJoins.Where(x => x.ParentID == c.CourseID).Select(x => x.tw_EvaluationMatrix.Title).OrderBy(x => x)),
                    Teacher1 = ctx.tw_CourseJoinTeachers.Where(x => x.CourseID == c.CourseID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).FirstOrDefault(),
                    Teacher2 = ctx.tw_CourseJoinTeachers.Where(x => x.CourseID == c.CourseID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).Skip(1).FirstOrDefault(),
                    Teacher3 = ctx.tw_CourseJoinTeachers.Where(x => x.CourseID == c.CourseID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).Skip(2).FirstOrDefault()
                });
                // The ID filter is applied after projection, so it can only remove rows from the
                // search result, never add selected courses the search excluded.
                if (Selected != null && Selected.Count > 0)
                    query1 = query1.Where(x => Selected.Contains(x.CourseID));
                return query1.ToList();
            }
        }

        /// <summary>
        /// Returns the same constant GUID on every call, giving the datasource a stable identity.
        /// </summary>
        public override System.Guid DatasourceID() { return new System.Guid("96F1E901-1118-4650-B603-AB0278B0FF60"); }
        /// <summary>
        /// Ties the rows to CourseView as their associated view type.
        /// </summary>
        public override System.Type ViewName() { return typeof(CourseView); }
        public override string DatasourceTitle()
        {
            return "Course Standard Query";
        }

        public override SortBy SortIfNone()
        {
            // The sort refers to the property by its name as a string, so renaming Title would
            // leave this default sort pointing at a property that no longer exists.
            return new SortBy { PropertyName = "Title" };
        }

        public override string MetaDataParentPropertyName()
        {
            // Returning null means no property is named as the metadata parent for these rows.
            return null;
        }

        /// <summary>
        /// The key compared against Selected in the ID filter.
        /// </summary>
        public virtual System.Guid CourseID { get; set; }

        public virtual string Title { get; set; }
        public virtual System.Guid? CourseTemplateID { get; set; }
        public string CourseTemplateTitle { get; set; }
        public virtual System.Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public string TermCode { get; set; }
        public virtual System.Guid? ProgramGroupID { get; set; }
        public string ProgramGroupTitle { get; set; }
        public virtual string Description { get; set; }
        public virtual System.Guid? DepartmentID { get; set; }
        public string DepartmentTitle { get; set; }
        public virtual string CourseNumber { get; set; }
        public virtual decimal Credits { get; set; }
        public virtual bool AutoRegister { get; set; }
        public virtual bool OnTranscript { get; set; }
        public virtual bool InGPA { get; set; }
        public virtual bool IsHonors { get; set; }
        public virtual bool OnReport { get; set; }
        public virtual bool IgnoreOnSchedules { get; set; }
        public virtual bool HideGradebook { get; set; }
        public virtual System.Decimal? HoursOfInstruction { get; set; }
        public virtual System.DateTime Created { get; set; }
        public virtual string CreatedBy { get; set; }
        public virtual System.DateTime Modified { get; set; }
        public virtual string ModifiedBy { get; set; }
        /// <summary>
        /// Teacher slots in alphabetical order of "Lastname, Firstname"; any teachers beyond the
        /// third are not shown.
        /// </summary>
        public string Teacher1 { get; set; }
        public string Teacher2 { get; set; }
        public string Teacher3 { get; set; }
        /// <summary>
        /// Counts registration rows for the course, which is zero when it has none.
        /// </summary>
        public int NumberofStudentsRegistered { get; set; }
        /// <summary>
        /// Programs appear in their Order sequence rather than alphabetically, unlike the tag and
        /// matrix lists.
        /// </summary>
        public string ProgramsList { get; set; }
        public string AssessmentPeriodsList { get; set; }
        public string EvaluationMatrixList { get; set; }
        public string TagList { get; set; }
    }
}
