/*
 * Runs the MailChimp library's list, member and segment calls against lists made by
 * General.GetManager().AddList or named in the configured lists file. App.PerformSync is checked
 * both when every address subscribes and when one fails.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.MailChimp.Lib;
using Xunit;

namespace Galsanex.Tests.MailChimp
{
    public class MailChimpTests
    {
        [Fact]
        public void PeopleAddedToAListAreReadBackAsSubscribed()
        {
            // Each run makes a new list and takes its Id, so the assertions see only the members
            // this test adds.
            var listId = General.GetManager().AddList("Parents").Id;

            var result = ListManagement.AddUsersToList(listId, new List<ChimpTarget>
            {
                new ChimpTarget { FirstName = "Ann", LastName = "Lee", EmailAddress = "ann@school.test" },
                new ChimpTarget { FirstName = "Bo", LastName = "Ray", EmailAddress = "bo@school.test" }
            });

            Assert.True(result.WasSuccessful);
            Assert.Equal("Parents", ListManagement.GetList(listId).Name);
            // The members come back in the order they were added.
            Assert.Equal(new[] { "ann@school.test", "bo@school.test" }, UserManager.GetUsersInList(listId).Select(x => x.Email));
        }

        [Fact]
        public void AListOfTheAccountsFileIsSyncedWithItsMembers()
        {
            // App.config's MailChimp.ListsFile names stubs/MailChimp/sample-lists.json, the lists the school made on MailChimp's site.
            var listId = "a1b2c3d4e5";
            Assert.Equal("Parents", ListManagement.GetList(listId).Name);

            // The fourth argument names the segment that the synced people are put in.
            var result = App.PerformSync(new List<ChimpTarget> { new ChimpTarget { FirstName = "Dee", LastName = "Fox", EmailAddress = "dee@school.test" } }, listId, null, "Grade 6");

            Assert.True(result.WasSuccessful);
            Assert.Contains("dee@school.test", UserManager.GetUsersInList(listId).Select(x => x.Email));
        }

        [Fact]
        public void SyncStopsBeforeTheSegmentWhenASubscriptionFails()
        {
            // The test uses a fresh list so that the one valid address is the only member
            // afterwards.
            var listId = General.GetManager().AddList("Staff").Id;
            var targets = new List<ChimpTarget>
            {
                new ChimpTarget { EmailAddress = "cy@school.test" },
                new ChimpTarget { EmailAddress = "not-an-address" }
            };

            // One valid and one malformed address: the valid one is subscribed, and the failure
            // makes the whole result unsuccessful.
            var result = App.PerformSync(targets, listId, null, "Grade 5");

            Assert.False(result.WasSuccessful);
            Assert.Equal("Some users could not be added, so the list was not fully synched!", result.Message);
            // The segment exists even though it stays empty; Single throws if it is missing or
            // present twice.
            var segmentId = ListManagement.GetSegmentsForList(listId).Single(x => x.SegmentName == "Grade 5").StaticSegmentId;
            Assert.Empty(UserManager.GetUsersInSegment(listId, segmentId));
            // The list keeps the member who did subscribe.
            Assert.Equal(new[] { "cy@school.test" }, UserManager.GetUsersInList(listId).Select(x => x.Email));
        }
    }
}
