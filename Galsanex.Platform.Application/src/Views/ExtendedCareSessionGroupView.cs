/*
 * Configures the admin list and form screens for extended care session groups: the attributed
 * properties describe each column, and the overrides shape the grid, its toolbar and the new and
 * edit forms. A second set of states and layouts, whose names end in ForExtendedCareSession, shows
 * the same records inside one parent extended care session. Each of those members takes the
 * matching base configuration through RunAdjustment, gives it its own command and layout command,
 * and then removes or renames parts. The edit form reuses the new-form fields and appends a tab of
 * related subviews, and its data fields extend the new-form list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to ExtendedCareSessionGroup, its Full and App types and
    /// the tw_ExtendedCareSessionGroup table, with a Guid key.
    /// </summary>
    public class ExtendedCareSessionGroupView : CrudViewBaseSimple<ExtendedCareSessionGroup, ExtendedCareSessionGroup.Full, ExtendedCareSessionGroup.App, tw_ExtendedCareSessionGroup, Guid>
    {
        /// <summary>
        /// Runs on the assembled edit-form items. It works on the first tab that GetFirstTabs
        /// returns, and RemoveAt(0) assumes that tab holds at least one item.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var first = Fields.GetFirstTabs();

            first.Items.RemoveAt(0);

            // Subviews are matched by their view type, not by label, so the labels set in
            // EditFormFields are replaced here with shorter ones.
            first.Items.ChangeBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(ExtendedCareParticipantJoinExtendedCareSessionView), x =>
            {
                SubviewConfiguration sv = x as SubviewConfiguration;
                sv.Label = LabelConfiguration.TextOnly("Participants in Sessions");

                return sv;
            });

            first.Items.ChangeBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(ExtendedCareSignupView), x =>
            {
                SubviewConfiguration sv = x as SubviewConfiguration;
                sv.Label = LabelConfiguration.TextOnly("Signups");

                return sv;
            });



            return Fields;
        }

        /// <summary>
        /// Key of the record: new records get a fresh Guid, and the field stays hidden and disabled
        /// on forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Extended Care Session Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid ExtendedCareSessionGroupID { get; set; }

        /// <summary>
        /// Chosen from a dynamic picklist of sessions; the ForeignKey attribute ties the session's
        /// Title to ExtendedCareSessionTitle below.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.Dynamic)]
        [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ExtendedCareSessionID { get; set; }

        /// <summary>
        /// Display-only companion of ExtendedCareSessionID. It is not required or virtual, and
        /// EditFormAdditionalDataFields adds it so the edit form receives it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Session")]
        public System.String ExtendedCareSessionTitle { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual System.String Title { get; set; }

        /// <summary>
        /// The label tells users that 0 means unlimited; nothing in this class checks or interprets
        /// the value.
        /// </summary>
        [IsRequired]
        [NiceName("Default Capacity (Enter '0' for Unlimited)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Int32 DefaultCapacity { get; set; }

        /// <summary>
        /// New records start as active, and grids render the value with the given HTML spans.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean Active { get; set; }

        /// <summary>
        /// Set to the current time for new records and disabled, so users cannot edit it; Modified
        /// below follows the same pattern.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for the rows belonging to a single extended care session; its layout command
        /// matches the one set in ForExtendedCareSessionForm.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSession
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FOREXTENDEDCARESESSION";
                result.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                // Rows are loaded through GetByExtendedCareSessionID on the App type, matched on
                // the ExtendedCareSessionID property.
                result.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionGroup.App), "GetByExtendedCareSessionID");
                result.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                return result;
            }
        }

        public virtual LayoutConfiguration ForExtendedCareSessionForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";

                // Reworks each grid in the layout so that its actions target the session-scoped
                // states instead of the base ones.
                result.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    // Every row here shares the same parent session, so its title column is
                    // dropped.
                    g.ColumnSetup.RemoveBy("ExtendedCareSessionTitle");

                    // The base Delete entry becomes a "Remove" entry that calls
                    // DeleteForExtendedCareSession.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForExtendedCareSession";
                        x.Title = "Remove";

                        return x;
                    });
                    // Double-click and the new menu entry open EditForExtendedCareSession; the
                    // base Edit entry is kept but retitled.
                    g.DoubleClickPropertyName = "EditForExtendedCareSession";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareSession", Title = "Edit " });

                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return g;
                });

                // The top toolbar's New and Delete are renamed to their scoped versions in the
                // same way as the context menu.
                result.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSession");
                // The default grid sort is applied only when the base layout has no initial sort.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSession");
                result.Label = LabelConfiguration.TextOnly("Extended Care Session Groups");
                // BottomToolbar may be null, so the Tree item is removed only when a toolbar
                // exists.
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }

        /// <summary>
        /// Header shown at the top of the scoped new form; the {{#with __view}} block takes Title
        /// from the __view object rather than from the record.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareSessionTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session Group to Extended Care Session <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Scoped variant of New; it keeps the base state and changes only the commands and the
        /// add-new icon label.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSession
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFOREXTENDEDCARESESSION";
                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        public virtual LayoutConfiguration NewForExtendedCareSessionForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                ParameterMap map = new ParameterMap("ExtendedCareSessionGroupTitle", "ExtendedCareSessionGroupTitle");

                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                // The session field is removed because the scoped form works under a parent
                // session.
                result.Items.RemoveBy("ExtendedCareSessionID");
                result.Label.Text = "Add Extended Care Session Group to Extended Care Session";

                // Placed at position 0 so the header comes before every field.
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"));

                // Wraps the ID field in a one-cell fieldset whose label invites picking an
                // existing group or creating one.
                result.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSessionGroupID",

                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session Group or create a new one..."),
                        Layout = FieldSetLayout.OneCell,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("ExtendedCareSessionGroupID")
                                .WithSize(SizeConfiguration.Anchor95)
                        }
                    });


                // SaveNewAndContinue is replaced by SaveNewAndNew, and Enter is bound to it.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        public virtual StateConfiguration EditForExtendedCareSession
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFOREXTENDEDCARESESSION";
                result.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }

        /// <summary>
        /// Scoped edit form: identical to the base EditForm except that the session field is
        /// removed.
        /// </summary>
        public virtual LayoutConfiguration EditForExtendedCareSessionForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";

                result.Items.RemoveBy("ExtendedCareSessionID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Reached from the renamed Delete toolbar button and the "Remove" context menu entry.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSession
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFOREXTENDEDCARESESSION";
                result.Label.Text = "Remove";
                return result;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The two ID columns are added with a width of 0 alongside the visible ones.
                var c = new FastColumnList();

                c.Add("Title", 240);
                c.Add("ExtendedCareSessionGroupID", 0);
                c.Add("ExtendedCareSessionTitle", 120);
                c.Add("ExtendedCareSessionID", 0);
                c.Add("DefaultCapacity", 120);
                c.Add("Active", 54);
                // The cast depends on a conversion that FastColumnList provides to
                // List<GridColumnConfiguration>.
                return (List<GridColumnConfiguration>)c;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Extended Care Session Groups";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Starts from the base toolbar and inserts an "Active" picklist filter after the first
        /// item of type DataField.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var result = base.GridTopToolbar();

            result.InsertAfter(t => t.Type == ToolbarItemType.DataField,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));

            return result;
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Extended Care Session Group: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems is used as the field list in place of the
                // adjusted NewFormFields; the subview tab is then appended to that list.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                fields.Add(
                    new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),

                        Items =
                        new List<LayoutFieldConfiguration>() {
                           SubviewConfiguration.SimpleAsFit("Occurrences in this Extended Care Session Group", typeof(ExtendedCareSessionGroupJoinOccurrenceView), "FOREXTENDEDCARESESSIONGROUP"),
                           SubviewConfiguration.SimpleAsFit("Extended Care Participant Join Extended Care Sessions", typeof(ExtendedCareParticipantJoinExtendedCareSessionView), "FOREXTENDEDCARESESSIONGROUP")

                             .WithMap(new string[]{ "ExtendedCareSessionGroupID", "PreferredExtendedCareSessionGroupID"}),
                           SubviewConfiguration.SimpleAsFit("Extended Care Signups", typeof(ExtendedCareSignupView), "FOREXTENDEDCARESESSIONGROUP"),
                   GetModifiableTab("ExtendedCareSessionGroupID")}
                    }
                );

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Extends the new-form data fields with the audit fields and the session title,
                // and skips any name already present, so nothing is duplicated. With the current
                // NewFormAdditionalDataFields the result has six entries, starting with
                // ExtendedCareSessionGroupID.
                string[] fields = NewFormAdditionalDataFields;

                var dataFields = fields.ToList();
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("ExtendedCareSessionTitle")) dataFields.Add("ExtendedCareSessionTitle");

                fields = dataFields.ToArray();

                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Extended Care Session Group";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The key is not a visible field here; NewFormAdditionalDataFields carries it
                // instead.
                return new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.Auto("ExtendedCareSessionID"),
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("DefaultCapacity"),
                        FieldConfiguration.Auto("Active"),

                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Also serves as the starting list for EditFormAdditionalDataFields.
                return new string[] { "ExtendedCareSessionGroupID" };
            }
        }



    }
}
