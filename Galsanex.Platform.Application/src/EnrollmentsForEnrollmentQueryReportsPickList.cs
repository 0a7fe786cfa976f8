/*
 * Turns an enrollment query result into a pick list labelled by admission person and keyed by
 * enrollment id.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class EnrollmentsForEnrollmentQueryReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            //Pull the items appropriate for the situation
            List<PickListItem> items = new List<PickListItem>();

            // The whole dictionary is the query's criteria; a missing or non-dictionary key
            // returns null instead of an empty list.
            var parms = key as ParameterDictionary;
            if(parms != null)
            {
                var enrollments = Enrollment.App.RunEnrollmentQueryforPicklist(parms);

                return enrollments.Select(x => new PickListItem(x.AdmissionPersonTitle, x.EnrollmentID.ToString())).ToList();
            }

            return null;
        }
    }

    
}
