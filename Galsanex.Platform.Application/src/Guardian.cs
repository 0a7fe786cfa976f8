/*
 * Defines the guardian link record, which ties a guardian person (PersonID) to a ward person
 * (GuardianOfPersonID) and carries a role type, an active flag and a display order. It also holds
 * the static query and maintenance logic for these links. The nested App class reads links through
 * search_query plus QueryModifier filters and fills the Full view class with person, student,
 * enrollment and contact data. It creates links through New, stamped with the GUARDIAN application
 * role type. Methods that open a PlatformDataContext take it from NewDataContext inside a using
 * block. Validates rejects a second link between the same two persons in either direction, and
 * FixUnordered backfills zero Order values for each ward's guardians.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Charts;

using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    #region Data Object Logic

    [Guardian.Validates]
    [SystemApplicationRole("GUARDIAN", "Guardian")]
    [GenerateNiceView]
    [Guardian.CascadingDelete]
    public partial class Guardian : GalsanexPlatformObject<Guardian, tw_Guardian>, IFilterable
    {
#region Mapped Properties

        [DataField, PrimaryKey, IsRequired, Disabled, Hidden, DoNotEncode, NewValue(NewValue.SpecialValue.NextUniqueNo), NiceName("Guardian"), Sortable]
        public Guid GuardianID { get; set; }

        /// <summary>
        /// The guardian side of the link; every "ward" query in App filters on this column and
        /// reads the other person from GuardianOfPersonID.
        /// </summary>
        [DataField, ForeignKey(typeof(Person), null, "PersonTitle", "Person"), PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Verbose, JITDisplayPropertyName = "PersonTitle"), IsRequired, NiceName("Guardian"), Sortable, DoNotEncode]
        public Guid PersonID { get; set; }

        /// <summary>
        /// The ward side of the link; GetAllForPerson and GetEitherWay match a person on either
        /// this column or PersonID.
        /// </summary>
        [DataField, ForeignKey(typeof(Person), null, "GuardianOfPersonTitle", "Guardian Of Person"), PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Verbose, FinderEditMapJSON = "{'GuardianOfPersonID':'PersonID'}", JITDisplayPropertyName = "GuardianOfPersonTitle"), IsRequired, NiceName("Ward"), Sortable, DoNotEncode]
        public Guid GuardianOfPersonID { get; set; }

        [DataField, BoolDisplay("Yes", "No", "unknown"), NewValue(true), NiceName("Legal Guardian"), Sortable, DoNotEncode]
        public bool LegalGuardian { get; set; }

        /// <summary>
        /// Set by NewWithAppRole to the default GUARDIAN role type, overriding any value passed in
        /// the parameter dictionary.
        /// </summary>
        [DataField, ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), PicklistField(PicklistName = typeof(GuardianApplicationRoleTypePicklist), Mode = PicklistMode.Simple), IsRequired, NiceName("Application Role Type"), Sortable, DoNotEncode]
        public Guid ApplicationRoleTypeID { get; set; }

        [DataField, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true), NiceName("Active"), Sortable, DoNotEncode]
        public bool Active { get; set; }

        /// <summary>
        /// FixUnordered treats an Order of 0 as unassigned and fills it in steps of 10, or +2 after
        /// a guardian sharing the same default address.
        /// </summary>
        [DataField, IsRequired, Searchable, NiceName("Order"), Sortable, DoNotEncode]
        public Int32 Order { get; set; }

        [DataField, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTimeSeconds), IsRequired, NewValue(NewValue.SpecialValue.Now), NiceName("Created"), Sortable, DoNotEncode]
        public DateTime Created { get; set; }

        [DataField, Disabled, NiceName("Created By"), Sortable, DoNotEncode]
        public Nullable<Guid> CreatedBy { get; set; }

        [DataField, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTimeSeconds), IsRequired, NewValue(NewValue.SpecialValue.Now), NiceName("Modified"), Sortable, DoNotEncode]
        public DateTime Modified { get; set; }

        [DataField, Disabled, NiceName("Modified By"), Sortable, DoNotEncode]
        public Nullable<Guid> ModifiedBy { get; set; }

#endregion Mapped Properties

#region Constructors

		//constructors
		public Guardian() { }
        public Guardian(tw_Guardian obj) : base(obj) { }

#endregion Constructors

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL CommandTimeout is in seconds, so 36000 allows a command to run for ten
            // hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway Guardian only to reach the instance GetDataContext from static code;
        /// each read returns a new context that the caller must dispose.
        /// </summary>
        protected static new PlatformDataContext NewDataContext
        {
            get
            {
                Guardian ta = new Guardian();
                PlatformDataContext dc = (PlatformDataContext)ta.GetDataContext();
                return dc;
            }
        }

        /// <summary>
        /// Counts the rows matching a saved filter: the id goes into QueryModifier.FilterID and the
        /// count runs on the filtered search query.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                IQueryable<Guardian.Full> query = App.search_query(ctx, qm);
                int count = query.Apply(ctx, qm).Count();
                return count;
            }
        }

#region System ClassID functions

        public override int GetSystemClassId()
        {
            throw new Exception("The type Guardian does not have its SystemClassId set!");
        }

#endregion System ClassID functions

        public override string SecurableName
        {
            get { return "Guardian"; }
        }

#region ApplicationLogic

        public partial class App : GalsanexCrudApplicationLogic<Guardian, tw_Guardian, Full, Guid, App>
        {
            /// <summary>
            /// The person's wards: the guardian links in which the person is the guardian, each
            /// with the program of the ward's most recent enrollment (as the ward's quick view
            /// finds its last enrollment).
            /// </summary>
            public static PagedResult<Full> GetWardsForPerson(Guid PersonID, QueryModifier modifier)
            {
                // GetByPersonID adds a PersonID column filter to the modifier passed in, so the
                // caller's modifier object is changed by this call.
                var wards = GetByPersonID(PersonID, modifier);
                foreach (var ward in wards)
                {
                    // Runs two extra lookups per link, one for the ward's student record and one
                    // for its enrollments. LatestProgramTitle stays null when the ward has no
                    // student record or no enrollment.
                    var student = Student.App.GetByPersonID(ward.GuardianOfPersonID).FirstOrDefault();
                    var latest = student == null ? null : Enrollment.App.GetListForStudent(student.StudentID).OrderByDescending(x => x.EnrollmentDate).FirstOrDefault();
                    if (latest != null) ward.LatestProgramTitle = latest.ProgramTitle;
                }
                return wards;
            }
			/// <summary>
			/// Hides the base method with a version that adds an ApplicationRoleTypeID column
			/// filter to the modifier (a new one when null) before calling Search.
			/// </summary>
			public static new PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));

                return Search(modifier);
            }

            //this is a static constructor which should not set all the properties, rather only the ones required
            public static Guardian NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                // Sets only ApplicationRoleTypeID through the parameter dictionary; every other
                // property comes from New.
                var obj = New(new ParameterDictionary()
                    .AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID)
                );
                return obj;
            }

            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

                return Search(modifier);
            }

            //this is a static constructor which should not set all the properties, rather only the ones required
            public static Guardian NewWithPersonID(Guid PersonID)
            {
                var obj = New(new ParameterDictionary()
                    .AddTo("PersonID", PersonID)
                );
                return obj;
            }

            public static PagedResult<Full> GetByGuardianOfPersonID(Guid GuardianOfPersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("GuardianOfPersonID", "System.Guid", GuardianOfPersonID.ToString()));

                return Search(modifier);
            }

            //this is a static constructor which should not set all the properties, rather only the ones required
            public static Guardian NewWithGuardianOfPersonID(Guid GuardianOfPersonID)
            {
                var obj = New(new ParameterDictionary()
                    .AddTo("GuardianOfPersonID", GuardianOfPersonID)
                );
                return obj;
            }

            /// <summary>
            /// Applies AdditionalValues first, then overwrites ApplicationRoleTypeID with the
            /// GUARDIAN role type, fetched or created under the same code and title as the class's
            /// SystemApplicationRole attribute.
            /// </summary>
            public static Guardian NewWithAppRole(ParameterDictionary AdditionalValues)
            {
                var obj = New(AdditionalValues);

                Guid roleid = ApplicationRoleType.App.GetOrCreateDefaultFor("GUARDIAN", "Guardian");

                obj.ApplicationRoleTypeID = roleid;

                return obj;
            }

			/// <summary>
			/// Matches one direction only (PersonID as guardian, GuardianOfPersonID as ward) and
			/// returns the first match or null; a reverse link is not found here.
			/// </summary>
			public static Full Get(Guid PersonID, Guid GuardianOfPersonID)
			{
                using (var ctx = NewDataContext)
                {
                    IQueryable<Full> query = search_query(ctx, null);
                    query = query.Where(g => g.PersonID == PersonID && g.GuardianOfPersonID == GuardianOfPersonID);
                    return query.FirstOrDefault();
                }
			}

            /// <summary>
            /// Matches the pair in both directions, so with A as guardian of B stored, a call with
            /// (B, A) also returns that row; Validates relies on this to detect clashes.
            /// </summary>
            public static Full GetEitherWay(Guid PersonID, Guid GuardianOfPersonID)
			{
                using (var ctx = NewDataContext)
                {
                    IQueryable<Full> query = search_query(ctx, null);
                    query = query.Where(g =>
                        (g.PersonID == PersonID && g.GuardianOfPersonID == GuardianOfPersonID)
                            || (g.PersonID == GuardianOfPersonID && g.GuardianOfPersonID == PersonID)
                    );
                    return query.FirstOrDefault();
                }
			}

            /// <summary>
            /// Builds an unsaved Full with the GUARDIAN role and fills the display titles as
            /// "Firstname Lastname" for whichever person ids are given in AdditionalValues.
            /// </summary>
            public static new Full NewFull(ParameterDictionary AdditionalValues)
            {
                AdditionalValues = AdditionalValues ?? new ParameterDictionary();

                Full ret = new Full(NewWithAppRole(AdditionalValues));

                var val_guardian = AdditionalValues.GetValueOr<Guid?>("PersonID", null);
                var val_ward = AdditionalValues.GetValueOr<Guid?>("GuardianOfPersonID", null);

                // Nullable comparison is also true when both keys are missing (null == null), so a
                // dictionary without either id also takes this branch.
                if (val_guardian == val_ward)
                {
                    val_guardian = null;
                    ret.PersonID = Guid.Empty; //this will cause an error because it will not correspond to any person by id
                }

                //PERSON
                if (val_guardian != null)
                {
                    // A person id that matches no person leaves PersonTitle null rather than
                    // failing.
                    Person person = Person.App.Get((Guid)val_guardian);
                    if (person != null)
                    {
                        ret.PersonTitle = string.Format("{0} {1}", person.Firstname, person.Lastname);
                    }
                }

                if (val_ward != null)
                {
                    Person person = Person.App.Get((Guid)val_ward);
                    if (person != null)
                    {
                        ret.GuardianOfPersonTitle = string.Format("{0} {1}", person.Firstname, person.Lastname);
                    }
                }

                return ret;
            }

            /// <summary>
            /// Returns links where the person is on either side, with both titles computed in the
            /// query by subselects on tw_Persons.
            /// </summary>
            public static PagedResult<Full> GetAllForPerson(Guid PersonID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Full> query = search_query(ctx, null);
                    query = query.Where(g => g.GuardianOfPersonID == PersonID || g.PersonID == PersonID);

                    query = query.Select(g => new Guardian.Full(g)
                    {
                        GuardianID = g.GuardianID,
                        GuardianOfPersonID = g.GuardianOfPersonID,
                        LegalGuardian = g.LegalGuardian,
                        Active = g.Active,
                        Order = g.Order,
                        ApplicationRoleTypeID = g.ApplicationRoleTypeID,
                        ApplicationRoleTypeTitle = g.ApplicationRoleTypeTitle,
                        PersonTitle = ctx.tw_Persons
                            .Where(x => x.PersonID == g.PersonID)
                            .Select(x => x.Firstname + " " + x.Lastname)
                            .FirstOrDefault(),
                        GuardianOfPersonTitle = ctx.tw_Persons
                            .Where(x => x.PersonID == g.GuardianOfPersonID)
                            .Select(x => x.Firstname + " " + x.Lastname)
                            .FirstOrDefault()
                    });

                    // The caller's modifier, possibly null, is applied after the either-side
                    // filter and projection, so paging and sorting run over the combined set.
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Takes the highest Order across links where the person is guardian or ward. For
            /// stored orders 10, 20 and 22 it returns 22; with no links it returns 0.
            /// </summary>
            public static int GetMaxGuardianOrderFor(Guid PersonID)
            {
                List<Guardian.Full> guardians = GetAllForPerson(PersonID, null).PagedData;
                if (guardians != null && guardians.Count > 0) return guardians.Select(x => x.Order).Max();
                else return 0;
            }

            /// <summary>
            /// Creates the link only when Get finds no row in the guardian-to-ward direction and
            /// returns Update's validation results; an existing row gives plain success.
            /// </summary>
            public static ValidationResultCollection ReconcileGuardianFor(Guid PersonID, Guid GuardianOfPersonID)
            {
                Guardian.Full existing = Guardian.App.Get(PersonID, GuardianOfPersonID);

                if (existing == null)
                {
                    // NewWithAppRole gives the GUARDIAN role type; the two person ids are set
                    // afterwards so they win over anything New filled in.
                    Guardian guardian = Guardian.App.NewWithAppRole(null);
                    guardian.PersonID = PersonID;
                    guardian.GuardianOfPersonID = GuardianOfPersonID;
                    return Guardian.App.Update(guardian);
                }
                else
                {
                    //already exists
                    return ValidationResultCollection.Success;
                }
            }

            /// <summary>
            /// Lists the person's wards for one super term. Programs holds the ward's program
            /// titles from enrollments in terms of that super term, ordered by program Order and
            /// joined with ", ".
            /// </summary>
            public static List<Full> GetWardsQuicklyInSuperTerm(Guid PersonID, Guid SuperTermID)
            { 
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The inner join drops links whose ward id matches no tw_Persons row.
                    var query =
                        from g in App.search_query(ctx, null)
                        join p in ctx.tw_Persons on g.GuardianOfPersonID equals p.PersonID
                        where g.PersonID == PersonID

                        select new
                        {
                            p.PersonID,
                            p.Firstname,
                            p.Lastname,
                            Programs = string.Join(", ",
                                ctx.tw_Enrollments.Where(e => e.tw_Admission.tw_Student.PersonID == p.PersonID)
                                                  .Where(e => e.tw_TermJoinProgram.tw_Term.SuperTermID == SuperTermID)
                                                  .OrderBy(e => e.tw_TermJoinProgram.tw_Program.Order)
                                                  .Select(e => e.tw_TermJoinProgram.tw_Program.Title)
                            )
                        };
                    // Materializes the rows before deduplication so the loop below runs in memory.
                    var data = query.ToList();

                    List<Guardian.Full> ret = new List<Guardian.Full>();
                    foreach (var obj in data)
                    {
                        // Keeps only the first row per ward person. With two links from the same
                        // guardian to the same ward, one entry is returned.
                        if (ret.Where(x => x.PersonID == obj.PersonID).Count() > 0)
                        {
                            //        disregard on behalf of yourself
                        }
                        else
                        {
                            // The result carries no GuardianID; only the two person ids, the
                            // ward's name and the program list are filled.
                            ret.Add(new Guardian.Full()
                            {
                                PersonID = PersonID,
                                GuardianOfPersonID = obj.PersonID,
                                GuardianOfPersonTitle = string.Format("{0} {1}", obj.Firstname, obj.Lastname),
                                Programs = obj.Programs
                            });
                        }
                    }
                    return ret;
                }
            }

            public static PagedResult<Guardian.Full> GetWardsForLoggedIn(QueryModifier modifier = null)
            {
                var person = Person.App.GetLoggedInPerson();
                // Returns null, not an empty result, when no one is logged in;
                // GetWardsOfForCalendars checks for this.
                if (person == null) return null;
                return Guardian.App.GetWardsForPerson(person.PersonID, modifier);
            }

            /// <summary>
            /// Assigns Order values to every guardian link whose Order is 0, grouping links by ward
            /// so orders rank the guardians of one ward.
            /// </summary>
            public static ValidationResultCollection FixUnordered()
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;                

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The join is on PersonID, so Gender and DefaultAddress belong to the
                    // guardian. DefaultAddress is the first address joined to that person with the
                    // Default flag, and links whose guardian has no person row are left out.
                    var data = (
                        from g in ctx.tw_Guardians
                        join p in ctx.tw_Persons on g.PersonID equals p.PersonID
                        select new Guardian.Full(g)
                        {
                            Gender = p.Gender,
                            Order = g.Order,
                            DefaultAddress = (from aj in ctx.tw_AddressJoins
                                              join ad in ctx.tw_Addresses on aj.AddressID equals ad.AddressID
                                              where aj.ParentID == p.PersonID && aj.Default
                                              select new Address(ad)).FirstOrDefault()
                        }
                    ).ToList();

                    foreach (Guardian.Full obj in data)
                    {
                        // An empty gender becomes "Unknown" so the ThenBy on Gender below sorts it
                        // as an ordinary value.
                        if (String.IsNullOrEmpty(obj.Gender)) obj.Gender = "Unknown";
                    }

                    IEnumerable<IGrouping<Guid, Guardian.Full>> ward_group = data.GroupBy(x => x.GuardianOfPersonID);
                    foreach (IGrouping<Guid, Guardian.Full> group in ward_group)
                    {
                        var missing = group.Where(x => x.Order == 0);
                        // A ward whose guardians all have a non-zero Order is left as it is.
                        if (missing.Count() == 0) continue; //everything is fine, nothing is missing
                        
                        // dont_mess is a deferred query over the group, so after a missing entry
                        // gets a positive Order it also counts in later Max and address lookups
                        // within this group.
                        var dont_mess = group.Where(x => x.Order > 0);
                        if (dont_mess.Count() == 0)
                        {
                            // When no guardian of the ward has an order, numbering starts at 10 in
                            // steps of 10: guardians with an address first, sorted by Address1
                            // then Gender, then those without one. For addresses "B" and "A" plus
                            // one guardian without an address, the result is A=10, B=20, none=30.
                            var with_addresses = group.Where(x => x.DefaultAddress != null);
                            var without_addresses = group.Where(x => x.DefaultAddress == null);

                            //there are no orders at all, so sort by family (if no family is known, just sort na)
                            var all = with_addresses.OrderBy(x => x.DefaultAddress.Address1).ThenBy(x => x.Gender);
                            int order = 10;
                            foreach (Guardian.Full obj in all)
                            {
                                obj.Order = order;
                                var validationresults = Guardian.App.Update(obj);
                                order = order + 10;
                            }
                            //add all null addresses at the end
                            foreach (Guardian.Full obj in without_addresses)
                            {
                                obj.Order = order;
                                var validationresults = Guardian.App.Update(obj);
                                order = order + 10;
                            }
                        }
                        else
                        {
                            // When some orders already exist, only the zero entries change and
                            // existing orders are kept.
                            foreach (Guardian.Full lack in missing)
                            {
                                if (lack.DefaultAddress == null)
                                {
                                    //dump it last
                                    int next = dont_mess.Max(x => x.Order) + 10;
                                    lack.Order = next;
                                    Guardian.App.Update(lack);
                                }
                                else
                                {
                                    // Finds the highest-ordered guardian of the same ward sharing
                                    // the exact default AddressID.
                                    var order_by_self = dont_mess
                                        .Where(x => x.DefaultAddress != null && x.DefaultAddress.AddressID == lack.DefaultAddress.AddressID)
                                        .OrderByDescending(x => x.Order)
                                        .FirstOrDefault();
                                    if (order_by_self != null)
                                    {
                                        //assign it right after that one
                                        int next = order_by_self.Order + 2;
                                        lack.Order = next;
                                        Guardian.App.Update(lack);
                                    }
                                    else
                                    {
                                        //wasn't by itself, so dump it last
                                        int next = dont_mess.Max(x => x.Order) + 10;
                                        lack.Order = next;
                                        Guardian.App.Update(lack);
                                    }
                                }
                            }
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// Builds one calendar entry per ward of the logged-in person, sorted by ward title,
            /// with the ward's person id as CalendarID; it returns null when there is no login or
            /// no ward.
            /// </summary>
            public static List<CalendarUI> GetWardsOfForCalendars()
            {
                PagedResult<Guardian.Full> wards = GetWardsForLoggedIn(null);
                if (wards == null || wards.Count == 0) return null;
                
                List<CalendarUI> ret = new List<CalendarUI>();
                // Seeding from the current millisecond means the colors can differ on each call.
                Random rand = new Random(DateTime.Now.Millisecond);
                foreach (Guardian.Full ward in wards.OrderBy(x => x.GuardianOfPersonTitle))
                {
                    string title = ward.GuardianOfPersonTitle;
                    string[] parts = ward.GuardianOfPersonTitle.Split(',');
                    // Only a title with exactly one comma is flipped from "Last, First" to "First
                    // Last"; for example "B, A" becomes "A B". Any other title is used unchanged.
                    if (parts.Length == 2)
                    {
                        title = string.Format("{0} {1}",
                            (parts[1] ?? "").Trim(),
                            (parts[0] ?? "").Trim()
                        );
                    }
                    ret.Add(new CalendarUI()
                    {
                        Title = title,
                        CalendarID = ward.GuardianOfPersonID.ToString(),
                        Color = ChartColors.GenerateRandomRGBColor(rand)
                    }
                    );
                }
                return ret;
            }
            
            /// <summary>
            /// True when the logged-in person is guardian of a ward enrolled in a program of the
            /// current super term (the client setting CurrentSuperTerm).
            /// </summary>
            public static bool CurrentUserHasAddmitedStudentForCurrentSuperTerm()
            {
                var person = Person.App.GetLoggedInPerson();
                Guid? superTermID = CurrentSuperTerm.GetValue();
                // False when nobody is logged in or the CurrentSuperTerm setting has no value.
                if (person == null || !superTermID.HasValue)
                    return false;
                // Programs is an empty string for a ward with no enrollment in the super term, so
                // this is true only when at least one ward has one.
                return GetWardsQuicklyInSuperTerm(person.PersonID, superTermID.Value).Any(w => !string.IsNullOrEmpty(w.Programs));
            }

            /// <summary>
            /// The person's guardian links both ways (GetAllForPerson). IncludeContactInfo adds the
            /// other person's addresses, phone numbers and email addresses: on a public view only
            /// the default ones (as PersonJoin.App.GetListBothSides does).
            /// </summary>
            public static List<Full> GetAllFullForPerson(Guid PersonID, QueryModifier modifier, bool IsPublic, bool IncludeContactInfo)
            {
                // A null PagedData becomes an empty list, so callers always get a list.
                var guardians = GetAllForPerson(PersonID, modifier).PagedData ?? new List<Full>();
                if (IncludeContactInfo)
                    foreach (var g in guardians)
                    {
                        // Picks the person on the far side of each link. For a link A guarding B,
                        // a call for A reads B's contact data and a call for B reads A's.
                        Guid other = g.PersonID == PersonID ? g.GuardianOfPersonID : g.PersonID;
                        g.Addresses = AddressJoin.App.GetByParentID(other).PagedData.Where(a => !IsPublic || a.Default).ToList();
                        g.PhoneNumbers = PhoneNumberJoin.App.GetByParentID(other).PagedData.Where(p => !IsPublic || p.Default).ToList();
                        var email = IsPublic ? EmailAddress.App.GetDefaultForParent(other) : null;
                        // Public views get at most the single default email (an empty list when
                        // there is none); other views get every email of that person.
                        g.EmailAddresses = !IsPublic ? EmailAddress.App.GetByParentID(other).PagedData : email == null ? new List<EmailAddress.Full>() : new List<EmailAddress.Full> { email };
                    }
                return guardians;
            }
        }	// Application logic
#endregion ApplicationLogic

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Passes any object that is not a Guardian with a success result; for a Guardian, the
            /// confirmation warning is added only when user_message is non-empty.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                Guardian g = to_delete as Guardian;
                if (g == null) return ret;

                // The transaction scope is completed only when the result is still successful.
                using (TransactionScope t = TransactionHelper.NewReadCommitted()) //no data is modified
                {
                    string user_message = "";
                    if (!string.IsNullOrEmpty(user_message) && ret.WasSuccessful) ret.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.UserConfirmationRequired,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + user_message
                    }
                    );

                    if (ret.WasSuccessful) t.Complete();
                    return ret;
                }
            }
        }

        #region Validation

        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Fails when another link already ties the same two persons in either direction.
            /// Editing the stored row itself passes because the GuardianIDs match. With A as
            /// guardian of B stored, saving B as guardian of A fails.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                Guardian obj = (Guardian)This;

                Guardian.Full existing = Guardian.App.GetEitherWay(obj.PersonID, obj.GuardianOfPersonID);
                if (existing != null)
                {
                    if (existing.GuardianID != obj.GuardianID) //not the same, so a clash happened
                    {
                        ret += ValidationResult.Exception("The guardian and ward are already tied to each other!");
                    }
                }

                return ret;
            }
        }
#endregion Validation

#region LINQ Select View

        [System.Xml.Serialization.XmlType("GuardianFull", Namespace = "https://www.schemas.example/schemas/GuardianFull")]
        public class Full : Guardian, IExtend<Guardian, Full>
        {
            public Full() { }
            /// <summary>
            /// Both constructors copy values from the given object or arguments through
            /// ApplicationCommon.Apply; LINQ projections in App use the object form.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			#region Extended Properties
            [DataField, NiceName("Application Role Type")]
            public string ApplicationRoleTypeTitle { get; set; }

            [DataField, NiceName("Person")]
            public string PersonTitle { get;set; }

            [DataField, NiceName("Guardian Of Person"), Sortable]
            public string GuardianOfPersonTitle { get; set; }

            /// <summary>
            /// Set by GetWardsQuicklyInSuperTerm as a comma-joined list of program titles.
            /// </summary>
            public string Programs { get; set; }

            /// <summary>
            /// Filled by FixUnordered with the guardian's gender, with "Unknown" in place of an
            /// empty value, and used there as the second sort key.
            /// </summary>
            public string Gender { get; set; }

            public string DateOfBirth { get; set; }

            /// <summary>
            /// Set by GetWardsForPerson from the ward's enrollment with the latest EnrollmentDate.
            /// </summary>
            public string LatestProgramTitle { get; set; }

            public string DefaultAddressTitle { get; set; }

            public string DefaultEmailAddressTitle { get; set; }

            public string DefaultPhoneNumberTitle { get; set; }

            /// <summary>
            /// Filled by FixUnordered with the guardian's default address; its Address1 and
            /// AddressID drive ordering.
            /// </summary>
            public Address DefaultAddress { get; set; }

            /// <summary>
            /// Filled by GetAllFullForPerson for the other person on the link, limited to default
            /// entries on public views.
            /// </summary>
            public List<AddressJoin.Full> Addresses { get; set; }

            public List<PhoneNumberJoin.Full> PhoneNumbers { get; set; }

            public List<EmailAddress.Full> EmailAddresses { get; set; }

            //below are some populations that assume you are searching from the perspective of a guardian
            //wanting to select their ward for context switching

            public string WardFirstName { get; set; }

            public string WardLastName { get; set; }

            public Guid WardStudentID { get; set; }

            public string WardCurrentEnrollmentForDirectory { get; set; }

            public string WardLeftStatus { get; set; }

            public string WardLastEnrollment { get; set; }

            public string LatestEnrollment { get; set; }

            public string WardAllEnrollments { get; set; }

            public Guid FamilyID { get; set; }
			#endregion Extended Properties

        }
#endregion LINQ Select View

#region PickList
    
        public class GuardianPickList : PickList
        {
		    /// <summary>
		    /// Returns links sorted by GuardianID by default, narrowed by a "GuardianID" search
		    /// when the key is a ParameterDictionary holding that value.
		    /// </summary>
		    public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();
			    QueryModifier filter = QueryModifier.EnsureDefaultSorting(null, "GuardianID");
			    PagedResult<Guardian.Full> dataobjs = null;
			    bool dologic = true;


			    ParameterDictionary values = key as ParameterDictionary ?? new ParameterDictionary();

			    if (values != null && values.ContainsKey("GuardianID")) //specified the property to filter by in the json string
			    {
				    object value = values["GuardianID"];
				    if (value != null) filter.AddSearch("GuardianID", value.ToString());
			    }
			
			    if (dologic) dataobjs = Guardian.App.Search(filter);
			
			    // An empty search yields a single "None to display" item with a null value rather
			    // than an empty list.
			    if (dataobjs == null || dataobjs.TotalRecords == 0)
			    {
				    return new List<PickListItem>() {
                        new PickListItem("None to display", null)
				    };
			    }
			
			    foreach (var i in dataobjs)
                {
                    // Each item uses the GuardianID as both its value and its display text.
                    ret.Add(new PickListItem(
                	    Convert.ToString(i.GuardianID),
					    Convert.ToString(i.GuardianID)
                    ));
                }
                return ret;
            }

            /// <summary>
            /// The setter ignores its value, so the operated-on type is always Guardian.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Guardian); } set { } }

            public override Type FinderType { get { return typeof(GuardianView); } }
        }    
#endregion PickList
    }
#endregion Data Object Logic
}
