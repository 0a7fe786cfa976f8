/*
 * Defines the admin screens for a record that links one health condition to one health info entry,
 * and stores severity, symptoms, treatment, contact flags and audit stamps on that link. The
 * attributed properties describe the data fields. The layout and state members take the base Grid,
 * GridForm, New, NewForm and Delete configurations through RunAdjustment and then change commands,
 * toolbars and grids, so the link can be listed and created from either parent. Each parent-scoped
 * variant pairs a StateConfiguration, whose LayoutCommand names the matching form's LayoutCommand
 * string. The nested NiceView variant adds an upload, a download and a wrapper form, and clears
 * SecureWith on several actions.
 */
#region USINGS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Platform.Application.Data;
#endregion

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the entity, its full and App types, the table type and a Guid
    /// key. Members ending in "For…" exist in pairs, one scoped to a health condition and one
    /// scoped to a health info entry. Each pair is wired together through matching command strings.
    /// </summary>
    public class HealthConditionJoinHealthInfoView : CrudViewBaseSimple<HealthConditionJoinHealthInfo, HealthConditionJoinHealthInfo.Full, HealthConditionJoinHealthInfo.App, tw_HealthConditionJoinHealthInfo, Guid>
    {
        /// <summary>
        /// Carries the person's name, which the edit and "new for health info" form labels insert
        /// through a template placeholder.
        /// </summary>
        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Rebuilds the edit form so it shows the new-form fields while keeping the existing tabs.
        /// The order matters: the tabs are read before Items is replaced, because otherwise they
        /// would be lost.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // PersonTitle must be a data field because the label template below reads it.
            layout.DataFields.Add(nameof(PersonTitle));

            // HealthConditionID is added as a data field so the key travels with the form even
            // though the field layout is swapped out below.
            layout.DataFields.Add(nameof(HealthConditionID));

            // Update the title
            layout.Label = LabelConfiguration.TextOnly($"Health Condition for {{{{{nameof(PersonTitle)}}}}}");

            // This removes any tab that embeds this same view type before the tabs are captured,
            // so the captured tabs don't include it.
            layout.Items.RemoveTab(typeof(HealthConditionJoinHealthInfoView));

            var tabs = layout.Items.GetFirstTabs();

            // The fields come from the layout RunAdjustment produces from NewForm, so the edit and
            // new forms show the same fields.
            var newLayout = RunAdjustment(NewForm);

            layout.Items = newLayout.Items;

            // The tabs captured earlier are appended after the new-form fields, so they render
            // below them.
            layout.Items.Add(tabs);

            return layout;
        }

        /// <summary>
        /// Replaces the new-form items with a fixed layout. Condition and severity sit on one row,
        /// the three flags on a second row, and then the free-text fields follow.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // HealthInfoID and Verified are not placed on this layout.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new Fast.Horizontal(new Fast.Fields.Horizontal()
                {
                    nameof(HealthConditionID),
                    nameof(Severity)
                }),
                
                new Fast.Horizontal(new Fast.Fields.Horizontal()
                {
                    nameof(ContactPhysician),
                    nameof(ContactGuardian),
                    nameof(Active)
                }),

                FieldConfiguration.Auto(nameof(Symptoms)),
                FieldConfiguration.Auto(nameof(Treatment)),
                FieldConfiguration.Auto(nameof(Notes)),
            };

            return layout;
        }

        /// <summary>
        /// Points this new state at App.NewWithPersonIntact instead of the default creation method,
        /// and gives it a "New" label with an add icon.
        /// </summary>
        public StateConfiguration ChangeNewForHealthInfo(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(HealthConditionJoinHealthInfo.App), nameof(HealthConditionJoinHealthInfo.App.NewWithPersonIntact));
            state.Label = LabelConfiguration.TextAndIcon("New", IconSet.AddNew);

            return state;
        }

        /// <summary>
        /// Gives the health-info-scoped new form the adjusted NewForm items. The title is "Add
        /// Condition or Allergy for {{PersonTitle}}".
        /// </summary>
        public LayoutConfiguration ChangeNewForHealthInfoForm(LayoutConfiguration layout)
        {
            // This is added before the label is set, because the label template reads PersonTitle.
            layout.DataFields.Add(nameof(PersonTitle));

            layout.Items = RunAdjustment(NewForm).Items;

            // Update the title
            layout.Label = LabelConfiguration.TextOnly($"Add Condition or Allergy for {{{{{nameof(PersonTitle)}}}}}");

            return layout;
        }

        /// <summary>
        /// Takes the edit-health-condition link off the top toolbar of the health-info grid form,
        /// and makes a double-click run the plain "Edit" action instead.
        /// </summary>
        public LayoutConfiguration ChangeForHealthInfoForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy(nameof(EditForHealthInfoForm));

            // Get the grid
            var grid = layout.Items.GetFirstGrid();

            // "Edit" is a string here, not nameof, so it must match the base action's property
            // name exactly.
            grid.DoubleClickPropertyName = "Edit";

            return layout;
        }

        #region DATA FIELDS
        /// <summary>
        /// The primary key is filled with a new Guid when a record is created. It is hidden and
        /// disabled, so users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Condition Join Health Info")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid HealthConditionJoinHealthInfoID { get; set; }

        /// <summary>
        /// Picked from a remote health-condition picklist. The ForeignKey attribute resolves
        /// HealthCondition.Title into HealthConditionTitle for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(HealthCondition.HealthConditionPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(HealthCondition), nameof(HealthCondition.Title), nameof(HealthConditionTitle), "Health Condition")]
        [IsRequired]
        [NiceName("Health Condition")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid HealthConditionID { get; set; }

        /// <summary>
        /// Display text for the linked condition. The grid sorts by it by default, and the edit
        /// header shows it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Health Condition")]
        public string HealthConditionTitle { get; set; }

        /// <summary>
        /// The display value for this key is HealthInfo.HealthInsuranceCompany, resolved into
        /// HealthInfoTitle, rather than a title column.
        /// </summary>
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(HealthInfo), nameof(HealthInfo.HealthInsuranceCompany), nameof(HealthInfoTitle), "Health Info")]
        [IsRequired]
        [NiceName("Health Info")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid HealthInfoID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Health Info")]
        public string HealthInfoTitle { get; set; }

        /// <summary>
        /// Required integer whose allowed values come from the severity picklist attribute.
        /// </summary>
        [HealthConditionSeverityPickList]
        [IsRequired]
        [NiceName("Severity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int Severity { get; set; }

        /// <summary>
        /// Multi-line text that starts as an empty string on a new record, not null. Treatment and
        /// Notes follow the same pattern.
        /// </summary>
        [NiceName("Symptoms")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Symptoms { get; set; }

        [NiceName("Treatment")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Treatment { get; set; }

        /// <summary>
        /// Stored as a string of up to 50 characters, with ManagedDate applied. NiceView removes it
        /// from both its new and edit forms.
        /// </summary>
        [NiceName("Verified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual string Verified { get; set; }

        [NiceName("Notes")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Notes { get; set; }

        /// <summary>
        /// Required flag that defaults to false. It shows "Yes", "No" or "unknown" for true, false
        /// and no value. ContactGuardian works the same way.
        /// </summary>
        [IsRequired]
        [NiceName("Contact Physician")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool ContactPhysician { get; set; }

        [IsRequired]
        [NiceName("Contact Guardian")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool ContactGuardian { get; set; }

        /// <summary>
        /// Defaults to true on new records. Its display values are HTML spans, which DoNotEncode
        /// keeps from being encoded. The grid toolbar's active filter works on this field.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Set to the current time on creation and disabled on forms. Modified uses the same
        /// default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable user key of the creator. The edit form only carries it as an additional data
        /// field.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region FOR HEALTH CONDITION
        /// <summary>
        /// Lists link rows for one health condition. It reuses the Grid state, points the load at
        /// App.GetByHealthConditionID, and matches rows on HealthConditionID against the record
        /// being operated on.
        /// </summary>
        public virtual StateConfiguration ForHealthCondition
        {
            get
            {
                var state = RunAdjustment(Grid);

                state.Command = "FORHEALTHCONDITION";
                // Must equal the LayoutCommand set in ForHealthConditionForm, so that this state
                // opens that form.
                state.LayoutCommand = "FORHEALTHCONDITIONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthConditionJoinHealthInfo.App), nameof(HealthConditionJoinHealthInfo.App.GetByHealthConditionID));
                state.OperatingOnTypeMatchPropertyName = nameof(HealthConditionID);

                var ops = state.OperatingOnTypes ?? new List<Type>();

                // The Contains checks keep each type from being added twice when the base list
                // already holds it.
                if (!ops.Contains(typeof(HealthInfo))) ops.Add(typeof(HealthInfo));
                if (!ops.Contains(typeof(HealthCondition))) ops.Add(typeof(HealthCondition));

                return state;
            }
        }

        /// <summary>
        /// Grid form for rows under one health condition. It removes the condition column, renames
        /// delete to "Remove", and adds actions that open the linked health info.
        /// </summary>
        public virtual LayoutConfiguration ForHealthConditionForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORHEALTHCONDITIONFORM";

                // Change the items
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // Remove some columns since this is for one health condition
                    grid.ColumnSetup.RemoveBy(nameof(HealthConditionTitle));

                    // Rename some actions so we can do this multiple ways
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Delete is redirected to the condition-scoped delete action, which keeps
                        // the DELETEFORHEALTHCONDITION command.
                        x.PropertyName = nameof(DeleteForHealthCondition);
                        x.Title = "Remove";
                        return x;
                    });

                    // A double-click opens the linked HealthInfoView record in a window, not this
                    // link record.
                    grid.DoubleClickPropertyName = nameof(EditForHealthConditionForm);

                    // The new entry is inserted after "Edit" before "Edit" is retitled. Its
                    // property name differs from "Edit", so the ChangeBy that follows only touches
                    // the original entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForHealthConditionForm), Title = "Edit HealthInfo" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });

                    return grid;
                });

                // The toolbar's New button starts NewForHealthCondition, so the condition-scoped
                // new form is used.
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForHealthCondition));

                // The grid sort is only adjusted when the base form has no initial sort, so a sort
                // that is already set is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForHealthConditionForm)));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForHealthCondition));

                // Change the label
                layout.Label = LabelConfiguration.TextOnly("Using this Health Condition");
                // The null-conditional skips removal when the form has no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        /// <summary>
        /// The doubled braces produce "{{#with __view}}{{HealthInsuranceCompany}}{{/with}}", which
        /// reads the insurance company from the __view data.
        /// </summary>
        [TemplateField]
        public string NewForHealthInfoTemplate => $"<div class='tw-info-header'>Add Health Info <b>{{{{#with __view}}}}{{{{{nameof(HealthInfo.HealthInsuranceCompany)}}}}}{{{{/with}}}}</b> to Health Condition</div>";

        /// <summary>
        /// New-record state for the health-info-scoped screen. It keeps the base New state but uses
        /// its own command pair and an icon-only add label.
        /// </summary>
        public virtual StateConfiguration NewForHealthInfo
        {
            get
            {
                var state = RunAdjustment(New);

                state.Command = "NEWFORHEALTHINFO";
                state.LayoutCommand = "NEWFORHEALTHINFOFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, IconSet.AddNew);

                return state;
            }
        }

        /// <summary>
        /// New form used when adding a condition to a known health info entry. HealthInfoID is
        /// dropped from the layout because it is not picked here, the template header is placed
        /// first, and the condition picker is wrapped in a labelled fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var mapTitle = new ParameterMap(nameof(HealthCondition.Title), nameof(HealthConditionTitle));

                layout.LayoutCommand = "NEWFORHEALTHINFOFORM";
                layout
                    .Items.RemoveBy(nameof(HealthInfoID));

                // This sets Text on the existing Label object, so the base NewForm must supply a
                // label.
                layout.Label.Text = "Add Health Condition to Health Info";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForHealthInfoTemplate)));

                // This swaps the item bound to HealthConditionID for a fieldset holding the same
                // field at 95% anchor width, which adds the "Find an existing…" caption.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(HealthConditionID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Health Condition or create a new one..."),
                        Layout = FieldSetLayout.Fieldset,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(HealthConditionID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // The SaveNewAndContinue button is renamed to SaveNewAndNew, and Enter is bound to
                // it, so several conditions can be entered in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = CrudViewBase<HealthConditionJoinHealthInfo, HealthConditionJoinHealthInfo.Full, HealthConditionJoinHealthInfo.App, tw_HealthConditionJoinHealthInfo>.FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Starts from the Delete action and changes only its command and its label text to
        /// "Remove". The grid context menu of ForHealthInfoForm points at this action.
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthInfo
        {
            get
            {
                var action = RunAdjustment(Delete);

                action.Command = "DELETEFORHEALTHINFO";
                action.Label.Text = "Remove";

                return action;
            }
        }

        /// <summary>
        /// Opens the linked HealthConditionView in edit mode in a window. It needs a selected row
        /// to be enabled.
        /// </summary>
        public virtual ViewLinkConfiguration EditForHealthInfoForm => new ViewLinkConfiguration()
        {
            ViewName = typeof(HealthConditionView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Health Condition", IconSet.Edit),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens HealthConditionView in new mode, with "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewHealthConditionForHealthInfo => new ViewLinkConfiguration()
        {
            ViewName = typeof(HealthConditionView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Health Condition", IconSet.Edit),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" },
        };

        #region FOR HEALTH INFO
        /// <summary>
        /// Lists link rows for one health info entry. It mirrors ForHealthCondition, but loads
        /// through App.GetByHealthInfoID and matches on HealthInfoID.
        /// </summary>
        public virtual StateConfiguration ForHealthInfo
        {
            get
            {
                var state = RunAdjustment(Grid);

                state.Command = "FORHEALTHINFO";
                state.LayoutCommand = "FORHEALTHINFOFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthConditionJoinHealthInfo.App), nameof(HealthConditionJoinHealthInfo.App.GetByHealthInfoID));
                state.OperatingOnTypeMatchPropertyName = nameof(HealthInfoID);

                var ops = state.OperatingOnTypes ?? new List<Type>();

                if (!ops.Contains(typeof(HealthInfo))) ops.Add(typeof(HealthInfo));
                if (!ops.Contains(typeof(HealthCondition))) ops.Add(typeof(HealthCondition));

                return state;
            }
        }

        /// <summary>
        /// Grid form for rows under one health info entry. It mirrors ForHealthConditionForm with
        /// the parent roles swapped, so double-click and the extra menu item open the linked health
        /// condition.
        /// </summary>
        public virtual LayoutConfiguration ForHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORHEALTHINFOFORM";

                // Change the items
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // NOTE
                    // Remove some columns since this is for one health info
                    grid.ColumnSetup.RemoveBy(nameof(HealthInfoTitle));

                    // Rename some actions so we can do this multiple ways
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForHealthInfo);
                        x.Title = "Remove";
                        return x;
                    });

                    // A double-click opens the linked condition through EditForHealthInfoForm.
                    grid.DoubleClickPropertyName = nameof(EditForHealthInfoForm);

                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForHealthInfoForm), Title = "Edit HealthInfo" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });

                    return grid;
                });

                // The toolbar's New button starts NewForHealthInfo, which NiceView overrides.
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForHealthInfo));

                if (layout.InitialSort == null) AdjustGridSort(layout);

                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForHealthInfoForm)));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForHealthInfo));

                // Change the label
                layout.Label = LabelConfiguration.TextOnly("Belongs to Health Conditions");
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region NEW LIST WRAPPER
        /// <summary>
        /// Renders "Add Health Info to Health Condition", followed by the condition Title from
        /// __view in bold.
        /// </summary>
        [TemplateField]
        public string NewForHealthConditionTemplate => $"<div class='tw-info-header'>Add Health Info to Health Condition <b>{{{{#with __view}}}}{{{{{nameof(HealthCondition.Title)}}}}}{{{{/with}}}}</b></div>";

        /// <summary>
        /// New-record state for the condition-scoped screen. Its LayoutCommand must match the one
        /// set in NewForHealthConditionForm.
        /// </summary>
        public virtual StateConfiguration NewForHealthCondition
        {
            get
            {
                var state = RunAdjustment(New);

                state.Command = "NEWFORHEALTHCONDITION";
                state.LayoutCommand = "NEWFORHEALTHCONDITIONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, IconSet.AddNew);

                return state;
            }
        }

        /// <summary>
        /// New form used when adding health info to a known condition. It mirrors
        /// NewForHealthInfoForm but removes HealthConditionID and wraps the HealthInfoID picker
        /// instead.
        /// </summary>
        public virtual LayoutConfiguration NewForHealthConditionForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var mapHealthInsurance = new ParameterMap(nameof(HealthInfo.HealthInsuranceCompany), nameof(HealthInfoTitle));

                layout.LayoutCommand = "NEWFORHEALTHCONDITIONFORM";
                layout
                    .Items.RemoveBy(nameof(HealthConditionID));

                layout.Label.Text = "Add Health Info to Health Condition";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForHealthConditionTemplate)));

                layout.Items.ReplaceBy(x => x.PropertyName == nameof(HealthInfoID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Health Info or create a new one..."),
                        Layout = FieldSetLayout.Fieldset,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(HealthInfoID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// The condition-scoped counterpart of DeleteForHealthInfo. Its command is
        /// DELETEFORHEALTHCONDITION.
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthCondition
        {
            get
            {
                var action = RunAdjustment(Delete);

                action.Command = "DELETEFORHEALTHCONDITION";
                action.Label.Text = "Remove";

                return action;
            }
        }

        /// <summary>
        /// Opens the linked HealthInfoView in edit mode. It is the double-click target and the edit
        /// button on the condition-scoped grid and the edit form.
        /// </summary>
        public virtual ViewLinkConfiguration EditForHealthConditionForm => new ViewLinkConfiguration()
        {
            ViewName = typeof(HealthInfoView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Health Info", IconSet.Edit),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens HealthInfoView in new mode, with "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewHealthInfoForHealthCondition => new ViewLinkConfiguration()
        {
            ViewName = typeof(HealthInfoView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Health Info", IconSet.Edit),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" },
        };
        #endregion

        /// <summary>
        /// Each pair is a property name and a column width. The three key columns get width 0, and
        /// the flag columns get their own widths, for example 144 for ContactPhysician.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList()
        {
            {nameof(HealthConditionJoinHealthInfoID),0},
            {nameof(HealthConditionTitle), 120},
            {nameof(HealthConditionID),0},
            {nameof(HealthInfoTitle), 120},
            {nameof(HealthInfoID),0},
            {nameof(Severity), 120},
            {nameof(Symptoms), 120},
            {nameof(Treatment), 120},
            {nameof(Verified), 120},
            {nameof(Notes), 120},
            {nameof(ContactPhysician),144},
            {nameof(ContactGuardian),135},
            {nameof(Active),54},
        };

        public override string GridLabelText => "Health Condition Join Health Infos";
        /// <summary>
        /// The default grid order is by condition title, A to Z.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort => new SortBy()
        {
            PropertyName = nameof(HealthConditionTitle),
            Direction = SortDirection.Ascending
        };

        /// <summary>
        /// Adds a picklist filter on Active, labelled "By Active Status", directly after the Find
        /// item. Its last argument is bool.TrueString, "True".
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();

            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Find, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, bool.TrueString));

            return toolbar;
        }

        public override string EditFormTitle => $"Edit  Health Info to Health Condition ";
        /// <summary>
        /// The doubled braces produce {{HealthInfoTitle}} and {{HealthConditionTitle}}
        /// placeholders. EditFormAdditionalDataFields makes sure both titles are loaded.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit => $"<div style='padding: 10px;'>Health Info :&nbsp;&nbsp;<b>{{{{{nameof(HealthInfoTitle)}}}}}</b><br/><br/>Health Condition:&nbsp;&nbsp;<b>{{{{{nameof(HealthConditionTitle)}}}}}</b></div>";

        /// <summary>
        /// Builds the edit layout from the new-form fields. It adds a header and buttons for the
        /// two linked records, removes the two key pickers so those keys are not edited here, and
        /// adds a tab strip.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is set, it replaces the adjusted NewFormFields as the
                // starting list.
                var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Modify the new list
                list.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Button(nameof(EditForHealthInfoForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button(nameof(EditForHealthConditionForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));

                list.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));

                list.RemoveBy(nameof(HealthInfoID));
                list.RemoveBy(nameof(HealthConditionID));

                list
                    .Add(new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap(
                                    nameof(HealthConditionJoinHealthInfoID),
                                    "ParentID",
                                    nameof(SystemClassID),
                                    "ParentSystemClassID"
                                    ),
                            SubviewConfiguration.SimpleAsFit("Health Medication Category Join Health Infos", typeof(HealthMedicationCategoryJoinHealthInfoView), "FORHEALTHCONDITIONJOINHEALTHINFO"),
                            GetModifiableTab(nameof(HealthConditionJoinHealthInfoID))
                        }
                    });

                return list;
            }
        }

        /// <summary>
        /// Extends the new form's data fields with the audit stamps and both titles, skipping any
        /// already present. With the three new-form names, the result holds nine names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var list = NewFormAdditionalDataFields;
                var l = list.ToList();

                if (!l.Contains(nameof(Created))) l.Add(nameof(Created));
                if (!l.Contains(nameof(CreatedBy))) l.Add(nameof(CreatedBy));
                if (!l.Contains(nameof(Modified))) l.Add(nameof(Modified));
                if (!l.Contains(nameof(ModifiedBy))) l.Add(nameof(ModifiedBy));
                if (!l.Contains(nameof(HealthConditionTitle))) l.Add(nameof(HealthConditionTitle));
                if (!l.Contains(nameof(HealthInfoTitle))) l.Add(nameof(HealthInfoTitle));

                list = l.ToArray();

                return list;
            }
        }

        public override string NewFormTitle => $"Add  Health Info to Health Condition ";
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(HealthConditionID)),
                    FieldConfiguration.Auto(nameof(HealthInfoID)),

                    FieldConfiguration.Auto(nameof(Severity)),

                    FieldConfiguration.Auto(nameof(Symptoms)),
                    FieldConfiguration.Auto(nameof(Treatment)),
                    FieldConfiguration.Auto(nameof(Verified)),

                    FieldConfiguration.Auto(nameof(Notes)),

                    FieldConfiguration.Auto(nameof(ContactPhysician)),
                    FieldConfiguration.Auto(nameof(ContactGuardian)),
                    FieldConfiguration.Auto(nameof(Active)),
                };

        /// <summary>
        /// "ParentView" is listed as a literal string, not through nameof.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[]
                {
                    nameof(HealthConditionJoinHealthInfoID),
                    "ParentView",
                    nameof(SystemClassID),
                };

        /// <summary>
        /// A computed field. Each read creates a blank entity and asks it for its system class id,
        /// and writes are ignored. The Documents subview mapping reads it.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                return new HealthConditionJoinHealthInfo().GetSystemClassId();
            }
            set { }
        }


        public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", IconSet.Remove);

        /// <summary>
        /// Keeps the base delete action and sets a "Removing..." mask while it runs.
        /// DeleteForHealthCondition and DeleteForHealthInfo both start from Delete.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";

                return action;
            }
        }
        #region NICE VIEW
        /// <summary>
        /// A variant of this view that adds a wrapper form, which switches between an empty prompt
        /// and the list, plus an optional upload and a download. It also clears SecureWith on the
        /// list, new, save, edit and delete actions, and removes tabs, verification, labels and
        /// several columns.
        /// </summary>
        public class NiceView : HealthConditionJoinHealthInfoView
        {
            /// <summary>
            /// Receives the uploaded verification file. NewForm only binds it when the client
            /// setting allows portal uploads.
            /// </summary>
            [DataField]
            public HttpPostedFile VerificationDocument { get; set; }

            /// <summary>
            /// Drives whether the Download button is enabled on the edit form.
            /// </summary>
            [DataField]
            public bool HasFile { get; set; }

            /// <summary>
            /// Set by ForHealthInfoWrapper. The wrapper form uses it to choose between the prompt
            /// row and the list.
            /// </summary>
            [DataField]
            public bool HasConditions { get; set; }

            /// <summary>
            /// A standalone state that loads no rows. Its lambda only works out whether the given
            /// health info has any linked conditions and writes that into HasConditions.
            /// </summary>
            public StateConfiguration ForHealthInfoWrapper
            {
                get
                {
                    var state = new StateConfiguration();

                    state.Command = "FORHEALTHINFOWRAPPER";
                    state.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
                    state.OperatingOnTypes = new List<Type>() { typeof(HealthConditionJoinHealthInfo) };
                    state.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        bool hasConditions = false;
                        // When HealthInfoID is absent, px stays null, and HasConditions is written
                        // as false.
                        Guid? px = p.GetValueOr<Guid?>(nameof(HealthConditionJoinHealthInfo.HealthInfoID), null);

                        if (px.HasValue)
                        {
                            var conditions = HealthConditionJoinHealthInfo.App.GetByHealthInfoID(px.Value, null);
                            // A null result and an empty result both count as having no
                            // conditions.
                            hasConditions = conditions != null && conditions.Count > 0;
                        }

                        p[nameof(HasConditions)] = hasConditions;

                        return p;
                    });

                    return state;
                }
            }

            /// <summary>
            /// The wrapper form's two items use HasConditions in opposite ways. When it is false, a
            /// New button and a "No Conditions or Allergies" message are shown. When it is true,
            /// the FORHEALTHINFO subview of this view is shown.
            /// </summary>
            public LayoutConfiguration ForHealthInfoWrapperForm
            {
                get
                {
                    var form = new FormConfiguration();

                    form.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
                    form.DataFields = new List<string>() { nameof(HealthInfoID), nameof(HasConditions) };
                    // This lets the CSS visibility rules react when HasConditions changes, not
                    // only on first load.
                    form.ListenForDataChanges = true;
                    form.NoBreadcrumbs = true;
                    form.Items = new List<LayoutFieldConfiguration>()
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                        {
                            FieldConfiguration.Button(nameof(NiceView.NewForHealthInfo)).Flex(2),
                            FieldConfiguration.TemplateField("<h6>No Conditions or Allergies listed.  Please add any that apply.</h6>").Flex(10),
                        }).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = nameof(HasConditions),
                            Type = DataAwareChangeTypeEnum.CssClassVisibility,
                            Value = false
                        }),

                        SubviewConfiguration.Simple("null", typeof(NiceView), "FORHEALTHINFO")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = nameof(HasConditions),
                                Type = DataAwareChangeTypeEnum.CssClassVisibility,
                                Value = true
                            }).WithCssClass("tw-view-no-min")
                    };

                    return form;
                }
            }

            /// <summary>
            /// The new form without Verified and Active, so both keep their default values. An
            /// upload fieldset is appended when HealthConditionAllowUploadInPortal is true.
            /// </summary>
            public override LayoutConfiguration NewForm
            {
                get
                {
                    var layout = base.NewForm;

                    // Remove the verification as a modifyable field
                    layout.Items.RemoveBy(nameof(Verified));
                    layout.Items.RemoveBy(nameof(Active));

                    layout.NoBreadcrumbs = true;

                    // Add in some other fields
                    if (ClientSettingBase<bool, ClientSettings.HealthConditionAllowUploadInPortal>.GetValue())
                    {
                        // The upload field needs its data field registered as well as its layout
                        // item, so the file is sent with the form.
                        layout.DataFields.Add(nameof(VerificationDocument));

                        layout.Items.Add(new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly($"Upload Verification Document"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.FileUpload(nameof(VerificationDocument))
                            }
                        });
                    }

                    return layout;
                }
            }


            /// <summary>
            /// Looks up the verification document attached to the selected link record and streams
            /// its bytes back as a file. The lambda only resolves ids, and GetDownloadData fetches
            /// the file data.
            /// </summary>
            public ActionConfiguration Download => new ActionConfiguration()
            {
                Command = "DOWNLOAD",
                Label = LabelConfiguration.TextAndIcon($"Download", IconSet.Download),
                Selection = SelectionConfiguration.IsRequired(),
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? id = p.GetValueOr<Guid?>(nameof(HealthConditionJoinHealthInfoID), null);

                    if (id != null)
                    {
                        // The document type comes from App.GetHealthInfoDocumentType, and
                        // GetUniqueForJoin then finds the one document of that type joined to this
                        // record.
                        var type = HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType();

                        var document = Document.App.GetUniqueForJoin(id.Value, type.DocumentTypeID);

                        if (document != null)
                        {
                            // DocumentID and Filename are only written when a document is found.
                            // GetDownloadData reads DocumentID back, and the DownloadFilename
                            // template reads Filename.
                            p[nameof(Document.DocumentID)] = document.DocumentID;
                            p[nameof(Document.Filename)] = document.Filename;
                        }
                    }

                    return p;
                }),
                Mask = "Downloading",
                GetDownloadData = (result) =>
                {
                    var list = result.List as IEnumerable<ParameterDictionary>;
                    // The first row of the result list carries the DocumentID written by the
                    // method above.
                    var row = list.FirstOrDefault();
                    Guid? id = row.GetValueOr<Guid?>(nameof(Document.DocumentID), null);

                    return Document.App.GetFileDataFor(id.Value);
                },
                DownloadMimeType = null,
                IsFileDownload = true,
                DownloadFilename = $"{{{{{nameof(Document.Filename)}}}}}"
            };

            /// <summary>
            /// The base edit form with every tab removed, including the Documents and medication
            /// subviews, and without Verified. A Download button is appended that is only enabled
            /// when HasFile is true.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    var layout = base.EditForm;

                    layout.Items.RemoveBy(x => x is TabConfiguration);

                    // Remove the verification as a modifyable field
                    layout.Items.RemoveBy(nameof(Verified));

                    layout.NoBreadcrumbs = true;

                    layout.DataFields.Add(nameof(HasFile));

                    layout.Items.Add(FieldConfiguration.Button(nameof(Download)).WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = nameof(HasFile),
                        Value = true,
                        Type = DataAwareChangeTypeEnum.Enabled,
                    }));

                    return layout;
                }
            }

            /// <summary>
            /// The base health-info list state with SecureWith set to null.
            /// </summary>
            public override StateConfiguration ForHealthInfo
            {
                get
                {
                    // Remove any security checks
                    var state = base.ForHealthInfo;
                    state.SecureWith = null;

                    return state;
                }
            }

            /// <summary>
            /// A stripped grid form with no label, no bottom toolbar, no row checkmarks and fewer
            /// columns. Sidebar, Pdf and Find are removed from the top toolbar.
            /// </summary>
            public override LayoutConfiguration ForHealthInfoForm
            {
                get
                {
                    var layout = base.ForHealthInfoForm;

                    layout.Label = null;
                    layout.BottomToolbar = null;
                    layout.NoBreadcrumbs = true;

                    // Get the grid
                    var grid = layout.Items.GetFirstGrid();

                    grid.HideCheckmarks = true;

                    // Remove some columns
                    grid.ColumnSetup.RemoveBy(nameof(Active));
                    grid.ColumnSetup.RemoveBy(nameof(Notes));
                    grid.ColumnSetup.RemoveBy(nameof(Verified));

                    layout.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.Sidebar || x.Type == ToolbarItemType.Pdf || x.Type == ToolbarItemType.Find);

                    return layout;
                }
            }

            /// <summary>
            /// The base health-info new state with SecureWith cleared. The wrapper form's New
            /// button points at this property.
            /// </summary>
            public override StateConfiguration NewForHealthInfo
            {
                get
                {
                    // Remove any security checks
                    var state = base.NewForHealthInfo;
                    state.SecureWith = null;

                    return state;
                }
            }

            /// <summary>
            /// The base form bound Enter to SaveNewAndNew. This variant removes that button.
            /// </summary>
            public override LayoutConfiguration NewForHealthInfoForm
            {
                get
                {
                    var layout = base.NewForHealthInfoForm;
                    layout.TopToolbar.RemoveBy("SaveNewAndNew");
                    layout.NoBreadcrumbs = true;

                    return layout;
                }
            }


            /// <summary>
            /// Clears SecureWith on the save that keeps the form open. SaveNewAndClose, Edit,
            /// SaveAndClose and Delete below do the same.
            /// </summary>
            public override ActionConfiguration SaveNewAndContinue
            {
                get
                {
                    // Remove any security checks
                    var state = base.SaveNewAndContinue;
                    state.SecureWith = null;

                    return state;
                }
            }

            public override ActionConfiguration SaveNewAndClose
            {
                get
                {
                    // Remove any security checks
                    var state = base.SaveNewAndClose;
                    state.SecureWith = null;

                    return state;
                }
            }

            public override StateConfiguration Edit
            {
                get
                {
                    // Remove any security checks
                    var state = base.Edit;
                    state.SecureWith = null;

                    return state;
                }
            }

            public override ActionConfiguration SaveAndClose
            {
                get
                {
                    // Remove any security checks
                    var state = base.SaveAndClose;
                    state.SecureWith = null;

                    return state;
                }
            }

            /// <summary>
            /// Because this overrides the outer Delete, the delete actions built with
            /// RunAdjustment(Delete) in this variant start from the version with SecureWith
            /// cleared.
            /// </summary>
            public override ActionConfiguration Delete
            {
                get
                {
                    // Remove any security checks
                    var state = base.Delete;
                    state.SecureWith = null;

                    return state;
                }
            }
        }
        #endregion
    }
}
