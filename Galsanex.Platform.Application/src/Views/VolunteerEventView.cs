/*
 * Configures the admin CRUD view for volunteer events. The attributed properties mirror the
 * event's database columns and carry markers for the key, required fields, defaults, sorting and
 * display. The overrides set up the grid, the add form and the edit form. The edit form reuses the
 * add form's field list and appends a tab of related subviews keyed on the event ID. Its extra
 * data fields extend the add form's with the Created and Modified audit columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {
    public partial class VolunteerEventView : CrudViewBaseSimple<VolunteerEvent, VolunteerEvent.Full, VolunteerEvent.App, tw_VolunteerEvent, System.Guid> {
//NEWPROPERTIESHERE_START 
        /// <summary>
        /// The database field "VolunteerEvent.VolunteerEventID"
        /// </summary>
        [PrimaryKey] 
        [NewValue(NewValue.SpecialValue.AutoGuid)] 
        [IsRequired] 
        [NiceName(@"Volunteer Event")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Hidden] 
        [Disabled] 
        public virtual System.Guid VolunteerEventID { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.Title"
        /// </summary>
        [IsRequired] 
        [NiceName(@"Title")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Searchable] 
        [StringLength(100)] 
        [NewValue("")] 
        public virtual string Title { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.Description"
        /// </summary>
        [NiceName(@"Description")] 
        [DataField] 
        [DoNotEncode] 
        [Searchable] 
        [IsTextArea] 
        [NewValue("")] 
        public virtual string Description { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.BeginDateTime"
        /// </summary>
        [IsRequired] 
        [NiceName(@"Begin Date Time")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [DatetimeDisplay(Display= Common.Lib.DatetimeDisplayEnum.ShowDateAsMediumWithTime)] 
        [ManagedDateTime] 
        [NewValue(NewValue.SpecialValue.Now)] 
        public virtual System.DateTime BeginDateTime { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.EndDateTime"
        /// </summary>
        [IsRequired] 
        [NiceName(@"End Date Time")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [DatetimeDisplay(Display= Common.Lib.DatetimeDisplayEnum.ShowDateAsMediumWithTime)] 
        [ManagedDateTime] 
        [NewValue(NewValue.SpecialValue.Now)] 
        public virtual System.DateTime EndDateTime { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.Created"
        /// </summary>
        [IsRequired] 
        [NiceName(@"Created")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        [NewValue(NewValue.SpecialValue.Now)] 
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.CreatedBy"
        /// </summary>
        [NiceName(@"Created By")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.Modified"
        /// </summary>
        [IsRequired] 
        [NiceName(@"Modified")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        [NewValue(NewValue.SpecialValue.Now)] 
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// The database field "VolunteerEvent.ModifiedBy"
        /// </summary>
        [NiceName(@"Modified By")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Overrides the GridColumns from CrudViewBase
        /// </summary>
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
        {
            get {
                // Every name added here matches a property on this class. The Created, Modified
                // and two "By" audit fields are left out of the grid.
                var output = new global::Galsanex.Common.Admin.Views.FastColumnList();
                output.Add("Title", 240);
                output.Add("VolunteerEventID", 0);
                output.Add("Description", 120);
                output.Add("BeginDateTime", 120);
                output.Add("EndDateTime", 120);
                return output;
            }
        }

        public override string GridLabelText{ 
            get {
                return "Volunteer Events";
            }
        }

        /// <summary>
        /// The grid opens ordered by Title from A to Z. Title is one of the properties marked
        /// Sortable.
        /// </summary>
        public override global::Galsanex.Common.Lib.Linq.SortBy GridInitialSort{ 
            get {
                return new global::Galsanex.Common.Lib.Linq.SortBy { PropertyName = "Title", Direction = global::Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        public override string EditFormTitle{ 
            get {
                // The {{Title}} placeholder takes the edited record's title. For example, an event
                // titled "Spring Cleanup" gives "Edit Volunteer Event: Spring Cleanup".
                return "Edit Volunteer Event: {{Title}}";
            }
        }

        public override System.Collections.Generic.List<global::Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields{ 
            get {
                // Starts from OverrideNewFormItems when it is non-null. Otherwise it starts from
                // NewFormFields passed through AdjustNewFormItems. Either way, the edit form shows
                // the add form's fields first, with the tab appended after them.
                var output = (OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields));
                // Both subviews open with the command "FORVOLUNTEEREVENT". The third tab item
                // comes from GetModifiableTab, which is given the key field name
                // "VolunteerEventID".
                output.Add(new TabConfiguration {
                    Size = SizeConfiguration.Anchor95AndHeight(400), 
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Activities", typeof(ActivityView), "FORVOLUNTEEREVENT"), 
                        SubviewConfiguration.SimpleAsFit("Volunteer Work Log Miscs", typeof(VolunteerWorkLogMiscView), "FORVOLUNTEEREVENT"),
                        GetModifiableTab("VolunteerEventID"),
                    }
                });
                return output;
            }
        }

        public override string[] EditFormAdditionalDataFields { get {
            // Copies the add form's extra fields into a list and appends each audit field only if
            // it is absent, so no name appears twice. With the current add-form array
            // {VolunteerEventID}, the result is VolunteerEventID, Created, CreatedBy, Modified,
            // ModifiedBy.
            var output = NewFormAdditionalDataFields;
            var list = output.ToList();
            if (!list.Contains("Created")) list.Add("Created");
            if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
            if (!list.Contains("Modified")) list.Add("Modified");
            if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
            output = list.ToArray();
            return output;
        } }

        public override string NewFormTitle{ 
            get {
                return "Add Volunteer Event";
            }
        }

        public override System.Collections.Generic.List<global::Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields{ 
            get {
                return new global::System.Collections.Generic.List<global::Galsanex.Common.Admin.Views.LayoutFieldConfiguration> {
                    // Only the fields a user enters are listed here. The key is carried as
                    // additional data, and the audit fields are added only for editing.
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("BeginDateTime"),
                    FieldConfiguration.Auto("EndDateTime"),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields{ 
            get {
                // The primary key travels with the form data instead of appearing as a visible
                // field. EditFormAdditionalDataFields builds on this array.
                return new string[] { 
                    "VolunteerEventID"
                };
            }
        }
    }
}
