/*
 * A create, edit, list and delete view for gradebook scale items, each tying a grade symbol to the
 * minimum percentage that earns it and the percentage awarded when it is entered. Attributed
 * properties declare the record's fields, and the overrides at the end define the default grid and
 * the new and edit forms. The ForGradebook properties build variants of those grid, form and
 * action settings through RunAdjustment. They then reroute toolbar, context-menu and double-click
 * entries to one another, so a grid of one gradebook's items opens its own new, edit and remove
 * flows. Each state's LayoutCommand must equal the LayoutCommand set by the matching layout
 * property, or the two are not linked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Binds the view to the GradebookScaleItem model with its Full and App variants and the
    /// tw_GradebookScaleItem data row, keyed by a Guid.
    /// </summary>
    public class GradebookScaleItemView : CrudViewBaseSimple<GradebookScaleItem, GradebookScaleItem.Full, GradebookScaleItem.App, Galsanex.Platform.Application.Data.tw_GradebookScaleItem, System.Guid>
    {
        /// <summary>
        /// The key gets a new Guid automatically on creation and stays hidden and disabled in
        /// forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.AutoGuid), IsRequired]
        [NiceName("Gradebook Scale Item"), Sortable, Hidden, Disabled][DataField, DoNotEncode] public virtual System.Guid GradebookScaleItemID { get; set; }

        /// <summary>
        /// Picked from the gradebook picklist; the foreign key copies the gradebook's Title into
        /// GradebookTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.Auto), ForeignKey(typeof(Gradebook), "Title", "GradebookTitle", "Gradebook"), IsRequired]
		[NiceName("Gradebook"), Sortable][DataField, DoNotEncode] public virtual System.Guid GradebookID { get; set; }
		/// <summary>
		/// Display-only text filled through the foreign key above; it is searchable but not
		/// required and never edited directly.
		/// </summary>
		[DataField, Sortable, Searchable][NiceName("Gradebook")] public string GradebookTitle { get; set; }
		/// <summary>
		/// At most 10 characters; it starts empty yet is required, so the user must type a symbol
		/// before saving.
		/// </summary>
		[IsRequired, StringLength(10), NewValue("")]
		[NiceName("Grade Symbol", "This is the symbol you will use to award a grade. For example, if you are using traditional letter grades, you could enter any letter between A and F here, such as B+."), Sortable][DataField, DoNotEncode, Searchable] public virtual string Abbreviation { get; set; }

        /// <summary>
        /// Threshold for the symbol: with 90 here, a score of 90% or more earns the symbol.
        /// </summary>
        [IsRequired]
        [NiceName("Minimum Value Needed to Earn Grade (%)", "This is the minimum value (usually between 0% - 100%) that a student needs to earn on an assignment in order to receive the grade symbol above. For example, you enter 90% here, then that is the minimum amount a student must earn to receive the grade symbol in the field above (e.g., A-) on an assignment."), Sortable][DataField, DoNotEncode] public virtual decimal AtLeast { get; set; }

        /// <summary>
        /// Value recorded when a teacher types the symbol: with B set to 85, entering B stores 85%.
        /// </summary>
        [IsRequired]
        [NiceName("Assigned Value (%)", "This is the value (usually between 0% and 100%) that the student will earn on an assignment when a teacher enters the grade symbol from the field above. E.g., if the grade symbol is a B and the assigned value is 85%, then the student will earn an 85% when the teacher enters the symbol B for the grade."), Sortable][DataField, DoNotEncode] public virtual decimal WhenEntered { get; set; }
        /// <summary>
        /// Audit timestamps default to the current time on creation and are disabled in forms.
        /// </summary>
        [IsRequired, NiceName("Created"), NewValue(NewValue.SpecialValue.Now), Sortable][DataField, Disabled, DoNotEncode] public virtual System.DateTime Created { get; set; }
        [NiceName("Created By"), Sortable][DataField, Disabled, DoNotEncode] public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [IsRequired, NiceName("Modified"), NewValue(NewValue.SpecialValue.Now), Sortable][DataField, Disabled, DoNotEncode] public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable][DataField, Disabled, DoNotEncode] public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Grid state that lists the items of one gradebook.
        /// </summary>
        public virtual StateConfiguration ForGradebook
        {
            get
            {
                var stt = this.RunAdjustment(Grid);
                stt.Command = "FORGRADEBOOK";

                stt.LayoutCommand = "FORGRADEBOOKFORM";
				
				// Rows come from GradebookScaleItem.App.GetByGradebookID instead of the default
				// grid query.
				stt.Method = MethodConfiguration.MethodInvoke( typeof( GradebookScaleItem.App ), "GetByGradebookID" );
				// GradebookID is the property this state matches its rows on.
				stt.OperatingOnTypeMatchPropertyName = "GradebookID";

                return stt;
            }
        }

        public virtual LayoutConfiguration ForGradebookForm
        {
            get
            {
                var lay = this.RunAdjustment(this.GridForm);

                lay.LayoutCommand = "FORGRADEBOOKFORM";

                // The grid shows a single gradebook, so its title column is dropped.
                lay.Items.ChangeBy((z) => z is GridConfiguration,
                    (a) =>
                    {
                        var grd = (a as GridConfiguration);
                        grd.ColumnSetup.RemoveBy("GradebookTitle");

						// Delete in the row menu becomes the gradebook-scoped DeleteForGradebook,
						// labelled Remove.
						grd.ContextMenu.ChangeBy( (x) => x.PropertyName == "Delete", (x) => 
							{
								x.PropertyName = "DeleteForGradebook";
								x.Title = "Remove";
								return x;
							} );

                        grd.DoubleClickPropertyName = "EditForGradebook";

                        // The new EditForGradebook entry is found by PropertyName, so the
                        // retitling below only touches the original Edit entry.
                        grd.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit",
							new ContextMenuConfiguration() { PropertyName = "EditForGradebook", Title = "Edit " } );
						grd.ContextMenu.ChangeBy( (x) => x.PropertyName == "Edit", 
							(x) =>
							{
								x.Title = "Edit Relationship to ";
								return x;
							} );

                        return grd;
                    }
                );

				// New on the toolbar opens NewForGradebook instead of the generic new state.
				lay.TopToolbar.ChangePropertyName("New", "NewForGradebook");

				// A sort already set on the layout is kept; AdjustGridSort runs only when none is
				// set.
				if( lay.InitialSort == null )
					AdjustGridSort( lay );

				lay.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebook");
                lay.Label = LabelConfiguration.TextOnly("Gradebook Scale Items");

                // Some layouts have no bottom toolbar, so it is checked for null before the Tree
                // entry is removed.
                if (lay.BottomToolbar != null)
                    lay.BottomToolbar.RemoveBy("Tree");

				// Focus goes to the first field that can take it.
				lay.FocusPropertyName = FirstFocusableField(lay.Items);
				
                return lay;
            }
        }


        /// <summary>
        /// Handlebars header showing the Title of the current __view object.
        /// </summary>
        [TemplateField]
        public string NewForGradebookTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Gradebook Scale Item to Gradebook <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForGradebook
        {
            get
            {
                // Derived from the generic New state, with commands that point at
                // NewForGradebookForm.
                var stt = this.RunAdjustment(this.New);
                stt.Command = "NEWFORGRADEBOOK";
                stt.LayoutCommand = "NEWFORGRADEBOOKFORM";
                stt.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return stt;
            }
        }

        public virtual LayoutConfiguration NewForGradebookForm
        {
            get
            {
                var lay = this.RunAdjustment(this.NewForm);

				var pm = new Galsanex.Common.Lib.ParameterMap( "GradebookScaleItemTitle", "GradebookScaleItemTitle");

                lay.LayoutCommand = "NEWFORGRADEBOOKFORM";
                
                // The new form no longer offers a gradebook picker.
                lay.Items.RemoveBy( "GradebookID" );

                lay.Label.Text = "Add Gradebook Scale Item to Gradebook";
                // The header template goes first, above every other field.
                lay.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookTemplate") );

                lay.Items.ReplaceBy((x) => x.PropertyName == "GradebookScaleItemID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Gradebook Scale Item or create a new one..."),
                    Layout = FieldSetLayout.OneHori,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("GradebookScaleItemID").WithSize( SizeConfiguration.Anchor95 ) }
                });

				// Save-and-continue becomes save-and-new, and Enter triggers it, so several items
				// can be added in a row.
				lay.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				lay.TopToolbar.SetEnter("SaveNewAndNew");

				lay.FocusPropertyName = FirstFocusableField(lay.Items);

                return lay;
            }
        }

        public virtual StateConfiguration EditForGradebook
        {
            get
            {
                // Derived from the generic Edit state, with commands that point at
                // EditForGradebookForm.
                var stt = this.RunAdjustment(this.Edit);
                stt.Command = "EDITFORGRADEBOOK";

                stt.LayoutCommand = "EDITFORGRADEBOOKFORM";
				stt.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return stt;
            }
        }

        public virtual LayoutConfiguration EditForGradebookForm
        {
            get
            {
                var lay = this.RunAdjustment(this.EditForm);
				
                lay.LayoutCommand = "EDITFORGRADEBOOKFORM";
                // As in the new form, the gradebook field is not shown.
                lay.Items.RemoveBy( "GradebookID" );

                MarkFirstFocusField(lay.Items);

                return lay;
            }
        }

        public virtual ActionConfiguration DeleteForGradebook
        {
            get
            {
                // Generic Delete action under a gradebook-scoped command and a Remove label.
                var act = this.RunAdjustment(this.Delete);

                act.Command = "DELETEFORGRADEBOOK";
                act.Label.Text = "Remove";

                return act;
            }
        }

        // Grid Setup
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The two ID columns are added at width 0; the other columns are 120 wide.
                var list = new FastColumnList();

				list.Add("GradebookScaleItemID", 0);
				list.Add("GradebookTitle", 120);
				list.Add("GradebookID", 0);
				list.Add("Abbreviation", 120);
				list.Add("AtLeast", 120);
				list.Add("WhenEntered", 120);

				return list;
            }
        }
        
        public override string GridLabelText
        {
            get { return "Gradebook Scale Items"; }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Default grid order is by gradebook title, A to Z.
                return new SortBy() { PropertyName = "GradebookTitle", Direction = SortDirection.Ascending };
            }
        }

        // Form Setup
        public override string EditFormTitle
        {
            get { return "Edit Gradebook Scale Item"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get 
            {
				// Edit form fields are the new-form items, taken from the override if one is set
				// and otherwise from the adjusted NewFormFields, followed by a modifiable fieldset
				// for GradebookScaleItemID.
				var items = base.OverrideNewFormItems ?? base.AdjustNewFormItems(NewFormFields);
				items.Add(GetModifiableFieldset("GradebookScaleItemID"));
				return items;
				
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the audit fields and GradebookTitle to the new form's extra fields,
                // skipping duplicates; starting from GradebookScaleItemID this yields six names.
                var fields = this.NewFormAdditionalDataFields;
				var list = fields.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("GradebookTitle")) list.Add("GradebookTitle");
				fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Gradebook Scale Item"; }
        }

        /// <summary>
        /// Field order on the new form is gradebook, symbol, threshold, then assigned value.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() 
                {
                    FieldConfiguration.Auto("GradebookID"),
                    FieldConfiguration.Auto("Abbreviation"),
                    FieldConfiguration.Auto("AtLeast"),
                    FieldConfiguration.Auto("WhenEntered")
                };
            }
        }

        /// <summary>
        /// The key is sent with new-form data even though it has no visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string [] { "GradebookScaleItemID" }; }
        }
    }
}
