/*
 * Lists the students linked to one person, in the order the lookup returns them. The person is
 * named by the PersonID entry of a ParameterDictionary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Gets Students for a specific person -- used for popping up on the
    /// PersonView
    /// </summary>
    public class StudentsForPersonPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var dictionary =(key as ParameterDictionary) ?? new ParameterDictionary();

            Guid? personID = dictionary.GetValueOr<Guid?>("PersonID", null);
            // A missing PersonID, or a key that is not a ParameterDictionary, returns null.
            if (personID == null)
               return null;

            var studentDataSet = Student.App.GetByPersonID(personID.Value).PagedData;

            if (studentDataSet == null || studentDataSet.Count == 0)
                return null;

            // Text uses the same format as the all-students list, title then identification in
            // parentheses; the value is the StudentID.
            return studentDataSet.Select(x => new PickListItem(x.PersonTitle + " (" + x.StudentIdentification + ")", x.StudentID.ToString())).ToList();
            


        }
    }
}
