/*
 * Sets up the portal screens through which an extended-care participant is signed up for sessions
 * or single occurrences, opts out or back in, and views the status of a signup. Each
 * StateConfiguration names a Command and a LayoutCommand. Its Method is either an app method
 * invoked by name or a lambda that reads the incoming parameter bag and returns the values for the
 * form with that LayoutCommand. Forms list the DataFields they carry, and their toolbar items and
 * buttons refer to ActionConfiguration properties by Command string. Those actions call
 * ExtendedCareSignup.App methods by name. Because states, forms and actions are joined only by
 * matching strings, renaming any of them means changing every place that uses the string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views.Portals.ExtendedCare
{
    /// <summary>
    /// Each [DataField] property below is a value that states may return and forms may list; the
    /// StateConfiguration, ActionConfiguration and LayoutConfiguration properties further down make
    /// up the screens themselves.
    /// </summary>
    public class PublicExtendedCareSignupView : ViewConfiguration
    {
        /// <summary>
        /// Required person picker. Type-ahead is off, new entries are not allowed, and the existing
        /// display text comes from the PersonTitle property named in both the foreign key and
        /// JITDisplayPropertyName. New entries return their title from the Lastname, Firstname
        /// template, and edits open PersonView.NiceView.
        /// </summary>
        [DataField]
        [Galsanex.Common.Lib.Application.IsRequired]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [PicklistField(TurnOffTypeAhead = true,
                        PicklistName = typeof(Person.PersonPickListWithPersonIDSearch),
                        Mode = PicklistMode.SearchableListWithModalEditor,
                        JITDisplayPropertyName = "PersonTitle",
                        AllowNew = false,
                        FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}",
                        FinderEditType = typeof(PersonView.NiceView))]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Set to true only by NewSingleOccurrenceSignup, when the signup count has reached
        /// capacity. NewSingleOccurrenceSignupForm uses it to pick its heading and to hide the
        /// OptInOccurrence button.
        /// </summary>
        [DataField]
        public bool IsFull { get; set; }

        /// <summary>
        /// Filled by NewSingleOccurrenceSignup with either "Signups Available" or an "N of M slots"
        /// text. It stays unset when the occurrence has no capacity value or is full.
        /// </summary>
        [DataField]
        public string CountDescription { get; set; }
        /// <summary>
        /// Holds HTML from Snippet.App.GetHtml and is rendered through a template, so DoNotEncode
        /// keeps the markup from being escaped.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string DescriptionSnippet { get; set; }

        /// <summary>
        /// Both portal signup lambdas throw when this is missing from the parameter bag.
        /// IsParticipant is also derived from it.
        /// </summary>
        [DataField]
        public Guid ExtendedCareParticipantID { get; set; }

        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }

        /// <summary>
        /// Built by DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo from an occurrence's begin
        /// and end times in the three single-occurrence states.
        /// </summary>
        [DataField]
        public string DateDescription { get; set; }

        /// <summary>
        /// Computed and read-only. MainForm lists it among its DataFields, so it travels with the
        /// form data.
        /// </summary>
        [DataField]
        public bool IsParticipant
        {
            get
            {
                // Reads the raw "ExtendedCareParticipantID" value from the transform object, not
                // the property above, so it reflects whatever data the view was filled with.
                var obj = GetFromTransformObject<Guid?>("ExtendedCareParticipantID");
                // Both null and Guid.Empty count as not a participant. For example, a missing
                // value gives false, all zeros gives false, and any other Guid gives true.
                if (obj.HasValue && obj.Value != Guid.Empty)
                    return true;
                return false;
            }
        }

        [DataField]
        public string ViewNameForAction { get; set; }

        [DataField]
        public string CommandForAction { get; set; }

        [DataField]
        public string AppButtonTitle { get; set; }

        [DataField]
        public string Relation { get; set; }


        /// <summary>
        /// Drop-down-only session picker. The label template fills in the participant's first and
        /// last name. OccurrenceID's picklist takes this property as its dynamic filter, so
        /// changing it changes which occurrences are offered.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList),
                       Mode = PicklistMode.DDLOnly)]
        [NiceName("Session to enroll {{Firstname}} {{Lastname}} in",
            "You can enroll participants in more than one session by Viewing thier signups")]
        [DataField]
        public Guid ExtendedCareSessionID { get; set; }

        /// <summary>
        /// Despite its name, the portal signup lambdas put the signup config's title here, not the
        /// session's. It is an empty string when no ExtendedCareSessionSignupConfigID was given.
        /// </summary>
        [DataField]
        [NiceName("Session")]
        public string ExtendedCareSessionTitle { get; set; }

        /// <summary>
        /// BoolDisplay gives the labels shown for true, false and an unknown value.
        /// </summary>
        [NiceName("Auto Approve Signups")]
        [DataField]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool AutoApproveSignups { get; set; }

        [DataField]
        public Guid SignupInstructionsSnippetID { get; set; }

        /// <summary>
        /// Rendered unencoded for the same reason as DescriptionSnippet; both signup-for-portal
        /// states fill it from the session's SignupInstructionsSnippetID.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string SignupInstructionsSnippet { get; set; }

        /// <summary>
        /// Receives the session's own title in both signup-for-portal states, shown in the "Signup
        /// for:" headings.
        /// </summary>
        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// Drop-down-only occurrence picker. DynamicPropertyName points it at
        /// ExtendedCareSessionID, whose value the session-filtered picklist searches by. New
        /// occurrences are not allowed, and edits open OccurrenceView.
        /// </summary>
        [PicklistField(FinderEditType = typeof(OccurrenceView),
                    PicklistName = typeof(Occurrence.OccurrencePickListWithExtendedCareSessionIDSearch),
                    Mode = PicklistMode.DDLOnly,
                    AllowNew = false,
                    DynamicPropertyName = "ExtendedCareSessionID")]
        [DataField]
        public Guid OccurrenceID { get; set; }

        /// <summary>
        /// Set to true by NewSingleSignupForPortal and carried in that form's DataFields alongside
        /// the occurrence picker.
        /// </summary>
        [DataField]
        public bool OnlyShowFutureOccurrences { get; set; }

        /// <summary>
        /// Holds the readable label that UserAdminForPortal maps from the signup's stored
        /// attendance code.
        /// </summary>
        [DataField]
        public string AttendanceType { get; set; }

        [DataField]
        public string ExtendedCareSessionSignupConfigTitle { get; set; }

        /// <summary>
        /// RatePerType and RatePerValue are copied straight from the signup's config in
        /// UserAdminForPortal.
        /// </summary>
        [DataField]
        public string RatePerType { get; set; }

        [DataField]
        public int RatePerValue { get; set; }

        [DataField]
        public Guid ExtendedCareSignupID { get; set; }

        /// <summary>
        /// Filled by NewMultiSignupForPortal with occurrences starting at or after the computed
        /// cutoff, each with DateDisplay already set for the template loop.
        /// </summary>
        [DataField]
        public List<Occurrence.Full> Occurrences { get; set; }

        /// <summary>
        /// Comes from the session's CancellationInstructionsSnippet and is shown as raw HTML on the
        /// opt-out form.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CancellationInstructions { get; set; }

        /// <summary>
        /// Default state. It invokes ExtendedCareSignup.App.GetByExtendedCareParticipantID by name,
        /// so the string must match a method on that type, and the result is shown with MainForm.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "Main",
                    LayoutCommand = "MainForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareParticipantID"),
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) }
                };
            }
        }

        /// <summary>
        /// Loads the header data for a single signup. The participant and session IDs are checked
        /// before any lookup, so a missing ID throws before the session is fetched.
        /// </summary>
        public StateConfiguration NewSingleSignupForPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewSingleSignupForPortal",
                    LayoutCommand = "NewSingleSignupForPortalForm",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // GetValueOr returns the given null default when the key is absent, which
                        // the HasValue check turns into an exception.
                        var participantID = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                        if (!participantID.HasValue) throw new Exception("An ExtendedCareParticipantID was not provided! Please contact technical support.");
                        ExtendedCareSession session = null;
                        var sessionID = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                        if (!sessionID.HasValue) throw new Exception("No ExtendedCareSessionID Provided.");
                        // The session supplies the title and both snippet IDs used in the result
                        // below.
                        session = ExtendedCareSession.App.Get(sessionID.Value);

                        // Starts as an empty string so the form label still renders when no config
                        // ID is supplied; a supplied ID replaces it with that config's Title.
                        var configTitle = "";
                        var configID = p.GetValueOr<Guid?>("ExtendedCareSessionSignupConfigID", null);
                        if (configID.HasValue)
                        {
                            configTitle = ExtendedCareSessionSignupConfig.App.Get(configID.Value).Title;
                        }
                        // The anonymous object's property names must match
                        // NewSingleSignupForPortalForm's DataFields, because the form is bound by
                        // name. OnlyShowFutureOccurrences is always true from this state.
                        return new
                        {
                            Firstname = p.GetValueOr<string>("Firstname", null),
                            Lastname = p.GetValueOr<string>("Lastname", null),
                            Title = session.Title,
                            SignupInstructionsSnippet = Snippet.App.GetHtml(session.SignupInstructionsSnippetID),
                            DescriptionSnippet = Snippet.App.GetHtml(session.DescriptionSnippetID),
                            ExtendedCareSessionTitle = configTitle,
                            ExtendedCareSessionID = sessionID.Value,
                            OnlyShowFutureOccurrences = true
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Same validation and header lookups as NewSingleSignupForPortal. It also builds the list
        /// of upcoming occurrences that NewMultiSignupForPortalForm lists before SaveAndClose is
        /// pressed.
        /// </summary>
        public StateConfiguration NewMultiSignupForPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewMultiSignupForPortal",
                    LayoutCommand = "NewMultiSignupForPortalForm",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var participantID = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                        if (!participantID.HasValue) throw new Exception("An ExtendedCareParticipantID was not provided! Please contact technical support.");
                        ExtendedCareSession session = null;
                        var sessionID = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                        if (!sessionID.HasValue) throw new Exception("No ExtendedCareSessionID Provided.");
                        session = ExtendedCareSession.App.Get(sessionID.Value);

                        var configTitle = "";
                        var configID = p.GetValueOr<Guid?>("ExtendedCareSessionSignupConfigID", null);
                        if (configID.HasValue)
                        {
                            configTitle = ExtendedCareSessionSignupConfig.App.Get(configID.Value).Title;
                        }

                        // The client-local current time is passed through MakeStartDate and then
                        // converted to UTC. That UTC value is the cutoff compared against each
                        // occurrence's BeginDateTime below.
                        var now = ClientSettingsHelper.ClientNow().MakeStartDate().ToUniversalTime();
                        // This calls the same RunSignupsForPortal method that the SaveAndClose
                        // action invokes, here with null, 0 and true as the trailing arguments.
                        // Its Data is read as a list of full occurrences.
                        var occurrences = ExtendedCareSignup.App.RunSignupsForPortal(sessionID.Value, configID.Value,
                            participantID.Value, null, 0, true).Data as List<Occurrence.Full>;
                        // Keeps only occurrences that begin at or after the cutoff. For example,
                        // with a cutoff of 05:00 UTC, an occurrence beginning at 04:59 UTC that
                        // day is dropped and one beginning at 05:00 is kept.
                        occurrences = occurrences.Where(o => o.BeginDateTime >= now).ToList();
                        // DateDisplay is filled on each kept occurrence because the multi-signup
                        // template prints that field inside its each loop.
                        foreach(var occurrence in occurrences)
                        {
                            occurrence.DateDisplay = 
                                DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo(occurrence.BeginDateTime,
                                                                     occurrence.EndDateTime);
                        }

                        // Carries no session or participant IDs, unlike the single-signup result;
                        // Occurrences supplies both the listed dates and the count shown in the
                        // heading.
                        var obj = new
                        {
                            Firstname = p.GetValueOr<string>("Firstname", null),
                            Lastname = p.GetValueOr<string>("Lastname", null),
                            Title = session.Title,
                            SignupInstructionsSnippet = Snippet.App.GetHtml(session.SignupInstructionsSnippetID),
                            DescriptionSnippet = Snippet.App.GetHtml(session.DescriptionSnippetID),
                            ExtendedCareSessionTitle = configTitle,
                            Occurrences = occurrences
                        };
                        return obj;
                    })
                };
            }
        }
        /// <summary>
        /// Prepares the single-day signup screen from an occurrence summary. It returns the
        /// incoming parameter bag with display fields added, rather than a new object.
        /// </summary>
        public StateConfiguration NewSingleOccurrenceSignup
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewSingleOccurrenceSignup",
                    LayoutCommand = "NewSingleOccurrenceSignupForm",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var occurrenceID = p.GetValueOr<Guid?>("OccurrenceID", null);
                        if (!occurrenceID.HasValue) throw new Exception("An OccurrenceID is required but was not provided.");
                        var extendedCareSessionID = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                        if (!extendedCareSessionID.HasValue) throw new Exception("An ExtendedCareSessionID is required but was not provided.");
                        // The summary supplies Capacity, SignupsCount and the begin and end times
                        // used below.
                        var summary = ExtendedCareSignup.App.GetOccurrenceSignupSummary(extendedCareSessionID.Value, occurrenceID.Value);
                        // A capacity value with zero signups, or a capacity of zero, shows
                        // "Signups Available". With no capacity value, neither IsFull nor
                        // CountDescription is set, so the form shows the signup question with no
                        // count.
                        if(summary.Capacity.HasValue && (summary.SignupsCount == 0 || summary.Capacity == 0))
                            p["CountDescription"] = "Signups Available";
                        else if(summary.Capacity.HasValue)
                        {
                            // For example, capacity 10 with 10 signups sets IsFull, which hides
                            // the button, while capacity 10 with 3 signups gives "7 of 10 slots
                            // still available."
                            if (summary.SignupsCount >= summary.Capacity.Value)
                                p["IsFull"] = true;
                            else
                                p["CountDescription"] = string.Format("{0} of {1} slots still available.", summary.Capacity.Value - summary.SignupsCount, summary.Capacity);
                        }
                        // Set in every branch, including the full case, because both template
                        // headings use DateDescription.
                        p["DateDescription"] = DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo(summary.BeginDateTime,
                                                                     summary.EndDateTime);
                        // Returning p keeps the incoming ExtendedCareSessionID,
                        // ExtendedCareParticipantID and OccurrenceID in place for the form's
                        // DataFields and the OptInOccurrence action.
                        return p;
                    })
                };
            }
        }
        /// <summary>
        /// Both IDs are required here, unlike the opt-back-in state. The session provides the
        /// cancellation text and the occurrence provides the date.
        /// </summary>
        public StateConfiguration OptOutSingleOccurrenceSignup
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "OptOutSingleOccurrenceSignup",
                    LayoutCommand = "OptOutSingleOccurrenceSignupForm",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var occurrenceID = p.GetValueOr<Guid?>("OccurrenceID", null);
                        if (!occurrenceID.HasValue) throw new Exception("An OccurrenceID is required but was not provided.");
                        var extendedCareSessionID = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                        if (!extendedCareSessionID.HasValue) throw new Exception("An ExtendedCareSessionID is required but was not provided.");
                        var sessionSummary = ExtendedCareSession.App.GetFull(extendedCareSessionID.Value);
                        // Copied as given from the session's full record and shown unencoded
                        // through CancellationInstructions.
                        p["CancellationInstructions"] = sessionSummary.CancellationInstructionsSnippet;
                        var occSummary = Occurrence.App.Get(occurrenceID.Value);
                        p["DateDescription"] = DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo(occSummary.BeginDateTime,
                                                                     occSummary.EndDateTime);
                        return p;
                    })
                };
            }
        }
        /// <summary>
        /// Only the OccurrenceID is required, because this screen shows just the date and an OptIn
        /// button.
        /// </summary>
        public StateConfiguration OptBackInSingleOccurrenceSignup
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "OptBackInSingleOccurrenceSignup",
                    LayoutCommand = "OptBackInSingleOccurrenceSignupForm",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var occurrenceID = p.GetValueOr<Guid?>("OccurrenceID", null);
                        if (!occurrenceID.HasValue) throw new Exception("An OccurrenceID is required but was not provided.");
                        var occSummary = Occurrence.App.Get(occurrenceID.Value);
                        p["DateDescription"] = DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo(occSummary.BeginDateTime,
                                                                     occSummary.EndDateTime);
                        return p;
                    })
                };
            }
        }


        /// <summary>
        /// Shows a signup's current status and rate, driven by ExtendedCareSignupID, which must be
        /// present or the lambda throws.
        /// </summary>
        public StateConfiguration UserAdminForPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "UserAdminForPortal",
                    LayoutCommand = "UserAdminForPortalForm",
                    Method =
                        MethodConfiguration.LambdaMethod((x) =>
                            {
                                var signupID = x.GetValueOr<Guid?>("ExtendedCareSignupID", null);
                                if(!signupID.HasValue)
                                    throw new Exception("ExtendedCareSignupID Required");
                                var signup = ExtendedCareSignup.App.Get(signupID.Value);
                                var attendanceType = "";
                                // The codes are compared with ordinal, case-sensitive string
                                // equality. Any code not listed, including null, falls through to
                                // the final else label.
                                if (signup.AttendanceType == "SIGNED_UP")
                                    attendanceType = "Signed Up";
                                else if (signup.AttendanceType == "OPT_OUT")
                                    attendanceType = "Opted Out";
                                else if (signup.AttendanceType == "CHECKED_IN")
                                    attendanceType = "Checked In";
                                else if (signup.AttendanceType == "CHECKED_OUT")
                                    attendanceType = "Checked Out";
                                else if (signup.AttendanceType == "NO_SHOW")
                                    attendanceType = "No Show";
                                else if (signup.AttendanceType == "WAITLIST")
                                    attendanceType = "Waitlisted";
                                else attendanceType = "Available Singup";
                                // The config is looked up from the signup's own
                                // ExtendedCareSessionSignupConfigID, not from any value in the
                                // parameter bag.
                                var config = ExtendedCareSessionSignupConfig.App.GetWithMeta(signup.ExtendedCareSessionSignupConfigID);
                                // ExtendedCareSignupID is returned again so it stays among
                                // UserAdminForPortalForm's DataFields, where its OptOut and OptIn
                                // toolbar actions run.
                                return new
                                    {
                                        AttendanceType = attendanceType,
                                        RatePerType = config.RatePerType,
                                        RatePerValue = config.RatePerValue,
                                        ExtendedCareSignupID = signup.ExtendedCareSignupID,
                                    };
                            }
                        )
                };
            }
        }

        /// <summary>
        /// Built by ActionLibrary.Close; every form in this view puts it on its top toolbar.
        /// </summary>
        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        /// <summary>
        /// Used on both portal signup forms. It invokes RunSignupsForPortal by name, marks the data
        /// changed and no longer dirty, requires a selection (auto-selecting the first), and closes
        /// the form.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveAndClose",
                    Label = LabelConfiguration.TextAndIcon("Save And Close", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "RunSignupsForPortal"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true
                };
            }
        }

        /// <summary>
        /// Toolbar action on UserAdminForPortalForm; it calls ExtendedCareSignup.App.OptOut with
        /// the same selection, dirty-reset and close settings as SaveAndClose.
        /// </summary>
        public ActionConfiguration OptOut
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "OptOut",
                    Label = LabelConfiguration.TextAndIcon("Opt Out", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "OptOut"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true
                };
            }
        }
        /// <summary>
        /// Appears both on UserAdminForPortalForm's toolbar and as the button on
        /// OptBackInSingleOccurrenceSignupForm, so it serves both screens through
        /// ExtendedCareSignup.App.OptIn.
        /// </summary>
        public ActionConfiguration OptIn
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "OptIn",
                    Label = LabelConfiguration.TextAndIcon("Opt In", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "OptIn"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true
                };
            }
        }
        /// <summary>
        /// Labelled "Sign Up" but invokes OptInViaOccurrence. NewSingleOccurrenceSignupForm hides
        /// its button whenever IsFull is "true".
        /// </summary>
        public ActionConfiguration OptInOccurrence
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "OptInOccurrence",
                    Label = LabelConfiguration.TextAndIcon("Sign Up", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "OptInViaOccurrence"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true
                };
            }
        }
        /// <summary>
        /// Calls the same OptOut app method as the OptOut action but with a delete icon, and is the
        /// button on OptOutSingleOccurrenceSignupForm.
        /// </summary>
        public ActionConfiguration OptOutOccurrence
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "OptOutOccurrence",
                    Label = LabelConfiguration.TextAndIcon("Opt Out", "tw-icon-delete"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "OptOut"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true
                };
            }
        }

        /// <summary>
        /// Form for the Main state. ListenForDataChanges lets it react to data changes. The grid's
        /// PersonID and ExtendedCareSignupID columns have width 0, while the name columns get 50
        /// each.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MainForm",
                    DataFields = new List<string>()
                        {
                            "ExtendedCareParticipantID",
                            "Firstname",
                            "Lastname",
                            "PersonID",
                            "IsParticipant",
                            "ViewNameForAction",
                            "CommandForAction",
                            "AppButtonTitle",
                            "Relation"
                        },
                    Label = LabelConfiguration.TextOnly("Extended Care Participant Main Form"),
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("Below are listed all persons related to you who are registered as an extended care participant"),
                            new GridConfiguration()
                                {
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>()
                                        {
                                            GridColumnConfiguration.Simple("PersonID", 0),
                                            GridColumnConfiguration.Simple("ExtendedCareSignupID", 0),
                                            GridColumnConfiguration.Simple("Firstname", 50),
                                            GridColumnConfiguration.Simple("Lastname", 50),
                                        }
                                },
                        }
                };
            }
        }

        /// <summary>
        /// Only OccurrenceID is an editable field; the other DataFields are shown through templates
        /// or just travel with the form. The two snippet templates insert the unencoded HTML first,
        /// followed by the session title heading.
        /// </summary>
        public LayoutConfiguration NewSingleSignupForPortalForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NewSingleSignupForPortalForm",
                    DataFields = new List<string>()
                                {
                                    "Firstname",
                                    "Lastname",
                                    "ExtendedCareSessionTitle",
                                    "SignupInstructionsSnippet",
                                    "Title",
                                    "DescriptionSnippet",
                                    "ExtendedCareSessionID",
                                    "OnlyShowFutureOccurrences"
                                },
                    TopToolbar = new List<ToolbarItemConfiguration>
                            {
                                ToolbarItemConfiguration.Action("SaveAndClose"),
                                ToolbarItemConfiguration.Action("Close"),
                            },
                    Label = LabelConfiguration.TextOnly("Single Signup {{Firstname}} {{Lastname}} for {{ExtendedCareSessionTitle}}"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"{{SignupInstructionsSnippet}}"),
                        FieldConfiguration.TemplateField(@"{{DescriptionSnippet}}"),
                        FieldConfiguration.TemplateField(@"<h5>Signup for: {{Title}}</h5>"),
                        FieldConfiguration.Auto("OccurrenceID")
                    }
                };
            }
        }

        /// <summary>
        /// All content is one template. Occurrences.length gives the count in the heading, and each
        /// occurrence's DateDisplay fills one col-xs-2 cell in the row.
        /// </summary>
        public LayoutConfiguration NewMultiSignupForPortalForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NewMultiSignupForPortalForm",
                    DataFields = new List<string>()
                                {
                                    "Firstname",
                                    "Lastname",
                                    "ExtendedCareSessionTitle",
                                    "SignupInstructionsSnippet",
                                    "Title",
                                    "DescriptionSnippet",
                                    
                                    "Occurrences"
                                },
                    TopToolbar = new List<ToolbarItemConfiguration>
                            {
                                ToolbarItemConfiguration.Action("SaveAndClose"),
                                ToolbarItemConfiguration.Action("Close"),
                            },
                    Label = LabelConfiguration.TextOnly("Multi Signup {{Firstname}} {{Lastname}} for {{ExtendedCareSessionTitle}}"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"<h3>Signup for: {{Title}}</h3>
                                                            {{SignupInstructionsSnippet}}<br/>
                                                            {{DescriptionSnippet}}<br/>
                                                            <h4>Signup Dates ({{Occurrences.length}} total):</h4>
                                                            <div class=""row"">
                                                            {{#each Occurrences}}
                                                                <div class=""col-xs-2"">{{DateDisplay}}</div>
                                                            {{/each}}
                                                            </div>")
                    }
                };
            }
        }

        /// <summary>
        /// The empty label and the empty second template leave only the status heading above the
        /// OptOut, OptIn and Close toolbar buttons.
        /// </summary>
        public LayoutConfiguration UserAdminForPortalForm
        {
            get
            {
                return new FormConfiguration()
                    {
                        LayoutCommand = "UserAdminForPortalForm",
                        DataFields = new List<string>()
                            {
                                "AttendanceType",
                                "ExtendedCareSignupID",
                                "RatePerType",
                                "RatePerValue"
                            },
                        TopToolbar = new List<ToolbarItemConfiguration>
                            {
                                ToolbarItemConfiguration.Action("OptOut"),
                                ToolbarItemConfiguration.Action("OptIn"),
                                ToolbarItemConfiguration.Action("Close"),
                            },
                        Label = LabelConfiguration.TextOnly(""),
                        Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h4>Current Signup Status: {{AttendanceType}}"),
                                FieldConfiguration.TemplateField(""),
                            }
                    };
            }
        }

        /// <summary>
        /// The template shows either the "is full" message or the signup question, depending on
        /// IsFull. When NewSingleOccurrenceSignup never sets IsFull, it stays at its default of
        /// false, so the question and button appear.
        /// </summary>
        public LayoutConfiguration NewSingleOccurrenceSignupForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NewSingleOccurrenceSignupForm",
                    DataFields = new List<string>()
                        {
                            "ExtendedCareSessionID",
                            "ExtendedCareParticipantID",
                            "OccurrenceID",
                            "DateDescription",
                            "IsFull",
                            "CountDescription"
                        },
                    Label = LabelConfiguration.TextOnly("Single Day Signup"),
                    CssClass = "tw-portal-extended-signup-view-form",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(
@"{{#if IsFull}}<h3>{{DateDescription}} is full and cannot accept further signups.{{/if}}
                                                            {{#unless IsFull}}<h3>Signup for {{DateDescription}}?</h3>{{/unless}}"),
                            FieldConfiguration.Button("OptInOccurrence").WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "IsFull",
                                    Value = "true",
                                    Type = DataAwareChangeTypeEnum.VisibilityOff
                                })
                        }
                };
            }
        }

        /// <summary>
        /// ExtendedCareSignupID is not set by the OptOutSingleOccurrenceSignup lambda, so it comes
        /// from the incoming parameter bag that the lambda returns. CancellationInstructions is
        /// inserted unencoded between the heading and the OptOutOccurrence button.
        /// </summary>
        public LayoutConfiguration OptOutSingleOccurrenceSignupForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "OptOutSingleOccurrenceSignupForm",
                    DataFields = new List<string>()
                        {
                            "ExtendedCareSignupID",
                            "DateDescription",
                            "CancellationInstructions",
                        },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Label = LabelConfiguration.TextOnly("Existing Signup"),
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(
@"<h3>Signed up for {{DateDescription}}</h3>"),
                            FieldConfiguration.TemplateField(
@"{{CancellationInstructions}}"),
                            FieldConfiguration.Button("OptOutOccurrence")
                        }
                };
            }
        }

        /// <summary>
        /// Reuses the general OptIn action as its only button; its DataFields carry the signup and
        /// occurrence IDs passed in with the request.
        /// </summary>
        public LayoutConfiguration OptBackInSingleOccurrenceSignupForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "OptBackInSingleOccurrenceSignupForm",
                    DataFields = new List<string>()
                        {
                            "ExtendedCareSignupID",
                            "OccurrenceID",
                            "DateDescription"
                        },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Label = LabelConfiguration.TextOnly("Opt-In to Signup"),
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(@"<h3>Opt Back into {{DateDescription}}?</h3>"),
                            FieldConfiguration.Button("OptIn")
                        }
                };
            }
        }
    }
}
