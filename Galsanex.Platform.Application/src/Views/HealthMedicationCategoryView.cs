/*
 * Defines the admin screens for health medication categories and a student medication report built
 * on the same view. StudentMedicationCategoryParameters loads every category, sets default term
 * and program choices, and opens the form whose LayoutCommand is
 * "StudentMedicationCategoryParametersForm" (held by StudentConditionParametersForm). That form's
 * StudentMedicationCategoryStatus action checks the term and program filters and passes all
 * parameter values to Student.App.GetStudentsWithMedicationCategories. The result is shown in the
 * StudentMedicationCategoryStatusForm grid, which offers export and EditHealthInfo. The rest of
 * the class configures create, edit and grid layouts for the category record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Report parameters and result columns live beside the category's own fields as data fields of
    /// the same view, so the report states and forms read and write them by name through the
    /// parameter bag p.
    /// </summary>
    public class HealthMedicationCategoryView : CrudViewBaseSimple<HealthMedicationCategory, HealthMedicationCategory.Full, HealthMedicationCategory.App, Data.tw_HealthMedicationCategory, Guid>
    {
        #region - Parameters for Medication Report -
        /// <summary>
        /// Kept as a string and passed unchanged to the report query; neither birthday bound is
        /// validated or required here, so an empty value simply reaches the query.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Student's Birthday After")]
        public string BirthdayAfter { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Student's Birthday Before")]
        public string BirthdayBefore { get; set; }

        /// <summary>
        /// SearchName, Firstname and Lastname are not filled in by this view's code; they are
        /// columns of the result grid and are listed in the result form's DataFields.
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
        /// Although marked required, the status check accepts a missing TermID as long as
        /// SuperTermID is set. ChooseTermType decides which of the two pickers the form ties to the
        /// user's choice.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Local)]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Compared by exact text against "By Term" and "By Academic Year"; the parameters state
        /// defaults it to "By Term".
        /// </summary>
        [DataField]
        [NiceName("Term Choice")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(TermChoicePickList), Mode = PicklistMode.Local)]
        public string ChooseTermType { get; set; }

        /// <summary>
        /// The alternative to TermID; the status check is satisfied when either this or TermID has
        /// a value.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Academic School Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Local)]
        public Guid? SuperTermID { get; set; }

        /// <summary>
        /// Compared by exact text against "By Program", "By Program Group" and "By Range"; defaults
        /// to "By Program".
        /// </summary>
        [DataField]
        [NiceName("Program Choice")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramChoiceWithRangePickList), Mode = PicklistMode.Local)]
        public string ChooseProgramType { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to the chosen TermID, so its entries depend on
        /// the term selected in the same form. ProgramGroupID, StartProgramID and EndProgramID use
        /// the same binding.
        /// </summary>
        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Local, DynamicPropertyName = "TermID")]
        [NiceName("Program")]
        public Guid? ProgramID { get; set; }

        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Local, DynamicPropertyName = "TermID")]
        [NiceName("Program Group")]
        public Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// StartProgramID and EndProgramID together form the "By Range" choice; both are tied in
        /// the form to that single choice value.
        /// </summary>
        [DataField]
        [IsRequired]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Local, DynamicPropertyName = "TermID")]
        [NiceName("Start Program")]
        public Guid? StartProgramID { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("End Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Local, DynamicPropertyName = "TermID")]
        public Guid? EndProgramID { get; set; }

        /// <summary>
        /// Seeded with the full category list by the parameters state, edited row by row in the
        /// inline list (each row has an ExcludeCategory checkbox), then passed whole to the report
        /// query.
        /// </summary>
        [DataField]
        public List<HealthMedicationCategory.Full> MedicationCategories { get; set; }




        #endregion

        /// <summary>
        /// Result-grid columns filled by the report query rather than by this view's CRUD fields.
        /// </summary>
        [NiceName("Health Condition")]
        [Sortable]
        [DataField]
        public string HealthMedicationCategoryTitle { get; set; }
        [NiceName("Medication Name")]
        [Sortable]
        [DataField]
        public string HealthMedicationCategoryMedicationName { get; set; }

        /// <summary>
        /// Runs the report: reads every filter from p, builds validation errors, and only queries
        /// students when all checks pass. Needs a selection and auto-selects the first row.
        /// </summary>
        public StateConfiguration StudentMedicationCategoryStatus
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "StudentMedicationCategoryStatus",
                    LayoutCommand = "StudentMedicationCategoryStatusForm",
                    Label = LabelConfiguration.TextAndIcon("View Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(HealthCondition) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts from success and collects errors so term and program problems are
                        // reported together in one result.
                        ValidationResultCollection results = ValidationResultCollection.Success;
                        Guid? termID = p.GetValueOr<Guid?>("TermID");
                        Guid? superTermID = p.GetValueOr<Guid?>("SuperTermID");
                        Guid? programID = p.GetValueOr<Guid?>("ProgramID");
                        string chooseTermType = p.GetValueOr<string>("ChooseTermType");
                        Guid? programGroupID = p.GetValueOr<Guid?>("ProgramGroupID");
                        Guid? startProgramID = p.GetValueOr<Guid?>("StartProgramID");
                        Guid? endProgramID = p.GetValueOr<Guid?>("EndProgramID");
                        string chooseProgramType = p.GetValueOr<string>("ChooseProgramType");
                        string birthdayBefore = p.GetValueOr<string>("BirthdayBefore");
                        string birthdayAfter = p.GetValueOr<string>("BirthdayAfter");
                        // The list returned by the parameters form, including each row's
                        // ExcludeCategory flag as edited by the user.
                        var medicationCategories = p.GetValueOr<List<HealthMedicationCategory.Full>>("MedicationCategories");    
                       
                        // Validate Filter Inputs
                        if (!termID.HasValue && !superTermID.HasValue)
                        {
                            // The message and field key follow the chosen type; when the choice
                            // matches neither text, an empty key carries a general message.
                            if (chooseTermType == "By Term")
                                results.AddResult("Term", "Select a term");
                            else if (chooseTermType == "By Academic Year")
                                results.AddResult("Academic Year", "Select an Academic Year");
                            else
                                results.AddResult("", "Complete Required Term Parameters");
                        }

                        // Passes when any one of the four program IDs is set; for "By Range",
                        // having only StartProgramID or only EndProgramID is enough to pass here.
                        if (!programID.HasValue && !programGroupID.HasValue && !startProgramID.HasValue && !endProgramID.HasValue)
                        {
                            // Same pattern as the term check: field-specific messages per choice
                            // and a general message under an empty key otherwise.
                            if (chooseProgramType == "By Program")
                                results.AddResult("Program", "Select a Program");
                            else if (chooseProgramType == "By Program Group")
                                results.AddResult("Program Group", "Select a Program Group");
                            else if (chooseProgramType == "By Range")
                                results.AddResult("Program Range", "Select Begining and End Programs");
                            else
                                results.AddResult("", "Complete Required Program Parameters");
                        }

                        // Returning the error collection instead of data stops the query from
                        // running with incomplete filters.
                        if (!results.WasSuccessful)
                            return results;

                        // Both choice strings are passed along with every ID, so the query itself
                        // decides which IDs to apply. The query modifiers from p are passed last.
                        return Student.App.GetStudentsWithMedicationCategories(termID, superTermID, programID,
                            chooseTermType, programGroupID, startProgramID, endProgramID, chooseProgramType, birthdayBefore, birthdayAfter, medicationCategories, p.GetQueryModifiers());

                    })

                };
            }
        }

        /// <summary>
        /// Prepares the parameters form: fills the category list and default choices before the
        /// form is shown.
        /// </summary>
        public StateConfiguration StudentMedicationCategoryParameters
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "StudentMedicationCategoryParameters",
                    LayoutCommand = "StudentMedicationCategoryParametersForm",
                    Label = LabelConfiguration.TextAndIcon("Student Medication Records", "tw-icon-heartbeat"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A null QueryModifier is passed, so the list holds whatever the
                        // unmodified category search returns, with no grid paging or filters
                        // applied.
                        var medicationCategories = HealthMedicationCategory.App.Search((QueryModifier)null).ToList();

                        // Placed in p under the same name the inline list's PropertyName and the
                        // status state read.
                        p["MedicationCategories"] = medicationCategories;
                        // These defaults match the ValueIsNot rules in the parameters form, so the
                        // Program and Term pickers are the ones tied to the initial choice.
                        p["ChooseProgramType"] = "By Program";
                        p["ChooseTermType"] = "By Term";
                        // The same parameter bag is returned, now carrying the seeded values.
                        return p;

                    })

                };
            }
        }

        /// <summary>
        /// Its LayoutCommand is the one the parameters state names, and its toolbar runs the status
        /// state. Each picker has a ValueIsNot rule that fires while its radio group holds any
        /// other value; e.g. with ChooseProgramType "By Range", the rules for StartProgramID and
        /// EndProgramID do not fire, but those for ProgramID and ProgramGroupID do.
        /// </summary>
        public LayoutConfiguration StudentConditionParametersForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "StudentMedicationCategoryParametersForm",
                    Label = LabelConfiguration.TextAndIcon("Student Medication Records", "tw-icon-heartbeat"),
                    DataFields = new List<string> { "ChooseProgramType", "ChooseTermType", "SuperTermID", "TermID", "ProgramID", "ProgramGroupID", "StartProgramID", "EndProgramID", "BirthdayAfter", "BirthdayBefore", "MedicationCategories" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("StudentMedicationCategoryStatus")
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.RadioGroup("ChooseTermType", "Term Type", new RadioGroupConfiguration(){ Items = new TermChoicePickList().GetItems(null)}),
                        
                        FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }),

                        FieldConfiguration.Auto("SuperTermID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }),

                        FieldConfiguration.RadioGroup("ChooseProgramType", "Choose Program Type", new RadioGroupConfiguration() {  Items = new  ProgramChoiceWithRangePickList().GetItems(null)}).WithRequired(),

                        FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }),

                        FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }),

                        FieldConfiguration.Auto("StartProgramID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }),

                        FieldConfiguration.Auto("EndProgramID").WithDataAwareness(new DataAwareChangeConfiguration(){
                            Type =  DataAwareChangeTypeEnum.ValueIsNot,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }),
                        
                        new FH(new FFH
                        {
                            FieldConfiguration.Auto("BirthdayAfter"),
                            FieldConfiguration.Auto("BirthdayBefore")
                        }),
                        
                        FieldConfiguration.TemplateField("<h2>Medication Filters</h2>"),
                    new InlineListConfiguration{

                     PropertyName = "MedicationCategories",
                        Items = new List<LayoutFieldConfiguration>
                        {
                                new FieldSetConfiguration
                                {
                                    // Each inline row shows the category Title, adds the
                                    // Description in brackets only when it is not empty, and has
                                    // the ExcludeCategory checkbox. For Title "A" and an empty
                                    // Description the heading renders as "<h3>A</h3>".
                                    Collapsible = false,
                                    Collapsed = false,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                                new FH(new FFH
                                                {
                                                    FieldConfiguration.TemplateField("<h3>{{Title}}{{#notEmpty Description}} ({{Description}}){{/notEmpty}}</h3>"),
                                                    FieldConfiguration.CheckBox("ExcludeCategory", "Don't include this medication in report")
                                                })
                                    },
                                    Label = LabelConfiguration.EmptyLabel()
                                },
                        }
                    }


                    }



                };
            }
        }

        /// <summary>
        /// Results grid for the status state; the LayoutCommand matches the one that state names.
        /// DataFields include hidden IDs so the export and EditHealthInfo actions can read them
        /// from the selected row.
        /// </summary>
        public LayoutConfiguration StudentMedicationCategoryStatusForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "StudentMedicationCategoryStatusForm",
                    Label = LabelConfiguration.TextAndIcon("Student Medication Records", "tw-icon-heartbeat"),
                    DataFields = new List<string> {  "StudentID", "Firstname", "Lastname", "HealthMedicationCategoryTitle","PersonID", "HealthMedicationCategoryID" , "HealthMedicationCategoryJoinHealthInfoID", "HealthInfoID", "ChooseTermType", "SuperTermID", "TermID", "ProgramID", "SearchName", "HealthMedicationCategoryMedicationName" },
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ExportStudentMedicationCategoryCheck"),
                        ToolbarItemConfiguration.Action("EditHealthInfo"),
                        ToolbarItemConfiguration.Picklist(typeof(HealthMedicationCategory.HealthMedicationCategoryPickList), "HealthMedicationCategoryID", PrimitiveType.Type_Char, "Medication", 120, true, true, false, true),
                        ToolbarItemConfiguration.SystemFiltersCategorized(new Student().GetSystemClassId()),
                        ToolbarItemConfiguration.Filters(typeof(Student)),
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row runs the same EditHealthInfo link as the
                            // toolbar button.
                            DoubleClickPropertyName = "EditHealthInfo",

                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                              
                               GridColumnConfiguration.Simple("StudentID", 0),
                               GridColumnConfiguration.Simple("HealthMedicationCategoryJoinHealthInfoID", 0),
                               GridColumnConfiguration.Simple("HealthInfoID"),
                               GridColumnConfiguration.Simple("SearchName", 100),
                               GridColumnConfiguration.Simple("Firstname"),
                               GridColumnConfiguration.Simple("Lastname"),
                               GridColumnConfiguration.Simple("HealthMedicationCategoryTitle", 300),
                               GridColumnConfiguration.Simple("PersonID"),
                               GridColumnConfiguration.Simple("HealthMedicationCategoryID", 0),
                               GridColumnConfiguration.Simple("HealthMedicationCategoryMedicationName", 100),

                            }

                        },

                    },

                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        /// <summary>
        /// Export keyed on HealthMedicationCategoryJoinHealthInfoID; the same datasource type is
        /// given both as the single list entry and as the final argument.
        /// </summary>
        public ViewLinkConfiguration ExportStudentMedicationCategoryCheck
        {
            get
            {
                return ExportMapView.CreateFor("ExportStudentMedicationCategoryCheck", "HealthMedicationCategoryJoinHealthInfoID", LabelConfiguration.TextAndIcon("Export Medication Check", "tw-icon-export"), "ExportStudentMedicationCategoryCheck", new List<IGalsanexDatasource>() { new StudentMedicationCategoryCheckDatasource() }, new StudentMedicationCategoryCheckDatasource());
            }
        }
        /// <summary>
        /// Opens HealthInfoView in a window with the EDITFORPERSON command; it needs a selected
        /// row, whose data carries IDs such as PersonID and HealthInfoID.
        /// </summary>
        public ViewLinkConfiguration EditHealthInfo
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "EDITFORPERSON",
                    ViewName = typeof(HealthInfoView),
                    Label = LabelConfiguration.TextAndIcon("Edit Health Info", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }


        /// <summary>
        /// Puts an Import Log Maps subview into the first tab, inserted one position before its
        /// last item, and maps HealthMedicationCategoryID to the subview's OurID. With one item in
        /// the tab, it goes in at index 0.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var firstTab = Fields.GetFirstTabs();
            firstTab.Items.InsertAt(firstTab.Items.Count - 1,
               SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("HealthMedicationCategoryID", "OurID")
            );
            return Fields;
        }

        /// <summary>
        /// Primary key; a fresh Guid is created for each new record, and the field stays hidden and
        /// disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Medication Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid HealthMedicationCategoryID { get; set; }

        /// <summary>
        /// Required title, at most 100 characters, starting as an empty string; it is searchable
        /// and the grid's initial sort key.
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

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual String Description { get; set; }

        /// <summary>
        /// Audit timestamps default to the current time on creation and are disabled in forms.
        /// Modified is required and non-nullable, unlike Created.
        /// </summary>
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime? Created { get; set; }

        /// <summary>
        /// Audit user IDs have no default here and are disabled in forms.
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

        /// <summary>
        /// Title 240 wide and Description 120; HealthMedicationCategoryID has no width given.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {
                    { "Title", 240 },
                    { "HealthMedicationCategoryID" },
                    { "Description", 120 }
                };
            }
        }

        public override string GridLabelText
        {
            get { return "Health Medication Categories"; }
        }

        /// <summary>
        /// The grid opens sorted by Title ascending.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.ASC }; }
        }

        /// <summary>
        /// {{Title}} is filled in from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get { return "Edit Health Medication Category: {{Title}}"; }
        }

        /// <summary>
        /// Edit form is the new form plus one tab. It shows the health infos joined to this
        /// category (FORHEALTHMEDICATIONCATEGORY) and the modifiable tab for
        /// HealthMedicationCategoryID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems, when set, is used as-is; only otherwise is
                // AdjustNewFormItems applied to NewFormFields. The returned list is then extended
                // with Add.
                var fields = this.OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
                fields.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>(){
                            SubviewConfiguration.SimpleAsFit("Health Infos in this Health Medication Category", typeof(HealthMedicationCategoryJoinHealthInfoView), "FORHEALTHMEDICATIONCATEGORY"),
                            GetModifiableTab("HealthMedicationCategoryID")
                        }
                    }
                );
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the four audit fields to the new-form extras without duplicates; e.g.
                // ["HealthMedicationCategoryID"] becomes that ID plus Created, CreatedBy, Modified
                // and ModifiedBy.
                var originalAdds = NewFormAdditionalDataFields;
                var datas = originalAdds.ToList();
                if (!datas.Contains("Created")) datas.Add("Created");
                if (!datas.Contains("CreatedBy")) datas.Add("CreatedBy");
                if (!datas.Contains("Modified")) datas.Add("Modified");
                if (!datas.Contains("ModifiedBy")) datas.Add("ModifiedBy");
                originalAdds = datas.ToArray();
                return originalAdds;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Health Medication Category"; }
        }

        /// <summary>
        /// The new form edits only Title and Description; the other fields take their NewValue
        /// defaults.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {

                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description")
                };

            }
        }

        /// <summary>
        /// The ID is sent along with new-form data even though it is not one of the form's fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] 
                {
                    "HealthMedicationCategoryID" 
                };
            }
        }
    }
}
