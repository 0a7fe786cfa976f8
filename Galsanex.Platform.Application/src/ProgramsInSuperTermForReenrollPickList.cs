/*
 * Lists the programs a lead may re-enroll in within a super term, in the order the eligibility
 * lookup returns them. Both a LeadID and a super term ID are required, and null is returned
 * otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class ProgramsInSuperTermForReenrollPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null;
      else {
        var LeadID = Config.GetValueOr<Guid?>("LeadID", null);
        // SuperTermID takes precedence, and SuperTermForReenrollID is read only as its fallback
        // default.
        var SuperTermID = Config.GetValueOr<Guid?>("SuperTermID", Config.GetValueOr<Guid?>("SuperTermForReenrollID", null));
        if (LeadID == null || SuperTermID == null) return null;
        var Lead = Galsanex.Platform.Application.Lead.App.Get(LeadID.Value);
        // A lead ID that finds no lead also yields null, whereas a null program lookup yields an
        // empty list.
        if (Lead == null) return null;
        var items = new List<PickListItem>();
        var programs = Galsanex.Platform.Application.Program.App.GetEligibleForLeadReenrollment(LeadID.Value, SuperTermID.Value);
        if (programs != null) {
          items = programs.Select(x => new PickListItem(x.Title, x.ProgramID.ToString())).ToList();
        }
        return items;
      }
    }
  }
}
