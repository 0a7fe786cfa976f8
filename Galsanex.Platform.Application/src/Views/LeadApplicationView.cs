/*
 * Configures a back-office screen for lead applications declaratively. Data-field properties
 * describe one application row, while the state, action, layout and link properties return
 * configuration objects that tie a command to a layout command and a method. A state such as
 * MoveApplication or ViewForPortal loads a record whose field names match the DataFields of the
 * layout that shares its LayoutCommand. An action such as DoMoveApplication then writes the change
 * back through the App classes. Several properties start from another property and override a few
 * members, so edits to the source carry over. The ForMultiPartFormInstance, ForPerson and ForLead
 * regions repeat one scoped grid recipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Validation;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew;
using System.Data.Linq;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Net;
using Galsanex.Common.Lib.Data;



namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Back-office view over LeadApplication records: a full grid with filters and bulk downloads,
    /// an edit form with a progress panel, a family-portal state with claim handling, guardian
    /// impersonation, and grids scoped to one lead, responsible person or form instance.
    /// </summary>
    public class LeadApplicationView : CrudViewBaseSimple<LeadApplication, LeadApplication.Full, LeadApplication.App, tw_LeadApplication, Guid>
    {

        /// <summary>
        /// AdjustEditFormDataFields adds InvoiceID to the edit form's data fields, next to
        /// HasNoPayment, so the loaded edit record carries the invoice ID. No template in this view
        /// prints it directly.
        /// </summary>
        [DataField]
        public Guid? InvoiceID { get; set; }


        /// <summary>
        /// AdjustGridColumns appends this as the last column of the full grid at width 200, after
        /// all the other columns, so each application row shows the title of its form there.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Multi Page Form")]
        public String MultiPartFormTitle { get; set; }
        /// <summary>
        /// This is not shown as a column. AdjustGridDataFields adds it to the grid data so that the
        /// 'By Multi Page Form' picklist filter in AdjustGridForm has a matching field, and that
        /// filter names this property through nameof. Renaming the property therefore also renames
        /// the filter's key.
        /// </summary>
        [DataField]
        public Guid? MultiPartFormID { get; set; }

        /// <summary>
        /// MustClaim, AlreadyClaimed and AllowEdit are read from the transformed row, not from the
        /// ResponsiblePersonID property. For a logged-in person exactly one of them is true. With
        /// nobody logged in all three are false.
        /// </summary>
        [DataField]
        public Boolean MustClaim
        {
            get
            {
                // The logged-in person is fetched on every read of the flag, so the same row gives
                // different answers to different viewers. The flag depends on the request as much
                // as on the row.
                var loggedInPerson = Person.App.GetLoggedInPerson();
                if (loggedInPerson != null)
                {
                    // Case: no ResponsiblePersonID on the row means nobody has claimed it, so the
                    // viewer must claim before editing.
                    if (null == GetFromTransformObject<Guid?>("ResponsiblePersonID"))
                        return true;
                }
                // This is reached when nobody is logged in or when the row already has a claimant.
                // The claimed cases are reported by AlreadyClaimed or AllowEdit instead, which
                // keeps the three flags mutually exclusive for a logged-in viewer.
                return false;
            }
        }

        /// <summary>
        /// ViewForPortalForm lists this flag, with MustClaim and AllowEdit, among its DataFields,
        /// and its data-aware containers test the flags by those names. The property names and the
        /// form's strings must stay in agreement.
        /// </summary>
        [DataField]
        public Boolean AlreadyClaimed
        {
            get
            {
                // Each of the three claim flags repeats this lookup instead of sharing one result,
                // so reading all three flags for one row runs it three times.
                var loggedInPerson = Person.App.GetLoggedInPerson();
                if (loggedInPerson != null)
                {
                    // Example: on a row claimed by person A, this returns false and AllowEdit
                    // returns true while A is viewing. When any other logged-in person views the
                    // same row, this returns true and AllowEdit returns false.
                    var responsiblePersonID = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    // Case: the application is claimed by someone other than the viewer.
                    // ViewForPortalForm then shows the "already claimed" block.
                    if (responsiblePersonID.HasValue && responsiblePersonID.Value != loggedInPerson.PersonID)
                        return true;
                }
                // An unclaimed row also falls through to false here, because MustClaim is the flag
                // that reports that case.
                return false;
            }
        }

        /// <summary>
        /// The Claim action on ViewForPortalForm sets Refresh and CausesDataChange, so this flag is
        /// read again after a claim. It turns true once the row's claimant equals the viewer's
        /// PersonID, and the runtime form then takes the place of the claim prompt.
        /// </summary>
        [DataField]
        public Boolean AllowEdit
        {
            get
            {
                var loggedInPerson = Person.App.GetLoggedInPerson();
                if (loggedInPerson != null)
                {
                    var responsiblePersonID = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    // Case: only the claimant may edit. This flag gates the runtime form subview
                    // in ViewForPortalForm.
                    if (responsiblePersonID.HasValue && responsiblePersonID.Value == loggedInPerson.PersonID)
                        return true;
                }
                // No viewer, no claimant and a different claimant all end here, so in each of
                // those cases the runtime form stays hidden on the portal.
                return false;
            }
        }

        /// <summary>
        /// LeadFirstname and LeadLastname fill the portal form's label, 'Application for' followed
        /// by the two names, and the first line of the portal header block.
        /// </summary>
        [DataField]
        public String LeadFirstname { get; set; }
        [DataField]
        public String LeadLastname { get; set; }
        /// <summary>
        /// The portal header prints ProgramTitle and SuperTermTitle on one line, joined by a
        /// hyphen.
        /// </summary>
        [DataField]
        public String ProgramTitle { get; set; }
        [DataField]
        public String SuperTermTitle { get; set; }


        /// <summary>
        /// AdjustGridColumns re-points the full grid's LeadTitle column at this property, so the
        /// 'Lead' column shows GridName. GridInitialSort and the edit-form label still use
        /// LeadTitle.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead")]
        public String GridName { get; set; }

        /// <summary>
        /// AdjustEditFormDataFields adds this to the edit form's data, where the Custom Application
        /// Fields and Custom Form Fields subviews sit. Those subviews map LeadApplicationID to
        /// ParentID rather than using this value.
        /// </summary>
        [DataField]

        public Guid? MetaDataGroupID { get; set; }
        #region Progress Screen

        /// <summary>
        /// The unofficial PDF's file name template reads {{PublicDisplayTitle}}. DownloadAsPdf sets
        /// that parameter itself in its templating step, so the file name does not depend on the
        /// value loaded into this field.
        /// </summary>
        [DataField]
        public String PublicDisplayTitle { get; set; }

        /// <summary>
        /// ProgressForm shows the 'Send Application Back to Portal' button only when this is true
        /// and ProgressMode is 'Completed'. The button posts this row's LeadApplicationID to the
        /// Reset action.
        /// </summary>
        [DataField]
        public Boolean HasNoPayment { get; set; }


        /// <summary>
        /// ProgressForm prints 'Claimed by' followed by this name, or the 'not been claimed yet'
        /// sentence when it is empty, so on the back-office side the name is what shows the claim.
        /// </summary>
        [DataField]
        public String ResponsiblePersonName { get; set; }

        /// <summary>
        /// AdjustGridColumns inserts CompletedOn right after DateOfApplication in the full grid.
        /// Any non-empty value here makes ProgressMode 'Completed', whatever the other two dates
        /// hold.
        /// </summary>
        [DataField]
        [Sortable]
        [ManagedDate]
        public String CompletedOn { get; set; }

        /// <summary>
        /// ProgressForm prints this date only in the 'Started' branch, formatted as 'mm/dd/Y'. Once
        /// CompletedOn or CanceledOn is filled, it is no longer shown.
        /// </summary>
        [DataField]
        [ManagedDate]
        public String StartedOn { get; set; }

        /// <summary>
        /// A non-empty value gives ProgressMode 'Canceled' only while CompletedOn is empty.
        /// ProgressForm then prints 'Canceled on' with this date.
        /// </summary>
        [DataField]
        [ManagedDate]
        public String CanceledOn { get; set; }

        /// <summary>
        /// ProgressForm prints the signature only inside the 'Completed' branch and falls back to
        /// 'None.' when the value is empty.
        /// </summary>
        [DataField]
        public String Signature { get; set; }

        /// <summary>
        /// This is also shown only for completed applications, as a date in 'mm/dd/Y' form, or as
        /// 'None.' when empty.
        /// </summary>
        [DataField]
        [ManagedDate]
        public String SignatureDate { get; set; }

        /// <summary>
        /// The status is derived, not stored, with precedence Completed &gt; Canceled &gt; Started
        /// &gt; None. A row with both CompletedOn and CanceledOn set reads "Completed".
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Status")]
        public String ProgressMode
        {
            // Example: with CompletedOn and CanceledOn empty and StartedOn filled, the result is
            // 'Started'. Filling CanceledOn as well gives 'Canceled', and filling CompletedOn on
            // top gives 'Completed'. Any non-empty string counts, because no date is parsed or
            // checked.
            get
            {
                // The dates are read from the transformed row as strings, and the status is driven
                // only by whether each is empty.
                String completedOn = GetFromTransformObject<String>("CompletedOn");
                String startedOn = GetFromTransformObject<String>("StartedOn");
                String canceledOn = GetFromTransformObject<String>("CanceledOn");

                // ProgressForm compares against these exact strings ('None', 'Started',
                // 'Completed', 'Canceled'). Renaming one here silently hides its branch in the
                // template.
                if (!String.IsNullOrEmpty(completedOn))
                    return "Completed";
                else if (!String.IsNullOrEmpty(canceledOn))
                    return "Canceled";
                else if (!String.IsNullOrEmpty(startedOn))
                    return "Started";
                else
                    return "None";
            }
        }

        #endregion Progress Screen

        /// <summary>
        /// It is offered from LeadsWithoutApplicationsPickList on MoveApplicationForm and posted to
        /// DoMoveApplication, which takes its value as the ID of the lead that will own the
        /// application.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadsWithoutApplicationsPickList), Mode = PicklistMode.SingleSelectEditable)]
        [DataField]
        [NiceName("New Lead to attach application to")]
        public String NewLeadID { get; set; }

        #region ActionConfig
        /// <summary>
        /// Opens MoveApplicationForm for one selected grid row. The row must supply both
        /// LeadApplicationID and LeadID, and if either is missing the state throws before the form
        /// opens. DoMoveApplication differs: it reports gaps as validation results.
        /// </summary>
        public StateConfiguration MoveApplication
        {
            get
            {

                var st = new StateConfiguration
                {
                    Command = "MoveApplication",
                    LayoutCommand = "MoveApplicationForm",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The application ID is checked first, so a row that lacks both IDs
                        // reports the application ID as missing.
                        Guid? leadApplicationID = p.GetValueOr<Guid?>("LeadApplicationID", null);
                        if (!leadApplicationID.HasValue)
                            throw new Exception("Missing LeadApplicationID");

                        // LeadID comes from the same selected row, so the lead that is loaded and
                        // shown in the form header is the one the application currently belongs
                        // to.
                        Guid? leadID = p.GetValueOr<Guid?>("LeadID", null);
                        if (!leadID.HasValue)
                            throw new Exception("Missing LeadID");

                        // The target lead, not the application, becomes the form record.
                        // MoveApplicationForm's fields are Lead fields, and the application ID
                        // rides along on it for DoMoveApplication.
                        Lead.Full lead = new Lead.Full(Lead.App.Get(leadID.Value));

                        // Without this, DoMoveApplication would not know which application to
                        // move.
                        lead.LeadApplicationID = leadApplicationID.Value;

                        // The lead record, with the application ID attached, becomes the form
                        // data. Its lead fields fill the header template of MoveApplicationForm.
                        return lead;

                    }),
                    Label = LabelConfiguration.TextAndIcon("Change Lead", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };

                return st;
            }
        }

        /// <summary>
        /// This state is rendered inside the edit form's Progress box, where AdjustEditFormItems
        /// embeds this view as a subview with the command 'PROGRESS'.
        /// </summary>
        public StateConfiguration Progress
        {
            get
            {
                // Progress reuses the Edit state configuration and retargets it. Its
                // OperatingOnTypes is replaced, not extended, so only payment changes are listened
                // for.
                var st = Edit;
                // 'PROGRESS' is the command that the subview names, so changing either string
                // breaks the embedded panel.
                st.Command = "PROGRESS";
                // 'PROGRESSFORM' equals ProgressForm's LayoutCommand, and that pairing is how this
                // state finds its layout.
                st.LayoutCommand = "PROGRESSFORM";
                // ProgressForm listens for data changes. A PaymentAppliedToInvoice change
                // therefore re-renders the status, which is what shows or hides the reset button
                // once HasNoPayment changes.
                st.OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) };
                return st;
            }
        }
        /// <summary>
        /// One shows an application with EditForLead's layout command and label. Its record comes
        /// from Reconcile given a lead, the same call ViewForPortal makes for the portal.
        /// </summary>
        public StateConfiguration One
        {
            get
            {
                // One takes EditForLead's layout but loads its record through Reconcile, with the
                // lead supplied as the parameter.
                var st = EditForLead;

                // The App method is named by a string, so the compiler does not catch a rename of
                // Reconcile here.
                st.Method = MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "Reconcile");

                st.Command = "ONE";
                return st;
            }
        }
        /// <summary>
        /// Opens ChangeApplicationForm for a selected row. The form's record is the lead, carrying
        /// the application's current form ID in ApplicationMultiPartFormID. When the button is
        /// pressed, DoChangeApplication reads that field and LeadApplicationID back.
        /// </summary>
        public StateConfiguration ChangeApplication
        {
            get
            {

                var st = new StateConfiguration
                {
                    Command = "ChangeApplication",
                    LayoutCommand = "ChangeApplicationForm",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Missing IDs throw here, while DoChangeApplication collects the same gaps
                        // as validation messages.
                        Guid? leadID = p.GetValueOr<Guid?>("LeadID", null);
                        if (!leadID.HasValue)
                            throw new Exception("Missing LeadID");

                        // The full lead supplies the header fields that ChangeApplicationForm
                        // prints, such as LeadNotes, PictureData and the heard-about details.
                        Lead.Full lead = Lead.App.GetFull(leadID.Value);

                        // The application ID is checked only after the lead has been loaded, so a
                        // request without it still runs one lead lookup before failing.
                        Guid? appID = p.GetValueOr<Guid?>("LeadApplicationID", null);
                        if (!appID.HasValue)
                            throw new Exception("Missing ApplicationID");

                        // The application is loaded only to read its current MultiPartFormID.
                        LeadApplication.Full app = LeadApplication.App.GetFull(appID.Value);

                        // The picker is prefilled with the application's current form, so an
                        // unchanged submit keeps the same form.
                        lead.ApplicationMultiPartFormID = app.MultiPartFormID;


                        return lead;

                    }),
                };

                return st;
            }
        }

        /// <summary>
        /// This is the guardian-facing entry point. Given a LeadID, it returns the lead's
        /// application shaped for ViewForPortalForm, with the lead's demographic and program fields
        /// copied on, and the three claim flags on that row then decide which of the form's blocks
        /// appear. The button label is the AppButtonTitle value of the row it is shown for, and a
        /// selection is required.
        /// </summary>
        public StateConfiguration ViewForPortal
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "VIEWFORPORTAL",
                    LayoutCommand = "VIEWFORPORTALFORM",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),

                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // This collects the outcome of the start-date update and, on failure, the
                        // caught exception.
                        var validationResults = new ValidationResultCollection();
                        Guid? id = p.GetValueOr<Guid?>("LeadID", null);
                        if (!id.HasValue)
                            throw new Exception("A LeadID was not provided, sorry I can't continue.");

                        // The lead is fetched before the try block, so a failure here throws
                        // instead of becoming a validation result.
                        var lead = Lead.App.GetFull(id.Value);

                        try
                        {
                            // Reconcile is given the LeadID, not an application ID. It returns the
                            // lead's application, which the One state also relies on.
                            var leadApp = LeadApplication.App.Reconcile(id.Value);
                            // The lead's demographic and program fields are copied onto the
                            // returned application so the portal header in ViewForPortalForm can
                            // show them. They are not persisted here.
                            leadApp.Gender = lead.Gender;
                            leadApp.DateOfBirth = lead.DateOfBirth;
                            leadApp.ProgramTitle = lead.ProgramTitle;
                            leadApp.SuperTermTitle = lead.SuperTermTitle;

                            var mpfInstID = leadApp.MultiPartFormInstanceID;
                            // When the application has no instance, the lookup is given
                            // Guid.Empty, and the null check below covers the case where no
                            // instance is found.
                            var mpfInst = MultiPartFormInstance.App.Get(mpfInstID ?? Guid.Empty);
                            // StartedOn is stamped once, only when the application is claimed, the
                            // instance exists and it has no start date yet. Reopening a started
                            // form keeps the first start time.
                            if (leadApp.ResponsiblePersonID.HasValue && mpfInst != null && String.IsNullOrEmpty(mpfInst.StartedOn))
                            {
                                // The start time is stored in UTC through ToProperString, like the
                                // other managed date strings.
                                mpfInst.StartedOn = DateTime.UtcNow.ToProperString();
                                validationResults += MultiPartFormInstance.App.Update(mpfInst);
                            }

                            // On success the caller receives the application itself, with the
                            // copied lead fields, whether or not a start date was stamped.
                            return leadApp;

                        }
                        catch(Exception ex)
                        {
                            // From here on, failures are handed back as validation results, not
                            // thrown. A missing LeadID, however, throws before the try block.
                            validationResults.Add(ex);
                            // The form then receives validation results in place of an application
                            // row.
                            return validationResults;
                        }
                    }),
                };
            }
        }

        /// <summary>
        /// Prepares an impersonation hand-off for the family portal. It picks a user account for
        /// the selected application: the claimant's own account, or else the lead's most recent
        /// guardian account. That account and the caller's are stored in the application cache
        /// under a new GUID, and the GUID is returned for LaunchImpersonateForm to put into the
        /// portal link. Selection is required, and an anonymous caller is refused.
        /// </summary>
        public StateConfiguration LaunchImpersonate
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LAUNCHIMPERSONATE",
                    LayoutCommand = "LAUNCHIMPERSONATEFORM",
                    Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The caller's user ID is stored in the cache entry beside the
                        // impersonated one, so an anonymous request is refused before any lookup
                        // runs.
                        Guid? requestinguserID = PermissionHelper.CurrentUserID;
                        if (!requestinguserID.HasValue)
                            throw new Exception("You must be logged-in to use this function!");

                        // Both branches below overwrite this initial value, so the empty GUID
                        // never survives to the check on its own.
                        Guid? impersonatingUserID = new Guid();
                        // The responsible person may be null for an unclaimed application, and the
                        // value is passed to the user lookup as it is.
                        var personID = p.GetValueOr<Guid?>("ResponsiblePersonID", null);
                        // The responsible person's own most recent user account wins.
                        // GetValueOrDefault turns "no account" into Guid.Empty, and only then does
                        // the lookup fall back to the lead's most recent guardian user.
                        var usrID = Person.App.GetMostRecentUserIDByPersonID(personID).GetValueOrDefault();
                        // Example: when the claimant has a user account, that account is
                        // impersonated. When the application is unclaimed or the claimant has no
                        // account, the lead's most recent guardian user is used instead.
                        if (usrID != Guid.Empty)
                            impersonatingUserID = usrID;
                        else
                            impersonatingUserID =
                      Lead.App.GetMostRecentGuardianUserIDByLeadID(
                            p.GetValueOr<Guid?>("LeadID", null));





                        // Both null and Guid.Empty mean no usable account, from either lookup. The
                        // same message covers a missing responsible person and a lead with no
                        // guardian logins.
                        if (!impersonatingUserID.HasValue
                            || impersonatingUserID == Guid.Empty)
                            throw new Exception("Sorry, the lead you selected does not have any guardians with user accounts so you cannot impersonate them!");


                        // The impersonation hand-off lives only in the ASP.NET application cache.
                        // Nothing is written to the database, so the session ID stops resolving
                        // once the entry is gone. It is also gone after an app-pool recycle, on
                        // another web server, or when the cache evicts it.
                        Cache cache = HttpContext.Current.Cache;
                        // A fresh GUID is the cache key. It is the only handle on the entry and
                        // reaches the browser as SessionID in LaunchImpersonateForm's link.
                        Guid guid = Guid.NewGuid();
                        // The value is "impersonatedUserID||requestingUserID". Whatever reads the
                        // SESSION key must split on the double bar in that order, so swapping the
                        // two or changing the separator breaks the portal side.
                        string item = string.Format("{0}||{1}", impersonatingUserID, requestinguserID);
                        // This uses an absolute expiry one day from now in server local time, with
                        // no sliding window (TimeSpan.Zero). An entry added at 14:00 lapses at
                        // 14:00 the next day whether or not it was used. With Normal priority it
                        // can be evicted earlier under memory pressure.
                        cache.Add(guid.ToString(), item, null, DateTime.Now.AddDays(1.0), TimeSpan.Zero, CacheItemPriority.Normal, null);

                        // The result is returned as a one-element list because
                        // LaunchImpersonateForm binds its only data field, SessionID, from it.
                        return new List<object> { new { SessionID = guid } };
                    })
                };
            }
        }

        /// <summary>
        /// Posted from ChangeApplicationForm's button, this re-points the application's existing
        /// form instance at the chosen form and lists LeadApplication and Lead as the types it
        /// changes. Input gaps come back as messages rather than exceptions. An application without
        /// a form instance is refused; it is not given one.
        /// </summary>
        public ActionConfiguration DoChangeApplication
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoChangeApplication",
                    OperatingOnTypes = new List<Type> { typeof(LeadApplication), typeof(Lead) },
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Change Application Form", "tw-icon-saveandnext"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Results start as success. Each AddResult below records a message under a
                        // field label, and WasSuccessful is checked only after both inputs have
                        // been read.
                        ValidationResultCollection results = ValidationResultCollection.Success;

                        // ApplicationMultiPartFormID is the picker field on ChangeApplicationForm
                        // and is posted under that name.
                        Guid? mpfid = p.GetValueOr<Guid?>("ApplicationMultiPartFormID", null);
                        // Both missing inputs are collected before returning, so the user sees
                        // every problem at once.
                        if (!mpfid.HasValue)
                            results.AddResult("Multi Part Form", "Select a MPF for the Application");

                        Guid? leadAppID = p.GetValueOr<Guid?>("LeadApplicationID", null);
                        if (!leadAppID.HasValue)
                            results.AddResult("LeadApplicationID", "Could not find LeadApplicationID");

                        // Example: with no form picked and no application ID, both messages come
                        // back together and nothing is loaded or updated.
                        if (!results.WasSuccessful)
                            return results;

                        // Only the existing instance is re-pointed at the new form; no new
                        // instance is created. An application without an instance is refused
                        // instead.
                        LeadApplication.Full leadApp = LeadApplication.App.GetFull(leadAppID.Value);
                        if (!leadApp.MultiPartFormInstanceID.HasValue)
                        {
                            results.AddResult("MPF", "No MPF exists for the lead application yet");
                            return results;
                        }

                        // The instance is loaded only to pass its own ID to the update below.
                        var mpf = MultiPartFormInstance.App.Get(leadApp.MultiPartFormInstanceID.Value);

                        // The fresh parameter set holds only the field being changed.
                        var newParameters = new ParameterDictionary();
                        newParameters["MultiPartFormID"] = mpfid.Value;

                        // Only MultiPartFormID is sent, so the instance's other values are left as
                        // they are.
                        results += MultiPartFormInstance.App.Update(mpf.MultiPartFormInstanceID, newParameters);

                        return results;
                    })
                };
            }
        }

        /// <summary>
        /// Posted from MoveApplicationForm's button, this reassigns the selected application to the
        /// lead picked in NewLeadID. It lists LeadApplication and Lead as the changed types, so
        /// screens listening for either are told about the move.
        /// </summary>
        public ActionConfiguration DoMoveApplication
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoMoveApplication",
                    OperatingOnTypes = new List<Type> { typeof(LeadApplication), typeof(Lead) },
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Move Application", "tw-icon-saveandnext"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        ValidationResultCollection results = ValidationResultCollection.Success;

                        // NewLeadID is declared as a string picklist field on this view but is
                        // read here as a Guid.
                        Guid? newLeadID = p.GetValueOr<Guid?>("NewLeadID", null);
                        if (!newLeadID.HasValue)
                            results.AddResult("New Lead", "Select a new lead to attach application to");

                        Guid? leadAppID = p.GetValueOr<Guid?>("LeadApplicationID", null);
                        if (!leadAppID.HasValue)
                            results.AddResult("LeadApplicationID", "Could not find LeadApplicationID");

                        // Example: a submit with no lead picked returns the 'Select a new lead'
                        // message and leaves the application untouched.
                        if (!results.WasSuccessful)
                            return results;

                        // A move changes only the application's LeadID. Its form instance,
                        // claimant and dates stay with it.
                        var newParameters = new ParameterDictionary();
                        newParameters["LeadID"] = newLeadID.Value;

                        // Update takes the application ID plus a partial parameter set, the same
                        // shape DoChangeApplication uses for the form instance.
                        results += LeadApplication.App.Update(leadAppID.Value, newParameters);

                        return results;
                    })
                };
            }
        }

        /// <summary>
        /// This backs the 'Claim' button in ViewForPortalForm's claim prompt. The work happens in
        /// MultiPartFormInstance.App.ClaimForLeadApplication. Refresh and CausesDataChange are set
        /// so the portal form is read again and the three claim flags are evaluated anew.
        /// </summary>
        public ActionConfiguration Claim
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CLAIM",
                    OperatingOnTypes = new List<Type> { typeof(MultiPartFormInstance) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "ClaimForLeadApplication"),
                    Label = LabelConfiguration.TextAndIcon("Claim", "tw-icon-saveandcontinue"),
                    Refresh = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };
            }
        }

        /// <summary>
        /// This backs the 'Send Application Back to Portal' button in ProgressForm, which passes
        /// the row's LeadApplicationID, and LeadApplication.App.ResetCompletedOrCanceled does the
        /// work. PaymentAppliedToInvoice is its changed type, the only type Progress listens for,
        /// so the progress panel re-renders after a reset.
        /// </summary>
        public ActionConfiguration Reset
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "RESET",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),

                    Method = MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "ResetCompletedOrCanceled"),

                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                };
            }
        }

        public override ActionConfiguration Close
        {
            get
            {
                var act = base.Close;
                // Close replaces the operating types with LeadPhaseView so closing notifies the
                // lead phase screen. Save and SaveAndClose append to the base list instead.
                act.CausesDataChange = true;
                act.OperatingOnTypes = new List<Type> { typeof(LeadPhaseView) };
                return act;
            }
        }

        /// <summary>
        /// LeadPhaseView is appended to the base Save's operating types, so that list must already
        /// exist when this runs.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                var act = base.Save;
                act.OperatingOnTypes.Add(typeof(LeadPhaseView));
                return act;
            }
        }

        /// <summary>
        /// This is the same extension as Save, applied to the save-and-close action.
        /// </summary>
        public override ActionConfiguration SaveAndClose
        {
            get
            {
                var act = base.SaveAndClose;
                act.OperatingOnTypes.Add(typeof(LeadPhaseView));
                return act;
            }
        }

        /// <summary>
        /// Builds the unofficial PDF by running the multi-page form report with IsUnofficial set.
        /// From the edit form it covers one instance through MultiPartFormInstanceID. Through
        /// DownloadFromGrid it covers every selected row that has an instance. Method returns the
        /// file, GetDownloadData pulls the bytes out of the result, and the templating step sets
        /// PublicDisplayTitle for the file name.
        /// </summary>
        public ActionConfiguration DownloadAsPdf
        {
            get
            {
                var act = new ActionConfiguration
                    {
                        Command = "DOWNLOADASPDF",
                        Label = LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;", "tw-icon-download"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf",

                        GetDownloadData = (ResultConfiguration result) =>
                        {
                            // The as cast gives null when the method result is not a byte array.
                            byte[] results = result.List as byte[];
                            return results;
                        },

                        IsFileDownload = true,

                        DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                            {
                                // One instance gives a title from its first request, or a derived
                                // title when the instance has no request. A grid download with
                                // several rows has no single ID and is named
                                // "Unofficial_Copy_Applications.pdf".
                                Guid? id = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);

                                if (id.HasValue)
                                {
                                    // The instance's requests are fetched only to take the first
                                    // one's display title.
                                    List<MultiPartFormRequest.Full> data = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(id.Value, null).PagedData;
                                    if (data != null && data.Count > 0)
                                    {
                                        // The count check guarantees at least one element here, so
                                        // FirstOrDefault returns the first request in the list.
                                        p["PublicDisplayTitle"] = data.FirstOrDefault().PublicDisplayTitle;
                                    }
                                    else
                                    {
                                        p["PublicDisplayTitle"] = MPFHelper.DeriveTitleForDirectConnectedInstance(id.Value);
                                    }
                                }
                                else
                                {
                                    p["PublicDisplayTitle"] = "Applications";
                                }

                                return p;
                            }),

                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // The report is identified by its full type name. That name is passed
                            // to the helper and also stored in the parameters as ReportType.
                            var reportType = typeof(Reporting.ReportNew.MultiPartForms.MultiPartFormsReport).GetFullName();

                            ParameterDictionary parms = new ParameterDictionary();
                            // The same parameter name decides both the title in the templating
                            // step and the report scope here, so the two steps agree on whether
                            // this is a single or a grid download.
                            Guid? id = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                            // Without an instance ID this is a grid download. The selected rows
                            // are read under "DownloadFromGrid", the name of the property that
                            // reuses this action, so the two names must stay in step.
                            if (!id.HasValue)
                            {
                                // The null check covers a missing selection, which leaves ids
                                // empty and leads to the exception below.
                                List<ParameterDictionary> selectedRows = p.GetValueAsListOrNull<ParameterDictionary>("DownloadFromGrid");
                                List<Guid> ids = new List<Guid>();
                                if (selectedRows != null)
                                {
                                    foreach (var row in selectedRows)
                                    {
                                        Guid? rowID = row.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                                        // Rows without an instance ID are skipped silently. The
                                        // download fails only when none of the selected rows has
                                        // one.
                                        if (rowID.HasValue)
                                            ids.Add(rowID.Value);
                                    }
                                }
                                // Example: selecting two rows, neither with an instance, ends here
                                // with the message instead of producing an empty report.
                                if (ids.Count < 1)
                                {
                                    throw new Exception("There were no Multi Page Forms for the Contracts.");
                                }

                                // Example: three selected rows, one of them without an instance,
                                // give a list of two IDs and a single report covering both.
                                parms["MultiPartFormInstanceIDList"] = ids;
                            }
                            else
                            {
                                parms["MultiPartFormInstanceID"] = id;
                            }

                            parms["ReportType"] = reportType;
                            // The same report is used for official data. IsUnofficial is what
                            // marks this output as the unofficial rendering.
                            parms["IsUnofficial"] = true;

                            // The rendered PDF is returned as the method result, which
                            // GetDownloadData then unwraps.
                            var file = DevExpressReportHelper.RunReportAndReturnPDF(reportType, parms);
                            return file;
                        }),
                    };

                return act;
            }
        }

        public ActionConfiguration DownloadFromGrid
        {
            get
            {
                // The grid variant reuses the whole unofficial download and changes only its
                // command and multi-row selection.
                var act = DownloadAsPdf;
                // Multi-select lets several rows arrive under the DownloadFromGrid parameter that
                // Method reads.
                act.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                act.Command = "DOWNLOADFROMGRID";
                return act;
            }
        }

        /// <summary>
        /// Returns the saved official PDF of one form instance. The document ID is looked up by
        /// instance, the record is checked, and the file bytes are returned. The templating step
        /// repeats the lookup only to name the file after the stored document. When no saved copy
        /// with a file exists, the user gets a message that points to the unofficial download.
        /// </summary>
        public ActionConfiguration DownloadOfficialCopy
        {
            get
            {
                var act = new ActionConfiguration
                    {
                        Command = "DOWNLOADOFFICIALCOPY",
                        Label = LabelConfiguration.TextAndIcon("Download Official Cop&#121;<br />(if available)", "tw-icon-clouddownload"),

                        Selection = SelectionConfiguration.RequiredAndEnableOn(),

                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Guid.Empty from the lookup is treated the same as no document: no
                            // saved official copy with a file exists for that instance.
                            Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                            // Example: a lookup that returns null or Guid.Empty for the selected
                            // instance ends here with the long message, and no document load is
                            // attempted.
                            if (!docID.HasValue || Guid.Empty == docID.Value)
                                throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");

                            // The document record is loaded to confirm that it exists before its
                            // file bytes are fetched.
                            var doc = Document.App.GetFull(docID.Value);
                            // A document ID whose record cannot be loaded returns null instead of
                            // throwing.
                            return doc != null ? Document.App.GetFileDataFor(docID.Value) : null;
                        }),

                        Mask = "Downloading",

                        GetDownloadData = (ResultConfiguration result) =>
                        {
                            byte[] results = result.List as byte[];
                            return results;
                        },
                        DownloadGetAdditionalParametersForTemplating =
                            MethodConfiguration.LambdaMethod(p =>
                            {
                                // The same lookup runs again, separately, to supply the download
                                // file name. When nothing is found, {{Filename}} has no value.
                                var id = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));

                                // A null ID and Guid.Empty both skip the document load.
                                var doc = id.HasValue && Guid.Empty != id.Value
                                    ? Document.App.GetFull(id.Value) : null;

                                if (doc != null)
                                    p["Filename"] = doc.Filename;

                                return p;
                            }),

                        ForceToAnchor = true,
                        AnchorTemplate = "/private/documents/{{DocumentID}}",
                        DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}",
                    };
                return act;
            }
        }

        /// <summary>
        /// Zips the official copies of every selected form instance in one call, and several rows
        /// may be selected. The rows arrive as an ArrayList under this property's name, and each is
        /// turned into a dictionary so its instance ID can be read.
        /// </summary>
        public ActionConfiguration DownloadZippedOfficialCopies
        {
            get
            {
                var act = new ActionConfiguration
                {
                    Command = "DOWNLOADZIPPEDOFFICIALCOPIES",
                    Label = LabelConfiguration.TextAndIcon("Download Zipped Official Copies<br />(if available)", "tw-icon-clouddownload"),
                    IsFileDownload = true,
                    DownloadFilename = "Official_Copies_of_Applications.zip",
                    Mask = "Downloading",

                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),

                    GetDownloadData = (ResultConfiguration result) =>
                    {
                        byte[] results = result.List as byte[];
                        return results;
                    },

                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Each selected row arrives under a parameter named after this property.
                        var args = p.GetValueOr<System.Collections.ArrayList>("DownloadZippedOfficialCopies", null);


                        var mpfIDs = new List<Guid?>();
                        var metaData = new List<KeyValuePair<string, string>>();

                        foreach (var item in args)
                        {
                            // AsDictionary exposes the row's fields by name so the instance ID can
                            // be read below.
                            Dictionary<string, object> arg = item.AsDictionary();
                            // Every row must carry a parseable MultiPartFormInstanceID. A missing
                            // key or a non-GUID value throws, and the whole zip fails rather than
                            // skipping the row.
                            Guid mpfID = Guid.Parse(arg["MultiPartFormInstanceID"].ToString());
                            
                            mpfIDs.Add(mpfID);
                        }

                        // Selecting the same instance twice passes its ID twice; the list is not
                        // de-duplicated.
                        return Document.App.GetZipFileByMPFInstanceIDList(mpfIDs);
                    })
                };
                return act;
            }
        }

        #endregion ActionConfig

        #region LayoutConfig

        /// <summary>
        /// The data fields are Lead fields from the Lead returned by ChangeApplication, plus
        /// ApplicationMultiPartFormID for the picker.
        /// </summary>
        public LayoutConfiguration ChangeApplicationForm
        {
            get
            {
                // 'ChangeApplicationForm' matches ChangeApplication's LayoutCommand. Only the
                // header template, the form picker and the DoChangeApplication button are shown;
                // the other data fields are there to fill the header.
                return new FormConfiguration
                {
                    LayoutCommand = "ChangeApplicationForm",

                    DataFields = new List<string> 
                                {
                                    "ApplicationMultiPartFormID",
            "LeadID",
            "NewLeadID",
            "LeadFirstname",
            "LeadLastname",
            "RelatedPeople",
            "RelatedPeopleNotes",
            "LeadQuestions",
            "RelatedLeads",
            "InquiryQuestions",
            "InquiryNotes",
            "ApplicationQuestions",
            "ApplicationNotes",
            "ContractQuestions",
            "ContractNotes",
            "Firstname",
            "Lastname",
            "Gender",
            "DateOfBirth",
            "DateOfLead",
            "HeardAboutTitle",
            "HeardAboutOther",
            "HeardAboutDate",
            "SuperTermTitle",
            "ProgramTitle",
            "IsSEVIS",
            "LeadSource",
            "LastStatusPhaseTitle",
            "LastStatusTitle",
            "FamilyType",
            "HtmlNote",
            "LeadNotes",
            "PictureData",
                                },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close", (string)null),
                    },


                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"<h1>{{Firstname}} {{Lastname}}</h1>
                                <div class=""tw-quickview-quickinfo-and-picture-wrapper"">
								    <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded "">
									    <legend>Lead Information&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									    {{#notEmpty PictureData}}<div class=""tw-quickview-picture tw-uploaded-picture""><img src=""{{PictureData}}"" /></div>{{/notEmpty}}
                                        <div class='tw-quickview-quickinfo' style='float: left;'>
										    {{#notEmpty DateOfLead}}<div>Date of Lead: {{date DateOfLead ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty SuperTermTitle}}<div>Academic Year Inquiring About: {{SuperTermTitle}}</div>{{/notEmpty}}
										    {{#notEmpty ProgramTitle}}<div>Program Inquiring About: {{ProgramTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusPhaseTitle}}<div>Current Phase: {{LastStatusPhaseTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusTitle}}<div>Current Status: {{LastStatusTitle}}</div>{{/notEmpty}}
										    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
										    {{#if IsSEVIS}}<div>Is SEVIS: Yes</div>{{/if}}
										    {{#notEmpty FamilyType}}<div>Family Type: {{FamilyType}}</div>{{/notEmpty}}
										    {{#notEmpty LeadSource}}<div>Lead Source: {{LeadSource}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutTitle}}<div>Heard About: {{HeardAboutTitle}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutOther}}<div>Heard About Other: {{HeardAboutOther}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutDate}}<div>Heard About Date: {{date HeardAboutDate ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty HtmlNote}}<div>Html Note: {{HtmlNote}}</div>{{/notEmpty}}
                                            {{#notEmpty LeadNotes}}
                                            <div>Lead Notes:</div>
                                            {{#each LeadNotes}}
                                                <div>{{FullDisplay}}</div>
                                            {{/each}}
                                            {{/notEmpty}}
									    </div>
								    </fieldset>
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->"),

                            FieldConfiguration.TemplateField("<h2>Change application form for this lead.</h2>"),
                            FieldConfiguration.Auto("ApplicationMultiPartFormID"),
                            FieldConfiguration.Button("DoChangeApplication"),
                    },
                };
            }
        }

        /// <summary>
        /// These are the same lead data fields as ChangeApplicationForm without
        /// ApplicationMultiPartFormID. NewLeadID feeds DoMoveApplication.
        /// </summary>
        public LayoutConfiguration MoveApplicationForm
        {
            get
            {
                // The header template is the same as ChangeApplicationForm's. Only the prompt, the
                // NewLeadID picker and the DoMoveApplication button differ.
                return new FormConfiguration
                {
                    LayoutCommand = "MoveApplicationForm",
                    DataFields = new List<string> 
                                {
            "LeadID",
            "NewLeadID",
            "LeadFirstname",
            "LeadLastname",
            "RelatedPeople",
            "RelatedPeopleNotes",
            "LeadQuestions",
            "RelatedLeads",
            "InquiryQuestions",
            "InquiryNotes",
            "ApplicationQuestions",
            "ApplicationNotes",
            "ContractQuestions",
            "ContractNotes",
            "Firstname",
            "Lastname",
            "Gender",
            "DateOfBirth",
            "DateOfLead",
            "HeardAboutTitle",
            "HeardAboutOther",
            "HeardAboutDate",
            "SuperTermTitle",
            "ProgramTitle",
            "IsSEVIS",
            "LeadSource",
            "LastStatusPhaseTitle",
            "LastStatusTitle",
            "FamilyType",
            "HtmlNote",
            "LeadNotes",
            "PictureData",
                                },

                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close", (string)null),
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                                    FieldConfiguration.TemplateField(@"<h1>{{Firstname}} {{Lastname}}</h1>
                                <div class=""tw-quickview-quickinfo-and-picture-wrapper"">
								    <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded "">
									    <legend>Lead Information&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									    {{#notEmpty PictureData}}<div class=""tw-quickview-picture tw-uploaded-picture""><img src=""{{PictureData}}"" /></div>{{/notEmpty}}
                                        <div class='tw-quickview-quickinfo' style='float: left;'>
										    {{#notEmpty DateOfLead}}<div>Date of Lead: {{date DateOfLead ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty SuperTermTitle}}<div>Academic Year Inquiring About: {{SuperTermTitle}}</div>{{/notEmpty}}
										    {{#notEmpty ProgramTitle}}<div>Program Inquiring About: {{ProgramTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusPhaseTitle}}<div>Current Phase: {{LastStatusPhaseTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusTitle}}<div>Current Status: {{LastStatusTitle}}</div>{{/notEmpty}}
										    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
										    {{#if IsSEVIS}}<div>Is SEVIS: Yes</div>{{/if}}
										    {{#notEmpty FamilyType}}<div>Family Type: {{FamilyType}}</div>{{/notEmpty}}
										    {{#notEmpty LeadSource}}<div>Lead Source: {{LeadSource}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutTitle}}<div>Heard About: {{HeardAboutTitle}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutOther}}<div>Heard About Other: {{HeardAboutOther}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutDate}}<div>Heard About Date: {{date HeardAboutDate ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty HtmlNote}}<div>Html Note: {{HtmlNote}}</div>{{/notEmpty}}
                                            {{#notEmpty LeadNotes}}
                                            <div>Lead Notes:</div>
                                            {{#each LeadNotes}}
                                                <div>{{FullDisplay}}</div>
                                            {{/each}}
                                            {{/notEmpty}}
									    </div>
								    </fieldset>
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->"),

                            FieldConfiguration.TemplateField("<h3>Move this application to a different lead.</h3>"),
                            FieldConfiguration.Auto("NewLeadID"),
                            FieldConfiguration.Button("DoMoveApplication"),
                    },
                };
            }
        }

        /// <summary>
        /// This is the layout for the Progress state embedded in the edit form. Its data fields are
        /// a subset of those AdjustEditFormDataFields adds, plus LeadApplicationID for the reset
        /// button.
        /// </summary>
        public LayoutConfiguration ProgressForm
        {
            get
            {
                // ProgressMode is always one of four strings, so exactly one equal branch of the
                // template prints a status line. The 'Completed' branch also shows the signature,
                // the signed date and, when HasNoPayment is true, the reset button.
                return new FormConfiguration
                {
                    LayoutCommand = "PROGRESSFORM",
                    ListenForDataChanges = true,
                    DataFields = new List<string>
                                {
                       "LeadApplicationID",
                       "ResponsiblePersonName",
                       "ProgressMode",
                       "CompletedOn",
                       "Signature",
                       "SignatureDate",
                       "HasNoPayment",
                       "CanceledOn",
                       "StartedOn",
                                },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
                            <div>
                            {{#notEmpty ResponsiblePersonName}}Claimed by {{ResponsiblePersonName}}.{{/notEmpty}}
                            {{#empty ResponsiblePersonName}}The application has not been claimed yet.{{/empty}}
                            </div>

                            <div>
                            {{#equal ProgressMode 'None'}}Not started.{{/equal}}
                            {{#equal ProgressMode 'Started'}}Started on {{date StartedOn 'mm/dd/Y'}}.{{/equal}}
                            {{#equal ProgressMode 'Completed'}}
                                <div>
                                    Completed on {{date CompletedOn 'mm/dd/Y'}}.
                                </div>
                                <div>
                                    Signature: {{#empty Signature}}None.{{/empty}}{{#notEmpty Signature}}{{Signature}}{{/notEmpty}}
                                </div>
                                <div>
                                    Signed Date: {{#empty SignatureDate}}None.{{/empty}}{{#notEmpty SignatureDate}}{{date SignatureDate 'mm/dd/Y'}}{{/notEmpty}}
                                </div>
                                {{#equal HasNoPayment true}}
                                <br/>
                                <br/>
                                <div>This Application has an Invoice with no payments.  It can be reset for Guardians to fill out again.</div>
                                <div data-action-property-name=""Reset"" data-parameters='{""LeadApplicationID"":""{{LeadApplicationID}}""}' style=""margin-right:30px;"" class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary"">Send Application Back to Portal</div>
                                {{/equal}}
                            {{/equal}}
                            {{#equal ProgressMode 'Canceled'}}Canceled on {{date CanceledOn 'mm/dd/Y'}}.{{/equal}}
                            </div>
                        "),
                    },
                };
            }
        }

        /// <summary>
        /// This is the layout for the VIEWFORPORTAL state. It hides breadcrumbs, and its label
        /// names the lead.
        /// </summary>
        public LayoutConfiguration ViewForPortalForm
        {
            get
            {
                // Four blocks share this form, and data-aware rules pick which appear: the claim
                // prompt for MustClaim, the runtime form for AllowEdit, the 'already claimed' note
                // for AlreadyClaimed, and a 'nothing to fill out' note when
                // MultiPartFormInstanceID has no value. Example: a guardian opening an unclaimed
                // application sees the claim prompt; after claiming and a refresh, the runtime
                // form appears instead.
                return new FormConfiguration
                {
                    LayoutCommand = "VIEWFORPORTALFORM",
                    DataFields = new List<string>
                                {
                                    "LeadID",

                                    "LeadApplicationID",

                                    "LeadFirstname",
                                    "LeadLastname",
                                    "ProgramTitle",
                                    "SuperTermTitle",
                                    "Gender",
                                    "DateOfBirth",

                                    "MultiPartFormInstanceID",

                                    "ResponsiblePersonID",
                                    "Description",

                                    "MustClaim",
                                    "AlreadyClaimed",
                                    "AllowEdit",

                                },

                    NoBreadcrumbs = true,
                    Label = LabelConfiguration.TextOnly("Application for {{LeadFirstname}} {{LeadLastname}}"),

                    TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action("Close").WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "MultiPartFormInstanceID",
                                    Type = DataAwareChangeTypeEnum.IfNoValue,
                                    Value = "null"
                                })
                        },

                    Items = new List<LayoutFieldConfiguration> 
                        {
                            ContainerConfiguration.SimpleContainer(
                                    SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration> 
                                    {
                                        FieldConfiguration.TemplateField(@"You must claim this form before proceeding."),
                                        new Horizontal
                                        {
                                            FieldConfiguration.Button("Claim").Flex(2),
                                            FieldConfiguration.Button("Close").WithLabel(LabelConfiguration.TextAndIcon("Cancel & Leave Unclaimed", "tw-icon-close")).Flex(2),
                                            FieldConfiguration.TemplateField("<b></b>").Flex(8),
                                        },
                                    }
                                ).WithDataAwareness(
                                                        new DataAwareChangeConfiguration
                                                        {
                                                            PropertyName = "MustClaim",
                                                            Type = DataAwareChangeTypeEnum.IfTrue,
                                                            Value = true
                                                        }
                                    ),

                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration> 
                                {
                                    FieldConfiguration.TemplateField(@"
                                    <div>{{LeadFirstname}} {{LeadLastname}}</div>
                                    <div>{{ProgramTitle}} - {{SuperTermTitle}}</div>
                                    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
                                    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
                            "),

                                    SubviewConfiguration.Simple("null", typeof(MPFDynamicView), "RUNTIME")
                                    .WithForceLaunchTarget()
                                    .WithDataAwareness(
                                        new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "AllowEdit",
                                            Type = DataAwareChangeTypeEnum.IfTrue,
                                            Value = true
                                        }
                                    ),
                                }
                            ),
                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration> 
                                {
                                    FieldConfiguration.TemplateField("This form has already been claimed.  Click the Back button to return to forms."),
                                    FieldConfiguration.Button("Close"),
                                }
                            ).WithDataAwareness(
                                        new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "AlreadyClaimed",
                                            Type = DataAwareChangeTypeEnum.IfTrue,
                                            Value = true
                                        }
                                    ),

                            FieldConfiguration.TemplateField(@"There is no further information to fill out for this Application.")
                                        .WithDataAwareness(
                                        new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "MultiPartFormInstanceID",
                                            Type = DataAwareChangeTypeEnum.IfNoValue,
                                            Value = "null"
                                        }
                                    )
                        }
                };
            }
        }

        /// <summary>
        /// This layout is paired with LaunchImpersonate by the command 'LAUNCHIMPERSONATEFORM', and
        /// SessionID is its only data field.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm
        {
            get
            {
                // The SessionID returned by LaunchImpersonate is put into the portal link's
                // SESSION value, and the link opens in a new browser tab.
                return new FormConfiguration
                {
                    LayoutCommand = "LAUNCHIMPERSONATEFORM",
                    Label = LabelConfiguration.TextOnly("Impersonation Session Ready"),
                    DataFields = new List<string> { "SessionID" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close", (string)null)
                },
                    Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
                }
                };
            }
        }

        #endregion LayoutConfig

        /// <summary>
        /// The export is keyed by LeadApplicationID and has no select-all, so only rows the user
        /// selects are exported.
        /// </summary>
        public ViewLinkConfiguration Export => ExportMapView.CreateForWithoutSelectAll("Export", "LeadApplicationID", LabelConfiguration.TextAndIcon("Export Applications", "tw-icon-export"), "LeadApplicationExportUnofficial", new List<IGalsanexDatasource>() { new LeadApplicationQuery() }, new LeadApplicationQuery());

        /// <summary>
        /// The report launcher accepts exactly one selected record.
        /// </summary>
        public ViewLinkConfiguration ViewReport => ReportActionLibrary
                    .LaunchReportSingleOnly(
                                    "ViewReport",
                                    typeof(Reporting.ReportNew.MultiPartForms.MultiPartFormsReport),
                                    "View",
                                    null
                            );
        /// <summary>
        /// This is the grid variant of the responsible-person email link. It opens the email view
        /// in a window and accepts one or more selected rows, and the grid's Communicate group
        /// lists it.
        /// </summary>
        public ViewLinkConfiguration LeadApplicationResponsibleSendEmailView =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadApplicationResponsibleSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
            };

        /// <summary>
        /// It has the same shape as the other email links but targets LeadSendEmailView, with
        /// multi-row selection.
        /// </summary>
        public ViewLinkConfiguration LeadSendEmailView =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
            };

        /// <summary>
        /// The ForEdit variants auto-select the single record open in the edit form, while the grid
        /// variants require a selection and allow several.
        /// </summary>
        public ViewLinkConfiguration LeadApplicationResponsibleSendEmailViewForEdit =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadApplicationResponsibleSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
            };

        /// <summary>
        /// The grid's Communicate group lists this link with the responsible-person link and
        /// MailMerge.
        /// </summary>
        public ViewLinkConfiguration LeadApplicationGuardiansSendEmailView =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadApplicationGuardiansSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
            };

        /// <summary>
        /// The edit form's Communicate group lists this link with
        /// LeadApplicationResponsibleSendEmailViewForEdit.
        /// </summary>
        public ViewLinkConfiguration LeadApplicationGuardiansSendEmailViewForEdit =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadApplicationGuardiansSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
            };

        /// <summary>
        /// This is the edit-form counterpart of LeadSendEmailView and auto-selects the open record.
        /// </summary>
        public ViewLinkConfiguration LeadSendEmailViewForEdit =>
            new ViewLinkConfiguration
            {
                Command = "MAIN",
                ViewName = typeof(LeadSendEmailView),
                Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                Launch = LaunchConfiguration.Window,
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
            };



        /// <summary>
        /// Opens the form request preview for the open record. AdjustEditForm adds it only while
        /// MultiPartFormInstanceID has a value.
        /// </summary>
        public ViewLinkConfiguration ViewMPF
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MultiPartFormRequestView.NiceView),
                    Command = "VIEWFORLOGGEDIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search")
                };
            }
        }

        /// <summary>
        /// This matches ViewMPF except that it needs an explicit grid selection instead of
        /// auto-selecting the first row.
        /// </summary>
        public ViewLinkConfiguration ViewMPFForGrid
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MultiPartFormRequestView.NiceView),
                    Command = "VIEWFORLOGGEDIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search")
                };
            }
        }

        /// <summary>
        /// The mail merge is keyed by LeadID, so it works per lead rather than per application.
        /// </summary>
        public ViewLinkConfiguration MailMerge => new LeadMailMerge().CreateFor("MailMerge", "LeadID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));

        /// <summary>
        /// Quick view of the lead. The edit form uses it as defined here, while the grid toolbar
        /// re-wraps it to require an explicit selection.
        /// </summary>
        public ViewLinkConfiguration ViewLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(global::Galsanex.Platform.Application.Views.LeadView),
                    Command = "QUICKVIEW",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Lead", "tw-icon-quick-view")
                };
            }
        }

        /// <summary>
        /// Opens the lead's own edit state, with the same selection handling as ViewLead.
        /// </summary>
        public ViewLinkConfiguration EditLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(global::Galsanex.Platform.Application.Views.LeadView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Edit Lead", "tw-icon-editperson")
                };
            }
        }

        #region COMMON OVER-RIDES

        /// <summary>
        /// The full grid's rows come from LeadApplication.App.FullSearch. The scoped grids replace
        /// this with their own lookups by instance, person or lead.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "FullSearch");
            }
        }

        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            // GridName, MultiPartFormID and HasSavedPDFFile must be in the data fields because the
            // adjusted columns and the toolbar filters below refer to them.
            return DataFields.AddTo("GridName").AddTo("MultiPartFormID").AddTo("HasSavedPDFFile");
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // The order of the InsertAfter calls matters. HasSavedPDFFile goes in after
            // CompletedOn first, then ProgressMode goes in directly after CompletedOn, ahead of
            // it. The result is DateOfApplication, CompletedOn, ProgressMode, HasSavedPDFFile. The
            // LeadTitle column is re-pointed at GridName, the instance title column is dropped,
            // and the form title column is appended last.
            return Columns
                .ChangePropertyName("LeadTitle", "GridName")
                .RemoveBy("MultiPartFormInstanceTitle")
                .InsertAfter(x => x.PropertyName == "DateOfApplication", GridColumnConfiguration.Simple("CompletedOn", 100))
                .InsertAfter(x => x.PropertyName == "CompletedOn", GridColumnConfiguration.Simple("HasSavedPDFFile", 100, "Official Copy"))
                .InsertAfter(x => x.PropertyName == "CompletedOn", GridColumnConfiguration.Simple("ProgressMode", 100))
                .AddTo(GridColumnConfiguration.Simple("MultiPartFormTitle", 200));
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Positions 0–3 pin the preview and the three download actions ahead of the base
            // toolbar items, in this order. New is removed, so applications are not created from
            // this grid.
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ViewMPFForGrid"));
            layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("DownloadOfficialCopy"));
            layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("DownloadZippedOfficialCopies"));
            layout.TopToolbar.InsertAt(3, ToolbarItemConfiguration.Action("DownloadFromGrid"));
            // ViewLead and EditLead auto-select the first row by default. In the grid they are
            // re-wrapped to need an explicit selection.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("ViewLead").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("MoveApplication"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("EditLead").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            // The button is relabelled for the grid; the action behind it is still
            // LaunchImpersonate.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("LaunchImpersonate").WithLabel(LabelConfiguration.TextAndIcon("Impersonate Guardian", "tw-icon-impersonate")));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("Export"));
            // The grid's Communicate group offers the responsible-person email link, the guardian
            // email link and the lead mail merge, and each accepts several rows.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-sendnewemail"), "LeadApplicationResponsibleSendEmailView", "LeadApplicationGuardiansSendEmailView", "MailMerge"));
            // Each picklist filter is keyed by the name given as its second argument.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList), "SuperTermID", PrimitiveType.Auto, "By Academic Year"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(global::Galsanex.Platform.Application.Program.ProgramPickList), "ProgramID", PrimitiveType.Auto, "By Program"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(global::Galsanex.Platform.Application.LeadIsReenrollmentPickList), "IsReenrollment", PrimitiveType.Boolean, "By Lead Enrollment Type"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(MPFInstanceStatusPickList), "MPFInstanceStatus", PrimitiveType.Boolean, "By Multi Part Form Status"));
            // System filters are keyed by the LeadApplication class ID, the same value that
            // SystemClassID returns.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.SystemFilters(new LeadApplication().GetSystemClassId()));
            // nameof ties this filter key, and the HasSavedPDFFile key below, to the property
            // names, so a rename carries over to the filters.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(MultiPartFormsForApplicationPickList), nameof(MultiPartFormID), PrimitiveType.Boolean, "By Multi Page Form", 100, false, true));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(ResponsiblePersonPickList), "HasResponsiblePerson", PrimitiveType.Boolean, "By Responsible Person", 100, false, true));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(MPFInstancePaidPickList), "PaidFilter", PrimitiveType.Boolean, "By Paid Status (Completed Applications Only)", 100, false, true));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Picklist(typeof(MPFHasSavedPDFFile), nameof(HasSavedPDFFile), PrimitiveType.Boolean, "By Has Official Copy", 100, false, true));
            // This overrides GridInitialSort (LeadTitle ascending) for the full grid: newest
            // applications are listed first.
            layout.InitialSort = new SortBy { PropertyName = "DateOfApplication", Direction = Common.Lib.Linq.SortDirection.Descending };
            // The page size comes from client settings, not a constant.
            layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageSubmittedApplicationsTable.GetValue()) };

            // The warning banner is inserted at index 0, ahead of the grid and everything else in
            // the layout.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<span style='color: red;'><strong>Official copies of some applications may not be available if a user has not completed it or if a copy of it was not saved on the server when originally completed.</strong><br />'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released. They should be used as a reference only.</span>"));
            return layout;
        }

        /// <summary>
        /// The label template reads LeadTitle, which EditFormAdditionalDataFields adds to the edit
        /// form's data.
        /// </summary>
        public override LabelConfiguration EditFormLabel
        {
            get
            {
                return LabelConfiguration.TextOnly(@"<img src=""https://assets.example/Assets/Images/application.png"" /> Edit Application for <b>{{LeadTitle}}</b>");
            }
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Two six-flex columns. The left holds the claimant, the application date and custom
            // metadata. The right holds progress and payment status.
            var fix = new List<LayoutFieldConfiguration>
            {
                new FH
                {
                    // The left column's metadata grid maps LeadApplicationID to ParentID and is
                    // exposed under the property name MetaDatas.
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ResponsiblePersonID"),
                        FieldConfiguration.Auto("DateOfApplication"),

                        SubviewConfiguration.Simple("Custom Application Fields", typeof(MetaDataGroupDynamicForm), "GRID").WithMap("LeadApplicationID", "ParentID").WithPropertyName("MetaDatas"),
                    }),

                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                    {
                        #region Progress Tab
                        new BoxFormConfiguration
                        {
                            // The Progress box has a fixed height of 200 and embeds this same view
                            // in its PROGRESS state.
                            Label = LabelConfiguration.TextOnly("Progress"),
                            Size = SizeConfiguration.HeightValue(200),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.Simple("null", typeof(LeadApplicationView), "PROGRESS"),
                            }
                        },
                        #endregion Progress Tab

                        new BoxFormConfiguration
                        {
                            Size = SizeConfiguration.FlexValue(6),
                            Label = LabelConfiguration.TextOnly("Payment Status"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.Simple("null", typeof(PaymentStatusView), "MAIN")
                            }
                        }
                    }),
                }
            };


            
            var deleteLC = fix.RemoveTab(typeof(LeadContractView));
            // When GetFirstTabs gives null, the result holds only the two-column layout.
            var firstTabLayout = Fields.GetFirstTabs();

            if (null != firstTabLayout)
            {
                // Custom form fields go in before the last two items of the first tab: with five
                // items they land at index 3. This assumes the tab has at least two items.
                firstTabLayout.Items.InsertAt(firstTabLayout.Items.Count - 2, SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT").WithMap("LeadApplicationID", "ParentID"));
                // Only the first tab of the base fields is kept. Every other base edit field is
                // replaced by the two-column layout built above.
                fix.Add(firstTabLayout);
            }

            return fix;
        }

        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            // These fields feed the Progress subview and the data-aware toolbar buttons. Dropping
            // MultiPartFormInstanceID hides ViewMPF and both downloads.
            return DataFields.AddTo("MetaDataGroupID").AddTo("MultiPartFormInstanceID").AddTo("PublicDisplayTitle").AddTo("SystemClassID").AddTo("InvoiceID").AddTo("CompletedOn").AddTo("StartedOn").AddTo("CanceledOn").AddTo("Signature").AddTo("SignatureDate").AddTo("ResponsiblePersonName").AddTo("ProgressMode").AddTo("HasNoPayment");
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // This is set as on ProgressForm, so both the edit form and its embedded Progress
            // panel listen for data changes.
            layout.ListenForDataChanges = true;
            layout.FocusPropertyName = "XYZ";

            // The preview and both PDF downloads appear only when the application has a form
            // instance.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("ViewMPF").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "MultiPartFormInstanceID", Type = DataAwareChangeTypeEnum.IfHasValue, Value = "null" }));
            // DownloadOfficialCopy is re-wrapped to auto-select the open record, because in the
            // edit form there is no grid selection to make.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("DownloadOfficialCopy").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "MultiPartFormInstanceID", Type = DataAwareChangeTypeEnum.IfHasValue, Value = "null" }));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "MultiPartFormInstanceID", Type = DataAwareChangeTypeEnum.IfHasValue, Value = "null" }));
            // ViewLead, EditLead and the Communicate group carry no data-aware rule, so they
            // appear for every application, unlike the three instance-dependent buttons above.
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("ViewLead"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("EditLead"));
            layout.TopToolbar.AddTo(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-sendnewemail"), "LeadApplicationResponsibleSendEmailViewForEdit", "LeadApplicationGuardiansSendEmailViewForEdit"));

            return layout;
        }

        #endregion COMMON OVER-RIDES

        #region Single

        /// <summary>
        /// Passed as ParentSystemClassID to the Documents and Notes subviews in EditFormFields and
        /// listed in the new form's data, so attachments are tied to the LeadApplication class.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                // Always derived from LeadApplication. The setter discards incoming values, so a
                // posted SystemClassID cannot change it.
                return new LeadApplication().GetSystemClassId();
            }
            set
            {
            }
        }

        /// <summary>
        /// This is the primary key, and new records get a new GUID. The scoped add forms wrap its
        /// field in a fieldset labelled as a finder for an existing application.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Lead Application")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid LeadApplicationID { get; set; }

        /// <summary>
        /// Foreign key to Lead, shown through LeadTitle. DoMoveApplication is the action that
        /// changes it, and the lead-scoped forms remove the field because the parent lead supplies
        /// it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.SingleSelectEditable)]
        [ForeignKey(typeof(Lead), null, "LeadTitle", "Lead")]
        [IsRequired]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LeadID { get; set; }

        /// <summary>
        /// GridInitialSort and the edit-form label use LeadTitle, while the full grid's Lead column
        /// shows GridName in its place.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead")]
        public String LeadTitle { get; set; }

        /// <summary>
        /// The application date is stored as a string of at most 50 characters in UTC and shown in
        /// local time with seconds.
        /// </summary>
        [IsRequired]
        [NiceName("Date Of Application")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Common.Lib.Application.StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.UTCAsLocalTimeDateAndTimeWithSeconds)]
        public virtual String DateOfApplication { get; set; }

        /// <summary>
        /// In ViewForPortalForm an empty value shows the 'nothing to fill out' note and the Close
        /// button. The download actions read the same name as their parameter.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.SingleSelectEditable)]
        [ForeignKey(typeof(MultiPartFormInstance), "StartedOn", "MultiPartFormInstanceTitle", "Multi-Page Form Instance")]
        [NiceName("Multi-Page Form Instance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MultiPartFormInstanceID { get; set; }

        /// <summary>
        /// This column is dropped from the full grid and from the instance-scoped grid, but
        /// EditFormAdditionalDataFields adds it back to the edit form's data.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi-Page Form Instance")]
        public String MultiPartFormInstanceTitle { get; set; }

        /// <summary>
        /// Null means unclaimed. The three claim flags derive from this value on the row, and
        /// LaunchImpersonate tries this person's user account first.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadApplicationResponsiblePersonsPickList), Mode = PicklistMode.SingleSelectEditable)]
        [ForeignKey(typeof(Person), null, "ResponsiblePersonTitle", "Responsible Person")]
        [NiceName("Claimed By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ResponsiblePersonID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Responsible Person")]
        public String ResponsiblePersonTitle { get; set; }

        /// <summary>
        /// Created and Modified start at the current time for new records and are disabled in
        /// forms. EditFormAdditionalDataFields adds them and the two By fields to the edit data.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Created")]
        [Sortable]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        [Disabled]
        [IsRequired]
        public virtual DateTime Created { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Modified")]
        [Sortable]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        [Disabled]
        [IsRequired]
        public virtual DateTime Modified { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// This is the display title paired with ApplicationMultiPartFormID through that property's
        /// ForeignKey attribute.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Application Multi-Page Form")]
        public String ApplicationMultiPartFormTitle { get; set; }

        /// <summary>
        /// ChangeApplication prefills this from the application's current form, and
        /// DoChangeApplication reads it as the form to switch to.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartFormsForApplicationPickList), Mode = PicklistMode.SingleSelectEditable)]
        [ForeignKey(typeof(MultiPartForm), "Title", "ApplicationMultiPartFormTitle", "Application Multi-Page Form")]
        [NiceName("Application Multi-Page Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ApplicationMultiPartFormID { get; set; }

        /// <summary>
        /// SessionID is carried only to bind LaunchImpersonateForm's link.
        /// </summary>
        [DataField]
        public Guid? SessionID { get; set; }




        /// <summary>
        /// New applications start with no official copy recorded. The grid's "Official Copy" column
        /// and its filter read this flag.
        /// </summary>
        [NiceName("Has Saved PDF File")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual Boolean HasSavedPDFFile { get; set; }

        #endregion Single

        #region LeadApplication Specific

        #region ForMultiPartFormInstance

        #region Grid
        public virtual StateConfiguration ForMultiPartFormInstance
        {
            get
            {
                // This is the grid scoped to one form instance: rows come from
                // GetByMultiPartFormInstanceID and match on MultiPartFormInstanceID. The redundant
                // instance column is hidden.
                var st = base.RunAdjustment(Grid);
                st.Command = "FORMULTIPARTFORMINSTANCE";
                st.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                st.Method = MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "GetByMultiPartFormInstanceID");
                st.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";
                return st;
            }
        }

        /// <summary>
        /// The instance, person and lead grids follow the same recipe; only the hidden column, the
        /// command names and the key differ. A change made to one recipe has to be repeated in the
        /// other two to keep them alike.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
            get
            {
                var layout = base.RunAdjustment( GridForm );

                layout.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";

                // Only grid items are rewritten; the other layout items are left as they are.
                layout.Items.ChangeBy(
                        item => item is GridConfiguration,
                        item =>
                            {
                                var grid = item as GridConfiguration;
                                // MultiPartFormInstanceTitle is the column that would repeat the
                                // parent instance on every row.
                                grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
                                grid.ContextMenu.ChangeBy(
                                    x => x.PropertyName == "Delete",
                                    x =>
                                    {
                                        // Delete in a scoped grid is shown as "Remove" and routed
                                        // to the scoped delete command.
                                        x.PropertyName = "DeleteForMultiPartFormInstance";
                                        x.Title = "Remove";
                                        return x;
                                    });
                                // Double-click opens the scoped edit state, whose form has no
                                // instance field.
                                grid.DoubleClickPropertyName = "EditForMultiPartFormInstance";
                                // The added item has PropertyName "EditForMultiPartFormInstance",
                                // so the relabel of "Edit" below leaves it alone.
                                grid.ContextMenu.InsertAfter(
                                    x => x.PropertyName == "Edit", 
                                    new ContextMenuConfiguration
                                    {
                                        PropertyName = "EditForMultiPartFormInstance",
                                        Title = "Edit "
                                    });
                                // This relabels the original Edit entry as 'Edit Relationship to
                                // '. The trailing spaces in these titles are kept as written.
                                grid.ContextMenu.ChangeBy(
                                        x => x.PropertyName == "Edit", 
                                        x =>
                                        {
                                            x.Title = "Edit Relationship to ";
                                            return x;
                                        }
                                    );
                                return grid;
                            }
                      );

                // New and Delete on the toolbar are renamed to the scoped commands so they match
                // the context menu.
                layout.TopToolbar.ChangePropertyName("New", "NewForMultiPartFormInstance");

                // The view's grid sort is applied only when the base layout has none.
                if (null == layout.InitialSort) AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormInstance");

                // All three scoped grids use the same label, 'Lead Applications'.
                layout.Label = LabelConfiguration.TextOnly("Lead Applications");

                // The base layout may have no bottom toolbar, hence the check before Tree is
                // removed.
                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");

                // Focus is computed after all item changes, so it names a field that is still in
                // the layout.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Grid

        #region Add/New

        /// <summary>
        /// The header prints StartedOn inside a __view block, so the value comes from that context
        /// and not from the new record.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormInstanceTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Lead Application to Multi Part Form Instance <b>{{#with __view}}{{StartedOn}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// This is the base New state with a scoped command and an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForMultiPartFormInstance
        {
            get
            {
                var st = base.RunAdjustment(New);
                st.Command = "NEWFORMULTIPARTFORMINSTANCE";
                st.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return st;
            }
        }

        public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
            get
            {
                var layout = base.RunAdjustment( NewForm );

                var map = new ParameterMap("LeadApplicationTitle", "LeadApplicationTitle");
                layout.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                // The parent key is removed from the add form and supplied by the surrounding
                // context instead.
                layout.Items.RemoveBy("MultiPartFormInstanceID");

                // Label.Text is set in place on the label taken from the base NewForm.
                layout.Label.Text = "Add Lead Application to Multi Part Form Instance";
                // The template field names the property; its HTML comes from
                // NewForMultiPartFormInstanceTemplate.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));

                // The plain LeadApplicationID field is replaced by a vertical fieldset that holds
                // the same field at Anchor95 size.
                layout.Items.ReplaceBy(
                            x => x.PropertyName == "LeadApplicationID",
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Find an existing Lead Application or create a new one..."),
                                Layout = FieldSetLayout.Vertical,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("LeadApplicationID").WithSize(SizeConfiguration.Anchor95),
                                },
                            }
                        );

                // Enter saves and starts another blank record, in place of the save-and-continue
                // flow.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Add/New

        #region Edit

        /// <summary>
        /// This is the target of the scoped grid's double-click and of its 'Edit ' menu entry.
        /// </summary>
        public virtual StateConfiguration EditForMultiPartFormInstance
        {
            get
            {
                var st = base.RunAdjustment(Edit);
                st.Command = "EDITFORMULTIPARTFORMINSTANCE";
                st.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return st;
            }
        }

        public virtual LayoutConfiguration EditForMultiPartFormInstanceForm
        {
            get
            {
                var layout = base.RunAdjustment( EditForm );

                layout.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                // The instance is fixed by the parent screen, so it is not editable here.
                layout.Items.RemoveBy("MultiPartFormInstanceID");

                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// This backs the 'Remove' entries that the scoped grid's menu and toolbar point to. The
        /// label text is changed in place on the base Delete's label.
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
            get
            {
                var act = base.RunAdjustment(Delete);
                act.Command = "DELETEFORMULTIPARTFORMINSTANCE";
                act.Label.Text = "Remove";
                return act;
            }
        }

        #endregion Edit

        #endregion ForMultiPartFormInstance

        #region ForPerson

        #region Grid
        public virtual StateConfiguration ForPerson
        {
            get
            {
                // Applications claimed by one person, matched on ResponsiblePersonID. The claimant
                // column is hidden.
                var st = base.RunAdjustment(Grid);
                st.Command = "FORPERSON";
                st.LayoutCommand = "FORPERSONFORM";
                st.Method = MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "GetByResponsiblePersonID");
                st.OperatingOnTypeMatchPropertyName = "ResponsiblePersonID";
                return st;
            }
        }

        /// <summary>
        /// This follows the same recipe as ForMultiPartFormInstanceForm, with the claimant column
        /// hidden and person-scoped commands.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = base.RunAdjustment( GridForm );

                layout.LayoutCommand = "FORPERSONFORM";

                layout.Items.ChangeBy(
                        item => item is GridConfiguration,
                        item =>
                            {
                                var grid = item as GridConfiguration;
                                // ResponsiblePersonTitle is the claimant column in GridColumns.
                                grid.ColumnSetup.RemoveBy("ResponsiblePersonTitle");
                                grid.ContextMenu.ChangeBy(
                                    x => x.PropertyName == "Delete",
                                    x =>
                                    {
                                        x.PropertyName = "DeleteForPerson";
                                        x.Title = "Remove";
                                        return x;
                                    });
                                // Double-click opens EditForPerson, whose form drops
                                // ResponsiblePersonID.
                                grid.DoubleClickPropertyName = "EditForPerson";
                                // The inserted item's PropertyName differs from "Edit", so it is
                                // not caught by the relabel below.
                                grid.ContextMenu.InsertAfter(
                                    x => x.PropertyName == "Edit", 
                                    new ContextMenuConfiguration
                                    {
                                        PropertyName = "EditForPerson",
                                        Title = "Edit "
                                    });
                                grid.ContextMenu.ChangeBy(
                                        x => x.PropertyName == "Edit", 
                                        x =>
                                        {
                                            x.Title = "Edit Relationship to ";
                                            return x;
                                        }
                                    );
                                return grid;
                            }
                      );

                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");

                if (null == layout.InitialSort) AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                layout.Label = LabelConfiguration.TextOnly("Lead Applications");

                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Grid

        #region Add/New

        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Lead Application to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// This is the base New state with a person-scoped command and an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var st = base.RunAdjustment(New);
                st.Command = "NEWFORPERSON";
                st.LayoutCommand = "NEWFORPERSONFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return st;
            }
        }

        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = base.RunAdjustment( NewForm );

                var map = new ParameterMap("LeadApplicationTitle", "LeadApplicationTitle");
                layout.LayoutCommand = "NEWFORPERSONFORM";
                // The claimant comes from the surrounding person context.
                layout.Items.RemoveBy("ResponsiblePersonID");

                layout.Label.Text = "Add Lead Application to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                layout.Items.ReplaceBy(
                            x => x.PropertyName == "LeadApplicationID",
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Find an existing Lead Application or create a new one..."),
                                Layout = FieldSetLayout.Vertical,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("LeadApplicationID").WithSize(SizeConfiguration.Anchor95),
                                },
                            }
                        );

                // Enter maps to SaveNewAndNew, as in the instance-scoped add form.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Add/New

        #region Edit

        /// <summary>
        /// This is reached by double-click or by the 'Edit ' menu entry of ForPersonForm.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var st = base.RunAdjustment(Edit);
                st.Command = "EDITFORPERSON";
                st.LayoutCommand = "EDITFORPERSONFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return st;
            }
        }

        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var layout = base.RunAdjustment( EditForm );

                layout.LayoutCommand = "EDITFORPERSONFORM";
                // The claimant is fixed by the parent screen, so it is not editable here.
                layout.Items.RemoveBy("ResponsiblePersonID");

                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// This backs the 'Remove' entries of ForPersonForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var act = base.RunAdjustment(Delete);
                act.Command = "DELETEFORPERSON";
                act.Label.Text = "Remove";
                return act;
            }
        }

        #endregion Edit

        #endregion ForPerson

        #region ForLead

        #region Grid
        public virtual StateConfiguration ForLead
        {
            get
            {
                // Applications for one lead, matched on LeadID. The lead column is hidden.
                var st = base.RunAdjustment(Grid);
                st.Command = "FORLEAD";
                st.LayoutCommand = "FORLEADFORM";
                st.Method = MethodConfiguration.MethodInvoke(typeof(LeadApplication.App), "GetByLeadID");
                st.OperatingOnTypeMatchPropertyName = "LeadID";
                return st;
            }
        }

        /// <summary>
        /// This is the lead-scoped copy of the grid recipe, and LeadTitle is the column it removes.
        /// </summary>
        public virtual LayoutConfiguration ForLeadForm
        {
            get
            {
                var layout = base.RunAdjustment( GridForm );

                layout.LayoutCommand = "FORLEADFORM";

                layout.Items.ChangeBy(
                        item => item is GridConfiguration,
                        item =>
                            {
                                var grid = item as GridConfiguration;
                                grid.ColumnSetup.RemoveBy("LeadTitle");
                                grid.ContextMenu.ChangeBy(
                                    x => x.PropertyName == "Delete",
                                    x =>
                                    {
                                        x.PropertyName = "DeleteForLead";
                                        x.Title = "Remove";
                                        return x;
                                    });
                                // Double-click opens EditForLead, which One also starts from.
                                grid.DoubleClickPropertyName = "EditForLead";
                                // The inserted item's PropertyName differs from "Edit", so it is
                                // not caught by the relabel below.
                                grid.ContextMenu.InsertAfter(
                                    x => x.PropertyName == "Edit", 
                                    new ContextMenuConfiguration
                                    {
                                        PropertyName = "EditForLead",
                                        Title = "Edit "
                                    });
                                grid.ContextMenu.ChangeBy(
                                        x => x.PropertyName == "Edit", 
                                        x =>
                                        {
                                            x.Title = "Edit Relationship to ";
                                            return x;
                                        }
                                    );
                                return grid;
                            }
                      );

                layout.TopToolbar.ChangePropertyName("New", "NewForLead");

                if (null == layout.InitialSort) AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLead");

                layout.Label = LabelConfiguration.TextOnly("Lead Applications");

                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Grid

        #region Add/New

        [TemplateField]
        public string NewForLeadTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Lead Application to Lead <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// This is the base New state with a lead-scoped command and an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForLead
        {
            get
            {
                var st = base.RunAdjustment(New);
                st.Command = "NEWFORLEAD";
                st.LayoutCommand = "NEWFORLEADFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return st;
            }
        }

        public virtual LayoutConfiguration NewForLeadForm
        {
            get
            {
                var layout = base.RunAdjustment( NewForm );

                var map = new ParameterMap("LeadApplicationTitle", "LeadApplicationTitle");
                layout.LayoutCommand = "NEWFORLEADFORM";
                // The lead comes from the surrounding lead context.
                layout.Items.RemoveBy("LeadID");

                layout.Label.Text = "Add Lead Application to Lead";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadTemplate"));

                layout.Items.ReplaceBy(
                            x => x.PropertyName == "LeadApplicationID",
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Find an existing Lead Application or create a new one..."),
                                Layout = FieldSetLayout.Vertical,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("LeadApplicationID").WithSize(SizeConfiguration.Anchor95),
                                },
                            }
                        );

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion Add/New

        #region Edit

        /// <summary>
        /// One starts from this state, so the layout command 'EDITFORLEADFORM' serves both states.
        /// </summary>
        public virtual StateConfiguration EditForLead
        {
            get
            {
                var st = base.RunAdjustment(Edit);
                st.Command = "EDITFORLEAD";
                st.LayoutCommand = "EDITFORLEADFORM";
                st.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return st;
            }
        }

        public virtual LayoutConfiguration EditForLeadForm
        {
            get
            {
                var layout = base.RunAdjustment( EditForm );

                layout.LayoutCommand = "EDITFORLEADFORM";
                // The lead is fixed by the parent screen, so moving an application goes through
                // MoveApplication instead.
                layout.Items.RemoveBy("LeadID");

                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// This backs the 'Remove' entries of ForLeadForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForLead
        {
            get
            {
                var act = base.RunAdjustment(Delete);
                act.Command = "DELETEFORLEAD";
                act.Label.Text = "Remove";
                return act;
            }
        }

        #endregion Edit

        #endregion ForLead

        #endregion LeadApplication Specific

        #region REQUIRED

        /// <summary>
        /// The ID columns are carried at zero width alongside their title columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>
            new FastColumnList
                {
                    { "LeadApplicationID", 0 },
                    { "LeadTitle", 120 },
                    { "LeadID", 0 },
                    { "DateOfApplication", 120 },
                    { "MultiPartFormInstanceTitle", 120 },
                    { "MultiPartFormInstanceID", 0 },
                    { "ResponsiblePersonTitle", 120 },
                    { "ResponsiblePersonID", 0 },
                };

        /// <summary>
        /// This is the full grid's title, and the scoped grids set their label to the same text.
        /// </summary>
        public override String GridLabelText => "Lead Applications";
        /// <summary>
        /// Ascending lead title is the view's default order. The scoped grids fall back to
        /// AdjustGridSort when their base layout brings no sort.
        /// </summary>
        public override SortBy GridInitialSort =>
            new SortBy
                {
                    PropertyName = "LeadTitle",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };

        public override String EditFormTitle => "Edit Lead Application";
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new-form fields, either the override or the
                // adjusted list, and then appends the attachments tab.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Documents and Notes are each mapped from LeadApplicationID and SystemClassID to
                // ParentID and ParentSystemClassID, so both subviews are scoped to this
                // application.
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap(new string[] { "LeadApplicationID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap(new string[] { "LeadApplicationID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        GetModifiableTab("LeadApplicationID"),
                    }
                });
                return fields;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The Contains checks keep each name once even if the new-form list already has
                // it.
                var list = NewFormAdditionalDataFields.ToList();
                // Example: if NewFormAdditionalDataFields already listed Created, it appears once
                // and the other six names are added after the three base names.
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("LeadTitle")) list.Add("LeadTitle");
                if (!list.Contains("MultiPartFormInstanceTitle")) list.Add("MultiPartFormInstanceTitle");
                if (!list.Contains("ResponsiblePersonTitle")) list.Add("ResponsiblePersonTitle");
                return list.ToArray();
            }
        }

        public override String NewFormTitle => "Add Lead Application";
        /// <summary>
        /// These four fields make up the add form. The scoped add forms each remove one of LeadID,
        /// MultiPartFormInstanceID or ResponsiblePersonID.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields =>
            new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(LeadID)),
                    FieldConfiguration.Auto(nameof(DateOfApplication)),
                    FieldConfiguration.Auto(nameof(MultiPartFormInstanceID)),
                    FieldConfiguration.Auto(nameof(ResponsiblePersonID)),
                };
        /// <summary>
        /// ParentView and SystemClassID ride along with the key on new records, and
        /// EditFormAdditionalDataFields starts from this list.
        /// </summary>
        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                return new String[]
                            {
                                "LeadApplicationID",
                                "ParentView",
                                "SystemClassID",
                            };
            }
        }
        #endregion REQUIRED

    }

}
