/*
 * Describes how gradebook student progress item entry records are listed, added, edited and
 * removed in an admin CRUD screen. Attribute-tagged properties declare the entry's fields, and
 * property getters build grid, form and action configurations by adjusting the base class's Grid,
 * GridForm, New, NewForm, Edit, EditForm and Delete configurations. Three regions repeat one
 * pattern for the three parent records an entry links to: progress category, progress item and
 * gradebook entry. Each region has a state that loads entries through a GetBy…ID method on the App
 * type, a grid layout whose menus and toolbar point at parent-scoped actions, and New, Edit and
 * Delete variants that drop the parent's key field. Each state names its layout through a
 * LayoutCommand string that the matching Form property repeats. The overrides at the end supply
 * the default grid columns, initial sort, titles and form field lists for the base class.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;


using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Binds the view to the GradebookStudentProgressItemEntry type, its Full and App nested types
	/// and the tw_GradebookStudentProgressItemEntry data class, keyed by System.Guid; the App type
	/// is the one whose GetBy… methods the parent-scoped states invoke.
	/// </summary>
	public class GradebookStudentProgressItemEntryView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<GradebookStudentProgressItemEntry, GradebookStudentProgressItemEntry.Full, GradebookStudentProgressItemEntry.App, Galsanex.Platform.Application.Data.tw_GradebookStudentProgressItemEntry, System.Guid>
	{
		/// <summary>
		/// Primary key of the entry, given a new key when a record is created (NewValue
		/// NewPrimaryKey) and marked Hidden and Disabled. The New*Form layouts look it up by this
		/// name to wrap it in a find-or-create fieldset, so renaming it means updating those string
		/// lookups too.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewPrimaryKey)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Item Entry")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden()]
		[Galsanex.Common.Admin.Views.Disabled()]
		public virtual System.Guid GradebookStudentProgressItemEntryID
		{
			get;
			set;
		}

		/// <summary>
		/// Required link to the parent progress item. The ForeignKey attribute names
		/// CalculatedGrade as the parent field to display and GradebookStudentProgressItemTitle as
		/// the property here that holds it, matching the item-scoped header template, which renders
		/// {{CalculatedGrade}}.
		/// </summary>
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(GradebookStudentProgressItem), "CalculatedGrade", "GradebookStudentProgressItemTitle", "Gradebook Student Progress Item")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Item")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(GradebookStudentProgressItem.GradebookStudentProgressItemPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid GradebookStudentProgressItemID
		{
			get;
			set;
		}

		/// <summary>
		/// Display text for the linked progress item, paired with GradebookStudentProgressItemID by
		/// that key's ForeignKey attribute. Like the other three *Title properties it is
		/// Searchable, not virtual and has no DoNotEncode; it is not in NewFormFields, but
		/// EditFormAdditionalDataFields adds it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Item")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable()]
		[Galsanex.Common.Admin.Views.Sortable()]
		public System.String GradebookStudentProgressItemTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Optional link to a progress category: the key is a nullable Guid and, unlike the item
		/// and gradebook entry links, is not marked IsRequired. Its display text comes from the
		/// category's Title field.
		/// </summary>
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(GradebookStudentProgressCategory), "Title", "GradebookStudentProgressCategoryTitle", "Gradebook Student Progress Category")]
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Category")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(GradebookStudentProgressCategory.GradebookStudentProgressCategoryPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? GradebookStudentProgressCategoryID
		{
			get;
			set;
		}

		/// <summary>
		/// Category title shown in grids; ForGradebookStudentProgressCategoryForm removes this
		/// column from its grid, while the category key column stays.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Category")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable()]
		[Galsanex.Common.Admin.Views.Sortable()]
		public System.String GradebookStudentProgressCategoryTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Required link to the gradebook entry; together with GradebookStudentProgressItemID it is
		/// one of the two foreign keys a new record must carry.
		/// </summary>
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(GradebookEntry), "Title", "GradebookEntryTitle", "Gradebook Entry")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Entry")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(GradebookEntry.GradebookEntryPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid GradebookEntryID
		{
			get;
			set;
		}

		/// <summary>
		/// Display text for the linked gradebook entry, filled from the entry's Title field per the
		/// ForeignKey attribute above.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Entry")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable()]
		[Galsanex.Common.Admin.Views.Sortable()]
		public System.String GradebookEntryTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Integer weight of the assignment. Per the help text, weights are compared only with
		/// others in the same category (or all assignments without categories), so weights of 100
		/// and 50 give a 2:1 ratio.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Weight (in points)", @"Enter the weight (in points) that you want the assignment to contribute to the category or final grade. If an assignment is within a category, then the points you enter here will be compared to the points of all other assignments in the same category. E.g., if a category has two assignments and you enter 100 points as the weight of assignment #1 and 50 points as the weight of assignment #2, then assignment #1 will be worth twice as much as assignment #2. If you do not use categories, then an assignment's weight will be compared to all other assignments.")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Int32? TotalPoints
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable decimal, unlike the Int32 TotalPoints its label ties it to; this class only
		/// declares it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Points (from weight)")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Decimal? Points
		{
			get;
			set;
		}

		/// <summary>
		/// Optional grade-scale choice picked from a dropdown and displayed by the scale item's
		/// Abbreviation through GradebookScaleItemTitle.
		/// </summary>
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(GradebookScaleItem), "Abbreviation", "GradebookScaleItemTitle", "Gradebook Scale Item")]
		[Galsanex.Common.Admin.Views.NiceName("Gradebook Scale Item")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(GradebookScaleItem.GradebookScaleItemPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? GradebookScaleItemID
		{
			get;
			set;
		}

		[Galsanex.Common.Admin.Views.NiceName("Gradebook Scale Item")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable()]
		[Galsanex.Common.Admin.Views.Sortable()]
		public System.String GradebookScaleItemTitle
		{
			get;
			set;
		}

		/// <summary>
		/// New entries start with IsExtraCredit set to false.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Is Extra Credit")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.NewValue(false)]
		public virtual System.Boolean IsExtraCredit
		{
			get;
			set;
		}

		/// <summary>
		/// Due date marked ManagedDate and edited through a date-only picker (DateWithPickerOnly),
		/// although the property type is a nullable DateTime.
		/// </summary>
		[Galsanex.Common.Lib.Application.ManagedDate]
		[Galsanex.Common.Admin.Views.NiceName("Due Date")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateWithPickerOnly)]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.DateTime? DueDate
		{
			get;
			set;
		}

		/// <summary>
		/// Points earned toward the maximum; a decimal, so fractional scores such as 7.5 are kept,
		/// while the maximum in OutOfTotalPoints is an Int32.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Out Of Points")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Decimal? OutOfPoints
		{
			get;
			set;
		}

		/// <summary>
		/// Maximum points the assignment allows; nullable, so an entry can exist before a maximum
		/// is set.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Out Of (Maximum Points)", @"Enter the maximum number of points a student can earn on an assignment. E.g., A student can earn x 'out of' a max of 10 points. A quiz with 10 questions might have a maximum point value of 10 points if each question is worth a single point; a writing assignment with 3 questions might have a maximum point value of 20 points if two of the questions are worth 5 points each and the last question is worth 10 points.")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Int32? OutOfTotalPoints
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as a nullable decimal; this class does not derive it from OutOfPoints and
		/// OutOfTotalPoints.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Percentage (of weight)")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Decimal? Percentage
		{
			get;
			set;
		}

		/// <summary>
		/// Set to the current date and time when a record is created and Disabled in forms; it is
		/// not in NewFormFields and reaches edit forms only through EditFormAdditionalDataFields.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.CurrentDateTime)]
		public virtual System.DateTime Created
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable and not required, unlike Created; nothing in this class assigns it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? CreatedBy
		{
			get;
			set;
		}

		/// <summary>
		/// Also starts at the current date and time on creation; this class has no code that
		/// changes it on later saves.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.CurrentDateTime)]
		public virtual System.DateTime Modified
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable and Disabled like CreatedBy; nothing in this class assigns it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable()]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? ModifiedBy
		{
			get;
			set;
		}

		#region GradebookStudentProgressCategory
		/// <summary>
		/// Grid state listing entries for one progress category: the base Grid state is adjusted,
		/// given its own command, pointed at the category grid layout and set to load rows by
		/// calling GetByGradebookStudentProgressCategoryID on the App type, matching records on
		/// GradebookStudentProgressCategoryID.
		/// </summary>
		public virtual StateConfiguration ForGradebookStudentProgressCategory
		{
			get
			{
				var x = RunAdjustment(Grid);
				x.Command = "FORGRADEBOOKSTUDENTPROGRESSCATEGORY";
				// This string equals the LayoutCommand set in
				// ForGradebookStudentProgressCategoryForm; the two are kept identical so the state
				// and its layout refer to each other.
				x.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				x.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressItemEntry.App), "GetByGradebookStudentProgressCategoryID");
				x.OperatingOnTypeMatchPropertyName = "GradebookStudentProgressCategoryID";
				return x;
			}
		}

		/// <summary>
		/// Builds the category-scoped grid layout from the base GridForm, then rewires the embedded
		/// grid and both toolbars so New, Edit and Delete open the category-specific members below
		/// instead of the generic ones.
		/// </summary>
		public virtual LayoutConfiguration ForGradebookStudentProgressCategoryForm
		{
			get
			{
				var x = RunAdjustment(GridForm);
				x.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				// Items that are GridConfiguration instances are handed to this lambda, which
				// edits the grid in place and returns it.
				x.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("GradebookStudentProgressCategoryTitle");
					// The generic Delete menu entry is renamed to
					// DeleteForGradebookStudentProgressCategory and titled Remove, matching the
					// action property of that name below.
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = "DeleteForGradebookStudentProgressCategory"; m.Title = "Remove"; return m; });
					grid.DoubleClickPropertyName = "EditForGradebookStudentProgressCategory";
					// The category-scoped edit entry is inserted right after the generic Edit
					// entry before the next statement retitles Edit; because the new entry's
					// PropertyName is not "Edit", the retitle leaves it untouched and both entries
					// remain.
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit",
						new ContextMenuConfiguration()
						{
							PropertyName = "EditForGradebookStudentProgressCategory",
							Title = "Edit "
						});
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to "; return m; });
					return grid;
				});

				// New on the top toolbar now opens the category-scoped new state; a default sort
				// is applied only when the layout has no InitialSort, so a sort already present is
				// kept.
				x.TopToolbar.ChangePropertyName("New", "NewForGradebookStudentProgressCategory");
				if (x.InitialSort == null) AdjustGridSort(x);
				x.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookStudentProgressCategory");
				x.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Item Entries");
				// BottomToolbar can be null here, so it is checked before the Tree button is
				// removed.
				if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}
		
		/// <summary>
		/// Header shown first on the category-scoped add form; {{#with __view}}{{Title}}{{/with}}
		/// reads the Title field, the same field the category ForeignKey attribute displays.
		/// </summary>
		[TemplateField]
		public string NewForGradebookStudentProgressCategoryTemplate =>
			"<div class='tw-info-header'>Add Gradebook Student Progress Item Entry to Gradebook Student Progress Category <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		/// <summary>
		/// Add state for the category context: the base New state with its own command, a layout
		/// name paired with NewForGradebookStudentProgressCategoryForm, and an add-new icon with no
		/// label text.
		/// </summary>
		public virtual StateConfiguration NewForGradebookStudentProgressCategory
		{
			get
			{
				var x = RunAdjustment(New);
				x.Command = "NEWFORGRADEBOOKSTUDENTPROGRESSCATEGORY";
				x.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return x;
			}
		}

		/// <summary>
		/// Builds the category-scoped add form from the base NewForm: the category key field is
		/// removed, a header template goes first, the primary key field is wrapped in a
		/// find-or-create fieldset, and the save action is switched.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookStudentProgressCategoryForm
		{
			get
			{
				var _returnParms = new ParameterMap("GradebookStudentProgressItemEntryTitle", "GradebookStudentProgressItemEntryTitle");
				var x = RunAdjustment(NewForm);
				x.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				x.Items.RemoveBy("GradebookStudentProgressCategoryID");
				x.Label.Text = "Add Gradebook Student Progress Item Entry to Gradebook Student Progress Category";
				// Inserted at index 0 after the removal above, so the header is the first item
				// whatever position the category field held.
				x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookStudentProgressCategoryTemplate"));
				// The replacement fieldset holds an Auto field for the same primary key, sized
				// Anchor95 to match the fieldset layout.
				x.Items.ReplaceBy(y => y.PropertyName == "GradebookStudentProgressItemEntryID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Item Entry or create a new one..."), Layout = FieldSetLayout.Anchor95, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookStudentProgressItemEntryID").WithSize(SizeConfiguration.Anchor95) } });

				// SaveNewAndContinue is swapped for SaveNewAndNew, and the Enter key is bound to
				// that same action.
				x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				x.TopToolbar.SetEnter("SaveNewAndNew");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}

		/// <summary>
		/// Edit state for the category context, paired with
		/// EditForGradebookStudentProgressCategoryForm through its LayoutCommand and shown with an
		/// edit icon and no text.
		/// </summary>
		public virtual StateConfiguration EditForGradebookStudentProgressCategory
		{
			get
			{
				var x = RunAdjustment(Edit);
				x.Command = "EDITFORGRADEBOOKSTUDENTPROGRESSCATEGORY";
				x.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return x;
			}
		}

		/// <summary>
		/// The base EditForm without the category key field; unlike the grid and add layouts, focus
		/// is set through MarkFirstFocusField rather than by assigning FocusPropertyName.
		/// </summary>
		public virtual LayoutConfiguration EditForGradebookStudentProgressCategoryForm
		{
			get
			{
				var x = RunAdjustment(EditForm);
				x.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSCATEGORYFORM";
				x.Items.RemoveBy("GradebookStudentProgressCategoryID");
				MarkFirstFocusField(x.Items);
				return x;
			}
		}

		/// <summary>
		/// Delete action that the renamed grid menu and toolbar entries point to; it keeps the base
		/// Delete behaviour but gets its own command and the label Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForGradebookStudentProgressCategory
		{
			get
			{
				var x = RunAdjustment(Delete);
				x.Command = "DELETEFORGRADEBOOKSTUDENTPROGRESSCATEGORY";
				x.Label.Text = "Remove";
				return x;
			}
		}
		#endregion

		#region GradebookStudentProgressItem
		/// <summary>
		/// Same pattern as the category region, scoped to a progress item: rows come from
		/// GetByGradebookStudentProgressItemID and are matched on GradebookStudentProgressItemID.
		/// </summary>
		public virtual StateConfiguration ForGradebookStudentProgressItem
		{
			get
			{
				var x = RunAdjustment(Grid);
				x.Command = "FORGRADEBOOKSTUDENTPROGRESSITEM";
				// Kept identical to the LayoutCommand in ForGradebookStudentProgressItemForm.
				x.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressItemEntry.App), "GetByGradebookStudentProgressItemID");
				x.OperatingOnTypeMatchPropertyName = "GradebookStudentProgressItemID";
				return x;
			}
		}

		/// <summary>
		/// Item-scoped grid layout: drops the item title column and routes Delete, Edit and New to
		/// the *ForGradebookStudentProgressItem members, in the same step order as the category
		/// layout.
		/// </summary>
		public virtual LayoutConfiguration ForGradebookStudentProgressItemForm
		{
			get
			{
				var x = RunAdjustment(GridForm);
				x.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("GradebookStudentProgressItemTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = "DeleteForGradebookStudentProgressItem"; m.Title = "Remove"; return m; });
					grid.DoubleClickPropertyName = "EditForGradebookStudentProgressItem";
					// Insert the item-scoped edit entry before retitling the generic Edit entry,
					// for the same reason as in the category grid.
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit",
						new ContextMenuConfiguration()
						{
							PropertyName = "EditForGradebookStudentProgressItem",
							Title = "Edit "
						});
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to "; return m; });
					return grid;
				});

				x.TopToolbar.ChangePropertyName("New", "NewForGradebookStudentProgressItem");
				if (x.InitialSort == null) AdjustGridSort(x);
				x.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookStudentProgressItem");
				x.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Item Entries");
				if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}
		
		/// <summary>
		/// The item header renders {{CalculatedGrade}}, the field the item's ForeignKey attribute
		/// displays, where the category and gradebook entry headers render {{Title}}.
		/// </summary>
		[TemplateField]
		public string NewForGradebookStudentProgressItemTemplate =>
			"<div class='tw-info-header'>Add Gradebook Student Progress Item Entry to Gradebook Student Progress Item <b>{{#with __view}}{{CalculatedGrade}}{{/with}}</b></div>";

		/// <summary>
		/// Add state for the item context, paired with NewForGradebookStudentProgressItemForm.
		/// </summary>
		public virtual StateConfiguration NewForGradebookStudentProgressItem
		{
			get
			{
				var x = RunAdjustment(New);
				x.Command = "NEWFORGRADEBOOKSTUDENTPROGRESSITEM";
				x.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return x;
			}
		}

		/// <summary>
		/// Item-scoped add form; the required GradebookStudentProgressItemID field is taken off
		/// this form, and the header, find-or-create fieldset and save changes follow the category
		/// version.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookStudentProgressItemForm
		{
			get
			{
				var _returnParms = new ParameterMap("GradebookStudentProgressItemEntryTitle", "GradebookStudentProgressItemEntryTitle");
				var x = RunAdjustment(NewForm);
				x.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Items.RemoveBy("GradebookStudentProgressItemID");
				x.Label.Text = "Add Gradebook Student Progress Item Entry to Gradebook Student Progress Item";
				x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookStudentProgressItemTemplate"));
				x.Items.ReplaceBy(y => y.PropertyName == "GradebookStudentProgressItemEntryID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Item Entry or create a new one..."), Layout = FieldSetLayout.Anchor95, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookStudentProgressItemEntryID").WithSize(SizeConfiguration.Anchor95) } });

				x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				x.TopToolbar.SetEnter("SaveNewAndNew");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}

		/// <summary>
		/// Edit state for the item context, paired with EditForGradebookStudentProgressItemForm.
		/// </summary>
		public virtual StateConfiguration EditForGradebookStudentProgressItem
		{
			get
			{
				var x = RunAdjustment(Edit);
				x.Command = "EDITFORGRADEBOOKSTUDENTPROGRESSITEM";
				x.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return x;
			}
		}

		/// <summary>
		/// The base EditForm without the item key field, with focus marked on the first remaining
		/// field.
		/// </summary>
		public virtual LayoutConfiguration EditForGradebookStudentProgressItemForm
		{
			get
			{
				var x = RunAdjustment(EditForm);
				x.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSITEMFORM";
				x.Items.RemoveBy("GradebookStudentProgressItemID");
				MarkFirstFocusField(x.Items);
				return x;
			}
		}

		/// <summary>
		/// Item-scoped delete action labelled Remove, referenced by the renamed grid menu and
		/// toolbar entries.
		/// </summary>
		public virtual ActionConfiguration DeleteForGradebookStudentProgressItem
		{
			get
			{
				var x = RunAdjustment(Delete);
				x.Command = "DELETEFORGRADEBOOKSTUDENTPROGRESSITEM";
				x.Label.Text = "Remove";
				return x;
			}
		}
		#endregion

		#region GradebookEntry
		/// <summary>
		/// Gradebook entry version of the same grid state: rows come from GetByGradebookEntryID and
		/// are matched on GradebookEntryID.
		/// </summary>
		public virtual StateConfiguration ForGradebookEntry
		{
			get
			{
				var x = RunAdjustment(Grid);
				x.Command = "FORGRADEBOOKENTRY";
				x.LayoutCommand = "FORGRADEBOOKENTRYFORM";
				x.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressItemEntry.App), "GetByGradebookEntryID");
				x.OperatingOnTypeMatchPropertyName = "GradebookEntryID";
				return x;
			}
		}

		/// <summary>
		/// Gradebook-entry-scoped grid layout: drops the GradebookEntryTitle column and routes
		/// Delete, Edit and New to the *ForGradebookEntry members.
		/// </summary>
		public virtual LayoutConfiguration ForGradebookEntryForm
		{
			get
			{
				var x = RunAdjustment(GridForm);
				x.LayoutCommand = "FORGRADEBOOKENTRYFORM";
				x.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("GradebookEntryTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = "DeleteForGradebookEntry"; m.Title = "Remove"; return m; });
					grid.DoubleClickPropertyName = "EditForGradebookEntry";
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit",
						new ContextMenuConfiguration()
						{
							PropertyName = "EditForGradebookEntry",
							Title = "Edit "
						});
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to "; return m; });
					return grid;
				});

				x.TopToolbar.ChangePropertyName("New", "NewForGradebookEntry");
				if (x.InitialSort == null) AdjustGridSort(x);
				x.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookEntry");
				x.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Item Entries");
				if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}
		
		/// <summary>
		/// Header for the gradebook-entry-scoped add form, rendering the entry's Title field as the
		/// ForeignKey attribute does.
		/// </summary>
		[TemplateField]
		public string NewForGradebookEntryTemplate =>
			"<div class='tw-info-header'>Add Gradebook Student Progress Item Entry to Gradebook Entry <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForGradebookEntry
		{
			get
			{
				var x = RunAdjustment(New);
				x.Command = "NEWFORGRADEBOOKENTRY";
				x.LayoutCommand = "NEWFORGRADEBOOKENTRYFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return x;
			}
		}

		/// <summary>
		/// Gradebook-entry-scoped add form; it removes the required GradebookEntryID field and
		/// otherwise applies the same header, fieldset and save changes as the other two regions.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookEntryForm
		{
			get
			{
				var _returnParms = new ParameterMap("GradebookStudentProgressItemEntryTitle", "GradebookStudentProgressItemEntryTitle");
				var x = RunAdjustment(NewForm);
				x.LayoutCommand = "NEWFORGRADEBOOKENTRYFORM";
				x.Items.RemoveBy("GradebookEntryID");
				x.Label.Text = "Add Gradebook Student Progress Item Entry to Gradebook Entry";
				x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookEntryTemplate"));
				x.Items.ReplaceBy(y => y.PropertyName == "GradebookStudentProgressItemEntryID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Item Entry or create a new one..."), Layout = FieldSetLayout.Anchor95, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookStudentProgressItemEntryID").WithSize(SizeConfiguration.Anchor95) } });

				x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				x.TopToolbar.SetEnter("SaveNewAndNew");
				x.FocusPropertyName = FirstFocusableField(x.Items);
				return x;
			}
		}

		public virtual StateConfiguration EditForGradebookEntry
		{
			get
			{
				var x = RunAdjustment(Edit);
				x.Command = "EDITFORGRADEBOOKENTRY";
				x.LayoutCommand = "EDITFORGRADEBOOKENTRYFORM";
				x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return x;
			}
		}

		/// <summary>
		/// The base EditForm without the gradebook entry key field.
		/// </summary>
		public virtual LayoutConfiguration EditForGradebookEntryForm
		{
			get
			{
				var x = RunAdjustment(EditForm);
				x.LayoutCommand = "EDITFORGRADEBOOKENTRYFORM";
				x.Items.RemoveBy("GradebookEntryID");
				MarkFirstFocusField(x.Items);
				return x;
			}
		}

		/// <summary>
		/// Gradebook-entry-scoped delete action labelled Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForGradebookEntry
		{
			get
			{
				var x = RunAdjustment(Delete);
				x.Command = "DELETEFORGRADEBOOKENTRY";
				x.Label.Text = "Remove";
				return x;
			}
		}
		#endregion


		/// <summary>
		/// Default grid columns in display order: the primary key comes first with width 0, each
		/// foreign key follows its title column with width 0, and visible columns are 120 wide
		/// except IsExtraCredit at 117. The scoped grid layouts remove one title column from this
		/// set, leaving its zero-width key column in place.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var _columns = new FastColumnList();
				_columns.Add("GradebookStudentProgressItemEntryID", 0);
				_columns.Add("GradebookStudentProgressItemTitle", 120);
				_columns.Add("GradebookStudentProgressItemID", 0);
				_columns.Add("GradebookStudentProgressCategoryTitle", 120);
				_columns.Add("GradebookStudentProgressCategoryID", 0);
				_columns.Add("GradebookEntryTitle", 120);
				_columns.Add("GradebookEntryID", 0);
				_columns.Add("TotalPoints", 120);
				_columns.Add("Points", 120);
				_columns.Add("GradebookScaleItemTitle", 120);
				_columns.Add("GradebookScaleItemID", 0);
				_columns.Add("IsExtraCredit", 117);
				_columns.Add("DueDate", 120);
				_columns.Add("OutOfPoints", 120);
				_columns.Add("OutOfTotalPoints", 120);
				_columns.Add("Percentage", 120);
				return _columns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Gradebook Student Progress Item Entries";
			}
		}

		/// <summary>
		/// Default sort by progress item title, ascending; the scoped grid layouts call
		/// AdjustGridSort only when their layout has no InitialSort.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() {PropertyName = "GradebookStudentProgressItemTitle", Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return "Edit Gradebook Student Progress Item Entry";
			}
		}

		/// <summary>
		/// Edit form fields start from OverrideNewFormItems when it is non-null, otherwise from
		/// NewFormFields passed through AdjustNewFormItems, so add and edit forms share one field
		/// list; the fieldset from GetModifiableFieldset for the primary key is then appended.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var _fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				_fields.Add(GetModifiableFieldset("GradebookStudentProgressItemEntryID"));
				return _fields;
			}
		}


		/// <summary>
		/// Starts from NewFormAdditionalDataFields and appends the four audit fields and the four
		/// *Title fields, skipping names already present, so none is listed twice. With the current
		/// new-form array the result has 9 entries: GradebookStudentProgressItemEntryID, Created,
		/// CreatedBy, Modified, ModifiedBy, then the item, category, gradebook entry and scale item
		/// titles.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var _fields = NewFormAdditionalDataFields;
				#region Child Configurations Initializer
				var _fieldList = _fields.ToList();
				if (!_fieldList.Contains("Created")) _fieldList.Add("Created");
				if (!_fieldList.Contains("CreatedBy")) _fieldList.Add("CreatedBy");
				if (!_fieldList.Contains("Modified")) _fieldList.Add("Modified");
				if (!_fieldList.Contains("ModifiedBy")) _fieldList.Add("ModifiedBy");
				if (!_fieldList.Contains("GradebookStudentProgressItemTitle")) _fieldList.Add("GradebookStudentProgressItemTitle");
				if (!_fieldList.Contains("GradebookStudentProgressCategoryTitle")) _fieldList.Add("GradebookStudentProgressCategoryTitle");
				if (!_fieldList.Contains("GradebookEntryTitle")) _fieldList.Add("GradebookEntryTitle");
				if (!_fieldList.Contains("GradebookScaleItemTitle")) _fieldList.Add("GradebookScaleItemTitle");
				_fields = _fieldList.ToArray();
				#endregion
				return _fields;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add Gradebook Student Progress Item Entry";
			}
		}

		/// <summary>
		/// Eleven Auto fields in the order shown on the add form; the primary key, audit fields and
		/// title fields are left out and are supplied through the additional data field lists
		/// instead.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("GradebookStudentProgressItemID"),
					FieldConfiguration.Auto("GradebookStudentProgressCategoryID"),
					FieldConfiguration.Auto("GradebookEntryID"),
					FieldConfiguration.Auto("TotalPoints"),
					FieldConfiguration.Auto("Points"),
					FieldConfiguration.Auto("GradebookScaleItemID"),
					FieldConfiguration.Auto("IsExtraCredit"),
					FieldConfiguration.Auto("DueDate"),
					FieldConfiguration.Auto("OutOfPoints"),
					FieldConfiguration.Auto("OutOfTotalPoints"),
					FieldConfiguration.Auto("Percentage")
				};
			}
		}

		/// <summary>
		/// Only the primary key travels with a new form as extra data; EditFormAdditionalDataFields
		/// builds on this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]
				{
					"GradebookStudentProgressItemEntryID"
				};
			}
		}
	} // end of GradebookStudentProgressItemEntryView class
} // end of namespace Galsanex.Platform.Application.Views
