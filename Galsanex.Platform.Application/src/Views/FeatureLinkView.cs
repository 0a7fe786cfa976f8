/*
 * Defines the admin CRUD view for records that link one feature to another. Attributes on its
 * properties drive grid columns, pickers and new-record values, and property overrides shape the
 * standard grid, new, edit and delete states. It also adds a set of states scoped to one feature:
 * ForFeature loads links through FeatureLink.App.GetByFeatureID, and its layout sends new, edit
 * and delete to the ForFeature variants. Each scoped state or layout starts from its base
 * counterpart through RunAdjustment and then overwrites commands, labels, toolbars and fields.
 * Save and Delete also add Feature to the types they operate on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{


public class FeatureLinkView : CrudViewBaseSimple< FeatureLink, FeatureLink.Full, FeatureLink.App, tw_FeatureLink, Guid>
{
	public override ActionConfiguration Save
	{
		get
		{
			// The base configuration is extended rather than replaced, so Feature is added to
			// whatever types the base action already lists.
			var b = base.Save;
			b.OperatingOnTypes.AddTo(typeof(Feature));
			return b;
		
		}
	}
	
	public override ActionConfiguration Delete
	{
		get
		{
			var b = base.Delete;
			b.OperatingOnTypes.Add(typeof(Feature));
			return b;
		
		}
	}
	
	/// <summary>
	/// Key of the link: the NewValue attribute gives each new record a fresh primary key value, and
	/// the field is hidden and disabled on forms.
	/// </summary>
	[PrimaryKey()]
	[NewValue(NewValue.SpecialValue.NewPrimaryKeyValue)]
	[IsRequired()]
	[NiceName("Feature Link")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Hidden()]
	[Disabled()]
	public virtual Guid FeatureLinkID { get; set; }

	
	/// <summary>
	/// Both feature IDs are required and chosen from the feature picklist, which shows title and
	/// icon; the ForeignKey attribute ties each one to Feature's Title and to the title property
	/// that follows it.
	/// </summary>
	[PicklistField(PicklistName = typeof( Feature.FeaturePickList), Mode = PicklistMode.TitleAndIcon)]
	[ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature")]
	[IsRequired()]
	[NiceName("Feature")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	public virtual Guid FeatureID { get; set; }

	
	/// <summary>
	/// Display text for FeatureID, searchable and sortable in the grid;
	/// EditFormAdditionalDataFields lists it so it is carried with edit data.
	/// </summary>
	[DataField()]
	[Sortable()]
	[Searchable()]
	[NiceName("Feature")]
	public string FeatureTitle { get; set; }


	[PicklistField(PicklistName = typeof( Feature.FeaturePickList), Mode = PicklistMode.TitleAndIcon)]
	[ForeignKey(typeof(Feature), "Title", "LinkedFeatureTitle", "Linked Feature")]
	[IsRequired()]
	[NiceName("Linked Feature")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	public virtual Guid LinkedFeatureID { get; set; }

	
	[DataField()]
	[Sortable()]
	[Searchable()]
	[NiceName("Linked Feature")]
	public string LinkedFeatureTitle { get; set; }


	[IsRequired()]
	[NiceName("Created")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]
	[NewValue(NewValue.SpecialValue.CreatedModifedUtcNow)]
	public virtual DateTime Created { get; set; }

	
	[NiceName("Created By")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	public virtual Guid? CreatedBy { get; set; }

	
	[IsRequired()]
	[NiceName("Modified")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]
	[NewValue(NewValue.SpecialValue.CreatedModifedUtcNow)]
	public virtual DateTime Modified { get; set; }

	
	[NiceName("Modified By")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	public virtual Guid? ModifiedBy { get; set; }

	/// <summary>
	/// Grid state for the links of one feature: FeatureID is named as the property to match on, and
	/// rows come from GetByFeatureID.
	/// </summary>
	public virtual StateConfiguration ForFeature
	{
		get
		{
			var b = RunAdjustment(Grid);	
			b.Command               = "FORFEATURE";
			b.LayoutCommand         = "FORFEATUREFORM";
			b.Method                = MethodConfiguration.MethodInvoke( typeof( FeatureLink.App), "GetByFeatureID");
			b.OperatingOnTypeMatchPropertyName = "FeatureID";
			return b;
		}
	}
	public virtual LayoutConfiguration ForFeatureForm
	{
		get
		{
			// Starts from the generic grid layout and gives it the layout command that ForFeature
			// points to.
			var b = RunAdjustment(GridForm);
		
			b.LayoutCommand         = "FORFEATUREFORM";
			b.Items.ChangeBy(x => x is GridConfiguration, a =>
			{
				var c = a as GridConfiguration;
				// remove the applicable column
				c.ColumnSetup.RemoveBy("FeatureTitle");

				// add edit for feature
				c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFeature"; x.Title = "Remove"; return x; });
				// Double-clicking a row and the inserted menu item both open EditForFeature; the
				// original Edit entry stays and is only retitled.
				c.DoubleClickPropertyName = "EditForFeature";
				c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForFeature", Title = "Edit "});
				c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
				return c;
			});
			// The toolbar New and Delete buttons are rerouted to the scoped states; the sort
			// fallback runs only when the copied layout has no initial sort.
			b.TopToolbar.ChangePropertyName("New", "NewForFeature");
			if(b.InitialSort == null)
				 AdjustGridSort(b);
			
			b.TopToolbar.ChangePropertyName("Delete", "DeleteForFeature");
			b.Label = LabelConfiguration.TextOnly("Feature Links");
			if (b.BottomToolbar != null)
				b.BottomToolbar.RemoveBy("Tree");
			// Focus is chosen after every change above, so this step has to stay last.
			b.FocusPropertyName = FirstFocusableField(b.Items);
			return b;
		}
	}
	
	
	/// <summary>
	/// Handlebars-style header for the scoped new form; it reads Title from the __view object in
	/// the template data.
	/// </summary>
	[TemplateField]
	public string NewForFeatureTemplate { get { return @"<div class='tw-info-header'>Add Feature Link to Feature <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

	public virtual StateConfiguration NewForFeature
	{
		get
		{
			var b = RunAdjustment(New);
		
			b.Command         	= "NEWFORFEATURE";
			b.LayoutCommand     = "NEWFORFEATUREFORM";
			b.Label				= LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			return b;
		}
	}
	
	public virtual LayoutConfiguration NewForFeatureForm
	{
		get
		{
			var b = RunAdjustment(NewForm);
			var pm = new ParameterMap("FeatureLinkTitle", "FeatureLinkTitle");
			
			b.LayoutCommand     = "NEWFORFEATUREFORM";
			
			// FeatureID is removed from the scoped form, and the template header is inserted at
			// index 0 above the remaining fields.
			b.Items.RemoveBy("FeatureID");

			b.Label.Text    = "Add Feature Link to Feature";
			
			b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFeatureTemplate"));
			
			
			// The FeatureLinkID item is swapped for an anchored fieldset, labelled for finding or
			// creating a link, that holds the field at Anchor95 size.
			b.Items.ReplaceBy( x => x.PropertyName == "FeatureLinkID", new FieldSetConfiguration
			{
				Label = LabelConfiguration.TextOnly("Find an existing Feature Link or create a new one..."),
				Layout = FieldSetLayout.AnchoredAcross,
				Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("FeatureLinkID").WithSize(SizeConfiguration.Anchor95)
				}
			});

			// SaveNewAndContinue is replaced by SaveNewAndNew, and Enter is bound to it.
			b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
			b.TopToolbar.SetEnter("SaveNewAndNew");

			b.FocusPropertyName = FirstFocusableField(b.Items);
			return b;
		}
	}
	
	public virtual StateConfiguration EditForFeature
	{
		get
		{
			var b = RunAdjustment(Edit);
			b.Command         	= "EDITFORFEATURE";
			b.LayoutCommand     = "EDITFORFEATUREFORM";
			b.Label				= LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			
			return b;
		}
	}
	
	public virtual LayoutConfiguration EditForFeatureForm
	{
		get
		{
			var b = RunAdjustment(EditForm);
		
			b.LayoutCommand     = "EDITFORFEATUREFORM";
			
			// FeatureID is removed here as in the scoped new form; the first focusable item that
			// remains is then marked for focus.
			b.Items.RemoveBy("FeatureID");

			
			MarkFirstFocusField(b.Items);
		
			return b;
		}
	}
	
	/// <summary>
	/// Because it is derived from Delete, it also carries Feature in OperatingOnTypes; only the
	/// command and label text change.
	/// </summary>
	public virtual ActionConfiguration DeleteForFeature
	{
		get
		{
			var d = RunAdjustment(Delete);
			d.Command           = "DELETEFORFEATURE";
			d.Label.Text        = "Remove";
			return d;
		}
	}
	/// <summary>
	/// The ID columns get width 0, and the two title columns get 120 each.
	/// </summary>
	public override List<GridColumnConfiguration> GridColumns
	{
		get
		{
			var c = new FastColumnList();
			c.Add("FeatureLinkID", 0);
			c.Add("FeatureTitle", 120);
			c.Add("FeatureID", 0);
			c.Add("LinkedFeatureTitle", 120);
			c.Add("LinkedFeatureID", 0);
			return c;
		}

	}
	public override String GridLabelText
	{
		get
		{
			return "Feature Links";
		}
	}


	public override SortBy GridInitialSort
	{
		get
		{
			return new SortBy
			{
				PropertyName = "FeatureTitle",
				Direction = SortDirection.Ascending
			};
		}
	}


	public override String EditFormTitle
	{
		get
		{
			return "Edit Feature Link";
		}
	}
	/// <summary>
	/// The edit form reuses the new-form list, or its override when one is set, and appends a
	/// fieldset for FeatureLinkID, so a change to NewFormFields affects both forms.
	/// </summary>
	public override List<LayoutFieldConfiguration> EditFormFields
	{
		get
		{
			var c = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
			c.Add(GetModifiableFieldset("FeatureLinkID"));
			return c;
		}
	}


	public override String[] EditFormAdditionalDataFields
	{
		get
		{
			// Starting from NewFormAdditionalDataFields, which is { "FeatureLinkID" }, the audit
			// and title fields are each appended once, giving seven names; the Contains checks
			// prevent duplicates if the new-form list grows.
			var x = NewFormAdditionalDataFields;
			var c = x.ToList();
			if(!c.Contains("Created"))  c.Add("Created");
			if(!c.Contains("CreatedBy"))  c.Add("CreatedBy");
			if(!c.Contains("Modified"))  c.Add("Modified");
			if(!c.Contains("ModifiedBy"))  c.Add("ModifiedBy");
			if(!c.Contains("FeatureTitle"))  c.Add("FeatureTitle");
			if(!c.Contains("LinkedFeatureTitle"))  c.Add("LinkedFeatureTitle");
			x = c.ToArray();
			return x;
		}
	}
	public override String NewFormTitle
	{
		get
		{
			return "Add Feature Link";
		}
	}
	/// <summary>
	/// New records choose only the two features; the key, Created and Modified get their values
	/// from their NewValue attributes.
	/// </summary>
	public override List<LayoutFieldConfiguration> NewFormFields
	{
		get
		{
			return new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto("FeatureID"),
				FieldConfiguration.Auto("LinkedFeatureID")
			};
		}
	}


	public override String[] NewFormAdditionalDataFields
	{
		get
		{
			return new string[] { "FeatureLinkID" };
		}
	}
}

}
