/*
 * Defines the admin view for core requirement areas: a grid, new and edit forms, and a second set
 * of states and forms scoped to one parent core requirement join. The base forms come from the
 * overrides near the end (NewFormFields, EditFormFields, GridColumns and the data-field lists),
 * and AdjustEditForm reshapes the edit layout on top of them. Each scoped "For" member starts from
 * RunAdjustment of its base state or layout, then sets its own command and layout-command strings.
 * Paired states and forms must use identical strings to link up. The display-only strings
 * CaptureType, ProgramTitle and ProgramGroupTitle feed the computed
 * CoreRequirementJoinDescription.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the CoreRequirementArea entity with its Full and App
    /// shapes, the tw_CoreRequirementArea table and a Guid key.
    /// </summary>
    public class CoreRequirementAreaView : CrudViewBaseSimple<CoreRequirementArea, CoreRequirementArea.Full, CoreRequirementArea.App, tw_CoreRequirementArea, System.Guid>
    {
        [DataField]
        [NiceName("Description")]
        public string CoreRequirementJoinDescription
        {
            get
            {
                // Values are read through GetFromTransformObject, not from the properties declared
                // below. The comparisons are exact and case-sensitive. For example, CaptureType
                // "Program" with ProgramTitle "Math" gives "Program: Math", "Program Group" uses
                // ProgramGroupTitle instead, and any other value, including null, gives an empty
                // string.
                var captureType = GetFromTransformObject<string>("CaptureType");
                if (captureType == "Program")
                    return $"Program: {GetFromTransformObject<string>("ProgramTitle")}";
                else if (captureType == "Program Group")
                    return $"Program Group: {GetFromTransformObject<string>("ProgramGroupTitle")}";
                else 
                    return "";
            }
        }
        [DataField]
        [NiceName("Core Requirement")]
        [Searchable]
        public string CoreRequirementTitle { get; set; }

        [DataField]
        [Searchable]
        public string CaptureType { get; set; }
        [DataField]
        [Searchable]
        public string ProgramTitle { get; set; }
        [DataField]
        [Searchable]
        public string ProgramGroupTitle { get; set; }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // These names are added as data fields so their values are sent with the form even
            // though most of them are not shown as inputs. The two templated items below render
            // CoreRequirementTitle and CoreRequirementJoinDescription from them.
            layout.DataFields.AddRange(new[]
            { 
                "CoreRequirementTitle",
                "CoreRequirementJoinDescription",
                "ProgramTitle",
                "ProgramGroupTitle", 
                "CaptureType" 
            });

            // The tab group must be taken from layout.Items before layout.Items is replaced below.
            // Otherwise it would be lost; instead it is kept as the last item of the new list.
            TabConfiguration editTabs = layout.Items.GetFirstTabs();
            // Tabs are found by subview type, not by title, so renaming the subviews in
            // EditFormFields does not affect these lookups.
            editTabs.Items.ChangeTabTitle(typeof(CoreRequirementAreaJoinCourseView), "Courses");
            editTabs.Items.ChangeTabTitle(typeof(CoreRequirementAreaJoinCourseTemplateView), "Course Templates");
            // The tab list is replaced by the result of GetReorderedTabs for the template view and
            // course view types, in that argument order.
            var reorderedTabs = editTabs.Items.GetReorderedTabs(typeof(CoreRequirementAreaJoinCourseTemplateView), typeof(CoreRequirementAreaJoinCourseView));
            editTabs.Items = reorderedTabs;

            // The whole item list is rebuilt, so any field in EditFormFields that is not listed
            // here, such as the join picker, does not appear on the edit form.
            layout.Items = new List<LayoutFieldConfiguration>
            {
               FieldConfiguration.Auto(nameof(CoreRequirementTitle)).WithTemplate("{{CoreRequirementTitle}}"),
               FieldConfiguration.Auto(nameof(CoreRequirementJoinDescription)).WithTemplate("{{CoreRequirementJoinDescription}}"),
               FieldConfiguration.Auto(nameof(Title)),
               FieldConfiguration.Auto(nameof(CreditsRequired)),
               FieldConfiguration.Auto(nameof(Order)),
               editTabs
            };

            return layout;
        }
        /// <summary>
        /// New records are built by calling NewFull on CoreRequirementArea.App.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration => 
            MethodConfiguration.MethodInvoke(typeof(CoreRequirementArea.App), "NewFull");

        /// <summary>
        /// Builds a new-record layout with the same hidden data fields as AdjustEditForm but no tab
        /// group. CreditsRequired is configured explicitly as a number field that accepts up to
        /// four decimal places and rejects negatives, instead of using the automatic field type.
        /// </summary>
        public LayoutConfiguration ChangeNewForCoreRequirementJoinForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Add Area to Core Requirement for Program/Program Group");
            layout.DataFields.AddRange(new[]
            {   
                "CoreRequirementJoinDescription",
                "CoreRequirementTitle",
                "ProgramTitle",
                "ProgramGroupTitle",
                "CaptureType"
            });
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(CoreRequirementTitle)).WithTemplate("{{CoreRequirementTitle}}"),
                FieldConfiguration.Auto(nameof(CoreRequirementJoinDescription)).WithTemplate("{{CoreRequirementJoinDescription}}"),
                FieldConfiguration.Auto(nameof(Title)),
                FieldConfiguration.NumberField(nameof(CreditsRequired), "Credits Required", new NumberFieldConfiguration
                {
                    AllowDecimals = true,
                    DecimalPrecision = 4,
                    AllowNegatives = false
                }),
                FieldConfiguration.Auto(nameof(Order)),
            };
            return layout;
        }

        #region Fields

        /// <summary>
        /// This CoreRequirementAreaID. Save with Create().
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Core Requirement Area")]
        [Sortable]
        [DataField, DoNotEncode]
        [Hidden, Disabled]
        public virtual Guid CoreRequirementAreaID { get; set; }

        /// <summary>
        /// This CoreRequirementJoinID. Save with Create().
        /// Foreign key to CoreRequirementJoin(CoreRequirementJoinID)
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirementJoin.CoreRequirementJoinPickList), Mode = PicklistMode.Server)]
        [ForeignKey(typeof(CoreRequirementJoin), nameof(CoreRequirementJoin.CaptureType), nameof(CoreRequirementJoinTitle), "Core Requirement Join")]
        [IsRequired]
        [NiceName("Core Requirement Join")]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual Guid CoreRequirementJoinID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Core Requirement Join")]
        public string CoreRequirementJoinTitle { get; set; }

        /// <summary>
        /// This Title. Save with Create().
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// This CreditsRequired. Save with Create().
        /// </summary>
        [IsRequired]
        [NiceName("Credits Required")]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual decimal CreditsRequired { get; set; }

        /// <summary>
        /// This Order. Save with Create().
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// This Created. Save with Create().
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// This CreatedBy.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// This Modified. Save with Create().
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// This ModifiedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A grid state that lists the areas of one join, loaded through
        /// GetByCoreRequirementJoinID. OperatingOnTypeMatchPropertyName names CoreRequirementJoinID
        /// as the property that links the rows to the join. Its LayoutCommand must equal the one
        /// set in ForCoreRequirementJoinForm.
        /// </summary>
        public virtual StateConfiguration ForCoreRequirementJoin { get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORCOREREQUIREMENTJOIN";
                config.LayoutCommand = "FORCOREREQUIREMENTJOINFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementArea.App), "GetByCoreRequirementJoinID");
                config.OperatingOnTypeMatchPropertyName = "CoreRequirementJoinID";
                return config;
            }
        }

        public virtual LayoutConfiguration ForCoreRequirementJoinForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOREREQUIREMENTJOINFORM";
                // Only grid items are changed. The join title column is dropped because every row
                // shares the same parent, and Delete is rerouted to the scoped delete under the
                // title Remove.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var c = a as GridConfiguration;
                    c.ColumnSetup.RemoveBy("CoreRequirementJoinTitle");
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForCoreRequirementJoin";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens the scoped edit state instead of the plain edit.
                    c.DoubleClickPropertyName = "EditForCoreRequirementJoin";
                    // Add edit for core requirement join
                    c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForCoreRequirementJoin",
                        Title = "Edit "
                    });
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return c;
                });
                // The toolbar's New and Delete buttons are pointed at the scoped states, so
                // additions and removals made from this grid stay within the parent join.
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForCoreRequirementJoin));
                // The default sort is applied only when the adjusted layout has none. By the
                // GridInitialSort override, that sort is by Order ascending.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForCoreRequirementJoin));
                layout.Label = LabelConfiguration.TextOnly("Core Requirement Areas");
                layout.BottomToolbar?.RemoveBy("Tree");
                // Focus goes to the first focusable field of the final item list, so it is
                // computed after all changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The {{#with __view}} block reads CaptureType from the view context, not from the record
        /// being created.
        /// </summary>
        [TemplateField]
        public string NewForCoreRequirementJoinTemplate 
        { get { return "<div class='tw-info-header'>" +
            "Add Core Requirement Area to Core Requirement Join <b>{{#with __view}}{{CaptureType}}{{/with}}</b></div>"; } }

        /// <summary>
        /// Reuses the New state under its own command and layout command, showing an icon label
        /// with no text.
        /// </summary>
        public virtual StateConfiguration NewForCoreRequirementJoin
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORCOREREQUIREMENTJOIN";
                config.LayoutCommand = "NEWFORCOREREQUIREMENTJOINFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }
        public virtual LayoutConfiguration NewForCoreRequirementJoinForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("CoreRequirementAreaTitle", "CoreRequirementAreaTitle");
                layout.LayoutCommand = "NEWFORCOREREQUIREMENTJOINFORM";
                // The join picker is removed because in this scoped form the join ID is not chosen
                // by the user.
                layout.Items.RemoveBy(nameof(this.CoreRequirementJoinID));
                layout.Label.Text = "Add Core Requirement Area to Core Requirement Join";
                // ** SPECIAL VIEW -- ADD TEMPLATE FIELD TO SEE PARENT LOOKUP TITLE
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCoreRequirementJoinTemplate)));
                // ** END SPECAIL VIEW 
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(this.CoreRequirementAreaID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly(
                            "Find an existing Core Requirement Area or create a new one..."),
                        Layout = FieldSetLayout.ColumnFlow,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(CoreRequirementAreaID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // Save-and-continue is swapped for save-and-new, and Enter is bound to it, so
                // several areas can be added in a row.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForCoreRequirementJoin
        {
            get
            {
                // Reuses Edit under its own command and layout command, so it opens
                // EditForCoreRequirementJoinForm.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORCOREREQUIREMENTJOIN";
                config.LayoutCommand = "EDITFORCOREREQUIREMENTJOINFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }
        public virtual LayoutConfiguration EditForCoreRequirementJoinForm
        {
            get
            {
                // The scoped edit form is the normal edit form without the join picker, so the
                // parent join cannot be changed here.
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORCOREREQUIREMENTJOINFORM";
                layout.Items.RemoveBy(nameof(this.CoreRequirementJoinID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        public virtual ActionConfiguration DeleteForCoreRequirementJoin
        {
            get
            {
                // Reuses the base Delete action under its own command. Its label is changed to
                // Remove to match the grid's context menu and toolbar.
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORCOREREQUIREMENTJOIN";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion Fields

        /// <summary>
        /// Widths are in the second column. Both ID columns have width 0, so they stay in the grid
        /// data without taking visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>
                (List<GridColumnConfiguration>)new FastColumnList
                {
                    {nameof(Title), 240},
                    {nameof(CoreRequirementAreaID), 0},
                    {nameof(CoreRequirementJoinTitle), 120},
                    {nameof(CoreRequirementJoinID), 0},
                    {nameof(CreditsRequired), 120},
                    {nameof(Order), 120}
                };

        public override string GridLabelText => "Core Requirement Areas";

        public override SortBy GridInitialSort =>
            new SortBy { PropertyName = nameof(Order), Direction = SortDirection.Ascending };

        /// <summary>
        /// {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle => "Edit Core Requirement Area: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the same fields as the new form: OverrideNewFormItems
                // when set, otherwise the adjusted NewFormFields. It then appends one tab group.
                // AdjustEditForm finds and renames the subviews in this group by their view types.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit(
                            "Courses in this Core Requirement Area", 
                            typeof(CoreRequirementAreaJoinCourseView),
                            "FORCOREREQUIREMENTAREA"),
                        SubviewConfiguration.SimpleAsFit(
                            "Course Templates in this Core Requirement Area", 
                            typeof(CoreRequirementAreaJoinCourseTemplateView),
                            "FORCOREREQUIREMENTAREA"),
                        SubviewConfiguration.SimpleAsFit(
                            "Outside Courses in this Core Requirement Area", 
                            typeof(CoreRequirementAreaJoinOutsideCourseView),
                            "FORCOREREQUIREMENTAREA"),
                        GetModifiableTab(nameof(CoreRequirementAreaID))
                    }
                });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The edit form starts from the new form's extra data fields and adds the audit
                // fields and the join title. The Contains checks keep each name to one entry. With
                // the current new-form list, the result is CoreRequirementAreaID, Created,
                // CreatedBy, Modified, ModifiedBy, CoreRequirementJoinTitle.
                var nfields = NewFormAdditionalDataFields;
                var l = nfields.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("CoreRequirementJoinTitle")) l.Add("CoreRequirementJoinTitle");
                nfields = l.ToArray();
                return nfields;
            }
        }

        public override string NewFormTitle => "Add Core Requirement Area";

        /// <summary>
        /// The join picker comes first. EditFormFields also starts from this list, which is why the
        /// scoped forms remove CoreRequirementJoinID by name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(CoreRequirementJoinID)),
            FieldConfiguration.Auto(nameof(Title)),
            FieldConfiguration.Auto(nameof(CreditsRequired)),
            FieldConfiguration.Auto(nameof(Order)),
        };

        /// <summary>
        /// The key is sent as a data field and not shown as a form input. Its value comes from the
        /// NewGuid default on CoreRequirementAreaID.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] {nameof(CoreRequirementAreaID)};
    }
}
