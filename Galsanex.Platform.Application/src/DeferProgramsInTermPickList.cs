/*
 * Lists the programs joined to the term named by the DeferTermID entry of a ParameterDictionary
 * key, labeled by program title with the program ID as value. A missing ID yields null, and a null
 * lookup yields an empty list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class DeferProgramsInTermPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null;
      else {
        var items = new List<PickListItem>();
        var termID = Config.GetValueOr<Guid?>("DeferTermID", null);
        if (termID == null) {
          return null;
        } else {
          var programs = Galsanex.Platform.Application.TermJoinProgram.App.GetByTermID(termID.Value);
          if (programs != null) {
            // Rows are sorted by the join row's Order, and duplicate program IDs are not filtered
            // here.
            foreach (var program in programs.OrderBy(x => x.Order)) {
              items.Add(new PickListItem(program.ProgramTitle, program.ProgramID.ToString()));
            }
          }
          return items;
        }
      }
    }
  }
}
