/*
 * A FilterConditionView whose four save actions (Save, SaveAndClose, SaveAndNew and
 * SaveAndContinue) come from the base class with OperatingOnTypes set to a list holding only
 * SecondaryCustomFiltersForReportPickList. Everything else is inherited unchanged.
 * SecondaryFilterView names this type in its ChangeTabViewType call.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    public class SecondaryFilterConditionView : FilterConditionView
    {
        public override Galsanex.Common.Admin.Views.ActionConfiguration Save
        {
            get
            {
                // The base action is read first, and then its list is replaced, not appended to,
                // so any types the base already listed are dropped. The three getters below repeat
                // this step for their own base actions.
                var saveAction = base.Save;
                saveAction.OperatingOnTypes = new List<System.Type>()
                {
                    typeof(SecondaryCustomFiltersForReportPickList),
                };
                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndClose
        {
            get
            {
                var saveAction = base.SaveAndClose;
                saveAction.OperatingOnTypes = new List<System.Type>()
                {
                    typeof(SecondaryCustomFiltersForReportPickList),
                };
                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndNew
        {
            get
            {
                var saveAction = base.SaveAndNew;
                saveAction.OperatingOnTypes = new List<System.Type>()
                {
                    typeof(SecondaryCustomFiltersForReportPickList),
                };
                return saveAction;
            }
        }
        public override Galsanex.Common.Admin.Views.ActionConfiguration SaveAndContinue
        {
            get
            {
                var saveAction = base.SaveAndContinue;
                saveAction.OperatingOnTypes = new List<System.Type>()
                {
                    typeof(SecondaryCustomFiltersForReportPickList),
                };
                return saveAction;
            }
        }
    }
}
