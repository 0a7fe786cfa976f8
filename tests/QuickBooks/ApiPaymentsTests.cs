using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    /// <summary>
    /// /api/payments as the sync tool calls it: its JSON body posted with the integration user's basic
    /// authorization to the site's /api handler (ApiHandler, which checks the user and hands on to
    /// GetPayments), on the replacement for SQL Server that .ci/run starts. The user and the family's
    /// payment are made through the data objects, as the administrator makes them in the admin screens.
    /// </summary>
    public class ApiPaymentsTests
    {
        static ApiPaymentsTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A POST with a JSON body and an Authorization header, as RestSharp sends the tool's
        /// request. The whole path is the file path: Mono's SimpleWorkerRequest would take "api/payments" as the
        /// file /api with path info /payments, and ApiHandler routes on the file path.</summary>
        class PostRequest : SimpleWorkerRequest
        {
            readonly byte[] body;
            readonly string path, authorization;
            public PostRequest(string path, string authorization, string json, TextWriter output) : base(path.TrimStart('/'), "", output)
            {
                this.path = path;
                this.authorization = authorization;
                body = Encoding.UTF8.GetBytes(json);
            }
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetFilePath() { return path; }
            public override string GetPathInfo() { return ""; }
            public override string GetUnknownRequestHeader(string name) { return name == "Authorization" ? authorization : null; }
            public override string[][] GetUnknownRequestHeaders() { return new[] { new[] { "Authorization", authorization } }; }
            public override string GetServerName() { return "localhost"; }
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentLength) return body.Length.ToString();
                if (index == HeaderContentType) return "application/json";
                return base.GetKnownRequestHeader(index);
            }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        }

        static void Saved(Func<Galsanex.Common.Lib.Validation.ValidationResultCollection> save)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", ""), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin", "Forms"), new[] { "Galsanex Administrator" });
            HttpContext.Current = context;
            try
            {
                var result = save();
                Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().ConvertAll(r => r.PropertyCode + ": " + r.Message)));
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void PaymentsListsAFamilysPaymentForTheTool()
        {
            var transaction = "CHK-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The integration user that the tool's settings name, in the JalmeVo API role.
            var apiPerson = Person.App.New();
            apiPerson.Firstname = "Quinn";
            apiPerson.Lastname = "Apiuser";
            Saved(() => Person.App.Update(apiPerson));
            var userName = "qb" + transaction.Substring(4);
            Saved(() => User.App.UpdateUnifiedShape(new User.App.UnifiedUserShape { UserID = Guid.NewGuid(), PersonID = apiPerson.PersonID, UserName = userName,
                Password = "Sync-Tool-7531", Password2 = "Sync-Tool-7531", Active = true }, new System.Collections.Generic.List<string> { "JalmeVo API" }));

            var person = Person.App.New();
            person.Firstname = "Ann";
            person.Lastname = "Payer";
            Saved(() => Person.App.Update(person));
            Family family = null;
            Saved(() => { family = Family.App.GetOrCreateFamilyForPersonID(person.PersonID); return new Galsanex.Common.Lib.Validation.ValidationResultCollection(); });
            // A check paid against the family's client invoice (the tool lists "Client All" payments).
            var invoice = Invoice.App.New();
            foreach (var field in typeof(Invoice).GetProperties())
                if (field.PropertyType == typeof(string) && field.CanWrite && field.GetValue(invoice) == null) field.SetValue(invoice, "");
            invoice.InvoiceNumber = "INV-" + transaction;
            invoice.FamilyID = family.FamilyID;
            invoice.OwnerID = family.FamilyID;
            invoice.OwnerSystemClassID = family.GetSystemClassId();
            invoice.InvoiceDate = invoice.DueDate = "2025-09-01";
            invoice.SubTotal = invoice.Amount = 500m;
            invoice.TypeCode = "Client";
            Saved(() => Invoice.App.Update(invoice));
            var payment = Payment.App.New();
            payment.ParentID = family.FamilyID;
            payment.ParentSystemClassID = family.GetSystemClassId();
            payment.PaymentType = "Check";
            payment.PaymentDate = "2025-09-10";
            payment.Amount = 500m;
            payment.TransactionId = transaction;
            Saved(() => Payment.App.Update(payment));
            var applied = PaymentAppliedToInvoice.App.New();
            applied.PaymentID = payment.PaymentID;
            applied.InvoiceID = invoice.InvoiceID;
            applied.Amount = 500m;
            Saved(() => PaymentAppliedToInvoice.App.Update(applied));

            var output = new StringWriter();
            var context = new HttpContext(new PostRequest("/api/payments", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":Sync-Tool-7531")), "{\"IntegrationCode\":\"QUICKBOOKS_DESKTOP\",\"Search\":\"\",\"IncludeSynched\":true,\"StartDate\":\"2025-09-10\",\"EndDate\":\"2025-09-10\"}", output));
            // No one is signed in yet; the site's authentication sets this before a handler runs (the sign-in's
            // activity log reads Membership.GetUser(), which throws on a context without a User).
            context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            HttpContext.Current = context;
            try { new ApiHandler().ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }

            Assert.True(context.Response.StatusCode == 200, context.Response.StatusCode + " " + output);
            // The tool's row: the check, the invoice it pays and that invoice's client type.
            var row = Newtonsoft.Json.Linq.JArray.Parse(output.ToString()).Single(x => (string)x["PaymentReference"] == transaction);
            Assert.Equal(payment.PaymentID, (Guid)row["PaymentID"]);
            Assert.Equal("INV-" + transaction, (string)row["Children"][0]["InvoiceNumber"]);
            Assert.Equal("Client", (string)row["InvoiceTypeCode"]);
        }
    }
}
