/*
 * Configures the admin screens for thank-you records on the CrudViewBaseSimple base class: the
 * grid, the add form and the edit form. The attributed virtual properties declare each field's
 * label, length, default and picklist. The override members pick which of those fields each screen
 * shows and in what layout. The edit form adds tabs that list donations linked to the record
 * through subviews of DonationView. The grid gets an extra Complete data field and a toolbar
 * picklist bound to it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Lib;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The five generic arguments tie this view to the ThankYou model, its Full and App shapes, the
    /// tw_ThankYou table and a Guid key, which matches the type of ThankYouID.
    /// </summary>
    public class ThankYouView : CrudViewBaseSimple<ThankYou, ThankYou.Full, ThankYou.App, tw_ThankYou, Guid>
    {

        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired]
	    [NiceName("Thank You")]
		[Sortable]
        [DataField]
        [DoNotEncode]
		[Hidden]
        [Disabled]
		public virtual Guid ThankYouID { get; set; }

		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable()]
        [StringLength(100)]
        [NewValue("")]
		public virtual String Title { get; set; }

		[IsRequired, NiceName("Donation Type"), Sortable, DataField, DoNotEncode, Searchable()]
        [StringLength(50)]
        [NewValue("")]
        [DonationTypeForThankYouPickList()]
		public virtual String DonationType { get; set; }

		[IsRequired, NiceName("Thank You Type"), Sortable, DataField, DoNotEncode, Searchable()]
        [StringLength(50)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(ThankYouTypePickList), Mode = PicklistMode.DynamicByAnotherProperty, DynamicPropertyName = nameof(DonationType))]
		public virtual String ThankYouType { get; set; }

		[NiceName("Completed On", @"Note: Do not select a date here until AFTER you have completed the 'thank yous.' Selecting a 'Completed On' date indicates to the system that you are done generating the thank yous and have either created mailing labels for them, sent an email to them, or thanked them in some other way. If you have not finished the thank yous for this batch, then leave the Completed On field blank until you have finished them."), Sortable, DataField, DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
		public virtual String CompletedOn { get; set; }

		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode]
        [Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode]
        [Disabled]
		public virtual Guid? ModifiedBy { get; set; }


        [DataField] //this is only used for the grid
        public Boolean? Complete { get; set; }

        public ThankYouView() { }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Only the Title column is touched: ChangeWidth is given the name "Title" and width
            // 220, and the rest of the list is passed on as it came in.
            return Columns.ChangeWidth("Title", 220);
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList() {
                    { nameof(Title), 240 },
                    { nameof(ThankYouID), 0 },
                    { nameof(DonationType), 120 },
                    { nameof(ThankYouType), 120 },
                    { nameof(CompletedOn), 120 }
                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Thank Yous";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy {  PropertyName = nameof(Title), Direction = SortDirection.Ascending};
            }
        }

        public override string EditFormTitle
        {
            get
            {
                // The {{Title}} placeholder uses the same double-brace form as the field templates
                // in AdjustEditFormItems.
                return "Edit Thank You: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes precedence when it is not null; otherwise the
                // add-form layout from AdjustNewFormItems is reused as the start of this list.
                var NewFieldsList = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Each of the four subviews passes the same "FORTHANKYOU" key to DonationView and
                // gives WithMap the same first name, "ThankYouID". They differ only in the
                // donation property named second: InitialThankYouID, PledgeCompleteThankYouID,
                // YearEndThankYouID or RecurringGiftThankYouID. So one thank-you can be listed as
                // any of the four roles.
                NewFieldsList.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Donations using for Initial Thank You", typeof(DonationView), "FORTHANKYOU").WithMap(nameof(Donation.Full.ThankYouID), nameof(Donation.InitialThankYouID)),
                        SubviewConfiguration.SimpleAsFit("Donations using for Pledge Complete Thank You", typeof(DonationView), "FORTHANKYOU").WithMap(nameof(Donation.Full.ThankYouID), nameof(Donation.PledgeCompleteThankYouID)),
                        SubviewConfiguration.SimpleAsFit("Donations using for Year End Thank You", typeof(DonationView), "FORTHANKYOU").WithMap(nameof(Donation.Full.ThankYouID), nameof(Donation.YearEndThankYouID)),
                        SubviewConfiguration.SimpleAsFit("Donations using for Recurring Gift Thank You", typeof(DonationView), "FORTHANKYOU").WithMap(nameof(Donation.Full.ThankYouID), nameof(Donation.RecurringGiftThankYouID)),
                        GetModifiableTab(nameof(Donation.Full.ThankYouID))
                    }
                });
                return NewFieldsList;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the add form's extra fields and adds the four audit fields only when
                // they are missing, so no name appears twice. With the current add list {
                // "ThankYouID" }, the result is ThankYouID, Created, CreatedBy, Modified,
                // ModifiedBy.
                var Additional = NewFormAdditionalDataFields;
                var AdditionalList = Additional.ToList();
                if (!AdditionalList.Contains("Created"))
                    AdditionalList.Add("Created");
                if (!AdditionalList.Contains("CreatedBy"))
                    AdditionalList.Add("CreatedBy");
                if (!AdditionalList.Contains("Modified"))
                    AdditionalList.Add("Modified");
                if (!AdditionalList.Contains("ModifiedBy"))
                    AdditionalList.Add("ModifiedBy");
                Additional = AdditionalList.ToArray();
                return Additional;
            }
        }
        
        public override String NewFormTitle
        {
            get
            {
                return "Add Thank You";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Lists all four editable fields in the order Title, DonationType, ThankYouType,
                // CompletedOn; AdjustNewFormItems later replaces this list rather than rearranging
                // it.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(DonationType)),
                    FieldConfiguration.Auto(nameof(ThankYouType)),
                    FieldConfiguration.Auto(nameof(CompletedOn))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is sent as a data field without a visible control, which lets the value
                // from NewValue reach the save.
                return new String[] { nameof(ThankYouID) };
            }
        }


        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // The incoming Fields argument is not read; the layout is built from scratch as two
            // rows followed by a tab.
            var List = new List<LayoutFieldConfiguration>();

            List.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal { FieldConfiguration.Auto(nameof(DonationType)).WithTemplate(@"{{DonationType}}"), FieldConfiguration.Auto(nameof(ThankYouType)).WithTemplate(@"{{ThankYouType}}") }
                    )
                );

            List.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal { FieldConfiguration.Auto(nameof(Title)), FieldConfiguration.Auto(nameof(CompletedOn)) }
                    )
                );

            List.Add(new TabConfiguration
            {
                Items = new List<LayoutFieldConfiguration>
                {
                        SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORALLTHANKYOU"),
                        GetModifiableTab(nameof(ThankYouID))
                }
            });

            return List;
        }


        
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Fields is ignored here too, so the add form shows only DonationType and ThankYouType
            // in a single row. Title and CompletedOn from NewFormFields do not appear.
            return new List<LayoutFieldConfiguration>
                        {
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(
                                new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal { nameof(DonationType), nameof(ThankYouType) }
                            )
                        };
        }


        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Complete must be registered as a data field before the toolbar picklist below can
            // filter on it, because the grid only carries values it has listed.
            layout.DataFields.AddTo(nameof(Complete));

            // The picklist is bound by name to Complete with String as its primitive type and a
            // width of 160. The boolean flags and the trailing "false" string are passed
            // positionally and are not otherwise explained here.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ThankYouCompletedPickList), nameof(Complete), PrimitiveType.String, "By Completion Status", 160, false, false, false, true, "false"));

            return layout;
        }

    }
}
