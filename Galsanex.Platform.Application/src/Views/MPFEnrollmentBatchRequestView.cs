/*
 * Defines an enrollment grid view over multi-part form requests, with the row data supplied by
 * MultiPartFormRequest.App.GetForEnrollments. Each action property builds a new configuration
 * object every time it is read. GridForm then refers to those properties by name in its toolbar,
 * so renaming a property means updating those nameof references as well. Rows carry two keys:
 * MultiPartFormRequestID is used for deleting, and MultiPartFormInstanceID for exporting and for
 * every download. An unofficial PDF is rendered from a report, while an official copy is a stored
 * document that is looked up, sent as a file or zipped.
 */
namespace Galsanex.Platform.Application.Views {
    using Galsanex.Platform.Application;
    using Galsanex.Platform.Application.Data;
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Collections;
    using System.Collections.Generic; 
    using System.Security.Cryptography;
    using System.Data.Linq;
    using System.IO.Compression;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using Galsanex.Platform.Application.Views;
    using System.Transactions;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Net;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib.Security;
    
	/// <summary>
	/// Inherits its base grid, delete action and other members from EnrollmentView and changes only
	/// what this enrollment listing needs.
	/// </summary>
	public class MPFEnrollmentBatchRequestView : EnrollmentView {
        
        #region System Fields
        
        [DataField]
        public string MPFStatus { get; set; }
        
        #endregion
        
        #region Custom Fields
        /// <summary>
        /// The DownloadAsPdf filename template uses this key, but that action supplies its own
        /// fixed value under the same name for templating.
        /// </summary>
        [Searchable] [Sortable] [NiceName("Request Batch")] [DataField]
        public string PublicDisplayTitle { get; set; } 

        [DataField]
        public string ParentSystemClassTitle { get; set; }
        
        [NiceName("Multi Part Form")][Searchable][Sortable][DataField]
        public string MultiPartFormTitle { get; set; }
        
        [DataField]
        public int Count { get; set; } 
        
        /// <summary>
        /// The template column shows both values together: a Description "Fall Intake" with a
        /// ParentSystemClassTitle "Program" displays as "Fall Intake (Program)". For that reason
        /// ParentSystemClassTitle is added to the grid data fields even though it has no column of
        /// its own.
        /// </summary>
        [DataField] 
        [NiceName("Request Tie To")]
        [TemplateColumnDisplay(TemplateText = "{{Description}} ({{ParentSystemClassTitle}})")]
        public string Description { get; set; } 

        /// <summary>
        /// Held as a string but marked as a managed date; GridForm sorts on it descending, so the
        /// most recently completed rows come first.
        /// </summary>
        [ManagedDate][DatetimeDisplay(Display = DatetimeDisplayEnum.DateSlashAbbeviatedHoursAndMinutes)][Sortable][DataField][NiceName("Completed On")]
        public string CompletedOn { get; set; }

        [ManagedDate][DatetimeDisplay(Display = DatetimeDisplayEnum.DateSlashAbbeviatedHoursAndMinutes)][Sortable][DataField][NiceName("Started On")]
        public string StartedOn { get; set; }
                
        /// <summary>
        /// This is the key for the Delete action, which maps it onto the delete method's
        /// PrimaryKeyID parameter.
        /// </summary>
        [DataField]
        public Guid? MultiPartFormRequestID { get; set; }
        
        /// <summary>
        /// Both download actions and the form data export read this key. If it is null, no document
        /// can be found for the row.
        /// </summary>
        [DataField]
        public Guid? MultiPartFormInstanceID { get; set; }
        
        [DataField][Sortable][Searchable][NiceName("Responsible Person")]
        public string ResponsiblePersonTitle { get; set; }

