/*
 * Lists the programs in the super term of the lead enrollment configuration named by the
 * LeadEnrollmentConfigurationID key entry. The configuration is loaded first because its
 * SuperTermID is what leads to the term-program join rows. Returns null when no ID is given.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class ProgramsEligibleForLeadEnrollmentConfigurationPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null; 
      else {
        var items = new List<PickListItem>();
        var ConfigID = Config.GetValueOr<Guid?>("LeadEnrollmentConfigurationID", null);
        if (ConfigID == null) return null;
        var Config2 = LeadEnrollmentConfiguration.App.Get(ConfigID.Value);
        var programs = TermJoinProgram.App.GetBySuperTermID(Config2.SuperTermID);
        if (programs != null) {
          // A program can appear in several join rows, so values already added are skipped and
          // each program stays at its first position by Order. For example, rows A(1), B(2), A(3)
          // give A, B.
          foreach (var program in programs.OrderBy(x => x.Order)) {
            var programKey = program.ProgramID.ToString();
            if (items.Where(x => x.Value == programKey).Count() > 0) continue;
            items.Add(new PickListItem(program.ProgramTitle, programKey));
          }
        }
        return items;
      }
    }
  }
}
