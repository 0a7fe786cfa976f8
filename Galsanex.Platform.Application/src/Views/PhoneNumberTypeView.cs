/*
 * Defines the admin CRUD view for phone number types: attributes on each property set its key,
 * validation, sorting, search, new-record default and display, and the overridden members build
 * the grid, the new form and the edit form from those fields. The edit form reuses the new-form
 * field list and appends a tab holding a filtered phone-number-join subview and a modifiable tab.
 * The nested NiceView declares the same fields again for the compact quick-add variant and points
 * back to this class through MainViewType.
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
  public class PhoneNumberTypeView : CrudViewBaseSimple<PhoneNumberType, PhoneNumberType.Full, PhoneNumberType.App, tw_PhoneNumberType, Guid>
  {
    /// <summary>
    /// Key for the record: NewValue.SpecialValue.New supplies it for new records, and Hidden plus
    /// Disabled keep it off the editable layout. It still reaches forms through
    /// NewFormAdditionalDataFields.
    /// </summary>
    [PrimaryKey, NewValue(NewValue.SpecialValue.New), IsRequired, NiceName( "Phone Number Type" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public virtual Guid PhoneNumberTypeID { get; set; }

    /// <summary>
    /// Required and capped at 100 characters; it is also the initial grid sort and fills the
    /// {{Title}} placeholder in EditFormTitle.
    /// </summary>
    [IsRequired, NiceName("Title")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [StringLength(100)]
    [Searchable]
    [NewValue("")]
    public virtual string Title { get; set; }

    /// <summary>
    /// Starts as false on a new record, shown as Yes/No.
    /// </summary>
    [NiceName("Default")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(false)]
    public virtual bool Default { get; set; }

    /// <summary>
    /// Starts as true on a new record, unlike Default.
    /// </summary>
    [NiceName("Is Public")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(true)]
    public virtual bool IsPublic { get; set; }

    /// <summary>
    /// Disabled audit timestamp, set to the current time on a new record; edit forms receive it
    /// only through EditFormAdditionalDataFields.
    /// </summary>
    [IsRequired, NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue( NewValue.SpecialValue.Now )]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateShortTime)]
    public virtual DateTime Created { get; set; }

    /// <summary>
    /// Nullable and has no NewValue, so a new record starts without a creator.
    /// </summary>
    [NiceName( "Created By" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? CreatedBy { get; set; }

    [IsRequired, NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue( NewValue.SpecialValue.Now )]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateShortTime)]
    public virtual DateTime Modified { get; set; }

    [NiceName( "Modified By" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    /// <summary>
    /// Each class declares its own attributed properties, so a field added to the outer view must
    /// also be added here with matching attributes.
    /// </summary>
    public class NiceView : NiceCrudViewBase<PhoneNumberType, PhoneNumberType.Full, PhoneNumberType.App, tw_PhoneNumberType, Guid, NiceView>
    {
      [PrimaryKey, NewValue(NewValue.SpecialValue.New), IsRequired, NiceName( "Phone Number Type" )]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Hidden]
      [Disabled]
      public virtual Guid PhoneNumberTypeID { get; set; }

      [IsRequired, NiceName("Title")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [StringLength(100)]
      [Searchable]
      [NewValue("")]
      public virtual string Title { get; set; }

      [NiceName("Default")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [BoolDisplay("Yes", "No", "unknown")]
      [NewValue(false)]
      public virtual bool Default { get; set; }

      [NiceName("Is Public")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [BoolDisplay("Yes", "No", "unknown")]
      [NewValue(true)]
      public virtual bool IsPublic { get; set; }

      [IsRequired, NiceName("Created")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue( NewValue.SpecialValue.Now )]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateShortTime)]
      public virtual DateTime Created { get; set; }

      [NiceName( "Created By" )]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public virtual Guid? CreatedBy { get; set; }

      [IsRequired, NiceName("Modified")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue( NewValue.SpecialValue.Now )]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateShortTime)]
      public virtual DateTime Modified { get; set; }

      [NiceName( "Modified By" )]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public virtual Guid? ModifiedBy { get; set; }

      /// <summary>
      /// Read-only in effect: each read builds a new PhoneNumberType to get the id, and the empty
      /// setter discards incoming values so data binding cannot change it.
      /// </summary>
      [DataField]
      public int SystemClassID
      {
        get
        {
          return new PhoneNumberType().GetSystemClassId();
        }
        set
        {
        }
      }
      /// <summary>
      /// Quick add and fast-string lookups both map to Title, and an empty title is rejected with
      /// the message below.
      /// </summary>
      public override string FastStringMapsToPropertyName { get { return "Title"; } }
      public override string TitlePropertyName { get { return "Title"; } }
      public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; } }
      public override string QuickSaveMask { get { return "Saving..."; } }
      public override string AddLinkText { get { return "[+] Add new Phone Number Type"; } }
      public override Type MainViewType { get { return typeof(PhoneNumberTypeView); } }
      /// <summary>
      /// Reuses the main view's grid form label instead of defining one here.
      /// </summary>
      public override LabelConfiguration GridLabel
      {
        get
        {
          return MainViewObject.GridForm.Label;
        }
      }
    }
    public override bool UseQuickKeysForNewForm { get { return true; } }
    /// <summary>
    /// Column widths in order; the key column is listed with width 0.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList { { "Title", 240 }, { "PhoneNumberTypeID", 0 }, { "Default", 63 }, { "IsPublic", 72 }, }; } }
    public override string GridLabelText { get { return "Phone Number Types"; } }
    public override SortBy GridInitialSort {  get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }
    public override string EditFormTitle { get { return "Edit Phone Number Type: {{Title}}"; } }
    /// <summary>
    /// Starts from OverrideNewFormItems when set, otherwise the adjusted NewFormFields, so the edit
    /// form always shows the same editable fields as the new form, followed by one tab (95%
    /// anchored, 400 high) with the joins subview filtered by "FORPHONENUMBERTYPE".
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields { get { var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); items.Add(
      new TabConfiguration
      {
        Size = SizeConfiguration.Anchor95AndHeight(400),
        Items = new List<LayoutFieldConfiguration>
        {
          SubviewConfiguration.SimpleAsFit("Phone Number Joins", typeof(PhoneNumberJoinView), "FORPHONENUMBERTYPE"),
          GetModifiableTab("PhoneNumberTypeID"),
        },
      }
    ); return items; } }
    /// <summary>
    /// Copies the new-form data fields and adds each audit field only if absent, so duplicates
    /// never appear; with the current list the result is PhoneNumberTypeID, Created, CreatedBy,
    /// Modified, ModifiedBy.
    /// </summary>
    public override string[] EditFormAdditionalDataFields { get { var fields = NewFormAdditionalDataFields; var mutableList = fields.ToList(); if (!mutableList.Contains("Created")) mutableList.Add("Created"); if (!mutableList.Contains("CreatedBy")) mutableList.Add("CreatedBy"); if (!mutableList.Contains("Modified")) mutableList.Add("Modified"); if (!mutableList.Contains("ModifiedBy")) mutableList.Add("ModifiedBy"); fields = mutableList.ToArray(); return fields; } }
    public override string NewFormTitle { get { return "Add Phone Number Type"; } }
    /// <summary>
    /// Only the three user-editable fields; the key and audit fields are not laid out here.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>
    {
      FieldConfiguration.Auto("Title"),
      FieldConfiguration.Auto("Default"),
      FieldConfiguration.Auto("IsPublic"),
    }; } }
    /// <summary>
    /// Carries the key with the form data even though it has no visible field.
    /// </summary>
    public override string[] NewFormAdditionalDataFields { get { return new[]
    {
      "PhoneNumberTypeID",
    }; } }
  }
}
