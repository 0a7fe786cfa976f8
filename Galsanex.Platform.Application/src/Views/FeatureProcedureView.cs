namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using System.Web;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using static Galsanex.Common.Lib.Application.NewValue;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;

    /// <summary>
    /// Represents a repository of FeatureProcedures, that is also a view model of the existing ones.  If you have a list of feature procedures, instances of this class are how you access them.
    /// </summary>
    /// <remarks>
    /// FeatureProcedureView is a column-list class. "Column-list" means that its properties generally will correspond to fields in a database query.
    ///
    /// This class represents
    ///     1) the business object as a whole (Full),
    ///     2) the elements of that object as you use them in web views (App), and
    ///     3) the interface to query and update the underlying data store (Controller).
    /// It inherits from CrudViewBaseSimple. CrudViewBaseSimple works with class aggregates that have a single primary key.
    /// </remarks>
    public class FeatureProcedureView : CrudViewBaseSimple<FeatureProcedure, FeatureProcedure.Full, FeatureProcedure.App, tw_FeatureProcedure, Guid>
    {
        /// <summary>
        /// Link for adding a help file to the selected feature procedure.
        /// </summary>
        public ViewLinkConfiguration NewContentFeatureFile
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(FeatureContentFileView);
                result.Command = "NEWFORPARENT";
                result.LayoutCommand = "NEWFORPARENTFORM";
                // The link needs a selected procedure, because the help file is created for that
                // parent.
                result.Selection = SelectionConfiguration.IsRequired();
                result.Label = LabelConfiguration.TextAndIcon("Add Help File", "tw-icon-addnew");
                // Keeps this procedure's Title and Order out of the parameters passed to the new
                // help file form.
                result.IgnoreParameters = new List<string> { "Title", "Order" };
                return result;
            }
        }

        /// <summary>
        /// Adjustments based on view specifics.
        /// </summary>
        /// <param name="layout">The initial setup of the layout.</param>
        /// <returns>The adjusted setup of the layout.</returns>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            return layout;
        }
      

        /// <summary>
        /// Adds the help files tab and the Href field to the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Inserts after Html
            Fields.InsertAfter("Html", new TabConfiguration
            {
                Items = new List<LayoutFieldConfiguration>
                {
                   SubviewConfiguration.SimpleAsFit("Help Files", typeof(FeatureContentFileView), "FORPARENT", new ParameterMap("FeatureID", "ParentID")),
                }
            });
            // Each InsertAfter("Html") puts its item directly after Html, so the item inserted
            // last sits closest. Inserting Href after the tab gives the order Html, Href, Help
            // Files tab. Swapping these two calls would put the tab before Href.
            Fields.InsertAfter("Html", FieldConfiguration.Auto("Href"));
            return Fields;
        }


        /// <summary>
        /// Adjustments based on view specifics.
        /// </summary>
        /// <param name="layout">The initial setup of the layout.</param>
        /// <returns>The adjusted setup of the layout.</returns>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The new form opens at a fixed 800 by 1000 box, while the edit form keeps the base
            // size.
            layout.Size = SizeConfiguration.Box(800, 1000);
            return layout;
        }
 

        /// <summary>
        /// Gets a view configuration for a new model or new member of this model, to be shown using the view's view configuration.
        /// </summary>
        public override StateConfiguration New
        {
            get
            {
                StateConfiguration a = base.New;

                // Html is added to the parameters the new form ignores, so rich text is not
                // carried into a new record. AddTo is used on the existing list so the base
                // entries stay in place.
                a.IgnoreParameters = a.IgnoreParameters.AddTo(nameof(FeatureProcedure.Html));

                return a;
            }
        }

        /// <summary>
        /// Gets or sets FeatureProcedureID
        /// </summary>
        [PrimaryKey]
        [NewValue(SpecialValue.Zero)]
        [IsRequired]
        [NiceName("Feature Procedure")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid FeatureProcedureID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets FeatureID.
        /// </summary>
        [PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.EditWithSearch)]
        [ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature")]
        [IsRequired]       
        [NiceName("Feature")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid FeatureID
        {
            get;
            set;
        }   
        
               
        /// <summary>
        /// The title of the related Feature.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Feature")]
        public string FeatureTitle
        {
            // This value is filled from the related Feature's Title through the ForeignKey mapping
            // on FeatureID. It is not required and is not on the forms.
            get;
            set;
        }
        
        
        /// <summary>
        /// Gets or sets Title
        /// </summary>
        [NewValue("")]
        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string Title
        {
            // Required and limited to 100 characters, while a new record starts with an empty
            // string. Staff must type a title before saving.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Html
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("Html")]
        [IsHtmlEditor(Height = 400)]
        public virtual string Html
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets VimeoCode
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("Vimeo Code")]
        [Sortable]
        public virtual string Href
        {
            // Staff see this field as "Vimeo Code", but forms, columns and parameters refer to it
            // as Href.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ShowOnHelpSite
        /// </summary>
        [NewValue(true)]
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [Sortable]
        [NiceName("Show On Help Site")]
        [BoolDisplay("Yes", "No", "unknown")]
        public virtual bool ShowOnHelpSite
        {
            // New procedures show on the help site unless staff clear the flag.
            get;
            set;
        }   
        
        
        /// <summary>
        /// Gets or sets Order
        /// </summary>
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [Sortable]
        [Searchable]
        [NiceName("Order")]
        public virtual int Order
        {
            // Required, with no NewValue attribute, unlike the other required fields.
            get;
            set;
        }

        
        /// <summary>
        /// Gets or sets Created
        /// </summary>
        [NewValue(SpecialValue.NowTime)]
        [IsRequired]
        [DataField]
        [Disabled]
        [DoNotEncode]
        [NiceName("Created")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndShortTime)]
        [Sortable]
        public virtual DateTime Created
        {
            // Set to the current time on new records and disabled on forms. It is loaded on edit
            // through EditFormAdditionalDataFields.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets CreatedBy.
        /// </summary>
        [Disabled]
        [DataField]
        [DoNotEncode]
        [NiceName("Created By")]
        [Sortable]
        public virtual Guid? CreatedBy
        {
            // Nullable and disabled, and it has no NewValue. It is loaded on edit but never set on
            // these forms.
            get;
            set;
        }
        
        
        /// <summary>
        /// Gets or sets Modified
        /// </summary>
        [NewValue(SpecialValue.NowTime)]
        [IsRequired]
        [DataField]
        [Disabled]
        [DoNotEncode]
        [NiceName("Modified")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndShortTime)]
        [Sortable]
        public virtual DateTime Modified
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ModifiedBy.
        /// </summary>
        [Disabled]
        [DataField]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Sortable]
        public virtual Guid? ModifiedBy
        {
            get;
            set;
        }
               
        
        /// <summary>
        /// Gets a view configuration for loading records by the related parent (Feature ID), to be shown using the view's view configuration.
        /// </summary>
        public virtual StateConfiguration ForFeature
        {
            get
            {
                // Starts from the adjusted Grid state and overrides only the command, layout and
                // loader. Everything else stays as the normal grid has it.
                StateConfiguration a = RunAdjustment(Grid);

                a.Command = "FORFEATURE";
                a.LayoutCommand = "FORFEATUREFORM";

                a.Method = MethodConfiguration.MethodInvoke(typeof(FeatureProcedure.App), nameof(FeatureProcedure.App.GetByFeatureID));

                // Rows are matched to the parent record through FeatureID. This is also the value
                // GetByFeatureID is invoked for.
                a.OperatingOnTypeMatchPropertyName = "FeatureID";

                return a;
            }
        }

        /// <summary>
        /// Gets a form configuration for viewing a models in a grid, to be shown using the view's view configuration.
        /// </summary>
        public virtual LayoutConfiguration ForFeatureForm
        {
            get
            {
                LayoutConfiguration a = RunAdjustment(GridForm);
                // Must match the LayoutCommand set in ForFeature so this form is picked for that
                // state.
                a.LayoutCommand = "FORFEATUREFORM";

                a.Items.ChangeBy(x => x is GridConfiguration, y =>
                {
                    var s = y as GridConfiguration;

                    // All rows here belong to one feature, so the Feature column adds nothing.
                    s.ColumnSetup.RemoveBy("FeatureTitle");
                    // Delete is swapped for the feature-scoped action and shown as "Remove", the
                    // same label DeleteForFeature sets.
                    s.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFeature"; x.Title = "Remove"; return x; });
                    s.DoubleClickPropertyName = "EditForFeature";
                    // The predicates match on the exact name "Edit", so the new "EditForFeature"
                    // entry is never picked up by the retitle on the next line. Only the original
                    // Edit entry becomes "Edit Relationship to ".
                    s.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForFeature", Title = "Edit " });
                    s.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return s;
                });

                a.TopToolbar.ChangePropertyName("New", "NewForFeature");
                // The default sort is applied only when the base form did not already set one, so
                // an existing InitialSort wins.
                if (a.InitialSort == null) AdjustGridSort(a);
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForFeature"); ;
                a.Label = LabelConfiguration.TextOnly("Feature Procedures");
                // Some layouts have no bottom toolbar, hence the null check.
                if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");

                // Focus is worked out after the grid and toolbars are changed, so it points at a
                // field still present.
                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }

        /// <summary>
        /// Gets or sets instructions, essentially a help text that greets a user to the NEWFORFEATUREFORM state.
        /// </summary>
        [TemplateField]
        public string NewForFeatureTemplate
        {
            get
            {
                // The bold title comes from the __view context, not from the record being created.
                // A new record's Title starts as an empty string.
                return "<div class='tw-info-header'>Add Feature Procedure to Feature <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Gets a configuration for gridless instance form that is valid if no instance exists.
        /// </summary>
        public virtual StateConfiguration NewForFeature
        {
            get
            {
                StateConfiguration a = RunAdjustment(New);

                a.Command = "NEWFORFEATURE";
                a.LayoutCommand = "NEWFORFEATUREFORM";
                // The label text is null, so the toolbar shows only the add icon.
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return a;
            }
        }

        /// <summary>
        /// Gets a form configuration for creating a new instance that is valid if no instance exists.
        /// </summary>
        public virtual LayoutConfiguration NewForFeatureForm
        {
            get
            {
                LayoutConfiguration a = RunAdjustment(NewForm);

                ParameterMap map = new ParameterMap("FeatureProcedureTitle", "FeatureProcedureTitle");
                // Must match the LayoutCommand set in NewForFeature.
                a.LayoutCommand = "NEWFORFEATUREFORM";
                // The feature is taken from the parent, so staff do not pick it here.
                a.Items.RemoveBy("FeatureID");
                a.Label.Text = "Add Feature Procedure to Feature";
                // Inserted at index 0 so the header shows above every field.
                a.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForFeatureTemplate)));
                // The key field is wrapped in a fieldset with the search label. It keeps the same
                // property name, so it still posts as FeatureProcedureID.
                a.Items.ReplaceBy(x => x.PropertyName == nameof(FeatureProcedure.FeatureProcedureID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Feature Procedure or create a new one..."), Layout = FieldSetLayout.SchemaLayout1, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(FeatureProcedure.FeatureProcedureID)).WithSize(SizeConfiguration.Anchor95) } });
                // The save-and-continue button is replaced with save-and-new, and Enter triggers
                // it. After a save the form opens empty again for the next procedure of the same
                // feature.
                a.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                a.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }

        /// <summary>
        /// Gets a view configuration for editing an instance, to be shown using the view's view configuration.
        /// </summary>
        public virtual StateConfiguration EditForFeature
        {
            get
            {
                StateConfiguration a = RunAdjustment(Edit);

                a.Command = "EDITFORFEATURE";
                a.LayoutCommand = "EDITFORFEATUREFORM";
                // The label text is null, so the toolbar shows only the edit icon.
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return a;
            }
        }

        /// <summary>
        /// Gets a form configuration for editing an instance, to be shown using the view's view configuration.
        /// </summary>
        public virtual LayoutConfiguration EditForFeatureForm
        {
            get
            {
                LayoutConfiguration a = RunAdjustment(EditForm);

                // Must match the LayoutCommand set in EditForFeature.
                a.LayoutCommand = "EDITFORFEATUREFORM";
                // Inside a feature the parent is fixed, so the edit form cannot move a procedure
                // to another feature.
                a.Items.RemoveBy(nameof(FeatureProcedure.FeatureID));
                // Runs after FeatureID is removed, so the focus mark lands on a field that is
                // still in the form.
                MarkFirstFocusField(a.Items);

                return a;
            }
        }

        /// <summary>
        /// Gets an action configuration for removing an instance, to be shown using the view's view configuration.
        /// </summary>
        public virtual ActionConfiguration DeleteForFeature
        {
            get
            {
                ActionConfiguration a = RunAdjustment(Delete);

                a.Command = "DELETEFORFEATURE";
                a.Label.Text = "Remove";

                return a;
            }
        }

        /// <summary>
        /// Gets a list of columns that may appear in the grid's listing of data.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();
                columns.Add(nameof(FeatureProcedure.Title), 240);
                // The key columns are listed with width 0, unlike the visible columns.
                columns.Add(nameof(FeatureProcedure.FeatureProcedureID), 0);
                columns.Add(nameof(FeatureProcedure.Full.FeatureTitle), 120);
                columns.Add(nameof(FeatureProcedure.FeatureID), 0);
                columns.Add(nameof(FeatureProcedure.Html), 120);
                columns.Add(nameof(FeatureProcedure.Href), 120);
                columns.Add(nameof(FeatureProcedure.ShowOnHelpSite), 126);
                columns.Add(nameof(FeatureProcedure.Order), 120);

                return columns;
            }
        }

        /// <summary>
        /// Gets a label for the grid (the caption).
        /// </summary>
        public override string GridLabelText
        {
            get { return "Feature Procedures"; }
        }

        /// <summary>
        /// Gets the initial sort for the grid display.
        /// </summary>
        public override SortBy GridInitialSort
        {
            // Procedures list by their Order value, lowest first. No second sort key is set for
            // equal Order values.
            get { return new SortBy { PropertyName = nameof(FeatureProcedure.Order), Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Gets a title that may include the inline text of an existing member of the model.
        /// </summary>
        public override string EditFormTitle
        {
            get { return "Edit Feature Procedure: {{Title}}"; }
        }

        /// <summary>
        /// Gets a listing of fields that may be shown in a form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                List<LayoutFieldConfiguration> result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); // Starting from new form is for convenience, but not essential as there's no design reason they should be the same.
                // The record key fieldset is appended after the new-form fields, so it comes last
                // on the edit form.
                result.Add(GetModifiableFieldset(nameof(FeatureProcedure.FeatureProcedureID)));

                return result;
            }
        }

        /// <summary>
        /// Gets a list of data nodes to be loaded with the form post.  This is just good practice since it speeds things up.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copied into a list so the audit fields and FeatureTitle can be appended. The
                // Contains checks keep names that NewFormAdditionalDataFields already lists from
                // being added twice. For example, ["FeatureProcedureID"] becomes six entries: the
                // key, Created, CreatedBy, Modified, ModifiedBy and FeatureTitle.
                string[] result = NewFormAdditionalDataFields;
                List<string> resultList = result.ToList();

                if (!resultList.Contains(nameof(FeatureProcedure.Created))) resultList.Add(nameof(FeatureProcedure.Created));
                if (!resultList.Contains(nameof(FeatureProcedure.CreatedBy))) resultList.Add(nameof(FeatureProcedure.CreatedBy));
                if (!resultList.Contains(nameof(FeatureProcedure.Modified))) resultList.Add(nameof(FeatureProcedure.Modified));
                if (!resultList.Contains(nameof(FeatureProcedure.ModifiedBy))) resultList.Add(nameof(FeatureProcedure.ModifiedBy));
                if (!resultList.Contains(nameof(FeatureProcedure.Full.FeatureTitle))) resultList.Add(nameof(FeatureProcedure.Full.FeatureTitle));

                result = resultList.ToArray();

                return result;
            }
        }

        /// <summary>
        /// Gets a title that may include the inline text of an existing member of the model.
        /// </summary>
        public override string NewFormTitle
        {
            get { return "Add Feature Procedure"; }
        }

        /// <summary>
        /// Gets a listing of fields that may be shown in a form, excluding the from section automatically inserted into such a form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(FeatureProcedure.FeatureID)), FieldConfiguration.Auto(nameof(FeatureProcedure.Title)), FieldConfiguration.Auto(nameof(FeatureProcedure.Html)), FieldConfiguration.Auto(nameof(FeatureProcedure.Href)), FieldConfiguration.Auto(nameof(FeatureProcedure.ShowOnHelpSite)), FieldConfiguration.Auto(nameof(FeatureProcedure.Order)) 
                    
                };
            }
        }

        /// <summary>
        /// Gets a list of data nodes to be loaded with the form post.  This is just good practice since it speeds things up.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            // On a new form only the key is posted besides the visible fields. The audit fields
            // are added for edits.
            get { return new string[] { nameof(FeatureProcedure.FeatureProcedureID) }; }
        }
    }
}
