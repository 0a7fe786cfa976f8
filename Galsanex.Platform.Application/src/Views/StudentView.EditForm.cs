/*
 * Partial StudentView supplies the admin form layouts and field metadata for student records. The
 * edit form has a header row of identity fields beside a status subview, two collapsed custom-data
 * field sets, and a strip of related-record tabs keyed by StudentID. AdjustEditFormDataFields adds
 * the extra properties that those templates, subviews and maps read. The new form is smaller, and
 * its identification label depends on a client setting. ChangeNewForPersonForm rebuilds a form for
 * attaching a student record to an existing person, and ForApplicationRoleType derives an extra
 * grid state from Grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, tw_Student, Guid>
	{
        #region Edit Form Configurations

        /// <summary>
        /// Each read of this getter rereads the client setting and builds a new list, so a changed
        /// setting shows up the next time the edit layout is requested.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                LayoutFieldConfiguration gov_id_configuration = null;

                // Default is the plain auto field; the branch below may replace it with a wrapped
                // version of the same field.
                gov_id_configuration = FieldConfiguration.Auto("GovernmentIdentification");

                if (ClientSettings.ObfuscateStudentGovernmentIDs.GetValue())
                {
                    // When the setting returns true, the same GovernmentIdentification field sits
                    // inside a collapsed, collapsible field set with its own CSS class, so the
                    // value is not shown until the user expands it.
                    gov_id_configuration = new FieldSetConfiguration()
                    {
                        Collapsed = true,
                        Collapsible = true,
                        Label = LabelConfiguration.TextOnly("GovernmentID"),
                        CssClass = "tw-obfuscate-government-id-wrapper",
                        Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("GovernmentIdentification")
                    }
                    };
                }

                // The header row holds two containers of flex 6 each. The PersonID field renders
                // its SearchName through a template, and the status box embeds this same view in
                // its STATUS state. Most tabs pass StudentID, and often SystemClassID, to the
                // child view as ParentID and ParentSystemClassID. Truancies maps only StudentID to
                // AttendeeID. The first custom-data subview reloads whenever MetaDataGroupID
                // changes.
                return new List<LayoutFieldConfiguration>
				{
					new Horizontal(
                        new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                        {
                            ContainerConfiguration.SimpleContainer
					        (
						        SizeConfiguration.FlexValue(6),
						        new List<LayoutFieldConfiguration>
						        {
						            FieldConfiguration.Auto("PersonID")
							            .WithTemplate(@"<div style=""display: inline-block; font-weight: bold;font-size:16px"">{{SearchName}}</div>")
						            ,
						            FieldConfiguration.Auto("StudentIdentification"),
						            gov_id_configuration,

						            FieldConfiguration.Auto("ApplicationRoleTypeID")
							            .WithLabel(
								            LabelConfiguration.TextOnly("Type of Student (e.g., Full-time, Part-Time, Exchange, etc.)")
								            .WithQuicktip(@"If the option you need, e.g., 'Exchange Student,' is not showing up in this list, you will need to add it as a sub role. Go to System > Type Management > Application Roles. Double-click on 'Student' and then add the new role.")
							            )
						            ,
						            FieldConfiguration.Auto("MetaDataGroupID")
						        }
					        ),
							new BoxFormConfiguration()
							{
								Size = SizeConfiguration.FlexValue(6),
								Label = LabelConfiguration.TextOnly("Current Status"),
								Items = new List<LayoutFieldConfiguration>
								{ SubviewConfiguration.Simple("null", typeof(StudentView), "STATUS")
							}
							}
                        }
						),
						new FieldSetConfiguration
						{
							Collapsed = true,
							Collapsible = true,
							Label = LabelConfiguration.TextOnly("Custom Student Data (From Custom Form)"),
							Items = new List<LayoutFieldConfiguration>
							{
SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY")
	.WithMap("StudentID", "ParentID")
	.WithPropertyName("MetaDatas")
	.WithSize(SizeConfiguration.AnchorValue(99))
	.WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "MetaDataGroupID", Type = DataAwareChangeTypeEnum.InstanceOfViewChanges })
							}
						},

						new FieldSetConfiguration
						{
							Collapsed = true,
							Collapsible = true,
							Label = LabelConfiguration.TextOnly("Custom Fields (From Client Settings)"),
							Items = new List<LayoutFieldConfiguration>
							{
								SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY")
									.WithMap("StudentID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID")
									.WithPropertyName("SystemMetaDatas")
							}
						},
						new TabConfiguration
						{
							Items = new List<LayoutFieldConfiguration>
							{
								SubviewConfiguration.SimpleAsFit("Enrollments", typeof(EnrollmentView), "FORSTUDENT"),
								SubviewConfiguration.SimpleAsFit("Registrations", typeof(RegistrationView), "FORSTUDENT"),
								SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORSTUDENT"),
								SubviewConfiguration.SimpleAsFit("Admission Logs", typeof(AdmissionView), "CONSOLIDATED"),
								SubviewConfiguration.SimpleAsFit("Reports", typeof(DocumentView.NiceView), "STUDENTREPORTS"),

								SubviewConfiguration.SimpleAsFit("Related People", typeof(PersonJoinView), "FULL"),
								SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT")
								.WithMap("StudentID", "ParentID", "SystemClassID", "ParentSystemClassID"),

								SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT")
								.WithMap("StudentID", "ParentID", "SystemClassID", "ParentSystemClassID"),
								SubviewConfiguration.SimpleAsFit("Attendance", typeof(AttendanceView), "FORATTENDEE")
								.WithMap("StudentID", "AttendeeID", "SystemClassID", "AttendeeSystemClassID"),
								SubviewConfiguration.SimpleAsFit("Calendar", typeof(StudentCalendar), "POPULATE"),
								SubviewConfiguration.SimpleAsFit("Transfer Credit", typeof(OutsideSuperTermView), "FORSTUDENT"),
								SubviewConfiguration.SimpleAsFit("College Admission Exams", typeof(CollegeAdmissionExamView), "FORSTUDENT"),
								SubviewConfiguration.SimpleAsFit("Truancies", typeof(AttendanceView), "TRUANCYFORATTENDEE")
								.WithMap(new ParameterMap("StudentID", "AttendeeID")),
								SubviewConfiguration.SimpleAsFit("Discipline", typeof(PunishmentView), "FORPARENT")
								.WithMap("StudentID", "ParentID", "SystemClassID", "ParentSystemClassID"),

								SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT")
								.WithMap("StudentID", "ParentID", "SystemClassID", "ParentSystemClassID"),

								SubviewConfiguration.SimpleAsFit("Attrition Statuses", typeof(AttritionStatusJoinView), "FORSTUDENT"),

								GetModifiableTab("StudentID")
							}
						}
				};
            }
        }

        /// <summary>
        /// Adds to the base field list the properties the layout reads without showing them as
        /// plain fields. SearchName feeds the PersonID template. MetaDatas and SystemMetaDatas are
        /// the property names of the two custom-data subviews, and SystemMetaDataGroupID is a map
        /// source for the second one.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return base.AdjustEditFormDataFields(DataFields)
                .AddTo("PersonTitle")
                .AddTo("SearchName")
                .AddTo("MetaDatas")
                .AddTo("SystemMetaDatas")
                .AddTo("SystemMetaDataGroupID")
                .AddTo("PersonID")
                .AddTo("StatusText")
                .AddTo("AdmissionText")
                .AddTo("EnrollmentText");
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Fixed box of 1200 by 1000, large enough for the two-column header and the tab strip.
            layout.Size = SizeConfiguration.Box(1200, 1000);

            // Puts the EditPersonForForm action directly after the existing Close item, so Close
            // must already be on the toolbar for this insert to anchor.
            layout.TopToolbar.InsertAfter("Close", ToolbarItemConfiguration.Action("EditPersonForForm"));
            return layout;
        }
        #endregion
        #region New Form Configurations

        /// <summary>
        /// Unlike the edit form, this layout always shows GovernmentIdentification as a plain
        /// field, whatever the client setting says.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // Read on every get, so the label follows the current setting.
                var autogenerate = ClientSettings.StudentIdentificationAutoGenerate.GetValue();

                var displayText = "Student Identification" +
                    (autogenerate ? " (Leave blank to have auto-generated)" : "");

                // Two full-width horizontal rows, person with identification and role type with
                // custom form, followed by the government ID on its own line.
                return new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                        FieldConfiguration.Auto("PersonID"),
                        FieldConfiguration.Auto("StudentIdentification", displayText)
                        }),
                       ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                       {
                       FieldConfiguration.Auto("ApplicationRoleTypeID"),
                       FieldConfiguration.Auto("MetaDataGroupID")
                       }),
                       FieldConfiguration.Auto("GovernmentIdentification")
                    };
            }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // PersonTitle is the JITDisplayPropertyName of the PersonID picklist, so it must be
            // loaded for the picked person's title to display.
            layout.DataFields.Add("PersonTitle");

            // The two ChangeBy calls are paired: ENTER is cleared on SaveNewAndClose and set on
            // SaveNewAndContinue, so only the continue action carries the flag.
            layout.TopToolbar.ChangeBy("SaveNewAndClose", x =>
            {
                x.ENTER = false;
                return x;
            });

            layout.TopToolbar.ChangeBy("SaveNewAndContinue", x =>
            {
                x.ENTER = true;
                return x;
            });

            return layout;
        }

        /// <summary>
        /// New records come from Student.App.NewWithAppRole instead of the base class's default
        /// creation method.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Student.App), "NewWithAppRole");
            }
        }




        /// <summary>
        /// Overwrites the label, focus, toolbar and items of the given form in place and returns
        /// the same object. Anything the caller had set in those four members is discarded. The
        /// toolbar ends up with only Close and SaveNewForPerson.
        /// </summary>
        public LayoutConfiguration ChangeNewForPersonForm(LayoutConfiguration form)
        {
            form.Label = LabelConfiguration.TextOnly("Add Student Record to a Person");

            // Focus goes to the identification field because the person is already chosen and
            // shown only as a title.
            form.FocusPropertyName = "StudentIdentification";

            form.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("SaveNewForPerson")
            };

            // PersonID renders through its PersonTitle template as read-only text, followed by the
            // identification field, the role type and an admission-and-enrollment group.
            form.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("PersonID")
					.WithTemplate(@"{{PersonTitle}}")
				,
				FieldConfiguration.Auto("StudentIdentification")
					,

				FieldConfiguration.Auto("ApplicationRoleTypeID")

				,

				new FieldSetConfiguration
				{Label = LabelConfiguration.TextOnly("Admission and Enrollment"),
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("TermID"),
						FieldConfiguration.Auto("AdmittedDate"),
						FieldConfiguration.Auto("ProgramID"),
						FieldConfiguration.Auto("ClassOfID")
				}
				}
		};

            return form;
        }
        #endregion

        /// <summary>
        /// Computed from a new Student on each get. The empty setter lets form binding write the
        /// value back without effect. Several tabs map this value to ParentSystemClassID or
        /// AttendeeSystemClassID.
        /// </summary>
        [DataField]
        public int SystemClassID { get { return new Student().GetSystemClassId(); } set { } }
        #region Primary Keys

        /// <summary>
        /// Key of the record. A new Guid is generated for new rows, and the field is hidden and
        /// disabled so users never edit it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Student")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid StudentID { get; set; }

        #endregion
        #region Data Fields

        /// <summary>
        /// Person picker in match mode, with type-ahead and inline creation turned off. Its display
        /// text comes from PersonTitle, and a person created through the finder returns a title in
        /// the "Lastname, Firstname" form.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Match, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// Filled through the ForeignKey on PersonID, which names PersonTitle as its title
        /// property.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// At most 50 characters and empty by default. The new-form label says it may be left blank
        /// when auto-generation is on.
        /// </summary>
        [NiceName("Student Identification")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public virtual string StudentIdentification { get; set; }

        /// <summary>
        /// Same length limit and empty default as StudentIdentification. The collapsed wrapper
        /// applies only in the edit form.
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
        /// Required, and limited to the student-specific role types that
        /// StudentApplicationRoleTypePicklist supplies. Its title resolves into
        /// ApplicationRoleTypeTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(StudentApplicationRoleTypePicklist), Mode = PicklistMode.Automatic)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Application Role Type")]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// Nullable, so a student may have no custom form. Changing it triggers the data-awareness
        /// reload of the custom-data subview in the edit form.
        /// </summary>
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Automatic)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MetaDataGroupID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Meta Data Group")]
        public string MetaDataGroupTitle { get; set; }

        /// <summary>
        /// Created and Modified are required, disabled and default to today on new rows. The By
        /// fields are nullable and also disabled.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Created { get; set; }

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
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion
        #region Extra State Configurations

        /// <summary>
        /// Starts from the Grid state after RunAdjustment, then swaps in its own command, layout
        /// command and loader method. Rows are matched on ApplicationRoleTypeID, so the grid lists
        /// students of one role type. Each get builds a new configuration.
        /// </summary>
        public virtual StateConfiguration ForApplicationRoleType
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORAPPLICATIONROLETYPE";
                config.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

                config.Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetByApplicationRoleTypeID");

                config.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";

                return config;
            }
        }

        #endregion
    }
}
