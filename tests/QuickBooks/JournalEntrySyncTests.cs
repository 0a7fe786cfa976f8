using System.IO;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using nsoftware.InQB;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    /// <summary>
    /// Sync Adjustments' check for a duplicate before it adds a journal entry (frmSyncItems' JournalEntries query, through
    /// Helper.DoQbSearchByName), on a company file of the InQB stand-in: a journal entry is found by its reference number,
    /// a receive payment of that number is no journal entry, and an adjustment with no reference has no duplicate.
    /// </summary>
    public class JournalEntrySyncTests
    {
        [Fact]
        public void AnAdjustmentsDuplicateIsAJournalEntryOfItsReference()
        {
            var company = Path.GetTempFileName();
            File.WriteAllText(company, "{ \"Customer\": [], \"JournalEntry\": [ { \"RefId\": \"10-1\", \"RefNumber\": \"ADJ-7\" } ], \"ReceivePayment\": [ { \"RefId\": \"11-1\", \"RefNumber\": \"CHK-7\" } ] }");
            var settings = new QbSyncSettings { QbHost = "http://localhost:8080", QbFilePath = company };
            // The first search opens the company file, as the tool's first QuickBooks call does.
            Assert.NotNull(Helper.DoQbSearch(new Objsearch(), ObjsearchQueryTypes.qtCustomer, settings));

            Assert.Single(Helper.DoQbSearchByName(new Objsearch(), ObjsearchQueryTypes.qtJournalentry, settings, "ADJ-7", true).Results);
            Assert.Null(Helper.DoQbSearchByName(new Objsearch(), ObjsearchQueryTypes.qtJournalentry, settings, "CHK-7", true));
            // An adjustment made from the screens carries no reference (no gateway transaction): it has no duplicate.
            Assert.Null(Helper.DoQbSearchByName(new Objsearch(), ObjsearchQueryTypes.qtJournalentry, settings, null, true));
        }
    }
}
