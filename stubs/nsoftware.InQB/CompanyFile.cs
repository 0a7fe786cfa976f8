// Stand-in for nsoftware InQB, not the vendor's library: QuickBooks Desktop is a host program, so the
// company's lists (accounts, items, classes, terms, customers, transactions) live in memory here, read from
// the JSON company file named by CompanyFile='...' in QBConnectionString (the tool's QbFilePath setting)
// and written back to it when a record is added or updated. sample-company.json shows the form: one array per
// list ("Account", "Item", "Class", "StandardTerms", "Customer", "Invoice", ...), each record a set of fields.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace nsoftware.InQB
{
    internal static class CompanyFile
    {
        private static JObject data = new JObject();
        private static string path;

        /// <summary>Opens the company file the connection string names; without one, whichever file is open stays in use.</summary>
        internal static void Connect(string connectionString)
        {
            var m = Regex.Match(connectionString ?? "", @"CompanyFile='([^']*)'", RegexOptions.IgnoreCase);
            if (!m.Success || m.Groups[1].Value == path) return;
            if (!File.Exists(m.Groups[1].Value)) throw new InQBException(881, "Could not open the company file '" + m.Groups[1].Value + "'.");
            data = JObject.Parse(File.ReadAllText(m.Groups[1].Value));
            path = m.Groups[1].Value;
        }

        internal static void Close()
        {
            path = null;
            data = new JObject();
        }

        internal static string Version => (string)data["QBXMLVersion"] ?? "13.0";

        internal static JArray List(string kind)
        {
            if (!(data[kind] is JArray list)) data[kind] = list = new JArray();
            return list;
        }

        internal static JObject Find(string kind, string refId) => List(kind).OfType<JObject>().FirstOrDefault(x => (string)x["RefId"] == refId);

        internal static void Save()
        {
            if (path != null) File.WriteAllText(path, data.ToString());
        }

        internal static string FullName(JObject rec) => string.IsNullOrEmpty((string)rec["ParentName"]) ? (string)rec["Name"] : rec["ParentName"] + ":" + rec["Name"];
    }
}
