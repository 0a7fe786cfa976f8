/*
 * Builds the layout and link configurations that StudentView uses for its status summary,
 * matriculation status, custom form attachment, timeline, enrollment and create-from-person
 * screens. Each property getter builds and returns a new configuration on every read. The forms'
 * templates fill their {{...}} placeholders from the fields listed in DataFields, and
 * data-awareness rules show, hide or disable parts of a form according to state strings such as
 * EnrollState and AdmissionState. Button names such as Enroll, Admit, Readmit and
 * MatriculationStatus match link properties of this view, and MakeStudentFromPersonForm is built
 * from the base class's NewForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Student view whose records are keyed by Guid. It combines the base CRUD forms with the
    /// status, timeline, attach and create-from-person layouts below.
    /// </summary>
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, tw_Student, Guid>
    {

        // the strucutre of the form containing the summaries
        public LayoutConfiguration StatusForm
        {
            // The three Enrollment Status blocks are each shown for one EnrollState value. READY
            // shows the unenroll note, NONE shows the enroll note with the Enroll button, and HIDE
            // shows the text alone. Any other value shows no enrollment block. The two top-level
            // admission rows work the same way: NONE shows AdmissionText with Admit, and FUTURE
            // shows the text alone. For example, a RecentAdmissions entry with AdmissionState LEFT
            // and HasFutureAnything true shows the Readmit row with its button disabled. The Past
            // Admissions fieldset starts collapsed and is shown only when HasPast matches.
            get
            {
                // Every read builds a new configuration, so changes made to a returned instance do
                // not carry over to the next read. Every view property that a template or
                // data-awareness rule refers to must appear in DataFields.
                return new FormConfiguration()
                {
                    LayoutCommand = "STATUSFORM",
                    DataFields = new List<string>()
                    {
                        "Active", 
                        "StatusText", 
                        "RecentAdmissions", 
                        "RestAdmissions",
                        "EnrollState",
                        "EnrollmentText", 
                        "HasPast",
                        "PastCount",
                        "AdmissionState",
                        "AdmissionText",
                        "Today"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                            FieldConfiguration.TemplateField("<h2>Student Status:</h2><small>(as of {{date Today \"m/d/Y\"}})</small><p>{{StatusText}}</p>"),
                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration> {
                                    FieldConfiguration.TemplateField("<h2>Enrollment Status:</h2><p>{{EnrollmentText}}</p><p style='font-size: 11px; font-style: italic'>Note: If a student enrolled in a term but never attended any of that term (e.g., withdrew before the term even started), you MUST unenroll them from that term.</p>")
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EnrollState", Value = "READY", Type = DataAwareChangeTypeEnum.Show }),
                                    new Fast.Horizontal(new Fast.Fields.Horizontal {
                                        FieldConfiguration.TemplateField("<h2>Enrollment Status:</h2><p>{{EnrollmentText}}</p><p style='font-size: 12px; font-style: italic'>Note: Do not enroll a student in a term if that student will not be attending. If you enroll a student and they withdraw before the term begins, you MUST come back and unenroll them from that term.</p>"),
                                        FieldConfiguration.Button("Enroll")
                                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EnrollState", Value = "NONE", Type = DataAwareChangeTypeEnum.Show }),
                                    FieldConfiguration.TemplateField("<h2>Enrollment Status:</h2><p>{{EnrollmentText}}</p>")
                                        .WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "EnrollState", Value = "HIDE", Type = DataAwareChangeTypeEnum.Show } )
                                })
                        }),
                        
                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                            FieldConfiguration.TemplateField("{{AdmissionText}}"),
                            FieldConfiguration.Button("Admit")
                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "NONE", Type = DataAwareChangeTypeEnum.Show }),
                        FieldConfiguration.TemplateField("{{AdmissionText}}")
                            .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "FUTURE", Type = DataAwareChangeTypeEnum.Show } ),
                        new FieldSetConfiguration
                        {
                            Collapsible = false,
                            Items = new List<LayoutFieldConfiguration> {
                                new InlineListConfiguration {
                                    // Each entry of RecentAdmissions is rendered with the items
                                    // below. AdmissionState, HasFutureAnything, FutureLeftDate and
                                    // FutureReadmitDate are not in this form's DataFields, so they
                                    // are read from each list entry.
                                    PropertyName = "RecentAdmissions",
                                    Items = new List<LayoutFieldConfiguration> {
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("MatriculationStatus")
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "READY", Type = DataAwareChangeTypeEnum.Show }),
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("Admit").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HasFutureAnything", Value = true, Type = DataAwareChangeTypeEnum.Disable } )
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "NONE", Type = DataAwareChangeTypeEnum.Show }),
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("Readmit").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HasFutureAnything", Value = true, Type = DataAwareChangeTypeEnum.Disable } )
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "LEFT", Type = DataAwareChangeTypeEnum.Show }),
                                        FieldConfiguration.TemplateField("<em>Note: This student has an <strong>attrition</strong> or <strong>graduation</strong> set in the future and thus cannot be re-admitted until that date has passed. The date of this attrition/graduation is {{date FutureLeftDate \"m/d/Y\"}}. For more information, view the student's admission record(s) and logs in the <strong>Admissions</strong> tab below.</em>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HasFutureLeft", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                        FieldConfiguration.TemplateField("<em>Note: This student has a <strong>re-admission</strong> or <strong>admission</strong> date set in the future and thus cannot be withdrawn/left until that date has passed. The date of the re-admission/admission is {{date FutureReadmitDate \"m/d/Y\"}}. For more information, view the student's admission record(s) and logs in the <strong>Admissions</strong> tab below.</em>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HasFutureReadmit", Value = true, Type = DataAwareChangeTypeEnum.Show })
                                    }
                                }
                            }
                        },
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Past Admissions ({{PastCount}})"),
                            Collapsible = true,
                            Collapsed = true,
                            DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "HasPast", Value = "true", Type = DataAwareChangeTypeEnum.Show },
                            Items = new List<LayoutFieldConfiguration> {
                                new InlineListConfiguration {
                                    // Same per-entry layout as RecentAdmissions, but Admit and
                                    // Readmit are never disabled here and the future-date notes
                                    // are not shown.
                                    PropertyName = "RestAdmissions",
                                    Items = new List<LayoutFieldConfiguration> {
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("MatriculationStatus")
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "READY", Type = DataAwareChangeTypeEnum.Show }),
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("Admit")
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "NONE", Type = DataAwareChangeTypeEnum.Show }),
                                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                                            FieldConfiguration.Button("Readmit")
                                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "LEFT", Type = DataAwareChangeTypeEnum.Show })
                                    }
                                }
                            }
                        }
                    }
                };
            }
        }

        // a copy of the status form that omits the summary fieldset
        public LayoutConfiguration StatusForm2
        {
            // Builds a new configuration on each read. AdmissionID must stay in DataFields because
            // the Readmit link uses {{AdmissionID}}.
            get
            {
                // Unlike StatusForm, the matriculation rows here read AdmissionState from the
                // form's own data rather than from list entries, so they cover a single admission.
                // This form also has no Enroll button and no date line. Exactly one row is shown
                // for READY, NONE or LEFT. For example, READY shows only the Change Matriculation
                // Status button, and any other value shows no matriculation row. The Need Help
                // quick tip is fixed HTML and reads no data fields.
                return new FormConfiguration()
                {
                    LayoutCommand = "STATUSFORM2",
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "StatusText", 
                        "AdmissionText", 
                        "EnrollmentText",
                        "Active",
                        "AdmissionID",
                        "EnrollState",
                        "AdmissionState"                       
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("Need Help?")
                            .WithQuickTip("There are three things that comprise a student record:<br/><br/>" +
                              "<ol>" +
                              " <li>Matriculation: Think of this in terms of a student's\u00A0<strong>eligibility</strong> to participate in the school.\u00A0Matriculation doesn't mean that the student\u00A0is necessarily <em>enrolled</em> (e.g., they could be on exchange or admitted but not starting until next school year), it just means they are\u00A0<em>eligible to enroll, to receive grades, to be on class lists, etc</em>. This is a\u00A0<strong>single</strong>\u00A0ongoing/semi-permanent state of the student that they receive the very moment that they are admitted into the school and remains with them until they leave the school. Matriculation is\u00A0<em>not</em>\u00A0tied to any particular semester/term. It's entirely distinct from &quot;enrollment&quot;.</li>" +
                              "<li>Enrollment: This is the\u00A0<strong>record of a student's participation in a specific term</strong>, containing information about the courses a student takes during a specific term, the grades he/she earned, etc.\u00A0Students can have <strong>many</strong>\u00A0enrollment records, one per term/semester whereas they may only have a single matriculation status at any given time.</li>" +
                              "<li>Activeness: Activeness determines merely whether the student record shows up in the <strong>student records table</strong> or not (e.g., if a student has withdrawn or graduated from the school, the student should no longer show up in the table of active student records).</li>" +
                              "</ol>" +
                              "<p>To recap, a student record is either\u00A0<strong>active</strong>\u00A0or not, so it either shows up in the student table or not. Within the student record itself, the student record can\u00A0have a\u00A0<strong>single matriculation status</strong>\u00A0(which means the student is eligible/ineligible to participate in the school) and\u00A0<strong>many enrollment records</strong>,\u00A0one for each semester/term in which the student did, in fact, participate.</p>"),
                        FieldConfiguration.TemplateField("<h2>Student Status:</h2><p>{{StatusText}}</p>"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                            FieldConfiguration.Button("MatriculationStatus")
                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "READY", Type = DataAwareChangeTypeEnum.Show }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                            FieldConfiguration.Button("Admit")
                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "NONE", Type = DataAwareChangeTypeEnum.Show }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal {
                            FieldConfiguration.TemplateField("<h2>Matriculation Status:</h2><p>{{AdmissionText}}</p>"),
                            FieldConfiguration.Button("Readmit")
                        }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AdmissionState", Value = "LEFT", Type = DataAwareChangeTypeEnum.Show })
                    }
                };
            }
        }

        /// <summary>
        /// Its only input is MetaDataGroupID; the form submits through the DoAttachMetaDataGroup
        /// action.
        /// </summary>
        public LayoutConfiguration AttachMetaDataGroupForm
        {
            // Like the other forms here, this builds a new configuration on every read. The form's
            // toolbar holds only the submit action and Close, and it has no bottom toolbar or
            // extra fields.
            get
            {
                // MetaDataGroupID appears both in DataFields and as the single Auto field. Both
                // strings must name the same view property, or the field will have no loaded value
                // to show.
                return new FormConfiguration()
                {
                    LayoutCommand = "ATTACHMETADATAGROUPFORM",
                    DataFields = new List<string>()
                    {
                        "MetaDataGroupID"
                    },
                    Label = LabelConfiguration.TextOnly("Attach Custom Form to Students"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("DoAttachMetaDataGroup"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("MetaDataGroupID")
                    }
                };
            }
        }

        // the structure of the form containing the timeline
        public LayoutConfiguration TimelineForm
        {
            // Builds a new read-only form on each read. Its toolbar offers only Close, so nothing
            // entered here is saved.
            get
            {
                // The heading takes Firstname and Lastname from DataFields, and Events feeds the
                // timeline field. Renaming any of these properties means changing both the
                // DataFields entry and the template or field that reads it.
                return new FormConfiguration()
                {
                    LayoutCommand = "TIMELINEFORM",
                    DataFields = new List<string>()
                    {
                        "StudentID",
                        "Firstname",
                        "Lastname",
                        "Events"
                    },
                    Label = LabelConfiguration.TextOnly("Student Timeline"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h1>{{Firstname}} {{Lastname}}</h1>"),
                        FieldConfiguration.Timeline("Events")
                    }
                };
            }
        }

        /// <summary>
        /// The Enroll button in StatusForm names this property, and that button is shown only when
        /// EnrollState is NONE. The third argument is a query string made of two pairs. For
        /// example, if the term returned has Term_ID 42, the string is "Student_ID=" followed by
        /// the view's StudentID, then "&amp;term_id=42".
        /// </summary>
        public ViewLinkConfiguration Enroll { get {

            // The term is looked up again every time this link is read, so the link targets
            // whichever term GetFirstAvailableTerm returns at that moment, not a term chosen by
            // the user.
            var term_id = TWTermsLib.GetFirstAvailableTerm().Term_ID.ToString();

            // Unlike the other links, StudentID is concatenated here rather than written as a
            // {{StudentID}} placeholder, so the link carries the view's own StudentID as it was
            // when the link was built. The parameter names Student_ID and term_id also differ from
            // the StudentID used by the other links.
            return ViewLinkConfiguration.For("Enroll", "", "Student_ID=" + StudentID + "&term_id=" + term_id); 

        } }

        // A streamlined form used for making a student from a person so that
        // the Create a New Student button doesn't create two students
        public LayoutConfiguration MakeStudentFromPersonForm
        {
            // Each change below is made to the object that NewForm returned. The command, items,
            // focus field and size are set in turn, and the SaveAndContinue item is then removed
            // from the toolbar that NewForm supplied.
            get {

                // Starts from the base class's NewForm and then overwrites its command, items,
                // focus and size, so anything else NewForm sets, such as its toolbar, carries over
                // here.
                LayoutConfiguration configuration = NewForm;

                // A separate command lets this form be requested apart from the regular NewForm.
                configuration.LayoutCommand = "NEWFROMPERSONFORM";

                // StudentIdentification is the only input; no other student fields can be entered
                // through this form.
                configuration.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("StudentIdentification"),
                };

                // Focus goes to the single field so the user can type right away.
                configuration.FocusPropertyName = "StudentIdentification";

                // The 600 by 100 box fits the single field and toolbar.
                configuration.Size = SizeConfiguration.Box(600, 100);

                // SaveAndContinue doesn't make sense for the streamlined form above.
                configuration.TopToolbar.RemoveBy("SaveAndContinue");

                // LayoutConfiguration is a class, because FormConfiguration is returned through
                // it, so this returns the same object that NewForm produced, with the changes
                // above applied to it.
                return configuration;
            }
        }

    }
}
