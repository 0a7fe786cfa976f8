using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of admissions for the passed student (based on passed StudentID entry).
  /// </summary>
  public class AdmissionsForInquiryPickList : PickList
  {
    // keys
    //  - StudentID - optional

    public override List<PickListItem> GetItems(object key)
    {
      List<PickListItem> items = new List<PickListItem>();
      ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

      // let's prepare common items
      var studentid = parms.GetValueOr<System.Guid?>("StudentID");
      // StudentID is listed as optional, but without it the method returns null rather than an
      // empty list.
      if (studentid == null) return null;

      var admissions = Admission.App.GetByStudentID(studentid.Value);
      if (admissions != null && admissions.Count() > 0)
      {
        foreach (var admission in admissions)
        {
          // Every admission of the student is listed, including any already chosen, with a label
          // of "term - program".
          items.Add(new PickListItem(string.Format("{0} - {1}", admission.AdmittedTermTitle, admission.AdmittedProgramTitle),
            admission.AdmissionID.ToString()));
        }
      }

      return items;
    }
  }
}
