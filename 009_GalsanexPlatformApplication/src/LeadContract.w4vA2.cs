using System;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract
    {
        public partial class App
        {
            /// <summary>
            /// The record a lead contract's forms tie to: the student made from the contract's lead
            /// (reconciled from the lead when it has none yet, as admitting a lead does), then the
            /// student's ID, its latest admission's ID or (any other target, -1 included) its
            /// person's ID, by TargetSystemClassID.
            /// </summary>
            public static Guid GetOrCreatePersonIDForLeadContract(Guid LeadContractID, int TargetSystemClassID = -1)
            {
                var contract = Get(LeadContractID);
                var lead = Lead.App.Get(contract.LeadID);
                Guid? StudentID = lead.StudentID;
                if (!StudentID.HasValue)
                {
                    var result = Student.App.ReconcileStudentFromLead(lead.LeadID, out StudentID);
                    if (!result.WasSuccessful)
                        throw new Exception("Unable to create the student for the lead contract: " + result.ExceptionsWarningsAndFatals[0].Message);
                    lead = Lead.App.Get(lead.LeadID);
                    lead.StudentID = StudentID.Value;
                    result += Lead.App.Update(lead);
                }

                if (TargetSystemClassID == new Student().GetSystemClassId())
                    return StudentID.Value;

                if (TargetSystemClassID == new Admission().GetSystemClassId())
                {
                    var admission = Admission.App.GetByStudentID(StudentID.Value).PagedData.OrderByDescending(a => a.Created).FirstOrDefault();
                    if (admission == null) throw new Exception("The lead contract's student has no admission.");
                    return admission.AdmissionID;
                }

                return Student.App.Get(StudentID.Value).PersonID;
            }
        }
    }
}
