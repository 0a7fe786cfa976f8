/*
 * Defines the note entity stored in tw_Note rows, where each note is attached to some parent
 * record by ParentID plus the parent's system class ID, and the nested App class holds all the
 * reading and writing logic for it. Queries start from search_query, are narrowed with LINQ, and
 * are run through Apply on a data context that each call creates and disposes itself. Search,
 * GetForLead and GetSingleNote show a private note only to the user recorded in CreatedBy.
 * Composite handling pairs two Note objects that share one NoteID and saves both inside one
 * read-committed transaction. FixUp and FillDisplay decorate results for display after they are
 * loaded.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using System.Collections.Generic;
using System.Web.Security;
using System.Web;
using System.Web.SessionState;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    [JoinTrait(typeof(Data.tw_Note), typeof(NotesTrait))]
    [GenerateOrder("NoteID", "ParentID", "ParentSystemClassID", "IsDefault", "NoteTypeID", "NoteText", "Sticky", "Active")]
    [Note.CascadingDelete]
    public partial class Note : GalsanexPlatformObject<Note, Data.tw_Note>, IFilterable
    {
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid NoteID { get; set; }

        /// <summary>
        /// Holds the ID of whatever record owns the note; GetForLead compares it against lead, lead
        /// application, inquiry and contract IDs, so it carries no single foreign key.
        /// </summary>
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid ParentID { get; set; }

        /// <summary>
        /// Integer key into SystemClass; the picklist stays hidden but filterable, and the joined
        /// SystemClass title is exposed as ParentSystemClassTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.HiddenFilterable)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Tied To")]
        [IsRequired]
        [NiceName("Tied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        [NiceName("Is Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsDefault { get; set; }

        /// <summary>
        /// New notes start with the empty Guid here; the visible required picklist lists NoteType
        /// titles, and the joined title is exposed as NoteTypeTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(NoteType.NoteTypePickList), Mode = PicklistMode.VisibleRequired)]
        [ForeignKey(typeof(NoteType), "Title", "NoteTypeTitle", "NoteType")]
        [IsRequired]
        [NiceName("Note Type")]
        [Sortable]
        [DataField]
        [NewValue(NewValue.SpecialValue.EmptyGuid)]
        [DoNotEncode]
        public System.Guid NoteTypeID { get; set; }

        [IsRequired]
        [NiceName("Note Text")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        [IsHtmlEditor(Mode = HtmlEditorModeEnum.FullCms, Height = 350)]
        public string NoteText { get; set; }

        [NiceName("Sticky")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Sticky { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Defaults to true, but ApplyAdditionalNewValues can replace that default from a client
        /// setting.
        /// </summary>
        [IsRequired]
        [NiceName("Is Private")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsPrivate { get; set; }

        [NiceName("Private Role Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [JalmeVoRolesPickList]
        public string PrivateRoleName { get; set; }

        /// <summary>
        /// Search sorts on this by default, and GetLatest orders by it, newest first; FillDisplay
        /// converts it to the client time zone before printing it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full_Date_Short_Time)]
        public System.DateTime Created { get; set; }

        /// <summary>
        /// FixUp, GetSingleNote and FillDisplay turn this into a user name through the cached user
        /// lookup, and the privacy checks compare it with the current user.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full_Date_Short_Time)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// Parameterless form used by NewDataContext and by the copy and composite code, which fill
        /// properties afterwards.
        /// </summary>
        public Note()
        {
        }

        public Note(Data.tw_Note obj) : base(obj)
        {
        }

        /// <summary>
        /// Every call returns a new PlatformDataContext with a 36000-second command timeout; the
        /// caller owns it and must dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Static code cannot call the instance GetDataContext, so a throwaway Note is built just
        /// to get a context; each read yields a new one.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new Note().GetDataContext() as Data.PlatformDataContext; }
        }

        /// <summary>
        /// Counts the rows matched by a saved filter or filter condition. It goes through
        /// search_query and Apply only, so the private-note condition that Search adds is not part
        /// of this count.
        /// </summary>
        int IFilterable.GetFilterCount(System.Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (Data.PlatformDataContext ctx = NewDataContext)
            {
                // Count runs the query before the using block disposes the context.
                return App.search_query(ctx, modifier).Apply(ctx, modifier).Count();
            }
        }
        #region Virtual/Abstract methods

        public override int GetSystemClassId()
        {
            return 0x76c; // tw_Note
        }

        public override string SecurableName
        {
            get { return "Note"; }
        }

        #endregion
        #region Application-Data interface

        /// <summary>
        /// CRUD logic for notes, keyed by Guid, with Full as the shape returned by searches.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Note, Data.tw_Note, Full, System.Guid, App>
        {
            #region Finders

            /// <summary>
            /// Adds the column filter to the caller's modifier, so a modifier passed in is changed.
            /// Because the modifier is never null by the time Search sees it, Search's default
            /// sticky-then-newest sort is not applied.
            /// </summary>
            public static PagedResult<Full> GetByNoteTypeID(System.Guid NoteTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("NoteTypeID", typeof(System.Guid).ToString(), NoteTypeID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Builds a new note through the base New with NoteTypeID preset from the parameter
            /// dictionary.
            /// </summary>
            public static Note NewWithNoteTypeID(System.Guid NoteTypeID)
            {
                var result = New(new ParameterDictionary().AddTo("NoteTypeID", NoteTypeID));
                return result;
            }

            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).ToString(), ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            public static Note NewWithParentSystemClassID(int ParentSystemClassID)
            {
                var result = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return result;
            }

            #endregion
            #region Composite-destination handling code

            /// <summary>
            /// Creates a default note and then binds it to its parent; NewComposite and AddTo rely
            /// on this form.
            /// </summary>
            public static Note New(System.Guid ParentID, int ParentSystemClassID)
            {
                Note d = New();
                d.ParentID = ParentID;
                d.ParentSystemClassID = ParentSystemClassID;
                return d;
            }

            #endregion
            #region New methods

            /// <summary>
            /// Runs through Search, so another user's private notes are left out, and the caller's
            /// sort or paging is kept.
            /// </summary>
            public static PagedResult<Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Stores NoteID under ParentID unless a note with that ID is already listed for the
            /// parent. The lookup goes through GetByParentID, so it sees only what Search returns
            /// for the current user. When no match is found, a new note is saved under the caller's
            /// NoteID, so a second call with the same ID finds it and returns success without
            /// saving again.
            /// </summary>
            public static ValidationResultCollection AddTo(System.Guid NoteID, System.Guid ParentID, int ParentSystemClassID)
            {
                bool add = false;

                PagedResult<Note.Full> notes = GetByParentID(ParentID, null);
                if (notes != null && notes.TotalRecords > 0)
                {
                    foreach (Note.Full n in notes)
                    {
                        if (n.NoteID == NoteID)
                        {
                            // The flag means the note was found and nothing needs to be added.
                            add = true;
                            break;
                        }
                    }
                }

                if (!add)
                {
                    Note n = New(ParentID, ParentSystemClassID);
                    n.NoteID = NoteID;
                    return Update(n);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }
            }

            /// <summary>
            /// Deletes every note of the parent inside one read-committed transaction.
            /// GetAllForParent applies no privacy filter, so private notes are deleted as well. The
            /// loop stops at the first failed delete and the scope is left uncompleted, so earlier
            /// deletes in the same call roll back.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(System.Guid ParentID)
            {
                using (System.Transactions.TransactionScope scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    List<Note.Full> notes = GetAllForParent(ParentID);
                    if (notes != null)
                    {
                        foreach (Note.Full n in notes)
                        {
                            ValidationResultCollection c = Delete(n, true);
                            // Results accumulate across deletes; the break stops later deletes
                            // from running once one has failed.
                            results += c; if (!c.WasSuccessful) break;
                        }
                    }
                    if (results.WasSuccessful)
                        scope.Complete();
                    return results;
                }
            }

            #endregion
            #region Composite object implementation

            /// <summary>
            /// Saves Target first and Join only if Target succeeded; the transaction commits only
            /// when both saves succeed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                var results = ValidationResultCollection.Success;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    results += Update(comp.Target);
                    if (results.WasSuccessful)
                    {
                        results += Update(comp.Join);
                    }

                    if (results.WasSuccessful)
                        scope.Complete();
                }
                return results;
            }

            /// <summary>
            /// Composite search limited to one parent; the modifier may be null and is passed
            /// straight through to search_query and Apply.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(System.Guid ParentID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

            public class Finder
            {
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string ParentExternalDbID { get; set; }
                public string NoteType { get; set; }
                public string IsSticky { get; set; }
                public string IsActive { get; set; }
                public string IsPrivate { get; set; }
                public string PrivateRoleName { get; set; }
                public string CreatedDate { get; set; }
                public string Note { get; set; }
            }

            /// <summary>
            /// Joins search_query with itself on NoteID, so each row is matched with itself and
            /// projected into a Composite carrying the note's fields plus the note type, system
            /// class and parent titles.
            /// </summary>
            public static System.Linq.IQueryable<Composite> search_query_composite(
                              System.Data.Linq.DataContext ctx,
                              QueryModifier modifier)
            {
                // Note: There is no additional logic for this search query
                var query = search_query(ctx, modifier);

                var join_query = search_query(ctx, modifier);
                return query.Join(join_query, obj => obj.NoteID, t => t.NoteID,
                    (obj, t) => new Composite
                    {
                        NoteID = obj.NoteID,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        IsDefault = obj.IsDefault,
                        NoteTypeID = obj.NoteTypeID,
                        NoteText = obj.NoteText,
                        Sticky = obj.Sticky,
                        Active = obj.Active,
                        IsPrivate = obj.IsPrivate,
                        PrivateRoleName = obj.PrivateRoleName,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,
                        NoteTypeTitle = obj.NoteTypeTitle,
                        ParentSystemClassTitle = obj.ParentSystemClassTitle,
                        ParentTitle = obj.ParentTitle
                    });
            }

            /// <summary>
            /// Finds one composite by both IDs using column filters that Apply evaluates; returns
            /// null when nothing matches.
            /// </summary>
            public static Composite Get(System.Guid NoteID, System.Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("NoteID", typeof(System.Guid).ToString(), NoteID.ToString()));
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Select(s => s);
                    return query.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Target is a plain new note with a fresh NoteID; Join is bound to the parent and
            /// given that same NoteID, so both halves describe one note.
            /// </summary>
            public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID)
            {
                Note t = New();
                Note d = New(ParentID, ParentSystemClassID);
                d.NoteID = t.NoteID;
                Composite c = new Composite(t, d);
                return c;
            }

            /// <summary>
            /// If the Note type carries an ExpandsTrait, the From value is expanded into a
            /// dictionary and applied onto the new composite's properties.
            /// </summary>
            public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID, string From)
            {
                Composite c = NewComposite(ParentID, ParentSystemClassID);

                var p = TraitAttribute.CreateOn<ExpandsTrait, Note>(c.Target);
                if (p != null)
                    c.ApplyDictionary(p.Expand(From));
                return c;
            }

            /// <summary>
            /// Copies the composite into two Note objects and saves the first one. If that save
            /// throws FoundSimilar, the second takes the NoteID of the existing similar note and
            /// results stay successful, so it is saved against that record. The scope commits only
            /// when everything saved succeeds.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    Note t = new Note();
                    t.CopyProperties(obj);

                    Note j = new Note();
                    j.CopyProperties(obj);

                    var results = ValidationResultCollection.Success;
                    try
                    {
                        results += Update(t);
                    }
                    catch (FoundSimilar fsEx)
                    {
                        // The exception is absorbed here and does not add a failure to results.
                        j.NoteID = fsEx.SimilarObject.GetValue<System.Guid>("NoteID");
                    }

                    if (results.WasSuccessful) results += Update(j);

                    if (results.WasSuccessful)
                        scope.Complete();
                    return results;
                }
            }

            #endregion

            #region trait breakouts
            /// <summary>
            /// Adds a UserTitle column built from a subquery that returns the UserName of the
            /// tw_User whose UserID equals CreatedBy, or null when there is none.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Note, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Note, object>>>
                {
                    {"UserTitle",n => Context.GetTable<Data.tw_User>().Where(x=>x.UserID==n.CreatedBy).Select(x=>x.UserName).FirstOrDefault()}
                };
            }

            /// <summary>
            /// Sets privacy from the NotesDefaultToPublic client setting: when that setting is
            /// true, IsPrivate becomes false; when it is false, IsPrivate becomes true.
            /// </summary>
            public static Note ApplyAdditionalNewValues(Note note)
            {
                note.IsPrivate = !ClientSettingBase<bool,NotesDefaultToPublic>.GetOtherOrValue();
                return note;
            }
            #endregion


            /// <summary>
            /// Only a null modifier gets the default sort, Sticky descending then Created
            /// descending, which puts sticky notes first and the newest first within each group. A
            /// supplied modifier keeps its own sort.
            /// </summary>
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                #region define default sort
                if (modifier == null)
                {
                    modifier = new QueryModifier();
                    modifier.Sorts = new List<SortBy>()
                {
                    new SortBy {PropertyName = "Sticky", Direction = SortDirection.DESC},
                    new SortBy {PropertyName = "Created", Direction = SortDirection.DESC}
                };
                }
                #endregion
                // Read once before the query is built, so the lambda captures a fixed value rather
                // than calling the helper inside the query.
                var current_user_id = PermissionHelper.CurrentUserID;
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    // Keeps public notes plus private notes created by the current user.
                    var query = search_query(ctx, modifier).Where(x => !x.IsPrivate || current_user_id == x.CreatedBy);
                    // FixUp runs on each returned row, adding the sticky badge and the creator's
                    // name.
                    return query.Apply(ctx, modifier, FixUp);                    

                }
            }

            /// <summary>
            /// Copies every note of FromParentID to another parent, including private ones, because
            /// GetAllForParent applies no filter. Each copy gets a new NoteID and is saved with
            /// ExplicitModifiables set in its parameter dictionary. A failed save does not stop the
            /// loop, there is no transaction, and all results are merged into the return value.
            /// </summary>
            public static ValidationResultCollection CopyTo(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                var results = ValidationResultCollection.Success;

                var notes = GetAllForParent(FromParentID);
                if (notes != null && notes.Count > 0)
                {
                    foreach (var note in notes)
                    {
                        var new_note = new Note();
                        new_note.CopyProperties(note);
                        // A new ID keeps the copy from overwriting the source note.
                        new_note.NoteID = Guid.NewGuid();
                        new_note.ParentID = ToParentID;
                        new_note.ParentSystemClassID = ToParentSystemClassID;

                        var dd = new ParameterDictionary(new_note.AsDictionary());
                        dd["ExplicitModifiables"] = true;

                        results += Update(new_note.NoteID, dd);
                    }
                }
                return results;
            }
            /// <summary>
            /// ToList runs the query before the context is disposed. No privacy filter or sort is
            /// applied.
            /// </summary>
            public static List<Note.Full> GetAllForParent(Guid ParentID)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    return search_query(ctx, null).Where(x => x.ParentID == ParentID).ToList();
                }
            }

            /// <summary>
            /// Returns notes attached to a lead or to any of its applications, inquiries or
            /// contracts, with the same privacy rule as Search. The context is held in an anonymous
            /// object instead of a using block, so the finally block disposes it.
            /// </summary>
            public static PagedResult<Full> GetForLead(Guid ParentID, QueryModifier modifier = null)
            {
                var context = new
                {
                    ParentID = ParentID,
                    ctx = NewDataContext,
                    current_user_id = PermissionHelper.CurrentUserID
                };
                try
                {
                    var query = search_query(context.ctx, modifier).Where(x => !x.IsPrivate || context.current_user_id == x.CreatedBy);
                    // Each subquery turns the LeadID into the IDs of its child records, and
                    // Contains tests the note's ParentID against them within the same query.
                    var secondQuery = query.Where(dj=> dj.ParentID == context.ParentID || context.ctx.tw_LeadApplications.Where(x=>x.LeadID == context.ParentID).Select(x=>x.LeadApplicationID).Contains(dj.ParentID) || context.ctx.tw_LeadInquiries.Where(x=>x.LeadID == context.ParentID).Select(x=>x.LeadInquiryID).Contains(dj.ParentID) || context.ctx.tw_LeadContracts.Where(x=>x.LeadID == context.ParentID).Select(x=>x.LeadContractID).Contains(dj.ParentID));
                    
                    return secondQuery.Apply(context.ctx, modifier);
                }
                finally
                {
                    if (context.ctx != null) context.ctx.Dispose();
                }
            }
            #region Methods for WebScreens menu's Notes
            /// <summary>
            /// Gets the count latest notes for a given ParentID
            /// </summary>
            /// <param name="ParentID">Unique ID of the parent for which to retrieve notes</param>
            /// <param name="count">The number of notes to retrieve</param>
            /// <returns>Returns the 'count' most relevant notes for the specified record</returns>
            public static PagedResult<Full> GetLatest(Guid ParentID, int? count)
            {
                // Rejects an empty Guid for ParentID before any query is built.
                ValidateParameter.EnsureGuidIsNotEmpty<Note>(ParentID, "ParentID", "GetLatest", true);
                if (!count.HasValue)
                    count = 10;
                // First page of count rows, newest first. A null count becomes 10, so by default
                // the 10 most recent notes are returned. This modifier replaces Search's default
                // sort, so sticky notes are not moved to the top.
                QueryModifier modifier = new QueryModifier
                {
                    Paging = new PageBy { Start = 0, Limit = count.Value },
                    Sorts = new List<SortBy>
                            {
                                new SortBy
                                {
                                    PropertyName = "Created",
                                    Direction = SortDirection.DESC
                                }
                            }
                };
                return Note.App.GetByParentID(ParentID, modifier);
            }

            /// <summary>
            /// Gets a specific note given the NoteID
            /// </summary>
            /// <param name="NoteID">Unique ID of the note to retrieve</param>
            /// <returns>Returns the specified note</returns>
            public static Full GetSingleNote(Guid NoteID)
            {                
                // The inner join with tw_NoteTypes means a note whose type row is missing comes
                // back as null, just like a missing note or one that is private to another user.
                var current_user_id = PermissionHelper.CurrentUserID;
                using (var ctx = NewDataContext)
                {
                    var dataBank =
                        from n in ctx.tw_Notes
                        join nt in ctx.tw_NoteTypes on n.NoteTypeID equals nt.NoteTypeID
                        where n.NoteID == NoteID && (!n.IsPrivate || current_user_id == n.CreatedBy)
                        select new
                        {
                            n,
                            nt
                        };
                    var query = dataBank.Select(h => new Note.Full(h.n) { NoteTypeTitle = h.nt.Title });
                    var data = query.FirstOrDefault();

                    if (data == null) return null;                    
                    // The creator name comes from the cached user lookup, not from the query;
                    // UserTitle stays unset if no user is found.
                    var createdBy = Common.Lib.PermissionHelper.GetCachedUser(data.CreatedBy.ToString());
                    if(createdBy != null) data.UserTitle = createdBy.UserName;
                    return data;
                }
            }

            /// <summary>
            /// Fills FullDisplay on each note in place as "(user name, short date) - note text",
            /// using an empty name when the creator is unknown and converting the date to the
            /// client time zone first. A null list is returned unchanged.
            /// </summary>
            public static List<Full> FillDisplay(List<Full> Notes)
            {
                if (Notes != null)
                {
                    foreach (Full note in Notes)
                    {
                        var createdBy = note.CreatedBy.HasValue ? Common.Lib.PermissionHelper.GetCachedUser(note.CreatedBy.Value.ToString()) : null;
                        note.FullDisplay = string.Format("({0}, {1:d}) - {2}", createdBy != null ? createdBy.UserName : "",
                                                        ClientSettingsHelper.NormalizeToClientTimezone(note.Created),
                                                        note.NoteText);
                    }
                }
                return Notes;
            }
            #endregion

        }//end App

        /// <summary>
        /// Used by Search for each row. It prepends a red "sticky" HTML badge to the text of sticky
        /// notes and sets UserTitle from the cached user when CreatedBy has a value.
        /// </summary>
        private static Full FixUp(Full note)
        {
            if (note.Sticky)
            {
                note.NoteText =
                    "<span style=\"font-size: 0.8em; color:White; padding: 2px; background-color: #D00\">sticky</span> " +
                    note.NoteText;
            }
            if (note.CreatedBy.HasValue)
            {
                var user = Common.Lib.PermissionHelper.GetCachedUser(note.CreatedBy.Value.ToString());
                if(user!=null) note.UserTitle = user.UserName;
            }
            return note;
        }
        #endregion
        #region System Filters

        public class SystemFilters
        {
        }

        #endregion
    }
}
