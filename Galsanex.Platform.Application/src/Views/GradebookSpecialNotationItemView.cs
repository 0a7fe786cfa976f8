/*
 * Configures the admin CRUD screens for gradebook special notation items: grid columns, the new
 * and edit forms, and a second set of states scoped to a single gradebook. The generic base class
 * supplies Grid, GridForm, New, NewForm, Edit, EditForm and Delete. Each "ForGradebook" property
 * passes one of these through RunAdjustment and then rewrites its commands, labels and fields.
 * These states link by command strings: ForGradebook names FORGRADEBOOKFORM, whose menus and
 * toolbar lead to NewForGradebook, EditForGradebook and DeleteForGradebook. The attributes on the
 * data properties set each field's storage, validation, defaults and display.
 */
namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Collections.Generic;
	using Data;
	using Common.Admin.Views;
	using System.Linq;
	using Common.Lib;
	using Common.Lib.Linq;
	using Common.Lib.Application;
	using Entity = Galsanex.Platform.Application;

	public class GradebookSpecialNotationItemView : CrudViewBaseSimple<GradebookSpecialNotationItem, GradebookSpecialNotationItem.Full, GradebookSpecialNotationItem.App, tw_GradebookSpecialNotationItem, Guid>
    {
        public override string GridInitialSortProperty => "Abbreviation";

        /// <summary>
        /// Drops the GradebookTitle column that GridColumns lists, so a grid built from the
        /// adjusted list does not show it.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.RemoveBy("GradebookTitle");
        }

        /// <summary>
        /// EditFormFields also calls this, so the edit form loses GradebookID as well, unless
        /// OverrideNewFormItems is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // remove the Gradebook ID from the edit/new form
            return Fields.RemoveBy("GradebookID");
        }

        /// <summary>
        /// A new Guid is generated for each new record, and the field is hidden and disabled, so
        /// users never enter the key.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Gradebook Special Notation Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid GradebookSpecialNotationItemID { get; set; }

        /// <summary>
        /// Nullable, so an item may have no gradebook; the value is picked from the gradebook
        /// picklist, and the foreign key ties it to a Gradebook's Title shown through
        /// GradebookTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.MapToCorrespondingReferenceProperty)]
        [ForeignKey(typeof(Gradebook), "Title", "GradebookTitle", "Gradebook")]
        [NiceName("Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? GradebookID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Gradebook")]
        public string GradebookTitle { get; set; }

        /// <summary>
        /// Required, at most 10 characters, and it starts as an empty string on a new record; the
        /// same pattern holds for Description (100, text area) and Action (50).
        /// </summary>
        [IsRequired]
        [NiceName("Abbreviation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]

		[StringLength(10)]
		[NewValue("")]
		public virtual string Abbreviation {get;set;}

        [IsRequired]
        [NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [IsTextArea]

        [StringLength(100)]
		[NewValue("")]
		public virtual string Description {get;set;}

        /// <summary>
        /// Values are offered by the GradebookSpecialNotationActionsPickList attribute rather than
        /// typed freely.
        /// </summary>
        [IsRequired]
        [NiceName("Action")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]

		[StringLength(50)]
		[NewValue("")]
        [GradebookSpecialNotationActionsPickList]
		public virtual string Action {get;set;}
		
		/// <summary>
		/// Created and Modified default to a new date-time and are disabled, so the form shows them
		/// but users cannot edit them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.NewDateTime)]
		public virtual DateTime Created {get;set;}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy {get;set;}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.NewDateTime)]
		public virtual DateTime Modified {get;set;}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy {get;set;}
		
		/// <summary>
		/// Grid state for one gradebook: rows come from
		/// GradebookSpecialNotationItem.App.GetByGradebookID, and GradebookID is named as the
		/// property to match.
		/// </summary>
		public virtual StateConfiguration ForGradebook
        {
            get
            {
                var ret = RunAdjustment(Grid);
                ret.Command = "FORGRADEBOOK";
                ret.LayoutCommand = "FORGRADEBOOKFORM";
                ret.Method = MethodConfiguration.MethodInvoke(typeof(GradebookSpecialNotationItem.App), "GetByGradebookID");
                ret.OperatingOnTypeMatchPropertyName = "GradebookID";
                return ret;
            }
        }

        public virtual LayoutConfiguration ForGradebookForm
        {
            get
            {
                var ret = RunAdjustment(GridForm);
                ret.LayoutCommand = "FORGRADEBOOKFORM";

                // Each grid inside the form hides the gradebook title column and has its Delete
                // menu entry rerouted to DeleteForGradebook under the title "Remove".
                ret.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var a2 = a as GridConfiguration;
                    a2.ColumnSetup.RemoveBy("GradebookTitle");

                    // change the "Delete" function to "Remove"
                    a2.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForGradebook";
                        x.Title = "Remove";
                        return x;
                    });

                    // Double-click and a new menu entry placed after the base Edit entry both open
                    // EditForGradebook; the base Edit entry stays but gets a new title.
                    a2.DoubleClickPropertyName = "EditForGradebook";
                    a2.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForGradebook",
                        Title = "Edit "
                    });

                    a2.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return a2;
                });

                // Toolbar New and Delete are rerouted to the gradebook-scoped states so new and
                // removed items stay tied to this gradebook.
                ret.TopToolbar.ChangePropertyName("New", "NewForGradebook");

                // The default sort is applied only when the base configuration did not already set
                // one.
                if (ret.InitialSort == null)
                    AdjustGridSort(ret);

                ret.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebook");
                ret.Label = LabelConfiguration.TextOnly("Gradebook Special Notation Items");

                // BottomToolbar can be null here, so the Tree button is removed only when a
                // toolbar exists.
                if (ret.BottomToolbar != null)
                    ret.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, after all item changes, so it points at a field that is
                // still present.
                ret.FocusPropertyName = FirstFocusableField(ret.Items);
                return ret;
            }
        }

        /// <summary>
        /// A template in Handlebars style that puts the Title from the __view context into the
        /// header of the new-item form.
        /// </summary>
        [TemplateField]
        public string NewForGradebookTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook Special Notation Item to Gradebook <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForGradebook
        {
            get
            {
                // Reuses the base New state under its own command and layout, with an add icon and
                // no text.
                var ret = RunAdjustment(New);
                ret.Command = "NEWFORGRADEBOOK";
                ret.LayoutCommand = "NEWFORGRADEBOOKFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return ret;
            }
        }

        public virtual LayoutConfiguration NewForGradebookForm
        {
            get
            {
                var ret = RunAdjustment(NewForm);
                var map = new ParameterMap("GradebookSpecialNotationItemTitle", "GradebookSpecialNotationItemTitle");
                ret.LayoutCommand = "NEWFORGRADEBOOKFORM";
                // GradebookID is removed, so this form never asks for the gradebook.
                ret.Items.RemoveBy("GradebookID");
                ret.Label.Text = "Add Gradebook Special Notation Item to Gradebook";

                // The template header goes first, above every other field.
                ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookTemplate"));

                // The item ID field, where present, is replaced by a fieldset that holds the same
                // field at 95 percent anchor width.
                ret.Items.ReplaceBy(x => x.PropertyName == "GradebookSpecialNotationItemID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Gradebook Special Notation Item or create a new one..."),
                        Layout = FieldSetLayout.HorizontalSplitAndSelfContained,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(GradebookSpecialNotationItem.GradebookSpecialNotationItemID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // Save-and-continue becomes save-and-new, and Enter triggers it, so several items
                // can be added in a row.
                ret.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                ret.TopToolbar.SetEnter("SaveNewAndNew");
                
                ret.FocusPropertyName = FirstFocusableField(ret.Items);
                return ret;
            }
        }

        public virtual StateConfiguration EditForGradebook
        {
            get
            {
                // Reuses the base Edit state with an edit icon and no text.
                var ret = RunAdjustment(Edit);
                ret.Command = "EDITFORGRADEBOOK";
                ret.LayoutCommand = "EDITFORGRADEBOOKFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return ret;
            }
        }

        public virtual LayoutConfiguration EditForGradebookForm
        {
            get
            {
                // GradebookID is removed from the edit form, and the first focus field is marked
                // after that change.
                var ret = RunAdjustment(EditForm);
                ret.LayoutCommand = "EDITFORGRADEBOOKFORM";
                ret.Items.RemoveBy("GradebookID");
                MarkFirstFocusField(ret.Items);
                return ret;
            }
        }

        public virtual ActionConfiguration DeleteForGradebook
        {
            get
            {
                // The base Delete action under its own command, labelled "Remove" to match the
                // context menu entry.
                var ret = RunAdjustment(Delete);
                ret.Command = "DELETEFORGRADEBOOK";
                ret.Label.Text = "Remove";
                return ret;
            }
        }

        /// <summary>
        /// Six columns: the item ID and GradebookID are added with width 0, and the title,
        /// abbreviation, description and action with width 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList Columns = new FastColumnList();

                Columns.Add(nameof(GradebookSpecialNotationItem.GradebookSpecialNotationItemID), 0);
                Columns.Add(nameof(GradebookSpecialNotationItem.Full.GradebookTitle), 120);
                Columns.Add(nameof(GradebookSpecialNotationItem.GradebookID), 0);
                Columns.Add(nameof(GradebookSpecialNotationItem.Abbreviation), 120);
                Columns.Add(nameof(GradebookSpecialNotationItem.Description), 120);
                Columns.Add(nameof(GradebookSpecialNotationItem.Action), 120);

                return Columns;
            }
        }

        public override string GridLabelText => "Gradebook Special Notation Items";

        /// <summary>
        /// Sorts ascending by gradebook title, so items from the same gradebook are listed
        /// together.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = nameof(GradebookSpecialNotationItem.Full.GradebookTitle),
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle => "Edit Gradebook Special Notation Item";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new form's fields, either OverrideNewFormItems or
                // the adjusted NewFormFields without GradebookID. A modifiable fieldset for the
                // item ID is then appended.
                List<LayoutFieldConfiguration> Fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                Fields.Add(GetModifiableFieldset(nameof(GradebookSpecialNotationItem.GradebookSpecialNotationItemID)));
                return Fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the audit fields and GradebookTitle only when absent, so there are no
                // duplicates. With the current new-form list, the result is six names: ID,
                // Created, CreatedBy, Modified, ModifiedBy, GradebookTitle.
                string[] Fields = NewFormAdditionalDataFields;
                List<string> FieldsList = Fields.ToList();
                if (!FieldsList.Contains(nameof(Entity.GradebookSpecialNotationItem.Created))) FieldsList.Add(nameof(Entity.GradebookSpecialNotationItem.Created));
                if (!FieldsList.Contains(nameof(Entity.GradebookSpecialNotationItem.CreatedBy))) FieldsList.Add(nameof(Entity.GradebookSpecialNotationItem.CreatedBy));
                if (!FieldsList.Contains(nameof(Entity.GradebookSpecialNotationItem.Modified))) FieldsList.Add(nameof(Entity.GradebookSpecialNotationItem.Modified));
                if (!FieldsList.Contains(nameof(Entity.GradebookSpecialNotationItem.ModifiedBy))) FieldsList.Add(nameof(Entity.GradebookSpecialNotationItem.ModifiedBy));
                if (!FieldsList.Contains(nameof(Entity.GradebookSpecialNotationItem.Full.GradebookTitle))) FieldsList.Add(nameof(Entity.GradebookSpecialNotationItem.Full.GradebookTitle));
                Fields = FieldsList.ToArray();
                return Fields;
            }
        }

        public override string NewFormTitle => "Add Gradebook Special Notation Item";

        /// <summary>
        /// A new list is built on every read, so callers that add to it do not change later
        /// results.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto(nameof(Entity.GradebookSpecialNotationItem.GradebookID)),
            FieldConfiguration.Auto(nameof(Entity.GradebookSpecialNotationItem.Abbreviation)),
            FieldConfiguration.Auto(nameof(Entity.GradebookSpecialNotationItem.Description)),
            FieldConfiguration.Auto(nameof(Entity.GradebookSpecialNotationItem.Action))
        };

        /// <summary>
        /// The item ID is carried as data even though it is not a visible field on the new form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] {
            nameof(Entity.GradebookSpecialNotationItem.GradebookSpecialNotationItemID)
        };
    }
}
