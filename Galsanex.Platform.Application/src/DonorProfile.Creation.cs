/*
 * Creates, looks up and updates donor profiles and the join rows that link each profile to its
 * parent records, such as people and companies. Creation builds the profile and its first join
 * inside one read-committed transaction, then fixes a placeholder giving name afterwards. The
 * Update overload here recalculates the giving name and greeting, caps both at 255 characters and
 * reconciles metadata before it commits. Further methods add people as members, and list profiles
 * whose greeting differs from their address's greeting or whose members have a spouse outside the
 * profile.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable  
{    
    public partial class App 
        : GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, Full, Guid, App>
    {
        /// <summary>
        /// Matches the given text against either the actual or the calculated giving name and
        /// returns the first hit, or null when neither matches.
        /// </summary>
        public static DonorProfile GetByGivingName(string ActualGivingName)
        {
            using (var ctx = NewDataContext)
            {
                return search_query(ctx).Where(x => x.ActualGivingName == ActualGivingName || x.CalculatedGivingName == ActualGivingName).FirstOrDefault();
            }
        }

        /// <summary>
        /// Inner-joins donor profiles to email addresses on the profile's ActualEmailAddressID, so
        /// a profile with no actual email address, or an unknown ID, gives null.
        /// </summary>
        public static EmailAddress.Full GetDefaultEmailAddress(Guid DonorProfileID)
        {
            using (var ctx = NewDataContext)
            {
                IQueryable<Full> dpfulls = search_query(ctx);
                IQueryable<EmailAddress.Full> emails = EmailAddress.App.search_query(ctx);

                // Both key selectors return Guid? so the Join key types agree, because
                // EmailAddressID is compared against the profile's nullable reference.
                Expression<Func<Full, Guid?>> actualemailaddress = dp => dp.ActualEmailAddressID;
                Expression<Func<EmailAddress.Full, Guid?>> emailaddressid = em => em.EmailAddressID;

                var vals = dpfulls.Join(emails, actualemailaddress, emailaddressid, (dp, em) => new { dp = dp, em = em })
                                  .Where(x => x.dp.DonorProfileID == DonorProfileID)
                                  .Select(x => x.em);
                                  

                return vals.FirstOrDefault();
            }
       }

        /// <summary>
        /// Always creates a new profile for the parent, even if one already exists, and returns it
        /// reloaded through GetFull so computed fields are filled in.
        /// </summary>
        public static DonorProfile.Full CreateFor(Guid ParentID, int ParentSystemClassID)
        {
            // The same lock object guards GetOrCreateFor, so the two creation paths run one at a
            // time within this process.
            lock (_create_for_lock)
            {
                object parent = SystemClass.App.GetParent(ParentID, ParentSystemClassID);

                DonorProfile newdonor = null;
                DonorProfileJoin newjoin = null;
                Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                if (parent != null)
                {

                    using (System.Transactions.TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                    {
                                   

                        newdonor = New();

                        // A Person parent gets "Firstname Lastname", for example "Ann Lee". Other
                        // parents use their Title when they implement ITitleAndDescription, and
                        // otherwise get the "Temp Name" placeholder that is replaced after the
                        // commit.
                        if (ParentSystemClassID == new Person().GetSystemClassId())
                        {
                            Person person = Person.App.Get(ParentID);
                            newdonor.CalculatedGivingName = string.Format("{0} {1}", person.Firstname, person.Lastname);                           
                        }
                        else
                        {
                            ITitleAndDescription title = parent as ITitleAndDescription;

                            if (title != null)
                            {
                                newdonor.CalculatedGivingName = title.Title;
                            }
                            else
                            { 
                                newdonor.CalculatedGivingName = "Temp Name"; 
                            }
                        }

                        // Only Person and Company parents get a greeting: the first name or the
                        // company title. Any other parent leaves CalculatedGreeting as New() set
                        // it.
                        var p = parent as Person;
                        if (p != null)
                        {
                            newdonor.CalculatedGreeting = p.Firstname;
                        }
                        else 
                        {
                            var c = parent as Company;
                            if (c != null)
                            {
                                newdonor.CalculatedGreeting = c.Title;
                            } 
                        }
                        

                        
                        // Results are summed so one failure, whether in the profile save or the
                        // join save, blocks ts.Complete() below.
                        result += DonorProfile.App.Update(newdonor);

                        // The join row is what ties the new profile to its parent. It is built
                        // from the new profile's ID, so the profile must be saved first.
                        newjoin = DonorProfileJoin.App.NewWithDonorProfileID(newdonor.DonorProfileID);
                        newjoin.ParentID = ParentID;
                        newjoin.ParentSystemClassID = ParentSystemClassID;
                        result += DonorProfileJoin.App.Update(newjoin);

                        // On failure the exception carries only the first error message. Leaving
                        // the using block without Complete() rolls back both inserts.
                        if (result.WasSuccessful)
                            ts.Complete();
                        else
                            throw new Exception("Unable to create a donor profile: " + result.ExceptionsWarningsAndFatals[0].Message);
                    }
                    //this is outside of the transaction is because we must left join on donorprofilejoin which can produce null which will crash the update
                    if (newdonor.CalculatedGivingName == "Temp Name")
                    {
                        // The committed join is read back to obtain ParentTitle. The Update call
                        // then goes through the recalculating overload below, which keeps this
                        // title only when recalculation yields no name.
                        var join = DonorProfileJoin.App.GetFull(newjoin.DonorProfileJoinID);
                        newdonor.CalculatedGivingName = join.ParentTitle;
                        result += Update(newdonor.DonorProfileID,new ParameterDictionary("CalculatedGivingName", join.ParentTitle));
                    }
                }
                return GetFull(newdonor.DonorProfileID);
                
            }
        }


        /// <summary>
        /// Returns the existing default profile for the parent if there is one. Otherwise it
        /// creates a profile exactly as CreateFor does.
        /// </summary>
        public static DonorProfile.Full GetOrCreateFor(Guid ParentID, int ParentSystemClassID)
        {
            // The lookup and the creation sit under one lock, so two callers in this process
            // cannot both miss the lookup and each create a profile.
            lock (_create_for_lock)
            {
                // The lookup uses only ParentID; ParentSystemClassID is used just when a new
                // profile must be created.
                Full donorprofilefull = GetDefaultByParentID(ParentID);
                if (donorprofilefull != null)
                {
                    // The found profile is reloaded by ID instead of being returned directly.
                    return GetFull(donorprofilefull.DonorProfileID);
                }

                object parent = SystemClass.App.GetParent(ParentID, ParentSystemClassID);

                DonorProfile newdonor = null;
                DonorProfileJoin newjoin = null;
                Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                if (parent != null)
                {

                    using (System.Transactions.TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                    {
                        newdonor = New();

                        // Same naming rules as CreateFor: "Firstname Lastname" for a Person, the
                        // Title for other titled parents, else the "Temp Name" placeholder.
                        if (ParentSystemClassID == new Person().GetSystemClassId())
                        {
                            Person person = Person.App.Get(ParentID);
                            newdonor.CalculatedGivingName = string.Format("{0} {1}", person.Firstname, person.Lastname);
                        }
                        else
                        {
                            ITitleAndDescription title = parent as ITitleAndDescription;

                            if (title != null)
                            {
                                newdonor.CalculatedGivingName = title.Title;
                            }
                            else
                            {
                                newdonor.CalculatedGivingName = "Temp Name";
                            }
                        }

                        // Greeting comes from the Person's first name or the Company's title;
                        // other parent types leave it unset.
                        var p = parent as Person;
                        if (p != null)
                        {
                            newdonor.CalculatedGreeting = p.Firstname;
                        }
                        else
                        {
                            var c = parent as Company;
                            if (c != null)
                            {
                                newdonor.CalculatedGreeting = c.Title;
                            }
                        }

                        result += DonorProfile.App.Update(newdonor);

                        newjoin = DonorProfileJoin.App.NewWithDonorProfileID(newdonor.DonorProfileID);
                        newjoin.ParentID = ParentID;
                        newjoin.ParentSystemClassID = ParentSystemClassID;
                        result += DonorProfileJoin.App.Update(newjoin);

                        // The first error message is thrown and the scope rolls back both the
                        // profile and the join.
                        if (result.WasSuccessful)
                            ts.Complete();
                        else
                            throw new Exception("Unable to create a donor profile: " + result.ExceptionsWarningsAndFatals[0].Message);
                    }
                    //this is outside of the transaction is because we must left join on donorprofilejoin which can produce null which will crash the update
                    if (newdonor.CalculatedGivingName == "Temp Name")
                    {
                        // The join is read only after commit, and its ParentTitle is passed
                        // through the recalculating Update as the fallback giving name.
                        var join = DonorProfileJoin.App.GetFull(newjoin.DonorProfileJoinID);
                        newdonor.CalculatedGivingName = join.ParentTitle;
                        result += Update(newdonor.DonorProfileID, new ParameterDictionary("CalculatedGivingName", join.ParentTitle));
                    }
                }
                return GetFull(newdonor.DonorProfileID);

            }
        }

        /// <summary>
        /// Replaces any caller-supplied CalculatedGivingName and CalculatedGreeting with
        /// recalculated values before the base update runs. It then reconciles metadata, and
        /// commits only if every step succeeded.
        /// </summary>
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
        {
            using (System.Transactions.TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
            {
                var existingdp = DonorProfile.App.Get(PrimaryKeyID);
                if (existingdp != null)
                {
                    string prettyname = "";
                    string greeting = "";
                    // Recalculation from the profile's members comes first. The caller's values
                    // are used only when it produces an empty name, and a fixed "No donor profile
                    // members." text is the last resort for both fields.
                    DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid> { PrimaryKeyID }, true, out prettyname, out greeting);
                    if (string.IsNullOrEmpty(prettyname))
                    {
                        prettyname = Changes.GetValueOr<string>("CalculatedGivingName", null);
                        // The greeting falls back together with the name, so a caller name with no
                        // caller greeting leaves the greeting null.
                        greeting = Changes.GetValueOr<string>("CalculatedGreeting", null);
                        if (string.IsNullOrEmpty(prettyname))
                        {
                            prettyname = "No donor profile members.";
                            greeting = "No donor profile members.";
                        }
                    }
                    Changes["CalculatedGivingName"] = prettyname;
                    Changes["CalculatedGreeting"] = greeting;
                }
                // Values longer than 255 characters are shortened by AddAndOthers, for example a
                // long joined list of member names.
                var cgn = Changes.GetValueOr<string>("CalculatedGivingName", null);

                if (!string.IsNullOrEmpty(cgn) && cgn.Length > 255)
                {
                    Changes["CalculatedGivingName"] = AddAndOthers(cgn, 255);
                }

                var cgm = Changes.GetValueOr<string>("CalculatedGreeting", null);
                if (!string.IsNullOrEmpty(cgm) && cgm.Length > 255)
                {
                    Changes["CalculatedGreeting"] = AddAndOthers(cgm, 255);
                }

                // Calls the generic base implementation explicitly, because a plain Update here
                // would call this overload again.
                Galsanex.Common.Lib.Validation.ValidationResultCollection result = GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                try
                {
                    if (result.WasSuccessful)
                    {
                        // Metadata is reconciled only when both a SystemMetaDatas dictionary and a
                        // SystemMetaDataGroupID are present in Changes.
                        var metaDataChanges = Changes.GetValueOr<ParameterDictionary>("SystemMetaDatas",null);
                        if (metaDataChanges != null)
                        {
                            Guid? metaDataGroupID = Changes.GetValueOr<Guid?>("SystemMetaDataGroupID", null);
                            if (metaDataGroupID != null)
                            {
                                result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new DonorProfile().GetSystemClassId(), null, metaDataGroupID.Value, metaDataChanges, false);
                            }
                        }

                        if (result.WasSuccessful)
                            ts.Complete();

                    }
                }
                catch (Exception x)
                {
                    result.Add(x);
                }
                

                return result;
            }
        }

        /// <summary>
        /// Shortens value to at most length characters, cutting at the last comma, or failing that
        /// the last space, and appending _and_others. With length 20 and a 6-character suffix,
        /// "Smith, Jones, Brown, Green" keeps its first 14 characters "Smith, Jones, ", cuts at the
        /// comma at index 12 and returns "Smith, Jones" plus the suffix.
        /// </summary>
        private static string AddAndOthers(string value, int length)
        {
            if (string.IsNullOrEmpty(value)) return value;

            if (value.Length > length)
            {
                //take it to the truncation length minus the length we're going to add
                string text = value.Substring(0, length - _and_others.Length);
                //find the last comma
                int index = text.LastIndexOf(",");
                // With a separator the result is always shorter than length, because index lies
                // inside the already reduced text.
                if (index < 0)
                    //there are no commas
                    index = text.LastIndexOf(" ");

                // Text with no comma or space is cut hard at length, without the suffix.
                if (index < 0)
                    return value.Substring(0, length);
                value = value.Substring(0, index) + _and_others;
            }

            return value;

        }


        /// <summary>
        /// Reads UI form data in which PossibleMembers holds a MemberSelection JSON object whose
        /// keys are person IDs. Each key becomes a join linking that person to the given profile,
        /// and all joins commit together or not at all.
        /// </summary>
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection AddDonorProfileMembersForUI(Guid DonorProfileID, ParameterDictionary p)
        {
            using (System.Transactions.TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                var dict = p.GetValueOr<Dictionary<string, object>>("PossibleMembers",null);
                if (dict != null)
                {
                    var param = new ParameterDictionary(dict);
                    string val = param.GetValueOr<string>("MemberSelection", null);

                    if (!string.IsNullOrEmpty(val))
                    {
                        var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // Only the keys of the deserialized object are used and their values are
                        // ignored. A key that is not a valid Guid makes the Guid constructor
                        // throw.
                        ParameterDictionary pd = ser.Deserialize<ParameterDictionary>(val);                        
                        List<Guid> personIDS = pd.Keys.Select(x => new Guid(x)).ToList();
                        if (personIDS.Count > 0)
                        {
                            // Every new join is typed as a Person by its system class ID, so the
                            // selected keys are assumed to be person IDs.
                            int personSSC = new Person().GetSystemClassId();

                            foreach (var personid in personIDS)
                            {
                                var join = DonorProfileJoin.App.New();
                                join.ParentID = personid;
                                join.ParentSystemClassID = personSSC;
                                join.DonorProfileID = DonorProfileID;
                                result += DonorProfileJoin.App.Update(join);
                            }


                        }

                    }
                }
                if (result.WasSuccessful)
                {
                    ts.Complete();
                }

                return result;
            }
        }

        /// <summary>
        /// The donor profiles whose greeting is not the greeting of the address they use.
        /// </summary>
        public static PagedResult<Full> GetSalutationDoesntMatchDefaultAddress(QueryModifier modifier = null)
        {
            using (var ctx = NewDataContext)
            {
                // Inner join on ActualAddressID, so profiles without an address are excluded. The
                // modifier is passed to search_query and applied again by Apply at the end.
                return search_query(ctx, modifier)
                    .Join(ctx.tw_Addresses, dp => dp.ActualAddressID, a => (Guid?)a.AddressID, (dp, a) => new { dp, a })
                    .Where(x => x.dp.ActualGreeting != (x.a.GreetingOverride != null && x.a.GreetingOverride != "" ? x.a.GreetingOverride : x.a.Greeting))
                    .Select(x => x.dp)
                    .Apply(ctx, modifier);
            }
        }

        /// <summary>
        /// Returns one row for each case where a member of a profile has a spouse who is not a
        /// member of that same profile. In each row PersonID is the spouse, OtherPersonID is the
        /// member, and the titles are taken from the spouse link.
        /// </summary>
        public static List<Person.Full> GetDonorProfilesLackingSpouse(QueryModifier modifier = null)
        {
            using (var ctx = NewDataContext)
            {
                // The spouse relationship is found by its "Spouse" title and is required; without
                // it the method throws before loading any data.
                RelativeType spousetype = RelativeType.App.GetByAnyTitle("Spouse");
                if (spousetype == null) throw new Exception("The Relative Type of Spouse was not found and is required to use this utility");
                //get all of the donor profiles
                
                var profiles = DonorProfile.App.search_query(ctx).ToList();
                //get all of the donor profile joins
                var profilejoins = DonorProfileJoin.App.search_query(ctx).ToList();
                //get all of the person joins
                var personjoins = PersonJoin.App.search_query(ctx).Where(pj => pj.RelativeTypeID == spousetype.RelativeTypeID).ToList();
                List<Person.Full> returnvalues = new List<Person.Full>();

                foreach (var profile in profiles)
                {
                    var parentids = profilejoins.Where(x => x.DonorProfileID == profile.DonorProfileID).Select(x => x.ParentID);
                    foreach (var parentid in parentids)
                    {
                        // Spouse links are stored one way, so the member may appear as either
                        // PersonID or OtherPersonID, and the spouse is whichever side is not the
                        // member.
                        var relatives = personjoins.Where(x => x.PersonID == parentid || x.OtherPersonID == parentid);
                        foreach (var relative in relatives)
                        {
                            Guid spouseid = relative.PersonID == parentid ? relative.OtherPersonID : relative.PersonID;
                            // Skips couples where both people belong to this profile. For example,
                            // if member A is linked as spouse to B and B also joins this profile,
                            // no row is added; otherwise the row is PersonID = B, OtherPersonID =
                            // A.
                            bool hasdp = parentids.Contains(spouseid);
                            if (hasdp) continue;
                            // SearchName is the spouse's title and SpouseSearchName the member's,
                            // taken from the side of the link each person occupies.
                            string searchname = relative.PersonID == parentid ? relative.OtherPersonTitle : relative.PersonTitle;
                            string spousesearchname = relative.PersonID == parentid ? relative.PersonTitle : relative.OtherPersonTitle;

                            Guid originalid = relative.PersonID == parentid ? relative.PersonID : relative.OtherPersonID;

                            returnvalues.Add(new Person.Full() { PersonID = spouseid, OtherPersonID = originalid, DonorProfileID = profile.DonorProfileID, SearchName = searchname, DonorProfileTitle=profile.ActualGivingName, SpouseSearchName=spousesearchname });
                        }                        
                    }
                }

                // Rows are sorted by the spouse's name. The modifier argument plays no part in the
                // query.
                return returnvalues.OrderBy(x => x.SearchName).ToList();
            }
        }
 

    }
}
}
