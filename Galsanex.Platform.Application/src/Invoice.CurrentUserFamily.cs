/*
 * Lists invoices the logged-in person may see, either because they own the invoice or because they
 * are a financially responsible member of the invoice's family, while leaving out any invoice tied
 * to a donation. The two queries share that filter and split it by balance: one returns settled
 * invoices and the other returns outstanding ones. Each query is built and paged inside a data
 * context created for that call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Web.Mail;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.AuthNet.Lib;
using System.Web.Security;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application
{
    public partial class Invoice : GalsanexPlatformObject<Invoice, tw_Invoice>, IFilterable, ITitleExpression<tw_Invoice>
    {
        public partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>
        {
            /// <summary>
            /// Returns only invoices whose StillDue is exactly zero, so an overpaid invoice with a
            /// StillDue of -5 appears in neither this list nor the outstanding list.
            /// </summary>
            public static PagedResult<Full> GetFamilyPastInvoicesForCurrentUser(QueryModifier modifier = null)
            {
                Person person = Person.App.GetLoggedInPerson();

                // With no logged-in person the caller gets null, not an empty page.
                if (person != null)
                {
                    using (PlatformDataContext ctx = NewDataContext)
                    {
                        IQueryable<Full> search = BuildSearch(ctx, null, modifier);
                        // The family branch matches when at least one family-member row links this
                        // person, flagged financially responsible, to the invoice's family.
                        search = search.Where(i => i.OwnerID == person.PersonID || ctx.tw_FamilyMembers.Where(fm => i.FamilyID == fm.FamilyID && fm.FinanciallyResponsible == true && fm.PersonID == person.PersonID).Select(fm => fm.FamilyMemberID).Count() > 0).Where(i => ctx.tw_Donations.Any(x => x.InvoiceID == i.InvoiceID) == false);
                        return search.Where(x => x.StillDue == 0).Apply(ctx, modifier);
                    }

                }
                else
                    return null;
            }

            public static PagedResult<Full> GetFamilyInvoicesForCurrentUser(QueryModifier modifier = null)
            {
                Person person = Person.App.GetLoggedInPerson();

                if (person != null)
                {
                    using (PlatformDataContext ctx = NewDataContext)
                    {
                        IQueryable<Full> search = BuildSearch(ctx, null, modifier);
                        search = search.Where(i => i.OwnerID == person.PersonID || ctx.tw_FamilyMembers.Where(fm => i.FamilyID == fm.FamilyID && fm.FinanciallyResponsible == true && fm.PersonID == person.PersonID).Select(fm => fm.FamilyMemberID).Count() > 0).Where(i => ctx.tw_Donations.Any(x => x.InvoiceID == i.InvoiceID) == false);
                        // Outstanding invoices are those with StillDue above zero, paged through
                        // ApplyWithDues rather than Apply.
                        return ApplyWithDues(ctx, search.Where(x => x.StillDue > 0), null, modifier);
                    }

                }
                else
                    return null;
            }
        }

	}

}
