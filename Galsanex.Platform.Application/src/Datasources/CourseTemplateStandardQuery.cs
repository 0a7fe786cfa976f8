/*
 * Builds flat report rows for course templates. GetRawData takes the course template query from
 * the shared CRUD logic, with the modifier's searches applied. It projects each template into an
 * instance of this class, resolving user names, joined lists and up to three teachers through
 * subqueries on the same context. It can narrow the rows to selected IDs, then materializes them
 * before the context is disposed. The remaining overrides return fixed metadata: an identifier,
 * the view type, a title and a default sort.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// This class is both of the base type's row type arguments, so every row returned is an
    /// instance of this class with only its data properties filled.
    /// </summary>
    public class CourseTemplateStandardQuery : GalsanexDatasourceBase<CourseTemplate, CourseTemplateStandardQuery, CourseTemplateStandardQuery>
    {
        public override List<CourseTemplateStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The context is disposed when this block ends, so the query is turned into a list
            // inside it; returning the deferred query would fail once it was enumerated after
            // disposal.
            using (var ctx = new PlatformDataContext(Galsanex.Platform.Application.Data.Connection.GetConnectionString()))
            {
                // Both calls receive the same context and modifier, so the subqueries in the
                // projection below read from the same connection as the base query.
                var query =
                    GalsanexCrudApplicationLogicBase<CourseTemplate, tw_CourseTemplate, CourseTemplate.Full, CourseTemplate.App>.search_query(ctx, modifier).PrepareQueryWithSearches(ctx, modifier);
                // For CreatedBy and ModifiedBy, a user ID with no matching user yields null
                // through FirstOrDefault. Each list joins its names in alphabetical order with ",
                // ", and it is an empty string when there are no joins. Teacher1 to Teacher3 take
                // the "Lastname, Firstname" values in sorted order at positions 0, 1 and 2. For
                // example, with two teachers Teacher3 is null, and a fourth teacher never appears.
                var result = query.Select(c => new CourseTemplateStandardQuery
                {
                    CourseTemplateID = c.CourseTemplateID,
                    Title = c.Title,
                    DefaultCourseNumber = c.DefaultCourseNumber,
                    AutoRegister = c.AutoRegister,
                    Created = c.Created,

                    CreatedBy = ctx.tw_Users.Where(u => u.UserID == c.CreatedBy).Select(u => u.UserName).FirstOrDefault(),

                    DepartmentID = c.DepartmentID,
                    DepartmentTitle = c.DepartmentTitle,
                    Description = c.Description,
                    Credits = c.Credits,
                    HideGradebook = c.HideGradebook,
                    HoursOfInstruction = c.HoursOfInstruction,
                    InGPA = c.InGPA,
                    IsHonors = c.IsHonors,
                    Modified = c.Modified,

                    ModifiedBy = ctx.tw_Users.Where(u => u.UserID == c.ModifiedBy).Select(u => u.UserName).FirstOrDefault(),

                    OnReport = c.OnReport,
                    OnTranscript = c.OnTranscript,
                    ProgramGroupID = c.ProgramGroupID,
                    ProgramGroupTitle = c.ProgramGroupTitle,
                    CurriculaList= string.Join(", ", ctx.tw_CurriculaJoinCourseTemplates.Where(x => x.CourseTemplateID == c.CourseTemplateID).Select(x => x.tw_Curricula.Title).OrderBy(x => x)),
                    TagList = string.Join(", ", ctx.tw_TagJoins.Where(x => x.ParentID == c.CourseTemplateID).Select(x => x.tw_Tag.Name).OrderBy(x => x)),
                    EvaluationMatrixList = string.Join(", ", ctx.tw_EvaluationMatrixJoins.Where(x => x.ParentID == c.CourseTemplateID).Select(x => x.tw_EvaluationMatrix.Title).OrderBy(x => x)),
                    Teacher1 = ctx.tw_CourseTemplateJoinTeachers.Where(x => x.CourseTemplateID == c.CourseTemplateID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).FirstOrDefault(),
                    Teacher2 = ctx.tw_CourseTemplateJoinTeachers.Where(x => x.CourseTemplateID == c.CourseTemplateID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).Skip(1).FirstOrDefault(),
                    Teacher3 = ctx.tw_CourseTemplateJoinTeachers.Where(x => x.CourseTemplateID == c.CourseTemplateID).Select(x => x.tw_Teacher.tw_Person.Lastname + ", " + x.tw_Teacher.tw_Person.Firstname).OrderBy(x => x).Skip(2).FirstOrDefault(),

                });

                // A null or empty selection leaves the rows unfiltered, so every row that matches
                // the search is returned.
                if (Selected != null && Selected.Count > 0)
                {
                    result = result.Where(x => Selected.Contains(x.CourseTemplateID));
                }

                return result.ToList();
            }
        }

        /// <summary>
        /// Returns the same constant identifier on every call.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("25477AC5-15C8-4686-9A21-7E0BFCDE984C");
        }

        public override Type ViewName()
        {
            return typeof(CourseView);
        }

        public override string DatasourceTitle()
        {
            return "Course Template Standard Query";
        }

        /// <summary>
        /// The default sort names the Title property declared below; the name must match that
        /// property exactly.
        /// </summary>
        public override SortBy SortIfNone()
        {
            return new SortBy
            {
                PropertyName = "Title"
            };
        }

        /// <summary>
        /// Returns null, so this datasource names no parent property for metadata.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
				public virtual Guid CourseTemplateID { get; set; }
				public virtual string Title { get; set; }
				public virtual Guid? ProgramGroupID { get; set; }
				public string ProgramGroupTitle { get; set; }
				public virtual string Description { get; set; }
				public virtual Guid? DepartmentID { get; set; }
				public string DepartmentTitle { get; set; }
				public virtual string DefaultCourseNumber { get; set; }
				public virtual decimal Credits { get; set; }
				public virtual bool AutoRegister { get; set; }
				public virtual bool OnTranscript { get; set; }
				public virtual bool InGPA { get; set; }
				public virtual bool IsHonors { get; set; }
				public virtual bool OnReport { get; set; }
				public virtual bool HideGradebook { get; set; }
				public virtual decimal? HoursOfInstruction { get; set; }
				public virtual DateTime Created { get; set; }
				/// <summary>
				/// Holds the creating user's name, not the user ID stored on the template.
				/// </summary>
				public virtual string CreatedBy { get; set; }
				public virtual DateTime Modified { get; set; }
				public virtual string ModifiedBy { get; set; }
				/// <summary>
				/// Teacher1 to Teacher3 hold the first three teachers in "Lastname, Firstname" sort
				/// order, each null when no teacher fills that position.
				/// </summary>
				public string Teacher1 { get; set; }
				public string Teacher2 { get; set; }
				public string Teacher3 { get; set; }
				/// <summary>
				/// CurriculaList, EvaluationMatrixList and TagList each hold a comma-separated,
				/// alphabetically ordered list of names.
				/// </summary>
				public string CurriculaList { get; set; }
				public string EvaluationMatrixList { get; set; }
				public string TagList { get; set; }
				}
}
