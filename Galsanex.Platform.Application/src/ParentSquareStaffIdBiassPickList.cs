/*
 * Fixed two-entry list in which each constant, Employee or Teacher, serves as both its label and
 * its stored value.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ParentSquareStaffIdBiassPickList : PickList
    {
        public const string Employee = "Employee";
        public const string Teacher = "Teacher";

        public override List<PickListItem> GetItems(object key)
        {

            return new List<PickListItem>() { 
                new PickListItem(Employee, Employee), 
                new PickListItem(Teacher, Teacher)
            };
        }

    }
}
