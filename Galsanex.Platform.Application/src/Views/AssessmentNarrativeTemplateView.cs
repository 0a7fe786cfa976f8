/*
 * Defines the grid, new, edit and delete screens for assessment narrative template records, with
 * each data field declared through attributes on a property. A second set of members with the
 * "ForAssessmentNarrativeType" suffix shows templates scoped to a single assessment narrative
 * type. Each of these members starts from the matching base configuration via RunAdjustment, then
 * overrides its command strings and labels. Each scoped state sets a LayoutCommand equal to the
 * one set on its paired layout. The scoped grid's context menu and toolbar are rewired to point at
 * the scoped new, edit and delete members.
 */
namespace Galsanex.Platform.Application.Views
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using Galsanex.Common.Admin;
  using Galsanex.Common.Admin.Views;
  using Galsanex.Common.Lib.Application;
  using Galsanex.Common.Lib;
  using Galsanex.Platform.Application.Data;
  using Galsanex.Common.Excel.Lib;
  using Galsanex.Common.Lib.Linq;
  using A = Galsanex.Platform.Application;

  /// <summary>
  /// Page layouts for Assessment Narrative Templates.
  /// </summary>
  public class AssessmentNarrativeTemplateView : CrudViewBaseSimple<AssessmentNarrativeTemplate, AssessmentNarrativeTemplate.Full, AssessmentNarrativeTemplate.App, tw_AssessmentNarrativeTemplate, Guid>
  {
    #region Properties

    /// <summary>
    /// The key is assigned on the client when a record is created. It is hidden and disabled, so
    /// users never type it, and its grid column has zero width.
    /// </summary>
    [PrimaryKey]
    [NewValue(NewValue.SpecialValue.ClientAssigned)]
    [IsRequired]
    [NiceName("Assessment Narrative Template")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden, Disabled]
    public virtual Guid AssessmentNarrativeTemplateID { get; set; }

    /// <summary>
    /// The ForeignKey attribute ties this ID to AssessmentNarrativeType's Title and names
    /// AssessmentNarrativeTypeTitle as the property holding that title. The picklist runs in
    /// Replace mode.
    /// </summary>
    [NewValue(NewValue.SpecialValue.OperationalContextRecycling)]
    [PicklistField(
      PicklistName = typeof(AssessmentNarrativeType.AssessmentNarrativeTypePickList),
      Mode = PicklistMode.Replace
    )]
    [ForeignKey(typeof(AssessmentNarrativeType), "Title", "AssessmentNarrativeTypeTitle", "Assessment Narrative Type")]
    [IsRequired]
    [NiceName("Assessment Narrative Type")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid AssessmentNarrativeTypeID { get; set; }
    /// <summary>
    /// This property holds the looked-up type title. It has no NewValue, and being searchable lets
    /// grid search match on the type name rather than the Guid.
    /// </summary>
    [DataField]
    [Sortable,Searchable]
    [NiceName("Assessment Narrative Type")]
    public string AssessmentNarrativeTypeTitle { get; set; }

    [IsRequired]
    [NiceName("Text")]
    [DataField]
    [DoNotEncode]
    [Searchable]
    [IsTextArea]
    [NewValue("")]
    public virtual string Text { get; set; }

    /// <summary>
    /// Report keys are capped at 1000 characters and start as an empty string on new records.
    /// </summary>
    [IsRequired]
    [NiceName("Report Key")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Searchable]
    [StringLength(1000)]
    [NewValue("")]
    public virtual string ReportKey { get; set; }

    /// <summary>
    /// Set to the current UTC time when a record is created and disabled afterwards. Modified uses
    /// the same rule.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
    [NewValue(NewValue.SpecialValue.CurrentDateTimeUtc)]
    [Disabled]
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
    [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
    [NewValue(NewValue.SpecialValue.CurrentDateTimeUtc)]
    public virtual DateTime Modified { get; set; }

    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    public virtual StateConfiguration ForAssessmentNarrativeType
    {
      get
      {
        StateConfiguration result = RunAdjustment(Grid);
        result.Command = "FORASSESSMENTNARRATIVETYPE";
        result.LayoutCommand = "FORASSESSMENTNARRATIVETYPEFORM";
        // Rows for this state come from
        // AssessmentNarrativeTemplate.App.GetByAssessmentNarrativeTypeID, with the value matched
        // on the AssessmentNarrativeTypeID property set below.
        result.Method = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrativeTemplate.App), "GetByAssessmentNarrativeTypeID");
        result.OperatingOnTypeMatchPropertyName = "AssessmentNarrativeTypeID";
        return result;
      }
    }

    public virtual LayoutConfiguration ForAssessmentNarrativeTypeForm
    {
      get
      {
        LayoutConfiguration result = RunAdjustment(GridForm);
        result.LayoutCommand = "FORASSESSMENTNARRATIVETYPEFORM";
        result.Items.ChangeBy(a => a is GridConfiguration, a =>
        {
          var grd = (GridConfiguration)a;
          // The type title column is dropped from the scoped grid, while the base grid still shows
          // it at width 120.
          grd.ColumnSetup.RemoveBy("AssessmentNarrativeTypeTitle");
          // Delete in the context menu is redirected to the scoped delete action and relabelled
          // "Remove".
          grd.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAssessmentNarrativeType"; x.Title = "Remove"; return x; });
          grd.DoubleClickPropertyName = "EditForAssessmentNarrativeType";
          // Order matters: the scoped edit item is inserted first, and only then is the original
          // "Edit" retitled. The ChangeBy below matches PropertyName "Edit" exactly, so the
          // inserted item keeps its "Edit " title.
          grd.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForAssessmentNarrativeType", Title = "Edit " });
          grd.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
          return grd; });
        result.TopToolbar.ChangePropertyName("New", "NewForAssessmentNarrativeType");
        // The grid sort is adjusted only when no initial sort has already been set.
        if (result.InitialSort == null) AdjustGridSort(result);
        result.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessmentNarrativeType");
        result.Label = LabelConfiguration.TextOnly("Assessment Narrative Templates");
        // The bottom toolbar can be null, so the Tree entry is removed only when the toolbar
        // exists.
        if (result.BottomToolbar != null)
          result.BottomToolbar.RemoveBy("Tree");
        result.FocusPropertyName = FirstFocusableField(result.Items);
        return result;
      }
    }

    [TemplateField]
    public string NewForAssessmentNarrativeTypeTemplate
    {
      // The header uses a {{#with __view}} block to print the Title from the __view context.
      get { return "<div class='tw-info-header'>Add Assessment Narrative Template to Assessment Narrative Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
    }

    public virtual StateConfiguration NewForAssessmentNarrativeType
    {
      get
      {
        StateConfiguration result = RunAdjustment(New);
        result.Command = "NEWFORASSESSMENTNARRATIVETYPE";
        result.LayoutCommand = "NEWFORASSESSMENTNARRATIVETYPEFORM";
        result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return result;
      }
    }

    public virtual LayoutConfiguration NewForAssessmentNarrativeTypeForm
    {
      get
      {
        LayoutConfiguration result = RunAdjustment(NewForm);
        ParameterMap map = new ParameterMap("AssessmentNarrativeTemplateTitle", "AssessmentNarrativeTemplateTitle");
        result.LayoutCommand = "NEWFORASSESSMENTNARRATIVETYPEFORM";
        // The type picker is removed from the scoped new form, and a template header is inserted
        // as the first item.
        result.Items.RemoveBy("AssessmentNarrativeTypeID");
        result.Label.Text = "Add Assessment Narrative Template to Assessment Narrative Type";
        result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentNarrativeTypeTemplate"));
        result.Items.ReplaceBy(x => x.PropertyName == "AssessmentNarrativeTemplateID",
        new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing Assessment Narrative Template or create a new one..."),
          Layout = FieldSetLayout.Vertical,
          Items = new List<LayoutFieldConfiguration>()
          {
            FieldConfiguration.Auto("AssessmentNarrativeTemplateID").WithSize(SizeConfiguration.Anchor95)
          }
        });
        // Save-and-continue becomes save-and-new, and Enter is bound to that save-and-new command.
        result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        result.TopToolbar.SetEnter("SaveNewAndNew");
        result.FocusPropertyName = FirstFocusableField(result.Items);
        return result;
      }
    }

    public virtual StateConfiguration EditForAssessmentNarrativeType
    {
      get
      {
        StateConfiguration result = RunAdjustment(Edit);
        result.Command = "EDITFORASSESSMENTNARRATIVETYPE";
        result.LayoutCommand = "EDITFORASSESSMENTNARRATIVETYPEFORM";
        result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
        return result;
      }
    }
    
    public virtual LayoutConfiguration EditForAssessmentNarrativeTypeForm
    {
      get
      {
        LayoutConfiguration result = RunAdjustment(EditForm);
        result.LayoutCommand = "EDITFORASSESSMENTNARRATIVETYPEFORM";
        result.Items.RemoveBy("AssessmentNarrativeTypeID");
        // The edit form marks its first focus field with MarkFirstFocusField, where the grid and
        // new forms set FocusPropertyName instead.
        MarkFirstFocusField(result.Items);
        return result;
      }
    }

    public virtual ActionConfiguration DeleteForAssessmentNarrativeType
    {
      get
      {
        ActionConfiguration result = RunAdjustment(Delete);
        result.Command = "DELETEFORASSESSMENTNARRATIVETYPE";
        result.Label.Text = "Remove";
        return result;
      }
    }

    #endregion Properties

    #region Data Driven Stuff

    /// <summary>
    /// Each entry pairs a column name with a width. The two ID columns get width 0, and the three
    /// visible columns get 120 each.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList() { { "AssessmentNarrativeTemplateID", 0 }, { "AssessmentNarrativeTypeTitle", 120 }, { "AssessmentNarrativeTypeID", 0 }, { "Text", 120 }, { "ReportKey", 120 } }; } }

    public override string GridLabelText { get { return "Assessment Narrative Templates"; } }

    /// <summary>
    /// The default sort is ascending by type title. The scoped grid removes that column but keeps
    /// an existing InitialSort.
    /// </summary>
    public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "AssessmentNarrativeTypeTitle", Direction = SortDirection.Ascending }; } }

    public override string EditFormTitle { get { return "Edit Assessment Narrative Template"; } }
    /// <summary>
    /// The edit form uses OverrideNewFormItems when it is set, otherwise
    /// AdjustNewFormItems(NewFormFields), and then appends the modifiable fieldset for the key.
    /// With the default three new fields, the edit form ends up with four items.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields { get { List<LayoutFieldConfiguration> result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); result.Add(GetModifiableFieldset("AssessmentNarrativeTemplateID")); return result; } }
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // Begins from the new form's extra fields and adds the audit fields and the type title
        // only when absent, so no name is duplicated. With the default
        // {"AssessmentNarrativeTemplateID"}, the result has six entries.
        string[] result1 = NewFormAdditionalDataFields;
        List<string> result2 = result1.ToList();
        if (!result2.Contains("Created")) result2.Add("Created");
        if (!result2.Contains("CreatedBy")) result2.Add("CreatedBy");
        if (!result2.Contains("Modified")) result2.Add("Modified");
        if (!result2.Contains("ModifiedBy")) result2.Add("ModifiedBy");
        if (!result2.Contains("AssessmentNarrativeTypeTitle")) result2.Add("AssessmentNarrativeTypeTitle");
        result1 = result2.ToArray();
        return result1;
      }
    }

    public override string NewFormTitle { get { return "Add Assessment Narrative Template"; } }
    /// <summary>
    /// The new form shows the type, text and report key. The type entry is the one the scoped new
    /// form removes.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("AssessmentNarrativeTypeID"), FieldConfiguration.Auto("Text"), FieldConfiguration.Auto("ReportKey") }; } }

    /// <summary>
    /// The key is carried as additional data, since it appears in no visible new-form field.
    /// </summary>
    public override string[] NewFormAdditionalDataFields { get { return new string[] { "AssessmentNarrativeTemplateID" }; } }

    #endregion Data Driven Stuff
  }
}
