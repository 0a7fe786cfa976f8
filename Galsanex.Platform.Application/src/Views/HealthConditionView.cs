/*
 * Defines the admin view for health condition records and a report that lists students who have
 * those conditions. Records are added and edited through the New and Edit form members and listed
 * in a grid sorted by title. The report starts at StudentConditionParameters, which loads every
 * condition into the parameters form and sets default term and program choices. That form's
 * toolbar then runs StudentConditionStatus, which checks that a term and a program were given,
 * adds a severity filter when one was chosen, and passes everything to
 * Student.App.GetStudentsWithConditions. The results fill the StudentConditionStatusForm grid,
 * where a row can be opened in HealthInfoView or exported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Extension;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
namespace Galsanex.Platform.Application.Views {
    using System.Collections.Generic;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Serialization;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Application;
    using static Galsanex.Common.Lib.Extension;
    using Galsanex.Platform.Application.Datasources;

    /// <summary>
    /// The type arguments tie the view to the HealthCondition model, its Full and App forms, the
    /// tw_HealthCondition table and a Guid key. Its properties mix the stored condition fields,
    /// declared after AdjustEditFormItems, with the report's input values and result columns.
    /// </summary>
    public class HealthConditionView : CrudViewBaseSimple<Platform.Application.HealthCondition, Platform.Application.HealthCondition.Full, Platform.Application.HealthCondition.App,
        Data.tw_HealthCondition, System.Guid> {

        /// <summary>
        /// Birthday bounds stay strings and are passed unparsed to GetStudentsWithConditions. They
        /// are optional, because the status lambda adds no check for them.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Student's Birthday After")]
        public string BirthdayAfter { get; set; }

        /// <summary>
        /// Shown in one horizontal row with BirthdayAfter on the parameters form.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Student's Birthday Before")]
        public string BirthdayBefore { get; set; }


        /// <summary>
        /// SearchName, Firstname and Lastname are result columns of the status grid. Only
        /// SearchName gets a visible width there; the other two are set to width 0.
        /// </summary>
        [Searchable]
        [DataField]
        [NiceName("Name")]
        public string SearchName { get; set; }

        [Searchable]
        [DataField]
        [NiceName("First Name")]
        public string Firstname { get; set; }

        [Searchable]
        [DataField]
        [NiceName("Last Name")]
        public string Lastname { get; set; }

        /// <summary>
        /// Although marked required, a term is needed only when SuperTermID is also empty, because
        /// the status lambda accepts either one.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.ByID)]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Holds the value of the chosen radio item. The lambda compares it to "By Term" and "By
        /// Academic Year" to word its error, and the parameters form shows TermID or SuperTermID
        /// based on the same values.
        /// </summary>
        [DataField]
        [NiceName("Term Choice")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(TermChoicePickList), Mode = PicklistMode.ByID)]
        public string ChooseTermType { get; set; }

        /// <summary>
        /// The academic year alternative to TermID, shown when ChooseTermType is "By Academic
        /// Year".
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Academic School Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.ByID)]
        public Guid? SuperTermID { get; set; }

        /// <summary>
        /// The values "By Program", "By Program Group" and "By Range" decide which of ProgramID,
        /// ProgramGroupID or the Start/End pair is shown. They also decide which error is reported
        /// when all four are empty.
        /// </summary>
        [DataField]
        [NiceName("Program Choice")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramChoiceWithRangePickList), Mode = PicklistMode.ByID)]
        public string ChooseProgramType { get; set; }

        /// <summary>
        /// The program pickers are given TermID as their dynamic property, which links their lists
        /// to the chosen term.
        /// </summary>
        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.ByID, DynamicPropertyName = "TermID")]
        [NiceName("Program")]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// Used with "By Program Group". Its picklist also takes TermID as its dynamic property.
        /// </summary>
        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.ByID, DynamicPropertyName = "TermID")]
        [NiceName("Program Group")]
        public Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// StartProgramID and EndProgramID make up the range used with "By Range". Both are passed
        /// as given to GetStudentsWithConditions.
        /// </summary>
        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.ByID, DynamicPropertyName = "TermID")]
        [NiceName("Start Program")]
        public Guid? StartProgramID { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("End Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.ByID, DynamicPropertyName = "TermID")]
        public Guid? EndProgramID { get; set; }


        /// <summary>
        /// StudentConditionParameters fills this with every health condition. In the form, each
        /// entry has an ExcludeCondition checkbox, and the edited list is passed back whole to
        /// GetStudentsWithConditions.
        /// </summary>
        [DataField]
        public List<Platform.Application.HealthCondition.Full> HealthConditions { get; set; }


        /// <summary>
        /// Form input. The status lambda reads it as int? and turns it into a column filter on
        /// HealthConditionSeverity, the result column below.
        /// </summary>
        [HealthConditionSeverityPickList]
        [NiceName("Severity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int Severity { get; set; }


        /// <summary>
        /// Per-row severity in the results grid, kept at width 0. Both the toolbar's Severity
        /// picklist and the filter built from Severity match against this column.
        /// </summary>
        [HealthConditionSeverityPickList]
        [NiceName("Severity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int HealthConditionSeverity { get; set; }

        /// <summary>
        /// Text form of the severity, which the grid shows in place of the hidden number.
        /// </summary>
        [IsRequired]
        [NiceName("Severity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public string HealthConditionSeverityDisplay { get; set; }

        /// <summary>
        /// HealthConditionTitle and HealthConditionNotes are result columns, 300 and 100 wide in
        /// the status grid.
        /// </summary>
        [NiceName("Health Condition")]
        [Sortable]
        [DataField]
        public string HealthConditionTitle { get; set; }

        [NiceName("Notes")]
        [Sortable]
        [DataField]
        public string HealthConditionNotes { get; set; }

        /// <summary>
        /// Shown as Yes or No. The status toolbar filters this column and
        /// HealthConditionContactGuardian with YesNoIgnorePickList.
        /// </summary>
        [NiceName("Contact Physician?")]
        [Sortable]
        [DataField]
        [BoolDisplay("Yes", "No")]
        public bool HealthConditionContactPhysician { get; set; }

        [NiceName("Contact Guardian")]
        [Sortable]
        [DataField]
        [BoolDisplay("Yes", "No")]
        public bool HealthConditionContactGuardian { get; set; }

        /// <summary>
        /// Action that runs the report. Its lambda gathers every parameter from the bag and reports
        /// all missing selections together. It queries only when nothing is missing, and returns
        /// either the validation results or the query's result.
        /// </summary>
        public StateConfiguration StudentConditionStatus {
            get {
                return new StateConfiguration {
                    Command = "StudentConditionStatus",
                    LayoutCommand = "StudentConditionStatusForm",
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(HealthCondition) },
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Errors from both checks below are added to this collection, so the user
                        // sees all of them in one round trip.
                        var valids = ValidationResultCollection.Success;
                        var termId = p.GetValueOr<Guid?>("TermID");
                        var superTermId = p.GetValueOr<Guid?>("SuperTermID");
                        var programId = p.GetValueOr<Guid?>("ProgramID");
                        var chooseTerm = p.GetValueOr<string>("ChooseTermType");
                        var programGroupId = p.GetValueOr<Guid?>("ProgramGroupID");
                        var startProgram = p.GetValueOr<Guid?>("StartProgramID");
                        var endProgram = p.GetValueOr<Guid?>("EndProgramID");
                        var chooseProgram = p.GetValueOr<string>("ChooseProgramType");
                        var birthdayBefore = p.GetValueOr<string>("BirthdayBefore");
                        var birthdayAfter = p.GetValueOr<string>("BirthdayAfter");
                        var healthCondtions = p.GetValueOr<List<HealthCondition.Full>>("HealthConditions");
                        // A Severity chosen on the form keeps only the rows of that severity, as
                        // the results grid's Severity filter does. None chosen keeps them all.
                        var severity = p.GetValueOr<int?>("Severity");
                        // Starts from the request's own query modifiers, or from an empty one when
                        // there are none. The severity filter is added to it, and everything is
                        // then passed on together.
                        var modifier = p.GetQueryModifiers() ?? new QueryModifier();
                        if (severity.HasValue)
                            modifier.AddColumnFilter(new ColumnFilter("HealthConditionSeverity", typeof(int).ToString(), severity.ToString()));
                        // Either ID satisfies this check, whatever ChooseTermType says. With
                        // neither set, the message follows the choice. For example, "By Academic
                        // Year" adds "Select an Academic Year" under "Academic Year", and a null
                        // or unknown choice adds a general message with an empty key.
                        if (!termId.HasValue && !superTermId.HasValue) {
                            if (chooseTerm == "By Term") {
                                valids.AddResult("Term", "Select a term");
                            } else if (chooseTerm == "By Academic Year") {
                                valids.AddResult("Academic Year", "Select an Academic Year");
                            } else {
                                valids.AddResult("", "Complete Required Term Parameters");
                            }
                        }

                        // Any one of the four program IDs satisfies this check. Only when all four
                        // are empty is the choice used to word the error, in the same way as the
                        // term check.
                        if (!programId.HasValue && !programGroupId.HasValue && !startProgram.HasValue && !endProgram.HasValue) {
                            if (chooseProgram == "By Program") {
                                valids.AddResult("Program", "Select a Program");
                            } else if (chooseProgram == "By Program Group") {
                                valids.AddResult("Program Group", "Select a Program Group");
                            } else if (chooseProgram == "By Range") {
                                valids.AddResult("Program Range", "Select Begining and End Programs");
                            } else {
                                valids.AddResult("", "Complete Required Program Parameters");
                            }
                        }

                        // On any error the query is skipped, and the collected results are
                        // returned instead so the form can show them.
                        if (!valids.WasSuccessful) {
                            return valids;
                        }

                        // Arguments are passed by position, so their order must follow the
                        // method's parameter list. Several are Guid? or string, so swapping two of
                        // them would still compile.
                        return Student.App.GetStudentsWithConditions(
                            termId,
                            superTermId,
                            programId,
                            chooseTerm,
                            programGroupId,
                            startProgram,
                            endProgram,
                            chooseProgram,
                            birthdayBefore,
                            birthdayAfter,
                            healthCondtions,
                            modifier
                        );
                    })
                };
            }
        }

        /// <summary>
        /// Action that prepares the parameters form. It fills the parameter bag and returns that
        /// bag as the form's data.
        /// </summary>
        public StateConfiguration StudentConditionParameters {
            get {
                return new StateConfiguration {
                    Command = "StudentConditionParameters",
                    LayoutCommand = "StudentConditionParametersForm",
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Every health condition is loaded, so the report starts with all
                        // conditions included until some are marked with the exclude checkbox.
                        var healthConditions = HealthCondition.App.Search().ToList();
                        p["HealthConditions"] = healthConditions;
                        // These defaults match radio item values, so the TermID and ProgramID
                        // pickers are the ones shown first.
                        p["ChooseProgramType"] = "By Program";
                        p["ChooseTermType"] = "By Term";
                        return p;
                    })
                };
            }
        }

        /// <summary>
        /// Layout for the report's parameters. The StudentConditionStatus button on its toolbar
        /// runs the report with the values entered here. Fields set up with WithDataAwareness
        /// depend on ChooseTermType or ChooseProgramType matching the given value, so switching a
        /// radio button changes which picker is in play.
        /// </summary>
        public LayoutConfiguration StudentConditionParametersForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "StudentConditionParametersForm",
                    Label = LabelConfiguration.TextAndIcon("Student Medical Condition Records", "tw-icon-heartbeat"),
                    DataFields = new List<string> {
                        "ChooseProgramType", "ChooseTermType", "SuperTermID", "TermID", "ProgramID", "HealthConditions"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("StudentConditionStatus")
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.RadioGroup("ChooseTermType", "Term Type", new RadioGroupConfiguration() { Items = new TermChoicePickList().GetItems() }),
                        FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration{
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }),
                        FieldConfiguration.Auto("SuperTermID").WithDataAwareness(new DataAwareChangeConfiguration {
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }),
                        FieldConfiguration.RadioGroup("ChooseProgramType", "Choose Program Type",
                            new RadioGroupConfiguration() { Items = new ProgramChoiceWithRangePickList().GetItems()}).WithRequired(),
                        FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration {
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }),
                        FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration {
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }),
                        FieldConfiguration.Auto("StartProgramID").WithDataAwareness(new DataAwareChangeConfiguration {
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }),
                        FieldConfiguration.Auto("EndProgramID").WithDataAwareness(new DataAwareChangeConfiguration {
                            Type = DataAwareChangeTypeEnum.RequiresMatchingProperty,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }),
                        new FH(new FFH {
                            FieldConfiguration.Auto("BirthdayAfter"),
                            FieldConfiguration.Auto("BirthdayBefore")
                        }),
                        FieldConfiguration.Auto("Severity"),
                        FieldConfiguration.TemplateField("<h2>Condition Filters</h2>"),
                        new InlineListConfiguration() {
                            PropertyName = "HealthConditions",
                            Items = new List<LayoutFieldConfiguration> {
                                new FieldSetConfiguration() {
                                    // Each listed condition gets an unlabelled, fixed fieldset. It
                                    // holds a heading built from Type and Title, plus Description
                                    // when that is not empty, beside the condition's exclude
                                    // checkbox.
                                    Collapsible = false,
                                    Collapsed = false,
                                    Label = LabelConfiguration.EmptyLabel(),
                                    Items =  new List<LayoutFieldConfiguration> {
                                        new FH(new FFH {
                                            FieldConfiguration.TemplateField("<h3>{{Type}} - {{Title}}{{#notEmpty Description}} ({{Description}}){{/notEmpty}}</h3>"),
                                            FieldConfiguration.CheckBox("ExcludeCondition", "Don't include this condition in report")
                                        })
                                    }
                                }
                            }
                       }
                   }
                };
            }
        }

        /// <summary>
        /// Results layout that StudentConditionStatus fills. DataFields name the values each row
        /// carries, including IDs the grid keeps at width 0 that the edit link and export can use.
        /// </summary>
        public LayoutConfiguration StudentConditionStatusForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "StudentConditionStatusForm",
                    Label = LabelConfiguration.TextAndIcon("Conditions Check", "tw-icon-heartbeat"),
                    DataFields = new List<string> {
                        "StudentID", 
                        "Firstname", 
                        "Lastname", 
                        "HealthConditionTitle",
                        "PersonID",
                        "HealthConditionID",
                        "HealthConditionJoinHealthInfoID",
                        "HealthInfoID",
                        "ChooseTermType",
                        "SuperTermID",
                        "TermID", 
                        "ProgramID",
                        "SearchName",
                        "DynamicHealthInfoEditCommand",
                        "ViewNameForAction",
                        "HealthConditionSeverity",
                        "HealthConditionSeverityDisplay",
                        "HealthConditionNotes",
                        "HealthConditionContactPhysician",
                        "HealthConditionContactGuardian"
                    },
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ExportStudentConditionCheck"),
                        ToolbarItemConfiguration.Action("EditHealthInfo"),
                        ToolbarItemConfiguration.Picklist(
                            typeof(HealthCondition.HealthConditionPickList), 
                            "HealthConditionID",
                            PrimitiveType.GUID, 
                            "Condition",
                            120,
                            true,
                            true,
                            false,
                            true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(HealthConditionSeverityPickList), 
                            "HealthConditionSeverity",
                            PrimitiveType.GUID, 
                            "Severity",
                            120,
                            true,
                            true,
                            false,
                            true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(YesNoIgnorePickList),
                            "HealthConditionContactPhysician",
                            PrimitiveType.GUID,
                            "Contact Physician?",
                            120,
                            true,
                            true,
                            false,
                            true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(YesNoIgnorePickList),
                            "HealthConditionContactGuardian",
                            PrimitiveType.GUID,
                            "Contact Guardian?",
                            120,
                            true,
                            true,
                            false,
                            true),
                        ToolbarItemConfiguration.SystemFiltersCategorized(new Student().GetSystemClassId()),
                        ToolbarItemConfiguration.Filters(typeof(Student))
                    },
                    Items = new List<LayoutFieldConfiguration>(){
                        new GridConfiguration {
                            // Double-clicking a row runs the EditHealthInfo link for that row.
                            DoubleClickPropertyName = "EditHealthInfo",
                            ColumnSetup = new List<GridColumnConfiguration> {
                                GridColumnConfiguration.Simple("StudentID", 0),
                                GridColumnConfiguration.Simple("HealthConditionJoinHealthInfoID", 0),
                                GridColumnConfiguration.Simple("HealthInfoID", 0),
                                GridColumnConfiguration.Simple("SearchName", 100),
                                GridColumnConfiguration.Simple("Firstname", 0),
                                GridColumnConfiguration.Simple("Lastname", 0),
                                GridColumnConfiguration.Simple("HealthConditionSeverity", 0),
                                GridColumnConfiguration.Simple("HealthConditionSeverityDisplay", 20),
                                GridColumnConfiguration.Simple("HealthConditionTitle", 300),
                                GridColumnConfiguration.Simple("PersonID", 0),
                                GridColumnConfiguration.Simple("HealthConditionID", 0),
                                GridColumnConfiguration.Simple("HealthConditionNotes", 100),
                                GridColumnConfiguration.Simple("HealthConditionContactPhysician", 50),
                                GridColumnConfiguration.Simple("HealthConditionContactGuardian", 50)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>(){
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }


        /// <summary>
        /// Opens HealthInfoView in a window with its EDITFORPERSON command for the selected row.
        /// The link needs a row to be selected.
        /// </summary>
        public ViewLinkConfiguration EditHealthInfo {
            get {
                return new ViewLinkConfiguration {
                    Command = "EDITFORPERSON",
                    ViewName = typeof(HealthInfoView),
                    Label = LabelConfiguration.TextAndIcon("Edit Health Info","tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Export of the results, keyed on HealthConditionJoinHealthInfoID. A
        /// StudentConditionCheckDatasource is both the only entry in the datasource list and the
        /// separate last argument.
        /// </summary>
        public ViewLinkConfiguration ExportStudentConditionCheck {
            get {
                return ExportMapView.CreateFor("ExportStudentConditionCheck",
                                "HealthConditionJoinHealthInfoID",
                                 LabelConfiguration.TextAndIcon("Export Condition Check", "tw-icon-export"),
                                 "ExportStudentConditionCheck",
                                 new List<IGalsanexDatasource>() { new StudentConditionCheckDatasource() },
                                 new StudentConditionCheckDatasource());
            }
        }

        /// <summary>
        /// Inserts the Import Log Maps subview just before the last item of the first tab set,
        /// mapping HealthConditionID to OurID. With three items, it lands at index 2, ahead of the
        /// third. The list passed in is changed and then returned.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) {
            var tabs = Fields.GetFirstTabs();
            tabs.Items.InsertAt(tabs.Items.Count - 1, SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("HealthConditionID", "OurID"));
            return Fields;
        }

        /// <summary>
        /// Stored record fields begin here. A new record gets a new Guid as its key, and the key is
        /// hidden and disabled on forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Condition")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid HealthConditionID { get; set; }

        /// <summary>
        /// Type and Title are required and searchable, are capped at 50 and 100 characters, and
        /// start as empty strings.
        /// </summary>
        [HealthConditionTypePickList]
        [IsRequired]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string Type { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Description { get; set; }

        /// <summary>
        /// Created and Modified default to the current UTC date. These two and the CreatedBy and
        /// ModifiedBy fields are disabled, so they are shown but not edited.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentUTCDate)]
        public virtual  System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentUTCDate)]
        public virtual  System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Record grid columns: Title at 240, the key at width 0, then Type and Description at 120
        /// each.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
				var list = new FastColumnList();
				list.Add("Title", 240);
				list.Add("HealthConditionID", 0);
				list.Add("Type", 120);
				list.Add("Description", 120);
				return list;
            }
        }

        public override string GridLabelText {
            get {
                return "Health Conditions";
            }
        }
        /// <summary>
        /// The record grid opens sorted by Title, ascending.
        /// </summary>
        public override SortBy GridInitialSort {
            get {
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// {{Title}} is filled from the record's Title, using the same placeholder style as the
        /// parameters template.
        /// </summary>
        public override string EditFormTitle {
            get {
                return "Edit Health Condition: {{Title}}";
            }
        }
        /// <summary>
        /// The edit form is the new-form fields plus a tab that lists the linked health infos and a
        /// modifiable tab for HealthConditionID. When OverrideNewFormItems is set, the tab is
        /// appended to that same list object.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                var first = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                first.Add(new TabConfiguration {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>(){
                       SubviewConfiguration.SimpleAsFit("Health Infos in this Health Condition", typeof(HealthConditionJoinHealthInfoView), "FORHEALTHCONDITION"),
                       GetModifiableTab("HealthConditionID")
                    }
                });
                return first;
            }
        }

        /// <summary>
        /// Adds the audit fields to the new form's data fields, skipping any already present. For
        /// example, ["HealthConditionID"] becomes HealthConditionID, Created, CreatedBy, Modified,
        /// ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var baseFields = NewFormAdditionalDataFields;
                var list = baseFields.ToList();

                if(!list.Contains("Created"))
                    list.Add("Created");

                if(!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");

                if(!list.Contains("Modified"))
                    list.Add("Modified");

                if(!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                baseFields = list.ToArray();
                return baseFields;
            }
        }

        public override string NewFormTitle {
            get {
                return "Add Health Condition";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.Auto("Type"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description")
                };
            }
        }
        /// <summary>
        /// The key is sent with the new form even though NewFormFields shows only Type, Title and
        /// Description.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[] {
                    "HealthConditionID"
                };
            }
        }
    }
}
