/*
 * Defines the admin CRUD view for pages of a multi-page form: the attributed properties declare
 * each page field, and the grid, new and edit overrides set the base screens. The
 * ForMultiPartForm, NewForMultiPartForm, EditForMultiPartForm and DeleteForMultiPartForm members
 * each start from a base configuration (Grid, GridForm, New, NewForm, Edit, EditForm, Delete)
 * passed through RunAdjustment, then give it new command strings. Each state's LayoutCommand is
 * the same string its layout assigns to itself, as with FORMULTIPARTFORMFORM. The grid layout's
 * toolbar buttons, context menu and double-click point at the ForMultiPartForm members by property
 * name, so renaming any of them breaks that routing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;

using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application.Views
{
	public class MultiPartFormPageView : CrudViewBaseSimple<MultiPartFormPage, MultiPartFormPage.Full, MultiPartFormPage.App, Data.tw_MultiPartFormPage, Guid>
	{
		/// <summary>The column names of the MultiPartFormPage row that this view's maps and layouts name.</summary>
		static class Tw
		{
			/// <summary>
			/// Each constant holds its own identifier as its value through nameof, so Order is the
			/// string "Order".
			/// </summary>
			public static class MultiPartFormPage
			{
				public const string MultiPartFormPageID = nameof(MultiPartFormPageID), MultiPartFormID = nameof(MultiPartFormID), MultiPartFormPageTitle = nameof(MultiPartFormPageTitle),
					MultiPartFormTitle = nameof(MultiPartFormTitle), Title = nameof(Title), Order = nameof(Order), Created = nameof(Created), CreatedBy = nameof(CreatedBy), Modified = nameof(Modified), ModifiedBy = nameof(ModifiedBy);
			}
		}


		#region CrudView Overrides

		/// <summary>
		/// The {{Title}} placeholder sits inside the label text.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Edit MPF Page: {{Title}}");
			return layout;
		}

		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Only the tab built from MultiPartFormPageItemView gets the new title.
			return Fields.ChangeTabTitle(typeof(MultiPartFormPageItemView), "Page Items (Widgets)");
		}

		#endregion

		#region Form For MultiPartForm Support

		/// <summary>
		/// This is not an override, unlike the CrudView members above.
		/// </summary>
		public LayoutConfiguration ChangeNewForMultiPartFormForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Add Page to Multi-Page Form");
			return layout;
		}

		/// <summary>
		/// The tpl argument is ignored, and the markup reads Title from the __view context with a
		/// {{#with}} block.
		/// </summary>
		public string ChangeNewForMultiPartFormTemplate(string tpl)
		{
			return "<div class='tw-info-header tw-changed-info-header'>Add Page to MPF <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
		}
		#endregion

		#region Model Properties


		/// <summary>
		/// The primary key gets a new Guid when a record is created, and it is hidden and disabled
		/// on the forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Multi-Page Form Page")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid MultiPartFormPageID { get; set; }

		/// <summary>
		/// The form is chosen from MultiPartFormPickList, and the ForeignKey attribute names
		/// MultiPartForm's Title as the source of MultiPartFormTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.NonSortableNonSearchableNonMultipleGrid)]
		[ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
		[IsRequired]
		[NiceName("Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid MultiPartFormID { get; set; }

		/// <summary>
		/// This is the display title for MultiPartFormID; unlike its neighbours it is neither
		/// virtual nor required.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Multi-Page Form")]
		public string MultiPartFormTitle { get; set; }

		/// <summary>
		/// A new record starts with an empty title, up to 100 characters.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title { get; set; }

		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual int Order { get; set; }

		/// <summary>
		/// Created and Modified both start at the current time on new records, and users cannot
		/// edit them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy is nullable and has no NewValue, so a new record starts with it unset.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }


		#endregion

		#region State and Layout Configurations and Template Logic

		//------------
		//They aren't required to be here, all properties like these are organized by 
		//convention.We do it here to keep them organized in our code.
		//------------

		#region ForMultiPartForm (State+Layout, the grid)

		public virtual StateConfiguration ForMultiPartForm
		{
			get
			{
				// Starts from the base Grid state, so only the fields set below differ from it.
				var State = RunAdjustment(this.Grid);
				State.Command = "FORMULTIPARTFORM";
				State.LayoutCommand = "FORMULTIPARTFORMFORM";
				// Rows come from MultiPartFormPage.App.GetByMultiPartFormID rather than the
				// default listing, matched on the MultiPartFormID property.
				State.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormPage.App), "GetByMultiPartFormID");
				State.OperatingOnTypeMatchPropertyName = "MultiPartFormID";
				return State;
			}
		}

		public virtual LayoutConfiguration ForMultiPartFormForm
		{
			get
			{



				// Starts from the base GridForm layout, which the ChangeBy below edits in place.
				var LayoutBase = this.GridForm;
				var layout = RunAdjustment(LayoutBase);
				layout.LayoutCommand = "FORMULTIPARTFORMFORM";

				layout.Items.ChangeBy(
				 a => a is GridConfiguration,
				 a =>
				 {
					 //Change grid columns ...

					 var g = a as GridConfiguration;


                     // The title column is dropped here because every row comes from one form,
                     // loaded by its ID.
                     g.ColumnSetup.RemoveBy("MultiPartFormTitle");

					 //Change up context menus ...

					 g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
						 x =>
						 {
							 // Delete in the context menu now runs DeleteForMultiPartForm and is
							 // shown as Remove.
							 x.PropertyName = "DeleteForMultiPartForm";
							 x.Title = "Remove";
							 return x;
						 }
						 );

					 //Change the doubleclick ...

					 g.DoubleClickPropertyName = "EditForMultiPartForm";


					 //Add a little mod command to our context menu ... 
                     //^- DO NOT USE AdjustGridContextMenus as it will select all properties on our view, which would be undesired for
                     // all the other views that might inherit from this view!!
					                 g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
					                     new ContextMenuConfiguration
					                     {
					                         PropertyName = "EditForMultiPartForm",
					                         Title = "Edit "
					                     }
					             );

					 // Only the Title changes, and PropertyName stays "Edit". That keeps the
					 // InsertAfter match above valid, so the new EditForMultiPartForm entry still
					 // comes right after this one.
					 g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
						x =>
						{
							x.Title = "Edit Relationship to ";
							return x;
						}
						);



					 return g;
				 }

				 );



				// The toolbar's New button is pointed at NewForMultiPartForm.
				layout.TopToolbar.ChangePropertyName("New", "NewForMultiPartForm");

				//Descriptor-based initial sort not in effect, so we will set one
				if (layout.InitialSort == null) AdjustGridSort(layout);
				// The toolbar's Delete button is pointed at DeleteForMultiPartForm, the same
				// target as the context menu entry.
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartForm");
				layout.Label = LabelConfiguration.TextOnly("Multi Part Form Pages");

				// Not every layout has a bottom toolbar, so this null check is needed.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

				// This calls FirstFocusableField through the four-argument CrudViewBase type by
				// its full name, not through this class as NewForMultiPartFormForm does.
				layout.FocusPropertyName = CrudViewBase<MultiPartFormPage, MultiPartFormPage.Full, MultiPartFormPage.App, Data.tw_MultiPartFormPage>.FirstFocusableField(layout.Items);
				return layout;
			}

		}


		#endregion

		#region NewForMultiPartForm  (Template+State+Layout, the Add New from a MultiPartForm Form)

		[TemplateField]
		public string NewForMultiPartFormTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Multi Part Form Page to Multi Part Form <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForMultiPartForm
		{
			get
			{
				// Built from the base New state; the label below shows only the add-new icon
				// because its text is null.
				var State = RunAdjustment(this.New);
				State.Command = "NEWFORMULTIPARTFORM";
				State.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
				State.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return State;
			}
		}

		public virtual LayoutConfiguration NewForMultiPartFormForm
		{
			get
			{
				// The layout is built from the base NewForm.
				var LayoutBase = this.NewForm;
				var map = new ParameterMap(Tw.MultiPartFormPage.MultiPartFormPageTitle, Tw.MultiPartFormPage.MultiPartFormPageTitle);
				var layout = RunAdjustment(LayoutBase);
				layout.LayoutCommand = "NEWFORMULTIPARTFORMFORM";

				// The form picker is taken out of this add form.
				layout.Items.RemoveBy(Tw.MultiPartFormPage.MultiPartFormID);

				// The label text is set on the existing Label object, so NewForm must give one.
				layout.Label.Text = "Add Multi Part Form Page to Multi Part Form";

				// The header from NewForMultiPartFormTemplate goes first, at index 0.
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormTemplate"));


				// The page ID field is swapped for a field set that holds the same field at
				// Anchor95 width, under a search-or-create caption.
				layout.Items.ReplaceBy(
					x => x.PropertyName == Tw.MultiPartFormPage.MultiPartFormPageID,
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Page or create a new one..."),
						Layout = FieldSetLayout.AboveFirst,
						Items = new List<LayoutFieldConfiguration>
                                  {
                                                		FieldConfiguration.Auto(Tw.MultiPartFormPage.MultiPartFormPageID).WithSize(SizeConfiguration.Anchor95),
                                                        }
                                  });

                // The SaveNewAndContinue button becomes SaveNewAndNew, and the Enter key triggers
                // SaveNewAndNew too.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                //Set default cursor ...
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
			}
		}








		#endregion

		#region EditForMultiPartForm  (State + Form)

		public virtual StateConfiguration EditForMultiPartForm
		{
			get
			{
				// Built from the base Edit state, with icon-only labelling.
				var State = RunAdjustment(this.Edit);
				State.Command = "EDITFORMULTIPARTFORM";
				State.LayoutCommand = "EDITFORMULTIPARTFORMFORM";
				State.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return State;
			}
		}

		public virtual LayoutConfiguration EditForMultiPartFormForm
		{
			get
			{

				// The layout is built from the base EditForm.
				var LayoutBase = this.EditForm;

				var layout = RunAdjustment(LayoutBase);
				layout.LayoutCommand = "EDITFORMULTIPARTFORMFORM";

				// As on the add form, the form picker is removed before focus is set, so that
				// field cannot take focus.
				layout.Items.RemoveBy(Tw.MultiPartFormPage.MultiPartFormID);

				MarkFirstFocusField(layout.Items);

				return layout;
			}
		}

		#endregion

		#region DeleteForMultiPartForm  (State)

		public virtual ActionConfiguration DeleteForMultiPartForm
		{
			get
			{
				// Label.Text is set on the existing label, so the base Delete action must have
				// one.
				var State = RunAdjustment(this.Delete);
				State.Command = "DELETEFORMULTIPARTFORM";
				State.Label.Text = "Remove";
				return State;
			}
		}

		#endregion

		#endregion

		#region Grid Overrides


		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{

				// Columns are listed with widths; the two ID columns are given width 0.
				var GridColumns = new FastColumnList
				{
                    { Tw.MultiPartFormPage.Title, 240 },
					{ Tw.MultiPartFormPage.MultiPartFormPageID, 0 },
                    { Tw.MultiPartFormPage.MultiPartFormTitle, 120 },
					{ Tw.MultiPartFormPage.MultiPartFormID, 0 },
					{ Tw.MultiPartFormPage.Order, 120 }
				};

				return GridColumns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Multi Part Form Pages";
			}
		}

		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				// The grid sorts by Order, smallest first.
				return new SortBy { PropertyName = Tw.MultiPartFormPage.Order, Direction = SortDirection.Ascending };
			}
		}
		#endregion

		#region Edit Form

		public override string EditFormTitle
		{
			get
			{
				// AdjustEditForm above replaces the edit form label with different wording.
				return "Edit Multi Part Form Page: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{

				// The edit form reuses the new-form items, taking OverrideNewFormItems if set and
				// otherwise AdjustNewFormItems(NewFormFields). It then adds a 400-high tab holding
				// the page items subview, which runs its FORMULTIPARTFORMPAGE command, and the
				// modifiable tab keyed on the page ID.
				var Layout = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				Layout.Add(
						 new TabConfiguration
						 {
							 Size = SizeConfiguration.Anchor95AndHeight(400),
							 Items = new List<LayoutFieldConfiguration> 
                                     { 
											SubviewConfiguration.SimpleAsFit("Multi Part Form Page Items", typeof(MultiPartFormPageItemView), "FORMULTIPARTFORMPAGE"),
                                            GetModifiableTab(Tw.MultiPartFormPage.MultiPartFormPageID)
                                     }
						 });


				return Layout;


			}
		}


		public override string[] EditFormAdditionalDataFields
		{
			get
			{

				// Copies the new-form fields into a list and adds each audit field and the title
				// only if it is missing, so nothing is added twice.
				var f = NewFormAdditionalDataFields;

				var l = f.ToList();
                if (!l.Contains(Tw.MultiPartFormPage.Created)) l.Add(Tw.MultiPartFormPage.Created);
                if (!l.Contains(Tw.MultiPartFormPage.CreatedBy)) l.Add(Tw.MultiPartFormPage.CreatedBy);
                if (!l.Contains(Tw.MultiPartFormPage.Modified)) l.Add(Tw.MultiPartFormPage.Modified);
                if (!l.Contains(Tw.MultiPartFormPage.ModifiedBy)) l.Add(Tw.MultiPartFormPage.ModifiedBy);




                if (!l.Contains(Tw.MultiPartFormPage.MultiPartFormTitle)) l.Add(Tw.MultiPartFormPage.MultiPartFormTitle);


				// From the new form's single field, the result is MultiPartFormPageID, Created,
				// CreatedBy, Modified, ModifiedBy, MultiPartFormTitle.
				f = l.ToArray();

				return f;
                
                    
			}
		}

		#endregion

		#region New Form

		public override string NewFormTitle
		{
			get
			{
				return "Add Multi Part Form Page";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Both the new form and the edit form show these three fields.
				return new List<LayoutFieldConfiguration>{
                   FieldConfiguration.Auto(Tw.MultiPartFormPage.MultiPartFormID),
                   FieldConfiguration.Auto(Tw.MultiPartFormPage.Title),
                   FieldConfiguration.Auto(Tw.MultiPartFormPage.Order),
				};
			}
		}


		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// Only the page ID travels as extra data on the new form.
				string[] Ret = new string[] {
					Tw.MultiPartFormPage.MultiPartFormPageID
					
				};

                return Ret;
			}
		}
		#endregion


	}




}
