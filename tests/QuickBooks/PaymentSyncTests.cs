using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    /// <summary>
    /// What /api/payments gives the sync tool for a family's payment (Payment.App.SearchApi, as GetPayments calls it), on the
    /// running replacement: the family's account title for the tool's Family/Customer column, and the payment method and deposit
    /// account that the tool's Map Misc. Accounts saved, which it sends on with the payment to QuickBooks.
    /// </summary>
    public class PaymentSyncTests
    {
        static PaymentSyncTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>Runs as a request of the signed-in administrator, as the admin screens and /api run the data objects.</summary>
        static T InRequest<T>(Func<T> run)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", ""), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin", "Forms"), new[] { "Galsanex Administrator" });
            HttpContext.Current = context;
            try { return run(); }
            finally { HttpContext.Current = null; }
        }

        static void Saved(Func<ValidationResultCollection> save)
        {
            var result = InRequest(save);
            Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().ConvertAll(r => r.PropertyCode + ": " + r.Message)));
        }

        /// <summary>A family's check payment, listed under its own integration code (so other tests' mappings stay apart).</summary>
        static Payment.ApiResult ListedPayment(string integrationCode, out Family family, params IntegrationMapping.ApiResult[] accountMappings)
        {
            foreach (var mapping in accountMappings)
                mapping.IntegrationCode = integrationCode;
            if (accountMappings.Length > 0)
                Saved(() => IntegrationMapping.App.CreateFromApi<IntegrationMapping.ApiResult, IntegrationMapping.App>(accountMappings.ToList(), integrationCode,
                    "Save Mappings: Integration Mappings", null, null, null, "127.0.0.1", "IntegrationMappingID"));
            var person = Person.App.New();
            person.Firstname = "Ann";
            person.Lastname = "Payer";
            Saved(() => Person.App.Update(person));
            Family made = null;
            Saved(() => { made = Family.App.GetOrCreateFamilyForPersonID(person.PersonID); return new ValidationResultCollection(); });
            family = made;
            var payment = Payment.App.New();
            payment.ParentID = made.FamilyID;
            payment.ParentSystemClassID = made.GetSystemClassId();
            payment.PaymentType = "Check";
            payment.PaymentDate = "2025-09-10";
            payment.Amount = 500m;
            payment.TransactionId = "CHK-" + integrationCode;
            Saved(() => Payment.App.Update(payment));

            var parameters = new GetPayments.Parameters { IntegrationCode = integrationCode, IncludeSynched = true };
            return InRequest(() => Payment.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged, parameters.ShowMisc,
                parameters.IncludeDebris, parameters.OnlyRerun, null, false, null, null)).Single(x => x.PaymentID == payment.PaymentID);
        }

        [Fact]
        public void APaymentCarriesItsFamilysAccountTitle()
        {
            Family family;
            var row = ListedPayment("TEST_" + Guid.NewGuid().ToString("N").Substring(0, 8), out family);
            Assert.Equal(family.AccountTitle, row.FamilyAccountTitle);
            Assert.Equal(family.FamilyID, row.FamilyMappingParentID);
        }

        [Fact]
        public void APaymentCarriesTheMappedPaymentMethodAndDepositAccount()
        {
            Family family;
            // As the tool's Map Misc. Accounts saves them: each under its combo's name, the QuickBooks RefId as value.
            var row = ListedPayment("TEST_" + Guid.NewGuid().ToString("N").Substring(0, 8), out family,
                new IntegrationMapping.ApiResult { Title = IntegrationMapping.IntegrationMappingPickList.JALMEVO_PAYMENT_METHOD, Key = "RefId", Value = "8000000A-1", Type = 1 },
                new IntegrationMapping.ApiResult { Title = IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_OTHER, Key = "RefId", Value = "80000003-1", Type = 1 });
            Assert.Equal("8000000A-1", row.JalmeVoPaymentMethodValue);
            // A check waits in Undeposited Funds until its batch is deposited.
            Assert.Equal("80000003-1", row.DepositToAccountValue);
        }
    }
}
