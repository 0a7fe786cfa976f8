/*
 * Defines the tag record stored in tw_Tag, along with the logic to look up, create, rename, merge
 * and delete tags, and to attach them to other records as TagJoin rows. Every static helper in App
 * opens its own PlatformDataContext through NewDataContext and disposes it before returning.
 * GetOrCreateByName is shared by ReconcileTagsFor and both MassTag overloads, and it saves any new
 * tag before the joins are written. CascadingDelete either removes or counts a tag's TagJoin and
 * TagGroupJoinTag links before the tag itself is deleted. TagPickList builds option lists from
 * GetNotInTagGroup, GetNotInParent or a plain Search, depending on the keys it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using System.Linq.Expressions;
using Tag = Galsanex.Platform.Application.Tag;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The nested CascadingDelete and ExpandsTrait classes declared further down are attached here
    /// as attributes, so the delete and expand hooks for Tag come from this declaration;
    /// GenerateOrder names only TagID, Name and Active.
    /// </summary>
    [GenerateNiceView(), GenerateOrder(
        new string[] { "TagID", "Name", "Active" })]
    [Tag.CascadingDelete]
    [Tag.ExpandsTrait]
    [SimilarTrait()]
    [MergableTrait("Name")]
    public class Tag : GalsanexPlatformObject<Tag, tw_Tag>, IFilterable
    {
        // Key generated as a fresh Guid for new tags; it is hidden and disabled in views, and
        // TagJoin and TagGroupJoinTag rows point at it.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Tag")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid TagID { get; set; }

        // Must be unique and at most 100 characters; GetByName, GetListFromArray, ReconcileTagsFor
        // (via join titles) and the pick list all identify tags by this text.
        [IsRequired]
        [NiceName("Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable()]
        [NewValue("")]
        [SimilarityCheck]
        [UniqueValue]
        public string Name { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public bool Active { get; set; }

        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool IsPublic { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.TimeDate)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.TimeDate)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        public Tag()
            : base()
        { }

        // Wraps a tw_Tag row; GetListFromArray and GetByName use it to project query rows into Tag
        // objects.
        public Tag(tw_Tag obj)
            : base(obj)
        { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL measures CommandTimeout in seconds; the value applies to every context
            // created through NewDataContext.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Builds a throwaway Tag only to reach the instance GetDataContext, so each access returns
        // a new context that the caller must dispose, as every caller here does with using.
        protected static PlatformDataContext NewDataContext { get { return new Tag().GetDataContext() as PlatformDataContext; } }

        public override Type GetEditorViewType()
        {
            return typeof(TagView);
        }

        // Reachable only through IFilterable; runs the normal tag search restricted to the given
        // filter or filter condition and returns the matching row count, without paging.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);
                var result = query.Apply(ctx, modifier).Count();
                return result;
            }
        }

        // Fixed class identifier; MassTag reads the same method from other types to fill
        // ParentSystemClassID on the joins it creates.
        public override int GetSystemClassId()
        {
            return 15;
        }

        public override string SecurableName
        {
            get
            {
                return "Tag";
            }
        }

        /// <summary>
        /// The Application Layer Logic for this class
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Tag, tw_Tag, Full, Guid, App>
        {
            /// <summary>
            /// Only commas separate names in ConvertTagStringToList; surrounding spaces are trimmed
            /// afterwards.
            /// </summary>
            private static readonly char[] _taglistseparator = new char[] { ',' };

            /// <summary>
            /// Anti-join: returns searched tags whose TagID appears in no TagJoin row for ParentID.
            /// Example: if the parent carries tags A and B and the search finds A, B and C, only C
            /// is returned. The modifier then applies to the reduced set.
            /// </summary>
            public static PagedResult<Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = TagJoin.App.table(ctx);
                    var query = App.search_query(ctx, modifier);
                    var tags = query.Where(a => !table.Where(b => b.ParentID == ParentID).Select(b => b.TagID).Contains(a.TagID)).Apply(ctx, modifier);
                    return tags;
                }
            }

            /// <summary>
            /// Same anti-join as GetNotInParent, except the excluded IDs come from the
            /// TagGroupJoinTag rows for the given group; the pick list uses it to offer tags not
            /// yet in a group.
            /// </summary>
            public static PagedResult<Full> GetNotInTagGroup(Guid TagGroupID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = TagGroupJoinTag.App.table(ctx);
                    var query = App.search_query(ctx, modifier);
                    var tags = query.Where(a => !table.Where(b => b.TagGroupID == TagGroupID).Select(b => b.TagID).Contains(a.TagID)).Apply(ctx, modifier);
                    return tags;
                }
            }

            /// <summary>
            /// When "TagIDOrName" holds text, that text decides which record is updated and
            /// PrimaryKeyID is ignored. A Guid string targets that tag directly; any other text
            /// becomes the new Name for the tag named by Changes["TagID"]. Example: "Urgent" with
            /// TagID X renames X to Urgent, and "Urgent" without any TagID throws.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var fuzzy = Changes.GetValueOr<string>("TagIDOrName", null);
                if (!String.IsNullOrEmpty(fuzzy))
                {
                    Guid tagid;
                    try
                    {
                        // The Guid constructor throws for text that is not in Guid format, and
                        // that exception is what routes the value into the rename branch.
                        tagid = new Guid(fuzzy);
                    }
                    catch (Exception)
                    {
                        // Name is written into Changes before the TagID check, so the dictionary
                        // is modified even when the method then throws.
                        Changes["Name"] = fuzzy;
                        var trypk = Changes.GetValueOr<Guid?>("TagID", null);
                        if (trypk == null) throw new Exception("Please provide a TagID to UpdateFuzzy!");
                        else return GalsanexCrudApplicationLogic<Tag, tw_Tag, Full, Guid, App>.Update((Guid)trypk, Changes);
                    }
                    // Both keys are set so that the base update and anything reading Changes see
                    // the parsed ID rather than a stale value.
                    Changes["TagID"] = tagid;
                    Changes["PrimaryKeyID"] = tagid;

                    return GalsanexCrudApplicationLogic<Tag, tw_Tag, Full, Guid, App>.Update(tagid, Changes);
                }
                else
                {
                    return GalsanexCrudApplicationLogic<Tag, tw_Tag, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                }
            }

            /// <summary>
            /// Splits on commas and trims each piece; empty pieces are kept. Example: "red,
            /// blue,,green" gives "red", "blue", "" and "green"; null or empty input gives an empty
            /// list.
            /// </summary>
            public static List<string> ConvertTagStringToList(string taglist)
            {
                List<string> tags = new List<string>();
                if (!string.IsNullOrEmpty(taglist))
                {
                    string[] tagsString = taglist.Split(_taglistseparator);
                    foreach (var tag in tagsString) tags.Add(tag.Trim());
                }
                return tags;
            }

            /// <summary>
            /// Matches Name against the whole array in one query; names without a tag are simply
            /// absent, so the list can be shorter than the input.
            /// </summary>
            public static List<Tag> GetListFromArray(string[] taglist)
            {
                using (PlatformDataContext ctx = Tag.NewDataContext)
                {
                    var tag_query = ctx.tw_Tags.Where(tag => taglist.Contains(tag.Name)).Select(tag => new Tag(tag));
                    var tagList = tag_query.ToList();
                    return tagList;
                }
            }

            /// <summary>
            /// Exact Name match; returns null when no tag has that name and the first row
            /// otherwise.
            /// </summary>
            public static Tag GetByName(string name)
            {
                using (PlatformDataContext ctx = Tag.NewDataContext)
                {
                    var query = ctx.tw_Tags.Where(t => t.Name == name).Select(t => new Tag(t));
                    var result = query.FirstOrDefault();
                    return result;
                }
            }

            /// <summary>
            /// Merge all tagJoins and tagGroupJoinTags from one tagID into another and delete the original.
            /// </summary>
            /// <param name="DeleteTagID"></param>
            /// <param name="MergeIntoTagID"></param>
            public static ValidationResultCollection Merge(Guid DeleteTagID, Guid MergeIntoTagID)
            {
                // Both IDs are checked before any data is touched. The steps then run in order,
                // and each one runs only if everything before it succeeded: TagJoin links move
                // first, then group links, then other Guid references, and the old tag is deleted
                // last.
                ValidateParameter.EnsureGuidIsNotEmpty<Tag.App>(DeleteTagID, "DeleteTagID", "Merge");
                ValidateParameter.EnsureGuidIsNotEmpty<Tag.App>(MergeIntoTagID, "MergeIntoTagID", "Merge");

                var result = ValidationResultCollection.Success;
                using (var ctx = Tag.NewDataContext)
                {
                    result += TagJoin.App.Combine(DeleteTagID, MergeIntoTagID);
                    if (result.WasSuccessful) result += TagGroupJoinTag.App.Combine(DeleteTagID, MergeIntoTagID);

                    // tw_Tag is excluded, so the old tag's own row keeps its ID until the Delete
                    // below removes it.
                    if (result.WasSuccessful) result += FindGuid.ReplaceGuid(DeleteTagID, MergeIntoTagID, ctx, new List<string> { "tw_Tag" });
                    // The true argument is passed as Confirmed to the cascading delete, so any
                    // links not moved by the steps above are removed rather than reported as a
                    // warning.
                    if (result.WasSuccessful) result += Delete(DeleteTagID, true);
                }
                return result;
            }

            /// <summary>
            /// Creates and saves a tag under the exact name given when none exists. A failed save
            /// throws instead of returning a validation result, so callers either get a saved tag
            /// or an exception.
            /// </summary>
            public static Tag GetOrCreateByName(string name)
            {
                var result = GetByName(name);
                if (result == null)
                {
                    result = New();
                    result.Name = name;
                    var saved = App.Update(result);
                    if (!saved.WasSuccessful) throw new Exception("The tag '" + name + "' could not be saved.");
                }
                return result;
            }

            /// <summary>
            /// Only adds joins and never removes existing ones. Each name is trimmed and compared
            /// with the titles of the parent's current joins; a missing name gets its tag fetched
            /// or created and a new join saved on its own. Empty TagNames returns success without
            /// touching the database.
            /// </summary>
            public static ValidationResultCollection ReconcileTagsFor(Guid ParentID, int ParentSystemClassID,
                                                                      params string[] TagNames)
            {
                var result = ValidationResultCollection.Success;
                if (TagNames.Length > 0)
                {
                    var joins = TagJoin.App.GetByParentID(ParentID);
                    foreach (var tagname in TagNames)
                    {
                        var useTagName = tagname.Trim();
                        // A null join list counts as "no current tags", so every name gets a new
                        // join.
                        var currentTag = joins != null && joins.Where(x => x.TagTitle == useTagName).Count() > 0;
                        if (!currentTag)
                        {
                            var tag = Tag.App.GetOrCreateByName(useTagName);
                            var tagjoin = TagJoin.App.NewWithTagID(tag.TagID);
                            tagjoin.ParentID = ParentID;
                            tagjoin.ParentSystemClassID = ParentSystemClassID;
                            result += TagJoin.App.Update(tagjoin);
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Adds a tag to the search results.  Must provide an entire method instance in the form of GET /api/People/ regardless of if REST was actually used
            /// </summary>
            public static ValidationResultCollection MassTag(Type ThingType, MethodConfiguration Method, QueryModifier modifier, string TagName, bool Active)
            {
                using (var ctx = Tag.NewDataContext)
                {
                    var result = ValidationResultCollection.Success;
                    // Returns before any lookup or tag creation takes place.
                    if (string.IsNullOrEmpty(TagName)) return result += ValidationResult.InvalidField("TagName", "Please provide a tag.");

                    //grab the one list of all the people's IDs
                    var thing = Activator.CreateInstance(ThingType);
                    // ThingType needs a parameterless constructor for Activator.CreateInstance.
                    // The instance exists only to read its key names and class id.
                    var ITLO = thing as IGalsanexLinqObject;
                    if (ITLO == null) throw new Exception("The ThingType in MassTag MUST extend IGalsanexLinqObject but it does not. (" + ThingType.FullName + ")");
                    var pks = ITLO.PrimaryKeyNames;
                    // Only the first primary key name is used, and its value is read as a Guid
                    // from each returned object.
                    var pk = pks.FirstOrDefault();
                    if (string.IsNullOrEmpty(pk)) throw new Exception("The type provided to MassTag does not have a Primary Key!?? (" + ThingType.FullName + ")");

                    //paging should not be an issue when assiging tags, but it is dehydrating the entire people list.
                    //    so just skip it for now.
                    modifier = modifier ?? new QueryModifier();
                    // Paging is cleared so that the invoked method returns every matching row
                    // rather than one page. This also changes the modifier object the caller
                    // passed in.
                    modifier.Paging = null;

                    //grab the search
                    var parms = new ParameterDictionary();
                    parms.AddQueryModifiers(modifier);
                    // ThingType must also implement IGalsanexPlatformObject, or this cast yields
                    // null.
                    var systemclassid = (ITLO as IGalsanexPlatformObject).GetSystemClassId();
                    // The configured method runs with the search parameters, and its result is
                    // enumerated as a plain IEnumerable.
                    var things = Method.Invoke(parms) as System.Collections.IEnumerable;
                    // The tag is saved through its own context here, so a newly created tag stays
                    // saved even if the join inserts below fail.
                    var tag = GetOrCreateByName(TagName);

                    //check for duplicates
                    var joins = TagJoin.App.GetByTagID(tag.TagID);

                    //iterate through the things
                    var actor = PermissionHelper.CurrentUserID;
                    foreach (var obj in things)
                    {
                        // The existing joins for this tag were loaded once before the loop, and an
                        // object is skipped when one of them already has its key as ParentID.
                        var pk_str = obj.GetValue<Guid>(pk);
                        var currentJoin = joins.Where(x => x.ParentID == pk_str).Count() > 0;
                        if (!currentJoin)
                        {
                            var join = new tw_TagJoin()
                            {
                                TagJoinID = Guid.NewGuid(),
                                TagID = tag.TagID,
                                Active = Active,
                                ParentID = pk_str,
                                ParentSystemClassID = systemclassid,
                                Created = DateTime.UtcNow,
                                CreatedBy = actor,
                                Modified = DateTime.UtcNow,
                                ModifiedBy = actor,
                            };
                            // Rows are only queued on this context; nothing reaches the database
                            // until SubmitChanges.
                            ctx.tw_TagJoins.InsertOnSubmit(join);
                        }
                    }
                    try
                    {
                        // All queued joins are written in a single SubmitChanges, and a failure is
                        // added to the result instead of being thrown.
                        ctx.SubmitChanges();
                    }
                    catch (Exception ex)
                    {
                        var e = ex.GetActualException();
                        result.Add(e);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Same flow as the other overload, but the parent IDs and their class id are supplied
            /// directly instead of being produced by invoking a search method.
            /// </summary>
            public static ValidationResultCollection MassTag(List<Guid> ParentIDs, int ParentSystemClassID, string TagName, bool Active)
            {
                using (var ctx = Tag.NewDataContext)
                {
                    var result = ValidationResultCollection.Success;
                    if (string.IsNullOrEmpty(TagName)) return result += ValidationResult.InvalidField("TagName", "Please provide a tag.");

                    var tag = GetOrCreateByName(TagName);

                    //check for duplicates
                    var joins = TagJoin.App.GetByTagID(tag.TagID);

                    //iterate through the parents
                    var actor = PermissionHelper.CurrentUserID;
                    foreach (var parentid in ParentIDs)
                    {
                        // Checked against the joins loaded before the loop, not against rows
                        // queued earlier in this loop.
                        var currentJoin = joins.Where(x => x.ParentID == parentid).Count() > 0;
                        if (!currentJoin)
                        {
                            var join = new tw_TagJoin()
                            {
                                TagJoinID = Guid.NewGuid(),
                                TagID = tag.TagID,
                                Active = Active,
                                ParentID = parentid,
                                ParentSystemClassID = ParentSystemClassID,
                                Created = DateTime.UtcNow,
                                CreatedBy = actor,
                                Modified = DateTime.UtcNow,
                                ModifiedBy = actor,
                            };
                            ctx.tw_TagJoins.InsertOnSubmit(join);
                        }
                    }
                    try
                    {
                        ctx.SubmitChanges();
                    }
                    catch (Exception ex)
                    {
                        var e = ex.GetActualException();
                        result.Add(e);
                    }
                    return result;
                }
            }
        }

        public class SystemFilters
        {

        }

        public class ExpandsTrait : global::Galsanex.Common.Lib.Application.ExpandsTrait
        {
            /// <summary>
            /// Turns a bare value into a parameter set that fills only Name. Example: "Urgent"
            /// becomes { Name: "Urgent" }.
            /// </summary>
            public override ParameterDictionary Expand(string From)
            {
                ParameterDictionary p = new ParameterDictionary();
                p.Add("Name", From);
                return p;
            }
        }

        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Works in two modes. When Confirmed is false, it only counts linked TagGroupJoinTag
            /// and TagJoin rows and returns a Confirm-level warning listing those counts. When
            /// Confirmed is true, it deletes those links first. Objects that are not a Tag pass
            /// with success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                var o = to_delete as Tag;
                if (o == null) return results;

                // Both lookups and any link deletions share this read-committed scope.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string warningSuffix = "";
                    int warningCount = 0;

                    //find all TagGroupJoinTags with this TagID
                    var taggroupjointags = TagGroupJoinTag.App.GetByTagID(o.TagID);
                    // A null result or a zero total means there are no group links to handle.
                    if (taggroupjointags != null && taggroupjointags.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (TagGroupJoinTag.Full tagGroupJoinTag in taggroupjointags)
                                results += TagGroupJoinTag.App.Delete(tagGroupJoinTag.TagGroupJoinTagID, true);
                        }
                        else
                        {
                            // Example: 3 group links and 5 tag joins produce one message with two
                            // lines, "3 Tag Group Join Tags…" followed by "5 Tag Joins…".
                            warningCount = taggroupjointags.TotalRecords.GetValueOrDefault();
                            if (warningCount > 0) warningSuffix += String.Format("<b>{0}</b> Tag Group Join Tags will also be deleted.<br/>", warningCount);
                        }
                    }

                    //find all TagJoins with this TagID
                    var tagjoins = Platform.Application.TagJoin.App.GetByTagID(o.TagID);
                    if (tagjoins != null && tagjoins.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (TagJoin.Full tagjoin in tagjoins)
                                results += TagJoin.App.Delete(tagjoin.TagJoinID, true);
                        }
                        else
                        {
                            warningCount = tagjoins.TotalRecords.GetValueOrDefault();
                            if (warningCount > 0) warningSuffix += String.Format("<b>{0}</b> Tag Joins will also be deleted.<br/>", warningCount);
                        }
                    }

                    //If warnings, add a warning to the return
                    if (!String.IsNullOrEmpty(warningSuffix) && results.WasSuccessful) results.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + warningSuffix
                    });

                    // The scope is completed only when every deletion succeeded, so failed runs do
                    // not complete it.
                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }
            }
        }

        // Gives Full its own XML type name so it serializes separately from the base Tag type.
        [XmlType("TagFull", Namespace = "https://www.jalmevo.com/schemas/TagFull")]
        public class Full : Tag, IExtend<Tag, Full>
        {
            public Full() { }

            /// <summary>
            /// Fills this instance from another object or from an argument array through
            /// ApplicationCommon.Apply; the parameterless constructor leaves the defaults.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        public class TagPickList : PickList
        {
            /// <summary>
            /// Choice order: a TagGroupID offers tags not in that group; otherwise a ParentID
            /// offers tags not on that parent; otherwise a plain search runs. Results are sorted by
            /// Name by default, and a "Search" key narrows any of the three by name.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var result = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Name");

                PagedResult<Tag.Full> tags = null;
                var noResults = true;
                // A key that is not a ParameterDictionary is treated as an empty one, so the null
                // checks below always pass.
                var ctx_data = key as ParameterDictionary ?? new ParameterDictionary();

                if (ctx_data != null)
                {
                    //search by name
                    if (ctx_data.ContainsKey("Search"))
                    {
                        var search = ctx_data["Search"] as string;
                        modifier.Searches = new List<SearchTerm>() { new SearchTerm() { PropertyName = "Name", Value = search } };
                    }

                    //if searching by TagGroupID, show all tags NOT in that tag group
                    if (noResults)
                    {
                        // A missing or empty Guid skips this branch, and the ParentID check runs
                        // next.
                        var taggroupid = ctx_data.GetValueOr<Guid>("TagGroupID", default(Guid));
                        if (taggroupid != default(Guid))
                        {
                            tags = Tag.App.GetNotInTagGroup(taggroupid, modifier);
                            noResults = false;
                        }
                    }

                    //else if searching by ParentID, show all tags for a person not already applied to thier profile
                    if (noResults)
                    {
                        var parentid = ctx_data.GetValueOr<Guid>("ParentID", default(Guid));
                        if (parentid != default(Guid))
                        {
                            tags = Tag.App.GetNotInParent(parentid, modifier);
                            noResults = false;
                        }
                    }
                }

                //search for the TagID
                if (ctx_data != null && ctx_data.ContainsKey("TagID"))
                {
                    // The TagID search is added after the group and parent queries have already
                    // run, so it only affects the plain Search below.
                    var filter_tagid = ctx_data["TagID"];
                    if(filter_tagid != null) modifier.AddSearch("TagID", filter_tagid.ToString());
                }

                //else just search as normal
                if (noResults) tags = Tag.App.Search(modifier);
                // An empty result becomes a single "None to display" item with a null value rather
                // than an empty list.
                if (tags == null || tags.TotalRecords == 0)
                {
                    //none to show
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (var key_item in tags)
                    {
                        // Each item pairs the tag's Name as display text with its TagID as the
                        // value.
                        result.Add(new PickListItem(key_item.Name.ToString(), key_item.TagID.ToString()));
                    }
                    return result;
                }
            }

            /// <summary>
            /// The setter discards any value, so this always reports Tag.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(Tag); }
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(TagView); }
            }
        }
    }
}
