/*
 * Offers two record classes, enrollments and people, as items whose value is the system class ID,
 * in text form, read from a newly constructed instance of each class.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormInfoRequestSystemClassesPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			return new List<Common.Admin.Views.PickListItem> ( ) {
				new Common.Admin.Views.PickListItem("Enrollments", new Enrollment().GetSystemClassId().ToString()),
				new Common.Admin.Views.PickListItem("People", new Person().GetSystemClassId().ToString()),
				
			} ;
        }
    }
}
