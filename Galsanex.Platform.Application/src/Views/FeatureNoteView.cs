/*
 * Defines the admin CRUD view for feature notes. Attributed properties describe each field's grid
 * and form behaviour, and overrides supply the default grid columns, sort and form contents. The
 * ForFeature states, layouts and actions each start from a base configuration (Grid, GridForm,
 * New, NewForm, Edit, EditForm, Delete) passed through RunAdjustment. They then rename commands
 * and remap toolbar and context-menu property names so that new, edit and remove inside a
 * feature's note list point at the NewForFeature, EditForFeature and DeleteForFeature members
 * declared here. The list itself is loaded through GetByFeatureID, matched on FeatureID.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
   public class FeatureNoteView
      : CrudViewBaseSimple<FeatureNote, FeatureNote.Full, FeatureNote.App, tw_FeatureNote, Guid>
   {
      /// <summary>
      /// Primary key, hidden and disabled so it is not edited by hand; NewFormAdditionalDataFields
      /// lists it so it is still carried with form data.
      /// </summary>
      [PrimaryKey]
      [NewValue(NewValue.SpecialValue.Zero)]
      [IsRequired]
      [NiceName("Feature Note")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Hidden]
      [Disabled]
      public virtual Guid FeatureNoteID { get; set; }

      /// <summary>
      /// The ForeignKey attribute names Feature's Title as the display value and FeatureTitle as
      /// the property that holds it; the value is chosen from the feature picklist.
      /// </summary>
      [PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.ByField)]
      [ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature")]
      [IsRequired]
      [NiceName("Feature")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public virtual Guid FeatureID { get; set; }

      /// <summary>
      /// Title of the linked feature, used for searching and as the default grid sort; it is
      /// dropped from the grid in ForFeatureForm, where every row belongs to the same feature.
      /// </summary>
      [DataField]
      [Sortable]
      [Searchable]
      [NiceName("Feature")]
      public string FeatureTitle { get; set; }

      [IsRequired]
      [NiceName("Note")]
      [DataField]
      [DoNotEncode]
      [Searchable]
      [IsTextArea]
      [NewValue("")]
      public virtual string Note { get; set; }

      /// <summary>
      /// Created and Modified default to the current time on new records and are disabled;
      /// EditFormAdditionalDataFields adds them so edits still carry them.
      /// </summary>
      [IsRequired]
      [NiceName("Created")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateShortTime)]
      [NewValue(NewValue.SpecialValue.Now)]
      public virtual DateTime Created { get; set; }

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
      [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateShortTime)]
      [NewValue(NewValue.SpecialValue.Now)]
      public virtual DateTime Modified { get; set; }

      [NiceName("Modified By")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public virtual Guid? ModifiedBy { get; set; }

      #region State ForFeature
      public virtual StateConfiguration ForFeature
      {
         get
         {
            // Built on the standard Grid state, so only the command names, the load method and the
            // parent match differ.
            var cfg = RunAdjustment(Grid);

            cfg.Command = "FORFEATURE";
            cfg.LayoutCommand = "FORFEATUREFORM";
            // Rows come from FeatureNote.App.GetByFeatureID instead of the default list method.
            cfg.Method = MethodConfiguration.MethodInvoke(typeof(FeatureNote.App), "GetByFeatureID");
            // The FeatureID of the item being operated on supplies the argument that filters notes
            // to one feature.
            cfg.OperatingOnTypeMatchPropertyName = "FeatureID";

            return cfg;
         }
      }
      #endregion

      #region Layout ForFeatureForm
      public virtual LayoutConfiguration ForFeatureForm
      {
         get
         {
            var cfg = RunAdjustment(GridForm);

            cfg.LayoutCommand = "FORFEATUREFORM";

            // Only GridConfiguration items are rewritten; other layout items pass through
            // untouched.
            cfg.Items.ChangeBy(
               a => a is GridConfiguration,
               a =>
               {
                  var grid = (a as GridConfiguration);
                  grid.ColumnSetup.RemoveBy("FeatureTitle");
                  // Delete in the context menu becomes DeleteForFeature, shown as "Remove".
                  grid.ContextMenu.ChangeBy(
                     x => x.PropertyName == "Delete",
                     x =>
                     {
                        x.PropertyName = "DeleteForFeature";
                        x.Title = "Remove";
                        return x;
                     });
                  grid.DoubleClickPropertyName = "EditForFeature";
                  // The EditForFeature entry is inserted after Edit before Edit is retitled; the
                  // retitle matches only PropertyName "Edit", so the new entry keeps its own
                  // title.
                  grid.ContextMenu
                  .InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                  {
                     PropertyName = "EditForFeature",
                     Title = "Edit "
                  });
                  grid.ContextMenu.ChangeBy(
                     x => x.PropertyName == "Edit",
                     x =>
                     {
                        x.Title = "Edit Relationship to ";
                        return x;
                     });
                  return grid;
               });

            // The toolbar New button is redirected to the NewForFeature state so new notes are
            // created within the current feature.
            cfg.TopToolbar.ChangePropertyName("New", "NewForFeature");
            // A sort from the base grid is kept; the default sort is applied only when none is
            // set.
            if (cfg.InitialSort == null) AdjustGridSort(cfg);
            cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForFeature");

            cfg.Label = LabelConfiguration.TextOnly("Feature Notes");

            // BottomToolbar can be null here, so the Tree button is removed only when a toolbar
            // exists.
            if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");

            cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

            return cfg;
         }
      }
      #endregion

      #region Template NewForFeatureTemplate
      [TemplateField]
      public string NewForFeatureTemplate
      {
         get
         {
            // The header reads Title from the __view context object through a Handlebars-style
            // with block.
            return "<div class='tw-info-header'>Add Feature Note to Feature <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
         }
      }
      #endregion

      #region State NewForFeature
      public virtual StateConfiguration NewForFeature
      {
         get
         {
            var cfg = RunAdjustment(New);
            cfg.Command = "NEWFORFEATURE";
            cfg.LayoutCommand = "NEWFORFEATUREFORM";
            cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            return cfg;
         }
      }
      #endregion

      #region Layout NewForFeatureForm
      public virtual LayoutConfiguration NewForFeatureForm
      {
         get
         {
            var cfg = RunAdjustment(NewForm);
            var parms = new ParameterMap("FeatureNoteTitle", "FeatureNoteTitle");

            cfg.LayoutCommand = "NEWFORFEATUREFORM";

            // FeatureID is removed because the feature comes from the surrounding context rather
            // than from user input.
            cfg.Items.RemoveBy("FeatureID");

            cfg.Label.Text = "Add Feature Note to Feature";

            cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFeatureTemplate"));

            // The plain FeatureNoteID field is replaced by a three-column fieldset that holds the
            // same field at Anchor95 size.
            cfg.Items.ReplaceBy(
               x => x.PropertyName == "FeatureNoteID",
               new FieldSetConfiguration
               {
                  Label = LabelConfiguration.TextOnly("Find an existing Feature Note or create a new one..."),
                  Layout = FieldSetLayout.ThreeColumn,
                  Items = new List<LayoutFieldConfiguration>
                  {
                     FieldConfiguration.Auto("FeatureNoteID").WithSize(SizeConfiguration.Anchor95)
                  }
               });

            // The save-and-continue button becomes save-and-new, and Enter triggers it, so several
            // notes can be added in a row.
            cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

            cfg.TopToolbar.SetEnter("SaveNewAndNew");

            cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

            return cfg;
         }
      }
      #endregion

      #region State EditForFeature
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
      #endregion

      #region Layout EditForFeatureForm
      public virtual LayoutConfiguration EditForFeatureForm
      {
         get
         {
            var cfg = RunAdjustment(EditForm);

            cfg.LayoutCommand = "EDITFORFEATUREFORM";

            // As in the new form, the feature field is removed, and the first focus field is
            // marked on the remaining items.
            cfg.Items.RemoveBy("FeatureID");
            MarkFirstFocusField(cfg.Items);

            return cfg;
         }
      }
      #endregion

      #region Action DeleteForFeature
      public virtual ActionConfiguration DeleteForFeature
      {
         get
         {
            // Reuses the standard Delete action with its own command name and a "Remove" label.
            var cfg = RunAdjustment(Delete);
            cfg.Command = "DELETEFORFEATURE";
            cfg.Label.Text = "Remove";
            return cfg;
         }
      }
      #endregion

      #region GridProperties
      public override List<GridColumnConfiguration> GridColumns
      {
         get
         {
            // FeatureNoteID and FeatureID get width 0, while FeatureTitle and Note get 120 each.
            var cols = new FastColumnList();
            cols.Add(nameof(FeatureNoteID), 0);
            cols.Add(nameof(FeatureTitle), 120);
            cols.Add(nameof(FeatureID), 0);
            cols.Add(nameof(Note), 120);
            return cols;
         }
      }
      #endregion

      #region GridSettings
      public override string GridLabelText { get { return "Feature Notes"; } }
      public override SortBy GridInitialSort { get { return new SortBy {PropertyName = nameof(FeatureTitle)}; } }
      #endregion

      #region EditFormSettings
      public override string EditFormTitle { get { return "Edit Feature Note"; } }

      public override List<LayoutFieldConfiguration> EditFormFields
      {
         get
         {
            // The edit form reuses the new form: OverrideNewFormItems when it is non-null,
            // otherwise the adjusted NewFormFields, with a modifiable fieldset for FeatureNoteID
            // appended.
            var items =
               OverrideNewFormItems ??
               AdjustNewFormItems(NewFormFields);

            items.Add(GetModifiableFieldset(nameof(FeatureNoteID)));

            return items;
         }
      }

      public override string[] EditFormAdditionalDataFields
      {
         get
         {
            // Adds the audit fields and FeatureTitle, skipping any already present; starting from
            // the new form's {"FeatureNoteID"}, the result is FeatureNoteID, Created, CreatedBy,
            // Modified, ModifiedBy, FeatureTitle.
            var adf = NewFormAdditionalDataFields;
            var adfList = adf.ToList();
            if (!adfList.Contains("Created")) adfList.Add("Created");
            if (!adfList.Contains("CreatedBy")) adfList.Add("CreatedBy");
            if (!adfList.Contains("Modified")) adfList.Add("Modified");
            if (!adfList.Contains("ModifiedBy")) adfList.Add("ModifiedBy");
            if (!adfList.Contains("FeatureTitle")) adfList.Add("FeatureTitle");
            adf = adfList.ToArray();
            return adf;
         }
      }
      #endregion

      #region NewFormSettings
      public override string NewFormTitle { get { return "Add Feature Note"; } }

      public override List<LayoutFieldConfiguration> NewFormFields
      {
         get
         {
            // A new note asks only for its feature and text; the timestamps take their NewValue
            // defaults.
            return new List<LayoutFieldConfiguration>
            {
               FieldConfiguration.Auto(nameof(FeatureID)),
               FieldConfiguration.Auto(nameof(Note))
            };
         }
      }
      public override string[] NewFormAdditionalDataFields { get { return (new string[] { "FeatureNoteID" }); } }
      #endregion
   }
}
