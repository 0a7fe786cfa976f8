/*
 * Provides the administration view for vaccination definitions and a student vaccination report
 * built on top of them. The lower half is the usual grid, new form and edit form for a
 * HealthVaccination record, with the edit form built from the new form plus an extra tab. The
 * upper half drives the report. StudentVaccinationParameters loads every result of
 * HealthVaccination.App.Search() into HealthVaccinations and shows a parameters form with one
 * filter block per vaccination. That form's toolbar runs StudentVaccinationStatus, which names
 * Student.App's GetStudentsWithVaccinations as its method and shows the per-student grid, with
 * export, edit and email actions. The layouts and actions refer to properties and commands by
 * string, so a renamed member must be renamed in every string that names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Microsoft.VisualBasic.CompilerServices;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using DevExpress.XtraReports.UI;
using System.Dynamic;
using Galsanex.Platform.Application.Views.Emailing;
using Galsanex.Platform.Application.Views.Emailing.Students;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments pair the HealthVaccination entity and its Full and App types with the
    /// tw_HealthVaccination table type and a Guid key. The properties above AdjustEditFormItems
    /// serve the report forms, and those from HealthVaccinationID down describe the stored record.
    /// </summary>
    public class HealthVaccinationView : CrudViewBaseSimple<HealthVaccination, HealthVaccination.Full, HealthVaccination.App, tw_HealthVaccination, Guid>
    {

        /// <summary>
        /// Holds, for each status grid row, the command that EditForVaccinationCheckDynamic runs.
        /// That is why it appears in the status form's DataFields and grid columns.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        public string DynamicHealthInfoEditCommand { get; set; }

        /// <summary>
        /// Together with BirthdayBefore, gives a birthday range on the parameters form, where the
        /// two fields share one row.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, ManagedDate, Galsanex.Common.Admin.Views.NiceName("Student's Birthday After")]
        public string BirthdayAfter { get; set; }

        [Galsanex.Common.Admin.Views.DataField, ManagedDate, Galsanex.Common.Admin.Views.NiceName("Student's Birthday Before")]
        public string BirthdayBefore { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Vaccination"), Sortable]
        public string VaccineTitle { get; set; }

        /// <summary>
        /// Renders true as green "Complete", false as red "Incomplete", and "unknown" as the third
        /// display value.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, NiceName("Status"), BoolDisplay("<span style=\"color:Green\">Complete</span>", "<span style=\"color:Red;\">Incomplete</span>", "unknown")]
        public bool VaccinationComplete { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Dosage Info")]
        public string DoseInfo { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Required"), Sortable, BoolDisplay("Yes", "No", "unknown")]
        public bool VaccinationRequired { get; set; }

        /// <summary>
        /// A text form of the verification state. IsVerified below carries the same label as a
        /// Yes/No flag.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, NiceName("Verified"), Sortable]
        public string Verified { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Verified"), Sortable, BoolDisplay("Yes", "No", "unknown")]
        public bool IsVerified { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Vaccinated Date"), Sortable]
        public string VaccinatedDate { get; set; }

        [Galsanex.Common.Admin.Views.DataField, NiceName("Expiration Date"), Sortable]
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Searchable combined name, shown at width 100 in the status grid.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Searchable, Galsanex.Common.Admin.Views.NiceName("Name")]
        public string SearchName { get; set; }

        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("First Name"), Searchable]
        public string Firstname { get; set; }

        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Last Name"), Sortable, Searchable]
        public string Lastname { get; set; }
        
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Person"), Sortable, Searchable]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Shown on the parameters form only through data awareness on ChooseTermType reaching "By
        /// Term".
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, IsRequired, Galsanex.Common.Admin.Views.NiceName("Term"), PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Autocomplete)]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Radio group on the parameters form whose choice decides whether TermID or SuperTermID is
        /// used.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, IsRequired, Galsanex.Common.Admin.Views.NiceName("Term Choice"), PicklistField(PicklistName = typeof(TermChoicePickList), Mode = PicklistMode.Autocomplete)]

        public string ChooseTermType { get; set; }
        /// <summary>
        /// Tied to ChooseTermType reaching "By Academic Year".
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, IsRequired, Galsanex.Common.Admin.Views.NiceName("Academic School Year"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Autocomplete)]

        public Guid? SuperTermID { get; set; }


        /// <summary>
        /// Its values "By Program", "By Program Group" and "By Range" each bring up different
        /// fields below. "By Range" brings up both StartProgramID and EndProgramID.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Program Choice"), IsRequired, PicklistField(PicklistName = typeof(ProgramChoiceWithRangePickList), Mode = PicklistMode.Autocomplete)]
        public string ChooseProgramType { get; set; }

        /// <summary>
        /// DynamicPropertyName names TermID, so this picklist is given the chosen term. The same
        /// holds for the three program fields that follow.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, IsRequired, PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Autocomplete, DynamicPropertyName = "TermID"), Galsanex.Common.Admin.Views.NiceName("Program")]
        public Guid? ProgramID { get; set; }


        [Galsanex.Common.Admin.Views.DataField, IsRequired, PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Autocomplete, DynamicPropertyName = "TermID"), Galsanex.Common.Admin.Views.NiceName("Program Group")]
        public Guid? ProgramGroupID { get; set; }

        [Galsanex.Common.Admin.Views.DataField, IsRequired, PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Autocomplete, DynamicPropertyName = "TermID"), Galsanex.Common.Admin.Views.NiceName("Start Program")]
        public Guid? StartProgramID { get; set; }

        [Galsanex.Common.Admin.Views.DataField, IsRequired, Galsanex.Common.Admin.Views.NiceName("End Program"), PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Autocomplete, DynamicPropertyName = "TermID")]
        public Guid? EndProgramID { get; set; }


        /// <summary>
        /// Filled by the StudentVaccinationParameters lambda and edited through the inline list,
        /// which shows one fieldset per entry.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        public List<HealthVaccination.Full> HealthVaccinations { get; set; }

        /// <summary>
        /// Bound inside each HealthVaccinations fieldset on the parameters form.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField, ManagedDate, Galsanex.Common.Admin.Views.NiceName("Latest dose expires before (leave blank to ignore expiration date")]
        public string LatestDoseExpirationBefore { get; set; }

        [Galsanex.Common.Admin.Views.DataField]
        public bool AllVerified { get; set; }

        /// <summary>
        /// Holds the view that EditForVaccinationCheckDynamic opens for a row, paired with
        /// DynamicHealthInfoEditCommand.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        public string ViewNameForAction { get; set; }

        /// <summary>
        /// Nullable, so the checkbox can carry no value as well as true or false.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Select All")]
        public bool? SelectAll { get; set; }

        /// <summary>
        /// Report step that fetches the student rows. It is launched from the parameters form
        /// toolbar through the action string "StudentVaccinationStatus". LayoutCommand points it at
        /// StudentVaccinationStatusForm, and a selection is required, with the first row selected
        /// automatically.
        /// </summary>
        public StateConfiguration StudentVaccinationStatus
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "StudentVaccinationStatus",
                    LayoutCommand = "StudentVaccinationStatusForm",
                    OperatingOnTypes = new List<Type>() { typeof(HealthVaccination) },
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetStudentsWithVaccinations")
                };
            }
        }

        /// <summary>
        /// Entry step of the report. It fills the parameter bag before
        /// StudentVaccinationParametersForm is shown.
        /// </summary>
        public StateConfiguration StudentVaccinationParameters
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "StudentVaccinationParameters",
                    LayoutCommand = "StudentVaccinationParametersForm",
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // Runs the search with no arguments and materialises the result, so the
                        // inline list gets a concrete list with one filter block per vaccination.
                        var hvs = HealthVaccination.App.Search().ToList();
                        // The key must match the HealthVaccinations property and the inline list's
                        // PropertyName for the form to bind to the list.
                        p["HealthVaccinations"] = hvs;
                        // Returns the same bag it received, now carrying the list.
                        return p;
                    })
                };
            }
        }

        /// <summary>
        /// Has no fixed command or view. For the selected row it reads both from
        /// DynamicHealthInfoEditCommand and ViewNameForAction, so each row decides what the toolbar
        /// button opens.
        /// </summary>
        public StateConfiguration EditForVaccinationCheckDynamic
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "EditForVaccinationCheckDynamic",
                    GetCommandFromPropertyName = "DynamicHealthInfoEditCommand",
                    GetViewNameFromPropertyName = "ViewNameForAction",
                    Label = LabelConfiguration.TextAndIcon("Edit Or Add Health Info", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Report result grid. Every name in DataFields is carried with each row, including IDs
        /// that nothing displays, so that actions such as EditHealthInfo and the dynamic edit have
        /// the values they need.
        /// </summary>
        public LayoutConfiguration StudentVaccinationStatusForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "StudentVaccinationStatusForm",
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    DataFields = new List<string>() { "StudentID", "Firstname", "Lastname", "VaccineTitle", "PersonID", "HealthVaccinationID", "DoseInfo", "VaccinationComplete", "PersonTitle", "VaccinationRequired", "Verified", "IsVerified", "VaccinatedDate", "ExpirationDate", "HealthVaccinationJoinHealthInfoID", "HealthInfoID", "Dose", "RequiredDoses", "ChooseTermType", "SuperTermID", "TermID", "ProgramID", "AllVerified", "SearchName", "DynamicHealthInfoEditCommand", "ViewNameForAction" },
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ExportStudentVaccinationCheck"),
                        ToolbarItemConfiguration.Action("EditForVaccinationCheckDynamic"),
                        ToolbarItemConfiguration.Picklist(typeof(YesNoPickList),"VaccinationRequired",PrimitiveType.Bool,"Is Required",120),
                        ToolbarItemConfiguration.Picklist(typeof(HealthVaccinationPickList),"HealthVaccinationID",PrimitiveType.Guid,"Vaccination",120),
                        ToolbarItemConfiguration.Action("HealthVaccinationCheckSendEmailView"),
                        ToolbarItemConfiguration.SystemFiltersCategorized(new Student().GetSystemClassId()),
                        ToolbarItemConfiguration.SystemFilters(new Student().GetSystemClassId()),
                        ToolbarItemConfiguration.Filters(typeof(Student)),
                        ToolbarItemConfiguration.Search
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {


                        new GridConfiguration
                        {
                            // A double-click on a row runs the EditHealthInfo link defined below.
                            DoubleClickPropertyName = "EditHealthInfo",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("StudentID"),
                                GridColumnConfiguration.Simple("HealthVaccinationJoinHealthInfoID"),
                                GridColumnConfiguration.Simple("HealthInfoID"),
                                GridColumnConfiguration.Simple("SearchName",100),

                                GridColumnConfiguration.Simple("Firstname"),
                                GridColumnConfiguration.Simple("Lastname"),

                                GridColumnConfiguration.Simple("VaccineTitle",300),

                                GridColumnConfiguration.Simple("PersonID"),
                                GridColumnConfiguration.Simple("HealthVaccinationID"),

                                GridColumnConfiguration.Simple("DoseInfo",300),
                                GridColumnConfiguration.Simple("DoseInt"),

                                GridColumnConfiguration.Simple("RequiredDoses"),

                                GridColumnConfiguration.Simple("VaccinationRequired",300),

                                GridColumnConfiguration.Simple("VaccinationComplete", 300),

                                GridColumnConfiguration.Simple("AllVerified",300,"All Verified"),

                                GridColumnConfiguration.Simple("DynamicHealthInfoEditCommand"),
                                GridColumnConfiguration.Simple("ViewNameForAction"),

                                GridColumnConfiguration.Simple("IsVerified",300,"All Verified"),
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        /// <summary>
        /// Parameters form. IgnoreDirty lets it close without a dirty check. Its term and program
        /// fields appear according to the two radio groups.
        /// </summary>
        public LayoutConfiguration StudentVaccinationParametersForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "StudentVaccinationParametersForm",
                    Label = LabelConfiguration.TextAndIcon("Student Vaccination Records", "tw-icon-heartbeat"),
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close"),ToolbarItemConfiguration.Action("StudentVaccinationStatus") },
                    IgnoreDirty = true,

                    Items = new List<LayoutFieldConfiguration>
                    {
						FieldConfiguration.RadioGroup("ChooseTermType","Term Type",new RadioGroupConfiguration{Items=new TermChoicePickList().GetItems(null)}),
                        FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseTermType",Value="By Term"}),
                        FieldConfiguration.Auto("SuperTermID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseTermType",Value="By Academic Year"}),

                        FieldConfiguration.RadioGroup("ChooseProgramType","Choose Program Type",new RadioGroupConfiguration{Items= new ProgramChoiceWithRangePickList().GetItems(null)}).WithRequired(),
                        FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseProgramType",Value="By Program" }),
                        FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseProgramType",Value="By Program Group" }),
                        FieldConfiguration.Auto("StartProgramID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseProgramType",Value="By Range" }),
                        FieldConfiguration.Auto("EndProgramID").WithDataAwareness(new DataAwareChangeConfiguration{Type=DataAwareChangeTypeEnum.OtherPropertyValueChangesTo,PropertyName="ChooseProgramType",Value="By Range" }),

                        new FH(new FFH
                        {
                            FieldConfiguration.Auto("BirthdayAfter"),
                            FieldConfiguration.Auto("BirthdayBefore")
                        }),

                        FieldConfiguration.TemplateField("<h2>Vaccination Filters</h2>"),
                        FieldConfiguration.CheckBox("SelectAll"),
                        new InlineListConfiguration
                        {
                            PropertyName= "HealthVaccinations",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new FieldSetConfiguration
                                {
                                    // Expanded by default. The label's {{Title}} placeholder is
                                    // filled from each vaccination's Title, so each block is named
                                    // after its vaccine.
                                    Collapsible = true,
                                    Collapsed = false,
                                    Items= new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.CheckBox("ExcludeVaccination","Don't include this vaccine in report"),


                                        FieldConfiguration.RadioGroup("DoseCompletionStatus","Vaccination Dose Completion Status",new RadioGroupConfiguration{Items=new HealthVaccinationDoseStatusPickList().GetItems(null)}),
                                        FieldConfiguration.RadioGroup("DosesVerified","All doses verified?",new RadioGroupConfiguration{Items = new HealthVaccinationVerificationStatusPickList().GetItems(null)}),
                                        FieldConfiguration.Auto("LatestDoseExpirationBefore")
                                    },
                                    Label=LabelConfiguration.TextOnly("{{Title}}")
                                }
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Export action keyed on StudentID. A new StudentVaccinationCheckDatasource is passed both
        /// inside the datasource list and as the separate last argument.
        /// </summary>
        public ViewLinkConfiguration ExportStudentVaccinationCheck
        {
            get
            {
                return ExportMapView.CreateFor("ExportStudentVaccinationCheck", "StudentID", LabelConfiguration.TextAndIcon("Export Vaccination Check", "tw-icon-export"), "ExportStudentVaccinationCheck", new List<IGalsanexDatasource>
                {
                    new StudentVaccinationCheckDatasource()
                }, new StudentVaccinationCheckDatasource());
            }
        }

        /// <summary>
        /// Target of the grid's double-click. It opens HealthInfoView with the EDITFORPERSON
        /// command in a window and requires a selected row.
        /// </summary>
        public ViewLinkConfiguration EditHealthInfo
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(HealthInfoView),
                    Command = "EDITFORPERSON",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Edit Health Information", "tw-icon-editperson"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()

                };
            }
        }

        /// <summary>
        /// Opens the student guardian email view under MAIN. The multi-selection setting lets
        /// several rows be passed at once.
        /// </summary>
        public ViewLinkConfiguration GuardianSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",

                    ViewName = typeof(Emailing.Students.GuardianSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()

                };
            }
        }
        /// <summary>
        /// Linked from the status form toolbar. It opens the vaccination-check email view in a
        /// window for one or more selected rows.
        /// </summary>
        public ViewLinkConfiguration HealthVaccinationCheckSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",

                    ViewName = typeof(Emailing.HealthVaccinationCheckSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }


        /// <summary>
        /// Places an Import Log Maps subview in the first tab, just ahead of its last item. WithMap
        /// sends this record's HealthVaccinationID as the subview's OurID. With three items in the
        /// tab, for example, the insert index is 2, so the subview lands second to last.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var tab = Fields.GetFirstTabs();
            tab.Items.InsertAt(tab.Items.Count-1, SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("HealthVaccinationID", "OurID"));
            return Fields;
        }
        /// <summary>
        /// The key is a new Guid on creation, and users can neither see nor edit it.
        /// </summary>
        [PrimaryKey, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Health Vaccination"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Hidden, Disabled]
        public virtual System.Guid HealthVaccinationID { get; set; }
        /// <summary>
        /// Limited to 100 characters, and starts empty on a new record.
        /// </summary>
        [IsRequired, NiceName("Title"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Searchable, StringLength(100), Galsanex.Common.Lib.Application.NewValue("")]
        public virtual System.String Title { get; set; }
        [NiceName("Description"), DataField, Galsanex.Common.Admin.Views.DoNotEncode, Searchable, IsTextArea, Galsanex.Common.Lib.Application.NewValue("")]
        public virtual System.String Description { get; set; }
        /// <summary>
        /// This flag and RequireExpirationDate default to true on a new record.
        /// </summary>
        [IsRequired, NiceName("Require Vaccinated Date"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown"), Galsanex.Common.Lib.Application.NewValue(true)]
        public virtual System.Boolean RequireVaccinatedDate { get; set; }
        [IsRequired, NiceName("Require Expiration Date"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown"), Galsanex.Common.Lib.Application.NewValue(true)]
        public virtual System.Boolean RequireExpirationDate { get; set; }
        /// <summary>
        /// Created and Modified start as today and are disabled in forms. The "By" fields beside
        /// them are nullable Guids with no default.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Disabled, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Today)]
        public virtual System.DateTime Created { get; set; }
        [NiceName("Created By"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [IsRequired, NiceName("Modified"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Disabled, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Today)]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
        [IsRequired, NiceName("Is Required"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown"), Galsanex.Common.Lib.Application.NewValue(true)]
        public virtual System.Boolean IsRequired { get; set; }
        /// <summary>
        /// Unlike the other required fields, it has no NewValue attribute.
        /// </summary>
        [IsRequired, NiceName("Required Doses"), Sortable, DataField, Galsanex.Common.Admin.Views.DoNotEncode]
        public virtual System.Int32 RequiredDoses { get; set; }
        /// <summary>
        /// FastColumnList is returned where a List of GridColumnConfiguration is expected. The
        /// number after each name is its column width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns to show on default for the Grid view. Could be updated if standard set should be changed.
                FastColumnList Columns = new FastColumnList();
                Columns.Add("Title", 240);
                // Given width 0, so the key is in the column set while taking up no visible width.
                Columns.Add("HealthVaccinationID", 0);
                Columns.Add("Description", 120);
                Columns.Add("RequireVaccinatedDate", 189);
                Columns.Add("RequireExpirationDate", 189);
                Columns.Add("IsRequired", 90);
                Columns.Add("RequiredDoses", 120);
                return Columns;
            }
        }


        public override string GridLabelText { get { return "Health Vaccinations"; } }

        /// <summary>
        /// The grid opens sorted by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }

        /// <summary>
        /// {{Title}} is filled from the edited record.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Health Vaccination: {{Title}}"; } }

        /// <summary>
        /// AdjustEditFormItems looks up the first tab in the list it receives. The TabConfiguration
        /// added here is the only tab this class adds.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is null, NewFormFields builds a new list on each get,
                // so adding the tab leaves the new form layout unchanged.
                var Fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Add stuff for Edit form. Override whole thing if you need to be more specific.
                Fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                                {SubviewConfiguration.SimpleAsFit("Health Infos in this Health Vaccination", typeof(HealthVaccinationJoinHealthInfoView), "FORHEALTHVACCINATION"),GetModifiableTab("HealthVaccinationID")}
                });
                // The tab holds the linked health infos subview, opened with FORHEALTHVACCINATION,
                // and the modifiable tab keyed on HealthVaccinationID.
                return Fields;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and adds the audit fields. With the current
        /// NewFormAdditionalDataFields, the result is HealthVaccinationID, Created, CreatedBy,
        /// Modified, ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                string[] _EditFormAdditionalDataFields = NewFormAdditionalDataFields; // Dataflows should not require additional "AdditionalDataFields" -- everything that is in the New form should be there as well as things needed for something advanced being tacked on at the end. If a child class needs more than this in edit form, add them here or use any of the other priorities available.
                var asList = _EditFormAdditionalDataFields.ToList();
                // Each Contains check skips a field the new-form list already has, so no name
                // appears twice.
                if (!asList.Contains("Created")) asList.Add("Created");
                if (!asList.Contains("CreatedBy")) asList.Add("CreatedBy");
                if (!asList.Contains("Modified")) asList.Add("Modified");
                if (!asList.Contains("ModifiedBy")) asList.Add("ModifiedBy");
                _EditFormAdditionalDataFields = asList.ToArray();
                return _EditFormAdditionalDataFields;
            }
        }

        public override string NewFormTitle { get { return "Add Health Vaccination"; } }

        /// <summary>
        /// The same six fields open the edit form as well, through EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("RequireVaccinatedDate"),
                    FieldConfiguration.Auto("RequireExpirationDate"),
                    FieldConfiguration.Auto("IsRequired"),
                    FieldConfiguration.Auto("RequiredDoses"),
                };
            }
        }

        /// <summary>
        /// Only the key needs to travel with the new form beyond its visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "HealthVaccinationID" }; } }

    }
}
