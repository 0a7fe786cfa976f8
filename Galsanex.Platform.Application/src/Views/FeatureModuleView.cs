/*
 * Defines an admin CRUD view for FeatureModule records, in which property attributes control keys,
 * picklists, defaults, sorting and search, and the overrides at the end set the grid columns,
 * sort, titles and form fields. Besides the standard grid, new, edit and delete states, it builds
 * a second set scoped to a single feature. Each scoped member passes its base configuration
 * through RunAdjustment and then rewrites commands, layout commands and labels, so that the scoped
 * grid's toolbar and context menu call the scoped states instead of the generic ones. A state and
 * its form are paired by matching strings, for example "FORFEATUREFORM" in ForFeature and
 * ForFeatureForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using vm = Galsanex.Platform.Application.Views.FeatureModuleView;

namespace Galsanex.Platform.Application.Views
{
    
    /// <summary>
    /// Keyed by System.Guid, the same type as FeatureModuleID.
    /// </summary>
    public class FeatureModuleView : Common.Admin.Views.CrudViewBaseSimple<FeatureModule, FeatureModule.Full, FeatureModule.App, tw_FeatureModule, System.Guid>
    {        
        /// <summary>
        /// New records get a fresh id from NewValue; the field is hidden and disabled, but it is
        /// still sent as additional data on new and edit forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewId), IsRequired]
        [NiceName("Feature Module")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden, Disabled]
        public virtual System.Guid FeatureModuleID { get; set; }

        
        /// <summary>
        /// Chosen from the Feature picklist; the ForeignKey attribute ties Feature's Title to the
        /// FeatureTitle property below. The scoped new and edit forms drop this field because the
        /// surrounding feature supplies it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.Field)]
        [ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature")]
        [IsRequired]
        [NiceName("Feature")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid FeatureID { get; set; }

        
        /// <summary>
        /// Display-only text for the related feature; it is the default grid sort and is removed
        /// from the scoped grid, where every row shares one feature.
        /// </summary>
        [DataField]                
        [Sortable]
        [Searchable]
        [NiceName("Feature")]
        public string FeatureTitle { get; set; }

        
        /// <summary>
        /// Starts as an empty string but is required, so the user has to enter a value of at most
        /// 50 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Module Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string   ModuleCode              { get; set; }

        
        /// <summary>
        /// Filled with the current time when a record is created; disabled so it cannot be typed
        /// in.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Long)]

        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        
        public virtual System.DateTime         Created     { get; set; }
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid?        CreatedBy   { get; set; }
        
        /// <summary>
        /// The audit fields from here on are disabled; EditFormAdditionalDataFields makes sure
        /// their values reach the edit form.
        /// </summary>
        [IsRequired]                            
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Long)]
        public virtual System.DateTime          Modified    { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid?        ModifiedBy  { get; set; }


        // ============================================================================
        public virtual StateConfiguration ForFeature
        {
            get
            {
                // Starts from the base grid state, so the scoped grid inherits its setup before
                // these overrides.
                var cfg = RunAdjustment(Grid);
                cfg.Command = "FORFEATURE";
                cfg.LayoutCommand = "FORFEATUREFORM";

                // Rows are loaded through GetByFeatureID on FeatureModule.App instead of the
                // default query, and FeatureID is named as the property to match.
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(FeatureModule.App), "GetByFeatureID");
                cfg.OperatingOnTypeMatchPropertyName = nameof(FeatureModule.FeatureID);


                return cfg;
            }
        }

        public virtual LayoutConfiguration ForFeatureForm
        {
            get
            {
                var cfg = RunAdjustment(GridForm);

                cfg.LayoutCommand = "FORFEATUREFORM";

                // Applies the edits below to every GridConfiguration item in the layout.
                cfg.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("FeatureTitle");

                    // The row menu's Delete now calls the scoped DeleteForFeature action and is
                    // titled Remove.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForFeature";
                        x.Title = "Remove";
                        return x;
                    });

                    g.DoubleClickPropertyName = "EditForFeature";

                    // The new EditForFeature entry is not touched by the following ChangeBy
                    // because its PropertyName differs, so only the original Edit entry is
                    // retitled.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForFeature", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return g;
                });


                // Actions setup... This takes care of new
                cfg.TopToolbar.ChangePropertyName("New", "NewForFeature");
                // AdjustGridSort runs only when no initial sort is already set.
                if (cfg.InitialSort == null) AdjustGridSort(cfg);

                cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForFeature");

                cfg.Label = LabelConfiguration.TextOnly("Feature Modules");
                // BottomToolbar may be null, so it is checked before the Tree item is removed.
                if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");

                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
                return cfg;
            }
        }


        // ============================================================================
        [TemplateField]
        public string NewForFeatureTemplate
        {
            get
            {
                // Handlebars-style template that shows the Title of the __view context object in
                // the header.
                return "<div class='tw-info-header'>Add Feature Module to Feature <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForFeature
        {
            get
            {
                var cfg = RunAdjustment(New);
                cfg.Command = "NEWFORFEATURE";
                cfg.LayoutCommand = "NEWFORFEATUREFORM";
                // Icon only, with no label text.
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return cfg;
            }
        }

        public virtual LayoutConfiguration NewForFeatureForm
        {
            get
            {
                var cfg = RunAdjustment(NewForm);

                var trtiothis = new ParameterMap("FeatureModuleTitle", "FeatureModuleTitle");

                cfg.LayoutCommand = "NEWFORFEATUREFORM";
                // FeatureID is removed because the surrounding feature provides it.
                cfg.Items.RemoveBy(nameof(vm.FeatureID));


                cfg.Label.Text = "Add Feature Module to Feature";

                // Index 0 puts the template header above every other item.
                cfg.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForFeatureTemplate)));


                // ReplaceBy acts only where an item with PropertyName FeatureModuleID exists; it
                // wraps that field in a column fieldset so an existing module can be picked.
                cfg.Items.ReplaceBy(x => x.PropertyName == "FeatureModuleID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Feature Module or create a new one..."),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto(nameof(FeatureModuleID)).WithSize(SizeConfiguration.Anchor95),
                        }
                    }
                );

                // The save button becomes SaveNewAndNew and Enter triggers it, so several modules
                // can be added one after another.
                cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                cfg.TopToolbar.SetEnter("SaveNewAndNew");
                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

                return cfg;
            }
        }

        // ============================================================================
        public virtual StateConfiguration EditForFeature
        {
            get
            {
                var cfg = RunAdjustment(Edit);
                cfg.Command = "EDITFORFEATURE";
                cfg.LayoutCommand = "EDITFORFEATUREFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return cfg;
            }
        }

        public virtual LayoutConfiguration EditForFeatureForm
        {
            get
            {
                var cfg = RunAdjustment(EditForm);

                cfg.LayoutCommand = "EDITFORFEATUREFORM";

                cfg.Items.RemoveBy(nameof(vm.FeatureID));
                // Uses MarkFirstFocusField on the items rather than setting FocusPropertyName as
                // the other scoped forms do.
                MarkFirstFocusField(cfg.Items);

                return cfg;
            }
        }


        // ============================================================================
        public virtual ActionConfiguration DeleteForFeature
        {
            get
            {
                // Reuses the base Delete action under its own command, labelled Remove to match
                // the row menu.
                var cfg = RunAdjustment(Delete);
                cfg.Command = "DELETEFORFEATURE";

                cfg.Label.Text = "Remove";
                return cfg;
            }
        }


        // ============================================================================
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The key columns FeatureModuleID and FeatureID are listed with the display
                // columns so each row carries them; they get 0 where the visible columns get 120.
                var cols = new FastColumnList();

                cols.Add(nameof(FeatureModuleID), 0);

                cols.Add(nameof(FeatureTitle), 120);
                cols.Add(nameof(FeatureID), 0);

                cols.Add(nameof(ModuleCode), 120);

                return cols;
            }
        }

        // ============================================================================
        public override string GridLabelText
        {
            get
            {
                return "Feature Modules";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Ascending by feature title; ForFeatureForm falls back to AdjustGridSort only
                // when no initial sort is set.
                return new SortBy() { PropertyName = nameof(FeatureTitle), Direction = SortDirection.Ascending };
            }
        }

        // ============================================================================
        public override string EditFormTitle
        {
            get
            {
                return "Edit Feature Module";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when set; otherwise the new-form list is adjusted.
                // With no override the result is FeatureID, ModuleCode and then a modifiable
                // fieldset for FeatureModuleID.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset(nameof(FeatureModuleID)));

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Contains checks keep entries unique even if the new-form list already holds some
                // of them. Starting from the base array { FeatureModuleID }, the result is
                // FeatureModuleID, Created, CreatedBy, Modified, ModifiedBy, FeatureTitle.
                var fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains(nameof(vm.Created))) list.Add(nameof(vm.Created));
                if (!list.Contains(nameof(vm.CreatedBy))) list.Add(nameof(vm.CreatedBy));
                if (!list.Contains(nameof(vm.Modified))) list.Add(nameof(vm.Modified));
                if (!list.Contains(nameof(vm.ModifiedBy))) list.Add(nameof(vm.ModifiedBy));
                if (!list.Contains(nameof(vm.FeatureTitle))) list.Add(nameof(vm.FeatureTitle));

                fields = list.ToArray();
                return fields;
            }
        }

        // ============================================================================
        public override string NewFormTitle
        {
            get
            {
                return "Add Feature Module";
            }
        }

        // ============================================================================
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only the two fields a user picks or types are shown; the key and Created come
                // from their NewValue defaults.
                return new List<LayoutFieldConfiguration>{
                    FieldConfiguration.Auto( nameof(FeatureID)),     
                    FieldConfiguration.Auto( nameof(ModuleCode)),   
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // Sends the hidden key with the new form even though it is not a visible field.
            get { return new string[] { nameof(vm.FeatureModuleID) }; }
        }

        // ============================================================================
    }
}
