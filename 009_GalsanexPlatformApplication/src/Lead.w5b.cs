using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Lead
    {
        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
        {
            /// <summary>
            /// Moves the lead of each contract on the form instance into the contract returned
            /// status once all of that contract's required signatures are done.
            /// </summary>
            public static ValidationResultCollection SetStatusIfContractCompleteFromMPFInstance(Guid MultiPartFormInstanceID)
            {
                var results = ValidationResultCollection.Success;
                foreach (var contract in LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID))
                {
                    if (results.WasSuccessful && LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(contract.LeadContractID))
                        results += new ContractReturnedLeadStatus().Enter(contract.LeadID);
                }
                return results;
            }
        }
    }
}
