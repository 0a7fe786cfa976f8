#pragma warning disable 1591

using System;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	[GenerateOrder(new string[] { "ResourceID", "ResourceTypeID", "ContentID", "TemplateID", "Title", "Description", "DefaultSetupTime", "DefaultTeardownTime" })]
	[Resource.CascadingDelete]
	public partial class Resource:GalsanexPlatformObject<Resource, Data.tw_Resource>, IFilterable
	{
		// New records get a fresh Guid, and the key is hidden and disabled, so users never enter
		// or change it.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Resource")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid ResourceID { get; set; }

		// Chosen from a ResourceType dropdown; the foreign key reads the type's Title into
		// ResourceTypeTitle on Resource.Full.
		[PicklistField(PicklistName = typeof(ResourceType.ResourceTypePickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(ResourceType), "Title", "ResourceTypeTitle", "ResourceType")]
		[IsRequired]
		[NiceName("Resource Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ResourceTypeID { get; set; }

		// Optional link with no picklist or foreign-key lookup, unlike the other ID fields.
		[NiceName("Content")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? ContentID { get; set; }

		// Optional; when set, its Template's Title is shown through TemplateTitle.
		[PicklistField(PicklistName = typeof(Template.TemplatePickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
		[NiceName("Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? TemplateID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public string Title { get; set; }

		[NiceName("Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[IsTextArea]
		public string Description { get; set; }

		[IsRequired]
		[NiceName("Default Setup Time (minutes)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int DefaultSetupTime { get; set; }

		[IsRequired]
		[NiceName("Default Teardown Time (minutes)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int DefaultTeardownTime { get; set; }

		// Stamped with the current time when a new record is made, and disabled so users cannot
		// edit it.
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public Resource()
		{
		}

		/// <summary>
		/// Creates a new instance of this object based on the values in the given 
		/// tw_Resource object.
		/// </summary>
		public Resource(Data.tw_Resource obj)
			: base(obj)
		{
		}

		/// <summary>
		/// Returns the datacontext associated with this object
		/// </summary>
		/// <returns>the datacontext associated with this object</returns>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a query run for up to ten hours.
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Returns a new instance of Platform.Application.Data.PlatformDataContext, allowing more direct access to the data layer
		/// for future queries that go beyond the capabilities of this object's methods.
		/// </summary>
		protected static Data.PlatformDataContext NewDataContext { get { return new Resource().GetDataContext() as Data.PlatformDataContext; } }

		// Reachable only through an IFilterable reference, because it is an explicit interface
		// implementation.
		System.Int32 IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier mod = new QueryModifier();
			// One Guid can name either a whole filter or a single condition, and it is passed on
			// unchanged.
			mod.FilterID = FilterIDOrFilterConditionID;

			// The context is disposed as soon as the count is returned.
			using (Data.PlatformDataContext ctx = NewDataContext)
			{
				var q = App.search_query(ctx, mod);
				System.Int32 count = q.Apply(ctx, mod).Count();
				return count;
			}
		}
	}
}


#pragma warning restore 1591
