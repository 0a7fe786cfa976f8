using System;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A related person of a public lead, joined to it through a LeadJoinPerson; after Save,
    /// ContactsShape holds the person as household 1's first guardian at the address used.
    /// </summary>
    public class LeadPersonViewQuick : RelatedPersonViewQuick
    {
        public LeadPersonViewQuick(bool require_address) : base(require_address) { }

        public Guid LeadID { get; set; }

        public PublicLeadContactShape ContactsShape { get; set; }

        public ValidationResultCollection Save()
        {
            var vrc = ValidationResultCollection.Success;
            // A guardian left empty (no existing person chosen, no name) is not saved, as
            // GuardianHouseholdShape.SaveNewStudentGuardian skips one; ContactsShape stays null.
            if (!ExistingPersonID.HasValue && string.IsNullOrEmpty(Firstname) && string.IsNullOrEmpty(Lastname)) return vrc;
            using (TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
                try
                {
                    Guid? addressID;
                    vrc += SavePerson(out addressID);
                    if (vrc.WasSuccessful)
                    {
                        var ljp = LeadJoinPerson.App.Get(LeadID, PersonIDUsedForSave.Value) ?? LeadJoinPerson.App.NewWithLeadID(LeadID);
                        ljp.PersonID = PersonIDUsedForSave.Value;
                        ljp.RelativeTypeID = QuickRelativeTypeID.GetValueOrDefault();
                        ljp.ReceiveCommunication = ReceiveCommunication ?? true;
                        vrc += LeadJoinPerson.App.Update(ljp);
                    }
                    if (vrc.WasSuccessful)
                    {
                        ContactsShape = new PublicLeadContactShape
                        {
                            LeadID = LeadID,
                            Household1AddressID = addressID,
                            Household1Guardian1PersonID = PersonIDUsedForSave,
                            Household1Guardian1RelativeTypeID = QuickRelativeTypeID
                        };
                        ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    vrc.Add(ex);
                }
            }
            return vrc;
        }
    }
}
