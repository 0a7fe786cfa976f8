/*
 * Checks a Student before it is deleted. Linked Alumni or Inquiry records block the delete with an
 * exception result. Linked Admissions are either counted into a confirmation warning or, once the
 * caller has confirmed, deleted first. All checks run inside one read-committed transaction scope
 * that is completed only when the collected results are still successful, so Admission deletes
 * made here are rolled back otherwise.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	public partial class Student
	{
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				if (!(to_delete is Student))
					return results;

				var tw_Student = to_delete as Student;

				// Disposing the scope without calling Complete rolls it back, which is what undoes
				// cascaded Admission deletes when a later step fails.
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					String warning_message = "";

				    var _Alumnis = Alumnus.App.GetByStudentID(tw_Student.StudentID, null);
					if (_Alumnis != null && _Alumnis.TotalRecords > 0)
						results += Galsanex.Common.Lib.Validation.ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Alumni are using this Students for Student", _Alumnis.TotalRecords));
					int n_act = 0;
					var _Admissions = Admission.App.GetByStudentID(tw_Student.StudentID, null);
					if (_Admissions != null && _Admissions.TotalRecords > 0)
					{
						// Each Delete result is added to the running collection, so the check
						// below also sees earlier failures such as the Alumni one; in that case
						// the loop stops after the first delete and the incomplete scope rolls it
						// back.
						if (Confirmed)
							foreach (var row in _Admissions)
							{
                            results += Admission.App.Delete(row.AdmissionID, true);
                                if (!results.WasSuccessful)
                                    return results;
                            
                            }
                            else
						{
							n_act = _Admissions.TotalRecords.GetValueOrDefault();
							if (n_act > 0)
								warning_message += String.Format("<b>{0}</b> Admissions will also be deleted.<br/>", n_act);
						}
					}
					var _Inquirys = Inquiry.App.GetByStudentID(tw_Student.StudentID, null);
					if (_Inquirys != null && _Inquirys.TotalRecords > 0)
						results += Galsanex.Common.Lib.Validation.ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Inquiries are using this Students for Student", _Inquirys.TotalRecords));

					// Example: 3 unconfirmed Admissions and no blockers add one Delete-level
					// prompt saying that 3 Admissions will also be deleted.
					if (!string.IsNullOrEmpty(warning_message) && results.WasSuccessful)
                        results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Delete, Message = "Are you sure you want to delete this record?<br/><br/>" + warning_message });

					if (results.WasSuccessful) ts.Complete();
					return results;
				}
			}

		}
	}
}
