/*
 * Defines the admin screens for lead enrollment configuration records: the grid, the new and edit
 * forms, a copy workflow, and variants scoped to one academic year (super term). Most members are
 * properties that build a fresh configuration object on every read. Toolbars, buttons and context
 * menus refer to these members by property name, and the Command and LayoutCommand strings tie a
 * state to its form. For example, Copy opens the COPYFORM layout that CopyForm declares, and that
 * form's DoCopy button runs the App type's Copy method. The ForSuperTerm members start from the
 * base Grid, GridForm, New, NewForm, Edit, EditForm and Delete configurations through
 * RunAdjustment, then rename commands and toolbar entries so they route to the scoped versions.
 * The attributed properties describe the record's fields: keys, defaults for new records, labels,
 * sorting and search.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform
{
    namespace Application.Views
    {
        
        /// <summary>
        /// Admin view over LeadEnrollmentConfiguration records keyed by a Guid; the generic
        /// arguments pair the entity with its Full and App types and with the
        /// tw_LeadEnrollmentConfiguration table type.
        /// </summary>
        public class LeadEnrollmentConfigurationView : CrudViewBaseSimple<LeadEnrollmentConfiguration, LeadEnrollmentConfiguration.Full, LeadEnrollmentConfiguration.App, tw_LeadEnrollmentConfiguration, System.Guid>
        {
            /// <summary>
            /// Grid toolbar state that opens the copy form; AdjustGridForm adds it to the main grid
            /// toolbar as the "Copy" action.
            /// </summary>
            public StateConfiguration Copy
            {
                get
                {
                    var result = new StateConfiguration();
                    // COPY is this state's command; COPYFORM must match CopyForm's LayoutCommand,
                    // or the state has no form to open.
                    result.Command = "COPY";
                    result.LayoutCommand = "COPYFORM";
                    result.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");
                    // A row must be selected before Copy is enabled, because the selected row
                    // supplies the source configuration ID.
                    result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    // Builds the single data row the copy form starts with. The source ID is read
                    // from the parameters, or null if absent, and SuperTermID is left null so the
                    // user must choose the target academic year. The other copy fields start
                    // empty.
                    result.Method = MethodConfiguration.LambdaMethod(p => {
                        return new List<object>() {
                            new { SuperTermID = (System.Guid?) null, LeadEnrollmentConfigurationID = p.GetValueOr("LeadEnrollmentConfigurationID", (System.Guid?) null) }
                        };
                    });
                    return result;
                }
            }

            /// <summary>
            /// Action behind the copy form's DoCopy button; it runs the App type's Copy method with
            /// the form data.
            /// </summary>
            public ActionConfiguration DoCopy
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "DOCOPY",
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Label = LabelConfiguration.TextAndIcon("Copy!", "tw-icon-copy"),
                        Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.LeadEnrollmentConfiguration.App), "Copy"),
                        Close = true,
                        ResetDirty = true,
                        OperatingOnTypes = new List<System.Type> { typeof(LeadEnrollmentConfiguration) },
                        CausesDataChange = true
                    };
                }
            }

            /// <summary>
            /// Dialog opened by the Copy state. It collects the target academic year, a new title
            /// and default due dates, then submits them through DoCopy.
            /// </summary>
            public LayoutConfiguration CopyForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "COPYFORM",
                        DataFields = new List<string>() { "LeadEnrollmentConfigurationID", "SuperTermID", "Title", "ApplicationDueDate", "TuitionInsuranceDueDate", "EnrollmentContractDueDate", "ReenrollmentContractDueDate" },
                        Label = LabelConfiguration.TextOnly("Copy Lead Enrollment Configuration <strong>{{#with __view}}{{Title}}{{/with}}</strong> to new Lead Enrollment Configuration"),
                        TopToolbar = new List<ToolbarItemConfiguration>
                                {
                                    ToolbarItemConfiguration.Action("Close")
                                },
                        Items = new List<LayoutFieldConfiguration> {
                            FieldConfiguration.TemplateField("<span style='font-size: 14px;'>Copying Lead Enrollment Configuration from <strong>{{#with __view}}{{Title}}{{/with}}</strong> to:<br /><br /></span>"),
                            FieldConfiguration.Auto("SuperTermID", "Academic Year to use for the new Lead Enrollment Configuration"),
                            FieldConfiguration.Auto("Title", "Title of the new Lead Enrollment Configuration"),
                            new global::Galsanex.Common.Admin.Views.Fast.Horizontal(new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                // This row holds only an explanatory paragraph; the due-date rows
                                // below put two fields side by side, each given a width of 6.
                                FieldConfiguration.TemplateField("<p style='margin-bottom: 10px; font-weight: bold;'>You may use the fields below to set defaults that programs in this enrollment configuration will use. You may override these defaults for specific programs after they are copied.</p>")
                            }),
                            new global::Galsanex.Common.Admin.Views.Fast.Horizontal(new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                    { "ApplicationDueDate", 6 },
                                    { "TuitionInsuranceDueDate", 6 }
                            }),
                            new global::Galsanex.Common.Admin.Views.Fast.Horizontal(new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                    { "EnrollmentContractDueDate", 6 },
                                    { "ReenrollmentContractDueDate", 6 }
                            }),
                            FieldConfiguration.Button("DoCopy")
                        }
                    };
                }
            }

            /// <summary>
            /// Customises the main grid form: adds the Copy action, hides the Description column
            /// and sorts by academic year.
            /// </summary>
            public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
            {
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));

                // GetFirstGrid may find no grid, so column removal is skipped when it returns
                // null; the toolbar and sort changes still apply.
                var grid = layout.Items.GetFirstGrid();
                if (grid != null)
                {
                    grid.ColumnSetup.RemoveBy("Description");
                }
                // Sets the layout's starting sort directly, to academic year title descending,
                // whatever sort it carried before.
                layout.InitialSort = new SortBy() { PropertyName = "SuperTermTitle", Direction = SortDirection.Descending };
                return layout;
            }


            /// <summary>
            /// Edit form with the first tab set replaced by the enrollment and re-enrollment
            /// program subviews plus the modifiable tab.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    var result = base.EditForm;
                    // There is no null check, so the base edit form must contain a tab set; if
                    // GetFirstTabs returns null, the assignment below throws.
                    var tabs = result.Items.GetFirstTabs();
                    // This replaces every item in that tab set, including tabs that EditFormFields
                    // added, with these three entries.
                    tabs.Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Programs for Enrollment", typeof(LeadEnrollmentConfigJoinProgramForEnrollmentsView), "FORLEADENROLLMENTCONFIGURATION"),
                        SubviewConfiguration.SimpleAsFit("Programs for Re-enrollment", typeof(LeadEnrollmentConfigJoinProgramForReenrollmentsView), "FORLEADENROLLMENTCONFIGURATION"),                        
                        GetModifiableTab("LeadEnrollmentConfigurationID")
                    };
                    return result;
                }
            }

            /// <summary>
            /// Builds the field layout shared by the new form and, through EditFormFields, the edit
            /// form. The incoming Fields list is not read; a new list is built and returned on
            /// every call.
            /// </summary>
            public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
            {
                var fields = new List<LayoutFieldConfiguration>();
                // First row: academic year beside the date inquiries open. Neither field gets an
                // explicit width here.
                fields.Add(
                    new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                        FieldConfiguration.Auto("SuperTermID"),
                        FieldConfiguration.Auto("BeginDate", "Date to begin accepting inquiries").WithQuickTip("This is the first day when inquiries may be submitted for the academic year.")
                        }
                    )
                );
                // Second row: the internal title beside the Active flag, which is added by plain
                // property name rather than through FieldConfiguration.
                fields.Add(
                    new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                        FieldConfiguration.Auto("Title", "Title (for internal use only, not visible to the public)"),
                        "Active"
                        }
                    )
                );
                // The two release flags are bool properties that default to true on new records
                // (see their NewValue attributes), so contracts start released unless these boxes
                // are cleared.
                fields.Add(
                    new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                        FieldConfiguration.CheckBox("ReleaseToParents").WithQuickTip("When you are ready to release enrollment contracts to parents for the academic year you selected above, then check this box. Contracts will not appear in the parent portal until this box is checked EVEN IF you create an online contract for a student and send it to their parent(s). The contract will remain hidden in the portal UNTIL you check this box. If you ever need to hide all contracts that have been sent out for an emergency or other reason, you simply have to come back here and uncheck this box. Don't worry, none of the contracts will be deleted by unchecking this box; you won't lose any data, the contracts will merely be hidden from the portal so long as this box remains unchecked."),
                        FieldConfiguration.CheckBox("ReleaseToParentsReenrollment").WithQuickTip("When you are ready to release re-enrollment contracts to parents of re-enrolling students for the academic year you selected above, then check this box. Contracts will not appear in the parent portal until this box is checked EVEN IF you create an online contract for a student and send it to their parent(s). The contract will remain hidden in the portal UNTIL you check this box. If you ever need to hide all contracts that have been sent out for an emergency or other reason, you simply have to come back here and uncheck this box. Don't worry, none of the contracts will be deleted by unchecking this box; you won't lose any data, the contracts will merely be hidden from the portal so long as this box remains unchecked."),
                        FieldConfiguration.CheckBox("NonCompetitive")
                        }
                    )
                );
                // Description stands on its own row, outside any Horizontal container.
                fields.Add(FieldConfiguration.Auto("Description", "Description (for internal use only, not visible to the public"));
                // Program defaults sit in a fieldset that starts collapsed, so the class size and
                // due date fields are hidden until the user expands it.
                fields.Add(
                        new FieldSetConfiguration()
                        {
                            Collapsible = true,
                            Collapsed = true,
                            Label = LabelConfiguration.TextOnly("Program Defaults"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                                    new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                        FieldConfiguration.TemplateField("<p style='margin-bottom: 10px; font-weight: bold;'>You may use the fields below to set defaults that programs in this enrollment configuration will use. You may override these defaults for specific programs.</p>")
                                    }
                               ),                                
                                new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                                    new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                        { "ClassSizeIdeal", 6 },
                                        { "ClassSizeMax" ,  6 }
                                    }
                               ),
                                new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                                    new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                        { "ApplicationDueDate", 6 },
                                        { "TuitionInsuranceDueDate", 6 }
                                    }
                               ),
                                new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                                    new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                                        { "EnrollmentContractDueDate", 6 },
                                        { "ReenrollmentContractDueDate", 6 }
                                    }
                               ),
                               new global::Galsanex.Common.Admin.Views.Fast.Horizontal(
                                    new global::Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
                               )
                            }
                        }                         
                       );

                // Returns a new list on each call, so callers such as EditFormFields can append to
                // it without affecting later calls.
                return fields;
            }

            /// <summary>
            /// Primary key. Each new record gets a fresh Guid, and the field is hidden and
            /// disabled, so users never edit it.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Lead Enrollment Configuration")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual System.Guid LeadEnrollmentConfigurationID { get; set; }

            /// <summary>
            /// Academic year, chosen from a remotely loaded SuperTerm pick list. The ForeignKey
            /// attribute maps the SuperTerm's Title into SuperTermTitle, labelled "Academic Year".
            /// UniqueValue marks the value as unique across configurations.
            /// </summary>
            [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Remote)]
            [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
            [IsRequired]
            [NiceName("Academic Year")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [UniqueValue]
            public virtual System.Guid SuperTermID { get; set; }

            /// <summary>
            /// Display title of the linked academic year, filled through SuperTermID's ForeignKey
            /// mapping. It is not virtual and not required. It is used for the grid column, the
            /// main grid sort and search, and is sent with the edit form.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Academic Year")]
            public string SuperTermTitle { get; set; }

            /// <summary>
            /// Required internal title of at most 100 characters; new records start with an empty
            /// string.
            /// </summary>
            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            public virtual string Title { get; set; }

            /// <summary>
            /// Free text shown as a text area; it is searchable but not sortable.
            /// </summary>
            [NiceName("Description")]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [IsTextArea]
            [NewValue("")]
            public virtual string Description { get; set; }

            /// <summary>
            /// Required default class sizes; the Program Defaults fieldset places these two side by
            /// side.
            /// </summary>
            [IsRequired]
            [NiceName("Class Size Ideal")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int ClassSizeIdeal { get; set; }

            [IsRequired]
            [NiceName("Class Size Max")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int ClassSizeMax { get; set; }

            /// <summary>
            /// Nullable flag whose third display state, "unknown", covers null; new records start
            /// as true.
            /// </summary>
            [NiceName("Non Competitive")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool? NonCompetitive { get; set; }

            /// <summary>
            /// Dates are stored as strings of at most 50 characters marked ManagedDate, and new
            /// records start with an empty string rather than a date.
            /// </summary>
            [NiceName("Application Due Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string ApplicationDueDate { get; set; }

            /// <summary>
            /// The long NiceName text is help for this field. It describes this value as the
            /// broadest contract due date, which per-program and per-contract overrides can
            /// replace, and calls it informational only.
            /// </summary>
            [NiceName("Enrollment Contract Due Date", "This is the highest level at which a contract due date can be set. The due date set here will apply to ALL programs for the year in question. This due date may be overridden for any specific program if needed (go to the 'Programs for Enrollment' below, edit a program, expand program overrides) and may be further overridden for any individual contract if needed (go to a lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string EnrollmentContractDueDate { get; set; }

            /// <summary>
            /// Re-enrollment counterpart of EnrollmentContractDueDate, with the same string storage
            /// and empty default.
            /// </summary>
            [NiceName("Re-enrollment Contract Due Date", "This is the highest level at which a contract due date can be set. The due date set here will apply to ALL programs for the year in question. This due date may be overridden for any specific program if needed (go to the 'Programs for Re-enrollment' below, edit a program, expand program overrides) and may be further overridden for any individual contract if needed (go to a re-enrollment lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string ReenrollmentContractDueDate { get; set; }

            [NiceName("Tuition Insurance Due Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string TuitionInsuranceDueDate { get; set; }

            /// <summary>
            /// Required, yet new records default to an empty string, so the user must supply a
            /// value before saving.
            /// </summary>
            [IsRequired]
            [NiceName("Begin Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string BeginDate { get; set; }

            /// <summary>
            /// Required flag shown as styled Active or Inactive spans; the grid toolbar's Active
            /// filter selects on it.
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
            /// Audit timestamp set to the current time for new records and disabled in forms.
            /// EditFormAdditionalDataFields adds it so edits carry it as data.
            /// </summary>
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual System.DateTime Created { get; set; }

            /// <summary>
            /// Nullable audit user ID. It has no NewValue, so new records start with null.
            /// </summary>
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Guid? CreatedBy { get; set; }

            /// <summary>
            /// Set to the current time for new records, like Created.
            /// </summary>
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
            public virtual System.Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Required flag that defaults to true for new records. Its quick tip on the form says
            /// clearing it hides enrollment contracts from the parent portal without deleting them.
            /// </summary>
            [IsRequired]
            [NiceName("Release Enrollment Contracts to Parents/Guardians")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool ReleaseToParents { get; set; }

            /// <summary>
            /// Re-enrollment counterpart of ReleaseToParents, with the same default of true.
            /// </summary>
            [IsRequired]
            [NiceName("Release Re-Enrollment Contracts to Parents/Guardians")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool ReleaseToParentsReenrollment { get; set; }

            /// <summary>
            /// Grid state for configurations that belong to one academic year, built from the base
            /// Grid state.
            /// </summary>
            public virtual StateConfiguration ForSuperTerm
            {
                get
                {
                    // RunAdjustment is applied to the base Grid state before its command, layout
                    // and data method are changed.
                    var result = RunAdjustment(Grid);
                    result.Command = "FORSUPERTERM";
                    result.LayoutCommand = "FORSUPERTERMFORM";
                    // Data comes from the App type's GetBySuperTermID method instead of the
                    // standard grid loader.
                    result.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfiguration.App), "GetBySuperTermID");
                    // SuperTermID is the property matched to link this scoped grid to the academic
                    // year it is shown for.
                    result.OperatingOnTypeMatchPropertyName = "SuperTermID";
                    return result;
                }
            }

            /// <summary>
            /// Grid form for the academic-year-scoped view, built from GridForm and rewired to the
            /// ForSuperTerm states.
            /// </summary>
            public virtual LayoutConfiguration ForSuperTermForm
            {
                get
                {
                    var result = RunAdjustment(GridForm);
                    result.LayoutCommand = "FORSUPERTERMFORM";
                    // Each grid in the form is changed in the same way: the academic year column
                    // is dropped and the row actions are redirected to the scoped states.
                    result.Items.ChangeBy(a => a is GridConfiguration, a => {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("SuperTermTitle");
                        // Delete in the row menu becomes DeleteForSuperTerm, titled "Remove".
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                            x.PropertyName = "DeleteForSuperTerm";
                            x.Title = "Remove";
                            return x;
                        });
                        // Double-clicking a row opens EditForSuperTerm rather than the standard
                        // Edit.
                        grid.DoubleClickPropertyName = "EditForSuperTerm";
                        // Inserted right after Edit, which is found by PropertyName; the retitling
                        // below also matches on PropertyName, so its order relative to this insert
                        // does not affect matching.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForSuperTerm", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                    // Toolbar New and Delete are renamed so they run NewForSuperTerm and
                    // DeleteForSuperTerm.
                    result.TopToolbar.ChangePropertyName("New", "NewForSuperTerm");
                    // AdjustGridSort is called only when the adjusted form has no initial sort, so
                    // an existing sort is kept.
                    if (result.InitialSort == null) AdjustGridSort(result);
                    result.TopToolbar.ChangePropertyName("Delete", "DeleteForSuperTerm");
                    result.Label = LabelConfiguration.TextOnly("Lead Enrollment Configurations");
                    // BottomToolbar may be null, hence the check before the "Tree" item is
                    // removed.
                    if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                    // Focus goes to the first focusable field of the adjusted items, so it is
                    // worked out after all the changes above.
                    result.FocusPropertyName = FirstFocusableField(result.Items);
                    return result;
                }
            }

            /// <summary>
            /// Header markup used by NewForSuperTermForm, which refers to it by this property name
            /// through TemplateField. Title comes from the __view context.
            /// </summary>
            [TemplateField]
            public string NewForSuperTermTemplate
            {
                get
                {
                    return "<div class='tw-info-header'>Add Lead Enrollment Configuration to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
                }
            }

            /// <summary>
            /// New-record state for the scoped grid, built from New and pointed at
            /// NEWFORSUPERTERMFORM; its toolbar label is icon-only.
            /// </summary>
            public virtual StateConfiguration NewForSuperTerm
            {
                get
                {
                    var result = RunAdjustment(New);
                    result.Command = "NEWFORSUPERTERM";
                    result.LayoutCommand = "NEWFORSUPERTERMFORM";
                    result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                    return result;
                }
            }

            /// <summary>
            /// New form for the scoped grid, built from NewForm with the academic year field
            /// removed and a header template added.
            /// </summary>
            public virtual LayoutConfiguration NewForSuperTermForm
            {
                get
                {
                    var result = RunAdjustment(NewForm);
                    result.LayoutCommand = "NEWFORSUPERTERMFORM";
                    // RemoveBy is given the property name SuperTermID.
                    result.Items.RemoveBy("SuperTermID");
                    result.Label.Text = "Add Lead Enrollment Configuration to Super Term";
                    // Inserted at position 0 so the header appears above every other item.
                    result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSuperTermTemplate"));
                    // The item whose PropertyName is the primary key is replaced by an anchored
                    // fieldset holding the ID field at Anchor95 size, labelled as a way to find an
                    // existing configuration or create one.
                    result.Items.ReplaceBy(x => x.PropertyName == "LeadEnrollmentConfigurationID", new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("LeadEnrollmentConfigurationID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                    // The save-and-continue button becomes save-and-new, and Enter is bound to it,
                    // so several configurations can be added in a row.
                    result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    result.TopToolbar.SetEnter("SaveNewAndNew");
                    result.FocusPropertyName = FirstFocusableField(result.Items);
                    return result;
                }
            }

            /// <summary>
            /// Edit state for the scoped grid; the grid's double-click and "Edit " menu item point
            /// here.
            /// </summary>
            public virtual StateConfiguration EditForSuperTerm
            {
                get
                {
                    var result = RunAdjustment(Edit);
                    result.Command = "EDITFORSUPERTERM";
                    result.LayoutCommand = "EDITFORSUPERTERMFORM";
                    result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                    return result;
                }
            }

            /// <summary>
            /// Edit form for the scoped grid: the standard EditForm with the academic year field
            /// removed.
            /// </summary>
            public virtual LayoutConfiguration EditForSuperTermForm
            {
                get
                {
                    var result = RunAdjustment(EditForm);
                    result.LayoutCommand = "EDITFORSUPERTERMFORM";
                    result.Items.RemoveBy("SuperTermID");
                    // MarkFirstFocusField is called on the remaining items after SuperTermID is
                    // removed.
                    MarkFirstFocusField(result.Items);
                    return result;
                }
            }

            /// <summary>
            /// Delete action for the scoped grid, built from Delete, relabelled "Remove" and given
            /// its own command.
            /// </summary>
            public virtual ActionConfiguration DeleteForSuperTerm
            {
                get
                {
                    var result = RunAdjustment(Delete);
                    result.Command = "DELETEFORSUPERTERM";
                    result.Label.Text = "Remove";
                    return result;
                }
            }

            /// <summary>
            /// Column list for the main grid. The two key columns get width 0, so their values are
            /// in the grid data without taking visible space.
            /// </summary>
            public override List<GridColumnConfiguration> GridColumns
            {
                get
                {
                    var columns = new FastColumnList();
                    columns.Add("Title", 240);
                    columns.Add("LeadEnrollmentConfigurationID", 0);
                    columns.Add("SuperTermTitle", 120);
                    columns.Add("SuperTermID", 0);
                    // AdjustGridForm removes the Description column from the first grid, so it may
                    // not appear on the main grid even though it is defined here.
                    columns.Add("Description", 120);
                    columns.Add("ClassSizeIdeal", 120);
                    columns.Add("ClassSizeMax", 120);
                    columns.Add("NonCompetitive", 126);
                    columns.Add("ApplicationDueDate", 120);
                    columns.Add("EnrollmentContractDueDate", 120);
                    columns.Add("ReenrollmentContractDueDate", 120);
                    columns.Add("TuitionInsuranceDueDate", 120);
                    columns.Add("BeginDate", 120);
                    columns.Add("Active", 54);
                    columns.Add("ReleaseToParents", 144);
                    columns.Add("ReleaseToParentsReenrollment", 252);
                    return columns;
                }
            }

            /// <summary>
            /// Label shown over the main grid; ForSuperTermForm sets the same text on its own
            /// label.
            /// </summary>
            public override string GridLabelText
            {
                get
                {
                    return "Lead Enrollment Configurations";
                }
            }

            /// <summary>
            /// Title ascending; AdjustGridForm sets the main grid form's InitialSort to academic
            /// year descending directly.
            /// </summary>
            public override SortBy GridInitialSort
            {
                get
                {
                    return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
                }
            }

            /// <summary>
            /// Starts from the base toolbar and places an Active status picklist filter right after
            /// the search item. It is Boolean-typed, filters on the Active property, and uses the
            /// ActiveColumnFilter pick list.
            /// </summary>
            public override List<ToolbarItemConfiguration> GridTopToolbar()
            {
                var result = base.GridTopToolbar();
                result.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
                return result;
            }

            /// <summary>
            /// {{Title}} is replaced with the record's title when the edit form is rendered.
            /// </summary>
            public override string EditFormTitle
            {
                get
                {
                    return "Edit Lead Enrollment Configuration: {{Title}}";
                }
            }

            /// <summary>
            /// Edit form fields: the new-form layout followed by a 400-pixel-high tab set with the
            /// program subview and the modifiable tab.
            /// </summary>
            public override List<LayoutFieldConfiguration> EditFormFields
            {
                get
                {
                    // OverrideNewFormItems takes precedence. When it is set, result is that same
                    // list, so the tab set is appended to it in place. Otherwise
                    // AdjustNewFormItems builds a new list, and NewFormFields is passed in though
                    // not used.
                    var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                    var tabs = new TabConfiguration();
                    tabs.Size = SizeConfiguration.Anchor95AndHeight(400);
                    tabs.Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Programs in this Lead Enrollment Configuration", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORLEADENROLLMENTCONFIGURATION"),
                        GetModifiableTab("LeadEnrollmentConfigurationID")
                    };
                    result.Add(tabs);
                    return result;
                }
            }

            /// <summary>
            /// Extra data fields sent with the edit form: the new-form extras plus audit fields and
            /// the academic year title.
            /// </summary>
            public override string[] EditFormAdditionalDataFields
            {
                get
                {
                    // Each name is added only if missing, so there are no duplicates. With the
                    // current NewFormAdditionalDataFields the result is
                    // LeadEnrollmentConfigurationID, Created, CreatedBy, Modified, ModifiedBy,
                    // SuperTermTitle.
                    var fields = NewFormAdditionalDataFields.ToList();
                    if (!fields.Contains("Created")) fields.Add("Created");
                    if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                    if (!fields.Contains("Modified")) fields.Add("Modified");
                    if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                    if (!fields.Contains("SuperTermTitle")) fields.Add("SuperTermTitle");
                    return fields.ToArray();
                }
            }

            public override string NewFormTitle
            {
                get
                {
                    return "Add Lead Enrollment Configuration";
                }
            }

            /// <summary>
            /// Flat list with one Auto field per editable property. It is passed to
            /// AdjustNewFormItems, which does not read it and builds its own grouped layout.
            /// </summary>
            public override List<LayoutFieldConfiguration> NewFormFields
            {
                get
                {
                    return new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("SuperTermID"),
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Description"),
                        FieldConfiguration.Auto("ClassSizeIdeal"),
                        FieldConfiguration.Auto("ClassSizeMax"),
                        FieldConfiguration.Auto("NonCompetitive"),
                        FieldConfiguration.Auto("ApplicationDueDate"),
                        FieldConfiguration.Auto("EnrollmentContractDueDate"),
                        FieldConfiguration.Auto("ReenrollmentContractDueDate"),
                        FieldConfiguration.Auto("TuitionInsuranceDueDate"),
                        FieldConfiguration.Auto("BeginDate"),
                        FieldConfiguration.Auto("Active"),
                        FieldConfiguration.Auto("ReleaseToParents"),
                        FieldConfiguration.Auto("ReleaseToParentsReenrollment")
                    };
                }
            }

            /// <summary>
            /// The key has no visible field on the new form, so it is sent as extra data; its
            /// NewValue attribute gives new records a fresh Guid.
            /// </summary>
            public override string[] NewFormAdditionalDataFields
            {
                get
                {
                    return new string[] { "LeadEnrollmentConfigurationID" };
                }
            }
        }
    }
}
