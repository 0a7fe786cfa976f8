/*
 * Configures a compact inquiry editor for the admin framework: a form layout, two linked actions,
 * and attributed properties that describe each inquiry field. The edit form copies the Dirty
 * setting from MainViewObject.EditForm. Save is taken from a new InquiryView, so this view and the
 * main view run the same save action. Each ForeignKey attribute names, as its third argument, one
 * of the plain title properties near the end, and the form templates read several of those titles.
 * Overrides at the bottom set the title field, quick-add messages and the main view type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    public partial class InquiryView : CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid>
    {

        public partial class NiceView : NiceCrudViewBase<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid, InquiryView.NiceView>
        {
            /// <summary>
            /// Built again on every read. It pulls the main view's edit form only to copy its Dirty
            /// setting, and it creates a new fieldMap each time.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    var baseEditForm = MainViewObject.EditForm;
                    // The map pairs "InquiryID" with "ParentID" and "SystemClassID" with
                    // "ParentSystemClassID". The same map is attached with WithMap to the
                    // WorkflowStepView grid and to the PersonView quick-add subview.
                    var fieldMap = new ParameterMap("InquiryID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");

                    // Every {{...}} placeholder in the label and templates (Firstname, Lastname,
                    // InquiryForTitle, DateOfInquiry, InquiryStatus, SuperTermTitle, AgeAtCutoff)
                    // is listed in DataFields. The three do* names appear in DataFields, in
                    // IgnoreDirtyOn and as the first argument of each Fields.Template.Editable.
                    // The AdvancedEdit toolbar action matches the property of that name below. The
                    // edit status template gets AddTo(TemplateField) chained onto the Editable
                    // result itself, not onto the outer list. The notEmpty blocks print the
                    // academic year and age lines only when those values are present. In the
                    // workflow row, flex values 2 and 10 give the report button about 2/12 of the
                    // width and the progress bar 10/12. The step grid below them has a fixed
                    // height of 240 and is collapsed by default.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "EDITFORM",
                        Size = SizeConfiguration.Box(800, 1000),
                        Label = LabelConfiguration.TextOnly("Editing Inquiry: <u>{{Firstname}} {{Lastname}}</u>"),
                        DataFields = new List<string>() { "EmailTargetList", "CanSendEmail", "InquiryID", "FirstPersonID", "SecondPersonID", "Firstname", "Lastname", "Gender", "SystemClassID", "DateOfInquiry", "InquiryStatus", "InquiryForTitle", "InquiryFor", "doEditName", "doEditStatus", "doInquiryFor", "ParentWorkflowID", "AgeAtCutoff", "SuperTermTitle" },
                        IgnoreDirtyOn = new List<string>() { "doEditName", "doEditStatus", "doInquiryFor"},
                        TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("SaveAndClose").WithCtrlKey("E"), ToolbarItemConfiguration.Action("AdvancedEdit"), ToolbarItemConfiguration.Action("EditInquirySendEmailView"), ToolbarItemConfiguration.Action("QuickView"), ToolbarItemConfiguration.Action("Close").WithCtrlKey("B") },
                        Dirty = baseEditForm.Dirty,
                        Items = new Fields() {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95,
                                new List<LayoutFieldConfiguration>()
                                .AddTo(Fields.Template.Editable("doEditName", MakeTextHeaderString("{{Firstname}} {{Lastname}}"), "Firstname",
                                    new string[] { "InquiryID", "Firstname", "Lastname" },
                                    new Fields.Horizontal() { { "Firstname", 30 }, { "Lastname", 50 } },
                                    10))
                                .AddTo(Fields.Template.Editable("doInquiryFor", MakeIndentedTextString("Inquired for <strong>{{InquiryForTitle}}</strong> on <strong>{{date DateOfInquiry \"m-d-Y\"}}</strong>"), "InquiryFor",
                                    new string[] { "InquiryID", "InquiryFor" },
                                    new Fields.Horizontal() { { "InquiryFor", 60 }, { "DateOfInquiry", 40 } },
                                    10))
                                .AddTo(Fields.Template.Editable("doEditStatus", MakeIndentedTextString("The inquiry is currently <strong>{{InquiryStatus}}</strong>"), "InquiryStatus",
                                    new string[] { "InquiryID", "InquiryStatus" },
                                    new Fields.Horizontal() { { "InquiryStatus", 50 } },
                                    10)
                                    .AddTo(FieldConfiguration.TemplateField("{{#notEmpty SuperTermTitle}}<div class=\"tw-nice-indented-template\">Inquirying for Academic Year: {{SuperTermTitle}}</div>{{/notEmpty}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#notEmpty AgeAtCutoff}}<div class=\"tw-nice-indented-template\">Age at Cutoff: {{AgeAtCutoff}}</div>{{/notEmpty}}")))
                            ).WithCssClass("tw-inquiry-nice-header-wrapper"),
                            
                            ContainerConfiguration.Fieldset("Workflow", new FieldSetConfiguration() { Collapsed = true, Collapsible = true, Items = new List<LayoutFieldConfiguration>() { new Horizontal(new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("WorkflowStepsReport").WithSize(SizeConfiguration.FlexValue(2)), SubviewConfiguration.Simple("", typeof(InquiryView), "PROGRESSBAR").WithSize(SizeConfiguration.FlexValue(10)) }), SubviewConfiguration.SimpleAsFit(null, typeof(WorkflowStepView), "GRID").WithSize(SizeConfiguration.HeightValue(240)).WithMap(fieldMap) }}).WithCssClass("tw-inquiry-progress-bar-wrapper"),
                            SubviewConfiguration.Simple(null, typeof(InquiryJoinView.NiceView), "GRID").WithSize(SizeConfiguration.Anchor95.WithAutoHeight()),
                            SubviewConfiguration.Simple(null, typeof(PersonView), "QUICKADDONDEMAND").WithSize(SizeConfiguration.Anchor95.WithAutoHeight()).WithMap(fieldMap)
                        }
                    };
                }
            }
            /// <summary>
            /// Creates a new InquiryView on every access and returns its Save action, so there is
            /// no separate save configuration to keep in step here.
            /// </summary>
            public override ActionConfiguration Save => new InquiryView().Save;

            /// <summary>
            /// Opens the MAIN command of InquirySendEmailView in a separate window. Its selection
            /// rule comes from RequiredAndEnableOnWithMulti.
            /// </summary>
            public ViewLinkConfiguration InquirySendEmailView => new ViewLinkConfiguration()
                {
                    Command = "MAIN",
                    ViewName = typeof(InquirySendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };

            /// <summary>
            /// Opens the EDIT command of the full InquiryView inline. The selection is required,
            /// and the first row is selected automatically, so the toolbar button always has a
            /// record to open.
            /// </summary>
            public ViewLinkConfiguration AdvancedEdit => new ViewLinkConfiguration()
            {
                ViewName = typeof(InquiryView),
                Command = "EDIT",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Label = LabelConfiguration.TextAndIcon("Advanced", "tw-icon-advanced"),
                Launch = LaunchConfiguration.Inline
            };

            /// <summary>
            /// Primary key. New records get a fresh Guid, and the field is hidden and disabled, so
            /// users never edit it. The fieldMap in EditForm passes this value on as ParentID.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Inquiry")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual System.Guid InquiryID { get; set; }
            /// <summary>
            /// Optional custom form picked by search. Its display text goes into
            /// MetaDataGroupTitle, the third ForeignKey argument.
            /// </summary>
            [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Search)]
            [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
            [NiceName("Custom Form")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? MetaDataGroupID { get; set; }
            /// <summary>
            /// Required. New records default to today. It is shown as a date only and has
            /// DoNotConvertDateTime. The doInquiryFor template formats it as "m-d-Y".
            /// </summary>
            [IsRequired]
            [NiceName("Date Of Inquiry")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.Today)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [DoNotConvertDateTime]
            public virtual DateTime DateOfInquiry { get; set; }
            /// <summary>
            /// Required, up to 50 characters, and starts as an empty string. AllowNew lets a typed
            /// name become a new entry. This is also the title and fast-string property set by the
            /// overrides below, so the "Please provide a title." quick-add message refers to this
            /// field.
            /// </summary>
            [IsRequired]
            [NiceName("Inquiry Category")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [PicklistField(PicklistName = typeof(InquiryTypePickList), AllowNew = true, Mode = PicklistMode.Search, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Types")]
            public virtual System.String InquiryType { get; set; }
            /// <summary>
            /// A required, non-nullable Program reference. JITDisplayPropertyName fills
            /// InquiryForTitle for the header template. FinderEditMapJSON copies the finder's
            /// ProgramID into InquiryFor. AllowNew is false, so only existing programs can be
            /// chosen.
            /// </summary>
            [PicklistField(PicklistName = typeof(Program.ProgramPickList), JITDisplayPropertyName = "InquiryForTitle", FinderEditMapJSON = @"{""InquiryFor"":""ProgramID""}", AllowNew = false, EmptyText = "Select a program from list or create new", Tooltip = "List of Programs", ListWidth = 150)]
            [ForeignKey(typeof(Program), "Title", "InquiryForTitle", "Inquiry For")]
            [IsRequired]
            [NiceName("Program Inquiring About")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid InquiryFor { get; set; }
            /// <summary>
            /// Built like InquiryType: required, 50 characters, empty by default and open to new
            /// entries, but drawn from the inquiry-method picklist.
            /// </summary>
            [IsRequired]
            [NiceName("Source of Inquiry")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [PicklistField(PicklistName = typeof(InquiryMethodPickList), AllowNew = true, Mode = PicklistMode.Search, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Sources")]
            public virtual System.String InquiryMethod { get; set; }
            /// <summary>
            /// New records start as "Active". AllowNew is false, so only listed statuses are
            /// accepted. The doEditStatus header template shows this value.
            /// </summary>
            [NiceName("Inquiry Status")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [PicklistField(PicklistName = typeof(InquiryStatusPickList), AllowNew = false, EmptyText = "Select an inquiry status from list")]
            [NewValue("Active")]
            public virtual System.String InquiryStatus { get; set; }
            /// <summary>
            /// Firstname and Lastname below are both required, limited to 100 characters and
            /// searchable. They make up the form label and the doEditName header text.
            /// </summary>
            [IsRequired]
            [NiceName("Firstname")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual System.String Firstname { get; set; }
            [IsRequired]
            [NiceName("Lastname")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual System.String Lastname { get; set; }
            /// <summary>
            /// The GenderPickList attribute supplies the choices. New records start with an empty
            /// string.
            /// </summary>
            [NiceName("Gender")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [GenderPickList]
            public virtual System.String Gender { get; set; }
            /// <summary>
            /// Only workflows from WorkflowsWithoutChildrenPickList can be chosen. When
            /// WorkflowView is the finder, its WorkflowID is mapped into this field.
            /// </summary>
            [PicklistField(PicklistName = typeof(WorkflowsWithoutChildrenPickList), Mode = PicklistMode.Search, FinderEditMapJSON = @"{""ParentWorkflowID"":""WorkflowID""}", FinderType = typeof(WorkflowView))]
            [ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "ParentWorkflow")]
            [NiceName("Workflow Group")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ParentWorkflowID { get; set; }
            /// <summary>
            /// Optional source picked by search, with HeardAboutView as the finder. Its text goes
            /// into HeardAboutTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.Search, FinderType = typeof(HeardAboutView), Tooltip = "List of Sources")]
            [ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "HeardAbout")]
            [NiceName("Heard About")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? HeardAboutID { get; set; }
            [NiceName("Heard About Other")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            public virtual System.String HeardAboutOther { get; set; }
            /// <summary>
            /// Optional date with DoNotConvertDateTime, the same as DateOfInquiry and DateOfBirth.
            /// </summary>
            [NiceName("Heard About Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DoNotConvertDateTime]
            public virtual System.DateTime? HeardAboutDate { get; set; }
            /// <summary>
            /// Optional class reference. Its Title goes into ClassOfTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Search)]
            [ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of")]
            [NiceName("Class Of")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ClassOfID { get; set; }
            /// <summary>
            /// Optional student. The display column is StudentIdentification, not Title, and it
            /// fills StudentTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.Search)]
            [ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
            [NiceName("Student")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? StudentID { get; set; }
            /// <summary>
            /// DynamicPropertyName ties this picklist to StudentID, so the admission list depends
            /// on the chosen student. The display uses the admission's AdmittedDate.
            /// </summary>
            [PicklistField(PicklistName = typeof(AdmissionsForInquiryPickList), Mode = PicklistMode.Search, DynamicPropertyName = "StudentID")]
            [ForeignKey(typeof(Admission), "AdmittedDate", "UseExistingAdmissionTitle", "Use Existing Admission")]
            [NiceName("Use Existing Admission")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? UseExistingAdmissionID { get; set; }
           
            /// <summary>
            /// The academic year shows its Code through SuperTermTitle. That title is also used by
            /// the header template.
            /// </summary>
            [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Search)]
            [ForeignKey(typeof(SuperTerm), "Code", "SuperTermTitle", "Academic Year")]
            [NiceName("Academic Year Interested In")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? SuperTermID { get; set; }
                  /// <summary>
                  /// Created and Modified below are required and disabled, default to today and are
                  /// shown as dates. Their user fields, CreatedBy and ModifiedBy, are also
                  /// disabled.
                  /// </summary>
                  [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Today)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual System.DateTime Created { get; set; }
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
            [NewValue(NewValue.SpecialValue.Today)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual System.DateTime Modified { get; set; }
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }
            [NiceName("Date Of Birth")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DoNotConvertDateTime]
            public virtual System.DateTime? DateOfBirth { get; set; }
            [NiceName("Tracking Data")]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [IsTextArea]
            [NewValue("")]
            public virtual System.String TrackingData { get; set; }
            /// <summary>
            /// These plain DataField strings have no validation attributes. Each one matches the
            /// third argument of a ForeignKey above and holds the display text of the related
            /// record.
            /// </summary>
            [DataField]
            [NiceName("Use Existing Admission")]
            public String UseExistingAdmissionTitle { get; set; }
            [DataField]
            [NiceName("Class Of")]
            public String ClassOfTitle { get; set; }
            [DataField]
            [NiceName("Heard About")]
            public String HeardAboutTitle { get; set; }
            [DataField]
            [NiceName("Custom Form")]
            public String MetaDataGroupTitle { get; set; }
            [DataField]
            [NiceName("Inquiry For")]
            public String InquiryForTitle { get; set; }
            [DataField]
            [NiceName("Student")]
            public String StudentTitle { get; set; }
            [DataField]
            [NiceName("Academic Year")]
            public String SuperTermTitle { get; set; }
            [DataField]
            [NiceName("Parent Workflow")]
            public String ParentWorkflowTitle { get; set; }
            /// <summary>
            /// None of the properties from here to InitialWorkflowID carries DataField. AgeAtCutoff
            /// is still listed in the edit form's DataFields and is shown by its notEmpty template
            /// block.
            /// </summary>
            public bool LacksWorkflowTasks { get; set; }
            public bool OverdueTasks { get; set; }
            public int? RelatedInquiryCount { get; set; }
            public int? AgeAtCutoff { get; set; }
            public string ProgramTitle { get; set; }
            public string Name { get; set; }
            public Guid? InquiryTemplateID { get; set; }
            public Guid? AdmissionID { get; set; }
            public Dictionary<string,object> MetaData { get; set; }
            public Guid BatchID { get; set; }
            public RelatedPerson RelatedPerson { get; set; }
            public int WorkflowPercentComplete { get; set; }
            public Guid? InitialWorkflowID { get; set; }
            /// <summary>
            /// Each read creates a new Inquiry and returns its GetSystemClassId(). The empty setter
            /// throws away any assigned value, so incoming data cannot change it. The edit form
            /// maps it to ParentSystemClassID.
            /// </summary>
            [DataField]
            public int SystemClassID { get => new Inquiry().GetSystemClassId(); set { } }

            /// <summary>
            /// Quick adds and fast strings both write to InquiryType, the same property that
            /// TitlePropertyName returns.
            /// </summary>
            public override string FastStringMapsToPropertyName => "InquiryType";

            public override string TitlePropertyName { get => "InquiryType"; }
            public override string QuickAddEmptyStringErrorMessage { get => "Please provide a title."; }
            public override string QuickSaveMask { get => "Saving..."; }
            public override string AddLinkText { get => "[+] Add new Inquiry"; }
            /// <summary>
            /// Names InquiryView as the main view. EditForm, GridLabel and Save all take their
            /// settings from that view.
            /// </summary>
            public override Type MainViewType { get => typeof(InquiryView); }
            /// <summary>
            /// Evaluated on every access, so any change to the main grid's label shows up here as
            /// well.
            /// </summary>
            public override LabelConfiguration GridLabel => MainViewObject.GridForm.Label;
        }
    }
}
