/*
 * Defines the admin CRUD view for form instance data records. Each record ties a form instance and
 * a page item to a property name, with a text value, a binary file value and display text.
 * Attributes on the properties declare field metadata, and the overrides at the end set the grid
 * columns, initial sort and the new and edit forms. Two parallel families of members, one for a
 * page item parent and one for a form instance parent, each take a base configuration (Grid,
 * GridForm, New, NewForm, Edit, EditForm, Delete) through RunAdjustment and rename its commands.
 * Each state is linked to its layout only by a matching LayoutCommand string, so a renamed command
 * must be changed in both places.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using App = Galsanex.Platform.Application.MultiPartFormInstanceData.App;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    using Extensions = Galsanex.Common.Admin.Views.Extensions;
    public class MultiPartFormInstanceDataView : CrudViewBaseSimple<MultiPartFormInstanceData, MultiPartFormInstanceData.Full, MultiPartFormInstanceData.App, Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceData, Guid>
    {
		/// <summary>
		/// Primary key, filled through NewValue.SpecialValue.NewForeignKey and both disabled and
		/// hidden. It is kept out of NewFormFields and travels with the new form only as the single
		/// entry of NewFormAdditionalDataFields. Its grid column has width 0.
		/// </summary>
		[PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewForeignKey)]
        [IsRequired]
		[NiceName("Multi-Page Form Instance Data")]
        [Sortable]
		[DataField]
        [DoNotEncode]
        [Disabled]
        [Hidden]
        public virtual Guid MultiPartFormInstanceDataID { get; set; }

		/// <summary>
		/// The ForeignKey attribute names StartedOn as the shown member of MultiPartFormInstance
		/// and MultiPartFormInstanceTitle as the local property that holds it. The header template
		/// for this parent also shows StartedOn.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.Editable)]
        [Sortable, IsRequired]
        [ForeignKey(typeof(MultiPartFormInstance), nameof(MultiPartFormInstance.StartedOn), nameof(MultiPartFormInstanceTitle), "Multi-Page Form Instance")]
        [NiceName("Multi-Page Form Instance")]
		[DataField]
        [DoNotEncode]
		public virtual Guid MultiPartFormInstanceID { get; set; }
		
		/// <summary>
		/// Display companion of MultiPartFormInstanceID. It is not a new-form field; it is added to
		/// the edit form's additional data and is the grid's initial sort key.
		/// </summary>
		[DataField]
		[NiceName("Multi-Page Form Instance")]
		[Sortable]
		[Searchable]
		public string MultiPartFormInstanceTitle { get; set; }

		/// <summary>
		/// Unlike the instance key, the ForeignKey here uses the page item's own ID as its shown
		/// member, with the text placed in MultiPartFormPageItemTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormPageItem.MultiPartFormPageItemPickList), Mode = PicklistMode.Editable)]
        [Sortable, IsRequired]
        [ForeignKey(typeof(MultiPartFormPageItem), nameof(MultiPartFormPageItem.MultiPartFormPageItemID), nameof(MultiPartFormPageItemTitle), "Multi-Page Form Page Item")]
        [NiceName("Multi-Page Form Page Item (Widget)")]
		[DataField]
        [DoNotEncode]
		public virtual Guid MultiPartFormPageItemID { get; set; }
		
		[DataField]
		[NiceName("Multi-Page Form Page Item")]
		[Sortable]
		[Searchable]
		public string MultiPartFormPageItemTitle { get; set; }
		
        /// <summary>
        /// Required, and limited to 255 characters by StringLength. A new record starts with an
        /// empty string, so the user has to type a value before the record can pass IsRequired.
        /// </summary>
        [IsRequired]
        [StringLength(255)]
		[NewValue("")]
        [NiceName("Property Name")]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[Sortable]
		public virtual string PropertyName { get; set; }
		[DataField]
        [DoNotEncode]
		[IsTextArea]
		[Searchable]
		[NiceName("Text Value")]
		[NewValue("")]
		public virtual string TextValue { get; set; }
		/// <summary>
		/// Stored as System.Data.Linq.Binary. Unlike the text fields it is sortable but not
		/// searchable.
		/// </summary>
		[DataField]
        [DoNotEncode]
		[NiceName("File Value")]
		[Sortable]
		public virtual Binary FileValue { get; set; }
		[DataField]
        [DoNotEncode]
		[IsTextArea]
		[Searchable]
		[NiceName("Display Text")]
		[NewValue("")]
		public virtual string DisplayText { get; set; }

		/// <summary>
		/// Created and Modified are set to the current time on a new record and are disabled. They,
		/// together with CreatedBy and ModifiedBy, reach the edit form only through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[DataField]
        [DoNotEncode]
		[Sortable]
		[NiceName("Created")]
		[Disabled]
		[IsRequired, NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }
		[DataField]
        [DoNotEncode]
		[Sortable]
		[NiceName("Created By")]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }
		
		[DataField]
        [DoNotEncode]
		[Sortable]
		[NiceName("Modified")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[Disabled]
		public virtual DateTime Modified { get; set; }
		[DataField]
        [DoNotEncode]
		[Sortable]
		[NiceName("Modified By")]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// Grid state for the rows that belong to one page item. Rows come from
		/// App.GetByMultiPartFormPageItemID, and OperatingOnTypeMatchPropertyName matches them on
		/// the parent's MultiPartFormPageItemID. The LayoutCommand must equal the one set in
		/// ForMultiPartFormPageItemForm.
		/// </summary>
		public virtual StateConfiguration ForMultiPartFormPageItem
		{
			get
			{
				var s = RunAdjustment(Grid);
				s.Command = "FORMULTIPARTFORMPAGEITEM";
				s.LayoutCommand = "FORMULTIPARTFORMPAGEITEMFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceData.App), nameof(MultiPartFormInstanceData.App.GetByMultiPartFormPageItemID));
                s.OperatingOnTypeMatchPropertyName = "MultiPartFormPageItemID";
				return s;
            }
		}

		public virtual LayoutConfiguration ForMultiPartFormPageItemForm
        {
			get
			{
				var l = RunAdjustment(GridForm);
				l.LayoutCommand = "FORMULTIPARTFORMPAGEITEMFORM";
				// Applied to each GridConfiguration in the layout. Every row shares the same page
				// item, so its title column is dropped; Delete becomes the scoped remove and
				// double click opens the scoped edit.
				Extensions.ChangeBy(l.Items, a => a is GridConfiguration, a => {
					var c = a as GridConfiguration;
					c.ColumnSetup.RemoveBy("MultiPartFormPageItemTitle");
					c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForMultiPartFormPageItem";
						x.Title = "Remove";
						return x;
					});
					c.DoubleClickPropertyName = "EditForMultiPartFormPageItem";
					// The order matters. InsertAfter finds the "Edit" entry before it is retitled,
					// and the retitle still matches by PropertyName "Edit" but not the new entry.
					// The menu ends as "Edit Relationship to " (Edit), "Edit "
					// (EditForMultiPartFormPageItem), and "Remove".
					c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration 
						{
							PropertyName = "EditForMultiPartFormPageItem", 
							Title = "Edit "
						});
					c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
						});
					return c;
				});
				Extensions.ChangePropertyName(l.TopToolbar, "New", "NewForMultiPartFormPageItem");
                // The default sort is applied only when the base layout set none, so an existing
                // InitialSort is kept.
                if (l.InitialSort == null) AdjustGridSort(l);
				Extensions.ChangePropertyName(l.TopToolbar, "Delete", "DeleteForMultiPartFormPageItem");
				l.Label = LabelConfiguration.TextOnly("Multi Part Form Instance Datas");
				// BottomToolbar can be null on this layout, so the Tree button is removed only
				// when a toolbar exists.
				if (l.BottomToolbar != null)
					Extensions.RemoveBy(l.BottomToolbar, "Tree");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Inserted at the top of the scoped new form by NewForMultiPartFormPageItemForm. The
		/// mustache-style {{#with __view}} block reads MultiPartFormPageItemID from the __view
		/// context.
		/// </summary>
		[TemplateField]
        public string NewForMultiPartFormPageItemTemplate
        {
			get
			{
				return "<div class='tw-info-header'>Add Multi Part Form Instance Data to Multi Part Form Page Item <b>{{#with __view}}{{MultiPartFormPageItemID}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// Returns a fixed header carrying the extra tw-changed-info-header class and shortened
		/// wording.
		/// </summary>
		public string ChangeNewForMultiPartFormPageItemTemplate(string tpl)
		{
			return "<div class='tw-info-header tw-changed-info-header'>Add MPF Instance Data to MPF Page Item <b>{{#with __view}}{{MultiPartFormPageItemID}}{{/with}}</b></div>";
		}

		/// <summary>
		/// Scoped new state shown as an icon only, because the label text is null.
		/// </summary>
		public virtual StateConfiguration NewForMultiPartFormPageItem
        {
			get
			{
				var s = RunAdjustment(New);
				s.Command = "NEWFORMULTIPARTFORMPAGEITEM";
				s.LayoutCommand = "NEWFORMULTIPARTFORMPAGEITEMFORM";
				s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// Scoped new form. The page item field is removed so the user does not pick it, and the
		/// header template is put first. Any MultiPartFormInstanceDataID item is wrapped in a
		/// fieldset with a find-or-create label.
		/// </summary>
		public virtual LayoutConfiguration NewForMultiPartFormPageItemForm
        {
			get
			{
				var l = RunAdjustment(NewForm);
				var parameterMap = new ParameterMap("MultiPartFormInstanceDataTitle", "MultiPartFormInstanceDataTitle");
				l.LayoutCommand = "NEWFORMULTIPARTFORMPAGEITEMFORM";
				l.Items.RemoveBy("MultiPartFormPageItemID");
				l.Label.Text = "Add Multi Part Form Instance Data to Multi Part Form Page Item";
				l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormPageItemTemplate"));
				l.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormInstanceDataID", new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Instance Data or create a new one..."),
						Layout = FieldSetLayout.HorizontalWrapped,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("MultiPartFormInstanceDataID").WithSize(SizeConfiguration.Anchor95)
						}
					});
				// After the rename, pressing Enter saves and opens another blank form instead of
				// continuing on the saved record.
				Extensions.ChangePropertyName(l.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
				Extensions.SetEnter(l.TopToolbar, "SaveNewAndNew");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Scoped edit state shown as an icon only. Its LayoutCommand must match
		/// EditForMultiPartFormPageItemForm.
		/// </summary>
		public virtual StateConfiguration EditForMultiPartFormPageItem
        {
			get
			{
				var s = RunAdjustment(Edit);
				s.Command = "EDITFORMULTIPARTFORMPAGEITEM";
				s.LayoutCommand = "EDITFORMULTIPARTFORMPAGEITEMFORM";
				s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return s;
			}
		}

		/// <summary>
		/// Same as the base edit form without the page item field. Focus is set through
		/// MarkFirstFocusField here, not by assigning FocusPropertyName as the grid and new forms
		/// do.
		/// </summary>
		public virtual LayoutConfiguration EditForMultiPartFormPageItemForm
        {
			get
			{
				var l = RunAdjustment(EditForm);
				l.LayoutCommand = "EDITFORMULTIPARTFORMPAGEITEMFORM";
				l.Items.RemoveBy("MultiPartFormPageItemID");
				MarkFirstFocusField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Writes to Label.Text directly, so this relies on the base Delete action already having a
		/// label.
		/// </summary>
		public virtual ActionConfiguration DeleteForMultiPartFormPageItem
        {
			get
			{
				var s = RunAdjustment(Delete);
				s.Command = "DELETEFORMULTIPARTFORMPAGEITEM";
				s.Label.Text = "Remove";
				return s;
			}
		}

		/// <summary>
		/// Counterpart of ForMultiPartFormPageItem, scoped to one form instance. Rows are loaded
		/// through App.GetByMultiPartFormInstanceID and matched on MultiPartFormInstanceID.
		/// </summary>
		public virtual StateConfiguration ForMultiPartFormInstance
		{
			get
			{
				var s = RunAdjustment(Grid);
				s.Command = "FORMULTIPARTFORMINSTANCE";
				s.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceData.App), nameof(MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID));
                s.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";
				return s;
            }
		}

		/// <summary>
		/// Mirrors ForMultiPartFormPageItemForm step for step, with the instance title column and
		/// the ForMultiPartFormInstance command names.
		/// </summary>
		public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
			get
			{
				var l = RunAdjustment(GridForm);
				l.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
				Extensions.ChangeBy(l.Items, a => a is GridConfiguration, a => {
					var c = a as GridConfiguration;
					c.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
					c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForMultiPartFormInstance";
						x.Title = "Remove";
						return x;
					});
					c.DoubleClickPropertyName = "EditForMultiPartFormInstance";
					c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration 
						{
							PropertyName = "EditForMultiPartFormInstance", 
							Title = "Edit "
						});
					c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
						});
					return c;
				});
				Extensions.ChangePropertyName(l.TopToolbar, "New", "NewForMultiPartFormInstance");
                if (l.InitialSort == null) AdjustGridSort(l);
				Extensions.ChangePropertyName(l.TopToolbar, "Delete", "DeleteForMultiPartFormInstance");
				l.Label = LabelConfiguration.TextOnly("Multi Part Form Instance Datas");
				if (l.BottomToolbar != null)
					Extensions.RemoveBy(l.BottomToolbar, "Tree");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Header for the instance-scoped new form. It shows the parent's StartedOn, which is the
		/// member named in the instance ForeignKey attribute.
		/// </summary>
		[TemplateField]
        public string NewForMultiPartFormInstanceTemplate
        {
			get
			{
				return "<div class='tw-info-header'>Add Multi Part Form Instance Data to Multi Part Form Instance <b>{{#with __view}}{{StartedOn}}{{/with}}</b></div>";
			}
		}

		public string ChangeNewForMultiPartFormInstanceTemplate(string tpl)
		{
			return "<div class='tw-info-header tw-changed-info-header'>Add MPF Instance Data to MPF Instance <b>{{#with __view}}{{StartedOn}}{{/with}}</b></div>";
		}

		/// <summary>
		/// Icon-only new state. Its LayoutCommand must equal NEWFORMULTIPARTFORMINSTANCEFORM, set
		/// in the layout below.
		/// </summary>
		public virtual StateConfiguration NewForMultiPartFormInstance
        {
			get
			{
				var s = RunAdjustment(New);
				s.Command = "NEWFORMULTIPARTFORMINSTANCE";
				s.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
				s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// Mirrors NewForMultiPartFormPageItemForm but removes MultiPartFormInstanceID and inserts
		/// the instance header template.
		/// </summary>
		public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
			get
			{
				var l = RunAdjustment(NewForm);
				var parameterMap = new ParameterMap("MultiPartFormInstanceDataTitle", "MultiPartFormInstanceDataTitle");
				l.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
				l.Items.RemoveBy("MultiPartFormInstanceID");
				l.Label.Text = "Add Multi Part Form Instance Data to Multi Part Form Instance";
				l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));
				l.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormInstanceDataID", new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Instance Data or create a new one..."),
						Layout = FieldSetLayout.HorizontalWrapped,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("MultiPartFormInstanceDataID").WithSize(SizeConfiguration.Anchor95)
						}
					});
				Extensions.ChangePropertyName(l.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
				Extensions.SetEnter(l.TopToolbar, "SaveNewAndNew");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Icon-only edit state that is paired with EditForMultiPartFormInstanceForm through its
		/// LayoutCommand.
		/// </summary>
		public virtual StateConfiguration EditForMultiPartFormInstance
        {
			get
			{
				var s = RunAdjustment(Edit);
				s.Command = "EDITFORMULTIPARTFORMINSTANCE";
				s.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
				s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return s;
			}
		}

		/// <summary>
		/// Base edit form minus the instance field, which the parent supplies.
		/// </summary>
		public virtual LayoutConfiguration EditForMultiPartFormInstanceForm
        {
			get
			{
				var l = RunAdjustment(EditForm);
				l.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
				l.Items.RemoveBy("MultiPartFormInstanceID");
				MarkFirstFocusField(l.Items);
				return l;
			}
		}

		/// <summary>
		/// Scoped delete action shown in the menus as "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
			get
			{
				var s = RunAdjustment(Delete);
				s.Command = "DELETEFORMULTIPARTFORMINSTANCE";
				s.Label.Text = "Remove";
				return s;
			}
		}

		/// <summary>
		/// The three ID columns have width 0, while titles and values get 120 each. Each parent
		/// grid also removes its own title column, leaving three visible columns on both sides.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns => (List<GridColumnConfiguration>)new FastColumnList() 
            { 
                { nameof(MultiPartFormInstanceData.MultiPartFormInstanceDataID), 0 },
                { nameof(MultiPartFormInstanceData.Full.MultiPartFormInstanceTitle), 120 },
                { nameof(MultiPartFormInstanceData.MultiPartFormInstanceID), 0 },
                { nameof(MultiPartFormInstanceData.Full.MultiPartFormPageItemTitle), 120 },
                { nameof(MultiPartFormInstanceData.MultiPartFormPageItemID), 0 },
                { nameof(MultiPartFormInstanceData.PropertyName), 120 },
                { nameof(MultiPartFormInstanceData.TextValue), 120 },
                { nameof(MultiPartFormInstanceData.FileValue), 120 },
                { nameof(MultiPartFormInstanceData.DisplayText), 120 },
            };
		public override String GridLabelText => "Multi Part Form Instance Datas";
		
		/// <summary>
		/// Sorts ascending by the instance title. ForMultiPartFormPageItemForm and
		/// ForMultiPartFormInstanceForm call AdjustGridSort only when their layout has no
		/// InitialSort.
		/// </summary>
		public override SortBy GridInitialSort => new SortBy 
            { PropertyName = nameof(MultiPartFormInstanceData.Full.MultiPartFormInstanceTitle), Direction = SortDirection.Ascending };
		
		public override String EditFormTitle => "Edit Multi Part Form Instance Data";
		/// <summary>
		/// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
		/// NewFormFields. It then appends a modifiable fieldset for the primary key, so the edit
		/// form is the new form plus that fieldset.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(GetModifiableFieldset(nameof(MultiPartFormInstanceData.MultiPartFormInstanceDataID)));
                return items;
            }
        }
        /// <summary>
        /// Worked example: NewFormAdditionalDataFields gives [MultiPartFormInstanceDataID], and the
        /// result is that entry followed by Created, CreatedBy, Modified, ModifiedBy and the two
        /// title fields, seven in all. The Contains checks keep a name from appearing twice if an
        /// override already lists it.
        /// </summary>
        public override String[] EditFormAdditionalDataFields
        {
			get
            {
				var f = NewFormAdditionalDataFields;
				var l = f.ToList();
				if (l.Contains(nameof(MultiPartFormInstanceData.Created)) == false) l.Add(nameof(MultiPartFormInstanceData.Created));
				if (l.Contains(nameof(MultiPartFormInstanceData.CreatedBy)) == false) l.Add(nameof(MultiPartFormInstanceData.CreatedBy));
				if (l.Contains(nameof(MultiPartFormInstanceData.Modified)) == false) l.Add(nameof(MultiPartFormInstanceData.Modified));
				if (l.Contains(nameof(MultiPartFormInstanceData.ModifiedBy)) == false) l.Add(nameof(MultiPartFormInstanceData.ModifiedBy));
				if (l.Contains(nameof(MultiPartFormInstanceData.Full.MultiPartFormInstanceTitle)) == false) l.Add(nameof(MultiPartFormInstanceData.Full.MultiPartFormInstanceTitle));
				if (l.Contains(nameof(MultiPartFormInstanceData.Full.MultiPartFormPageItemTitle)) == false) l.Add(nameof(MultiPartFormInstanceData.Full.MultiPartFormPageItemTitle));
        		f = l.ToArray();
        		return f;
            }
        }
		
		public override String NewFormTitle => "Add Multi Part Form Instance Data";
		/// <summary>
		/// Six fields in display order. The primary key is left out here and sent as additional
		/// data instead.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.MultiPartFormInstanceID)),
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.MultiPartFormPageItemID)),
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.PropertyName)),
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.TextValue)),
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.FileValue)),
                        FieldConfiguration.Auto(nameof(MultiPartFormInstanceData.DisplayText)),
                    };
            }
		}
		
        public override String[] NewFormAdditionalDataFields => new[] {nameof(MultiPartFormInstanceData.MultiPartFormInstanceDataID)};
	}
}
