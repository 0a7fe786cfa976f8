/*
 * Builds on the generated DocumentJoin views by adding upload fields, lead and gradebook-entry
 * states, upload save actions, a file download action and adjusted layouts. Most members take an
 * existing configuration (ForParent, NewForParent, SaveNewAndClose or ForParentForm), then
 * overwrite its command, layout command, method or toolbar entries. Each state's LayoutCommand
 * must match the LayoutCommand set on its form, such as FORLEAD with FORLEADFORM, or that form is
 * not the one paired with it. Download runs in two steps: a lambda puts the document's Filename
 * into the parameters, then GetDownloadData reads DocumentID again to fetch the bytes. The nested
 * ParentFinderView creates a join when a parent is picked, and NiceView is the join-based view
 * with its own columns and delegate overrides.
 */
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views {

    /// <partial>
    /// The DocumentJoinView is a dynamically generated partial class that 
    /// represents a crud view for type DocumentJoin.
    /// </partial>
    partial class DocumentJoinView {

        #region Additional View Properties and Methods

        #region DataFields

        /// <summary>
        /// Holds the posted upload. Only ChangeNewForParentForm adds it to DataFields and shows it
        /// as a file upload field, so no other form in this file carries it.
        /// </summary>
        [DataField]
        [NiceName("Upload File")]
        public HttpPostedFile File { get; set; }

        [DataField]
        [NiceName("Title")]
        public string Title { get; set; }

        /// <summary>
        /// On the upload form, a change to this value triggers the reaction set in
        /// ChangeNewForParentForm, which can preset Internal and Private from the chosen document
        /// type.
        /// </summary>
        [DataField]
        [NiceName("Document Type")]
        [DocumentType.DocumentTypePickList]
        public Guid DocumentTypeID { get; set; }

        /// <summary>
        /// Download's first step fills this from the stored document, and the action's
        /// DownloadFilename template "{{Filename}}" reads it back when naming the file.
        /// </summary>
        [DataField]
        public string Filename { get; set; }

        [DataField]
        [NiceName("Private?")]
        public bool Private { get; set; }

        [DataField]
        [NiceName("Internal?")]
        public bool Internal { get; set; }

        /// <summary>
        /// ChangeNewForParentForm shows this as a checkbox on the upload form, and
        /// ChangeForParentForm adds it as a 100-wide grid column.
        /// </summary>
        [DataField]
        [NiceName("Only Visible to Me")]
        [BoolDisplay("YES", "No", "No")]
        public bool OwnerOnly { get; set; }

        #endregion

        #region ForLead

        /// <summary>
        /// Takes ForParent through RunAdjustment and gives it the FORLEAD command and the
        /// FORLEADFORM layout. It also swaps the method for DocumentJoin.App.GetForLead, so its
        /// rows come from that call and not from ForParent's method.
        /// </summary>
        public StateConfiguration ForLead {
            get {
                var configuration = this.RunAdjustment(this.ForParent);
                // Clears whatever SecureWith value ForParent carried. The same is done for each
                // state and upload action below.
                configuration.SecureWith = null;
                configuration.Command = "FORLEAD";
                configuration.LayoutCommand = "FORLEADFORM";
                configuration.Method = MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App), nameof(DocumentJoin.App.GetForLead));
                return configuration;
            }
        }

        #endregion

        #region ForGradebookEntry

        /// <summary>
        /// Unlike ForLead, this keeps ForParent's method and changes only the command names, so its
        /// rows are loaded the way ForParent loads them but shown in ForGradebookEntryForm.
        /// </summary>
        public StateConfiguration ForGradebookEntry {
            get {
                var configuration = this.RunAdjustment(this.ForParent);
                configuration.SecureWith = null;
                configuration.Command = "FORGRADEBOOKENTRY";
                configuration.LayoutCommand = "FORGRADEBOOKENTRYFORM";
                return configuration;
            }
        }

        #endregion

        #region NewForGradebookEntry

        /// <summary>
        /// Built from NewForParent and paired with NEWFORGRADEBOOKENTRYFORM, which is
        /// NewForGradebookEntryForm below.
        /// </summary>
        public StateConfiguration NewForGradebookEntry {
            get {
                var configuration = this.RunAdjustment(this.NewForParent);
                configuration.SecureWith = null;
                configuration.Command = "NEWFORGRADEBOOKENTRY";
                configuration.LayoutCommand = "NEWFORGRADEBOOKENTRYFORM";
                return configuration;
            }
        }

        #endregion

        #region SaveNewAndCloseWithUpload

        /// <summary>
        /// Reuses SaveNewAndClose's settings but calls DocumentJoin.App.UploadNewFile.
        /// ChangeNewForParentForm points the upload form's save button here.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseWithUpload {
            get {
                var result = SaveNewAndClose;
                result.SecureWith = null;
                result.Command = "SAVENEWANDCLOSEWITHUPLOAD";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App), nameof(DocumentJoin.App.UploadNewFile));

                return result;
            }
        }

        /// <summary>
        /// The gradebook copy of the upload action. It calls UploadNewFileForGradebookEntry, and
        /// NewForGradebookEntryForm swaps its save button to this member.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseWithUploadForGradebookEntry {
            get {
                var result = SaveNewAndClose;
                result.SecureWith = null;
                result.Command = "SAVEANDCLOSEWITHUPLOADFORGRADEBOOKENTRY";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App), nameof(DocumentJoin.App.UploadNewFileForGradebookEntry));

                return result;
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// A file download on the selected row. The lambda returns the row's parameters, with
        /// Filename added when the document exists. GetDownloadData then takes the first parameter
        /// set from the result and returns that document's file data. DownloadFilename is a
        /// template filled from those parameters.
        /// </summary>
        public ActionConfiguration Download {
            get {
                var configuration = new ActionConfiguration();
                configuration.Command = "DOWNLOAD";
                configuration.Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download");
                configuration.Selection = SelectionConfiguration.RequiredAndEnableOn();
                configuration.Method = MethodConfiguration.LambdaMethod(
                    (p) => {
                        // With no DocumentID the parameters go back unchanged, and no Filename is
                        // added for the file name template.
                        var documentID = p.GetValueOr("DocumentID", (Guid?)null);
                        if (documentID.HasValue) {
                            var document = Document.App.Get(documentID.Value);
                            // If the document is not found, Filename is not set here either.
                            if (document != null) {
                                p["Filename"] = document.Filename;
                            }
                        }
                        return p;
                    }
                );

                configuration.Mask = "Downloading";
                configuration.GetDownloadData =
                    (result) => {
                        // Only the first parameter dictionary in the result list is read, so one
                        // document's data is returned per call.
                        var parameters = (result.List as IEnumerable<ParameterDictionary>).FirstOrDefault();
                        var documentID = parameters.GetValueOr("DocumentID", (Guid?)null);

                        return Document.App.GetFileDataFor(documentID.Value);
                    };

                configuration.DownloadMimeType = null;
                configuration.IsFileDownload = true;
                configuration.DownloadFilename = "{{Filename}}";

                return configuration;
            }
        }

        #endregion
                
        #region ForLeadForm

        /// <summary>
        /// Starts from ForParentForm. It adds Download, removes the EditForParent button, and adds
        /// ParentSystemClassTitle as a data field and as the first grid column, titled "Tied To".
        /// </summary>
        public LayoutConfiguration ForLeadForm {
            get {
                var layout = this.RunAdjustment(this.ForParentForm);
                layout.LayoutCommand = ("FORLEADFORM");
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(this.Download)));
                layout.TopToolbar.RemoveBy(nameof(DocumentJoinView.EditForParent));
                layout.DataFields.Add("ParentSystemClassTitle");

                var grid = layout.Items.GetFirstGrid();

                // InsertAt(0) places the new column before every column inherited from
                // ForParentForm.
                grid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("ParentSystemClassTitle", 100, "Tied To"));

                return (layout);
            }
        }
        #endregion

        #region ForGradebookEntryForm

        /// <summary>
        /// Redirects the inherited toolbar so Edit opens EditDocumentForGradebookEntry and New
        /// opens NewForGradebookEntry. Download is added and EditForParent is removed.
        /// </summary>
        public LayoutConfiguration ForGradebookEntryForm {
            get {
                var layout = this.RunAdjustment(this.ForParentForm);
                layout.LayoutCommand = ("FORGRADEBOOKENTRYFORM");
                layout.TopToolbar.RemoveBy(nameof(DocumentJoinView.EditForParent));
                layout.TopToolbar.ChangePropertyName(nameof(this.EditDocument), nameof(this.EditDocumentForGradebookEntry));
                layout.TopToolbar.ChangePropertyName(nameof(this.NewForParent), nameof(this.NewForGradebookEntry));
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(this.Download)));

                var grid = layout.Items.GetFirstGrid();

                // If the layout has no grid, the double-click target is left unset, and the
                // toolbar changes above still apply.
                if (grid != null) {
                    grid.DoubleClickPropertyName = nameof(this.EditDocumentForGradebookEntry);
                }

                return (layout);
            }
        }
        #endregion

        #region NewForGradebookEntryForm

        /// <summary>
        /// Begins with ChangeNewForParentForm's four-field upload form. It then points the save
        /// button at the gradebook upload action and drops Private, Internal and DocumentTypeID,
        /// which leaves Title, File and OwnerOnly. The Reactions list set by ChangeNewForParentForm
        /// is not changed here.
        /// </summary>
        public LayoutConfiguration NewForGradebookEntryForm {
            get {
                var layout = this.ChangeNewForParentForm(NewForParentForm);
                layout.LayoutCommand = ("NEWFORGRADEBOOKENTRYFORM");

                layout.TopToolbar.ChangePropertyName(nameof(this.SaveNewAndCloseWithUpload), nameof(this.SaveNewAndCloseWithUploadForGradebookEntry));

                // RemoveBy calls are chained and the final list is assigned back to Items.
                layout.Items =
                    layout.Items
                    .RemoveBy(nameof(this.Private))
                    .RemoveBy(nameof(this.Internal))
                    .RemoveBy(nameof(this.DocumentTypeID));

                return layout;
            }
        }
        #endregion

        #region EditDocumentForGradebookEntry

        /// <summary>
        /// A link that opens DocumentView.NiceView with the EDITFORGRADEBOOKENTRY command. It needs
        /// a selected row, and ForGradebookEntryForm uses it both for the toolbar and for grid
        /// double-click.
        /// </summary>
        public ViewLinkConfiguration EditDocumentForGradebookEntry {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentView.NiceView);
                result.Command = "EDITFORGRADEBOOKENTRY";
                result.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return result;
            }
        }
        #endregion

        #region ChangeForParentForm

        /// <summary>
        /// Changes a ForParent-style list layout in place and returns the same object. It adds
        /// Download to the toolbar and, when a grid exists, to its context menu. It relabels
        /// EditDocument as "Document Properties", adds OwnerOnly as a column and sets the label.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout) {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(this.Download)));
            layout.TopToolbar.ChangeBy(nameof(DocumentJoinView.EditDocument), (x) => x.WithLabel(LabelConfiguration.TextAndIcon("Document Properties", "tw-icon-edit")));
            // EditForParent is relabelled here and then removed on the next line.
            layout.TopToolbar.ChangeBy(nameof(DocumentJoinView.EditForParent), (x) => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
            layout.TopToolbar.RemoveBy(nameof(DocumentJoinView.EditForParent));

            // These fields are added to DataFields, so grid rows carry Filename and OwnerOnly even
            // though only OwnerOnly gets a column.
            layout.DataFields.Add(nameof(Filename));
            layout.DataFields.Add(nameof(OwnerOnly));

            var grid = layout.Items.GetFirstGrid();

            // Without a grid, neither the Download context menu item nor the OwnerOnly column is
            // added.
            if (grid != null) {
                grid.ContextMenu.Add(new ContextMenuConfiguration() { PropertyName = nameof(Download), Title = "Download", IconClass = "tw-icon-download" });
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple(nameof(OwnerOnly), 100));
            }

            layout.Label = LabelConfiguration.TextOnly("Edit Document Properties");

            return layout;
        }
        #endregion
        
        #region ChangeNewForParentForm

        /// <summary>
        /// Replaces every item of the given new-record layout with four fields: document type,
        /// title, file upload and the OwnerOnly checkbox. It focuses Title and adds File and
        /// OwnerOnly to DataFields so their values are included. It also points the save button at
        /// SaveNewAndCloseWithUpload.
        /// </summary>
        public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout) {

            layout.Items = new List<LayoutFieldConfiguration>() {
                FieldConfiguration.Auto(nameof(this.DocumentTypeID)),
                FieldConfiguration.Auto(nameof(this.Title)),
                FieldConfiguration.FileUpload(nameof(this.File)),
                FieldConfiguration.CheckBox(nameof(this.OwnerOnly))
            };

            layout.FocusPropertyName = nameof(this.Title);
            layout.DataFields.Add(nameof(this.File));
            layout.DataFields.Add(nameof(this.OwnerOnly));
            layout.Label = LabelConfiguration.TextOnly("Upload new file");
            layout.TopToolbar.ChangePropertyName(nameof(this.SaveNewAndClose), nameof(this.SaveNewAndCloseWithUpload));
            // Replaces any existing reactions with one that runs when DocumentTypeID changes. It
            // returns values only for the Internal or Private settings the chosen type defines.
            // For example, a type with SetInternal true and SetPrivate null yields only Internal =
            // true.
            layout.Reactions = new List<ReactionConfiguration>() {
                new ReactionConfiguration() {
                    Trigger = new ReactionTriggerConfiguration(nameof(this.DocumentTypeID)),
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetInternalAndPrivateBasedOnDocumentType", (p) => {
                        var documentTypeID = p.GetValueOr(nameof(this.DocumentTypeID), (Guid?)null);
                        if (documentTypeID.HasValue) {
                            var documentType = DocumentType.App.Get(documentTypeID.Value);
                            if (documentType != null) {
                                var result = new ParameterDictionary();
                                if (documentType.SetInternal.HasValue) result[nameof(this.Internal)] = documentType.SetInternal.Value;
                                if (documentType.SetPrivate.HasValue) result[nameof(this.Private)] = documentType.SetPrivate;

                                return result;
                            }
                        }
                        // Reached when no type id is given or the type is not found, so no values
                        // are returned.
                        return null;
                    })
                }
            };
            return layout;
        }
        #endregion

        #region ParentFinderView

        /// <summary>
        /// When a parent is picked, this creates a new DocumentJoin from the passed parameters,
        /// sets its parent id and class, and links it to the document in PrimaryKeyID. It saves
        /// through DocumentJoin.App.Update and returns that call's validation results.
        /// </summary>
        public class ParentFinderView : ParentFinderView<DocumentJoin, Document> {
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(System.Guid ParentID, Int32 ParentSystemClassID, ParameterDictionary Parameters) {

                var newDocumentJoin = DocumentJoin.App.New(Parameters);
                newDocumentJoin.ParentID = ParentID;
                newDocumentJoin.ParentSystemClassID = ParentSystemClassID;
                // A missing PrimaryKeyID gives Guid.Empty, so the join is saved with an empty
                // document id.
                newDocumentJoin.DocumentID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);

                return DocumentJoin.App.Update(newDocumentJoin);
            }

            public override List<Type> OperatingOnTypes {
                get {
                    var result = new List<Type>();
                    result.Add(typeof(DocumentJoin));
                    return result;
                }
            }

            /// <summary>
            /// A pick-list creator whose target type is DocumentJoin.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase {

                public override Type TargetType {
                    get {
                        return typeof(DocumentJoin);
                    }
                }
            }
        }

        /// <summary>
        /// A join-based CRUD view over DocumentJoin and Document. Its data fields come from the
        /// join together with document details such as title, file name and visibility flags. Its
        /// overrides fix the main view, the view for the joined document, the grid query and the
        /// delegates that create and update joins and composites.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<
        DocumentJoin , DocumentJoin.Full, DocumentJoin.App, Galsanex.Platform.Application.Data.tw_DocumentJoin, System.Guid,
        Document, DocumentJoin.Composite, Guid, NiceView> {
            /// <summary>
            /// The primary key. It is hidden and disabled, and a new record gets its value from
            /// NewValue's PrimaryKey setting.
            /// </summary>
            [DataField]
            [NiceName("Document Join")]
            [Sortable]
            [DoNotEncode]
            [Hidden]
            [Disabled]

            [IsRequired]
            [NewValue(NewValue.SpecialValue.PrimaryKey)]
            [PrimaryKey]
            public virtual System.Guid DocumentJoinID { get; set; }

            /// <summary>
            /// Only existing documents can be picked. ForeignKey maps the document's Title to
            /// DocumentTitle, which JoinConcernTitlePropertyName names below.
            /// </summary>
            [NiceName("Document")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [PicklistField(PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.OnlyExisting)]
            [ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
            [IsRequired]
            public virtual System.Guid DocumentID { get; set; }

            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.Created)]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Nullable<Guid> CreatedBy { get; set; }

            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.Modified)]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Nullable<Guid> ModifiedBy { get; set; }
            
            [DataField]
            [NiceName("Document Type")]
            public String DocumentTypeTitle { get; set; }

            [DataField]
            [NiceName("Owner User")]
            public String OwnerUserTitle { get; set; }
            
            /// <summary>
            /// CourseTitle, TermTitle, AssessmentPeriodTitle, ShowAssessmentDocuments and Exists
            /// carry no DataField attribute, unlike the properties around them.
            /// </summary>
            public String CourseTitle { get; set; }

            public String TermTitle { get; set; }

            public String AssessmentPeriodTitle { get; set; }

            public bool ShowAssessmentDocuments { get; set; }

            public bool Exists { get; set; }

            [NiceName("Document Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [PicklistField(PicklistName = typeof(DocumentType.DocumentTypePickList), Mode = PicklistMode.OnlyExisting)]
            [ForeignKey(typeof(DocumentType), "Title", "DocumentTypeTitle", "Document Type")]
            [IsRequired]
            public virtual System.Guid DocumentTypeID { get; set; }

            [NiceName("Owner User")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.User.UserPickList), Mode = PicklistMode.OnlyExisting)]
            [ForeignKey(typeof(Galsanex.Platform.Application.User), "UserName", "OwnerUserTitle", "Owner User")]
            public virtual System.Nullable<Guid> OwnerUserID { get; set; }

            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(1024)]
            [Searchable]
            [IsRequired]
            [NewValue("")]
            public virtual System.String Title { get; set; }

            [NiceName("Filename")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(255)]
            [Searchable]
            [IsRequired]
            [NewValue("")]
            public virtual System.String Filename { get; set; }

            [NiceName("Extension")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [IsRequired]
            [NewValue("")]
            public virtual System.String Extension { get; set; }

            [NiceName("Path")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(1024)]
            [Searchable]
            [NewValue("")]
            public virtual System.String Path { get; set; }

            [NiceName("Is Public")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [IsRequired]
            [NewValue(false)]
            public virtual System.Boolean IsPublic { get; set; }

            [NiceName("Public Code")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            public virtual System.String PublicCode { get; set; }

            [NiceName("Internal")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [IsRequired]
            [NewValue(false)]
            public virtual System.Boolean Internal { get; set; }

            [NiceName("Private")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [IsRequired]
            [NewValue(false)]
            public virtual System.Boolean Private { get; set; }

            [NiceName("Owner Only")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [IsRequired]
            [NewValue(false)]
            public virtual System.Boolean OwnerOnly { get; set; }

            [NiceName("Active")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
            [IsRequired]
            [NewValue(true)]
            public virtual System.Boolean Active { get; set; }

            [NiceName("Document Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Nullable<Guid> DocumentTemplateID { get; set; }

            /// <summary>
            /// Adds Document to the operating types the base Grid state already lists.
            /// </summary>
            public override StateConfiguration Grid {
                get {
                    var state = base.Grid;
                    // Inject new operating on types
                    state.OperatingOnTypes.Add(typeof(Document));
                    return state;
                }
            }

            public override MethodConfiguration GridMethodConfiguration {
                get {
                    // Uses OverrideGridMethodConfiguration when it is set. Otherwise it finds
                    // DocumentJoin.App.SearchComposites by its exact (Guid, QueryModifier)
                    // signature through reflection. If that signature changes, GetMethod finds
                    // nothing.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App).GetMethod("SearchComposites", new Type[] {
                        typeof(Guid),
                        typeof(Galsanex.Common.Lib.QueryModifier)
                    }));
                }
            }

            /// <summary>
            /// Here and in the overrides below, the setter is empty, so any assignment is ignored
            /// and the getter always returns its fixed value.
            /// </summary>
            public override Type MainViewType {
                get {
                    return typeof(DocumentJoinView);
                }
                set {
                }
            }

            public override Type JoinConcernViewType {
                get {
                    return typeof(DocumentView);
                }
                set {
                }
            }

            public override String JoinConcernTitlePropertyName {
                get {
                    return "DocumentTitle";
                }
                set {
                }
            }

            public override string QuickAddEmptyStringErrorMessage {
                get {
                    return "Please provide a Document!";
                }
                set {
                }
            }

            public override string QuickSaveMask {
                get {
                    return "Saving Document";
                }
                set {
                }
            }

            public override string AddLinkText {
                get {
                    return "[+] Add Document...";
                }
                set {
                }
            }

            /// <summary>
            /// New joins are created through DocumentJoin.App.New, taking a Guid and an Int32.
            /// </summary>
            public override Func<System.Guid, System.Int32, Galsanex.Platform.Application.DocumentJoin> MethodForNewJoinObject {
                get {
                    return new Func<System.Guid, System.Int32, Galsanex.Platform.Application.DocumentJoin>(Galsanex.Platform.Application.DocumentJoin.App.New);
                }
                set {
                }
            }

            /// <summary>
            /// Updates go through the generic GalsanexCrudApplicationLogic.Update, closed over
            /// DocumentJoin's types.
            /// </summary>
            public override Func<Galsanex.Platform.Application.DocumentJoin, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject {
                get {
                    return new Func<Galsanex.Platform.Application.DocumentJoin, Galsanex.Common.Lib.Validation.ValidationResultCollection>(Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.DocumentJoin, Galsanex.Platform.Application.Data.tw_DocumentJoin, Galsanex.Platform.Application.DocumentJoin.Full, System.Guid, Galsanex.Platform.Application.DocumentJoin.App>.Update);
                }
                set {
                }
            }

            /// <summary>
            /// Composites are created and updated through DocumentJoin.App's own NewComposite and
            /// UpdateComposite.
            /// </summary>
            public override Func<Guid, int, String, Galsanex.Platform.Application.DocumentJoin.Composite> MethodForNewComposite {
                get {
                    return DocumentJoin.App.NewComposite;
                }
                set {
                }
            }

            public override Func<Galsanex.Platform.Application.DocumentJoin.Composite, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateComposite {
                get {
                    return DocumentJoin.App.UpdateComposite;
                }
                set {
                }
            }
        }
        #endregion
        #endregion
    }
}
