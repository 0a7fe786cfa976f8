/*
 * Defines the admin screens for donation funds: the fund's data properties, the grid, the new and
 * edit forms, and a second set of states that list and edit funds inside one donation campaign.
 * The property attributes drive defaults, validation and display, while the overrides reshape the
 * layouts that CrudViewBaseSimple generates. Each campaign-scoped member starts from a base state,
 * layout or action through RunAdjustment and then changes its command strings. States and forms
 * are paired by a shared layout command: ForDonationCampaign and ForDonationCampaignForm both use
 * FORDONATIONCAMPAIGNFORM. The edit form reuses the new-form fields and adds a tab of related
 * subviews.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Transactions;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application.Views
{
    public class FundView : CrudViewBaseSimple<Fund, Fund.Full, Fund.App, tw_Fund, Guid>
    {
        /// <summary>
        /// Reorders the first tab group, if the field list has one, by passing the donation and
        /// donation-template view types to GetReorderedTabs. It then swaps the GoalAmount field for
        /// a money field. The null check skips the reorder when there is no tab group.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var firstTabs = Fields.GetFirstTabs();
            if (firstTabs != null)
            {
                firstTabs.Items = firstTabs.Items.GetReorderedTabs(typeof(DonationView), typeof(DonationTemplateView));
            }

            // Only the item whose PropertyName is GoalAmount is replaced, so it shows as a money
            // input labelled "Goal Amount". The other fields are passed through.
            return Fields.ReplaceBy(item => item.PropertyName == nameof(Fund.GoalAmount),
                                    FieldConfiguration.MoneyField(nameof(Fund.GoalAmount), "Goal Amount", new MoneyFieldConfiguration())
            );
        }

        public override LabelConfiguration GridLabel => LabelConfiguration.TextOnly("Donation Funds");

        /// <summary>
        /// Ignores the incoming Columns and returns a fixed set of columns. FundID gets width 0, so
        /// the key is in the grid data but takes no visible width. DonationCampaignTitle comes from
        /// Fund.Full, not from the plain Fund.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return new List<GridColumnConfiguration>
            {
                GridColumnConfiguration.Simple(nameof(Fund.FundID), 0),
                GridColumnConfiguration.Simple(nameof(Fund.Title), 300),
                GridColumnConfiguration.Simple(nameof(Fund.GoalAmount), 100),
                GridColumnConfiguration.Simple(nameof(Fund.Code), 80),
                GridColumnConfiguration.Simple(nameof(Fund.Active), 80),
                GridColumnConfiguration.Simple(nameof(Fund.IsPublic), 80),
                GridColumnConfiguration.Simple(nameof(Fund.Full.DonationCampaignTitle), 200),
            };
        }

        /// <summary>
        /// Adds a "By Campaign" picklist that filters on DonationCampaignID. The layout is changed
        /// in place and the same instance is returned.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.Add(
            ToolbarItemConfiguration.Picklist(typeof(DonationCampaign.DonationCampaignPickList), nameof(DonationCampaignID), PrimitiveType.Enum, "By Campaign", 100)
            );
            
            return layout;
        }

        /// <summary>
        /// Discards the incoming Fields and builds three horizontal rows: title and code, goal and
        /// campaign, then the public flag and active flag. The long quicktip on IsPublic explains
        /// that this flag only matters when fund choice is also switched on in client settings.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return new List<LayoutFieldConfiguration>
            {
                new Fast.Horizontal(new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Code))
                }),
                new Fast.Horizontal(new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(GoalAmount)),
                    FieldConfiguration.Auto(nameof(DonationCampaignID)),
                }),
                new Fast.Horizontal(new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(IsPublic))
                                 .WithLabel(
                            LabelConfiguration.TextOnly("Allow on public web donation forms")
                                              .WithQuicktip("When this option is selected, this fund may appear as an option that users can select on public web donation forms when making a donation.<br /><br /><em>Note: You <strong>may not want to give users a choice</strong> about which fund they wish to donate to. Often, you may want all donations submitted via the public web donation form to automatically be directed toward a specified fund that you, the admin, determines (thus not giving users a choice). If this is your intention, then leave this option unchecked.<br /><br />If you <strong>do wish for users to choose</strong> which fund they want to donate to on the public web donation form, then check this box (make sure to check this box for all other funds you want users to be able to select as well). Additionally, there is one more step required to give users control over fund selection on the public web form. You must also <strong>turn this ability on</strong> in your JalmeVo client settings. Go to System > Settings > Client Settings > Donations and check the box next to 'Allow user to choose fund on public donation.'</em>")),
                    FieldConfiguration.Auto(nameof(Active))
                })
            };
        }

        /// <summary>
        /// Key of the fund. Each new record gets a fresh Guid, and the field is hidden and disabled
        /// so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Fund")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid FundID { get; set; }

        /// <summary>
        /// Required, at most 100 characters, searchable, and starts as an empty string on new
        /// records.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Optional short code, at most 50 characters, searchable alongside Title.
        /// </summary>
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public virtual string Code { get; set; }

        /// <summary>
        /// Required. Grid cells render it through the money template helper instead of as a raw
        /// decimal.
        /// </summary>
        [IsRequired]
        [NiceName("Goal Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money GoalAmount}}")]
        public virtual decimal GoalAmount { get; set; }

        /// <summary>
        /// New funds start as active. The three BoolDisplay strings give the markup for true, false
        /// and unknown.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Required, and defaults to true on new records, so a new fund is offered on public forms
        /// unless the box is cleared.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// Audit timestamp set to the current time when a record is created. Disabled, so it is
        /// shown but not editable.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable audit field. It is disabled and has no NewValue, so this view never fills it
        /// in.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts at the current time like Created and is shown with date and time.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Optional link to a campaign, picked from a remote picklist. The ForeignKey attribute
        /// names the campaign's Title as the source for DonationCampaignTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
        [NiceName("Donation Campaign")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationCampaignID { get; set; }

        /// <summary>
        /// Display-only campaign title that the foreign key fills. Unlike the other fields it is
        /// not virtual and has no NewValue.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Donation Campaign")]
        public string DonationCampaignTitle { get; set; }

        /// <summary>
        /// Grid state for the funds of a single campaign. Rows are loaded by calling
        /// Fund.App.GetByDonationCampaignID. OperatingOnTypeMatchPropertyName links the parent
        /// campaign to each fund's DonationCampaignID.
        /// </summary>
        public virtual StateConfiguration ForDonationCampaign
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORDONATIONCAMPAIGN";
                state.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Fund.App), "GetByDonationCampaignID");
                state.OperatingOnTypeMatchPropertyName = nameof(DonationCampaignID);
                return state;
            }
        }

        public virtual LayoutConfiguration ForDonationCampaignForm
        {
            get
            {
                // Starts from the normal grid layout and sets the layout command that the
                // ForDonationCampaign state points to.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;
                    // Every row belongs to the same campaign here, so the campaign title column is
                    // dropped.
                    grid.ColumnSetup.RemoveBy(nameof(DonationCampaignTitle));
                    // The context-menu Delete becomes DeleteForDonationCampaign and is shown as
                    // "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForDonationCampaign);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForDonationCampaign);
                    // The new campaign-scoped edit entry is inserted before the original Edit is
                    // retitled. It has a different PropertyName, so the ChangeBy that follows
                    // matches only the original Edit.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                                 new ContextMenuConfiguration { PropertyName = nameof(EditForDonationCampaign), Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForDonationCampaign));
                // A default sort is applied only when the layout has none, so an existing sort is
                // kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForDonationCampaign));
                layout.Label = LabelConfiguration.TextOnly("Funds");
                // BottomToolbar can be null, so the Tree item is removed only when a toolbar
                // exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first focusable field after all the item changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField]
        public string NewForDonationCampaignTemplate => "<div class='tw-info-header'>Add Fund to Donation Campaign <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForDonationCampaign
        {
            get
            {
                // The standard new state with its own command pair and an add icon. The null text
                // makes it icon-only.
                var state = RunAdjustment(New);
                state.Command = "NEWFORDONATIONCAMPAIGN";
                state.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForDonationCampaignForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
                // The parent campaign supplies the link, so the campaign picker is removed from
                // this form.
                layout.Items.RemoveBy(nameof(DonationCampaignID));
                layout.Label.Text = "Add Fund to Donation Campaign";
                // The template header is placed at index 0 so it shows above every field.
                layout.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField(nameof(NewForDonationCampaignTemplate)));
                // The FundID item is replaced by a fieldset that holds the same field at 95%
                // anchor width, under a prompt to find an existing fund or create one.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(FundID),
                                       new FieldSetConfiguration
                                       {
                                           Label = LabelConfiguration.TextOnly("Find an existing Fund or create a new one..."),
                                           Layout = FieldSetLayout.Anchor,
                                           Items = new List<LayoutFieldConfiguration>
                                           {
                                               FieldConfiguration.Auto(nameof(FundID)).WithSize(SizeConfiguration.Anchor95)
                                           }
                                       });
                // Save-and-continue becomes save-and-new, and Enter is bound to it, so several
                // funds can be added to a campaign in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForDonationCampaign
        {
            get
            {
                // The standard edit state with its own command pair and an edit icon.
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORDONATIONCAMPAIGN";
                state.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForDonationCampaignForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
                // As in the new form, the campaign link stays fixed while editing inside a
                // campaign.
                layout.Items.RemoveBy(nameof(DonationCampaignID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForDonationCampaign
        {
            get
            {
                // The standard delete action with its own command and the label "Remove". Only the
                // command and label change.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORDONATIONCAMPAIGN";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// The grid column set in this override differs from AdjustGridColumns: Title comes first,
        /// and the campaign, code-only widths and public flag differ.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add(nameof(Title), 240);
                columns.Add(nameof(FundID), 0);
                columns.Add(nameof(Code), 120);
                columns.Add(nameof(GoalAmount), 120);
                columns.Add(nameof(Active), 54);
                return columns;
            }
        }

        public override string GridLabelText => "Funds";

        /// <summary>
        /// Default grid order is by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending };

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Builds on the base toolbar and inserts an active-status picklist filter after the
            // separator.
            var toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }

        public override string EditFormTitle => "Edit Fund: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is set, otherwise the adjusted new-form rows,
                // so both forms share one field layout. The tab added below holds
                // donation-template, donation and recurring-template subviews, each opened with
                // the FORFUND command, plus the tab from GetModifiableTab keyed by FundID.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Donation Templates", typeof(DonationTemplateView), "FORFUND"),
                        SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORFUND"),
                        SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof(DonationRecurTemplateView), "FORFUND"),
                        GetModifiableTab(nameof(FundID))
                    }
                });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and adds the audit fields and the
                // campaign title. The Contains checks stop duplicates. For example, ["FundID"]
                // becomes
                // ["FundID","Created","CreatedBy","Modified","ModifiedBy","DonationCampaignTitle"].
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains(nameof(Created))) fields.Add(nameof(Created));
                if (!fields.Contains(nameof(CreatedBy))) fields.Add(nameof(CreatedBy));
                if (!fields.Contains(nameof(Modified))) fields.Add(nameof(Modified));
                if (!fields.Contains(nameof(ModifiedBy))) fields.Add(nameof(ModifiedBy));
                if (!fields.Contains(nameof(DonationCampaignTitle))) fields.Add(nameof(DonationCampaignTitle));
                return fields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Fund";

        /// <summary>
        /// Flat field list. EditFormFields passes it to AdjustNewFormItems, which builds its own
        /// rows and does not read it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(Title)),
            FieldConfiguration.Auto(nameof(Code)),
            FieldConfiguration.Auto(nameof(GoalAmount)),
            FieldConfiguration.Auto(nameof(Active)),
            FieldConfiguration.Auto(nameof(IsPublic)),
            FieldConfiguration.Auto(nameof(DonationCampaignID))
        };

        /// <summary>
        /// FundID is sent with new-form data even though it is not shown as a field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(FundID) };
    }
}
