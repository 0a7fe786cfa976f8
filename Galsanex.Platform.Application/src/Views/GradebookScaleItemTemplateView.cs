using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Tw = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
  public class GradebookScaleItemTemplateView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<GradebookScaleItemTemplate, GradebookScaleItemTemplate.Full, GradebookScaleItemTemplate.App, Tw.tw_GradebookScaleItemTemplate, System.Guid>
  {
  
    /// <summary>
    /// The key is generated when a new record is created. It stays hidden and disabled so staff
    /// never type or change it.
    /// </summary>
    [PrimaryKey, NewValue(NewValue.SpecialValue.PrimaryKey), IsRequired, NiceName("Gradebook Scale Item Template"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
    public virtual System.Guid GradebookScaleItemTemplateID {get; set;}

    [PicklistField(PicklistName = typeof(GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = PicklistMode.Remote), ForeignKey(typeof(GradebookScaleTemplate), "Title", "GradebookScaleTemplateTitle", "Gradebook Scale Template"), IsRequired, NiceName("Gradebook Scale Template"), Sortable, DataField, DoNotEncode]
    public virtual System.Guid GradebookScaleTemplateID {get; set;}

    [DataField, Sortable, Searchable, NiceName("Gradebook Scale Template")]
    public string GradebookScaleTemplateTitle {get; set;}

    /// <summary>
    /// A grade symbol is limited to 10 characters.
    /// </summary>
    [IsRequired, NiceName("Grade Symbol", "This is the symbol you will use to award a grade. For example, if you are using traditional letter grades, you could enter any letter between A and F here, such as B+."), Sortable, DataField, DoNotEncode, Searchable, StringLength(10), NewValue("")]
    public virtual string Abbreviation {get; set;}

    /// <summary>
    /// This is the threshold a score must reach, while WhenEntered is the score recorded when the
    /// symbol is typed. The two are independent, so a B could need 80 and still record 85.
    /// </summary>
    [IsRequired, NiceName("Minimum Value Needed to Earn Grade (%)", "This is the minimum value (usually between 0% - 100%) that a student needs to earn on an assignment in order to receive the grade symbol above. For example, you enter 90% here, then that is the minimum amount a student must earn to receive the grade symbol in the field above (e.g., A-) on an assignment."), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DefaultValue)]
    public virtual decimal AtLeast {get; set;}

    [IsRequired, NiceName("Assigned Value (%)", "This is the value (usually between 0% and 100%) that the student will earn on an assignment when a teacher enters the grade symbol from the field above. E.g., if the grade symbol is a B and the assigned value is 85%, then the student will earn an 85% when the teacher enters the symbol B for the grade."), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DefaultValue)]
    public virtual decimal WhenEntered {get; set;}

    [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>"), NewValue(true)]
    public virtual bool Active {get; set;}

    [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
    public virtual System.DateTime Created {get; set;}

    [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
    public virtual System.Guid? CreatedBy {get; set;}

    [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
    public virtual System.DateTime Modified {get; set;}

    [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
    public virtual System.Guid? ModifiedBy {get; set;}

    public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustEditFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Fields)
    {
        TabConfiguration tabs = Fields.GetFirstTabs();
        // There may be no tab set in the fields, and then the order is left unchanged.
        if (tabs != null)
        {
            // This view's tab is placed first in the first tab set.
            tabs.Items = tabs.Items.MoveTabTo(typeof(GradebookScaleItemTemplateView), 0);
        }
        return Fields;
    }

    public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustNewFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Fields)
    {
        // The edit form is built through this method too (see EditFormFields), so this warning
        // also appears when editing. Without a 0 threshold, a score below every minimum matches no
        // symbol.
        return Fields.InsertAt(0, FieldConfiguration.TemplateField("<span style=\"color:Red;\">Your lowest minimum value should be 0. This means that students who earn 23% in the course get the lowest grade because 23 is greater than 0.</span>"));
    }

    public LayoutConfiguration ChangeForGradebookScaleTemplateForm(LayoutConfiguration layout)
    {
      // Highest threshold first, e.g. 90, 80, 70, 0, so the scale reads top grade down.
      layout.InitialSort = new SortBy() { PropertyName = "AtLeast", Direction = SortDirection.Descending };

      return layout;
    }
  
    #region Extended Properties and Methods

    /// <summary>
    /// View that retrieves items by the GradebookScaleTemplateID.
    /// </summary>
    public virtual StateConfiguration ForGradebookScaleTemplate
    {
      get
      {
        return RunAdjustment(Grid).And(x =>
        {
          x.Command = "FORGRADEBOOKSCALETEMPLATE";
          // This must equal the LayoutCommand set in ForGradebookScaleTemplateForm, or this state
          // will not find its form.
          x.LayoutCommand = "FORGRADEBOOKSCALETEMPLATEFORM";
          x.Method = MethodConfiguration.MethodInvoke(typeof(GradebookScaleItemTemplate.App), "GetByGradebookScaleTemplateID");
          // Rows are matched to the parent through this property, and
          // GetByGradebookScaleTemplateID loads only that parent's items.
          x.OperatingOnTypeMatchPropertyName = "GradebookScaleTemplateID";
        });
      }
    }

    /// <summary>
    /// Form view for for ForGradebookScaleTemplate.  This is the form users will see when they need to pick or add an existing GradebookScaleItemTemplate to a GradebookScaleTemplate.
    /// </summary>
    public virtual LayoutConfiguration ForGradebookScaleTemplateForm
    {
      get
      {
        return RunAdjustment(GridForm).And(form =>
        {
          form.LayoutCommand = "FORGRADEBOOKSCALETEMPLATEFORM";

      // Change the grid columns.
      form.Items.ChangeBy(a => a is GridConfiguration, a =>
      {
        GridConfiguration grid = a as GridConfiguration;

        // Every row in this scoped grid belongs to the same template, so the title column would
        // repeat one value.
        grid.ColumnSetup.RemoveBy("GradebookScaleTemplateTitle");
        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            // Delete is routed to the scoped action and relabelled to match its "Remove" label.
            x.PropertyName = "DeleteForGradebookScaleTemplate";
            x.Title = "Remove";
            return x;
          });
        grid.DoubleClickPropertyName = "EditForGradebookScaleTemplate";
        // The new entry is matched by a different PropertyName, so the retitle below changes only
        // the original Edit item.
        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() {PropertyName = "EditForGradebookScaleTemplate", Title = "Edit "});

        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
        {
          x.Title = "Edit Relationship to ";
          return x;
        });

        return grid;
      });

    // New and Delete on the toolbar are rerouted to the scoped versions so they act within the
    // current template.
    form.TopToolbar.ChangePropertyName("New", "NewForGradebookScaleTemplate");

          // An initial sort that is already set is kept. Only a form without one gets the default
          // grid sort.
          if (form.InitialSort == null) AdjustGridSort(form);

          
          form.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookScaleTemplate");
          
          form.Label = LabelConfiguration.TextOnly("Gradebook Scale Item Templates");
          // Some forms have no bottom toolbar.
          if(form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
          form.FocusPropertyName = FirstFocusableField(form.Items);
        });
      }
    }

    /// <summary>
    /// This is the heading that is displayed at the top of the form.
    /// </summary>
    [TemplateField]
    public string NewForGradebookScaleTemplateTemplate
    {
      // The new form inserts this template field by this property's name, so renaming it drops the
      // heading.
      get { return "<div class='tw-info-header'>Add Gradebook Scale Item Template to Gradebook Scale Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
    }

    /// <summary>
    /// This is a view for a specific ForGradebookScaleTemplate.  Based on the specified GradebookScaleItemTemplateID.
    /// </summary>
    public virtual StateConfiguration NewForGradebookScaleTemplate
    {
      get
      {
        return RunAdjustment(New).And(x =>
        {
          x.Command = "NEWFORGRADEBOOKSCALETEMPLATE";
          // This must equal the LayoutCommand of NewForGradebookScaleTemplateForm.
          x.LayoutCommand = "NEWFORGRADEBOOKSCALETEMPLATEFORM";
          x.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
        });
      }
    }

    /// <summary>
    /// Form view for NewForGradebookScaleTemplate.  This is the form users will see when they add a new item to the GradebookScaleTemplate.
    /// </summary>
    public virtual LayoutConfiguration NewForGradebookScaleTemplateForm
    {
      get
      {
    return RunAdjustment(NewForm).And(form =>
  {
    ParameterMap gradebookScaleItemTemplateTitleMap = new ParameterMap("GradebookScaleItemTemplateTitle", "GradebookScaleItemTemplateTitle");
          form.LayoutCommand = "NEWFORGRADEBOOKSCALETEMPLATEFORM";

    //
    // Remove the GradebookScaleTemplateID.
    //
    form.Items.RemoveBy("GradebookScaleTemplateID");

          
    // use the heading above.
    form.Label.Text = "Add Gradebook Scale Item Template to Gradebook Scale Template";

    //
    // Put the templated heading at the top of the form.
    //
    form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookScaleTemplateTemplate"));

    //
    // Customize the GradebookScaleItemTemplateID picklist so it says something
    // more meaningful.
    //
    form.Items.ReplaceBy(x => x.PropertyName == "GradebookScaleItemTemplateID", new FieldSetConfiguration
    {
      Label = LabelConfiguration.TextOnly("Find an existing Gradebook Scale Item Template or create a new one..."),
      Layout = FieldSetLayout.Horizontal,
      Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
      {
        FieldConfiguration.Auto("GradebookScaleItemTemplateID").WithSize(SizeConfiguration.Anchor95)
      }
    });
                
    //
    // Change the new button to "SaveNewAndNew" so the user can enter
    // a batch of new ones.
    //
    form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

          //
          // Make sure the action bound to the form on enter is this
          // parameterless version.
          //
          form.TopToolbar.SetEnter("SaveNewAndNew");


          form.FocusPropertyName = FirstFocusableField(form.Items);
        });
      }
    }

    /// <summary>
    /// This is a view for a specific EditForGradebookScaleTemplate.  Based on the specified GradebookScaleItemTemplateID.
    /// </summary>
    public virtual StateConfiguration EditForGradebookScaleTemplate
    {
      get
      {
        return RunAdjustment(Edit).And(x =>
        {
          x.Command = "EDITFORGRADEBOOKSCALETEMPLATE";
          // This must equal the LayoutCommand of EditForGradebookScaleTemplateForm.
          x.LayoutCommand = "EDITFORGRADEBOOKSCALETEMPLATEFORM";
          x.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
        });
      }
    }

    /// <summary>
    /// Form view for for EditForGradebookScaleTemplate.  This is the form users will see when they need to edit related data for the GradebookScaleTemplate.
    /// </summary>
    public virtual LayoutConfiguration EditForGradebookScaleTemplateForm
    {
      get
      {
    return RunAdjustment(EditForm).And(form =>
        {
          form.LayoutCommand = "EDITFORGRADEBOOKSCALETEMPLATEFORM";

          //
          // Remove the GradebookScaleTemplateID because the set on this form should not be editable
          //
          form.Items.RemoveBy("GradebookScaleTemplateID");
          
          MarkFirstFocusField(form.Items);
        });
      }
    }

    /// <summary>
    /// This is the action that deletes on EditForGradebookScaleTemplate.
    /// </summary>
    public virtual ActionConfiguration DeleteForGradebookScaleTemplate
    {
      get
      {
        return RunAdjustment(Delete).And(x => 
          {
            x.Command = "DELETEFORGRADEBOOKSCALETEMPLATE";
            // Same wording as the scoped grid's context menu.
            x.Label.Text = "Remove";
          });
      }
    }

      /// <summary>
      /// Add more things to the grid default toolbar.
      /// </summary>
      public override System.Collections.Generic.List<ToolbarItemConfiguration> GridTopToolbar()
      {
          var btns = base.GridTopToolbar();

          // The Active filter goes after the first separator. The first option is preselected, and
          // clearing the filter does not start a new search.
          btns.InsertAfter(t => t.Type == ToolbarItemType.Separator,
              ToolbarItemConfiguration.Picklist(typeof (ActiveColumnFilter), "Active",
                  PrimitiveType.Bool,
                  "By Active Status", 120, false, false, false, true,
                  "true"));

          return btns;
      }

      /// <summary>
      /// The columns you want to appear in the initial layout of the grid.
      /// </summary>
    public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
    {
      get
      {
        FastColumnList cols = new FastColumnList();
        // The key columns get width 0, so they take no visible space while staying in the column
        // setup.
        cols.Add("GradebookScaleItemTemplateID", 0);
        cols.Add("GradebookScaleTemplateTitle", 120);
        cols.Add("GradebookScaleTemplateID", 0);
        cols.Add("Abbreviation", 120);
        cols.Add("AtLeast", 120);
        cols.Add("WhenEntered", 120);
        cols.Add("Active", 54);

        return cols;
      }
    }

      /// <summary>
      /// This is the displayed title of the grid's label.
      /// </summary>
      public override string GridLabelText
      {
          get { return "Gradebook Scale Item Templates"; }
      }

      /// <summary>
      /// The initial sorted column.
      /// </summary>
      public override SortBy GridInitialSort
      {
          // The unscoped grid groups items by template name. The scoped form sorts by AtLeast
          // instead.
          get { return new SortBy() {PropertyName = "GradebookScaleTemplateTitle", Direction = SortDirection.Ascending}; }
      }

      /// <summary>
      /// This is the displayed title of the form shown when editing one of these items.
      /// </summary>
      public override string EditFormTitle
      {
          get { return "Edit Gradebook Scale Item Template"; }
      }

      /// <summary>
      /// The form fields automatically generated when editing one of these items.
      /// </summary>
    public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        // When OverrideNewFormItems is set, it is used as is and the warning above is skipped.
        // Edit reuses the new-form fields and then adds the modifiable fieldset for this record's
        // key.
        var flds = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
        flds.Add(GetModifiableFieldset("GradebookScaleItemTemplateID"));
        return flds;
      }
    }

      /// <summary>
      /// Additional data fields needed for audit and history to work properly.
      /// </summary>
      public override string[] EditFormAdditionalDataFields
      {
          get
          {
              // This starts from the new-form list, which holds only the key. The Contains checks
              // keep names from repeating if that list ever gains them. Result today: ID, Created,
              // CreatedBy, Modified, ModifiedBy, GradebookScaleTemplateTitle.
              string[] baseFields = NewFormAdditionalDataFields;
              var newFields = baseFields.ToList(); 
              if (!newFields.Contains("Created")) newFields.Add("Created");
              if (!newFields.Contains("CreatedBy")) newFields.Add("CreatedBy");
              if (!newFields.Contains("Modified")) newFields.Add("Modified");
              if (!newFields.Contains("ModifiedBy")) newFields.Add("ModifiedBy");
              if (!newFields.Contains("GradebookScaleTemplateTitle")) newFields.Add("GradebookScaleTemplateTitle");
              baseFields = newFields.ToArray();
              
              return baseFields;
          }
      }

      /// <summary>
      /// This is the displayed title of the form shown when a new one of these items is being created.
      /// </summary>
      public override string NewFormTitle
      {
          get { return "Add Gradebook Scale Item Template"; }
      }

      /// <summary>
      /// The form fields automatically generated when creating a new one of these items.
      /// </summary>
    public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        return new System.Collections.Generic.List<LayoutFieldConfiguration>() 
            { 
              FieldConfiguration.Auto("GradebookScaleTemplateID"),
              FieldConfiguration.Auto("Abbreviation"),
              FieldConfiguration.Auto("AtLeast"),
              FieldConfiguration.Auto("WhenEntered"),
              FieldConfiguration.Auto("Active")
            };
      }
    }

      /// <summary>
      /// Additional data fields needed for audit and history to work properly.
      /// </summary>
      public override string[] NewFormAdditionalDataFields
      {
          get
          {
              // The key is sent with the form data even though it has no visible field. Edit
              // builds its audit list on top of this.
              return new string[] { "GradebookScaleItemTemplateID" };
          }
      }
    #endregion
  }
}
