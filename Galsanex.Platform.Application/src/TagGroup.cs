/*
 * Defines the tag group entity, mapped onto the tw_TagGroup data row, with attributes on each
 * property that drive required checks, new-record defaults, sorting, search and display. The
 * nested App class holds the queries: a search that leaves out groups already joined to a given
 * tag, a lookup by title, and the tags joined through tw_TagGroupJoinTags. CascadingDelete runs
 * before a tag group is deleted. On an unconfirmed call it counts the dependent join rows and
 * returns a confirmation warning; on a confirmed call it deletes them inside a read-committed
 * transaction. TagGroupPickList fills a pick list from either the not-in-tag query or a plain
 * search, both sorted by title.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Xml.Serialization;

using Ext = Galsanex.Platform.Application.Data;
using Facade = Galsanex.Platform.Application;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    [GenerateOrderAttribute("TagGroupID", "SubSystemID", "Title", "Description", "Active")]

    [TagGroup.CascadingDelete]

    public class TagGroup : GalsanexPlatformObject<Facade.TagGroup, Ext.tw_TagGroup>, IFilterable
    {

        #region Properties

        /// <summary>
        /// TagGroup ID
        /// </summary>
        [PrimaryKey(), NewValue(NewValue.SpecialValue.NewGuid), IsRequired(), NiceName("Tag Group"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
        public Guid TagGroupID { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        [IsRequired(), NiceName("Title"), Sortable(), DataField(), DoNotEncode(), StringLength(100), Searchable(), NewValue("")]
        public String Title { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [NiceName("Description"), DataField(), DoNotEncode(), Searchable(), NewValue(""), IsTextArea()]
        public String Description { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        [NiceName("Active"), Sortable(), DataField(), DoNotEncode(), BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public Boolean Active { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>

        [IsRequired(), NiceName("Created"), Sortable(), DataField(), DoNotEncode(), Disabled(), NewValue(NewValue.SpecialValue.LocalDatetime), DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]

        public DateTime Created { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [NiceName("Created By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modified Date
        /// </summary>
        [IsRequired(), NiceName("Modified"), Sortable(), DataField(), DoNotEncode(), Disabled(), NewValue(NewValue.SpecialValue.LocalDatetime), DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]

        public DateTime Modified { get; set; }

        /// <summary>
        /// Modified By
        /// </summary>
        [NiceName("Modified By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion Properties

        public TagGroup() { }

        public TagGroup(Ext.tw_TagGroup obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Builds a new PlatformDataContext on every call from this object's connection string,
        /// with a CommandTimeout of 36000 seconds. The caller owns the context and must dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ret = new Ext.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
            return ret;
        }

        /// <summary>
        /// Creates a throwaway TagGroup only to reach the instance GetDataContext from static code.
        /// Each read returns a new context, so every use here is wrapped in a using block.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new TagGroup().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
            }
        }

        public override Type GetEditorViewType()
        {
            return typeof(Views.TagGroupView);
        }


        /// <summary>
        /// Counts the records that match a filter. The given GUID becomes the FilterID of a fresh
        /// QueryModifier, search_query builds the base query, and Apply adds the filter. Count then
        /// runs while the context is still open.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);
                var ret = query.Apply(ctx, modifier).Count();
                return ret;
            }
        }

        public override int GetSystemClassId()
        {
            return 18;
        }

        public override string SecurableName
        {
            get
            {
                return "TagGroup";
            }
        }

        #region App

        public class App : GalsanexCrudApplicationLogic<Facade.TagGroup, Ext.tw_TagGroup, Full, Guid, App>
        {
            /// <summary>
            /// Returns the groups that have no join row for TagID. For example, if the tag is
            /// joined to groups A and B, the result is every other group that matches the modifier.
            /// The inner Where/Select/Contains is negated, so LINQ to SQL sends it as one query
            /// with a subquery rather than loading the join table.
            /// </summary>
            public static PagedResult<Full> GetNotInTag(Guid TagID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = TagGroupJoinTag.App.table(ctx);
                    var query = TagGroup.App.search_query(ctx, modifier)
                        .Where(a => false == table.Where(b => b.TagID == TagID).Select(b => b.TagGroupID).Contains(a.TagGroupID));
                    var ret = query.Apply(ctx, modifier);
                    return ret;
                }
            }

            /// <summary>
            /// Finds a group by exact title match and returns null when none matches. The query has
            /// no ordering, so if several groups share a title, FirstOrDefault may return any one
            /// of them.
            /// </summary>
            public static TagGroup Get(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    var ret = ctx.tw_TagGroups.Where(tg => tg.Title == Title)
                        .Select(tg => new TagGroup(tg))
                        .FirstOrDefault();

                    return ret;
                }
            }

            /// <summary>
            /// Inner-joins tw_Tags to the join table and keeps only the rows for this group, so a
            /// tag with two join rows to the group appears twice.
            /// </summary>
            public static List<Tag> GetTags(Guid TagGroupID)
            {
                using (var ctx = NewDataContext)
                {
                    var Query = from tag in ctx.tw_Tags
                                join tgt in ctx.tw_TagGroupJoinTags on tag.TagID equals tgt.TagID
                                where tgt.TagGroupID == TagGroupID
                                select new Tag(tag);

                    // ToList runs the deferred query before the using block disposes the context;
                    // returning Query unevaluated would fail when enumerated later.
                    return Query.ToList();
                }
            }
        }
        #endregion App

        #region SystemFilters

        public class SystemFilters
        {

        }
        #endregion SystemFilters

        #region CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Input that is not a TagGroup is returned as Success without any checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                TagGroup to_delete_real = to_delete as TagGroup;
                if (to_delete_real == null) return ret;

                // The transaction is completed only when every result succeeded. Otherwise
                // disposing the scope rolls back any join-row deletes already made.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string also_deleting_message = "";

                    int tag_group_deleting_count = 0;

                    //Tag Group Join Tag to be deleted
                    PagedResult<TagGroupJoinTag.Full> TagGroupJoinTags = TagGroupJoinTag.App.GetByTagGroupID(to_delete_real.TagGroupID);
                    if (TagGroupJoinTags != null && TagGroupJoinTags.TotalRecords > 0)
                    {
                        // Confirmed path: deletes each join row through the generic CRUD Delete
                        // and merges each result into ret with +=, so one failure makes the whole
                        // result unsuccessful.
                        if (Confirmed)
                        {
                            foreach (var TagGroupJoinTag in TagGroupJoinTags)
                            {
                                ret += GalsanexCrudApplicationLogic<Facade.TagGroupJoinTag, Ext.tw_TagGroupJoinTag, Facade.TagGroupJoinTag.Full, Guid, Facade.TagGroupJoinTag.App>.Delete(TagGroupJoinTag.TagGroupJoinTagID, true);
                            }
                        }
                        else
                        {
                            //Else confirming, show the message
                            tag_group_deleting_count = TagGroupJoinTags.TotalRecords.GetValueOrDefault();
                            // Unconfirmed path: nothing is deleted, only described. With 3 join
                            // rows the message gains "<b>3</b> Tag Group Join Tags will also be
                            // deleted.<br/>".
                            if (tag_group_deleting_count > 0) also_deleting_message += $"<b>{tag_group_deleting_count}</b> Tag Group Join Tags will also be deleted.<br/>";
                        }

                    }

                    // The message is filled only on the unconfirmed path, so this ConfirmDelete
                    // warning is never added to a confirmed call. It is also skipped when there
                    // are no join rows.
                    if (!string.IsNullOrEmpty(also_deleting_message) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmDelete, Message = "Are you sure you want to delete this record?<br/><br/>" + also_deleting_message });

                    if (ret.WasSuccessful)
                        ts.Complete();

                    return ret;
                }
            }
        }
        #endregion CascadingDelete

        #region Full

        /// <summary>
        /// Extends the facade with a Tags list. The object and object-array constructors copy
        /// values into the new instance through ApplicationCommon.Apply.
        /// </summary>
        [XmlType("TagGroupFull", Namespace = "https://schemas.vendor.example/schemas/TagGroupFull")]
        public class Full : Facade.TagGroup, IExtend<Facade.TagGroup, Full>
        {
            public Full() : base() { }
            public Full(Object obj)
                : base()
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
                : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            public List<Tag> Tags { get; set; }
        }
        #endregion Full

        #region TagGroupPickList

        public class TagGroupPickList : PickList
        {
            /// <summary>
            /// Treats key as a ParameterDictionary, or uses an empty one when it is not. A
            /// non-empty TagID selects the groups not yet joined to that tag; otherwise a plain
            /// Search runs. Both use default sorting by Title.
            /// </summary>
            public override List<PickListItem> GetItems(Object key)
            {
                List<PickListItem> ret = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Facade.TagGroup.Full> query_res = null;

                Boolean should_search = true;
                ParameterDictionary params_dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (params_dict != null)
                {
                    if (should_search)
                    {
                        Guid TagID = params_dict.GetValueOr("TagID", Guid.Empty);
                        if (TagID != Guid.Empty)
                        {
                            query_res = Facade.TagGroup.App.GetNotInTag(TagID, modifier);
                            should_search = false;
                        }
                    }
                }

                if (should_search) query_res = Facade.TagGroup.App.Search(modifier);

                // Returns a single "None to display" item instead of an empty list, so the picker
                // always has an entry.
                if (query_res == null || query_res.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display")
                    };
                }

                foreach (var curr in query_res)
                {
                    // Each item shows the Title and carries the TagGroupID GUID as a string value.
                    ret.Add(new PickListItem(curr.Title.ToString(), curr.TagGroupID.ToString()));
                }
                return ret;

            }

            /// <summary>
            /// The setter ignores assignments, so the pick list always operates on TagGroup.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Facade.TagGroup); } set { } }

            public override Type FinderType { get { return typeof(Views.TagGroupView); } }
        }

        #endregion TagGroupPickList
    }
}
