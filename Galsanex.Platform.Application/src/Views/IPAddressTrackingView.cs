/*
 * Configures the admin views for IP address tracking records, each tied to a parent object through
 * ParentID and ParentSystemClassID. The main view adjusts its grid and edit layouts and exposes
 * computed row fields (EditorViewType, MapParentIDToOnEdit, EditParentCommand), which
 * EditParentDynamic reads by property name to open the parent's own editor. The "ForParent" states
 * and layouts start from the base Grid, GridForm, New, NewForm, Edit, EditForm and Delete
 * configurations, rename their commands and strip the parent fields. ParentFinder,
 * SaveParentFinderNew and the nested ParentFinderView attach a record to a parent picked in a
 * separate window. NiceView is a join-style view whose creation and saving go through
 * IPAddressTracking.App delegates.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{

  /// <summary>
  /// This contains a number of views that help developers deal with dynamically linked
  /// IPAddressTracking objects.  These advanced features make use of MVC's URI parameter
  /// passing functions to reference objects by passing their primary keys along with
  /// an identifying integer - this SystemClassID.
  /// Because they are advanced, we recommend using these only when needed.
  /// </summary>

  public class IPAddressTrackingView : CrudViewBaseSimple<IPAddressTracking, IPAddressTracking.Full, IPAddressTracking.App, tw_IPAddressTracking, Guid>
  {

    /// <summary>
    /// adjust the grid form by relabelling the edit button and ordering Created first.
    /// </summary>
    /// <param name="layout"></param>
    /// <returns></returns>
    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
      // The "Edit" button keeps its action but is relabelled "View", because AdjustEditForm turns
      // the edit form into template-rendered fields with only a Close action.
      layout.TopToolbar.ChangeBy("Edit", toolButton => toolButton.WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-viewlatest")));
      // Created is not among GridColumns, so it has to be added to DataFields here before the
      // column inserted below has any data to show.
      layout.DataFields.Add(nameof(Created));
      var grid = layout.Items.GetFirstGrid();
      // InsertAt(0) makes Created the leftmost column, 100 wide, ahead of everything in
      // GridColumns.
      grid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple(nameof(Created), 100));
      return layout;
    }

    /// <summary>
    /// Both lists are replaced outright, so nothing the base layout provided survives: no save
    /// button, and only IPAddress, Description and Created are shown, each through a value
    /// template.
    /// </summary>
    public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
    {
      layout.TopToolbar = new List<ToolbarItemConfiguration>() {
        ToolbarItemConfiguration.Action("Close")
      };
      
      layout.Items = new List<LayoutFieldConfiguration>() {
        FieldConfiguration.Auto(nameof(IPAddress)).WithTemplate("{{IPAddress}}"),
        FieldConfiguration.Auto(nameof(Description)).WithTemplate("{{Description}}"),
        FieldConfiguration.Auto(nameof(Created)).WithTemplate("{{Created}}")
      };
      return layout;
    }

    /// <summary>
    /// The title is HTML encoded when output.
    /// </summary>
    [DataField, Sortable, Searchable, NiceName("Item Title")]
    public string ParentTitle { get; set; }

    [DataField, Sortable, Searchable, NiceName("Item Type")]
    public string ParentSystemClassTitle { get; set; }

    /// <summary>
    /// Resolves the parent's editor view per row from ParentSystemClassID, read from the transform
    /// object rather than from the property. The empty setter discards incoming values, and
    /// EditParentDynamic names this property in GetViewNameFromPropertyName.
    /// </summary>
    [DataField]
    public Type EditorViewType
    {
      get
      {
        return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>(nameof(ParentSystemClassID)));
      }
      set { }
    }

    /// <summary>
    /// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
    /// parent's editor opens in its EDIT state. With no setter, nothing can assign it.
    /// </summary>
    [DataField]
    public string EditParentCommand
    {
      get
      {
        return "EDIT";
      }

    }

    [DataField]
    public string MapParentIDToOnEdit
    {
      get
      {
        // Gives the name of the parent class's first primary key, for example "XID" when its keys
        // are { "XID", "YID" }. EditParentDynamic sends ParentID under that name. The result is
        // null when the class id is missing, the type is unknown, the instance is not an
        // IGalsanexLinqObject, or it has no keys.
        var classID = this.GetFromTransformObject<int?>(nameof(ParentSystemClassID));
        if (classID != null)
        {
          var type = SystemClass.App.GetType(classID.Value);
          if (type != null)
          {
            // A throwaway instance is created only to read PrimaryKeyNames, once per evaluation;
            // Activator.CreateInstance throws when the type has no public parameterless
            // constructor.
            var crudObject = Activator.CreateInstance(type) as IGalsanexLinqObject;
            if (crudObject != null)
            {
              var pkNames = crudObject.PrimaryKeyNames;
              if (pkNames.Length > 0) return pkNames[0];
            }
          }
        }
        return null;

      }
      set
      {
      }
    }
    #region View Properties

    /// <summary>
    /// The key gets a new Guid at submission; it is Hidden and Disabled, so users never type it.
    /// </summary>
    [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuidAtSubmission), IsRequired, NiceName("IP Address Tracking"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
    public virtual Guid IPAddressTrackingID { get; set; }

    [IsRequired, NiceName("IP Address"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
    public virtual string IPAddress { get; set; }

    /// <summary>
    /// Shares the label "Item Title" with ParentTitle, which holds the readable form of the same
    /// parent.
    /// </summary>
    [IsRequired, NiceName("Item Title"), Sortable, DataField, DoNotEncode]
    public virtual Guid ParentID { get; set; }

    /// <summary>
    /// Shares the label "Item Type" with ParentSystemClassTitle; this number picks the parent's
    /// class for EditorViewType and MapParentIDToOnEdit.
    /// </summary>
    [IsRequired, NiceName("Item Type"), Sortable, DataField, DoNotEncode]
    public virtual int ParentSystemClassID { get; set; }

    [IsRequired, NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(200), Searchable, NewValue(""), IsTextArea]
    public virtual string Description { get; set; }

    /// <summary>
    /// Defaults to the current time and is Disabled, so it is set on creation and only displayed
    /// afterwards.
    /// </summary>
    [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
    public virtual DateTime Created { get; set; }

    [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
    public virtual Guid? CreatedBy { get; set; }

    #endregion

    #region State Change Methods

    /// <summary>
    /// Handles custom changes when going into a join views 
    /// </summary>
    /// <param name="state">the state being changed</param>
    /// <returns>the modified state</returns>
    public StateConfiguration ChangeForIPAddressTracking(StateConfiguration state)
    {
      // The list always starts with IPAddressTracking; extra types from TraitHelper are appended,
      // and a null result leaves just that one type.
      var types = new List<Type>() { typeof(IPAddressTracking) };
      var otherTypes = TraitHelper.GetOperatingOnTypesFor<IPAddressTracking>();
      if (otherTypes != null) foreach (var type in otherTypes) types.AddTo(type);
      state.OperatingOnTypes = types;
      return state;
    }

    /// <summary>
    /// Handles custom changes when going into a join views 
    /// </summary>
    /// <param name="layout">the layout being changed</param>
    /// <returns>the modified layout</returns>
    public LayoutConfiguration ChangeForIPAddressTrackingForm(LayoutConfiguration layout)
    {
      // ParentFinder goes first, New is dropped, and the generated edit button is pointed at
      // EditParentDynamic so it opens the parent's editor instead of this record.
      layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(ParentFinder)));
      layout.TopToolbar.RemoveBy(nameof(New));
      layout.TopToolbar.ChangePropertyName("EditForIPAddressTrackingForm", nameof(EditParentDynamic));
      return layout;
    }
    #endregion

    #region Parent Finder Sub-View
    public ViewLinkConfiguration ParentFinderNew
    {
      get
      {
        // The view to open is read per row from a "ViewName" property and started in NEW; on
        // return every parameter ("*") goes to SaveParentFinderNew.
        return new ViewLinkConfiguration()
        {
          Command = "NEW",
          GetViewNameFromPropertyName = "ViewName",
          Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
          Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
          {
            ActionPropertyName = nameof(SaveParentFinderNew),
            ReturnParameters = new List<string>() { "*" }
          })
        };
      }
    }


    public ActionConfiguration SaveParentFinderNew
    {
      get
      {
        return new ActionConfiguration()
        {
          Command = "PARENTFINDERSAVENEW",
          CausesDataChange = true,
          Method = MethodConfiguration.LambdaMethod(p =>
          {
            // Accepts either spelling of the class id key, trying "SystemClassID" first.
            var sysID = (p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null));
            var parentID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
            // When either id is missing the action reports success but saves nothing, so closing
            // the window without a result is not an error.
            if (sysID == null) return ValidationResult.Successful;
            if (parentID == null) return ValidationResult.Successful;
            // New(p) seeds the record from the returned parameters; the parent fields are then
            // overwritten, e.g. SystemClassID=7 and PrimaryKeyID=g give ParentSystemClassID 7 and
            // ParentID g.
            var dto = IPAddressTracking.App.New(p);
            dto.ParentID = parentID.Value;
            dto.ParentSystemClassID = sysID.Value;
            return IPAddressTracking.App.Update(dto);
          })
        };
      }
    }

    public ViewLinkConfiguration ParentFinder
    {
      get
      {
        // Opens the nested ParentFinderView in a window, pairing IPAddressTrackingID with ParentID
        // in the parameters it passes.
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(ParentFinderView),
          Command = "FIND",
          Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
          Launch = LaunchConfiguration.Window,
          ParameterMapping = new ParameterMap(nameof(IPAddressTrackingID), nameof(ParentID))
        };
      }
    }

    /// <summary>
    /// creates a state that is used for the parent finder sub view - by default it uses the method GetByParentID that MUST be implemented by the business layer class being controlled
    /// </summary>
    public virtual StateConfiguration ForParent
    {
      get
      {
        // FORPARENT and FORPARENTFORM pair this state with ForParentForm, and the rows come from
        // App.GetByParentID instead of the base grid method.
        var grid = Grid;
        grid.Command = "FORPARENT";
        grid.LayoutCommand = "FORPARENTFORM";
        grid.Method = MethodConfiguration.MethodInvoke(typeof(IPAddressTracking.App), "GetByParentID");
        return grid;
      }

    }

    /// <summary>
    /// Creates a layout configuration for the results of the grid for a parent finder sub-view.
    /// </summary>
    public virtual LayoutConfiguration ForParentForm
    {
      get
      {
        var layout = GridForm;
        layout.LayoutCommand = "FORPARENTFORM";
        // Inside each grid item the parent columns are dropped because the parent is this
        // sub-view's context; double-click and a new context entry open the tracking record
        // itself, while the existing Edit entry is retitled as editing the relationship.
        layout.Items.ChangeBy(a => a is GridConfiguration, a =>
        {
          var gridConfig = a as GridConfiguration;

          gridConfig.ColumnSetup.RemoveBy(nameof(ParentID));
          gridConfig.ColumnSetup.RemoveBy(nameof(ParentTitle));
          gridConfig.ColumnSetup.RemoveBy(nameof(ParentSystemClassTitle));
          gridConfig.DoubleClickPropertyName = nameof(EditIPAddressTracking);
          // Only Title changes on the Edit entry below, so it can still be found by PropertyName
          // here whichever runs first.
          gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditIPAddressTracking), Title = "Edit IP Address Tracking" });
          gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
          {
            x.Title = $"Edit Relationship to IP Address Tracking";
            return x;
          });

          return gridConfig;
        });

        AdjustGridSort(layout);

        // The parent fields also leave DataFields so the removed columns are not fetched.
        var fields = layout.DataFields;
        fields.Remove(nameof(ParentID));
        fields.Remove(nameof(ParentTitle));
        fields.Remove(nameof(ParentSystemClassTitle));
        // This must run before "Edit" is renamed on the next line; afterwards the predicate would
        // match no button.
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditIPAddressTracking)));
        layout.TopToolbar.ChangePropertyName("Edit", nameof(EditForParent));
        layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForParent));
        // NewForParent is inserted first and EditParentDynamic removed, since the parent is
        // already the context here.
        layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(NewForParent)));
        layout.TopToolbar.RemoveBy(nameof(EditParentDynamic));
        layout.Label = LabelConfiguration.TextOnly("IP Address Trackings");
        layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
        // BottomToolbar may be null, hence the guard before removing "Tree".
        if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
        return layout;
      }
    }

    /// <summary>
    /// create the state being used for adding a new parent for a parent finder subview
    /// </summary>
    public virtual StateConfiguration NewForParent
    {
      get
      {
        // Copies New under the NEWFORPARENT and NEWFORPARENTFORM commands, with an icon-only label
        // since the text is null.
        var state = New;
        state.Command = "NEWFORPARENT";
        state.LayoutCommand = "NEWFORPARENTFORM";
        state.Label=LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// create the layout for the NewForParent operation
    /// </summary>
    public virtual LayoutConfiguration NewForParentForm
    {
      get
      {
        var layout = NewForm;

        var additionalDataFields = new ParameterMap("IPAddressTrackingTitle", "IPAddressTrackingTitle");

        layout.LayoutCommand = "NEWFORPARENTFORM";

        // The parent fields come from the sub-view context, so the user is not asked for them.
        layout.Items.RemoveBy(nameof(ParentID));
        layout.Items.RemoveBy(nameof(ParentSystemClassID));
        // The item whose PropertyName is IPAddressTrackingID is swapped for a file-browse field
        // set holding that field at 95% width, and focus is put on it below.
        layout.Items.ReplaceBy(x => x.PropertyName == nameof(IPAddressTrackingID), new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing IP Address Tracking or create a new one..."),
          Layout = FieldSetLayout.FileBrowse,
          Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(nameof(IPAddressTrackingID)).WithSize(SizeConfiguration.Anchor95) }
        });
        layout.FocusPropertyName = nameof(IPAddressTrackingID);
        return layout;
      }
    }


    /// <summary>
    /// creates a new state configuration pre-wired for editing IPAddressTrackingview from a parent finder sub-view
    /// </summary>
    public virtual StateConfiguration EditForParent
    {
      get
      {
        // Copies Edit under the EDITFORPARENT commands with the icon-only "edit relation" label
        // that EditButtonLabel also uses.
        var state = Edit;
        state.Command = "EDITFORPARENT";
        state.LayoutCommand = "EDITFORPARENTFORM";
        state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
        return state;
      }
    }

    /// <summary>
    /// creates a new layout configuration pre-wired for editing IPAddressTrackingView from a parent finder sub-view
    /// </summary>
    public virtual LayoutConfiguration EditForParentForm
    {
      get
      {
        var layout = EditForm;
        layout.LayoutCommand = "EDITFORPARENTFORM";
        layout.Items.RemoveBy(nameof(ParentID));
        layout.Items.RemoveBy(nameof(ParentSystemClassID));
        // Runs after the removals so the first focus field is one that remains on the form.
        MarkFirstFocusField(layout.Items);
        return layout;

      }
    }
    public override LabelConfiguration EditButtonLabel { get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); } }

    public virtual ViewLinkConfiguration EditIPAddressTracking
    {
      get
      {
        // Opens this same view in EDIT in its own window and needs a selected row to be enabled.
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(IPAddressTrackingView),
          Command = "EDIT",
          Label = LabelConfiguration.TextAndIcon("Edit IP Address Tracking", "tw-icon-edit"),
          Launch = LaunchConfiguration.Window,
          Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
      }
    }
    public virtual ViewLinkConfiguration NewIPAddressTracking
    {
      get
      {
        // IgnoreParameters "*" keeps the caller's values, such as a parent id, out of the new
        // record's window.
        return new ViewLinkConfiguration()
        {
          ViewName = typeof(IPAddressTrackingView),
          Command = "NEW",
          Label = LabelConfiguration.TextAndIcon("Create New IPAddressTracking", "tw-icon-addnew"),
          Launch = LaunchConfiguration.Window,
          IgnoreParameters = new List<string>() { "*" }
        };
      }
    }
    /// <summary>
    /// action configuration for deleting the related IPAddressTracking
    /// </summary> 
    public ActionConfiguration DeleteForParent
    {
      get
      {
        // Copies Delete under DELETEFORPARENT and clears the label text, leaving only its icon.
        var action = Delete;
        action.Command = "DELETEFORPARENT";
        action.Label.Text = null;
        return action;
      }
    }
    #endregion
    #region Auto Generated Code - Leave Me Alone

    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        // The computed fields EditorViewType, MapParentIDToOnEdit and EditParentCommand are listed
        // with the visible ones so they are part of each row; only the entries given a width carry
        // one.
        var fast = new FastColumnList();
        fast.Add("IPAddressTrackingID");
        fast.Add("IPAddress", 120);
        fast.Add("ParentID");
        fast.Add("ParentTitle", 200);
        fast.Add("EditorViewType");
        fast.Add("MapParentIDToOnEdit");
        fast.Add("EditParentCommand");
        fast.Add("ParentSystemClassID");
        fast.Add("ParentSystemClassTitle", 100);
        fast.Add("Description", 120);
        return fast;
      }
    }
    public override string GridLabelText
    {
      get { return "IP Address Trackings"; }
    }
    public override SortBy GridInitialSort
    {
      // Rows start sorted by IPAddress.
      get { return new SortBy() { PropertyName = "IPAddress" }; }
    }
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      var template = base.GridTopToolbar();
      // New is removed, so records are added through the parent-oriented actions in this view.
      template.RemoveBy("New").Cleanup();
      return template;
    }
    public StateConfiguration EditParentDynamic
    {
      get
      {
        // Resolved per row: the view comes from EditorViewType, the command from
        // EditParentCommand, and ParentID is sent under the name in MapParentIDToOnEdit. A parent
        // with keys { "XID", "YID" } and ParentID g opens its editor in EDIT with XID=g.
        var state = Edit;
        state.Command = "EDITPARENTDYNAMIC";
        state.GetViewNameFromPropertyName = "EditorViewType";
        state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
        state.GetCommandFromPropertyName = "EditParentCommand";
        state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

        return state;
      }
    }
    public override string EditFormTitle
    {
      get { return "Edit IP Address Tracking"; }
    }
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        // An override wins over the adjusted new-form fields; without one, removing the parent
        // fields leaves IPAddress and Description.
        var list = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
        list.RemoveBy(nameof(ParentID));
        list.RemoveBy(nameof(ParentSystemClassID));
        return list;
      }
    }
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // Returns a fresh array with the same contents as NewFormAdditionalDataFields, currently
        // just "IPAddressTrackingID".
        var dataFields = NewFormAdditionalDataFields;
        var list = dataFields.ToList();
        dataFields = list.ToArray();
        return dataFields;
      }
    }
    public override string NewFormTitle
    {
      get { return "Add IP Address Tracking"; }
    }
    public override List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        // The parent fields are listed here; EditFormFields, NewForParentForm and
        // EditForParentForm remove them again.
        return new List<LayoutFieldConfiguration>()
        {
          FieldConfiguration.Auto("IPAddress"),
          FieldConfiguration.Auto("ParentID"),
          FieldConfiguration.Auto("ParentSystemClassID"),
          FieldConfiguration.Auto("Description"),
        };
      }

    }
    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        // The key is not a form field, so it travels as an extra data field to keep the record's
        // identity through submission.
        var dataFields = new string[] { "IPAddressTrackingID" };
        return dataFields;
      }
    }
    /// <summary>
    /// implementation of parent finder for IPAddressTrackingView
    /// </summary>
    public class ParentFinderView : ParentFinderView<IPAddressTracking, IPAddressTracking>
    {
      /// <summary>
      /// Builds the record from Parameters and sets the selected parent. IPAddressTrackingID comes
      /// from "PrimaryKeyID", falling back to Guid.Empty when absent, before App.Update saves it.
      /// </summary>
      public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
      {
        var dto = IPAddressTracking.App.New(Parameters);
        dto.ParentID = ParentID;
        dto.ParentSystemClassID = ParentSystemClassID;
        dto.IPAddressTrackingID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
        return IPAddressTracking.App.Update(dto);
      }

      /// <summary>
      /// Only IPAddressTracking is declared, unlike ChangeForIPAddressTracking which also adds
      /// TraitHelper's types.
      /// </summary>
      public override List<Type> OperatingOnTypes
      {
        get { return new List<Type>() { typeof(IPAddressTracking) }; }
      }
      /// <summary>
      /// implementation of ParentFinder for IPAddressTracking
      /// </summary> 
      public class CreateByPickList : CreateByPickListBase { public override Type TargetType { get { return typeof(IPAddressTracking); } } }
    }
    /// <summary>
    /// Join-style view over the same record: its properties mirror the main view without ParentID
    /// or ParentSystemClassID, and ParentTitle is shown as "Parent".
    /// </summary>
    public class NiceView : NiceOpenJoinCrudViewBase<IPAddressTracking, IPAddressTracking.Full, IPAddressTracking.App, tw_IPAddressTracking, Guid, IPAddressTracking, IPAddressTracking.Composite, Guid, IPAddressTrackingView.NiceView>
    {
      #region Lookup Title Inits
      /// <summary>
      /// JoinConcernTitlePropertyName names this property as the title of the joined record.
      /// </summary>
      [DataField]
      public string IPAddressTrackingTitle { get; set; }

      #endregion

      #region View Properties

      [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuidAtSubmission), IsRequired, NiceName("IP Address Tracking"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
      public virtual Guid IPAddressTrackingID { get; set; }

      [IsRequired, NiceName("IP Address"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
      public virtual string IPAddress { get; set; }

      [IsRequired, NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(200), Searchable, NewValue(""), IsTextArea]
      public virtual string Description { get; set; }

      [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
      public virtual DateTime Created { get; set; }

      [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
      public virtual Guid? CreatedBy { get; set; }


      //This is a Parent we will show on form.
      [DataField, NiceName("Parent")]
      public string ParentTitle { get; set; }

      #endregion

      #region State Overrides
      public override StateConfiguration Grid
      {
        get
        {
          var state = base.Grid;
          // Adds IPAddressTracking to whatever types the base Grid state already lists.
          state.OperatingOnTypes.Add(typeof(IPAddressTracking));
          return state;
        }
      }
      #endregion

      #region Method Configuration Overrides
      public override MethodConfiguration GridMethodConfiguration
      {
        // A set override wins; otherwise the SearchComposites overload taking (Guid,
        // QueryModifier) is picked by exact parameter types, and GetMethod returns null when no
        // such overload exists.
        get { return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(IPAddressTracking.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) })); }
      }
      #endregion

      #region Abstract Override Properties
      /// <summary>
      /// These overrides return fixed values and their setters discard assignments, so the base
      /// class always sees this view's types and texts.
      /// </summary>
      public override Type MainViewType
      {
        get { return typeof(IPAddressTrackingView); }
        set { /* IGNORE */ }
      }
      public override Type JoinConcernViewType
      {
        get { return typeof(IPAddressTrackingView); }
        set { /* IGNORE */ }
      }
      public override string JoinConcernTitlePropertyName
      {
        get { return "IPAddressTrackingTitle"; }
        set { /* IGNORE */ }
      }
      public override string QuickAddEmptyStringErrorMessage
      {
        get { return "Please provide an IP Address Tracking!"; }
        set { /* IGNORE */ }
      }
      public override string QuickSaveMask
      {
        get { return "Saving IP Address Tracking"; }
        set { /* IGNORE */ }
      }
      public override string AddLinkText
      {
        get { return "[+] Add IP Address Tracking..."; }
        set { /* IGNORE */ }
      }
      /// <summary>
      /// The App methods are bound as delegates by method group conversion, so their signatures
      /// must match these Func types exactly.
      /// </summary>
      public override Func<Guid, int, IPAddressTracking> MethodForNewJoinObject
      {
        get { return IPAddressTracking.App.New; }
        set { /* IGNORE */ }
      }
      public override Func<IPAddressTracking, ValidationResultCollection> MethodForUpdateJoinObject
      {
        get { return IPAddressTracking.App.Update; }
        set { /* IGNORE */ }
      }
      public override Func<Guid, int, string, IPAddressTracking.Composite> MethodForNewComposite
      {
        get { return IPAddressTracking.App.NewComposite; }
        set { /* IGNORE */ }
      }
      public override Func<IPAddressTracking.Composite, ValidationResultCollection> MethodForUpdateComposite
      {
        get { return IPAddressTracking.App.UpdateComposite; }
        set { /* IGNORE */ }
      }
      #endregion
      #endregion
    }
  }
}
