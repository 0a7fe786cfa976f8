/*
 * Exercises the sync tool's helper code with two local pieces: a listener that answers the tool's
 * https calls to the site, and a JSON temp file used as the company file. The customer test opens
 * the company file and saves site settings that point the tool at the listener's host. It then
 * fetches a family through the site API, adds the family as a customer, and checks both the
 * recorded request and the saved file. The other tests save both kinds of settings with
 * Save(true). They then either load them back or read the user.config file written, to see that
 * passwords are not kept as typed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    public class QuickBooksSyncTests
    {
        /// <summary>A stand-in for the site's /api: the tool's https requests to Host go to a local listener that answers with the given JSON and keeps each request body.</summary>
        private sealed class FakeApi : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Holds each request as its path and body, in arrival order. The listener thread adds
            /// to it under a lock on the list.
            /// </summary>
            public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
            public string Host { get; }

            public FakeApi(Func<string, string> answer)
            {
                // Next's upper bound is exclusive, so ports run from 20000 to 39999. Port 31234,
                // for example, gives the host qbsync-31234.test.
                var port = new Random().Next(20000, 40000);
                Host = "qbsync-" + port + ".test";
                // The listener takes plain http on the loopback address only.
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // After this, WebRequest.Create for any https URL on this host goes through
                // Creator, which hands back a plain http request to the listener's port. The
                // tool's https calls therefore need no certificate or name lookup.
                WebRequest.RegisterPrefix("https://" + Host + "/", new Creator { Port = port });
                // As a background thread it does not keep the test process alive.
                new Thread(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext c;
                        // An HttpListenerException from GetContext ends the thread. The loop also
                        // stops once IsListening turns false.
                        try { c = listener.GetContext(); } catch (HttpListenerException) { return; }
                        // The whole body is read and recorded before the answer is written.
                        var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                        lock (Requests) Requests.Add(new KeyValuePair<string, string>(c.Request.Url.AbsolutePath, body));
                        // The answer depends only on the path, not the body. The status is left at
                        // its default.
                        var bytes = System.Text.Encoding.UTF8.GetBytes(answer(c.Request.Url.AbsolutePath));
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            private class Creator : IWebRequestCreate
            {
                public int Port;
                public WebRequest Create(Uri uri) => WebRequest.CreateHttp("http://127.0.0.1:" + Port + uri.PathAndQuery);
            }

            /// <summary>
            /// Closing the listener stops the loop thread.
            /// </summary>
            public void Dispose() => listener.Close();
        }

        [Fact]
        public void CustomerSyncAddsTheFamilyToTheCompanyFileAsThePostedRecordHasIt()
        {
            var company = Path.GetTempFileName();
            // The company file starts with an empty Customer list, so the customer added below is
            // the first entry.
            File.WriteAllText(company, "{ \"Customer\": [] }");
            var familyId = Guid.NewGuid();
            // Every path gets the same one-element array, whose MappingParentID is the family ID
            // the test asks for.
            using (var api = new FakeApi(path => "[{ \"MappingParentID\": \"" + familyId + "\", \"AccountTitle\": \"Smith Family\", \"Person1Firstname\": \"Ann\", \"Person1Lastname\": \"Smith\", \"AddressSalutationTitle\": \"The Smiths\", \"Address1\": \"1 Main St\", \"City\": \"Springfield\", \"Region\": \"IL\", \"PostalCode\": \"62701\" }]"))
            {
                var settings = new QbSyncSettings { QbHost = "http://localhost:8080", QbFilePath = company };
                // The first search opens the company file, as the tool's first QuickBooks call does.
                Assert.NotNull(Helper.DoQbSearch(new nsoftware.InQB.Objsearch(), nsoftware.InQB.ObjsearchQueryTypes.qtCustomer, settings));
                var parameters = Helper.SetParams<GetCustomers.Parameters>("", null, true, false);
                // Saving the settings is what points the tool (Global) at the site.
                new BsSyncSettings { BsHost = api.Host, BsUsername = "u", BsPassword = "p", BsAuthorization = Helper.GetAuthentication("u", "p") }.Save(true);

                // Posts the ID to /api/customers as ObjectID, as asserted below, and reads the
                // family from the answer.
                var family = Helper.GetBsObjectByID<Family.ApiResult>(familyId, "customers", parameters);
                var customer = Helper.UpdateQbCustomerFromBs(new nsoftware.InQB.Customer(), family, false);
                // Add writes the customer into the company file and gives it the RefId compared
                // below.
                customer.Add();

                Assert.Equal("/api/customers", api.Requests[0].Key);
                Assert.Equal(familyId.ToString(), (string)JObject.Parse(api.Requests[0].Value)["ObjectID"]);
                var saved = (JObject)JObject.Parse(File.ReadAllText(company))["Customer"][0];
                Assert.Equal(customer.RefId, (string)saved["RefId"]);
                Assert.Equal("Smith Family", (string)saved["Name"]);
                // The salutation title becomes the first billing line, and the street becomes the
                // second.
                Assert.Equal("The Smiths", (string)saved["BillingAddress"]["Line1"]);
                Assert.Equal("1 Main St", (string)saved["BillingAddress"]["Line2"]);
            }
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            var company = Path.GetTempFileName();
            new BsSyncSettings { BsHost = "school.test", BsUsername = "api", BsPassword = "secret", BsAuthorization = Helper.GetAuthentication("api", "secret") }.Save(true);
            new QbSyncSettings { QbHost = "http://localhost:8080", QbUsername = "qb", QbPassword = "pw", QbFilePath = company }.Save(true);

            // Fresh instances can only get the values from the saved store, not from the objects
            // that saved them.
            var bs = new BsSyncSettings();
            bs.Load();
            var qb = new QbSyncSettings();
            qb.Load();

            // Comparing arrays checks all four values in one assertion and shows them all on a
            // mismatch.
            Assert.Equal(new[] { "school.test", "api", "secret", "Basic YXBpOnNlY3JldA==" }, new[] { bs.BsHost, bs.BsUsername, bs.BsPassword, bs.BsAuthorization });
            // After a save with true, both kinds of settings report themselves verified once
            // loaded.
            Assert.True(bs.BsVerified);
            Assert.Equal(new[] { "http://localhost:8080", "qb", "pw", company }, new[] { qb.QbHost, qb.QbUsername, qb.QbPassword, qb.QbFilePath });
            Assert.True(qb.QbVerified);
        }

        [Fact]
        public void SavedPasswordsAreNotPlainInTheSettingsFile()
        {
            // The authorization string is checked as well, so the password cannot appear in that
            // form either.
            var authorization = Helper.GetAuthentication("api", "s3cret-pw");
            new BsSyncSettings { BsHost = "school.test", BsUsername = "api", BsPassword = "s3cret-pw", BsAuthorization = authorization }.Save(true);
            new QbSyncSettings { QbHost = "http://localhost:8080", QbUsername = "qb", QbPassword = "qb-pass-9", QbFilePath = Path.GetTempFileName() }.Save(true);

            // The user settings file the tool just saved to (under the profile's local application data), as anyone with access to the profile reads it.
            var file = File.ReadAllText(Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories).OrderBy(File.GetLastWriteTimeUtc).Last());
            // The host appears as written, which shows this is the file the save reached. The
            // passwords and the authorization string must not appear.
            Assert.Contains("school.test", file);
            Assert.DoesNotContain("s3cret-pw", file);
            Assert.DoesNotContain(authorization, file);
            Assert.DoesNotContain("qb-pass-9", file);
        }
    }
}
