/*
 * Nested types for registrations: a Composite that pairs two registrations, a delete guard, the
 * Full view model, an empty filter holder and a pick list. The CascadingDelete runs before a
 * registration is deleted. It refuses while assessment-period or gradebook joins are returned as
 * not empty. Only when the delete is confirmed does it remove dependent rows, children first,
 * inside one transaction scope. Full extends Registration with the joined and computed fields that
 * App's queries and selections return.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Registration : ITitleExpression<Data.tw_Registration>
    {
       
		
        /// <summary>
        /// Pairs a target registration with a joined one while also being a Full.
        /// </summary>
        public class Composite: Registration.Full,  IComposite<Registration, Registration>
        {            
            public Composite()
            {

            }
			
			/// <summary>
			/// ApplicationCommon.Apply is given both data rows before they are wrapped as
			/// Registration objects for Target and Join.
			/// </summary>
			public Composite(Data.tw_Registration obj, Data.tw_Registration join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = new Registration(obj);
                this.Join = new Registration(join);
            }

            /// <summary>
            /// Keeps the given objects themselves as Target and Join.
            /// </summary>
            public Composite(Registration obj, Registration join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = obj;
                this.Join = join;
            }

            public Registration Target { get; set; }
            public Registration Join { get; set; }
            public string RegistrationTitle { get; set; }
            public string RegisterForSystemClassTitle { get; set; }
            public string ParentSystemClassTitle { get; set; }
            public string CreditTypeTitle { get; set; }
            


        }
        			  
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
			/// <summary>
			/// Returns success without checks when to_delete is not a Registration. Otherwise it
			/// first collects blocking messages. If there are none and Confirmed is true, it
			/// deletes the children; with Confirmed false it only checks.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                var obj = to_delete as Registration;
                if (obj == null) return vrc;
                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    #region check for children

                    var childrenCount = 0;

					//Assessment Period
					{
						
						
						// Join rows from GetByRegistrationIDAndNotEmpty block the delete. The
						// cleanup below fetches with GetByRegistrationID instead.
						var gaList = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndNotEmpty(obj.RegistrationID);
						if (gaList != null && gaList.Count > 0) 
						{
							childrenCount = gaList.Count;
							if (childrenCount > 0)
							{
								var list = "";
								foreach(var ga in gaList)
								{
									
									var r = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Registration, Data.tw_Registration, Registration.Full, Guid, Registration.App>.Get(ga.RegistrationID);
									var s = Student.App.GetStudentForRegistration(r.RegistrationID).SearchName;
									var att = AssessmentPeriod.App.Get(ga.AssessmentPeriodID);
									var at = AssessmentPeriodType.App.GetByAssessmentPeriodID(ga.AssessmentPeriodID);
									// Each join row adds one line per course-period link for this
									// registration's course, in the form "<br />student: course
									// (period type)".
									var aps = CourseJoinAssessmentPeriod.App.GetByAssessmentPeriodID(ga.AssessmentPeriodID, null).Where(x => x.CourseID == r.CourseID);
									if (aps != null)
									{
										foreach(var ap in aps)
										{
											var c = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(ap.CourseID);
										
											list += string.Format("<br />{0}: {1} ({2})", s, c.Title, at.Title);
										}
									}
								}
							

							
							
							   // The same suffix fills both plural slots. One row gives "1
							   // assessment in the following course", three give "3 assessments in
							   // the following courses".
							   vrc += Galsanex.Common.Lib.Validation.ValidationResult.Exception(string.Format("This student has <b>{0}</b> assessment{1} in the following course{1} and cannot be deleted:{2}<br />", gaList.Count, gaList.Count > 1 ? "s" : "", list));
							}
						}
					}
					

					//Gradebook Entry Join
					var rjgeChildrenCount = 0;
					{
						
						
						var gaList = RegistrationJoinGradebookEntry.App.GetByRegistrationIDAndNotEmpty(obj.RegistrationID);
						if (gaList != null && gaList.Count > 0) 
						{
							rjgeChildrenCount = gaList.Count;
							if (rjgeChildrenCount > 0)
							{
								var list = "";
								foreach(var ga in gaList)
								{
									
									var r = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Registration, Data.tw_Registration, Registration.Full, Guid, Registration.App>.Get(ga.RegistrationID);
									var s = Student.App.GetStudentForRegistration(r.RegistrationID).SearchName;
								
									var c = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(r.CourseID);
										
										// One line per join row, showing student name and course
										// title.
										list += string.Format("<br />{0}: {1}", s, c.Title);
									

									
								}
							
							

							
							
							   vrc += Galsanex.Common.Lib.Validation.ValidationResult.Exception(string.Format("This student(s) has <b>{0}</b> completed Gradebook Assignment{1} in the following course{1} and cannot be deleted:{2}<br />", gaList.Count, gaList.Count > 1 ? "s" : "", list));
							}
						}
					}
					
					// Any blocking message stops here, before anything is deleted.
					if (!vrc.WasSuccessful) return vrc;

					// Children are deleted in dependency order: gradebook joins, then progress
					// items, then for each assessment-period join its narratives and evaluation
					// matrix items before the join row itself.
					if (Confirmed)
					{
						//RegistrationJoinGradebookEntry
						{
							var gaList = RegistrationJoinGradebookEntry.App.GetByRegistrationID(obj.RegistrationID, null);
							if (gaList != null && gaList.TotalRecords > 0) 
							{
								foreach(var ga in gaList)
								{
									vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<RegistrationJoinGradebookEntry, Data.tw_RegistrationJoinGradebookEntry, RegistrationJoinGradebookEntry.Full, System.Guid, RegistrationJoinGradebookEntry.App>.Delete(ga.RegistrationJoinGradebookEntryID, true);
									// Deletion stops at the first failed result, returning before
									// the scope is completed.
									if (!vrc.WasSuccessful) return vrc;
								}
							}
						}
					
						//GradebookStudentProgressItem
						{
							var gaList = GradebookStudentProgressItem.App.GetByRegistrationID(obj.RegistrationID, null);
							if (gaList != null && gaList.TotalRecords > 0) 
							{
								foreach(var ga in gaList)
								{
									vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<GradebookStudentProgressItem, Data.tw_GradebookStudentProgressItem, GradebookStudentProgressItem.Full, System.Guid, GradebookStudentProgressItem.App>.Delete(ga.GradebookStudentProgressItemID, true);
									if (!vrc.WasSuccessful) return vrc;
								}
							}
						}
					
						//RegistrationJoinAssessmentPeriod
						{
							var gaList = RegistrationJoinAssessmentPeriod.App.GetByRegistrationID(obj.RegistrationID, null);
							if (gaList != null) 
							{
								foreach(var ga in gaList)
								{
									var assessmentNarratives = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(ga.RegistrationJoinAssessmentPeriodID, null);

									foreach (var an in assessmentNarratives)
									{
										vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<AssessmentNarrative, Data.tw_AssessmentNarrative, AssessmentNarrative.Full, System.Guid, AssessmentNarrative.App>.Delete(an.AssessmentNarrativeID, true);
										if (!vrc.WasSuccessful) return vrc;
									}

									var emimList = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(ga.RegistrationJoinAssessmentPeriodID, null);

									foreach(var emim in emimList)
									{
										vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, Data.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full, System.Guid, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App>.Delete(emim.EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID, true);
										if (!vrc.WasSuccessful) return vrc;
									}
										
									
									vrc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, Data.tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, System.Guid, RegistrationJoinAssessmentPeriod.App>.Delete(ga.RegistrationJoinAssessmentPeriodID, true);
								}
							}
						}
					}
					
                    #endregion

					// Complete runs only when every collected result succeeded.
					if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                }
                
            }
        }

       
       
        /// <summary>
        /// Adds display and report fields to the stored registration. XmlType names it
        /// RegistrationFull for XML serialization.
        /// </summary>
        [XmlType("RegistrationFull", Namespace = "https://www.schemas.example/schemas/RegistrationFull")]
        public class Full : Registration, IExtend<Registration, Registration.Full>

        {
            public Full() {}

            /// <summary>
            /// Copies values from any source object through ApplicationCommon.Apply, as GetByCourse
            /// does with search rows.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

			
			
             
            
            /// <summary>
            /// NewFull sets this to "course title, term title".
            /// </summary>
            public string CourseTitle { get; set; }
            
            [DataField]
            [NiceName("Credit Type")]
            public string CreditTypeTitle { get; set; }
            
            [DataField]
            [NiceName("Enrollment")]
            public string EnrollmentTitle { get; set; }

            /// <summary>
            /// StudentID, together with TermTitle, FinalAssessment, SearchName, Left, LeftStatus
            /// and LeftDate, shares its name with a key in App.AdditionalSelections.
            /// </summary>
            public Guid? StudentID { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string TeacherFirstName { get; set; }
            public string TeacherLastName { get; set; }

            public string TermTitle { get; set; }
            public Guid? ProgramID { get; set; }
            public string ProgramTitle { get; set; }
            public Guid? AssessmentID { get; set; }
            public string AssessmentTitle { get; set; }
            /// <summary>
            /// GetByCourse fills this with a cleaned narrative preview, which may end in "...".
            /// </summary>
            public string AssessmentNarrativeText { get; set; }
            public Guid? RegistrationJoinAssessmentPeriodID { get; set; }
            public string FinalAssessment { get; set; }

            public string SearchName { get; set; }
            public List<GradebookEntry.Full> Entries { get; set; }
            public GradebookEntry.Full Summary { get; set; }
            public Guid? TeacherID { get; set; }
            public string TeacherTitle { get; set; }
            public bool IsBreakRow { get; set; }
            public bool UseGradebookCategories { get; set; }
            public string AssessmentPeriodTitle { get; set; }
            public List<Galsanex.Common.Admin.Views.PickListItem> Scales { get; set; }
            public List<Galsanex.Common.Admin.Views.PickListItem> Specials { get; set; }
            public bool HasCategoryFilter { get; set; }
            public Boolean Left { get; set; }
            public string LeftStatus { get; set; }
            /// <summary>
            /// Held as text, not as a DateTime.
            /// </summary>
            public string LeftDate { get; set; }

            public string StudentEmail { get; set; }
            
			
           
        }

        #region System Filters
        public class SystemFilters
        {
           
        }

        #endregion

        /// <summary>
        /// Offers every registration, with no filter applied.
        /// </summary>
        public class RegistrationPickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {
                var ret = new List<PickListItem>();

                // Results are sorted by RegistrationID.
                var m = QueryModifier.EnsureDefaultSorting(null, "RegistrationID");
                
                PagedResult<Registration.Full> results = null;

                var good = true;

                if (good) results = App.Search(m);

                // A null or empty result gives a single "None to display" item with a null value,
                // so the list is never empty.
                if (results == null || results.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };

                
				// Each item shows and stores the registration ID as text.
				foreach(var r in results) { ret.Add(new PickListItem(r.RegistrationID.ToString(), r.RegistrationID.ToString())); }
                return ret;
            }

            /// <summary>
            /// The setter discards any value, so the getter keeps returning Registration.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Registration); } set { } }
            public override Type FinderType { get { return typeof(Views.RegistrationView); } }
            
        }
    }
}
