/*
 * Defines the admin CRUD view for distribution lists. Attributes on the properties describe each
 * data field, and property overrides describe the grid, the new form and the edit form. The edit
 * form reuses the new-form fields and appends a tab holding the users subview and a modifiable tab
 * keyed on DistributionListID. AdjustEditForm then swaps two tabs in that layout. Edit-form data
 * fields extend the new-form list with audit and title fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
    public class DistributionListView : CrudViewBaseSimple<DistributionList, DistributionList.Full, DistributionList.App, tw_DistributionList, Guid> {
        /// <summary>
        /// Mutates the given layout in place, exchanging the tab for the
        /// DistributionListJoinUserView subview with the AlertView tab, and returns the same
        /// instance.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
            layout.Items.SwapTabs(typeof(DistributionListJoinUserView), typeof(AlertView));
            return layout;
        }

        /// <summary>
        /// Primary key: new records get a fresh ID. It is hidden and disabled, so it is never typed
        /// in, yet it also carries foreign-key and picklist metadata pointing at
        /// DistributionListJoinUser.
        /// </summary>
        [DataField]
        [PrimaryKey]
        [ForeignKey(typeof(DistributionListJoinUser), "DistributionListJoinUserID", "DistributionListTitle", "DistributionList")]
        [PicklistField(PicklistName = typeof(DistributionListJoinUser.DistributionListJoinUserPickList), Mode = PicklistMode.Full)]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Distribution List")]
        [Sortable]
        [Hidden]
        [Disabled]
        [DoNotEncode]
        public virtual Guid DistributionListID { get; set; }

        /// <summary>
        /// Not required and with no new value; it only reaches the edit form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Distribution List")]
        public string DistributionListTitle { get; set; }

        /// <summary>
        /// Required, at most 100 characters, and starts empty. It is the only field on the new form
        /// and the grid's initial sort key.
        /// </summary>
        [DataField]
        [IsRequired]
        [StringLength(100)]
        [NewValue("")]
        [NiceName("Title")]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        public virtual string Title { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on new records and are disabled,
        /// so users cannot edit them.
        /// </summary>
        [DataField]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [Sortable]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
        [DoNotEncode]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, with no default set here.
        /// </summary>
        [DataField]
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        [DoNotEncode]
        public virtual Guid? CreatedBy { get; set; }

        [DataField]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [Sortable]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
        [DoNotEncode]
        public virtual DateTime Modified { get; set; }

        [DataField]
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        [DoNotEncode]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns {
            get {
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                // A width of 0 keeps the key in the grid's column list without giving it display
                // width.
                columns.Add("DistributionListID", 0);
                return columns;
            }
        }

        public override string GridLabelText {
            get { return "Distribution Lists"; }
        }

        public override SortBy GridInitialSort {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.ASC }; }
        }

        public override string EditFormTitle {
            // {{Title}} is a placeholder referring to the Title field.
            get { return "Edit Distribution List: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // Uses OverrideNewFormItems when it is not null; otherwise it passes the new-form
                // fields through AdjustNewFormItems. The tab below is appended to whichever list
                // results.
                var layout = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The "FORDISTRIBUTIONLIST" argument is passed to the users subview;
                // GetModifiableTab is keyed on DistributionListID.
                layout.Add(new TabConfiguration() {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Users in this Distribution List", typeof(DistributionListJoinUserView),"FORDISTRIBUTIONLIST"),
                        GetModifiableTab("DistributionListID")
                    }
                });

                return layout;
            }
        }

        public override string[] EditFormAdditionalDataFields {
            get {
                // Starts from the new-form list. The Contains checks prevent duplicate names, so
                // the result is DistributionListID, Created, CreatedBy, Modified, ModifiedBy,
                // DistributionListTitle, in that order.
                var additional = NewFormAdditionalDataFields;
                var list = additional.ToList();

                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("DistributionListTitle")) list.Add("DistributionListTitle");

                additional = list.ToArray();

                return additional;
            }
        }

        public override string NewFormTitle {
            get { return "Add Distribution List"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("Title")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields {
            get {
                // The key is the only extra data field on the new form, and the edit form's list
                // builds on it.
                return new string[] { "DistributionListID" };
            }
        }
    }
}
