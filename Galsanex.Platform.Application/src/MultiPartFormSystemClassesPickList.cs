/*
 * Offers four record classes (enrollments, people, lead applications and lead contracts) as items
 * valued by each class's system class ID in text form.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormSystemClassesPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			// Each ID comes from calling GetSystemClassId on a newly constructed instance of that
			// class.
			return new List<Common.Admin.Views.PickListItem> ( ) {
				new Common.Admin.Views.PickListItem("Enrollments", new Enrollment().GetSystemClassId().ToString()),
				new Common.Admin.Views.PickListItem("People", new Person().GetSystemClassId().ToString()),
				new Common.Admin.Views.PickListItem("Lead Applications", new LeadApplication().GetSystemClassId().ToString()),
				new Common.Admin.Views.PickListItem("Lead Contracts", new LeadContract().GetSystemClassId().ToString()),
				
			} ;
        }
    }
}
