/*
 * Builds three actions for the client setting view. Save and Close reuses the view's Save action
 * with a different command, label and close behaviour. Close comes from the shared action library.
 * Reconcile Holidays runs a lambda that calls Setting.App.Reconcile and then writes fifteen
 * holiday flags taken from the submitted parameters into the client settings. After all fifteen
 * flags are written, it calls the five-year holiday reconciliation and hands its validation result
 * back as the action's outcome.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {
	public partial class ClientSettingView : ViewConfiguration {
		#region Actions
		public virtual ActionConfiguration SaveAndClose {
			get {
				// Starts from the configuration returned by Save and overrides only the command,
				// label, close flag and transactional visibility, so every other Save setting
				// carries over.
				var action = this.Save;
				action.Command = "SAVEANDCLOSE";
				action.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
				action.Close = true;
				// Keeps the button visible inside transactional views.
				action.HideWhenTransactional = false;
				return action;
			}
		}
	    /// <summary>
	    /// The two strings are passed straight to the library helper.
	    /// </summary>
	    public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");
		public ActionConfiguration ReconcileHolidays {
			get {
		        var action = new ActionConfiguration();
		        action.Command = "RECONCILE";
		        // The dirty setting and ResetDirty together govern how the action interacts with
		        // unsaved edits in the view.
		        action.Dirty = new DirtyConfiguration() {DisableUntil = true};
		        action.SecureWith = new ViewSecurity(typeof(ClientSetting), "EDIT");
		        action.ResetDirty = true;
		        // The action needs a selection; if none is made, the first row is selected
		        // automatically.
		        action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
		        action.Label = LabelConfiguration.TextAndIcon("Save Selections & Reconcile Holidays for the Next Five Years", "tw-icon-attachresource");
		        action.Mask = "Reconciling....";
		        // The parameter bag p supplies the form values.
		        action.Method = MethodConfiguration
		            .LambdaMethod((p) => {
		                Setting.App.Reconcile();
		                // Any missing key falls back to the default given here. Eight keys default
		                // to true and seven to false, so an empty parameter bag still writes a
		                // complete set of flags.
		                var holidayCanadaDayBool = p.GetValueOr("HolidayCanadaDayBool", false);
		                var holidayChristmasBool = p.GetValueOr("HolidayChristmasBool", true);
		                var holidayCivicHolidayBool = p.GetValueOr("HolidayCivicHolidayBool", false);
		                var holidayColumbusDayBool = p.GetValueOr("HolidayColumbusDayBool", false);
		                var holidayFamilyDayBool = p.GetValueOr("HolidayFamilyDayBool", false);
		                var holidayGoodFridayBool = p.GetValueOr("HolidayGoodFridayBool", false);
		                var holidayIndependenceDayBool = p.GetValueOr("HolidayIndependenceDayBool", true);
		                var holidayLaborDayBool = p.GetValueOr("HolidayLaborDayBool", true);
		                var holidayMemorialDayBool = p.GetValueOr("HolidayMemorialDayBool", true);
		                var holidayMLKBool = p.GetValueOr("HolidayMLKBool", true);
		                var holidayNewYearsBool = p.GetValueOr("HolidayNewYearsBool", true);
		                var holidayThanksgivingCANBool = p.GetValueOr("HolidayThanksgivingCANBool", false);
		                var holidayThanksgivingUSABool = p.GetValueOr("HolidayThanksgivingUSABool", true);
		                var holidayVeteransDayBool = p.GetValueOr("HolidayVeteransDayBool", true);
		                var holidayVictoriaDayBool = p.GetValueOr("HolidayVictoriaDayBool", false);
		                // Each flag is written from its own parameter, whatever value was stored
		                // before.
		                ClientSettings.HolidayCanadaDayBool.SetValue(holidayCanadaDayBool);
		                ClientSettings.HolidayChristmasBool.SetValue(holidayChristmasBool);
		                ClientSettings.HolidayCivicHolidayBool.SetValue(holidayCivicHolidayBool);
		                ClientSettings.HolidayColumbusDayBool.SetValue(holidayColumbusDayBool);
		                ClientSettings.HolidayFamilyDayBool.SetValue(holidayFamilyDayBool);
		                ClientSettings.HolidayGoodFridayBool.SetValue(holidayGoodFridayBool);
		                ClientSettings.HolidayIndependenceDayBool.SetValue(holidayIndependenceDayBool);
		                ClientSettings.HolidayLaborDayBool.SetValue(holidayLaborDayBool);
		                ClientSettings.HolidayMemorialDayBool.SetValue(holidayMemorialDayBool);
		                ClientSettings.HolidayMLKBool.SetValue(holidayMLKBool);
		                ClientSettings.HolidayNewYearsBool.SetValue(holidayNewYearsBool);
		                ClientSettings.HolidayThanksgivingCANBool.SetValue(holidayThanksgivingCANBool);
		                ClientSettings.HolidayThanksgivingUSABool.SetValue(holidayThanksgivingUSABool);
		                ClientSettings.HolidayVeteransDayBool.SetValue(holidayVeteransDayBool);
		                ClientSettings.HolidayVictoriaDayBool.SetValue(holidayVictoriaDayBool);
		                // This call runs only after all flags are set, and its validation is the
		                // lambda's return value.
		                var validation = HolidayList.App.ReconcileHolidaysForNextFiveYears();
		                return validation;
		            });
		        return action;
			}
		}
        #endregion
    }
}
