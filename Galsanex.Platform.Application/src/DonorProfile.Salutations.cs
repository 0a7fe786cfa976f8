/*
 * Recalculates a greeting and a giving name for a batch of donor profiles, built from the people
 * and companies joined to each profile, and then either saves them or returns them. One query
 * reads each profile together with its person joins and company joins. The code builds an ordered
 * first-name list for the greeting and a surname-keyed list of first names for the giving name,
 * and formats each as an "A, B and C" phrase. When OutOnly is false, each record is fetched again,
 * cut to 255 characters and updated, and the validation results are added together. When OutOnly
 * is true, nothing is written and the out parameters carry the last processed profile's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Newtonsoft.Json;
namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable
    { 
        
        public partial class App : GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, DonorProfile.Full, Guid, App>
        {
            public static ValidationResultCollection RecalcSalutationsAndGivingName(List<Guid> DonorProfileIDs, Boolean OutOnly, out String CalculatedGivingName, out String CalculatedGreeting)
            {
                // These stay null when OutOnly is false or when no profile has any joins.
                CalculatedGivingName = null;
                CalculatedGreeting = null;

                ValidationResultCollection outVal = ValidationResultCollection.Success;

                using (var ctx = NewDataContext)
                {
                    // The query is deferred and runs when the foreach below enumerates it, with
                    // each row carrying its profile's materialised person and company join lists.
                    var donorProfiles = ctx.tw_DonorProfiles.Where(dp => DonorProfileIDs.Contains(dp.DonorProfileID)).Select(dp => new
                    {
                         // The joins come first: Mono's LINQ to SQL, reading collections placed
                         // after the profile, handed DonorProfile garbage (a wrong DonorProfileID).
                         PeopleJoins = ctx.tw_DonorProfileJoins.Join(ctx.tw_Persons, dpj1 => dpj1.ParentID, p => p.PersonID,(dpj1, p) => new { dpj1, p}).Where(x => x.dpj1.DonorProfileID == dp.DonorProfileID).Select(x => new { x.p.Firstname, x.p.Lastname, Join = x.dpj1 }).ToList(),
                         CompanyJoins = ctx.tw_DonorProfileJoins.Join(ctx.tw_Companies, dpj2 => dpj2.ParentID, c => c.CompanyID, (dpj2, c) => new { dpj2, c }).Where(x => x.dpj2.DonorProfileID == dp.DonorProfileID).Select(x => new { CompanyName = x.c.Title, Join = x.dpj2 }).ToList(),
                         DonorProfile = dp
                    });


                    String def_last_name;
                    foreach (var donorProfile in donorProfiles)
                    {
                        var People = donorProfile.PeopleJoins;
                        var Companies = donorProfile.CompanyJoins;
                        
                        // A profile with no person or company joins is skipped, and its stored
                        // greeting and giving name are left untouched.
                        if ((People == null || People.Count == 0) && (Companies == null || Companies.Count == 0))
                        {
                            continue;
                        }
                        // A default person takes precedence over a default company: DefaultCompany
                        // is only used when no person join has Default set. If several joins are
                        // flagged, the first one returned wins.
                        var Default = People == null ? null : People.Where(x => x.Join.Default).FirstOrDefault();
                        var DefaultCompany = Companies == null ? null : Companies.Where(x => x.Join.Default).FirstOrDefault();

                    
                        // Names fixes the greeting order: the default entry first, then the other
                        // people by first name, then the other companies by name.
                        var Names = new List<String>();
                        Dictionary<String, List<String>> LastNames = new Dictionary<String, List<String>>();

                        // def_last_name is declared outside the loop, so it must be reset for
                        // every profile. Otherwise a company-only profile would inherit the
                        // previous profile's surname ordering.
                        def_last_name = "";
                        
                        if (Default != null)
                        {
                            Names.Add(Default.Firstname);
                            // The first name MUST have a greetins list element that contains its first name even if it's unused...
                            LastNames[Default.Lastname] = new List<String>() { Default.Firstname };
                            def_last_name = Default.Lastname;
                        }
                        else if (DefaultCompany != null)
                        {
                            Names.Add(DefaultCompany.CompanyName);
                            // The first name MUST have a greetins list element that contains its first name even if it's unused...
                            LastNames[DefaultCompany.CompanyName] = new List<String>() { "" };
                            def_last_name = DefaultCompany.CompanyName;
                        }



                        // The default person is already at the head of Names, so it is skipped
                        // here by reference comparison to avoid listing it twice.
                        foreach (var p in People.OrderBy(x => x.Firstname))
                        {
                            if (p == Default)
                            {
                                continue;
                            }
                            Names.Add(p.Firstname);
                        }

                        // Ordering descending on a boolean puts true first, so the default
                        // person's surname group is handled before the other surnames, which
                        // follow alphabetically.
                        foreach (var personLastNameGrouping in People.OrderByDescending(x => x.Lastname == def_last_name).ThenBy(x => x.Lastname).GroupBy(x => x.Lastname))
                        {
                            // For the default surname this reuses the list that already starts
                            // with the default's first name, so that name stays first in its
                            // segment.
                            List<String> firstNames = LastNames.ContainsKey(personLastNameGrouping.Key) ? LastNames[personLastNameGrouping.Key] : new List<string>();
                            foreach (var p in personLastNameGrouping)
                            {
                                if (p == Default)
                                {
                                    continue;
                                }
                                firstNames.Add(p.Firstname);
                            }
                            LastNames[personLastNameGrouping.Key] = firstNames;
                        }
                        // Now do the Companies
                        foreach (var c in Companies.OrderBy(x => x.CompanyName))
                        {
                            if (c == DefaultCompany)
                            {
                                continue;
                            }
                            Names.Add(c.CompanyName);
                            // Because the greeting list element MUST contain the first element in the greetings list, even if it's unused, to properly
                            // format the greeting, we'll just add an empty element for the company greetings to keep it aligned with the Names list.
                            LastNames[c.CompanyName] = new List<String>() { "" };
                        }

                        var namesCount = Names.Count;

                        // This return ends the whole call, not just this profile, so any later
                        // profiles in the batch would not be processed.
                        if (namesCount < 1)
                        {
                            return outVal;
                        }

                        // The record is loaded through App.Get rather than taken from the query
                        // row, because that is the object later passed to Update.
                        var donorProfileRec = DonorProfile.App.Get(donorProfile.DonorProfile.DonorProfileID);

                        if (donorProfileRec != null)
                        {
                            // For example, Names [Ann, Bob, Cal, Acme] gives "Ann, Bob, Cal and
                            // Acme", and a single name is used as it is.
                            donorProfileRec.CalculatedGreeting = namesCount == 1 ? Names[0] : String.Join(", ", Names.Take(Names.Count - 1)) + " and " + Names[Names.Count - 1];

                            if (LastNames.Keys.Count > 0)
                            {
                                var segments = new List<String>();
                                foreach (var lastName in LastNames.Keys)
                                {
                                    var firstNames = LastNames[lastName];
                                    // A one-name entry yields "First Last", or just the key when
                                    // the name is empty. The empty case covers companies, where
                                    // the key is the company name.
                                    if (firstNames.Count == 1)
                                    {
                                        var firstNameForFullName = firstNames.FirstOrDefault();
                                        if (String.IsNullOrEmpty(firstNameForFullName))
                                        {
                                            segments.Add(lastName);
                                        }
                                        else
                                        {
                                            segments.Add(String.Format("{0} {1}", firstNames.FirstOrDefault(), lastName).Trim());
                                        }
                                    }
                                    else
                                    {
                                        // With Ann Smith as default plus Bob Smith, the Smith list
                                        // is [Ann, Bob], which gives "Ann and Bob Smith".
                                        segments.Add(String.Join(", ", firstNames.Take(firstNames.Count - 1)) + " and " + firstNames[firstNames.Count - 1] + " " + lastName);
                                    }
                                }
                                var joinedSegments = "";
                                if (segments.Count == 1)
                                {
                                    joinedSegments = segments.FirstOrDefault();
                                }
                                else
                                {
                                    // For example, segments "Ann and Bob Smith", "Cal Jones" and
                                    // "Acme" join to "Ann and Bob Smith, Cal Jones and Acme".
                                    joinedSegments = String.Join(", ", segments.Take(segments.Count - 1)) + " and " + segments[segments.Count - 1];
                                }
                                donorProfileRec.CalculatedGivingName = joinedSegments;
                            }

                            if (!OutOnly)
                            {

                                // The 255-character cap is applied only before saving. The values
                                // returned through the out parameters are not shortened.
                                if (!String.IsNullOrEmpty(donorProfileRec.CalculatedGivingName) && donorProfileRec.CalculatedGivingName.Length > 255)
                                    donorProfileRec.CalculatedGivingName = donorProfileRec.CalculatedGivingName.Substring(0, 255);

                                if (!String.IsNullOrEmpty(donorProfileRec.CalculatedGreeting) && donorProfileRec.CalculatedGreeting.Length > 255)
                                    donorProfileRec.CalculatedGreeting = donorProfileRec.CalculatedGreeting.Substring(0, 255);


                                // Results are combined with +=, so a failed update for one profile
                                // is reported alongside the others without stopping the loop.
                                outVal += DonorProfile.App.Update(donorProfileRec);
                            }
                            else
                            {
                                // These are overwritten for every processed profile, so after a
                                // multi-profile call they hold only the last one's values.
                                CalculatedGivingName = donorProfileRec.CalculatedGivingName;
                                CalculatedGreeting = donorProfileRec.CalculatedGreeting;
                            }
                        }
                    }
                }

                return outVal;
            }
        
        }
    }
}
