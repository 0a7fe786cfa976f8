using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class LeadContractLineItem
    {
        public partial class App : GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, LeadContractLineItem.Full, Guid, App>
        {
            /// <summary>
            /// The line items of the family's other lead contracts in the super term (contracts
            /// whose responsible person is a financially responsible member of the family), each
            /// with its contract's invoice as PerFamilyInvoiceID.
            /// </summary>
            public static List<Full> GetForFamilyAndSuperTerm(Guid FamilyID, Guid SuperTermID, Guid LeadContractID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var rows = (from li in search_query(ctx, null)
                                join lc in ctx.tw_LeadContracts on li.ParentID equals lc.LeadContractID
                                join l in ctx.tw_Leads on lc.LeadID equals l.LeadID
                                where l.SuperTermID == SuperTermID && lc.LeadContractID != LeadContractID
                                   && ctx.tw_FamilyMembers.Any(m => m.FamilyID == FamilyID && m.PersonID == lc.ResponsiblePersonID && m.FinanciallyResponsible && m.Active)
                                select new { li, lc.InvoiceID }).ToList();
                    foreach (var r in rows)
                        r.li.PerFamilyInvoiceID = r.InvoiceID;
                    return rows.Select(r => r.li).ToList();
                }
            }
        }
    }
}
