namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data.SqlTypes;
    using System.Net.Mail;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Transactions;
    
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Application;
    
    using Galsanex.Platform.Application;
    using Galsanex.Platform.Application.Data;

    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;

    /// <summary>
    /// Class generated for the Courses
    /// </summary>
    /// <remarks>
    /// Do not edit this code as it is overwritten every time the code is regenerated.
    /// </remarks>
    
    
    
    public partial class Course
        : GalsanexPlatformObject<Course, tw_Course> // generator-call-override:replace : GalsanexPlatformObject<Course, tw_Course> <<CODE>>
        , IFilterable, ITitleAndDescription
    {
        #region Application

        /// <summary>
        /// The application logic code for Course
        /// </summary>
        public partial class App
            : GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App> { // generator-call-override:replace : GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App> <<CODE>>

            #region Search Methods
            public static IQueryable<Course.Full> BuildSearch(PlatformDataContext ctx, QueryModifier modifier = null) // generator-call-override:replace public static IQueryable<Course.Full> BuildSearch(PlatformDataContext ctx, QueryModifier modifier) <<CODE>>
            {
                // Build the original search query
                var q = search_query(ctx, modifier);

                // build out the field list for the query:
                // remember:
                // ctx is an instance variable
                // q is the original search
                // terms is the programs from the context
                
                  var programJoinCourses = ctx.tw_ProgramJoinCourses;
                
               
                //
                // Search: join original query on terms with niave select
                var query = q.GroupJoin(ctx.tw_Terms, c => c.TermID, t => (Guid?)t.TermID, (c, term) => new Full // generator-call-override:replace var query = q.GroupJoin(ctx.tw_Terms, c => c.TermID, t => (Guid?)t.TermID, (c, term) => new Full <<CODE>>
                {
                    CourseID = c.CourseID,
                     CourseNumber = c.CourseNumber,
                     CourseTemplateID = c.CourseTemplateID,
                      CourseTemplateTitle = c.CourseTemplateTitle,
                      AutoRegister = c.AutoRegister,
                       Created = c.Created,
                       CreatedBy = c.CreatedBy,
                       Modified = c.Modified,
                       ModifiedBy = c.ModifiedBy,
                       Credits = c.Credits,
                       DepartmentID = c.DepartmentID,
                       Description = c.Description,
                      DepartmentTitle = c.DepartmentTitle,
                       InGPA = c.InGPA,
                       OnReport = c.OnReport,
                       OnTranscript = c.OnTranscript,
                       ProgramGroupID = c.ProgramGroupID,
                      ProgramGroupTitle = c.ProgramGroupTitle,
                       Title = c.Title,
                      TodayOccurrenceID = c.TodayOccurrenceID,
                       TermID = c.TermID,
                      TermTitle = c.TermTitle,
                      TermCode = c.TermCode,
                      TermBeginDate = Convert.ToDateTime(term.FirstOrDefault().BeginDate),
                      RegistrationCount = c.RegistrationCount,
                       IsHonors = c.IsHonors,
                      TeacherID = c.TeacherID,
                      TeacherTitle = c.TeacherTitle,
                      ProgramTitle = c.ProgramTitle,
                       MasterCourseID = c.MasterCourseID,
                             MasterCourseTitle = c.MasterCourseTitle,
                                            InCollegeAdmissionGPA = c.InCollegeAdmissionGPA,
                      AssessmentEntryType = c.AssessmentEntryType,
                      BlockBeginDate = c.BlockBeginDate,
                      BlockEndDate = c.BlockEndDate,
                      IsBlock = c.IsBlock,
                      CourseProgramOfStudyID = c.CourseProgramOfStudyID,
                             CourseProgramOfStudyTitle = c.CourseProgramOfStudyTitle,
                        IsCollegePrep = c.IsCollegePrep,
                        HideGradebook = c.HideGradebook,
                       IsWeighted = c.IsWeighted,
                       AssessmentGroupID = c.AssessmentGroupID,
                      AssessmentGroupTitle = c.AssessmentGroupTitle
                    });

                // Handle custom filters

                ColumnFilter filter;
                List<ColumnFilter> expressions = modifier.ColumnFilters;
                if (expressions != null)
                {
                    filter = expressions.Where(e => e.Column == "programid").FirstOrDefault();
                    if (filter != null)
                    {
                        string programIdFilter = filter.Value;

                        if (!String.IsNullOrEmpty(programIdFilter))
                        {
                            try
                            {
                                Guid programid = new Guid(programIdFilter);

                                query = query.Where(x => programJoinCourses.Where(pjc => pjc.ProgramID == programid).Select(pjc => pjc.CourseID).Contains(x.CourseID));
                            }
                            catch (Exception)
                            {
                                throw new Exception("The ProgramID provided to Course.App.Search was not valid! (" + programIdFilter + ")");
                            }
                        }
                    }

                    filter = expressions.Where(e => e.Column == "programgroupid").FirstOrDefault();
                    if (filter != null)
                    {
                        string programGroupIdFilter = filter.Value;

                        if (!String.IsNullOrEmpty(programGroupIdFilter))
                        {
                            try
                            {
                                Guid programGroupid = new Guid(programGroupIdFilter);

                                query = query.Where(x => programJoinCourses.Where(pjc => pjc.tw_Program.tw_ProgramGroupJoinPrograms.Select(jj=>jj.ProgramGroupID).Contains(programGroupid)).Select(pjc => pjc.CourseID).Contains(x.CourseID));
                            }
                            catch (Exception)
                            {
                                throw new Exception("The ProgramGroupID provided to Course.App.Search was not valid! (" + programGroupIdFilter + ")");
                            }
                        }
                    }

                }

                return query;
            } // generator-keep:true

            #endregion // Search Methods

        }

        #endregion // Application
    }
}
