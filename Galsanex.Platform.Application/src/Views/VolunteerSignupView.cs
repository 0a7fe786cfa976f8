/*
 * Defines the admin CRUD view for volunteer signups: its attributed properties declare the bound
 * fields, a few read-only properties build display text from the loaded VolunteerSignup.Full row,
 * and the remaining members shape the grid, the new and edit forms, and relation-scoped variants.
 * Each relation (activity time slot, volunteer, work requirement, occurrence) gets a list, new,
 * edit and delete configuration produced by private helpers, which start from the base
 * configuration and rename commands by upper-casing the relation name. Those generated names
 * ("EditFor" + relation, "DeleteFor" + relation, "NewFor" + relation + "Template") must match the
 * public property names declared here, so renaming a relation property without changing its string
 * breaks the wiring at runtime rather than at compile time.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.ClientSettings;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Platform.Application.Datasources;

    public class VolunteerSignupView : CrudViewBaseSimple<VolunteerSignup, VolunteerSignup.Full, VolunteerSignup.App, tw_VolunteerSignup, System.Guid>
    {
        /// <summary>
        /// Precedence is completed, then withdrawn, then excused; if several dates are set only the
        /// first in that order is shown. With CompletedOn null and both WithdrawnOn and ExcusedOn
        /// set, the text is "Withdrawn on" plus the MM/dd/yyyy date. "Not Complete" is also
        /// returned when TransformObject is not a Full row.
        /// </summary>
        [DataField, NiceName("Completion Information")]
        public string CompletedExplanation
        {
            get
            {
                if (TransformObject is VolunteerSignup.Full f)
                {
                    if (f.CompletedOn.HasValue)
                        return $"Completed on {f.CompletedOn:MM/dd/yyyy}";
                    if (f.WithdrawnOn.HasValue)
                        return $"Withdrawn on {f.WithdrawnOn:MM/dd/yyyy}";
                    if (f.ExcusedOn.HasValue)
                        return $"Excused on {f.ExcusedOn:MM/dd/yyyy}";
                }
                return "Not Complete";
            }
        }

        /// <summary>
        /// A signup without an OccurrenceID is reported as non-scheduled. One with an occurrence
        /// but a missing begin or end time, or a row that is not a Full, falls through to
        /// "*Unknown*".
        /// </summary>
        [DataField, NiceName("Scheduled")]
        public string GeneralExplanation
        {
            get
            {
                if (TransformObject is VolunteerSignup.Full f)
                {
                    if (!f.OccurrenceID.HasValue)
                    {
                        return "Non-Scheduled Activity";
                    }
                    if (f.BeginDateTime.HasValue && f.EndDateTime.HasValue)
                    {
                        // Both ends are converted to the client time zone before formatting, so
                        // the displayed span is in the client's local time on both sides.
                        var beginDateTime = f.BeginDateTime.Value.NormalizeToClientTimezone();
                        var endDateTime = f.EndDateTime.Value.NormalizeToClientTimezone();

                        var s = DateTimeHelper.MakeOccurrenceSpanDisplay(beginDateTime, endDateTime);
                        return s;
                    }
                }
                return "*Unknown*";
            }
        }

        /// <summary>
        /// Uses MinutesWorked from the Full row, not the NumberOfMinutes field of this view, and
        /// lets the helper render it without leading zero units.
        /// </summary>
        [DataField, NiceName("Work Log Summary")]
        public string WorkLogExplanation
        {
            get
            {
                if (TransformObject is VolunteerSignup.Full f)
                {
                    var minutesWorked = f.MinutesWorked;
                    var s = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(minutesWorked);
                    return s;
                }
                else return "*Unknown*";
            }
        }

        /// <summary>
        /// Joins time slot, activity and category titles; a null title interpolates as an empty
        /// string, so a missing category yields "Morning - Phone Bank ()".
        /// </summary>
        [DataField, NiceName("Activity")]
        public string ActivityExplanation
        {
            get
            {
                if (TransformObject is VolunteerSignup.Full f)
                {
                    return $"{f.ActivityTimeSlotTitle} - {f.ActivityTitle} ({f.ActivityTypeTitle})";
                }
                else return "*Unknown*";
            }
        }

        /// <summary>
        /// Filled from the row data; AdjustGridDataFields adds it to the grid data so it can be
        /// searched.
        /// </summary>
        [DataField, NiceName("Activity"), Searchable]
        public string ActivityTitle { get; set; }

        [DataField, NiceName("Activity Category", "Activity categories help you group and organize your volunteer activities. For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. Categories can be used when running reports and they also permit volunteers to filter opportunities by activity categories in the portal."), Searchable]
        public string ActivityTypeTitle { get; set; }

        /// <summary>
        /// FORPERSONFORM matches the LayoutCommand set in ForPersonForm; GetForPerson is resolved
        /// by name on VolunteerSignup.App, so renaming that method fails only at runtime.
        /// </summary>
        public StateConfiguration ForPerson => new StateConfiguration()
        {
            Command = "FORPERSON",
            LayoutCommand = "FORPERSONFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(VolunteerSignup.App), "GetForPerson")
        };

        /// <summary>
        /// Mutates the passed state in place and returns it, swapping the loading method for
        /// NewForOccurrenceFull.
        /// </summary>
        public StateConfiguration ChangeNewForOccurrence(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerSignup.App), "NewForOccurrenceFull");
            return state;
        }

        /// <summary>
        /// Discards every incoming item, leaving just the volunteer picker and the block count.
        /// </summary>
        public LayoutConfiguration ChangeNewForActivityTimeSlotForm(LayoutConfiguration layout)
        {
            layout.Items = new()
            {
                FieldConfiguration.Auto(nameof(VolunteerID)),
                FieldConfiguration.Auto(nameof(NumberOfBlocks)),
            };
            return layout;
        }

        /// <summary>
        /// The first tab container is captured before the item list is replaced so it survives the
        /// rebuild. Volunteer and time slot render through title templates, which rely on
        /// VolunteerTitle and ActivityTimeSlotTitle being listed in EditFormAdditionalDataFields.
        /// </summary>
        public LayoutConfiguration ChangeEditForActivityTimeSlotForm(LayoutConfiguration layout)
        {
            var tabs = layout.Items.GetFirstTabs();
            layout.Items = new()
            {
                FieldConfiguration.Auto(nameof(VolunteerID)).WithTemplate("{{VolunteerTitle}}"),
                FieldConfiguration.Auto(nameof(ActivityTimeSlotID)).WithTemplate("{{ActivityTimeSlotTitle}}"),
                tabs
            };
            return layout;
        }

        /// <summary>
        /// Discards every incoming item, leaving only the volunteer picker and the SendAlerts
        /// checkbox.
        /// </summary>
        public LayoutConfiguration ChangeNewForOccurrenceForm(LayoutConfiguration layout)
        {
            layout.Items = new()
            {
                FieldConfiguration.Auto(nameof(VolunteerID)),
                FieldConfiguration.CheckBox(nameof(SendAlerts)),
            };
            return layout;
        }

        /// <summary>
        /// Same rebuild as ChangeEditForActivityTimeSlotForm: the first tabs are kept and the two
        /// keys are shown through their title templates.
        /// </summary>
        public LayoutConfiguration ChangeEditForOccurrenceForm(LayoutConfiguration layout)
        {
            var tabs = layout.Items.GetFirstTabs();
            layout.Items = new()
            {
                FieldConfiguration.Auto(nameof(VolunteerID)).WithTemplate("{{VolunteerTitle}}"),
                FieldConfiguration.Auto(nameof(ActivityTimeSlotID)).WithTemplate("{{ActivityTimeSlotTitle}}"),
                tabs
            };
            return layout;
        }

        /// <summary>
        /// Built from the adjusted grid form; its LayoutCommand pairs it with the ForPerson state.
        /// The New button and the volunteer column of the first grid are removed.
        /// </summary>
        public LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                layout.TopToolbar.RemoveBy("New");
                var grid = layout.Items.GetFirstGrid();
                grid.ColumnSetup.RemoveBy(nameof(VolunteerTitle));
                return layout;
            }
        }

        /// <summary>
        /// Export link keyed on VolunteerSignupID; its name equals this property's name, which
        /// AdjustGridForm uses via nameof to place it on the toolbar.
        /// </summary>
        public ViewLinkConfiguration ExportVolunteerSignup =>
        ExportMapView.CreateFor(
            "ExportVolunteerSignup",
            nameof(VolunteerSignupID),
            LabelConfiguration.TextAndIcon("Export Volunteer Signup", "tw-icon-export"),
            nameof(ExportVolunteerSignup),
            new()
            {
                new VolunteerSignupQuery(),
            },
            new VolunteerSignupQuery()
        );

        /// <summary>
        /// Opens the email view in a window for the selected rows; a selection is required and
        /// several rows may be picked. AdjustGridForm refers to it by name inside the Communicate
        /// group.
        /// </summary>
        public ViewLinkConfiguration VolunteerSignupSendEmailView => new ViewLinkConfiguration()
        {
            Command = "MAIN",
            ViewName = typeof(VolunteerSignupSendEmailView),
            Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
        };

        /// <summary>
        /// Appends the computed and title fields to the base data field list so the grid receives
        /// them alongside the stored columns.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields) =>
            base.AdjustGridDataFields(DataFields)
            .AddTo(nameof(GeneralExplanation))
            .AddTo(nameof(WorkLogExplanation))
            .AddTo(nameof(ActivityExplanation))
            .AddTo(nameof(ActivityTitle))
            .AddTo(nameof(ActivityTypeTitle))
            .AddTo(nameof(ActivityTimeSlotTitle))
            ;

        /// <summary>
        /// VolunteerSignupID gets zero width, so the key stays in the column set without taking
        /// visible space.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns => new()
        {
            GridColumnConfiguration.Simple(nameof(VolunteerSignupID), columnWidth: 0),
            GridColumnConfiguration.Simple(nameof(VolunteerTitle), columnWidth: 200),
            GridColumnConfiguration.Simple(nameof(ActivityExplanation), columnWidth: 400),
            GridColumnConfiguration.Simple(nameof(GeneralExplanation), columnWidth: 200),
            GridColumnConfiguration.Simple(nameof(WorkLogExplanation), columnWidth: 200),
            GridColumnConfiguration.Simple(nameof(CompletedExplanation), columnWidth: 200),
        };

        /// <summary>
        /// Adds a category picklist filter on ActivityTypeID (a Guid), the export action, and a
        /// Communicate group. Actions are named with nameof so they stay tied to the link
        /// properties above.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ActivityType.ActivityTypePickList), "ActivityTypeID", PrimitiveType.Guid, "By Activity Category", 100, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(ExportVolunteerSignup)));
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), nameof(VolunteerSignupSendEmailView)));
            return layout;
        }

        /// <summary>
        /// Pairs the new-form fields into horizontal rows of two, with Notes in a row of its own.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields) =>
            Fields
            .MoveIntoHorizontal(new Fast.Fields.Horizontal()
            {
                nameof(VolunteerID),
                nameof(VolunteerWorkRequirementID),
            })
            .MoveIntoHorizontal(new Fast.Fields.Horizontal()
            {
                nameof(ActivityTimeSlotID),
                nameof(NumberOfBlocks),
            })
            .MoveIntoHorizontal(new Fast.Fields.Horizontal()
            {
                nameof(NumberOfMinutes),
                nameof(CompletedOn),
            })
            .MoveIntoHorizontal(new Fast.Fields.Horizontal()
            {
                nameof(ExcusedOn),
                nameof(WithdrawnOn),
            })
            .MoveIntoHorizontal(new Fast.Fields.Horizontal()
            {
                nameof(Notes),
            })
        ;

        /// <summary>
        /// A new Guid is generated for each new record; the key is hidden and not editable.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Volunteer Signup"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid VolunteerSignupID { get; set; }

        /// <summary>
        /// Required; the foreign key attribute names VolunteerTitle as the title property that
        /// carries the volunteer's display text.
        /// </summary>
        [PicklistField(PicklistName = typeof(Volunteer.VolunteerPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(Volunteer), null, "VolunteerTitle", "Volunteer")]
        [IsRequired, NiceName("Volunteer"), Sortable, DataField, DoNotEncode]
        public virtual Guid VolunteerID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Volunteer")]
        public string VolunteerTitle { get; set; }

        /// <summary>
        /// Nullable and not required, so a signup may exist without a work requirement.
        /// </summary>
        [PicklistField(PicklistName = typeof(VolunteerWorkRequirement.VolunteerWorkRequirementPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(VolunteerWorkRequirement), "Notes", "VolunteerWorkRequirementTitle", "VolunteerWorkRequirement")]
        [NiceName("Volunteer Work Requirement"), Sortable, DataField, DoNotEncode]
        public virtual Guid? VolunteerWorkRequirementID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Volunteer Work Requirement")]
        public string VolunteerWorkRequirementTitle { get; set; }

        /// <summary>
        /// Required; every signup belongs to one activity time slot.
        /// </summary>
        [PicklistField(PicklistName = typeof(ActivityTimeSlot.ActivityTimeSlotPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(ActivityTimeSlot), "Title", "ActivityTimeSlotTitle", "ActivityTimeSlot")]
        [IsRequired, NiceName("Activity Time Slot"), Sortable, DataField, DoNotEncode]
        public virtual Guid ActivityTimeSlotID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Activity Time Slot")]
        public string ActivityTimeSlotTitle { get; set; }

        /// <summary>
        /// The occurrence picklist is given the ActivityTimeSlotID value through
        /// DynamicPropertyName. A null occurrence is what GeneralExplanation reports as a
        /// non-scheduled activity.
        /// </summary>
        [PicklistField(PicklistName = typeof(OccurrencesForActivityTimeSlotPickList), Mode = PicklistMode.Combo, DynamicPropertyName = "ActivityTimeSlotID")]
        [ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
        [NiceName("Occurrence"), Sortable, DataField, DoNotEncode]
        public virtual Guid? OccurrenceID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Occurrence")]
        public string OccurrenceTitle { get; set; }

        [IsRequired, NiceName("Number Of Blocks"), Sortable, DataField, DoNotEncode]
        public virtual int NumberOfBlocks { get; set; }

        /// <summary>
        /// Stored minutes entered on the form; distinct from MinutesWorked, which feeds
        /// WorkLogExplanation.
        /// </summary>
        [IsRequired, NiceName("Number Of Minutes"), Sortable, DataField, DoNotEncode]
        public virtual int NumberOfMinutes { get; set; }

        /// <summary>
        /// CompletedOn, ExcusedOn and WithdrawnOn feed CompletedExplanation, checked in completed,
        /// withdrawn, excused order.
        /// </summary>
        [NiceName("Completed On"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate]
        public virtual DateTime? CompletedOn { get; set; }

        [NiceName("Excused On"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate]
        public virtual DateTime? ExcusedOn { get; set; }

        [NiceName("Withdrawn On"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate]
        public virtual DateTime? WithdrawnOn { get; set; }

        /// <summary>
        /// Capped at 1000 characters and initialised to an empty string on new records.
        /// </summary>
        [NiceName("Notes"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, NewValue("")]
        public virtual string Notes { get; set; }

        /// <summary>
        /// Off by default; the two sent flags below also start false.
        /// </summary>
        [IsRequired, NiceName("Send Alerts"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool SendAlerts { get; set; }

        [IsRequired, NiceName("First Alert Sent"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool FirstAlertSent { get; set; }

        [IsRequired, NiceName("Second Alert Sent"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool SecondAlertSent { get; set; }

        /// <summary>
        /// Created and Modified are set to the current time on new records and shown read-only,
        /// like the CreatedBy and ModifiedBy fields.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// With relation "ActivityTimeSlot" the helper produces commands FORACTIVITYTIMESLOT and
        /// FORACTIVITYTIMESLOTFORM, the latter matching the layout built by
        /// ForActivityTimeSlotForm.
        /// </summary>
        public virtual StateConfiguration ForActivityTimeSlot => ForRelation("ActivityTimeSlot", "GetByActivityTimeSlotID", nameof(ActivityTimeSlotID));

        /// <summary>
        /// The time slot title column is removed from this list, which ForActivityTimeSlot filters
        /// by ActivityTimeSlotID.
        /// </summary>
        public virtual LayoutConfiguration ForActivityTimeSlotForm => ForRelationForm("ActivityTimeSlot", nameof(ActivityTimeSlotTitle));

        /// <summary>
        /// The property name must equal "NewFor" + relation + "Template", because
        /// NewForRelationForm inserts the template field by that computed name.
        /// </summary>
        [TemplateField]
        public string NewForActivityTimeSlotTemplate => "<div class='tw-info-header'>Add Volunteer Signup to Activity Time Slot <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// The relation string must be the same in all five ActivityTimeSlot members, since the
        /// grid menus and toolbar point at "EditFor"/"DeleteFor" plus that string.
        /// </summary>
        public virtual StateConfiguration NewForActivityTimeSlot => NewForRelation("ActivityTimeSlot");

        public virtual LayoutConfiguration NewForActivityTimeSlotForm => NewForRelationForm("ActivityTimeSlot", nameof(ActivityTimeSlotID), "Activity Time Slot");

        public virtual StateConfiguration EditForActivityTimeSlot => EditForRelation("ActivityTimeSlot");

        public virtual LayoutConfiguration EditForActivityTimeSlotForm => EditForRelationForm("ActivityTimeSlot", nameof(ActivityTimeSlotID));

        public virtual ActionConfiguration DeleteForActivityTimeSlot => DeleteForRelation("ActivityTimeSlot");

        /// <summary>
        /// Volunteer relation: commands become FORVOLUNTEER and FORVOLUNTEERFORM, loaded through
        /// GetByVolunteerID.
        /// </summary>
        public virtual StateConfiguration ForVolunteer => ForRelation("Volunteer", "GetByVolunteerID", nameof(VolunteerID));

        public virtual LayoutConfiguration ForVolunteerForm => ForRelationForm("Volunteer", nameof(VolunteerTitle));

        /// <summary>
        /// Header inserted at the top of NewForVolunteerForm, looked up by its name.
        /// </summary>
        [TemplateField]
        public string NewForVolunteerTemplate => "<div class='tw-info-header'>Add Volunteer Signup to Volunteer <b>{{#with __view}}{{null}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForVolunteer => NewForRelation("Volunteer");

        public virtual LayoutConfiguration NewForVolunteerForm => NewForRelationForm("Volunteer", nameof(VolunteerID), "Volunteer");

        public virtual StateConfiguration EditForVolunteer => EditForRelation("Volunteer");

        public virtual LayoutConfiguration EditForVolunteerForm => EditForRelationForm("Volunteer", nameof(VolunteerID));

        public virtual ActionConfiguration DeleteForVolunteer => DeleteForRelation("Volunteer");

        /// <summary>
        /// Work requirement relation: loaded through GetByVolunteerWorkRequirementID and matched on
        /// VolunteerWorkRequirementID.
        /// </summary>
        public virtual StateConfiguration ForVolunteerWorkRequirement => ForRelation("VolunteerWorkRequirement", "GetByVolunteerWorkRequirementID", nameof(VolunteerWorkRequirementID));

        public virtual LayoutConfiguration ForVolunteerWorkRequirementForm => ForRelationForm("VolunteerWorkRequirement", nameof(VolunteerWorkRequirementTitle));

        /// <summary>
        /// Header inserted by NewForVolunteerWorkRequirementForm, looked up by its name.
        /// </summary>
        [TemplateField]
        public string NewForVolunteerWorkRequirementTemplate => "<div class='tw-info-header'>Add Volunteer Signup to Volunteer Work Requirement <b>{{#with __view}}{{Notes}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForVolunteerWorkRequirement => NewForRelation("VolunteerWorkRequirement");

        public virtual LayoutConfiguration NewForVolunteerWorkRequirementForm => NewForRelationForm("VolunteerWorkRequirement", nameof(VolunteerWorkRequirementID), "Volunteer Work Requirement");

        public virtual StateConfiguration EditForVolunteerWorkRequirement => EditForRelation("VolunteerWorkRequirement");

        public virtual LayoutConfiguration EditForVolunteerWorkRequirementForm => EditForRelationForm("VolunteerWorkRequirement", nameof(VolunteerWorkRequirementID));

        public virtual ActionConfiguration DeleteForVolunteerWorkRequirement => DeleteForRelation("VolunteerWorkRequirement");

        /// <summary>
        /// Occurrence relation: loaded through GetByOccurrenceID and matched on the nullable
        /// OccurrenceID.
        /// </summary>
        public virtual StateConfiguration ForOccurrence => ForRelation("Occurrence", "GetByOccurrenceID", nameof(OccurrenceID));

        public virtual LayoutConfiguration ForOccurrenceForm => ForRelationForm("Occurrence", nameof(OccurrenceTitle));

        /// <summary>
        /// Header inserted by NewForOccurrenceForm, looked up by its name.
        /// </summary>
        [TemplateField]
        public string NewForOccurrenceTemplate => "<div class='tw-info-header'>Add Volunteer Signup to Occurrence <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForOccurrence => NewForRelation("Occurrence");

        public virtual LayoutConfiguration NewForOccurrenceForm => NewForRelationForm("Occurrence", nameof(OccurrenceID), "Occurrence");

        public virtual StateConfiguration EditForOccurrence => EditForRelation("Occurrence");

        public virtual LayoutConfiguration EditForOccurrenceForm => EditForRelationForm("Occurrence", nameof(OccurrenceID));

        public virtual ActionConfiguration DeleteForOccurrence => DeleteForRelation("Occurrence");

        /// <summary>
        /// Key columns get zero width while their title columns are shown at 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList()
        {
            { nameof(VolunteerSignupID), 0 },
            { nameof(VolunteerTitle), 120 },
            { nameof(VolunteerID), 0 },
            { nameof(VolunteerWorkRequirementTitle), 120 },
            { nameof(VolunteerWorkRequirementID), 0 },
            { nameof(ActivityTimeSlotTitle), 120 },
            { nameof(ActivityTimeSlotID), 0 },
            { nameof(NumberOfBlocks), 120 },
            { nameof(NumberOfMinutes), 120 },
            { nameof(CompletedOn), 120 },
            { nameof(ExcusedOn), 120 },
            { nameof(WithdrawnOn), 120 },
            { nameof(Notes), 120 },
        };

        public override string GridLabelText => "Volunteer Signups";

        /// <summary>
        /// ForRelationForm calls AdjustGridSort only when the layout has no initial sort of its
        /// own.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy()
        {
            PropertyName = nameof(VolunteerTitle),
            Direction = SortDirection.Ascending,
        };

        public override string EditFormTitle => "Edit Volunteer Signup";

        /// <summary>
        /// Starts from OverrideNewFormItems when it is not null, otherwise from the regrouped
        /// NewFormFields, then appends a tab holding the work log subview and the modifiable tab
        /// keyed on VolunteerSignupID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Volunteer Work Logs", typeof(VolunteerWorkLogView), "FORVOLUNTEERSIGNUP"),
                        GetModifiableTab(nameof(VolunteerSignupID)),
                    },
                });
                return fields;
            }
        }

        /// <summary>
        /// Copies the new-form extras and appends audit and title fields, skipping any already
        /// present. The result is VolunteerSignupID, Created, CreatedBy, Modified, ModifiedBy, then
        /// the four title fields; the titles feed the edit-form templates.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields.ToList();
                var extraFields = new[]
                {
                    nameof(Created),
                    nameof(CreatedBy),
                    nameof(Modified),
                    nameof(ModifiedBy),
                    nameof(VolunteerTitle),
                    nameof(VolunteerWorkRequirementTitle),
                    nameof(ActivityTimeSlotTitle),
                    nameof(OccurrenceTitle),
                };
                // The Contains check keeps each name once even if NewFormAdditionalDataFields
                // already lists it.
                foreach (var @field in extraFields)
                {
                    if (!fields.Contains(@field))
                        fields.Add(@field);
                }
                return fields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Volunteer Signup";

        /// <summary>
        /// Field order here is what AdjustNewFormItems regroups into rows; this list is also the
        /// starting point for EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto(nameof(VolunteerID)),
            FieldConfiguration.Auto(nameof(VolunteerWorkRequirementID)),
            FieldConfiguration.Auto(nameof(ActivityTimeSlotID)),
            FieldConfiguration.Auto(nameof(OccurrenceID)),
            FieldConfiguration.Auto(nameof(NumberOfBlocks)),
            FieldConfiguration.Auto(nameof(NumberOfMinutes)),
            FieldConfiguration.Auto(nameof(CompletedOn)),
            FieldConfiguration.Auto(nameof(ExcusedOn)),
            FieldConfiguration.Auto(nameof(WithdrawnOn)),
            FieldConfiguration.Auto(nameof(Notes)),
            FieldConfiguration.Auto(nameof(SendAlerts)),
            FieldConfiguration.Auto(nameof(FirstAlertSent)),
            FieldConfiguration.Auto(nameof(SecondAlertSent)),
        };

        public override string[] NewFormAdditionalDataFields => new[] { nameof(VolunteerSignupID) };

        /// <summary>
        /// Builds from the adjusted Grid state. ToUpperInvariant keeps command names independent of
        /// the current culture: "Volunteer" yields "FORVOLUNTEER" and "FORVOLUNTEERFORM". The
        /// method is looked up by name on VolunteerSignup.App, and matchPropertyName names the
        /// column filtered by the parent's key.
        /// </summary>
        private StateConfiguration ForRelation(string relation, string methodName, string matchPropertyName)
        {
            var state = RunAdjustment(Grid);
            state.Command = "FOR" + relation.ToUpperInvariant();
            state.LayoutCommand = "FOR" + relation.ToUpperInvariant() + "FORM";
            state.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerSignup.App), methodName);
            state.OperatingOnTypeMatchPropertyName = matchPropertyName;
            return state;
        }

        private LayoutConfiguration ForRelationForm(string relation, string titleColumn)
        {
            // The LayoutCommand must equal the one ForRelation sets, so state and layout pair up.
            // Every grid item is then reworked.
            var layout = RunAdjustment(GridForm);
            layout.LayoutCommand = "FOR" + relation.ToUpperInvariant() + "FORM";
            layout.Items.ChangeBy(item => item is GridConfiguration, item =>
            {
                var grid = item as GridConfiguration;
                grid.ColumnSetup.RemoveBy(titleColumn);
                // Delete in the context menu now calls the DeleteFor action for this relation,
                // titled Remove.
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteFor" + relation;
                    x.Title = "Remove";
                    return x;
                });
                grid.DoubleClickPropertyName = "EditFor" + relation;
                // The EditFor entry is inserted before the title change; the change matches
                // PropertyName "Edit" exactly, so only the original Edit item is retitled and the
                // inserted one keeps "Edit ".
                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                {
                    PropertyName = "EditFor" + relation,
                    Title = "Edit ",
                });
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Title = "Edit Relationship to ";
                    return x;
                });
                return grid;
            });
            // Toolbar New and Delete are redirected to the relation variants; the Tree button is
            // removed only if a bottom toolbar exists.
            layout.TopToolbar.ChangePropertyName("New", "NewFor" + relation);
            if (layout.InitialSort == null) AdjustGridSort(layout);
            layout.TopToolbar.ChangePropertyName("Delete", "DeleteFor" + relation);
            layout.Label = LabelConfiguration.TextOnly("Volunteer Signups");
            if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            return layout;
        }

        /// <summary>
        /// Builds from the adjusted New state; the label keeps only the add icon, with null text.
        /// </summary>
        private StateConfiguration NewForRelation(string relation)
        {
            var state = RunAdjustment(New);
            state.Command = "NEWFOR" + relation.ToUpperInvariant();
            state.LayoutCommand = "NEWFOR" + relation.ToUpperInvariant() + "FORM";
            state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            return state;
        }

        /// <summary>
        /// The foreign key field is removed because the parent supplies it. The named template
        /// header goes first, and the key field is wrapped in a fieldset for finding an existing
        /// signup. Save-and-continue becomes save-and-new, which Enter also triggers.
        /// </summary>
        private LayoutConfiguration NewForRelationForm(string relation, string foreignKeyPropertyName, string relationTitle)
        {
            var layout = RunAdjustment(NewForm);
            layout.LayoutCommand = "NEWFOR" + relation.ToUpperInvariant() + "FORM";
            layout.Items.RemoveBy(foreignKeyPropertyName);
            layout.Label.Text = "Add Volunteer Signup to " + relationTitle;
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewFor" + relation + "Template"));
            layout.Items.ReplaceBy(x => x.PropertyName == nameof(VolunteerSignupID), new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Find an existing Volunteer Signup or create a new one..."),
                Layout = FieldSetLayout.Anchor,
                Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(VolunteerSignupID)).WithSize(SizeConfiguration.Anchor95),
                },
            });
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.SetEnter("SaveNewAndNew");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            return layout;
        }

        /// <summary>
        /// Builds from the adjusted Edit state; commands become "EDITFOR" plus the upper-cased
        /// relation, and the label keeps only the edit icon.
        /// </summary>
        private StateConfiguration EditForRelation(string relation)
        {
            var state = RunAdjustment(Edit);
            state.Command = "EDITFOR" + relation.ToUpperInvariant();
            state.LayoutCommand = "EDITFOR" + relation.ToUpperInvariant() + "FORM";
            state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
            return state;
        }

        /// <summary>
        /// Removes the parent's foreign key field from the edit form and marks the first field to
        /// receive focus.
        /// </summary>
        private LayoutConfiguration EditForRelationForm(string relation, string foreignKeyPropertyName)
        {
            var layout = RunAdjustment(EditForm);
            layout.LayoutCommand = "EDITFOR" + relation.ToUpperInvariant() + "FORM";
            layout.Items.RemoveBy(foreignKeyPropertyName);
            MarkFirstFocusField(layout.Items);
            return layout;
        }

        /// <summary>
        /// Builds from the adjusted Delete action, renames its command to DELETEFOR plus the
        /// relation, and relabels it Remove.
        /// </summary>
        private ActionConfiguration DeleteForRelation(string relation)
        {
            var action = RunAdjustment(Delete);
            action.Command = "DELETEFOR" + relation.ToUpperInvariant();
            action.Label.Text = "Remove";
            return action;
        }
    }
}
