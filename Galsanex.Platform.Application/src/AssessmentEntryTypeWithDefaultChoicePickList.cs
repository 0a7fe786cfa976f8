/*
 * Supplies three fixed choices for how an average's assessment type is set: take the course's
 * default, force a letter grade, or force a percentage.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Galsanex.Platform.Application
{
    public class AssessmentEntryTypeWithDefaultChoicePickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// These stored values are different strings from the constants in
        /// AssessmentEntryTypePickList, so values from the two lists can't be compared directly.
        /// </summary>
        public const string CourseDefault = "DefaultAssessmentTypeFromCourse";
        public const string LetterGrade = "ForceAveragetoLetterGrade";
        public const string Percentage = "ForceAveragetoPercentage";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Galsanex.Common.Admin.Views.PickListItem>
            {
                new Common.Admin.Views.PickListItem("Use Default Assessment Type From Course", CourseDefault),
                new Common.Admin.Views.PickListItem("Force Average to Letter Grade", LetterGrade),
                new Common.Admin.Views.PickListItem("Force Average to Percentage", Percentage)
            };
        }
    }
}
