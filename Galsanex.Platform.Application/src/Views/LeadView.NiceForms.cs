/*
 * Declares the nice view model for Lead objects: attribute-decorated properties that describe each
 * lead field, plus three layout properties for the logged-in portal. Each layout getter builds a
 * new FormConfiguration every time it is read. Each one sets a LayoutCommand, the data fields it
 * loads, a label template with {{...}} placeholders, toolbars and items. ForLoggedInForm shows
 * inquiries and applications in a paged grid and builds its Add New menu from two client settings
 * read at that moment. ViewLeadForm and FinishedApplicationForm each show one record. The string
 * title properties near the end hold the display text named by the ForeignKey attributes on the
 * matching ID properties.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Data = Galsanex.Platform.Application.Data;

    //========================================================
    /// <summary>
    /// This class represents the Lead view object, which is used to view/edit Lead objects.
    /// </summary>
    //========================================================
    public partial class LeadView
    {
        //========================================================
        // Nice views are designed to also look nice and provide
        // more customized nice programming
        // <summary>
        // This ViewModel class is being used as the nice view model for Lead. The purpose of this view is to render the portal and admin versions of the view such as in list, in 
        // dialog or in process.</summary>
        //========================================================
        public partial class NiceView : Galsanex.Common.Admin.Views.NiceCrudViewBase<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid, NiceView>
        {
            #region Forlogged in grid stuff

            /// <summary>
            /// Grid layout for the portal list of inquiries and applications. Because the toolbar
            /// is rebuilt on every read from the current client settings, a settings change appears
            /// the next time the layout is requested, with no caching here.
            /// </summary>
            public LayoutConfiguration ForLoggedInForm
            {
                // The getter has three steps: collect the allowed add actions, wrap them in
                // toolbar items, then return the form with that toolbar attached.
                get
                {
                    // Action names are appended in a fixed order, and that order is kept when they
                    // are passed on as an array to the grouped Add New menu.
                    var gridActions = new List<string>();
                    // When inquiries may be added for others, both the inquiry and the application
                    // actions are offered together, never one without the other.
                    if (ClientSettingBase<bool, global::Galsanex.Platform.Application.ClientSettings.PortalAllowAddInquiry>.GetValue())
                    {
                        gridActions.Add("NewInquiry");
                        gridActions.Add("NewApplication");
                    }
                    // The self-applicant pair is added after the first pair. If both settings are
                    // true, the menu order is NewInquiry, NewApplication, NewInquirySelf,
                    // NewApplicationSelf.
                    if (ClientSettingBase<bool, global::Galsanex.Platform.Application.ClientSettings.PortalAllowAddSelfInquiry>.GetValue())
                    {
                        gridActions.Add("NewInquirySelf");
                        gridActions.Add("NewApplicationSelf");
                    }

                    // Starts empty so the else branch can append to it. The if branch replaces the
                    // list instead.
                    var addActions = new List<ToolbarItemConfiguration>();
                    // Same condition as the two checks above combined: gridActions is non-empty
                    // exactly when this is true, so the grouped menu never receives an empty
                    // action array.
                    if (ClientSettingBase<bool, global::Galsanex.Platform.Application.ClientSettings.PortalAllowAddInquiry>.GetValue() || ClientSettingBase<bool, global::Galsanex.Platform.Application.ClientSettings.PortalAllowAddSelfInquiry>.GetValue())
                    {
                        // Example: only PortalAllowAddSelfInquiry is true, so the toolbar holds an
                        // "Add New" group with NewInquirySelf and NewApplicationSelf, followed by
                        // ManageContacts.
                        addActions = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Add New", "tw-icon-addnew"),
                                gridActions.ToArray()),
                            ToolbarItemConfiguration.Action("ManageContacts")
                        };
                    }
                    else
                    {
                        // With both settings false, the toolbar still offers ManageContacts, which
                        // is present in every case.
                        addActions.Add(ToolbarItemConfiguration.Action("ManageContacts"));
                    }

                    // FormConfiguration is returned through the LayoutConfiguration property type.
                    // DataFields lists the values loaded for each row, including ones the grid
                    // columns do not show, such as LeadID and ViewNameForAction.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "FORLOGGEDINFORM",
                        DataFields = new List<string> {
                        "LeadID",
                        "Firstname",
                        "Lastname",
                        "DateOfLead",
                        "ProgramTitle",
                        "SuperTermTitle",
                        "InterestedIn",
                        "AppButtonTitle",
                        "DateOfApplication",
                        "DateOfInquiry",
                        "CompletedDate",
                        "CanceledDate",
                        "ViewNameForAction",
                        "CommandForAction",
                        "ReadOnly",
                        "LeadApplicationID",
                        "LabelForDownload"
                    },
                        Label = LabelConfiguration.TextOnly("My Inquiries & Applications"),
                        ListenForDataChanges = true,
                        TopToolbar = addActions,
                        Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Row checkmarks are turned off, so this grid offers no multi-row
                            // selection. Columns with a third argument use it as the header text,
                            // for example "Date of Inquiry".
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Firstname", 100),
                                GridColumnConfiguration.Simple("Lastname", 100),
                                GridColumnConfiguration.Simple("InterestedIn", 200),
                                GridColumnConfiguration.Simple("TakeAction", 100, "Action"),
                                GridColumnConfiguration.Simple("DownloadInGrid", 150, "Download"),
                                GridColumnConfiguration.Simple("DateOfInquiry", 100, "Date of Inquiry"),
                                GridColumnConfiguration.Simple("DateOfApplication", 100, "Date of Application"),
                                GridColumnConfiguration.Simple("CompletedDate", 100, "Completed On")
                            }
                        }
                    },
                        BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.DefaultOn
                    }
                    };
                }
            }

            /// <summary>
            /// LayoutConfiguration for presenting a single item (inquiry or application) to view
            /// </summary>
            public LayoutConfiguration ViewLeadForm
            {
                // Builds a read-only style layout with a single Close action. The label
                // placeholders {{Firstname}} and {{Lastname}} resolve from the data fields listed
                // with them.
                get
                {
                    // The LayoutCommand follows the same pattern as the other layouts here: the
                    // property name in upper case.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "VIEWLEADFORM",
                        DataFields = new List<string>()
                    {
                        "LeadID",
                        "Firstname",
                        "Lastname",
                        "DateOfLead",
                        "ProgramTitle",
                        "SuperTermTitle"
                    },
                        NoBreadcrumbs = true,
                        Label = LabelConfiguration.TextOnly("Inquiry for {{Firstname}} {{Lastname}}"),
                        TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close")
                },
                        Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("DateOfLead").WithTemplate("{{DateOfLead}}"),
                        FieldConfiguration.Auto("Firstname").WithTemplate("{{Firstname}}"),
                        FieldConfiguration.Auto("Lastname").WithTemplate("{{Lastname}}")
                    }
                    };
                }
            }

            /// <summary>
            /// LayoutConfiguration for viewing a single finished application
            /// </summary>
            public LayoutConfiguration FinishedApplicationForm
            {
                // Presents one application. The title word depends on the dates: with
                // CompletedDate set and CanceledDate empty, the label reads "Completed Application
                // for {{Firstname}} {{Lastname}}".
                get
                {
                    // MultiPartFormInstanceID is loaded as a data field because both items below
                    // test it. LeadApplicationID and LeadID are loaded alongside the names used in
                    // the label.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "FINISHEDAPPLICATIONFORM",
                        DataFields = new List<string>()
                    {
                        "LeadID",
                        "LeadApplicationID",
                        "Firstname",
                        "Lastname",
                        "MultiPartFormInstanceID",
                        "CompletedDate",
                        "CanceledDate"
                    },
                        NoBreadcrumbs = true,
                        Label = LabelConfiguration.TextOnly("{{#notEmpty CompletedDate}}Completed{{/notEmpty}}{{#notEmpty CanceledDate}}Canceled{{/notEmpty}} Application for {{Firstname}} {{Lastname}}"),
                        TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Action("Close")

                    },
                        Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.Simple("null", typeof(MultiPartFormRequestView.NiceView), "VIEWFORLOGGEDINEMBED")
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Exists
                        }),
                        FieldConfiguration.TemplateField("There is no information to view for this Application.")
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Type = DataAwareChangeTypeEnum.NotExists,
                            Value = "null"
                        })
                    }
                    };

                }
            }

            #endregion

            /// <summary>
            /// Identity of the lead. A new record gets a fresh Guid, and the field is hidden and
            /// disabled, so users neither see nor edit it.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Lead")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid LeadID { get; set; }

            /// <summary>
            /// Required academic year, chosen from a dropdown. The ForeignKey names "Title" as the
            /// display column and SuperTermTitle as the property that receives it.
            /// </summary>
            [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
            [IsRequired]
            [NiceName("Academic Year")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid SuperTermID { get; set; }

            /// <summary>
            /// DynamicPropertyName points this picklist at SuperTermID, tying the program choices
            /// to the selected academic year. The display text lands in ProgramTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.Dropdown, DynamicPropertyName = "SuperTermID")]
            [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
            [IsRequired]
            [NiceName("Program")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid ProgramID { get; set; }

            /// <summary>
            /// The date is kept as a string of at most 50 characters, not a DateTime. New records
            /// start from the current time through NewValue Now.
            /// </summary>
            [IsRequired]
            [NiceName("Date Of Lead")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue(NewValue.SpecialValue.Now)]
            [ManagedDate]
            public virtual string DateOfLead { get; set; }

            /// <summary>
            /// Required, but defaults to an empty string on new records, so a value must be entered
            /// before it satisfies IsRequired.
            /// </summary>
            [IsRequired]
            [NiceName("Firstname")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            public virtual string Firstname { get; set; }

            /// <summary>
            /// Same rules as Firstname: required, searchable, at most 100 characters, empty on a
            /// new record.
            /// </summary>
            [IsRequired]
            [NiceName("Lastname")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            public virtual string Lastname { get; set; }

            /// <summary>
            /// Rich text edited through an HTML editor. It has no length limit and no Sortable
            /// attribute, unlike most text fields here.
            /// </summary>
            [NiceName("Html Note")]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [IsHtmlEditor]
            [NewValue("")]
            public virtual string HtmlNote { get; set; }

            /// <summary>
            /// A required bool that starts false. The three BoolDisplay labels include "unknown"
            /// alongside Yes and No.
            /// </summary>
            [IsRequired]
            [NiceName("Name Not Known")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool NameNotKnown { get; set; }

            /// <summary>
            /// Free text limited to 20 characters, offered through the GenderPickList attribute
            /// rather than a PicklistField.
            /// </summary>
            [NiceName("Gender")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(20)]
            [NewValue("")]
            [GenderPickList]
            public virtual string Gender { get; set; }

            /// <summary>
            /// Optional date stored as a string, like DateOfLead, but with an empty default instead
            /// of the current time.
            /// </summary>
            [NiceName("Date Of Birth")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public virtual string DateOfBirth { get; set; }

            /// <summary>
            /// Dropdown with the finder disabled, storing the chosen value as text of up to 50
            /// characters rather than as an ID.
            /// </summary>
            [PicklistField(PicklistName = typeof(LeadFamilyTypePickList), DisableFinder = true, Mode = PicklistMode.Dropdown)]
            [NiceName("Family Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string FamilyType { get; set; }

            /// <summary>
            /// Optional because the Guid is nullable and not marked IsRequired. The term title is
            /// exposed through StartingTermTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(Term), "Title", "StartingTermTitle", "Starting Term")]
            [NiceName("Starting Term")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? StartingTermID { get; set; }

            /// <summary>
            /// A filter-only flag that defaults to false. The second NiceName argument supplies the
            /// help text shown for it.
            /// </summary>
            [NiceName("SEVIS", "This option is used for schools that have exchange students that are part of SEVIS (Student and Exchange Visitor Information System). When used for leads this allows the user to filter for anyone that is using this option. This does not change how the lead is handled, rather it is just a way to label and filter for leads.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool IsSEVIS { get; set; }

            /// <summary>
            /// Defaults to false. Together with ReenrollmentFromLeadID it can link this lead to an
            /// earlier lead.
            /// </summary>
            [NiceName("Is Reenrollment")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool IsReenrollment { get; set; }

            /// <summary>
            /// Picks another lead from the lead picklist. It carries no ForeignKey attribute, so
            /// its title is not named here, unlike the other ID fields with titles.
            /// </summary>
            [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Dropdown)]
            [NiceName("Reenrollment From Lead")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ReenrollmentFromLeadID { get; set; }

            /// <summary>
            /// Lead source kept as text of up to 255 characters, chosen from a dropdown with the
            /// finder disabled.
            /// </summary>
            [NiceName("Lead Source")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(255)]
            [NewValue("")]
            [PicklistField(PicklistName = typeof(LeadSourcePickList), DisableFinder = true, Mode = PicklistMode.Dropdown)]
            public virtual string LeadSource { get; set; }

            /// <summary>
            /// A nullable ID that shares the "Lead Source" nice name with the text field above, so
            /// both carry the same label.
            /// </summary>
            [NiceName("Lead Source")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? LeadSourceID { get; set; }

            /// <summary>
            /// Optional dropdown whose title goes to HeardAboutTitle. HeardAboutOther and
            /// HeardAboutDate add free text and a date to it.
            /// </summary>
            [PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "Heard About")]
            [NiceName("Heard About")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? HeardAboutID { get; set; }

            /// <summary>
            /// Free text of up to 200 characters next to the HeardAbout choice, empty on a new
            /// record.
            /// </summary>
            [NiceName("Heard About Other")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            [NewValue("")]
            public virtual string HeardAboutOther { get; set; }

            /// <summary>
            /// Shown as a date without time, stored as a string, with no default value, unlike
            /// DateOfLead.
            /// </summary>
            [NiceName("Heard About Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [ManagedDate]
            public virtual string HeardAboutDate { get; set; }

            /// <summary>
            /// Optional graduating class, chosen from a dropdown. Its title goes to ClassOfTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of")]
            [NiceName("Class Of")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ClassOfID { get; set; }

            /// <summary>
            /// Links the lead to a student. The display column is StudentIdentification, not a
            /// title, and the result goes to StudentTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
            [NiceName("Student")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? StudentID { get; set; }

            /// <summary>
            /// DynamicPropertyName ties the admission choices to StudentID. The display column is
            /// AdmittedDate, placed in AdmissionTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(Admission.AdmissionPickList), Mode = PicklistMode.Dropdown, DynamicPropertyName = "StudentID")]
            [ForeignKey(typeof(Admission), "AdmittedDate", "AdmissionTitle", "Admission")]
            [NiceName("Admission")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? AdmissionID { get; set; }

            /// <summary>
            /// Required flag that defaults to false. The long second NiceName argument is the help
            /// text explaining how self-applicants are handled.
            /// </summary>
            [IsRequired]
            [NiceName("Is Self Applicant", "This option is designed for leads who are self-applicants. Self-applicants are their own legal guardians and so are treated a little differently when they are admitted and enrolled into the school. When a lead <strong>is not</strong> a self-applicant, a distinct person record is generated for the guardian(s) the moment the lead is first created and then, later, a separate and distinct person record is also generated for the lead (e.g., the child student) when the lead is admitted into the school (a total of 2 person records, one for the guardian, one for the lead). When a lead <strong>is</strong> a self-applicant, a single person record is generated for the applicant either at the time the lead is first created (if the applicant lists him or herself as their own guardian) OR at the time the lead is admitted into the school (if the applicant did not list him or herself as their own guardian). In short, the guardian/related people section of leads is used differently for self-applicants: it is used to store address and contact information for the applicant and to create a person record for the applicant.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool IsSelfApplicant { get; set; }

            /// <summary>
            /// Set to now when the record is created and disabled for editing. Unlike the lead's
            /// own dates, it is a DateTime.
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
            /// Nullable and without a default, so it stays empty unless something outside these
            /// attributes assigns it.
            /// </summary>
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

            /// <summary>
            /// Starts at the current time like Created and is likewise disabled in the form.
            /// </summary>
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Modified { get; set; }

            /// <summary>
            /// Nullable with no default, the counterpart of CreatedBy.
            /// </summary>
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Optional, at most 50 characters, empty on a new record.
            /// </summary>
            [NiceName("Middle Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string MiddleName { get; set; }

            /// <summary>
            /// Searchable text of up to 50 characters, separate from StudentID and its
            /// StudentTitle.
            /// </summary>
            [NiceName("Student Identification")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string StudentIdentification { get; set; }

            /// <summary>
            /// Plain text of up to 50 characters. The second NiceName argument carries the help
            /// text about storing sensitive values.
            /// </summary>
            [NiceName("Government Identification", "Please note that this field is not encrypted so we do not recommend storing any information that is highly sensitive. You may, however, obfuscate this field so that the data stored in the field cannot be viewed unless the field is clicked. To obfuscate this field, go to System > Client Settings and click on the 'Persons and Roles' tab. Then check the box for 'Obfuscate Student GovernmentID in Admin.'")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string GovernmentIdentification { get; set; }

            /// <summary>
            /// Longest plain text field here at 1000 characters, searchable and empty by default.
            /// </summary>
            [NiceName("Tracking Data")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1000)]
            [NewValue("")]
            public virtual string TrackingData { get; set; }

            /// <summary>
            /// Receives the AdmittedDate display value named in AdmissionID's ForeignKey. This and
            /// the title properties below are non-virtual and carry only DataField and NiceName.
            /// </summary>
            [DataField]
            [NiceName("Admission")]
            public string AdmissionTitle { get; set; }

            /// <summary>
            /// Receives the Title of the chosen ClassOf, as named in ClassOfID's ForeignKey.
            /// </summary>
            [DataField]
            [NiceName("Class Of")]
            public string ClassOfTitle { get; set; }

            /// <summary>
            /// Receives the Title of the chosen HeardAbout record.
            /// </summary>
            [DataField]
            [NiceName("Heard About")]
            public string HeardAboutTitle { get; set; }

            /// <summary>
            /// Title text shown for ReenrollmentFromLeadID.
            /// </summary>
            [DataField]
            [NiceName("Reenrollment From Lead")]
            public string ReenrollmentFromLeadTitle { get; set; }

            /// <summary>
            /// Filled from ProgramID's ForeignKey and listed in the data fields of both
            /// ForLoggedInForm and ViewLeadForm.
            /// </summary>
            [DataField]
            [NiceName("Program")]
            public string ProgramTitle { get; set; }

            /// <summary>
            /// Receives StudentIdentification from the student named by StudentID.
            /// </summary>
            [DataField]
            [NiceName("Student")]
            public string StudentTitle { get; set; }

            /// <summary>
            /// Filled from SuperTermID's ForeignKey and loaded by the grid and ViewLeadForm
            /// layouts.
            /// </summary>
            [DataField]
            [NiceName("Academic Year")]
            public string SuperTermTitle { get; set; }

            /// <summary>
            /// Receives the Title of the term named by StartingTermID.
            /// </summary>
            [DataField]
            [NiceName("Starting Term")]
            public string StartingTermTitle { get; set; }

            /// <summary>
            /// Unlike the fields above, this and the next three properties have no attributes at
            /// all, so they are not marked as data fields.
            /// </summary>
            public Guid? ApplicationMultiPartFormID { get; set; }

            /// <summary>
            /// Plain flag without DataField or display attributes.
            /// </summary>
            public bool ShowReadmitButton { get; set; }

            /// <summary>
            /// Plain flag without attributes, set and read as an ordinary property.
            /// </summary>
            public bool HasEnrollments { get; set; }

            /// <summary>
            /// Plain flag without attributes.
            /// </summary>
            public bool HasCurrentEnrollment { get; set; }

            /// <summary>
            /// Marked DataField but without a NiceName, so it has no display label here.
            /// </summary>
            [DataField]
            public string ReasonForNotAdding { get; set; }

            /// <summary>
            /// Text-only data field for the first contract's responsible person.
            /// </summary>
            [DataField]
            public string LeadContractResponsiblePersonTitle { get; set; }

            /// <summary>
            /// The second contract's counterpart to the property above.
            /// </summary>
            [DataField]
            public string SecondLeadContractResponsiblePersonTitle { get; set; }

            /// <summary>
            /// A bool data field without BoolDisplay or a default value.
            /// </summary>
            [DataField]
            public bool LeadContractReleasedToParents { get; set; }

            /// <summary>
            /// The second contract's counterpart to LeadContractReleasedToParents.
            /// </summary>
            [DataField]
            public bool SecondLeadContractReleasedToParents { get; set; }
        }
	}
}
