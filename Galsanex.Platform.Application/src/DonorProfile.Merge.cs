/*
 * Merges one donor profile into another inside a single read-committed transaction, and provides
 * queries, lookups and name recalculation for donor profiles. Merge loads both profiles, saves the
 * target with values taken from the source, and then handles the source's person link. It either
 * merges similar persons, merges into a chosen join, or re-links the person, and then moves
 * metadata, joins and Guid references to the target. It can optionally delete the source profile
 * and merged person. The transaction is completed only at the very end while the result is still
 * successful; every early return leaves it uncommitted. The remaining methods build filtered donor
 * profile queries, fetch a profile with its metadata display items, find profiles linked to a
 * parent, and recalculate salutations and giving names.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, Full, Guid, App>
        {
            /// <summary>
            /// MergeIfSimpleOrEasy gates all person-join handling; BulkMerge picks the automatic
            /// name-comparison path; SimpleChoice is a join Guid as text, "None", or empty. The
            /// return value collects every step's results, and callers should check WasSuccessful.
            /// </summary>
            public static ValidationResultCollection Merge(Guid FromDonorProfileID, Guid ToDonorProfileID, bool DeleteFromProfile, bool MergeIfSimpleOrEasy, string SimpleChoice, bool BulkMerge) //why this?  because we cant rollback for some vendors
            {
                // Every step runs under this ambient scope. If Complete is never called, disposing
                // the scope rolls the work back, so any early return below undoes what was done so
                // far.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    // This context is only used for the Guid reference replacement near the end;
                    // the other steps go through the App methods.
                    using (PlatformDataContext dc = NewDataContext)
                    {
                       

                        #region declStuff
                        // The system class id of DonorProfile, later used to move metadata values
                        // from the source to the target profile.
                        int DonorProfileTypeCode = new DonorProfile().GetSystemClassId();
                        // Starts as success; each step is added with += and WasSuccessful is
                        // checked before continuing.
                        var ResultCollection = ValidationResultCollection.Success;
                        #endregion

                        //sanity first
                        #region SanityChecks
                        var OldDonorProfile = Get(FromDonorProfileID);
                        // Both lookups run before returning, so a request where both profiles are
                        // missing reports two messages together.
                        if (OldDonorProfile == null)
                        {
                            ResultCollection.AddResult("", "The from donor profile was not found, possibly another line removed it already");
                        }
                        var NewDonorProfile = Get(ToDonorProfileID);
                        if (NewDonorProfile == null) ResultCollection.AddResult("", "The to donor profile was not found, possibly another line removed it already");

                        // Stops before any write if either profile is missing; nothing below
                        // handles a null profile.
                        if (!ResultCollection.WasSuccessful) return ResultCollection;
                        #endregion

                        //Merge non-overriden fields
                        #region Merge Donor Profiles
                        NewDonorProfile.CopyPropertiesIfNotExist(OldDonorProfile);
                        // The target is saved with values taken from the source before any join is
                        // touched; a failed update ends the merge with nothing else changed.
                        ResultCollection += Update(NewDonorProfile);

                        if (!ResultCollection.WasSuccessful) return ResultCollection;
                        #endregion

                        //if previous was successful determine if we need to auto or choose merge persons and organizations
                        #region Auto/Choose Merge persons and auto merge orgranizations
                        var OldJoins = DonorProfileJoin.App.GetByDonorProfileID(FromDonorProfileID).PagedData ?? new List<DonorProfileJoin.Full>();
                        // A null PagedData becomes an empty list, so the Count checks below need
                        // no null handling.
                        var NewJoins = DonorProfileJoin.App.GetByDonorProfileID(ToDonorProfileID).PagedData ?? new List<DonorProfileJoin.Full>();

                        // Example: source with 1 join and target with 1 join gives
                        // AutoMergeablePersons; source 1 and target 3 gives
                        // OldHasSingleNewHasMultiple. If MergeIfSimpleOrEasy is false, or the
                        // source has 0 or several joins, neither holds; no join is deleted here,
                        // and all source joins are moved later.
                        bool AutoMergeablePersons = (OldJoins.Count == 1 && NewJoins.Count == 1) && MergeIfSimpleOrEasy;
                        bool OldHasSingleNewHasMultiple = (OldJoins.Count == 1 && NewJoins.Count > 1) && MergeIfSimpleOrEasy;

                        // PersonsDidMerge marks that the source person was merged into another
                        // person, so it can be deleted at the end. PersonID holds the source
                        // join's parent.
                        bool PersonsDidMerge = false;
                        Guid PersonID = Guid.Empty;
                        // Automatic path: the source join is deleted first, then the two linked
                        // parents are compared.
                        if (AutoMergeablePersons && BulkMerge)
                        {
                            //this section copies the values needed
                            ResultCollection += DonorProfileJoin.App.Delete(OldJoins.FirstOrDefault().DonorProfileJoinID, true);
                            if (!ResultCollection.WasSuccessful) return ResultCollection;

                            if (ResultCollection.WasSuccessful)
                            {
                                var NewParentID = NewJoins.FirstOrDefault().ParentID;
                                PersonID = OldJoins.FirstOrDefault().ParentID;
                                // When both profiles already link the same parent, deleting the
                                // source join is all that is needed.
                                if (NewParentID != PersonID)
                                {
                                    Person old = Person.App.Get(NewParentID);
                                    Person replace = Person.App.Get(PersonID);
                                    // If either person cannot be loaded, nothing is merged or
                                    // re-linked, and the source join stays deleted.
                                    if (old != null && replace != null)
                                    {
                                        // Names are compared on their first four lower-cased
                                        // characters, with null treated as "". Example: "Katherine
                                        // Smithers" and "Kathy Smith" both give "kath" and "smit",
                                        // so they are merged.
                                        var oldFirst = (old.Firstname ?? "").ToLower().SubstringForgiving(0, 4);
                                        var oldLast = (old.Lastname ?? "").ToLower().SubstringForgiving(0, 4);
                                        var replaceFirst = (replace.Firstname ?? "").ToLower().SubstringForgiving(0, 4);
                                        var replaceLast = (replace.Lastname ?? "").ToLower().SubstringForgiving(0, 4);
                                        if (oldFirst == replaceFirst && oldLast == replaceLast)
                                        {
                                            // The source person is merged into the person already
                                            // on the target profile.
                                            ResultCollection += Person.App.Merge(PersonID, NewParentID);
                                            if (!ResultCollection.WasSuccessful) return ResultCollection;

                                            PersonsDidMerge = true;
                                        }
                                        else
                                        {
                                            // The names differ, so the source person is linked to
                                            // the target profile as a separate join rather than
                                            // merged.
                                            ResultCollection += DonorProfileJoin.App.AddTo(ToDonorProfileID, PersonID, replace.GetSystemClassId(), false);
                                            if (!ResultCollection.WasSuccessful) return ResultCollection;
                                        }
                                    }
                                }
                            }
                        }
                        else if (OldHasSingleNewHasMultiple || AutoMergeablePersons)
                        {
                            // Chosen path, also reached for a one-to-one case without BulkMerge.
                            // The source join is deleted, and SimpleChoice decides what happens to
                            // its person.
                            ResultCollection += DonorProfileJoin.App.Delete(OldJoins.FirstOrDefault().DonorProfileJoinID, true);
                            if (!ResultCollection.WasSuccessful) return ResultCollection;

                            if (ResultCollection.WasSuccessful)
                            {
                                PersonID = OldJoins.FirstOrDefault().ParentID;
                                // An empty SimpleChoice leaves the source person unlinked from the
                                // target, since its join was already deleted.
                                if (!string.IsNullOrEmpty(SimpleChoice) && SimpleChoice != "None")
                                {
                                    Guid? JoinIDToMergeInto = null;
                                    try
                                    {
                                        // Text that is not a Guid leaves JoinIDToMergeInto null
                                        // and is ignored, so the person is left unlinked, as with
                                        // an empty choice.
                                        JoinIDToMergeInto = new Guid(SimpleChoice);
                                    }
                                    catch
                                    {
                                    }
                                    if (JoinIDToMergeInto != null)
                                    {
                                        DonorProfileJoin join = DonorProfileJoin.App.Get(JoinIDToMergeInto.Value);
                                        // A chosen join to the same person needs nothing. A Person
                                        // parent is merged, and a Company parent leaves everything
                                        // as it is. The flag is set before the Merge result is
                                        // known; that result is checked after this region.
                                        if (join.ParentID != PersonID)
                                        {
                                            if (join.ParentSystemClassID == new Person().GetSystemClassId())
                                            {
                                                PersonsDidMerge = true;
                                                ResultCollection += Person.App.Merge(PersonID, join.ParentID);
                                            }
                                            else if (join.ParentSystemClassID == new Company().GetSystemClassId()) { }
                                        }
                                    }
                                }
                                else if (SimpleChoice == "None")
                                {
                                    // "None" keeps the source person as its own Person join on the
                                    // target profile.
                                    ResultCollection += DonorProfileJoin.App.AddTo(ToDonorProfileID, PersonID, new Person().GetSystemClassId(), false);
                                    if (!ResultCollection.WasSuccessful) return ResultCollection;
                                }


                            }
                        }
                        #endregion

                        // Catches a failed Person merge from the chosen path, which is not checked
                        // where it happens.
                        if (!ResultCollection.WasSuccessful) return ResultCollection;

                        #region transfer Meta data and Touches and clear old
                        // Metadata values are moved under the DonorProfile class id; the result of
                        // Move replaces the accumulated collection.
                        if (ResultCollection.WasSuccessful) ResultCollection = MetaDataValue.App.Move(FromDonorProfileID, ToDonorProfileID, DonorProfileTypeCode);
                        // Source joins still left, including all of them when no person handling
                        // ran, are moved to the target. Then, through dc, remaining references to
                        // the source id are rewritten to the target id.
                        if (ResultCollection.WasSuccessful) ResultCollection += DonorProfileJoin.App.Move(FromDonorProfileID, ToDonorProfileID);

                        //in order to use the tables in more than one callout
                        //we need to pass a OneTime DataContext
                        if (ResultCollection.WasSuccessful) ResultCollection += Galsanex.Common.Lib.Data.FindGuid.ReplaceGuid(FromDonorProfileID, ToDonorProfileID, dc, new List<string>() { "tw_DonorProfile" });
                        // A failed profile delete does not stop the merge: only Message is set,
                        // using the first error's text, and the transaction can still complete.
                        if (ResultCollection.WasSuccessful & DeleteFromProfile)
                        {
                            ValidationResultCollection deleted = Delete(FromDonorProfileID, true);
                            if (!deleted.WasSuccessful)
                            {
                                ResultCollection.Message = "The Donor Profiles were merged but the Delete Profile could not be delete.  Please try to delete it manually.  The error was: " + deleted.ExceptionsWarningsAndFatals[0].Message;
                            }

                            // The source person is deleted only if it was merged into another
                            // person. It is loaded first so its name can appear in the failure
                            // message.
                            if (PersonsDidMerge)
                            {
                                Person ps = Person.App.Get(PersonID);
                                ValidationResultCollection deletePerson = Person.App.Delete(PersonID, true);
                                if (!deletePerson.WasSuccessful)
                                {
                                    // The failure is added as an exception with HTML markup, and
                                    // the message asks the user to fix the issue and merge again.
                                    string failurereason = deletePerson.ExceptionsWarningsAndFatals[0].Message;
                                    ResultCollection.Add(new Exception(
                                        String.Format(
                                            "Unable to delete person <b>{0} {1}</b> in the Delete donor profile:<br/>\r\n                                                                                {2}<br/>\r\n                                                                                Please fix this issue and then try the merge again.",
                                            ps.Firstname, ps.Lastname, failurereason)));
                                }
                            }
                        }
                        #endregion

                        #region final completion

                        // Commits all the work above only when no step failed; otherwise disposing
                        // the scope rolls it back.
                        if (ResultCollection.WasSuccessful)
                        {
                            scope.Complete();
                        }

                        return ResultCollection;
                        #endregion
                    }
                }
            }

            /// <summary>
            /// Other donor profiles that look like the same donor: the same calculated giving name.
            /// </summary>
            public static List<DonorProfile> CheckForDuplicatesFor(Guid DonorProfileID)
            {
                using (var ctx = NewDataContext)
                {
                    // Only the giving name column is read for the given profile.
                    var name = ctx.tw_DonorProfiles.Where(x => x.DonorProfileID == DonorProfileID).Select(x => x.CalculatedGivingName).FirstOrDefault();
                    // A missing profile or empty name returns an empty list, so unnamed profiles
                    // are never reported as duplicates.
                    if (String.IsNullOrEmpty(name)) return new List<DonorProfile>();
                    return ctx.tw_DonorProfiles.Where(x => x.DonorProfileID != DonorProfileID && x.CalculatedGivingName == name)
                        .ToList().Select(x => new DonorProfile(x)).ToList();
                }
            }

            /// <summary>
            /// Donor profiles, narrowed to those with a member in the given role type (or in any
            /// role type of the given role code) and to anonymous or not anonymous donors.
            /// </summary>
            public static IQueryable<Full> BuildQuery(PlatformDataContext ctx, QueryModifier modifier, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, string AnonymousFilter)
            {
                // A role type id takes precedence over a role code. AnonymousFilter values other
                // than "Anonymous" and "Not Anonymous" apply no filter.
                var query = search_query(ctx, modifier);
                if (ApplicationRoleTypeID.HasValue)
                    query = query.Where(dp => ctx.tw_DonorProfileJoins.Any(j => j.DonorProfileID == dp.DonorProfileID && j.ApplicationRoleTypeID == ApplicationRoleTypeID.Value));
                else if (!String.IsNullOrEmpty(ApplicationRoleCode))
                    query = query.Where(dp => ctx.tw_DonorProfileJoins.Any(j => j.DonorProfileID == dp.DonorProfileID
                        && ctx.tw_ApplicationRoleTypes.Any(r => r.ApplicationRoleTypeID == j.ApplicationRoleTypeID && r.ApplicationRoleCode == ApplicationRoleCode)));
                if (AnonymousFilter == "Anonymous")
                    query = query.Where(dp => dp.DonateAnonymously);
                else if (AnonymousFilter == "Not Anonymous")
                    query = query.Where(dp => !dp.DonateAnonymously);
                return query;
            }

            public static PagedResult<Full> SearchFull(QueryModifier modifier, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, string AnonymousFilter)
            {
                using (PlatformDataContext dc = NewDataContext)
                {
                    var query = BuildQuery(dc, modifier, ApplicationRoleCode, ApplicationRoleTypeID, AnonymousFilter);
                    // Apply runs the query while dc is still open, so the paged result is
                    // materialized before disposal.
                    return query.Apply(dc, modifier);
                }
            }

            public static Full GetFull(Guid DonorProfileID)
            {
                // An empty id returns null without querying.
                if (DonorProfileID == Guid.Empty) return null;
                else
                {
                    Full retVal = GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, Full, Guid, App>.GetFull(DonorProfileID);
                    if (retVal != null)
                    {
                        List<MetaDataGroupItem.Full> tempval = new List<MetaDataGroupItem.Full>();

                        // Metadata group items are added only if the profile has values and the
                        // client setting names a group. Otherwise MetaDataGroupItems is set to an
                        // empty list, never null.
                        ParameterDictionary parameters = new ParameterDictionary(Galsanex.Platform.Application.MetaDataValue.App.GetByParentIDAsDictionary(DonorProfileID));

                        if (parameters != null && parameters.Count > 0)
                        {
                            Guid? id = Galsanex.Platform.Application.ClientSettings.DonorProfileSystemMetaDataGroupID.GetValue();
                            if (id != null)
                            {
                                List<MetaDataGroupItem.Full> temp = Galsanex.Platform.Application.MetaDataGroup.App.GetItemsForDisplay(id.Value, parameters);
                                tempval.AddRange(temp);
                            }
                        }

                        retVal.MetaDataGroupItems = tempval;
                    }

                    return retVal;
                }
            }

            public static Full GetDefaultByParentID(Guid ParentID)
            {
                using (var dc = NewDataContext)
                {
                    var joins = dc.tw_DonorProfileJoins;
                    var r = search_query(dc, null);
                    // Returns the first profile whose join to this parent is marked Default, or
                    // null when none is.
                    var retVal = joins.Join(r, j => j.DonorProfileID, d => d.DonorProfileID, (j, d) => new { j, d }).Where(j => j.j.ParentID == ParentID && j.j.Default == true).Select(j => j.d).FirstOrDefault();

                    return retVal;
                }
            }

            public static List<Full> GetByParentID(Guid ParentID)
            {
                using (var dc = NewDataContext)
                {
                    var joins = dc.tw_DonorProfileJoins;
                    var r = search_query(dc, null);
                    // Each join yields one Full with the join's Default flag, ordered by giving
                    // name. A profile joined twice to the same parent appears twice.
                    var retValFromQuery = joins.Join(r, j => j.DonorProfileID, d => d.DonorProfileID, (j, d) => new { j, d }).Where(j => j.j.ParentID == ParentID).OrderBy(j => j.d.ActualGivingName).Select(j => new Full(j.d)
                    {
                        DonorProfileID = j.d.DonorProfileID,
                        ActualGivingName = j.d.ActualGivingName,
                        Default = j.j.Default //must be careful not to create a conflict with a column that is already in the returned query, so we gotta name arbitrarily
                    });

                    var retVal = retValFromQuery.ToList();

                    return retVal;
                }
            }

            public static PagedResult<Full> SearchContains(List<Guid> DonorProfileIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext dc = NewDataContext)
                {
                    var query = search_query(dc, modifier);
                    // A null list means no id filter; an empty list matches no profiles.
                    if (DonorProfileIDs != null)
                    {
                        query = query.Where(x => DonorProfileIDs.Contains(x.DonorProfileID));
                    }

                    return query.Apply(dc, modifier);
                }
            }
            #region  salutations and givingnames

            /// <summary>
            /// To be called any time the name of a person changes or is Added to this Donor Profile
            /// </summary>
            public static ValidationResultCollection CheckForRecalcs(Guid ParentID)
            {
                var rc = ValidationResultCollection.Success;

                ///Check for a join with this Person
                ///if join exists, then collect the donor profile linked

                var DonorsLinkedToPerson = DonorProfileJoin.App.GetByParentID(ParentID).PagedData;
                if (DonorsLinkedToPerson != null)
                {
                    // Grouping by profile id keeps each linked profile once, even when the parent
                    // has several joins to it.
                    var legacyids = DonorsLinkedToPerson.GroupBy(x => x.DonorProfileID).Select(x => x.First().DonorProfileID).ToList();

                    rc += RecalcSalutationsAndGivingName(legacyids);
                }

                return rc;
            }

            /// <summary>
            /// to be called after upgrade
            /// </summary>
            public static ValidationResultCollection RecalulcateAllDonorProfiles()
            {
                var rc = ValidationResultCollection.Success;

                // Profiles are recalculated one per call, and all results are combined into the
                // returned collection.
                var DonorsToRecalc = App.Search().PagedData;

                if (DonorsToRecalc != null)
                {
                    foreach (var donor in DonorsToRecalc)
                    {
                        rc += RecalcSalutationsAndGivingName(new List<Guid>() { donor.DonorProfileID });
                    }
                }

                return rc;
            }

            public static ValidationResultCollection RecalcSalutationsAndGivingName(List<Guid> DonorProfileIDs)
            {
                // The old giving name and salutation returned through the out parameters are
                // discarded here.
                string oldGname = "";
                string oldSalut = "";

                return RecalcSalutationsAndGivingName(DonorProfileIDs, false, out oldGname, out oldSalut);

            }

            #endregion
        }
    }
}
