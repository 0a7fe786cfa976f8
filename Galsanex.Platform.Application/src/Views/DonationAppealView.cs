/*
 * Configures the admin screens for donation appeals: the data fields with their validation and
 * display attributes, the grid, and the new and edit forms, all built on the shared CRUD view
 * base. Each Adjust method or override takes or replaces a piece of layout that the base class
 * builds. The ForDonationCampaign, NewForDonationCampaign, EditForDonationCampaign and
 * DeleteForDonationCampaign members add a second set of states for showing appeals inside one
 * donation campaign. Each starts from the matching default state via RunAdjustment and then
 * renames commands and trims fields. These states are tied together by literal command strings and
 * property names, so a rename in one place must be repeated wherever that string appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using tgc=Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using data=Galsanex.Platform.Application.Data;
using TText=System.String;

namespace Galsanex.Platform.Application.Views
{
  /// <summary>
  /// Admin view for listing, creating and editing donation appeals.
  /// </summary>
  public class DonationAppealView : CrudViewBaseSimple<DonationAppeal, DonationAppeal.Full, DonationAppeal.App, Galsanex.Platform.Application.Data.tw_DonationAppeal, System.Guid>
  {

    /// <summary>
    /// Reorders the edit form's tab panel and swaps GoalAmount for a money input; the tab panel
    /// that EditFormFields appends is the kind of item GetFirstTabs looks for.
    /// </summary>
    public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustEditFormItems(List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields)
    {
      // Reorder tabs
      TabConfiguration tabs = Fields.GetFirstTabs();
      // When the field list holds no tab panel, reordering is skipped and only the GoalAmount
      // replacement runs.
      if(tabs != null)
      {
       // Passes the DonationView and DonationTemplateView types to GetReorderedTabs, which
       // receives the subview types that EditFormFields puts in the panel.
       tabs.Items = tabs.Items.GetReorderedTabs( 
         typeof(DonationView),
         typeof(DonationTemplateView)
       );
      }

      // Replace GoalAmount with a money field
      return Fields.ReplaceBy(
        item => item.PropertyName == "GoalAmount",
        FieldConfiguration.MoneyField(
          "GoalAmount", 
          "Goal Amount",
          new MoneyFieldConfiguration()
        )
      );
    }

    /// <summary>
    /// Ignores the incoming Columns and always returns this fixed set of seven columns.
    /// </summary>
    public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
    {
      // A width of 0 keeps DonationAppealID in the grid data while giving it no visible width;
      // DonationCampaignTitle is filled through the ForeignKey attribute on DonationCampaignID.
      return new List<GridColumnConfiguration>(){
        GridColumnConfiguration.Simple("DonationAppealID", 0),
        GridColumnConfiguration.Simple("Title", 300),
        GridColumnConfiguration.Simple("GoalAmount", 100),
        GridColumnConfiguration.Simple("Code", 80),
        GridColumnConfiguration.Simple("Active", 80),
        GridColumnConfiguration.Simple("IsPublic", 80),
        GridColumnConfiguration.Simple("DonationCampaignTitle", 200),
      };
    }

    /// <summary>
    /// Adds a campaign filter to the grid's top toolbar and returns the same layout object it was
    /// given.
    /// </summary>
    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
      // The picklist filters on DonationCampaignID as a Guid, uses the DonationCampaign pick list
      // as its source, and is 100 wide with the label "By Campaign".
      layout.TopToolbar.Add( 
        ToolbarItemConfiguration.Picklist(
          typeof(DonationCampaign.DonationCampaignPickList),
          "DonationCampaignID",
          PrimitiveType.Guid,
          "By Campaign",
          100,
          true, false, false, true
        ) 
      );

      return layout;
    }

    /// <summary>
    /// Discards the incoming Fields and returns three horizontal rows: Title and Code, GoalAmount
    /// and campaign, then IsPublic and Active. EditFormFields reuses this result, so changes here
    /// show up on both forms.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields)
    {
      // The quicktip text is HTML, so the br, em and strong tags in it are markup rather than
      // literal text.
      return new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>(){
        new Galsanex.Common.Admin.Views.Fast.Horizontal(new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("Title"),
            FieldConfiguration.Auto("Code")
          }),
        new Galsanex.Common.Admin.Views.Fast.Horizontal(new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("GoalAmount"),
            FieldConfiguration.Auto("DonationCampaignID")
          }),
        new Galsanex.Common.Admin.Views.Fast.Horizontal( new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>(){
            FieldConfiguration.Auto("IsPublic")
            .WithLabel(
              LabelConfiguration.TextOnly("Allow on public web donation forms")
              .WithQuicktip( "When this option is selected, this appeal may appear as an option that users can select on public web donation forms when making a donation." + 
              "<br /><br />" + 
              "<em>Note: You <strong>may not want to give users a choice</strong> about which appeal they want associated with their donation. Often, you may want all donations submitted via the public web donation form to automatically be associated with a specified appeal that you, the admin, determines (thus not giving users a choice). If this is your intention, then leave this option unchecked." +
              "<br /><br />If you <strong>do wish for users to choose</strong> which appeal they want to associate with their donation on the public web donation form, then check this box (make sure to check this box for all other appeals you want users to be able to select as well). Additionally, there is one more step required to give users control over appeal selection on the public web form. You must also <strong>turn this ability on</strong> in your JalmeVo client settings. Go to System > Settings > Client Settings > Donations and check the box next to 'Allow user to choose appeal on public donation.'</em>")
            ),
            FieldConfiguration.Auto("Active")
          })
      };
    }

    /**
     * Datafields
     */

    [Galsanex.Common.Lib.Application.PrimaryKey]
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewPrimaryKey)]
    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Donation Appeal")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.Hidden()]
    [Galsanex.Common.Admin.Views.Disabled()]
    public virtual Guid DonationAppealID { get; set; }
    
    /// <summary>
    /// Title is required, searchable and limited to 100 characters.
    /// </summary>
    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Title")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Lib.Application.StringLength(100)]
    [Galsanex.Common.Admin.Views.Searchable]
    [Galsanex.Common.Lib.Application.NewValue("")]
    public virtual String Title { get; set; }

    
    /// <summary>
    /// Code is optional, searchable and limited to 50 characters.
    /// </summary>
    [Galsanex.Common.Admin.Views.NiceName("Code")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Lib.Application.StringLength(50)]
    [Galsanex.Common.Admin.Views.Searchable]
    [Galsanex.Common.Lib.Application.NewValue("")]
    public virtual String Code { get; set; }

    /// <summary>
    /// GoalAmount is shown in the grid through the money template helper; the edit form also swaps
    /// its input for a money field.
    /// </summary>
    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Goal Amount")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money GoalAmount}}")]
    public virtual Decimal GoalAmount { get; set; }

    /// <summary>
    /// New appeals start active; the grid renders the flag as a styled Active or Inactive span.
    /// </summary>
    [Galsanex.Common.Admin.Views.NiceName("Active")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
    [Galsanex.Common.Lib.Application.NewValue(true)]
    public virtual Boolean Active { get; set; }

    /// <summary>
    /// New appeals start with IsPublic set to true, so the checkbox on the new form starts checked.
    /// </summary>
    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Is Public")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
    [Galsanex.Common.Lib.Application.NewValue(true)]
    public virtual Boolean IsPublic { get; set; }

    /// <summary>
    /// Created is filled with the current time on new records and is disabled, so users cannot edit
    /// it.
    /// </summary>
    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Created")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.Disabled()]
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
    [Galsanex.Common.Lib.DatetimeDisplay(Display = tgc.DatetimeDisplayEnum.LocalLongDateTime12)]
    public virtual DateTime Created { get; set; }

    /// <summary>
    /// CreatedBy is nullable and has no NewValue attribute.
    /// </summary>
    [Galsanex.Common.Admin.Views.NiceName("Created By")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.Disabled()]
    public virtual Guid? CreatedBy { get; set; }

    [Galsanex.Common.Lib.Application.IsRequired]
    [Galsanex.Common.Admin.Views.NiceName("Modified")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.Disabled()]
    [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
    [Galsanex.Common.Lib.DatetimeDisplay(Display = tgc.DatetimeDisplayEnum.LocalLongDateTime12)]
    public virtual DateTime Modified { get; set; }

    [Galsanex.Common.Admin.Views.NiceName("Modified By")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    [Galsanex.Common.Admin.Views.Disabled()]
    public virtual Guid? ModifiedBy { get; set; }

    /// <summary>
    /// AlwaysAdd mode is set on the campaign picklist; the ForeignKey attribute supplies the
    /// campaign Title under the name DonationCampaignTitle.
    /// </summary>
    [PicklistField( 
      PicklistName=typeof(DonationCampaign.DonationCampaignPickList),
      Mode = PicklistMode.AlwaysAdd 
    )]
    [ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
    [Galsanex.Common.Admin.Views.NiceName("Donation Campaign")]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.DoNotEncode()]
    public virtual Guid? DonationCampaignID { get; set; }
    
    /// <summary>
    /// Holds the campaign title that comes through the foreign key on DonationCampaignID; it is
    /// searchable and sortable and is added to the edit form's extra data fields.
    /// </summary>
    [Galsanex.Common.Admin.Views.DataField()]
    [Galsanex.Common.Admin.Views.Sortable()]
    [Galsanex.Common.Admin.Views.Searchable]
    [Galsanex.Common.Admin.Views.NiceName("Donation Campaign")]
    public string DonationCampaignTitle { get; set; }

    /**
     * For Item View ... one for each view
     */

    /* Grid_States */
    public virtual Galsanex.Common.Admin.Views.StateConfiguration ForDonationCampaign { 
      // Builds the grid state for appeals scoped to one campaign, starting from the adjusted
      // default Grid state.
      get {
        // Start with Grid as default
        Galsanex.Common.Admin.Views.StateConfiguration state = RunAdjustment(Grid);
        // Change the command
        state.Command = "FORDONATIONCAMPAIGN";
        // Must equal the LayoutCommand set in ForDonationCampaignForm so that this state and its
        // layout stay paired.
        state.LayoutCommand = "FORDONATIONCAMPAIGNFORM";

        // Loads rows by calling GetByDonationCampaignID on DonationAppeal.App instead of the
        // default grid query.
        state.Method = MethodConfiguration.MethodInvoke(typeof(DonationAppeal.App), "GetByDonationCampaignID");
        // Names DonationCampaignID as the property matched against the record being operated on.
        state.OperatingOnTypeMatchPropertyName = "DonationCampaignID";

        return state;
      }
    }
    /// <summary>
    /// Builds the layout paired with ForDonationCampaign by changing a copy of the default grid
    /// form.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForDonationCampaignForm { 
      get { 
        // Start with GridForm as default
        Galsanex.Common.Admin.Views.LayoutConfiguration form = RunAdjustment(GridForm);
        // The same string as the LayoutCommand in ForDonationCampaign.
        form.LayoutCommand = "FORDONATIONCAMPAIGNFORM";

        // Edits only the items that are GridConfiguration instances; other layout items are left
        // alone.
        form.Items.ChangeBy(
          (LayoutFieldConfiguration a) => a is GridConfiguration, 
          (a) => {
            var g = (a as GridConfiguration);
            // Every row in this grid belongs to the same campaign, so the campaign title column is
            // dropped.
            g.ColumnSetup.RemoveBy("DonationCampaignTitle");
            // Points the context-menu Delete item at the DeleteForDonationCampaign property and
            // labels it Remove.
            g.ContextMenu.ChangeBy(
              (x) => (x.PropertyName == "Delete"),
              (x) => {
                x.PropertyName = "DeleteForDonationCampaign";
                x.Title = "Remove";
                return x;
              }
            );

            // Double-clicking a row opens the EditForDonationCampaign state, the name of the
            // property below.
            g.DoubleClickPropertyName = "EditForDonationCampaign";
            // Adds a second edit entry directly after Edit, keeping the original Edit item.
            g.ContextMenu.InsertAfter(
              (x) => x.PropertyName == "Edit",
              new ContextMenuConfiguration{
                PropertyName = "EditForDonationCampaign",
                Title = "Edit "
              }
            );

            // Runs after the insert. Only the original item still has PropertyName "Edit", so just
            // that one is relabelled and the inserted EditForDonationCampaign entry keeps its own
            // title.
            g.ContextMenu.ChangeBy(
              (x) => (x.PropertyName == "Edit"),
              (x) => {
                x.Title = "Edit Relationship to ";
                return x;
              }
            );
            
            return g;
          }
        );

        // The renamed toolbar button targets the NewForDonationCampaign property.
        form.TopToolbar.ChangePropertyName("New", "NewForDonationCampaign");

        // Calls AdjustGridSort only when the grid form has no initial sort yet, so an existing
        // sort is kept.
        if( form.InitialSort == null) AdjustGridSort(form);

        // Matches the context-menu rename above so the toolbar and the menu both use the scoped
        // delete.
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationCampaign");

        // Change the labels
        form.Label = LabelConfiguration.TextOnly("Donation Appeals");

        // remove trees
        if( form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        
        // Computed after every item change so that focus goes to a field in the final layout.
        form.FocusPropertyName = FirstFocusableField(form.Items);

        return form;
      }
    }    

    /// <summary>
    /// Inserted by name at the top of NewForDonationCampaignForm; the template reads Title from the
    /// __view object to name the campaign in the header.
    /// </summary>
    [TemplateField]
    public string NewForDonationCampaignTemplate { get { return 
        "<div class='tw-info-header'>Add Donation Appeal to Donation Campaign <b>{{#with __view}}{{Title}}{{/with}}</b></div>"
    ; } }
    /// <summary>
    /// Builds the new-item state used inside a campaign, starting from the adjusted New state.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForDonationCampaign { 
      get {
        // Start with New as default
        Galsanex.Common.Admin.Views.StateConfiguration state = RunAdjustment(New);
        // Change the command
        state.Command = "NEWFORDONATIONCAMPAIGN";
        // Must equal the LayoutCommand set in NewForDonationCampaignForm.
        state.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
        // Change the label
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); // No text
        return state;
      }
    }
    /// <summary>
    /// Builds the new form used from the campaign grid. It removes the campaign picker, adds the
    /// template header and wraps DonationAppealID in a search-and-create fieldset.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForDonationCampaignForm { 
      get { 
        // Start with NewForm as default
        Galsanex.Common.Admin.Views.LayoutConfiguration form = RunAdjustment(NewForm);
        // Change the command
        var replaceHiddenParam = new tgc.ParameterMap("DonationAppealTitle", "DonationAppealTitle");
        // The same string as the LayoutCommand in NewForDonationCampaign.
        form.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";

        // We do NOT allow changing the DonationCampaign if we're in a grid for a specific Donation Campaign
        form.Items.RemoveBy("DonationCampaignID");

        // Change the labels
        form.Label.Text = "Add Donation Appeal to Donation Campaign";

        // Insert Template Field Details
        form.Items.InsertAt( 0, FieldConfiguration.TemplateField("NewForDonationCampaignTemplate"));

        // Re-Render the DonationAppealID field as a search-and-create fieldset
        form.Items.ReplaceBy(
          (LayoutFieldConfiguration x) => x.PropertyName == "DonationAppealID",
          new FieldSetConfiguration{
            Label = LabelConfiguration.TextOnly("Find an existing Donation Appeal or create a new one..."),
            Layout = FieldSetLayout.FitToSearchAndCreate,
            Items = new List<LayoutFieldConfiguration>{
              FieldConfiguration.Auto("DonationAppealID").WithSize(SizeConfiguration.Anchor95)
            }
          }
        );
        // On Save, store and start a new one
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        // SaveNewAndNew is the name the toolbar item has only after the rename on the previous
        // line, so these two lines must stay in this order.
        form.TopToolbar.SetEnter("SaveNewAndNew"); // On 'Enter', save and continue with new DonationAppeal

        // Computed after the template header and fieldset are inserted, so focus lands on a field
        // in the final layout.
        form.FocusPropertyName = FirstFocusableField(form.Items);
        
        return form;
      }
    }

    /* Grid_States_Edit */
    public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForDonationCampaign { 
      // Builds the edit state used from the campaign grid, starting from the adjusted Edit state.
      get {
        // Start with edit as default
        Galsanex.Common.Admin.Views.StateConfiguration state = RunAdjustment(Edit);
        // Change the command
        state.Command = "EDITFORDONATIONCAMPAIGN";
        state.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
        // Shows only the edit icon, with no text.
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); // No text
        return state;
      }
    }
    /// <summary>
    /// Builds the edit form used from the campaign grid: the default edit form with the campaign
    /// picker removed.
    /// </summary>
    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForDonationCampaignForm { 
      get { 
        // Start with EditForm as default
        Galsanex.Common.Admin.Views.LayoutConfiguration form = RunAdjustment(EditForm);
        form.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
        // We do NOT allow changing the DonationCampaign if we're in a grid for a specific Donation Campaign
        form.Items.RemoveBy("DonationCampaignID");
        // Unlike the other scoped forms, this one calls MarkFirstFocusField on the items instead
        // of setting FocusPropertyName.
        MarkFirstFocusField(form.Items);
        return form;
      }
    }

    /* Grid_States_Delete */
    public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForDonationCampaign { 
      // Builds the scoped delete action that the context menu and toolbar renames in
      // ForDonationCampaignForm point to.
      get {
        // Start with delete as default
        var result = RunAdjustment(Delete);
        // Change the command
        result.Command = "DELETEFORDONATIONCAMPAIGN";
        // Writes into the Label that the default Delete action already has.
        result.Label.Text = "Remove";
        return result;
      }
    }

    /**
     * Development overrides/adjustments
     */

    public override List<GridColumnConfiguration> GridColumns { get{ 
      // A second column definition next to AdjustGridColumns. Here DonationAppealID also gets
      // width 0, and there is no campaign or IsPublic column.
      return new FastColumnList{
        {"Title", 240},
        {"DonationAppealID", 0}, // Hide
        {"GoalAmount", 120},
        {"Code", 120},
        {"Active", 54}
      };
    } }
    public override string GridLabelText { get { return "Donation Appeals"; } }
    /// <summary>
    /// Sorts the grid by Title at first; ForDonationCampaignForm calls AdjustGridSort only when
    /// InitialSort is still null.
    /// </summary>
    public override SortBy GridInitialSort { get { return new SortBy{ PropertyName = "Title" }; } }


    /* 
     * Top Toolbar
     */
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      // Starts from the base toolbar and adds the active-status filter after the item that matches
      // the Separator predicate.
      var top = base.GridTopToolbar();
      
      // The filter source is ActiveColumnFilter, applied to the Boolean Active field at width 120.
      top.InsertAfter( t => t.Type == ToolbarItemType.Separator,
        ToolbarItemConfiguration.Picklist(
          typeof(ActiveColumnFilter),
          "Active", // For Include Fields
          PrimitiveType.Boolean,
          "By Active Status",
          120,
          false, true, false, true, "true" // Set false if you want ALL records; set true if you want to filter on active-only by default
        ));

      return top;
    }


    /*There are 3 forms you must complete for a complete CRUD View:
     * 1) EditForm -- existing item initialization
     * 2) NewForm  -- new item initializaiton
     * 3) Grid     -- if you want anything other than a boring cookeie-cutter
    */
    
    /* There are two parts to an EditForm in this framework.  first, the header:
     * just the title of the form
    */
    public override string EditFormTitle { get { return "Edit Donation Appeal: {{Title}}"; } }
    
    /* Second, the fields for the edit form.*/
    public override List<LayoutFieldConfiguration> EditFormFields { get {
      // Uses OverrideNewFormItems when it is set, and otherwise the three rows from
      // AdjustNewFormItems, so both forms share one field layout.
      var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); // Piggy back on NewForm-fields 
      // Appends a 400-high tab panel of related subviews. Each subview is opened with the
      // FORDONATIONAPPEAL command, followed by the tab from GetModifiableTab keyed on
      // DonationAppealID.
      fields.Add(
        new TabConfiguration{
          Size = SizeConfiguration.Anchor95AndHeight(400),
          Items = new List<LayoutFieldConfiguration>{
            SubviewConfiguration.SimpleAsFit("Donation Templates", typeof(DonationTemplateView), "FORDONATIONAPPEAL"),
            SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONATIONAPPEAL"),
            SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof(DonationRecurTemplateView), "FORDONATIONAPPEAL"),
            GetModifiableTab("DonationAppealID")
          }
        }
      );
      // Returns the shared list with the tab panel appended.
      return fields;
    }}
    
    /* Third, the additional data fields for the edit form ... these data fields are autopopulated via properties with the DatafieldAttribute... */
    public override string[] EditFormAdditionalDataFields { get { 
      // Starts from the new form's extra fields; with the override below, that is just
      // DonationAppealID.
      var result = NewFormAdditionalDataFields.ToList();
      // Each Contains check skips names that are already present. With the current new-form list,
      // the result has six entries: DonationAppealID, Created, CreatedBy, Modified, ModifiedBy,
      // DonationCampaignTitle.
      if(!result.Contains("Created")) result.Add("Created");
      if(!result.Contains("CreatedBy")) result.Add("CreatedBy");
      if(!result.Contains("Modified")) result.Add("Modified");
      if(!result.Contains("ModifiedBy")) result.Add("ModifiedBy");
      if(!result.Contains("DonationCampaignTitle")) result.Add("DonationCampaignTitle");
      return result.ToArray();
    } }

    /* For the new-form, these same methods follow the same pattern.  The title: */
    public override string NewFormTitle { get { return "Add Donation Appeal"; } }

    /* The fields: */
    public override List<LayoutFieldConfiguration> NewFormFields { get {
      // A flat list of six fields. AdjustNewFormItems ignores its argument and returns its own
      // rows.
      return new List<LayoutFieldConfiguration> {
        FieldConfiguration.Auto("Title"),
        FieldConfiguration.Auto("Code"),
        FieldConfiguration.Auto("GoalAmount"),
        FieldConfiguration.Auto("Active"),
        FieldConfiguration.Auto("IsPublic"),
        FieldConfiguration.Auto("DonationCampaignID")  // operatingOn
      };
    }}
    
    /* and finally the additional fields */
    public override string[] NewFormAdditionalDataFields { get { 
      // Only the primary key is sent along with the new form beyond its visible fields.
      return new string [] { "DonationAppealID" }; 
    } }
   }
}
