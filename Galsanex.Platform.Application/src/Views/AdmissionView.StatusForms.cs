/*
 * Declares the admission status screens as form layouts: a log timeline, a status panel with
 * Change Status and Re-Admit buttons, a change-status dialog and a re-admit dialog. Each layout
 * property builds a fresh FormConfiguration and tags it with an upper-cased name from
 * LayoutCommand, while toolbar buttons carry names from ActionCommand. Visibility comes from
 * DataAwareChangeConfiguration rules that hide an element unless a named data property equals a
 * given value, so radio choices and checkboxes switch whole sections on and off. When a date field
 * changes, a reaction lambda parses it, looks up terms for the admission, returns values under the
 * names listed in DataFields, and refreshes a named template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;


using Galsanex;
namespace Galsanex.Platform.Application.Views
{
    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, tw_Admission, Guid> 
    {

        #region Layouts and Relationships

        /// <summary>
        /// Renders the admission logs as a timeline. For each entry of Rows the template prints
        /// OccurredOn as m/d/Y, then a 50px bar in BarColor, then one cell per entry of that row's
        /// Items. Of the two DataFields, only Rows is read by the markup; StudentID travels with
        /// the form data without appearing in it.
        /// </summary>
        public LayoutConfiguration ConsolidatedForm
        {
            // A new FormConfiguration is built on every read, so a caller that changes the
            // returned object does not affect the next read.
            get
            {
                // LayoutCommand.ConsolidatedForm is the string "ConsolidatedForm". ToString
                // returns that same text, and ToUpper turns it into "CONSOLIDATEDFORM", the name
                // this layout is sent under. In the template, the #if and #unless on Placeholder
                // are exact opposites, so each item renders one of two things. A placeholder
                // renders as a 16px colour swatch with no text. Any other item renders its Title
                // in its Color.
                return new FormConfiguration
                {
                    LayoutCommand = LayoutCommand.ConsolidatedForm.ToString().ToUpper(),
                   
                    DataFields = new List<string>()
                    {
                        
                        nameof(Admission.Full.StudentID),
                        nameof(Rows)
                    },
                    

                    Label = LabelConfiguration.TextOnly("Admission Logs"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"

                            {{#each Rows}}
                            <div style=""display:flex;width:80%;"">
                                <div style=""flex: 3""><b>{{date OccurredOn ""m/d/Y""}}</b></div>
                                <div style=""width: 32px; margin: 0 10px 0 10px; background-color:{{BarColor}}; width:50px;"">&nbsp;&nbsp;&nbsp;</div>
                                {{#each Items}}
                                    {{#if Placeholder}}
                                    <div style=""flex: 4;""><div style=""background-color: {{Color}}; width:16px;"">&nbsp;</div></div>
                                    {{/if}}
                                    {{#unless Placeholder}}
                                    <div style=""flex: 4; color: {{Color}}"">{{Title}}</div>
                                    {{/unless}}
                                {{/each}}
                            </div>
                            {{/each}}
                        ")
                     }
                };
            }
        }

        /// <summary>
        /// Summarises the current matriculation status and decides which action buttons appear. The
        /// button container is hidden unless HasFutureAnything is false. Inside it, CurrentlyLeft
        /// picks the button: Change Status needs CurrentlyLeft false, and Re-Admit needs it true.
        /// For example, a student who has left and has nothing scheduled sees only Re-Admit. A
        /// student with a future leave or re-admission sees neither button, and instead gets the
        /// note that matches HasFutureLeft or HasFutureReadmit.
        /// </summary>
        public LayoutConfiguration StatusForm
        {
            // As with the other layouts, each read returns a newly built configuration.
            get
            {
                // The note templates read LastLeftDate and NextReadmitDate, and the visibility
                // rules read CurrentlyLeft, HasFutureAnything, HasFutureLeft and HasFutureReadmit.
                // All of these appear in DataFields. "PrimaryKeyID" is the one entry written as a
                // literal string instead of through nameof.
                return new FormConfiguration
                {

                    LayoutCommand = LayoutCommand.StatusForm.ToString().ToUpper(),
                    DataFields = new List<string>()
                    {
                        nameof(Admission.Full.AdmissionID),
                        "PrimaryKeyID",
                        nameof(Admission.Full.CurrentlyLeft),
                        nameof(Admission.Full.MatriculationStatusTitle),
                        nameof(Admission.Full.HasFutureLeft),
                        nameof(Admission.Full.LastLeftDate),
                        nameof(Admission.Full.HasFutureReadmit),
                        nameof(HasFutureAnything),
                        nameof(Admission.Full.NextReadmitDate)
                    },

                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new Horizontal()
                        {
                            // The status text takes flex 8 of the row and the button container
                            // takes flex 4. Inside the container, Change Status is sized at flex 4
                            // and Re-Admit at flex 2. Re-Admit is also set with a required
                            // selection that auto-selects the first record.
                            FieldConfiguration.TemplateField(@"Matriculation Status: <b>{{MatriculationStatusTitle}}</b>").Flex(8),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Button("ChangeStatus", "Change Status").WithSize(SizeConfiguration.FlexValue(4)).WithCssClass("btn-warning btn-app btn-mini")
                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.CurrentlyLeft), Value = false, Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                                FieldConfiguration.Button("Readmit", LabelConfiguration.TextAndIcon("Re-Admit", "tw-icon-addnew")).WithSize(SizeConfiguration.FlexValue(2))
                                    .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.CurrentlyLeft), Value = true, Type = DataAwareChangeTypeEnum.HideIfNotEqual })
                            }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(HasFutureAnything), Value = false, Type = DataAwareChangeTypeEnum.HideIfNotEqual })
                        },
                        FieldConfiguration.TemplateField(@"<em>Note: This student has an <strong>attrition</strong> or <strong>graduation</strong> set in the future and thus cannot be re-admitted until that date has passed. The date of this attrition/graduation is {{date LastLeftDate ""m/d/Y""}}. For more information, view the student's admission record(s) and logs in the <strong>Logs</strong> tab below.</em>")
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.HasFutureLeft), Value = true, Type = DataAwareChangeTypeEnum.HideIfNotEqual }),

                        FieldConfiguration.TemplateField(@"<em>Note: This student has an <strong>admission</strong> or <strong>re-admission</strong> set in the future and thus cannot have their status changed to withdrawn/left or graduated until the admission or re-admission begins. The date of this admission/re-admission is <strong>{{date NextReadmitDate ""m/d/Y""}}</strong>. For more information, view the student's admission record(s) and logs in the <strong>Logs</strong> tab below.</em>")
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.HasFutureReadmit), Value = true, Type = DataAwareChangeTypeEnum.HideIfNotEqual })

                    }
                };
            }
        }

        /// <summary>
        /// Dialog for changing status, driven by the ChangeChoice radio group. The value "Select an
        /// Admitted/Re-Admitted Type" shows ContinueMatriculationStatusID. "Select a Graduation
        /// Date" shows GraduationDate, ClassOfID, the CreateAlumniGraduated checkbox and
        /// GraduateTemplate. "Select an Attrition Type" shows the left status, date and reason,
        /// CreateAlumniLeft, AttritionTemplate and AttritionStatus. "Defer Enrollment" shows the
        /// deferment section. These comparisons are exact string matches against the pick list
        /// values, so renaming a choice text leaves its section permanently hidden.
        /// </summary>
        public LayoutConfiguration ChangeStatusForm
        {
            // Each read builds the dialog again, including its reaction lambdas.
            get
            {
                // The toolbar offers SetStatus and Close. The radio items come from
                // AdmissionChangeChoicePickList.GetItems(null), filtered with RemoveBy on the
                // value "Defer Enrollment". Each ApplicationRoleTypeID field appears only when its
                // own checkbox, CreateAlumniGraduated or CreateAlumniLeft, is true. Inside the
                // deferment section, the DeferTermID and DeferProgramID fieldset additionally
                // requires AlsoFutureEnroll to be true.
                return new FormConfiguration
                {
                    LayoutCommand = LayoutCommand.ChangeStatusForm.ToString().ToUpper(),
                    Label = LabelConfiguration.TextOnly("Change Student's Matriculation Status"),
                    DataFields = new List<string>()
                    {

                        nameof(Admission.Full.StudentID),
                        nameof(Admission.Full.AdmissionID),
                        nameof(Admission.Full.SearchName),
                        nameof(Admission.Full.StudentTitle),

                        nameof(Admission.Full.ChangeChoice),
                        nameof(ContinueMatriculationStatusID),
                        nameof(LeftMatriculationStatusID),
                        nameof(LeftReason),
                        nameof(LeftDate),
                        nameof(Admission.Full.GraduationDate),
                        nameof(Admission.Full.MatriculationStatusTitle),
                        nameof(DeferUntilDate),
                        nameof(DeferTermID),
                        nameof(DeferProgramID),
                        nameof(DeferredNote),
                        nameof(AttritionStatus),
                        nameof(SuperTerms),
                        nameof(Terms),
                        nameof(BadDate),
                        nameof(FutureEnrollments),

                        nameof(AlsoFutureEnroll),
                        nameof(CreateAlumni),
                        nameof(ApplicationRoleTypeID),
                        nameof(Admission.Full.ClassOfID),

                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(ActionCommand.SetStatus),
                        ToolbarItemConfiguration.Action(ActionCommand.Close)
                    },
                    Reactions = new List<ReactionConfiguration>
                    {
                        new ReactionConfiguration
                        {
                            // Fires whenever GraduationDate changes. The lambda's return values
                            // fill SuperTerms, Terms, FutureEnrollments and BadDate, and
                            // GraduateTemplate is then redrawn so it shows them.
                            Trigger = new ReactionTriggerConfiguration(nameof(Admission.Full.GraduationDate)),
                            TemplateRefreshes = new List<string> { "GraduateTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MethodForGraduationTerms", p =>
                            {
                                // A missing value falls back to null instead of throwing. The
                                // value is read as text, and the lookups below receive this same
                                // string.
                                string gradDate = p.GetValueOr<string>(nameof(Admission.Full.GraduationDate), null);
                                // AdmissionID is nullable here, and it is only unwrapped with
                                // .Value inside the try.
                                Guid? admissionID = p.GetValueOr<Guid?>(nameof(Admission.Full.AdmissionID), null);
                                // The try covers the parse and all three lookups. Whichever step
                                // throws first, the remaining steps are skipped.
                                try
                                {
                                    // The conversion acts as a check: text such as "abc" throws a
                                    // FormatException here, before any lookup runs.
                                    // Convert.ToDateTime parses with the current culture, and for
                                    // a null string it returns DateTime.MinValue rather than
                                    // throwing. In that case the lookups still run with a null
                                    // date string.
                                    DateTime g = Convert.ToDateTime(gradDate);
                                    // SuperTerm.App.GetLatestFor and Term.App.GetLatestFor receive
                                    // identical arguments, the admission ID and the raw date text.
                                    List<SuperTerm> superTerms = SuperTerm.App.GetLatestFor(admissionID.Value, gradDate);
                                    List<Term> terms = Term.App.GetLatestFor(admissionID.Value, gradDate);
                                    // Only the graduation and attrition reactions fetch future
                                    // enrollments; the re-admit reaction does not.
                                    List<Enrollment.Full> futureEnrollments = Enrollment.App.GetFutureEnrollmentsFor(admissionID.Value, gradDate);

                                    // The names are SuperTerms, Terms, FutureEnrollments and
                                    // BadDate as listed in DataFields and read by the template.
                                    // BadDate false marks a date that parsed, the opposite of the
                                    // true returned from the catch.
                                    return new { SuperTerms = superTerms, Terms = terms, FutureEnrollments = futureEnrollments, BadDate = false };
                                }
                                catch
                                {
                                    // This bare catch swallows every exception, not only parse
                                    // failures. A missing AdmissionID (InvalidOperationException
                                    // from .Value) or a failing lookup also ends here. All of them
                                    // yield only BadDate = true, so a lookup error looks the same
                                    // as a bad date.
                                    return new { BadDate = true };
                                }
                            })
                        },
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration(nameof(LeftDate)),
                            TemplateRefreshes = new List<string> { "AttritionTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MethodForAttritionTerms", p =>
                            {
                                // This follows the same contract as the graduation reaction, keyed
                                // on LeftDate and refreshing AttritionTemplate. The parse check,
                                // the catch and the returned names behave identically.
                                string leftDate = p.GetValueOr<string>(nameof(LeftDate), null);
                                // Reads the same AdmissionID key as the graduation reaction. A
                                // null value throws at the first .Value below and ends in the
                                // catch.
                                Guid? admissionID = p.GetValueOr<Guid?>(nameof(Admission.Full.AdmissionID), null);
                                // As above, the parse and the three lookups share one try, so a
                                // failure in any of them discards the partial results.
                                try
                                {
                                    // With LeftDate null, Convert.ToDateTime yields
                                    // DateTime.MinValue instead of throwing, and the lookups then
                                    // run with a null string.
                                    DateTime ld = Convert.ToDateTime(leftDate);
                                    // The lookups are passed leftDate, the original text, not the
                                    // parsed ld.
                                    List<SuperTerm> superTerms = SuperTerm.App.GetLatestFor(admissionID.Value, leftDate);
                                    List<Term> terms = Term.App.GetLatestFor(admissionID.Value, leftDate);
                                    List<Enrollment.Full> futureEnrollments = Enrollment.App.GetFutureEnrollmentsFor(admissionID.Value, leftDate);

                                    // The success object carries four properties, all named in
                                    // this form's DataFields.
                                    return new { SuperTerms = superTerms, Terms = terms, FutureEnrollments = futureEnrollments, BadDate = false };
                                }
                                catch
                                {
                                    // The failure object carries only BadDate, so its result has
                                    // no SuperTerms, Terms or FutureEnrollments.
                                    return new { BadDate = true };
                                }
                            })
                        },
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"{{SearchName}} is <b>{{MatriculationStatusTitle}}</b>"),
                        new RadioGroupConfiguration
                        {
                            PropertyName = nameof(Admission.Full.ChangeChoice),
                            Items = new AdmissionChangeChoicePickList().GetItems(null).RemoveBy(x => x.Value == "Defer Enrollment").ToList()
                        },
                        FieldConfiguration.Auto(nameof(ContinueMatriculationStatusID))
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select an Admitted/Re-Admitted Type", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.Auto(nameof(Admission.Full.GraduationDate))
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select a Graduation Date", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.Auto(nameof(Admission.Full.ClassOfID))
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select a Graduation Date", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.CheckBox("CreateAlumniGraduated")
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select a Graduation Date", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.Auto(nameof(ApplicationRoleTypeID))
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CreateAlumniGraduated", Type = DataAwareChangeTypeEnum.HideIfNotEqual, Value = true }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("GraduateTemplate")
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select a Graduation Date", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(LeftMatriculationStatusID)),
                            FieldConfiguration.Auto(nameof(LeftDate)),
                            FieldConfiguration.Auto(nameof(LeftReason))
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select an Attrition Type", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.CheckBox("CreateAlumniLeft")
                               .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select an Attrition Type", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        FieldConfiguration.Auto(nameof(ApplicationRoleTypeID))
                               .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CreateAlumniLeft", Type = DataAwareChangeTypeEnum.HideIfNotEqual, Value = true }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("AttritionTemplate"),
                            FieldConfiguration.Auto(nameof(AttritionStatus))
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Select an Attrition Type", Type = DataAwareChangeTypeEnum.HideIfNotEqual }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField(@"<p class='tw-assessment-note alert alert-info'>" +
                                                              @"<span class='text-danger'>Important:</span> " +
                                                              @"Deferment closes any open admission logs that a student may have. This" +
                                                              @" means that if this student is currently enrolled in the school and actively taking classes, deferment" +
                                                              @" will make the student inactive as of today and the student (and his/her guardians) will no longer" +
                                                              @" appear on class lists, attendance rosters, directories, etc.</p>"
                                                             ),
                            FieldConfiguration.TemplateField("DeferredTemplate"),
                            new Horizontal
                            {
                                FieldConfiguration.Auto(nameof(DeferUntilDate))
                            },
                            new Horizontal
                            {
                                FieldConfiguration.Auto(nameof(DeferredNote))
                            },
                            FieldConfiguration.CheckBox(nameof(AlsoFutureEnroll)),
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Re-admit and Enroll the Student in a Future Term"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto(nameof(DeferTermID)),
                                    FieldConfiguration.Auto(nameof(DeferProgramID))
                                },
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = nameof(AlsoFutureEnroll),
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.HideIfNotEqual
                                }
                            }
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Admission.Full.ChangeChoice), Value = "Defer Enrollment", Type = DataAwareChangeTypeEnum.HideIfNotEqual })
                    }
                };
            }
        }

        /// <summary>
        /// Dialog for re-admitting a student who has left. It shows the current status and
        /// LastLeftDate, then asks for ContinueMatriculationStatusID and ReadmitDate.
        /// ReadmitTemplate is redrawn when ReadmitDate changes. An optional fieldset takes TermID
        /// and ProgramID for enrolling the student into a new term. The toolbar offers DoReadmit
        /// and Close.
        /// </summary>
        public LayoutConfiguration ReadmitForm
        {
            // Returns a newly built configuration on every read.
            get
            {
                // The header template prints LastLeftDate twice in m/d/Y form and states that the
                // re-admission date must be later than it. The quick tip explains the rule that
                // only one admission log may be open at a time.
                return new FormConfiguration
                {

                    LayoutCommand = LayoutCommand.ReadmitForm.ToString().ToUpper(),
                    Label = LabelConfiguration.TextOnly("Re-Admit Student"),
                    DataFields = new List<string>()
                    {
                        nameof(Admission.Full.AdmissionID),
                        nameof(Admission.Full.SearchName),
                        nameof(Admission.Full.StudentTitle),

                        nameof(ContinueMatriculationStatusID),
                        
                        nameof(Admission.Full.MatriculationStatusTitle),
                        nameof(ReadmitDate),
                        nameof(Admission.Full.LastLeftDate),
                        nameof(AttritionStatus),
                        nameof(SuperTerms),
                        nameof(Terms),
                        nameof(BadDate),
                        nameof(Admission.Full.LeadID)
                    },
                    Reactions = new List<ReactionConfiguration>
                    {
                        new ReactionConfiguration
                        {
                            // Fires whenever ReadmitDate changes, and its result refreshes
                            // ReadmitTemplate.
                            Trigger = new ReactionTriggerConfiguration(nameof(ReadmitDate)),
                            TemplateRefreshes = new List<string> { "ReadmitTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MethodForAttritionTerms", p =>
                            {
                                // A missing value falls back to null.
                                string readmitDate = p.GetValueOr<string>(nameof(ReadmitDate), null);
                                // As in the other reactions, AdmissionID is only unwrapped inside
                                // the try, so a null value ends in the catch.
                                Guid? admissionID = p.GetValueOr<Guid?>(nameof(Admission.Full.AdmissionID), null);
                                // The try wraps the parse and both lookups.
                                try
                                {
                                    // This serves only as a parse check. Unparseable text throws
                                    // before either lookup runs, while null becomes
                                    // DateTime.MinValue and the lookups still run.
                                    DateTime rd = Convert.ToDateTime(readmitDate);
                                    // The lookups receive the raw readmitDate string together with
                                    // the admission ID.
                                    List<SuperTerm> superTerms = SuperTerm.App.GetByDateFor(admissionID.Value, readmitDate);
                                    List<Term> terms = Term.App.GetByDateFor(admissionID.Value, readmitDate);

                                    // This returns three names, not four. Re-admission looks up
                                    // terms with GetByDateFor instead of GetLatestFor and fetches
                                    // no future enrollments, matching SuperTerms, Terms and
                                    // BadDate in this form's DataFields.
                                    return new { SuperTerms = superTerms, Terms = terms, BadDate = false };
                                }
                                catch
                                {
                                    // On any failure, only BadDate is returned.
                                    return new { BadDate = true };
                                }
                            })

                        }
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(ActionCommand.DoReadmit),
                        ToolbarItemConfiguration.Action(ActionCommand.Close)
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{SearchName}} is <b>{{MatriculationStatusTitle}}</b>.<br/>" +
                                                         "The last attrition date was <b>{{date LastLeftDate \"m/d/Y\"}}</b> so the <em>Admission/Re-Admission Date</em>" +
                                                         " must be later than {{date LastLeftDate \"m/d/Y\"}}.").WithQuickTip("Students may only have one open admission log at a time." +
                                                           " You cannot <em>open (or re-open)</em> a new admission log before the" +
                                                           " student's previous admission log is closed. For example, a student" +
                                                           " who withdrew on March 1 cannot be re-admitted on February 28 because that date is" +
                                                           " <em>earlier</em> than the date that the student last left/withdrew. Students may" +
                                                           " only be admitted/re-admitted on a date <em>later</em> than the date they left/withdrew."),

                                FieldConfiguration.Auto(nameof(ContinueMatriculationStatusID))
                                    .WithCssClass("tw-re-admit-form-matriculation-type-field"),
                                FieldConfiguration.Auto(nameof(ReadmitDate)),
                                FieldConfiguration.TemplateField("ReadmitTemplate"),

                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Re-Enroll Student (Optional)"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<div style='margin-bottom: 10px;'><strong>Note:</strong> If you are re-admitting the" +
                                                                         " student in the <em>same</em> term that they withdrew (e.g., they withdrew in" +
                                                                         " Spring 2016 but returned later that same term), then there is no need to fill" +
                                                                         " out the fields below because the student already has an enrollment for that" +
                                                                         " term. If you are re-admitting the student during a later term, then you may" +
                                                                         " use the fields below to enroll them into a new term.</div>"),

                                        FieldConfiguration.Auto(nameof(Admission.Full.TermID))
                                            .WithLabel(LabelConfiguration.TextOnly("New term to enroll student into")),
                                        FieldConfiguration.Auto(nameof(Admission.Full.ProgramID))
                                            .WithLabel(LabelConfiguration.TextOnly("New program to enroll student into"))
                                    }
                                }
                            }
                };
            }
        }

        #endregion

        /// <summary>
        /// Names of the actions the status and readmit forms put on their toolbars.
        /// </summary>
        public static class ActionCommand
        {
            /// <summary>
            /// Compile-time string constants, each equal to its own member name; for example,
            /// SetStatus is "SetStatus". Because they are const, they can be used in switch cases
            /// and attribute arguments.
            /// </summary>
            public const string
                Close = "Close",
                DoReadmit = "DoReadmit",
                SetStatus = "SetStatus";
        }

        /// <summary>
        /// Names of the layouts the states render with; each is sent upper-cased.
        /// </summary>
        public static class LayoutCommand
        {
            /// <summary>
            /// The constants are mixed-case, but every layout upper-cases them, so "StatusForm" is
            /// sent as "STATUSFORM". Any code matching a layout against these constants must either
            /// upper-case them too or compare without regard to case.
            /// </summary>
            public const string
                ChangeStatusForm = "ChangeStatusForm",
                ConsolidatedForm = "ConsolidatedForm",
                ReadmitForm = "ReadmitForm",
                StatusForm = "StatusForm";
        }
    }
}
