/*
 * Adds a tab that lists the requests of one system class, and a nested NiceView that presents
 * multi-page form requests to the logged-in person. NiceView covers lists of outstanding requests,
 * a claim-then-fill workflow, a read-only page view and several PDF download actions. Each
 * StateConfiguration names a LayoutCommand, and a form property here must declare the same
 * LayoutCommand; for example, FORLOGGEDIN is laid out by FORLOGGEDINFORM. MustClaim,
 * AlreadyClaimed and AllowEdit are computed per row from the logged-in person and the row's
 * ResponsiblePersonID. EditForLoggedInForm shows one container per flag. The download actions
 * resolve the saved document from the MultiPartFormInstanceID parameter and fill a Filename
 * parameter for the "{{Filename}}" download template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Net;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;

namespace Galsanex.Platform.Application.Views
{
    public partial class MultiPartFormRequestView
    {
        /// <summary>The MultiPartFormRequest records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.MultiPartFormRequest.App), "GetByParentSystemClassID"));

        /// <summary>
        /// Join-style CRUD view in which the concern and the join are both MultiPartFormRequest,
        /// keyed by Guid. Its overridden configuration properties have empty setters, so any value
        /// assigned to them is dropped and each getter keeps returning its fixed value.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase
        <
            MultiPartFormRequest, // Concern
            MultiPartFormRequest.Full, // ConcernFull
            MultiPartFormRequest.App, // ConcernApp
            Data.tw_MultiPartFormRequest,
            Guid, // ConcernPKType
            MultiPartFormRequest, // Join
            MultiPartFormRequest.Composite, // JoinComposite
            Guid, // JoinPKType
            NiceView // TViewSelf
        >
        {
            /// <summary>
            /// True only when a person is logged in and the row's ResponsiblePersonID has no value.
            /// For example, a logged-in user on an unassigned row gets true, and an anonymous
            /// caller gets false. EditForLoggedInForm shows the "You must claim this form"
            /// container when this is true.
            /// </summary>
            [DataField]
            public bool MustClaim
            {
                get
                {
                    // Reads ResponsiblePersonID through GetFromTransformObject instead of this
                    // view's own ResponsiblePersonID property. The three claim flags all read the
                    // value the same way.
                    Person person = Person.App.GetLoggedInPerson();
                    if (person != null && !GetFromTransformObject<Guid?>("ResponsiblePersonID").HasValue)
                        return true;

                    return false;
                }
            }

            /// <summary>
            /// True only when a person is logged in and the row is assigned to someone else. For
            /// example, logged-in person A on a row whose responsible person is B gets true, and on
            /// a row assigned to A gets false. This flag, MustClaim and AllowEdit cannot be true
            /// together, so at most one claim container in EditForLoggedInForm is visible at a
            /// time.
            /// </summary>
            [DataField]
            public bool AlreadyClaimed
            {
                get
                {
                    Person person = Person.App.GetLoggedInPerson();
                    if (person != null)
                    {
                        var responsiblePersonID = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                        // A null ResponsiblePersonID falls through to false here. That case is
                        // reported by MustClaim instead.
                        if (responsiblePersonID.HasValue && responsiblePersonID.Value != person.PersonID)
                            return true;
                    }

                    return false;
                }
            }

            /// <summary>
            /// True only when the row's responsible person is the logged-in person.
            /// EditForLoggedInForm shows the editable MPFDynamicView subview only in this case, so
            /// a user must have claimed the form before filling it out. With no logged-in person,
            /// all three flags are false and none of the three containers is shown.
            /// </summary>
            [DataField]
            public bool AllowEdit
            {
                get
                {
                    Person person = Person.App.GetLoggedInPerson();
                    if (person != null)
                    {
                        var responsiblePersonID = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                        if (responsiblePersonID.HasValue && responsiblePersonID.Value == person.PersonID)
                            return true;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Primary key of the request. New records get a fresh Guid. It is hidden and disabled,
            /// so it is never typed in by the user.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Multi-Page Form Request")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid MultiPartFormRequestID { get; set; }

            /// <summary>
            /// Required link to the form instance. The ForeignKey attribute names
            /// MultiPartFormInstanceTitle as the display property, which this class also declares
            /// as a data field.
            /// </summary>
            [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.ChangeOnly)]
            [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Description")]
            [IsRequired]
            [NiceName("Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid MultiPartFormInstanceID { get; set; }

            /// <summary>
            /// Optional link to a request batch. It is nullable and carries no IsRequired
            /// attribute.
            /// </summary>
            [PicklistField(PicklistName = typeof(MultiPartFormRequestBatch.MultiPartFormRequestBatchPickList), Mode = PicklistMode.ChangeOnly)]
            [ForeignKey(typeof(MultiPartFormRequestBatch), "Title", "MultiPartFormRequestBatchTitle", "Multi-Page Form Request Batch")]
            [NiceName("Multi-Page Form Request Batch")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? MultiPartFormRequestBatchID { get; set; }

            /// <summary>
            /// Responsible person, chosen through a finder. Type-ahead is off and new people cannot
            /// be created from the picker. A null value means the request is unclaimed, which
            /// drives MustClaim.
            /// </summary>
            [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Finder, JITDisplayPropertyName = "ResponsiblePersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
            [ForeignKey(typeof(Person), null, "ResponsiblePersonTitle", "Responsible Person")]
            [NiceName("Responsible Person")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ResponsiblePersonID { get; set; }

            /// <summary>
            /// New requests default to required.
            /// </summary>
            [IsRequired]
            [NiceName("Is Required")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool IsRequired { get; set; }

            /// <summary>
            /// Set to the current time on a new record and shown read-only.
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
            /// Read-only creator reference. It is nullable because no default value is declared.
            /// </summary>
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

            /// <summary>
            /// Set to the current time on a new record. It is disabled, so the user cannot edit it
            /// here.
            /// </summary>
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            public string BatchPublicDisplayTitle { get; set; }
            public string StartedOn { get; set; }

            [DataField]
            public Guid? InvoiceID { get; set; }
            [DataField]
            public Guid? MultiPartFormID { get; set; }

            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Multi-Page Form Request Batch")]
            public string MultiPartFormRequestBatchTitle { get; set; }

            [DataField]
            [NiceName("Multi-Page Form Instance")]
            public string MultiPartFormInstanceTitle { get; set; }

            [DataField]
            [NiceName("Responsible Person")]
            public string ResponsiblePersonTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// Per-row text for the View button: ViewForLoggedIn uses "{{ViewStatusDisplay}}" as
            /// its label template. It must stay listed in ForLoggedInForm's DataFields for the
            /// template to have a value.
            /// </summary>
            [DataField]
            public string ViewStatusDisplay { get; set; }

            /// <summary>
            /// Per-row label for the DownloadInGrid button, which uses "{{LabelForDownload}}" as
            /// its label text.
            /// </summary>
            [DataField]
            public string LabelForDownload { get; set; }



            /// <summary>
            /// Flag exposed to layouts as a data field. It is not listed in any form's DataFields
            /// here.
            /// </summary>
            [DataField]
            public bool HasSavedPDFFile { get; set; }


            /// <summary>
            /// Completion timestamp, kept as a string. It appears as a column in ForLoggedInForm.
            /// </summary>
            [DataField]
            [Sortable]
            [NiceName("Completed On")]
            public string CompletedOn { get; set; }

            /// <summary>
            /// Shown as "Applies To" and used in the "Fill out Form: {{Description}}" and "Viewing
            /// Form: {{Description}}" labels.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Applies To")]
            public string Description { get; set; }

            /// <summary>
            /// Due date, kept as a string with date-time display. ForLoggedInForm sorts on it in
            /// ascending order.
            /// </summary>
            [DataField]
            [NiceName("Due Date")]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
            [Sortable]
            public string DueDate { get; set; }

            /// <summary>
            /// Page tree rendered by ViewForLoggedInForm's template. Each page supplies Title and
            /// PageItems, and each page item supplies Title and Html.
            /// </summary>
            [DataField]
            public List<MultiPartFormPage.Full> Pages { get; set; }

            /// <summary>
            /// Fills the "Unofficial_Copy_{{PublicDisplayTitle}}.pdf" file name of DownloadAsPdf.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Request")]
            public string PublicDisplayTitle { get; set; }

            /// <summary>
            /// When false, the Edit button column of ForLoggedInForm is hidden for that row.
            /// </summary>
            [DataField]
            public bool CanEdit { get; set; }
            [DataField]
            public bool CanPrint { get; set; }

            [DataField]
            public string MultiPartFormTitle { get; set; }

            [DataField]
            public Guid? PersonID { get; set; }

            [DataField]
            public Guid? MultiPartFormRequestBatchTypeID { get; set; }

            [DataField]
            public bool? HasInvoice { get; set; }

            [DataField]
            public bool? PaidInFull { get; set; }

            [DataField]
            public Guid? EnrollmentID { get; set; }

            #region "MFP's a bit fancy"
            /// <summary>
            /// Starts from the base grid state and adds MultiPartFormRequest to its
            /// OperatingOnTypes, alongside whatever types the base already lists.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var s = base.Grid;

                    s.OperatingOnTypes.Add(typeof(MultiPartFormRequest));


                    return s;
                }
            }

            /// <summary>
            /// Uses OverrideGridMethodConfiguration when one is set. Otherwise it looks up
            /// SearchComposites by reflection with the exact (Guid, QueryModifier) signature.
            /// Type.GetMethod returns null if no overload matches, so changing that signature
            /// breaks this lookup.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {

                    return
                        OverrideGridMethodConfiguration ??
                        MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App)
                                        .GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// Always reports MultiPartFormRequestView as the main view. The setter discards
            /// assigned values.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(MultiPartFormRequestView);
                }
                set
                {

                }
            }

            /// <summary>
            /// Fixed to MultiPartFormRequestView. Assignments are ignored.
            /// </summary>
            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(MultiPartFormRequestView);
                }
                set
                {

                }
            }

            /// <summary>
            /// Property name read as the join concern's title. The value is fixed, and the setter
            /// discards assignments.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "MultiPartFormRequestTitle";
                }
                set
                {

                }
            }

            /// <summary>
            /// Error text for an empty quick-add entry. The value is fixed.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a Multi Part Form Request!";
                }
                set
                {

                }
            }

            /// <summary>
            /// Mask text shown while a quick save runs. The value is fixed.
            /// </summary>
            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Multi Part Form Request";
                }
                set
                {

                }
            }

            /// <summary>
            /// Text of the add link. The value is fixed.
            /// </summary>
            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Multi Part Form Request...";
                }
                set
                {

                }
            }

            /// <summary>
            /// New join records are created through the (Guid, int) overload of
            /// MultiPartFormRequest.App.New. ParentFinderView uses the ParameterDictionary overload
            /// instead.
            /// </summary>
            public override Func<Guid, int, MultiPartFormRequest> MethodForNewJoinObject
            {
                get
                {
                    return MultiPartFormRequest.App.New;
                }
                set
                {

                }
            }

            /// <summary>
            /// Updates go through the generic GalsanexCrudApplicationLogic Update, closed over the
            /// request's entity, data, full and app types. It returns a ValidationResultCollection.
            /// </summary>
            public override Func<MultiPartFormRequest, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return GalsanexCrudApplicationLogic<MultiPartFormRequest, Data.tw_MultiPartFormRequest, MultiPartFormRequest.Full, Guid,
                           MultiPartFormRequest.App>.Update;
                }
                set
                {

                }
            }

            /// <summary>
            /// Composite rows are created through MultiPartFormRequest.App.NewComposite, which
            /// takes a Guid, an int and a string.
            /// </summary>
            public override Func<Guid, int, string, MultiPartFormRequest.Composite> MethodForNewComposite
            {
                get
                {

                    return MultiPartFormRequest.App.NewComposite;
                }
                set
                {

                }
            }

            /// <summary>
            /// Composite rows are saved through MultiPartFormRequest.App.UpdateComposite.
            /// </summary>
            public override Func<MultiPartFormRequest.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return MultiPartFormRequest.App.UpdateComposite;
                }
                set
                {

                }
            }


            #endregion

            /// <summary>
            /// Lists the logged-in person's outstanding requests through GetOutstandingForLoggedIn
            /// and lays them out with ForLoggedInForm. It is the only one of the three logged-in
            /// list states that sets OperatingOnTypes.
            /// </summary>
            public StateConfiguration ForLoggedIn
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "FORLOGGEDIN",
                        LayoutCommand = "FORLOGGEDINFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetOutstandingForLoggedIn"),
                        OperatingOnTypes = new List<Type>() { typeof(MultiPartFormRequest) }
                    };
                }
            }

            /// <summary>
            /// Enrollment-scoped variant: GetOutstandingForLoggedInForEnrollments, laid out by
            /// ForLoggedInForEnrollmentForm.
            /// </summary>
            public StateConfiguration ForLoggedInEnrollment
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "FORLOGGEDINENROLLMENT",
                        LayoutCommand = "FORLOGGEDINENROLLMENTFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetOutstandingForLoggedInForEnrollments")
                    };
                }
            }

            /// <summary>
            /// Person-scoped variant: GetOutstandingForLoggedInForPerson, laid out by
            /// ForLoggedInForPersonForm.
            /// </summary>
            public StateConfiguration ForLoggedInPerson
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "FORLOGGEDINPERSON",
                        LayoutCommand = "FORLOGGEDINPERSONFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetOutstandingForLoggedInForPerson")
                    };
                }
            }

            /// <summary>
            /// Opens the fill-out page for the selected row. The data is loaded by
            /// MultiPartFormInstance.App.GetFull, not by a request method. The ParameterMap pairs
            /// MultiPartFormInstanceID with PrimaryKeyID, so the instance key reaches GetFull. The
            /// result is laid out by EditForLoggedInForm, whose claim flags then pick what is
            /// shown.
            /// </summary>
            public StateConfiguration EditForLoggedIn
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "EDITFORLOGGEDIN",
                        LayoutCommand = "EDITFORLOGGEDINFORM",
                        Label = LabelConfiguration.TextAndIcon("Fill out Form", "tw-icon-edit"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "GetFull"),
                        ParameterMapping = new ParameterMap("MultiPartFormInstanceID", "PrimaryKeyID")
                    };
                }
            }

            /// <summary>
            /// Read-only view of the selected instance through GetFullWithHtmlIntact. The button
            /// label is taken per row from ViewStatusDisplay. Unlike EditForLoggedIn, it declares
            /// no ParameterMapping.
            /// </summary>
            public StateConfiguration ViewForLoggedIn
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "VIEWFORLOGGEDIN",
                        LayoutCommand = "VIEWFORLOGGEDINFORM",
                        Label = LabelConfiguration.TextAndIcon("{{ViewStatusDisplay}}", "tw-icon-edit"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "GetFullWithHtmlIntact")

                    };
                }
            }

            /// <summary>
            /// Builds on ViewForLoggedIn, whose getter creates a new object on each call, so
            /// overwriting Command and LayoutCommand here leaves ViewForLoggedIn unchanged. It
            /// pairs with ViewForLoggedInFormEmbed through VIEWFORLOGGEDINFORMEMBED.
            /// </summary>
            public StateConfiguration ViewForLoggedInEmbed
            {
                get
                {
                    var s = ViewForLoggedIn;

                    s.Command = "VIEWFORLOGGEDINEMBED";
                    s.LayoutCommand = "VIEWFORLOGGEDINFORMEMBED";

                     return s;
                }
            }

            /// <summary>
            /// Calls MultiPartFormInstance.App.Claim and requests a refresh. The containers of
            /// EditForLoggedInForm depend on ResponsiblePersonID through MustClaim, AlreadyClaimed
            /// and AllowEdit, so the refreshed data decides which one is shown next.
            /// </summary>
            public ActionConfiguration Claim
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "CLAIM",
                        OperatingOnTypes = new List<Type>() { typeof(MultiPartFormInstance) },
                        CausesDataChange = true,
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "Claim"),
                        Label = LabelConfiguration.TextAndIcon("Claim", "tw-icon-saveandcontinue"),
                        Refresh = true
                    };
                }
            }

            /// <summary>
            /// Extends the base Close so that closing is treated as a data change on
            /// MultiPartFormInstance records.
            /// </summary>
            public override ActionConfiguration Close
            {
                get
                {
                    var s = base.Close;

                    s.CausesDataChange = true;
                    s.OperatingOnTypes = new List<Type>() { typeof(MultiPartFormInstance) };

                    return s;
                }
            }

            /// <summary>
            /// Same behaviour as Download under its own command. The button text comes from each
            /// row's LabelForDownload. Download builds a new object on each call, so these changes
            /// do not leak into it.
            /// </summary>
            public ActionConfiguration DownloadInGrid
            {
                get
                {
                    var s = Download;

                    s.Command = "DOWNLOADINGRID";

                    s.Label = LabelConfiguration.TextOnly("{{LabelForDownload}}");

                    return s;
                }
            }


            /// <summary>
            /// Two-step download. Method finds the saved document for the row's
            /// MultiPartFormInstanceID and copies its Filename into the parameters, which feeds
            /// DownloadFilename "{{Filename}}". GetDownloadData then repeats the document lookup
            /// for the first result row and returns that file's bytes, or null when no document is
            /// found.
            /// </summary>
            public ActionConfiguration Download
            {
                get
                {
                    return new ActionConfiguration()
                    {
                        Command = "DOWNLOAD",
                        Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // With no saved document, the parameters come back unchanged, so
                            // Filename is never set.
                            Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                            if (docID == null)
                                return p;
                            Document.Full doc = Document.App.GetFull(docID.Value);
                            if (doc != null)
                                p["Filename"] = doc.Filename;
                            return p;
                        }),
                        Mask = "Downloading",
                        GetDownloadData = result =>
                        {
                            // GetDownloadData reads the result list as ParameterDictionary rows
                            // and only uses the first one.
                            var l = result.List as IEnumerable<ParameterDictionary>;
                            var item = l.FirstOrDefault();

                            Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(item.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                            if (docID != null)
                            {
                                var bytes = Document.App.GetFileDataFor(docID.Value);
                                return bytes;
                            }
                            else
                                return null;
                        },
                        ForceToAnchor = true,
                        AnchorTemplate = "/private/documents/{{DocumentID}}",
                        DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}"
                    };
                }
            }

            /// <summary>
            /// Method throws an explanatory exception when no saved document exists for the
            /// instance. Otherwise it returns the file bytes, or null if the document record is
            /// gone. GetDownloadData passes those bytes through as a byte array. A separate
            /// templating step looks the document up again only to supply Filename.
            /// </summary>
            public ActionConfiguration DownloadOfficialCopy
            {
                get
                {
                    return new ActionConfiguration()
                    {
                        Command = "DOWNLOADOFFICIALCOPY",
                        Label = LabelConfiguration.TextAndIcon(
                            "Download Official Cop&#121;<br />(if available)",
                            "tw-icon-download"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {

                            Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));

                            // Treats both a null ID and Guid.Empty as "no official copy". For
                            // example, a lookup returning Guid.Empty raises the same message as a
                            // missing document.
                            if (!docID.HasValue || docID == Guid.Empty)
                                throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");

                            // Reads the file bytes only when GetFull finds the document record.
                            // Otherwise it returns null.
                            return Document.App.GetFull(docID.Value) == null ?
                                null : Document.App.GetFileDataFor(docID.Value);

                        }),
                        Mask = "Downloading",
                        GetDownloadData = result =>
                        {
                            byte[] b = result.List as byte[];
                            return b;
                        },
                        DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Runs separately from Method, so Filename is resolved again here for
                            // the "{{Filename}}" download name. A null or empty ID leaves Filename
                            // unset.
                            Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));

                            Document.Full doc = docID == null || docID == Guid.Empty
                                    ? null
                                    : Document.App.GetFull(docID.Value);

                            if (doc != null)
                                p["Filename"] = doc.Filename;

                            return p;
                        }),

                        ForceToAnchor = true,
                        AnchorTemplate = "/private/documents/{{DocumentID}}",
                        DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}"
                    };
                }
            }

            /// <summary>
            /// Launches MultiPartFormsReport titled "View Progress", with multi-select enabled so
            /// several rows can be reported together.
            /// </summary>
            public ViewLinkConfiguration ViewReport
            {
                get
                {

                    return ReportActionLibrary.LaunchReport("ViewReport",
                                                     typeof(MultiPartFormsReport),
                                                     "View Progress",

                                                     "tw-print-report",
                                                     multiSelect:true);
                }
            }

            /// <summary>
            /// Download keyed directly by a DocumentID parameter instead of by form instance.
            /// Method only adds Filename when the document exists. GetDownloadData reads the
            /// DocumentID of the first result row and returns its file bytes. No MIME type is set.
            /// </summary>
            public ActionConfiguration DownloadDocument
            {
                get
                {
                    return new ActionConfiguration()
                    {
                        Command = "DOWNLOADDOCUMENT",
                        Label = LabelConfiguration.TextAndIcon("Download",
                           "tw-icon-download"),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            Guid? docID = p.GetValueOr<Guid?>("DocumentID", null);
                            if (docID != null)
                            {
                                Document doc = Document.App.Get(docID.Value);
                                if (doc != null)
                                    p["Filename"] = doc.Filename;
                            }
                            return p;
                        }),
                        Mask = "Downloading",
                        GetDownloadData = result =>
                        {
                            var l = result.List as IEnumerable<ParameterDictionary>;
                            var item = l.FirstOrDefault();
                            var docID = item.GetValueOr<Guid?>("DocumentID", null);

                            return Document.App.GetFileDataFor(docID.Value);
                        },
                        DownloadMimeType = null,
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}"
                    };
                }
            }

            /// <summary>
            /// Renders the selected instance through MultiPartFormsReport with IsUnofficial set and
            /// returns the PDF bytes. GetDownloadData passes the byte array through unchanged. The
            /// file name is built from the row's PublicDisplayTitle.
            /// </summary>
            public ActionConfiguration DownloadAsPdf
            {
                get
                {
                    return new ActionConfiguration()
                    {
                        Command = "DOWNLOADASPDF",
                        Label = LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;", "tw-icon-download"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf",
                        GetDownloadData = result =>
                        {
                            byte[] b = result.List as byte[];
                            return b;
                        },
                        IsFileDownload = true,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            string reportType = typeof(MultiPartFormsReport).GetFullName();

                            var parameters = new ParameterDictionary();
                            parameters["MultiPartFormInstanceID"] =
                                p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                            parameters["ReportType"] = reportType;
                            parameters["IsUnofficial"] = true;

                            var bytes = DevExpressReportHelper.RunReportAndReturnPDF(reportType, parameters);

                            return bytes;
                        }),

                    };
                }
            }

            #region "ForLoggedIn"

            /// <summary>
            /// Layout of the logged-in person's request list. CanEdit, ViewStatusDisplay and
            /// LabelForDownload appear in DataFields because the Edit column's visibility rule and
            /// the View and DownloadInGrid label templates read them from each row. Rows start
            /// sorted by DueDate ascending, and the top toolbar filters by the ShowCompleted
            /// picklist and by search.
            /// </summary>
            public LayoutConfiguration ForLoggedInForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORLOGGEDINFORM",
                        DataFields = new List<string>()
                        {
                            "MultiPartFormRequestID",
                            "MultiPartFormInstanceID",
                            "Description",
                            "DueDate",
                            "CompletedOn",
                            "ResponsiblePersonTitle",
                            "PublicDisplayTitle",
                            "CanEdit",
                            "CanPrint",
                            "ViewStatusDisplay",
                            "LabelForDownload"
                        },
                        EmptyDatasetText = "None to display",
                        ListenForDataChanges = true,
                        InitialSort = new SortBy()
                        {
                            PropertyName = "DueDate",
                            Direction = SortDirection.Asc
                        },
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Picklist(typeof(MultiPartFormRequestCompletedPickList), "ShowCompleted", PrimitiveType.Unknown, "By Completed"
                                                                                                                                                 , 200, false, true, true, true, false.ToString()),
                            ToolbarItemConfiguration.Search
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                // Checkmarks are hidden. Buttons are reached through the
                                // action-named columns EditForLoggedIn, ViewForLoggedIn and
                                // DownloadInGrid. The Edit column is hidden on rows whose CanEdit
                                // is false.
                                HideCheckmarks = true,
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("EditForLoggedIn", 100, "Edit")
                                        .WithDataAwareChanges(
                                           new DataAwareChangeConfiguration()
                                            {
                                                PropertyName="CanEdit",
                                                Value = false,
                                                Type = DataAwareChangeTypeEnum.ChangeVisibilityHide,
                                                TitleTemplate = ""
                                            }
                                        ),
                                    GridColumnConfiguration.Simple("PublicDisplayTitle", 200),
                                    GridColumnConfiguration.Simple("Description", 140),

                                    GridColumnConfiguration.Simple("DueDate", 80),
                                    GridColumnConfiguration.Simple("ResponsiblePersonTitle",200),
                                    GridColumnConfiguration.Simple("CompletedOn", 80),
                                    GridColumnConfiguration.Simple("ViewForLoggedIn", 80, "View"),
                                    GridColumnConfiguration.Simple("DownloadInGrid", 150, "DownloadOfficialCopy")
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
            /// Enrollment-scoped list. Double-clicking a row or using the toolbar action runs
            /// EditForLoggedIn on the selection. Its fields and columns match
            /// ForLoggedInForPersonForm and differ only in LayoutCommand.
            /// </summary>
            public LayoutConfiguration ForLoggedInForEnrollmentForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORLOGGEDINENROLLMENTFORM",
                        DataFields = new List<string>()
                        {
                            "MultiPartFormRequestID",
                            "MultiPartFormInstanceID",
                            "Description",
                            "DueDate",
                            "CompletedOn",
                            "ResponsiblePersonTitle",

                        },
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("EditForLoggedIn")
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                DoubleClickPropertyName = "EditForLoggedIn",
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("Description", 200),
                                    GridColumnConfiguration.Simple("DueDate", 80),
                                    GridColumnConfiguration.Simple("ResponsiblePersonTitle",300),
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
            /// Person-scoped twin of ForLoggedInForEnrollmentForm, with the same fields, columns
            /// and double-click action.
            /// </summary>
            public LayoutConfiguration ForLoggedInForPersonForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORLOGGEDINPERSONFORM",
                        DataFields = new List<string>()
                        {
                            "MultiPartFormRequestID",
                            "MultiPartFormInstanceID",
                            "Description",
                            "DueDate",
                            "CompletedOn",
                            "ResponsiblePersonTitle",

                        },
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("EditForLoggedIn")
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                DoubleClickPropertyName = "EditForLoggedIn",
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("Description", 200),
                                    GridColumnConfiguration.Simple("DueDate", 80),
                                    GridColumnConfiguration.Simple("ResponsiblePersonTitle",300),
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
            /// Fill-out page made of three containers, each shown only when its flag is true.
            /// MustClaim shows the claim prompt with Claim and "Cancel &amp; Leave Unclaimed"
            /// buttons. AllowEdit shows the MPFDynamicView subview for editing. AlreadyClaimed
            /// shows a notice with only a Close button. MustClaim, AlreadyClaimed and AllowEdit
            /// must stay in DataFields for these visibility rules to work.
            /// </summary>
            public LayoutConfiguration EditForLoggedInForm
            {
                get
                {
                    var form = new FormConfiguration()
                    {
                        LayoutCommand = "EDITFORLOGGEDINFORM",
                        DataFields = new List<string>()
                        {
                            "MultiPartFormInstanceID",
                            "ResponsiblePersonID",
                            "Description",
                            "MustClaim",
                            "AlreadyClaimed",
                            "AllowEdit"
                        },

                        Label = LabelConfiguration.TextOnly("Fill out Form: {{Description}}"),
                        CssClass = "tw-mpf-editforloggedin-form-wrapper",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.SimpleContainer
                            (
                                SizeConfiguration.Anchor100,

                                new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("You must claim this form before proceeding."),
                                    new Fast.Horizontal(new Fast.Fields.Horizontal()
                                    {
                                       FieldConfiguration.Button("Claim").Flex(2),
                                        FieldConfiguration.Button("Close").WithLabel(LabelConfiguration.TextAndIcon("Cancel & Leave Unclaimed", "tw-icon-close")).Flex(2),
                                        FieldConfiguration.TemplateField("<b></b>").Flex(8)
                                    })
                                }
                            ).WithDataAwareness(
                                new DataAwareChangeConfiguration()
	                            {
		                            PropertyName = "MustClaim",
        		                    Value = true,
		                            Type = DataAwareChangeTypeEnum.ChangeVisibilityShow
                                }
                            ),
                            ContainerConfiguration.SimpleContainer
                            (
                                SizeConfiguration.Anchor100,

                                new List<LayoutFieldConfiguration>()
                                {
                                    SubviewConfiguration.Simple("null", typeof(MPFDynamicView), "RUNTIME").WithForceLaunchTarget()
                                        .WithDataAwareness(
                                            new DataAwareChangeConfiguration()
                                            {
                                                PropertyName = "AllowEdit",
                                                Value = true,
                                                Type = DataAwareChangeTypeEnum.ChangeVisibilityShow
                                            }
                                        )
                                }
                            ),
                            ContainerConfiguration.SimpleContainer
                            (
                                SizeConfiguration.Anchor100,

                                new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("This form has already been claimed.  Click the Back button to return to forms."),
                                    FieldConfiguration.Button("Close"),

                                }
                            ).WithDataAwareness(
                                new DataAwareChangeConfiguration()
	                            {
        		                    PropertyName = "AlreadyClaimed",
		                            Value = true,
		                            Type = DataAwareChangeTypeEnum.ChangeVisibilityShow
                                }
                            ),

                        }
                    };

                    return form;
                }
            }
            #endregion

            #region "ViewForLoggedInForm"
            /// <summary>
            /// Embedded copy of ViewForLoggedInForm with the label, breadcrumbs and both toolbars
            /// removed. ViewForLoggedInForm returns a new object on each call, so these changes
            /// affect only this layout.
            /// </summary>
            public LayoutConfiguration ViewForLoggedInFormEmbed
            {
                get
                {
                    var s = ViewForLoggedInForm;

                    s.LayoutCommand = "VIEWFORLOGGEDINFORMEMBED";
                    s.Label = null;
                    s.NoBreadcrumbs = true;
                    s.TopToolbar = null;
                    s.BottomToolbar = null;

                    return s;
                }
            }

            /// <summary>
            /// Read-only page view. The template loops over Pages and then each page's PageItems,
            /// printing each item's Title and Html. An item with empty Html prints "Nothing to
            /// display.". The toolbar offers Close plus both the official and the unofficial
            /// download.
            /// </summary>
            public LayoutConfiguration ViewForLoggedInForm
            {
                get
                {
                    var form = new FormConfiguration()
                    {
                        LayoutCommand = "VIEWFORLOGGEDINFORM",
                        DataFields = new List<string>()
                        {
                            "MultiPartFormInstanceID",
                            "Description",
                            "Pages"
                        },
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close"),
                            ToolbarItemConfiguration.Action("DownloadOfficialCopy"),
                            ToolbarItemConfiguration.Action("DownloadAsPdf")
                        },
                        Label = LabelConfiguration.TextOnly("Viewing Form: {{Description}}"),
                        CssClass = "tw-mpf-editforloggedin-form-wrapper",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(
                            
@"
                                <h4 style='text-align: center'>*** Unofficial Copy (For Reference Only - Accuracy Guaranteed On Official Copy Only) ***</h4>
                                {{#each Pages}}
                                    <h3>{{Title}}</h3>
                                        {{#each PageItems}}
                                            <h4>{{Title}}</h4>
                                            <div style=""width:95%"">{{Html}}</div>
                                            {{#empty Html}}Nothing to display.{{/empty}}
                                        {{/each}}
                                {{/each}}
                                <h4 style='text-align: center; color: red; font-weight: bold'>*** DO NOT SIGN UNOFFICIAL COPY ***</h4>
                            ")
                        }
                    };

                    return form;
                }
            }

            #endregion

        }
    }
}
