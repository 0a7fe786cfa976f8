/*
 * Defines the document screens as configuration. Each state property names a data method and a
 * layout. Each action property names what a button does, and each layout property lists the
 * fields, toolbars and subviews of a form. Everything is tied together by matching strings: a
 * state's LayoutCommand equals a layout's LayoutCommand, and a toolbar's Action name equals a
 * property name here. Upload actions read posted parameters such as File, UploadDocumentID and
 * DocumentTemplateID, write through Document.App and DocumentJoin.App, and return values to the
 * form. Most variants copy a base or sibling configuration and override its command, label, method
 * or security. NiceView adds portal report lists.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.FieldConfiguration;
using Galsanex.Platform.Application.ClientSettings;
using System.Web;
using Galsanex.Common.Lib.Net;

namespace Galsanex.Platform.Application.Views {

    /// <summary>
    /// The generic arguments bind the view to the Document entity, its Full and App companions and
    /// the tw_Document data row. The Guid key matches DocumentID, which is marked PrimaryKey
    /// further down.
    /// </summary>
    public class DocumentView : CrudViewBaseSimple<Document, Document.Full, Document.App, Data.tw_Document, Guid> {


        //This is probably only temporary, we're not sure about the private location.
        //as for the uploaded ID, It's for the case where we pre-generate a Document name.
        //We really need to kill the use case of that page.
        /// <summary>
        /// The UploadDocumentID.
        /// It's currently being used when updating a profile pic for a user.
        /// </summary>
        [DataField]
        public Guid UploadDocumentID { get; set; }

        /// <summary>
        /// This is so we can differentiate between docs that we already uploaded and not.
        /// </summary>
        /// <value></value>
        [DataField]
        public bool Uploaded { get; set; }

        /// <summary>
        /// A second posted-file slot. The two public-owner new forms list it in DataFields next to
        /// Upload1Link and Upload1FileName, which SavePublicOwnerNewAndClose fills after a
        /// successful upload.
        /// </summary>
        [DataField]
        [NiceName("Upload File")]
        public HttpPostedFile Upload1 { get; set; }

        /// <summary>
        /// DoNotEncode lets the generated link reach the page without escaping. Its value comes
        /// back from SavePublicOwnerNewAndClose through ApplyParametersOnReturn.
        /// </summary>
        [DataField, DoNotEncode]
        public string Upload1Link { get; set; }

        /// <summary>
        /// Receives the stored document's Filename after a public-owner upload succeeds.
        /// </summary>
        [DataField]
        public string Upload1FileName { get; set; }

        /// <summary>
        /// The value is recomputed on every read from a throwaway Document, so it is the Document
        /// system class id. There is no setter. SystemClassID computes the same number the same
        /// way.
        /// </summary>
        [DataField]
        public int ParentSystemClassID { get { return new Document().GetSystemClassId(); } }

        /// <summary>
        /// The posted file that the upload forms bind with FileUpload("File"). The save actions
        /// read it with GetValueOr&lt;HttpPostedFile&gt;("File", null).
        /// </summary>
        [DataField]
        [NiceName("Upload File")]
        public HttpPostedFile File { get; set; }

        /// <summary>
        /// Shows the configured request size limit for the "Max uploaded file size" template lines.
        /// httpRuntime maxRequestLength is in kilobytes, so dividing by 1024 gives megabytes. For
        /// example, 4096 gives "4 MB", and because the division is decimal, 10000 gives "9.765625
        /// MB". The text is worked out once per view instance and kept in _maxBytes. The empty
        /// setter drops any value bound back from a form.
        /// </summary>
        [DataField]
        public string MaxRequestSize {
            get {
                if (_maxBytes == null) {
                    // The httpRuntime section has to be present in configuration, because
                    // MaxRequestLength is read from the cast result on the next line with no null
                    // check.
                    var section = ConfigurationManager.GetSection("system.web/httpRuntime") as System.Web.Configuration.HttpRuntimeSection;
                    var runtime = section.MaxRequestLength;
                    var kb = ((decimal)runtime) / 1024;
                    _maxBytes = String.Format("{0} MB", kb);

                }
                return _maxBytes;
            }
            set { }
        }

        /// <summary>
        /// Built from the current row's PublicCode, Filename and Extension, read from the transform
        /// object. Forms that show Link also list those three names in DataFields, as
        /// PublicGridForm and PublicEditForm do. The setter ignores input.
        /// </summary>
        [DataField, NiceName("Public Link")]
        public string Link {
            get {
                string code = GetFromTransformObject<string>("PublicCode");
                string fn = GetFromTransformObject<string>("Filename");
                string ext = GetFromTransformObject<string>("Extension");

                return Document.App.GetLinkForPublicFile(code, fn, ext);
            }
            set { }
        }

        /// <summary>
        /// The same public link without the file name. The name is passed as an empty string, and
        /// every dot is stripped from the extension. For example, ".pdf" becomes "pdf" and
        /// ".tar.gz" becomes "targz". The column template renders the result as an anchor that
        /// opens in a new tab.
        /// </summary>
        [DataField, NiceName("Public Link"), TemplateColumnDisplay(TemplateText = "<a href=\"{{SimplifiedLink}}\" target=\"_blank\">{{SimplifiedLink}}</a>")]
        public string SimplifiedLink {
            get {
                string code = GetFromTransformObject<string>("PublicCode");
                string ext = GetFromTransformObject<string>("Extension");

                return Document.App.GetLinkForPublicFile(code, "", ext.Replace(".", String.Empty));
            }
            set { }
        }

        /// <summary>
        /// Two tag slots share one picklist type and one label. PublicNewForm shows both,
        /// InternalNewForm shows only TagName, and the edit forms use the Tags subview instead.
        /// </summary>
        [DataField, NiceName("Tag"), PicklistField(PicklistName = typeof(TagNamePickList), AllowNew = true, AllowBlank = true, Mode = PicklistMode.Modify)]
        public string TagName { get; set; }

        [DataField, NiceName("Tag"), PicklistField(PicklistName = typeof(TagNamePickList), AllowNew = true, AllowBlank = true, Mode = PicklistMode.Modify)]
        public string TagName2 { get; set; }

        /// <summary>
        /// Labelled Student. UploadForm prints it in its status heading, and
        /// UploadReportDocumentsSubForm prints it as the per-student header.
        /// </summary>
        [DataField, NiceName("Student")]
        public string PersonTitle { get; set; }

        [DataField]
        public List<DocumentInfo> DocumentInfo { get; set; }

        /// <summary>
        /// The base name SaveUpload gives the stored file. If the parameter is absent, the literal
        /// "FileName" is used. UploadForm makes the field read-only when TitleIsEditable is false.
        /// </summary>
        [DataField, NiceName("File Name")]
        public string DefaultFileName { get; set; }

        /// <summary>
        /// Rendered in UploadForm as a Description paragraph, and only when it is not empty.
        /// </summary>
        [DataField, NiceName("Upload Prompt")]
        public string UploadPrompt { get; set; }

        /// <summary>
        /// Drives the Required or Optional wording and the red Missing marker in both upload status
        /// templates.
        /// </summary>
        [DataField]
        public bool IsRequired { get; set; }

        [DataField]
        public bool TitleIsEditable { get; set; }

        #region State Configurations

        //Upload for Email Signature Image
        public StateConfiguration EmailSignatureUpload {
            // The method returns the incoming parameter dictionary unchanged. The form opens with
            // whatever values the caller passed, and nothing is loaded or saved here.
            get {
                return new StateConfiguration() {
                    Command = "EmailSignatureUpload",
                    LayoutCommand = "EmailSignatureUploadForm",
                    Method = MethodConfiguration.LambdaMethod(p => { return p; }),
                };
            }
        }


        /// <summary>
        /// Upload Form
        /// </summary>
        public StateConfiguration Upload {
            // Also an echo of its parameters. The row chosen through the Edit button in
            // UploadReportDocumentsSubForm flows straight into UploadForm with its
            // DocumentTemplateID, RegistrationJoinAssessmentPeriodID and DocumentTypeID.
            // SaveUpload later reads those values. The required selection means a row must be
            // chosen before this state runs.
            get {
                return new StateConfiguration() {
                    Command = "Upload",
                    LayoutCommand = "UploadForm",
                    Method = MethodConfiguration.LambdaMethod(p => { return p; }),
                    Selection = SelectionConfiguration.IsRequired(),
                };
            }
        }

        public StateConfiguration UploadReportDocumentsTeacherPortal {
            get {
                return new StateConfiguration() {
                    Command = "UploadReportDocumentsTeacherPortal",
                    LayoutCommand = "UploadReportDocumentsTeacherPortalForm",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // CourseID has to be posted, because .Value on a null Guid? throws
                        // InvalidOperationException. The returned assessment periods become the
                        // blocks of UploadReportDocumentsTeacherPortalForm. That form's DataFields
                        // carry CourseJoinAssessmentPeriodID, the value its nested student subview
                        // requires.
                        Guid? courseID = p.GetValueOr<Guid?>("CourseID");
                        List<AssessmentPeriod.Full> aps = Course.App.GetAssessmentPeriodForWriteReports(courseID.Value, null);
                        return aps;
                    }),
                };
            }
        }

        public StateConfiguration UploadReportDocumentsSub {
            get {
                return new StateConfiguration() {
                    Command = "UploadReportDocumentsSub",
                    LayoutCommand = "UploadReportDocumentsSubForm",
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                    Method = MethodConfiguration.LambdaMethod(p => {
                        Guid? courseJoinAPID = p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID");

                        // Without a CourseJoinAssessmentPeriodID, the state throws instead of
                        // returning an empty list. The student subview therefore never renders for
                        // an unknown period.
                        if (courseJoinAPID == null) { throw new Exception("No Course/Assessment Period"); }

                        // The Student.Full rows feed UploadReportDocumentsSubForm. Its templates
                        // use IsFirst and IsLast to print a student header before that student's
                        // first row and a rule after the last row.
                        List<Student.Full> assPerList = Course.App.GetStudentsForUploadReportDocuments(courseJoinAPID.Value);
                        return assPerList;
                    }),
                };
            }
        }

        #endregion

        /////////////////
        // Public Documents Owner
        ////////////////

        #region PublicOwner


        /// <summary>
        /// Public Owner Grid
        /// </summary>
        public StateConfiguration PublicOwnerGrid {
            // Data comes from Document.App.SearchPublicOwner, which is named by a string. Renaming
            // that method means changing this string too, and the same holds for every
            // MethodInvoke in this view.
            get {
                return new StateConfiguration() {
                    Command = "PUBLICOWNERGRID",
                    LayoutCommand = "PUBLICOWNERGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "SearchPublicOwner"),
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                    SecureWith = null, // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist. Namely, we don't need special permissions to search public docs.
                };
            }
        }



        /// <summary>
        /// Public Owner New
        /// </summary>
        public StateConfiguration PublicOwnerNew {
            get {
                // Starts from the standard New state and overrides the commands, label, security
                // and method. The new method copies a posted UploadDocumentID onto the new
                // document. SavePublicOwnerNewAndClose reads the same parameter, so the form and
                // the later upload can share one id. Without it, the id from Document.App.New is
                // kept.
                var state = New;
                state.Command = "PUBLICOWNERNEW";
                state.LayoutCommand = "PUBLICOWNERNEWFORM";
                state.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist.
                state.Label = LabelConfiguration.TextAndIcon("Upload New", "tw-icon-cloudupload");
                state.Method = MethodConfiguration.LambdaMethod(p => {
                    var pub1 = p.GetValueOr<Guid?>("UploadDocumentID");
                    Document doc = Document.App.New();
                    if (pub1 != null) doc.DocumentID = pub1.Value;
                    return doc;
                });
                return state;
            }
        }

        public StateConfiguration PublicOwnerNewFromGrid {
            get {
                // Unlike PublicOwnerNew, this keeps the base New method, so any UploadDocumentID
                // is not applied. Its form saves through SavePublicOwnerNewAndCloseGrid, which
                // chooses its own id.
                var state = New;
                state.Command = "PublicOwnerNewFromGrid";
                state.LayoutCommand = "PublicOwnerNewFromGridForm";
                state.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist. Namely, we don't need special permissions to search public docs.
                state.Label = LabelConfiguration.TextAndIcon("Upload New", "tw-icon-cloudupload");
                return state;
            }
        }


        /// <summary>
        /// Public Owner Edit
        /// </summary>
        public StateConfiguration PublicOwnerEdit {
            get {
                // Keeps the base Edit method and changes only the commands, label and security.
                // PUBLICOWNEREDITFORM saves through SavePublicOwnerEditAndClose.
                var state = Edit;
                state.Command = "PUBLICOWNEREDIT";
                state.LayoutCommand = "PUBLICOWNEREDITFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                state.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist. Namely, we don't need special permissions to search public docs.
                return state;
            }
        }

        /// <summary>
        /// Public Owner View State
        /// </summary>
        public StateConfiguration PublicOwnerView {
            get {
                return new StateConfiguration() {
                    Command = "PublicOwnerView",
                    LayoutCommand = "PublicOwnerViewForm",
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    SecureWith = null, // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist. Namely, we don't need special permissions to search public docs.
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // DocumentID must be present. Selection is RequiredAndEnableOn, and
                        // docid.Value throws on null. The record is fetched through the generic
                        // crud Get, called with all its type arguments, rather than through
                        // Document.App.Get.
                        Guid? docid = p.GetValueOr<Guid?>("DocumentID");
                        Document doc = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Document, Data.tw_Document, Document.Full, Guid, Document.App>.Get(docid.Value);
                        return doc;
                    }),

                };
            }
        }

        #endregion

        ////////////////
        // Public Documents
        ////////////////

        #region Public

        /// <summary>
        /// Public Grid
        /// </summary>
        public StateConfiguration PublicGrid {
            // SecureWith is left at its default here, so unlike the public-owner states, this grid
            // keeps the view's normal security. Rows come from SearchPublic.
            get {
                return new StateConfiguration() {
                    Command = "PUBLICGRID",
                    LayoutCommand = "PUBLICGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "SearchPublic"),
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                };
            }
        }



        /// <summary>
        /// Public New
        /// </summary>
        public StateConfiguration PublicNew {
            get {
                // The public, private and internal new and edit states follow one pattern. They
                // copy New or Edit, then point Command and LayoutCommand at a matching form. For
                // example, PUBLICNEW opens PUBLICNEWFORM, whose toolbar offers
                // SavePublicNewAndClose and SavePublicNewAndNew.
                var state = New;
                state.Command = "PUBLICNEW";
                state.LayoutCommand = "PUBLICNEWFORM";
                state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Public Edit
        /// </summary>
        public StateConfiguration PublicEdit {
            get {
                // PUBLICEDITFORM saves through SavePublicEditAndClose, which calls
                // UploadPublicDocumentForEdit by name.
                var state = Edit;
                state.Command = "PUBLICEDIT";
                state.LayoutCommand = "PUBLICEDITFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                return state;
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Private Grid
        /// </summary>
        public StateConfiguration PrivateGrid {
            get {
                // Rows come from SearchPrivate. PrivateGridForm carries PrivateCode instead of
                // PublicCode and shows no link column.
                return new StateConfiguration() {
                    Command = "PRIVATEGRID",
                    LayoutCommand = "PRIVATEGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "SearchPrivate"),
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                };
            }
        }

        /// <summary>
        /// Private New
        /// </summary>
        public StateConfiguration PrivateNew {
            get {
                // Opens PRIVATENEWFORM, which saves through SavePrivateNewAndClose and
                // UploadPrivateDocument.
                var state = New;
                state.Command = "PRIVATENEW";
                state.LayoutCommand = "PRIVATENEWFORM";
                state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Private Edit
        /// </summary>
        public StateConfiguration PrivateEdit {
            get {
                // Opens PRIVATEEDITFORM, which saves through SavePrivateEditAndClose and
                // UploadPrivateDocumentForEdit.
                var state = Edit;
                state.Command = "PRIVATEEDIT";
                state.LayoutCommand = "PRIVATEEDITFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                return state;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Internal Grid
        /// </summary>
        public StateConfiguration InternalGrid {
            // Rows come from SearchInternal and are shown by INTERNALGRIDFORM.
            get {
                return new StateConfiguration() {
                    Command = "INTERNALGRID",
                    LayoutCommand = "INTERNALGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "SearchInternal"),
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                };
            }
        }

        /// <summary>
        /// Internal New
        /// </summary>
        public StateConfiguration InternalNew {
            get {
                // Opens INTERNALNEWFORM, which offers both save-and-close and save-and-new.
                var state = New;
                state.Command = "INTERNALNEW";
                state.LayoutCommand = "INTERNALNEWFORM";
                state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Internal Edit
        /// </summary>
        public StateConfiguration InternalEdit {
            get {
                var state = Edit;
                state.Command = "INTERNALEDIT";
                state.LayoutCommand = "INTERNALEDITFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                return state;
            }
        }

        #endregion



        ////////////////
        // ACTIONS
        ////////////////


        #region Save Action


        public ActionConfiguration SaveUpload {
            // Saves or replaces one report document for a registration-and-assessment-period row
            // from UploadForm. The method first validates the posted ids. It then reuses any
            // document already joined to that row with the same template and fixes the file name's
            // extension. Finally it uploads and, for a new document, joins it, both inside one
            // transaction. The required, auto-selected row supplies the parameters.
            get {
                return new ActionConfiguration() {
                    Command = "SaveUpload",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
                    Close = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Document) },
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // Checks collect into one result instead of stopping at the first failure.
                        // A request missing both the template and the registration gets both
                        // messages before the early return below.
                        ValidationResultCollection result = ValidationResultCollection.Success;
                        Guid? docTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID");
                        if (docTemplateID == null) {
                            result.AddResult("Document Template", "Document Template was not Found");
                        }
                        // When no DefaultFileName is posted, the literal "FileName" becomes the
                        // base name.
                        string fileName = p.GetValueOr("DefaultFileName", "FileName");
                        Guid? regProg = p.GetValueOr<Guid?>("RegistrationJoinAssessmentPeriodID");
                        if (regProg == null) {
                            result.AddResult("Registration - Assessment Period", "No Registration found for assessment period");
                        }

                        //See if we have a document already with this template and registration id
                        Guid docID = Guid.NewGuid();
                        bool newDocJoin = true;
                        // The lookup needs both ids. Each document already joined to this
                        // registration-assessment-period row is loaded. The first one whose
                        // DocumentTemplateID equals the posted template wins: its id replaces the
                        // fresh Guid and newDocJoin turns false. The upload then overwrites that
                        // document and no second join is made. With no match, the fresh Guid
                        // becomes the new document's id.
                        if (regProg != null && docTemplateID != null) {
                            var currentDocJoins = DocumentJoin.App.GetByParentID(regProg.Value);
                            foreach (var item in currentDocJoins) {
                                var doc = Document.App.Get(item.DocumentID);
                                if (doc.DocumentTemplateID == docTemplateID.Value) {
                                    docID = doc.DocumentID; //we're going to update the file that's curently there.
                                    newDocJoin = false;
                                    break;
                                }
                            }
                        }

                        Guid? docTypeID = p.GetValueOr<Guid?>("DocumentTypeID");
                        if (docTypeID == null) {
                            result.AddResult("Document Type", "Type of Document was not Found");
                        }

                        // Any validation failure returns here, before the file is examined. Past
                        // this line, docTemplateID, regProg and docTypeID all have values, so
                        // their .Value calls below are safe to reach.
                        if (!result.WasSuccessful) return result;

                        // A missing upload is its own failure and returns at once with that
                        // message.
                        HttpPostedFile file = p.GetValueOr<HttpPostedFile>("File", null);
                        if (file == null) {
                            result.AddResult("File", "No file was uploaded");
                            return result;
                        }
                        // The uploaded file's extension governs the stored name. Name "Report"
                        // with upload "scan.pdf" becomes "Report.pdf". Name "Report.docx" with
                        // "scan.pdf" becomes "Report.pdf", and a notice is appended to
                        // result.Message. The comparison is case-sensitive, so ".PDF" against
                        // ".pdf" also triggers the rename.
                        string ext = System.IO.Path.GetExtension(file.FileName);
                        if (!System.IO.Path.HasExtension(fileName)) {
                            fileName = String.Format("{0}{1}", fileName, ext);
                        }
                        else {
                            string fileNameExt = System.IO.Path.GetExtension(fileName);
                            if (fileNameExt != ext) {
                                result.Message += String.Format("File extension on specified filename ({0}) does not match the file uploaded, using uploaded file's extension ({1})", fileNameExt, ext);
                                fileName = System.IO.Path.ChangeExtension(fileName, ext);
                            }
                        }

                        // The upload and the join share one transaction. Complete is reached only
                        // when both succeed. Returning after a failed upload, or falling through
                        // after a failed join, leaves the using block without completing it.
                        using (var trans = TransactionHelper.NewReadCommitted()) {
                            // docID is either the reused document's id or the fresh Guid from
                            // above. result += folds the upload's outcome into the running result,
                            // which is checked right after.
                            result += Document.App.UploadNewFile(docID, fileName, docTypeID.Value, false, true, false, true, file, null, fileName, null,
                                docTemplateID.Value);

                            if (!result.WasSuccessful) return result;

                            // A join is made only for a new document. It links docID to the
                            // registration-assessment-period row, typed by that class's system
                            // class id, and its own result is folded in before the final check.
                            if (newDocJoin) {
                                //Create the join
                                var dJoin = DocumentJoin.App.New(regProg.Value, new RegistrationJoinAssessmentPeriod().GetSystemClassId());
                                dJoin.DocumentID = docID;
                                result += DocumentJoin.App.Update(dJoin);
                            }

                            if (result.WasSuccessful) {
                                trans.Complete();
                            }
                        }

                        return result;
                    }),
                };
            }
        }


        /// <summary>
        /// Copies SavePublicOwnerNewAndClose, so it inherits that action's upload method,
        /// ApplyParametersOnReturn list and CausesDataChange. It then turns Close off and Refresh
        /// on, leaving the form ready for the next upload.
        /// </summary>
        public ActionConfiguration SavePublicOwnerNewAndNew {
            get {
                var action = SavePublicOwnerNewAndClose;
                action.Command = "SAVEPUBLICOWNERNEWANDNEW";
                action.Refresh = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                action.Close = false;
                action.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation.  In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist.
                return action;
            }
        }

        /// <summary>
        /// Public Owner New
        /// </summary>
        public ActionConfiguration SavePublicOwnerNewAndCloseGrid {
            // Starts from SaveNewAndClose. The target id is the DocumentID of a Document made by
            // Document.App.New, not a posted UploadDocumentID. The upload result is returned
            // without Data, unlike SavePublicOwnerNewAndClose, which returns the link values.
            get {
                var action = this.SaveNewAndClose;
                action.Label = LabelConfiguration.TextAndIcon("Upload and Back", "tw-icon-cloudupload");
                action.Command = "SavePublicOwnerNewAndCloseGrid";
                action.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist.
                action.Method = MethodConfiguration.LambdaMethod(p => {
                    Document doc = Document.App.New();
                    var result = Document.App.UploadPublicOwnerDocument(doc.DocumentID, p.GetValueOr<HttpPostedFile>("File", null));
                    return result;
                });

                action.ApplyParametersOnReturn = new List<string>() { "Upload1Link", "Uploaded", "Upload1FileName", "UploadDocument" };
                action.CausesDataChange = true;
                return action;
            }
        }


        /// <summary>
        /// Public Owner New
        /// </summary>
        public ActionConfiguration SavePublicOwnerNewAndClose {
            get {
                // Starts from SaveNewAndClose and replaces the label, command, security and
                // method. The returned parameters are applied back to the form through the list
                // set below.
                var action = this.SaveNewAndClose;
                action.Label = LabelConfiguration.TextAndIcon("Upload and Back", "tw-icon-cloudupload");
                action.Command = "SAVEPUBLICOWNERNEWANDCLOSE";
                action.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation.  In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist.
                action.Method = MethodConfiguration.LambdaMethod(p => {
                    ParameterDictionary param = new ParameterDictionary();

                    // Uses the posted UploadDocumentID when there is one, which PublicOwnerNew may
                    // have placed on the new document. Otherwise it uses a new Guid.
                    Guid docID = p.GetValueOr("UploadDocumentID", Guid.NewGuid());

                    var result = Document.App.UploadPublicOwnerDocument(docID, p.GetValueOr<HttpPostedFile>("File", null));
                    // On success, the stored document is read back. Upload1FileName, Upload1Link
                    // and Uploaded are returned in result.Data, matching names in
                    // ApplyParametersOnReturn, so the form can show the file name and public link.
                    // A failed upload returns its result with no Data.
                    if (result.WasSuccessful) {
                        var doc = Document.App.Get(docID);
                        param["Upload1FileName"] = doc.Filename;
                        param["Upload1Link"] = Document.App.GetLinkForPublicFile(doc.PublicCode, doc.Filename, doc.Extension);
                        param["Uploaded"] = true;
                        result.Data = param;
                        return result;
                    }
                    else return result;
                });
                action.ApplyParametersOnReturn = new List<string>() { "Upload1Link", "Uploaded", "Upload1FileName", "UploadDocument" };
                action.CausesDataChange = true;
                return action;
            }
        }

        /// <summary>
        /// Save Public Owner Edit and Close
        /// </summary>
        public ActionConfiguration SavePublicOwnerEditAndClose {
            get {
                // Copies SaveAndClose and replaces the method with
                // UploadPublicOwnerDocumentForEdit, looked up by name. Security is cleared as in
                // the other public-owner actions.
                var action = this.SaveAndClose;
                action.Command = "SAVEPUBLICOWNEREDITANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadPublicOwnerDocumentForEdit");
                action.SecureWith = null; // DO NOT REMOVE! This line here overrides the default View Security for this operation. In this case, being a controller role for Document is not necessary to call this operation. We are setting the SecureWith to null because it was looking for File.Manage, but it's suppose to be Doc.Manage and doesn't exist.
                return action;
            }
        }


        /// <summary>
        /// Save Public New and New
        /// </summary>
        public ActionConfiguration SavePublicNewAndNew {
            get {
                // Derived from SavePublicNewAndClose, so it keeps the UploadPublicDocument method.
                // Refresh on and Close off keep the form open for another entry.
                var action = SavePublicNewAndClose;
                action.Command = "SAVEPUBLICNEWANDNEW";
                action.Refresh = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                action.Close = false;
                return action;
            }
        }

        /// <summary>
        /// Save Public New
        /// </summary>
        public ActionConfiguration SavePublicNewAndClose {
            get {
                // Copies SaveNewAndClose and swaps in UploadPublicDocument. SavePublicNewAndNew
                // builds on this property.
                var action = SaveNewAndClose;
                action.Command = "SAVEPUBLICNEWANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadPublicDocument");
                return action;
            }
        }

        /// <summary>
        /// Save Public Edit and Close
        /// </summary>
        public ActionConfiguration SavePublicEditAndClose {
            get {
                var action = SaveAndClose;
                action.Command = "SAVEPUBLICEDITANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadPublicDocumentForEdit");
                return action;
            }
        }


        #endregion

        #region PRIVATE

        /// <summary>
        /// Save Private New and Close
        /// </summary>
        public ActionConfiguration SavePrivateNewAndClose {
            get {
                // Copies SaveNewAndClose and swaps in UploadPrivateDocument. There is no
                // save-and-new variant for private documents.
                var action = SaveNewAndClose;
                action.Command = "SAVEPRIVATENEWANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadPrivateDocument");
                return action;
            }
        }

        /// <summary>
        /// Save Private Edit and Close
        /// </summary>
        public ActionConfiguration SavePrivateEditAndClose {
            get {
                var action = SaveAndClose;
                action.Command = "SAVEPRIVATEEDITANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadPrivateDocumentForEdit");
                return action;
            }
        }

        #endregion

        #region INTERNAL

        public ActionConfiguration SaveInternalNewAndNew {
            get {
                // Same pattern as SavePublicNewAndNew. It copies SaveInternalNewAndClose, keeps
                // its UploadInternalDocument method, and stays open with a refresh.
                var action = SaveInternalNewAndClose;
                action.Command = "SAVEINTERNALNEWANDNEW";
                action.Refresh = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                action.Close = false;
                return action;
            }
        }

        /// <summary>
        /// Save Internal New and Close
        /// </summary>
        public ActionConfiguration SaveInternalNewAndClose {
            get {
                var action = SaveNewAndClose;
                action.Command = "SAVEINTERNALNEWANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadInternalDocument");
                return action;
            }
        }

        /// <summary>
        /// Save Internal Edit and Close
        /// </summary>
        public ActionConfiguration SaveInternalEditAndClose {
            get {
                // Copies SaveAndClose and swaps in UploadInternalDocumentForEdit for
                // INTERNALEDITFORM.
                var action = SaveAndClose;
                action.Command = "SAVEINTERNALEDITANDCLOSE";
                action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadInternalDocumentForEdit");
                return action;
            }
        }

        #endregion


        public ActionConfiguration DownloadInUploadForm {
            get {
                // this.Download binds to DocumentView.Download, even in a NiceView, because
                // NiceView's Download hides the base member rather than overriding it.
                // Auto-selecting the first row lets UploadForm's button act on its one record.
                // That form disables the button while DocumentID is null.
                var action = this.Download;
                action.Command = "DOWNLOADINUPLOADFORM";
                action.Label = LabelConfiguration.TextAndIcon("Download Saved File", "tw-icon-download");
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return action;
            }
        }


        /// <summary>
        /// Download
        /// </summary>
        public ActionConfiguration Download {
            // Works in two steps. The method looks up the selected document and writes its
            // Filename into the parameters, so the DownloadFilename template {{Filename}}
            // resolves. GetDownloadData then takes the first returned row's DocumentID and fetches
            // the file bytes. DownloadMimeType is set to null here.
            get {
                return new ActionConfiguration() {
                    Command = "DOWNLOAD",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // With no DocumentID, or no document found, the parameters pass back
                        // without a Filename.
                        Guid? id = p.GetValueOr<Guid?>("DocumentID");
                        if (id.HasValue) {
                            var doc = Document.App.Get(id.Value);

                            if (doc != null) p["Filename"] = doc.Filename;
                        }
                        return p;
                    }),
                    Mask = "Downloading",
                    GetDownloadData = (result) => {
                        // id.Value requires the first returned row to carry a DocumentID.
                        // NiceView.Download checks HasValue and returns null instead.
                        var rows = result.List as IEnumerable<ParameterDictionary>;
                        var row = rows.FirstOrDefault();
                        Guid? id = row.GetValueOr<Guid?>("DocumentID");
                        return Document.App.GetFileDataFor(id.Value);
                    },
                    DownloadMimeType = null,
                    IsFileDownload = true, DownloadFilename = "{{Filename}}"
                };
            }
        }

        #region Layout Configuration Forms

        //////////////////////////////////////////////////////////////

        /// Email Signatures Upload

        /// ////////////////////////////////////////////////////////

        public LayoutConfiguration EmailSignatureUploadForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand = "EmailSignatureUploadForm",
                    DataFields = new List<string>() { "" }
                };
            }
        }


        //////////////////////////////////////////////////////////////

        /// Upload

        /// ////////////////////////////////////////////////////////

        public LayoutConfiguration UploadForm {
            // The form behind the Upload state. Its DataFields carry the hidden ids SaveUpload
            // needs, namely DocumentTemplateID, RegistrationJoinAssessmentPeriodID and
            // DocumentTypeID, alongside display fields. The toolbar offers only Close and
            // SaveUpload.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "UploadForm",

                    DataFields = new List<string>() { "CourseJoinAssessmentPeriodID", "PersonTitle", "StudentIdentification", "AssessmentTitle", "AssessmentNarrativeText",
                        "RegistrationID", "ReadOnly", "AssessmentEntryType",
                        "PercentageEntered", "PercentageEnteredFormatted", "FeedbackStatus", "ProgramFeedbackStatus", "DocumentTypeTitle", "IsRequired", "DocumentInfo",
                        "DocumentTypeID", "DocumentID", "DefaultFileName", "DocumentTemplateID", "RegistrationJoinAssessmentPeriodID", "UploadPrompt", "TitleIsEditable" },

                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("SaveUpload")
                   },
                    Items = new List<LayoutFieldConfiguration>() {
                        new InlineListConfiguration() {
                            // The form contains a Description paragraph, shown only when
                            // UploadPrompt is set. The status line reads Required or Optional from
                            // IsRequired and Uploaded or Missing from DocumentID. For example,
                            // IsRequired true with no DocumentID reads "(Required): Missing" in
                            // red. There is also a download button disabled while DocumentID is
                            // null, DefaultFileName, read-only when TitleIsEditable is false, and
                            // the File upload.
                            DontAttachDefaultStyles = true,
                            Items =  new List<LayoutFieldConfiguration>() {

                                //Description of the Document
                                TemplateField("{{#notEmpty UploadPrompt}}<p><strong>Description:</strong> {{UploadPrompt}}</p>{{/notEmpty}}<hr />"),
                                new Fast.Fields.Horizontal {
                                    TemplateField(@"<label>Document Status for {{PersonTitle}}</label><div class=""tw-assessment-title"">{{DefaultFileName}} ({{#equal IsRequired true}}Required{{/equal}}{{#equal IsRequired false}}Optional{{/equal}}): <strong>{{#notEmpty DocumentID}}Uploaded{{/notEmpty}}{{#empty DocumentID}}<span {{#equal IsRequired true}}style='color: red'{{/equal}}>Missing</span>{{/empty}}</strong></div>"),
                                    Button("DownloadInUploadForm").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "DocumentID", Type = DataAwareChangeTypeEnum.DisableIfEqual, Value = null }).WithCssClass("tw-download-saved-report-doc"),

                                    // Document Name
                                    Auto("DefaultFileName").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "TitleIsEditable", Type = DataAwareChangeTypeEnum.ReadOnlyIfEqual, Value = false }),

                                    //File Upload
                                    FileUpload("File").WithLabel(LabelConfiguration.TextOnly("Upload or Replace File")),
                                },

                            }
                        }
                    }
                };
            }
        }

        //////////////////////////////////////////////////////////////

        /// Upload Report Documents Teacher Portal

        /// ////////////////////////////////////////////////////////

        public LayoutConfiguration UploadReportDocumentsTeacherPortalForm {
            // Shows one block per assessment period returned by
            // UploadReportDocumentsTeacherPortal. Each block has a heading with the period type
            // and due date, formatted m/d/Y h:ia, followed by the student subview. TopToolbar is
            // an empty list, so this form has no actions of its own.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "UploadReportDocumentsTeacherPortalForm",
                    Label = LabelConfiguration.TextOnly("Upload Report Documents"),
                    DataFields = new List<string>() { "DocumentID", "AssessmentPeriodTypeTitle", "AssessmentDueDate", "CourseJoinAssessmentPeriodID", "AssessmentPeriodID" },
                    TopToolbar = new List<ToolbarItemConfiguration>(),
                    Items = new List<LayoutFieldConfiguration>() {
                        new InlineListConfiguration() {
                            Items =  new List<LayoutFieldConfiguration>() {

                                //Title of the Assessment Period
                                TemplateField("<h2 class=\"tw-assessment-period-title\">{{AssessmentPeriodTypeTitle}} due {{date AssessmentDueDate \"m/d/Y h:ia\"}}</h2>"),


                                //Subform for Students
                                SubviewConfiguration.Simple("null", typeof(DocumentView), "UploadReportDocumentsSub")
                            }
                        }
                    }
                };
            }
        }

        //////////////////////////////////////////////////////////////

        /// Upload Report Documents Sub

        /// ////////////////////////////////////////////////////////

        public LayoutConfiguration UploadReportDocumentsSubForm {
            // Lists each student's expected report documents, one row per document. IsFirst and
            // IsLast frame the rows for one student: the name, plus the identification when it is
            // set, prints above the first row and a rule follows the last. Each row's Edit button
            // runs the Upload state, which needs that row selected and opens UploadForm with it.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "UploadReportDocumentsSubForm",
                    DataFields = new List<string>() { "CourseJoinAssessmentPeriodID", "PersonTitle", "StudentIdentification", "AssessmentTitle", "AssessmentNarrativeText",
                        "RegistrationID", "ReadOnly", "AssessmentEntryType",
                        "PercentageEntered", "PercentageEnteredFormatted", "FeedbackStatus", "ProgramFeedbackStatus", "DocumentTypeTitle", "IsRequired", "DocumentInfo",
                        "DocumentTypeID", "IsFirst", "IsLast", "DocumentTemplateID", "DocumentID", "DefaultFileName", "RegistrationJoinAssessmentPeriodID", "UploadPrompt", "TitleIsEditable"
                        },
                    ListenForDataChanges = true,
                    SendDataGroupPropertyName = "RegistrationID",
                    Items = new List<LayoutFieldConfiguration>() {
                        new InlineListConfiguration() {
                            // The per-row status text uses the same Required or Optional and
                            // Uploaded or Missing template as UploadForm, wrapped in an extra div.
                            DontAttachDefaultStyles =  true,
                            Items =  new List<LayoutFieldConfiguration>() {
                                new Fast.Fields.Horizontal {
                                    TemplateField(@"{{#equal IsFirst true}}<div class=""tw-student-title"">{{PersonTitle}}
                                                                        {{#notEmpty StudentIdentification}}&nbsp;({{StudentIdentification}}){{/notEmpty}}
                                                                        </div>{{/equal}}"),
                                    TemplateField("<div class=\"tw-assessment-title\"><div>{{DefaultFileName}} ({{#equal IsRequired true}}Required{{/equal}}{{#equal IsRequired false}}Optional{{/equal}}): <strong>{{#notEmpty DocumentID}}Uploaded{{/notEmpty}}{{#empty DocumentID}}<span {{#equal IsRequired true}}style='color: red'{{/equal}}>Missing</span>{{/empty}}</strong></div></div>"),

                                    //Edit (when not EditOnly)
                                   Button("Upload", LabelConfiguration.TextOnly("Edit")).WithCssClass("btn-purple btn btn-app btn-mini tw-edit-assessment-btn")
                                },

                                //the last item, if we're the last one we'll add a delimiter ()
                                TemplateField(@"{{#equal IsLast true}}<hr>{{/equal}}"),
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The public-owner grid, sorted by Title. New goes through PublicOwnerNewFromGrid, and a
        /// double-click opens PublicOwnerEdit. SimplifiedLink is the only link column shown. Its
        /// TemplateColumnDisplay turns it into an anchor, and Created uses its own date template.
        /// </summary>
        public LayoutConfiguration PublicOwnerGridForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICOWNERGRIDFORM",
                    Label = LabelConfiguration.TextOnly("Public Documents"),
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeTitle", "Title", "Filename", "Extension", "PublicCode", "Link", "ParentSystemClassID", "Created", "SimplifiedLink" },
                    ListenForDataChanges = true,
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("PublicOwnerNewFromGrid"),
                        ToolbarItemConfiguration.Action("PublicOwnerEdit"),
                        ToolbarItemConfiguration.Action("PublicOwnerView"),
						ToolbarItemConfiguration.Search

                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        new GridConfiguration() {
                            ColumnSetup = new List<GridColumnConfiguration>() {
                                GridColumnConfiguration.Simple("Title", 150),
                                GridColumnConfiguration.Simple("Created", 80),
                                GridColumnConfiguration.Simple("SimplifiedLink", 200)
                            },
                           DoubleClickPropertyName = "PublicOwnerEdit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                };
            }
        }


        /// <summary>
        /// Has the same fields as PublicOwnerNewForm; only the save button differs. This form uses
        /// SavePublicOwnerNewAndCloseGrid and PublicOwnerNewForm uses SavePublicOwnerNewAndClose,
        /// which decides whether a posted UploadDocumentID is honored and whether link values come
        /// back.
        /// </summary>
        public LayoutConfiguration PublicOwnerNewFromGridForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PublicOwnerNewFromGridForm",
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeID", "File", "MaxRequestSize", "UploadDocumentID", "Uploaded", "Upload1", "Upload1Link", "Upload1FileName" },
                    FocusPropertyName = "Title",
                    Label = LabelConfiguration.TextOnly("New Public Document"),
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                       ToolbarItemConfiguration.Action("SavePublicOwnerNewAndCloseGrid"),
                       ToolbarItemConfiguration.Action("Close")
                   },
                    Items = new List<LayoutFieldConfiguration>() {
                        TemplateField("Max uploaded file size: {{MaxRequestSize}}"),

                        //Upload a Document
                        FileUpload("File"),
                    }
                };
            }
        }

        /// <summary>
        /// MaxRequestSize is in DataFields so the template line can show the limit before a file is
        /// picked. UploadDocumentID and the Upload1 fields are carried for
        /// SavePublicOwnerNewAndClose.
        /// </summary>
        public LayoutConfiguration PublicOwnerNewForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICOWNERNEWFORM",
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeID", "File", "MaxRequestSize", "UploadDocumentID", "Uploaded", "Upload1", "Upload1Link", "Upload1FileName" },
                    FocusPropertyName = "Title",
                    Label = LabelConfiguration.TextOnly("New Public Document"),
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                       ToolbarItemConfiguration.Action("SavePublicOwnerNewAndClose"),
                       ToolbarItemConfiguration.Action("Close")
                   },
                    Items = new List<LayoutFieldConfiguration>() {
                        TemplateField("Max uploaded file size: {{MaxRequestSize}}"),

                        //Upload a Document
                        FileUpload("File"),
                    }
                };
            }
        }

        ///// <summary>
        ///// PublicOwner Edit Form
        ///// </summary>
        public LayoutConfiguration PublicOwnerEditForm {
            // Shows the simplified public link as an anchor, plus the editable Title. The file,
            // code and extension names are carried in DataFields but are not shown as fields.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICOWNEREDITFORM",
                    DataFields = new List<string>() {
                      "DocumentID", "DocumentTypeID", "Title", "File", "Filename", "Extension", "PublicCode", "Link", "MaxRequestSize", "ParentSystemClassID", "SimplifiedLink"
                   },
                    Label = LabelConfiguration.TextOnly("Edit Public Document"),
                    FocusPropertyName = "Title",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SavePublicOwnerEditAndClose"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        Auto("SimplifiedLink").WithTemplate("<a href=\"{{SimplifiedLink}}\" target=\"_blank\">{{SimplifiedLink}}<a/>"),
                        Auto("Title"),
                    }
                };
            }
        }

        /// <summary>
        /// The single TemplateField names the UploadedTemplate property below. That template reads
        /// SimplifiedLink and Title, which is why both appear in DataFields.
        /// </summary>
        public LayoutConfiguration PublicOwnerViewForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PublicOwnerViewForm",
                    DataFields = new List<string>() { "Link", "Filename", "SimplifiedLink", "Title" },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        TemplateField("UploadedTemplate")
                    }
                };
            }
        }

        [TemplateField]
        public string UploadedTemplate {
            // HTML for the public-owner view. It shows the simplified link once as an anchor
            // labelled with Title, and once as plain text for copying.
            get {
                return @"
<p>Below is a link you can copy and paste into your email.</p><p>
   </p><div style=""border: 1px solid; padding: 20px;"">
   <span>View <a href=""{{SimplifiedLink}}"" target=""_blank"">{{Title}}</a>.</span>
   </div>
   <p>For your record, your full link is: </p>
   <div style=""border: 1px solid; padding: 20px;"">{{SimplifiedLink}}</div>

";
            }
        }


        //////////////////////////////////////////////////////////////////////////////
        //
        //      Public Documents
        //
        //////////////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Public Grid Form
        /// </summary>
        public LayoutConfiguration PublicGridForm {
            // Both picklists filter on DocumentTypeID, one offering public document types and the
            // other employee types. Download and Delete act on the selected row, and a
            // double-click opens PublicEdit.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICGRIDFORM",
                    Label = LabelConfiguration.TextOnly("Public Documents"),
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeTitle", "Title", "Filename", "Extension", "PublicCode", "Link", "ParentSystemClassID" },
                    ListenForDataChanges = true,
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("PublicNew"),
                        ToolbarItemConfiguration.Action("PublicEdit"),
                        ToolbarItemConfiguration.Action("Download"),
						ToolbarItemConfiguration.Action("Delete"),
						ToolbarItemConfiguration.Search,
                        ToolbarItemConfiguration.Picklist(typeof(PublicDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Public Document Type"),
                        ToolbarItemConfiguration.Picklist(typeof(EmployeeDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Employee Document Type")

                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        new GridConfiguration() {
                            ColumnSetup = new List<GridColumnConfiguration>() {
                                GridColumnConfiguration.Simple("Title", 200),
                                GridColumnConfiguration.Simple("DocumentTypeTitle", 100),
                                GridColumnConfiguration.Simple("Link", 200)
                            },
                           DoubleClickPropertyName = "PublicEdit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                };
            }
        }


        /// <summary>
        /// Public New From
        /// </summary>
        public LayoutConfiguration PublicNewForm {
            // Title, type, both tag slots and the file are the inputs for SavePublicNewAndClose
            // and SavePublicNewAndNew, with the size limit shown first.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICNEWFORM",
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeID", "Title", "File", "MaxRequestSize", "TagName", "TagName2" },
                    FocusPropertyName = "Title",
                    Label = LabelConfiguration.TextOnly("New Public Document"),
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SavePublicNewAndClose"),
                        ToolbarItemConfiguration.Action("SavePublicNewAndNew"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        TemplateField("Max uploaded file size: {{MaxRequestSize}}"),

                        //Upload a Document
                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        Auto("TagName"),
                        Auto("TagName2"),

                        FileUpload("File"),
                    }
                };
            }
        }

        ///// <summary>
        ///// Public Edit Form
        ///// </summary>
        public LayoutConfiguration PublicEditForm {
            // Shows Link as an anchor and lets Title, type and file change. The tab holds the Tags
            // subview, mapped from DocumentID to ParentID, and the modifiable tab keyed on
            // DocumentID.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PUBLICEDITFORM",
                    DataFields = new List<string>() {
                      "DocumentID", "DocumentTypeID", "Title", "File", "Filename", "Extension", "PublicCode", "Link", "MaxRequestSize", "ParentSystemClassID"
                   },
                    Label = LabelConfiguration.TextOnly("Edit Public Document"),
                    FocusPropertyName = "Title",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                    ToolbarItemConfiguration.Action("SavePublicEditAndClose"), ToolbarItemConfiguration.Action("Close"),
                },
                    Items = new List<LayoutFieldConfiguration>() {
                        Auto("Link").WithTemplate("<a href=\"{{Link}}\" target=\"_blank\">{{Link}}<a/>"),
                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        FileUpload("File"),

                        //A Container to house the Things and Stuff
                        new TabConfiguration() {
                            Items = new List<LayoutFieldConfiguration>() {
                                SubviewConfiguration.Simple("Tags", typeof(TagJoinView), "FORPARENT", new ParameterMap("DocumentID", "ParentID")),
                                GetModifiableTab("DocumentID")
                            }
                        }
                    }
                };
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        //
        //      Private Documents
        //
        //////////////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Private Grid Form
        /// </summary>
        public LayoutConfiguration PrivateGridForm {
            // Mirrors the public grid but has no search, no type picklists and no link column.
            // PrivateCode is carried in DataFields instead of PublicCode.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PRIVATEGRIDFORM",
                    Label = LabelConfiguration.TextOnly("Private Documents"),
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeTitle", "Title", "Filename", "Extension", "PrivateCode", "ParentSystemClassID" },
                    ListenForDataChanges = true,
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("PrivateNew"),
                        ToolbarItemConfiguration.Action("PrivateEdit"),
                        ToolbarItemConfiguration.Action("Download"),
                        ToolbarItemConfiguration.Action("Delete")
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        new GridConfiguration() {
                            ColumnSetup = new List<GridColumnConfiguration>() {
                                GridColumnConfiguration.Simple("Title", 200),
                                GridColumnConfiguration.Simple("DocumentTypeTitle", 200)
                            },
                           DoubleClickPropertyName = "PrivateEdit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                };
            }
        }


        /// <summary>
        /// Private New Form
        /// </summary>
        public LayoutConfiguration PrivateNewForm {
            // The smallest upload form: no size-limit line and no tags, only Title, type and file.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PRIVATENEWFORM",
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeID", "Title", "File" },
                    Label = LabelConfiguration.TextOnly("New Private Document"),
                    FocusPropertyName = "Title",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SavePrivateNewAndClose"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        FileUpload("File"),
                    }
                };
            }
        }

        /// <summary>
        /// Private Edit Form
        /// </summary>
        public LayoutConfiguration PrivateEditForm {
            // Same tab layout as PublicEditForm, but without the link anchor at the top.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "PRIVATEEDITFORM",
                    DataFields = new List<string>() {
                      "DocumentID", "DocumentTypeID", "Title", "File", "Link", "Filename", "Extension", "PrivateCode", "ParentSystemClassID"
                    },
                    Label = LabelConfiguration.TextOnly("Edit Private Document"),
                    FocusPropertyName = "Title",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SavePrivateEditAndClose"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        FileUpload("File"),

                        //A Container to house the sub items and stuff
                        new TabConfiguration() {
                            Items = new List<LayoutFieldConfiguration>() {
                                SubviewConfiguration.Simple("Tags", typeof(TagJoinView), "FORPARENT", new ParameterMap("DocumentID", "ParentID")),
                                GetModifiableTab("DocumentID")
                            }
                        }
                    }
                };
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        //
        //      Internal Documents
        //
        //////////////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Internal Grid Form
        /// </summary>
        public LayoutConfiguration InternalGridForm {
            // Like the public grid, with both type picklists, but without a search box or link
            // column.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "INTERNALGRIDFORM",
                    Label = LabelConfiguration.TextOnly("Internal Documents"),
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeTitle", "Title", "Filename", "Extension", "PublicCode", "ParentSystemClassID" },
                    ListenForDataChanges = true,
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending },
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("InternalNew"),
                        ToolbarItemConfiguration.Action("InternalEdit"),
                        ToolbarItemConfiguration.Action("Download"),
                        ToolbarItemConfiguration.Action("Delete"),
                        ToolbarItemConfiguration.Picklist(typeof(PublicDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Public Document Type"),
                        ToolbarItemConfiguration.Picklist(typeof(EmployeeDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Employee Document Type"),
						
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        new GridConfiguration() {
                            ColumnSetup = new List<GridColumnConfiguration>() {
                                GridColumnConfiguration.Simple("Title", 200),
                                GridColumnConfiguration.Simple("DocumentTypeTitle", 100)
                            },
                           DoubleClickPropertyName = "InternalEdit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                };
            }
        }


        /// <summary>
        /// Internal New Form
        /// </summary>
        public LayoutConfiguration InternalNewForm {
            // Shows a single tag slot, TagName, along with the size-limit line. The toolbar offers
            // save-and-close and save-and-new.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "INTERNALNEWFORM",
                    DataFields = new List<string>() { "DocumentID", "DocumentTypeID", "Title", "File", "MaxRequestSize", "TagName" },
                    FocusPropertyName = "Title",
                    Label = LabelConfiguration.TextOnly("New Internal Document"),
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SaveInternalNewAndClose"),
                        ToolbarItemConfiguration.Action("SaveInternalNewAndNew"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        TemplateField("Max uploaded file size: {{MaxRequestSize}}"),

                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        Auto("TagName"),
                        FileUpload("File"),
                    }
                };
            }
        }

        /// <summary>
        /// Internal Edit Form
        /// </summary>
        public LayoutConfiguration InternalEditForm {
            // Carries InternalCode in DataFields and shows Title, type, file and the tags and
            // modifiable tabs.
            get {
                return new FormConfiguration() {
                    LayoutCommand = "INTERNALEDITFORM",
                    DataFields = new List<string>() {
                      "DocumentID", "DocumentTypeID", "Title", "File", "Filename", "Extension", "InternalCode", "Link", "MaxRequestSize", "ParentSystemClassID"

                   },
                    Label = LabelConfiguration.TextOnly("Edit Internal Document"),
                    FocusPropertyName = "Title",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                    ToolbarItemConfiguration.Action("SaveInternalEditAndClose"), ToolbarItemConfiguration.Action("Close"),
                },
                    Items = new List<LayoutFieldConfiguration>() {
                        Auto("Title"),
                        Auto("DocumentTypeID"),
                        FileUpload("File"),

                        //A Container to house the Things and Stuff
                        new TabConfiguration() {
                            Items = new List<LayoutFieldConfiguration>() {
                                SubviewConfiguration.Simple("Tags", typeof(TagJoinView), "FORPARENT", new ParameterMap("DocumentID", "ParentID")),
                                GetModifiableTab("DocumentID")
                            }
                        }
                    }
                };
            }
        }

        #endregion

        #region Standard CRUD

        /// <summary>
        /// Takes the base edit form and replaces only its items, so the base data fields, toolbars
        /// and label stay. Title and type share one row, owner, active and owner-only the next, and
        /// the tags and modifiable tabs follow.
        /// </summary>
        public override LayoutConfiguration EditForm {
            get {

                //Modify the view and data
                var layout = base.EditForm;

                //Make adjustments
                layout.Items = new List<LayoutFieldConfiguration>() {
                   new Fast.Fields.Horizontal() { Auto("Title"), Auto("DocumentTypeID")},

                   new Fast.Fields.Horizontal() { Auto("OwnerUserID"), Auto("Active"), Auto("OwnerOnly") },


                    //A Container to house the sub list items/forms and stuff
                    new TabConfiguration() {
                        Items = new List<LayoutFieldConfiguration>() {
                            SubviewConfiguration.Simple("Tags", typeof(TagJoinView), "FORPARENT", new ParameterMap("DocumentID", "ParentID")),
                            GetModifiableTab("DocumentID")
                        }
                    }
                };

                return layout;
            }
        }


        /// <summary>
        /// Adjust Edit Form
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {

            // Replaces the label with a template that fills in the record's Title. A document
            // titled "Budget" shows "Edit Document Properties: Budget".
            layout.Label = LabelConfiguration.TextOnly("Edit Document Properties: {{Title}}");
            return layout;
        }


        /// <summary>
        /// The primary key, hidden and disabled in forms. NewValue NewGuid gives each new record a
        /// fresh id. The Tags and modifiable tabs, the download actions and SaveUpload's reuse
        /// lookup all key on it.
        /// </summary>
        [NiceName("Document"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        [IsRequired, NewValue(NewValue.SpecialValue.NewGuid), PrimaryKey]
        public virtual Guid DocumentID { get; set; }

        /// <summary>
        /// Returns the same number as ParentSystemClassID, computed from a new Document on each
        /// read. The empty setter discards bound values, and NewFormAdditionalDataFields includes
        /// it.
        /// </summary>
        [DataField]
        public int SystemClassID { get { return new Document().GetSystemClassId(); } set { } }

        /// <summary>
        /// A picklist limited to DocumentTypePickList. The ForeignKey attribute pairs it with
        /// DocumentTypeTitle, the display column used in grids and removed in ForDocumentTypeForm.
        /// </summary>
        [PicklistField(PicklistName = typeof(DocumentType.DocumentTypePickList), Mode = PicklistMode.Limit)]
        [ForeignKey(typeof(DocumentType), "Title", "DocumentTypeTitle", "Document Type")]
        [IsRequired, NiceName("Document Type"), Sortable, DataField, DoNotEncode]
        public virtual Guid DocumentTypeID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Document Type")]
        public string DocumentTypeTitle { get; set; }

        /// <summary>
        /// Optional owner, limited to UserPickList and paired with OwnerUserTitle. ForUser filters
        /// on it, and ForUserForm removes the title column.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Limit)]
        [ForeignKey(typeof(User), "UserName", "OwnerUserTitle", "Owner User")]
        [NiceName("Owner User"), Sortable, DataField, DoNotEncode]
        public virtual Guid? OwnerUserID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Owner User")]
        public string OwnerUserTitle { get; set; }

        /// <summary>
        /// Required, at most 1024 characters and empty on new records. Most forms focus it first.
        /// </summary>
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(1024), NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Filename is capped at 255 characters and Extension at 50. Both are required and start
        /// empty. Link and SimplifiedLink build URLs from them together with PublicCode.
        /// </summary>
        [IsRequired, NiceName("Filename"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
        public virtual string Filename { get; set; }

        [IsRequired, NiceName("Extension"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual string Extension { get; set; }

        [NiceName("Path"), Sortable, DataField, DoNotEncode, Searchable, StringLength(1024), NewValue("")]
        public virtual string Path { get; set; }

        /// <summary>
        /// IsPublic, Internal, Private and OwnerOnly are required booleans that default to false
        /// and display as Yes or No.
        /// </summary>
        [IsRequired, NiceName("Is Public"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool IsPublic { get; set; }

        [NiceName("Public Code"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual string PublicCode { get; set; }

        [IsRequired, NiceName("Internal"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Internal { get; set; }

        [IsRequired, NiceName("Private"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Private { get; set; }

        [IsRequired, NiceName("Owner Only"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool OwnerOnly { get; set; }


        /// <summary>
        /// Defaults to true. Its display values are HTML spans, and GridTopToolbar adds an Active
        /// filter whose last argument is "true".
        /// </summary>
        [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Stamped with the current time on new records and disabled for editing. The grid shows it
        /// through a date template.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), TemplateColumnDisplay(TemplateText = "{{date Created \"m/d/Y  h:ia\"}}")]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Nullable here, but SaveUpload refuses to run without a template id, and uses it to find
        /// an existing document to overwrite.
        /// </summary>
        [NiceName("Document Template"), Sortable, DataField, DoNotEncode]
        public virtual Guid? DocumentTemplateID { get; set; }



        #region Views

        #region Document Type

        /// <summary>
        /// A grid of documents for one document type. RunAdjustment(Grid) gives the adjusted
        /// standard grid state. The method becomes GetByDocumentTypeID, and
        /// OperatingOnTypeMatchPropertyName names DocumentTypeID as the matching key.
        /// </summary>
        public virtual StateConfiguration ForDocumentType {
            get {
                var state = RunAdjustment(Grid);
                state.Command = "FORDOCUMENTTYPE";
                state.LayoutCommand = "FORDOCUMENTTYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetByDocumentTypeID");
                state.OperatingOnTypeMatchPropertyName = "DocumentTypeID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForDocumentTypeForm {
            get {
                // Turns the standard grid form into a child grid for one type. The type column is
                // dropped, since rows are filtered to a single type. Delete becomes a Remove entry
                // that calls DeleteForDocumentType, and a double-click opens EditForDocumentType.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORDOCUMENTTYPEFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var cmd = a as GridConfiguration;
                    cmd.ColumnSetup.RemoveBy("DocumentTypeTitle");

                    cmd.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                   x => {
                       x.PropertyName = "DeleteForDocumentType";
                       x.Title = "Remove";
                       return x;
                   });

                    cmd.DoubleClickPropertyName = "EditForDocumentType";

                    // The EditForDocumentType entry is inserted before Edit is retitled. Its
                    // PropertyName is not "Edit", so the ChangeBy that follows changes only the
                    // original entry.
                    cmd.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForDocumentType", Title = "Edit " });
                    cmd.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                    x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return cmd;
                });

                //change the "New" to the fancy add document type
                layout.TopToolbar.ChangePropertyName("New", "NewForDocumentType");

                // The standard sort adjustment runs only when the base grid form set no initial
                // sort.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                //DeleteForDocumentType
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForDocumentType");

                //The Label
                layout.Label = LabelConfiguration.TextOnly("Documents");

                //Remove the Tree
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                //Focus First Field
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        [TemplateField]
        public string NewForDocumentTypeTemplate {
            get {
                // Header for the add form. The bold Title is read inside __view, not from the
                // document row.
                return @"<div class='tw-info-header'>Add Document to Document Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        public virtual StateConfiguration NewForDocumentType {
            get {
                // Derived from the adjusted New state. Only the commands and an icon-only label
                // change.
                var state = RunAdjustment(New);
                state.Command = "NEWFORDOCUMENTTYPE";
                state.LayoutCommand = "NEWFORDOCUMENTTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForDocumentTypeForm {
            get {
                // The type field is removed, the header template goes in at position 0, and the
                // DocumentID field is wrapped in a vertical fieldset labelled "Find an existing
                // Document or create a new one...".
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORDOCUMENTTYPEFORM";


                layout.Items.RemoveBy("DocumentTypeID");
                layout.Label.Text = "Add Document to Document Type";
                layout.Items.InsertAt(0, TemplateField("NewForDocumentTypeTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "DocumentID",
                    new FieldSetConfiguration() {
		                Label = LabelConfiguration.TextOnly("Find an existing Document or create a new one..."),
                        Layout = FieldSetLayout.Vertical,
                        Items = new List<LayoutFieldConfiguration>() {
                                    Auto("DocumentID").WithSize(SizeConfiguration.Anchor95)
                        }});

				//Change the toolbar
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// SaveNewAndContinue is renamed to SaveNewAndNew, and the Enter key is set to that
				// renamed action.
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				// Focus is picked after the items are rearranged, so it reflects the final layout
				// rather than the base one.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        public virtual StateConfiguration EditForDocumentType {
            get {
                // Adjusted Edit state pointing at EDITFORDOCUMENTTYPEFORM, with an icon-only
                // label.
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORDOCUMENTTYPE";
                state.LayoutCommand = "EDITFORDOCUMENTTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForDocumentTypeForm {
            get {
                // Built from this class's overridden EditForm, then loses DocumentTypeID.
                // MarkFirstFocusField marks focus on the items rather than setting
                // FocusPropertyName.
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORDOCUMENTTYPEFORM";

                //Remove the parent ID from the list of displayable fields
                layout.Items.RemoveBy("DocumentTypeID");

                //Focus First Field
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForDocumentType {
            get {
                // The standard Delete relabelled Remove under its own command. It keeps Delete's
                // method and selection.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORDOCUMENTTYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }


        #endregion

        #region User

        /// <summary>
        /// The user variant repeats the document-type pattern. OwnerUserID is the key,
        /// GetByOwnerUserID is the data method, and OwnerUserTitle is the column removed from the
        /// grid.
        /// </summary>
        public virtual StateConfiguration ForUser {
            get {
                var state = RunAdjustment(Grid);
                state.Command = "FORUSER";
                state.LayoutCommand = "FORUSERFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetByOwnerUserID");
                state.OperatingOnTypeMatchPropertyName = "OwnerUserID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForUserForm {
            get {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORUSERFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var cmd = a as GridConfiguration;
                    cmd.ColumnSetup.RemoveBy("OwnerUserTitle");

                    cmd.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                   x => {
                       x.PropertyName = "DeleteForUser";
                       x.Title = "Remove";
                       return x;
                   });

                    cmd.DoubleClickPropertyName = "EditForUser";

                    // Same ordering as in the document-type grid: EditForUser is inserted after
                    // Edit before Edit is retitled, so only the original entry is renamed.
                    cmd.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForUser", Title = "Edit " });
                    cmd.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                    x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return cmd;
                });

                //change the "New" to the fancy add for user
                layout.TopToolbar.ChangePropertyName("New", "NewForUser");

                if (layout.InitialSort == null) AdjustGridSort(layout);

                //DeleteForUser
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");

                //The Label
                layout.Label = LabelConfiguration.TextOnly("Documents");

                //Remove the Tree
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                //Focus First Field
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        [TemplateField]
        public string NewForUserTemplate {
            get {
                // Header for the add-to-user form. The bold UserName is read inside __view.
                return @"<div class='tw-info-header'>Add Document to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }
        }


        public virtual StateConfiguration NewForUser {
            get {
                var state = RunAdjustment(New);
                state.Command = "NEWFORUSER";
                state.LayoutCommand = "NEWFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForUserForm {
            get {
                // Drops OwnerUserID because the parent user fixes it. Otherwise it matches
                // NewForDocumentTypeForm: a header at 0, a DocumentID fieldset, the toolbar rename
                // and the Enter key.
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORUSERFORM";


                layout.Items.RemoveBy("OwnerUserID");
                layout.Label.Text = "Add Document to User";
                layout.Items.InsertAt(0, TemplateField("NewForUserTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "DocumentID",
                    new FieldSetConfiguration() {
		                Label = LabelConfiguration.TextOnly("Find an existing Document or create a new one..."),
                        Layout = FieldSetLayout.Vertical,
                        Items = new List<LayoutFieldConfiguration>() {
                                    Auto("DocumentID").WithSize(SizeConfiguration.Anchor95)
                        }});

				//Change the toolbar
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        public virtual StateConfiguration EditForUser {
            get {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORUSER";
                state.LayoutCommand = "EDITFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForUserForm {
            get {
                // Built from the overridden EditForm without OwnerUserID, with focus marked on the
                // first remaining field.
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORUSERFORM";

                //Remove the parent ID from the list of displayable fields
                layout.Items.RemoveBy("OwnerUserID");

                //Focus First Field
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForUser {
            get {
                // Delete relabelled Remove for the user grid's toolbar and context menu.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORUSER";
                action.Label.Text = "Remove";
                return action;
            }
        }


        #endregion

        #endregion View

        #region Overrides

        /// <summary>
        /// Sixteen columns for the standard grid, in display order. Each id column has width 0 and
        /// sits next to its title column, for example DocumentTypeID after DocumentTypeTitle.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                var cols = new Galsanex.Common.Admin.Views.FastColumnList();
                cols.Add("Title", 240);
                cols.Add("DocumentID", 0);
                cols.Add("DocumentTypeTitle", 120);
                cols.Add("DocumentTypeID", 0);
                cols.Add("OwnerUserTitle", 120);
                cols.Add("OwnerUserID", 0);
                cols.Add("Filename", 120);
                cols.Add("Extension", 120);
                cols.Add("Path", 120);
                cols.Add("IsPublic", 72);
                cols.Add("PublicCode", 120);
                cols.Add("Internal", 72);
                cols.Add("Private", 63);
                cols.Add("OwnerOnly", 81);
                cols.Add("Active", 54);
                cols.Add("DocumentTemplateID", 120);
                return cols;
            }
        }


        public override string GridLabelText { get { return "Documents"; } }

        /// <summary>
        /// The grid starts sorted by Title ascending, the same sort the public, private and
        /// internal grid forms set for themselves.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort { get { return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending }; } }

        public override List<ToolbarItemConfiguration> GridTopToolbar() {
            var mc = base.GridTopToolbar();

            // Takes the base toolbar and adds an Active-status picklist on the Active bit column
            // directly after the Namespace item, passing "true" as its last argument.
            mc.InsertAfter(t => t.Type == ToolbarItemType.Namespace, ToolbarItemConfiguration.Picklist(typeof(Galsanex.Common.Admin.Views.ActiveColumnFilter), "Active", PrimitiveType.Bit, "By Active Status", 120, false, false, false, true, "true"));
            return mc;
        }

        /// <summary>
        /// Lists DocumentJoin alongside the view's own type for save operations. This matches
        /// SaveUpload, which writes both a document and a DocumentJoin.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes { get { return new List<Type>() { typeof(DocumentJoin) }; } }
        public override string EditFormTitle { get { return "Edit Document: {{Title}}"; } }
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // Starts from OverrideNewFormItems when it is set, otherwise from
                // AdjustNewFormItems(NewFormFields). It then appends a 400-high tab with join,
                // tag, access log, metadata, version and modifiable subviews. The Tags subview
                // gets DocumentID and SystemClassID through its map.
                var layout = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                layout.Add(new TabConfiguration() {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Using this Document", typeof(DocumentJoinView), "FORDOCUMENT"),
                        SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap(new string[] { "DocumentID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Document Access Logs", typeof(DocumentAccessLogView), "FORDOCUMENT"),
                        SubviewConfiguration.SimpleAsFit("Document Meta Datas", typeof(DocumentMetaDataView), "FORDOCUMENT"),
                        SubviewConfiguration.SimpleAsFit("Document Versions", typeof(DocumentVersionView), "FORDOCUMENT"),
                        GetModifiableTab("DocumentID")}
                });
                return layout;
            }
        }

        public override string[] EditFormAdditionalDataFields {
            get {
                // Copies the new form's extra fields and adds audit and title fields only when
                // absent, so no name appears twice. Starting from the three in
                // NewFormAdditionalDataFields, the result has nine entries: DocumentID,
                // ParentView, SystemClassID, Created, CreatedBy, Modified, ModifiedBy,
                // DocumentTypeTitle and OwnerUserTitle.
                string[] add = NewFormAdditionalDataFields;
                var x = add.ToList();
                if (!x.Contains("Created")) x.Add("Created");
                if (!x.Contains("CreatedBy")) x.Add("CreatedBy");
                if (!x.Contains("Modified")) x.Add("Modified");
                if (!x.Contains("ModifiedBy")) x.Add("ModifiedBy");
                if (!x.Contains("DocumentTypeTitle")) x.Add("DocumentTypeTitle");
                if (!x.Contains("OwnerUserTitle")) x.Add("OwnerUserTitle");
                add = x.ToArray();
                return add;
            }
        }
        public override string NewFormTitle { get { return "Add Document"; } }
        public override List<LayoutFieldConfiguration> NewFormFields {
            // Thirteen fields, returned as a new list on each read. EditFormFields adds its tab to
            // the list it gets from here or from an override.
            get { return new List<LayoutFieldConfiguration>() { Auto("DocumentTypeID"), Auto("OwnerUserID"), Auto("Title"), Auto("Filename"), Auto("Extension"), Auto("Path"), Auto("IsPublic"), Auto("PublicCode"), Auto("Internal"), Auto("Private"), Auto("OwnerOnly"), Auto("Active"), Auto("DocumentTemplateID") }; }
        }

        public override string[] NewFormAdditionalDataFields {
            // The extra data fields for new forms. EditFormAdditionalDataFields starts from these
            // three.
            get { return new string[] { "DocumentID", "ParentView", "SystemClassID" }; }
        }

        #endregion

        #endregion


        /// <summary>
        /// A subclass that adds course, term and period titles plus portal states and layouts for
        /// report and document downloads. It redeclares Modified and Download with different
        /// attributes and settings. These hide the base members rather than overriding them, so
        /// code typed as DocumentView, such as DownloadInUploadForm, still reaches the base
        /// versions.
        /// </summary>
        public class NiceView : DocumentView {

            [DataField, NiceName("Course")]
            public string CourseTitle { get; set; }

            [DataField, NiceName("Term")]
            public string TermTitle { get; set; }

            [DataField, NiceName("Assessment Period")]
            public string AssessmentPeriodTitle { get; set; }

            /// <summary>
            /// Set only on the first row, by GuardianStudentReports. GuardianStudentReportsForm
            /// shows its Assessment Documents subview when this value is true.
            /// </summary>
            [DataField]
            public bool ShowAssessmentDocuments { get; set; }

            /// <summary>
            /// Hides DocumentView.Modified with ManagedDateTime and universal date display. It
            /// fills the Last Updated column in the report grids.
            /// </summary>
            [DataField, Sortable, ManagedDateTime, DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Universal)]
            public DateTime Modified { get; set; }


            public StateConfiguration GuardianCourseDocuments {
                get {
                    return new StateConfiguration() {
                        Command = "GuardianCourseDocuments",
                        LayoutCommand = "GuardianCourseDocumentsForm",
                        Label = LabelConfiguration.TextOnly("Course Documents"),
                        Method = MethodConfiguration.LambdaMethod(p => {
                            // With nobody logged in, the state returns null instead of throwing.
                            // Otherwise it lists course documents for that person.
                            Person person = Person.App.GetLoggedInPerson();
                            if (person == null) return null;
                            return Document.App.GetGuardianCourseDocuments(person.PersonID);
                        })
                    };
                }
            }

            public StateConfiguration RegistrationJoinAssessmentPeriodReports {
                get {
                    return new StateConfiguration() {
                        Command = "RegistrationJoinAssessmentPeriodReports",
                        LayoutCommand = "RegistrationJoinAssessmentPeriodReportsForm",
                        Method = MethodConfiguration.LambdaMethod(p => {
                            Person person = Person.App.GetLoggedInPerson();
                            if (person == null) return null;
                            // Same guard as above, then lists the registration-assessment-period
                            // documents for the logged-in person.
                            return Document.App.GetRegistrationJoinAPDocumentsForPerson(person.PersonID);
                        })

                    };
                }
            }

            public StateConfiguration EditForGradebookEntry {
                get {
                    // Adjusted Edit pointing at EDITFORGRADEBOOKENTRYFORM, whose toolbar uploads
                    // through SaveAndCloseWithUploadForGradebookEntry.
                    var state = RunAdjustment(Edit);
                    state.Command = "EDITFORGRADEBOOKENTRY";
                    state.LayoutCommand = "EDITFORGRADEBOOKENTRYFORM";
                    return state;
                }
            }

            public StateConfiguration GuardianStudentReports {
                get {
                    return new StateConfiguration() {
                        Command = "GUARDIANSTUDENTREPORTS",
                        LayoutCommand = "GUARDIANSTUDENTREPORTSFORM",
                        Method = MethodConfiguration.LambdaMethod(p => {
                            Person person = Person.App.GetLoggedInPerson();

                            if (person == null) return null;

                            // Reports are queried with the request's query modifiers. The
                            // course-documents query then runs a second time only to count its
                            // rows, and the count decides ShowAssessmentDocuments on the first
                            // report. With no reports the flag is never set.
                            var d = Document.App.GetGuardianStudentReports(person.PersonID, p.GetQueryModifiers());
                            if (d != null && d.Count > 0) {
                                d.First().ShowAssessmentDocuments = Document.App.GetGuardianCourseDocuments(person.PersonID, p.GetQueryModifiers()).Count > 0;
                            }
                            return d;

                        })
                    };
                }
            }

            public StateConfiguration GuardianStudentReportsForAdmin {
                get {
                    return new StateConfiguration() {
                        Command = "GUARDIANSTUDENTREPORTSFORADMIN",
                        LayoutCommand = "GUARDIANSTUDENTREPORTSFORM",
                        Method = MethodConfiguration.LambdaMethod(p => {
                            Guid? personID = p.GetValueOr<Guid?>("PersonID");
                            // An admin caller must pass PersonID, or the state throws. This state
                            // and GuardianStudentReports share GUARDIANSTUDENTREPORTSFORM.
                            if (personID == null) throw new Exception("A PersonID was not provided so I cannot display reports.");

                            return Document.App.GetGuardianStudentReportsForStudentPerson(personID.Value);
                        })
                    };
                }
            }

            public StateConfiguration StudentReports {
                get {
                    return new StateConfiguration() {
                        Command = "STUDENTREPORTS",
                        LayoutCommand = "STUDENTREPORTSFORM",
                        OperatingOnTypes = new List<Type>() { typeof(Document) },
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetStudentReports")
                    };
                }
            }

            /// <summary>
            /// StudentReports and StudentReportsForStudent share STUDENTREPORTSFORM and differ only
            /// in the Document.App method they name.
            /// </summary>
            public StateConfiguration StudentReportsForStudent {
                get {
                    return new StateConfiguration() {
                        Command = "STUDENTREPORTSFORSTUDENT",
                        LayoutCommand = "STUDENTREPORTSFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetStudentReportsForLoggedInStudent")
                    };
                }
            }

            /// <summary>
            /// Lists the logged-in donor's tax reports through GetDonorTaxReportForLoggedInDonor,
            /// shown by TaxReportsForm.
            /// </summary>
            public StateConfiguration TaxReports {
                get {
                    return new StateConfiguration() {
                        Command = "TaxReports",
                        LayoutCommand = "TaxReportsForm",
                        OperatingOnTypes = new List<Type>() { typeof(Document) },
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetDonorTaxReportForLoggedInDonor")
                    };
                }
            }

            public StateConfiguration PersonReports {
                get {
                    return new StateConfiguration() {
                        Command = "PERSONREPORTS",
                        LayoutCommand = "PERSONREPORTSFORM",
                        OperatingOnTypes = new List<Type>() { typeof(Document) },
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetPersonReports")
                    };
                }
            }


            //Guardian

            public StateConfiguration ForGuardians {
                get {
                    // Portal document list for guardians. ForGuardiansForm offers only the public
                    // document types picklist.
                    return new StateConfiguration() {
                        Command = "FORGUARDIANS",
                        LayoutCommand = "FORGUARDIANSFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetDocumentsForGuardiansInPortal"),
                    };
                }
            }

            //Employees

            public StateConfiguration ForEmployees {
                get {
                    // Portal document list for employees. ForEmployeesForm offers the employee
                    // document types picklist.
                    return new StateConfiguration() {
                        Command = "FOREMPLOYEES",
                        LayoutCommand = "FOREMPLOYEESFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "GetDocumentsForEmployeesInPortal"),
                    };
                }
            }


            //Actions

            public ActionConfiguration DownloadInGridText {
                get {
                    // Inside NiceView, Download resolves to NiceView.Download, so both grid
                    // variants inherit its anchor template and MIME type. They change only the
                    // command and label.
                    var action = Download;
                    action.Command = "DownloadInGridText";
                    action.Label = LabelConfiguration.TextOnly("Download");
                    return action;
                }
            }

            public ActionConfiguration DownloadInGrid {
                get {
                    // The label is raw HTML for a download icon. The portal grids use it as their
                    // 40-wide first column.
                    var action = Download;
                    action.Command = "DOWNLOADINGRID";
                    action.Label = LabelConfiguration.TextOnly(@"<i style=""font-size: 2em;"" title=""Download"" class=""icon-download tw-grid-download-btn"" />");
                    return action;
                }
            }

            /// <summary>
            /// The portal download. With no DocumentID, the method returns the parameters unchanged
            /// and GetDownloadData returns null. The document is read with GetFull to supply
            /// Filename. ForceToAnchor makes the download an anchor request built from
            /// AnchorTemplate with DocumentID filled in. The MIME type comes from MimeTypes for
            /// "pdf".
            /// </summary>
            public ActionConfiguration Download {
                get {
                    return new ActionConfiguration() {
                        Command = "DOWNLOAD",
                        Label = LabelConfiguration.TextAndIconAndQtip("Download", "tw-icon-download", "Select a document below to download"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.LambdaMethod(p => {
                            Guid? id = p.GetValueOr<Guid?>("DocumentID");
                            if (id == null) return p;

                            var doc = Document.App.GetFull(id.Value);

                            if (doc != null) p["Filename"] = doc.Filename;

                            return p;
                        }),
                        Mask = "Downloading",
                        //Specifying to force an <a href= download request
                        ForceToAnchor = true,
                        AnchorTemplate = "/private/documents/{{DocumentID}}",
                        GetDownloadData = (result) => {
                            var rows = result.List as IEnumerable<ParameterDictionary>;
                            var row = rows.FirstOrDefault();
                            var id = row.GetValueOr<Guid?>("DocumentID");
                            if (id.HasValue) {
                                var data = Document.App.GetFileDataFor(id.Value);
                                return data;
                            };
                            return null;
                        },
                        DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                        IsFileDownload = true, DownloadFilename = @"{{Filename}}"
                    };
                }
            }


            public ActionConfiguration SaveAndCloseWithUploadForGradebookEntry {
                get {
                    // Copies SaveNewAndClose but calls UploadDocumentForEditForGradebookEntry.
                    // EditForGradebookEntryForm swaps this action in for SaveAndClose.
                    var action = this.SaveNewAndClose;
                    action.Command = "SAVEANDCLOSEWITHUPLOADFORGRADEBOOKENTRY";
                    action.Method = MethodConfiguration.MethodInvoke(typeof(Document.App), "UploadDocumentForEditForGradebookEntry");
                    return action;
                }
            }

            //Guardian

            public LayoutConfiguration GuardianCourseDocumentsForm {
                // A double-click runs Download. The two narrow columns hold the icon and text
                // download actions, and the Title column is headed File Name.
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "GuardianCourseDocumentsForm",
                        DataFields = new List<string>() {   "DocumentID", "Title", "Filename", "CourseTitle",
                                                            "AssessmentPeriodTitle", "TermTitle"
                                                         },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() {
                                DoubleClickPropertyName = "Download",
                                ColumnSetup = new List<GridColumnConfiguration>() {
                                    GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"),
                                    GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"),
                                    GridColumnConfiguration.Simple("Title", 400, "File Name"),
                                    GridColumnConfiguration.Simple("CourseTitle", 100),
                                    GridColumnConfiguration.Simple("TermTitle", 100),
                                    GridColumnConfiguration.Simple("AssessmentPeriodTitle", 100)
                                }
                            }
                        }
                    };
                }
            }

            /// <summary>
            /// Same columns as GuardianCourseDocumentsForm, but with no double-click download, and
            /// Title keeps its default heading.
            /// </summary>
            public LayoutConfiguration RegistrationJoinAssessmentPeriodReportsForm {
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "RegistrationJoinAssessmentPeriodReportsForm",
                        DataFields = new List<string>() { "DocumentID", "Title", "Filename", "CourseTitle",
                                                           "TermTitle", "AssessmentPeriodTitle"
                                                         },
                        ListenForDataChanges = true,
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() {
                                ColumnSetup = new List<GridColumnConfiguration>() {
                                    GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"),
                                    GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"),
                                    GridColumnConfiguration.Simple("Title", 400),
                                    GridColumnConfiguration.Simple("CourseTitle", 100),
                                    GridColumnConfiguration.Simple("TermTitle", 100),
                                    GridColumnConfiguration.Simple("AssessmentPeriodTitle", 100)
                                }
                            }
                        }
                    };
                }
            }

            public LayoutConfiguration EditForGradebookEntryForm {
                get {
                    // Save is removed and SaveAndClose is renamed to the gradebook upload action.
                    // The items are then replaced by just Title and File.
                    var layout = RunAdjustment(EditForm);
                    layout.LayoutCommand = "EDITFORGRADEBOOKENTRYFORM";

                    //Remove the Save, don't need it as there isn't anything else we can do besides uploading directly from here.
                    layout.TopToolbar.RemoveBy("Save");

                    layout.TopToolbar.ChangePropertyName("SaveAndClose", "SaveAndCloseWithUploadForGradebookEntry");

                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        Auto("Title"),
                        FileUpload("File")
                   };
                    return layout;
                }
            }

            public LayoutConfiguration ForGuardiansForm {
                get {
                    // The page size comes from the RecordsPerPagePortalDocumentsTable client
                    // setting, and the type filter offers public document types only.
                    var layout = new FormConfiguration() {
                        LayoutCommand = "FORGUARDIANSFORM",
                        DataFields = new List<string>() {   "DocumentID", "Title", "Filename", "DocumentTypeTitle", "Code"
                                                         },
                        Label = LabelConfiguration.TextOnly("Documents"),
                        TopToolbar = new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Picklist(typeof(PublicDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Document Type", 200),
                            ToolbarItemConfiguration.Search
                        },
                        InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending, PropertyName = "Title" },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() {
                                DoubleClickPropertyName = "Download", ColumnSetup = new List<GridColumnConfiguration>() {
                                    GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"),
                                    GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"),
                                    GridColumnConfiguration.Simple("Title", 250), GridColumnConfiguration.Simple("DocumentTypeTitle", 200)}
                                }
                            },
                            BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettingBase<int, RecordsPerPagePortalDocumentsTable>.GetValue()) }
                    };

                    //Add the HTML
                    var x = Snippet.App.GetHtml("portal.guardian.documents");
                    // The guardian snippet HTML is placed above the grid, and only when it is
                    // non-empty.
                    if (!String.IsNullOrEmpty(x))
                    {
                        layout.Items.InsertAt(0, TemplateField(x));
                    }

                    return layout;
                }
            }

            public LayoutConfiguration ForEmployeesForm {
                get {
                    var layout = new FormConfiguration() {
                        LayoutCommand = "FOREMPLOYEESFORM",
                        DataFields = new List<string>() {   "DocumentID", "Title", "Filename", "DocumentTypeTitle"
                                                         },
                        Label = LabelConfiguration.TextOnly("Documents"),
                        TopToolbar = new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Picklist(typeof(EmployeeDocumentTypesPickList), "DocumentTypeID", PrimitiveType.Guid, "By Document Type", 200),
                            ToolbarItemConfiguration.Search
                        },
                        InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending, PropertyName = "Title" },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() {
                                DoubleClickPropertyName = "Download", ColumnSetup = new List<GridColumnConfiguration>() {
                                    GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"),
                                    GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"),
                                    GridColumnConfiguration.Simple("Title", 500), GridColumnConfiguration.Simple("DocumentTypeTitle", 200)}
                                }
                            },
                            BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettingBase<int, RecordsPerPagePortalDocumentsTable>.GetValue()) }
                    };

                    //Add the HTML
                    var x1 = Snippet.App.Get("portal.employee.documents");
                    // Here the snippet object itself may be null, so both it and its Html are
                    // checked before it is inserted above the grid.
                    if (x1 != null && !String.IsNullOrEmpty(x1.Html)) layout.Items.InsertAt(0, TemplateField(x1.Html));

                    return layout;
                }
            }

            /// <summary>
            /// A report grid with an Assessment Documents subview beneath it. The subview is shown
            /// when ShowAssessmentDocuments is true, and GuardianStudentReports sets that flag on
            /// the first row.
            /// </summary>
            public LayoutConfiguration GuardianStudentReportsForm {
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "GUARDIANSTUDENTREPORTSFORM",
                        DataFields = new List<string>() {   "DocumentID", "Title", "Filename", "ShowAssessmentDocuments", "Modified"
                                                         },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() {
                                DoubleClickPropertyName = "Download",
                                ColumnSetup = new List<GridColumnConfiguration>() {
                                    GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"),
                                    GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"),
                                    GridColumnConfiguration.Simple("Title", 400),
                                    GridColumnConfiguration.Simple("Modified", 50, "Last Updated")
                                }
                            },
                           SubviewConfiguration.Simple("Assessment Documents", typeof(NiceView), "GuardianCourseDocuments").WithDataAwareness(
                        new DataAwareChangeConfiguration() { PropertyName = "ShowAssessmentDocuments", Type = DataAwareChangeTypeEnum.Show, Value = true })
                       }
                    };
                }
            }

            /// <summary>
            /// The toolbar offers Download and Delete. A double-click downloads, and standard
            /// paging applies.
            /// </summary>
            public LayoutConfiguration StudentReportsForm {
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "STUDENTREPORTSFORM",
                        ListenForDataChanges = true,
                        DataFields = new List<string>() { "DocumentID", "Title", "Filename", "Modified" },
                        TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Download"), ToolbarItemConfiguration.Action("Delete") },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() { DoubleClickPropertyName = "Download", ColumnSetup = new List<GridColumnConfiguration>() {GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"), GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"), GridColumnConfiguration.Simple("Title", 400), GridColumnConfiguration.Simple("Modified", 50, "Last Updated") } }
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                    };
                }
            }

            /// <summary>
            /// Download only, with no delete and no double-click action. Paging is on.
            /// </summary>
            public LayoutConfiguration TaxReportsForm {
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "TaxReportsForm",
                        ListenForDataChanges = true,
                        DataFields = new List<string>() { "DocumentID", "Title", "Filename" },
                        TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Download") },
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() { ColumnSetup = new List<GridColumnConfiguration>() { GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"), GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"), GridColumnConfiguration.Simple("Title", 400) } }
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                    };
                }
            }

            /// <summary>
            /// Like StudentReportsForm, except its Modified column keeps the default heading
            /// instead of Last Updated.
            /// </summary>
            public LayoutConfiguration PersonReportsForm {
                get {
                    return new FormConfiguration() {
                        LayoutCommand = "PERSONREPORTSFORM",
                        DataFields = new List<string>() { "DocumentID", "Title", "Filename", "Modified" },
                        TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Download"), ToolbarItemConfiguration.Action("Delete") },
                        ListenForDataChanges = true,
                        Items = new List<LayoutFieldConfiguration>() {
                            new GridConfiguration() { DoubleClickPropertyName = "Download", ColumnSetup = new List<GridColumnConfiguration>() { GridColumnConfiguration.Simple("DownloadInGrid", 40, "null"), GridColumnConfiguration.Simple("DownloadInGridText", 50, "null"), GridColumnConfiguration.Simple("Title", 400), GridColumnConfiguration.Simple("Modified", 50) } }
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                    };
                }
            }
        }

        /// <summary>
        /// The cache behind MaxRequestSize. It is null until the first read and belongs to one view
        /// instance, so each new view reads the configuration once.
        /// </summary>
        private string _maxBytes = null;
    }
}
