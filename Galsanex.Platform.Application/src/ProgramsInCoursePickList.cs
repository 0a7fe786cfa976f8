/*
 * Lists the programs joined to the course named by the CourseID key entry, sorted by program
 * title, with each program ID listed once. Without a course ID it falls back to the full program
 * pick list instead of returning an empty list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class ProgramsInCoursePickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      if (Config == null) return null;
      else {
        var items = new List<PickListItem>();
        var courseID = Config.GetValueOr<Guid?>("CourseID", null);
        if (courseID == null) {
          return new Program.ProgramPickList().GetItems(null);
        } else {
          var programs = ProgramJoinCourse.App.GetByCourseID(courseID.Value);
          if (programs != null) {
            // Duplicates are skipped by value, so a program joined to the course more than once
            // keeps its first alphabetical position. A null lookup returns an empty list.
            foreach (var program in programs.OrderBy(x => x.ProgramTitle)) {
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
