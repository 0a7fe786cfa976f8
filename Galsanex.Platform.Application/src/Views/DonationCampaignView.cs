/*
 * Defines the admin view for donation campaigns: the record's fields as attributed properties, the
 * grid that lists them, and the add and edit forms. The grid starts from GridColumns, and then
 * AdjustGridDataFields and AdjustGridColumns add the IsPublic flag beside Active. The edit form
 * reuses the new-form layout, taken from OverrideNewFormItems if set and otherwise from
 * AdjustNewFormItems, and appends a tab of related subviews. EditFormAdditionalDataFields starts
 * from NewFormAdditionalDataFields and adds the four audit fields, so the edit form carries the
 * key plus Created, CreatedBy, Modified and ModifiedBy.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Action = System.Action;
using Exception = System.Exception;
using Type = System.Type;

namespace Galsanex.Platform.Application.Views {

    /// <summary>
    /// The Guid type argument matches the DonationCampaignID key property declared below.
    /// </summary>
    public class DonationCampaignView : CrudViewBaseSimple<DonationCampaign, DonationCampaign.Full, DonationCampaign.App, tw_DonationCampaign, Guid> {

        /// <summary>
        /// GridColumns does not list IsPublic, so it is added to the grid's data fields here. That
        /// keeps its value loaded for the column that AdjustGridColumns inserts.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields) {
            return DataFields.AddTo("IsPublic");
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(
            List<GridColumnConfiguration> Columns) {

            // The IsPublic column, 60 wide, goes directly after the column whose PropertyName is
            // Active. With GridColumns as declared, it lands after Active and becomes the last
            // column.
            return Columns.InsertAfter(
                item => item.PropertyName == "Active",
                GridColumnConfiguration.Simple("IsPublic", 60)
            );

        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) {

            // Only the first tab group is touched. If GetFirstTabs returns null, the reorder is
            // skipped, but the GoalAmount replacement below still runs.
            var tab = Fields.GetFirstTabs();
            if (tab != null) {
                // The tab items are passed through GetReorderedTabs with the donation and donation
                // template view types, in that order.
                tab.Items = tab.Items.GetReorderedTabs(new Type[] {
                    typeof(DonationView),
                    typeof(DonationTemplateView),
                });
            }

            // The generated GoalAmount field is swapped for a money field labelled Goal Amount,
            // matching the money template used for its grid column.
            return Fields.ReplaceBy(item => item.PropertyName == "GoalAmount", FieldConfiguration.MoneyField("GoalAmount", "Goal Amount", new MoneyFieldConfiguration()));
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields) {

            // A fixed layout is built in rows: title and code, begin and end dates, goal amount,
            // then the IsPublic and Active flags. The IsPublic field gets a custom label whose
            // quicktip is an HTML string explaining when to enable the flag.
            return new List<LayoutFieldConfiguration> {
                new Fast.Horizontal(new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Code"),
                }),
                new Fast.Horizontal(new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("BeginDate"),
                    FieldConfiguration.Auto("EndDate"),
                }),
                new Fast.Horizontal(new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("GoalAmount"),
                }),
                new Fast.Horizontal(new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("IsPublic")
                        .WithLabel(
                            LabelConfiguration.TextOnly("Allow on public web donation forms")
                                .WithQuicktip(
                                    "When this option is selected, this campaign may appear as an option that users can select on public web donation forms when making a donation." +
                                    "<br /><br />" +
                                    "<em>Note: You <strong>may not want to give users a choice</strong> about which campaign they wish to donate to. Often, you may want all donations submitted via the public web donation form to automatically be directed toward a specified campaign that you, the admin, determines (thus not giving users a choice). If this is your intention, then leave this option unchecked." +
                                    "<br /><br />" +
                                    "If you <strong>do wish for users to choose</strong> which campaign they want to donate to on the public web donation form, then check this box (make sure to check this box for all other campaigns you want users to be able to select as well). Additionally, there is one more step required to give users control over campaign selection on the public web form. You must also <strong>turn this ability on</strong> in your JalmeVo client settings. Go to System > Settings > Client Settings > Donations and check the box next to 'Allow user to choose campaign on public donation.'</em>"
                                )
                        ),
                    FieldConfiguration.Auto("Active"),
                })
            };

        }

        /// <summary>
        /// The key is generated as a new Guid for new records and is hidden and disabled, so users
        /// never edit it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Donation Campaign")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DonationCampaignID { get; set; }


        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }


        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public virtual string Code { get; set; }


        /// <summary>
        /// The begin and end dates are strings rather than DateTime, with ManagedDate. They default
        /// to the current UTC time and show as dates only.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
        [Searchable]
        public virtual string BeginDate { get; set; }


        [IsRequired]
        [NiceName("End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
        [Searchable]
        public virtual string EndDate { get; set; }


        /// <summary>
        /// The grid cell is rendered with the {{money GoalAmount}} template, so the decimal value
        /// is shown as money.
        /// </summary>
        [IsRequired]
        [NiceName("Goal Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money GoalAmount}}")]
        public virtual decimal GoalAmount { get; set; }


        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }


        /// <summary>
        /// This is required and defaults to true on new records. It displays as Yes or No, with
        /// unknown as the third value.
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
        /// Created and Modified default to UTC now and are disabled. CreatedBy and ModifiedBy are
        /// nullable Guids with no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public virtual DateTime Created { get; set; }


        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }


        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public virtual DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }


        public override List<GridColumnConfiguration> GridColumns {
            get {
                // The campaign ID column is listed with a width of 0. Title is the widest column
                // at 240.
                return new FastColumnList {
                {"Title", 240},
				{"DonationCampaignID", 0},
				{"GoalAmount", 120},
				{"BeginDate", 120},
				{"EndDate", 120},
				{"Code", 120},
				{"Active", 54},
                };
            }
        }

        public override string GridLabelText {
            get {
                return "Donation Campaigns";
            }
        }

        /// <summary>
        /// Grid rows first load sorted by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort {
            get {
                return new SortBy {
                		PropertyName="Title",
			            Direction=Common.Lib.Linq.SortDirection.Ascending,
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar() {
            // The base toolbar is kept, and an Active status picklist, 120 wide, is inserted after
            // the entry of type Hr.
            var list = base.GridTopToolbar();
            list.InsertAfter(
                t => t.Type == ToolbarItemType.Hr,
                ToolbarItemConfiguration.Picklist(
                    typeof(ActiveColumnFilter),
                    "Active",
                    PrimitiveType.Bool,
                    "By Active Status",
                    120
                )
            );
            return list;
        }

        public override string EditFormTitle {
            get {
                // {{Title}} is a template token, the same syntax used for GoalAmount's money
                // template.
                return "Edit Donation Campaign: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // The new-form layout is reused, so the add and edit forms share the same field
                // rows. OverrideNewFormItems takes precedence when it is not null.
                var fields = OverrideNewFormItems ??
				AdjustNewFormItems(NewFormFields);
                // The subview tab is appended to whichever list was chosen above. It is anchored
                // at 95% and 400 high. Each subview is filtered with the same FORDONATIONCAMPAIGN
                // key, and GetModifiableTab on DonationCampaignID comes last.
                fields.Add(
                    new TabConfiguration {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
			            Items = new List<LayoutFieldConfiguration> {
								SubviewConfiguration.SimpleAsFit("Donation Appeals", typeof (DonationAppealView), "FORDONATIONCAMPAIGN"),
								SubviewConfiguration.SimpleAsFit("Funds", typeof (FundView), "FORDONATIONCAMPAIGN"),
								SubviewConfiguration.SimpleAsFit("Donation Templates", typeof (DonationTemplateView), "FORDONATIONCAMPAIGN"),
								SubviewConfiguration.SimpleAsFit("Donations", typeof (DonationView), "FORDONATIONCAMPAIGN"),
								SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof (DonationRecurTemplateView), "FORDONATIONCAMPAIGN"),
								GetModifiableTab("DonationCampaignID"),
			            }
                    });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields {
            get {
                // For example, {"DonationCampaignID"} becomes DonationCampaignID, Created,
                // CreatedBy, Modified, ModifiedBy.
                var fields = NewFormAdditionalDataFields;
                List<string> list = fields.ToList();
                // Each audit field is added only if it is missing. This prevents duplicates if
                // NewFormAdditionalDataFields ever lists one of them.
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle {
            get {
                return "Add Donation Campaign";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                // These plain auto fields are what AdjustNewFormItems receives, and what
                // EditFormFields passes through it when no override is set.
                return new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("Title"),
						FieldConfiguration.Auto("Code"),
						FieldConfiguration.Auto("BeginDate"),
						FieldConfiguration.Auto("EndDate"),
						FieldConfiguration.Auto("GoalAmount"),
						FieldConfiguration.Auto("Active"),
						FieldConfiguration.Auto("IsPublic"),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields {
            get {
                // The key is sent with the new form even though no field in the layout shows it,
                // because it is hidden and disabled.
                return new[] {
					"DonationCampaignID"
                };
            }
        }


    }

}
