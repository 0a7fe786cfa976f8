using System;
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Get a picklist of possible program choices -- including a specific program or
    /// a program group
    /// </summary>
    public class ProgramChoicePickList : PickList
    {
        /// <summary>
        /// Each constant is both label and value, so a selected choice compares directly against
        /// it.
        /// </summary>
        public const string PROGRAM = "By Program";
        public const string PROGRAMGROUP = "By Program Group";

        /// <summary>
        /// Subclasses append to this list, so these two items always come first.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() { new PickListItem(PROGRAM, PROGRAM), new PickListItem(PROGRAMGROUP, PROGRAMGROUP) };
        }

        /// <summary>
        /// Validates whether the ProgramChoice (By Group or By Program) is set with the appropriate key value 
        /// for program or programgroup selection.
        /// </summary>
        /// <param name="ProgramChoice">By Program or By Group</param>
        public static ValidationResultCollection ValidateWithRequireWithThrow(string ProgramChoice, Guid? ProgramID, Guid? ProgramGroupID, 
                                                                              Guid? StartProgramID, Guid? EndProgramID)
        {

            var ans = ValidationResultCollection.Success;

            // Only the ID for the chosen mode is checked, e.g. "By Program" with a ProgramGroupID
            // but no ProgramID still fails.
            if (ProgramChoice == PROGRAM)
            {
                if (ProgramID == null)
                    ans.AddResult("ProgramID", "Please provide a Program");
                
            }
            else if (ProgramChoice == PROGRAMGROUP)
            {
                if(ProgramGroupID == null)
                     ans.AddResult("ProgramGroupID", "Please provide a Program Group");
                
            }
            else if (ProgramChoice == ProgramChoiceWithRangePickList.RANGE)
            {

                if (StartProgramID == null && EndProgramID != null)
                    ans.AddResult("StartProgramID", "Please provide a Starting Program");

                if (StartProgramID != null && EndProgramID == null)
                    ans.AddResult("EndProgramID", "Please provide an Ending Program");

                // When both ends are missing, one combined message is reported under
                // StartProgramID. When only one end is missing, that end is named.
                if (StartProgramID == null && EndProgramID == null)
                    ans.AddResult("StartProgramID", "Please provide a Starting and Ending Program");

            }
            // Any other choice, including null, "All" or an unknown string, returns with no
            // results added.
            return ans;
        }
    }

    /// <summary>
    /// Adds a program range choice to the program choices
    /// </summary>
    public class ProgramChoiceWithRangePickList : ProgramChoicePickList
    {
        public const string RANGE = "By Range";

        public override List<PickListItem> GetItems(object key)
        {
            // "By Range" is appended after the two base choices. The key is not used.
            var items = base.GetItems(null);
            items.Add(new PickListItem(RANGE, RANGE));
            return items;
        }
    }

    /// <summary>
    /// Adds an "All" choice to the program choices with range
    /// </summary>
    public class ProgramChoiceWithRangeWithAllPickList : ProgramChoiceWithRangePickList
    {
        public const string ALL = "All";

        public override List<PickListItem> GetItems(object key)
        {
            var items = base.GetItems(null);
            // The final order is Program, Program Group, Range, All.
            items.Add(new PickListItem(ALL, ALL));
            return items;
        }
    }
}
