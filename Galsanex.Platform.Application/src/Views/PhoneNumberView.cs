/*
 * Defines the admin CRUD view for phone numbers, pairing attributed field properties with grid,
 * toolbar and form configuration. Saving goes through a lambda that calls PhoneNumber.App.Update
 * and turns a FoundSimilar exception into a successful result carrying the similar record's data.
 * A second edit state and layout, EditForJoin and EditForJoinForm, are derived from the standard
 * Edit and EditForm and linked by the shared "EDITFORJOINFORM" layout command. The edit form adds
 * subviews listing joins and donor profiles that reference the number.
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
  public class PhoneNumberView : CrudViewBaseSimple<PhoneNumber, PhoneNumber.Full, PhoneNumber.App, tw_PhoneNumber, Guid>
  {
    /// <summary>
    /// Adjusts a copy of the Edit state to use the join-specific commands and load data through
    /// GetForPhoneNumberJoin; its LayoutCommand must match the one set in EditForJoinForm.
    /// </summary>
    public StateConfiguration EditForJoin { get { var e = RunAdjustment(Edit); e.Command = "EDITFORJOIN"; e.LayoutCommand = "EDITFORJOINFORM"; e.Method = MethodConfiguration.MethodInvoke( typeof( PhoneNumber.App ), "GetForPhoneNumberJoin" ); return e; } }
    public override MethodConfiguration SaveMethodConfiguration
    {
      get
      {
        // A missing PhoneNumberID falls back to Guid.Empty before Update is called.
        return MethodConfiguration.LambdaMethod(p =>
        {
          try
          {
            return PhoneNumber.App.Update(p.GetValueOr<Guid>("PhoneNumberID", Guid.Empty), p);
          }
          catch (Common.Lib.Application.FoundSimilar fse)
          {
            // Instead of failing, the save reports success and returns the matching record's
            // fields in Data.
            var vrc = Common.Lib.Validation.ValidationResultCollection.Success;
            vrc.Data = fse.SimilarObject.AsDictionary();
            return vrc;
          }
        });
      }
    }
    /// <summary>
    /// Same layout as EditForm plus PhoneNumberJoinID, so the join key travels with the form data.
    /// </summary>
    public LayoutConfiguration EditForJoinForm { get { var e = RunAdjustment(EditForm); e.LayoutCommand = "EDITFORJOINFORM"; e.DataFields.Add( "PhoneNumberJoinID" ); return e; } }

    [PrimaryKey, NewValue(NewValue.SpecialValue.New), IsRequired, NiceName( "Phone Number" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public virtual Guid PhoneNumberID { get; set; }

    /// <summary>
    /// Required, at most 50 characters, and flagged with SimilarityCheck.
    /// </summary>
    [IsRequired, NiceName("Number")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [StringLength(50)]
    [Searchable]
    [SimilarityCheck]
    [NewValue("")]
    public virtual string Number { get; set; }

    /// <summary>
    /// Optional and without a length limit.
    /// </summary>
    [NiceName("General Extension (leave blank if number is shared by multiple people)", "If this phone number is shared by multiple people, leave this field blank and instead use the table below to enter extensions for this number.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Searchable]
    [NewValue("")]
    public virtual string Extension { get; set; }

    [NiceName("Do Not Publish", "Checking this box will hide this phone number from school directories.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(false)]
    public virtual bool DoNotPublish { get; set; }

    /// <summary>
    /// Grid shows the state as HTML spans styled by the tw-active and tw-inactive classes; new
    /// records start active.
    /// </summary>
    [NiceName("Active")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
    [NewValue(true)]
    public virtual bool Active { get; set; }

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

    public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList { { "PhoneNumberID", 0 }, { "Number", 120 }, { "DoNotPublish", 108 }, { "Active", 54 }, }; } }
    public override string GridLabelText { get { return "Phone Numbers"; } }
    public override SortBy GridInitialSort {  get { return new SortBy { PropertyName = "Number", Direction = SortDirection.Ascending }; } }
#pragma warning disable 0618
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      var parentResult = base.GridTopToolbar();
      parentResult.InsertAfter(t => t.Type == ToolbarItemType.Search,
        ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
      return parentResult;
    }
#pragma warning restore 0618
    /// <summary>
    /// Saves also operate on PhoneNumberJoin in addition to PhoneNumber.
    /// </summary>
    public override List<Type> AdditionalSaveOperatingOnTypes { get { return new List<Type> { typeof(PhoneNumberJoin) }; } }
    public override string EditFormTitle { get { return "Edit Phone Number"; } }
    /// <summary>
    /// Same field list as the new form, plus a tab with joins using this number and donor profiles,
    /// the latter matched by mapping PhoneNumberID onto OverridePhoneNumberID.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields { get { var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); items.Add(
      new TabConfiguration
      {
        Size = SizeConfiguration.Anchor95AndHeight(400),
        Items = new List<LayoutFieldConfiguration>
        {
          SubviewConfiguration.SimpleAsFit("Using this Phone Number", typeof(PhoneNumberJoinView), "FORPHONENUMBER"),
          SubviewConfiguration.SimpleAsFit("Donor Profiles using for Override Phone Number", typeof(DonorProfileView), "FORPHONENUMBER").WithMap("PhoneNumberID", "OverridePhoneNumberID"),
          GetModifiableTab("PhoneNumberID"),
        },
      }
    ); return items; } }
    /// <summary>
    /// Appends the four audit fields to the new-form data fields, skipping any already present.
    /// </summary>
    public override string[] EditFormAdditionalDataFields { get { var fields = NewFormAdditionalDataFields; var mutableList = fields.ToList(); if (!mutableList.Contains("Created")) mutableList.Add("Created"); if (!mutableList.Contains("CreatedBy")) mutableList.Add("CreatedBy"); if (!mutableList.Contains("Modified")) mutableList.Add("Modified"); if (!mutableList.Contains("ModifiedBy")) mutableList.Add("ModifiedBy"); fields = mutableList.ToArray(); return fields; } }
    public override string NewFormTitle { get { return "Add Phone Number"; } }
    public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>
    {
      FieldConfiguration.Auto("Number"),
      FieldConfiguration.Auto("Extension"),
      FieldConfiguration.Auto("DoNotPublish"),
      FieldConfiguration.Auto("Active"),
    }; } }
    /// <summary>
    /// Only the key is sent as extra data on the new form; audit fields are added for editing.
    /// </summary>
    public override string[] NewFormAdditionalDataFields { get { return new[]
    {
      "PhoneNumberID",
    }; } }
  }
}
