using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Lead
    {
        public partial class App
        {
            /// <summary>
            /// The lead's households and guardians as UpdatePublicLeadContactShape last recorded
            /// them in the lead's metadata, with each guardian's join flags and relation. Nothing is
            /// guessed: a slot with no recorded value stays empty. Null when the lead does not exist.
            /// </summary>
            public static PublicLeadContactShape GetPublicLeadContactShapeNoGuessing(Guid LeadID)
            {
                if (Lead.App.Get(LeadID) == null) return null;

                Func<string, string> value = key => MetaDataValue.App.GetSingle(LeadID, key)?.Value;
                Func<string, Guid?> id = key => { Guid g; return Guid.TryParse(value(key), out g) ? g : (Guid?)null; };
                var joins = LeadJoinPerson.App.GetByLeadID(LeadID, null).PagedData ?? new List<LeadJoinPerson.Full>();
                Func<Guid?, LeadJoinPerson.Full> join = personID => personID == null ? null : joins.FirstOrDefault(x => x.PersonID == personID.Value);

                var shape = new PublicLeadContactShape { LeadID = LeadID };

                shape.Household1AddressID = id("Household1AddressID");
                shape.Household1Choice = value("Household1Choice") ?? (shape.Household1AddressID.HasValue ? "Existing" : "None");
                shape.Household2AddressID = id("Household2AddressID");
                shape.Household2Choice = value("Household2Choice") ?? (shape.Household2AddressID.HasValue ? "Existing" : "None");

                shape.Household1Guardian1PersonID = id("Household1Guardian1PersonID");
                shape.Household1Guardian1Choice = value("Household1Guardian1Choice") ?? shape.Household1Guardian1Choice;
                var j = join(shape.Household1Guardian1PersonID);
                if (j != null) { shape.Household1Guardian1IsGuardian = j.IsGuardian; shape.Household1Guardian1ReceiveCommunication = j.ReceiveCommunication; shape.Household1Guardian1RelativeTypeID = j.RelativeTypeID; }

                shape.Household1Guardian2PersonID = id("Household1Guardian2PersonID");
                shape.Household1Guardian2Choice = value("Household1Guardian2Choice") ?? shape.Household1Guardian2Choice;
                j = join(shape.Household1Guardian2PersonID);
                if (j != null) { shape.Household1Guardian2IsGuardian = j.IsGuardian; shape.Household1Guardian2ReceiveCommunication = j.ReceiveCommunication; shape.Household1Guardian2RelativeTypeID = j.RelativeTypeID; }

                shape.Household2Guardian1PersonID = id("Household2Guardian1PersonID");
                shape.Household2Guardian1Choice = value("Household2Guardian1Choice") ?? shape.Household2Guardian1Choice;
                j = join(shape.Household2Guardian1PersonID);
                if (j != null) { shape.Household2Guardian1IsGuardian = j.IsGuardian; shape.Household2Guardian1ReceiveCommunication = j.ReceiveCommunication; shape.Household2Guardian1RelativeTypeID = j.RelativeTypeID; }

                shape.Household2Guardian2PersonID = id("Household2Guardian2PersonID");
                shape.Household2Guardian2Choice = value("Household2Guardian2Choice") ?? shape.Household2Guardian2Choice;
                j = join(shape.Household2Guardian2PersonID);
                if (j != null) { shape.Household2Guardian2IsGuardian = j.IsGuardian; shape.Household2Guardian2ReceiveCommunication = j.ReceiveCommunication; shape.Household2Guardian2RelativeTypeID = j.RelativeTypeID; }

                return shape;
            }
        }
    }
}
