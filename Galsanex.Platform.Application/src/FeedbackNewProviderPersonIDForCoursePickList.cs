/*
 * Lists people who could be added as feedback providers for the course that owns a feedback
 * receiver. Students already holding an active provider on that receiver are left out. It loads
 * the receiver, takes its ParentID as the course, and gets the possible providers using the
 * dictionary's query modifiers. It then looks up each remaining student's person for the label and
 * id.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public class FeedbackNewProviderPersonIDForCoursePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // fill the picklist
            List<PickListItem> toReturn = new List<PickListItem>();

            ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();

            // which feedback receiver is in question?
            Guid? feedbackReceiverID = pd.GetValueOr<Guid?>("FeedbackReceiverID", null);
            // A missing FeedbackReceiverID throws instead of returning an empty list.
            if (!feedbackReceiverID.HasValue) throw new Exception("No FeedbackReceiverID Provided");
            FeedbackReceiver fr = FeedbackReceiver.App.Get(feedbackReceiverID.Value);
            // The receiver's ParentID is used as the course id and may be null.
            Guid? courseID = fr.ParentID;

            // get all possible
            PagedResult<FeedbackProvider.Full> fpfs = FeedbackProvider.App.GetByFeedbackReceiverID(feedbackReceiverID.Value, null);
            List<PossibleProviderShape> possible = FeedbackProvider.App.GetPossibleFeedbackProvidersForCourse(courseID, pd.GetQueryModifiers());
            // With no candidates, the result is a single item with a null value.
            if (possible == null || possible.Count == 0) return new List<PickListItem>() { new PickListItem("None to display", null) };
            else
            {
                foreach (PossibleProviderShape ce in possible)
                {
                    Student student = Student.App.Get(ce.StudentID);

                    // is there a provider for this already?
                    bool skip = false;
                    // Only active providers block a student, so a student whose provider was
                    // deactivated is offered again.
                    foreach (FeedbackProvider.Full ts in fpfs)
                        if (ts.StudentID == ce.StudentID && ts.Active) skip = true;

                    if (skip) continue;

                    Person person = Person.App.Get(student.PersonID);
                    // The value is the person's id, not the student's id, and the label is first
                    // name, a space, then last name.
                    toReturn.Add(new PickListItem(string.Format("{0} {1}", person.Firstname, person.Lastname), person.PersonID.ToString()));
                }
                return toReturn;
            }
        }
    }
}
