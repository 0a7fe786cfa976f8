using System;
using System.Data.Linq;
using System.Data.Sql;
using System.Collections.Generic;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using System.Transactions;
namespace Galsanex.Platform.Application
{
    public partial class Attendance : GalsanexPlatformObject<Attendance, tw_Attendance>
    {
        /// <summary>
        /// Runs before an Attendance is deleted and removes the AttendanceJoinPunishment rows that
        /// point to it.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// This method can be defined by the CascadingDelete Logic for
            /// an object to be executed in the transaction proceeding a delete of
            /// that object by the targeted ApplicationLogic class.
            /// </summary>
            /// <param name="to_delete">This item, which has been cast as an object to preserve inheritance, is the item that will be deleted.</param>
            /// <returns>A collection of validation results that must be successful for the deletion to proceed.</returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                var item = to_delete as Attendance;
                // Objects that are not an Attendance pass through with a successful result.
                if (item == null) return vrc;
                // The join deletes share one read-committed scope. The scope is completed only
                // when every result succeeded; otherwise the deletes roll back.
                using (TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string messages = "";
                    int joins = 0;

                    //1.  DELETE ALL ATTENDANCEJOINPUNISHMENT ITEMS THAT POINT TO THIS ATTENDANCE
                    PagedResult<AttendanceJoinPunishment.Full> pr = AttendanceJoinPunishment.App.GetByAttendanceID(item.AttendanceID, null);
                    // A null TotalRecords counts as zero.
                    if (pr != null && pr.TotalRecords.GetValueOrDefault() > 0)
                    {
                        // The unconfirmed pass deletes nothing and only counts the joins for a
                        // prompt. The confirmed pass deletes each join, passing confirmation
                        // through.
                        if (Confirmed)
                        {
                            foreach (AttendanceJoinPunishment.Full ajp in pr) vrc += GalsanexCrudApplicationLogic<AttendanceJoinPunishment, tw_AttendanceJoinPunishment, AttendanceJoinPunishment.Full, Guid, AttendanceJoinPunishment.App>.Delete(ajp.AttendanceJoinPunishmentID, true);
                        }
                        else
                        {
                            joins = pr.TotalRecords.GetValueOrDefault();
                            if (joins > 0) messages += String.Format("<b>{0}</b> Attendance Join Punishments will also be deleted.<br/>", joins);
                        }
                    }

                    // The Confirm prompt appears only on an unconfirmed pass that found joins,
                    // because messages stays empty on the confirmed pass.
                    if (!String.IsNullOrEmpty(messages) && vrc.WasSuccessful) vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + messages });
                    if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                }
            }
        }
    }
}
