using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Xunit;

namespace Galsanex.Tests.Platform.Data
{
    /// <summary>
    /// The data layer on the replacement for SQL Server that .ci/run starts: a person saved through
    /// its data object (Person.App), read back by key and through PlatformDataContext by a filtered,
    /// ordered, paged query, changed and deleted; a save the data object refuses leaves no row.
    /// </summary>
    public class PersonDataTests
    {
        static PersonDataTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        static PlatformDataContext Context()
        {
            return new PlatformDataContext(ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString);
        }

        [Fact]
        public void PersonIsSavedReadQueriedChangedAndDeleted()
        {
            // As in the site: a request signed in as the administrator, who the saves are made by.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try { SaveReadQueryChangeDelete(); }
            finally { HttpContext.Current = null; }
        }

        static void SaveReadQueryChangeDelete()
        {
            string family = "Data" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var ada = Person.App.New();
            ada.Firstname = "Ada";
            ada.Lastname = family;
            var saved = Person.App.Update(ada);
            Assert.True(saved.WasSuccessful, string.Join(" | ", saved.ExceptionsWarningsAndFatals.Select(r => r.PropertyCode + ": " + r.Message)));
            var bea = Person.App.New();
            bea.Firstname = "Bea";
            bea.Lastname = family;
            Assert.True(Person.App.Update(bea).WasSuccessful);
            try
            {
                var back = Person.App.Get(ada.PersonID);
                Assert.Equal("Ada", back.Firstname);
                Assert.Equal(family, back.Lastname);

                using (var ctx = Context())
                {
                    var page = ctx.tw_Persons.Where(p => p.Lastname == family).OrderByDescending(p => p.Firstname).Skip(1).Take(1).ToList();
                    Assert.Equal(new[] { "Ada" }, page.Select(p => p.Firstname).ToArray());
                    Assert.Equal(2, ctx.tw_Persons.Count(p => p.Lastname == family));
                }

                var changed = Person.App.Update(ada.PersonID, new ParameterDictionary("Firstname", "Augusta"));
                Assert.True(changed.WasSuccessful, changed.Message);
                Assert.Equal("Augusta", Person.App.Get(ada.PersonID).Firstname);

                Assert.True(Person.App.Delete(ada.PersonID, true).WasSuccessful);
                Assert.Null(Person.App.Get(ada.PersonID));
            }
            finally
            {
                Person.App.Delete(ada.PersonID, true);
                Person.App.Delete(bea.PersonID, true);
            }

            // The last name is required: the save is refused and nothing is written.
            var nameless = Person.App.New();
            nameless.Firstname = "Cy";
            nameless.Lastname = "";
            Assert.False(Person.App.Update(nameless).WasSuccessful);
            Assert.Null(Person.App.Get(nameless.PersonID));
            using (var ctx = Context())
                Assert.False(ctx.tw_Persons.Any(p => p.PersonID == nameless.PersonID));
        }
    }
}
