using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A household billed as one account: its members (FamilyMember), payment plans and invoices.
    /// </summary>
    public partial class Family : GalsanexPlatformObject<Family, tw_Family>
    {
        #region Fields

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Family")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid FamilyID { get; set; }

        [IsRequired]
        [NiceName("Family Name Calculated")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyNameCalculated { get; set; }

        [IsRequired]
        [NiceName("Family Greeting Primary Calculated")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyGreetingPrimaryCalculated { get; set; }

        [IsRequired]
        [NiceName("Family Greeting All Calculated")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyGreetingAllCalculated { get; set; }

        [NiceName("Family Name Override")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyNameOverride { get; set; }

        /// <summary>
        /// The family's name: the override where one is set, else the calculated one.
        /// </summary>
        public string FamilyName => string.IsNullOrEmpty(FamilyNameOverride) ? FamilyNameCalculated : FamilyNameOverride;

        [NiceName("Family Greeting Primary Override")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyGreetingPrimaryOverride { get; set; }

        [NiceName("Family Greeting All Override")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string FamilyGreetingAllOverride { get; set; }

        /// <summary>
        /// The family's greetings, as FamilyName: each override where one is set, else the calculated one.
        /// </summary>
        public string FamilyGreetingPrimary => string.IsNullOrEmpty(FamilyGreetingPrimaryOverride) ? FamilyGreetingPrimaryCalculated : FamilyGreetingPrimaryOverride;
        public string FamilyGreetingAll => string.IsNullOrEmpty(FamilyGreetingAllOverride) ? FamilyGreetingAllCalculated : FamilyGreetingAllOverride;

        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        [NiceName("Account")]
        [Sortable]
        [DataField]
        [Searchable]
        [StringLength(500)]
        [NewValue("")]
        public string AccountTitle { get; set; }

        /// <summary>
        /// Marks the family that stands for the client (the school) itself, billed when the client
        /// pays a collection.
        /// </summary>
        [IsRequired]
        [NiceName("Is Client")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsClient { get; set; }

        #endregion

        public Family() { }

        public Family(tw_Family obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            context.CommandTimeout = 36000;
            return context;
        }

        protected static PlatformDataContext NewDataContext
        {
            get { return new Family().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Payments and invoices name a family as their parent by this class ID. Like its
        /// neighbours' it is a constant: the sync tool sends it with every request
        /// (ObjectSystemClassID) and has no database to look it up in. 6 is a guess, beside
        /// FamilyMember's 7; no file states it.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 6;
        }

        public override string SecurableName
        {
            get { return "Family"; }
        }

        public partial class App : GalsanexCrudApplicationLogic<Family, tw_Family, Family.Full, System.Guid, Family.App>
        {
            /// <summary>
            /// The families for the sync tool (its customers): those whose IsClient matches, each with the
            /// first two active financially responsible members (the default one first), the first one's
            /// default email, phone and address, the second one's email, and its mapping for the
            /// integration code, then filtered by the synched/changed flags.
            /// </summary>
            public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged, bool IsClient)
            {
                List<ApiResult> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    results = search_query(ctx, modifier).PrepareQueryWithSearches(ctx, modifier).Where(f => f.IsClient == IsClient).ToList().Select(f => new ApiResult(f)).ToList();
                    foreach (var r in results)
                    {
                        var people = ctx.tw_FamilyMembers.Where(m => m.FamilyID == r.FamilyID && m.Active && m.FinanciallyResponsible)
                            .OrderByDescending(m => m.Default).Select(m => m.tw_Person).Take(2).ToList();
                        if (people.Count == 0) continue;
                        r.Person1Firstname = people[0].Firstname;
                        r.Person1Lastname = people[0].Lastname;
                        var email = EmailAddress.App.GetDefaultForParent(people[0].PersonID);
                        r.PrimaryEmail = email == null ? null : email.Email;
                        var phone = PhoneNumberJoin.App.GetDefaultForParent(people[0].PersonID);
                        r.PrimaryPhone = phone == null ? null : phone.Number;
                        var address = Address.App.GetDefaultForParent(people[0].PersonID);
                        if (address != null)
                        {
                            r.AddressSalutationTitle = Address.App.GetAddressSalutation(address.AddressID);
                            r.Address1 = address.Address1;
                            r.Address2 = address.Address2;
                            r.City = address.City;
                            r.Region = address.Region;
                            r.PostalCode = address.PostalCode;
                            r.Country = address.CountryCode;
                        }
                        if (people.Count < 2) continue;
                        r.Person2Firstname = people[1].Firstname;
                        r.Person2Lastname = people[1].Lastname;
                        var email2 = EmailAddress.App.GetDefaultForParent(people[1].PersonID);
                        r.SecondaryEmail = email2 == null ? null : email2.Email;
                    }
                }
                IntegrationMapping.App.FillApiMappings(results, new Family().GetSystemClassId(), IntegrationCode);
                return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
            }
            public const string CLIENT_FAMILY_TITLE = "Client";
            public const string UNKNOWN_FAMILY_TITLE = "Unknown";

            /// <summary>
            /// The family with its members and its balance: what its invoices ask for (AccountTotal)
            /// less what has been applied to them (AmountPaid); and what it has paid and not applied.
            /// </summary>
            public static new Family.Full GetFull(Guid FamilyID)
            {
                Family.Full full = GalsanexCrudApplicationLogic<Family, tw_Family, Family.Full, Guid, Family.App>.GetFull(FamilyID);
                if (full == null)
                    return null;

                full.FamilyMembers = FamilyMember.App.GetByFamilyID(FamilyID, null).PagedData;
                using (PlatformDataContext ctx = NewDataContext)
                    Summarize(ctx, new List<Full> { full }, false, FamilyID);
                full.Balance = GetBalance(FamilyID);
                using (PlatformDataContext ctx = NewDataContext)
                    full.AccountTotal = ctx.tw_Invoices.Where(i => i.FamilyID == FamilyID && !i.Deleted).Sum(i => (decimal?)i.Amount) ?? 0;
                full.AmountPaid = full.AccountTotal - full.Balance.Value;
                full.UnappliedBalance = GetUnappliedBalance(FamilyID);
                return full;
            }

            public static decimal GetBalance(Guid FamilyID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var invoices = ctx.tw_Invoices.Where(i => i.FamilyID == FamilyID && !i.Deleted);
                    decimal billed = invoices.Sum(i => (decimal?)i.Amount) ?? 0;
                    decimal applied = ctx.tw_PaymentAppliedToInvoices.Where(a => invoices.Select(i => i.InvoiceID).Contains(a.InvoiceID)).Sum(a => (decimal?)a.Amount) ?? 0;
                    return billed - applied;
                }
            }

            /// <summary>
            /// What the family has paid and not yet applied to any invoice.
            /// </summary>
            public static decimal GetUnappliedBalance(Guid FamilyID)
            {
                var payments = Payment.App.GetListForFamilyWithAppliedInfo(FamilyID);
                if (payments == null)
                    return 0;
                return payments.Where(x => x.AmountUnapplied > 0M).Sum(x => x.AmountUnapplied);
            }

            /// <summary>
            /// The families the person is a member of.
            /// </summary>
            public static PagedResult<Family.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var members = ctx.tw_FamilyMembers.Where(m => m.PersonID == PersonID).Select(m => m.FamilyID);
                    return search_query(ctx, modifier).Where(f => members.Contains(f.FamilyID)).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The person's family for the Family tab of their record: the first family they are
            /// a member of, or one with NoFamily set when they belong to none.
            /// </summary>
            public static Family.Full GetForPerson(Guid PersonID)
            {
                var family = GetByPersonID(PersonID).PagedData.OrderBy(f => f.Created).FirstOrDefault();
                return family ?? new Family.Full { NoFamily = true };
            }

            /// <summary>
            /// The active family in which the person is financially responsible, or null.
            /// </summary>
            public static Family.Full GetForResponsiblePerson(Guid PersonID)
            {
                Guid? familyID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    familyID = ctx.tw_FamilyMembers.Where(m => m.PersonID == PersonID && m.FinanciallyResponsible && m.Active && m.tw_Family.Active)
                        .OrderBy(m => m.tw_Family.Created).Select(m => (Guid?)m.FamilyID).FirstOrDefault();
                }
                return familyID == null ? null : GetFull(familyID.Value);
            }

            /// <summary>
            /// The person's family as its financially responsible head; one is made for them when
            /// they have none.
            /// </summary>
            public static Family.Full GetOrCreateFamilyForPersonID(Guid PersonID)
            {
                var family = GetForResponsiblePerson(PersonID);
                if (family != null)
                    return family;

                return CreateFor(PersonID, null);
            }

            /// <summary>
            /// The family a ward (a student or other dependent) belongs to; a ward in no family gets
            /// one with them as its dependent.
            /// </summary>
            public static Family.Full GetOrCreateFamilyForWardPerson(Guid PersonID)
            {
                var existing = GetByPersonID(PersonID).FirstOrDefault(f => f.Active);
                if (existing != null)
                    return GetFull(existing.FamilyID);

                Person ward = Person.App.Get(PersonID);
                if (ward == null)
                    throw new Exception("No person was found for the ward " + PersonID + "!");

                Family family = NewNamedFor(ward);
                var results = Update(family);
                if (results.WasSuccessful)
                    results += AddMember(family.FamilyID, PersonID, FamilyMemberRolePickList.DEPENDENT, false, true);
                if (!results.WasSuccessful)
                    throw new Exception("A family could not be created for the ward: " + results.ToString());
                return GetFull(family.FamilyID);
            }

            /// <summary>
            /// The responsible person's family for a lead whose contract they claimed, with the
            /// lead's person joined to it as a dependent. FamilyWasCreated is true when the family
            /// already existed (FamilyView's SaveNewFromUI then says no new one was created).
            /// </summary>
            public static Family.Full GetOrCreateFamilyForLeadWithClaimedContract(Guid LeadID, Guid ResponsiblePersonID)
            {
                Lead.Full lead = Lead.App.GetFull(LeadID);
                if (lead == null)
                    throw new Exception("No lead was found for " + LeadID + "!");

                var family = GetForResponsiblePerson(ResponsiblePersonID);
                if (family == null)
                {
                    family = CreateFor(ResponsiblePersonID, lead.PersonID);
                    family.FamilyWasCreated = false;
                    return family;
                }

                if (lead.PersonID.HasValue && !family.FamilyMembers.Any(m => m.PersonID == lead.PersonID.Value))
                {
                    var results = AddMember(family.FamilyID, lead.PersonID.Value, FamilyMemberRolePickList.DEPENDENT, false, false);
                    if (!results.WasSuccessful)
                        throw new Exception("The lead's person could not be added to the family: " + results.ToString());
                    family = GetFull(family.FamilyID);
                }
                family.FamilyWasCreated = true;
                return family;
            }

            /// <summary>
            /// The family standing for the client itself; it is made the first time it is asked
            /// for.
            /// </summary>
            public static Family.Full GetClientFamily()
            {
                return GetOrCreateMarked(f => f.IsClient, CLIENT_FAMILY_TITLE, true);
            }

            /// <summary>
            /// The family that holds payments and invoices whose owner is not known; it is made the
            /// first time it is asked for.
            /// </summary>
            public static Family.Full GetUnknownFamily()
            {
                return GetOrCreateMarked(f => !f.IsClient && f.AccountTitle == UNKNOWN_FAMILY_TITLE, UNKNOWN_FAMILY_TITLE, false);
            }

            private static Family.Full GetOrCreateMarked(System.Linq.Expressions.Expression<Func<tw_Family, bool>> match, string Title, bool IsClient)
            {
                Guid? familyID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    familyID = ctx.tw_Families.Where(match).OrderBy(f => f.Created).Select(f => (Guid?)f.FamilyID).FirstOrDefault();
                }
                if (familyID != null)
                    return GetFull(familyID.Value);

                Family family = New();
                family.AccountTitle = Title;
                family.FamilyNameCalculated = Title;
                family.FamilyGreetingPrimaryCalculated = Title;
                family.FamilyGreetingAllCalculated = Title;
                family.IsClient = IsClient;
                var results = Update(family);
                if (!results.WasSuccessful)
                    throw new Exception("The " + Title + " family could not be created: " + results.ToString());
                return GetFull(family.FamilyID);
            }

            /// <summary>
            /// A new family with the person as its financially responsible head of household, and
            /// the dependent, when given, as a dependent.
            /// </summary>
            private static Family.Full CreateFor(Guid ResponsiblePersonID, Guid? DependentPersonID)
            {
                Person head = Person.App.Get(ResponsiblePersonID);
                if (head == null)
                    throw new Exception("No person was found for " + ResponsiblePersonID + "!");

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    Family family = NewNamedFor(head);
                    var results = Update(family);
                    if (results.WasSuccessful)
                        results += AddMember(family.FamilyID, ResponsiblePersonID, FamilyMemberRolePickList.HEADOFHOUSEHOLD, true, true);
                    if (results.WasSuccessful && DependentPersonID.HasValue && DependentPersonID.Value != ResponsiblePersonID)
                        results += AddMember(family.FamilyID, DependentPersonID.Value, FamilyMemberRolePickList.DEPENDENT, false, false);
                    if (!results.WasSuccessful)
                        throw new Exception("A family could not be created for the person: " + results.ToString());
                    scope.Complete();
                    return GetFull(family.FamilyID);
                }
            }

            /// <summary>
            /// An unsaved family titled after the person: "Lastname, Firstname" as the account, and
            /// the name and greetings in the order people are addressed.
            /// </summary>
            private static Family NewNamedFor(Person person)
            {
                Family family = New();
                string name = ((person.Firstname ?? "") + " " + (person.Lastname ?? "")).Trim();
                family.AccountTitle = string.IsNullOrEmpty(person.Firstname) ? (person.Lastname ?? "") : (person.Lastname ?? "") + ", " + person.Firstname;
                family.FamilyNameCalculated = (person.Lastname ?? name) + " Family";
                family.FamilyGreetingPrimaryCalculated = name;
                family.FamilyGreetingAllCalculated = name;
                return family;
            }

            /// <summary>
            /// Deactivates the family (the families grid's Deactivate, in place of delete).
            /// </summary>
            public static ValidationResultCollection Deactivate(Guid PrimaryKeyID)
            {
                Family family = Get(PrimaryKeyID);
                if (family == null)
                    return ValidationResultCollection.CreateException("The family does not exist!");
                family.Active = false;
                return Update(family);
            }

            /// <summary>
            /// Recalculates the family's name and greetings from its active heads of household (its
            /// financially responsible members when it has none), the default one first: "Smith
            /// Family", "John Smith", and for all of them "John and Jane Smith", or "John Smith and
            /// Jane Doe" when their last names differ. A family with neither keeps its own.
            /// </summary>
            public static ValidationResultCollection SetCalculatedNameAndGreetingsByID(Guid FamilyID)
            {
                Family family = Get(FamilyID);
                if (family == null)
                    return ValidationResultCollection.CreateException("The family does not exist!");
                var members = (FamilyMember.App.GetByFamilyID(FamilyID, null).PagedData ?? new List<FamilyMember.Full>()).Where(m => m.Active).ToList();
                var heads = members.Where(m => m.Role == FamilyMemberRolePickList.HEADOFHOUSEHOLD).ToList();
                if (heads.Count == 0)
                    heads = members.Where(m => m.FinanciallyResponsible).ToList();
                var people = heads.OrderByDescending(m => m.Default).Select(m => Person.App.Get(m.PersonID)).Where(p => p != null).ToList();
                if (people.Count == 0)
                    return ValidationResultCollection.Success;

                Func<Person, string> name = p => ((p.Firstname ?? "") + " " + (p.Lastname ?? "")).Trim();
                family.FamilyNameCalculated = (string.IsNullOrEmpty(people[0].Lastname) ? name(people[0]) : people[0].Lastname) + " Family";
                family.FamilyGreetingPrimaryCalculated = name(people[0]);
                family.FamilyGreetingAllCalculated = people.Count > 1 && people.All(p => p.Lastname == people[0].Lastname)
                    ? string.Join(" and ", people.Select(p => p.Firstname)) + " " + people[0].Lastname
                    : string.Join(" and ", people.Select(name));
                return Update(family);
            }

            /// <summary>
            /// Pays the family's balance from what it has paid and not applied: its outstanding
            /// invoices, the earliest due first, each as far as the unapplied payments reach.
            /// </summary>
            public static ValidationResultCollection PayBalance(Guid FamilyID)
            {
                decimal available = GetUnappliedBalance(FamilyID);
                if (available <= 0M)
                    return ValidationResultCollection.CreateException("The family has no unapplied payments to pay its balance with.");
                var owed = new Dictionary<Guid, decimal>();
                var outstanding = (Invoice.App.GetByFamilyID(FamilyID).PagedData ?? new List<Invoice.Full>())
                    .Where(i => !i.Deleted && !i.IsCreditMemo && i.StillDue > 0M).OrderBy(i => i.DueDate);
                foreach (var invoice in outstanding)
                {
                    if (available <= 0M) break;
                    decimal amount = Math.Min(available, invoice.StillDue.Value);
                    owed.Add(invoice.InvoiceID, amount);
                    available -= amount;
                }
                Dictionary<Guid, decimal> applied;
                return Payment.App.ApplyUnappliedCreditsAcrossMultiple(FamilyID, owed, out applied);
            }

            private static ValidationResultCollection AddMember(Guid FamilyID, Guid PersonID, string Role, bool FinanciallyResponsible, bool Default)
            {
                FamilyMember member = FamilyMember.App.NewWithFamilyID(FamilyID);
                member.PersonID = PersonID;
                member.Role = Role;
                member.FinanciallyResponsible = FinanciallyResponsible;
                member.Default = Default;
                return FamilyMember.App.Update(member);
            }

            /// <summary>
            /// The families with the billing summary of their client invoices (every type but
            /// JalmeVo), narrowed by the status picklists, then paged.
            /// </summary>
            public static PagedResult<Family.Full> SearchFull(string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                    return Page(search_full(ctx, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, false), modifier);
            }

            /// <summary>As SearchFull, over the families' JalmeVo invoices.</summary>
            public static PagedResult<Family.Full> SearchFullJalmeVo(string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                    return Page(search_full(ctx, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, true), modifier);
            }

            /// <summary>The family (GetFull) with the billing summary of its JalmeVo invoices.</summary>
            public static Family.Full GetFullJalmeVo(Guid FamilyID)
            {
                var full = GetFull(FamilyID);
                if (full == null)
                    return null;
                using (PlatformDataContext ctx = NewDataContext)
                    Summarize(ctx, new List<Full> { full }, true, FamilyID);
                return full;
            }

            public static List<Family.Full> search_full(PlatformDataContext dc, string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier)
            {
                return search_full(dc, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, false);
            }

            /// <summary>
            /// Every family the modifier's filters, searches and sorts give (paging is left to the
            /// caller, as the statuses are worked out once the rows are read), summarized and
            /// narrowed by the status choices.
            /// </summary>
            static List<Family.Full> search_full(PlatformDataContext dc, string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier, bool JalmeVo)
            {
                var paging = modifier == null ? null : modifier.Paging;
                List<Full> families;
                try
                {
                    if (modifier != null) modifier.Paging = null;
                    families = search_query(dc, modifier).Apply(dc, modifier).PagedData ?? new List<Full>();
                }
                finally
                {
                    if (modifier != null) modifier.Paging = paging;
                }
                Summarize(dc, families, JalmeVo, null);

                if (!string.IsNullOrEmpty(FamilyStatusFilter))
                    families = families.Where(f => HasStatus(FamilyStatusFilter, f.Balance, f.HasPastDue, f.HasOutstanding, f.HasCurrent, f.HasPaidInFull)).ToList();

                if (!string.IsNullOrEmpty(PaymentPlanStatusFilter))
                {
                    var plans = dc.tw_PaymentPlans.Where(p => p.Active).Select(p => new { p.FamilyID, HasMethod = p.ExternalPaymentProfileID != null, p.IsPaidOffline }).ToList().ToLookup(p => p.FamilyID);
                    families = families.Where(f =>
                    {
                        var mine = plans[f.FamilyID].ToList();
                        switch (PaymentPlanStatusFilter)
                        {
                            case PaymentPlanStatusPickList.ALL: return mine.Count > 0 && mine.All(p => p.HasMethod);
                            case PaymentPlanStatusPickList.SOME: return mine.Any(p => p.HasMethod) && mine.Any(p => !p.HasMethod);
                            case PaymentPlanStatusPickList.All_OR_SOME: return mine.Any(p => p.HasMethod);
                            case PaymentPlanStatusPickList.NONE: return !mine.Any(p => p.HasMethod);
                            case PaymentPlanStatusPickList.OFFLINE: return mine.Any(p => p.IsPaidOffline);
                            case PaymentPlanStatusPickList.ONLINE: return mine.Any(p => !p.IsPaidOffline);
                            case PaymentPlanStatusPickList.HAS_UNAPPLIED: return GetUnappliedBalance(f.FamilyID) > 0;
                            default: return true;
                        }
                    }).ToList();
                }

                if (ExternalPaymentProfileExists.HasValue)
                {
                    // A head of household with an active saved payment method.
                    var withProfile = new HashSet<Guid>((from m in dc.tw_FamilyMembers
                                                         where m.Active && m.Role == FamilyMemberRolePickList.HEADOFHOUSEHOLD
                                                            && dc.tw_ExternalPaymentProfiles.Any(e => e.Active && e.tw_ExternalCustomerProfile.PersonID == m.PersonID)
                                                         select m.FamilyID).Distinct().ToList());
                    families = families.Where(f => withProfile.Contains(f.FamilyID) == ExternalPaymentProfileExists.Value).ToList();
                }

                // The grid's Has Invoices pick list comes as a column filter, which the rows' query can't apply: the invoices are counted in Summarize.
                var hasInvoices = modifier == null || modifier.ColumnFilters == null ? null : modifier.ColumnFilters.Where(c => c.PropertyName == "HasInvoices").Select(c => c.Value).FirstOrDefault();
                if (!string.IsNullOrEmpty(hasInvoices))
                    families = families.Where(f => (f.InvoiceCount > 0) == Convert.ToBoolean(hasInvoices)).ToList();
                return families;
            }

            /// <summary>Past Due, then Outstanding, then Current, then Paid in Full, else No Billing.</summary>
            internal static string StatusOf(Full f)
            {
                return StatusOf(f.HasPastDue, f.HasOutstanding, f.HasCurrent, f.HasPaidInFull);
            }

            internal static string StatusOf(bool PastDue, bool Outstanding, bool Current, bool PaidInFull)
            {
                return PastDue ? FamilyStatusPickList.PAST_DUE : Outstanding ? FamilyStatusPickList.OUTSTANDING : Current ? FamilyStatusPickList.CURRENT
                    : PaidInFull ? FamilyStatusPickList.PAID_IN_FULL : FamilyStatusPickList.NO_BILLING;
            }

            /// <summary>Whether a family or an invoice has the status chosen: Open, something still due; Outstanding + Past Due, either; else its StatusOf.</summary>
            internal static bool HasStatus(string StatusFilter, decimal? Balance, bool PastDue, bool Outstanding, bool Current, bool PaidInFull)
            {
                return StatusFilter == FamilyStatusPickList.OPEN ? Balance > 0
                    : StatusFilter == FamilyStatusPickList.OUTSTANDING_OR_PAST_DUE ? (PastDue || Outstanding)
                    : StatusOf(PastDue, Outstanding, Current, PaidInFull) == StatusFilter;
            }

            static PagedResult<Full> Page(List<Full> all, QueryModifier modifier)
            {
                var page = modifier != null && modifier.HasPaging ? all.Skip(modifier.Paging.Start).Take(modifier.Paging.Limit).ToList() : all;
                foreach (var f in page)
                    f.UnappliedBalance = GetUnappliedBalance(f.FamilyID);
                return new PagedResult<Full> { PagedData = page, TotalRecords = all.Count };
            }

            /// <summary>
            /// Sets each family's Balance (billed, AccountTotal, less applied, AmountPaid), and from what its
            /// invoices still ask for by when (Invoice.App.DuesOf, added up): PastDue, CurrentDue, the
            /// earliest unpaid date and amount (NextDue, NextAmount), the status flags, how many invoices
            /// and members it has and the members' default emails.
            /// </summary>
            static void Summarize(PlatformDataContext dc, List<Full> families, bool JalmeVo, Guid? OnlyFamilyID)
            {
                var invoices = (from i in dc.tw_Invoices
                                where i.FamilyID != null && !i.Deleted && (i.TypeCode == InvoiceTypeCodePickList.JALMEVO) == JalmeVo
                                   && (OnlyFamilyID == null || i.FamilyID == OnlyFamilyID)
                                select new { FamilyID = i.FamilyID.Value, i.InvoiceID, i.Amount, i.DueDate, Paid = i.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0m }).ToList().ToLookup(i => i.FamilyID);
                var schedules = (from s in dc.tw_PaymentSchedules
                                 join i in dc.tw_Invoices on s.InvoiceID equals i.InvoiceID
                                 where i.FamilyID != null && !i.Deleted && (i.TypeCode == InvoiceTypeCodePickList.JALMEVO) == JalmeVo
                                    && (OnlyFamilyID == null || i.FamilyID == OnlyFamilyID)
                                 select new { s.InvoiceID, s.PaymentDueDate, s.AmountDue }).ToList()
                                 .ToLookup(s => s.InvoiceID, s => Tuple.Create(s.PaymentDueDate.ToDateTimeNullable(), s.AmountDue));
                var members = dc.tw_FamilyMembers.Where(m => OnlyFamilyID == null || m.FamilyID == OnlyFamilyID).Select(m => m.FamilyID).ToList().ToLookup(m => m);
                var emails = (from m in dc.tw_FamilyMembers
                              join e in dc.tw_EmailAddresses on m.PersonID equals e.ParentID
                              where e.Default && (OnlyFamilyID == null || m.FamilyID == OnlyFamilyID)
                              select new { m.FamilyID, e.Email }).ToList().ToLookup(e => e.FamilyID, e => e.Email);
                var today = DateTime.Today;

                foreach (var f in families)
                {
                    var mine = invoices[f.FamilyID].ToList();
                    decimal past = 0, current = 0, future = 0, nextAmount = 0;
                    DateTime? next = null;
                    foreach (var i in mine)
                    {
                        var dues = Invoice.App.DuesOf(i.Amount, i.Paid, i.DueDate, schedules[i.InvoiceID], today);
                        past += dues.PastDue;
                        current += dues.CurrentDue;
                        future += dues.FutureDue;
                        if (dues.NextDue == null) continue;
                        if (next == null || dues.NextDue < next) { next = dues.NextDue; nextAmount = dues.NextAmount; }
                        else if (dues.NextDue == next) nextAmount += dues.NextAmount;
                    }
                    f.AccountTotal = mine.Sum(x => x.Amount);
                    f.AmountPaid = mine.Sum(x => x.Paid);
                    f.Balance = f.AccountTotal - f.AmountPaid;
                    f.PastDue = past;
                    f.CurrentDue = current;
                    f.NextDue = next.HasValue ? next.Value.ToProperString() : null;
                    f.NextAmount = next.HasValue ? nextAmount : (decimal?)null;
                    f.HasPastDue = past > 0;
                    f.HasOutstanding = current > 0;
                    f.HasCurrent = future > 0;
                    f.HasPaidInFull = mine.Count > 0 && f.Balance <= 0;
                    f.InvoiceCount = mine.Count;
                    f.FamilyMemberCount = members[f.FamilyID].Count();
                    f.FamilyEmails = string.Join(", ", emails[f.FamilyID]);
                }
            }
        }

        [XmlType("FamilyFull", Namespace = "https://www.vendor.example/schemas/FamilyFull")]
        public partial class Full : Family, IExtend<Family, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            public List<FamilyMember.Full> FamilyMembers { get; set; }

            /// <summary>What the family's invoices still ask for.</summary>
            [DataField]
            [NiceName("Balance")]
            public decimal? Balance { get; set; }
            /// <summary>What the invoices ask for, what has been applied to them, and what the family has paid and not applied.</summary>
            public decimal AccountTotal { get; set; }
            public decimal AmountPaid { get; set; }
            public decimal UnappliedBalance { get; set; }
            public decimal? CurrentDue { get; set; }
            public decimal? PastDue { get; set; }
            public string NextDue { get; set; }
            public decimal? NextAmount { get; set; }

            public bool HasPastDue { get; set; }
            public bool HasOutstanding { get; set; }
            public bool HasCurrent { get; set; }
            public bool HasPaidInFull { get; set; }

            /// <summary>The status the Status template shows (App.StatusOf), red while past due, green when paid in full; the invoices and members counted, and the members' default emails.</summary>
            public string Status => App.StatusOf(this);
            public bool IsRedStatus => HasPastDue;
            public bool IsGreenStatus => Status == FamilyStatusPickList.PAID_IN_FULL;
            public int InvoiceCount { get; set; }
            public int FamilyMemberCount { get; set; }
            public string FamilyEmails { get; set; }

            /// <summary>Set by GetOrCreateFamilyForLeadWithClaimedContract.</summary>
            public bool? FamilyWasCreated { get; set; }

            /// <summary>Set by GetForPerson when the person belongs to no family.</summary>
            public bool NoFamily { get; set; }

            // The grid's summary strip, written on the first row (FamilyView).
            public string BigStatus { get; set; }
            public decimal BigBalance { get; set; }
            public decimal BigCurrentDue { get; set; }
            public decimal BigPastDue { get; set; }
            public string BigNextDue { get; set; }
            public decimal BigNextAmount { get; set; }
        }

        /// <summary>
        /// A family as the accounting sync sees it: the account, its first two people, contact
        /// details and mailing address, with the family's integration mapping.
        /// </summary>
        public class ApiResult : Family, IApiResultBase
        {
            public ApiResult() { }
            public ApiResult(object obj) { ApplicationCommon.Apply(this, obj); }
            public ApiResult(object[] args) { ApplicationCommon.Apply(this, args); }

            public string Person1Firstname { get; set; }
            public string Person1Lastname { get; set; }
            public string Person2Firstname { get; set; }
            public string Person2Lastname { get; set; }
            public string PrimaryPhone { get; set; }
            public string PrimaryEmail { get; set; }
            public string SecondaryEmail { get; set; }
            public string AddressSalutationTitle { get; set; }
            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string City { get; set; }
            public string Region { get; set; }
            public string PostalCode { get; set; }
            public string Country { get; set; }

            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            public Guid MappingParentID { get => FamilyID; set => FamilyID = value; }
            public int MappingParentSystemClassID => GetSystemClassId();
            public string MappingParentTitle => AccountTitle;
            public string MappingParentTitleFull => AccountTitle;
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public bool MappingAllSynced { get; set; } = true;
            public string MappingSyncMessage { get; set; }
        }

        /// <summary>
        /// Picks a family by its calculated name.
        /// </summary>
        public class FamilyPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "FamilyNameCalculated");
                var page = Family.App.Search(modifier);
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                return page.Select(item => new PickListItem(Convert.ToString(item.FamilyNameCalculated), Convert.ToString(item.FamilyID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(Family); }
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.FamilyView); }
            }
        }
    }
}
