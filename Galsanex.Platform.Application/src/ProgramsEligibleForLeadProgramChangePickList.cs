/*
 * Lists the programs tied to the super term of the lead named by the LeadID key entry, sorted by
 * Order, with the program ID as value. Returns null when the ID is absent or the program lookup
 * returns null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class ProgramsEligibleForLeadProgramChangePickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null;
      else {
        var LeadID = Config.GetValueOr<Guid?>("LeadID", null);
        if (LeadID == null) return null;
        // The lead is loaded only to read its SuperTermID.
        var lead = Lead.App.Get(LeadID.Value);
        var programs = Galsanex.Platform.Application.Program.App.GetTiedToSuperTermByEnrollmentConfigurationAll(lead.SuperTermID);
        if (programs == null) return null;
        else return programs.OrderBy(x => x.Order).Select(x => new PickListItem(x.Title, x.ProgramID.ToString())).ToList();
      }
    }
  }
}
