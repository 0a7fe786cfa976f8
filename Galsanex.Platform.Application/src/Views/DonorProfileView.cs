/*
 * Configures the donor profile screens: the grid with its filters, exports and reports, the new
 * and edit forms with their actual and override values, a quick view, an address utility, a
 * duplicate finder and the nested merge wizard. Most members are properties that build a new
 * configuration on each read, and the framework links them by command and layout names such as
 * STEPONE and STEPONEFORM. A state's method returns rows whose properties reach its form only
 * through that form's DataFields list. Both the donor grid and the duplicate grid open MergeView.
 * There StepOne prepares both profiles, MERGE or MERGEANDDELETE merges them, and a successful
 * MERGE goes on to STEPTWO for cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This view handles listing, editing, exporting, duplicate finding and merging for donor
    /// profiles. Merging happens in the nested MergeView.
    /// </summary>
    public class DonorProfileView : CrudViewBaseSimple<DonorProfile, DonorProfile.Full, DonorProfile.App, Data.tw_DonorProfile, System.Guid>
    {
        #region Merge

        /// <summary>
        /// This is a two-step merge wizard. STEPONE loads both profiles, decides Simple or Complex
        /// mode and offers a member match. MERGE or MERGEANDDELETE performs the merge. STEPTWO
        /// shows the emptied profile and any leftover person record so they can be deleted.
        /// </summary>
        public class MergeView : ViewConfiguration
        {
            #region Fields
            /// <summary>
            /// Carries the class id that the mark-as-not-duplicate actions pass to
            /// NotDuplicate.App.Mark. It is one of STEPONEFORM's DataFields, so the value StepOne
            /// computes stays on the form until MarkNotDupFromForm reads it. The nested MarkNotDup
            /// action fills the same name from SystemClassID through its own ParameterMapping.
            /// </summary>
            [DataField]
            public int ParentSystemClassID { get; set; }

            /// <summary>
            /// This holds "None" or the DonorProfileJoinID of a member of the kept profile, as a
            /// string.
            /// </summary>
            [DataField]
            [NiceName("Which of the following people matches the donor of the profile on the left? If none of them match, select 'None'.<div style='font-size: 13px; display: inline-block; margin-top: 10px'><em><strong>Hint:</strong> <ul><li>Select a match if the same person is in both profiles (e.g., Jon is in the profile on the left and Jon <strong>IS ALSO</strong> in the profile on the right).</li><li>Select 'None' if the person on the left is missing from the profile on the right (e.g., Jon is in the profile on the left but <strong>IS NOT</strong> in the profile on the right)</il>.</ul></em></div>")]
            public string SimpleMemberChoice { get; set; }

            /// <summary>
            /// The first item is always "None", followed by the kept profile's members. StepOne
            /// fills it.
            /// </summary>
            [DataField]
            public List<PickListItem> KeepMembersSimpleChoices { get; set; }

            /// <summary>
            /// StepOne sets only "Simple" or "Complex". The help template and the radio group's
            /// visibility depend on this value.
            /// </summary>
            [DataField]
            public string MergeMode { get; set; }

            /// <summary>
            /// This is true only when both profiles have exactly one member.
            /// </summary>
            [DataField]
            public bool AllowSwap { get; set; }

            /// <summary>
            /// This is the profile merged away. It is shown in the left, red column of both forms.
            /// </summary>
            [DataField]
            [NiceName("<h4><span style=\"color:red;\">Merge this Profile into the other Profile</span></h4>")]
            public System.Guid DeleteDonorProfileID { get; set; }

            /// <summary>
            /// This is the person from the keep profile's first member, as StepOne describes.
            /// StepTwo sets it to Guid.Empty when that person still belongs to the kept profile.
            /// </summary>
            [DataField]
            public System.Guid FromDonorPersonID { get; set; }

            /// <summary>
            /// StepOne sets this to whether a delete id exists. StepOne throws when either id is
            /// missing, and its swap only trades two non-null ids. So every row StepOne returns has
            /// this and KeepProvided set to true.
            /// </summary>
            [DataField]
            public bool DeleteProvided { get; set; }

            /// <summary>
            /// Holds the delete profile's ActualGivingName as looked up by StepOne or StepTwo, or
            /// an empty string when that profile cannot be loaded. In Simple mode StepOne may trade
            /// it with KeepDonorProfileTitle so that each title stays beside its own id.
            /// </summary>
            [DataField]
            public string DeleteDonorProfileTitle { get; set; }

            /// <summary>
            /// This is the profile that survives the merge. It is shown in the right, green column.
            /// </summary>
            [DataField]
            [NiceName("<h4><span style=\"color:green;\">Merge the other Profile into this one and keep this Donor Profile</span></h4>")]
            public System.Guid KeepDonorProfileID { get; set; }

            /// <summary>
            /// Mirrors DeleteProvided for the keep side. It is listed in STEPONEFORM's DataFields
            /// so the row value reaches the form.
            /// </summary>
            [DataField]
            public bool KeepProvided { get; set; }

            /// <summary>
            /// Filled the same way as DeleteDonorProfileTitle but for the kept profile. It is an
            /// empty string when the lookup returns nothing.
            /// </summary>
            [DataField]
            public string KeepDonorProfileTitle { get; set; }

            [DataField]
            public List<FindGuid> Found { get; set; }

            /// <summary>
            /// The target name in the EditDonorProfile buttons' parameter maps. Each button copies
            /// either DeleteDonorProfileID or KeepDonorProfileID into this name, so one EDIT link
            /// serves both columns of both wizard forms.
            /// </summary>
            [DataField]
            public System.Guid DonorProfileID { get; set; }

            [DataField]
            [NiceName("DonorProfile")]
            [Sortable]
            public string DonorProfileTitle { get; set; }

            [DataField]
            public System.Guid OtherDonorProfileID { get; set; }

            [DataField]
            [NiceName("Other DonorProfile")]
            [Sortable]
            public string OtherDonorProfileTitle { get; set; }

            /// <summary>
            /// The setter discards posted values, so the class id always comes from DonorProfile.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                // A new DonorProfile instance is created on each read only to ask for its class
                // id, so the value never depends on posted data. Through the nested MarkNotDup's
                // ParameterMapping this value becomes ParentSystemClassID.
                get { return new DonorProfile().GetSystemClassId(); }
                set { }
            }
            #endregion

            #region State Configurations

            /// <summary>
            /// This reuses StepOne's method and layout for the duplicates grid. That grid's rows
            /// carry LeftDonorProfileID and RightDonorProfileID, and these are mapped onto the
            /// delete and keep ids. The StepOne getter builds a new configuration on every read, so
            /// changing the command, selection and mapping here does not affect StepOne itself.
            /// </summary>
            public StateConfiguration StepOneForDups
            {
                get
                {
                    var c = StepOne;
                    // STEPONEFORDUPS is the command that DonorProfileView.Merge opens. The
                    // duplicates grid therefore reaches StepOne's method through this copy, while
                    // the donor grid's MergeFromGrid link opens STEPONE.
                    c.Command = "STEPONEFORDUPS";
                    // A selected duplicates row is required, because that row supplies the Left
                    // and Right ids that the mapping below renames.
                    c.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    // Left becomes the profile merged away and right becomes the one kept.
                    // DoMergeBulk uses the opposite assignment for the same columns.
                    c.ParameterMapping = new ParameterMap
                        {
                            { "LeftDonorProfileID", "DeleteDonorProfileID" },
                            { "RightDonorProfileID", "KeepDonorProfileID" }
                        };
                    // The label is set only on this copy. StepOne itself defines no label.
                    c.Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge");
                    return c;

                }
            }

            /// <summary>
            /// Loads the two profiles named by the incoming parameters, resolves their names and
            /// the keep profile's first member, and rejects the request unless both ids are
            /// present. It then decides the merge mode and the member list from the member counts
            /// of each side. It returns a single row whose property names match STEPONEFORM's
            /// DataFields, and the form shows that row as its starting state.
            /// </summary>
            public StateConfiguration StepOne
            {
                get
                {
                    // STEPONE is built fresh on each read. StepOneForDups relies on that when it
                    // changes its copy.
                    return new StateConfiguration
                           {
                               Command = "STEPONE",
                               LayoutCommand = "STEPONEFORM",
                               OperatingOnTypes = new List<System.Type>
                                                  {
                                                      typeof (DonorProfile),
                                                      typeof (Person),
                                                      typeof (EmailAddress),
                                                      typeof (Address),
                                                      typeof (AddressJoin),
                                                      typeof (PhoneNumber),
                                                      typeof (PhoneNumberJoin)
                                                  },
                               Method = MethodConfiguration.LambdaMethod(p =>
                                                                         {
                                                                             // test if the call is coming from the donor profile grid view
                                                                             // and if it is take both profiles from the selected rows

                                                                             var fromGrid = p.GetValueOr<object[]>("MergeFromGrid", null);

                                                                             // The grid's MergeFromGrid link can pass two
                                                                             // selected rows. When it does, the first row becomes
                                                                             // the profile to keep and the second becomes the
                                                                             // profile to merge away. These values replace any
                                                                             // KeepDonorProfileID that the link's parameter
                                                                             // mapping set from a single row.
                                                                             if (fromGrid != null)
                                                                             {
                                                                                 // Each grid row is wrapped in a ParameterDictionary
                                                                                 // so its DonorProfileID can be read. If a row has no
                                                                                 // id, null is stored, and the two-profile check
                                                                                 // below then rejects the request.
                                                                                 var keep = new ParameterDictionary(fromGrid[0]);
                                                                                 // Only the first two entries of the grid array are
                                                                                 // read. If the grid passes rows A then B, A is
                                                                                 // stored as the profile to keep and B as the profile
                                                                                 // to merge away, and the Simple mode swap further
                                                                                 // down may still trade them.
                                                                                 p["KeepDonorProfileID"] = keep.GetValueOr<System.Nullable<System.Guid>>("DonorProfileID", null);

                                                                                 var @delete = new ParameterDictionary(fromGrid[1]);
                                                                                 p["DeleteDonorProfileID"] = @delete.GetValueOr<System.Nullable<System.Guid>>("DonorProfileID", null);
                                                                             }

                                                                             // sClassID ends up as the system class of the keep
                                                                             // profile when that profile loads, otherwise of the
                                                                             // delete profile, otherwise 0. It becomes
                                                                             // ParentSystemClassID, which MarkNotDupFromForm
                                                                             // passes on to NotDuplicate.App.Mark.
                                                                             var sClassID = 0;
                                                                             // This is read after the grid block, so when two
                                                                             // rows came from the grid these values take
                                                                             // precedence over anything the link's mapping set.
                                                                             var deleteId = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID", null);
                                                                             // Stays empty when the delete profile does not load.
                                                                             // StepOne returns it unchanged as
                                                                             // DeleteDonorProfileTitle.
                                                                             string deleteName = "";
                                                                             // FromDonorPersonID starts from the incoming
                                                                             // parameters. It is replaced only if the keep
                                                                             // profile's first member is a Person.
                                                                             System.Nullable<System.Guid> deleteDonorPersonID = p.GetValueOr<System.Nullable<System.Guid>>("FromDonorPersonID", null);
                                                                             // A missing delete id skips the lookup instead of
                                                                             // failing here. The combined check further down
                                                                             // raises the error once both ids have been read.
                                                                             if (deleteId != null)
                                                                             {
                                                                                 // GetFull loads the Full shape, so ActualGivingName,
                                                                                 // the override-aware name, is available for the form
                                                                                 // title.
                                                                                 var dp = DonorProfile.App.GetFull(deleteId.Value);
                                                                                 if (dp != null)
                                                                                 {
                                                                                     deleteName = dp.ActualGivingName;
                                                                                     // This value is provisional. When the keep profile
                                                                                     // also loads, its class id replaces it a few lines
                                                                                     // below.
                                                                                     sClassID = dp.GetSystemClassId();
                                                                                 }
                                                                             }

                                                                             // Read after the grid block for the same reason as
                                                                             // deleteId. In the single-row grid case this is the
                                                                             // only id that is set.
                                                                             var keepId = p.GetValueOr<System.Nullable<System.Guid>>("KeepDonorProfileID", null);
                                                                             string keepName = "";
                                                                             if (keepId != null)
                                                                             {
                                                                                 // This second GetFull is why sClassID comes from the
                                                                                 // keep side whenever both profiles load.
                                                                                 var dp = DonorProfile.App.GetFull(keepId.Value);
                                                                                 if (dp != null)
                                                                                 {
                                                                                     keepName = dp.ActualGivingName;
                                                                                     sClassID = dp.GetSystemClassId();
                                                                                 }

                                                                                 // The person is taken from the keep profile as it
                                                                                 // stands before the swap below. If that profile has
                                                                                 // one member, the swap makes it the delete side, so
                                                                                 // FromDonorPersonID becomes the only member of the
                                                                                 // profile being merged away. If the keep profile has
                                                                                 // several members, no swap happens and the person is
                                                                                 // the first member of the profile that is kept.
                                                                                 // Either way, the value is written back into the
                                                                                 // parameters so it reaches StepTwo.
                                                                                 var djs = DonorProfileJoin.App.GetByDonorProfileID(keepId.Value);
                                                                                 // djs is enumerated directly here, while the mode
                                                                                 // check below reads PagedData from a second
                                                                                 // GetByDonorProfileID call. The keep profile's
                                                                                 // members are therefore fetched twice in one StepOne
                                                                                 // run.
                                                                                 var dj = djs.FirstOrDefault();
                                                                                 // Only a first member whose parent is a Person is
                                                                                 // used, for example not a Company. Which join counts
                                                                                 // as first depends on the order GetByDonorProfileID
                                                                                 // returns. If the first join is not a Person,
                                                                                 // FromDonorPersonID keeps whatever value was passed
                                                                                 // in, which may be null.
                                                                                 if (dj != null && dj.ParentSystemClassID == new Person().GetSystemClassId())
                                                                                 {
                                                                                     // The class check above means ParentID here is a
                                                                                     // person id and not the id of some other parent
                                                                                     // type.
                                                                                     var deleteDonorPID = dj.ParentID;
                                                                                     p["FromDonorPersonID"] = deleteDonorPID;
                                                                                     deleteDonorPersonID = deleteDonorPID;
                                                                                 }

                                                                             }

                                                                             // Both ids are needed before any merge mode can be
                                                                             // worked out. A single selected grid row fills only
                                                                             // KeepDonorProfileID through the MergeFromGrid
                                                                             // mapping, so it ends here with a request to pick a
                                                                             // second row. This check runs after both lookups, so
                                                                             // a missing delete id is still reported here and not
                                                                             // as a lookup failure.
                                                                             if (deleteId == null || keepId == null)
                                                                                 throw new System.Exception(
                                                                                     "Please select two Donor Profiles to merge from the grid.  Only one was selected, please select an additional Donor Profile.");

                                                                             // These defaults hold for Complex mode. Simple mode
                                                                             // below can change MergeMode, the choice and the
                                                                             // list.
                                                                             var mergeMode = "Complex";
                                                                             // s becomes SimpleMemberChoice. It stays "None" in
                                                                             // Complex mode, and also in Simple mode when no
                                                                             // member of the kept profile has exactly the same
                                                                             // title as the member being merged away.
                                                                             var s = "None";
                                                                             // Becomes AllowSwap in the returned row. Only the
                                                                             // case where both sides have one member sets it.
                                                                             bool simple = false;
                                                                             // The "None" entry is added before any members. So
                                                                             // even in Complex mode the list handed to the radio
                                                                             // group has at least one entry.
                                                                             var items = new List<PickListItem> { new PickListItem("None", "None") };
                                                                             // Both ids are non-null by this point, because the
                                                                             // throw above ends the call otherwise, so this block
                                                                             // always runs.
                                                                             if (keepId != null && deleteId != null)
                                                                             {
                                                                                 // joAs holds the keep profile's members and joBs the
                                                                                 // delete profile's members. The counts of these two
                                                                                 // lists alone decide the merge mode, the swap and
                                                                                 // the pick list.
                                                                                 var joAs = DonorProfileJoin.App.GetByDonorProfileID(keepId.Value).PagedData;
                                                                                 var joBs = DonorProfileJoin.App.GetByDonorProfileID(deleteId.Value).PagedData;


                                                                                 // AllowSwap is true only when both profiles have
                                                                                 // exactly one member. For example, 1 and 1 give
                                                                                 // true, while 1 and 3 give false even though that
                                                                                 // case is also Simple.
                                                                                 if (joAs.Count == 1 && joBs.Count == 1)
                                                                                 {
                                                                                     // Trace with 1 and 1 members: simple becomes true
                                                                                     // here, the next test also passes, the mode is
                                                                                     // Simple, and the swap below runs because joAs has
                                                                                     // one entry.
                                                                                     simple = true;
                                                                                 }

                                                                                 // Simple mode needs exactly one member on at least
                                                                                 // one side. A side with zero members does not count.
                                                                                 // Examples: 1 and 4 members give Simple, 1 and 1
                                                                                 // give Simple, 0 and 3 give Complex, 2 and 5 give
                                                                                 // Complex. Only Simple mode fills the member pick
                                                                                 // list and tries to preselect a match. In Complex
                                                                                 // mode the choice stays "None" and the list holds
                                                                                 // only "None".
                                                                                 if (joAs.Count == 1 || joBs.Count == 1)
                                                                                 {
                                                                                     // Trace with 3 kept members and 1 member to merge
                                                                                     // away: this line sets Simple, the swap is skipped
                                                                                     // because joAs has 3 entries, and the list gets
                                                                                     // "None" plus those 3 members.
                                                                                     mergeMode = "Simple";
                                                                                     // This swap makes sure the profile with exactly one
                                                                                     // member is always the one merged away, and the
                                                                                     // profile with several members is the one kept. If
                                                                                     // the keep side has one member, the keep and delete
                                                                                     // sides trade their id, their name and their join
                                                                                     // list. For example, keep with 1 member and delete
                                                                                     // with 3 becomes keep with 3 and delete with 1. When
                                                                                     // both sides have one member the swap still runs, so
                                                                                     // the profile that was passed as the delete side
                                                                                     // ends up kept. Only these three pairs trade places.
                                                                                     // sClassID and FromDonorPersonID stay as they were
                                                                                     // set above.
                                                                                     if (joAs.Count == 1)
                                                                                     {
                                                                                         // Three temporaries hold the keep side so that its
                                                                                         // id, name and member list move together. Swapping
                                                                                         // only the ids would leave the titles and member
                                                                                         // lists beside the wrong profiles.
                                                                                         var swap = keepId;
                                                                                         var swap2 = keepName;
                                                                                         var swap3 = joAs;
                                                                                         keepId = deleteId;
                                                                                         keepName = deleteName;
                                                                                         joAs = joBs;
                                                                                         deleteId = swap;
                                                                                         deleteName = swap2;
                                                                                         joBs = swap3;
                                                                                     }

                                                                                     // "None" always comes first. Then comes one entry
                                                                                     // per member of the kept profile, with the member's
                                                                                     // title as the text and the DonorProfileJoinID as
                                                                                     // the value. Because of the swap above, these are
                                                                                     // always the members of the multi-member side.
                                                                                     items.AddRange(joAs.Select(x => new PickListItem(x.ParentTitle, x.DonorProfileJoinID.ToString())));

                                                                                     // The match is looked for using the title of the
                                                                                     // first member of the profile being merged away. In
                                                                                     // Simple mode after the swap, that side has exactly
                                                                                     // one member.
                                                                                     var find = joBs.Count == 0 ? null : joBs.FirstOrDefault().ParentTitle;

                                                                                     // The match needs exact, case-sensitive equality of
                                                                                     // ParentTitle. For example, "Jon Smith" and "Jon
                                                                                     // Smith" do not match, and the choice then stays
                                                                                     // "None". When several members share the title, the
                                                                                     // first one is preselected.
                                                                                     var match = joAs.Count > 0 ? joAs.Where(x => x.ParentTitle == find).FirstOrDefault() : null;

                                                                                     // SimpleMemberChoice holds either the literal "None"
                                                                                     // or a DonorProfileJoinID as a string. MERGE and
                                                                                     // MERGEANDDELETE pass this string to
                                                                                     // DonorProfile.App.Merge unchanged.
                                                                                     if (match != null) s = match.DonorProfileJoinID.ToString();
                                                                                 }
                                                                             }

                                                                             // The returned row feeds STEPONEFORM. Every property
                                                                             // here has a matching entry in that form's
                                                                             // DataFields list. The delete and keep ids and
                                                                             // titles reflect the swap above.
                                                                             return new List<object>
                                                                                    {
                                                                                        new
                                                                                        {
                                                                                            DeleteDonorProfileID = deleteId,
                                                                                            KeepDonorProfileID =
                                                                                                keepId,
                                                                                            DeleteDonorProfileTitle
                                                                                                = deleteName,
                                                                                            KeepDonorProfileTitle = keepName,

                                                                                            KeepProvided = keepId != null,
                                                                                            DeleteProvided = deleteId != null,

                                                                                            MergeMode = mergeMode,
                                                                                            KeepMembersSimpleChoices =
                                                                                                items,
                                                                                            SimpleMemberChoice = s,
                                                                                            ParentSystemClassID = sClassID,
                                                                                            AllowSwap = simple,
                                                                                            FromDonorPersonID = deleteDonorPersonID
                                                                                        }
                                                                                    };
                                                                         })
                           };
                }
            }

            /// <summary>
            /// Runs after a successful MERGE, through that action's OnSuccessChangeToCommand. It
            /// reloads both profile names from the store instead of reusing the titles from
            /// STEPONEFORM. It also decides whether the person named by FromDonorPersonID is a
            /// leftover record to offer for deletion. Its single row feeds STEPTWOFORM.
            /// </summary>
            public StateConfiguration StepTwo
            {
                get
                {
                    return new
                        StateConfiguration
                           {
                               Command = "STEPTWO",
                               LayoutCommand = "STEPTWOFORM",
                               Label = LabelConfiguration.TextOnly("Finished Merging..."),
                               Method = MethodConfiguration.LambdaMethod(p =>
                               {
                                   // This is carried over from StepOne through the form's
                                   // FromDonorPersonID field.
                                   var fromDonorPersonID = p.GetValueOr<System.Nullable<System.Guid>>("FromDonorPersonID", null);
                                   // This starts true and only a matching member of the kept
                                   // profile clears it. If there is no FromDonorPersonID or no
                                   // kept profile, the person id passes through unchanged.
                                   bool emptyShell = true;

                                   // The profile merged away may already be gone. In that case its
                                   // title stays empty and only the ids are returned.
                                   var deleteDonorProfileID = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID", null);
                                   // The empty default keeps DeleteDonorProfileTitle a string even
                                   // when the emptied profile no longer loads.
                                   var deleteDonorProfileName = "";
                                   if (deleteDonorProfileID != null)
                                   {
                                       var dp = DonorProfile.App.GetFull(deleteDonorProfileID.Value);
                                       if (dp != null)
                                       {
                                           deleteDonorProfileName = dp.ActualGivingName;
                                       }
                                   }

                                   // The keep id drives both the title lookup and the membership
                                   // scan below. Without it the scan is skipped and emptyShell
                                   // stays true.
                                   var keepDonorProfileID = p.GetValueOr<System.Nullable<System.Guid>>("KeepDonorProfileID", null);
                                   var keepDonorProfileName = "";
                                   if (keepDonorProfileID != null)
                                   {
                                       var dp = DonorProfile.App.GetFull(keepDonorProfileID.Value);
                                       if (dp != null)
                                       {
                                           keepDonorProfileName = dp.ActualGivingName;
                                       }

                                       // These are the joins of the kept profile after the merge.
                                       // StepTwo runs only after Merge succeeds.
                                       var djs = DonorProfileJoin.App.GetByDonorProfileID(keepDonorProfileID.Value);

                                       // Every join is checked, not only the first, so the person
                                       // is found wherever it sits in the kept profile's member
                                       // list. Example: if the merged-away member had no match and
                                       // was moved, one join here has ParentID equal to
                                       // FromDonorPersonID and emptyShell turns false. If no join
                                       // points at that id, emptyShell stays true and the shell
                                       // section stays visible.
                                       foreach (var p2 in djs)
                                       {
                                           var id = p2.ParentID;

                                           // The person counts as still in use when any join of
                                           // the kept profile points at FromDonorPersonID. That
                                           // means the person was moved into the kept profile and
                                           // not merged into another person record. The check
                                           // compares ParentID only and does not look at the
                                           // parent's system class.
                                           if (fromDonorPersonID != null && id == fromDonorPersonID) emptyShell = false;

                                       }
                                   }

                                   // When the person still belongs to the kept profile, it is not
                                   // a leftover shell, so the id is set to Guid.Empty. StepTwoForm
                                   // hides the "Old Duplicate Person Record Shell" heading, its
                                   // subview and the DeletePersonNoClose button whenever
                                   // FromDonorPersonID equals Guid.Empty. Setting the id to null
                                   // would not match that comparison.
                                   if (emptyShell == false)
                                   {
                                       fromDonorPersonID = System.Guid.Empty;
                                   }


                                   // The ids are echoed back so STEPTWOFORM's subviews and delete
                                   // buttons can find both records.
                                   return new List<object>
                                          {
                                              new
                                              {
                                                  // FromDonorPersonID in this row takes one of three
                                                  // values: the incoming id, Guid.Empty when the
                                                  // person is still a member of the kept profile, or
                                                  // null when no id arrived.
                                                  DeleteDonorProfileID = deleteDonorProfileID,
                                                  KeepDonorProfileID =
                                                      keepDonorProfileID,
                                                  DeleteDonorProfileTitle = deleteDonorProfileName,
                                                  KeepDonorProfileTitle =
                                                      keepDonorProfileName,
                                                  FromDonorPersonID = fromDonorPersonID

                                              }
                                          };
                               })
                           };
                }
            }

            /// <summary>
            /// Swap exchanges the two sides of the merge screen. StepOne computes AllowSwap, which
            /// is true only when each profile has one member.
            /// </summary>
            public ActionConfiguration Swap
            {
                get
                {
                    return new ActionConfiguration
                           {
                               Command = "SWAP",
                               Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                               Label = LabelConfiguration.TextAndIcon("Swap Profiles", "tw-icon-transfer"),
                               ApplyParametersOnReturn = new List<string>
                                                         {
                                                             "DeleteDonorProfileID",
                                                             "KeepDonorProfileID",
                                                             "DeleteDonorProfileTitle",
                                                             "KeepDonorProfileTitle"
                                                         },
                               Method = MethodConfiguration.LambdaMethod(p =>
                                                                         {
                                                                             // Swapping reads the delete id into the keep slot
                                                                             // and the keep id into the delete slot. Missing ids
                                                                             // are written as the literal string "null". The
                                                                             // returned keys are applied back to the form through
                                                                             // ApplyParametersOnReturn. MergeMode, the member
                                                                             // list and the choice are not recalculated by this
                                                                             // action.
                                                                             var parms = new ParameterDictionary();
                                                                             // The local is named for its new role. The value
                                                                             // read from the delete slot becomes the keep value
                                                                             // in the returned dictionary.
                                                                             var keepDonorProfileId =
                                                                                 p.GetValueOr<System.Nullable<System.Guid>>(
                                                                                     "DeleteDonorProfileID",
                                                                                     null);
                                                                             parms["KeepDonorProfileID"] =
                                                                                 (!keepDonorProfileId.HasValue ? "null" : keepDonorProfileId.Value.ToString());

                                                                             if (keepDonorProfileId.HasValue)
                                                                             {
                                                                                 var dp =
                                                                                     DonorProfile.App.GetFull(
                                                                                         keepDonorProfileId.Value);
                                                                                 parms["KeepDonorProfileTItle"] = dp.ActualGivingName;
                                                                             }

                                                                             var deleteDonorProfileId =
                                                                                 p.GetValueOr<System.Nullable<System.Guid>>(
                                                                                     "KeepDonorProfileID",
                                                                                     null);
                                                                             parms["DeleteDonorProfileID"] =
                                                                                 (!deleteDonorProfileId.HasValue ? "null" : deleteDonorProfileId.Value.ToString());
                                                                             if (deleteDonorProfileId.HasValue)
                                                                             {
                                                                                 var dp =
                                                                                     DonorProfile.App.GetFull(
                                                                                         deleteDonorProfileId.Value);
                                                                                 parms["DeleteDonorProfileTItle"] = dp.ActualGivingName;
                                                                             }

                                                                             

                                                                             return parms;

                                                                         })
                           };
                }
            }

            /// <summary>
            /// MERGE backs the "Merge and Review" button. CausesDataChange marks the action as one
            /// that changes stored data, and OnSuccessChangeToCommand moves the window to STEPTWO
            /// once the merge result comes back successful.
            /// </summary>
            public ActionConfiguration Merge
            {
                get
                {
                    return new ActionConfiguration
                           {
                               Command = "MERGE",
                               OperatingOnTypes = new List<System.Type> { typeof(DonorProfile) },
                               Mask = "Merging....",
                               Label = LabelConfiguration.TextAndIcon("Merge and Review", "tw-icon-merge"),
                               Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                               CausesDataChange = true,
                               OnSuccessChangeToCommand = "STEPTWO",
                               Method = MethodConfiguration.LambdaMethod(p =>
                                                                         {
                                                                             // The screen must always supply both sides. There is
                                                                             // no default for either, and a missing one stops the
                                                                             // merge before DonorProfile.App.Merge is called.
                                                                             var deleteFrom = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID", null);
                                                                             // Both ids come from STEPONEFORM's fields, so they
                                                                             // reflect any trade StepOne made before the form was
                                                                             // shown.
                                                                             var keepFrom = p.GetValueOr<System.Nullable<System.Guid>>("KeepDonorProfileID", null);
                                                                             // The delete id is checked first, so when both ids
                                                                             // are missing the user sees the delete message.
                                                                             if (deleteFrom == null) throw new System.Exception("Please provide the profile to delete's DonorProfileID!");
                                                                             if (keepFrom == null) throw new System.Exception("Please indicate the profile to Keep!");

                                                                             // This is "None" or a DonorProfileJoinID string from
                                                                             // the Simple mode radio group. In Complex mode it
                                                                             // stays "None".
                                                                             var mergeToUse = p.GetValueOr<string>("SimpleMemberChoice");

                                                                             // This differs from MergeAndDelete only in the third
                                                                             // argument, which is false here, and in going on to
                                                                             // STEPTWO. There the user reviews the emptied
                                                                             // profile and any leftover person record and decides
                                                                             // what to delete.
                                                                             return
                                                                                 DonorProfile.App.Merge(deleteFrom.Value, keepFrom.Value, false,
                                                                                     true, mergeToUse, false);

                                                                         })
                           };
                }
            }

            /// <summary>
            /// Merge and Delete closes the window when done. Merge and Review instead moves to
            /// STEPTWO.
            /// </summary>
            public ActionConfiguration MergeAndDelete
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "MERGEANDDELETE",
                        OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
                        Mask = "Merging....",
                        Label = LabelConfiguration.TextAndIcon("Merge and Delete", "tw-icon-merge"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        CausesDataChange = true,
                        
                        Close = true,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Same validation as Merge: both ids are required, neither has a
                            // default, and the delete id is checked before the keep id.
                            var deleteFrom = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID", null);
                            var keepFrom = p.GetValueOr<System.Nullable<System.Guid>>("KeepDonorProfileID", null);
                            if (deleteFrom == null) throw new System.Exception("Please provide the profile to delete's DonorProfileID!");
                            if (keepFrom == null) throw new System.Exception("Please indicate the profile to Keep!");

                            // The radio group's value is passed through unchanged, exactly as in
                            // Merge.
                            var mergeToUse = p.GetValueOr<string>("SimpleMemberChoice");

                            // The third argument is true here, where Merge passes false. Close is
                            // set and there is no STEPTWO step, so this action ends the wizard
                            // with no review screen.
                            return
                                DonorProfile.App.Merge(deleteFrom.Value, keepFrom.Value, true,
                                    true, mergeToUse, false);

                        })
                    };
                }
            }

            /// <summary>
            /// The property name Close is what the toolbar entry and the button named "Close" refer
            /// to on both wizard forms.
            /// </summary>
            public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

            /// <summary>
            /// This reuses the view's own delete method. The profile to remove is handed over as
            /// PrimaryKeyID. A new DonorProfileView is created only to reach
            /// DeleteMethodConfiguration.
            /// </summary>
            public ActionConfiguration Delete
            {
                get
                {
                    return new ActionConfiguration
                           {
                               Command = "DELETE",
                               ResetDirty = true,
                               CausesDataChange = true,
                               OperatingOnTypes = new List<System.Type> { typeof(DonorProfile) },
                               Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                               Close = true,
                               Method = new DonorProfileView().DeleteMethodConfiguration,
                               ParameterMapping = new ParameterMap { { "DeleteDonorProfileID", "PrimaryKeyID" } }
                           };
                }

            }

            /// <summary>
            /// Close is false so the review form stays open, and the profile shell can be deleted
            /// with the other button.
            /// </summary>
            public ActionConfiguration DeletePersonNoClose
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "DELETEPERSONNOCLOSE",
                        ResetDirty = true,
                        CausesDataChange = true,
                        OperatingOnTypes = new List<System.Type> { typeof(Person) },
                        Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                        Close = false,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Starts as a success, so the early returns below can carry an
                            // informational message without an error level.
                            var result = ValidationResultCollection.Success;

                            // FromDonorPersonID is Guid.Empty when StepTwo decided the person is
                            // still in use. StepTwoForm hides this button in that case, and
                            // ParameterMapping passes the id as PrimaryKeyID.
                            var personID = p.GetValueOr<System.Nullable<System.Guid>>("FromDonorPersonID", null);

                            // A missing or already deleted person is reported as a success
                            // message, not an error. This lets the button be pressed again after a
                            // delete without failing.
                            if (personID == null)
                                
                            {
                                result.Message = "That Person has already been deleted";
                                return result;
                            }

                            // A second press of the button reaches this lookup again. GetFull
                            // returning null is what turns that press into the already-deleted
                            // message.
                            var person = Person.App.GetFull(personID.Value);

                            if (person == null)
                            {
                                result.Message = "That Person has already been deleted";
                                return result;
                            }
                            else
                            {
                                // The name is read before the delete so the message can still use
                                // it.
                                var name = person.Name;
                                // Delete's outcome is added to the result. The message is changed
                                // only on success, so failure messages from Delete are kept.
                                var confirmed = p.GetValueOr<System.Nullable<bool>>("Confirmed");
                                // GetValueOrDefault turns a missing Confirmed value into false
                                // before it reaches Person.App.Delete.
                                result += Person.App.Delete(person, confirmed.GetValueOrDefault());
                                // Example: deleting a person whose Name is N gives "Person Deleted
                                // N" on success. A failed delete keeps the messages that Delete
                                // added.
                                if (result.WasSuccessful) result.Message =
                                    "Person Deleted " + name;
                            }

                            return result;

                        }),
                        ParameterMapping = new ParameterMap { { "FromDonorPersonID", "PrimaryKeyID" } }
                    };
                }
            }

            /// <summary>
            /// Close is false so the person shell button on the same form is still reachable after
            /// this delete.
            /// </summary>
            public ActionConfiguration DeleteProfileNoClose
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "DELETEPROFILENOCLOSE",
                        ResetDirty = true,
                        CausesDataChange = true,
                        OperatingOnTypes = new List<System.Type> { typeof(DonorProfile) },
                        Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                        Close = false,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Follows the same pattern as DeletePersonNoClose, applied to the
                            // emptied donor profile instead of the person record.
                            var result = ValidationResultCollection.Success;

                            // This is the profile on the left of the review screen, the one that
                            // was merged away.
                            var donorProfileId = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID", null);

                            // A repeated press or a missing id gives a success message, not an
                            // error.
                            if (donorProfileId == null)

                            {
                                result.Message = "That Donor Profile has already been deleted";
                                return result;
                            }

                            // A second press after a successful delete finds nothing here and ends
                            // in the already-deleted message.
                            var dp = DonorProfile.App.GetFull(donorProfileId.Value);

                            if (dp == null)
                            {
                                result.Message = "That Donor Profile has already been deleted";
                                return result;
                            }
                            else
                            {
                                // The name is read before the delete so the success message can
                                // use it.
                                var name = dp.ActualGivingName;
                                // A missing Confirmed value becomes false through
                                // GetValueOrDefault, as in the person delete.
                                var confirmed = p.GetValueOr<System.Nullable<bool>>("Confirmed");
                                // DonorProfile.App.Delete's result is added to the success result,
                                // so its warnings or errors reach the form.
                                result += DonorProfile.App.Delete(dp, confirmed.GetValueOrDefault());
                                // Example: a profile whose ActualGivingName is G gives "Donor
                                // Profile Deleted G".
                                if (result.WasSuccessful) result.Message =
                                    "Donor Profile Deleted " + name;
                            }

                            return result;

                        }),
                        ParameterMapping = new ParameterMap { { "DeleteDonorProfileID", "PrimaryKeyID" } }
                    };
                }
            }

            /// <summary>
            /// MarkNotDup exists both here and on DonorProfileView with the same command. This
            /// version reads ParentID and OtherID, while the grid version reads LeftDonorProfileID
            /// and RightDonorProfileID.
            /// </summary>
            public ActionConfiguration MarkNotDup
            {
                get
                {
                    return new ActionConfiguration
                           {
                               Command = "MARKNOTDUP",
                               OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
                               Label = LabelConfiguration.TextAndIcon("Mark as Not Dup", "tw-icon-remove"),
                               Selection = SelectionConfiguration.RequiredAndEnableOn(),
                               Mask = "Marking as not dup....",
                               CausesDataChange = true,
                               ParameterMapping = new ParameterMap() { { "SystemClassID", "ParentSystemClassID" } },
                               Method = MethodConfiguration.LambdaMethod(p =>
                                                                         {
                                                                             // This result is returned untouched when Confirmed
                                                                             // is false, so a declined prompt ends quietly.
                                                                             var result = ValidationResultCollection.Success;
                                                                             // This is a two-pass confirmation. The first call
                                                                             // has no Confirmed value and returns a Prompt
                                                                             // result. The repeated call carries Confirmed. A
                                                                             // Confirmed value of false falls through and returns
                                                                             // success without marking anything.
                                                                             var confirmed = p.GetValueOr<System.Nullable<bool>>("Confirmed");

                                                                             if (confirmed == null)
                                                                             {
                                                                                 // The Prompt level asks the client to confirm and
                                                                                 // call again with Confirmed set. The wording is
                                                                                 // plural, while the grid version speaks of a single
                                                                                 // profile.
                                                                                 result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Prompt, Message = "Are you sure you want to mark the Donor Profiles as Not a Duplicate?" };
                                                                             }
                                                                             else if (confirmed == true)
                                                                             {
                                                                                 // ParentID is required. OtherID may be null and is
                                                                                 // passed to NotDuplicate.App.Mark as is.
                                                                                 var parentID = p.GetValueOr<System.Nullable<System.Guid>>("ParentID");

                                                                                 // ParentSystemClassID comes from SystemClassID
                                                                                 // through this action's ParameterMapping.
                                                                                 var sysClassId = p.GetValueOr<System.Nullable<int>>("ParentSystemClassID");

                                                                                 // OtherID is optional here. The grid version throws
                                                                                 // when its right-hand id is missing.
                                                                                 var otherID = p.GetValueOr<System.Nullable<System.Guid>>("OtherID");

                                                                                 if (parentID == null) throw new System.Exception("Please provide a ParentID!");
                                                                                 // ParentSystemClassID reaches this method only
                                                                                 // through the SystemClassID mapping. A value of 0
                                                                                 // passes this check, because only null is rejected.
                                                                                 if (sysClassId == null) throw new System.Exception("Please provide a Parent System Class ID!");

                                                                                 // Mark receives the parent profile, its class id and
                                                                                 // the other profile. The first two have been checked
                                                                                 // above.
                                                                                 return
                                                                                     NotDuplicate.App.Mark(parentID.Value,
                                                                                         sysClassId.Value, otherID);
                                                                             }

                                                                             return result;


                                                                         })
                           };
                }

            }

            /// <summary>
            /// This has the same confirmation flow as MarkNotDup. Close is set so the merge window
            /// shuts after marking.
            /// </summary>
            public ActionConfiguration MarkNotDupFromForm
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "MARKNOTDUPFROMFORM",
                        OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
                        Label = LabelConfiguration.TextAndIcon("Mark as Not Dup", "tw-icon-remove"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Mask = "Marking as not dup....",
                        CausesDataChange = true,
                        Close = true,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            var result = ValidationResultCollection.Success;
                            var confirmed = p.GetValueOr<System.Nullable<bool>>("Confirmed");

                            if (confirmed == null)
                            {
                                // Same Prompt text as the nested MarkNotDup. The answer arrives on
                                // the repeated call as Confirmed.
                                result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Prompt, Message = "Are you sure you want to mark the Donor Profiles as Not a Duplicate?" };
                            }
                            else if (confirmed == true)
                            {
                                // On the merge form, the profile on the left (the delete side) is
                                // marked as the parent and the kept profile is marked as the other
                                // one.
                                var parentID = p.GetValueOr<System.Nullable<System.Guid>>("DeleteDonorProfileID");

                                // This value is filled by StepOne from the loaded profiles. It is
                                // 0 when neither profile loaded, and only null is rejected below.
                                var sysClassId = p.GetValueOr<System.Nullable<int>>("ParentSystemClassID");

                                // The kept profile is passed as the other id without its own null
                                // check. Only the parent id and the class id are checked below.
                                var otherID = p.GetValueOr<System.Nullable<System.Guid>>("KeepDonorProfileID");

                                if (parentID == null) throw new System.Exception("Please provide a ParentID!");
                                if (sysClassId == null) throw new System.Exception("Please provide a Parent System Class ID!");

                                return
                                    NotDuplicate.App.Mark(parentID.Value,
                                        sysClassId.Value, otherID);
                            }

                            // Reached on the first call, carrying the Prompt, or on a repeated
                            // call with Confirmed false, as a plain success.
                            return result;


                        })
                    };
                }

            }

            /// <summary>
            /// This opens the normal edit screen for whichever profile id the form button maps into
            /// DonorProfileID.
            /// </summary>
            public ViewLinkConfiguration EditDonorProfile
            {
                // Launches DonorProfileView in its EDIT state in a separate window. Each wizard
                // form places one of these buttons per column and maps that column's id to
                // DonorProfileID.
                get
                {
                    return new ViewLinkConfiguration
                           {
                               ViewName = typeof(DonorProfileView),
                               Command = "EDIT",
                               Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                               Label = LabelConfiguration.Html("<span class=\"btn btn-primary\">Edit Donor Profile</span>"),
                               Launch = LaunchConfiguration.Window
                           };
                }
            }
            #endregion

            #region Layouts

            /// <summary>
            /// The columns are delete profile on the left and keep profile on the right. The radio
            /// group under the right column lists the kept members and appears only when MergeMode
            /// equals "Simple".
            /// </summary>
            public LayoutConfiguration StepOneForm
            {
                // The toolbar order is Close, Merge and Delete, Merge and Review, then Mark as Not
                // Dup. The help template picks its text with equal blocks on MergeMode. Each
                // column's quick view and member subview is data-aware and shows only when its id
                // is not blank. The radio group reads each entry's Text and Value from the
                // PickListItem objects in KeepMembersSimpleChoices and writes the choice into
                // SimpleMemberChoice.
                get
                {
                    // IgnoreDirty lets the wizard close without a save prompt. Merging happens
                    // only through the actions.
                    return new FormConfiguration
                           {
                               LayoutCommand = "STEPONEFORM",
                               DataFields = new List<string>
                                            {
                                                "DeleteDonorProfileID",
                                                "DeleteDonorProfileTitle",
                                                "KeepDonorProfileID",
                                                "KeepDonorProfileTitle",
                                                "KeepProvided",
                                                "DeleteProvided",
                                                "MergeMode",
                                                "KeepMembersSimpleChoices",
                                                "SimpleMemberChoice",
                                                "ParentSystemClassID",
                                                "AllowSwap",
                                                "FromDonorPersonID"
                                            },
                               IgnoreDirty = true,
                               ListenForDataChanges = true,
                               Label = LabelConfiguration.TextOnly("Merge Donor Profiles"),
                               TopToolbar = new List<ToolbarItemConfiguration>
                                            {
                                                ToolbarItemConfiguration.Action("Close"),
                                                ToolbarItemConfiguration.Action("MergeAndDelete"), 
                                                ToolbarItemConfiguration.Action("Merge"),
                                                ToolbarItemConfiguration.Action("MarkNotDupFromForm")
                                            },
                               Items = new List<LayoutFieldConfiguration>
                                       {
                                           FieldConfiguration.TemplateField(@"{{#equal MergeMode 'Easy'}}
                                                                <h4><strong>Type of Merge: Easy Merge</strong></h4>
                                                                <p><em>Description: Both profiles contain only a single member in each profile.</em></p>
                                                                <ul><li>How does JalmeVo merge them?<br />If both members have the same name, then the profile is merged and the person records of the members are merged, too. If the members in each profile have unique names, then both members are moved into a single merged profile (both person records are preserved) instead.</li></ul>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Delete</span> button will merge the donor profiles and both person records into one donor profile and one person record respectively; then, it will automatically delete the empty donor profile.</p>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Review</span> button will do the same as above BUT will allow you to choose whether to keep or delete the empty donor profile.</p>
                                                                {{/equal}}
                                                                {{#equal MergeMode 'Complex'}}
                                                                <h4><strong>Type of Merge: Complex merge</strong></h4>
                                                                <p><em>Description: Both profiles contain multiple members in each profile.</em></p>
                                                                <ul><li>How does JalmeVo merge them? All members are moved into a single merged profile. If any members in the new merged profile are duplicated, you must manually go merge them from the people table.</li></ul>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Delete</span> button will merge the donor profiles and delete the empty profile record. No person records are merged in complex merges.</p>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Review</span> button will do the same as above BUT will allow you to choose whether to keep or delete the empty donor profile.</p>{{/equal}}
                                                                {{#equal MergeMode 'Simple'}}
                                                                <h4><strong>Type of Merge: Simple Merge</strong></h4>
                                                                <p><em>Description: One (or both) of the profiles contains only a single member.</em></p>
                                                                <ul><li>How does JalmeVo merge them?<br />The tool below may be used to merge two things: (A) Person Records and (B) Donor Profiles. If you select a donor from the profile on the right that matches the donor from the profile on the left then both (A) and (B) will occur: the 'match' will be merged into a single <strong>Person Record</strong> (A) and that person record will be added to the merged <strong>Donor Profile</strong> (B) (i.e., two things are merged, person record and donor profile). If there is no match or you select 'None' then no person records will be merged, instead the donor on the left will simply be added to the donor profile on the right (B).</li></ul>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Delete</span> button will perform the merge described above and once completed will delete the empty donor profile.</p>
                                                                <p>The <span class=""purple "" style=""font-weight: bold"">Merge and Review</span> button will also perform the merge as described above BUT will allow you to choose whether to keep or delete the empty donor profile.</p>{{/equal}}"),
                                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                                                                    {
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(7),new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                FieldConfiguration.TemplateField("<h4><span style=\"color:red;\">Merge this Profile into the other Profile</span></h4>"),
                                                                                                                FieldConfiguration.Button("EditDonorProfile")
                                                                                                                .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}})
                                                                                                            }),
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(5),new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                FieldConfiguration.TemplateField("<h4><span style=\"color:green;\">Merge the other Profile into this one and keep this Donor Profile</span></h4>"),
                                                                                                                FieldConfiguration.Button("EditDonorProfile")
                                                                                                                    .WithMap(new ParameterMap{{"KeepDonorProfileID","DonorProfileID"}})
                                                                                                            })
                                                                    }),
                                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                                                    {
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(5), new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileView), "QUICKVIEWPROFILE")
                                                                                                                    .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}})
                                                                                                                    .WithDataAwareness(new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.DataIsNotBlank, PropertyName = "DeleteDonorProfileID"}),
                                                                                                                FieldConfiguration.TemplateField("<h3 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'>Donors in this Profile</h3>"),
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileJoinView),
                                                                                                                "QUICKVIEW"
                                                                                                                , "QUICKVIEWEMBEDFORM")
                                                                                                                .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}})
                                                                                                                .WithDataAwareness(new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.DataIsNotBlank, PropertyName = "DeleteDonorProfileID"})
                                                                                                                .WithCssClass("tw-donor-in-delete-profile")
                                                                                                            }),
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(5), new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileView), "QUICKVIEWPROFILE")
                                                                                                                    .WithMap(new ParameterMap{{"KeepDonorProfileID","DonorProfileID"}})
                                                                                                                    .WithDataAwareness(new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.DataIsNotBlank, PropertyName = "KeepDonorProfileID"}),
                                                                                                                FieldConfiguration.TemplateField("<h3 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'>Donors in this Profile</h3>"),

                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileJoinView),
                                                                                                                        "QUICKVIEW",
                                                                                                                        "QUICKVIEWEMBEDFORM")
                                                                                                                    .WithMap(
                                                                                                                        new ParameterMap { { "KeepDonorProfileID", "DonorProfileID" } })
                                                                                                                    .WithDataAwareness(new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.DataIsNotBlank, PropertyName = "KeepDonorProfileID"})
                                                                                                                    .WithCssClass("tw-donor-in-delete-profile"),

                                                                                                                new RadioGroupConfiguration
                                                                                                                {
                                                                                                                    PropertyName = "SimpleMemberChoice",
                                                                                                                    GetItemsFromPropertyName =
                                                                                                                        "KeepMembersSimpleChoices",
                                                                                                                    GetItemsTextPropertyName = "Text",
                                                                                                                    GetItemsValuePropertyName = "Value",
                                                                                                                    CssClass = "well tw-donor-profile-merge-right-box",
                                                                                                                    Vertical = true,
                                                                                                                    DataAwareness = new DataAwareChangeConfiguration{PropertyName = "MergeMode",Value = "Simple",Type = DataAwareChangeTypeEnum.DataEqualsValue}
                                                                                                                }
                                                                                                            })
                                                                    })
                                       }
                           };
                }
            }

            /// <summary>
            /// The left column is the emptied profile and, when FromDonorPersonID is not
            /// Guid.Empty, the leftover person record. The right column is the merged profile.
            /// </summary>
            public LayoutConfiguration StepTwoForm
            {
                // There is no top toolbar. The three buttons sit in a bottom row, six units wide
                // each, and the person delete button shares the FromDonorPersonID visibility rule
                // with the person heading and subview. Unlike StepOneForm, the profile subviews
                // here have no data-awareness, so both profile panels always render.
                get
                {
                    // The delete buttons read DeleteDonorProfileID and FromDonorPersonID from
                    // these DataFields.
                    return new FormConfiguration
                    {
                        LayoutCommand = "STEPTWOFORM",
                        DataFields = new List<string>
                                            {
                                                "DeleteDonorProfileID",
                                                "DeleteDonorProfileTitle",
                                                "KeepDonorProfileID",
                                                "KeepDonorProfileTitle",
                                                "FromDonorPersonID"

                                                
                                            },
                        IgnoreDirty = true,
                        Label = LabelConfiguration.TextOnly("Merge Complete"),
                        Items = new List<LayoutFieldConfiguration>
                                       {
                                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                                                    {
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                FieldConfiguration.TemplateField("<h1 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'><b>EMPTY SHELL RECORD(S) (i.e., Duplicate records that are now empty, may be deleted safely)</b></h1>"),
                                                                                                                FieldConfiguration.Button("EditDonorProfile")
                                                                                                                    .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}}),
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileView), "QUICKVIEWPROFILE")
                                                                                                                    .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}}),
                                                                                                                FieldConfiguration.TemplateField("<h3 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'>Donors in this Profile</h3>"),
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileJoinView),
                                                                                                                "QUICKVIEW"
                                                                                                                , "QUICKVIEWEMBEDFORM")
                                                                                                                .WithMap(new ParameterMap{{"DeleteDonorProfileID","DonorProfileID"}})
                                                                                                                .WithCssClass("tw-donor-in-delete-profile"),

                                                                                                                FieldConfiguration.TemplateField("<h3 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'>Old Duplicate Person Record Shell</h3>").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FromDonorPersonID",Value = Guid.Empty, Type = DataAwareChangeTypeEnum.DataNotEqualsValue}),
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(PersonView),
                                                                                                                "QUICKVIEW"
                                                                                                                , "QUICKVIEWNOBUTTONSFORM")
                                                                                                                .WithMap(new ParameterMap{{"FromDonorPersonID","PersonID"}}).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FromDonorPersonID",Value = Guid.Empty, Type = DataAwareChangeTypeEnum.DataNotEqualsValue}),
                                                                                                            }),
                                                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                                                                                                            {
                                                                                                                FieldConfiguration.TemplateField("<h1 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'><b>MERGED RECORD (i.e., Merged record that now contains all merged data)</b></h1>"),
                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileView), "QUICKVIEWPROFILE")
                                                                                                                    .WithMap(new ParameterMap{{"KeepDonorProfileID","DonorProfileID"}}),
                                                                                                                FieldConfiguration.TemplateField("<h3 style='border-bottom: 1px solid #e5e5e5;margin-bottom: 5px;'>Donors in this Profile</h3>"),

                                                                                                                SubviewConfiguration.SimpleAsFit("", typeof(DonorProfileJoinView),
                                                                                                                        "QUICKVIEW"
                                                                                                                        , "QUICKVIEWEMBEDFORM")
                                                                                                                    .WithMap(
                                                                                                                        new ParameterMap { { "KeepDonorProfileID", "DonorProfileID" } })
                                                                                                                    .WithCssClass("tw-donor-in-delete-profile"),
                                                                                                            })
                                                                    }),
                                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                                                    {
                                                                        FieldConfiguration.Button("DeleteProfileNoClose").WithLabel(LabelConfiguration.TextAndIcon("Delete Donor Profile Shell on the Left", "tw-icon-delete")).Flex(6),
                                                                        FieldConfiguration.Button("DeletePersonNoClose").WithLabel(LabelConfiguration.TextAndIcon("Delete Person Shell on the Left", "tw-icon-delete")).Flex(6)
                                                                            .WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FromDonorPersonID",Value = Guid.Empty, Type = DataAwareChangeTypeEnum.DataNotEqualsValue}),
                                                                        FieldConfiguration.Button("Close").Flex(6)
                                                                    })


                                       }
                    };
                }
            }

            #endregion
        }
        #endregion
        #region DataField Properties

        /// <summary>
        /// NewValue Empty makes new profiles start with Guid.Empty as the key until they are saved.
        /// </summary>
        [DataField]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Empty)]
        [IsRequired]

        [NiceName("Donor Profile")]
        [Sortable]

        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid DonorProfileID { get; set; }

        /// <summary>
        /// Required, at most 255 characters, and an empty string on a new record. GridInitialSort
        /// names it, DoMergeBulk names profiles by it in failure messages, and the edit form's
        /// override label shows it as the calculated value for comparison.
        /// </summary>
        [IsRequired]
        [NiceName("Giving Name", "This is the formal name that refers to the people in this donor profile and should include the full legal name including last names. For example:<br /><br />John and Jane Sanchez<br />Bob Stein and Sue Weiss<br />The Alexander Family<br />Acme, Inc.")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string CalculatedGivingName { get; set; }

        /// <summary>
        /// At most 255 characters and empty on a new record. The edit form's Greeting Override
        /// label shows it as the calculated value, and the grid lists it as a column.
        /// </summary>
        [NiceName("Donor Profile Greeting", "This is the greeting that might traditionally appear after <strong>Dear</strong> in a letter such as:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your generous donation.")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string CalculatedGreeting { get; set; }

        /// <summary>
        /// Choices are limited to member addresses. FinderEditMapJSON opens the finder on the
        /// current override address.
        /// </summary>
        [PicklistField(Mode = PicklistMode.AutocompleteWithFinder, PicklistName = typeof(DonorProfileAddressesPickList), FinderNewReturnPropertyName = "AddressID", FinderEditMapJSON = "{ \"OverrideAddressID\": \"AddressID\" }")]
        [DataField]
        [NiceName("Mailing Address", "Only donor profile member Addresses are listed.  If you need to use an Address, it must belong to a member of this donor profile.")]

        [Sortable]

        [DoNotEncode]

        public virtual System.Nullable<System.Guid> OverrideAddressID { get; set; }

        /// <summary>
        /// Choices come only from member email addresses. Both FinderNewReturnPropertyName and
        /// FinderEditMapJSON use EmailAddressID as the finder-side name for this value.
        /// </summary>
        [PicklistField(Mode = PicklistMode.AutocompleteWithFinder, PicklistName = typeof(DonorProfileEmailAddressesPickList), FinderNewReturnPropertyName = "EmailAddressID", FinderEditMapJSON = "{ \"OverrideEmailAddressID\": \"EmailAddressID\" }")]
        [DataField]
        [NiceName("Email Address", "Only donor profile member Email Addresses are listed.  If you need to use an Email Address, it must belong to a member of this donor profile.")]

        [Sortable]

        [DoNotEncode]

        public virtual System.Nullable<System.Guid> OverrideEmailAddressID { get; set; }

        /// <summary>
        /// Works like OverrideEmailAddressID for phone numbers. The picklist lists only member
        /// phone numbers, and the finder uses PhoneNumberID as its name for this value.
        /// </summary>
        [PicklistField(Mode = PicklistMode.AutocompleteWithFinder, PicklistName = typeof(DonorProfilePhoneNumbersPickList), FinderNewReturnPropertyName = "PhoneNumberID", FinderEditMapJSON = "{ \"OverridePhoneNumberID\": \"PhoneNumberID\" }")]
        [DataField]
        [NiceName("Phone Number", "Only donor profile member Phone Numbers are listed.  If you need to use a Phone Number, it must belong to a member of this donor profile.")]

        [Sortable]

        [DoNotEncode]
        public virtual System.Nullable<System.Guid> OverridePhoneNumberID { get; set; }

        /// <summary>
        /// Disabled in forms and defaulted to the current time on new records.
        /// EditFormAdditionalDataFields adds it so the edit form carries it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithFriendlyDateFormat)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Disabled in forms and has no new-record default. It reaches the edit form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }

        /// <summary>
        /// Mirrors Created: required, disabled, and set to the current time on new records, with
        /// the friendly date format for display.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithFriendlyDateFormat)]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// Disabled like CreatedBy and added to the edit form in the same way.
        /// </summary>
        [NiceName("Modified By")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// When this is empty, the calculated giving name is used. ActualsForm then labels it
        /// "(calculated)".
        /// </summary>
        [NiceName("Giving Name Override")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string GivingNameOverride { get; set; }

        /// <summary>
        /// At most 255 characters. When it is set, ActualsForm labels the greeting "(from
        /// override)", and when it is empty, "(calculated)".
        /// </summary>
        [NiceName("Greeting Override")]

        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string GreetingOverride { get; set; }

        /// <summary>
        /// A required boolean that defaults to false. BoolDisplay supplies the words Yes, No and
        /// unknown for display. It appears as a checkbox in both the new and edit layouts and as
        /// the widest grid column.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Donate Anonymously by Default?", "When this is checked, it means that when you create any NEW donations with this donor profile, those NEW donations will be marked as anonymous donations by default. Normally, new donations are not automatically marked as anonymous (you have to manually mark them) but by checking the 'Donate Anonymously by Default' for a profile, any FUTURE NEW donations made by that profile will automatically be marked as anonymous (though you can always override this for any individual donation). <strong>NOTE:</strong> This checkbox does not convert any PAST donations into anonymous donations. If you wish past donations to be marked as anonymous, you must go to those donations and manually mark them as such.")]

        [Sortable]

        [DoNotEncode]

        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool DonateAnonymously { get; set; }

        #region Actuals Retrieval
        /// <summary>
        /// DonorProfileAddressID and DonorProfileAddressTitle are filled by
        /// GetDonorProfileAndAddresses for RunUtilityForm.
        /// </summary>
        [DataField]
        public string DonorProfileAddressID { get; set; }

        /// <summary>
        /// Rendered as the heading of each entry in RunUtilityForm.
        /// </summary>
        [DataField]
        public string DonorProfileAddressTitle { get; set; }
        
        /// <summary>
        /// Actual* values are the ones in use. An override is used when set, otherwise the
        /// calculated or default member value. ActualsForm labels each value accordingly.
        /// </summary>
        [DataField]
        [NiceName("Giving Name")]
        [Sortable]
        [Searchable]
        public string ActualGivingName { get; set; }

        /// <summary>
        /// When this is empty, ActualsForm shows a note that the greeting will be calculated once
        /// members are added, instead of the greeting itself.
        /// </summary>
        [DataField]
        [NiceName("Greeting")]
        [Sortable]
        [Searchable]
        public string ActualGreeting { get; set; }

        /// <summary>
        /// ActualsForm binds its address field to this id but renders ActualAddressTitle through
        /// the field's template.
        /// </summary>
        [DataField]
        [NiceName("Address")]
        public Guid? ActualAddressID { get; set; }

        /// <summary>
        /// Searchable. ActualsForm shows "None." when this is empty, and otherwise labels it by
        /// whether OverrideAddressID is set.
        /// </summary>
        [DataField]
        [NiceName("Address")]
        [Searchable]
        public string ActualAddressTitle { get; set; }

        /// <summary>
        /// Bound by ActualsForm's email field, which renders the title below and not this id.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public Guid? ActualEmailAddressID { get; set; }

        /// <summary>
        /// Searchable and shown in the grid, the quick view and ActualsForm. "None." replaces it in
        /// ActualsForm when it is empty.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        [Searchable]
        public string ActualEmailAddressTitle { get; set; }

        /// <summary>
        /// Bound by ActualsForm's phone field, which renders ActualPhoneNumberTitle.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public Guid? ActualPhoneNumberID { get; set; }

        /// <summary>
        /// Searchable and shown in the grid, the quick view and ActualsForm, with the same empty
        /// and override labelling as the other titles.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        [Searchable]
        public string ActualPhoneNumberTitle { get; set; }

        /// <summary>
        /// The Left* and Right* fields describe one possible duplicate pair per row, as returned by
        /// GetPossibleDuplicates.
        /// </summary>
        [DataField]
        public Guid? LeftDonorProfileID { get; set; }
        /// <summary>
        /// Shown as a 400-wide, searchable column in the duplicates grid.
        /// </summary>
        [DataField]
        [NiceName("Profile #1 Calculated Giving Name")]
        [Searchable]
        public string LeftGivingName { get; set; }
        /// <summary>
        /// The "Matched On" heading belongs to LeftMembers. The help text in DuplicatesForm refers
        /// to the column by this heading.
        /// </summary>
        [DataField]
        [NiceName("Matched On")]
        public string LeftMembers { get; set; }
        /// <summary>
        /// DoMergeBulk treats this as the profile to merge away, StepOneForDups maps it to the keep
        /// side, and the grid MarkNotDup uses it as the other id.
        /// </summary>
        [DataField]
        public Guid? RightDonorProfileID { get; set; }
        /// <summary>
        /// The right-hand counterpart of LeftGivingName, searchable and 400 wide in the duplicates
        /// grid.
        /// </summary>
        [DataField]
        [NiceName("Profile #2 Calculated Giving Name")]
        [Searchable]
        public string RightGivingName { get; set; }
        /// <summary>
        /// The "Type of Merge" heading belongs to RightMembers.
        /// </summary>
        [DataField]
        [NiceName("Type of Merge")]
        public string RightMembers { get; set; }
        #endregion

        /// <summary>
        /// The group id comes from client settings, and the setter discards posted values. The
        /// custom fields subview in the edit form maps it to MetaDataGroupID.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID
        {
            // Read from client settings on every access, so the custom fields subview follows the
            // current setting and no stored value is involved.
            get { return ClientSettings.DonorProfileSystemMetaDataGroupID.GetValue(); }
            set { }
        }
        /// <summary>
        /// A zero total shows as blank and any other value shows as money.
        /// </summary>
        [DataField]
        [NiceName("Donated YTD")]
        [Sortable]
        [IsMoney]
        [TemplateColumnDisplay(TemplateText = "{{#equal DonatedYearToDate 0}}{{/equal}}{{#notEqual DonatedYearToDate 0}}{{money DonatedYearToDate}}{{/notEqual}}")]
        public decimal? DonatedYearToDate { get; set; }

        /// <summary>
        /// Uses the same template as DonatedYearToDate, so a zero total shows blank and any other
        /// total shows as money.
        /// </summary>
        [DataField]
        [NiceName("Donated Last Year")]
        [Sortable]
        [IsMoney]
        [TemplateColumnDisplay(TemplateText = "{{#equal DonatedLastYear 0}}{{/equal}}{{#notEqual DonatedLastYear 0}}{{money DonatedLastYear}}{{/notEqual}}")]
        public decimal? DonatedLastYear { get; set; }

        /// <summary>
        /// Follows the same blank-for-zero template as the other donation totals.
        /// </summary>
        [DataField]
        [NiceName("Donated Prev. 3 Yrs")]
        [Sortable]
        [IsMoney]
        [TemplateColumnDisplay(TemplateText = "{{#equal DonatedPreviousThreeYears 0}}{{/equal}}{{#notEqual DonatedPreviousThreeYears 0}}{{money DonatedPreviousThreeYears}}{{/notEqual}}")]
        public decimal? DonatedPreviousThreeYears { get; set; }

        /// <summary>
        /// The edit form shows a red warning when this count is above 0.
        /// </summary>
        [DataField]
        [NiceName("Number of Members Do Not Solicit")]
        [Sortable]
        [Searchable]
        public int CountMembersDoNotSolicit { get; set; }
        #endregion

        #region Buttons

        #region Run Utility on Donor Profiles

        /// <summary>
        /// This lists each profile address together with its members and the people at that address
        /// who are not in the profile.
        /// </summary>
        public StateConfiguration RunUtility
        {
            get
            {
                return new StateConfiguration
                       {
                              Command = "RunUtility",
                              LayoutCommand = "RunUtilityForm",
                              Label = LabelConfiguration.TextAndIcon("Run Utility", "tw-icon-proceed"),
                              Method = MethodConfiguration.LambdaMethod(p =>
                                                                           {
                                  // The method ignores p and returns the
                                  // GetDonorProfileAndAddresses rows directly. Those rows supply
                                  // the address id, the title and the two people collections.
                                  var profiles = DonorProfile.App.GetDonorProfileAndAddresses();
                                  return profiles;

                              })
                       };
            }
        }

        /// <summary>
        /// The outer inline list repeats its items for each row that RunUtility returns. Inside it,
        /// two nested inline lists read the PeopleInDonorProfile and PeopleMissingFromDonorProfile
        /// collections and show each person by first name and last name.
        /// </summary>
        public LayoutConfiguration RunUtilityForm
        {
            get
            {
                return new FormConfiguration
                       {
                           LayoutCommand = "RunUtilityForm",
                           DataFields = new List<string> { "DonorProfileAddressID", "DonorProfileAddressTitle", "PeopleInDonorProfile", "PeopleMissingFromDonorProfile" },
                           Items = new List<LayoutFieldConfiguration>
                                   {
                                       new InlineListConfiguration
                                       {
                                           // The items render once per row: the address heading,
                                           // the member list, then the people at that address who
                                           // are not members.
                                           Items = new List<LayoutFieldConfiguration>
                                                   {
                                                       FieldConfiguration.TemplateField("<h2>{{DonorProfileAddressTitle}}</h2>"),
                                                       FieldConfiguration.TemplateField("<h3>Donor Profile Member</h3>"),
                                                       new InlineListConfiguration
                                                       {
                                                           Label = LabelConfiguration.TextOnly("Donor Profile Members"),
                                                           PropertyName = "PeopleInDonorProfile",
                                                           Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}}") }
                                                       },
                                                       FieldConfiguration.TemplateField("<h3>Persons at Address, not in Donor Profile</h3>"),
                                                       new InlineListConfiguration
                                                       {
                                                           Label = LabelConfiguration.TextOnly("Persons at Address, not in Donor Profile"),
                                                           PropertyName = "PeopleMissingFromDonorProfile",
                                                           Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}}") }
                                                       }
                                                   }
                                       }
                                   }
                       };
            }
        }

        #endregion

         #region Actuals (dynamically reported values such as giving name, etc.)

        /// <summary>
        /// Actual* values come from the profile's members and their contact records. For that
        /// reason the related member and contact types are listed next to DonorProfile.
        /// </summary>
        public StateConfiguration Actuals
        {
            // Loads a single profile through GetFull, the shape that carries the Actual* fields.
            // AdjustEditForm embeds this state as the ACTUALS subview inside the edit form.
            get { return new StateConfiguration
                              {
                                  Command = "ACTUALS",
                                  LayoutCommand = "ACTUALSFORM",
                                  Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App),
                                      "GetFull"
                                      ), OperatingOnTypes = new List<Type>
                                                            {
                                                                typeof(Donation),
                                                                typeof(DonorProfileJoin),
                                                                typeof(DonorProfile),
                                                                typeof(Person),
                                                                typeof(Company),
                                                                typeof(EmailAddress),
                                                                typeof(PhoneNumber),
                                                                typeof(PhoneNumberJoin),
                                                                typeof(Address),
                                                                typeof(AddressJoin)
                                                            }
                              }; }
        }

        /// <summary>
        /// The address, email and phone fields take widths 6, 3 and 3, which together fill the
        /// 12-column row.
        /// </summary>
        public LayoutConfiguration ActualsForm
        {
            // Giving name and greeting share the first row. Each template names the source of its
            // value: "(from override)" when the matching override field is set, otherwise
            // "(calculated)" for the name and greeting or "(from default member)" for the contact
            // values.
            get
            {
                return new FormConfiguration
                           {
                               LayoutCommand = "ACTUALSFORM",
                               DataFields = new List<string> { "GivingNameOverride", "GreetingOverride", "OverrideAddressID", "OverrideEmailAddressID", "OverridePhoneNumberID", "ActualGivingName", "ActualGreeting", "ActualAddressID", "ActualAddressTitle", "ActualEmailAddressID", "ActualEmailAddressTitle", "ActualPhoneNumberID", "ActualPhoneNumberTitle", "DonorProfileID" }, CssClass = "tw-strong-information-fieldset",


                               ListenForDataChanges = true,
                               Items = new List
                                                                       <
                                           LayoutFieldConfiguration>
                                                                   {

                                                                        // ACTUAL GIVING NAME & GREETING
                                       new FH(
                                           new FFH
                                               {
                                                   FieldConfiguration.Auto(
                                           nameof(ActualGivingName)).WithTemplate(@"<h6>{{" + nameof(ActualGivingName) + @"}}</h6>
                                {{#empty " + nameof(GivingNameOverride) + @"}}<span>(calculated)</span>{{/empty}}
                                {{#notEmpty " + nameof(GivingNameOverride) + @"}}<span>(from override)</span>{{/notEmpty}}
                                "),
                                                   FieldConfiguration.Auto(
                                                           nameof(ActualGreeting))
                                                           .WithTemplate(
                                                               @"
                                {{#empty " + nameof(ActualGreeting) + @"}}Greeting will be calculated when members are added to the Donor Profile.{{/empty}}
                                {{#notEmpty " + nameof(ActualGreeting) + @"}}<h6>{{" + nameof(ActualGreeting) + @"}}</h6>
                                    {{#empty " + nameof(GreetingOverride) + @"}}<span>(calculated)</span>{{/empty}}
                                    {{#notEmpty " + nameof(GreetingOverride) + @"}}<span>(from override)</span>{{/notEmpty}}
                                {{/notEmpty}}
                                ")
                                               }),

                                                                        // ACTUAL ADDRESS / EMAIL / PHONE

                                                                        new FH(

                                                                            new FFH
                                                                                {
                                                                                    {
                                                                                        FieldConfiguration
                                                                                            .Auto(nameof(ActualAddressID)).
                                                                                            WithTemplate(
                                                                                                @"
                                {{#empty " + nameof(ActualAddressTitle) + @"}}<h6>None.</h6>{{/empty}}
                                {{#notEmpty " + nameof(ActualAddressTitle) + @"}}<h6>{{" + nameof(ActualAddressTitle) + @"}}</h6>
                                    {{#notEmpty " + nameof(ActualAddressTitle) + @"}}
                                        {{#notEmpty " + nameof(OverrideAddressID) + @"}}<span>(from override)</span>{{/notEmpty}}
                                        {{#empty " + nameof(OverrideAddressID) + @"}}<span>(from default member)</span>{{/empty}}
                                    {{/notEmpty}}
                                {{/notEmpty}}
                                "), 6
                                                                                    },
                                                                                    {
                                                                                        FieldConfiguration
                                                                                            .Auto(nameof(ActualEmailAddressID)).
                                                                                            WithTemplate(
                                                                                                @"
                                {{#empty " + nameof(ActualEmailAddressTitle) + @"}}<h6>None.</h6>{{/empty}}
                                {{#notEmpty " + nameof(ActualEmailAddressTitle) + @"}}<h6>{{" + nameof(ActualEmailAddressTitle) + @"}}</h6>
                                    {{#notEmpty " + nameof(ActualEmailAddressTitle) + @"}}
                                        {{#notEmpty " + nameof(OverrideEmailAddressID) + @"}}<span>(from override)</span>{{/notEmpty}}
                                        {{#empty " + nameof(OverrideEmailAddressID) + @"}}<span>(from default member)</span>{{/empty}}
                                    {{/notEmpty}}
                                {{/notEmpty}}
                                "), 3
                                                                                    },
                                                                                    {
                                                                                        FieldConfiguration
                                                                                            .Auto(nameof(ActualPhoneNumberID)).
                                                                                            WithTemplate(
                                                                                                @"
                                {{#empty " + nameof(ActualPhoneNumberTitle) + @"}}<h6>None.</h6>{{/empty}}
                                {{#notEmpty " + nameof(ActualPhoneNumberTitle) + @"}}<h6>{{" + nameof(ActualPhoneNumberTitle) + @"}}</h6>
                                    {{#notEmpty " + nameof(ActualPhoneNumberTitle) + @"}}
                                        {{#notEmpty " + nameof(OverridePhoneNumberID) + @"}}<span>(from override)</span>{{/notEmpty}}
                                        {{#empty " + nameof(OverridePhoneNumberID) + @"}}<span>(from default member)</span>{{/empty}}
                                    {{/notEmpty}}
                                {{/notEmpty}}
                                "), 3
                                                                                    }

                                                                                })
                                                                   }


                           };

            }
        }
        #endregion

        #region Quick View Donor Profile

        /// <summary>
        /// Opens GetFull's result in its own window. Both wizard forms also embed this state as a
        /// subview and map their delete or keep id to DonorProfileID.
        /// </summary>
        public StateConfiguration QuickViewProfile
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "QUICKVIEWPROFILE",
                    LayoutCommand = "QUICKVIEWPROFILEFORM",
                    Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view"),
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App),
                        "GetFull"
                        ),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }


        /// <summary>
        /// QuickViewTemplate here names the [TemplateField] property below and is not literal text.
        /// </summary>
        public LayoutConfiguration QuickViewProfileForm
        {
            // ListenForDataChanges is set, and the form's only item renders the QuickViewTemplate
            // property.
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "QUICKVIEWPROFILEFORM",
                    DataFields = new List<string> { "DonorProfileID", "ActualGivingName", "ActualAddressTitle", "ActualEmailAddressTitle", "ActualPhoneNumberTitle" },


                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                                                                   {

                    FieldConfiguration.TemplateField("QuickViewTemplate")


                    }


                };

            }
        }

        /// <summary>
        /// Only the four fields listed in QuickViewProfileForm's DataFields are available to this
        /// template.
        /// </summary>
        [TemplateField]
        public string QuickViewTemplate { get
        {
            // Values are inserted through double-brace placeholders. Each one names a field from
            // the form's DataFields.
            return @"<div class=""tw-quickview-wrapper tw-strong-information-fieldset"">
							<h1>{{ActualGivingName}}</h1>
							<p>
								<p>Address:<h6>{{ActualAddressTitle}}</h6></p>
								<p>Email Address:<h6>{{ActualEmailAddressTitle}}</h6></p>
								<p>Phone Number:<h6>{{ActualPhoneNumberTitle}}</h6></p>
							</p>
                            <div class='tw-quickview-table-wrapper'>
							</div>

                        </div>";
        }
        }

        #endregion

        #region Duplicate utility

        /// <summary>
        /// GetPossibleDuplicates supplies the Left* and Right* rows shown in DuplicatesForm.
        /// </summary>
        public StateConfiguration Duplicates
        {
            get { return new StateConfiguration
            {
                Command = "DUPLICATES",
                LayoutCommand = "DUPLICATESFORM",
                Label = LabelConfiguration.TextOnly("Find Duplicates"),
                OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
                Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetPossibleDuplicates")
            }; }
        }

        /// <summary>
        /// SystemClassID is in DataFields so MarkNotDup's mapping to ParentSystemClassID has a
        /// value. Double-clicking a row runs Merge.
        /// </summary>
        public LayoutConfiguration DuplicatesForm
        {
            // The toolbar offers Close, Merge relabelled as Merge Preview, MarkNotDup, search and
            // Bulk Merge. The grid shows four 400-wide columns, while the two profile ids and
            // SystemClassID travel with each row only as data fields. The help text sits in a
            // collapsible panel opened by its own button.
            get
            {
                return new FormConfiguration
                {

                    LayoutCommand = "DUPLICATESFORM",
                    DataFields = new List<string>
                                            {
                                                "LeftDonorProfileID",
                                                "LeftGivingName",
                                                "LeftMembers",
                                                "RightDonorProfileID",
                                                "RightGivingName",
                                                "RightMembers",
                                                "SystemClassID"
                                            },
                    Label = LabelConfiguration.TextOnly("Find Possible Duplicate Donor Profiles"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                                            {
                                                ToolbarItemConfiguration.Action("Close"), 
                                                ToolbarItemConfiguration.Action("Merge", LabelConfiguration.TextAndIcon("Merge Preview", "tw-icon-merge")), 
                                                ToolbarItemConfiguration.Action("MarkNotDup"), 
                                                ToolbarItemConfiguration.Search, 
                                                ToolbarItemConfiguration.Action("DoMergeBulk")
                                            },
                    Items = new List<LayoutFieldConfiguration>
                                       {
                                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                                                    {
                                                                        FieldConfiguration.TemplateField(@"<button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#dodonorprofilemergehelp'> <span class='icon-question-circle orange'></span> Instructions and Help [+/-] <span class='icon-caret-down'></span></button><div class='tw-assessment-note alert alert-info collapse' id='dodonorprofilemergehelp' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> <span class='text-danger'>Important:</span> You are using the donor profile merge utility, the following is a list of helpful instructions and tips: <ul> <li style='margin-bottom: 5px;'> <strong>Matches</strong> <ul> <li>Each individual row lists a possible match between two donor profiles (the <strong>left</strong> profile and the <strong>right</strong> profile).</li><li>The <strong>Matched On</strong> column lists the item found in both profiles that JalmeVo used to identify the possible duplicate.</li></ul> </li><li style='margin-bottom: 5px;'> <strong>Type of Merge</strong> (the type of merge used is determined by the number of members in each profile) <ul> <li><em>Simple: </em>One (or both) of the profiles contains only a single member. <ul> <li>How does JalmeVo merge them? This kind of merge will attempt to merge two things: (A) Person Records and (B) Donor Profiles. You select a donor from one profile that matches a donor from the other profile, if any. The 'match' you select will be merged into (A) a single <strong>Person Record</strong> and (B) that person record will then be added to the merged <strong>Donor Profile</strong>. If there is no match or you select 'None' then no person records will be merged, instead all donors will simply be added to a single donor profile.</li></ul> </li><li><em>Complex: </em>Both profiles contain multiple members in each profile. <ul> <li>How does JalmeVo merge them? All members are moved into a single merged profile. If any members in the new merged profile are duplicated, you must manually go merge them from the people table.</li></ul> </li></ul> </li><li style='margin-bottom: 5px;'> <strong>Bulk Merge</strong> <ul> <li>If you would like to quickly merge many profiles at once, you may use the <strong>Bulk Merge</strong> tool instead. Select as many rows as you'd like and then click Bulk Merge. <strong>Use caution</strong>, though, because you will <em>not</em> see a preview for each merge if you use the Bulk Merge option. If you use bulk merge on donor profiles that are <em>simple merges (see above)</em>, the system will look for any person records between the two donor profiles whose first and last names closely match and will automatically merge them. Be careful, before performing a bulk merge, ensure that this is OK. On some rare occasionas, two donor profiles may contain two person records that look similar but are not duplicates (e.g., a father and son who share the same first and last names).</li></ul> </li><li style='margin-bottom: 5px;'> <strong>Other tips</strong> <ul> <li>The utility can display a maximum of 50 possible matches at a time. To view more, you must first resolve some of those currently displayed by marking them as duplicates or non-duplicates.</li><li>If you are looking for a specific record, use the search field to find possible matches for that record.</li></ul> </li></ul></div>")
                                                                    }),
                                           new GridConfiguration{
                                               ColumnSetup = new List<GridColumnConfiguration>
                                                             {
                                                                 GridColumnConfiguration.Simple("LeftGivingName",400),
                                                                 GridColumnConfiguration.Simple("LeftMembers",400),
                                                                 GridColumnConfiguration.Simple("RightGivingName",400),
                                                                 GridColumnConfiguration.Simple("RightMembers",400)

                                                             },
                                               DoubleClickPropertyName = "Merge"}
                                       }
                };
            }
        }

        /// <summary>
        /// The method returns its parameters unchanged. ResultsMapping renames the selected row's
        /// DonorProfileID to DeleteDonorProfileID for the caller.
        /// </summary>
        public ActionConfiguration SelectDelete
        {
            // Close is set, so choosing a row returns to the caller at once. A selected row is
            // required, because its DonorProfileID is the value handed back.
            get
            {
                return new ActionConfiguration
                       {
                           Command = "SELECT",
                           Selection = SelectionConfiguration.RequiredAndEnableOn(),
                           Label = LabelConfiguration.TextAndIcon("Select and Return", "tw-icon-saveandclose"),
                           Close = true,
                           ApplyParametersOnReturn = new List<string> { "DeleteDonorProfileID" },
                           ResultsMapping = new ParameterMap { { "DonorProfileID", "DeleteDonorProfileID" } },
                           Method = MethodConfiguration.LambdaMethod(p => p)
                       };
            }
        }

        public ActionConfiguration SelectKeep
        {
            get
            {
                // SelectDelete builds a new configuration on every read, so changing it here
                // leaves SelectDelete as it was. Only the command and the target parameter differ.
                var config = SelectDelete;
                // SELECTKEEP keeps this copy apart from SelectDelete's SELECT command, so both
                // actions can exist on the same view.
                config.Command = "SELECTKEEP";
                config.ApplyParametersOnReturn = new List<string> { "KeepDonorProfileID" };
                // Mapping DonorProfileID to KeepDonorProfileID sends the chosen id to the keep
                // side of the caller on return.
                config.ResultsMapping = new ParameterMap { { "DonorProfileID", "KeepDonorProfileID" } };
                return config;
            }
        }

        /// <summary>
        /// Merges two addresses. After a successful merge the view moves to AFTERADDRESSMERGE.
        /// </summary>
        public ActionConfiguration DoAddressMerge
        {
            get
            {
                return new ActionConfiguration
                       {
                           Command = "DOADDRESSMERGE",
                           OperatingOnTypes = new List<Type>() { typeof(Address), typeof(AddressJoin) },
                           Label = LabelConfiguration.TextAndIcon("Merge and Delete", "tw-icon-merge"),
                           Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                           OnSuccessChangeToCommand = "AFTERADDRESSMERGE",
                           CausesDataChange = true,
                           Method = MethodConfiguration.LambdaMethod(p =>
                                                                     {
                                                                         // Address.App.Merge takes the record to merge away
                                                                         // first and the record to keep second, the same
                                                                         // order as DonorProfile.App.Merge.
                                                                         var keep = p.GetValueOr<System.Nullable<System.Guid>>("KeepAddressID");
                                                                         var delete = p.GetValueOr<System.Nullable<System.Guid>>("DeleteAddressID");
                                                                         // Both addresses must be chosen. A missing one stops
                                                                         // before any merge.
                                                                         if (keep == null) throw new System.Exception("Please select the Type to keep!");
                                                                         // The keep id is checked before the delete id, so
                                                                         // when both are missing the keep message appears.
                                                                         if (delete == null) throw new System.Exception("Please select the Type to merge and delete");

                                                                         // Address.App.Merge's result is returned unchanged.
                                                                         return Address.App.Merge(delete.Value, keep.Value);
                                                                     })
                       };
            }
        }

        /// <summary>
        /// Bulk merge has no preview. Confirmation shows the framework's dialog before the method
        /// runs, while the MarkNotDup actions build their own Prompt result.
        /// </summary>
        public ActionConfiguration DoMergeBulk
        {
            get
            {
                return new ActionConfiguration
                       {
                           Command = "DOMERGEBULK",
                           Label = LabelConfiguration.TextAndIcon("Bulk Merge<br/>(Use Caution)", "tw-icon-advanced"),
                           Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                           CausesDataChange = true,
                           OperatingOnTypes = new List<Type> {typeof(DonorProfile), typeof(DonorProfileJoin)},
                           Confirmation =
                               new ConfirmationConfiguration {Title = "Confirm", Message = "Are you sure you want to merge these donor profiles?"},
                           Method = MethodConfiguration.LambdaMethod(p =>
                                                                     {
                                                                         // Bulk merge keeps the left profile and merges the
                                                                         // right one into it. StepOneForDups maps the same
                                                                         // two columns the other way round, with left as the
                                                                         // delete side and right as the keep side.
                                                                         var keep = p.GetValueOr<System.Nullable<System.Guid>>("LeftDonorProfileID");
                                                                         // RightDonorProfileID is the side merged away in
                                                                         // bulk.
                                                                         var delete = p.GetValueOr<System.Nullable<System.Guid>>("RightDonorProfileID");
                                                                         if (keep == null) throw new System.Exception("Please select the Profile to keep!");
                                                                         if (delete == null)
                                                                             throw new System.Exception(
                                                                                 "Please select the Profile to merge and delete");
                                                                         // Both ids are non-null by now because of the throws
                                                                         // above, so this block always runs.
                                                                         if (keep != null && delete != null)
                                                                         {
                                                                             // A null PagedData is replaced by an empty list, so
                                                                             // the counts below read 0 when no page data comes
                                                                             // back.
                                                                             var da =
                                                                                 DonorProfileJoin.App.GetByDonorProfileID(
                                                                                     keep.Value).PagedData ??
                                                                                 new List<DonorProfileJoin.Full>();
                                                                             var db =
                                                                                 DonorProfileJoin.App.GetByDonorProfileID(
                                                                                     delete.Value).PagedData ??
                                                                                 new List<DonorProfileJoin.Full>();

                                                                             // A row is skipped, and reported as success without
                                                                             // merging, when one side has at most one member and
                                                                             // the other side has two or more. Examples: 1 and 3
                                                                             // are skipped, 0 and 4 are skipped, 1 and 1 are
                                                                             // merged, 0 and 1 are merged, 2 and 3 are merged.
                                                                             // The skipped shapes are the ones that would need a
                                                                             // member choice in the single merge screen, and bulk
                                                                             // merge has no way to ask for one.
                                                                             if ((da.Count < 2 && db.Count > 1) || (db.Count < 2 && da.Count > 1))
                                                                             {

                                                                                 // The skipped row returns the Success result without
                                                                                 // setting a message, so in the outcome it looks the
                                                                                 // same as a row that merged cleanly.
                                                                                 return ValidationResultCollection.Success;
                                                                             }
                                                                         }

                                                                         // The arguments follow the order (profile to merge
                                                                         // away, profile to keep). Compared with
                                                                         // MergeAndDelete, the member choice is null and the
                                                                         // last flag is true, because no choice from a form
                                                                         // exists in bulk.
                                                                         ValidationResultCollection result = (DonorProfile.App.Merge(delete.Value, keep.Value, true, true, null, true));


                                                                         // A failed merge is turned into a success that
                                                                         // carries a message naming both profiles. This way
                                                                         // one failing row in a multi-row selection is
                                                                         // reported as a message and does not come back as a
                                                                         // failed action. Only the first exception, warning
                                                                         // or fatal message is kept.
                                                                         if (!result.WasSuccessful)
                                                                         {
                                                                             // keep is the left profile, so the message names the
                                                                             // left profile first and the right profile second.
                                                                             // It uses CalculatedGivingName, not the
                                                                             // override-aware ActualGivingName.
                                                                             var sourceDp =
                                                                                 DonorProfile.App.Get(keep.Value);

                                                                             // DonorProfile.App.Get is used here because only
                                                                             // CalculatedGivingName is needed for the message.
                                                                             var from = DonorProfile.App.Get(delete.Value);

                                                                             // Example: a merge that fails with message M, for
                                                                             // left profile L and right profile R, becomes "The
                                                                             // Donor Profiles for L and R could not be merged
                                                                             // because: M".
                                                                             var message = result.ExceptionsWarningsAndFatals[0].Message;

                                                                             message =
                                                                                 string.Format(
                                                                                     "The Donor Profiles for {0} and {1} could not be merged because: {2}",
                                                                                     sourceDp.CalculatedGivingName,
                                                                                     from.CalculatedGivingName,
                                                                                     message);

                                                                             // This builds a fresh success result, so the failure
                                                                             // details from the merge are dropped and only the
                                                                             // composed message is returned.
                                                                             result = ValidationResultCollection.
                                                                                 Success;

                                                                             result.Message = message;
                                                                         }

                                                                         // On success the merge's own result is returned
                                                                         // unchanged.
                                                                         return result;
                                                                     })
                       };
            }
        }

        /// <summary>
        /// This marks the selected duplicate rows as not duplicates, so they can leave the 'Find
        /// Duplicates' list. The lambda reads a single left/right pair.
        /// </summary>
        public ActionConfiguration MarkNotDup
        {
            get
            {
                return new ActionConfiguration
                       {
                           Command = "MARKNOTDUP",
                           OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
                           Label = LabelConfiguration.TextAndIcon("Mark as Not Dup", "tw-icon-remove"),
                           Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                           Mask = "Marking as not dup....",
                           CausesDataChange = true,
                           ParameterMapping = new ParameterMap() { { "SystemClassID", "ParentSystemClassID" } },
                           Method = MethodConfiguration.LambdaMethod(p =>
                                                                     {
                                                                         var result = ValidationResultCollection.Success;
                                                                         var confirmed = p.GetValueOr<System.Nullable<bool>>("Confirmed");

                                                                         if (confirmed == null)
                                                                         {
                                                                             // The prompt is returned the first time. The
                                                                             // repeated call carries Confirmed, and false marks
                                                                             // nothing.
                                                                             result += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Prompt, Message = "Are you sure you want to mark the Donor Profile as Not a Duplicate?" };
                                                                         }
                                                                         else if (confirmed == true)
                                                                         {
                                                                             // The left profile becomes the parent of the
                                                                             // not-duplicate mark, and the right profile becomes
                                                                             // the other one.
                                                                             var parentID = p.GetValueOr<System.Nullable<System.Guid>>("LeftDonorProfileID");

                                                                             // The class id comes from DonorProfile directly and
                                                                             // not from the parameters, so the SystemClassID
                                                                             // mapping above plays no part in this version.
                                                                             var sysClassId = new DonorProfile().GetSystemClassId();

                                                                             var otherID = p.GetValueOr<System.Nullable<System.Guid>>("RightDonorProfileID");

                                                                             // The left id is checked before the right id, so a
                                                                             // row missing both shows the ParentID message.
                                                                             if (parentID == null) throw new System.Exception("Please provide a ParentID!");
                                                                             // Unlike the merge screen version, this version
                                                                             // needs both profiles. Each duplicate row always has
                                                                             // a left and a right side.
                                                                             if (otherID == null) throw new System.Exception("Please provide the Other DonorProfileID!");

                                                                             return
                                                                                 NotDuplicate.App.Mark(parentID.Value,
                                                                                     sysClassId, otherID);
                                                                         }

                                                                         return result;
                                                                     })
                       };
            }
        }

        #endregion



        #region Manual Data Export
        /// <summary>
        /// Both exports key on DonorProfileID, so only the profiles chosen in the grid are
        /// exported.
        /// </summary>
        public ViewLinkConfiguration ExportDonations
        {
            // The "Export Donations" entry of the grid's Exports menu. A
            // DonorProfileDonationsQuery is passed both inside the datasource list and as the
            // separate last argument.
            get
            {
                return ExportMapView.CreateFor(
                    "ExportDonations",
                    nameof(DonorProfileID),
                    LabelConfiguration.TextAndIcon("Export Donations", "tw-icon-export"),
                    "DonorProfileDonationsExport",
                    new List<IGalsanexDatasource> { new DonorProfileDonationsQuery() },
                    new DonorProfileDonationsQuery());
            }
        }
        /// <summary>
        /// The "Export Donor Profiles" entry of the same menu. It is built like ExportDonations,
        /// with DonorProfileStandardQuery in both places.
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                return ExportMapView.CreateFor(
                    "Export",
                    nameof(DonorProfileID),
                    LabelConfiguration.TextAndIcon("Export Donor Profiles", "tw-icon-export"),
                    "DonorProfilesExport",
                    new List<IGalsanexDatasource> { new DonorProfileStandardQuery() },
                    new DonorProfileStandardQuery());
            }
        }

        #endregion

        #region QUICKVIEW
        /// <summary>
        /// Opens the profile's members in DonorProfileJoinView's QUICKVIEW state as an inline
        /// slide. AdjustEditForm adds it to the edit form's toolbar.
        /// </summary>
        public ViewLinkConfiguration QuickView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonorProfileJoinView),
                    Command = "QUICKVIEW",
                    Label = LabelConfiguration.TextAndIcon("Quick View Donors", "tw-icon-quick-view"),
                    Launch = LaunchConfiguration.InlineSlide,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }
        #endregion

        #region Merge buttons

        /// <summary>
        /// Two rows can be selected. With one row, only KeepDonorProfileID is filled from
        /// DonorProfileID, so StepOne rejects the request and asks for a second profile. With two
        /// rows, StepOne reads them from the MergeFromGrid parameter instead.
        /// </summary>
        public ViewLinkConfiguration MergeFromGrid
        {
            // CanAcceptTwoRows lets the link open with two selected rows, which StepOne reads from
            // MergeFromGrid. The parameter mapping here covers only the first row's id.
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MergeView),
                    Command = "STEPONE",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap { { "DonorProfileID", "KeepDonorProfileID" } },
                    CanAcceptTwoRows = true

                };
            }
        }

        /// <summary>
        /// This opens the merge screen from the duplicates grid. DuplicatesForm also triggers it on
        /// a row double-click through DoubleClickPropertyName "Merge", and its toolbar relabels it
        /// "Merge Preview".
        /// </summary>
        public ViewLinkConfiguration Merge
        {
            // No parameter mapping is set here. StepOneForDups itself maps the row's Left and
            // Right ids onto the delete and keep sides.
            get
            {
                return new ViewLinkConfiguration
                       {
                           ViewName = typeof(MergeView),
                           Command = "STEPONEFORDUPS",
                           Selection = SelectionConfiguration.RequiredAndEnableOn(),
                           Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                           Launch = LaunchConfiguration.Window
                       };
            }
        }
        #endregion
        #region Reports
        /// <summary>
        /// LaunchReportAllowAll takes the report key, the report type, its label, an icon and a
        /// final null argument. This report and the next two are grouped under Communicate in
        /// GridForm.
        /// </summary>
        public ViewLinkConfiguration DonorProfilePerDonorMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("DonorProfilePerDonorMailingLabelsReport", typeof(Reporting.ReportNew.MailingLabels.DonorProfilePerDonorMailingLabelsReport), "Per Donor - Mailing Labels", "tw-icon-mailing-labels", null);
            }
        }

        /// <summary>
        /// The per-household labels report, built the same way as the per-donor one and grouped
        /// with it under Communicate.
        /// </summary>
        public ViewLinkConfiguration DonorProfilePerHouseholdMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("DonorProfilePerHouseholdMailingLabelsReport", typeof(Reporting.ReportNew.MailingLabels.DonorProfilePerHouseholdMailingLabelsReport), "Per Household - Mailing Labels", "tw-icon-household-mailing-labels", null);
            }
        }

        /// <summary>
        /// The per-profile labels report, the first entry of the Communicate menu.
        /// </summary>
        public ViewLinkConfiguration DonorProfileMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("DonorProfileMailingLabelsReport", typeof(Reporting.ReportNew.MailingLabels.DonorProfileMailingLabelsReport), "Per Donor Profile - Mailing Labels", "tw-icon-mailing-labels", null);
            }
        }

        /// <summary>
        /// Uses LaunchReportSingleOnly and no icon. GridForm places it directly after Edit on the
        /// main toolbar and not in a grouped menu.
        /// </summary>
        public ViewLinkConfiguration DonorProfileSummaryReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportSingleOnly("DonorProfileSummaryReport", typeof(Reporting.ReportNew.Donations.DonorProfileSummaryReport), "Summary Report", null, false);
            }
        }
        #endregion
        #region Send email to donor profiles
        /// <summary>
        /// Several selected profiles can be sent one email through DonorProfileSendEmailView.
        /// </summary>
        public ViewLinkConfiguration DonorProfileSendEmailView
        {
            // The last entry of the Communicate menu. Multi-selection lets several profiles go to
            // DonorProfileSendEmailView's MAIN command.
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(DonorProfileSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }
        #endregion

        #endregion
        #region Views

        #region New

        #region Fields on subview

        /// <summary>
        /// The setter discards posted values. Notes, Tags and Custom Form Fields map this value to
        /// ParentSystemClassID.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            // Follows the same pattern as MergeView.SystemClassID: it is computed from a new
            // DonorProfile on every read.
            get { return new DonorProfile().GetSystemClassId(); }
            set { }
        }

        #endregion
        /// <summary>
        /// DonorProfileID has width 0. The other columns show the Actual* values and donation
        /// totals, not the stored Calculated* fields.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> AdjustGridColumns(System.Collections.Generic.List<GridColumnConfiguration> Columns)
        {
            // The Columns argument is ignored and a fixed list is returned. The three donation
            // columns rely on their template columns to show zero totals as blank.
            return new List<GridColumnConfiguration>
                       {
                           GridColumnConfiguration.Simple("DonorProfileID",0),
                           GridColumnConfiguration.Simple("ActualGivingName",200),
                           GridColumnConfiguration.Simple("DonatedYearToDate",100),
                           GridColumnConfiguration.Simple("DonatedLastYear",100), 
                           GridColumnConfiguration.Simple("DonatedPreviousThreeYears",100),
                           GridColumnConfiguration.Simple("ActualEmailAddressTitle",150),
                           GridColumnConfiguration.Simple("ActualPhoneNumberTitle",100),
                           GridColumnConfiguration.Simple("ActualAddressTitle",200)

                       };
        }

        #region Grid

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns with width 0 carry ids that travel with each row but stay hidden. Each
                // override id sits next to its title column.
                var columns = new FastColumnList();
                columns.Add("DonorProfileID", 0);
                columns.Add("CalculatedGivingName", 120);
                columns.Add("CalculatedGreeting", 120);
                columns.Add("OverrideAddressTitle", 120);
                columns.Add("OverrideAddressID", 0);
                columns.Add("OverrideEmailAddressTitle", 120);
                columns.Add("OverrideEmailAddressID", 0);
                columns.Add("OverridePhoneNumberTitle", 120);
                columns.Add("OverridePhoneNumberID", 0);
                columns.Add("GivingNameOverride", 120);
                columns.Add("GreetingOverride", 120);
                // At 153, DonateAnonymously is the widest column in this list.
                columns.Add("DonateAnonymously", 153);
                return columns;
            }
        }

        public override string GridLabelText { get { return "Donor Profiles"; } }

        public override SortBy GridInitialSort
        {
            // GridForm later sets its own InitialSort to ActualGivingName, so the two sorts name
            // different fields.
            get { return new SortBy { PropertyName = "CalculatedGivingName", Direction = SortDirection.Ascending }; }
        }

        public override StateConfiguration Grid
        {
            get
            {
                // The base grid configuration is reused. Only the types it operates on are
                // replaced, to include member, company and contact types.
                var config = base.Grid;
                // The replacement list adds member joins, persons, companies and the contact types
                // to DonorProfile.
                config.OperatingOnTypes = new List<System.Type>
                                          {
                                              typeof (DonorProfile),
                                              typeof (DonorProfileJoin),
                                              typeof (EmailAddress),
                                              typeof (Address),
                                              typeof (AddressJoin),
                                              typeof (PhoneNumber),
                                              typeof (PhoneNumberJoin),
                                              typeof (Person),
                                              typeof (Company)
                                          };
                return config;
            }
        }
        /// <summary>
        /// The donor profiles that use an address, email address or phone number as their
        /// override: the tabs of those records' edit forms, in the grid's layout.
        /// </summary>
        public StateConfiguration ForAddress => RunAdjustment(Grid).WithCommand("FORADDRESS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetByOverrideAddressID"));
        /// <summary>
        /// Built the same way as ForAddress, but it calls GetByOverrideEmailAddressID under the
        /// FOREMAILADDRESS command.
        /// </summary>
        public StateConfiguration ForEmailAddress => RunAdjustment(Grid).WithCommand("FOREMAILADDRESS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetByOverrideEmailAddressID"));
        /// <summary>
        /// Built the same way as ForAddress, but it calls GetByOverridePhoneNumberID under the
        /// FORPHONENUMBER command.
        /// </summary>
        public StateConfiguration ForPhoneNumber => RunAdjustment(Grid).WithCommand("FORPHONENUMBER")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetByOverridePhoneNumberID"));

        /// <summary>
        /// Starts from the base grid form and extends it. It adds the Actual* fields, sets the
        /// initial sort, inserts toolbar items and filter picklists, appends two grouped menus and
        /// replaces the paging toolbar.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var form = base.GridForm;
                // These names must be listed so that the Actual* grid columns receive values from
                // each row.
                form.DataFields.AddRange(new[] { 
                    "ActualGivingName", 
                    "ActualEmailAddressTitle",
                    "ActualPhoneNumberTitle",
                    "ActualAddressTitle" });
                // No Direction is given, so this sort takes SortBy's default direction.
                form.InitialSort = new SortBy { PropertyName = "ActualGivingName" };

                // Each InsertAfter on Edit places its item right after Edit, so the later call
                // ends up first. The result is Edit, Summary Report, Merge.
                form.TopToolbar.InsertAfter(item => item.PropertyName == "Edit", ToolbarItemConfiguration.Action("MergeFromGrid"));
                form.TopToolbar.InsertAfter(item => item.PropertyName == "Edit", ToolbarItemConfiguration.Action("DonorProfileSummaryReport"));
                // These three inserts after the separator also reverse their order on screen: By
                // Donate Anonymous, By Role, By Sub-Role.
                form.TopToolbar.InsertAfter(x => x.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(AllApplicationRoleTypesWithAdmissionsPermissionPickList), "ApplicationRoleTypeID", PrimitiveType.Id, "By Sub-Role", 100));
                form.TopToolbar.InsertAfter(x => x.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ApplicationRoleCodeWithAdmissionsPermissionPickList), "ApplicationRoleCode", PrimitiveType.Text, "By Role", 100));
                form.TopToolbar.InsertAfter(x => x.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(AnonymousDonorProfilesPickList), "AnonymousFilter", PrimitiveType.Text, "By Donate Anonymous", 100));
                // Both grouped menus are appended after the existing toolbar items, with Exports
                // before Communicate.
                form.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Exports", "tw-icon-export"),new [] {"Export","ExportDonations"}));
                form.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), new string[] { "DonorProfileMailingLabelsReport", "DonorProfilePerDonorMailingLabelsReport", "DonorProfilePerHouseholdMailingLabelsReport", "DonorProfileSendEmailView" }));

                // The page size comes from client settings. This replaces any bottom toolbar from
                // BaseGridForm.
                form.BottomToolbar = new List<ToolbarItemConfiguration>
                                     {
                                         PagingConfiguration
                                            .OnWithPageSize(ClientSettings.RecordsPerPageDonorProfilesTable.GetValue())
                                     };
                return form;
            }
        }
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                // SearchFull returns Full rows, which carry the Actual* and Donated* fields used
                // by the grid columns.
                return MethodConfiguration.MethodInvoke(typeof(DonorProfile.App),
                    "SearchFull"
                   );
            }
        }
        #endregion

        #region Edit

        /// <summary>
        /// The edit form's items are replaced completely. The data fields added here feed the
        /// custom fields subview, the Notes, Tags and custom field mappings, the ACTUALS subview
        /// and the Do Not Solicit warning.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // QuickView opens the members slide from the edit toolbar.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("QuickView"));
            layout.DataFields.AddRange(new[]
                                       {
                                           nameof(SystemMetaDataGroupID),
                                           "SystemMetaDatas",
                                           nameof(SystemClassID), nameof(ActualGivingName),
                                           nameof(ActualGreeting),
                                           nameof(ActualAddressID),
                                           nameof(ActualAddressTitle),
                                           nameof(ActualEmailAddressID),
                                           nameof(ActualEmailAddressTitle),
                                           nameof(ActualPhoneNumberID),
                                           nameof(ActualPhoneNumberTitle),
                                           nameof(CountMembersDoNotSolicit)
                                       });
            // Any items from the base layout are dropped.
            layout.Items = new List<LayoutFieldConfiguration>
                           {
                               new FieldSetConfiguration
                               {
                                   // This first field set shows the values in use: the Do Not
                                   // Solicit warning when the count is above 0, a short note, the
                                   // ACTUALS subview and the anonymous checkbox.
                                   Label = LabelConfiguration.TextOnly("Donor Profile Information In-Use"),
                                   Items = new List<LayoutFieldConfiguration>
                                           {

                                               FieldConfiguration.TemplateField("{{#gt CountMembersDoNotSolicit 0}}<span style='color: red'>This profile has {{CountMembersDoNotSolicit}} member(s) marked 'Do Not Solicit'</span>{{/gt}}"),
                                               FieldConfiguration.TemplateField(
                                                   "These are the values that will be used for this Donor Profile.  All information can be overriden in the Overrides section below this section."),
                                               SubviewConfiguration.Simple("null",
                                                   typeof(
                                                       DonorProfileView),
                                                   "ACTUALS"),
                                               FieldConfiguration.CheckBox(
                                                   nameof(DonateAnonymously))

                                           }
                               },
                               new FieldSetConfiguration
                               {
                                   Collapsed = true,
                                   Collapsible = true,
                                   Label = LabelConfiguration.TextOnly("Overrides"),
                                   Items = new List<LayoutFieldConfiguration>
                                           {
                                               ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                                                                    {
                                                                        FieldConfiguration.Auto(
                                                                   "GivingNameOverride")
                                                               .WithLabel(
                                                                   LabelConfiguration
                                                                       .
                                                                       TextOnly(
                                                                           "Giving Name Override (The calculated value is {{CalculatedGivingName}})")),
                                                           FieldConfiguration
                                                               .Auto(
                                                                   "GreetingOverride")
                                                               .WithLabel(
                                                                   LabelConfiguration
                                                                       .
                                                                       TextOnly(
                                                                           "Greeting Override (The calculated value is {{CalculatedGreeting}})")),
                                                                    }),

                                               FieldConfiguration.Auto(
                                                   nameof(OverrideAddressID)),

                                               new FH(new FFH{ 
                                                  FieldConfiguration.Auto(nameof(OverrideEmailAddressID)),
                                                 FieldConfiguration.Auto(nameof(OverridePhoneNumberID))
                                                 })
                                           }
                               },
                               SubviewConfiguration.Simple("Custom Fields (From Client Settings)",typeof(MetaDataGroupDynamicForm),
                                               "GRIDNOEMPTY").WithMap(
                                                                     nameof(DonorProfileID),
                                                                     "ParentID",
                                                                     nameof(SystemMetaDataGroupID),
                                                                     "MetaDataGroupID").WithPropertyName("SystemMetaDatas"),
                               new TabConfiguration
                               {
                                   Items = new List<LayoutFieldConfiguration>
                                           {
                                               SubviewConfiguration.SimpleAsFit("Donations",typeof(
                                                       DonationView),
                                                   "FORDONORPROFILE"),
                                               SubviewConfiguration.SimpleAsFit("Members in this Profile",typeof(
                                                       DonorProfileJoinView),
                                                   "FORDONORPROFILE"), SubviewConfiguration.SimpleAsFit("Recurring Gifts",typeof(
                                                       DonationRecurTemplateView),
                                                   "FORDONORPROFILE"),
                                               SubviewConfiguration.SimpleAsFit("Match Donations",typeof(
                                                       DonationView),
                                                   "MATCHES"),
                                               SubviewConfiguration.SimpleAsFit("Sent Emails and Drafts",typeof(EmailView), "FORDONORPROFILE"),
                                               SubviewConfiguration.SimpleAsFit("Notes",typeof(NoteView), "FORPARENT")
                                                      .WithMap(
                                                          nameof(DonorProfileID),
                                                          "ParentID",
                                                          nameof(SystemClassID),
                                                          "ParentSystemClassID"),
                                               SubviewConfiguration.SimpleAsFit("Tags",typeof(TagJoinView), "FORPARENT")
                                                      .WithMap(
                                                          nameof(DonorProfileID),
                                                          "ParentID",
                                                          nameof(SystemClassID),
                                                          "ParentSystemClassID"),
                                               SubviewConfiguration.SimpleAsFit("Custom Form Fields",typeof(MetaDataValueView),"FORPARENT")
                                                      .WithMap(
                                                          nameof(DonorProfileID),
                                                          "ParentID",
                                                          nameof(SystemClassID),
                                                          "ParentSystemClassID"),
                                               SubviewConfiguration.SimpleAsFit("Import Log Maps",typeof(ImportLogMapView),
                                                   "EXISTING")
                                                      .WithMap(
                                                          nameof(DonorProfileID),
                                                          "OurID"),
                                               GetModifiableTab(nameof(DonorProfileID))
                                              }
                               }
                           };
            // The same layout object that came in is changed and returned.
            return layout;
        }


        /// <summary>
        /// This is expression-bodied, so a new list is built on every read. EditFormFields can add
        /// its tab without the tab piling up on later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
          => new List<LayoutFieldConfiguration>
          {
              ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>{
                                                  FieldConfiguration.Auto(
                                                      nameof(CalculatedGivingName)).WithLabel(
                                                      LabelConfiguration.TextOnly(
                                                          "Initial Giving Name (this field will be re-calculated once you add Donors to this Profile)")),
                                                  FieldConfiguration.Auto(
                                                      nameof(CalculatedGreeting))
                                                      .WithTemplate(
                                                          "Greeting will be calculated when you add Donors to this Profile"),

          }),


                                              // ACTUAL ADDRESS / EMAIL / PHONE
                                              FieldConfiguration.Auto(
                                                              nameof(ActualAddressID))
                                                      .WithTemplate(
                                                          "Address will be calculated from Default Donor"),

                                              FieldConfiguration.Auto(
                                                              nameof(ActualEmailAddressID))
                                                      .WithTemplate(
                                                          "Email Address will be calculated from Default Donor"),

                                              FieldConfiguration.Auto(
                                                              nameof(ActualPhoneNumberID))
                                                      .WithTemplate(
                                                          "Phone Number will be calculated from Default Donor"),
              FieldConfiguration.CheckBox(
                  nameof(DonateAnonymously)),



                                              // OVERRIDES


              new FieldSetConfiguration
              {
                  Collapsed = true,
                  Collapsible = true,
                  Label = LabelConfiguration.TextOnly("Overrides"),
                  Items = new List<LayoutFieldConfiguration>
                                          {
                                              ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>{
                                              FieldConfiguration.Auto(
                                                  nameof(GivingNameOverride)),
                                                   FieldConfiguration.Auto(
                                                       nameof(GreetingOverride))

                                          }),

                                              FieldConfiguration.Auto(
                                                  nameof(OverrideAddressID)),

                                               FieldConfiguration.Auto(nameof(OverrideEmailAddressID)),
                                                FieldConfiguration.Auto(nameof(OverridePhoneNumberID))

                                          }
              }

          };


        #endregion
        #region Sub View
        /// <summary>
        /// This removes NewForAddress from the given layout. The override fields take only
        /// addresses that already belong to a member.
        /// </summary>
        public LayoutConfiguration ChangeForAddressForm(LayoutConfiguration layout)
        {
            // RemoveBy removes the toolbar item with the given name from the incoming layout,
            // which is then returned.
            layout.TopToolbar.RemoveBy("NewForAddress");
            return layout;
        }

        public LayoutConfiguration ChangeForEmailAddressForm(LayoutConfiguration layout)
        {
            // Works like ChangeForAddressForm, removing NewForEmailAddress.
            layout.TopToolbar.RemoveBy("NewForEmailAddress");
            return layout;
        }

        public LayoutConfiguration ChangeForPhoneNumberForm(LayoutConfiguration layout)
        {
            // Works like ChangeForAddressForm, removing NewForPhoneNumber.
            layout.TopToolbar.RemoveBy("NewForPhoneNumber");
            return layout;
        }

        #endregion

        /// <summary>
        /// Saving a profile also lists DonorProfileJoin among the types the save operates on.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes
        {
            get
            {
                return new List<Type>
                       {
                           typeof(DonorProfileJoin)
                       };
            }
        }


        public override string EditFormTitle { get { return "Edit Donor Profile"; } }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // This list is built fresh each time, so adding the tab changes only this copy.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The added tab holds members, notes, tags, donations, recurring templates and the
                // modifiable tab. It is sized 95 percent wide and 400 high.
                items.Add(new TabConfiguration
                                    {
                                        Size = SizeConfiguration.Anchor95AndHeight(400),
                                        Items = new List<LayoutFieldConfiguration>
                                                {
                                                    SubviewConfiguration.SimpleAsFit("Using this Donor Profile",typeof(
                                                        DonorProfileJoinView),
                                                    "FORDONORPROFILE"),
                                                    SubviewConfiguration.SimpleAsFit("Notes",typeof(NoteView), "FORPARENT")
                                                        .WithMap(
                                                            nameof(DonorProfileID),
                                                            "ParentID",
                                                            nameof(SystemClassID),
                                                            "ParentSystemClassID"),
                                                    SubviewConfiguration.SimpleAsFit("Tags",typeof(TagJoinView), "FORPARENT")
                                                        .WithMap(
                                                            nameof(DonorProfileID),
                                                            "ParentID",
                                                            nameof(SystemClassID),
                                                            "ParentSystemClassID"), 
                                                    SubviewConfiguration.SimpleAsFit("Donations",typeof(
                                                        DonationView),
                                                    "FORDONORPROFILE"),
                                                    SubviewConfiguration.SimpleAsFit("Donation Recur Templates",typeof(
                                                        DonationRecurTemplateView),
                                                    "FORDONORPROFILE"),
                                                    GetModifiableTab(nameof(DonorProfileID)) 
                                         }
                                    });
                return items;
            }
        }

        /// <summary>
        /// The audit fields are added only when absent, so repeated calls or a base list that
        /// already contains them do not create duplicates.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // NewFormAdditionalDataFields returns a new array on each read, and ToList copies
                // it again, so adding the audit names never changes the new form's list.
                var result = NewFormAdditionalDataFields;
                var fields = result.ToList();
                if (!fields.Contains(nameof(Created)))
                    fields.Add(nameof(Created));
                if (!fields.Contains(nameof(CreatedBy)))
                    fields.Add(nameof(CreatedBy));
                if (!fields.Contains(nameof(Modified)))
                    fields.Add(nameof(Modified));
                if (!fields.Contains(nameof(ModifiedBy)))
                    fields.Add(nameof(ModifiedBy));

                // Example: the three names from the new form plus the four audit names give seven
                // fields: DonorProfileID, ParentView, SystemClassID, Created, CreatedBy, Modified
                // and ModifiedBy.
                result = fields.ToArray();
                return result;
            }
        }

        public override string NewFormTitle { get { return "Add Donor Profile"; } }
        /// <summary>
        /// A flat list of the editable stored fields in input order. EditFormFields hands it to
        /// AdjustNewFormItems only when OverrideNewFormItems returns null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                       {
                           FieldConfiguration.Auto(
                               nameof(CalculatedGivingName)),
                           FieldConfiguration.Auto(
                               nameof(CalculatedGreeting)), FieldConfiguration.Auto(nameof(OverrideAddressID)),
                           FieldConfiguration.Auto(nameof(OverrideEmailAddressID)),
                           FieldConfiguration.Auto(nameof(OverridePhoneNumberID)),
                                              FieldConfiguration.Auto(
                                                  nameof(GivingNameOverride)),
                                                   FieldConfiguration.Auto(
                                                       nameof(GreetingOverride)),
                           FieldConfiguration.Auto(nameof(DonateAnonymously))

                       };
            }
        }
        /// <summary>
        /// ParentView and SystemClassID are sent with new and edit forms, so subviews that map
        /// SystemClassID to ParentSystemClassID get a value.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] 
        { 
            nameof(DonorProfileID),
            "ParentView",
            nameof(SystemClassID)
        }; } }

        #endregion

        #endregion
    }
}
