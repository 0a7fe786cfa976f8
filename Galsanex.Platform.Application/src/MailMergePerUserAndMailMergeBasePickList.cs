/*
 * Lists the logged-in user's mail merges under the base named by the MailMergeBaseID key entry,
 * sorted by title with the mail merge ID as value. Returns null when the ID is absent or the
 * lookup returns null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class MailMergePerUserAndMailMergeBasePickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      var mailMergeBaseID = Config.GetValueOr<Guid?>("MailMergeBaseID", null);
      if (mailMergeBaseID == null) return null;
      var mailMerges = MailMerge.App.GetForLoggedInUser(mailMergeBaseID.Value);
      if (mailMerges == null) return null;
      else {
        return mailMerges.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.MailMergeID.ToString())).ToList();
      }
    }
  }
}
