/*
 * Asks whether every installment's payment is identical and stores the answer as the strings
 * "True" or "False", which match the Automatic and Manual constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class RecurDonationTemplateAutomaticPaymentsPickList : PickList {
    public const string Automatic = "True";
    public const string Manual = "False";

    public override List<PickListItem> GetItems(object key) {
      // "Not sure" stores the same "False" as "No", so it is treated as manual.
      var Items = new List<PickListItem>() {
        new PickListItem("Yes, payment is identical for each installment", true.ToString()),
        new PickListItem("No, some payment details (e.g., check number) will vary for each installment", false.ToString()),
        new PickListItem("Not sure", false.ToString()),
      };
      return Items;
    }
  }
}