        /// <summary>
        /// New rows default to false. The value is shown through BoolDisplay as "Yes", "No" or
        /// "unknown".
        /// </summary>
        [NiceName("Has Saved PDF File")]
        [Sortable]
        [DataField][DoNotEncode][BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool HasSavedPDFFile {
            get; set;
        }
        #endregion   
        #region Grid Override

        /// <summary>
        /// Starts from the base grid state and swaps its data method for the enrollment-specific
        /// request query, so the grid operates on MultiPartFormRequest records.
        /// </summary>
        public override StateConfiguration Grid {
            get {
                var d = base.Grid;

                d.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), nameof(MultiPartFormRequest.App.GetForEnrollments));
                d.OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) }; 
                return d; 
            }
        }

        #endregion
        #region Custom Actions 

        /// <summary>
        /// Opens the email view in a separate window. Because the selection mode allows several
        /// rows, one launch can cover multiple requests.
        /// </summary>
        public ViewLinkConfiguration EnrollmentMPFRequestResponsibleSendEmailView {
            get {
                ViewLinkConfiguration gv = new ViewLinkConfiguration();

                gv.Command = "MAIN";
                gv.ViewName = typeof(EnrollmentMPFRequestResponsibleSendEmailView);
                gv.Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail");
                gv.Launch = LaunchConfiguration.Window;
                gv.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                return gv;
            }
        }

        /// <summary>
        /// Needs exactly one selected row. GridForm also names this action as the double-click
        /// target, so double-clicking a row opens the same preview.
        /// </summary>
        public ViewLinkConfiguration ViewRequest {
            get {
                ViewLinkConfiguration gv = new ViewLinkConfiguration();
                gv.ViewName = typeof(MultiPartFormRequestView.NiceView); 
                gv.Command = "VIEWFORLOGGEDIN";
                gv.Selection = SelectionConfiguration.RequiredAndEnableOn();
                gv.Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search");
                return gv;
            }
        }

        public ViewLinkConfiguration EditRequest {
            get {
                ViewLinkConfiguration gv = new ViewLinkConfiguration();
                gv.ViewName = typeof(MultiPartFormRequestView); 
                gv.Command = "EDIT";
                gv.Selection = SelectionConfiguration.RequiredAndEnableOn();
                gv.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                return gv;
            }
        }

        /// <summary>
        /// The export is keyed on MultiPartFormInstanceID. The same query type is passed twice:
        /// once as the only entry in the datasource list and once as the primary query. The action
        /// appears in the grouped Actions menu rather than as its own toolbar button.
        /// </summary>
        public ViewLinkConfiguration ExportFormData {
            get {
                return ExportMapView.CreateFor("ExportFormData", "MultiPartFormInstanceID", LabelConfiguration.TextAndIcon("Export Form Data", "tw-icon-export"), "EnrollmentFormData", new List<Datasources.IGalsanexDatasource> {
                    new Datasources.EnrollmentMPFFormRequestDataQuery()
                }, new Datasources.EnrollmentMPFFormRequestDataQuery() );
            }
        }

        /// <summary>
        /// Generates a fresh PDF from the multi-part forms report instead of fetching a stored
        /// file. It always marks the output as unofficial, so it reflects the current form data,
        /// including any later admin edits.
        /// </summary>
        public ActionConfiguration DownloadAsPdf {
            get {
                ActionConfiguration dAsPdf = new ActionConfiguration();
                dAsPdf.Command = "DOWNLOADASPDF";
                dAsPdf.Label = LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;", "tw-icon-download");
                dAsPdf.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                dAsPdf.DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf";
                // The report's byte array comes back as result.List. If that value is not a
                // byte[], the cast gives null and there is no file data.
                dAsPdf.GetDownloadData = result => {
                    byte[] bytes = result.List as byte[];
                    return bytes;
                };
                dAsPdf.IsFileDownload = true;
                // Supplies the PublicDisplayTitle value used in the download filename template, so
                // the file is always named Unofficial_Copy_Multi Page Forms.pdf, whatever rows are
                // selected.
                dAsPdf.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p => {
                    ParameterDictionary pMod = new ParameterDictionary();

                    pMod["PublicDisplayTitle"] = "Multi Page Forms";

                    return pMod;
                });
                // Runs in one of two modes. When the "DownloadAsPdf" parameter holds a list of row
                // dictionaries (a multi-selection), it collects every row's instance ID into
                // MultiPartFormInstanceIDList. Otherwise it passes the single
                // MultiPartFormInstanceID together with ReportType. The IsUnofficial flag is set
                // in both modes.
                dAsPdf.Method = MethodConfiguration.LambdaMethod(p => {
                    string reportType = typeof(Reporting.ReportNew.MultiPartForms.MultiPartFormsReport).GetFullName();
                        ParameterDictionary pMod = new ParameterDictionary();
                    var convertMultiPleEnrollmentForms = p.GetValueOr("DownloadAsPdf", (List<Dictionary<string, object>>) null);
                    if (convertMultiPleEnrollmentForms != null) {
                        List<Guid> guids = new List<Guid>();
                        foreach (var itm in convertMultiPleEnrollmentForms) {
                            // A row without the MultiPartFormInstanceID key throws
                            // KeyNotFoundException. A null value becomes an empty string, which
                            // the Guid constructor rejects with a FormatException, so one bad row
                            // fails the whole download.
                            var convertToGuid = new Guid(System.Convert.ToString(itm["MultiPartFormInstanceID"]));
                            guids.Add(convertToGuid);
                        }
                        pMod["MultiPartFormInstanceIDList"] =
                            guids;
                    } else {
                        pMod["MultiPartFormInstanceID"] =
                            p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        pMod["ReportType"] = reportType;
                    }
                    pMod["IsUnofficial"] = true;

                    // The PDF bytes returned here become result.List, which GetDownloadData above
                    // then reads.
                    byte[] bytes = Reporting.DevExpressReportHelper.RunReportAndReturnPDF(reportType, pMod);
                    return bytes;
                });
                return dAsPdf;
            }
        }

        /// <summary>
        /// Changes the base delete so it targets the request record. GetMethodFlat picks the
        /// App.Delete overload that takes a Guid and a bool. CausesDataChange works together with
        /// ListenForDataChanges in GridForm.
        /// </summary>
        public override ActionConfiguration Delete {
            get {
                var d = base.Delete;

                d.Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete");
                d.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App).GetMethodFlat(nameof(MultiPartFormRequest.App.Delete), new [] { typeof(Guid), typeof(bool) }));
                d.ParameterMapping = new ParameterMap("MultiPartFormRequestID", "PrimaryKeyID");
                d.OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) }; ; d.CausesDataChange = true;

                return d;
            }
        }

        /// <summary>
        /// Only one row can be selected. The method looks up the pressed document stored for the
        /// row's form instance and returns its file bytes. If no document is found, the user gets
        /// an explanatory error rather than an empty file.
        /// </summary>
        public ActionConfiguration DownloadOfficialCopy {
            get {
                ActionConfiguration d =
                    new ActionConfiguration();
                d.Command = "DOWNLOADOFFICIALCOPY";
                d.Label = LabelConfiguration.TextAndIcon("Download Official Cop&#121;<br />(if available)", "tw-icon-clouddownload");
                d.Selection = SelectionConfiguration.RequiredAndEnableOn();
                d.Method = MethodConfiguration.LambdaMethod(p => {
                    var un = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                    // A null ID and Guid.Empty are both treated as "no official copy", and the
                    // thrown message points the user to the unofficial download instead.
                    if (un == null || un == Guid.Empty)
                        throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");

                    // If the document ID resolves but GetFull finds no document, the method
                    // returns null instead of throwing.
                    return (un == null ? null : Document.App.GetFull(un.Value) == null ? null : Document.App.GetFileDataFor(un.Value));
                });
                d.Mask = "Downloading";
                d.GetDownloadData = result => {
                    byte[] bytes = result.List as byte[];
                    return bytes;
                };
                // Repeats the document lookup to fill the filename and anchor templates. It writes
                // Filename and DocumentID into the incoming parameter dictionary and returns that
                // same dictionary. When no document is found, neither key is set, so the templates
                // have nothing to substitute.
                d.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p => {
                    var un = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                    var doc = (un == null ||  un == Guid.Empty ? null : Document.App.GetFull(un.Value));
                    if (doc != null) p["Filename"] = doc.Filename;
                    if (doc != null) p["DocumentID"] = un.Value;

                    return p;
                });

                // The download is forced through an anchor whose path template is filled with the
                // DocumentID set above. The MIME type is taken from the pdf file extension.
                d.ForceToAnchor = true;
                d.AnchorTemplate = "/private/documents/{{DocumentID}}";
                d.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf");
                d.IsFileDownload = true;
                d.DownloadFilename = "{{Filename}}";
                return d;
            }
        }
        
        /// <summary>
        /// Bundles the stored official documents for every selected row into a single zip. Rows
        /// without an official copy are not checked here; handling them is left to
        /// GetZipFileByMPFInstanceIDList.
        /// </summary>
        public ActionConfiguration DownloadZippedOfficialCopies {
            get {
                ActionConfiguration d =
                    new ActionConfiguration();
                d.Command = "DOWNLOADZIPPEDOFFICIALCOPIES";
                d.Label = LabelConfiguration.TextAndIcon("Download Zipped Official Copies<br />(if available)", "tw-icon-clouddownload");
                d.IsFileDownload = true;
                d.DownloadFilename = "Official_Copies_of_Enrollment_Forms.zip";
                d.Mask = "Downloading";
                d.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                d.GetDownloadData = result => {
                    byte[] bytes = result.List as byte[];
                    return bytes;
                };
                // With a multi-selection, "DownloadZippedOfficialCopies" holds an ArrayList of row
                // objects, and each is read as a dictionary for its instance ID. Without that
                // list, the single MultiPartFormInstanceID is used, and that value may be null.
                // Guid.Parse throws if any row's ID is malformed.
                d.Method = MethodConfiguration.LambdaMethod(p => {
                    ArrayList guidList = p.GetValueOr<ArrayList>("DownloadZippedOfficialCopies", null);
                    List<Guid?> mpfIDs = new List<Guid?>();
                    if (guidList == null) mpfIDs.Add(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                    foreach (var itm in guidList ?? new ArrayList()) {
                        var cItem = itm.AsDictionary();
                        var itmAsEV = Guid.Parse(cItem["MultiPartFormInstanceID"].ToString());
                        mpfIDs.Add(itmAsEV);
                    }
                    return Document.App.GetZipFileByMPFInstanceIDList(mpfIDs);
                });
                return d;
            }
        }

        #endregion        
        #region Overrides

        /// <summary>
        /// Extends the base layout. The added data fields send the keys and the template inputs to
        /// the client even where no column displays them. ListenForDataChanges goes with the Delete
        /// action's CausesDataChange.
        /// </summary>
        public override LayoutConfiguration GridForm {
            get {
                var gridForm = base.GridForm;
                gridForm.ListenForDataChanges = true;
                gridForm.DataFields.AddRange(new [] {
                "ResponsiblePersonTitle",
                "MultiPartFormRequestID",
                "MultiPartFormInstanceID",
                "CompletedOn",
                "PublicDisplayTitle",
                "MultiPartFormTitle",
                "Description",
                "StartedOn",
                "ParentSystemClassTitle" });
                gridForm.Label = LabelConfiguration.TextOnly("Submitted Requests for Information - Enrollment");
                gridForm.InitialSort = new SortBy { PropertyName = "CompletedOn", Direction = SortDirection.Descending };
                var grid = gridForm.Items.GetFirstGrid();
                grid.DoubleClickPropertyName = "ViewRequest";
                // Sets six visible columns with these widths. The remaining data fields stay
                // hidden but can still be reached by actions and templates.
                gridForm.Items.GetFirstGrid().ColumnSetup = new List<GridColumnConfiguration>() {
                    GridColumnConfiguration.Simple("Description", 200),
                    GridColumnConfiguration.Simple("PublicDisplayTitle", 120),
                    GridColumnConfiguration.Simple("StartedOn", 80),
                    GridColumnConfiguration.Simple("ResponsiblePersonTitle", 200),
                    GridColumnConfiguration.Simple("CompletedOn", 80),
                    GridColumnConfiguration.Simple("MultiPartFormTitle", 200)
                };
                // Removing the context menu means the toolbar is the only place these actions are
                // offered.
                grid.ContextMenu = null;
                var topToolbar = new List<ToolbarItemConfiguration> {
                    ToolbarItemConfiguration.Action(nameof(ViewRequest)),
                    ToolbarItemConfiguration.Action(nameof(DownloadOfficialCopy)),
                    ToolbarItemConfiguration.Action(nameof(DownloadZippedOfficialCopies)),
                    ToolbarItemConfiguration.Action(nameof(DownloadAsPdf)),
                    ToolbarItemConfiguration.Action(nameof(EditRequest)),
                    ToolbarItemConfiguration.Action(nameof(EnrollmentMPFRequestResponsibleSendEmailView)),
                    ToolbarItemConfiguration.Action(nameof(Delete)),
                    ToolbarItemConfiguration.Picklist(typeof(MPFInstanceStatusPickList), "MPFInstanceStatus", PrimitiveType.Integer, "By Form Status", 100, false, true, true, true),
                    ToolbarItemConfiguration.Picklist(typeof(EnrollmentMultiPartFormsAnyWithRequestPickList), "MultiPartFormID", PrimitiveType.Integer, "By Form", 100, false, false, true, true),
                    ToolbarItemConfiguration.Picklist(typeof(EnrollmentMPFRequestBatchWithRequestPickList), "MultiPartFormRequestBatchID", PrimitiveType.Integer, "By Batch", 100, false, false, true, true),
                    ToolbarItemConfiguration.Picklist(typeof(ResponsiblePersonPickList), "HasResponsiblePerson", PrimitiveType.Integer, "By Responsible Person", 100, false, true, true, true),
                    ToolbarItemConfiguration.Picklist(typeof(MPFInstancePaidPickList), "PaidFilter", PrimitiveType.Integer, "By Paid Status (Completed MPFs Only)", 100, false, true, true, true),
                    ToolbarItemConfiguration.Search
                };

                // Puts the grouped Actions menu straight after the Delete entry. This depends on
                // an item with that name being in the list, which nameof(Delete) above provides.
                topToolbar.InsertAfter("Delete", ToolbarItemConfiguration.GroupedActions(
                    LabelConfiguration.TextAndIcon("Actions", "tw-icon-bullhorn"),
                    new [] {
                        nameof(GuardianSendEmailView),
                        nameof(StudentSendEmailView),
                        nameof(GuardianMailingLabelsReport),
                        nameof(GuardianPerHouseholdMailingLabelsReport),
                        nameof(StudentMailingLabelsReport),
                        nameof(StudentPerHouseholdMailingLabelsReport),
                        nameof(ExportGuardians),
                        nameof(ExportStudents),
                        nameof(ExportFormData)
                    }
                ));
                gridForm.TopToolbar = topToolbar;
                // The page size comes from a client setting, so changing that setting changes how
                // many rows appear per page.
                gridForm.BottomToolbar = new List<ToolbarItemConfiguration> {
                    PagingConfiguration.OnWithPageSize(Galsanex.Platform.Application.ClientSettings.RecordsPerPageSubmittedEnrollmentFormsTable.GetValue())
                };

                // Inserts the warning at index 0 so it appears above the grid, telling users that
                // official copies may be missing and that unofficial copies can differ from them.
                gridForm.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("<span style='color: red;'><strong>Official copies of some forms may not be available if a user has not completed it or if a copy of it was not saved on the server when originally completed.</strong><br />'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released. They should be used as a reference only.</span>"));


                return gridForm;
            }
        }
        #endregion
    }
}
