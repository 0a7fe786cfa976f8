/*
 * Lists the programs in a super term from its term-program join rows, ordered by Order, with each
 * program ID kept once at its first position. With no super term ID it returns the full program
 * pick list instead of an empty one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class ProgramsInSuperTermPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null;
      else {
        var items = new List<PickListItem>();
        // The keys are checked in the order SuperTermID, then CopyToSuperTermID, then
        // SuperTermForReenrollID, and the first one present is used.
        var superTermID = Config.GetValueOr<Guid?>("SuperTermID", Config.GetValueOr<Guid?>("CopyToSuperTermID", Config.GetValueOr<Guid?>("SuperTermForReenrollID", null)));
        if (superTermID == null) {
          return new Program.ProgramPickList().GetItems(null);
        } else {
          var programs = TermJoinProgram.App.GetBySuperTermID(superTermID.Value);
          if (programs != null) {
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
}
