/*
 * Stores and maintains the rows that attach a person, in an application role, to one
 * term-and-program pairing, along with per-row report, email and attendance flags. The nested App
 * class wraps the generic CRUD logic. Its lookup helpers add a single column filter and hand off
 * to Search, and AdditionalSelections supplies the computed columns that the Full type carries.
 * Its Update override turns a term plus a program or program group into concrete TermJoinProgramID
 * rows before saving. Upgrade copies chosen rows onto another pairing, CanEditForRegistration
 * answers a permission question in one query, and each data access opens its own context through
 * NewDataContext and disposes it.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;

    [TermJoinProgramJoinPerson.CascadingDelete]
    [SystemApplicationRole("ADVISOR", "Advisor")]
    [HasDefaultTrait(DefaultPerPropertyName = "TermJoinProgramID")]
    [OrderedTrait(OrderPerParentPropertyName = "TermJoinProgramID")]
    public partial class TermJoinProgramJoinPerson : GalsanexPlatformObject<TermJoinProgramJoinPerson, tw_TermJoinProgramJoinPerson>
    {
        /// <summary>
        /// Permissions for this type are looked up under the "Term" securable rather than a name of
        /// its own.
        /// </summary>
        public override string SecurableName => "Term";

        public override int GetSystemClassId()
        {
            return 108;
        }

        public partial class App : GalsanexCrudApplicationLogic<TermJoinProgramJoinPerson, tw_TermJoinProgramJoinPerson, TermJoinProgramJoinPerson.Full, Guid, App>
        {
            /// <summary>
            /// Adds an equality filter on the role type to the modifier and runs the generic
            /// Search. A modifier passed in by the caller is changed in place, so reusing it
            /// afterwards keeps this filter.
            /// </summary>
            public static PagedResult<TermJoinProgramJoinPerson.Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved entity whose ApplicationRoleTypeID is preset through the
            /// parameter dictionary. The other fields get their NewValue defaults.
            /// </summary>
            public static TermJoinProgramJoinPerson NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                var result = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));

                return result;
            }

            /// <summary>
            /// Same pattern as GetByApplicationRoleTypeID, filtering on PersonID. Update relies on
            /// it to find every pairing a person already belongs to.
            /// </summary>
            public static PagedResult<TermJoinProgramJoinPerson.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Filters the base search query only by TermJoinProgramID and passes a null modifier
            /// to Apply, so whatever paging and sorting Apply uses for null take effect.
            /// </summary>
            public static PagedResult<TermJoinProgramJoinPerson.Full> GetForUpgrade(Guid TermJoinProgramID, Guid UpgradeTermJoinProgramID)
            {
                using (var dc = NewDataContext)
                {

                    // The query is built and applied inside the using block, so the result is
                    // materialised before the context is disposed.
                    PagedResult<TermJoinProgramJoinPerson.Full> res = search_query(dc, null).Where(x => x.TermJoinProgramID == TermJoinProgramID).Apply(dc, null);
                    return res;

                }
            }

            /// <summary>
            /// Returns null, not an empty list, when nobody is logged in. Callers must check for
            /// null before iterating.
            /// </summary>
            public static List<TermJoinProgramJoinPerson.Full> GetForLoggedIn()
            {
                var person = Person.App.GetLoggedInPerson();

                if (person == null) return null;

                // Only the PagedData list is returned, so the total record count from the search
                // is dropped.
                return GetByPersonID(person.PersonID, null).PagedData;
            }

            /// <summary>
            /// Creates an unsaved entity with PersonID preset. Nothing is written until it is
            /// passed to Update.
            /// </summary>
            public static TermJoinProgramJoinPerson NewWithPersonID(Guid PersonID)
            {
                var result = New(new ParameterDictionary().AddTo("PersonID", PersonID));

                return result;
            }

            /// <summary>
            /// Filters on the parent pairing. This is the column that both the default and the
            /// ordering traits on the class are scoped to.
            /// </summary>
            public static PagedResult<TermJoinProgramJoinPerson.Full> GetByTermJoinProgramID(Guid TermJoinProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("TermJoinProgramID", "System.Guid", TermJoinProgramID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved entity with TermJoinProgramID preset, which places it under that
            /// pairing for the default and ordering traits.
            /// </summary>
            public static TermJoinProgramJoinPerson NewWithTermJoinProgramID(Guid TermJoinProgramID)
            {
                var result = New(new ParameterDictionary().AddTo("TermJoinProgramID", TermJoinProgramID));

                return result;
            }

            /// <summary>
            /// Computed columns keyed by name. Each key matches a property on Full, so a search can
            /// fill those properties from the joined tables.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_TermJoinProgramJoinPerson, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var result = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_TermJoinProgramJoinPerson, object>>>();
                
                // Keeps the first character of the role code, lower-cases the rest and appends the
                // role title. For example, code "ADVISOR" with title "Advisor" gives "Advisor -
                // Advisor".
                result.Add("ApplicationRoleTypeFullTitle", p => p.tw_ApplicationRoleType.ApplicationRoleCode.Substring(0, 1) + p.tw_ApplicationRoleType.ApplicationRoleCode.ToLower().Substring(1) + " - " + p.tw_ApplicationRoleType.Title);
                result.Add("TermTitle", p => p.tw_TermJoinProgram.tw_Term.Title);
                result.Add("TermID", p => p.tw_TermJoinProgram.TermID);
                result.Add("ProgramTitle", p => p.tw_TermJoinProgram.tw_Program.Title);
                result.Add("ProgramID", p => p.tw_TermJoinProgram.ProgramID);
                // First and last name joined by a single space.
                result.Add("SearchName", p => p.tw_Person.Firstname + " " + p.tw_Person.Lastname);

                return result;
            }

            /// <summary>
            /// Builds a Full for a new-record form. Its role defaults to the ADVISOR role type,
            /// which GetOrCreateDefaultFor creates if it is absent, and its TermID comes from the
            /// client's current-term setting.
            /// </summary>
            public static Full NewFull()
            {
                var result = new TermJoinProgramJoinPerson.Full(TermJoinProgramJoinPerson.App.New());

                result.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("ADVISOR", "Advisor");
                result.TermID = Galsanex.Platform.Application.ClientSettings.CurrentTerm.GetOtherOrValue();

                return result;
            }



            /// <summary>
            /// Copies the listed rows onto the pairing UpgradeTermJoinProgramID and returns the
            /// combined validation results of every insert.
            /// </summary>
            public static ValidationResultCollection Upgrade(Guid UpgradeTermJoinProgramID, List<Guid> TermJoinProgramJoinPersonIDs)
            {
                var res = ValidationResultCollection.Success;

                // Rejects an empty target id before any database work is done.
                ValidateParameter.EnsureGuidIsNotEmpty<TermJoinProgramJoinPerson.App>(UpgradeTermJoinProgramID, "UpgradeTermJoinProgramID", "Upgrade", true);

                // A null or empty id list raises a plain Exception rather than returning a
                // validation result.
                if (TermJoinProgramJoinPersonIDs == null || TermJoinProgramJoinPersonIDs.Count == 0)
                    throw new Exception("Please provide at least ONE Associate to upgrade!");

                using (var dc = NewDataContext)
                {
                    // The selection stays a deferred query, so the rows are read from the database
                    // when the foreach loop starts.
                    var advisors = dc.tw_TermJoinProgramJoinPersons.Where(t => TermJoinProgramJoinPersonIDs.Contains(t.TermJoinProgramJoinPersonID));

                    foreach (var advisor in advisors)
                    {
                        // Looks for an existing target row with the same person and role. When one
                        // exists the source row is skipped, so running the upgrade twice does not
                        // create duplicates.
                        var updatedAdvisor = dc.tw_TermJoinProgramJoinPersons.Where(x => x.TermJoinProgramID == UpgradeTermJoinProgramID && x.PersonID == advisor.PersonID && x.ApplicationRoleTypeID == advisor.ApplicationRoleTypeID).FirstOrDefault();

                        if (updatedAdvisor == null)
                        {
                            // Only Title, Active, Default, role and Order are copied. ViewReports,
                            // EditReports, the email flags and CanTakeAttendance keep the NewValue
                            // default of true set by New.
                            var upd_ad = TermJoinProgramJoinPerson.App.New();

                            upd_ad.PersonID = advisor.PersonID;
                            upd_ad.TermJoinProgramID = UpgradeTermJoinProgramID;
                            upd_ad.Title = advisor.Title;
                            upd_ad.Active = advisor.Active;
                            upd_ad.Default = advisor.Default;
                            upd_ad.ApplicationRoleTypeID = advisor.ApplicationRoleTypeID;
                            upd_ad.Order = advisor.Order;

                            // Each copy is saved through App.Update on its own, so one failed
                            // insert does not stop the rest of the loop.
                            res += TermJoinProgramJoinPerson.App.Update(upd_ad);
                        }
                    }
                }

                return res;
            }

            /// <summary>
            /// Hides the base Update. It resolves TermJoinProgramID from a term plus a program or
            /// program group when a new row is being created without one, then saves through the
            /// generic Update.
            /// </summary>
            public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var res = ValidationResultCollection.Success;

                var entity = TermJoinProgramJoinPerson.App.Get(PrimaryKeyID);

                var in_term = Changes.GetValueOr<Guid?>("TermJoinProgramID", null);
                var in_termID = Changes.GetValueOr<Guid?>("TermID", null);
                var in_pers = Changes.GetValueOr<Guid?>("PersonID", null);

                // The resolution branch runs only when no row exists for PrimaryKeyID, no
                // TermJoinProgramID was supplied, and both TermID and PersonID are present. In
                // every other case the changes go straight to the base Update.
                if (entity == null && in_term == null && (in_termID != null && in_pers != null))
                {
                    var in_pgID = Changes.GetValueOr<Guid?>("ProgramGroupID", null);
                    var in_pID = Changes.GetValueOr<Guid?>("ProgramID", null);
                    // When the mode key is absent it defaults to "Program". A value other than
                    // "Program" or "ProgramGroup" skips resolution and falls through to the base
                    // Update.
                    var in_progOrPG = Changes.GetValueOr<String>("ProgramOrProgramGroup", "Program");

                    if (in_progOrPG == "Program")
                    {
                        if (in_pID == null) { res.AddResult("ProgramID", "Please provide a Program."); return res; }

                        // The lookup pairs the term with the program. A null result means the
                        // program is not offered in that term.
                        var prog = TermJoinProgram.App.Get((Guid)in_termID, (Guid)in_pID);

                        if (prog == null) { res.AddResult("ProgramID", $"The Program is not tied to the Term and cannot be used!"); return res; }

                        // Writing the resolved id into Changes lets the base Update at the end
                        // save it as an ordinary field.
                        Changes["TermJoinProgramID"] = prog.TermJoinProgramID;
                    }
                    else if (in_progOrPG == "ProgramGroup")
                    {
                        if (in_pgID == null) { res.AddResult("ProgramGroupID", "Please provide a Program Group."); return res; }


                        var progRes = ValidationResultCollection.Success;

                        // Creates one row per program in the group. For example, with programs A,
                        // B and C in the group, the term offering A and B, and the person already
                        // on A, only B gets a new row and C is reported as missing.
                        var progsInPG = ProgramGroupJoinProgram.App.GetByProgramGroupID((Guid)in_pgID, null);
                        // Holds every pairing the person is already joined to, in any term. The
                        // loop checks it to skip programs the person already has.
                        var advsInTerm = GetByPersonID((Guid)in_pers, null);
                        var missingPG = new List<string>();

                        // Removing the group id and switching the mode to "Program" before
                        // recursing keeps the recursive calls out of this branch. Because
                        // TermJoinProgramID is then set, those calls go straight to the base
                        // Update.
                        Changes.Remove("ProgramGroupID");
                        Changes["ProgramOrProgramGroup"] = "Program";

                        foreach (var pg in progsInPG)
                        {
                            var programToAssociateWith = TermJoinProgram.App.Get((Guid)in_termID, pg.ProgramID);

                            if (programToAssociateWith == null)
                            {
                                missingPG.Add(pg.ProgramTitle);
                            }
                            else
                            {
                                // Compares on TermJoinProgramID, which already identifies a term
                                // and program pair, so a row for the same program in another term
                                // does not count.
                                var programRequested = advsInTerm.Count(x => x.TermJoinProgramID == programToAssociateWith.TermJoinProgramID) > 0;

                                if (programRequested)
                                {
                                    continue;
                                }

                                var newguid = Guid.NewGuid();

                                // The same Changes dictionary is reused for every iteration, with
                                // only these two keys overwritten. The caller also sees these
                                // changes afterwards.
                                Changes["TermJoinProgramID"] = programToAssociateWith.TermJoinProgramID;
                                Changes["TermJoinProgramJoinPersonID"] = newguid;

                                // A fresh key is used each time, so each program produces an
                                // insert rather than an update of an earlier row.
                                progRes += Update(newguid, Changes);
                            }

                        }

                        if (missingPG.Count > 0)
                            progRes.Message = $"Some Programs could not be added because they do not belong to the term:<br/>{string.Join(",<br/>", missingPG)}";

                        // Returns without calling the base Update for PrimaryKeyID itself. Only
                        // the per-program rows are written.
                        return progRes;
                    }
                }

                res = GalsanexCrudApplicationLogic<TermJoinProgramJoinPerson, tw_TermJoinProgramJoinPerson, TermJoinProgramJoinPerson.Full, Guid, App>.Update(PrimaryKeyID, Changes);

                return res;
            }

            /// <summary>
            /// True when the person is joined, actively and with EditReports, to the term and
            /// program of the registration's enrollment.
            /// </summary>
            public static bool CanEditForRegistration(Guid PersonID, Guid RegistrationID)
            {
                using (var dc = NewDataContext)
                {
                    // This stays an unexecuted query. Composing it into Contains below lets the
                    // registration lookup and the permission check run as a single database query.
                    // An unknown registration yields an empty set and so false.
                    var tjpID = dc.tw_Registrations.Where(r => r.RegistrationID == RegistrationID).Select(r => r.tw_Enrollment.TermJoinProgramID);
                    return dc.tw_TermJoinProgramJoinPersons.Any(x => x.PersonID == PersonID && x.Active && x.EditReports && tjpID.Contains(x.TermJoinProgramID));
                }
            }
        }

        public class SystemFilters
        {
        }

        [Galsanex.Common.Admin.Views.NiceName("Term Join Program Join Person")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Hidden]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [PrimaryKey]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        public Guid TermJoinProgramJoinPersonID { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Program (Term)")]
        [Galsanex.Common.Admin.Views.Sortable]
        [ForeignKey(typeof(TermJoinProgram), null, "TermJoinProgramTitle", "Program (Term)")]
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(TermJoinProgram.TermJoinProgramPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dynamic)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid TermJoinProgramID { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Person")]
        [Galsanex.Common.Admin.Views.Sortable]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Relational, JITDisplayPropertyName = "PersonTitle")]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid PersonID { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Application Role Type")]
        [Galsanex.Common.Admin.Views.Sortable]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(AdvisorApplicationRoleTypePicklist), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dynamic)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid ApplicationRoleTypeID { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable]
        [StringLength(100)]
        [NewValue("")]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public string Title { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Order")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public int Order { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Default")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool Default { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Active")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool Active { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("View Reports")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool ViewReports { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Edit Reports")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool EditReports { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Can Email Students")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool CanEmailStudents { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Can Email Parents")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool CanEmailParents { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Can Take Attendance")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public bool CanTakeAttendance { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Disabled]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public DateTime Created { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Disabled]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public DateTime Modified { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Admin.Views.DataField]    
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? ModifiedBy { get; set; }

        public TermJoinProgramJoinPerson() : base()
        {
        }

        public TermJoinProgramJoinPerson(Data.tw_TermJoinProgramJoinPerson obj) : base(obj)
        {
        }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext. Each access returns a new
        /// context, which the caller owns and must dispose, as the using blocks in App do.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new TermJoinProgramJoinPerson().GetDataContext() as PlatformDataContext; } }

        public class TermJoinProgramJoinPersonPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// Lists rows as picklist entries, titled by Title and valued by the id as a string,
            /// sorted by Title by default.
            /// </summary>
            public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                var items = new List<Galsanex.Common.Admin.Views.PickListItem>();

                var modifier = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<TermJoinProgramJoinPerson.Full> found = null;

                bool search = true;

                // A key that is not a ParameterDictionary, including null, is treated as an empty
                // dictionary, so no filter is applied and all rows are searched.
                var searchparams = (key as ParameterDictionary ?? new ParameterDictionary());

                if (searchparams != null && searchparams.ContainsKey("TermJoinProgramJoinPersonID"))
                {
                    var temp = searchparams["TermJoinProgramJoinPersonID"];
                    // Narrows the list to one row when an id is supplied. A null id value leaves
                    // the list unfiltered.
                    if (temp != null)
                        modifier.AddSearch("TermJoinProgramJoinPersonID", temp.ToString());
                }

                if (search)
                    found = GalsanexCrudApplicationLogicBase<TermJoinProgramJoinPerson, tw_TermJoinProgramJoinPerson, Full, App>.Search(modifier);

                // When nothing is found the list is never empty: it holds a single "None to
                // display" entry with a null value.
                if (found == null || found.TotalRecords == 0)
                    return new List<Galsanex.Common.Admin.Views.PickListItem>() { new Galsanex.Common.Admin.Views.PickListItem("None to display", null) };

                foreach (TermJoinProgramJoinPerson.Full obj in found)
                    items.Add(new Galsanex.Common.Admin.Views.PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.TermJoinProgramJoinPersonID)));

                return items;
            }

            public override Type OperatingOnType { get { return typeof(TermJoinProgramJoinPerson); } set { } }

            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.TermJoinProgramJoinPersonView); } }
        }

        [System.Xml.Serialization.XmlType("TermJoinProgramJoinPersonFull", Namespace = "https://schemas.example/TermJoinProgramJoinPersonFull")]
        public class Full : TermJoinProgramJoinPerson, IExtend<TermJoinProgramJoinPerson, TermJoinProgramJoinPerson.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Populates the new instance from the given object through ApplicationCommon.Apply.
            /// App uses this to wrap a plain entity, as in NewFull.
            /// </summary>
            public Full(object obj) : this() { ApplicationCommon.Apply(this, new object[] { obj }); }
            /// <summary>
            /// Same as the single-object constructor, but hands every argument to
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args) : this() { ApplicationCommon.Apply(this, args); }
            

            [Galsanex.Common.Admin.Views.NiceName("Application Role Type")]
            [Galsanex.Common.Admin.Views.DataField]
            public String ApplicationRoleTypeTitle { get; set; }

            [Galsanex.Common.Admin.Views.NiceName("Person")]
            [Galsanex.Common.Admin.Views.DataField]
            public String PersonTitle { get; set; }

            [Galsanex.Common.Admin.Views.NiceName("Program (Term)")]
            [Galsanex.Common.Admin.Views.DataField]
            public String TermJoinProgramTitle { get; set; }

            public String ApplicationRoleTypeFullTitle { get; set; }            
            public Guid? TermID { get; set; }
            public String TermTitle { get; set; }
            public Guid? ProgramID { get; set; }
            public string ProgramTitle { get; set; }
            public Guid? CourseID { get; set; }
            public String SearchName { get; set; }
        }

        /// <summary>
        /// The attribute at the top of the class points here to mark this type for cascading
        /// deletes.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete { }
    }
}
