/*
 * Holds two fixed pick lists. One gives attrition statuses, with descriptive labels over short
 * code values; the other gives filters for viewing admissions by attrition. Both ignore the key
 * and build a fresh list on each call.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class AttritionStatusesPickList : PickList
    {
        public const string CompletedThenLeft = "CompletedThenLeft";
        public const string Graduated = "Graduated";
        public const string LeftMidTerm = "LeftMidTerm";
        public const string CompletedTermsButIncompleteSchoolYear = "CompletedTermsButIncompleteSchoolYear";
        /// <summary>
        /// ReAdmit has no entry in GetItems, so it is never offered as a selectable value from this
        /// list.
        /// </summary>
        public const string ReAdmit = "ReAdmit";


        /// <summary>
        /// Returns four items in order: CompletedThenLeft, Graduated, LeftMidTerm,
        /// CompletedTermsButIncompleteSchoolYear. AttritionStatusNoGraduatePickList filters this
        /// output by the Graduated value.
        /// </summary>
        public override List<PickListItem> GetItems(dynamic key)
        {
            return new List<PickListItem>() {
                new PickListItem("Completed the full academic year but will not be returning next year", AttritionStatusesPickList.CompletedThenLeft),
                new PickListItem("Graduated", AttritionStatusesPickList.Graduated),
                new PickListItem("Did not complete a single term and did not complete the academic year (i.e., left mid term)", AttritionStatusesPickList.LeftMidTerm),
                new PickListItem("Completed one or more terms but did not complete the full academic year", AttritionStatusesPickList.CompletedTermsButIncompleteSchoolYear)
            };


        }
    }

    /// <summary>
    /// Each value names what stays visible: Active hides attrition students, Attrition hides active
    /// ones, and All shows everyone.
    /// </summary>
    public class AdmissionAttritionChoicesPickList : PickList
    {
        public const string Active = "Active";
        public const string AttritionOnly = "Attrition";
        public const string All = "All";


        public override List<PickListItem> GetItems(dynamic key)
        {
            return new List<PickListItem>() {
                new PickListItem("Hide Attrition Students",AdmissionAttritionChoicesPickList.Active ),
                new PickListItem("Hide Active Students", AdmissionAttritionChoicesPickList.AttritionOnly),
                new PickListItem("Show All Students", AdmissionAttritionChoicesPickList.All)
            };


        }
    }
}
