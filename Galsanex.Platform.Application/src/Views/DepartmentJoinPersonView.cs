/*
 * Builds the admin screens for records that link a department, a person and an application role
 * type, on top of a generic CRUD view base. The field properties use attributes to declare keys,
 * lookups, display formats and starting values. The Customize Views region supplies the base grid,
 * the new form and the edit form. Three context regions, for Department, ApplicationRoleType and
 * Person, each take the base Grid, GridForm, New, NewForm and Delete configurations through
 * RunAdjustment and then point commands, toolbar entries and context-menu entries at
 * context-specific members. These links are property-name strings, so each string must match a
 * property declared here, and each state's LayoutCommand must equal the LayoutCommand its form
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application.Views
{

  /// <summary>
  /// The generic arguments are, in order, the domain type, its Full and App variants, the data
  /// table type, and the key type, which is Guid.
  /// </summary>
  public class DepartmentJoinPersonView : CrudViewBaseSimple<DepartmentJoinPerson, DepartmentJoinPerson.Full, DepartmentJoinPerson.App, Galsanex.Platform.Application.Data.tw_DepartmentJoinPerson, System.Guid>
  {
    
    /// <summary>
    /// New records are created by invoking NewWithAppRole on DepartmentJoinPerson.App by name
    /// instead of the base default, so renaming that method breaks the New action.
    /// </summary>
    public override MethodConfiguration NewMethodConfiguration
    {
      get
      {
        return MethodConfiguration.MethodInvoke(typeof(DepartmentJoinPerson.App), "NewWithAppRole");
      }
    }


    #region Field View Configurations
      /// <summary>
      /// The primary key is a Guid generated on the client when a record is created. It is hidden
      /// and disabled, so users never type or change it.
      /// </summary>
      [PrimaryKey, NewValue(NewValue.SpecialValue.ClientGuid), IsRequired, NiceName("Department Join Person"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
      public virtual Guid DepartmentJoinPersonID { get; set; }
      /// <summary>
      /// The ForeignKey attribute ties this key to Department.Title and names DepartmentTitle as
      /// its display companion. The picklist only chooses among existing departments and never adds
      /// one.
      /// </summary>
      [ForeignKey(typeof(Department), nameof(Department.Title), nameof(DepartmentTitle), "Department"), IsRequired, NiceName("Department"), Sortable, DataField, DoNotEncode, PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode=PicklistMode.PickFromAllDontAdd)]
      public virtual Guid DepartmentID { get; set; }

      /// <summary>
      /// This is the readable companion of DepartmentID. Grids sort and search on this text instead
      /// of the Guid.
      /// </summary>
      [DataField, Sortable, Searchable, NiceName("Department")]
      public String DepartmentTitle {get; set;}

      /// <summary>
      /// The title property argument here is null, unlike the other keys, so the displayed text
      /// comes from PersonTitle through JITDisplayPropertyName. Lookup uses IdLookBothField with
      /// type-ahead off and AllowNew false. The finder edits through PersonView.NiceView and builds
      /// the returned title from the "{{Lastname}}, {{Firstname}}" template.
      /// </summary>
      [ForeignKey(typeof(Person), null, nameof(PersonTitle), "Person"), IsRequired, NiceName("Person"), Sortable, DataField, DoNotEncode, PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), Mode = PicklistMode.IdLookBothField, AllowNew = false, TurnOffTypeAhead = true, FinderEditType = typeof(PersonView.NiceView), JITDisplayPropertyName =  nameof(PersonTitle), FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
      public virtual Guid PersonID { get; set; }

      [DataField, Sortable, Searchable, NiceName("Person")]
      public String PersonTitle {get; set;}

      /// <summary>
      /// Role types are limited to the entries that DonorApplicationRoleTypePicklist offers, and
      /// none can be added from here.
      /// </summary>
      [ForeignKey(typeof(ApplicationRoleType), nameof(ApplicationRoleType.Title), nameof(ApplicationRoleTypeTitle), "Application Role Type"), IsRequired, NiceName("Application Role Type"), Sortable, DataField, DoNotEncode, PicklistField(PicklistName = typeof(DonorApplicationRoleTypePicklist), Mode=PicklistMode.PickFromAllDontAdd)]
       public virtual Guid ApplicationRoleTypeID { get; set; }
      [DataField, Sortable, Searchable, NiceName("Application Role Type")]
      public String ApplicationRoleTypeTitle {get; set;}

      /// <summary>
      /// New links start as non-default.
      /// </summary>
      [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false) ]
        public virtual bool Default { get; set; }
      /// <summary>
      /// New links start active. The display values are HTML spans, and DoNotEncode lets that
      /// markup render instead of showing as text.
      /// </summary>
      [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true) ]
        public virtual bool Active { get; set; }

      /// <summary>
      /// Created and Modified both start at the client's current time and are disabled, so the form
      /// shows them but users can't edit them.
      /// </summary>
      [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), NewValue(NewValue.SpecialValue.ClientNow) ]
      public virtual DateTime Created { get; set; }

      /// <summary>
      /// CreatedBy and ModifiedBy are nullable, so a record can exist with no recorded user.
      /// </summary>
      [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
      public virtual Guid? CreatedBy { get; set; }

      [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), NewValue(NewValue.SpecialValue.ClientNow) ]
      public virtual DateTime Modified { get; set; }

      [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
      public virtual Guid? ModifiedBy { get; set; }
      

    #endregion

    #region For Context
    /// <summary>
    /// Builds a grid state scoped to one Department. It starts from the base Grid and loads rows
    /// through GetByDepartmentID, matching the context record on DepartmentID. Its LayoutCommand
    /// must equal the one ForDepartmentForm sets, or the state and its layout won't pair.
    /// </summary>
    public virtual StateConfiguration ForDepartment
    {
      get
      {
        var state = RunAdjustment(this.Grid);
        state.Command = "FORDEPARTMENT";
        state.LayoutCommand = "FORDEPARTMENTFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(DepartmentJoinPerson.App), "GetByDepartmentID");
        state.OperatingOnTypeMatchPropertyName = "DepartmentID";
        // Person and Department are each added to the operating types only when missing, so
        // repeated reads never add the same type twice.
        var typeList = state.OperatingOnTypes ?? new List<Type>();
        if (!typeList.Contains(typeof(Person)))
          typeList.Add(typeof(Person));
        if (!typeList.Contains(typeof(Department)))
          typeList.Add(typeof(Department));
        return state;
      }
    }

    /// <summary>
    /// Builds the layout for the department-scoped grid from the base GridForm, then rewires its
    /// grid, toolbars, label and focus for this context.
    /// </summary>
    public virtual LayoutConfiguration ForDepartmentForm
    {
      get
      {
        var layout = RunAdjustment(this.GridForm);
        layout.LayoutCommand = "FORDEPARTMENTFORM";
        layout.Items.ChangeBy(item => item is GridConfiguration, item =>
        {
          var grid = item as GridConfiguration;
          // Every row in this grid shares one department, so its title column is dropped.
          grid.ColumnSetup.RemoveBy("DepartmentTitle");
          // The row context menu's Delete entry is pointed at DeleteForDepartment and retitled
          // "Remove".
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForDepartment";
            x.Title = "Remove";
            return x;
          });
          // Double-clicking a row opens the person editor rather than the link record.
          grid.DoubleClickPropertyName = "EditForDepartmentForm";
          // The new "Edit Person" entry has its own property name, so the ChangeBy below matches
          // only the original Edit entry and retitles just that one.
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDepartmentForm", Title = "Edit Person" });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
            x.Title = "Edit Relationship to Person";
            return x;
          });
          return grid;
        });

        layout.TopToolbar.ChangePropertyName("New", "NewForDepartment");
        // The default grid sort is applied only when the base layout has no initial sort of its
        // own.
        if (layout.InitialSort == null)
          AdjustGridSort(layout);
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForDepartmentForm"));
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForDepartment");
        layout.Label = LabelConfiguration.TextOnly("Using this Department");
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        // Focus is worked out again after the items change, so it lands on a field that still
        // exists.
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// This header is shown at the top of the department-scoped new form. The {{#with __view}}
    /// block renders the Title of the context view's record.
    /// </summary>
    [TemplateField]
    public string NewForDepartmentTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Person to Department <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// Copies the base New state under department-specific commands and shows an icon with no text.
    /// </summary>
    public virtual StateConfiguration NewForDepartment
    {
      get
      {
        var state = RunAdjustment(this.New);
        state.Command = "NEWFORDEPARTMENT";
        state.LayoutCommand = "NEWFORDEPARTMENTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// Builds the new form used from a department context. It drops DepartmentID, puts the header
    /// template first, and wraps PersonID in a labeled fieldset.
    /// </summary>
    public virtual LayoutConfiguration NewForDepartmentForm
    {
      get
      {
        var layout = RunAdjustment(this.NewForm);
        var setParameters = new ParameterMap(nameof(PersonTitle), nameof(PersonTitle));
        layout.LayoutCommand = "NEWFORDEPARTMENTFORM";
        layout.Items.RemoveBy("DepartmentID");
        layout.Label.Text = "Add Person to Department";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDepartmentTemplate"));
        // The PersonID field is replaced in place by a fieldset holding that same field at 95%
        // anchor width, which keeps its position in the form.
        layout.Items.ReplaceBy(x => x.PropertyName == "PersonID", new FieldSetConfiguration
        {
          Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
          Layout = FieldSetLayout.Anchor,
          Items = new List<LayoutFieldConfiguration> {
            FieldConfiguration.Auto("PersonID")
          .WithSize(SizeConfiguration.Anchor95)
          },
        });
        // Swaps "save and continue" for "save and new" and binds Enter to it, so several people
        // can be added one after another.
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Copies this view's Delete action, including its "Removing..." mask, under its own command
    /// name and relabels it "Remove".
    /// </summary>
    public virtual ActionConfiguration DeleteForDepartment
    {
      get
      {
        var action = RunAdjustment(this.Delete);
        action.Command = "DELETEFORDEPARTMENT";
        action.Label.Text = "Remove";
        return action;
      }
    }

    /// <summary>
    /// Opens PersonView in EDIT mode in a window. A row must be selected for this link to be
    /// enabled.
    /// </summary>
    public virtual ViewLinkConfiguration EditForDepartmentForm
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(PersonView),
          Command = "EDIT",
          Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
      }
    }

    /// <summary>
    /// IgnoreParameters "*" stops any context parameters from being passed to the launched view.
    /// </summary>
    public virtual ViewLinkConfiguration NewPersonForDepartment
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(DepartmentView),
          Command = "NEW",
          Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          IgnoreParameters = new List<string> { "*" }
        };
      }
    }
    #endregion



    #region For Context
    /// <summary>
    /// Does the same as ForDepartment for an ApplicationRoleType context. It loads rows through
    /// GetByApplicationRoleTypeID and matches on ApplicationRoleTypeID.
    /// </summary>
    public virtual StateConfiguration ForApplicationRoleType
    {
      get
      {
        var state = RunAdjustment(this.Grid);
        state.Command = "FORAPPLICATIONROLETYPE";
        state.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(DepartmentJoinPerson.App), "GetByApplicationRoleTypeID");
        state.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
        var typeList = state.OperatingOnTypes ?? new List<Type>();
        if (!typeList.Contains(typeof(Person)))
          typeList.Add(typeof(Person));
        if (!typeList.Contains(typeof(Department)))
          typeList.Add(typeof(Department));
        return state;
      }
    }

    /// <summary>
    /// Builds the layout for the role-type-scoped grid. The steps match ForDepartmentForm, with
    /// role-type property names in the renamed entries.
    /// </summary>
    public virtual LayoutConfiguration ForApplicationRoleTypeForm
    {
      get
      {
        var layout = RunAdjustment(this.GridForm);
        layout.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
        layout.Items.ChangeBy(item => item is GridConfiguration, item =>
        {
          var grid = item as GridConfiguration;
          // Every row shares one role type here, so the role type title column is removed.
          grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForApplicationRoleType";
            x.Title = "Remove";
            return x;
          });
          // Double-click and the inserted context-menu entry both target
          // EditForApplicationRoleTypeForm, which must stay a declared property.
          grid.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForApplicationRoleTypeForm", Title = "Edit Person" });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
            x.Title = "Edit Relationship to Person";
            return x;
          });
          return grid;
        });

        layout.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
        if (layout.InitialSort == null)
          AdjustGridSort(layout);
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
        layout.Label = LabelConfiguration.TextOnly("Department Join People");
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    [TemplateField]
    public string NewForApplicationRoleTypeTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Person to Department <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// Copies the base New state under role-type command names, with an icon-only label.
    /// </summary>
    public virtual StateConfiguration NewForApplicationRoleType
    {
      get
      {
        var state = RunAdjustment(this.New);
        state.Command = "NEWFORAPPLICATIONROLETYPE";
        state.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// Builds the new form for a role type context. It removes ApplicationRoleTypeID from the
    /// fields and puts the role-type header template first.
    /// </summary>
    public virtual LayoutConfiguration NewForApplicationRoleTypeForm
    {
      get
      {
        var layout = RunAdjustment(this.NewForm);
        var setParameters = new ParameterMap("DepartmentJoinPersonTitle", "DepartmentJoinPersonTitle");
        layout.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
        layout.Items.RemoveBy("ApplicationRoleTypeID");
        layout.Label.Text = "Add Person to Department";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
        layout.Items.ReplaceBy(x => x.PropertyName == "DepartmentJoinPersonID", new FieldSetConfiguration
        {
          Label = LabelConfiguration.TextOnly("Find an existing Department Join Person or create a new one..."),
          Layout = FieldSetLayout.Anchor,
          Items = new List<LayoutFieldConfiguration> {
            FieldConfiguration.Auto("DepartmentJoinPersonID")
          .WithSize(SizeConfiguration.Anchor95)
          },
        });
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Copies this view's Delete action under the role-type command, relabeled "Remove".
    /// </summary>
    public virtual ActionConfiguration DeleteForApplicationRoleType
    {
      get
      {
        var action = RunAdjustment(this.Delete);
        action.Command = "DELETEFORAPPLICATIONROLETYPE";
        action.Label.Text = "Remove";
        return action;
      }
    }

    /// <summary>
    /// Opens DepartmentView in EDIT mode in a window, and needs a selected row.
    /// </summary>
    public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(DepartmentView),
          Command = "EDIT",
          Label = LabelConfiguration.TextAndIcon("Edit Department", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
      }
    }

    /// <summary>
    /// Opens ApplicationRoleTypeView in NEW mode, ignoring every context parameter.
    /// </summary>
    public virtual ViewLinkConfiguration NewDepartmentForApplicationRoleType
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(ApplicationRoleTypeView),
          Command = "NEW",
          Label = LabelConfiguration.TextAndIcon("Create New Department", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          IgnoreParameters = new List<string> { "*" }
        };
      }
    }
    #endregion



    #region For Context
    /// <summary>
    /// Does the same as ForDepartment for a Person context. It loads rows through GetByPersonID and
    /// matches on PersonID.
    /// </summary>
    public virtual StateConfiguration ForPerson
    {
      get
      {
        var state = RunAdjustment(this.Grid);
        state.Command = "FORPERSON";
        state.LayoutCommand = "FORPERSONFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(DepartmentJoinPerson.App), "GetByPersonID");
        state.OperatingOnTypeMatchPropertyName = "PersonID";
        var typeList = state.OperatingOnTypes ?? new List<Type>();
        if (!typeList.Contains(typeof(Person)))
          typeList.Add(typeof(Person));
        if (!typeList.Contains(typeof(Department)))
          typeList.Add(typeof(Department));
        return state;
      }
    }

    /// <summary>
    /// Builds the layout for the grid scoped to one person. The steps match the other two contexts,
    /// with person-specific names and the label "Belongs to Departments".
    /// </summary>
    public virtual LayoutConfiguration ForPersonForm
    {
      get
      {
        var layout = RunAdjustment(this.GridForm);
        layout.LayoutCommand = "FORPERSONFORM";
        layout.Items.ChangeBy(item => item is GridConfiguration, item =>
        {
          var grid = item as GridConfiguration;
          // Every row shares one person, so the person title column is dropped.
          grid.ColumnSetup.RemoveBy("PersonTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
          {
            x.PropertyName = "DeleteForPerson";
            x.Title = "Remove";
            return x;
          });
          grid.DoubleClickPropertyName = "EditForPersonForm";
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPersonForm", Title = "Edit Person" });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
            x.Title = "Edit Relationship to Person";
            return x;
          });
          return grid;
        });

        layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
        if (layout.InitialSort == null)
          AdjustGridSort(layout);
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
        layout.Label = LabelConfiguration.TextOnly("Belongs to Departments");
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    [TemplateField]
    public string NewForPersonTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Person <b>{{#with __view}}{{null}}{{/with}}</b> to Department</div>";
      }
    }

    /// <summary>
    /// Copies the base New state under person-specific commands, with an icon-only label.
    /// </summary>
    public virtual StateConfiguration NewForPerson
    {
      get
      {
        var state = RunAdjustment(this.New);
        state.Command = "NEWFORPERSON";
        state.LayoutCommand = "NEWFORPERSONFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// Builds the new form used from a person context. It drops PersonID and makes DepartmentID the
    /// field inside the search fieldset.
    /// </summary>
    public virtual LayoutConfiguration NewForPersonForm
    {
      get
      {
        var layout = RunAdjustment(this.NewForm);
        var setParameters = new ParameterMap(nameof(Department.Title), nameof(DepartmentTitle));
        layout.LayoutCommand = "NEWFORPERSONFORM";
        // PersonID is removed before DepartmentID is replaced, so the fieldset only wraps the
        // department lookup.
        layout.Items.RemoveBy("PersonID");
        layout.Label.Text = "Add Department to Person";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
        layout.Items.ReplaceBy(x => x.PropertyName == "DepartmentID", new FieldSetConfiguration
        {
          Label = LabelConfiguration.TextOnly("Find an existing Department or create a new one..."),
          Layout = FieldSetLayout.Anchor,
          Items = new List<LayoutFieldConfiguration> {
            FieldConfiguration.Auto("DepartmentID")
          .WithSize(SizeConfiguration.Anchor95)
          },
        });
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Copies this view's Delete action under the person command, relabeled "Remove".
    /// </summary>
    public virtual ActionConfiguration DeleteForPerson
    {
      get
      {
        var action = RunAdjustment(this.Delete);
        action.Command = "DELETEFORPERSON";
        action.Label.Text = "Remove";
        return action;
      }
    }

    /// <summary>
    /// Opens DepartmentView in EDIT mode in a window, and needs a selected row.
    /// </summary>
    public virtual ViewLinkConfiguration EditForPersonForm
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(DepartmentView),
          Command = "EDIT",
          Label = LabelConfiguration.TextAndIcon("Edit Department", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
      }
    }

    /// <summary>
    /// Opens PersonView in NEW mode and passes on no context parameters.
    /// </summary>
    public virtual ViewLinkConfiguration NewDepartmentForPerson
    {
      get
      {
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(PersonView),
          Command = "NEW",
          Label = LabelConfiguration.TextAndIcon("Create New Department", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          IgnoreParameters = new List<string> { "*" }
        };
      }
    }
    #endregion



    #region Customize Views

    /// <summary>
    /// Lists the grid columns with their widths. Keys get width 0, titles 120, and Default and
    /// Active 63 and 54.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        var list = new FastColumnList();
        list.Add(nameof(DepartmentJoinPersonID), 0);
        list.Add(nameof(DepartmentTitle), 120);
        list.Add(nameof(DepartmentID), 0);
        list.Add(nameof(PersonTitle), 120);
        list.Add(nameof(PersonID), 0);
        list.Add(nameof(ApplicationRoleTypeTitle), 120);
        list.Add(nameof(ApplicationRoleTypeID), 0);
        list.Add(nameof(Default), 63);
        list.Add(nameof(Active), 54);
        return list;
      }
    }

    public override string GridLabelText
    {
      get
      {
        return "Department Join People";
      }
    }

    /// <summary>
    /// The grid starts sorted by department title in ascending order.
    /// </summary>
    public override SortBy GridInitialSort
    {
      get
      {
        return new SortBy()
        {
          PropertyName = "DepartmentTitle",
          Direction = SortDirection.Ascending
        };
      }
    }

    /// <summary>
    /// Extends the base top toolbar with an Active status picklist filter. The filter is placed
    /// after the separator matched by InsertAfter.
    /// </summary>
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      var toolbar =  base.GridTopToolbar();
      // The last argument is the string "True", produced by true.ToString().
      toolbar.InsertAfter(t => t.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, false, false, true, true.ToString()));
      return toolbar;
    }


    public override string EditFormTitle
    {
      get
      {
        return "Edit  Person to Department ";
      }
    }

    /// <summary>
    /// This header shows the person and department titles at the top of the edit form. It relies on
    /// PersonTitle and DepartmentTitle, which EditFormAdditionalDataFields requests.
    /// </summary>
    [TemplateField]
    public string HeaderForEdit
    {
      get
      {
        return "<div style='padding: 10px;'>Person :&nbsp;&nbsp;<b>{{PersonTitle}}</b><br/><br/>Department:&nbsp;&nbsp;<b>{{DepartmentTitle}}</b></div>";
      }
    }

    /// <summary>
    /// Builds the edit form from OverrideNewFormItems when that is set, and otherwise from the
    /// adjusted NewFormFields. Both inserts go at index 0, so the header ends up first and the row
    /// of two edit buttons second. The two buttons are for opening the linked person and
    /// department.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        var edit = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
        edit.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration> { FieldConfiguration.Button("EditForPersonForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()), FieldConfiguration.Button("EditForDepartmentForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) }));
        edit.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
        // The person and department keys are removed, so an existing link can't be moved to
        // another pair. Only the role type, Default and Active stay editable.
        edit.RemoveBy("PersonID");
        edit.RemoveBy("DepartmentID");
        // A modifiable fieldset keyed on DepartmentJoinPersonID is appended at the end of the
        // form.
        edit.Add(GetModifiableFieldset("DepartmentJoinPersonID"));
        return edit;
      }
    }

    /// <summary>
    /// Starts from the new form's extra data fields and appends the four audit fields and three
    /// title fields, each only if missing. With the shown NewFormAdditionalDataFields of
    /// ["DepartmentJoinPersonID"], the result has 8 entries.
    /// </summary>
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        var rval = this.NewFormAdditionalDataFields;
        var changed = rval.ToList();
        if (!changed.Contains("Created")) changed.Add("Created");
        if (!changed.Contains("CreatedBy")) changed.Add("CreatedBy");
        if (!changed.Contains("Modified")) changed.Add("Modified");
        if (!changed.Contains("ModifiedBy")) changed.Add("ModifiedBy");

        if (!changed.Contains("DepartmentTitle")) changed.Add("DepartmentTitle");
        if (!changed.Contains("PersonTitle")) changed.Add("PersonTitle");
        if (!changed.Contains("ApplicationRoleTypeTitle")) changed.Add("ApplicationRoleTypeTitle");

        rval = changed.ToArray();
        return rval;
      }
    }

    public override string NewFormTitle
    {
      get
      {
        return "Add  Person to Department ";
      }
    }

    /// <summary>
    /// The new form shows department, person, role type, Default and Active in that order.
    /// EditFormFields and all three context forms edit or replace entries in this list by property
    /// name.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        return new List<LayoutFieldConfiguration>(){ { FieldConfiguration.Auto("DepartmentID") }, { FieldConfiguration.Auto("PersonID") }, { FieldConfiguration.Auto("ApplicationRoleTypeID") }, { FieldConfiguration.Auto("Default") }, { FieldConfiguration.Auto("Active") } };
      }
    }

    /// <summary>
    /// The key is fetched with the form data even though no field shows it.
    /// </summary>
    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        return new string[] { "DepartmentJoinPersonID" };
      }
    }

    /// <summary>
    /// The delete label is "Remove" with a remove icon.
    /// </summary>
    public override LabelConfiguration DeleteLabel
    {
      get
      {
        return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
      }
    }

    /// <summary>
    /// Adds a "Removing..." mask to the base Delete. The three context delete actions read
    /// this.Delete, so they inherit the mask too.
    /// </summary>
    public override ActionConfiguration Delete
    {
      get
      {
        var delete = base.Delete;
        delete.Mask = "Removing...";
        return delete;
      }
    }
    #endregion
  }
}
