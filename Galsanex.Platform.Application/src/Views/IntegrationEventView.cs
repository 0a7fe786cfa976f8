/*
 * Defines an admin CRUD view over integration event records, keyed by a Guid, on top of
 * CrudViewBaseSimple. The grid is made view-only: the New and Delete buttons are removed, Edit is
 * relabelled View, and a one-entry context menu opens the same action. The edit form swaps its
 * toolbar for Close and its fields for read-only templates, then re-adds the first tabs item from
 * the original layout. The attributed properties describe the stored fields. The column and field
 * lists feed the base class, and EditFormFields is built from the new-form list plus a tab with
 * mapping logs and a modifiable tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// The last type argument is Guid, matching the IntegrationEventID primary key below.
    /// </summary>
    public class IntegrationEventView : CrudViewBaseSimple<
        IntegrationEvent, IntegrationEvent.Full, IntegrationEvent.App,
        Data.tw_IntegrationEvent, Guid>
    {
        /// <summary>
        /// Mutates the layout it is given and returns that same instance, so callers see the
        /// changes either way.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
            layout.TopToolbar.RemoveBy("New");
            // The Edit button is kept for its action, but its label and icon say View, since the
            // edit form shows templates rather than inputs.
            layout.TopToolbar.ChangeBy("Edit", y => y.WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view")));
            layout.TopToolbar.RemoveBy("Delete");
            // Sorts the grid newest first by OccurredAt.
            layout.InitialSort = new SortBy() { Direction = SortDirection.Descending, PropertyName = nameof(IntegrationEvent.OccurredAt) };
            
            // Only the first grid gets the context menu; if no grid is found, the layout is
            // returned with just the toolbar and sort changes.
            var gridView = layout.Items.GetFirstGrid();
            if (gridView != null) {
                gridView.ContextMenu = new List<ContextMenuConfiguration>() {
                    new ContextMenuConfiguration() {
                        // Refers to the toolbar's Edit action by name, so right-clicking a row
                        // opens the same view form as the relabelled button.
                        PropertyName = "Edit",
                        Title = "View",
                        IconClass = "tw-icon-quick-view"
                    }
                };
            }
            return layout;
        }
        /// <summary>
        /// Turns the edit form into a read-only display; the only toolbar action left is Close.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
            layout.Label = LabelConfiguration.TextOnly("View Integration Event");
            layout.TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close")
            };
            // Set so the form's dirty state is ignored when it closes.
            layout.IgnoreDirty = true;
            // Read before Items is replaced, because the new list would otherwise lose the tabs;
            // it is appended last so it sits under the detail rows.
            var tabs = layout.Items.GetFirstTabs();
            // Each FH row holds three template fields filled from {{Property}} placeholders. The
            // last row carries an empty template so it still has three entries.
            layout.Items = new List<LayoutFieldConfiguration>() {
                new FH(new FFH() {
                    FieldConfiguration.TemplateField("<h4>Occurred At</h4>{{date OccurredAt \"m/d/Y  h:ia\"}}"),
                    FieldConfiguration.TemplateField("<h4>Action</h4>{{Action}}"),
                    FieldConfiguration.TemplateField("<h4>Status</h4>{{Status}}")
                }),
                new FH(new FFH() {
                    FieldConfiguration.TemplateField("<h4>Status Log</h4>{{StatusLog}}"),
                    FieldConfiguration.TemplateField("<h4>Notes</h4>{{Notes}}"),
                    FieldConfiguration.TemplateField("<h4>Username</h4>{{Username}}")
                }),
                new FH(new FFH() {
                    FieldConfiguration.TemplateField("<h4>Occurred Via</h4>{{OccurredVia}}"),
                    FieldConfiguration.TemplateField("<h4>Occurred Via Namespace</h4>{{OccurredViaNamespace}}"),
                    FieldConfiguration.TemplateField("<h4>Occurred Via Version</h4>{{OccurredViaVersion}}")
                }),
                new FH(new FFH() {
                    FieldConfiguration.TemplateField("<h4>IP Address</h4>{{IPAddress}}"),
                    FieldConfiguration.TemplateField("<h4>Rollback?</h4>{{IsRollback}}"),
                    FieldConfiguration.TemplateField("")
                }),
                tabs
            };
            return layout;
        }

        /// <summary>
        /// A new Guid is supplied for new records; the key is hidden and disabled, so users never
        /// type it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired]
        [NiceName("Integration Event"), Sortable]
        [DataField, DoNotEncode]
        [Hidden, Disabled]
        public virtual Guid IntegrationEventID { get; set; }

        /// <summary>
        /// Required and managed. The grid shows it as date and 24-hour time, while the edit form's
        /// template applies its own date format.
        /// </summary>
        [IsRequired]
        [NiceName("Occurred At"), Sortable]
        [DataField, DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime24Hour)]
        [ManagedDate]
        public virtual DateTime OccurredAt { get; set; }

        /// <summary>
        /// A text area with no StringLength limit, unlike Status; it starts as an empty string.
        /// </summary>
        [IsRequired]
        [NiceName("Action"), Searchable]
        [DataField, DoNotEncode]
        [IsTextArea, NewValue("")]
        public virtual String Action { get; set; }

        /// <summary>
        /// Required and capped at 50 characters, with an empty string as its new value.
        /// </summary>
        [IsRequired]
        [NiceName("Status"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(50), NewValue("")]
        public virtual String Status { get; set; }

        /// <summary>
        /// Not required; StatusLog and Notes are free-text areas with no length cap.
        /// </summary>
        [NiceName("Status Log"), Searchable]
        [DataField, DoNotEncode]
        [IsTextArea, NewValue("")]
        public virtual String StatusLog { get; set; }

        [NiceName("Notes"), Searchable]
        [DataField, DoNotEncode]
        [IsTextArea, NewValue("")]
        public virtual String Notes { get; set; }

        /// <summary>
        /// Required and capped at 100 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Username"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(100), NewValue("")]
        public virtual String Username { get; set; }

        [IsRequired]
        [NiceName("Occurred Via"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(50), NewValue("")]
        public virtual String OccurredVia { get; set; }

        /// <summary>
        /// Optional and capped at 255, the longest limit among the string fields.
        /// </summary>
        [NiceName("Occurred Via Namespace"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(255), NewValue("")]
        public virtual String OccurredViaNamespace { get; set; }

        [NiceName("Occurred Via Version"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(50), NewValue("")]
        public virtual String OccurredViaVersion { get; set; }

        /// <summary>
        /// Required and capped at 50 characters.
        /// </summary>
        [IsRequired]
        [NiceName("IP Address"), Searchable, Sortable]
        [DataField, DoNotEncode]
        [StringLength(50), NewValue("")]
        public virtual String IPAddress { get; set; }

        /// <summary>
        /// New records start with IsRollback set to true; it displays as Yes or No, with "unknown"
        /// as the third display text.
        /// </summary>
        [IsRequired]
        [NiceName("Is Rollback"), Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean IsRollback { get; set; }

        /// <summary>
        /// Audit fields are disabled and left out of NewFormFields; EditFormAdditionalDataFields
        /// adds them so they travel with the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record can exist without a recorded creator.
        /// </summary>
        [NiceName("Created By"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A new list is built on each get. The key column has width 0, so it is listed but takes
        /// no width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList {
            { nameof(IntegrationEvent.IntegrationEventID), 0 },
            { nameof(IntegrationEvent.OccurredAt), 120 },
            { nameof(IntegrationEvent.Action), 120 },
            { nameof(IntegrationEvent.Status), 120 },
            { nameof(IntegrationEvent.StatusLog), 120 },
            { nameof(IntegrationEvent.Notes), 120 },
            { nameof(IntegrationEvent.Username), 120 },
            { nameof(IntegrationEvent.OccurredVia), 120 },
            { nameof(IntegrationEvent.OccurredViaNamespace), 120 },
            { nameof(IntegrationEvent.OccurredViaVersion), 120 },
            { nameof(IntegrationEvent.IPAddress), 120 },
            { nameof(IntegrationEvent.IsRollback), 90 }
        };
        public override String GridLabelText => "Integration Events";
        /// <summary>
        /// Sort exposed through this property; AdjustGridForm sets its own sort on the layout
        /// separately.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = nameof(IntegrationEvent.OccurredAt), Direction = SortDirection.Ascending };

        public override String EditFormTitle => "Edit Integration Event";
        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from AdjustNewFormItems
        /// applied to NewFormFields. It then appends one tab sized to anchor 95 with height 400.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                var items = this.OverrideNewFormItems ?? this.AdjustNewFormItems(NewFormFields);
                // The tab holds the IntegrationMappingLogView subview under the
                // "FORINTEGRATIONEVENT" key, plus a modifiable tab mapped to IntegrationEventID.
                // AdjustEditForm keeps the first tabs item it finds.
                items.Add(new TabConfiguration() {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Integration Mapping Logs", typeof(IntegrationMappingLogView), "FORINTEGRATIONEVENT"),
                        GetModifiableTab(
                            MapToPrimaryKeyID: nameof(IntegrationEvent.IntegrationEventID)
                        )
                    }
                });
                return items;
            }
        }

        /// <summary>
        /// Copies the new-form list and adds each audit field only if it is absent, so there are no
        /// duplicates. Example: ["IntegrationEventID"] becomes five entries, with the four audit
        /// names after the key.
        /// </summary>
        public override String[] EditFormAdditionalDataFields => NewFormAdditionalDataFields
                                                                    .ToList()
                                                                    .Tap(x => {
                                                                        if (!x.Contains("Created")) x.Add("Created");
                                                                        if (!x.Contains("CreatedBy")) x.Add("CreatedBy");
                                                                        if (!x.Contains("Modified")) x.Add("Modified");
                                                                        if (!x.Contains("ModifiedBy")) x.Add("ModifiedBy");
                                                                    })
                                                                    .ToArray();

        public override String NewFormTitle => "Add Integration Event";
        /// <summary>
        /// Every data field except the key and the audit fields, in display order; EditFormFields
        /// builds on this list.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>() {
            FieldConfiguration.Auto(nameof(IntegrationEvent.OccurredAt)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.Action)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.Status)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.StatusLog)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.Notes)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.Username)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.OccurredVia)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.OccurredViaNamespace)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.OccurredViaVersion)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.IPAddress)),
            FieldConfiguration.Auto(nameof(IntegrationEvent.IsRollback))
        };
        /// <summary>
        /// The key is carried as additional data rather than shown as a field, since it is hidden
        /// and generated.
        /// </summary>
        public override String[] NewFormAdditionalDataFields => new String[] {
            nameof(IntegrationEvent.IntegrationEventID)
        };
    }
}
