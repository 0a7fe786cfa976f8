/*
 * Given an admission ID, lists the same student's other admissions, excluding the given one, each
 * labelled with status, admitted date, term and program and valued by its admission ID. Without an
 * AdmissionID key it returns null rather than an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a pick list of other admissions for the student associated with the passed admission id.
  /// </summary>
  public class OtherAdmissionsForPickList : PickList
  {
    // keys
    //  - "AdmissionID"

    public override List<PickListItem> GetItems(object key)
    {
      List<PickListItem> items = new List<PickListItem>();
      ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

      // let's prepare common items
      var admissionid = parms.GetValueOr<System.Guid?>("AdmissionID");
      if (admissionid == null) return null;

      // The admission is loaded only to learn its StudentID for the sibling lookup.
      Admission a = Admission.App.Get(admissionid.Value);

      var admissions = Admission.App.GetByStudentID(a.StudentID);
      if (admissions != null && admissions.Count() > 0)
      {
        foreach (var admission in admissions)
        {
          // The format places status {2} and date {3} first, then term {0} and program {1}.
          if (admission.AdmissionID != admissionid.Value)
            items.Add(new PickListItem(string.Format("Status: {2} {3}, for {0} - {1}",
              admission.AdmittedTermTitle, admission.AdmittedProgramTitle, admission.MatriculationStatusTitle, admission.AdmittedDate),
              admission.AdmissionID.ToString()));
        }
      }

      return items;
    }
  }
}
