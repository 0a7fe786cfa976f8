/*
 * Holds the nested helper types of Admission: a delete guard with cascading child removal, an
 * extended read model, and a pick list of a student's admissions. The delete guard works in two
 * passes chosen by the Confirmed flag. An unconfirmed call only counts dependent admission
 * details, enrollments and logs and returns a confirmation warning listing them. A confirmed call
 * deletes those children one by one inside a read-committed transaction. Both passes add blocking
 * exceptions while inquiries or leads still reference the admission.
 */
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Web;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application
{
    public partial class Admission : GalsanexPlatformObject<Admission, tw_Admission>, IFilterable
    {
        #region Classes & variables

        /// <summary>
        /// Delete hook for Admission that blocks the delete when other records still point at it
        /// and removes its owned children.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Results are merged with the + operator. WasSuccessful on the combined collection
            /// decides both the early exits and whether the transaction commits.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {      
                ValidationResultCollection retVal = ValidationResultCollection.Success;
                Admission a = to_delete as Admission;
                // Objects that are not an Admission pass through with a success result, and
                // nothing is checked.
                if (a == null) return retVal;

                // Every lookup and child delete below runs in this scope, so child deletes stay
                // uncommitted unless Complete is reached.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                // Collects one HTML line per child kind that would be removed. It is filled only
                // on the unconfirmed pass.
                string str = "";

                // Inquiries and leads are checked in both passes. Their exceptions mark the result
                // unsuccessful, which later stops the confirmation warning and the commit.
                var _Inquiry = Inquiry.App.GetByUseExistingAdmissionID(a.AdmissionID);
                if (_Inquiry != null && _Inquiry.TotalRecords > 0)
                {retVal = retVal + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Inquiries are using this Admissions for Use Existing Admission", _Inquiry.TotalRecords));}

                var _Lead = Lead.App.GetByAdmissionID(a.AdmissionID);
                if (_Lead != null && _Lead.TotalRecords > 0)
                {retVal = retVal + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Leads are using this Admissions for Admission", _Lead.TotalRecords));}

                int _needs_AdmissionDetail_count = 0;
                PagedResult<AdmissionDetail.Full> _needs_AdmissionDetail = AdmissionDetail.App.GetByAdmissionID(a.AdmissionID);
        
                // The two unbraced ifs bind the else to "if (Confirmed)". The count branch
                // therefore runs only when children exist and the call is unconfirmed.
                if (_needs_AdmissionDetail != null && _needs_AdmissionDetail.TotalRecords > 0)
                if (Confirmed)
                {
                foreach(var _child in _needs_AdmissionDetail)
                {
                    // Each child's delete result is added to retVal, so a failure reported by the
                    // child stops the loop on the next line.
                    retVal = retVal + AdmissionDetail.App.Delete(_child.AdmissionDetailID, true);
                    // Returning here leaves the scope without Complete, so deletes already done in
                    // this scope are not committed.
                    if (!retVal.WasSuccessful) return retVal;
                }
                }
                else
                {
                    // With 3 details, for example, this appends "<b>3</b> Admission Details will
                    // also be deleted.<br/>".
                    _needs_AdmissionDetail_count = _needs_AdmissionDetail.TotalRecords.GetValueOrDefault();
                    if (_needs_AdmissionDetail_count > 0) str = str + string.Format("<b>{0}</b> Admission Details will also be deleted.<br/>", _needs_AdmissionDetail_count);
                }

                int _needs_Enrollment_count = 0;
                PagedResult<Enrollment.Full> _needs_Enrollment = Enrollment.App.GetByAdmissionID(a.AdmissionID);
        
                if (_needs_Enrollment != null && _needs_Enrollment.TotalRecords > 0)
                if (Confirmed)
                {
                foreach(var _child in _needs_Enrollment)
                {
                    retVal = retVal + Enrollment.App.Delete(_child.EnrollmentID, true);
                    if (!retVal.WasSuccessful) return retVal;
                }
                }
                else
                {
                    _needs_Enrollment_count = _needs_Enrollment.TotalRecords.GetValueOrDefault();
                    if (_needs_Enrollment_count > 0) str = str + string.Format("<b>{0}</b> Enrollments will also be deleted.<br/>", _needs_Enrollment_count);
                }

                int _needs_AdmissionLog_count = 0;
                PagedResult<AdmissionLog.Full> _needs_AdmissionLog = AdmissionLog.App.GetByAdmissionID(a.AdmissionID);
        
                if (_needs_AdmissionLog != null && _needs_AdmissionLog.TotalRecords > 0)
                if (Confirmed)
                {
                foreach(var _child in _needs_AdmissionLog)
                {
                    retVal = retVal + AdmissionLog.App.Delete(_child.AdmissionLogID, true);
                    if (!retVal.WasSuccessful) return retVal;
                }
                }
                else
                {
                    _needs_AdmissionLog_count = _needs_AdmissionLog.TotalRecords.GetValueOrDefault();
                    if (_needs_AdmissionLog_count > 0) str = str + string.Format("<b>{0}</b> Admission Logs will also be deleted.<br/>", _needs_AdmissionLog_count);
                }

                    // The confirmation warning is added only when children were counted and no
                    // exception was recorded. The message is prefixed with the question and
                    // followed by the collected lines.
                    if (!string.IsNullOrEmpty(str) && retVal.WasSuccessful)
                        retVal.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningOnAcceptDangerOnCancel, Message = "Are you sure you want to delete this record?<br/><br/>" + str });
                    // The commit happens only when every check and child delete succeeded. An
                    // unconfirmed pass also commits, but it has made no changes.
                    if(retVal.WasSuccessful)
                        scope.Complete();
                }
                return retVal;
            }
        }

        #endregion Classes & variables

        #region Extended Properties

        /// <summary>
        /// Fixes the XML type name and namespace used when this extended model is serialized with
        /// XmlSerializer.
        /// </summary>
        [XmlType("AdmissionFull", Namespace = "https://schemas.school-platform.example/schemas/AdmissionFull")]
        public class Full : Admission, Galsanex.Common.Lib.Application.IExtend<Admission, Admission.Full>
        {
            public Full() { }
            /// <summary>
            /// Both constructors copy values into the new instance through ApplicationCommon.Apply,
            /// from a single object or from an argument array.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Properties marked DataField and NiceName carry display titles with their labels. The
            /// properties further down have no such attributes.
            /// </summary>
            [DataField]
            [NiceName("Class Of")]
            public string ClassOfTitle { get; set; }
           
            [DataField]
            [NiceName("Diploma Type")]
            public string DiplomaTypeTitle { get; set; }

            [DataField]
            [NiceName("Graduation Program Of Study/Academic Major")]
            public string GraduationProgramOfStudyTitle { get; set; }

            [DataField]
            [NiceName("School District")]
            public string SchoolDistrictTitle { get; set; }

            [DataField]
            [NiceName("Student")]
            public string StudentTitle { get; set; }

            [DataField]
            [NiceName("Admitted Program")]
            public string AdmittedProgramTitle { get; set; }

            [DataField]
            [NiceName("Default Credit Type")]
            public string DefaultCreditTypeTitle { get; set; }
           
            [DataField]
            [NiceName("Admitted Term")]
            public string AdmittedTermTitle { get; set; }
            
            [DataField]
            [NiceName("Inquiry")]
            public string InquiryTitle { get; set; }

            /// <summary>
            /// Plain values filled by whatever loads this model; nothing in this class sets or
            /// derives them.
            /// </summary>
            public Guid? MatriculationStatusID { get; set; }
            public string MatriculationStatusTitle { get; set; }

            public string NewChoice { get; set; }
            public string ChangeChoice { get; set; }
            public string LastLeftDate { get; set; }

            public bool HasFutureLeft { get; set; }
            public string NextReadmitDate { get; set; }

            public string LastColor { get; set; }

            public Guid? LeadID { get; set; }
            public string SearchName { get; set; }
            public bool CurrentlyLeft { get; set; }

            public bool HasFutureReadmit { get; set; }
            public Guid? TermID { get; set; }
            public Guid? ProgramID { get; set; }
            public AdmissionLog.Full LatestAdmissionLog { get; set; }
            public List<AdmissionLog.Full> Logs { get; set; }

            public string HighestEnrollmentProgramTitle { get; set; }

            public int AdmissionDetailCount { get; set; }

            public string EarliestEnrollment { get; set; }
            public string FinalEnrollment { get; set; }

            public AdmissionDetail.Full AdmissionDetail { get; set; }
            public string AdmissionDetailsFull { get; set; }

            /// <summary>
            /// Note records ride along with the model but are marked to be left out of exports.
            /// </summary>
            [DoNotExport]
            public List<Note.Full> NoteRecords { get; set; }

            public string PictureData { get; set; }
        }

        public class AdmissionPickList : PickList
        {
            /// <summary>
            /// The operating type is fixed to Admission, and assignments to it are ignored.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Admission); } set { } }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.AdmissionView);
                }
            }

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> Items = new List<PickListItem>();
                // A key that is null or not a ParameterDictionary becomes an empty dictionary. An
                // empty dictionary has no StudentID, so the next line returns null.
                ParameterDictionary _p = key as ParameterDictionary ?? new ParameterDictionary();

                Guid? studentid = _p.GetValueOr<Guid?>("StudentID", null);
                // With no student this returns null rather than an empty list.
                if (studentid == null) return null;
                // Only the PagedData page of the lookup result is used.
                List<Admission.Full> _admissions = Admission.App.GetByStudentID(studentid.Value).PagedData;

                // A null page yields one placeholder item whose value is null. An empty page
                // yields an empty list.
                if (_admissions == null)
                {
                    Items.Add(new PickListItem("This Student has not been Admitted yet.  Admit them first.", null));
                    return Items;
                }
                foreach (Admission.Full c in _admissions)
                {
                    // For example, this gives "Ann: Admitted Nursing Fall (status: Active)", with
                    // the admission ID as the item's value.
                    string text = string.Format("{0}: Admitted {1} {2} (status: {3})", c.StudentTitle, c.AdmittedProgramTitle, c.AdmittedTermTitle, c.MatriculationStatusTitle);
                    Items.Add(new PickListItem(text, c.AdmissionID.ToString()));
                }
                return Items;
            }
        }

        #endregion Extended Properties

    }
}
