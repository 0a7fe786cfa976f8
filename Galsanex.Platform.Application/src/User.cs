/*
 * Keeps platform user records in the tw_User table in step with ASP.NET Membership accounts and
 * Roles, and serves the searches, pick lists and admin actions built on them. Queries start from
 * search_query or the base Search and are paged by a QueryModifier through Apply; this Search then
 * overwrites each returned UserName with the Membership name for the same key. The unified methods
 * join a tw_User row, its Person, the default email address and the Membership account into one
 * flat shape, and create, update, disable, enable or delete both stores together. The two stores
 * share one Guid per user, since UserID is set from the Membership ProviderUserKey. Each static
 * query opens its own PlatformDataContext through NewDataContext and disposes it.
 * UpdateUnifiedShape creates the Membership account before the tw_User row, and it syncs roles
 * only after both saves succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using System.Transactions;
using Galsanex.Common.Lib.Data;
using System.Web.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The order is given as plain strings, so renaming a property does not update this list.
    /// </summary>
    [GenerateOrder(new string[] { "UserID","UserName","Email","FirstName","LastName","ProviderUserKey","Active","LastUpdate" })]
    [User.CascadingDelete()]
	public  class User : GalsanexPlatformObject<User, Data.tw_User>, IFilterable
    {
 
        // CreateFor, Update and UpdateUnifiedShape set this key from the Membership
        // ProviderUserKey, so one Guid names the same user in tw_User and in Membership.
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.ClientGenerateNewGuid)]
        [IsRequired()]
        [NiceName("User")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public System.Guid UserID { get; set; } 

        // The user's Person. AdditionalSelections finds the default email address through this
        // column, and the pick list shows the PersonTitle value that Full carries.
        [NiceName("Person")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [PicklistField(PicklistName = typeof(Person.PersonPickList), JITDisplayPropertyName = "PersonTitle", Mode = PicklistMode.PageEdit)]
        public System.Guid PersonID { get; set; }

        // Search overwrites this stored name with the Membership name whenever the keys match, and
        // UnifiedSearch matches Membership accounts by this name.
        [IsRequired()]
        [NiceName("User Name")]
        [DataField()]
        [DoNotEncode()]
        [Common.Lib.Application.StringLength( 255)]
        [Searchable()]
        [Sortable()]
        public System.String UserName { get; set; } 

        // New objects start active. DisableUnified and EnableUnified change this flag together
        // with Membership IsApproved, and UserPickList lists only rows where it is true.
        [NiceName("Active")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public System.Boolean Active { get; set; } 

        // Filled from the SQL server's UTC date when a new object is made, and shown but not
        // editable.
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.SqlUTCDate)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public System.Guid? CreatedBy { get; set; }
 
        // Set the same way as Created when a new object is made.
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.SqlUTCDate)]
        public System.DateTime Modified { get; set; }  

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Constructor that will initialize an object with a new "table" (Data.tw_User)
        /// </summary>
       public User()
        {
        }
        /// <summary>
        ///  Constructor that will initialize an object with an existing table (Data.tw_User) 
        /// </summary>
        /// <param name="obj">Validated expected type = Data.tw_User to pass to internal constructor</param>
        public User(Data.tw_User obj) : base(obj)
        {
        }

        // Each call returns a new context that the caller owns and must dispose. LINQ to SQL reads
        // CommandTimeout in seconds, so 36000 lets one command run for up to ten hours.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // A throwaway User is built only to reach the instance GetDataContext, so static App code
        // can get a context. Each read of this property makes a new context, which is why every
        // caller here wraps it in using. The as cast yields null if the override ever returns
        // another context type.
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new User().GetDataContext() as Data.PlatformDataContext;
            }
        }

        // The id goes into FilterID on a fresh QueryModifier and runs through the same
        // search_query used for listing. The count is taken inside the using block, so the query
        // runs before the context is disposed.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var qm = new Common.Lib.QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, qm);
                var opj = query.Apply(ctx, qm);
                return opj.Count();
            }
        }

        // Returns the same constant on every call, whatever the instance holds.
        public override int GetSystemClassId()
        {
            return 19;
        }

        // A fixed name that is the same for every instance.
        public override string SecurableName
        {
            get
            {
                return "User";
            }
        }

        /// <summary>
        /// Application Business Logic for User
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<User, Data.tw_User, User.Full, Guid, User.App>
        {
            /// <summary>
            /// Returns users with no join row for the given distribution list. The inner query over
            /// DistributionListJoinUser uses the same context, so LINQ to SQL can turn the negated
            /// Contains into one SQL subquery instead of loading the join table. Apply then sorts
            /// and pages the result by the modifier, which may be null.
            /// </summary>
            public static PagedResult<Full> GetNotInDistributionList(Guid DistributionListID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = DistributionListJoinUser.App.table(ctx);

                    var main = search_query(ctx, modifier).Where(a => !table.Where(b => b.DistributionListID == DistributionListID).Select(b => b.UserID).Contains(a.UserID)).Apply(ctx,modifier);
                    return main;
                }
            }

            /// <summary>
            /// Same pattern as GetNotInDistributionList, but it excludes users who already have a
            /// UserJoinEmailAddress row for the given email account.
            /// </summary>
            public static PagedResult<Full> GetNotInEmailAccount(Guid EmailAccountID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = UserJoinEmailAccount.App.table(ctx);

                    var main = search_query(ctx, modifier).Where(a => !table.Where(b => b.EmailAccountID == EmailAccountID).Select(b => b.UserID).Contains(a.UserID)).Apply(ctx, modifier);
                    return main;
                }
            }

            /// <summary>
            /// The PersonID filter is added to the caller's own modifier object, so a modifier
            /// reused across calls keeps this filter. Search then overlays the Membership user
            /// names.
            /// </summary>
            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", typeof(Guid).ToString(), PersonID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Creates a new User through the base New with PersonID already set in the parameter
            /// dictionary.
            /// </summary>
            public static User NewWithPersonID(Guid PersonID)
            {
                return New(new ParameterDictionary().AddTo("PersonID", PersonID));
            }
            
            /// <summary>
            /// Adds a computed column named like the Full property PersonDefaultEmailAddress. It
            /// runs as a correlated subquery per row: the first email address whose Default flag is
            /// set and whose ParentID equals the user's PersonID. The value is null when the person
            /// has none.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_User, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var select = new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_User, object>>>();

                select.Add("PersonDefaultEmailAddress", u => Context.GetTable<Data.tw_EmailAddress>().Where(e => e.Default && e.ParentID == u.PersonID).Select( e => e.Email).FirstOrDefault());

                return select;
            }



            /// <summary>
            /// Adds a UserName column filter to the caller's modifier, as GetByPersonID does.
            /// ColumnFilter decides whether the match is exact or partial.
            /// </summary>
            public static PagedResult<Full> GetByUserName(string UserName, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("UserName", "System.String", UserName));
                return Search(modifier);
            }


            /// <summary>
            /// Returns an empty string when no Person is found for the user. When a Person exists,
            /// it returns whatever that Person's Email holds.
            /// </summary>
            public static string GetEmailAddress(Guid UserID)
            {
                var ret = "";
                var person = Person.App.GetByUserID(UserID.ToString());
                if (person != null)
                    ret = person.Email;
                return ret;

            }

            /// <summary>
            /// Returns null rather than an empty list when the polling configuration has no online
            /// id collection, so callers must check for null. The in-memory id collection becomes
            /// an SQL IN list, and ToList runs the query before the context is disposed.
            /// </summary>
            public static List<Full> GetWhosOnlineList()
            {
                var online_ids = PollingRequestConfiguration.GetOnlineUserIDs();

                if (online_ids == null)
                    return null;
                else
                {
                    using (var ctx = NewDataContext)
                    {
                        var online = search_query(ctx, null).Where(x => online_ids.Contains(x.UserID)).OrderBy(x => x.UserName);
                        return online.ToList();
                    }
                }
            }
            public static List<Full> GetByEmail(string EmailAddressText)
            {

                if (string.IsNullOrEmpty(EmailAddressText))
                    return null;

                using (var ctx = NewDataContext)
                {
                    var email = EmailAddressText.ToLower().Trim();

                    var query = search_query(ctx, null);


                    var result = query.Where(u => ctx.tw_Persons.Join(ctx.tw_EmailAddresses, p => p.PersonID, em => em.ParentID, (p, em) => new { p, em }).
                     Where(a => a.p.PersonID == u.PersonID && a.em.Email.ToLower() == email).Select(a => a.p).Count() > 0).ToList();
                    return result;
                }
            }

            /// <summary>
            /// Falls back in steps. With no signed-in Membership user it returns "Unknown User".
            /// With no tw_User row or no Person it returns the Membership user name. Otherwise it
            /// builds a short name from the Person. The local variable named User hides the class
            /// name inside this method, and the cast at the next step needs ProviderUserKey to hold
            /// a Guid.
            /// </summary>
            public static string GetLoggedInDisplayName()
            {
                MembershipUser User = Membership.GetUser();
                if (User != null)
                {
                    var Obj = App.Get((Guid)User.ProviderUserKey);
                    if (Obj != null)
                    {
                        var p = Person.App.Get(Obj.PersonID);
                        if (p != null)
                        {
                            string fname = p.Firstname;
                            string lname = p.Lastname;
                            string shortname = fname;
                            if (!string.IsNullOrEmpty(lname))
                            {
                                // The first name plus the last name's initial and a period, so
                                // "Ann" and "Lee" give "Ann L.". An empty last name leaves just
                                // the first name, which also keeps Substring from failing.
                                shortname = string.Format("{0} {1}.", fname, lname.Substring(0, 1));
                            }
                            return shortname;
                        }
                        else
                            return User.UserName;

                    }
                    else
                        return User.UserName;
                }
                else
                    return "Unknown User";
            }


            /// <summary>
            /// Returns null when PermissionHelper has no current user id. Otherwise it returns
            /// whatever App.Get finds for that id.
            /// </summary>
            public static User GetLoggedIn()
            {
                var UserID = PermissionHelper.CurrentUserID;
                if (UserID != null && UserID.HasValue)
                {
                    return App.Get(UserID.Value);
                }
                else
                    return null;
            }

            /// <summary>
            /// Checks admin access once per user in memory, so the cost grows with the number of
            /// users. Only users returned by Search(null) are checked.
            /// </summary>
            public static List<Full> GetAdminUsers()
            {
                var ret = new List<Full>();
                var users = Search(null);
                foreach (var user in users)
                {
                    if (PermissionHelper.HasAdminAccess(user.UserName))
                        ret.Add(user);
                }
                return ret;
            }

            /// <summary>
            /// Throws on a null user. The ProviderUserKey is turned into a Guid through its string
            /// form, so it must hold a Guid or a Guid string. When a row already exists, only
            /// UserName is refreshed and the PersonID argument is not used. Otherwise a new row
            /// takes the Membership key as its UserID.
            /// </summary>
            public static ValidationResultCollection CreateFor(MembershipUser user, Guid PersonID)
            {
                if (user == null)
                    throw new Exception("A NULL user was provided to User.App.CreateFor!");
                var obj = User.App.Get(new Guid(user.ProviderUserKey.ToString()));
                if (obj != null)
                {
                    obj.UserName = user.UserName;
                    return App.Update(obj);
                }

                obj = App.New();
                obj.UserID = new Guid(user.ProviderUserKey.ToString());
                obj.PersonID = PersonID;
                obj.UserName = user.UserName;
                return App.Update(obj);

            }

            /// <summary>
            /// Handles three cases. With no row, it calls CreateFor. When the stored name differs,
            /// it updates only the name. When they match, it returns Success without writing. The
            /// user must not be null, since its ProviderUserKey is read before any check.
            /// </summary>
            public static ValidationResultCollection CreateOrUpdateFor(MembershipUser user, Guid PersonID)
            {
                var ProviderUserKey = new Guid(user.ProviderUserKey.ToString());
                var usr = App.Get(ProviderUserKey);
                if (usr == null)
                    return CreateFor(user, PersonID);
                else if (usr.UserName != user.UserName)
                {
                    usr.UserName = user.UserName;
                    return App.Update(usr);}
                else
                    return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Hides the base Update with the same signature. When no row exists for PrimaryKeyID
            /// and Changes carries a ProviderUserKey, the key moves to that Guid and UserName,
            /// Email and LastUpdate are copied from Membership, so the new row takes the account's
            /// values. It throws if Membership has no such user. In every other case the call goes
            /// straight to the base method.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var existingObj = User.App.Get(PrimaryKeyID);
                if (existingObj == null)
                {
                    var newUserID = Changes.GetValueOr<Guid?>("ProviderUserKey", null);
                    if (newUserID != null && newUserID.HasValue)
                    {
                        Changes["UserID"] = newUserID;
                        PrimaryKeyID = newUserID.Value;

                        var mu = System.Web.Security.Membership.GetUser(PrimaryKeyID);
                        if (mu == null)
                            throw new Exception("The user could not be found in Membership!");

                        Changes["UserName"] = mu.UserName;
                        Changes["Email"] = mu.Email;
                        Changes["LastUpdate"] = DateTime.UtcNow;
                    }
                }
                // Calling the base class by its full generic name keeps this call from coming back
                // into this same method.
                return GalsanexCrudApplicationLogic<User, Data.tw_User, User.Full, Guid, User.App>.Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Hides the base Search. After the base search, each returned row takes its UserName
            /// from the Membership account with the same key. Membership is read only when there
            /// are results, and then all accounts are loaded once. Each row then scans that list,
            /// so the work grows with rows times accounts.
            /// </summary>
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                var result = GalsanexCrudApplicationLogicBase<User, Data.tw_User, User.Full, User.App>.Search(modifier);

                if (result != null && result.Count > 0)
                {
                    //create a lookup of the user usernames from load
                    var AllMembershipUsers = System.Web.Security.Membership.GetAllUsers();
                    var users = new List<MembershipUser>();
                    foreach (var u in AllMembershipUsers)
                        users.Add(u as MembershipUser);
                    // Keys are compared as lowercased strings, so a Membership key stored as a
                    // Guid or as text in any case still matches the row's UserID.
                    if (AllMembershipUsers != null)
                        foreach (var obj in result)
                        {
                            //find a user from users that has a key equal to user key say usr
                            //in which case  usr.username = obj.username otherwise leave as is
                            var usr = users.Where(x => x.ProviderUserKey.ToString().ToLower() == obj.UserID.ToString().ToLower()).FirstOrDefault();
                            // Rows with no matching Membership account keep the name stored in
                            // tw_User.
                            if (usr != null)
                                obj.UserName = usr.UserName;
                        }
                }

                return result;
            }

            /// <summary>
            /// A flat shape that joins tw_User, Person, default email and Membership fields for the
            /// unified admin methods. Password and Password2 are read only when UpdateUnifiedShape
            /// creates a new account. SingleSignOns holds provider names, and SingleSignOn holds
            /// them joined for display.
            /// </summary>
            public class UnifiedUserShape
            {
                public Guid UserID { get; set; }
                public Guid? ProviderUserKey { get; set; }
                public String UserName { get; set; }
                public String EmailAddress { get; set; }
                public Boolean Active { get; set; }
                public Guid PersonID { get; set; }
                public String PersonTitle { get; set; }
                public String Password { get; set; }
                public String Password2 { get; set; }
                public DateTime Created { get; set; }
                public DateTime LastLogin { get; set; }
                public string SingleSignOn { get; set; }
                public List<String> SingleSignOns { get; set; }
                public bool LockedOutOrUnapproved { get; set; }
            }

            /// <summary>
            /// Projects every tw_User row into the unified shape in SQL, with PersonTitle as "Last,
            /// First". It can keep only rows linked to the named single sign-on provider, then
            /// sorts and pages by the modifier. Membership data is filled in afterwards, in memory,
            /// only for the rows on the returned page.
            /// </summary>
            public static PagedResult<UnifiedUserShape> UnifiedSearch(QueryModifier modifier, string SingleSignOnProviderName  )
            {
                using (var ctx = User.NewDataContext)
                {
                    var unionizedResults = ctx.tw_Users.
                        Select(u => new UnifiedUserShape()
                        {
                            UserID = u.UserID,
                            ProviderUserKey = u.UserID,
                            PersonID = u.tw_Person.PersonID,
                            PersonTitle = u.tw_Person.Lastname + ", " + u.tw_Person.Firstname,
                            Active = u.Active,
                            UserName = u.UserName,
                            Created = u.Created,
                            EmailAddress = ctx.tw_EmailAddresses.FirstOrDefault(ej => (ej.ParentID.Equals(u.tw_Person.PersonID)) && (ej.Default.Equals(true))).Email,
                            SingleSignOns = ctx.tw_UserSingleSignOns.Where(sso => sso.UserID == u.UserID).Select(sso => sso.ProviderName).ToList()
                        });

                    // A null or empty provider name applies no provider filter, so all users take
                    // part.
                    if (!string.IsNullOrEmpty(SingleSignOnProviderName))
                    {
                        unionizedResults = unionizedResults.Where(x => x.SingleSignOns.Contains(SingleSignOnProviderName));
                    }

                    var result = unionizedResults.Apply(ctx, modifier);

                    // All Membership accounts are loaded once per call and searched in memory for
                    // each row on the page.
                    var allMembershipUsers = System.Web.Security.Membership.GetAllUsers().Cast<MembershipUser>().Select(x => x as MembershipUser);
                    var users = new List<MembershipUser>();
                    foreach (var u in allMembershipUsers)
                        users.Add(u);

                    foreach (var obj in result)
                    {
                        // Matches by exact, case-sensitive user name, not by key as Search does.
                        // An unmatched row keeps LockedOutOrUnapproved false and LastLogin at
                        // DateTime.MinValue.
                        var match = users.Where(x => x.UserName == obj.UserName).FirstOrDefault();
                        if (match != null)
                        {
                            obj.LockedOutOrUnapproved = (match.IsLockedOut || !match.IsApproved);
                            obj.LastLogin = match.LastLoginDate;
                        }

                        // Provider names are joined with a comma and space, so ["A","B"] gives "A,
                        // B". With no providers the field stays null.
                        if (obj.SingleSignOns != null && obj.SingleSignOns.Count > 0)
                        {
                            obj.SingleSignOn = string.Join(", ", obj.SingleSignOns);
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// One fresh Guid fills both keys, which keeps the rule that UserID equals
            /// ProviderUserKey. It also gets past the empty-UserID check in UpdateUnifiedShape.
            /// </summary>
            public static UnifiedUserShape GetNewUnifiedShape()
            {
                var g = Guid.NewGuid();
                return new UnifiedUserShape()
                {
                    UserID = g,
                    ProviderUserKey = g
                };
            }

            /// <summary>
            /// Combines the tw_User with the Provided MembershipUser to create an "Unified" object
            /// </summary>
            public static UnifiedUserShape GetUnifiedShape(Guid UserID)
            {
                // Throws when no tw_User row exists. PersonTitle here is "First Last", unlike the
                // "Last, First" of UnifiedSearch. Person and email fields stay empty when the
                // Person is missing, and ProviderUserKey stays null when there is no Membership
                // account.
                var uShape = new UnifiedUserShape();

                var user = App.Get(UserID);
                if (user == null)
                   throw new Exception("The user does not exist in tw_User!");

                uShape.UserID = user.UserID;
                uShape.UserName = user.UserName;
                uShape.Active = user.Active;    

                var person = Person.App.Get(user.PersonID);
                if (person != null)
                {
                    uShape.PersonID = person.PersonID;
                    uShape.PersonTitle = string.Format("{0} {1}", person.Firstname, person.Lastname);

                    var basicEmail = EmailAddress.App.GetDefaultForParent(person.PersonID);
                    if (basicEmail != null)
                        uShape.EmailAddress = basicEmail.Email;
                }

                System.Web.Security.MembershipUser u = System.Web.Security.Membership.GetUser(UserID);
                if (u != null)
                {
                    // A locked-out or unapproved Membership account shows as inactive even when
                    // the tw_User flag is true.
                    if (u.IsLockedOut || !u.IsApproved)
                        uShape.Active = false;
                    uShape.ProviderUserKey = new Guid?(user.UserID);
                }
                return uShape;
            }
            /// <summary>
            /// Changes the UserName for a user... updating the tw_User as well
            /// </summary>
            /// <param name="UserID"></param>
            /// <param name="NewUserName"></param>
            /// <returns></returns>
            public static ValidationResultCollection ChangeUsername(Guid UserID, string NewUserName)
            {
                var results = ValidationResultCollection.Success;
                // Writes the Membership tables directly, setting both UserName and its lowered
                // copy. The {0} to {2} markers are ExecuteCommand parameter slots, so the values
                // are sent as SQL parameters rather than spliced into the text.
                var sql = @"update aspnet_Users set
	                                    UserName = {0},
	                                    LoweredUserName = {1}
                                    where UserId = {2}";
                // The raw update and the tw_User update share one transaction. It commits only
                // when the tw_User save succeeds, and disposing it without Complete rolls back the
                // aspnet_Users change.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    using (var ctx = User.NewDataContext)
                    {
                        ctx.ExecuteCommand(sql, NewUserName, NewUserName.ToLower(), UserID);
                        // The user must exist in tw_User, because the fetched object is used
                        // without a null check.
                        var user = App.Get(UserID);
                        user.UserName = NewUserName;
                        results += App.Update(user);
                    }
                    if (results.WasSuccessful)
                        ts.Complete();
                }
                results.Message = "The username was changed successfully!";
                return results;
            }

            /// <summary>
            /// A null shape returns Success without doing anything. An empty UserID throws, and an
            /// empty PersonID returns a validation error. The rest branches on whether the
            /// Membership account and the tw_User row already exist, then syncs roles when the save
            /// succeeded.
            /// </summary>
            public static ValidationResultCollection UpdateUnifiedShape(UnifiedUserShape shape, List<String> Roles)
            {
                var result = ValidationResultCollection.Success;
                if (shape == null)
                    return result;
                var userID = shape.UserID;
                
                if (userID == Guid.Empty)
                    throw new Exception("A UserID was not provided to Update!");
                //do we need to check Active here? no. its server-side managed.
                //ok validate parameters...
                if (shape.PersonID == Guid.Empty)
                {
                    result.AddResult("PersonID", "Please indicate the person");
                    return result;
                }


                var mem_user = System.Web.Security.Membership.GetUser(userID);
                var user = App.Get(userID);
                var person = Person.App.GetFull(shape.PersonID);

                // Both records are missing, so this is a new account. Password match and an empty
                // name are checked first, and the name-in-use check against Membership runs only
                // after those pass. Each stage returns its errors early.
                if (mem_user == null && user == null)
                {
                    //ok now lets validate based on the type of update this we are doing...
                    if (shape.Password != shape.Password2)
                        result.AddResult("Password", "Passwords do not match!");
                    if (string.IsNullOrEmpty(shape.UserName))
                        result.AddResult("UserName", "Cannot be empty.");
                    if (!result.WasSuccessful)
                        return result;

                    var mem_user_check = System.Web.Security.Membership.GetUser(shape.UserName);
                    if (mem_user_check != null)
                        result.AddResult("UserName", "The User Name is already being used.");

                    if (!result.WasSuccessful)
                        return result;

                    //ok... ready to create user...
                    MembershipCreateStatus msStatus = MembershipCreateStatus.Success;

                    try
                    {
                        // Passing shape.UserID as providerUserKey gives the new Membership account
                        // the same Guid as the tw_User row created next. The email comes from
                        // Email.App.CreateDummyEmailAddress, with a fixed question and answer, and
                        // the account is approved at once. A status other than Success becomes an
                        // exception, which the catch below turns into an Error result.
                        mem_user = System.Web.Security.Membership.CreateUser(
                    username: shape.UserName,
                    password: shape.Password,
                    email: Email.App.CreateDummyEmailAddress(),
                    passwordQuestion: "why?",
                    passwordAnswer: "because",
                    isApproved: true,
                    providerUserKey: shape.UserID,
                    status: out msStatus);
                        if (msStatus != MembershipCreateStatus.Success)
                            throw new Exception(msStatus.ToString());

                        // Runs only after CreateUser succeeds, so a failed create does not touch
                        // the cache.
                        PermissionHelper.DumpUserCache();
                    }

                    catch (Exception e)
                    {
                        result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error, Message = string.Format("Unable to save a Membership User because: {0}", e.Message) };
                    }

                    if (result.WasSuccessful)
                    {
                        // Creates the tw_User row from the new Membership account, but only when
                        // the account was created without error.
                        result += CreateOrUpdateFor(mem_user, shape.PersonID);
                    }

                    if (result.WasSuccessful)
                    {
                        // Reloads the row just created and saves it again with the shape's
                        // PersonID.
                        user = App.Get(shape.UserID);
                        user.PersonID = shape.PersonID;
                        result += App.Update(user);


                    }
                }
                else
                {
                    // At least one record exists here. An existing row gets only its PersonID
                    // changed, and name and password are left alone. With only a Membership
                    // account present, mem_user is not null, because the both-null case took the
                    // other branch. The row is created from it and then reloaded, so the role sync
                    // below has a UserName.
                    if (user != null) { 
                        user.PersonID = shape.PersonID; 
                        result += App.Update(user);}
                    else
                    {
                        result += CreateOrUpdateFor(mem_user, shape.PersonID);
                        user = App.Get(userID);
                    
                    }
                }

                
                // Roles are synced only when the save succeeded and a list was passed. A null list
                // leaves every role as it is, while an empty list removes all JalmeVo roles.
                // Missing roles are created first and the global list is read again, so new names
                // are counted in the loop below.
                if (result.WasSuccessful && Roles != null)
                {
                    //lets create and update roles for this guy ok?

                    var existingGlobalRoles = System.Web.Security.Roles.GetAllRoles() ?? new string[] { };
                    foreach (var r in Roles)
                    {
                        if (!existingGlobalRoles.Contains(r))
                            System.Web.Security.Roles.CreateRole(r);
                    }
                    existingGlobalRoles = System.Web.Security.Roles.GetAllRoles() ?? new string[] { };
                    // The user's current roles are read once, before any add or remove, using the
                    // user name from tw_User.
                    var existingUserRoles = System.Web.Security.Roles.GetRolesForUser(user.UserName) ?? new string[] { };
                    foreach (var role in existingGlobalRoles)
                    {
                        // Only roles whose names start with "JalmeVo" are added or removed, and all
                        // others are left untouched. For example, with Roles = ["JalmeVo Admin"]
                        // and a user holding "JalmeVo Teacher" and "Other", Admin is added, Teacher
                        // is removed and Other stays. A requested role without the prefix is
                        // created globally but never assigned.
                        if (!role.StartsWith("JalmeVo"))
                        {
                            continue;
                        }

                        if (Roles.Contains(role))
                        {
                            if (!existingUserRoles.Contains(role))
                            {
                                try
                                {
                                    System.Web.Security.Roles.AddUserToRole(user.UserName, role);
                                }
                                catch (Exception e)
                                {
                                    // A failed add or remove adds an error to the result and the
                                    // loop goes on, so later roles are still processed.
                                    result += ValidationResult.Exception("Unable to add user to role " + role + " because:<br/>" + e.Message);
                                }
                            }
                        }
                        else
                        {
                            if (existingUserRoles.Contains(role))
                            {
                                try
                                {
                                    System.Web.Security.Roles.RemoveUserFromRole(user.UserName, role);
                                }
                                catch (Exception e)
                                {
                                    result += ValidationResult.Exception("Unable to remove user from role " + role + " because:<br/>" + e.Message);
                                }
                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Works in two steps. With Confirmed null it only checks: if FindGuid reports any uses
            /// of the id, it returns an error advising disable, and otherwise it asks for
            /// confirmation. With Confirmed true it deletes the row, which runs CascadingDelete.
            /// Confirmed false returns Success and does nothing.
            /// </summary>
            public static ValidationResultCollection DeleteUnified(Guid UserID, bool? Confirmed)
            {
                var result = ValidationResultCollection.Success;
                if (Confirmed == null)
                {
                    int count = 0;
                    using (var ctx = NewDataContext)
                    {
                        var r = FindGuid.Find(UserID, ctx, new List<string>() { "tw_User" });
                        count = r == null ? 0 : r.Count;
                    }
                    if (count > 0)
                        result += ValidationResult.Exception(string.Format("The user cannot be deleted because it is being used in {0} places.  <b>Disable the user instead!</b>",count));
                    else
                        result += new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            ReturnAnyConfirmationResult = true,
                            Message = "Are you sure you want to Delete this user?"
                        };
                }
                else if (Confirmed == true)
                {
                    // The Membership account is deleted only after the tw_User delete succeeds, so
                    // a failed delete leaves both stores unchanged.
                    result += Delete(UserID, true);
                    if (result.WasSuccessful)
                    {
                        var u = System.Web.Security.Membership.GetUser(UserID);
                        if (u != null)
                        {
                            // Passing true for deleteAllRelatedData also removes the account's
                            // related Membership data, such as role links.
                            System.Web.Security.Membership.DeleteUser(u.UserName, true);
                        }
                    }
                }
                return result;
            }

            public static ValidationResultCollection DisableUnified(Guid UserID, bool? Confirmed)
            {
                // Same confirmation step as DeleteUnified. On confirmation, the tw_User flag and
                // the Membership IsApproved flag are both cleared. A record missing in either
                // store is skipped without error, and the Membership update does not add to the
                // result.
                var result = ValidationResultCollection.Success;
                if (Confirmed == null)
                {
                    result += new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                        ReturnAnyConfirmationResult = true,
                        Message = "Are you sure you want to disable this user?"
                    };
                }
                else if (Confirmed == true)
                {
                    //disable the user in tw_User
                    var u = App.Get(UserID);
                    if (u != null)
                    {
                        u.Active = false;
                        result += App.Update(u);
                    }
                    //disable the user in Membership
                    var mu = System.Web.Security.Membership.GetUser(UserID);
                    if (mu != null)
                    {
                        mu.IsApproved = false;
                        System.Web.Security.Membership.UpdateUser(mu);
                        // Clears PermissionHelper's user cache, so its lookups do not keep serving
                        // the account as it was before this change.
                        PermissionHelper.DumpUserCache();
                    }
                }
                return result;
            }
            /// <summary>
            /// Enables a user by updating tw_User and the MembershipProvider
            /// </summary>
            /// <param name="UserID"></param>
            /// <param name="Confirmed"></param>
            /// <returns></returns>
            public static ValidationResultCollection EnableUnified(Guid UserID, bool? Confirmed)
            {
                // Mirrors DisableUnified. It sets Active and IsApproved back to true, and a record
                // missing in either store is skipped.
                var result = ValidationResultCollection.Success;
                if (Confirmed == null)
                {
                    result += new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                        ReturnAnyConfirmationResult = true,
                        Message = "Are you sure you want to enable this user?"
                    };
                }
                else if (Confirmed == true)
                {
                    //enable the user in tw_User
                    var u = App.Get(UserID);
                    if (u != null)
                    {
                        u.Active = true;
                        result += App.Update(u);
                    }
                    //enable and unlock the user in Membership
                    var mu = System.Web.Security.Membership.GetUser(UserID);
                    if (mu != null)
                    {
                        mu.IsApproved = true;
                        System.Web.Security.Membership.UpdateUser(mu);
                        // Setting IsApproved does not clear a lockout, so the account is unlocked
                        // as well.
                        mu.UnlockUser();
                        PermissionHelper.DumpUserCache();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Handle the cascading delete logic for User
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// A non-User object returns Success. Join rows are read by user id. Confirmed true
            /// deletes each join row and adds up the results. Otherwise nothing is deleted and the
            /// count goes into a confirmation message; for example, three join rows give "3
            /// Distribution List Join Users will also be deleted." The transaction commits only
            /// when every step succeeded.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var obj = to_delete as User;
                if (obj == null)
                    return result;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var message = "";
                    int count = 0;
                    //delete DistributionListJoinUser
                    var DistributionListJoinUsers = DistributionListJoinUser.App.GetByUserID(obj.UserID, null);
                    if ((DistributionListJoinUsers!= null) &&(DistributionListJoinUsers.TotalRecords > 0))
                    {
                        if (Confirmed == true)
                        {
                            foreach (var dj in DistributionListJoinUsers)
                                result += DistributionListJoinUser.App.Delete(dj.DistributionListJoinUserID, true);
                        }
                        else
                        {
                            // TotalRecords is nullable, so GetValueOrDefault turns a missing count
                            // into zero.
                            count = DistributionListJoinUsers.TotalRecords.GetValueOrDefault();
                            if(count > 0)
                                message += string.Format("<b>{0}</b> Distribution List Join Users will also be deleted.<br/>", count);
                        }
                    }


                    // A message exists only on the unconfirmed path with at least one join row, so
                    // a confirmed delete never asks again.
                    if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
                        result.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });

                    if (result.WasSuccessful)
                        ts.Complete();
                    return result;
                }
            }
        }
        // Extends User with the extra columns that the search projections fill, such as
        // PersonTitle and PersonDefaultEmailAddress from AdditionalSelections.
        [System.Xml.Serialization.XmlType("UserFull", Namespace = "https://schemas.example/schemas/UserFull")]
        public class Full : User, Common.Lib.Application.IExtend<User, Full>
        {
            public Full()
                : base()
            {
            }
            /// <summary>
            /// Wraps the single object in an array and hands it to ApplicationCommon.Apply, just as
            /// the array constructor does.
            /// </summary>
            public Full(Object obj)
            {
                object[] arr = { obj };
                ApplicationCommon.Apply(this, arr);
            }
            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            [DataField()]
            [NiceName("Person")]
            public System.String PersonTitle { get; set; }

            [DataField()]
            public System.String PersonDefaultEmailAddress { get; set; }
        }

        public class UserPickList : PickList
        {
            /// <summary>
            /// Lists active users sorted by UserName, with UserName as the text and the UserID
            /// string as the value. When the key is a ParameterDictionary with a non-empty
            /// DistributionListID, only users outside that list are offered. Otherwise all active
            /// users are. Any other key type falls back to an empty dictionary.
            /// </summary>
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();
                QueryModifier mod = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "UserName");
                mod.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", "true"));

                PagedResult<User.Full> users = null;
                bool getAll = true;
                ParameterDictionary keys = key as ParameterDictionary ?? new ParameterDictionary();
                if (keys != null)
                {
                    if (getAll)
                    {
                        Guid DistributionListID = keys.GetValueOr("DistributionListID", default(Guid));
                        if (DistributionListID != default(Guid))
                        {
                            users = User.App.GetNotInDistributionList(DistributionListID, mod);
                            getAll = false;
                        }
                    }
                }

                if (getAll)
                    users = User.App.Search(mod);

                // An empty or null result gives a single "None to display" item with a null value,
                // so the list is never empty.
                if (users == null || users.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };

                foreach (var a in users)
                    ret.Add(new PickListItem(a.UserName.ToString(), a.UserID.ToString()));

                return ret;
            }

            /// <summary>
            /// Always reports User. Values given to the setter are ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(User);
                }
                set
                {
                }
            }

            /// <summary>
            /// Returns null on every call.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return null;
                }
            }
        }


        public class SystemFilters
        {
        }
}
}
