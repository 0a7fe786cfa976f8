/*
 * Stores a postal address as a row of tw_Address and keeps the people, companies and donor
 * profiles that point at it consistent. The nested App class holds the static logic: lookups that
 * go through AddressJoin, rebuilding the salutations and greeting from the active residents,
 * merging one address into another, reading free text into fields, pairing likely duplicates,
 * deleting addresses nothing refers to, and saving from My Account with change alerts. Each
 * database step opens its own PlatformDataContext through NewDataContext and disposes it. Full
 * adds the Actual* values and the country name, ExpandsTrait feeds quick-add text through
 * ParseAddress, and AddressPickList lists addresses by their flattened title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A postal address, shared by the people and companies joined to it (AddressJoin), with the
    /// salutations and greeting the system works out from who lives there.
    /// </summary>
    [SimilarTrait]
    [Address.ExpandsTrait]
    public partial class Address : GalsanexPlatformObject<Address, tw_Address>, ITitleExpression<tw_Address>
    {
        /// <summary>
        /// The salutations and greeting the address goes out under: each override where one is set,
        /// else the worked-out value.
        /// </summary>
        public string ActualSalutationFirstname => App.Pick(SalutationFirstnameOverride, SalutationFirstname);
        /// <summary>
        /// Pick counts an empty override as unset: an override of "" with a generated "Lee" gives
        /// "Lee", and when both are null the result is "" rather than null.
        /// </summary>
        public string ActualSalutationLastname => App.Pick(SalutationLastnameOverride, SalutationLastname);
        public string ActualFamilySalutation => App.Pick(FamilySalutationOverride, FamilySalutation);
        public string ActualGreeting => App.Pick(GreetingOverride, Greeting);
        #region Fields
        /// <summary>
        /// A new address gets a fresh Guid. AddressJoin rows, Merge and the duplicate pairs all
        /// refer to the address by this key.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid AddressID { get; set; }

        /// <summary>
        /// Written by RecalcSalutations from the first names of the chosen residents, joined by
        /// JoinNames. A user sees the override beside it, and Actual* and GetAddressSalutation read
        /// the override first.
        /// </summary>
        [NiceName("Address Salutation Firstname", "Address salutations are generated automatically by the system and comprised of two parts (the Address Salutation Firstname + the Address Salutation Lastname). Address salutations appear on mailing labels when addressing the adults living at that address.<br /><br />The system generates address salutations based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> <strong>share the same last name</strong>, then the Address Salutation Firstname becomes the first names of each of them (e.g., \"Mary and John\" or just \"Mary\" if Mary lives alone). The Address Salutation Lastname becomes simply the shared last name (e.g., \"Smith\"). Combining these two yields something like \"John and Mary Smith\" or \"Mary Smith\".</li><li>If the residing active guardians <strong>have different last names</strong>, then the Address Salutation Firstname becomes the first <em>and last names</em> of all but one of the guardians and just the first name of that final guardian (e.g., \"Mary Smith and Paul\" or \"Mary Smith, James Miller, and Paul\"). The Address Salutation Lastname becomes simply the final guardian's last name (e.g., \"Williams\"). Combining these two yields something like \"Mary Smith and Paul Williams\" or \"Mary Smith, James Miller, and Paul Williams\".</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name (i.e., same last name vs different last names) rules above.</li></ol>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string SalutationFirstname { get; set; }

        /// <summary>
        /// RecalcSalutations writes either the one shared last name or the last name of the final
        /// resident in the pool. This column is 50 characters long, while the first-name part is
        /// 100.
        /// </summary>
        [NiceName("Address Salutation Lastname", "Address salutations are generated automatically by the system and comprised of two parts (the Address Salutation Firstname + the Address Salutation Lastname). Address salutations appear on mailing labels when addressing the adults living at that address.<br /><br />The system generates address salutations based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> <strong>share the same last name</strong>, then the Address Salutation Firstname becomes the first names of each of them (e.g., \"Mary and John\" or just \"Mary\" if Mary lives alone). The Address Salutation Lastname becomes simply the shared last name (e.g., \"Smith\"). Combining these two yields something like \"John and Mary Smith\" or \"Mary Smith\".</li><li>If the residing active guardians <strong>have different last names</strong>, then the Address Salutation Firstname becomes the first <em>and last names</em> of all but one of the guardians and just the first name of that final guardian (e.g., \"Mary Smith and Paul\" or \"Mary Smith, James Miller, and Paul\"). The Address Salutation Lastname becomes simply the final guardian's last name (e.g., \"Williams\"). Combining these two yields something like \"Mary Smith and Paul Williams\" or \"Mary Smith, James Miller, and Paul Williams\".</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name (i.e., same last name vs different last names) rules above.</li></ol>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string SalutationLastname { get; set; }

        /// <summary>
        /// RecalcSalutations writes "The X Family" when the pool shares one last name, or the
        /// distinct last names joined by hyphens ("The X-Y Family"). A pool with no one in it gives
        /// "".
        /// </summary>
        [NiceName("Address Family Salutation", "This is the formal family name generated automatically by the system that should appear on an address mailing label when referring to an entire family.<br /><br />The system generates this based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> share the same last name, then that becomes the family salutation (e.g., The Smith Family).</li><li>If they have different last names, then the family salutation is hyphenated (e.g., The Smith-Adams Family).</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name rules above.</li></ol>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string FamilySalutation { get; set; }

        /// <summary>
        /// RecalcSalutations fills this from the same pool as the salutations, keeping only the
        /// residents whose join has ReceiveMail set. When guardians are present, only guardians who
        /// receive mail count, and if none of them does the greeting is "".
        /// </summary>
        [NiceName("Address Household Greeting", "This is the greeting the system generates automatically that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone. It is generated from the first names of all <b>guardians</b> with <b>active person records</b> who are <b>marked to receive mail</b> at the address. If none of the residents are <em>guardians</em>, then the system ignores guardianship and generates this based on the remaining rules (i.e., <em>active person record</em> and <em>marked to receive mail</em>).<br /><br />For example:<br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the generated greeting.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Greeting { get; set; }

        /// <summary>
        /// The four overrides have no NewValue, so a new address starts with them null. Pick treats
        /// null and "" alike, so clearing an override brings back the generated value.
        /// </summary>
        [NiceName("Address Salutation Firstname Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public string SalutationFirstnameOverride { get; set; }

        [NiceName("Address Salutation Lastname Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public string SalutationLastnameOverride { get; set; }

        [NiceName("Address Family Salutation Override", "Use this field to override the default family salutation assigned by the system.<br /><br />The family salutation is the formal family name that should appear on an address mailing label when referring to an entire family. The following examples are all options:<br />The Alexander Family<br />John and Jane Sanchez<br />Bob Stein, Sue Weiss, and Family<br />The Stein-Weiss Family<br />etc.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public string FamilySalutationOverride { get; set; }

        [NiceName("Address Household Greeting Override", "Use this field to override the default household greeting assigned by the system.<br /><br />The household greeting is the greeting that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the greeting.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public string GreetingOverride { get; set; }

        /// <summary>
        /// Neither the one-line title expression, MakeNiceTitle nor ParseAddress includes this
        /// field.
        /// </summary>
        [NiceName("Company")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Company { get; set; }

        /// <summary>
        /// Address1, Address2, City, Region and PostalCode carry SimilarityCheck. Address1 is also
        /// the only street text that GetPossibleDuplicates compares, and ParseAddress fills it from
        /// the first part of the text.
        /// </summary>
        [IsRequired]
        [NiceName("Address 1")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public string Address1 { get; set; }

        [NiceName("Address 2")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public string Address2 { get; set; }

        [IsRequired]
        [NiceName("City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public string City { get; set; }

        /// <summary>
        /// The region picklist depends on the value of CountryCode. AllowNew lets a user keep a
        /// region that the list doesn't hold, such as one that ParseAddress read from text.
        /// </summary>
        [NiceName("Region / State")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.Dynamic)]
        public string Region { get; set; }

        /// <summary>
        /// GetPossibleDuplicates uses this field, trimmed and lower-cased, as the second half of
        /// its key. ParseAddress takes it only from the last word of the last part, and only when
        /// that word contains a digit.
        /// </summary>
        [NiceName("Zip / Postal Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(20)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public string PostalCode { get; set; }

        /// <summary>
        /// A new address defaults to "US". ParseAddress and ExpandsTrait never set it, and
        /// Full.CountryName looks it up with WorldCountry.GetByIsoCode.
        /// </summary>
        [NiceName("Country")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(10)]
        [Searchable]
        [NewValue("US")]
        [WorldCountryPickList]
        public string CountryCode { get; set; }

        [NiceName("County")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string County { get; set; }

        /// <summary>
        /// Longitude and Latitude are nullable, and no code here fills them: GetCoordinates always
        /// returns null.
        /// </summary>
        [NiceName("Longitude")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? Longitude { get; set; }

        [NiceName("Latitude")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? Latitude { get; set; }

        [NiceName("Location Is Not Precise")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool LocationIsNotPrecise { get; set; }

        [NiceName("Do Not Publish")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool DoNotPublish { get; set; }

        /// <summary>
        /// Set to the current time when the address is created. It is disabled, so the form only
        /// shows it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts with the creation time like Created. It is disabled in the form.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        /// <summary>
        /// The empty constructor serves as the instance that NewDataContext and
        /// GetSystemClassId-style calls need.
        /// </summary>
        public Address() { }

        /// <summary>
        /// Wraps a tw_Address row. GetUnused and GetPossibleDuplicates use it to turn query rows
        /// into Address objects.
        /// </summary>
        public Address(tw_Address obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // A CommandTimeout of 36000 seconds is ten hours. It covers every context this class
            // makes, because NewDataContext goes through this method.
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Each read creates a new context, so a caller owns the one it gets. Every use in this
        /// file wraps it in using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new Address().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// The address on one line, as a person's DefaultAddressTitle gives it ("1 Main St Apt 2,
        /// Springfield, IL 62701"): the title of the foreign keys that name no title column
        /// (AddressJoin's AddressTitle). It runs inside the query, so it stays an expression LINQ to
        /// SQL can turn into SQL.
        /// </summary>
        Expression<Func<tw_Address, string>> ITitleExpression<tw_Address>.GetTitleExpression(DataContext ctx)
        {
            // Address2 is added, with a leading space, only when it is neither null nor "". A null
            // City, Region or PostalCode becomes "" so the separators still appear, for example "5
            // Oak Rd, Town, , 12345" when there is no region.
            return a => a.Address1 + (a.Address2 != null && a.Address2 != "" ? " " + a.Address2 : "") + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "");
        }

        /// <summary>
        /// Checks that the address has what Authorize.Net needs in a billing address: street,
        /// city, region (state) and postal code.
        /// </summary>
        public ValidationResultCollection ValidateForAuthorizeNetBillingAddress()
        {
            // Each missing field adds its own result under its property name, so all four problems
            // can be reported at once. Address2 and CountryCode are not checked.
            var ret = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Address1)) ret.AddResult("Address1", "The billing street address is required.");
            if (string.IsNullOrEmpty(City)) ret.AddResult("City", "The billing city is required.");
            if (string.IsNullOrEmpty(Region)) ret.AddResult("Region", "The billing state or region is required.");
            if (string.IsNullOrEmpty(PostalCode)) ret.AddResult("PostalCode", "The billing postal code is required.");
            return ret;
        }

        public override int GetSystemClassId()
        {
            // The class id comes from the SystemClass registry. An Address type that is not
            // registered throws here instead of returning a made-up id.
            int? id = SystemClass.App.GetClassID(typeof(Address));
            if (id == null)
                throw new Exception("The type Address does not have its SystemClassId set!");
            return id.Value;
        }

        public override string SecurableName
        {
            get { return "Address"; }
        }

        public partial class App : GalsanexCrudApplicationLogic<Address, tw_Address, Address.Full, System.Guid, Address.App>
        {
            /// <summary>
            /// An address found similar to one being saved is used instead of it: Changes is
            /// pointed at the existing address, as the other joins do on FoundSimilar.
            /// </summary>
            public static ValidationResultCollection TryAddressSimilarityConfirmation(ref ParameterDictionary Changes, FoundSimilar Similar, Address address)
            {
                // The ref Changes is changed in place, so the caller saves against the existing
                // address's id. The result is always Success.
                Changes["AddressID"] = Similar.SimilarObject.GetValue<Guid>("AddressID");
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// The default address of a person or company, or null when it has none.
            /// </summary>
            public static Address.Full GetDefaultForParent(Guid ParentID)
            {
                // Returns null both when the parent has no default join and, through GetFull, when
                // the joined address cannot be found.
                var join = AddressJoin.App.GetDefaultForParent(ParentID);
                return join == null ? null : GetFull(join.AddressID);
            }

            /// <summary>
            /// The address an address join points at, for editing it from the join.
            /// </summary>
            public static Address.Full GetForAddressJoin(Guid AddressJoinID)
            {
                var join = AddressJoin.App.Get(AddressJoinID);
                return join == null ? null : GetFull(join.AddressID);
            }

            /// <summary>
            /// Saves a new address without looking for similar addresses first.
            /// </summary>
            public static ValidationResultCollection InsertWithoutSimilarityChecking(Address address)
            {
                // Saves through UpdateWithoutSimilarity, the same call RecalcSalutations ends
                // with.
                return UpdateWithoutSimilarity(address);
            }

            /// <summary>
            /// The address as lines joined by "&lt;br/&gt;": street lines, then "City, Region
            /// PostalCode"; empty parts are left out.
            /// </summary>
            public static string MakeNiceTitle(Address address)
            {
                // A null address gives "", not null, so callers can call Replace on the result
                // straight away.
                if (address == null)
                    return "";
                var lines = new List<string>();
                if (!string.IsNullOrEmpty(address.Address1)) lines.Add(address.Address1);
                if (!string.IsNullOrEmpty(address.Address2)) lines.Add(address.Address2);
                // Example: Region "ST" and PostalCode "" give "ST". With City "Town" the last line
                // becomes "Town, ST". If City, Region and PostalCode are all empty, last is "" and
                // no line is added for it.
                string region = string.Join(" ", new[] { address.Region, address.PostalCode }.Where(x => !string.IsNullOrEmpty(x)));
                string last = string.Join(", ", new[] { address.City, region }.Where(x => !string.IsNullOrEmpty(x)));
                if (last != "") lines.Add(last);
                return string.Join("<br/>", lines);
            }

            /// <summary>
            /// The salutation a mailing label addresses the adults at the address by: the first
            /// name part and the last name part, each taken from its override when one is set.
            /// </summary>
            public static string GetAddressSalutation(Guid AddressID)
            {
                // Returns null when there is no such address. Trim removes the joining space when
                // one of the two parts is empty.
                var address = Get(AddressID);
                if (address == null)
                    return null;
                return (Pick(address.SalutationFirstnameOverride, address.SalutationFirstname) + " " + Pick(address.SalutationLastnameOverride, address.SalutationLastname)).Trim();
            }

            internal static string Pick(string Override, string Generated)
            {
                // Only a non-empty override wins. A null generated value becomes "", which keeps
                // the concatenations in GetAddressSalutation and the Actual* properties free of
                // nulls.
                return string.IsNullOrEmpty(Override) ? (Generated ?? "") : Override;
            }

            /// <summary>
            /// Works out the salutations and greeting again from the people living at the address
            /// (the rules are those the address form's help gives): of the active residents, the
            /// guardians when there are any, else all of them. Sharing a last name gives "Mary and
            /// John" + "Smith" and "The Smith Family"; different last names give "Mary Smith and
            /// Paul" + "Williams" and "The Smith-Williams Family". The greeting is the first names
            /// of those of them marked to receive mail at the address.
            /// </summary>
            public static ValidationResultCollection RecalcSalutations(Guid? AddressID)
            {
                // A missing id or an address that no longer exists counts as success, so callers
                // such as Merge and RecalcSalutationsForChangedMember go on without an error.
                if (!AddressID.HasValue)
                    return ValidationResultCollection.Success;
                var address = Get(AddressID.Value);
                if (address == null)
                    return ValidationResultCollection.Success;

                // The system class id limits the joins to those whose parent is a person, so
                // companies joined to the address never count as residents.
                int person_scid = new Person().GetSystemClassId();
                List<Resident> residents;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Only active persons are read, in the order their joins were created. That
                    // order decides which resident counts as the final one in the
                    // different-last-name case. A person is a guardian when any active guardian
                    // row exists for them. ToList runs the query before the context is disposed.
                    residents = (from j in ctx.tw_AddressJoins
                                 where j.AddressID == AddressID.Value && j.ParentSystemClassID == person_scid
                                 join p in ctx.tw_Persons on j.ParentID equals p.PersonID
                                 where p.Active
                                 orderby j.Created
                                 select new Resident
                                 {
                                     Firstname = p.Firstname,
                                     Lastname = p.Lastname,
                                     ReceiveMail = j.ReceiveMail,
                                     IsGuardian = ctx.tw_Guardians.Any(g => g.PersonID == p.PersonID && g.Active)
                                 }).ToList();
                }

                // When any resident is a guardian, only guardians are used. Otherwise every active
                // resident is used.
                var pool = residents.Any(r => r.IsGuardian) ? residents.Where(r => r.IsGuardian).ToList() : residents;
                // Null last names count as "". Distinct compares the strings exactly, so "Lee" and
                // "lee" count as two different last names and take the hyphenated branch.
                var lastnames = pool.Select(r => r.Lastname ?? "").Distinct().ToList();

                // With no active residents, the three salutations are cleared. The greeting below
                // is also "", because JoinNames of an empty list gives "".
                if (pool.Count == 0)
                {
                    address.SalutationFirstname = "";
                    address.SalutationLastname = "";
                    address.FamilySalutation = "";
                }
                else if (lastnames.Count == 1)
                {
                    // Example: residents A and B, both with last name X, give "A and B", "X" and
                    // "The X Family".
                    address.SalutationFirstname = JoinNames(pool.Select(r => r.Firstname).ToList());
                    address.SalutationLastname = lastnames[0];
                    address.FamilySalutation = "The " + lastnames[0] + " Family";
                }
                else
                {
                    // Every resident but the last gets their full name, and the last keeps only
                    // the first name. Example: A X, B Y, C Z give "A X, B Y, and C" with last name
                    // "Z" and "The X-Y-Z Family". If A and B share X while C is Y, the result is
                    // "A X, B X, and C", "Y" and "The X-Y Family".
                    var names = pool.Take(pool.Count - 1).Select(r => (r.Firstname + " " + r.Lastname).Trim()).ToList();
                    names.Add(pool.Last().Firstname);
                    address.SalutationFirstname = JoinNames(names);
                    address.SalutationLastname = pool.Last().Lastname;
                    address.FamilySalutation = "The " + string.Join("-", lastnames) + " Family";
                }
                address.Greeting = JoinNames(pool.Where(r => r.ReceiveMail).Select(r => r.Firstname).ToList());

                return UpdateWithoutSimilarity(address);
            }

            /// <summary>
            /// Moves everything that points at the address to delete (its joins, donor profile
            /// overrides, ...) onto the address to keep, deletes the first, and works the kept
            /// address's salutations out again.
            /// </summary>
            public static ValidationResultCollection Merge(Guid DeleteAddressID, Guid KeepAddressID)
            {
                // Both ids are checked against Guid.Empty before the transaction opens.
                ValidateParameter.EnsureGuidIsNotEmpty<Address.App>(DeleteAddressID, "DeleteAddressID", "Merge");
                ValidateParameter.EnsureGuidIsNotEmpty<Address.App>(KeepAddressID, "KeepAddressID", "Merge");

                var result = ValidationResultCollection.Success;
                // Repointing the references, deleting the address and recalculating all run in one
                // read-committed scope. The scope completes only when every step succeeded, so any
                // failure rolls back the earlier steps. Delete and RecalcSalutations open their
                // own contexts inside the same ambient scope.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // The context used for the repointing is disposed before Delete runs. The list
                    // passed to ReplaceGuid names tw_Address.
                    using (var ctx = NewDataContext)
                        result += FindGuid.ReplaceGuid(DeleteAddressID, KeepAddressID, ctx, new List<string> { "tw_Address" });
                    if (result.WasSuccessful) result += Delete(DeleteAddressID, true);
                    // The kept address now holds the joins of both addresses, so its salutations
                    // are built from the merged set of residents.
                    if (result.WasSuccessful) result += RecalcSalutations(KeepAddressID);
                    if (result.WasSuccessful) scope.Complete();
                }
                return result;
            }

            /// <summary>
            /// An unsaved address read from one line of text such as "12 Elm St, Apt 3, Springfield,
            /// IL 62704": the first part is the street, a part between it and the city is the second
            /// line, and the last part holds the region and the postal code (its last word).
            /// </summary>
            public static Address ParseAddress(string AddressText)
            {
                Address address = New();
                // Splits on commas and newlines and trims each part, so "12 Elm St\nTown" and "12
                // Elm St, Town" read the same. Parts that are only spaces are dropped.
                var parts = (AddressText ?? "").Split(new[] { ',', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x != "").ToList();
                if (parts.Count == 0)
                    return address;

                // One part gives only the street, and two parts give a street and a city. Three or
                // more parts also set Region, PostalCode and possibly Address2.
                address.Address1 = parts[0];
                if (parts.Count >= 3)
                {
                    // Example: "12 Elm St, Apt 3, Town, ST 12345" has four parts. The last part
                    // splits into "ST" and "12345", so PostalCode becomes "12345", Region "ST",
                    // City "Town" and Address2 "Apt 3". A last part of one word, or one whose last
                    // word has no digit, becomes the whole region with no postal code.
                    var words = parts[parts.Count - 1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length > 1 && words.Last().Any(char.IsDigit))
                    {
                        address.PostalCode = words.Last();
                        address.Region = string.Join(" ", words.Take(words.Length - 1));
                    }
                    else
                        address.Region = parts[parts.Count - 1];
                    address.City = parts[parts.Count - 2];
                    // With five or more parts, every middle part goes into Address2 joined by ",
                    // ", for example "Apt 3, Bldg 2".
                    if (parts.Count >= 4)
                        address.Address2 = string.Join(", ", parts.Skip(1).Take(parts.Count - 3));
                }
                else if (parts.Count == 2)
                    address.City = parts[1];
                return address;
            }

            /// <summary>
            /// The address's map location. No geocoding service is configured (LatLng.GoogleMapKey
            /// holds no key), so there is no location to give and callers keep the address as it is.
            /// </summary>
            public static LatLng GetCoordinates(Address address)
            {
                return null;
            }

            /// <summary>
            /// Works the salutations out again at every address the person is joined to, after a
            /// change to the person (a name, or whether they are active).
            /// </summary>
            public static ValidationResultCollection RecalcSalutationsForChangedMember(Guid PersonID)
            {
                List<Guid> addressIDs;
                // The joins are matched only on ParentID, with no check of the parent's class.
                // Distinct runs RecalcSalutations once per address even when the person has
                // several joins to it.
                using (PlatformDataContext ctx = NewDataContext)
                    addressIDs = ctx.tw_AddressJoins.Where(j => j.ParentID == PersonID).Select(j => j.AddressID).Distinct().ToList();

                var result = ValidationResultCollection.Success;
                // Each address is recalculated even after one fails. The results are added
                // together, so the caller sees every failure.
                foreach (var addressID in addressIDs)
                    result += RecalcSalutations(addressID);
                return result;
            }

            /// <summary>
            /// Tags the people living at each of the addresses: the guardians, the students, or
            /// both, as asked.
            /// </summary>
            public static ValidationResultCollection TagHouseholdMembers(List<Guid> AddressIDs, string TagName, bool TagGuardians, bool TagStudents)
            {
                var result = ValidationResultCollection.Success;
                // A null or empty list does nothing and succeeds.
                if (AddressIDs == null || AddressIDs.Count == 0)
                    return result;

                int person_scid = new Person().GetSystemClassId();
                List<Guid> personIDs;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // A person qualifies through either flag: an active guardian row when
                    // TagGuardians is set, or any student row when TagStudents is set. With both
                    // flags false no one qualifies. Distinct tags a person once even when they
                    // live at several of the addresses.
                    personIDs = ctx.tw_AddressJoins
                        .Where(j => AddressIDs.Contains(j.AddressID) && j.ParentSystemClassID == person_scid)
                        .Select(j => j.ParentID)
                        .Where(id => (TagGuardians && ctx.tw_Guardians.Any(g => g.PersonID == id && g.Active))
                                  || (TagStudents && ctx.tw_Students.Any(st => st.PersonID == id)))
                        .Distinct().ToList();
                }

                // The loop stops at the first person whose tagging fails, so the people after that
                // person are left untagged.
                foreach (var personID in personIDs)
                {
                    result += Tag.App.ReconcileTagsFor(personID, person_scid, TagName);
                    if (!result.WasSuccessful)
                        break;
                }
                return result;
            }

            /// <summary>
            /// "A", "A and B", or "A, B, and C".
            /// </summary>
            private static string JoinNames(List<string> names)
            {
                // Empty and null names are dropped before joining, so a resident with no first
                // name leaves no gap. For example, ["A", "", "C"] gives "A and C", and an empty
                // list gives "".
                names = names.Where(n => !string.IsNullOrEmpty(n)).ToList();
                if (names.Count <= 2)
                    return string.Join(" and ", names);
                return string.Join(", ", names.Take(names.Count - 1)) + ", and " + names.Last();
            }

            /// <summary>
            /// Holds one row of the resident query in RecalcSalutations.
            /// </summary>
            private class Resident
            {
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                public bool ReceiveMail { get; set; }
                public bool IsGuardian { get; set; }
            }

            /// <summary>
            /// Saves the changes to the address; when they name an AddressJoinID with an
            /// AddressTypeID, that join's type is set too (as PhoneNumber.App.UpdateWithJoin does).
            /// </summary>
            public static ValidationResultCollection UpdateWithJoin(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The join's type is changed only when both ids are given, the join exists and the
                // type differs. If that save fails, the address is not saved.
                var join_id = Changes.GetValueOr<Guid?>("AddressJoinID", null);
                var type_id = Changes.GetValueOr<Guid?>("AddressTypeID", null);
                var result = ValidationResultCollection.Success;
                if (join_id.HasValue && type_id.HasValue)
                {
                    var join = AddressJoin.App.Get(join_id.Value);
                    if (join != null && join.AddressTypeID != type_id.Value)
                    {
                        join.AddressTypeID = type_id.Value;
                        result += AddressJoin.App.Update(join);
                        if (!result.WasSuccessful) return result;
                    }
                }
                // This is not inside a transaction: a join type saved above stays saved even when
                // the address update fails.
                return result + Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Addresses that no join and no donor profile override uses (as PhoneNumber.App's
            /// GetUnused).
            /// </summary>
            public static PagedResult<Address> GetUnused(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // An address counts as used when any AddressJoin row or any donor profile
                    // override points at it.
                    return ctx.tw_Addresses.Where(a => !ctx.tw_AddressJoins.Any(x => x.AddressID == a.AddressID)
                        && !ctx.tw_DonorProfiles.Any(x => x.OverrideAddressID == a.AddressID))
                        .Select(a => new Address(a))
                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Person Utilities' "Unused Addresses": deletes the unused addresses and says how many.
            /// </summary>
            public static ValidationResultCollection DeleteUnused()
            {
                // Calls GetUnused with no modifier. Only the rows that come back are deleted and
                // counted.
                var unused = GetUnused(null);
                if (unused == null || unused.Count == 0)
                    return new ValidationResultCollection() { Message = "There were no unused Addresses to delete." };

                int deleted = 0, undeleted = 0;
                foreach (var address in unused)
                {
                    // A failed delete is counted in undeleted and the loop goes on, so one address
                    // that cannot be removed does not stop the rest.
                    if (App.Delete(address, true).WasSuccessful) deleted++;
                    else undeleted++;
                }
                var output = string.Format("Found {0} unused Addresses.  Deleted {1} unused Addresses.", unused.Count, deleted);
                if (undeleted != 0) output += string.Format("  I was UNABLE to delete {0} Addresses!", undeleted);
                return new ValidationResultCollection() { Message = output };
            }

            /// <summary>
            /// A pair of addresses that may be the same one (Find Duplicate Addresses).
            /// </summary>
            public class Duplicate
            {
                public Guid LeftAddressID { get; set; }
                public string LeftAddressTitle { get; set; }
                public string LeftAddress1 { get; set; }
                public string LeftAddress2 { get; set; }
                public string LeftCity { get; set; }
                public string LeftRegion { get; set; }
                public string LeftPostalCode { get; set; }
                public string LeftCountryCode { get; set; }
                public string LeftSalutationFirstName { get; set; }
                public string LeftSalutationLastName { get; set; }
                public string LeftFamilySalutation { get; set; }
                public string LeftGreeting { get; set; }
                public Guid RightAddressID { get; set; }
                public string RightAddressTitle { get; set; }
                public string RightAddress1 { get; set; }
                public string RightAddress2 { get; set; }
                public string RightCity { get; set; }
                public string RightRegion { get; set; }
                public string RightPostalCode { get; set; }
                public string RightCountryCode { get; set; }
                public string RightSalutationFirstName { get; set; }
                public string RightSalutationLastName { get; set; }
                public string RightFamilySalutation { get; set; }
                public string RightGreeting { get; set; }
            }

            /// <summary>
            /// Pairs of addresses with the same street line and postal code (the first
            /// CompareLength letters of the street line when given), both ways round, as Person's
            /// duplicate list shows them, leaving out pairs marked not duplicates.
            /// </summary>
            public static PagedResult<Duplicate> GetPossibleDuplicates(QueryModifier modifier, int? CompareLength)
            {
                // A null, zero or negative length becomes 100, the StringLength of Address1, so by
                // default the whole street line is compared.
                int length = CompareLength.HasValue && CompareLength.Value > 0 ? CompareLength.Value : 100;
                using (var ctx = NewDataContext)
                {
                    // Every address is loaded into memory, because the key below uses
                    // char.IsLetterOrDigit, which runs in .NET.
                    var addresses = ctx.tw_Addresses.ToList().Select(a => new Address(a)).ToList();
                    // Only letters and digits of the street line count, lower-cased. With length
                    // 100, "12 Elm St." and "12 elm st" both give "12elmst|" followed by the
                    // postal code. With length 5 both give "12elm|…".
                    Func<Address, string> key = a => new string((a.Address1 ?? "").ToLower().Where(char.IsLetterOrDigit).Take(length).ToArray()) + "|" + (a.PostalCode ?? "").Trim().ToLower();
                    var not_dups = ctx.tw_NotDuplicates.ToList();

                    // Joining the list with itself yields each match as (a, b) and again as (b,
                    // a). The next step drops an address paired with itself. A NotDuplicates row
                    // excludes the pair whichever of its two ids is the parent.
                    var pairs = addresses.Where(a => !string.IsNullOrEmpty(a.Address1))
                        .Join(addresses, key, key, (l, r) => new { l, r })
                        .Where(x => x.l.AddressID != x.r.AddressID)
                        .Where(x => !not_dups.Any(nd => (nd.ParentID == x.l.AddressID && nd.OtherID == x.r.AddressID) || (nd.ParentID == x.r.AddressID && nd.OtherID == x.l.AddressID)))
                        .Select(x => new Duplicate
                        {
                            LeftAddressID = x.l.AddressID, LeftAddressTitle = MakeNiceTitle(x.l).Replace("<br/>", ", "),
                            LeftAddress1 = x.l.Address1, LeftAddress2 = x.l.Address2, LeftCity = x.l.City, LeftRegion = x.l.Region,
                            LeftPostalCode = x.l.PostalCode, LeftCountryCode = x.l.CountryCode,
                            LeftSalutationFirstName = x.l.ActualSalutationFirstname, LeftSalutationLastName = x.l.ActualSalutationLastname,
                            LeftFamilySalutation = x.l.ActualFamilySalutation, LeftGreeting = x.l.ActualGreeting,
                            RightAddressID = x.r.AddressID, RightAddressTitle = MakeNiceTitle(x.r).Replace("<br/>", ", "),
                            RightAddress1 = x.r.Address1, RightAddress2 = x.r.Address2, RightCity = x.r.City, RightRegion = x.r.Region,
                            RightPostalCode = x.r.PostalCode, RightCountryCode = x.r.CountryCode,
                            RightSalutationFirstName = x.r.ActualSalutationFirstname, RightSalutationLastName = x.r.ActualSalutationLastname,
                            RightFamilySalutation = x.r.ActualFamilySalutation, RightGreeting = x.r.ActualGreeting
                        });

                    // The pairs are already in memory, so AsQueryable lets Apply page and sort
                    // them the same way it does a database query.
                    return pairs.AsQueryable().Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Saves an address from the portal's My Account page, as PhoneNumber.App's
            /// UpdateFromMyAccount does, and tells the staff alerted of such changes what changed.
            /// </summary>
            public static ValidationResultCollection UpdateFromMyAccount(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The address and the join are read before the update, so the alert can compare
                // the old values with the new ones.
                var address = App.Get(PrimaryKeyID);
                var join_id = Changes.GetValueOr<Guid?>("AddressJoinID", null);
                var join_original = join_id.HasValue ? AddressJoin.App.GetFull(join_id.Value) : null;

                var result = UpdateWithJoin(PrimaryKeyID, Changes);
                if (result.WasSuccessful)
                {
                    var new_address = App.Get(PrimaryKeyID);
                    var join_new = join_id.HasValue ? AddressJoin.App.GetFull(join_id.Value) : null;
                    // If the address did not exist before the save, the alert is sent as a new
                    // address with no old values. No alert is sent when the save fails.
                    if (address != null)
                        MyAccountAddressChangeAlert.SendUpdateAlerts(false, new_address, address, join_new, join_original);
                    else
                        MyAccountAddressChangeAlert.SendUpdateAlerts(true, new_address, null, join_new, null);
                }
                return result;
            }

            /// <summary>
            /// The households (addresses) new as of the academic year SuperTermID or the term
            /// TermID: an address of a student enrolled in one of its terms where no one at the
            /// address was enrolled in a term that began earlier. Neither given: none.
            /// </summary>
            public static PagedResult<Address.Full> FindMembersOfNewHouseholdsAsOf(Guid? SuperTermID, Guid? TermID, QueryModifier modifier)
            {
                using (PlatformDataContext ctx = Address.NewDataContext)
                {
                    // Selects the terms of the academic year or the single term. start is the
                    // earliest BeginDate among them, and BeginDate is stored as a string.
                    var terms = ctx.tw_Terms.Where(t => (SuperTermID.HasValue && t.SuperTermID == SuperTermID) || (TermID.HasValue && t.TermID == TermID));
                    string start = terms.Min(t => t.BeginDate);
                    var termIDs = terms.Select(t => t.TermID);
                    // enrolled holds the persons enrolled in any of the chosen terms. earlier
                    // holds the persons enrolled in any term whose BeginDate compares below start.
                    var enrolled = ctx.tw_Enrollments.Where(e => termIDs.Contains(e.tw_TermJoinProgram.TermID)).Select(e => e.tw_Admission.tw_Student.PersonID);
                    var earlier = ctx.tw_Enrollments.Where(e => string.Compare(e.tw_TermJoinProgram.tw_Term.BeginDate, start) < 0).Select(e => e.tw_Admission.tw_Student.PersonID);
                    var earlierHouseholds = ctx.tw_AddressJoins.Where(j => earlier.Contains(j.ParentID)).Select(j => j.AddressID);
                    // A household is the address of an enrolled person that no earlier-enrolled
                    // person is joined to.
                    var households = ctx.tw_AddressJoins.Where(j => enrolled.Contains(j.ParentID) && !earlierHouseholds.Contains(j.AddressID)).Select(j => j.AddressID).Inline();
                    return search_query(ctx, modifier).Where(a => households.Contains(a.AddressID)).Apply(ctx, modifier);
                }
            }
        }

        [XmlType("AddressFull", Namespace = "https://www.vendor.example/schemas/AddressFull")]
        public partial class Full : Address, IExtend<Address, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>The salutations and greeting as used: each override when set, else the generated value.</summary>
            public string ActualSalutationFirstname => App.Pick(SalutationFirstnameOverride, SalutationFirstname);
            /// <summary>
            /// The same rule as Address's Actual* properties, declared again on Full, so a Full
            /// gives the same values whichever type the caller holds it as.
            /// </summary>
            public string ActualSalutationLastname => App.Pick(SalutationLastnameOverride, SalutationLastname);
            public string ActualFamilySalutation => App.Pick(FamilySalutationOverride, FamilySalutation);
            public string ActualGreeting => App.Pick(GreetingOverride, Greeting);

            /// <summary>The title of the address's country (from its CountryCode), or null.</summary>
            public string CountryName
            {
                get
                {
                    // A missing CountryCode, or one WorldCountry cannot find, gives null instead
                    // of an empty name.
                    if (string.IsNullOrEmpty(CountryCode)) return null;
                    var country = WorldCountry.GetByIsoCode(CountryCode);
                    return country == null ? null : country.Title;
                }
            }
        }

        /// <summary>
        /// The quick-add text (one line, or lines) read as ParseAddress reads it: the street, a
        /// second line, the city, the region and the postal code.
        /// </summary>
        public class ExpandsTrait : Galsanex.Common.Lib.Application.ExpandsTrait
        {
            public override ParameterDictionary Expand(string From)
            {
                // Every key is added even when its value is null, so the result always has the
                // same five entries. CountryCode is left to its default.
                var address = App.ParseAddress(From);
                var ret = new ParameterDictionary();
                ret.Add("Address1", address.Address1);
                ret.Add("Address2", address.Address2);
                ret.Add("City", address.City);
                ret.Add("Region", address.Region);
                ret.Add("PostalCode", address.PostalCode);
                return ret;
            }
        }

        /// <summary>
        /// Picks an address by its street, city and region.
        /// </summary>
        public class AddressPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Sorts by Address1 unless a different sort is already set.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Address1");
                var page = Address.App.Search(modifier);
                // With no addresses, the list holds a single "None to display" item whose value is
                // null.
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // The MakeNiceTitle lines are flattened to one line, and each address id becomes
                // the item's value as a string.
                return page.Select(item => new PickListItem(App.MakeNiceTitle(item).Replace("<br/>", ", "), Convert.ToString(item.AddressID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(Address); }
                // The setter discards what is assigned, so OperatingOnType always stays
                // typeof(Address).
                set { }
            }

            public override Type FinderType
            {
                // AddressView is the finder the picklist opens to look up an address.
                get { return typeof(Views.AddressView); }
            }
        }
    }
}
