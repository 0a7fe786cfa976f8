/*
 * Offers four GPA kinds, with readable labels and compact stored values.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class XAPGpaChoice : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Each constant's value equals its own name, so stored text can be compared directly with
        /// these constants.
        /// </summary>
        public const string GPA = "GPA";
        public const string HonorsGPA = "HonorsGPA";
        public const string CollegeAdmissionGPA = "CollegeAdmissionGPA";
        public const string CollegeAdmissionHonorsGPA = "CollegeAdmissionHonorsGPA";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // Labels expand each value, so for example CollegeAdmissionHonorsGPA is shown as
            // "College Admissions Honors GPA". The plural "Admissions" appears only in the labels.
            return new List<PickListItem>(){
                new PickListItem("Regular GPA", GPA),
                new PickListItem("Honors GPA", HonorsGPA),
                new PickListItem("College Admissions GPA", CollegeAdmissionGPA),
                new PickListItem("College Admissions Honors GPA", CollegeAdmissionHonorsGPA)
            };
        }
    }

}
