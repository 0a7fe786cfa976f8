/*
 * Lists the assessment periods that have no feedback receiver yet, for either a course or a
 * term-and-program parent. The ParentSystemClassID entry chooses the path. If it equals the Course
 * system class ID, periods come from CourseID, and those already having a FeedbackReceiver under
 * that course are removed. Otherwise periods come from TermID, and when ProgramID is given, those
 * with receivers under that program are removed. SetDefaults makes the list selectable, and
 * OperatingOnType reports AssessmentPeriod.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public class AssessmentPeriodsForProgramFeedback : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

            if (dict != null)
            {



                // A missing ParentSystemClassID reads as 0, which sends the call down the term
                // branch unless Course's system class ID is also 0.
                int parent_system_class_id = dict.GetValueOr<int>("ParentSystemClassID", 0);
                
                // A new Course instance is created here only to read its system class ID for the
                // comparison.
                if (parent_system_class_id == new Course().GetSystemClassId())
                {
                    Guid? course_id = dict.GetValueOr<Guid?>("CourseID", null);
                    if (course_id != null)
                    {
                        List<AssessmentPeriod.Full> ap_list = AssessmentPeriod.App.GetByCourseID(course_id ?? Guid.Empty).ToList();

                        if (ap_list != null)
                        {

                            //pre-screen, grab the ids of any that have receivers for this parent and remove them
                            //from our assessment list.
                            IEnumerable<Guid> receievers_ass_per = FeedbackReceiver.App.GetByParentID(course_id ?? Guid.Empty).Select(x => x.AssessmentPeriodID);
                            // For example, periods A, B and C, with a receiver already on B under
                            // this course, leave A and C to be offered.
                            ap_list.RemoveAll(x => receievers_ass_per.Contains(x.AssessmentPeriodID));

                            //now build out the items we want to send back.
                            List<PickListItem> result = new List<PickListItem>();

                            foreach(var item in ap_list)
                            {
                                // Course labels show the public message followed by the due date
                                // in short date format in parentheses.
                                result.Add(new PickListItem(
                                    $"{ item.PublicMessage } ({item.AssessmentDueDate:d})",
                                    item.AssessmentPeriodID.ToString()));
                            }

                            return result;
                        }
                    }
                }
                else
                {
                    Guid? term_id = dict.GetValueOr<Guid?>("TermID", null);
                    if (term_id != null)
                    {
                        List<AssessmentPeriod.Full> ap_list = AssessmentPeriod.App.GetByTermID(term_id ?? Guid.Empty).ToList();

                        if (ap_list != null)
                        {
                            //pre-screen, grab the ids of any that have receivers for this parent and remove them
                            //from our assessment list.
                            Guid? program_id = dict.GetValueOr<Guid?>("ProgramID", null);
                            // Without ProgramID no periods are removed, so every period in the
                            // term is offered.
                            if (program_id != null)
                            {
                                IEnumerable<Guid> receievers_ass_per = FeedbackReceiver.App.GetByParentID(program_id.Value).Select(x => x.AssessmentPeriodID);
                                ap_list.RemoveAll(x => receievers_ass_per.Contains(x.AssessmentPeriodID));
                            }

                            //now build out the items we want to send back.
                            List<PickListItem> result = new List<PickListItem>();

                            foreach (var item in ap_list)
                            {
                                // Term labels join the period type title, "due" and the short due
                                // date, then add " (final)" for final periods and a Yes or No for
                                // release to parents.
                                result.Add(new PickListItem(
                                    $"{ item.AssessmentPeriodTypeTitle } due { item.AssessmentDueDate:d}{ (item.IsFinal ? " (final)" : "") } (Released to Parents: { (item.ReleaseToParents ? "Yes" : "No") })",
                                    item.AssessmentPeriodID.ToString()));
                            }

                            return result;
                        }
                    }
                }
            }
            // A missing CourseID or TermID falls through to a single placeholder item with a null
            // value. A found but empty period list instead returns an empty result, not this
            // placeholder.
            return new List<PickListItem>().AddTo(new PickListItem("No Assessment Periods Available", null));
        }

        /// <summary>
        /// Sets selectable mode on the supplied configuration and returns that same instance.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Selectable;
            return config;
        }

        /// <summary>
        /// The getter always reports AssessmentPeriod. Values given to the setter go to the base
        /// class but do not change what this getter returns.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(AssessmentPeriod);
            }
            set
            {
                base.OperatingOnType = value;
            }
        }
    }
}
