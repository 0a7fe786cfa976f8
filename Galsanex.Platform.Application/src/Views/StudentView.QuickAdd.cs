/*
 * Configures a quick-add screen for creating a student, plus extra data fields and a teacher
 * report selection state on NiceView. The New state seeds one StudentQuickAddShape with defaults,
 * and the NEWFORM layout renders it in nested sections whose visibility follows checkbox and radio
 * values. The three save actions copy the posted values into a fresh shape and pass it to
 * Student.App.UpdateQuickShape. The two save variants start from a new SaveQuickAdd and change
 * only the command, the label and what happens after success. Reactions on the two parent pickers
 * fill in a parent's gender from the stored person record when a person ID is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, Data.tw_Student, Guid>
    {
        public partial class QuickAdd : ViewConfiguration
        {
            /// <summary>
            /// Entry state for the quick-add screen: the NEW command loads its data from this
            /// method and draws it with the NEWFORM layout, so LayoutCommand must stay equal to the
            /// LayoutCommand of NewForm below.
            /// </summary>
            public StateConfiguration New =>
                new StateConfiguration
                {
                    Command = "NEW",
                    LayoutCommand = "NEWFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Both parent slots get the same relative type, the one looked up
                            // under the name "Parent". The lookup runs on every NEW request rather
                            // than once.
                            var parentType = RelativeType.App.Get("Parent");
                            // The company country setting supplies the default country code for
                            // the student and both parents, so all three address blocks start on
                            // the same country.
                            var country = ClientSettingBase<string, ClientSettings.CompanyCountry>.GetValue();
                            // A missing or empty setting falls back to "US". For example, a null
                            // setting gives StudentCountryCode, Parent1CountryCode and
                            // Parent2CountryCode all equal to "US".
                            if (string.IsNullOrEmpty(country)) country = "US";
                            // Returns a one-item list because the state method yields records. The
                            // form edits exactly this single seeded shape.
                            return new List<StudentQuickAddShape>
                            {
                                new StudentQuickAddShape
                                {
                                    // The admitted date is stored as a string taken from the
                                    // client's current time, not the server's. Its format comes
                                    // from ToProperString.
                                    AdmittedDate = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString(),
                                    AdmittedTermID = ClientSettingBase<Guid?, ClientSettings.WorkingTerm>.GetValue(),
                                    DoAdmission = true,
                                    Parent1Gender = "F",
                                    NewChoice = "Admit Now",
                                    Parent1RelativeTypeID = parentType.RelativeTypeID,
                                    Parent2Gender = "M",
                                    Parent2RelativeTypeID = parentType.RelativeTypeID,
                                    StudentID = Guid.NewGuid(),
                                    Parent1CountryCode = country,
                                    Parent2CountryCode = country,
                                    StudentCountryCode = country,
                                    AlsoEnroll = true
                                }
                            };
                        }),
                    Label = LabelConfiguration.TextOnly("Student Quick Add")
                };

            /// <summary>
            /// Base save action. Selection must hold a record, and the first one is picked
            /// automatically, which on this form is the single seeded shape. Close and ResetDirty
            /// shut the form and clear its unsaved-changes flag after a successful save.
            /// OperatingOnTypes lists Student and Person because one save writes both the student
            /// and related people.
            /// </summary>
            public ActionConfiguration SaveQuickAdd =>
                new ActionConfiguration
                {
                    Command = "SAVEQUICKADD",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof (Student), typeof(Person) },
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts from an empty shape instead of the seeded one so that only values
                        // posted by the form reach the save. Anything the form does not send keeps
                        // the shape's own initial value.
                        var shape = new StudentQuickAddShape();
                        // Copies the submitted field values from the request parameters onto the
                        // shape. The shape's property names therefore have to match the form's
                        // data field names, and NewForm builds those from the same class.
                        p.ApplyTo(shape);
                        // The value returned by UpdateQuickShape becomes the action's result. This
                        // method builds no other output of its own.
                        return Student.App.UpdateQuickShape(shape);
                    })
                };

            /// <summary>
            /// Same save as SaveQuickAdd, but the form stays open and then switches to the EDIT
            /// command of the full StudentView for the saved record.
            /// </summary>
            public ActionConfiguration SaveQuickAddAndContinue
            {
                get
                {
                    // Reading SaveQuickAdd runs its expression body again, so this gets a new
                    // ActionConfiguration. Setting Command, Close and the success targets here
                    // leaves the SaveQuickAdd action untouched.
                    var a = SaveQuickAdd;
                    a.Command = "SAVEQUICKADDANDCONTINUE";
                    a.Label.Text = "Save and Continue";
                    a.Label.IconClass = "tw-icon-saveandcontinue";
                    a.Close = false;
                    a.OnSuccessChangeToCommand = "EDIT";
                    // Uses the view's full type name as the target. Renaming or moving StudentView
                    // changes this value along with it.
                    a.OnSuccessChangeToViewName = typeof (StudentView).GetFullName();
                    return a;
                }
            }

            /// <summary>
            /// Same save as SaveQuickAdd, but the form stays open and is refreshed so the user can
            /// enter another student. Close is turned off and Refresh turned on.
            /// </summary>
            public ActionConfiguration SaveQuickAddAndNew
            {
                get
                {
                    // Builds a new copy of the base action, as in SaveQuickAddAndContinue, so the
                    // changes below do not reach the other save buttons.
                    var a = SaveQuickAdd;
                    a.Command = "SAVEQUICKADDANDNEW";
                    a.Refresh = true;
                    a.Label.Text = "Save and New";
                    a.Label.IconClass = "tw-icon-saveandnew";
                    a.Close = false;
                    return a;
                }
            }

            /// <summary>
            /// Cancel button for the toolbar, built by the shared close action with the labels
            /// "Close" and "Cancel".
            /// </summary>
            public ActionConfiguration Close =>
                ActionLibrary.Close("Close", "Cancel");

            /// <summary>
            /// Exposed as a template field so the layout can show it by name. The
            /// deferred-admission markup is borrowed from a new AdmissionView each time it is read,
            /// so both screens show the same text.
            /// </summary>
            [TemplateField]
            public string DeferredTemplate =>
                new AdmissionView().DeferredTemplate;

            /// <summary>
            /// Form layout for the NEWFORM command. The toolbar names must match the action
            /// property names of this class exactly, or those buttons will not resolve.
            /// </summary>
            public LayoutConfiguration NewForm
            {
                get
                {
                    // Every public property of StudentQuickAddShape becomes a data field through
                    // reflection. Adding a property to the shape sends it to and from the client
                    // without any change here.
                    var dataFields = typeof(StudentQuickAddShape).GetProperties().Select(p => p.Name).ToList();
                    // FocusPropertyName puts the cursor in the student's first name when the form
                    // opens. The layout below controls only where fields appear, not which fields
                    // are sent.
                    return new FormConfiguration
                    {
                        LayoutCommand = "NEWFORM",
                        DataFields = dataFields,
                        Label = LabelConfiguration.TextOnly("Student Quick Add"),
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action("SaveQuickAdd"),
                            ToolbarItemConfiguration.Action("SaveQuickAddAndContinue"),
                            ToolbarItemConfiguration.Action("SaveQuickAddAndNew"),
                            ToolbarItemConfiguration.Action("Close")
                        },
                        FocusPropertyName = "StudentFirstName",
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new FieldSetConfiguration
                            {
                                // Shows and hides sections from field values. The physical address
                                // shows only when SelfApplicant is true. The admission block shows
                                // only when DoAdmission is true, and inside it the deferral part
                                // shows for "Defer Admission" and the enroll-now part for "Admit
                                // Now". The future-enroll fieldset shows only when
                                // AlsoFutureEnroll is true. With the defaults from New
                                // (DoAdmission true, NewChoice "Admit Now", AlsoEnroll true), a
                                // fresh form opens with the admission block and the "Also enroll"
                                // checkbox showing and already checked.
                                Label = LabelConfiguration.TextOnly("Student Information"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    ContainerConfiguration.Horizontal(
                                        SizeConfiguration.Anchor100,
                                        new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto(nameof (StudentFirstName)),
                                            FieldConfiguration.Auto(nameof (StudentMiddleName)),
                                            FieldConfiguration.Auto(nameof (StudentLastName))
                                        }),
                                    ContainerConfiguration.Horizontal(
                                        SizeConfiguration.Anchor100,
                                        new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.RadioGroup(
                                                nameof (StudentGender),
                                                "Gender",
                                                new RadioGroupConfiguration { Items = new GenderPickList().GetItems() }),
                                            FieldConfiguration.Auto(nameof (StudentDateOfBirth)),
                                            FieldConfiguration.Auto(nameof (GovernmentIdentification))
                                        }),
                                    FieldConfiguration.CheckBox(nameof (SelfApplicant)),
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Physical Address"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto(nameof(StudentCountryCode)),
                                            ContainerConfiguration.Horizontal(
                                                SizeConfiguration.Anchor95,
                                                new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto(nameof (StudentAddress1)),
                                                    FieldConfiguration.Auto(nameof (StudentAddress2))
                                                }).WithLabelWidth(100),
                                            ContainerConfiguration.Horizontal(
                                                SizeConfiguration.Anchor95,
                                                new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto(nameof (StudentCity))
                                                        .WithSize(SizeConfiguration.FlexValue(30)),
                                                    FieldConfiguration.Auto(nameof (StudentRegion))
                                                        .WithSize(SizeConfiguration.FlexValue(15)),
                                                    FieldConfiguration.Auto(nameof (StudentPostalCode))
                                                        .WithSize(SizeConfiguration.FlexValue(15))
                                                }).WithLabelWidth(100)

                                        },
                                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof (SelfApplicant), Value = true, Type = DataAwareChangeTypeEnum.ShowItem}
                                    },
                                    new Fast.Horizontal(new Fast.Fields.Horizontal
                                    {
                                        FieldConfiguration.Auto(nameof (StudentEmailAddress)),
                                        FieldConfiguration.Auto(nameof (StudentHomePhone)),
                                        FieldConfiguration.Auto(nameof (StudentCellPhone))
                                    }),
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Admission and Enrollment"),
                                        CssClass = "tw-student-quick-add-admission-and-enrollment",
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.CheckBox(nameof (DoAdmission)),
                                            ContainerConfiguration.SimpleContainer(
                                                SizeConfiguration.Anchor100,
                                                new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto(nameof (ClassOfID)),
                                                    new Fast.Horizontal(new Fast.Fields.Horizontal
                                                    {
                                                        nameof (AdmittedTermID),
                                                        nameof (AdmittedProgramID)
                                                    }),
                                                    FieldConfiguration.Auto(nameof (AdmittedDate)),
                                                    new Fast.Horizontal(new Fast.Fields.Horizontal
                                                    {
                                                        new RadioGroupConfiguration
                                                        {
                                                            // The property name is written as a literal, not
                                                            // with nameof. Its pick-list values must match the
                                                            // literal values "Admit Now" and "Defer Admission"
                                                            // in the visibility rules below and the default set
                                                            // in New. A mismatch leaves both sub-blocks hidden.
                                                            PropertyName = "NewChoice",
                                                            Items = new AdmissionNewChoicePickList().GetItems()
                                                        }
                                                    }).WithCssClass("tw-admit-now-or-defer-radio-button-wrapper"),
                                                    ContainerConfiguration.SimpleContainer(
                                                        SizeConfiguration.Anchor100,
                                                        new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.TemplateField(nameof (DeferredTemplate)),
                                                            new Fast.Horizontal(new Fast.Fields.Horizontal
                                                            {
                                                                FieldConfiguration.Auto(nameof (DeferUntilDate))
                                                            }),
                                                            new Fast.Horizontal(new Fast.Fields.Horizontal
                                                            {
                                                                FieldConfiguration.Auto(nameof (DeferredNote))
                                                            }),
                                                            FieldConfiguration.CheckBox(nameof (AlsoFutureEnroll)),
                                                            new FieldSetConfiguration {
                                                                Label = LabelConfiguration.TextOnly("Enroll the Student in a Future Term"),
                                                                Items = new List<LayoutFieldConfiguration>
                                                                {
                                                                    FieldConfiguration.Auto(nameof(DeferTermID)),
                                                                    FieldConfiguration.Auto(nameof(DeferProgramID)).WithLabel(LabelConfiguration.TextOnly("Program that student will enroll in at start of term selected in prior field"))
                                                                },
                                                                DataAwareness = new DataAwareChangeConfiguration {PropertyName = nameof (AlsoFutureEnroll), Value = true, Type = DataAwareChangeTypeEnum.ShowItem}
                                                            }
                                                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NewChoice", Value = "Defer Admission", Type = DataAwareChangeTypeEnum.ShowItem}),
                                                    ContainerConfiguration.SimpleContainer(
                                                        SizeConfiguration.Anchor100,
                                                        new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.TemplateField(@"<div style='margin-bottom: 10px'><em><strong>Note:</strong> In addition to admitting the student, you have the option to enroll the student at the same time. Admission and enrollment are two distinct things in JalmeVo. <strong>Admission</strong> is like membership, it makes a student a 'member' of the school which means the student becomes eligible to take courses, receive credit, etc. until the student either withdraws or graduates. <strong>Enrollment</strong>, on the other hand, is a record of the student's participation in a single term (e.g., the fall term). A student will have a single 'admission' in the school but may have many 'enrollments' (one for each term and program they enroll in such as 9th grade fall, 10th grade spring) while they are at the school. The checkbox below allows you to set the student's <strong>first enrollment</strong> to be for the same term and program you selected for the admission above. If you uncheck the box, the student will be admitted but not enrolled in any term yet (though you can always add an enrollment later).</em></div>"),
                                                            FieldConfiguration.CheckBox(nameof (AlsoEnroll)) }).WithDataAwareness(new DataAwareChangeConfiguration {PropertyName = "NewChoice", Value = "Admit Now", Type = DataAwareChangeTypeEnum.ShowItem})
                                                }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof (DoAdmission), Value = true, Type = DataAwareChangeTypeEnum.ShowItem})
                                        }
                                    }
                                }
                            },
                            SubviewConfiguration.Simple(
                                    "Add related people",
                                    typeof(LeadJoinPersonView.NiceView),
                                    "QUICKADDFORSTUDENT")
                                .WithMap(new ParameterMap { { "StudentID", "ParentID" }, { "SystemClassID", "ParentSystemClassID" } })
                                .WithSize(SizeConfiguration.Anchor95)
                                .WithPropertyName("RelatedPersons")
                        },
                        Reactions = new List<ReactionConfiguration>
                        {
                            new ReactionConfiguration
                            {
                                // Fires when the first parent picker changes and may overwrite
                                // Parent1Gender on the form. The second reaction does the same for
                                // parent 2.
                                Trigger = new ReactionTriggerConfiguration
                                {
                                    PropertyNames = new List<string> { nameof(Parent1NameOrPersonID) }
                                },
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetParent1Gender", p =>
                                {
                                    // The picker value is either typed text for a new person or
                                    // the ID of an existing person. Both arrive as a string.
                                    var nameOrPersonId = p.GetValueOr<string>(nameof(Parent1NameOrPersonID));
                                    // Returning null when the picker is cleared changes nothing,
                                    // so the gender field keeps whatever it held.
                                    if (string.IsNullOrEmpty(nameOrPersonId)) return null;
                                    // Any exception in this block, including a value that is not a
                                    // GUID, is swallowed, and the code falls through to the final
                                    // return.
                                    try
                                    {
                                        // Free text such as a typed name throws a FormatException
                                        // here. For example, "Ann Lee" skips the lookup and keeps
                                        // the current gender.
                                        var parsed = new Guid(nameOrPersonId);
                                        // A valid GUID loads the matching person record. When no
                                        // such person exists, the person is null and the current
                                        // gender is kept.
                                        var person = Person.App.Get(parsed);
                                        // Only a stored, non-empty gender replaces the form value,
                                        // so a person with no gender on record does not clear what
                                        // the user chose.
                                        if (person != null && !String.IsNullOrEmpty(person.Gender))
                                        {
                                            // For example, selecting an existing person whose
                                            // stored gender is "M" sets Parent1Gender to "M",
                                            // replacing the "F" default from New.
                                            return new { Parent1Gender = person.Gender };
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Sends back the field's current value, so the form ends up
                                    // unchanged whenever no stored gender applies.
                                    return new { Parent1Gender = p.GetValueOr<string>(nameof (Parent1Gender)) };
                                })
                            },
                            new ReactionConfiguration
                            {
                                Trigger = new ReactionTriggerConfiguration
                                {
                                    PropertyNames = new List<string> { nameof(Parent2NameOrPersonID) }
                                },
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetParent2Gender", p =>
                                {
                                    // Mirror of the parent 1 reaction for the second parent
                                    // picker. It reads and writes only the Parent2 fields.
                                    var nameOrPersonId = p.GetValueOr<string>(nameof(Parent2NameOrPersonID));
                                    // A cleared picker returns null and leaves Parent2Gender as it
                                    // is.
                                    if (string.IsNullOrEmpty(nameOrPersonId)) return null;
                                    // Failures while parsing the ID or loading the person are
                                    // swallowed, and the code falls back to the current value
                                    // below.
                                    try
                                    {
                                        // Text that is not a GUID throws here and skips the person
                                        // lookup.
                                        var parsed = new Guid(nameOrPersonId);
                                        // Loads the existing person picked for the second parent
                                        // slot.
                                        var person = Person.App.Get(parsed);
                                        // Only a found person with a non-empty gender overrides
                                        // the form value.
                                        if (person != null && !String.IsNullOrEmpty(person.Gender))
                                        {
                                            // For example, picking a person stored as "F" replaces
                                            // the "M" default that New gives parent 2.
                                            return new { Parent2Gender = person.Gender };
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Keeps the field's current value when the picker holds free
                                    // text or the person has no usable gender.
                                    return new { Parent2Gender = p.GetValueOr<string>(nameof (Parent2Gender)) };
                                })
                            }
                        }
                    };
                }
            }
        }

        public partial class NiceView : StudentView
        {
            /// <summary>
            /// Data field for choosing a program on the report screen. It starts as Guid.Empty
            /// rather than a real program ID.
            /// </summary>
            [DataField]
            [NiceName("Select Program Program")]
            public Guid ForReportProgramID { get; set; } = Guid.Empty;

            /// <summary>
            /// Non-nullable course ID, so a row with no course holds Guid.Empty.
            /// </summary>
            [DataField]
            public Guid CourseID { get; set; }

            [DataField]
            [NiceName("Teacher")]
            public string TeacherTitle { get; set; }

            /// <summary>
            /// Date of birth is kept as a string and marked as a managed date. It is shown in the
            /// client's short date format and can be sorted in lists.
            /// </summary>
            [DataField]
            [Galsanex.Common.Lib.Application.ManagedDate]
            [NiceName("Date of Birth")]
            [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.ClientShortDate)]
            [Sortable]
            public string DateOfBirth { get; set; }

            [DataField]
            public string FinalAssessmentTitle { get; set; }

            [DataField]
            public string FinalReport { get; set; }

            /// <summary>
            /// Nullable registration ID, so no registration is null here rather than an empty GUID.
            /// </summary>
            [DataField]
            public Guid? RegistrationID { get; set; }

            [DataField]
            public string CourseTitle { get; set; }

            /// <summary>
            /// Declared nullable but starts as Guid.Empty, not null. Code that tests for "no
            /// enrollment chosen" has to handle both values.
            /// </summary>
            [DataField]
            [NiceName("Choose Enrolled Student")]
            public Guid? EnrollmentID { get; set; } = Guid.Empty;

            /// <summary>
            /// Flag sent to the client together with the other data fields of this view.
            /// </summary>
            [DataField]
            public bool CanEdit { get; set; }

            /// <summary>
            /// Assessment period choice for the report screen, starting as Guid.Empty until the
            /// user picks one.
            /// </summary>
            [DataField]
            [NiceName("Choose Assessment Period")]
            public Guid AssessmentPeriodID { get; set; } = Guid.Empty;

            /// <summary>
            /// Flag sent to the client together with the other data fields, named for whether the
            /// program selector is shown.
            /// </summary>
            [DataField]
            public bool ShowProgramSelection { get; set; }

            /// <summary>
            /// Report selection state for a chosen student. The state's selection setting calls for
            /// a selected record, and its rows are drawn with the TeacherReportSelectionForm
            /// layout.
            /// </summary>
            public StateConfiguration TeacherReportSelection => new StateConfiguration
            {
                Command = "TeacherReportSelection",
                LayoutCommand = "TeacherReportSelectionForm",
                Label = LabelConfiguration.TextAndIcon("Print Reports", "tw-print-report"),
                Selection = SelectionConfiguration.RequiredAndEnableOn(),
                Method = MethodConfiguration.LambdaMethod(p  =>
                {
                    // Passed by reference and starting as null, so the report logic may assign a
                    // student to it during the call. The value is not read afterwards in this
                    // method.
                    Student cachedStudent = null;
                    // Gets the student's teacher report rows for the current client program from
                    // the data layer and the request. Each row is then copied field by field into
                    // a client grid shape and collected into a list. A field added to the source
                    // rows reaches the grid only when a matching assignment is added here.
                    return TeacherReportLogic.GetStudentTeacherReportList(p.DataLayer(), p, Client.Program, ref cachedStudent).Select(s => new ClientTeacherReportGridShape
                    {
                        ActiveStatus = s.ActiveStatus,
                        CanDownloadCertificate = s.CanDownloadCertificate,
                        CourseCode = s.CourseCode,
                        CourseTitle = s.CourseTitle,
                        CourseSectionCode = s.CourseSectionCode,
                        CoverPagePrinting = s.CoverPagePrinting,
                        DefaultProgramID = s.DefaultProgramID,
                        EmailAvailability = s.EmailAvailability,
                        EnrollmentID = s.EnrollmentID,
                        EnrollmentTypeText = s.EnrollmentTypeText,
                        EnrollmentTypeValue = s.EnrollmentTypeValue,
                        ExigoClientID = s.ExigoClientID,
                        ExigoCustomerID = s.ExigoCustomerID,
                        ExigoCustomerTypeID = s.ExigoCustomerTypeID,
                        FinalGradePosting = s.FinalGradePosting,
                        FirstName = s.FirstName,
                        FixItItem = s.FixItItem,
                        FreeReceiveUnits = s.FreeReceiveUnits,
                        FreeReceiveUnitsText = s.FreeReceiveUnitsText,
                        FreeServicePickupUnits = s.FreeServicePickupUnits,
                        FreeServicePickupUnitsText = s.FreeServicePickupUnitsText,
                        FullStudentName = s.FullStudentName,
                        GradeLevelDescription = s.GradeLevelDescription,
                        GrantsContextCredit = s.GrantsContextCredit,
                        GroupText = s.GroupText,
                        IsRosterCompleted = s.IsRosterCompleted,
                        Canvas = s.Canvas,
                        LastName = s.LastName,
                        LegalEntityID = s.LegalEntityID,
                        LegalEntityText = s.LegalEntityText,
                        LoginProvisioned = s.LoginProvisioned,
                        NotificationItem = s.NotificationItem,
                        ParentNameText = s.ParentNameText,
                        Password = s.Password,
                        PersonReferenceLogic = s.PersonReferenceLogic,
                        PersonID = s.PersonID,
                        PlannedAssessmentID = s.PlannedAssessmentID,
                        PlannedAssessmentIDs = s.PlannedAssessmentIDs,
                        PlannedAssessmentTitles = s.PlannedAssessmentTitles,
                        PreviewCertificate = s.PreviewCertificate,
                        PreviewNoCoverPagePDFReport = s.PreviewNoCoverPagePDFReport,
                        PreviewPDFReport = s.PreviewPDFReport,
                        ProgramYearTitle = s.ProgramYearTitle,
                        ReceiveContextCredit = s.ReceiveContextCredit,
                        RegistrationID = s.RegistrationID,
                        Report = s.Report,
                        ReportAvailability = s.ReportAvailability,
                        ReportExHidden = s.ReportExHidden,
                        ReportDueDate = s.ReportDueDate,
                        RosterCompleted = s.RosterCompleted,
                        RosterText = s.RosterText,
                        TeacherResponsibility = s.TeacherResponsibility,
                        ServicePickupContextCredit = s.ServicePickupContextCredit,
                        StudentEnrollID = s.StudentEnrollID,
                        StudentEnrollCode = s.StudentEnrollCode,
                        StudentID = s.StudentID,
                        TeacherDashboardOnJalmeVo = s.TeacherDashboardOnJalmeVo,
                        UserName = s.UserName
                    }).ToList();
                })
            };
        }
    }
}
