/*
 * Lists assessments for a quick assessment picker, narrowed to one assessment group when one can
 * be found. With CourseID, the group comes from the course's AssessmentGroupID; otherwise
 * RegistrationID is used to look up the group. With neither, or with no group found, no group
 * filter applies. The currently selected AssessmentID passes every filter, so an existing choice
 * still shows even if it is inactive or in another group.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AssessmentsForQuickAssessmentPickList : Assessment.AssessmentPickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            List<PickListItem> res = new List<PickListItem>();
            // Starts from every assessment; the later steps only remove entries.
            var assessments = Assessment.App.Search().PagedData;
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

            Guid? id = dict.GetValueOr<Guid?>("AssessmentID", null);
            Guid? courseID = dict.GetValueOr<Guid?>("CourseID", null);
            // CourseID takes priority. When it is present, RegistrationID is never read, even if
            // the course has no group.
            if (courseID != null)
            {
                var course = Course.App.Get(courseID ?? Guid.Empty);
                if (course != null && course.AssessmentGroupID != null)
                {
                    var assessment_group = AssessmentGroup.App.Get(course.AssessmentGroupID ?? Guid.Empty);
                    if (assessment_group != null)
                    {
                        assessments = (from x in assessments 
                                       where x.AssessmentGroupID == assessment_group.AssessmentGroupID || (id != null && id == x.AssessmentID) 
                                       select x).ToList();
                    }
                }
            }
            else
            {
                Guid? registrationID = dict.GetValueOr<Guid?>("RegistrationID", null);
                if (registrationID != null)
                {
                    var assessment_group = AssessmentGroup.App.GetByRegistrationID(registrationID ?? Guid.Empty);
                    if (assessment_group != null)
                    {
                        assessments = (from x in assessments where x.AssessmentGroupID == assessment_group.AssessmentGroupID || (id != null && id == x.AssessmentID) select x).ToList();
    
                    }
                }
            }

            //Only filter by actives where they are not selected
            assessments = (from x in assessments where x.Active || (id != null && id == x.AssessmentID) orderby x.Order select x).ToList();

            // Items follow Order after the active filter. For example, active assessments with
            // Order 1 and 3 plus an inactive selected one with Order 2 appear as 1, 2, 3.
            foreach (var assessment in assessments)
            {
                res.Add(new PickListItem(assessment.Title.ToString(), assessment.AssessmentID.ToString()));
            }

            return res;
        }
    }
}
