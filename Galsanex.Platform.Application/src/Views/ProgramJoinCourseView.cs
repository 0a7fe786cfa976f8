/*
 * Defines the admin view for records that link one Program to one Course. It builds on a generic
 * CRUD view base. Property attributes declare each field's label, binding, sorting and search
 * behaviour, and the overridden members reshape the base grid, new, edit and delete
 * configurations. Two mirrored groups of states and layouts follow: one lists the courses of a
 * program and the other lists the programs of a course. Each starts from a base configuration
 * passed through RunAdjustment, then renames commands, toolbar entries and context-menu entries so
 * that they refer to each other by string name. Those names must match the property names in this
 * class.
 */
using System;
using System.Data.Linq.Mapping;
using Galsanex.Platform.Application.Data;
using System.Data.SqlClient;
using System.Linq;
using Galsanex.Common.Admin;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
  /// <summary>
  /// The type arguments bind the view to the ProgramJoinCourse model, its Full and App types and
  /// tw_ProgramJoinCourse. The Guid argument matches the type of the ProgramJoinCourseID key
  /// property.
  /// </summary>
  public class ProgramJoinCourseView : CrudViewBaseSimple<ProgramJoinCourse, ProgramJoinCourse.Full, ProgramJoinCourse.App, tw_ProgramJoinCourse, Guid>  
  {
    [DataField]
    [NiceName("Class")]
    [Sortable]
    [Searchable]
    public string ClassTitle { get; set; }
    /// <summary>
    /// This field gets a data slot and a grid column only when ChangeForProgramForm is applied to a
    /// layout.
    /// </summary>
    [DataField]
    [NiceName("Term")]
    [Sortable]
    [Searchable]
    public string TermTitle { get; set; }
    /// <summary>
    /// ChangeForProgramForm uses this field, descending, as the initial sort, so the newest terms
    /// come first. The date is shown without a time part.
    /// </summary>
    [DataField]
    [Sortable]
    [NiceName("Term Begins")]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.None)]
    public DateTime? TermBeginDate { get; set; }

    /// <summary>
    /// Mutates the layout in place and returns the same object. Only the toolbar item matched by
    /// Edit is relabelled, to Edit Bridge with a wrench icon.
    /// </summary>
    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
      layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
      return layout;
    }
    /// <summary>
    /// Drops the attendance tab from the edit form's field list and returns the result of
    /// RemoveTab.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
    {
      return Fields.RemoveTab(typeof(AttendanceView));
    }

    /// <summary>
    /// Extends a grid layout with term data. DataFields and the initial sort change only when a
    /// first grid exists, because the term columns need that grid. The term picklist in the toolbar
    /// is added in both cases.
    /// </summary>
    public LayoutConfiguration ChangeForProgramForm(LayoutConfiguration layout)
    {
      var g = layout.Items.GetFirstGrid();
      if (g != null) {
        layout.InitialSort = new SortBy() { PropertyName = "TermBeginDate", Direction = SortDirection.Descending };
        layout.DataFields.Add("TermTitle");
        layout.DataFields.Add("TermBeginDate");
        // Widens the course column to 400 and appends term columns of 200 and 100. The widths
        // therefore depend on a CourseTitle column already being present.
        g.ColumnSetup.ChangeWidth("CourseTitle", 400);
        g.ColumnSetup.Add(GridColumnConfiguration.Simple("TermTitle", 200));
        g.ColumnSetup.Add(GridColumnConfiguration.Simple("TermBeginDate", 100));
      }
      // Places a By Term picklist bound to TermID, 160 wide, immediately after the first toolbar
      // separator.
      layout.TopToolbar.InsertAfter(x => x.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(TermWithWorkingAndCurrentAtTopPickList), "TermID", PrimitiveType.GUID, "By Term", 160, true));
      return layout;
    }

    public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration layout)
    {
      var g = layout.Items.GetFirstGrid();
      if (g != null) {
        g.ColumnSetup.ChangeWidth("ProgramTitle", 400);
      }
      return layout;
    }
    /// <summary>
    /// The key gets a new value on creation and is hidden and disabled, so users never type or
    /// change it. GridColumns and NewFormAdditionalDataFields still carry it so that it travels
    /// with every row and form.
    /// </summary>
    [PrimaryKey()]
    [NewValue(NewValue.SpecialValue.NEW)]
    [IsRequired()]
    [NiceName("Program Join Course")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Hidden()]
    [Disabled()]
    public virtual Guid  ProgramJoinCourseID { get; set; }
    /// <summary>
    /// The ForeignKey attribute ties ProgramID to Program and names Title as the source for
    /// ProgramTitle. The picker only autocompletes and does not offer a full list.
    /// </summary>
    [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode=PicklistMode.AutocompleteOnly)]
    [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
    [IsRequired()] 
    [NiceName("Program")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    public virtual Guid  ProgramID { get; set; }
    /// <summary>
    /// Display-only text that goes with ProgramID. Templates, the default grid and the initial sort
    /// read this field.
    /// </summary>
    [DataField()]
    [Sortable()]
    [Searchable()]
    [NiceName("Program")]
    public string  ProgramTitle { get; set; }
    [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode=PicklistMode.AutocompleteOnly)]
    [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
    [IsRequired()] 
    [NiceName("Course")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    public virtual Guid  CourseID { get; set; }
    [DataField()]
    [Sortable()]
    [Searchable()]
    [NiceName("Course")]
    public string  CourseTitle { get; set; }
    /// <summary>
    /// Filled with the current time on creation and disabled on forms. EditFormAdditionalDataFields
    /// adds it so the edit form still receives it.
    /// </summary>
    [IsRequired()]
    [NiceName("Created")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Disabled()]
    [NewValue(NewValue.SpecialValue.NOW)]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.None)]
    public virtual DateTime  Created { get; set; }
    /// <summary>
    /// Nullable, unlike Created, so a row can exist without a recorded creator.
    /// </summary>
    [NiceName("Created By")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Disabled()]
    public virtual Guid?  CreatedBy { get; set; }
    [IsRequired()]
    [NiceName("Modified")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Disabled()]
    [NewValue(NewValue.SpecialValue.NOW)]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.None)]
    public virtual DateTime  Modified { get; set; }
    [NiceName("Modified By")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Disabled()]
    public virtual Guid?  ModifiedBy { get; set; }
    
    #region Views

    /// <summary>
    /// The grid state for the courses of one program. Its LayoutCommand must equal the
    /// LayoutCommand set in ForProgramForm. Rows are loaded through App.GetByProgramID, matched on
    /// ProgramID against the object being operated on.
    /// </summary>
    public virtual StateConfiguration ForProgram
    {
      get {
        var x = RunAdjustment(base.Grid);
        x.Command = "FORPROGRAM"; x.LayoutCommand= "FORPROGRAMFORM"; x.Method = MethodConfiguration.MethodInvoke(typeof(ProgramJoinCourse.App), nameof(ProgramJoinCourse.App.GetByProgramID)); x.OperatingOnTypeMatchPropertyName = nameof(ProgramID);
        // Course and Program are added only when not already present, so reading the property
        // again does not duplicate entries.
        var types = x.OperatingOnTypes ?? new List<Type>();
        if (!types.Contains(typeof(Course)))  types.Add(typeof(Course));
        if (!types.Contains(typeof(Program)))  types.Add(typeof(Program));
        return x;
      }
    }
    /// <summary>
    /// Reshapes the base grid form for use inside a program. The program column is removed because
    /// every row shares the same program. Delete, New and double-click are redirected to the
    /// ForProgram variants, and the toolbar and menu names below must match properties of this
    /// class.
    /// </summary>
    public virtual LayoutConfiguration ForProgramForm
    {
      get {
        var x = RunAdjustment(base.GridForm);
        x.LayoutCommand = "FORPROGRAMFORM";
        x.Items.ChangeBy(a => a is GridConfiguration, a=> {
          var g = (a as GridConfiguration);
          g.ColumnSetup.RemoveBy("ProgramTitle");
          // The context-menu Delete entry is renamed to DeleteForProgram, titled Remove, so it
          // runs the DELETEFORPROGRAM action.
          g.ContextMenu.ChangeBy(c=>c.PropertyName == "Delete", c=> { c.PropertyName = "DeleteForProgram"; c.Title="Remove"; return c; });
          g.DoubleClickPropertyName = "EditForProgramForm";
          g.ContextMenu.InsertAfter(m => m.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = "EditForProgramForm", Title = "Edit Course" });
          g.ContextMenu.ChangeBy(m=>m.PropertyName == "Edit", m=> { m.Title = "Edit Relationship to Course"; return m; });
          return g;
        });
        x.TopToolbar.ChangePropertyName("New", "NewForProgram");
        // AdjustGridSort runs only when no initial sort came from the base form, so an existing
        // sort is kept.
        if (x.InitialSort == null)  AdjustGridSort(x);
        x.TopToolbar.InsertBefore(z => z.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action("EditForProgramForm"));
        x.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
        x.Label = LabelConfiguration.TextOnly("Using this Program");
        // The bottom toolbar can be null, so the Tree item is removed only when a toolbar exists.
        if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
        // Focus is computed last, after all item changes, so it points at a field that still
        // exists.
        x.FocusPropertyName = FirstFocusableField(x.Items);
        return x;
      }
    }
    /// <summary>
    /// Handlebars-style header that renders Title from the __view context inside bold text.
    /// </summary>
    [TemplateField]
    public string NewForProgramTemplate { get { return "<div class='tw-info-header'>Add Course to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
    /// <summary>
    /// The New state for the program context. Its LayoutCommand must match NewForProgramForm, and
    /// the label shows an icon with no text.
    /// </summary>
    public virtual StateConfiguration NewForProgram
    {
      get {
        var x = RunAdjustment(base.New);
        x.Command = "NEWFORPROGRAM"; x.LayoutCommand = "NEWFORPROGRAMFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return x;
      }
    }
    /// <summary>
    /// The new form for the program context. The ProgramID picker is removed, so the user chooses
    /// only a course.
    /// </summary>
    public virtual LayoutConfiguration NewForProgramForm
    {
      get {
        var x = RunAdjustment(base.NewForm);
        var map = new ParameterMap(nameof(Course.Title), nameof(CourseTitle));
        x.LayoutCommand="NEWFORPROGRAMFORM";
        x.Items.RemoveBy(nameof(ProgramID));
        x.Label.Text = "Add Course to Program";
        // The header template is inserted at index 0, so it appears above every other item.
        x.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForProgramTemplate)));
        // Wraps the CourseID picker in a two-column fieldset titled with a hint and sizes it to 95
        // percent.
        x.Items.ReplaceBy(z=>z.PropertyName == nameof(CourseID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."), Layout = FieldSetLayout.Form2Col, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(CourseID)).WithSize(SizeConfiguration.Anchor95) } });
        // Renames the save-and-continue toolbar item to SaveNewAndNew and binds Enter to it, so
        // repeated adds stay on a fresh form.
        x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        x.TopToolbar.SetEnter("SaveNewAndNew");
        x.FocusPropertyName = FirstFocusableField(x.Items);
        return x;
      }
    }
    public virtual ActionConfiguration DeleteForProgram
    {
      get {
        // base.Delete calls the base class getter directly rather than this class's Delete
        // override, so the Removing... mask set there does not reach this action.
        var x = RunAdjustment(base.Delete);
        x.Command = "DELETEFORPROGRAM"; x.Label.Text = "Remove";
        return x;
      }
    }
    /// <summary>
    /// The double-click and toolbar target of ForProgramForm. It opens CourseView in EDIT mode in a
    /// separate window and needs a selected row.
    /// </summary>
    public virtual ViewLinkConfiguration EditForProgramForm
    {
      get {
        var vl = new ViewLinkConfiguration();
        vl.ViewName = typeof(CourseView);
        vl.Command = "EDIT";
        vl.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");
        vl.Launch = LaunchConfiguration.Window;
        vl.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return vl;
      }
    }
    /// <summary>
    /// Opens CourseView in NEW mode in a window. The "*" entry in IgnoreParameters marks all
    /// parameters as ignored.
    /// </summary>
    public virtual ViewLinkConfiguration NewCourseForProgram
    {
      get
      {
        var vl = new ViewLinkConfiguration();
        vl.ViewName = typeof(CourseView);
        vl.Command = "NEW";
        vl.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
        vl.Launch = LaunchConfiguration.Window;
        vl.IgnoreParameters = new List<string>() { "*" };
        return vl;
      }
    }
    /// <summary>
    /// The course-side twin of ForProgram. It loads rows through App.GetByCourseID matched on
    /// CourseID and links to FORCOURSEFORM.
    /// </summary>
    public virtual StateConfiguration ForCourse
    {
      get {
        var x = RunAdjustment(base.Grid);
        x.Command = "FORCOURSE"; x.LayoutCommand= "FORCOURSEFORM"; x.Method = MethodConfiguration.MethodInvoke(typeof(ProgramJoinCourse.App), nameof(ProgramJoinCourse.App.GetByCourseID)); x.OperatingOnTypeMatchPropertyName = nameof(CourseID);
        var types = x.OperatingOnTypes ?? new List<Type>();
        if (!types.Contains(typeof(Course)))  types.Add(typeof(Course));
        if (!types.Contains(typeof(Program)))  types.Add(typeof(Program));
        return x;
      }
    }
    /// <summary>
    /// Mirrors ForProgramForm for the course side. It removes the course column, redirects to the
    /// ForCourse actions and labels the grid Belongs to Programs.
    /// </summary>
    public virtual LayoutConfiguration ForCourseForm
    {
      get {
        var x = RunAdjustment(base.GridForm);
        x.LayoutCommand = "FORCOURSEFORM";
        x.Items.ChangeBy(a => a is GridConfiguration, a=> {
          var g = (a as GridConfiguration);
          g.ColumnSetup.RemoveBy("CourseTitle");
          g.ContextMenu.ChangeBy(c=>c.PropertyName == "Delete", c=> { c.PropertyName = "DeleteForCourse"; c.Title="Remove"; return c; });
          g.DoubleClickPropertyName = "EditForCourseForm";
          g.ContextMenu.InsertAfter(m => m.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = "EditForCourseForm", Title = "Edit Course" });
          g.ContextMenu.ChangeBy(m=>m.PropertyName == "Edit", m=> { m.Title = "Edit Relationship to Course"; return m; });
          return g;
        });
        x.TopToolbar.ChangePropertyName("New", "NewForCourse");
        if (x.InitialSort == null)  AdjustGridSort(x);
        x.TopToolbar.InsertBefore(z => z.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action("EditForCourseForm"));
        x.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
        x.Label = LabelConfiguration.TextOnly("Belongs to Programs");
        if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
        x.FocusPropertyName = FirstFocusableField(x.Items);
        return x;
      }
    }
    [TemplateField]
    public string NewForCourseTemplate { get { return "<div class='tw-info-header'>Add Course <b>{{#with __view}}{{Title}}{{/with}}</b> to Program</div>"; } }
    /// <summary>
    /// Its LayoutCommand must match the LayoutCommand set in NewForCourseForm.
    /// </summary>
    public virtual StateConfiguration NewForCourse
    {
      get {
        var x = RunAdjustment(base.New);
        x.Command = "NEWFORCOURSE"; x.LayoutCommand = "NEWFORCOURSEFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return x;
      }
    }
    /// <summary>
    /// Mirrors NewForProgramForm. CourseID is removed, and the ProgramID picker is wrapped in the
    /// hint fieldset.
    /// </summary>
    public virtual LayoutConfiguration NewForCourseForm
    {
      get {
        var x = RunAdjustment(base.NewForm);
        var map = new ParameterMap(nameof(Program.Title), nameof(ProgramTitle));
        x.LayoutCommand="NEWFORCOURSEFORM";
        x.Items.RemoveBy(nameof(CourseID));
        x.Label.Text = "Add Program to Course";
        x.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCourseTemplate)));
        x.Items.ReplaceBy(z=>z.PropertyName == nameof(ProgramID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."), Layout = FieldSetLayout.Form2Col, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(ProgramID)).WithSize(SizeConfiguration.Anchor95) } });
        x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        x.TopToolbar.SetEnter("SaveNewAndNew");
        x.FocusPropertyName = FirstFocusableField(x.Items);
        return x;
      }
    }
    public virtual ActionConfiguration DeleteForCourse
    {
      get {
        var x = RunAdjustment(base.Delete);
        x.Command = "DELETEFORCOURSE"; x.Label.Text = "Remove";
        return x;
      }
    }
    /// <summary>
    /// Opens ProgramView in EDIT mode in a window for the selected row.
    /// </summary>
    public virtual ViewLinkConfiguration EditForCourseForm
    {
      get {
        var vl = new ViewLinkConfiguration();
        vl.ViewName = typeof(ProgramView);
        vl.Command = "EDIT";
        vl.Label = LabelConfiguration.TextAndIcon("Edit Program", "tw-icon-edit");
        vl.Launch = LaunchConfiguration.Window;
        vl.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return vl;
      }
    }
    /// <summary>
    /// Opens ProgramView in NEW mode in a window with all parameters ignored.
    /// </summary>
    public virtual ViewLinkConfiguration NewProgramForCourse
    {
      get
      {
        var vl = new ViewLinkConfiguration();
        vl.ViewName = typeof(ProgramView);
        vl.Command = "NEW";
        vl.Label = LabelConfiguration.TextAndIcon("Create New Program", "tw-icon-edit");
        vl.Launch = LaunchConfiguration.Window;
        vl.IgnoreParameters = new List<string>() { "*" };
        return vl;
      }
    }

    #endregion
  
    #region UI Overrides
    public override string                      GridLabelText                     { get { return "Program Join Courses" ; } }
    /// <summary>
    /// Both IDs and the key get width 0 and the two titles get 120, so the row data keeps the IDs
    /// next to readable names.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns
    {
      get {
        var cols = new FastColumnList();
        cols.Add("ProgramJoinCourseID", 0);
        cols.Add("ProgramTitle", 120);
        cols.Add("ProgramID", 0);
        cols.Add("CourseTitle", 120);
        cols.Add("CourseID", 0);
        return cols;
      }
    }
    /// <summary>
    /// The default grid lists rows alphabetically by program title.
    /// </summary>
    public override SortBy GridInitialSort { get { return new SortBy { PropertyName ="ProgramTitle", Direction = SortDirection.Ascending }; } }
    public override string                      EditFormTitle                     { get { return "Edit  Course to Program " ; } }
    /// <summary>
    /// Reads CourseTitle and ProgramTitle from the record. EditFormAdditionalDataFields guarantees
    /// that both are loaded.
    /// </summary>
    [TemplateField]
    public string                       HeaderForEdit                            { get { return "<div style='padding: 10px;'>Course :&nbsp;&nbsp;<b>{{CourseTitle}}</b><br/><br/>Program:&nbsp;&nbsp;<b>{{ProgramTitle}}</b></div>"; } }
    /// <summary>
    /// Starts from the new-form items, or from OverrideNewFormItems when that is set. Both inserts
    /// use index 0, so the header ends up first and the button row second. The two ID pickers are
    /// removed, so existing links are edited through the buttons and are not re-pointed here.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields 
    {
      get 
      { 
        var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); // cannot use EditFormFields or it would infinitely recurse
        // The two buttons open the course and program editors and auto-select the first record.
        // The row is 95 percent wide and 70 high.
        fields.InsertAt(0, (ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration> {FieldConfiguration.Button("EditForCourseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()), FieldConfiguration.Button("EditForProgramForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())})));
        fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
        fields.RemoveBy(nameof(CourseID));
        fields.RemoveBy(nameof(ProgramID));
        // Appends the fieldset built from ProgramJoinCourseID by GetModifiableFieldset.
        fields.Add(GetModifiableFieldset(nameof(ProgramJoinCourseID)));
        return fields;
      }
    }
    /// <summary>
    /// Extends the new-form list without duplicates. From the single entry ProgramJoinCourseID the
    /// result is ProgramJoinCourseID, Created, CreatedBy, Modified, ModifiedBy, ProgramTitle,
    /// CourseTitle, in that order.
    /// </summary>
    public override string[]                    EditFormAdditionalDataFields      { get 
      { 
        var fields = NewFormAdditionalDataFields;
        var list = fields.ToList();
        if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
        if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
        if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
        if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
        if (!list.Contains(nameof(ProgramTitle))) list.Add(nameof(ProgramTitle));
        if (!list.Contains(nameof(CourseTitle))) list.Add(nameof(CourseTitle));
        fields = list.ToArray();
        return fields;
      } 
    }   
    public override string                      NewFormTitle                      { get { return "Add  Course to Program " ; } }
    /// <summary>
    /// A fresh list on each read, so callers such as EditFormFields can mutate it without affecting
    /// later reads.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields                     { get { return new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(ProgramID)), FieldConfiguration.Auto(nameof(CourseID)), }; } }
    public override string[]                    NewFormAdditionalDataFields      
    { get {
        return  new string[] { nameof(ProgramJoinCourseID) };
      }
    }
    public override LabelConfiguration          DeleteLabel                       { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }
    /// <summary>
    /// Adds a Removing... mask to the base delete action and keeps all its other settings.
    /// </summary>
    public override ActionConfiguration         Delete                            { get { var a = base.Delete; a.Mask = "Removing..."; return a; } }
    #endregion

  }
}
