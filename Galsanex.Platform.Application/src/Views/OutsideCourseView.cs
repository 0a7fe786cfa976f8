/*
 * Configures the admin screens for outside courses, shown in the labels as transfer courses: the
 * grid, the new and edit forms, and a set of views scoped to one outside super term. The
 * attributed properties describe each data field, and the overridden column and field lists choose
 * which fields appear. Each state and layout starts from a base configuration passed through
 * RunAdjustment and is then changed. States and layouts are paired by matching command strings, so
 * a state's LayoutCommand must equal the LayoutCommand set on its layout. The edit form is built
 * from the new-form field list, and its extra data fields are built from the new-form extra data
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;




namespace Galsanex.Platform.Application.Views
{
  public class OutsideCourseView : CrudViewBaseSimple<OutsideCourse, OutsideCourse.Full, OutsideCourse.App, tw_OutsideCourse, Guid>
  {
    #region Overrides for fundamental views, layouts, fields, etc

 

    /// <summary>
    /// Picker state that lists courses through OutsideCourse.App.SearchNotInCoreRequirementArea
    /// while operating on CoreRequirementAreaJoinCourse rows; its BAREGRIDFORM layout command
    /// matches the one set on BareGridForm below.
    /// </summary>
    public StateConfiguration ForCoreRequirementAreaSelect
    {
      get
      {
        return new StateConfiguration()
        {
          Command = "FORCOREREQUIREMENTAREASELECT",
          LayoutCommand = "BAREGRIDFORM",
          Method = MethodConfiguration.MethodInvoke(typeof(OutsideCourse.App), "SearchNotInCoreRequirementArea"),
          OperatingOnTypes = new List<Type> { typeof(CoreRequirementAreaJoinCourse) }
        };
      }
    }


    public LayoutConfiguration BareGridForm
    {
      get
      {
        // Initial values are cleared on the inherited toolbar items so none of them starts out
        // pre-filled.
        var layout = RunAdjustment(GridForm);
        foreach (var x in layout.TopToolbar) x.InitialValue = null;
        layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ProgramGroup.ProgramGroupPickList), "ProgramGroupID", PrimitiveType.Int32, "By Program Group", 100, false, true));
        layout.TopToolbar.Add(ToolbarItemConfiguration.Filters(typeof(OutsideCourse)));
        var grid = layout.Items.GetFirstGrid();
        // Select-all is turned off, and each row's bulk checkbox is bound to the Include property.
        grid.DontAllowSelectAll = true;
        grid.IncludeBulkCheckAsPropertyName = "Include";
        return new FormConfiguration
        {
          LayoutCommand = "BAREGRIDFORM",
          DataFields = layout.DataFields,
          TopToolbar = layout.TopToolbar.Where(x => !((x.Type != ToolbarItemType.Spacer) && (x.Type != ToolbarItemType.Help)) || x.Type == ToolbarItemType.Sort).ToList(),
          Items = layout.Items,
          BottomToolbar = layout.BottomToolbar,
          ListenForDataChanges = true,
          IgnoreDirty = true,
          UseForceListForSubViewProperties = true,
        };
      }
    }
    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
      layout = base.AdjustGridForm(layout);
      // Find with an as-cast gives null when the layout has no grid, so the column change only
      // runs when a grid is present.
      var grid = layout.Items.Find(x => x is GridConfiguration) as GridConfiguration;
      if (grid != null)
      {
        // GridColumns lists DepartmentID with a width of 120, but this standard grid form drops
        // that column.
        grid.ColumnSetup.RemoveBy("DepartmentID");
      }
      return layout;
    }
    public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
    {
      return Columns.ChangeTitle("OutsideTermTitle", "Term");
    }
    public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
    {
      // Credits are entered as a non-negative number with up to four decimal places, replacing the
      // automatic TotalCredits field.
      Fields.ReplaceBy("TotalCredits", FieldConfiguration.NumberField("TotalCredits", "Total Credits", new NumberFieldConfiguration() { DecimalPrecision = 4, AllowDecimals = true, AllowNegatives = false }));
      // The super term picker keeps its property name but is labelled Transfer School, and the
      // OutsideAssessmentView tab gets a fuller title.
      return Fields.ChangeBy("OutsideSuperTermID",
       x => x.WithLabel(LabelConfiguration.TextOnly("Transfer School")))
       .ChangeTabTitle(typeof(OutsideAssessmentView), "Grades Earned For This Course");
    }
    public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
    {
      // The term picker is taken out of the visible new-form fields and added back at the end as a
      // hidden field, so its value stays in the form without being shown.
      return Fields.RemoveBy("OutsideSuperTermID").AddTo(FieldConfiguration.Hidden("OutsideSuperTermID"));
    }
    public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
    {
      layout.Label = LabelConfiguration.TextOnly("Add Transfer Course");
      return layout;
    }

    #endregion
    /// <summary>
    /// Primary key, hidden and disabled in forms, filled for new records from the NewValue special
    /// value.
    /// </summary>
    [PrimaryKey, NewValue(NewValue.SpecialValue.Guid00000001), IsRequired]
    [NiceName("Outside Course"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
    public virtual Guid OutsideCourseID { get; set; }
    [PicklistField(PicklistName = typeof(OutsideSuperTerm.OutsideSuperTermPickList), Mode = PicklistMode.AutoCompleteOnly), ForeignKey(typeof(OutsideSuperTerm), "SchoolName", "OutsideSuperTermTitle", "Outside Super Term"), IsRequired]
    [NiceName("Outside Super Term"), Sortable, DataField, DoNotEncode]
    public virtual Guid OutsideSuperTermID { get; set; }
    /// <summary>
    /// Display text for the linked super term; it shows in the grid and is read on edit through
    /// EditFormAdditionalDataFields.
    /// </summary>
    [DataField, Sortable, Searchable]
    [NiceName("Outside Super Term")]
    public string OutsideSuperTermTitle { get; set; }
    [IsRequired]
    [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
    public virtual string Title { get; set; }
    [NiceName("Total Credits"), Sortable, DataField, DoNotEncode]
    public virtual decimal? TotalCredits { get; set; }
    [NiceName("Course Number"), Sortable, DataField, DoNotEncode, Searchable, StringLength(20), NewValue("")]
    public virtual string CourseNumber { get; set; }
    [NiceName("Program Abbreviation"), Sortable, DataField, DoNotEncode, Searchable, StringLength(20), NewValue("")]
    public virtual string ProgramAbbreviation { get; set; }
    [IsRequired]
    [NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
    public virtual Int32 Order { get; set; }
    /// <summary>
    /// Created and Modified both default to the current date and time on new records and cannot be
    /// edited.
    /// </summary>
    [IsRequired]
    [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.CurrentDateAndTime)]
    public virtual DateTime Created { get; set; }
    [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
    public virtual Guid? CreatedBy { get; set; }
    [IsRequired]
    [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.CurrentDateAndTime)]
    public virtual DateTime Modified { get; set; }
    [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
    public virtual Guid? ModifiedBy { get; set; }
    [NiceName("Department")]
    [PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode = PicklistMode.AutoCompleteOnly)]
    [Sortable, DataField, DoNotEncode]
    public virtual Guid? DepartmentID { get; set; }

#region Format Overrides


    /// <summary>
    /// Grid state whose rows come from OutsideCourse.App.GetByOutsideSuperTermID, matched to the
    /// parent on OutsideSuperTermID, and shown in the layout built by ForOutsideSuperTermForm.
    /// </summary>
    public virtual StateConfiguration ForOutsideSuperTerm
    {
      get
      {
        var state = RunAdjustment(Grid);
        state.Command = "FOROUTSIDESUPERTERM";
        state.LayoutCommand = "FOROUTSIDESUPERTERMFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(OutsideCourse.App), "GetByOutsideSuperTermID");

        state.OperatingOnTypeMatchPropertyName = "OutsideSuperTermID";
        return state;
      }
    }

    public virtual LayoutConfiguration ForOutsideSuperTermForm
    {
      get
      {
        var form = RunAdjustment(GridForm);

        form.LayoutCommand = "FOROUTSIDESUPERTERMFORM";
        form.Items.ChangeBy(a => a is GridConfiguration, a =>
        {
          var b = a as GridConfiguration;
          // The super term title column is removed from this term-scoped grid.
          b.ColumnSetup.RemoveBy("OutsideSuperTermTitle");

          // Delete in the context menu is pointed at DeleteForOutsideSuperTerm and titled Remove,
          // matching the toolbar change and the action defined further down.
          b.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForOutsideSuperTerm"; x.Title = "Remove"; return x;
          }
          );
          b.DoubleClickPropertyName = "EditForOutsideSuperTerm";
          // The new item is inserted before the next step changes the original entry. That step
          // matches only PropertyName Edit, so it retitles the inherited Edit entry and leaves the
          // inserted EditForOutsideSuperTerm item alone.
          b.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForOutsideSuperTerm", Title = "Edit " });
          b.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
          return b;
        });
        form.TopToolbar.ChangePropertyName("New", "NewForOutsideSuperTerm");
        // The default grid sort is applied only when the form has no initial sort yet, so a sort
        // that is already set is kept.
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForOutsideSuperTerm");
        form.Label = LabelConfiguration.TextOnly("Outside Courses");
        // BottomToolbar can be null here, so the Tree item is removed only when a bottom toolbar
        // exists.
        if (form.BottomToolbar != null)
          form.BottomToolbar.RemoveBy("Tree");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForOutsideSuperTermTemplate
    {
      get
      {
        // The {{#with __view}} block takes SchoolName from the __view context to name the super
        // term in the header.
        return "<div class='tw-info-header'>Add Outside Course to Outside Super Term <b>{{#with __view}}{{SchoolName}}{{/with}}</b></div>";
      }
    }

    public virtual StateConfiguration NewForOutsideSuperTerm
    {
      get
      {
        // Copies the standard New state and points it at the term-scoped new form below.
        var state = RunAdjustment(this.New);
        state.Command = "NEWFOROUTSIDESUPERTERM";
        state.LayoutCommand = "NEWFOROUTSIDESUPERTERMFORM";
        state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-addnew");
        return state;
      }
    }

    public virtual LayoutConfiguration NewForOutsideSuperTermForm
    {
      get
      {
        var form = RunAdjustment(NewForm);
        var map = new ParameterMap("OutsideCourseTitle", "OutsideCourseTitle");
        form.LayoutCommand = "NEWFOROUTSIDESUPERTERMFORM";
        // The term picker is removed because the super term comes from the scoped view, not from
        // user input; the header template is then placed first.
        form.Items.RemoveBy("OutsideSuperTermID");
        form.Label.Text = "Add Outside Course to Outside Super Term";
        form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOutsideSuperTermTemplate"));
        // The OutsideCourseID item is replaced by a full-width fieldset holding an automatic
        // OutsideCourseID field at Anchor95 size.
        form.Items.ReplaceBy(x => x.PropertyName == "OutsideCourseID", new FieldSetConfiguration
        {
          Label = LabelConfiguration.TextOnly("Find an existing Outside Course or create a new one..."),
          Layout = FieldSetLayout.Full,
          Items = new List<LayoutFieldConfiguration>
          {
            FieldConfiguration.Auto("OutsideCourseID").WithSize(SizeConfiguration.Anchor95)
          }
        });
        // Save-and-continue becomes save-and-new, and Enter triggers it, so several courses can be
        // added in a row.
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    public virtual StateConfiguration EditForOutsideSuperTerm
    {
      get
      {
        var state = RunAdjustment(this.Edit);
        state.Command = "EDITFOROUTSIDESUPERTERM";
        state.LayoutCommand = "EDITFOROUTSIDESUPERTERMFORM";
        state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-edit");
        return state;
      }
    }

    public virtual LayoutConfiguration EditForOutsideSuperTermForm
    {
      get
      {
        // Like the scoped new form, the scoped edit form drops the term picker, and focus is
        // marked on the first field left.
        var form = RunAdjustment(EditForm);
        form.LayoutCommand = "EDITFOROUTSIDESUPERTERMFORM";
        form.Items.RemoveBy("OutsideSuperTermID");
        MarkFirstFocusField(form.Items);
        return form;
      }
    }

    public virtual ActionConfiguration DeleteForOutsideSuperTerm
    {
      get
      {
        // Copies the standard Delete action under its own command and relabels it Remove.
        var state = RunAdjustment(this.Delete);
        state.Command = "DELETEFOROUTSIDESUPERTERM";
        state.Label.Text = "Remove";
        return state;
      }
    }


    #endregion
    /// <summary>
    /// Column order follows the Add calls. The two ID columns have width 0, so they stay in the
    /// grid data while taking up no visible width.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        FastColumnList list = new FastColumnList();

        list.Add("Title", 240);
        list.Add("OutsideCourseID", 0);
        list.Add("OutsideSuperTermTitle", 120);
        list.Add("OutsideSuperTermID", 0);
        list.Add("TotalCredits", 120);
        list.Add("CourseNumber", 120);
        list.Add("ProgramAbbreviation", 120);
        list.Add("Order", 120);
        list.Add("DepartmentID", 120);
         return list;
      }
    }
    public override string GridLabelText { get { return "Outside Courses"; } }
    /// <summary>
    /// Rows start in ascending order of the Order field.
    /// </summary>
    public override SortBy GridInitialSort
    {
      get
      {
        return new SortBy { PropertyName = "Order", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
      }
    }
    /// <summary>
    /// {{Title}} is filled from the record being edited.
    /// </summary>
    public override string EditFormTitle { get { return "Edit Outside Course: {{Title}}"; } }
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        // The edit form starts from the new-form fields (or their override), without the new-form
        // adjustment, so the term picker stays editable. It then adds a tab with the assessments
        // subview and the modification tab.
        var layout = this.OverrideNewFormItems ?? NewFormFields;
        // NewFormFields builds a new list on each get, so adding the tab does not change the new
        // form; when OverrideNewFormItems is non-null, the tab is added to the list it returns.
        layout.Add(new TabConfiguration
        {
          Size = SizeConfiguration.Anchor95AndHeight(400),
          Items = new List<LayoutFieldConfiguration>
          {
            SubviewConfiguration.SimpleAsFit("Outside Assessments", typeof(OutsideAssessmentView), "FOROUTSIDECOURSE"),
            GetModifiableTab("OutsideCourseID"),
          }
        });
        return layout;
      }
    }
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // Starts from the new-form extra fields and appends the audit fields and the term title,
        // skipping any already present. With the array below, the result is OutsideCourseID,
        // Created, CreatedBy, Modified, ModifiedBy, OutsideSuperTermTitle.
        var items = NewFormAdditionalDataFields;
        var list = items.ToList();
        if (!list.Contains("Created")) list.Add("Created");
        if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
        if (!list.Contains("Modified")) list.Add("Modified");
        if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
        if (!list.Contains("OutsideSuperTermTitle")) list.Add("OutsideSuperTermTitle");
        items = list.ToArray();

        return items;

      }
    }
    public override string NewFormTitle { get { return "Add Outside Course"; } }
    /// <summary>
    /// The order here is the field order of the new form and, through EditFormFields, of the edit
    /// form too.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        return new List<LayoutFieldConfiguration>
        {
          FieldConfiguration.Auto("OutsideSuperTermID"),
          FieldConfiguration.Auto("Title"),
          FieldConfiguration.Auto("TotalCredits"),
          FieldConfiguration.Auto("CourseNumber"),
          FieldConfiguration.Auto("ProgramAbbreviation"),
          FieldConfiguration.Auto("Order"),
          FieldConfiguration.Auto("DepartmentID"),
    };
      }
    }
    /// <summary>
    /// OutsideCourseID is not in NewFormFields, so it is carried as extra data to keep the key with
    /// the form.
    /// </summary>
    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        string[] items = { "OutsideCourseID" };
        return items;
      }
    }
  }
}
