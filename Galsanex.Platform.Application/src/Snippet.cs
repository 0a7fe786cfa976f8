/*
 * Defines the Snippet record, a block of HTML stored under a unique text code, together with its
 * data-access logic. Attributes on the properties drive defaults, validation and how the editor
 * shows each field. App looks snippets up by code through EasyCache keyed by UniqueCode, and it
 * also reads by ID, creates missing snippets on demand, and clears the cached entry on delete.
 * Static helpers get a PlatformDataContext through NewDataContext, which builds a throwaway
 * Snippet to call GetDataContext. Full is the extended view model App works with, and
 * SnippetPickList lists snippets as code and ID pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    [EasyCache("UniqueCode")]
    [Snippet.CascadingDelete]
    public class Snippet : GalsanexPlatformObject<Snippet, tw_Snippet>
    {
        #region Properties

        /// <summary>
        /// Primary key, filled with a new Guid for new records; it is hidden and disabled, so the
        /// editor never lets it be typed in.
        /// </summary>
        [PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Snippet/Blurb")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid SnippetID { get; set; }

        /// <summary>
        /// The key App works by: Get, GetOrCreate and the cache all go by this value. It must be
        /// unique and at most 100 characters, and it can be picked from AvailableSnippetsPickList
        /// or entered as a new code.
        /// </summary>
        [IsRequired]
        [NiceName("Unique Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue]
        [PicklistField(PicklistName = typeof(AvailableSnippetsPickList), AllowNew = true)]
        public string UniqueCode { get; set; }
        /// <summary>
        /// Required HTML body edited in the advanced editor; GetHtml(string) treats an empty value
        /// the same as a missing snippet.
        /// </summary>
        [IsRequired]
        [NiceName("Html")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        [IsHtmlEditor(Mode = HtmlEditorModeEnum.Advanced, Height = 600)]
        public string Html { get; set; }

        /// <summary>
        /// Defaults to true; GetHtml(string) returns null for an inactive snippet, and GetOrCreate
        /// sets an existing one back to true.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on new records and are shown
        /// read-only.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region App

        /// <summary>
        /// The snippet code constants of App under the name the portal views use
        /// (Snippet.Codes.PortalGuardianIntro).
        /// </summary>
        public class Codes : App { }

        /// <summary>
        /// Static data access for Snippet, built on the generic CRUD logic with Full as the view
        /// model and Guid as the key; the constants below are the UniqueCode values that snippets
        /// are looked up by.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Snippet, tw_Snippet, Full, Guid, Snippet.App>
        {
            public const string PortalGeneralInfo = "portal.generalinfo";
            public const string PortalAssociateIntro = "portal.associate.intro";
            public const string PortalLeadIntro = "portal.lead.intro";
            public const string PortalGuardianIntro = "portal.guardian.intro";
            public const string PortalGuardianGeneralInfo = "portal.guardian.generalinfo";
            public const string PortalGuardianDocuments = "portal.guardian.documents";
            public const string PortalDonorIntro = "portal.donor.intro";
            public const string PortalStudentIntro = "portal.student.intro";
            public const string PortalTeacherIntro = "portal.teacher.intro";
            public const string PortalVolunteerIntro = "portal.volunteer.intro";
            public const string PortalStudentDirectory = "portal.studentdirectory";
            public const string PortalStudentList = "portal.studentlist";
            public const string PortalStudentListByParentProgram = "portal.studentlistbyparentprogram";
            public const string PortalStudentProgress = "portal.studentprogress";
            public const string PortalEmployeeIntro = "portal.employee.intro";
            public const string PortalEmployeeGeneralInfo = "portal.employee.generalinfo";
            public const string GiftMatchingInstructions = "gift.matching.instructions";
            public const string ChangePledgeInstructions = "portal.donation.changepledge";
            public const string PortalExtendedCareIntro = "portal.extendedcare.intro";
            public const string PortalFinancialInfo = "portal.financial.info";
            public const string ExtendedCareSessionSignupInstructions = "session.signup.instructions.snippet";
            public const string ExtendedCareSessionDescription = "session.description.snippet";
            public const string ExtendedCareSessionCancellation = "session.cancelation.snippet";

            /// <summary>
            /// Display labels keyed by the code constants above; for example PortalLeadIntro
            /// ("portal.lead.intro") is labelled "Portal: Applications Tab Intro". A constant
            /// without an entry here has no label in this map.
            /// </summary>
            public static readonly Dictionary<string, string> SnippetNames = new Dictionary<string, string>() 
            {
                    {PortalGeneralInfo, "Portal: General Info" },
                    {PortalAssociateIntro, "Portal: Associates Tab Intro" },
                    {PortalLeadIntro, "Portal: Applications Tab Intro" },
                    {PortalGuardianIntro, "Portal: Parents and Guardians Tab Intro" },
                    {PortalGuardianGeneralInfo, "Portal: Parents and Guardians General Info" },
                    {PortalGuardianDocuments, "Portal: Parents and Guardians Documents Info" },
                    {PortalDonorIntro, "Portal: Donor Tab Intro" },
                    {PortalStudentIntro, "Portal: Student Tab Intro" },
                    {PortalTeacherIntro, "Portal: Teacher Tab Intro" },
                    {PortalVolunteerIntro, "Portal: Volunteer Tab Intro" },
                    {PortalStudentDirectory, "Portal: Student Directory Blurb" },
                    {PortalStudentList, "Portal: Student List Blurb" },
                    {PortalStudentListByParentProgram, "Portal: Student List By Parent Program Blurb" },
                    {PortalStudentProgress, "Portal: Student Progress Blurb" },
                    {PortalEmployeeIntro, "Portal: Employee Tab Intro" },
                    {PortalEmployeeGeneralInfo, "Portal: Employee Tab General Info" },
                    {GiftMatchingInstructions, "Public Donation Form: Gift Matching Instructions" },
                    {ChangePledgeInstructions, "Donor Portal: Change Pledge Instructions" },
                    {PortalExtendedCareIntro, "Extended Care Portal: Intro" },
                    {PortalFinancialInfo, "Portal: Financial Tab Info" },
                    {ExtendedCareSessionSignupInstructions, "Extended Care Session: Sign-Up Instructions" },
                    {ExtendedCareSessionDescription, "Extended Care Session: Description" },
                    {ExtendedCareSessionCancellation, "Extended Care Session: Cancellation" }

                };

            /// <summary>
            /// Returns the snippet for the code and creates it if none exists. An existing one is
            /// made active again and saved, so a deactivated snippet comes back on request. A new
            /// one gets an empty paragraph so the required Html field holds a value. If saving the
            /// new snippet fails, the first validation message is thrown as an exception.
            /// </summary>
            public static Snippet GetOrCreate( string UniqueCode )
            {
                Snippet Existing = Get(UniqueCode);
                if (Existing != null)
                {
                    Existing.Active = true;
                    Update(Existing);
                    return Existing;
                }

                Snippet New = Snippet.App.New();
                New.UniqueCode = UniqueCode;
                New.Html = "<p></p>";
                New.Active = true;
                var Res = Update(New);
                if (!Res.WasSuccessful)
                    throw new Exception("Cannot auto-create Snippet: " + Res.ExceptionsWarningsAndFatals[0].Message);

                return New;

            }

            /// <summary>
            /// Looks the code up through EasyCache, using the code as key. The lambda queries
            /// tw_Snippets and wraps the first match in a Snippet, and it supplies the value when
            /// the helper needs one. The query yields null when no row matches, and inactive
            /// snippets are returned too.
            /// </summary>
            public static Snippet Get( string UniqueCode )
            {
                return EasyCache.GetOrSet<Snippet>(UniqueCode, () =>
                    {
                        using (PlatformDataContext Con = NewDataContext)
                        {

                            return Con.tw_Snippets
                                .Where(s => s.UniqueCode == UniqueCode)
                                .Select(s => new Snippet(s)).FirstOrDefault();
                        }
                    });
            }

            /// <summary>
            /// Reads Html by primary key straight from the database, bypassing EasyCache and
            /// ignoring Active; a null ID and an unknown ID both give null.
            /// </summary>
            public static string GetHtml(Guid? SnippetID)
            {
                if (!SnippetID.HasValue)
                    return null;

                using (PlatformDataContext Con = NewDataContext)
                {
                    var results = Con.tw_Snippets
                            .Where(s => s.SnippetID == SnippetID.Value)
                            .Select(s => new Snippet(s));
                    Snippet Found = results.FirstOrDefault();
                    return Found != null ? Found.Html : null;
                }
            }

            /// <summary>
            /// Replaces the inherited Delete so the cache is cleared as well. The snippet is loaded
            /// first because its UniqueCode, the cache key, cannot be read once the row is gone.
            /// Only when the delete succeeds and the snippet was found is the cached entry for that
            /// code dumped.
            /// </summary>
            public static ValidationResultCollection Delete(Guid PrimaryKeyID, bool Confirmed)
            {
                Snippet Snip = Snippet.App.Get(PrimaryKeyID);
                ValidationResultCollection Result = GalsanexCrudApplicationLogic<Snippet, tw_Snippet, Full, Guid, Snippet.App>.Delete(PrimaryKeyID, Confirmed);
                 
                if (Result.WasSuccessful && Snip != null)
                {
                    EasyCache.DumpCache<Snippet>(Snip.UniqueCode);
                }

                return Result;
            }

   

            /// <summary>
            /// Gives the Html for a code only when the snippet exists, is active and has non-empty
            /// Html; every other case returns null. For example, an inactive "portal.lead.intro"
            /// gives null even when its Html is filled in.
            /// </summary>
            public static string GetHtml( string UniqueCode )
            {
                Snippet Snip = App.Get(UniqueCode);
                if( Snip != null && Snip.Active  )
                {
                    if( string.IsNullOrEmpty( Snip.Html ) )
                        return null;

                    return Snip.Html;
                }

                return null;
            }
        }
        #endregion

        #region SystemFilters

        public class SystemFilters
        {

        }
        #endregion

        #region Constructors
        public Snippet()
            : base()
        {
            return;
        }
        public Snippet(tw_Snippet obj)
            : base(obj)
        {
            return;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Each call builds a new PlatformDataContext; the command timeout of 36000 seconds is ten
        /// hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            PlatformDataContext Con = new PlatformDataContext(GetConnectionString());
            Con.CommandTimeout = 36000;
            return Con;
        }

        /// <summary>
        /// Static members have no instance to call GetDataContext on, so a blank Snippet is built
        /// only for that call. Callers own the returned context and wrap it in using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Snippet().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Throws on every call; Snippet reports no system class id.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type Snippet does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "Snippet";
            }
        }




        #endregion

        /// <summary>
        /// Marker type named by the [Snippet.CascadingDelete] attribute on the class; it adds
        /// nothing to its base type.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete { }

        #region ExtendedViewModels
        /// <summary>
        /// Extended view model used by App; the object and object[] constructors pass their input
        /// to ApplicationCommon.Apply to fill the new instance.
        /// </summary>
        [System.Xml.Serialization.XmlType("SnippetFull",
                Namespace = "https://schemas.example/schemas/SnippetFull")]
        public class Full : Galsanex.Platform.Application.Snippet, IExtend<Snippet, Full>
        {
            public Full()
            {
                return;
            }
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
                return;
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
                return;
            }

        }
        #endregion

        #region Picklists
        public class SnippetPickList : PickList
        {
            /// <summary>
            /// Builds items sorted by UniqueCode, with the UniqueCode as the text and the SnippetID
            /// string as the value. If key holds a non-null SnippetID, the search is narrowed to
            /// that ID. When nothing is found, a single "None to display" item with a null value is
            /// returned instead of an empty list.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> Items = new List<PickListItem>();
                QueryModifier Modifier = QueryModifier.EnsureDefaultSorting(null, "UniqueCode");
                PagedResult<Snippet.Full> Shifts = null;
                bool CanGo = true;
                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so no filter is added.
                ParameterDictionary Params = key as ParameterDictionary ?? new ParameterDictionary();

                if (Params != null && Params.ContainsKey("SnippetID"))
                {
                    object Assoc = Params["SnippetID"];
                    if (Assoc != null)
                        Modifier.AddSearch("SnippetID", Assoc.ToString());
                }


                if (CanGo)
                    Shifts = Snippet.App.Search(Modifier);

                if (Shifts == null || Shifts.TotalRecords == 0)
                {
                    return new List<PickListItem>(new PickListItem[] 
                        { 
                            new PickListItem("None to display", null)
                        });
                }
                else
                {
                    foreach (Snippet.Full Shift in Shifts)
                        Items.Add(new PickListItem(Convert.ToString(Shift.UniqueCode), Convert.ToString(Shift.SnippetID)));

                    return Items;
                }


            }
            /// <summary>
            /// Always reports Snippet; any assigned value is ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Snippet);
                }
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.SnippetView);
                }
            }
        }

        #endregion
    }
}
