/*
 * Picks the Course or Teacher pick list from ParentSystemClassID, matched against the class ids of
 * newly created instances. It passes ParentID on as CourseID or TeacherID in the same dictionary.
 * Any other class id, including the default -1 when none is given, returns null.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class FeedbackParentTypePicklist : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();

            int? sci = pd.GetValueOr<int?>("ParentSystemClassID", -1);
            Guid? ParentID = null;
            try
            {
                // Any exception while reading ParentID is swallowed, leaving it null.
                ParentID = pd.GetValueOr<Guid?>("ParentID", null);
            }
            catch (Exception) { }


            if (sci == (new Course()).GetSystemClassId())
            {
                // When the caller passed a ParameterDictionary, this writes into the caller's own
                // instance, so the added key stays visible to it.
                pd["CourseID"] = ParentID;

                return new FeedbackCoursePickList().GetItems(pd);
            }
            else if (sci == (new Teacher()).GetSystemClassId())
            {
                pd["TeacherID"] = ParentID;

               return new Teacher.TeacherPickList().GetItems(pd);
            }
            else 
                return null;
        }
        public override Type OperatingOnType
        {
            get { return typeof(FeedbackReceiver); }
            // Assignments are ignored, so the getter always reports FeedbackReceiver.
            set { }
        }

    }
}
