// Stand-in for nsoftware InQB's Objsearch (see CompanyFile.cs): queries one list of the open company file
// with the search criteria set, and hands each matching record back as an aggregate.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace nsoftware.InQB
{
    public class ObjSearchResult
    {
        public string Aggregate { get; set; }
    }

    public class SearchCriteria
    {
        public TActiveStatus ActiveStatus { get; set; }
        public string TransactionDateStart { get; set; }
        public string EntityId { get; set; }
        public string EntityName { get; set; }
        public string RefNumber { get; set; }
        public string NameContains { get; set; }
    }

    public class Objsearch
    {
        public string QBConnectionString { get; set; }
        /// <summary>
        /// Search never reads this version, whereas in InQB it sets the qbXML version of the
        /// request sent to QuickBooks.
        /// </summary>
        public string QBXMLVersion { get; set; } = "13.0";
        public ObjsearchQueryTypes QueryType { get; set; }
        /// <summary>For list queries: which list (StandardTerms, DateDrivenTerms, ...).</summary>
        public string SpecialQueryType { get; set; }
        public bool IncludeLineItems { get; set; }
        public SearchCriteria SearchCriteria { get; private set; } = new SearchCriteria();
        public List<ObjSearchResult> Results { get; private set; } = new List<ObjSearchResult>();

        private static readonly Dictionary<ObjsearchQueryTypes, string> Kinds = new Dictionary<ObjsearchQueryTypes, string>
        {
            [ObjsearchQueryTypes.qtAccount] = "Account", [ObjsearchQueryTypes.qtCustomer] = "Customer", [ObjsearchQueryTypes.qtEmployee] = "Employee",
            [ObjsearchQueryTypes.qtItem] = "Item", [ObjsearchQueryTypes.qtClass] = "Class", [ObjsearchQueryTypes.qtInvoice] = "Invoice",
            [ObjsearchQueryTypes.qtCreditmemo] = "CreditMemo", [ObjsearchQueryTypes.qtReceivepayment] = "ReceivePayment",
            [ObjsearchQueryTypes.qtJournalentry] = "JournalEntry", [ObjsearchQueryTypes.qtDeposit] = "Deposit",
        };

        public void Search()
        {
            CompanyFile.Connect(QBConnectionString);
            var c = SearchCriteria;
            var kind = QueryType == ObjsearchQueryTypes.qtList ? SpecialQueryType : Kinds[QueryType];
            IEnumerable<JObject> found = CompanyFile.List(kind).OfType<JObject>();
            if (c.ActiveStatus == TActiveStatus.asActiveOnly) found = found.Where(x => x["IsActive"] == null || (bool)x["IsActive"]);
            if (c.EntityId != null) found = found.Where(x => (string)x["RefId"] == c.EntityId);
            if (c.EntityName != null) found = found.Where(x => CompanyFile.FullName(x) == c.EntityName);
            if (c.RefNumber != null) found = found.Where(x => (string)x["RefNumber"] == c.RefNumber);
            if (c.NameContains != null) found = found.Where(x => CompanyFile.FullName(x)?.IndexOf(c.NameContains, StringComparison.OrdinalIgnoreCase) >= 0);
            if (DateTime.TryParse(c.TransactionDateStart, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start))
                found = found.Where(x => x["TransactionDate"] == null || !DateTime.TryParse((string)x["TransactionDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) || d >= start);

            Results = found.Select(x =>
            {
                var rec = (JObject)x.DeepClone();
                if (!IncludeLineItems) foreach (var lines in rec.Properties().Where(p => p.Value is JArray).ToList()) lines.Remove();
                return new ObjSearchResult { Aggregate = rec.ToString(Formatting.None) };
            }).ToList();
            // A query by name, reference or id that finds nothing is an error in QuickBooks (status 1).
            if (Results.Count == 0 && (c.EntityId ?? c.EntityName ?? c.RefNumber ?? c.NameContains) != null)
                throw new InQBException(1, "A query request did not find a matching object in QuickBooks.");
        }

        public void Reset()
        {
            QueryType = default(ObjsearchQueryTypes);
            SpecialQueryType = null;
            IncludeLineItems = false;
            SearchCriteria = new SearchCriteria();
            Results = new List<ObjSearchResult>();
        }

        public void CloseQBConnection() => CompanyFile.Close();
    }
}
