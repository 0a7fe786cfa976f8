/*
 * Configures the admin screens for records that link a phone number to an owning record, which is
 * identified by a GUID plus a system class number. Each link also carries a type, an extension, a
 * note, and emergency and default flags. Most screen variants are properties that take a base
 * grid, form, new, edit or delete configuration, set its command and layout command strings, and
 * then adjust fields, columns and toolbars. Matching command strings and property names are what
 * tie a state to its layout and its actions. Data calls reach the App type either by method name
 * or through delegates. A nested finder attaches existing owners, and a nested compact view lists
 * and quick-adds numbers for one owner.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Newtonsoft.Json;


namespace Galsanex.Platform.Application.Views
{
  /// <summary>
  /// The five type arguments bind this view to the business type, its Full and App forms, the data
  /// row type and the GUID key type. App methods used below are named by strings, so the compiler
  /// does not check them when an App method is renamed.
  /// </summary>
  public class PhoneNumberJoinView :
    Galsanex.Common.Admin.Views.CrudViewBaseSimple
    <
      Galsanex.Platform.Application.PhoneNumberJoin,
      Galsanex.Platform.Application.PhoneNumberJoin.Full,
      Galsanex.Platform.Application.PhoneNumberJoin.App,
      Galsanex.Platform.Application.Data.tw_PhoneNumberJoin,
      System.Guid
    >
  {
    /// <summary>The PhoneNumberJoin records of one system class: a tab of System Class's edit form.</summary>
    public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
        .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "GetByParentSystemClassID"));

    /// <summary>
    /// Text companion to PhoneNumberID on the new-for-parent form. ChangeNewForParentForm replaces
    /// the PhoneNumberID field with a picklist bound to this property, and AllowNew lets the
    /// picklist take text that matches no listed number.
    /// </summary>
    [Galsanex.Common.Admin.Views.DataField]
    [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PhoneNumber.PhoneNumberPickList), AllowNew = true, EmptyText = "Start typing phone number...", Mode = Galsanex.Common.Admin.Views.PicklistMode.ViewOnly)]
    public string PhoneNumberIDOrString { get; set; }

    /// <summary>
    /// Sent with the new-for-parent form. ChangeNewForParentForm adds it both to the data fields
    /// and as a visible field at the end of the form.
    /// </summary>
    [Galsanex.Common.Admin.Views.DataField]
    [Galsanex.Common.Admin.Views.NiceName("Do Not Publish")]
    public bool DoNotPublish { get; set; }

    /// <summary>
    /// Acts on one selected row (RequiredAndEnableOn) by calling the App method MakeDefault.
    /// ChangeForParentForm puts it on the toolbar by the string "SetDefault", so this property name
    /// must match that string.
    /// </summary>
    public Galsanex.Common.Admin.Views.ActionConfiguration SetDefault
    {
      get
      {
        var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
        action.Command = "SETDEFAULT";
        action.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.RequiredAndEnableOn();
        action.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Set as Default", "tw-icon-attach");
        action.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "MakeDefault");
        action.OperatingOnTypes = new List<Type> { typeof(Galsanex.Platform.Application.PhoneNumberJoin) };
        action.CausesDataChange = true;
        return action;
      }
    }

    /// <summary>
    /// Routes saves from this view to the App method UpdateWithCreatePhoneNumber, named by string,
    /// instead of the base save configuration.
    /// </summary>
    public override Galsanex.Common.Admin.Views.MethodConfiguration SaveMethodConfiguration
    {
      get
      {
        return Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "UpdateWithCreatePhoneNumber");
      }
    }

    /// <summary>
    /// Puts a 100-wide type column right after the column whose PropertyName is PhoneNumberTitle.
    /// With the GridColumns list below, that is after the third entry (Default, PhoneNumberJoinID,
    /// PhoneNumberTitle), so the type sits next to the number.
    /// </summary>
    public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns(List<Galsanex.Common.Admin.Views.GridColumnConfiguration> Columns)
    {
      return
        Columns
          .InsertAfter
          (
            x => x.PropertyName == "PhoneNumberTitle",
            Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PhoneNumberTypeTitle", 100)
          );
    }

    /// <summary>
    /// Precondition: the layout must be a FormConfiguration. The as-cast yields null for any other
    /// layout type, and the first DataFields.Add would then throw a NullReferenceException.
    /// </summary>
    public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeNewForParentForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
    {
      var form = layout as Galsanex.Common.Admin.Views.FormConfiguration;
      // Both PhoneNumberIDOrString and PhoneNumberID are listed as data fields. The typed text and
      // the key therefore travel together, even though only the text picklist is shown.
      form.DataFields.Add("PhoneNumberIDOrString");
      form.DataFields.Add("PhoneNumberID");
      form.DataFields.Add("DoNotPublish");
      // Swaps the PhoneNumberID field for a finder-less picklist bound to the text property,
      // anchored at 95 percent width.
      form.Items.ReplaceBy
      (
        "PhoneNumberID",
        Galsanex.Common.Admin.Views.FieldConfiguration
          .PicklistNoFinder("PhoneNumberIDOrString")
          .WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95)
      );
      // Focus lands on the new picklist field, and any item named NewPhoneNumber is taken off the
      // form.
      form.FocusPropertyName = "PhoneNumberIDOrString";
      form.Items.RemoveBy("NewPhoneNumber");
      // Appends DoNotPublish as the last form item with an automatically chosen editor; its data
      // field was added above so its value is sent.
      form.Items.Add(Common.Admin.Views.FieldConfiguration.Auto("DoNotPublish"));

      return form;
    }

    /// <summary>
    /// Adjusts the parent-form layout in place and returns the same object. It adds the SetDefault
    /// action, relabels EditForParent, sets a wrapper CSS class and rebuilds the columns of the
    /// first grid among the items.
    /// </summary>
    public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeForParentForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
    {
      layout.TopToolbar.Add(Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("SetDefault"));
       
      layout.TopToolbar.ChangeBy
      (
        "EditForParent",
        x => x.WithLabel(Common.Admin.Views.LabelConfiguration.TextAndIcon("Edit Extension, Emergency, Type", "tw-icon-edit-relation"))
      );

      layout.CssClass = "tw-phonejoin-wrapper";
      var grid = layout.Items.GetFirstGrid();
      // Assigning a new list discards whatever columns the grid had, including the type column
      // AdjustGridColumns inserts. The order becomes: default, number, the two extension columns,
      // type, emergency, then note, at the widths given.
      grid.ColumnSetup = new List<Common.Admin.Views.GridColumnConfiguration>
      {
        Common.Admin.Views.GridColumnConfiguration.Simple("Default", 60),
        Common.Admin.Views.GridColumnConfiguration.Simple("PhoneNumberTitle", 120),
        Common.Admin.Views.GridColumnConfiguration.Simple("Extension", 60),
        Common.Admin.Views.GridColumnConfiguration.Simple("JoinExtension", 60),
        Common.Admin.Views.GridColumnConfiguration.Simple("PhoneNumberTypeTitle", 120),
        Common.Admin.Views.GridColumnConfiguration.Simple("Emergency", 60),
        Common.Admin.Views.GridColumnConfiguration.Simple("Note", 200)
      };

      return layout;
    }

    [Common.Admin.Views.DataField]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.Searchable]

    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.NiceName("Item Title")]
    public string ParentTitle { get; set; }

    [Common.Admin.Views.DataField]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.Searchable]
    [Common.Admin.Views.NiceName("Item Type")]
    public string ParentSystemClassTitle { get; set; }

    /// <summary>
    /// Gives the editor view type for the row's parent class, looked up from ParentSystemClassID on
    /// the transform object. EditParentDynamic names this property to choose which view to open.
    /// The empty setter drops assigned values, so the getter's lookup is what is read.
    /// </summary>
    [Common.Admin.Views.DataField]
    public Type EditorViewType
    {
      get
      {
        return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
      }
      set
      {
      }
    }

    /// <summary>
    /// Constant command for the parent editor. EditParentDynamic names this property in
    /// GetCommandFromPropertyName, so every row opens its parent with EDIT.
    /// </summary>
    [Common.Admin.Views.DataField]
    public string EditParentCommand
    {
      get
      {
        return "EDIT";
      }
    }
    /// <summary>
    /// Supplies, per row, the name that EditParentDynamic's parameter map pairs with ParentID when
    /// opening the parent editor. The setter ignores assigned values.
    /// </summary>
    [Common.Admin.Views.DataField]
    public string MapParentIDToOnEdit
    {
      get
      {
        // Gives the parent class's first primary key name. It gives null when the row has no class
        // ID, the ID maps to no type, the type is not an IGalsanexLinqObject, or the type declares
        // no keys.
        int? ID = this.GetFromTransformObject<int?>("ParentSystemClassID");
        if (ID != null)
        {
          Type type = Galsanex.Platform.Application.SystemClass.App.GetType(ID.Value);
          if (type != null)
          {
            // A new instance is built on every read just to get the key names.
            // Activator.CreateInstance needs a public parameterless constructor on the parent type
            // and throws MissingMethodException when there is none.
            var instance = Activator.CreateInstance(type) as Galsanex.Common.Lib.Application.IGalsanexLinqObject;
            if (instance != null)
            {
              var pkNames = instance.PrimaryKeyNames;
              if (pkNames.Length > 0)
              {
                // Only the first key name is used, so a parent with several key columns has just
                // one of them mapped.
                return pkNames[0];
              }
            }
          }
        }

        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Key of the join row. It is filled with a new key on creation, and Hidden plus Disabled keep
    /// it off view and uneditable.
    /// </summary>
    [Galsanex.Common.Lib.Application.PrimaryKey]
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewPrimaryKey)]
    [Galsanex.Common.Lib.Application.IsRequired]
    [Common.Admin.Views.NiceName("Phone Number Join")]
    [Common.Admin.Views.Sortable]

    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.Hidden]
    [Common.Admin.Views.Disabled]
    public virtual System.Guid PhoneNumberJoinID { get; set; }

    /// <summary>
    /// Points at a PhoneNumber row. The ForeignKey attribute names Number as the displayed column
    /// and PhoneNumberTitle as the property that carries it, which the picklist also uses as its
    /// display property.
    /// </summary>
    [Galsanex.Common.Lib.Application.ForeignKey(
      typeof(Galsanex.Platform.Application.PhoneNumber),
      "Number",
      "PhoneNumberTitle",
      "PhoneNumber")]
    [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PhoneNumber.PhoneNumberPickList), JITDisplayPropertyName = "PhoneNumberTitle", Mode = Galsanex.Common.Admin.Views.PicklistMode.ViewOnly)]
    [Galsanex.Common.Lib.Application.IsRequired]

    [Common.Admin.Views.NiceName("Phone Number")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]

    public virtual System.Guid PhoneNumberID { get; set; }
    /// <summary>
    /// Holds the Number text that the foreign key on PhoneNumberID fills. Sorting and searching run
    /// on this text, not on the key.
    /// </summary>
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.Searchable]

    [Common.Admin.Views.NiceName("Phone Number")]
    public string PhoneNumberTitle { get; set; }

    /// <summary>
    /// A new join starts with the first type value from the database, and IsRequired marks the type
    /// as mandatory.
    /// </summary>
    [Galsanex.Common.Lib.Application.ForeignKey(
      typeof(Galsanex.Platform.Application.PhoneNumberType),
      "Title",
      "PhoneNumberTypeTitle",
      "Phone Number Type")]
    
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.FirstDatabaseValue)]
    [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PhoneNumberType.PhoneNumberTypePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.New)]
    [Galsanex.Common.Lib.Application.IsRequired]

    [Common.Admin.Views.NiceName("Phone Number Type")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]

    public virtual System.Guid PhoneNumberTypeID { get; set; }
    /// <summary>
    /// Type title filled by the foreign key on PhoneNumberTypeID. AdjustGridColumns, the parent
    /// grid and the NiceView template show this title rather than the key.
    /// </summary>
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.Searchable]

    [Common.Admin.Views.NiceName("Phone Number Type")]
    public string PhoneNumberTypeTitle { get; set; }

    /// <summary>
    /// Key of the owning record. Because owners can be of any class, it identifies the owner only
    /// together with ParentSystemClassID.
    /// </summary>
    [Galsanex.Common.Lib.Application.IsRequired]
    [Common.Admin.Views.NiceName("Item Title")]
    [Common.Admin.Views.Sortable]

    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]

    public virtual System.Guid ParentID { get; set; }
    /// <summary>
    /// Number of the owner's system class. EditorViewType and MapParentIDToOnEdit both start from
    /// this value to reach the owner's editor and key name.
    /// </summary>
    [Galsanex.Common.Lib.Application.ForeignKey(
      typeof(Galsanex.Platform.Application.SystemClass),
      "Title",
      "ParentSystemClassTitle",
      "Item Type")]
    [Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.SystemClass.SystemClassPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.NoOp)]
    [Galsanex.Common.Lib.Application.IsRequired]

    [Common.Admin.Views.NiceName("Item Type")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]

    public virtual System.Int32 ParentSystemClassID { get; set; }
    /// <summary>
    /// Free text of up to 1000 characters, starting as an empty string.
    /// </summary>
    [Common.Admin.Views.NiceName("Note")]
    [Common.Admin.Views.Sortable]

    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]
    [Galsanex.Common.Lib.Application.StringLength(1000)]
    [Galsanex.Common.Lib.Application.NewValue("")]

    [Common.Admin.Views.Searchable]
    public virtual string Note { get; set; }
    /// <summary>
    /// New joins start flagged as emergency numbers (NewValue true), unlike Default, which starts
    /// false.
    /// </summary>
    [Common.Admin.Views.NiceName("Emergency")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]

    [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
    [Common.Admin.Views.DoNotEncode]
    [Galsanex.Common.Lib.Application.NewValue(true)]

    public virtual bool Emergency { get; set; }
    /// <summary>
    /// Extension text of up to 20 characters, starting empty; the NiceView template shows it
    /// prefixed with x.
    /// </summary>
    [Common.Admin.Views.NiceName("Extension")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]

    [Common.Admin.Views.DoNotEncode]
    [Galsanex.Common.Lib.Application.StringLength(20)]
    [Galsanex.Common.Lib.Application.NewValue("")]

    [Common.Admin.Views.Searchable]
    public virtual string Extension { get; set; }
    /// <summary>
    /// Marks the owner's default number and starts false. The SetDefault actions call App methods
    /// for it, and the NiceView button hides itself once this is true.
    /// </summary>
    [Common.Admin.Views.NiceName("Default")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]

    [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
    [Common.Admin.Views.DoNotEncode]
    [Galsanex.Common.Lib.Application.NewValue(false)]

    public virtual bool Default { get; set; }
    /// <summary>
    /// Taken from the database date on creation, shown as short date and time, and disabled on
    /// forms; Modified below follows the same rules.
    /// </summary>
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ProcedureGetDate)]
    [Galsanex.Common.Lib.Application.IsRequired]

    [Common.Admin.Views.NiceName("Created")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.Disabled]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]

    public virtual System.DateTime Created { get; set; }
    /// <summary>
    /// Nullable key of the creator, shown but not editable; ModifiedBy has the same attributes.
    /// </summary>
    [Common.Admin.Views.NiceName("Created By")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]

    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.Disabled]
    public virtual Nullable<System.Guid> CreatedBy { get; set; }
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ProcedureGetDate)]
    [Galsanex.Common.Lib.Application.IsRequired]

    [Common.Admin.Views.NiceName("Modified")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]
    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.Disabled]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]

    public virtual System.DateTime Modified { get; set; }
    [Common.Admin.Views.NiceName("Modified By")]
    [Common.Admin.Views.Sortable]
    [Common.Admin.Views.DataField]

    [Common.Admin.Views.DoNotEncode]
    [Common.Admin.Views.Disabled]
    public virtual Nullable<System.Guid> ModifiedBy { get; set; }

    /// <summary>
    /// Replaces the state's operating-on types with a new list. The list holds PhoneNumberJoin
    /// first, then each type the trait helper returns for it; a null result from the helper leaves
    /// only the join type.
    /// </summary>
    public Galsanex.Common.Admin.Views.StateConfiguration ChangeForPhoneNumber(Galsanex.Common.Admin.Views.StateConfiguration state)
    {

      var operatingOnTypes = new List<Type> { typeof(Galsanex.Platform.Application.PhoneNumberJoin) };
      var here = TraitHelper.GetOperatingOnTypesFor<Galsanex.Platform.Application.PhoneNumberJoin>();

      if (here != null)
      {
        foreach (var that in here)
          operatingOnTypes.AddTo(that);
      }

      state.OperatingOnTypes = operatingOnTypes;


      return state;
    }

    /// <summary>
    /// Changes the phone-number form's toolbar: the ParentFinder link goes first, New is removed,
    /// and the EditForPhoneNumberForm entry is renamed to EditParentDynamic, so it opens the row's
    /// owner.
    /// </summary>
    public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeForPhoneNumberForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
    {
      layout.TopToolbar.InsertAt(0, Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ParentFinder"));
      layout.TopToolbar.RemoveBy("New");
      layout.TopToolbar.ChangePropertyName("EditForPhoneNumberForm", "EditParentDynamic");

      return layout;
    }

    /// <summary>
    /// Opens, in a window, the view whose name each row holds in its ViewName property, with
    /// command NEW. When that window returns, parameters matching the "*" wildcard go to the
    /// SaveParentFinderNew action.
    /// </summary>
    public Galsanex.Common.Admin.Views.ViewLinkConfiguration ParentFinderNew
    {
      get
      {
        var link = new Galsanex.Common.Admin.Views.ViewLinkConfiguration
        {
          Command = "NEW",
          GetViewNameFromPropertyName = "ViewName",
          Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
          Launch = LaunchConfiguration.Window.WithReturnAction
          (
            new ReturnActionConfiguration
            {
              ActionPropertyName = "SaveParentFinderNew",
              ReturnParameters = new List<string> { "*" }
            }
          )
        };

        return link;
      }
    }
    /// <summary>
    /// Return action for ParentFinderNew: it builds a join for the newly created owner from the
    /// returned parameters and saves it. When the class number or the key is missing, it reports
    /// success without saving anything.
    /// </summary>
    public Galsanex.Common.Admin.Views.ActionConfiguration SaveParentFinderNew
    {
      get
      {
        var action = new Galsanex.Common.Admin.Views.ActionConfiguration
        {
         Command = "PARENTFINDERSAVENEW",

          CausesDataChange = true,
          Method = Common.Admin.Views.MethodConfiguration.LambdaMethod
          (
            (p) =>
            {
              // Accepts the class number under either SystemClassID or SystemClassId, trying the
              // first spelling first.
              int? systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
              Guid? primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);

              // Example: with SystemClassID 5 and a PrimaryKeyID present, both checks fail, and
              // the else branch saves a join whose ParentSystemClassID is 5 and whose ParentID is
              // that key. With only the key present, the first branch returns success at once.
              if (systemClassID == null)
                return Common.Lib.Validation.ValidationResult.Successful;
              else if (primaryKeyID == null)
                return Common.Lib.Validation.ValidationResult.Successful;
              else
              {
                // New(p) fills the join from the returned parameters; the two lines after it
                // overwrite the parent fields with the values checked above.
                var concern = Common.Lib.Application.GalsanexCrudApplicationLogicBase<PhoneNumberJoin, tw_PhoneNumberJoin, PhoneNumberJoin.Full, PhoneNumberJoin.App>.New(p);
                concern.ParentID = primaryKeyID.Value;
                concern.ParentSystemClassID = systemClassID.Value;

                // The result of Update is returned as the action's result, so validation failures
                // from the save are what the action reports.
                return Common.Lib.Application.GalsanexCrudApplicationLogic<PhoneNumberJoin, tw_PhoneNumberJoin, PhoneNumberJoin.Full, Guid, PhoneNumberJoin.App>.Update(concern);
              }
            }
          )
        };
        return action;
      }
    }

    /// <summary>
    /// Opens the nested ParentFinderView in a window, with command FIND, so an existing owner can
    /// be attached. The parameter map pairs this view's PhoneNumberID with ParentID.
    /// </summary>
    public Galsanex.Common.Admin.Views.ViewLinkConfiguration ParentFinder
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberJoinView.ParentFinderView);
        view.Command = "FIND";
        view.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.ParameterMapping = new Galsanex.Common.Lib.ParameterMap("PhoneNumberID", "ParentID");

        return view;
      }
    }
    /// <summary>
    /// Grid state for the joins of one phone number type. Rows come from GetByPhoneNumberTypeID,
    /// matched on PhoneNumberTypeID. The layout comes from ForPhoneNumberTypeForm through the
    /// shared string FORPHONENUMBERTYPEFORM.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration ForPhoneNumberType
    {
      get
      {
        var state = RunAdjustment(this.Grid);
        state.Command = "FORPHONENUMBERTYPE";
        state.LayoutCommand = "FORPHONENUMBERTYPEFORM";
        state.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "GetByPhoneNumberTypeID");
        state.OperatingOnTypeMatchPropertyName = "PhoneNumberTypeID";
        var types = state.OperatingOnTypes ?? new List<Type>();
        // The Contains check keeps PhoneNumber from being listed twice.
        if (!types.Contains(typeof(Galsanex.Platform.Application.PhoneNumber)))
          types.Add(typeof(Galsanex.Platform.Application.PhoneNumber));
        return state;
      }
    }
    /// <summary>
    /// Form for the type-scoped grid; its LayoutCommand must equal the one set in
    /// ForPhoneNumberType for the two to pair.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForPhoneNumberTypeForm
    {
      get
      {
        var layout = this.RunAdjustment(this.GridForm);
        layout.LayoutCommand = "FORPHONENUMBERTYPEFORM";

        // Adjusts the grid item. The type column goes, since the grid is scoped to one type. The
        // context-menu Delete becomes DeleteForPhoneNumberType titled Remove, and a double-click
        // opens the row's owner through EditParentDynamic.
        layout.Items.ChangeBy(a => a is Common.Admin.Views.GridConfiguration, (a) =>
        {
          var grid = (Common.Admin.Views.GridConfiguration)a;
          grid.ColumnSetup.RemoveBy("PhoneNumberTypeTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (x) =>
            {
              x.PropertyName = "DeleteForPhoneNumberType";
              x.Title = "Remove";
              return x;
            });
          grid.DoubleClickPropertyName = "EditParentDynamic";
          return grid;
        });
        // A sort is applied only when the layout has none, so an initial sort set earlier is kept.
        if (layout.InitialSort == null)
          AdjustGridSort(layout);

        // Places the edit-type link before Edit while that entry exists, and renames the toolbar's
        // Delete to match the context menu.
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPhoneNumberTypeForm"));
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPhoneNumberType");
        layout.Label = LabelConfiguration.TextOnly("Phone Number Joins");

        // The bottom toolbar can be null, so it is checked before Tree is removed.
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");

        // Focus goes to the first focusable field among the items as they stand after all changes
        // above.
        layout.FocusPropertyName = FirstFocusableField(layout.Items);

        return layout;
      }
    }
    /// <summary>
    /// Header placed first on NewForPhoneNumberTypeForm. The with block reads Title from the __view
    /// object in the template data.
    /// </summary>
    [Common.Admin.Views.TemplateField]
    public string NewForPhoneNumberTypeTemplate
    {
      get
      {
        return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New-record state for the type-scoped grid, shown with only an icon because the label text is
    /// null.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForPhoneNumberType
    {
      get
      {
        var state = this.RunAdjustment(this.New);
        state.Command = "NEWFORPHONENUMBERTYPE";
        state.LayoutCommand = "NEWFORPHONENUMBERTYPEFORM";
        state.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// The type field is removed, the label gets two format placeholders, and the header template
    /// goes in as the first item.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForPhoneNumberTypeForm
    {
      get
      {
        var layout = this.RunAdjustment(this.NewForm);
        layout.LayoutCommand = "NEWFORPHONENUMBERTYPEFORM";
        layout.Items.RemoveBy("PhoneNumberTypeID");
        layout.Label.Text = "Add {0} to {1}";
        layout.Items.InsertAt(0, Common.Admin.Views.FieldConfiguration.TemplateField("NewForPhoneNumberTypeTemplate"));
        // Wraps the PhoneNumberJoinID field in a plain fieldset with its own prompt, keeping the
        // same field at 95 percent width.
        layout.Items.ReplaceBy(x => x.PropertyName == "PhoneNumberJoinID",
          new Common.Admin.Views.FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly("Find an existing Phone Number Join or create a new one..."),
            Layout = Common.Admin.Views.FieldSetLayout.Plain,
            Items = new List<Common.Admin.Views.LayoutFieldConfiguration>
            {
              Common.Admin.Views.FieldConfiguration.Auto("PhoneNumberJoinID").WithSize(SizeConfiguration.Anchor95),
            }
          });
        // Save-and-continue is renamed to save-and-new, and the Enter key is bound to it.
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);

        return layout;
      }
    }

    /// <summary>
    /// Built from this.Delete, so it keeps the Removing... mask that the Delete override adds; only
    /// the command and the label text change.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForPhoneNumberType
    {
      get
      {
        var action = this.RunAdjustment(this.Delete);
        action.Command = "DELETEFORPHONENUMBERTYPE";
        action.Label.Text = "Remove";
        return action;
      }
    }

    /// <summary>
    /// Opens PhoneNumberTypeView for editing in a window and needs one selected row.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration EditForPhoneNumberTypeForm
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberTypeView);
        view.Command = "EDIT";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Edit Phone Number Type", "tw-icon-edit");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.RequiredAndEnableOn();
        return view;
      }
    }

    /// <summary>
    /// Opens PhoneNumberTypeView with command NEW, listing the "*" wildcard in IgnoreParameters as
    /// NewPhoneNumber does.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration NewPhoneNumberTypeForPhoneNumberType
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberTypeView);
        view.Command = "NEW";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Create New Phone Number Type", "tw-icon-edit");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.IgnoreParameters = new List<string> { "*" };
        return view;
      }
    }
    /// <summary>
    /// Same pattern as ForPhoneNumberType, but rows come from GetByPhoneNumberID and match on
    /// PhoneNumberID.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration ForPhoneNumber
    {
      get
      {
        var state = RunAdjustment(this.Grid);
        state.Command = "FORPHONENUMBER";
        state.LayoutCommand = "FORPHONENUMBERFORM";
        state.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "GetByPhoneNumberID");
        state.OperatingOnTypeMatchPropertyName = "PhoneNumberID";
        var types = state.OperatingOnTypes ?? new List<Type>();
        if (!types.Contains(typeof(Galsanex.Platform.Application.PhoneNumber)))
          types.Add(typeof(Galsanex.Platform.Application.PhoneNumber));
        return state;
      }
    }
    /// <summary>
    /// Mirrors ForPhoneNumberTypeForm for one phone number: the number column is dropped instead of
    /// the type column, and Delete becomes DeleteForPhoneNumber.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForPhoneNumberForm
    {
      get
      {
        var layout = this.RunAdjustment(this.GridForm);
        layout.LayoutCommand = "FORPHONENUMBERFORM";

        layout.Items.ChangeBy(a => a is Common.Admin.Views.GridConfiguration, (a) =>
        {
          var grid = (Common.Admin.Views.GridConfiguration)a;
          grid.ColumnSetup.RemoveBy("PhoneNumberTitle");
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (x) =>
          {
            x.PropertyName = "DeleteForPhoneNumber";
            x.Title = "Remove";
            return x;
          });
          grid.DoubleClickPropertyName = "EditParentDynamic";
          return grid;
        });
        if (layout.InitialSort == null)
          AdjustGridSort(layout);

        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPhoneNumberForm"));
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPhoneNumber");
        layout.Label = LabelConfiguration.TextOnly("Using this Phone Number");

        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");

        layout.FocusPropertyName = FirstFocusableField(layout.Items);

        return layout;
      }
    }
    /// <summary>
    /// Header for NewForPhoneNumberForm, showing the Number of the __view object.
    /// </summary>
    [Common.Admin.Views.TemplateField]
    public string NewForPhoneNumberTemplate
    {
      get
      {
        return "<div class='tw-info-header'> <b>{{#with __view}}{{Number}}{{/with}}</b></div>";
      }
    }

    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForPhoneNumber
    {
      get
      {
        var state = this.RunAdjustment(this.New);
        state.Command = "NEWFORPHONENUMBER";
        state.LayoutCommand = "NEWFORPHONENUMBERFORM";
        state.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    /// <summary>
    /// Drops the phone number field instead of the type field; the other steps match
    /// NewForPhoneNumberTypeForm.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForPhoneNumberForm
    {
      get
      {
        var layout = this.RunAdjustment(this.NewForm);
        layout.LayoutCommand = "NEWFORPHONENUMBERFORM";
        layout.Items.RemoveBy("PhoneNumberID");
        layout.Label.Text = "Add {0} to {1}";
        layout.Items.InsertAt(0, Common.Admin.Views.FieldConfiguration.TemplateField("NewForPhoneNumberTemplate"));
        layout.Items.ReplaceBy(x => x.PropertyName == "PhoneNumberJoinID",
          new Common.Admin.Views.FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly("Find an existing Phone Number Join or create a new one..."),
            Layout = Common.Admin.Views.FieldSetLayout.Plain,
            Items = new List<Common.Admin.Views.LayoutFieldConfiguration>
            {
              Common.Admin.Views.FieldConfiguration.Auto("PhoneNumberJoinID").WithSize(SizeConfiguration.Anchor95),
            }
          });
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);

        return layout;
      }
    }

    /// <summary>
    /// Like DeleteForPhoneNumberType, it inherits the Removing... mask from this.Delete.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForPhoneNumber
    {
      get
      {
        var action = this.RunAdjustment(this.Delete);
        action.Command = "DELETEFORPHONENUMBER";
        action.Label.Text = "Remove";
        return action;
      }
    }

    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration EditForPhoneNumberForm
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberView);
        view.Command = "EDIT";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Edit Phone Number", "tw-icon-edit");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.RequiredAndEnableOn();
        return view;
      }
    }

    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration NewPhoneNumberForPhoneNumber
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberView);
        view.Command = "NEW";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Create New Phone Number", "tw-icon-edit");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.IgnoreParameters = new List<string> { "*" };
        return view;
      }
    }
    /// <summary>
    /// Unlike the scoped states above, this one changes this.Grid directly instead of passing it
    /// through RunAdjustment. Rows come from GetByParentID, and the layout comes from
    /// ForParentForm.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration ForParent
    {
      get
      {
        var command = this.Grid;
        command.Command = "FORPARENT";
        command.LayoutCommand = "FORPARENTFORM";
        command.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "GetByParentID");
        return command;
      }
    }

    /// <summary>
    /// Grid form for one owner's joins. It drops the owner's columns and data fields and points row
    /// edits at the phone number. Like ForParent, it works on this.GridForm without RunAdjustment.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForParentForm
    {
      get
      {
        var layout = this.GridForm;
        layout.LayoutCommand = "FORPARENTFORM";
        // The owner columns go, and a double-click opens the phone number. An Edit Phone Number
        // entry is added after Edit, and Edit is retitled as editing the relationship.
        layout.Items.ChangeBy(a => a is Common.Admin.Views.GridConfiguration, (a) =>
        {
          var grid = (Common.Admin.Views.GridConfiguration)a;
          grid.ColumnSetup.RemoveBy("ParentID");
          grid.ColumnSetup.RemoveBy("ParentTitle");
          grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
          grid.DoubleClickPropertyName = "EditPhoneNumber";
          grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
          {
            PropertyName = "EditPhoneNumber",
            Title = "Edit Phone Number"
          });
          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", (x) =>
          {
            x.Title = "Edit Relationship to Phone Number";
            return x;
          });
          return grid;
        });

        // Sort is applied here without the null check that the scoped forms use.
        AdjustGridSort(layout);

        // The owner fields are removed from the data fields too, not only from the columns.
        var datafields = layout.DataFields;
        datafields.Remove("ParentID");
        datafields.Remove("ParentTitle");
        datafields.Remove("ParentSystemClassTitle");

        // Order matters here. EditPhoneNumber is inserted before Edit while that name still
        // exists; the next line renames Edit to EditForParent, after which this predicate would
        // match nothing.
        layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditPhoneNumber"));
        layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
        layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

        // NewForParent goes first on the toolbar and EditParentDynamic is removed;
        // CleanupToolbarList then rebuilds the toolbar list from the result.
        layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
        layout.TopToolbar.RemoveBy("EditParentDynamic");
        layout.Label = LabelConfiguration.TextOnly("Phone Number Joins");
        layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        return layout;
      }
    }

    /// <summary>
    /// New state for the owner grid, shown with only an icon; it changes this.New directly.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForParent
    {
      get
      {
        var action = this.New;
        action.Command = "NEWFORPARENT";
        action.LayoutCommand = "NEWFORPARENTFORM";
        action.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

        return action;
      }
    }

    /// <summary>
    /// New form for an owner. The owner fields are removed, and the phone number field is wrapped
    /// in a fieldset that prompts to find or create a number and takes focus.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForParentForm
    {
      get
      {
        var form = this.NewForm;

        form.LayoutCommand = "NEWFORPARENTFORM";
        form.Items.RemoveBy("ParentID");
        form.Items.RemoveBy("ParentSystemClassID");
        form.Items.ReplaceBy(x => x.PropertyName == "PhoneNumberID",
          new Common.Admin.Views.FieldSetConfiguration
          {
            Label = LabelConfiguration.TextOnly("Find an existing Phone Number or create a new one..."),
            Layout = Common.Admin.Views.FieldSetLayout.Plain,
            Items = new List<Common.Admin.Views.LayoutFieldConfiguration>
          {
            Common.Admin.Views.FieldConfiguration.Auto("PhoneNumberID").WithSize(SizeConfiguration.Anchor95),
          }
          });

        form.FocusPropertyName = "PhoneNumberID";

        return form;
      }
    }
    /// <summary>
    /// Edit state for the owner grid with an icon-only label, paired with EditForParentForm through
    /// EDITFORPARENTFORM.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForParent
    {
      get
      {
        var edit = this.Edit;
        edit.Command = "EDITFORPARENT";
        edit.LayoutCommand = "EDITFORPARENTFORM";
        edit.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
        return edit;
      }
    }

    /// <summary>
    /// Removes the owner fields from the edit form and marks its first field for focus.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForParentForm
    {
      get
      {
        var form = this.EditForm;
        form.LayoutCommand = "EDITFORPARENTFORM";
        form.Items.RemoveBy("ParentID");
        form.Items.RemoveBy("ParentSystemClassID");
        MarkFirstFocusField(form.Items);

        return form;
      }
    }

    /// <summary>
    /// Edit buttons that use this label show only the relation icon.
    /// </summary>
    public override LabelConfiguration EditButtonLabel
    {
      get
      {
        return LabelConfiguration.IconOnly("tw-icon-edit-relation");
      }
    }

    /// <summary>
    /// Opens PhoneNumberView in a window for the selected row. ForParentForm uses it for
    /// double-click and for a context-menu and toolbar entry.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration EditPhoneNumber
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberView);
        view.Command = "EDIT";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Edit Phone Number", "tw-icon-edit");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.RequiredAndEnableOn();
        return view;
      }
    }

    /// <summary>
    /// Opens PhoneNumberView with command NEW, with the "*" wildcard in IgnoreParameters.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.ViewLinkConfiguration NewPhoneNumber
    {
      get
      {
        var view = new Galsanex.Common.Admin.Views.ViewLinkConfiguration();
        view.ViewName = typeof(Galsanex.Platform.Application.Views.PhoneNumberView);
        view.Command = "NEW";
        view.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("Create New PhoneNumber", "tw-icon-addnew");
        view.Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window;
        view.IgnoreParameters = new List<string> { "*" };
        return view;
      }
    }

    /// <summary>
    /// Also derived from this.Delete, so it carries the Removing... mask; ForParentForm puts it in
    /// place of Delete.
    /// </summary>
    public Galsanex.Common.Admin.Views.ActionConfiguration DeleteForParent
    {
      get
      {
        var action = this.Delete;
        action.Command = "DELETEFORPARENT";
        action.Label.Text = "Remove";
        return action;
      }
    }
    /// <summary>
    /// Default grid columns. The zero-width entries carry row values that are not meant to be read
    /// on screen: the keys, and the EditorViewType, MapParentIDToOnEdit and EditParentCommand
    /// values that EditParentDynamic reads by name.
    /// </summary>
    public override
    List<Galsanex.Common.Admin.Views.GridColumnConfiguration>
    GridColumns
    {
      get
      {
        var columns = new FastColumnList();
        columns.Add(@"Default", 63);
        columns.Add(@"PhoneNumberJoinID", 0);
        columns.Add(@"PhoneNumberTitle", 200);
        columns.Add(@"PhoneNumberID", 0);
        columns.Add(@"Extension", 120);
        columns.Add(@"Emergency", 81);
        columns.Add(@"Note", 120);
        columns.Add(@"ParentID", 0);
        columns.Add(@"ParentTitle", 200);
        columns.Add(@"EditorViewType", 0);
        columns.Add(@"MapParentIDToOnEdit", 0);
        columns.Add(@"EditParentCommand", 0);
        columns.Add(@"ParentSystemClassID", 0);
        columns.Add(@"ParentSystemClassTitle", 100);

        return columns;
      }
    }

    public override string GridLabelText
    {
      get
      {
        return "Phone Number Joins";
      }
    }

    /// <summary>
    /// Rows start sorted by the phone number text, ascending.
    /// </summary>
    public override  SortBy GridInitialSort
    {
      get
      {
        return
            new  SortBy
            {
              PropertyName = "PhoneNumberTitle",
              Direction = SortDirection.ASC
            };
      }
    }

    /// <summary>
    /// Takes the base top toolbar, removes New, then runs Cleanup on the list.
    /// </summary>
    public override List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration> GridTopToolbar()
    {
      var toolbar = base.GridTopToolbar();
      toolbar.RemoveBy("New").Cleanup();
      return toolbar;
    }
    /// <summary>
    /// Opens each row's owner in that owner's own editor. The view comes from the row's
    /// EditorViewType and the command from EditParentCommand, and ParentID is paired with the name
    /// from MapParentIDToOnEdit. Example: if the class maps to a type whose first key is ItemID,
    /// that type's editor opens with EDIT and receives ParentID under ItemID.
    /// </summary>
    public Galsanex.Common.Admin.Views.StateConfiguration EditParentDynamic
    {
      get
      {
        var edit = this.Edit;
        edit.Command = "EDITPARENTDYNAMIC";
        edit.GetViewNameFromPropertyName = "EditorViewType";
        edit.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
        edit.GetCommandFromPropertyName = "EditParentCommand";
        edit.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
        return edit;
      }
    }


    public override string
    EditFormTitle
    {
      get
      {
        return
            "Edit relationship with Phone Number ";
      }
    }

    /// <summary>
    /// Header for the edit form. It shows the owner's class title and bolded title, then the phone
    /// number text, read from data fields that EditFormAdditionalDataFields adds.
    /// </summary>
    [Common.Admin.Views.TemplateField]
    public string HeaderForEdit
    {
      get
      {
        return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Phone Number:&nbsp;&nbsp;<b>{{PhoneNumberTitle}}</b></div>";
      }
    }

    /// <summary>
    /// Builds the edit form from the new-form fields: the override list if set, otherwise the
    /// adjusted NewFormFields. Traced with NewFormFields unchanged by the adjustment, the order
    /// becomes: header, button container, PhoneNumberTypeID, Note, Emergency, Extension, Default,
    /// then the modifiable fieldset.
    /// </summary>
    public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
    EditFormFields
    {
      get
      {
        var fields = (this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields));

        // Inserted at the top, then pushed to second place by the header insert below. Its button
        // opens the phone number editor with the first row selected automatically.
        fields.InsertAt(0, Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
          new List<LayoutFieldConfiguration>
          {
            Common.Admin.Views.FieldConfiguration.Button("EditForPhoneNumberForm").WithSelection(Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst())
          }
        ));
        fields.InsertAt(0, Common.Admin.Views.FieldConfiguration.TemplateField("HeaderForEdit"));
        // The number and the owner appear only in the header, so their editable fields are
        // dropped.
        fields.RemoveBy("PhoneNumberID");
        fields.RemoveBy("ParentID");
        fields.RemoveBy("ParentSystemClassID");
        
        fields.Add(GetModifiableFieldset("PhoneNumberJoinID"));
        return fields;
      }
    }

    /// <summary>
    /// Starts from the new form's extra fields (just PhoneNumberJoinID) and adds ten names, each
    /// once, giving eleven in that order. They include the audit fields and the titles that
    /// HeaderForEdit reads.
    /// </summary>
    public override
    string[]
    EditFormAdditionalDataFields
    {
      get
      {
        var fields = this.NewFormAdditionalDataFields;

        var list = fields.ToList();
        if (!list.Contains("Created"))
          list.Add("Created");
        if (!list.Contains("CreatedBy"))
          list.Add("CreatedBy");
        if (!list.Contains("Modified"))
          list.Add("Modified");
        if (!list.Contains("ModifiedBy"))
          list.Add("ModifiedBy");
        if (!list.Contains("ParentID"))
          list.Add("ParentID");
        if (!list.Contains("ParentSystemClassID"))
          list.Add("ParentSystemClassID");
        if (!list.Contains("ParentTitle"))
          list.Add("ParentTitle");
        if (!list.Contains("ParentSystemClassTitle"))
          list.Add("ParentSystemClassTitle");
        if (!list.Contains("PhoneNumberTitle"))
          list.Add("PhoneNumberTitle");
        if (!list.Contains("PhoneNumberTypeTitle"))
          list.Add("PhoneNumberTypeTitle");

        fields = list.ToArray();
        return
            fields;
      }

    }

    public override string
    NewFormTitle
    {
      get
      {
        return
            "Add relationship with Phone Number ";
      }
    }

    /// <summary>
    /// The eight new-form fields in display order. EditFormFields starts from this list when no
    /// override is set, so a field added here also reaches the edit form unless removed there.
    /// </summary>
    public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
    NewFormFields
    {
      get
      {
        return new List<LayoutFieldConfiguration>
            {
                Common.Admin.Views.FieldConfiguration.Auto("PhoneNumberID")
,
                Common.Admin.Views.FieldConfiguration.Auto("PhoneNumberTypeID")
,
                Common.Admin.Views.FieldConfiguration.Auto("ParentID")
,
                Common.Admin.Views.FieldConfiguration.Auto("ParentSystemClassID")
,
                Common.Admin.Views.FieldConfiguration.Auto("Note")
,
                Common.Admin.Views.FieldConfiguration.Auto("Emergency")
,
                Common.Admin.Views.FieldConfiguration.Auto("Extension")
,
                Common.Admin.Views.FieldConfiguration.Auto("Default")
            };
      }
    }

    /// <summary>
    /// The key is sent with the new form as data but is not shown as a field.
    /// </summary>
    public override
    string[]
    NewFormAdditionalDataFields
    {
      get
      {
        return
            new  string[]
            {
                "PhoneNumberJoinID",
            };
      }
    }

    public override LabelConfiguration DeleteLabel
    {
      get
      {
        return Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
      }
    }

    /// <summary>
    /// Adds a Removing... mask to the base delete; the scoped delete actions built from this.Delete
    /// inherit it.
    /// </summary>
    public override Galsanex.Common.Admin.Views.ActionConfiguration Delete
    {
      get
      {
        var action = base.Delete;
        action.Mask = "Removing...";
        return action;
      }
    }

    /// <summary>
    /// Finder that attaches an existing owner to a phone number by creating and saving a join.
    /// </summary>
    public class ParentFinderView :
      ParentFinderView<Galsanex.Platform.Application.PhoneNumberJoin, Galsanex.Platform.Application.PhoneNumber>
    {
      /// <summary>
      /// Builds the join from the incoming parameters. The owner comes from the arguments and the
      /// phone number from PrimaryKeyID, which falls back to Guid.Empty when missing; the save
      /// result is returned as is.
      /// </summary>
      public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(System.Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
      {
        var concern = Common.Lib.Application.GalsanexCrudApplicationLogicBase<PhoneNumberJoin, tw_PhoneNumberJoin, PhoneNumberJoin.Full, PhoneNumberJoin.App>.New(Parameters);
        concern.ParentID = ParentID;
        concern.ParentSystemClassID = ParentSystemClassID;
        concern.PhoneNumberID = Parameters.GetValueOr<System.Guid>("PrimaryKeyID", System.Guid.Empty);
        return Common.Lib.Application.GalsanexCrudApplicationLogic<PhoneNumberJoin, tw_PhoneNumberJoin, PhoneNumberJoin.Full, System.Guid, PhoneNumberJoin.App>.Update(concern);
      }

      /// <summary>
      /// Declares the join as the single type the finder operates on.
      /// </summary>
      public override List<Type> OperatingOnTypes
      {
        get
        {
          return new List<Type>
          {
            typeof(PhoneNumberJoin)
          };
        }
      }
      /// <summary>
      /// Pick-list creation inside the finder targets the join type.
      /// </summary>
      public class CreateByPickList :
        CreateByPickListBase
      {
        public override Type TargetType
        {
          get
          {
            return typeof(Galsanex.Platform.Application.PhoneNumberJoin);
          }
        }
      }
    }


    /// <summary>
    /// Compact join list for one owner, with quick add, an inline set-default button and an edit
    /// link to the phone number. It pairs PhoneNumberJoin with PhoneNumber through the Composite
    /// type and names itself as the last type argument.
    /// </summary>
    public class NiceView :
      Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase
      <
        Galsanex.Platform.Application.PhoneNumberJoin,
        Galsanex.Platform.Application.PhoneNumberJoin.Full,
        Galsanex.Platform.Application.PhoneNumberJoin.App,
        Galsanex.Platform.Application.Data.tw_PhoneNumberJoin,
        System.Guid,
        Galsanex.Platform.Application.PhoneNumber,
        Galsanex.Platform.Application.PhoneNumberJoin.Composite,
        System.Guid,
        Galsanex.Platform.Application.Views.PhoneNumberJoinView.NiceView
      >
    {
      /// <summary>
      /// The getter always returns Phone Number; the setter forwards the value to the base, but
      /// this getter does not read it back.
      /// </summary>
      public override string NiceQuickAddLabelText
      {
          get
          {
              return @"Phone Number";
          }
          set
          {
              base.NiceQuickAddLabelText = value;
          }
      }

      /// <summary>
      /// Appends a SetDefault button that shows on mouse-over and hides itself on rows whose
      /// Default is true, so only non-default numbers offer it.
      /// </summary>
      public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustNiceListItems(List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Items)
      {
          return
                  Items
                      .AddTo(
                          Common.Admin.Views.FieldConfiguration.Button("SetDefault")
                              .WithSize(SizeConfiguration.FlexValue(8))
                              .WithCssClass("tw-nice-button btn-minier")
                              .WithHideShow(Common.Admin.Views.HideShowConfiguration.ShowOnFormMouseOver)
                              .WithLabel(Common.Admin.Views.LabelConfiguration.IconAndQtip("tw-icon-default", "Make this the default phone number."))
                              .WithDataAwareness(new Common.Admin.Views.DataAwareChangeConfiguration { PropertyName = "Default", Value = true, Type = Common.Admin.Views.DataAwareChangeTypeEnum.HideThisElement })
                      );
      }
      /// <summary>
      /// Opens JoinConcernViewType, the phone number view, in a window with EDITFORJOIN, and needs
      /// a selected row.
      /// </summary>
      public override ViewLinkConfiguration EditThing
      {
        get
        {
          var link = new Galsanex.Common.Admin.Views.ViewLinkConfiguration
          {
            ViewName = this.JoinConcernViewType,
            Command = @"EDITFORJOIN",
            Label = Common.Admin.Views.LabelConfiguration.IconOnly("tw-icon-edit"),
            Launch = Galsanex.Common.Admin.Views.LaunchConfiguration.Window,
            Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequired()
          };
          return link;
        }
      }

      /// <summary>
      /// Precondition: Fields needs at least two items, since Fields[1] throws
      /// ArgumentOutOfRangeException on a shorter list. When the second item is a container, the
      /// type picklist goes first in it at flex 50; otherwise the list comes back unchanged.
      /// </summary>
      public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
      {
        var specialContainer = Fields[1] as Common.Admin.Views.ContainerConfiguration;
        if (specialContainer != null)
        {
          specialContainer.Items.InsertAt(0, Common.Admin.Views.FieldConfiguration.PicklistNoFinder("PhoneNumberTypeID").Flex(50));
        }

        return Fields;
      }

      /// <summary>
      /// Sends PhoneNumberTypeID and Default with the new form, so the picklist added above and the
      /// default flag are saved.
      /// </summary>
      public override List<string> AdjustNewFormDataFields(List<string> DataFields)
      {
        return DataFields.AddTo("PhoneNumberTypeID").AddTo("Default");
      }

      /// <summary>
      /// Saves also operate on Person, in addition to the base types.
      /// </summary>
      public override List<Type> SaveOperatingOnTypes
      {
        get
        {
          return base.SaveOperatingOnTypes.AddTo(typeof(Person));
        }
      }

      /// <summary>
      /// List rows carry the type key, type title, default flag and extension, which the template
      /// and the SetDefault button read.
      /// </summary>
      public override List<string> AdjustNiceListDataFields(List<string> Datafields)
      {
        return Datafields.AddTo("PhoneNumberTypeID").AddTo("PhoneNumberTypeTitle").AddTo("Default").AddTo("Extension");
      }

      /// <summary>
      /// Example: a row with number 555-0100, extension 12 and type Home shows the number, the
      /// default-item part, x12, then (Home) in bold. An empty extension or type skips its span,
      /// and an empty number renders nothing.
      /// </summary>
      public override string NiceListTemplate
      {

        get
        {
          return "{{#notEmpty PhoneNumberTitle}}<div class=\"tw-nice-list-item\">{{PhoneNumberTitle}}"+Common.Admin.Views.TemplateLibrary.DefaultItemTemplateString+"{{#notEmpty Extension}}<span>x{{Extension}}</span>{{/notEmpty}}{{#notEmpty PhoneNumberTypeTitle}}<span style=\"font-weight:bold;font-size: 0.9em\">&nbsp;({{PhoneNumberTypeTitle}})</span>{{/notEmpty}}</div>{{/notEmpty}}";
        }
      }

      /// <summary>
      /// Differs from the outer SetDefault: it calls SetDefaultFor, requires a selection with
      /// IsRequired, and shows only an icon.
      /// </summary>
      public Galsanex.Common.Admin.Views.ActionConfiguration SetDefault
      {
        get
        {
          var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
          action.Command = "SETDEFAULT";
          action.Label = Galsanex.Common.Admin.Views.LabelConfiguration.IconOnly("tw-icon-saveanddefaulttimes btn-minier");
          action.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.PhoneNumberJoin.App), "SetDefaultFor");
          action.OperatingOnTypes = new List<Type> { typeof(Galsanex.Platform.Application.PhoneNumberJoin) };
          action.CausesDataChange = true;
          action.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequired();
          return action;
        }
      }

      /// <summary>
      /// Same key attributes as the outer view's PhoneNumberJoinID.
      /// </summary>
      [Galsanex.Common.Lib.Application.PrimaryKey]
      [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewPrimaryKey)]
      [Galsanex.Common.Lib.Application.IsRequired]
      [Common.Admin.Views.NiceName("Phone Number Join")]
      [Common.Admin.Views.Sortable]

      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.Hidden]
      [Common.Admin.Views.Disabled]
      public virtual System.Guid PhoneNumberJoinID { get; set; }


      [Galsanex.Common.Lib.Application.ForeignKey(
        typeof(Galsanex.Platform.Application.PhoneNumber),
        "Number",
        "PhoneNumberTitle",
        "PhoneNumber")]
      [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PhoneNumber.PhoneNumberPickList), JITDisplayPropertyName = "PhoneNumberTitle", Mode = Galsanex.Common.Admin.Views.PicklistMode.ViewOnly)]
      [Galsanex.Common.Lib.Application.IsRequired]

      [Common.Admin.Views.NiceName("Phone Number")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]

      public virtual System.Guid PhoneNumberID { get; set; }

      [Galsanex.Common.Lib.Application.ForeignKey(
        typeof(Galsanex.Platform.Application.PhoneNumberType),
        "Title",
        "PhoneNumberTypeTitle",
        "Phone Number Type")]

      [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.FirstDatabaseValue)]
      [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PhoneNumberType.PhoneNumberTypePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.New)]
      [Galsanex.Common.Lib.Application.IsRequired]

      [Common.Admin.Views.NiceName("Phone Number Type")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]

      public virtual System.Guid PhoneNumberTypeID { get; set; }
      [Common.Admin.Views.NiceName("Note")]
      [Common.Admin.Views.Sortable]

      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.StringLength(1000)]
      [Galsanex.Common.Lib.Application.NewValue("")]

      [Common.Admin.Views.Searchable]
      public virtual string Note { get; set; }
      [Common.Admin.Views.NiceName("Emergency")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.NewValue(true)]

      public virtual bool Emergency { get; set; }
      [Common.Admin.Views.NiceName("Extension")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.StringLength(20)]
      [Galsanex.Common.Lib.Application.NewValue("")]

      [Common.Admin.Views.Searchable]
      public virtual string Extension { get; set; }
      [Common.Admin.Views.NiceName("Default")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.NewValue(false)]

      public virtual bool Default { get; set; }
      [Galsanex.Common.Lib.Application.IsRequired]

      [Common.Admin.Views.NiceName("Created")]
      [Common.Admin.Views.Sortable]

      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.Disabled]
      [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ProcedureGetDate)]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]

      public virtual System.DateTime Created { get; set; }
      [Common.Admin.Views.NiceName("Created By")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.Disabled]
      public virtual Nullable<System.Guid> CreatedBy { get; set; }
      [Galsanex.Common.Lib.Application.IsRequired]

      [Common.Admin.Views.NiceName("Modified")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.Disabled]
      [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ProcedureGetDate)]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]

      public virtual System.DateTime Modified { get; set; }
      [Common.Admin.Views.NiceName("Modified By")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.Disabled]

      public virtual Nullable<System.Guid> ModifiedBy { get; set; }

      /// <summary>
      /// Has no attributes, so unlike the outer view's property it is not marked as a data field.
      /// </summary>
      public string PhoneNumberTypeTitle { get; set; }
      /// <summary>
      /// Number text of up to 50 characters, required, starting empty, with SimilarityCheck set.
      /// </summary>
      [Galsanex.Common.Lib.Application.IsRequired]

      [Common.Admin.Views.NiceName("Number")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.StringLength(50)]
      [Galsanex.Common.Lib.Application.NewValue("")]
      [Galsanex.Common.Lib.Application.SimilarityCheck]

      [Common.Admin.Views.Searchable]
      public virtual string Number { get; set; }
      /// <summary>
      /// The second NiceName argument holds help text about hiding the number from directories.
      /// </summary>
      [Common.Admin.Views.NiceName("Do Not Publish", "Checking this box will hide this phone number from school directories.")]
      [Common.Admin.Views.Sortable]
      [Common.Admin.Views.DataField]

      [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
      [Common.Admin.Views.DoNotEncode]
      [Galsanex.Common.Lib.Application.NewValue(false)]

      public virtual bool DoNotPublish { get; set; }
      /// <summary>
      /// New rows start active, and the status is rendered as HTML spans.
      /// </summary>
      [Common.Admin.Views.NiceName("Active")]
      [Common.Admin.Views.Sortable]

      [Common.Admin.Views.DataField]
      [Common.Admin.Views.DoNotEncode]
      [Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>", "unknown")]
      [Galsanex.Common.Lib.Application.NewValue(true)]
      public virtual bool Active { get; set; }

      /// <summary>
      /// Adds PhoneNumber to the base grid's operating-on types; this needs the base list to be
      /// non-null.
      /// </summary>
      public override Common.Admin.Views.StateConfiguration Grid
      {
        get
        {
          var state = base.Grid;
          state.OperatingOnTypes.Add(typeof(Galsanex.Platform.Application.PhoneNumber));
          return state;
        }
      }

      /// <summary>
      /// A set override wins. Otherwise the App's SearchComposites overload taking a Guid and a
      /// QueryModifier is found by reflection, and GetMethod returns null when no such overload
      /// exists.
      /// </summary>
      public override Common.Admin.Views.MethodConfiguration GridMethodConfiguration
      {
        get
        {
          return OverrideGridMethodConfiguration ?? Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(PhoneNumberJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
        }
      }

      /// <summary>
      /// This property and the ones that follow return fixed values; their setters are empty, so
      /// assignments have no effect.
      /// </summary>
      public override Type MainViewType
      {
        get
        {
          return typeof(Galsanex.Platform.Application.Views.PhoneNumberJoinView);
        }
        set
        {
        }
      }

      public override Type JoinConcernViewType
      {
        get
        {
          return typeof(Galsanex.Platform.Application.Views.PhoneNumberView);
        }
        set
        {
        }
      }

      public override string JoinConcernTitlePropertyName
      {
        get
        {
          return "PhoneNumberTitle";
        }
        set
        {
        }
      }

      public override string QuickAddEmptyStringErrorMessage
      {
        get
        {
          return "Please provide a Phone Number!";
        }
        set
        {
        }
      }

      public override string QuickSaveMask
      {
        get
        {
          return "Saving Phone Number";
        }
        set
        {
        }
      }

      public override string AddLinkText
      {
        get
        {
          return "[+] Add Phone Number...";
        }
        set
        {
        }
      }

      /// <summary>
      /// Factory for a new join from the owner key and class number, bound to App.New as a method
      /// group.
      /// </summary>
      public override Func<Guid, int, Galsanex.Platform.Application.PhoneNumberJoin> MethodForNewJoinObject
      {
        get
        {
          return Galsanex.Platform.Application.PhoneNumberJoin.App.New;
        }
        set
        {
        }
      }

      /// <summary>
      /// Saves a join through the same generic Update that SaveParentFinderNew and
      /// ParentFinderView.OnSelect use.
      /// </summary>
      public override Func<Galsanex.Platform.Application.PhoneNumberJoin, Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject
      {
        get
        {
          return Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.PhoneNumberJoin, Data.tw_PhoneNumberJoin, Galsanex.Platform.Application.PhoneNumberJoin.Full, Guid, Galsanex.Platform.Application.PhoneNumberJoin.App>.Update;
        }
        set
        {
        }
      }

      /// <summary>
      /// Builds a composite from a key, a class number and a string, bound to App.NewComposite.
      /// </summary>
      public override Func<Guid, int, string, Galsanex.Platform.Application.PhoneNumberJoin.Composite> MethodForNewComposite
      {
        get
        {
          return Galsanex.Platform.Application.PhoneNumberJoin.App.NewComposite;
        }
        set
        {
        }
      }

      /// <summary>
      /// Saves a composite through App.UpdateComposite.
      /// </summary>
      public override Func<Galsanex.Platform.Application.PhoneNumberJoin.Composite, Common.Lib.Validation.ValidationResultCollection> MethodForUpdateComposite
      {
        get
        {
          return Galsanex.Platform.Application.PhoneNumberJoin.App.UpdateComposite;
        }
        set
        {
        }
      }
    }
  }
    
}
