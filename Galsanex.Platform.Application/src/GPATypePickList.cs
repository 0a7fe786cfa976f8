/*
 * Offers four fixed GPA kinds. Each constant is used as both label and value, so the stored value
 * is the full display text.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class GPATypePickList : PickList
    {
        /// <summary>
        /// Changing any of these strings changes what gets saved, so selections stored earlier
        /// would no longer match an item in this list.
        /// </summary>
        public const string GPA = "GPA";
        public const string WEIGHTEDGPA = "Weighted GPA";
        public const string ACADEMICGPA = "College Admission GPA (Academic GPA)";
        public const string ACADEMICWEIGHTEDGPA = "College Admission Weighted GPA (Academic Weighted GPA)";

        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            System.Collections.Generic.List<PickListItem> items = new System.Collections.Generic.List<PickListItem>
            {
                new PickListItem( GPA, GPA ),
                new PickListItem( WEIGHTEDGPA, WEIGHTEDGPA ),
                new PickListItem( ACADEMICGPA, ACADEMICGPA ),
                new PickListItem( ACADEMICWEIGHTEDGPA, ACADEMICWEIGHTEDGPA )
            };

            return items;
        }
    }
}
