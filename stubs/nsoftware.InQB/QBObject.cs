// Stand-in for nsoftware InQB (see CompanyFile.cs): what every InQB component shares. A record is held as
// its aggregate (JSON of its fields); Get reads one by RefId, Add and Update write it to the company file.
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace nsoftware.InQB
{
    public abstract class QBObject
    {
        internal JObject data = new JObject();

        internal abstract string Kind { get; }

        public string QBConnectionString { get; set; }

        public string QBXMLVersion { get; set; } = "13.0";

        public string QBResponseAggregate
        {
            get { Store(); return data.ToString(Formatting.None); }
            set { data = JObject.Parse(value); Load(); }
        }

        public string RefId => S("RefId");

        /// <summary>Reads a field of the record as text (flags as "1"/"0"); "Name=Value" sets one; GetHighestVersion gives the company file's qbXML version.</summary>
        public string Config(string configurationString)
        {
            if (configurationString == "GetHighestVersion") return CompanyFile.Version;
            var eq = configurationString.IndexOf('=');
            if (eq > 0) { data[configurationString.Substring(0, eq)] = configurationString.Substring(eq + 1); return ""; }
            var value = data[configurationString];
            if (value?.Type == JTokenType.Boolean) return (bool)value ? "1" : "0";
            return (string)value ?? "";
        }

        public void Get(string refId)
        {
            CompanyFile.Connect(QBConnectionString);
            var rec = CompanyFile.Find(Kind, refId) ?? throw new InQBException(3120, "Object \"" + refId + "\" specified in the request cannot be found.");
            QBResponseAggregate = rec.ToString();
        }

        public void Add()
        {
            CompanyFile.Connect(QBConnectionString);
            Store();
            var list = CompanyFile.List(Kind);
            // List names are unique within a list, as in QuickBooks.
            if (data["Name"] != null && list.OfType<JObject>().Any(x => CompanyFile.FullName(x) == CompanyFile.FullName(data)))
                throw new InQBException(3100, "The name \"" + CompanyFile.FullName(data) + "\" of the list element is already in use.");
            BeforeAdd();
            var now = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            data["RefId"] = (list.Count + 1).ToString("X") + "-" + DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            data["EditSequence"] = "1";
            data["TimeCreated"] = data["TimeModified"] = now;
            list.Add(data.DeepClone());
            CompanyFile.Save();
        }

        public void Update()
        {
            CompanyFile.Connect(QBConnectionString);
            Store();
            var rec = CompanyFile.Find(Kind, RefId) ?? throw new InQBException(3120, "Object \"" + RefId + "\" specified in the request cannot be found.");
            data["EditSequence"] = (int.Parse(S("EditSequence") == "" ? "0" : S("EditSequence")) + 1).ToString();
            data["TimeModified"] = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            rec.Replace(data.DeepClone());
            CompanyFile.Save();
        }

        internal virtual void Load() { }
        internal virtual void Store() { }
        internal virtual void BeforeAdd() { }

        internal string S(string name) => (string)data[name] ?? "";
        internal void Set(string name, string value) => data[name] = value;
        internal bool B(string name) => data[name] == null || (bool)data[name];

        /// <summary>The name of the record with this RefId in another list, as QuickBooks fills names from references.</summary>
        internal static string NameOf(string kind, string refId) => refId == null ? "" : (string)CompanyFile.Find(kind, refId)?["Name"] ?? "";

        internal static decimal Dec(string value) => decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;
        internal static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
