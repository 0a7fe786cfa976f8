/*
 * Reads a donor profile's contact details and builds the lists used for merging profiles and
 * printing mailing labels. The GetActual methods load the full profile and follow its
 * actual-record ID to the matching address, email or phone number. The For methods combine the
 * profile's override record with the records of its members, which are linked through
 * DonorProfileJoin rows on ParentID, and remove duplicates by ID. GetPossibleDuplicates pairs
 * profiles in memory by giving name or shared member. The mailing-label methods attach an address
 * to each profile or to each member.
 */
#pragma warning disable 105
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

using System.Data.Linq;
using System.Data.Linq.SqlClient;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, Data.tw_DonorProfile>, IEmailable, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<DonorProfile, Data.tw_DonorProfile, DonorProfile.Full, Guid, DonorProfile.App>
        {
            private static object _create_for_lock = new object();
            /// <summary>
            /// Returns null when the profile is not found or has no ActualAddressID. Otherwise it
            /// returns whatever Address.App.Get gives for that ID.
            /// </summary>
            public static Address GetActualAddress(Guid DonorProfileID)
            {
                var dp = GetFull(DonorProfileID);
                if (dp != null && dp.ActualAddressID.HasValue)
                    return Address.App.Get(dp.ActualAddressID.Value);
                else
                    return null;
            }
            /// <summary>
            /// Same pattern as GetActualAddress, using ActualEmailAddressID.
            /// </summary>
            public static EmailAddress GetActualEmailAddress(Guid DonorProfileID)
            {
                var dp = GetFull(DonorProfileID);
                if (dp != null && dp.ActualEmailAddressID.HasValue)
                    return EmailAddress.App.Get(dp.ActualEmailAddressID.Value);
                else
                    return null;
            }
            /// <summary>
            /// Same pattern as GetActualAddress, using ActualPhoneNumberID.
            /// </summary>
            public static PhoneNumber GetActualPhoneNumber(Guid DonorProfileID)
            {
                var dp = GetFull(DonorProfileID);
                if (dp != null && dp.ActualPhoneNumberID.HasValue)
                    return PhoneNumber.App.Get(dp.ActualPhoneNumberID.Value);
                else
                    return null;
            }
            private static string _and_others = " and others";

            public static List<EmailAddress> GetEmailAddressesFor(Guid DonorProfileID)
            {
                using (var ctx = NewDataContext)
                {
                    // The first query joins emails to profiles on OverrideEmailAddressID, which
                    // yields the profile's override email if it has one. The second query joins
                    // member rows to emails on ParentID, which yields every member's emails sorted
                    // by text. After the Union runs, DistinctBy on EmailAddressID keeps the first
                    // object seen for each ID.
                    return ctx.tw_EmailAddresses.
                        Join(ctx.tw_DonorProfiles, e => e.EmailAddressID,
                        dp => dp.OverrideEmailAddressID,
                        (e, dp) => new { e, dp })
                        .Where(h => h.dp.DonorProfileID == DonorProfileID)
                        .Select(h => new EmailAddress(h.e)).Union(ctx.tw_DonorProfileJoins.Join(ctx.tw_EmailAddresses,
                        dpj => dpj.ParentID, email => email.ParentID, (dpj, email) => new { dpj, email })
                        .Where(h => h.dpj.DonorProfileID == DonorProfileID)
                        .OrderBy(h => h.email.Email)
                        .Select(h => new EmailAddress(h.email))).ToList().DistinctBy(x => x.EmailAddressID)
                        .ToList();
                }
            }
                
            /// <summary>
            /// As GetEmailAddressesFor: the profile's override address and every address of its
            /// members, each once.
            /// </summary>
            public static List<Address> GetAddressesFor(Guid DonorProfileID)
            {
                using (var ctx = NewDataContext)
                {
                    // Both halves are turned into lists before Union, so the union runs in memory
                    // and compares Address wrapper objects. The DistinctBy on AddressID is what
                    // collapses an address that shows up both as the override and as a member's
                    // address.
                    return ctx.tw_Addresses.Where(a => ctx.tw_DonorProfiles.Any(dp => dp.DonorProfileID == DonorProfileID && dp.OverrideAddressID == a.AddressID))
                        .Select(a => new Address(a)).ToList()
                        .Union(ctx.tw_DonorProfileJoins.Where(dpj => dpj.DonorProfileID == DonorProfileID)
                        .Join(ctx.tw_AddressJoins, dpj => dpj.ParentID, aj => aj.ParentID, (dpj, aj) => aj.AddressID)
                        .Join(ctx.tw_Addresses, id => id, a => a.AddressID, (id, a) => a)
                        .Select(a => new Address(a)).ToList()).DistinctBy(x => x.AddressID).ToList();
                }
            }

            /// <summary>
            /// As GetEmailAddressesFor: the profile's override phone number and every number of its
            /// members, each once.
            /// </summary>
            public static List<PhoneNumber> GetPhoneNumbersFor(Guid DonorProfileID)
            {
                using (var ctx = NewDataContext)
                {
                    // Same shape as GetAddressesFor, going through tw_PhoneNumberJoins and
                    // deduplicating by PhoneNumberID.
                    return ctx.tw_PhoneNumbers.Where(n => ctx.tw_DonorProfiles.Any(dp => dp.DonorProfileID == DonorProfileID && dp.OverridePhoneNumberID == n.PhoneNumberID))
                        .Select(n => new PhoneNumber(n)).ToList()
                        .Union(ctx.tw_DonorProfileJoins.Where(dpj => dpj.DonorProfileID == DonorProfileID)
                        .Join(ctx.tw_PhoneNumberJoins, dpj => dpj.ParentID, pj => pj.ParentID, (dpj, pj) => pj.PhoneNumberID)
                        .Join(ctx.tw_PhoneNumbers, id => id, n => n.PhoneNumberID, (id, n) => n)
                        .Select(n => new PhoneNumber(n)).ToList()).DistinctBy(x => x.PhoneNumberID).ToList();
                }
            }

            public static Galsanex.Common.Lib.Validation.ValidationResultCollection AddEmailToDefaultMemberIfNone(Guid DonorProfileID, string EmailAddressText)
            {
                var ret = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                // Loads every member row of the profile, with no query modifier. A null list falls
                // through to the error result at the end.
                var dpjs = DonorProfileJoin.App.GetByDonorProfileID(DonorProfileID, null).PagedData;
                if (dpjs != null)
                {
                    // If several members are marked Default, the first one in the returned order
                    // is used.
                    var dpj = dpjs.Where(x => x.Default).FirstOrDefault();
                    if (dpj != null)
                    {
                        // If the default member already has a default email, the method returns
                        // success and EmailAddressText is ignored.
                        var add = EmailAddress.App.GetDefaultForParent(dpj.ParentID);
                        if (add != null)
                            return ret; // client has an email address; return success.
                        else
                        {
                            // The new email belongs to the member's own parent record, with the
                            // member's system class. It gets the default email type and is flagged
                            // Default.
                            var new_add = EmailAddress.App.New();
                            var et = EmailType.App.GetDefault();
                            new_add.EmailTypeID = et.EmailTypeID;
                            new_add.Email = EmailAddressText;
                            new_add.ParentID = dpj.ParentID;
                            new_add.ParentSystemClassID = dpj.ParentSystemClassID;
                            new_add.Default = true;
                            // The validation results from the save are merged into the success
                            // result. A failed save therefore comes back as errors, not as an
                            // exception from this method.
                            ret += EmailAddress.App.Update(new_add);
                            return ret;
                        }
                    }
                }

                // Reached when the profile has no member rows or none of them is marked Default.
                // The error is added with an empty field key.
                ret.AddResult("", "The Donor Profile has no members, or none of them are marked as Default.  Please add at least one Member and check that they are marked as Default.");
                return ret;
            }

            /// <summary>
            /// Row type returned by GetPossibleDuplicates. That method fills only the IDs, names,
            /// counts and the two text columns. LeftDonorProfile and RightDonorProfile stay unset.
            /// DistinctKey is the left ID followed by the right ID.
            /// </summary>
            public class Duplicate
            {
                public string DistinctKey { get; set; }
                public DonorProfile.Full LeftDonorProfile { get; set; }
                public int LeftMemberCount { get; set; }
                public Guid LeftDonorProfileID { get; set; }
                public string LeftGivingName { get; set; }
                public string LeftMembers { get; set; }
                public DonorProfile.Full RightDonorProfile { get; set; }
                public Guid RightDonorProfileID { get; set; }
                public string RightGivingName { get; set; }
                public string RightMembers { get; set; }
                public int RightMemberCount { get; set; }
            }

            /// <summary>
            /// The Donor Profile Merge Utility's list: pairs of profiles that share a member or
            /// have the same calculated giving name, each pair once, leaving out pairs marked not
            /// duplicates. As the form's headings name them, LeftMembers holds what matched and
            /// RightMembers the type of merge (Simple when a profile has one member or none,
            /// otherwise Complex).
            /// </summary>
            public static PagedResult<Duplicate> GetPossibleDuplicates(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // Loads the giving name of every profile, keyed by ID. All matching below runs
                    // in memory on this dictionary and the member list.
                    var names = ctx.tw_DonorProfiles.ToDictionary(x => x.DonorProfileID, x => x.CalculatedGivingName);
                    // Each member's title is the person's first and last name. If no person has
                    // that ParentID, the company's title is used instead.
                    var members = ctx.tw_DonorProfileJoins.Select(j => new
                    {
                        j.DonorProfileID,
                        j.ParentID,
                        Title = ctx.tw_Persons.Where(p => p.PersonID == j.ParentID).Select(p => p.Firstname + " " + p.Lastname).FirstOrDefault()
                            ?? ctx.tw_Companies.Where(c => c.CompanyID == j.ParentID).Select(c => c.Title).FirstOrDefault()
                    }).ToList();
                    var not_dups = ctx.tw_NotDuplicates.ToList();

                    // Builds one key per profile that has a non-empty giving name (trimmed and
                    // lower-cased). It also builds one key per member row, using the member's
                    // ParentID as text. Two profiles match when they share a key.
                    var keys = names.Where(x => !string.IsNullOrEmpty(x.Value)).Select(x => new { DonorProfileID = x.Key, Key = x.Value.Trim().ToLower(), MatchedOn = "Giving Name" })
                        .Concat(members.Select(m => new { m.DonorProfileID, Key = m.ParentID.ToString(), MatchedOn = "Member: " + m.Title })).ToList();
                    // Counts a profile's member rows by scanning the whole member list on each
                    // call.
                    Func<Guid, int> count = id => members.Count(m => m.DonorProfileID == id);

                    // The self-join pairs every two entries with the same key. Keeping only pairs
                    // where CompareTo is below zero drops a profile paired with itself and keeps
                    // each pair in one order only. NotDuplicates rows exclude a pair in either
                    // direction. For example, if profiles A and B share both the name "smith" and
                    // a member, the join yields two matches. DistinctBy keeps the first one, which
                    // is the Giving Name match because name keys come first in the list.
                    var pairs = keys.Join(keys, a => a.Key, b => b.Key, (a, b) => new { a, b })
                        .Where(x => x.a.DonorProfileID.CompareTo(x.b.DonorProfileID) < 0)
                        .Where(x => !not_dups.Any(nd => (nd.ParentID == x.a.DonorProfileID && nd.OtherID == x.b.DonorProfileID) || (nd.ParentID == x.b.DonorProfileID && nd.OtherID == x.a.DonorProfileID)))
                        .DistinctBy(x => x.a.DonorProfileID.ToString() + x.b.DonorProfileID.ToString())
                        .Select(x => new Duplicate
                        {
                            DistinctKey = x.a.DonorProfileID.ToString() + x.b.DonorProfileID.ToString(),
                            LeftDonorProfileID = x.a.DonorProfileID,
                            LeftGivingName = names[x.a.DonorProfileID],
                            LeftMemberCount = count(x.a.DonorProfileID),
                            LeftMembers = x.a.MatchedOn,
                            RightDonorProfileID = x.b.DonorProfileID,
                            RightGivingName = names[x.b.DonorProfileID],
                            RightMemberCount = count(x.b.DonorProfileID),
                        }).ToList();
                    // The pair is Simple if either side has at most one member. For example,
                    // counts 1 and 3 give Simple, and counts 2 and 2 give Complex.
                    pairs.ForEach(x => x.RightMembers = x.LeftMemberCount <= 1 || x.RightMemberCount <= 1 ? "Simple" : "Complex");

                    // The modifier's paging and sorting are applied to the in-memory list while
                    // the context is still open.
                    return pairs.AsQueryable().Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Returns one full profile per ID, in input order. ActualAddress is replaced with the
            /// full address record, or with null when the profile has no ActualAddressID.
            /// </summary>
            public static List<DonorProfile.Full> GetMailingLabelsForDonorProfiles(List<Guid> DonorProfileIDs)
            {
                var ret = new List<DonorProfile.Full>();
                
                foreach (var dpid in DonorProfileIDs)
                {
                    var dp = GetFull(dpid);

                    var actual_address = dp.ActualAddressID.HasValue ? Address.App.GetFull(dp.ActualAddressID.Value) : null;
                    dp.ActualAddress = actual_address;

                    ret.Add(dp);
                }

                return ret;
            }

            public static List<DonorProfileJoin.Full> GetMailingLabelsForDonorProfileMembers(List<Guid> DonorProfileIDs)
            {
                // These system class IDs are compared with each member's ParentSystemClassID to
                // tell persons from companies.
                int person_sysclassid = new Person().GetSystemClassId();
                int company_sysclassid = new Company().GetSystemClassId();
                var ret = new List<DonorProfileJoin.Full>();
                List<DonorProfileJoin.Full> x;
                Address.Full actual_address;
                foreach (var dpid in DonorProfileIDs)
                {
                    // Members of one profile. A null list contributes nothing for that profile.
                    x = DonorProfileJoin.App.GetByDonorProfileID(dpid, null).PagedData;

                    if (x != null)
                    {
                        // Members are sorted by their stored title before person titles are
                        // rebuilt below. The order therefore does not follow the rebuilt names.
                        foreach (var y in x.OrderBy(m => m.ParentTitle))
                        {
                            // The label uses the member's own default address, not the profile's
                            // actual address.
                            actual_address = Address.App.GetDefaultForParent(y.ParentID);
                            y.Address = actual_address;
                            if (y.ParentSystemClassID == person_sysclassid) // person
                            {
                                var p = Person.App.Get(y.ParentID);
                                // A person's title is rebuilt as first name, a space, then last
                                // name. Members that are not persons keep their existing
                                // ParentTitle.
                                y.ParentTitle = string.Format("{0} {1}", p.Firstname, p.Lastname);
                            }
                            else if (y.ParentSystemClassID == company_sysclassid) // company
                            {

                            }
                            // Every member is added to the result, whatever its system class.
                            ret.Add(y);
                        }
                    }
                }
                
                return ret;
            }
        }
    }
}
