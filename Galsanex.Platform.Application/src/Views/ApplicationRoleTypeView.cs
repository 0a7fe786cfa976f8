/*
 * Configures an admin screen for application role types, entirely as property getters that build
 * new configuration objects for a CRUD base class. The main path starts at the APPROLECODES state,
 * which lists system roles in a grid. Double-clicking a row runs EditApplicationRole, which looks
 * up the chosen code. Its form nests this same view in the FORAPPLICATIONROLE state to list and
 * add the types for that code. A separate FORPERSON state builds a single summary for one person,
 * and its ID and title fields decide which view or add buttons each role cell shows. Many layouts
 * and commands are linked only by matching command strings and property names, so renaming either
 * side breaks the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The entity, its Full and App nested types and tw_ApplicationRoleType are passed to the
    /// generic base, and the Guid key type matches the ApplicationRoleTypeID property declared
    /// below.
    /// </summary>
    public class ApplicationRoleTypeView : CrudViewBaseSimple<ApplicationRoleType, ApplicationRoleType.Full, ApplicationRoleType.App, tw_ApplicationRoleType, Guid>
    {
        #region ViewModel Properties
        /// <summary>
        /// DisplayTitle is listed in the DataFields of both role-code forms, and the
        /// {{DisplayTitle}} template in EditApplicationRoleForm reads it.
        /// </summary>
        [DataField]
        public string DisplayTitle { get; set; }
        /// <summary>
        /// The person and per-role ID and title properties from here down are the data fields of
        /// ForPersonForm, where each one drives a show or hide rule.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set; }
        [DataField]
        public Guid StudentID { get; set; }
        [DataField]
        public string StudentTitle { get; set; }
        [DataField]
        public Guid EmployeeID { get; set; }
        [DataField]
        public string EmployeeTitle { get; set; }
        [DataField]
        public Guid AlumnusID { get; set; }
        [DataField]
        public string AlumnusTitle { get; set; }
        [DataField]
        public Guid TeacherID { get; set; }
        [DataField]
        public string TeacherTitle { get; set; }
        #endregion

        #region Data Entry (Crud) State Fields

        /// <summary>
        /// Entry state for the list of system role codes. It ignores its parameters and passes
        /// through whatever GetSystemRolesList returns, without checking it. Its LayoutCommand is
        /// the same string as AppRoleCodesForm's, which ties the state to that grid.
        /// </summary>
        public StateConfiguration AppRoleCodes
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "APPROLECODES",
                    LayoutCommand = "APPROLECODESFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var list = SystemApplicationRole.GetSystemRolesList();
                        return list;
                    })
                };
            }
        }

        /// <summary>
        /// Opens one system role by its code. A selection is required, and the lookup result, not a
        /// stored record, becomes the form's data.
        /// </summary>
        public StateConfiguration EditApplicationRole
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EDITAPPROLE",
                    LayoutCommand = "EDITAPPROLEFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing ApplicationRoleCode parameter yields null through the default
                        // argument, so missing and empty values both reach the throw below.
                        var code = p.GetValueOr<string>("ApplicationRoleCode", null);
                        if (string.IsNullOrEmpty(code)) throw new Exception("An ApplicationRoleCode is required to use this form.");
                        // The roles list is fetched again on every call rather than reused from
                        // AppRoleCodes.
                        var list = SystemApplicationRole.GetSystemRolesList();
                        if (list != null)
                        {
                            // The == comparison on strings is ordinal and case-sensitive, so "abc"
                            // does not match "ABC". If codes repeat, the first one in list order
                            // wins.
                            var exits = list.Where(x => x.ApplicationRoleCode == code).FirstOrDefault();
                            if (exits != null) return exits;
                        }
                        // This line is reached when the list is null or no entry matches. For the
                        // code "X" the message ends with "(X)".
                        throw new Exception("The application role was not found! (" + code + ")");
                    })
                };
            }
        }

        /// <summary>
        /// Lists the role types under one role code by naming App.GetListByApplicationRoleCode in a
        /// string. Renaming that method still compiles but breaks this state.
        /// EditApplicationRoleForm embeds this view in this state by its "FORAPPLICATIONROLE"
        /// command.
        /// </summary>
        public StateConfiguration ForApplicationRole
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FORAPPLICATIONROLE",
                    LayoutCommand = "FORAPPLICATIONROLEFORM",
                    OperatingOnTypes = new List<Type> { typeof(ApplicationRoleType) },
                    Method = MethodConfiguration.MethodInvoke(typeof(ApplicationRoleType.App), "GetListByApplicationRoleCode")
                };
            }
        }

        /// <summary>
        /// Runs App.NewWithApplicationRoleCode, which is also named only by string. The
        /// ForApplicationRoleForm toolbar reaches it through the property name
        /// "NewForApplicationRole", so renaming this property breaks that button.
        /// </summary>
        public StateConfiguration NewForApplicationRole
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NEWFORAPPLICATIONROLE",
                    LayoutCommand = "NEWFORAPPLICATIONROLEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(ApplicationRoleType.App), "NewWithApplicationRoleCode"),
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew")
                };
            }
        }

        /// <summary>
        /// Shows one person's roles. It is offered on Student, Teacher, Alumnus and Employee
        /// records, and the summary it returns feeds ForPersonForm.
        /// </summary>
        public StateConfiguration ForPerson
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FORPERSON",
                    LayoutCommand = "FORPERSONFORM",
                    Label = LabelConfiguration.TextOnly("Roles"),
                    OperatingOnTypes = new List<Type> { typeof(Student), typeof(Teacher), typeof(Alumnus), typeof(Employee) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // PersonID is read as a nullable Guid so that an absent parameter becomes
                        // null instead of Guid.Empty and is caught by the check below.
                        var personID = p.GetValueOr<Guid?>("PersonID", null);
                        if (!personID.HasValue) throw new Exception("A PersonID is required to use the ForPerson form.");
                        // The summary is returned wrapped in a one-element list.
                        var m = ApplicationRoleType.App.GetSummaryForPerson(personID.Value, false, true, false);
                        return new List<ApplicationRoleType.App.PersonAppRoleSummary>() { m };
                    })
                };
            }
        }
        #endregion

        #region Layout Definitions
        /// <summary>
        /// Grid of system role codes. DataFields carries ApplicationRoleCode, which
        /// EditApplicationRole reads from its parameters.
        /// </summary>
        public LayoutConfiguration AppRoleCodesForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "APPROLECODESFORM",
                    Label = LabelConfiguration.TextOnly("Application Roles"),
                    DataFields = new List<string> { "ApplicationRoleCode", "DisplayTitle" },
                    Items = new List<LayoutFieldConfiguration>
                    { 
                        new GridConfiguration()
                        {
                            // This is the name of the EditApplicationRole property above, so
                            // double-clicking a row runs that state.
                            DoubleClickPropertyName = "EditApplicationRole",
                            ColumnSetup = new List<GridColumnConfiguration>
                            { 
                                GridColumnConfiguration.Simple("ApplicationRoleCode", 200),
                                GridColumnConfiguration.Simple("DisplayTitle", 200)
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Opens as an 800 by 600 box with a header showing the role's title and code. Below the
        /// header it embeds this same view class in the FORAPPLICATIONROLE state, so the view nests
        /// inside itself.
        /// </summary>
        public LayoutConfiguration EditApplicationRoleForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITAPPROLEFORM",
                    Size = SizeConfiguration.Box(800, 600),
                    DataFields = new List<string> { "ApplicationRoleCode", "DisplayTitle" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<div>Application Role Types for {{DisplayTitle}} ({{ApplicationRoleCode}})</div>"),
                        SubviewConfiguration.SimpleAsFit("Role Types", typeof(ApplicationRoleTypeView), "FORAPPLICATIONROLE").WithSize(SizeConfiguration.Anchor95AndHeight(400))
                    }
                };
            }
        }

        /// <summary>
        /// Grid of the role types under one code, sorted by nothing here. ApplicationRoleTypeID is
        /// in DataFields but not in the columns, which keeps each row's key available to the Edit
        /// double-click.
        /// </summary>
        public LayoutConfiguration ForApplicationRoleForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "FORAPPLICATIONROLEFORM",
                    Size = SizeConfiguration.Box(600, 600),
                    ListenForDataChanges = true,
                    DataFields = new List<string> { "ApplicationRoleTypeID", "Title", "Order", "Default" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("NewForApplicationRole")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            // "Edit" is not declared in this class and names the inherited edit
                            // state.
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new List<GridColumnConfiguration>
                            { 
                                GridColumnConfiguration.Simple("Title", 200),
                                GridColumnConfiguration.Simple("Default", 100),
                                GridColumnConfiguration.Simple("Order", 100)
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Add form used when a type is created under a known role code. It starts from the
        /// inherited NewForm and only changes a few of its settings.
        /// </summary>
        public LayoutConfiguration NewForApplicationRoleForm
        {
            get
            {
                // The object from base.NewForm is modified in place, so every setting not changed
                // below comes from the base new form.
                var m = base.NewForm;
                m.LayoutCommand = "NEWFORAPPLICATIONROLEFORM";
                // This step relies on NewFormFields still holding an ApplicationRoleCode item. It
                // swaps that input for a heading, so the code passed in is shown but cannot be
                // edited.
                m.Items.ReplaceBy("ApplicationRoleCode", FieldConfiguration.TemplateField("<div style=\"height: 20px; font-size: 16px\">Add new type to {{ApplicationRoleCode}}</div>"));
                // Focus goes to Title because the code is already fixed.
                m.FocusPropertyName = "Title";
                return m;
            }
        }

        /// <summary>
        /// Shows one row of four cells, in the order Student, Alumnus, Teacher, Employee. In each
        /// cell, a non-null ID shows the View button and a null ID shows the Make button, so only
        /// one of the two appears. A non-null title adds a status line; the teacher cell labels it
        /// "Job Title" instead. Each button string names one of the command properties below.
        /// </summary>
        public LayoutConfiguration ForPersonForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "FORPERSONFORM",
                    DataFields = new List<string>
                    { 
                        "PersonID", 
                        "StudentID", "StudentTitle", 
                        "EmployeeID", "EmployeeTitle",
                        "AlumnusID", "AlumnusTitle",
                        "TeacherID", "TeacherTitle"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                FieldConfiguration.Button("ViewStudent").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "StudentID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }), 
                                FieldConfiguration.Button("MakeStudent").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "StudentID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNull }),
                                FieldConfiguration.TemplateField("<b>Status:</b><br />{{StudentTitle}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "StudentTitle", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }).WithCssClass("tw-person-roles-title")
                            }).WithCssClass("tw-person-roles-buttons-cell"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                FieldConfiguration.Button("ViewAlumnus").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AlumnusID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }),
                                FieldConfiguration.Button("MakeAlumnus").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AlumnusID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNull }),
                                FieldConfiguration.TemplateField("<b>Status:</b><br />{{AlumnusTitle}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AlumnusTitle", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }).WithCssClass("tw-person-roles-title")
                            }).WithCssClass("tw-person-roles-buttons-cell"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                FieldConfiguration.Button("ViewTeacher").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "TeacherID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }),
                                FieldConfiguration.Button("MakeTeacher").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "TeacherID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNull }),
                                FieldConfiguration.TemplateField("<b>Job Title:</b><br />{{TeacherTitle}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "TeacherTitle", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }).WithCssClass("tw-person-roles-title")
                            }).WithCssClass("tw-person-roles-buttons-cell"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                FieldConfiguration.Button("ViewEmployee").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EmployeeID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }),
                                FieldConfiguration.Button("MakeEmployee").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EmployeeID", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNull }),
                                FieldConfiguration.TemplateField("<b>Status:</b><br />{{EmployeeTitle}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EmployeeTitle", Value = null, Type = DataAwareChangeTypeEnum.ShowWhenNotNull }).WithCssClass("tw-person-roles-title")
                            }).WithCssClass("tw-person-roles-buttons-cell")
                        }).WithCssClass("tw-person-roles-buttons-row")
                    }
                };
            }
        }

        #endregion

        #region Command Definitions

        /// <summary>
        /// Opens the person's student record in StudentView's EDIT command as an inline slide,
        /// auto-selecting the first row. Without VIEW rights on Student the button is disabled, not
        /// hidden.
        /// </summary>
        public ViewLinkConfiguration ViewStudent
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(StudentView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Student Information", "tw-icon-child"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Student), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Opens StudentView's NEWFORPERSON command for a person who has no student ID. It needs
        /// ADD rights on Student, and without them the button is disabled.
        /// </summary>
        public ViewLinkConfiguration MakeStudent
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(StudentView),
                    Command = "NEWFORPERSON",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add Student Record", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Student), "ADD"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Opens the employee record in EmployeeView's EDIT command as an inline slide. It is gated
        /// by VIEW on Employee, and the button is disabled when that right is missing.
        /// </summary>
        public ViewLinkConfiguration ViewEmployee
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(EmployeeView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Employee Information", "tw-icon-child"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Employee), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Adds an employee record through EmployeeView's NEWFORPERSON command. It is gated by ADD
        /// on Employee, and the button is disabled when that right is missing.
        /// </summary>
        public ViewLinkConfiguration MakeEmployee
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(EmployeeView),
                    Command = "NEWFORPERSON",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add Employee Record", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Employee), "ADD"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Opens the alumnus record in AlumnusView's EDIT command. It is gated by VIEW on Alumnus
        /// and uses its own alumnus icon.
        /// </summary>
        public ViewLinkConfiguration ViewAlumnus
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(AlumnusView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Alumnus Information", "tw-icon-alumnus"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Alumnus), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Adds an alumnus record through AlumnusView's plain NEW command, unlike the student and
        /// employee links. It is gated by ADD on Alumnus.
        /// </summary>
        public ViewLinkConfiguration MakeAlumnus
        {
            get
            {
               return new ViewLinkConfiguration()
                {
                    ViewName = typeof(AlumnusView),
                    Command = "NEW",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add Alumnus Record", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Alumnus), "ADD"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Opens the teacher record in TeacherView's EDIT command. It is gated by VIEW on Teacher,
        /// and the button is disabled without that right.
        /// </summary>
        public ViewLinkConfiguration ViewTeacher
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TeacherView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Teacher Information", "tw-icon-teacher"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Teacher), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        /// <summary>
        /// Adds a teacher record through TeacherView's plain NEW command. It is gated by ADD on
        /// Teacher, and the button is disabled without that right.
        /// </summary>
        public ViewLinkConfiguration MakeTeacher
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TeacherView),
                    Command = "NEW",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add Teacher Record", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.InlineSlide,
                    SecureWith = new ViewSecurity(typeof(Teacher), "ADD"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable }
                };
            }
        }

        #endregion

        /// <summary>
        /// Adds ApplicationRoleCode to the edit form's data so the heading from AdjustEditFormItems
        /// has a value to show. The list that AddTo returns is passed back.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("ApplicationRoleCode");
        }

        /// <summary>
        /// Replaces the editable ApplicationRoleCode field with a read-only heading, so an existing
        /// type's code cannot be changed in the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.ReplaceBy("ApplicationRoleCode", FieldConfiguration.TemplateField("<div style=\"height: 20px; font-size: 16px\">Application Role: {{ApplicationRoleCode}}</div>"));
        }

        #region Data Entry View Overrides

        #region Properties Begin
        /// <summary>
        /// Key of the record. New records get a fresh Guid, and the field is hidden and disabled,
        /// so users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// Required, limited to 50 characters and empty on new records. EditApplicationRole and the
        /// FORAPPLICATIONROLE list both match types by this code.
        /// </summary>
        [IsRequired]
        [NiceName("Application Role Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ApplicationRoleCode { get; set; }

        /// <summary>
        /// Required display name, limited to 100 characters, shown first in the grids and used in
        /// EditFormTitle.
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
        /// Free text entered in a text area, with no length limit or required flag.
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// New records start with Default set to false, and the grid shows the value as Yes or No.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Required and without a NewValue attribute. GridInitialSort orders the list by this
        /// value.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// New records start active. The display values are HTML spans, so the grid renders them as
        /// styled labels, and the GridTopToolbar picklist filters on this field.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Required audit field that users cannot edit, given the AmazingPast new value on
        /// creation. EditFormAdditionalDataFields adds it to the edit form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FriendlyFull)]
        [NewValue(NewValue.SpecialValue.AmazingPast)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled, so a record can have no creator, and the edit form only shows the
        /// value.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Required audit field handled the same way as Created, with the same new value.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FriendlyFull)]
        [NewValue(NewValue.SpecialValue.AmazingPast)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled, like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region Views Variables Begin
        /// <summary>
        /// Columns appear in the order listed here, with widths in the second value. The key column
        /// gets width 0, while Title gets the widest column at 240.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                {
                    { "Title",                      240},
                    { "ApplicationRoleTypeID",      0},
                    { "ApplicationRoleCode",        120},
                    { "Description",                120},
                    { "Default",                    63},
                    { "Order",                      120},
                    { "Active",                     54}
                };
            }
        }

        public override string GridLabelText
        {
            get { return "Application Role Types"; }
        }

        /// <summary>
        /// Sorts by the integer Order field from low to high, so values 1, 2 and 10 appear in that
        /// order rather than as text.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Starts from the inherited toolbar and adds an Active-status picklist after the Close
        /// item, so the list can be narrowed to active or inactive types.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var retVal = base.GridTopToolbar();

            retVal.InsertAfter(t => t.Type == ToolbarItemType.Close, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true));

            return retVal;
        }

        public override string EditFormTitle
        {
            get { return "Edit Application Role Type: {{Title}}"; }
        }

        /// <summary>
        /// The edit form reuses the new-form fields and adds a tab strip. The tabs hold each
        /// related view in its FORAPPLICATIONROLETYPE state plus the modifiable tab keyed on
        /// ApplicationRoleTypeID. A change to NewFormFields therefore also changes the top of the
        /// edit form, including the ApplicationRoleCode item that AdjustEditFormItems replaces.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems is used when it is not null. Otherwise the fields come from
                // NewFormFields, which builds a new list on each call, passed through
                // AdjustNewFormItems.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> {
                                                                                                                 SubviewConfiguration.SimpleAsFit("Teachers", typeof(TeacherView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Department Join People", typeof(DepartmentJoinPersonView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Course Join Teachers", typeof(CourseJoinTeacherView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Course Template Join Teachers", typeof(CourseTemplateJoinTeacherView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Donor Profile Joins", typeof(DonorProfileJoinView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Alumni", typeof(AlumnusView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Guardians", typeof(GuardianView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Employees", typeof(EmployeeView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Belongs to Calendars", typeof(CalendarJoinApplicationRoleTypeView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Course Join People", typeof(CourseJoinPersonView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Belongs to Chart Bundles", typeof(ChartBundleJoinApplicationRoleTypeView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Volunteers", typeof(VolunteerView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Term Join Program Join People", typeof(TermJoinProgramJoinPersonView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 SubviewConfiguration.SimpleAsFit("Students", typeof(StudentView), "FORAPPLICATIONROLETYPE"), 
                                                                                                                 SubviewConfiguration.SimpleAsFit("Sub Roles", typeof(SubRoleView), "FORAPPLICATIONROLETYPE"),
                                                                                                                 GetModifiableTab("ApplicationRoleTypeID")
                                                                                                                 }
                });
                // The returned list is the same one the tab was just added to.
                return fields;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and adds the four audit fields, skipping any
        /// already present so none repeat. For example, ["ApplicationRoleTypeID"] becomes
        /// ApplicationRoleTypeID, Created, CreatedBy, Modified and ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var withoutUnecessary = NewFormAdditionalDataFields;
                // The array is copied into a List because the Contains checks and Adds below need
                // a growable collection before it is turned back into an array.
                var converted = withoutUnecessary.ToList();
                if (!converted.Contains("Created")) converted.Add("Created");
                if (!converted.Contains("CreatedBy")) converted.Add("CreatedBy");
                if (!converted.Contains("Modified")) converted.Add("Modified");
                if (!converted.Contains("ModifiedBy")) converted.Add("ModifiedBy");
                withoutUnecessary = converted.ToArray();
                return withoutUnecessary;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Application Role Type"; }
        }

        /// <summary>
        /// Builds a new list of auto fields on each call, in the order they appear on the form.
        /// EditFormFields appends its tab to this list and AdjustEditFormItems swaps out its
        /// ApplicationRoleCode item.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() {
                                                                FieldConfiguration.Auto( "ApplicationRoleCode"),
                                                                FieldConfiguration.Auto( "Title"),
                                                                FieldConfiguration.Auto( "Description"),
                                                                FieldConfiguration.Auto( "Default"),
                                                                FieldConfiguration.Auto( "Order"),
                                                                FieldConfiguration.Auto( "Active")
                };
            }
        }

        /// <summary>
        /// The hidden key is the only extra field, which keeps ApplicationRoleTypeID in the form
        /// data although no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[] { "ApplicationRoleTypeID" }; }
        }

        #endregion
        #endregion
    }
}
