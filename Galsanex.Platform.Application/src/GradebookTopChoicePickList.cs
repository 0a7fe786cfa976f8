/*
 * Supplies option lists for gradebook screens, each class overriding PickList.GetItems to return
 * pairs of display text and stored value. Most of the fixed lists use each public constant as both
 * text and value, so a saved selection can be compared directly against those constants. The
 * data-driven lists read a ParameterDictionary passed as the key and take a course or gradebook
 * Guid from it. They query the matching App class and project the rows into items. They return
 * null rather than an empty list when the needed ID is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Two fixed options whose display text doubles as the stored value, shown in the order listed
    /// with ChooseSettings first.
    /// </summary>
    public class GradebookSetupTopChoicePickList : PickList
    {
        public const string CopyFrom = "Copy From Other Course";
        public const string ChooseSettings = "Choose Settings";
        public override List<PickListItem> GetItems(Object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(ChooseSettings, ChooseSettings),
                new PickListItem(CopyFrom, CopyFrom),
            };
        }
    }
    /// <summary>
    /// Two fixed options, again with text equal to value, so a saved choice equals SettingsOnly or
    /// SettingsAndAssignments exactly.
    /// </summary>
    public class GradebookSetupCopyFromPickList : PickList
    {
        public const string SettingsOnly = "Settings Only";
        public const string SettingsAndAssignments = "Settings AND Assignments";
        public override List<PickListItem> GetItems(Object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(SettingsOnly, SettingsOnly),
                new PickListItem(SettingsAndAssignments, SettingsAndAssignments),
            };
        }
    }

    public class CopyGradebooksFromPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            // Any key that is not a ParameterDictionary, including null, is replaced by an empty
            // dictionary, which has no CourseID and so leads to a null result.
            var parameters = key as ParameterDictionary ?? new ParameterDictionary();
            if (parameters == null) return null;
            var courseID = parameters.GetValueOr<Guid?>("CourseID", null);
            if (!courseID.HasValue) return null;
            var copyTargets = Gradebook.App.GetPossibleCopyTargets(courseID.Value);
            return copyTargets.Select(x => new PickListItem(x.Title + " - " + x.TermTitle, x.CourseID.ToString())).ToList<PickListItem>();
        }
    }

    public class GradebookCategoriesForGradebookPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            if (parameters == null) return null;
            // An explicit GradebookID wins, GradebookByCourseID is read only when GradebookID is
            // missing, and if both are missing the ID stays null.
            Guid? gradebookID = parameters.GetValueOr<Guid?>("GradebookID", parameters.GetValueOr<Guid?>("GradebookByCourseID", null));
            // With no gradebook ID given, fall back to the gradebook of the CourseID; if there is
            // no course ID or the course has no gradebook, the ID stays null and null is returned
            // below.
            if (gradebookID==null)
            {
                var courseID = parameters.GetValueOr<Guid?>("CourseID", null);
                if (courseID.HasValue)
                {
                    var gradebook = Gradebook.App.GetByCourse(courseID.Value);
                    if (gradebook != null) gradebookID = gradebook.GradebookID;
                }
            }
            if (!gradebookID.HasValue) return null;
            var gradebookCategories = GradebookCategory.App.GetForGradebook(gradebookID.Value);
            // OrderBy on the negated HasValue puts false before true, so categories with a
            // GradebookID come first and those without one follow, each group sorted by title; a
            // gradebook-bound Quizzes precedes an unbound Exams.
            return gradebookCategories.OrderBy(x => !x.GradebookID.HasValue).ThenBy(x=>x.Title).Select(x => new PickListItem(x.Title, x.GradebookCategoryID.ToString())).ToList<PickListItem>();
        }
    }

    public class GradebookCategoriesForCoursePickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            if (parameters == null) return null;
            var courseID = parameters.GetValueOr<Guid?>("CourseID", null);
            if (!courseID.HasValue) return null;
            var gradebookCategories = GradebookCategory.App.GetAllByCourseID(courseID.Value);
            // Unlike the gradebook list, the course's categories are sorted by title alone, with
            // no grouping by GradebookID.
            return gradebookCategories.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.GradebookCategoryID.ToString())).ToList<PickListItem>();
        }
    }

    public class GradebookShowLeftPickList : PickList
    {
        public const string HideLeft = "Hide";
        public const string ShowLeft = "Show";
        public const string OnlyLeft = "OnlyLeft";
        public override List<PickListItem> GetItems(Object key)
        {
            // Only the label changes to mark the client default: with a setting of Show, the
            // second item reads "(Default) Show All Students" while its value stays Show.
            string defaultValue = ClientSettings.DefaultFilterForGradebook.GetValue();
            return new List<PickListItem>()
            {
                new PickListItem((defaultValue == HideLeft ? "(Default) " : "") +"Hide Attrition Students", HideLeft),
                new PickListItem((defaultValue == ShowLeft ? "(Default) " : "") +"Show All Students", ShowLeft),
                new PickListItem((defaultValue == OnlyLeft ? "(Default) " : "") +"Hide Active Students", OnlyLeft)
            };
        }
    }

    public class GradebookSpecialNotationActionsPickList : PickList
    {
        public const string FullCredit = "Full Credit";
        public const string NoCredit = "No Credit";
        public const string Ignore = "Ignore";
        public override List<PickListItem> GetItems(Object key)
        {
            // Text equals value for each option, with Ignore listed ahead of FullCredit and
            // NoCredit.
            return new List<PickListItem>()
            {
                new PickListItem(Ignore, Ignore),
                new PickListItem(FullCredit, FullCredit),
                new PickListItem(NoCredit, NoCredit)
            };
        }
    }

    public class GradingTypePickList : PickList
    {
        public const string Scale = "Scale";
        public const string Points = "Points";
        public const string Percentage = "Percentage";
        public const string OutOf = "Out Of";
        public override List<PickListItem> GetItems(Object key)
        {
            // The four grading types are offered in a fixed order, and the constants double as
            // both label and stored value.
            return new List<PickListItem>()
            {
                new PickListItem(Scale, Scale),
                new PickListItem(Points, Points),
                new PickListItem(Percentage, Percentage),
                new PickListItem(OutOf, OutOf)
            };
        }
    }

    public class ProgressDefaultGradebookScaleTemplateItemsPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            var parameters = key as Common.Lib.ParameterDictionary ?? new ParameterDictionary();
            // Unlike the other data-driven lists, a missing CourseID is not rejected up front but
            // falls through to the final null.
            var courseID = parameters.GetValueOr<Guid?>("CourseID", null);
            
            if (courseID.HasValue)
            {
                var items = GradebookScaleItemTemplate.App.GetForCourse(courseID.Value);
                if (items == null) return null;
                // Abbreviations serve as both label and value, so the stored selection is the
                // abbreviation itself rather than an ID.
                return items.Select(x => new PickListItem(x.Abbreviation, x.Abbreviation)).ToList();

            }
            return null;
        }
    }

}
