/*
 * Defines a portal screen where a logged-in person lists related extended-care participants,
 * enrolls one in a session, and opens a per-participant signup page. Each StateConfiguration joins
 * a command to a layout, by a string matching that layout's property name, and to a server method
 * named by string. Main shows two filter pick lists and embeds this same view in its MainSub
 * state, whose grid rows come from Person.App. Row buttons read their target view, command and
 * caption from row fields. NewForPortal and EditForPortal open the enrollment and signup forms,
 * and SaveAndClose sends the enrollment to ExtendedCareParticipant.App.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views.Portals.ExtendedCare
{
    /// <summary>
    /// Holds no logic of its own beyond IsParticipant. Every other member is either a bound data
    /// field or a configuration object that is built fresh each time its getter runs.
    /// </summary>
    public class PublicExtendedCareParticipantView : ViewConfiguration
    {

		#region Data Properties

        /// <summary>
        /// Drives the EditForPortalForm boxes: the signup list and the calendar are tied to this
        /// being true, and the inactive notice to it being false.
        /// </summary>
        [DataField]
        public bool ExtendedCareParticipantActive { get; set; }

        /// <summary>
        /// The person is picked through a finder rather than type-ahead, and new people cannot be
        /// created from it. The chosen row is shown by its PersonTitle, which the ForeignKey
        /// attribute also names as the display property of the Person link.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Finder, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [DataField]
        [IsRequired]
        public Guid PersonID { get; set; }

        /// <summary>
        /// An empty Guid here is treated the same as no value by IsParticipant.
        /// </summary>
        [DataField]
        public Guid ExtendedCareParticipantID { get; set; }

        [DataField]
        public String Firstname { get; set; }

        [DataField]
        public String Lastname { get; set; }

        /// <summary>
        /// Has a getter only, so it is computed on every read and never set by binding.
        /// </summary>
        [DataField]
        public bool IsParticipant
        {
            get
            {
                // Reads the value from the transform object rather than from the
                // ExtendedCareParticipantID property of this instance, so the two may differ.
                var e = GetFromTransformObject<Guid?>("ExtendedCareParticipantID");
                // Both a null and Guid.Empty count as "not a participant". For example, null gives
                // false, 00000000-… gives false, and any other Guid gives true.
                if (e.HasValue && e.Value != Guid.Empty)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Together with CommandForAction and AppButtonTitle, supplies the target, command and
        /// caption that the TakeAction link reads by property name for each grid row.
        /// </summary>
        [DataField]
        public String ViewNameForAction { get; set; }

        [DataField]
        public String CommandForAction { get; set; }

        /// <summary>
        /// The second-button counterpart to ViewNameForAction, read by TakeSecondAction.
        /// </summary>
        [DataField]
        public String ViewNameForSecondAction { get; set; }

        [DataField]
        public String CommandForSecondAction { get; set; }

        [DataField]
        public String AppButtonTitle { get; set; }

        [DataField]
        public String AppSecondButtonTitle { get; set; }

        [DataField]
        public String Relation { get; set; }

        /// <summary>
        /// The pick list runs in Query mode. The label's {{Firstname}} {{Lastname}} placeholders
        /// are filled from this record, so the prompt names the person being enrolled.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.Query)]
        [NiceName("Session to enroll {{Firstname}} {{Lastname}} in", "You can enroll participants in more than one session by Viewing thier signups")]
        [DataField]
        public Guid ExtendedCareSessionID { get; set; }

        [DataField]
        [NiceName("Session")]
        public String ExtendedCareSessionTitle { get; set; }

        [NiceName("Auto Approve Signups")]
        [DataField]
        [BoolDisplay("Yes", "No", "unknown")]
        public Boolean AutoApproveSignups { get; set; }

        /// <summary>
        /// Not listed in any layout's DataFields in this class.
        /// </summary>
        [DataField]
        public List<ExtendedCareSignup.Full> Signups { get; set; }


        /// <summary>
        /// Together with SignupView, supplies the command and view that the NewSignup button
        /// resolves by property name.
        /// </summary>
        [DataField]
        public String SignupCommand { get; set; }

        [DataField]
        public String SignupView { get; set; }

        [DataField]
        public String DescriptionSnippet { get; set; }

        [DataField]
        public String SignupInstructionsSnippet { get; set; }

        [DataField]
        public String CancellationInstructionsSnippet { get; set; }

        /// <summary>
        /// The Yes and No texts are HTML spans, so the grid renders a styled Active or Inactive
        /// label rather than a plain boolean.
        /// </summary>
        [DataField]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public Boolean Active { get; set; }

        /// <summary>
        /// Typed as string rather than Guid. A value here, or in SessionFilter, is what the
        /// MainForm subview is configured to react to.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ExtendedCareParticipantForPublicSessionPicklist), Mode = PicklistMode.Query)]
        [NiceName("Filter By Student")]
        public string ParticipantFilter { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.Query)]
        [NiceName("Filter By Session")]
        public string SessionFilter { get; set; }

        #endregion

        #region State Configurations

        /// <summary>
        /// Loads the grid rows through a method named by string on Person.App, so a rename of that
        /// method is not caught by the compiler.
        /// </summary>
        public StateConfiguration MainSub
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MainSub",
                    LayoutCommand = "MainSubForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetRelatedForExtendedCareForLoggedInPerson"),
                    OperatingOnTypes = new List<Type> { typeof(ExtendedCareParticipant) },
                };
            }
        }


        /// <summary>
        /// The lambda returns only a message object, so this state loads no participant data
        /// itself. The rows appear through the MainSub subview embedded in MainForm.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "Main",
                    LayoutCommand = "MainForm",
                    Method = MethodConfiguration.LambdaMethod(p => new { Message = "nothing" }),
                    OperatingOnTypes = new List<Type> { typeof(ExtendedCareParticipant) },
                };
            }
        }


        /// <summary>
        /// Has no OperatingOnTypes, unlike the other states. Its data comes from
        /// ExtendedCareParticipant.App's GetNewWithPersonID.
        /// </summary>
        public StateConfiguration NewForPortal
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "NewForPortal",
                    LayoutCommand = "NewForPortalForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipant.App), "GetNewWithPersonID"),
                };
            }
        }

        /// <summary>
        /// The signup page is filled by a method on ExtendedCareSession.App, not on the
        /// participant's own App type. That method supplies the session lists and signup configs
        /// bound in EditForPortalForm.
        /// </summary>
        public StateConfiguration EditForPortal
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "EditForPortal",
                    LayoutCommand = "EditForPortalForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "GetOrCreateSignupSummaryForLoggedIn"),
                    OperatingOnTypes = new List<Type> { typeof(ExtendedCareParticipant) },
                };
            }
        }
        #endregion

        #region Action Configurations

        /// <summary>
        /// Both the toolbars of NewForPortalForm and EditForPortalForm reference this action by the
        /// string "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        /// <summary>
        /// Target view and command are not fixed: they are taken from the selected row's
        /// ViewNameForAction and CommandForAction. So each row's button can open a different
        /// screen, depending on what the MainSub method put in those fields.
        /// </summary>
        public ViewLinkConfiguration TakeAction
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    GetViewNameFromPropertyName = "ViewNameForAction",
                    GetCommandFromPropertyName = "CommandForAction",
                    Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    CausesDataChange = true,
                };
            }
        }

        /// <summary>
        /// The same as TakeAction, but driven by the second set of row fields. Its grid column
        /// exists only when one of the two self-signup client settings is on.
        /// </summary>
        public ViewLinkConfiguration TakeSecondAction
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    GetViewNameFromPropertyName = "ViewNameForSecondAction",
                    GetCommandFromPropertyName = "CommandForSecondAction",
                    Label = LabelConfiguration.TextOnly("{{AppSecondButtonTitle}}"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    CausesDataChange = true,
                };
            }
        }

        /// <summary>
        /// Requires a selection and auto-selects the first record, so the single record on the
        /// enrollment form is submitted without a click. ResetDirty and Close run together with the
        /// save.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveAndClose",
                    Label = LabelConfiguration.TextAndIcon("Save And Close", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipant.App), "UpdateForPortal"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(ExtendedCareParticipant) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                };
            }
        }

        /// <summary>
        /// Opens ExtendedCareParticipantView in EDIT mode
        /// in a new window. A row must be selected first.
        /// </summary>
        public ViewLinkConfiguration ViewSignups
        {
            // Opens ExtendedCareParticipantView, a different view from this one, with the literal
            // command "EDIT".
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ExtendedCareParticipantView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("View"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Like TakeAction, it resolves view and command from data fields, here SignupView and
        /// SignupCommand. Its label is raw HTML styled as a button.
        /// </summary>
        public ViewLinkConfiguration NewSignup
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    GetViewNameFromPropertyName = "SignupView",
                    GetCommandFromPropertyName = "SignupCommand",
                    Label = LabelConfiguration.Html("<span class=\"tw-pointer btn btn-app tw-nice-button btn-minier btn-primary\">Signup</span>"),
                    Selection = SelectionConfiguration.IsRequired(),
                };
            }
        }
        #endregion

        #region Layout Configurations



        /// <summary>
        /// The filter row spans 3 + 3 + 6 flex units, with an empty template filling the rest.
        /// Below it, this same view is embedded in its MainSub state.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "MainForm",
                    DataFields = new List<string> {
                        "ExtendedCareParticipantID",
                        "Firstname",
                        "Lastname",
                        "PersonID",
                        "IsParticipant",
                        "ViewNameForAction",
                        "CommandForAction",
                        "AppButtonTitle",
                        "ViewNameForSecondAction",
                        "CommandForSecondAction",
                        "AppSecondButtonTitle",
                        "Relation",
                        "ExtendedCareSessionTitle",
                        "ExtendedCareSessionID",
                        "Active"},
                    Label = LabelConfiguration.TextOnly("Extended Care Participant Main Form"),
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
						new FH(new FFH
						{
							FieldConfiguration.Auto("ParticipantFilter").Flex(3),
							FieldConfiguration.Auto("SessionFilter").Flex(3),
							FieldConfiguration.TemplateField("").Flex(6)
						}),
                        SubviewConfiguration.Simple("null", typeof(PublicExtendedCareParticipantView), "MainSub")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "ParticipantFilter,SessionFilter",
                                Type = DataAwareChangeTypeEnum.HaveAValue,
                            })
                    }
                };
            }
        }

        /// <summary>
        /// Built step by step rather than with one initializer, because the column list depends on
        /// client settings read at the time the getter runs.
        /// </summary>
        public LayoutConfiguration MainSubForm
        {
            get
            {
                var f = new FormConfiguration();
                // Columns of width 0 keep PersonID, ExtendedCareParticipantID and
                // ExtendedCareSessionID in the row data without giving them visible width.
                // TakeAction's column has an empty header.
                List<GridColumnConfiguration> gridColumnConfiguration = new List<GridColumnConfiguration>{
                       GridColumnConfiguration.Simple( "PersonID", 0),
                       GridColumnConfiguration.Simple( "ExtendedCareParticipantID", 0),
                       GridColumnConfiguration.Simple( "Firstname", 50),
                       GridColumnConfiguration.Simple( "Lastname", 50),
                       GridColumnConfiguration.Simple( "Relation", 50),
                       GridColumnConfiguration.Simple( "ExtendedCareSessionTitle", 50),
                       GridColumnConfiguration.Simple( "ExtendedCareSessionID", 0),
                       GridColumnConfiguration.Simple( "Active", 20),
                       GridColumnConfiguration.Simple("TakeAction", 50, ""),
                    };
                // Both settings are read on each build, so changes take effect the next time this
                // layout is requested.
                var autoApproveDropInsOn = AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.GetValue();
                var autoApproveSignupsOn = AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.GetValue();
                // With both settings false the grid has 9 columns. With either one true a 10th,
                // TakeSecondAction, is appended last.
                if (autoApproveDropInsOn || autoApproveSignupsOn)
                    gridColumnConfiguration.Add(GridColumnConfiguration.Simple("TakeSecondAction", 50, ""));
                f.LayoutCommand = "MainSubForm";
                // This list is the same as MainForm's DataFields. It includes the action and
                // caption fields that the row buttons resolve by name.
                f.DataFields = new List<string> {
                        "ExtendedCareParticipantID",
                        "Firstname",
                        "Lastname",
                        "PersonID",
                        "IsParticipant",
                        "ViewNameForAction",
                        "CommandForAction",
                        "AppButtonTitle",
                        "ViewNameForSecondAction",
                        "CommandForSecondAction",
                        "AppSecondButtonTitle",
                        "Relation",
                        "ExtendedCareSessionTitle",
                        "ExtendedCareSessionID",
                        "Active"
						};
                f.ListenForDataChanges = true;
                // Checkmarks are hidden, but TakeAction and TakeSecondAction still require a
                // selected row.
                f.Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("Below are listed all persons related to you who are registered as an extended care participant"),
                         new GridConfiguration{
                            HideCheckmarks=true,
                            ColumnSetup = gridColumnConfiguration
                        }
                    };
                f.CssClass = "tw-portal-extended-care-grid";
                return f;
            }
        }

        /// <summary>
        /// Shows the person as a template of first and last name followed by two line breaks, then
        /// the session pick list. AutoApproveSignups and ExtendedCareSessionTitle are carried in
        /// DataFields but given no field of their own.
        /// </summary>
        public LayoutConfiguration NewForPortalForm
        {
            get
            {
                return new FormConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Enroll Participant"),
                    LayoutCommand = "NewForPortalForm",
                    DataFields = new List<string> { "ExtendedCareParticipantID", "PersonID", "Firstname", "Lastname",
                                    "ExtendedCareSessionID", "AutoApproveSignups", "ExtendedCareSessionTitle" },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                            ToolbarItemConfiguration.Action("SaveAndClose"),
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Items = new List<LayoutFieldConfiguration>
                        {
							FieldConfiguration.Auto("PersonID").WithTemplate("{{Firstname}} {{Lastname}}<br><br>"),
							FieldConfiguration.Auto("ExtendedCareSessionID")
                        },
                    CssClass = "tw-portal-extended-care-new-form",
                };
            }
        }

        /// <summary>
        /// Builds three boxes and a calendar subview, then places them in two equal 6-flex columns.
        /// The left column stacks instructions above the two signup boxes, and the calendar alone
        /// fills the right.
        /// </summary>
        public LayoutConfiguration EditForPortalForm
        {
            get
            {
                // Each item in the signup-config list renders as this 9-flex template plus a
                // 3-flex Signup button. The template's placeholders are properties of each list
                // item, not of the form record.
                var buttonRow = new Fast.Fields.Horizontal
                    {
                        {FieldConfiguration.TemplateField(@"<strong>
                                                                                {{#notEmpty Title}}{{Title}}{{/notEmpty}}{{#empty Title}}{{SignupModelCode}}{{/empty}}
                                                                                {{#notEmpty RatePerValue}}
                                                                                    ({{money RatePerValue}}{{#equal RatePerType 'PER_MINUTE'}} per minute{{/equal}}{{#equal RatePerType 'PER_HOUR'}} per hour{{/equal}}{{#equal RatePerType 'PER_OCCURRENCE'}} per day{{/equal}}{{#equal RatePerType 'PER_SESSION'}} per year{{/equal}}
                                                                                    <span data-rel='popover' data-trigger='hover' title='Rate Information' data-content='
                                                                                        {{#notEmpty SignupCutOffMinutes}}Signups less than {{SignupCutOffMinutes}} minutes before session are not accepted<br />{{/notEmpty}}
                                                                                        Rate: {{money RatePerValue}}{{#equal RatePerType 'PER_MINUTE'}} per minute{{/equal}}{{#equal RatePerType 'PER_HOUR'}} per hour{{/equal}}{{#equal RatePerType 'PER_OCCURRENCE'}} per day{{/equal}}{{#equal RatePerType 'PER_SESSION'}} per year{{/equal}}{{#notEmpty BillingMinimumMinutsPerSession}} (mininum billed: {{BillingMinimumMinutsPerSession}} minutes){{/notEmpty}}
                                                                                        {{#notEmpty OvertimeRatePerValue}}<br />Late Pickup Fee: {{money OvertimeRatePerValue}}{{#equal OvertimeRatePerType 'PER_MINUTE'}} per minute{{/equal}}{{#equal OvertimeRatePerType 'PER_HOUR'}} per hour{{/equal}}{{#equal OvertimeRatePerType 'PER_OCCURRENCE'}} per day{{/equal}}{{#equal OvertimeRatePerType 'PER_SESSION'}} per year{{/equal}}{{/notEmpty}}
                                                                                        {{#notEmpty NoShowFee}}<br />No Show Fee: {{money NoShowFee}}{{/notEmpty}}
                                                                                        {{#notEqual OptOutCutOffMinutes 0}}{{#notEqual OptOutFee 0}}<br /> Opting out (must opt out no later than {{OptOutCutOffMinutes}} min before session) incurs a {{money OptOutFee}} fee{{/notEqual}}{{/notEqual}}
                                                                                        {{#notEqual EarlyCancellationCutOffMinutes 0}}{{#notEqual EarlyCancellationFee 0}}<br />Canceling early (up to {{EarlyCancellationCutOffMinutes}} min before session) incurs a {{money EarlyCancellationFee}} fee{{/notEqual}}{{/notEqual}}
                                                                                        {{#notEqual LastMinuteCancellationCutOffMinutes 0}}{{#notEqual LastMinuteCancellationFee 0}}<br />Canceling last minute ({{LastMinuteCancellationCutOffMinutes}} min before session) incurs a {{money LastMinuteCancellationFee}} fee{{/notEqual}}{{/notEqual}}
                                                                                        '> <span class='icon-question-circle blue'></span>)</span>
                                                                                {{/notEmpty}}
                                                                            </strong>
                                                                            <div>{{Description}}</div>
                                                                            <div>For Session: {{ExtendedCareSessionTitle}}</div><hr/>"), 9},
                        {FieldConfiguration.Button("NewSignup"), 3},
                    };
                // The inline list is bound to ExtendedCareSessionSignupConfigs and repeats
                // buttonRow per entry, showing "None to display." when there are none.
                var eligableBox = new BoxFormConfiguration
                {
                    Collapsed = false,
                    Label = LabelConfiguration.TextOnly("Quick Signups"),
                    Items = new List<LayoutFieldConfiguration>
                            {
                                  new InlineListConfiguration{
                                      // Each entry gets the row-divider CSS class, which separates
                                      // the repeated button rows.
                                      EmptyTemplate = "None to display.",
            PropertyName = "ExtendedCareSessionSignupConfigs",
                                        Items = new List<LayoutFieldConfiguration>{
                                            new Fast.Horizontal( buttonRow ),
                                        },
                                      	ListItemCssClass = "tw-extended-care-row-divider",
                                  },
                            },
                    DataAwareness = new DataAwareChangeConfiguration
                    {
                        PropertyName = "ExtendedCareParticipantActive",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.EqualToValue,
                    }
                };
                // Shares the "Quick Signups" label with eligableBox but holds only a fixed notice.
                // It is the variant configured for ExtendedCareParticipantActive equal to false.
                var ineligableBox = new BoxFormConfiguration
                {
                    Collapsed = false,
                    Label = LabelConfiguration.TextOnly("Quick Signups"),
                    Items = new List<LayoutFieldConfiguration>
                            {
                                  FieldConfiguration.TemplateField("<strong>Participant is currently marked as Inactive and is ineligable for signups.</strong>")
                            },
                    DataAwareness = new DataAwareChangeConfiguration
                    {
                        PropertyName = "ExtendedCareParticipantActive",
                        Value = false,
                        Type = DataAwareChangeTypeEnum.EqualToValue,
                    }
                };
                // The only collapsible box on the form. It lists each entry of
                // ExtendedCareSessions with its Title and DescriptionSnippet, plus a fixed line
                // pointing the user to the calendar.
                var instructionsBox = new BoxFormConfiguration
                {
                    Collapsed = false,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Instructions"),
                    Items = new List<LayoutFieldConfiguration>
                            {
                                  new InlineListConfiguration{
                                      EmptyTemplate = "None to display.",
            PropertyName = "ExtendedCareSessions",
                                        Items = new List<LayoutFieldConfiguration>{
                                            FieldConfiguration.TemplateField(@"<h3>{{Title}}</h3><div>{{DescriptionSnippet}}</div>"),
                                            FieldConfiguration.TemplateField(@"Signup for a day of the week or last minute signup below.  Use the calendar to the right to signup for a single day and view days you've already signed-up for."),
                                        },
                                  },
                            },
                };
                // The window label is built from the session title and the participant's name.
                // Only Close is offered, since signups are made through the per-row NewSignup
                // buttons and the calendar rather than by saving this form.
                return new FormConfiguration
                {
                    LayoutCommand = "EditForPortalForm",
                    Label = LabelConfiguration.TextOnly("{{ExtendedCareSessionTitle}} for {{Firstname}} {{Lastname}}"),
                    ListenForDataChanges = true,
                    DataFields = new List<string> {"ExtendedCareSessionID",
                        "ExtendedCareParticipantID",
                        "Firstname",
                        "Lastname",
                        "ExtendedCareSessionTitle",
                        "ExtendedCareSessions",
                        "ExtendedCareSessionSignupConfigs",
                        "SignupCommand",
                        "SignupView",
                        "DescriptionSnippet",
                        "SignupInstructionsSnippet",
                        "CancellationInstructionsSnippet",
                        "ExtendedCareParticipantActive",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                            ToolbarItemConfiguration.Action("Close"),
                        },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(
                            new Fast.Fields.Horizontal
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>
                                {
                                    instructionsBox,
                                    eligableBox,
                                    ineligableBox,
                                }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>{
                                    SubviewConfiguration.Simple("Drop-In Signup Dates", typeof(ExtendedCareSingleParticipantCalendar),  "POPULATE"),
                                }).WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "ExtendedCareParticipantActive",
                                    Type = DataAwareChangeTypeEnum.EqualToValue,
                                    Value = true,
                                }),
                            })
                    },
                };
            }
        }
        #endregion
    }
}
