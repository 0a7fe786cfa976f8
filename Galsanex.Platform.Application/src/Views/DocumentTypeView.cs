/*
 * Defines the CRUD view for document types: each attributed property describes one field, giving
 * its label, whether it is required, its length and the value a new record starts with, and the
 * overrides supply the grid columns, initial sort, titles and form layouts. The edit form is built
 * on top of the new form. EditFormFields starts from OverrideNewFormItems, or else from
 * NewFormFields after AdjustNewFormItems, and then appends a tab. EditFormAdditionalDataFields
 * likewise extends NewFormAdditionalDataFields with the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class DocumentTypeView: CrudViewBaseSimple<DocumentType, DocumentType.Full, DocumentType.App, tw_DocumentType, Guid>
	{
		public DocumentTypeView()
		{
			
		}
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// Drops the three nullable flag columns by name, so the grid keeps only Title,
			// DocumentTypeID and Code even though GridColumns lists all six.
			return Columns.RemoveBy("SetPublic").RemoveBy("SetPrivate").RemoveBy("SetInternal");
		}
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Removes every TabConfiguration item, whatever its name, and appends the modifiable
			// fieldset for DocumentTypeID, obtained from the four-type-argument CrudViewBase.
			return Fields.RemoveBy(new Func<LayoutFieldConfiguration, bool>(x => x is TabConfiguration)).AddTo<LayoutFieldConfiguration>(CrudViewBase<DocumentType, DocumentType.Full, DocumentType.App, tw_DocumentType>.GetModifiableFieldset("DocumentTypeID"));
		}
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// EditFormFields also runs through this method when OverrideNewFormItems is null, so
			// the edit form loses Code and the three flags as well and keeps only Title ahead of
			// its tab.
			return Fields.RemoveBy("Code").RemoveBy("SetPublic").RemoveBy("SetPrivate").RemoveBy("SetInternal");
		}
		/// <summary>
		/// New records start with an empty Guid as the key; the field is hidden and disabled, so
		/// users never enter it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.EmptyGuid)]
		[IsRequired]
		[NiceName("Document Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid DocumentTypeID
		{
			get;
			set;
		}
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual string Title
		{
			get;
			set;
		}
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public virtual string Code
		{
			get;
			set;
		}
		/// <summary>
		/// Nullable, so a third state beyond true and false can be stored for the Yes/No/Ignore
		/// pick list; new records start as true, as do SetPrivate and SetInternal.
		/// </summary>
		[NiceName("Set Public")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[YesNoIgnorePickList]
		[BoolDisplay("Yes", "No", "Ignore")]
		[NewValue(true)]
		public virtual bool? SetPublic
		{
			get;
			set;
		}
		[NiceName("Set Private")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[YesNoIgnorePickList]
		[BoolDisplay("Yes", "No", "Ignore")]
		[NewValue(true)]
		public virtual bool? SetPrivate
		{
			get;
			set;
		}
		[NiceName("Set Internal")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[YesNoIgnorePickList]
		[BoolDisplay("Yes", "No", "Ignore")]
		[NewValue(true)]
		public virtual bool? SetInternal
		{
			get;
			set;
		}
		/// <summary>
		/// Created and Modified are required but disabled, and new records fill them with the
		/// current date and time.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public virtual DateTime Created
		{
			get;
			set;
		}
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy
		{
			get;
			set;
		}
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public virtual DateTime Modified
		{
			get;
			set;
		}
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy
		{
			get;
			set;
		}
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// DocumentTypeID gets width 0, so the key is carried in the grid without taking
				// visible space.
				return new FastColumnList
				{
					{"Title", 240},
					{"DocumentTypeID", 0},
					{"Code", 120},
					{"SetPublic", 81},
					{"SetPrivate", 90},
					{"SetInternal", 99}
				};
			}
		}
		public override string GridLabelText
		{
			get
			{
				return "Document Types";
			}
		}
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy
				{
					PropertyName = "Title",
					Direction = SortDirection.Ascending
				};
			}
		}
		public override string EditFormTitle
		{
			get
			{
				return "Edit Document Type: {{Title}}";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// When OverrideNewFormItems is set, the tab below is appended to that same list
				// instance; otherwise a fresh list comes from NewFormFields on each call.
				List<LayoutFieldConfiguration> list = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
				// The tab is anchored at 95% width with a height of 400 and holds the Documents
				// subview, which is given FORDOCUMENTTYPE, followed by the modifiable tab keyed by
				// DocumentTypeID.
				list.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentView), "FORDOCUMENTTYPE"),
						CrudViewBase<DocumentType, DocumentType.Full, DocumentType.App, tw_DocumentType>.GetModifiableTab("DocumentTypeID")
					}
				});
				return list;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				string[] newFormAdditionalDataFields = this.NewFormAdditionalDataFields;
				List<string> list = newFormAdditionalDataFields.ToList<string>();
				// The Contains checks prevent duplicates if the base list already names an audit
				// field; from the current base this yields DocumentTypeID, Created, CreatedBy,
				// Modified and ModifiedBy, in that order.
				if (!list.Contains("Created"))
				{
					list.Add("Created");
				}
				if (!list.Contains("CreatedBy"))
				{
					list.Add("CreatedBy");
				}
				if (!list.Contains("Modified"))
				{
					list.Add("Modified");
				}
				if (!list.Contains("ModifiedBy"))
				{
					list.Add("ModifiedBy");
				}
				newFormAdditionalDataFields = list.ToArray();
				return newFormAdditionalDataFields;
			}
		}
		public override string NewFormTitle
		{
			get
			{
				return "Add Document Type";
			}
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Code"),
					FieldConfiguration.Auto("SetPublic"),
					FieldConfiguration.Auto("SetPrivate"),
					FieldConfiguration.Auto("SetInternal")
				};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// Only the key is sent as extra data with the new form, since it is not one of the
				// visible fields.
				string[] array = new string[1];
				array[0] = "DocumentTypeID";
				return array;
			}
		}
	}
}
