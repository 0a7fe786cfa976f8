/*
 * Builds a fixed list of payment types as pick-list items, each pairing a display label with one
 * of the class's constant values. Most items show the constant itself as their text. The eCheck
 * and both offline entries show a separate label but store the constant, so code reading a stored
 * value should compare it against the constants rather than the labels.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class AllPaymentTypesGoldenCopyPickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string CreditCard = "Credit Card";
		public const string eCheck = "eCheck";
		public const string CreditCardOffline = "Offline Credit Card";
		public const string eCheckOffline = "Offline eCheck";
		public const string Check_AlsoOfflineForTM = "Check";
		public const string Other = "Other";
		public const string Cash = "Cash";
		public const string Adjustment = "Adjustment";
		public const string PayrollDeduction = "Payroll Deduction";
		public const string SavedPaymentMethod = "Saved Payment Method";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			// The order of the Add calls sets the display order, which is not the order the
			// constants are declared in; for example, Saved Payment Method is shown third.
			List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
			
			items.Add(new Common.Admin.Views.PickListItem(CreditCard, CreditCard));
			items.Add(new Common.Admin.Views.PickListItem("eCheck/ACH", eCheck));
			items.Add(new Common.Admin.Views.PickListItem(SavedPaymentMethod, SavedPaymentMethod));
			items.Add(new Common.Admin.Views.PickListItem("Credit Card (Offline)", CreditCardOffline));
			items.Add(new Common.Admin.Views.PickListItem("eCheck/ACH (OFfline)", eCheckOffline));
			items.Add(new Common.Admin.Views.PickListItem(Check_AlsoOfflineForTM, Check_AlsoOfflineForTM));
			items.Add(new Common.Admin.Views.PickListItem(Cash, Cash));
			items.Add(new Common.Admin.Views.PickListItem(Adjustment, Adjustment));
			items.Add(new Common.Admin.Views.PickListItem(PayrollDeduction, PayrollDeduction));
			items.Add(new Common.Admin.Views.PickListItem(Other, Other));
			
            return items;
			
        }
    }
}
