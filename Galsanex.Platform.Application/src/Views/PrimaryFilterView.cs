/*
 * A FilterView with two changes. In its edit form, ChangeTabViewType is asked to turn
 * FilterConditionView into PrimaryFilterConditionView. Its four save actions get OperatingOnTypes
 * replaced by a list containing only PrimaryCustomFiltersForReportPickList.
 * PrimaryFilterConditionView sets that same single type on its own save actions, so the filter
 * view and the condition view it names carry matching settings.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    public class PrimaryFilterView : FilterView
    {
        public override Galsanex.Common.Admin.Views.LayoutConfiguration EditForm
        {
            get
            {
                // The base form is read first and changed before it is returned. The change runs
                // over editForm.Items, with FilterConditionView as the type to replace and
                // PrimaryFilterConditionView as the new one.
                var editForm = base.EditForm;
                Common.Admin.Views.Extensions.ChangeTabViewType(editForm.Items, typeof(FilterConditionView), typeof(PrimaryFilterConditionView));
                return editForm;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration Save
        {
            get
            {
                // A new list takes the place of whatever OperatingOnTypes the base Save held;
                // SaveAndClose, SaveAndNew and SaveAndContinue below do the same to their own base
                // actions.
                var saveAction = base.Save;
                saveAction.OperatingOnTypes = new List<System.Type>
                {
                    typeof(PrimaryCustomFiltersForReportPickList)
                };
                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndClose
        {
            get
            {
                var saveAction = base.SaveAndClose;
                saveAction.OperatingOnTypes = new List<System.Type>
                {
                    typeof(PrimaryCustomFiltersForReportPickList)
                };

                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndNew
        {
            get
            {
                var saveAction = base.SaveAndNew;
                saveAction.OperatingOnTypes = new List<System.Type>
                {
                    typeof(PrimaryCustomFiltersForReportPickList)
                };

                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndContinue
        {
            get
            {
                var saveAction = base.SaveAndContinue;
                saveAction.OperatingOnTypes = new List<System.Type>
                {
                    typeof(PrimaryCustomFiltersForReportPickList)
                };

                return saveAction;
            }
        }
    }
}
