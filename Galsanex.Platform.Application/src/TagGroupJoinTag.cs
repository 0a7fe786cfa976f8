using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The DataType for <see cref="TagGroupJoinTag"/>
	/// </summary>
	/// <remarks>
	/// This class contains an embedded "App" class that is used for CRUD / Search logic. Do not add CRUD / Search methods to this class.
	/// Instead, add those to the App instance within this class.
	/// </remarks>
	[TagGroupJoinTag.CascadingDelete()]
	[GenerateOrder("TagGroupJoinTagID", "TagGroupID", "TagID")]
	public class TagGroupJoinTag : GalsanexPlatformObject<TagGroupJoinTag, tw_TagGroupJoinTag>
	{
		#region ====================PROPERTIES====================

		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Tag Group Join Tag")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid TagGroupJoinTagID { get; set; }

		[PicklistField(PicklistName = typeof(TagGroup.TagGroupPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(TagGroup), "Title", "TagGroupTitle", "TagGroup")]
		[IsRequired]
		[NiceName("Tag Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid TagGroupID { get; set; }

		[PicklistField(PicklistName = typeof(Tag.TagPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(Tag), "Name", "TagTitle", "Tag")]
		[IsRequired]
		[NiceName("Tag")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid TagID { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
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
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		#endregion

		#region ====================CONSTRUCTORS====================

		/// <summary>
		/// Instantiates a new <see cref="TagGroupJoinTag"/>.
		/// </summary>
		public TagGroupJoinTag()
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="TagGroupJoinTag"/> from the Linq representation of it (tw_TagGroupJoinTag).
		/// </summary>
		/// <param name="obj">The Linq instance of tw_TagGroupJoinTag to instantiate from.</param>
		public TagGroupJoinTag(tw_TagGroupJoinTag obj)
			: base(obj)
		{
		}
		#endregion

		#region IMPLEMENTATIONS
		public override DataContext GetDataContext()
		{
			// LINQ to SQL CommandTimeout is in seconds, so 36000 allows a command to run for 10
			// hours.
			return new PlatformDataContext(GetConnectionString()) {  CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// Each read builds a new context from a throwaway instance. The caller owns that
				// context and must dispose of it.
				return new TagGroupJoinTag().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// Gets the ID of the SystemClass that corresponds to this DataType (or, really, its Primary Linq).
		/// </summary>
		public override int GetSystemClassId()
		{
			// Every call throws, because this type has no system class id.
			throw new Exception("The type TagGroupJoinTag does not have its SystemClassId set!");
		}

		/// <summary>
		/// Used to tie this data type to a security role so permissions can be applied.
		/// </summary>
		public override string SecurableName
		{
			get
			{
				// This is a fixed string, so renaming the class does not change the name that
				// permissions are tied to.
				return "TagGroupJoinTag";
			}
		}
		#endregion

		public class App : GalsanexCrudApplicationLogic<TagGroupJoinTag, tw_TagGroupJoinTag, TagGroupJoinTag.Full, Guid, TagGroupJoinTag.App>
		{
			public static PagedResult<TagGroupJoinTag.Full> GetByTagID(Guid TagID, QueryModifier modifier = null)
			{
				// A null modifier is replaced with a new one. A modifier that is passed in gets
				// the filter added to that same instance, so reusing it keeps adding filters.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("TagID", "System.Guid", TagID.ToString()));
				return Search(modifier);
			}

			public static TagGroupJoinTag NewWithTagID(Guid TagID)
			{
				var ret = New(new ParameterDictionary
				{
					{ "TagID", TagID }
				});
				return ret;
			}
			public static PagedResult<TagGroupJoinTag.Full> GetByTagGroupID(Guid TagGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("TagGroupID", "System.Guid", TagGroupID.ToString()));
				return Search(modifier);
			}

			public static TagGroupJoinTag NewWithTagGroupID(Guid TagGroupID)
			{
				var ret = New(new ParameterDictionary
				{
					{ "TagGroupID", TagGroupID }
				});
				return ret;
			}
			/// <summary>
			/// Merges links when two tags are combined. Each link on DeleteTagID is moved to
			/// KeepTagID, unless KeepTagID is already linked to the same group. In that case the
			/// link is deleted so the group doesn't end up holding the keep tag twice. Results from
			/// every row are added together, and a failed row does not stop the loop.
			/// </summary>
			public static ValidationResultCollection Combine(Guid DeleteTagID, Guid KeepTagID)
			{
				var ret = ValidationResultCollection.Success;
				var deleteRows = GetByTagID(DeleteTagID, null);
				// With no links on the delete tag, this returns Success without reading the keep
				// tag's links.
				if (deleteRows != null && deleteRows.Count > 0)
				{
					// The keep tag's links are read once, before any row is moved. Rows moved
					// inside this loop are not in this list.
					var keepRows = GetByTagID(KeepTagID, null);
					foreach (var deleted in deleteRows)
					{
						var TagGroupID = deleted.TagGroupID;
						// If keepRows is null, dupe is null too, so the row is moved rather than
						// deleted.
						var dupe = keepRows?.Where(x => x.TagGroupID == TagGroupID).FirstOrDefault();
						if (dupe is null)
						{
							deleted.TagID = KeepTagID;
							ret += Update(deleted);
						}
						else
						{
							ret += Delete(deleted.TagGroupJoinTagID, true);
						}
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// The XML type name and namespace are the serialized contract. Changing either one breaks
		/// XML that was already produced or is expected by others.
		/// </summary>
		[XmlType("TagGroupJoinTagFull", Namespace = "https://www.vendor.example/schemas/TagGroupJoinTagFull")]
		public class Full : TagGroupJoinTag, IExtend<TagGroupJoinTag,TagGroupJoinTag.Full>
		{
			#region ====================CONSTRUCTORS====================

			/// <summary>
			/// Instantiates a new, empty <see cref="TagGroupJoinTag.Full"/> object.
			/// </summary>
			public Full()
			{
			}

			/// <summary>
			/// Instantiates a new <see cref="TagGroupJoinTag.Full"/> object from an existing object passed in as an argument. Copies the base values and any other values that exist on both objects out of that object.
			/// </summary>
			/// <param name="obj">The existing object from which to copy values.</param>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			/// <summary>
			/// Instantiates a new <see cref="TagGroupJoinTag.Full"/> object from any number of different types. Fills its properties with the values of any properties in the argument objects whose names match those on this instance.
			/// </summary>
			/// <param name="args">An array of any number of different types of object.</param>
			public Full(params object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			#endregion

			[NiceName("Tag"), DataField()]
			public string TagTitle
			{
				get; set;
			}
			[NiceName("Tag Group"), DataField()]
			public string TagGroupTitle
			{
				get; set;
			}
		}

		public class SystemFilters
		{
			public SystemFilters()
			{
			}

		}

		public class Composite : TagGroupJoinTag, IComposite<Tag, TagGroupJoinTag>
		{
			public Composite(tw_Tag obj, tw_TagGroupJoinTag join)
			{
				// Copies the matching properties from both objects onto this instance, then also
				// keeps the tag and the link as separate objects.
				ApplicationCommon.Apply(this, obj, join);
				this.Target = new Tag(obj);
				this.Join = new TagGroupJoinTag(join);
			}

			public Composite(Tag obj, TagGroupJoinTag join)
			{
				ApplicationCommon.Apply(this, obj, join);
				this.Target = obj;
				this.Join = join;
			}

			public Tag Target { get; set; }

			public TagGroupJoinTag Join { get; set; }
			public string Name { get; set; }
			public bool Active { get; set; }

		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var ret = ValidationResultCollection.Success;
				var current = to_delete as TagGroupJoinTag;
				// Objects that are not this type pass through with Success, and no transaction is
				// opened for them.
				if (current == null)
					return ret;

				using (var tx = TransactionHelper.NewReadCommitted())
				{
					var deleteMessage = "";
					if (!string.IsNullOrEmpty(deleteMessage) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + deleteMessage });
					// The transaction is completed only on success. Otherwise disposing it rolls
					// it back.
					if (ret.WasSuccessful)
						tx.Complete();
					return ret;
				}
			}
		}

		public class TagGroupJoinTagPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var ret = new List<PickListItem>();
				// Results are sorted by ID by default, so the list order stays stable.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "TagGroupJoinTagID");
				PagedResult<TagGroupJoinTag.Full> results = null;
				var go = true;

				// A key that is not a ParameterDictionary is treated as having no parameters.
				var parms = key as ParameterDictionary ?? new ParameterDictionary { };
				if (parms != null)
				{
				}

				if (go)
				{
					results = GalsanexCrudApplicationLogicBase<TagGroupJoinTag, tw_TagGroupJoinTag, TagGroupJoinTag.Full, TagGroupJoinTag.App>.Search(modifier);
				}
				// When nothing is found, this returns one placeholder item with a null value, so
				// callers never get an empty list.
				if (results is null || results.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var item in results)
						ret.Add(new PickListItem(item.TagGroupJoinTagID.ToString(), item.TagGroupJoinTagID.ToString()));
					return ret;
				}
			}

			public override Type OperatingOnType
			{
				get { return typeof(TagGroupJoinTag); }
				// Assigned values are ignored, and the type stays fixed.
				set { }
			}

			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.TagGroupJoinTagView);
				}
			}
		}

	}
}
