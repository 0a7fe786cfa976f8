/*
 * Stores and manages links between a tag and a parent item, where a parent is identified by
 * ParentID and ParentSystemClassID, and each link carries an Active flag and audit fields. The
 * nested App class wraps the generic CRUD logic with lookups, creation helpers and link
 * operations. Most lookups add a column filter to a QueryModifier and hand it to Search. Composite
 * pairs a link with its Tag, and composite saves write the Tag first and then the link inside one
 * read-committed transaction, completing it only when both succeed. Full adds parent-type, tag and
 * parent titles for display, and TagJoinPickList lists links by their ID.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;

using System.Xml.Serialization;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The class attributes bind this type to the tw_TagJoin row through the TagID column, fix the
	/// generated column order and attach the nested CascadingDelete class.
	/// </summary>
	[JoinTrait(typeof(Data.tw_TagJoin), typeof(TagsTrait), "TagID")]
	[GenerateOrder( "TagJoinID", "TagID", "ParentID", "ParentSystemClassID", "Active")][TagJoin.CascadingDelete]	public class TagJoin : GalsanexPlatformObject<TagJoin, global::Galsanex.Platform.Application.Data.tw_TagJoin>
	{


		/// <summary>
		/// 
		/// 
		/// SqlType(uniqueidentifier)
		///</summary>
		[PrimaryKey] [NewValue(NewValue.SpecialValue.NewGuid)] [IsRequired] [NiceName( "Tag Join") ][Sortable()][DataField][DoNotEncode()][Hidden] [Disabled]
		public System.Guid TagJoinID { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(uniqueidentifier)
		///</summary>
		[PicklistField(PicklistName = typeof(Tag.TagPickList), Mode=PicklistMode.Edit, JITDisplayPropertyName="TagTitle") ][ForeignKey(typeof(Tag), "Name", "TagTitle", "Tag") ]
		[IsRequired] [NiceName( "Tag") ][Sortable()][DataField][DoNotEncode()]
		public System.Guid TagID { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(uniqueidentifier)
		///</summary>
		[IsRequired] [NiceName( "Item Title") ][Sortable()][DataField][DoNotEncode()]
		public System.Guid ParentID { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(int)
		///</summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode=PicklistMode.Select) ][ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type") ]
		[IsRequired] [NiceName( "Item Type") ][Sortable()][DataField][DoNotEncode()]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(Bit)
		///</summary>
		[NiceName( "Active") ][Sortable()][DataField][DoNotEncode()][BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")] [NewValue(true)]
		public System.Boolean Active { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(DateTime)
		///</summary>
		[IsRequired] [NiceName( "Created") ][Sortable()][DataField][DoNotEncode()] [NewValue(NewValue.SpecialValue.NowDateTime)] [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)] [Disabled]
		public System.DateTime Created { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(uniqueidentifier)
		///</summary>
		[NiceName( "Created By") ][Sortable()][DataField][DoNotEncode()][Disabled]
		public System.Guid? CreatedBy { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(DateTime)
		///</summary>
		[IsRequired] [NiceName( "Modified") ][Sortable()][DataField][DoNotEncode()][Disabled] [NewValue(NewValue.SpecialValue.NowDateTime)] [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public System.DateTime Modified { get; set; }

		/// <summary>
		/// 
		/// 
		/// SqlType(uniqueidentifier)
		///</summary>
		[NiceName( "Modified By") ][Sortable()][DataField][DoNotEncode()][Disabled]
		public System.Guid? ModifiedBy { get; set; }

		public TagJoin() { }
		public TagJoin(global::Galsanex.Platform.Application.Data.tw_TagJoin obj) : base(obj) { }


		/// <summary>
		/// Each call builds a new PlatformDataContext from the base connection string with a
		/// 36000-second command timeout, and the caller owns and must dispose it, as
		/// SearchComposites and Get do with using.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext() { return new global::Galsanex.Platform.Application.Data.PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 }; }
		/// <summary>
		/// Creates a throwaway TagJoin only to reach GetDataContext, so every read of this property
		/// returns a fresh context.
		/// </summary>
		protected static global::Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext { get { return new TagJoin().GetDataContext() as global::Galsanex.Platform.Application.Data.PlatformDataContext; } }
		/// <summary>
		/// Every call throws, so no caller can obtain a system class id for this type.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type TagJoin does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				                    
				return "TagJoin";
				 
			}
		}






		/// <summary>
		/// The generic arguments are the entity, its tw_TagJoin row, Full as the search result
		/// type, Guid as the key type and this class itself.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<global::Galsanex.Platform.Application.TagJoin, global::Galsanex.Platform.Application.Data.tw_TagJoin, global::Galsanex.Platform.Application.TagJoin.Full, System.Guid, global::Galsanex.Platform.Application.TagJoin.App>
		{

		    
		    /// <summary>
		    /// The filter is added to the modifier object passed in, so a caller reusing that
		    /// modifier keeps the ParentSystemClassID filter on later searches; the type string is
		    /// typeof(int).ToString(), i.e. "System.Int32".
		    /// </summary>
		    public static PagedResult<TagJoin.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
		    {
		        // A null modifier is replaced so an unfiltered, unsorted search can still be
		        // narrowed.
		        modifier      = modifier ?? new QueryModifier();		        
		        modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).ToString(), ParentSystemClassID.ToString()));
		        return TagJoin.App.Search(modifier);
		    }

		    
		    /// <summary>
		    /// Passes ParentSystemClassID as a preset value to the generic New, which returns an
		    /// unsaved object.
		    /// </summary>
		    public static TagJoin NewWithParentSystemClassID(int ParentSystemClassID)
		    {
		        var obj                    = TagJoin.App.New(new ParameterDictionary()
		            .AddTo("ParentSystemClassID", ParentSystemClassID)            			);
		        return obj;
		    }

		    
		    /// <summary>
		    /// Same pattern as GetByParentSystemClassID, filtering on the Guid TagID column and
		    /// mutating any modifier passed in.
		    /// </summary>
		    public static PagedResult<TagJoin.Full> GetByTagID(System.Guid TagID, QueryModifier modifier = null)
		    {
		        modifier      = modifier ?? new QueryModifier();		        
		        modifier.AddColumnFilter(new ColumnFilter("TagID", typeof(System.Guid).ToString(), TagID.ToString()));
		        return TagJoin.App.Search(modifier);
		    }

		    
		    public static TagJoin NewWithTagID(System.Guid TagID)
		    {
		        var obj                    = TagJoin.App.New(new ParameterDictionary()
		            .AddTo("TagID", TagID)            			);
		        return obj;
		    }

		    
		    /// <summary>
		    /// Builds an unsaved link and sets only its parent fields; TagID is left for the caller
		    /// to fill, as AddTo and NewComposite do.
		    /// </summary>
		    public static TagJoin New(System.Guid ParentID, int ParentSystemClassID)
		    {
		        var obj                    = TagJoin.App.New();
		        obj.ParentID = ParentID;
		        obj.ParentSystemClassID = ParentSystemClassID;
		        return obj;
		    }

		    
		    /// <summary>
		    /// Lists the links of one parent, adding a ParentID filter to the given or a new
		    /// modifier.
		    /// </summary>
		    public static PagedResult<TagJoin.Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
		    {
		        modifier      = modifier ?? new QueryModifier();		        
		        modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
		        return TagJoin.App.Search(modifier);
		    }

		    
		    /// <summary>
		    /// Adds a tag to a parent unless that parent already has a link with this TagID; for
		    /// example, if parent P already links tag T, AddTo(T, P, c) writes nothing and returns
		    /// Success, otherwise it saves a new link and returns that save's result.
		    /// </summary>
		    public static ValidationResultCollection AddTo(System.Guid TagID, System.Guid ParentID, int ParentSystemClassID)
		    {
		        var exists = false;
		        // No Active filter is applied, so an inactive existing link also counts as present
		        // and is not reactivated.
		        var likes = TagJoin.App.GetByParentID(ParentID, null);
		        if (likes != null && likes.TotalRecords > 0)
		        {
		            foreach (var l in likes)
		            {
		                if (l.TagID == TagID)
		                {
		                    exists = true;
		                    break;
		                }
		            }
		        }
		        if (!exists)
		        {
		            var o = TagJoin.App.New(ParentID, ParentSystemClassID);
		            o.TagID = TagID;
		            return TagJoin.App.Update(o);
		        }
		        return ValidationResultCollection.Success;
		    }

		    
		    /// <summary>
		    /// Deletes every link of the parent inside one transaction, stopping at the first
		    /// failed delete and completing the transaction only if every delete succeeded.
		    /// </summary>
		    public static ValidationResultCollection DeleteByParentID(System.Guid ParentID)
		    {
		        using (var tran = TransactionHelper.NewReadCommitted())
		        {
		            var resultc = ValidationResultCollection.Success;
		            PagedResult<TagJoin.Full> folder_items = TagJoin.App.GetByParentID(ParentID, null);

		            if (folder_items != null)
		            {
		                foreach (var fi in folder_items)
		                {
		                    var result = TagJoin.App.Delete(fi, true);
		                    // Results are summed so warnings and errors from each delete reach the
		                    // caller.
		                    resultc = resultc + result;
		                    if (!result.WasSuccessful)
		                    {
		                        break;
		                    }
		                }
		            }

		            if (resultc.WasSuccessful)
		                tran.Complete();
		            return resultc;
		        }
		    }

		    
		    /// <summary>
		    /// Returns one entry per link of the tag whose parent differs from ParentID, including
		    /// inactive links, so a parent linked twice to the tag appears twice.
		    /// </summary>
		    public static List<AlsoUsedBy> GetAlsoUsedBy(System.Guid ParentID, System.Guid TagID)
		    {
		        List<AlsoUsedBy> results = new List<AlsoUsedBy>();
		        QueryModifier modifier = new QueryModifier();
		        PagedResult<TagJoin.Full> folderItems = TagJoin.App.GetByTagID(TagID, modifier);

		        foreach (var item in folderItems)
		        {
		            if (item.ParentID != ParentID)
		                results.Add(new AlsoUsedBy()
		                {
		                    ParentID = item.ParentID,
		                    ParentSystemClassID = item.ParentSystemClassID,
		                    ParentTitle = item.ParentTitle,
		                    ParentSystemClassTitle = item.ParentSystemClassTitle
		                });
		        }
		        return results;
		    }

		    
		    /// <summary>
		    /// Saves the Tag before the link so a failing tag save stops the link save, and the
		    /// transaction completes only when both succeed.
		    /// </summary>
		    public static ValidationResultCollection Update(Composite comp)
		    {
		        var resultc = ValidationResultCollection.Success;
		        using (var tran = TransactionHelper.NewReadCommitted())
		        {
		            resultc = resultc + Tag.App.Update(comp.Target);

		            if (resultc.WasSuccessful)
		            {
		                resultc = resultc + TagJoin.App.Update(comp.Join);
		            }

		            if (resultc.WasSuccessful)
		                tran.Complete();
		        }
		        return resultc;
		    }

		    
		    /// <summary>
		    /// The ParentID filter is added on top of whatever the modifier filters, and Apply runs
		    /// inside the using block because the context is disposed on return.
		    /// </summary>
		    public static PagedResult<Composite> SearchComposites(global::System.Guid ParentID, QueryModifier modifier = null)
		    {
		        var ctx = TagJoin.NewDataContext;
		        using (ctx)
		        {

		            var unpaged = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);

		            var paged = unpaged.Apply(ctx, modifier);
		            return paged;
		        }
		    }

		    
		    /// <summary>
		    /// Inner-joins the link search query with the Tag search query on TagID, so links whose
		    /// tag is missing from the tag query are dropped; the same modifier shapes both
		    /// queries.
		    /// </summary>
		    public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
		    {
		        var searches = TagJoin.App.search_query(ctx, modifier);
		        var Target_searches = Tag.App.search_query(ctx, modifier);

		        var composite =
		        from obj in searches
		        join t in Target_searches
		        on obj.TagID equals t.TagID
		        select new Composite
		        {
		            TagJoinID = obj.TagJoinID,
		            TagID = obj.TagID,
		            ParentID = obj.ParentID,
		            ParentSystemClassID = obj.ParentSystemClassID,
		            Active = obj.Active,
		            Created = obj.Created,
		            CreatedBy = obj.CreatedBy,
		            Modified = obj.Modified,
		            ModifiedBy = obj.ModifiedBy,
		            Name = t.Name,
		            IsPublic = t.IsPublic,
		            ParentSystemClassTitle = obj.ParentSystemClassTitle,
		            TagTitle = obj.TagTitle,
		            ParentTitle = obj.ParentTitle
		        };

		        return composite;
		    }

		    
		    /// <summary>
		    /// Filters on both ParentID and TagID and returns the first matching composite, or null
		    /// when none exists; the identity Select leaves the query unchanged.
		    /// </summary>
		    public static TagJoin.Composite Get(global::System.Guid TagID, global::System.Guid ParentID)
		    {
		        QueryModifier modifier = new QueryModifier();

		        modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
		        modifier.AddColumnFilter(new ColumnFilter("TagID", typeof(Guid).ToString(), TagID.ToString()));

		        var ctx = TagJoin.NewDataContext;
		        using (ctx)
		        {
		            var unpaged = search_query_composite(ctx, modifier).Select(s => s);
		            return unpaged.Apply(ctx, modifier).FirstOrDefault();
		        }
		    }

		    
		    /// <summary>
		    /// Creates an unsaved Tag and an unsaved link pointing at that tag's TagID, so saving
		    /// the composite saves both.
		    /// </summary>
		    public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID)
		    {
		        var target = Tag.App.New();
		        var join = TagJoin.App.New(ParentID, ParentSystemClassID);
		        join.TagID = target.TagID;

		        var composite = new Composite(target, join);

		        return composite;
		    }

		    
		    /// <summary>
		    /// When the Tag type has an ExpandsTrait, the dictionary it builds from From is applied
		    /// to the composite's own fields, not to Target or Join.
		    /// </summary>
		    public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID, string From)
		    {
		        var composite = NewComposite(ParentID, ParentSystemClassID);
		        var et = TraitAttribute.CreateOn<ExpandsTrait, Tag>(composite.Target);

		        if (et != null)
		            composite.ApplyDictionary(et.Expand(From));
		        return composite;
		    }

		    
		    /// <summary>
		    /// Rebuilds a fresh Tag and TagJoin from the composite's matching properties, so Target
		    /// and Join on the composite are not used here.
		    /// </summary>
		    public static ValidationResultCollection UpdateComposite(Composite obj)
		    {
		        using (var tran = TransactionHelper.NewReadCommitted())
		        {
		            Tag target = new Tag();
		            target.CopyProperties(obj);

		            TagJoin join = new TagJoin();
		            join.CopyProperties(obj);

		            var resultc = ValidationResultCollection.Success;
		            try
		            {
		                resultc = resultc + Tag.App.Update(target);
		            }
		            catch (FoundSimilar ss)
		            {

		                join.TagID = ss.SimilarObject.GetValue<Guid>("TagID");
		            }

		            if (resultc.WasSuccessful)
		                resultc = resultc + TagJoin.App.Update(join);

		            if (resultc.WasSuccessful)
		                tran.Complete();
		            return resultc;
		        }
		    }

		    
		    /// <summary>
		    /// Flips Active on one link and saves it; an unknown TagJoinID returns Success with
		    /// nothing changed.
		    /// </summary>
		    public static ValidationResultCollection InvertActiveness(System.Guid TagJoinID)
		    {
		        var tagjoin = TagJoin.App.Get(TagJoinID);
		        if (tagjoin != null)
		        {
		            tagjoin.Active = !tagjoin.Active;
		            return TagJoin.App.Update(tagjoin);
		        }

		        return ValidationResultCollection.Success;
		    }

		    
		    /// <summary>
		    /// Sorts by TagTitle when the modifier has no sort of its own and adds an Active equals
		    /// "true" filter before the parent search.
		    /// </summary>
		    public static PagedResult<TagJoin.Composite> SearchActiveComposites(System.Guid ParentID, QueryModifier modifier = null)
		    {
		        modifier = QueryModifier.EnsureDefaultSorting(modifier, "TagTitle");
		        modifier.AddColumnFilter(new ColumnFilter("Active", typeof (Boolean).ToString(), "true"));
		        return TagJoin.App.SearchComposites(ParentID, modifier);
		    }

		    
		    /// <summary>
		    /// TagIDOrName may hold a Guid or a tag name; when it is empty or missing the changes
		    /// are saved unchanged.
		    /// </summary>
		    public static ValidationResultCollection UpdateWithCreateTag(global::System.Guid PrimaryKeyID, global::Galsanex.Common.Lib.ParameterDictionary Changes)
		    {
		        var tagid = Changes.GetValueOr<string>("TagIDOrName", null);
		        if (string.IsNullOrEmpty(tagid))
		        {
		            return TagJoin.App.Update(PrimaryKeyID, Changes);
		        }
		        else
		        {
		            try
		            {
		                // A value that parses as a Guid is used directly as TagID, overriding any
		                // TagID already in Changes.
		                var tagId = new Guid(tagid);
		                Changes["TagID"] = tagId;
		            }
		            catch (Exception)
		            {
		                // A value that is not a Guid is treated as a name; for example "Urgent"
		                // creates and saves a new tag named Urgent and uses its TagID, and a
		                // failed save returns its result without touching the link.
		                var p = Tag.App.New();
		                p.Name = tagid;
		                try
		                {
		                    var result = Tag.App.Update(p);
		                    if (!result.WasSuccessful)
		                        return result;
		                    Changes["TagID"] = p.TagID;
		                }
		                catch (FoundSimilar fs)
		                {
		                    // An existing similar tag's TagID is used instead of creating a
		                    // duplicate.
		                    Changes["TagID"] = fs.SimilarObject.GetValue<Guid>("TagID");
		                }

		            }
		            return TagJoin.App.Update(PrimaryKeyID, Changes);
		        }
		    }

		    
		    /// <summary>
		    /// Queries the tw_TagJoins table directly rather than through the App search query, so
		    /// no modifier or Active filter applies; returns the first match or null.
		    /// </summary>
		    public static TagJoin GetByParentIDAndTagID(System.Guid ParentID, System.Guid TagID)
		    {
		        using (var platform = TagJoin.NewDataContext)
		        {
		            var searches = platform.tw_TagJoins.Where(j => j.TagID == TagID && j.ParentID == ParentID).Select(j => new TagJoin(j));
		            return searches.FirstOrDefault();
		        }
		    }

		    
		    /// <summary>
		    /// Moves every link from DeleteTagID to KeepTagID; for example, a parent already linked
		    /// to both tags loses its DeleteTagID link, while a parent linked only to DeleteTagID
		    /// has that link retagged.
		    /// </summary>
		    public static ValidationResultCollection Combine(global::System.Guid DeleteTagID, global::System.Guid KeepTagID)
		    {
		        // Results accumulate and the loop goes on after a failed save or delete, with no
		        // transaction around the whole merge.
		        var result = ValidationResultCollection.Success;
		        var join_items = TagJoin.App.GetByTagID(DeleteTagID, null);
		        if (join_items != null && join_items.Count > 0)
		        {
		            var keep_items = TagJoin.App.GetByTagID(KeepTagID, null);

		            foreach (var j in join_items)
		            {
		                var keep_item = keep_items != null ? keep_items.FirstOrDefault(x => x.ParentID == j.ParentID) : null;
		            
		                if (keep_item == null)
		                {
		                    j.TagID = KeepTagID;
		                    result += TagJoin.App.Update(j);
		                }
		                else
		                {
		                    result += TagJoin.App.Delete(j.TagJoinID, true);
		                }

		            }

		        }
		        return result;
		    }

		}

		public class SystemFilters
		{

		}

		//TagComposite
		[XmlType(TypeName = "TagComposite", Namespace = "https://schemas.example/schemas/TagComposite")]
		public class Composite : global::Galsanex.Platform.Application.TagJoin.Full, IComposite<Tag, TagJoin>
		{
			/// <summary>
			/// Parameterless constructor used when the composite is built by a query projection or
			/// by XML serialization.
			/// </summary>
			public Composite() { }

			/// <summary>
			/// Copies values from both rows onto the composite's own properties, then wraps each
			/// row in a new Tag and TagJoin for Target and Join.
			/// </summary>
			public Composite(global::Galsanex.Platform.Application.Data.tw_Tag obj, global::Galsanex.Platform.Application.Data.tw_TagJoin join)
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				Target = new Tag(obj);
				Join = new TagJoin(join);
			}

			/// <summary>
			/// Copies values from both objects onto the composite and keeps the same instances as
			/// Target and Join.
			/// </summary>
			public Composite(global::Galsanex.Platform.Application.Tag obj, global::Galsanex.Platform.Application.TagJoin join)
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				Target = obj;
				Join = join;
			}

			public global::Galsanex.Platform.Application.Tag Target { get; set; }
			public global::Galsanex.Platform.Application.TagJoin Join { get; set; }

			/// <summary>
			/// Filled from the Tag side by search_query_composite.
			/// </summary>
			public string Name { get; set; }
			public bool IsPublic { get; set; }
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Objects that are not a TagJoin pass through with a successful result.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var results   = ValidationResultCollection.Success;
				var Delete    = to_delete as global::Galsanex.Platform.Application.TagJoin;
				if (Delete == null) return results;

				using (var tran = TransactionHelper.NewReadCommitted())
				{
					var message   = "";
					if(! String.IsNullOrEmpty(message) && results.WasSuccessful)
						results.AddResult(
							new ValidationResult()
							{ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, 
								Message = "Are you sure you want to delete this record?<br/><br/>" + message});

					if (results.WasSuccessful)
						tran.Complete();
					return results;
				}
			}
		}

		//TagJoinFull
		[XmlType(TypeName = "TagJoinFull", Namespace = "https://schemas.example/schemas/TagJoinFull")]
		public class Full 
			: global::Galsanex.Platform.Application.TagJoin
			, IExtend<global::Galsanex.Platform.Application.TagJoin, global::Galsanex.Platform.Application.TagJoin.Full>
			{
				public Full() { }
				/// <summary>
				/// Copies the values of one object onto the new Full instance.
				/// </summary>
				public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
				/// <summary>
				/// Copies values from each argument in turn onto the new Full instance.
				/// </summary>
				public Full(object[] args) { ApplicationCommon.Apply(this, args); }

				/// <summary>
				/// These extra fields are display titles supplied by the search query, not columns
				/// of the link row.
				/// </summary>
				[DataField][NiceName("Type of Parent")] 
				public string ParentSystemClassTitle { get; set; } 

				[DataField][NiceName("Tag")] 
				public string TagTitle { get; set; } 

				[DataField][NiceName("Parent")] 
				public string ParentTitle { get; set; } 
		}



		public class TagJoinPickList : global::Galsanex.Common.Admin.Views.PickList
		{
			/// <summary>
			/// Lists every link sorted by TagJoinID; when nothing is found it returns one "None to
			/// display" item with a null value.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var result = new List<PickListItem>();
				var modifier = QueryModifier.EnsureDefaultSorting(null, "TagJoinID"); ;

				PagedResult<TagJoin.Full> items = null;
                bool should_get = true;
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				if (parameters != null)
				{
				}
                if (should_get)
					items  = TagJoin.App.Search(modifier);

				if (items == null || items.TotalRecords == 0)
				   return new List<PickListItem>() { new PickListItem("None to display", null) };
				foreach (var item in items)
					result.Add(new PickListItem(item.TagJoinID.ToString(), item.TagJoinID.ToString() ));
				return result;
			}

			/// <summary>
			/// The setter ignores assignments, so the type always reports TagJoin.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(TagJoin); } set { } }
			public override Type FinderType { get { return typeof (Views.TagJoinView); } }
		}
}	}
