/*
 * Lists the enrollments that can register for the course named by the CourseID key entry, sorted
 * by the admitted person's name. The value is the enrollment ID, not a person ID.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class StudentsCanRegisterForPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      var CourseID = Config.GetValueOr<Guid?>("CourseID", null);
      if (CourseID == null) {
        // Without a course, the original key, not null, is passed on to the student pick list.
        return new Galsanex.Platform.Application.Student.StudentPickList().GetItems(key);
      } else {
        var enrollments = Galsanex.Platform.Application.Enrollment.App.GetCanRegisterForCourse(CourseID.Value);
        return enrollments.OrderBy(x => x.AdmissionPersonTitle).Select(x => new PickListItem(x.AdmissionPersonTitle, x.EnrollmentID.ToString())).ToList();
      }
    }
  }
}
