// Stand-in for nsoftware InQB's list components (see CompanyFile.cs): accounts, items, customers, addresses
// and the other lists (classes, terms, payment methods). Every list record keeps its name in "Name".
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace nsoftware.InQB
{
    public class Account : QBObject
    {
        internal override string Kind => "Account";
        public string AccountName { get => S("Name"); set => Set("Name", value); }
        public AccountTypeTypes AccountType
        {
            get => Enum.TryParse(S("AccountType"), out AccountTypeTypes t) ? t : (AccountTypeTypes)(-1);
            set => Set("AccountType", value.ToString());
        }
        public string ParentName => S("ParentName");
        public bool IsActive => B("IsActive");
        public string Description { get => S("Description"); set => Set("Description", value); }
    }

    public class Item : QBObject
    {
        internal override string Kind => "Item";
        public string ItemName => S("Name");
        public string ParentName => S("ParentName");
        public string ParentId => S("ParentId");
    }

    public class Qblists : QBObject
    {
        internal override string Kind => ListType == QblistsListTypes.ltClass ? "Class" : ListType == QblistsListTypes.ltPaymentMethod ? "PaymentMethod" : "StandardTerms";
        public QblistsListTypes ListType { get; set; }
        public string QBName { get => S("Name"); set => Set("Name", value); }
        public string ParentName => S("ParentName");
        public bool IsActive => B("IsActive");
        public int TermsDueDay { get => (int?)data["TermsDueDay"] ?? 0; set => data["TermsDueDay"] = value; }

        public void GetByName(string name)
        {
            CompanyFile.Connect(QBConnectionString);
            foreach (JObject rec in CompanyFile.List(Kind))
            {
                if ((string)rec["Name"] == name) { QBResponseAggregate = rec.ToString(); return; }
            }
            throw new InQBException(3120, "Object \"" + name + "\" specified in the request cannot be found.");
        }
    }

    public class Customer : QBObject
    {
        internal override string Kind => "Customer";
        public string CustomerName { get => S("Name"); set => Set("Name", value); }
        public string ContactName { get => S("ContactName"); set => Set("ContactName", value); }
        public string Phone { get => S("Phone"); set => Set("Phone", value); }
        public string Email { get => S("Email"); set => Set("Email", value); }
        public string BillingAddress { get => data["BillingAddress"]?.ToString(Formatting.None) ?? ""; set => data["BillingAddress"] = string.IsNullOrEmpty(value) ? null : JObject.Parse(value); }
        public string Balance => S("Balance") == "" ? "0.00" : S("Balance");
        public string ParentName => S("ParentName");
        public bool IsActive { get => B("IsActive"); set => data["IsActive"] = value; }
        public string CreditLimit { get => S("CreditLimit"); set => Set("CreditLimit", value); }
    }

    public class Address
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }

        /// <summary>The address as one aggregate, the form a customer's BillingAddress takes.</summary>
        [JsonIgnore]
        public string Aggregate
        {
            // The aggregate is JSON in this stub, whereas InQB's aggregates are qbXML.
            get => JsonConvert.SerializeObject(this);
            set => JsonConvert.PopulateObject(string.IsNullOrEmpty(value) ? "{}" : value, this);
        }
    }
}
