/*
 * Lets an admin pick a multi-part form and a completed-date range, tick an acknowledgement, list
 * matching completed form requests and turn a selected one into a saved PDF report document. The
 * CreateOfficialCopies state seeds a default date range and shows CreateOfficialCopiesForm. That
 * form embeds a subview which runs the EnrollmentAndPeopleFormsSubView state and reloads whenever
 * the acknowledgement, dates or form change. The subview's grid toolbar carries
 * CreateOfficialCopiesAction, which reads the form and instance IDs from its parameters, prepares
 * a MultiPartFormsReport and writes it to documents. The one class supplies both the outer form's
 * fields and the subview's row fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Acts as its own subview type, so the outer input fields and the grid row fields share one
    /// data-field set.
    /// </summary>
    class CreateOfficialEnrollmentAndPeopleFormCopiesUtility : ViewConfiguration
    {
        #region Data Fields

        /// <summary>
        /// The subview state returns null, and so lists nothing, until this box is ticked.
        /// </summary>
        [DataField]
        [NiceName("I verify that I have read the instructions and understand the risks of creating 'Official Copies' from the 'Unofficial' forms below.")]
        public bool LiabilityAgreement { get; set; }

        #endregion

        #region Subview Data

        /// <summary>
        /// The column template shows the description followed by the item type in parentheses, so a
        /// row reads "Description (ItemType)".
        /// </summary>
        [DataField, NiceName("Enrollee or Person"), TemplateColumnDisplay(TemplateText = "{{Description}} ({{ParentSystemClassTitle}})")]
        public string Description { get; set; }

        [DataField, NiceName("Request Batch"), Sortable, Searchable]
        public string PublicDisplayTitle { get; set; }

        [DataField, NiceName("Completed On"), Sortable, ManagedDate, Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.LongDateAndShortTimeWithSeconds)]
        public string CompletedOn { get; set; }

        [DataField, NiceName("Started On"), Sortable, ManagedDate, Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.LongDateAndShortTimeWithSeconds)]
        public string StartedOn { get; set; }

        [DataField, NiceName("Responsible Person"), Sortable, Searchable]
        public string ResponsiblePersonTitle { get; set; }

        /// <summary>
        /// Chosen through a picklist that yields only the GUID. The subview adds it as a column
        /// filter on the request query.
        /// </summary>
        [DataField, IsRequired, NiceName("MPF Form"), PicklistField(PicklistName = typeof(MultiPartFormsAnyWithRequestPickList), Mode = PicklistMode.SelectGuidOnly)]
        public Guid MultiPartFormID { get; set; }

        [DataField, NiceName("MPF Form")]
        public string MultiPartFormTitle { get; set; }

        /// <summary>
        /// Kept as a string and handed unchanged to GetAllWithDateRange together with
        /// FilterEndDate.
        /// </summary>
        [DataField, NiceName("Completed Date Range Begin"), IsRequired, ManagedDate]
        public string FilterBeginDate { get; set; }

        [DataField, NiceName("Completed Date Range End"), IsRequired, ManagedDate]
        public string FilterEndDate { get; set; }

        /// <summary>
        /// Starts as false on new values through NewValue(false).
        /// </summary>
        [NiceName("Has Saved PDF File"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool HasSavedPDFFile { get; set; }

        [DataField]
        public Nullable<Guid> MultiPartFormRequestID { get; set; }

        /// <summary>
        /// The key that CreateOfficialCopiesAction reads. It is listed in both layouts' DataFields
        /// even though no grid column shows it.
        /// </summary>
        [DataField]
        public Nullable<Guid> MultiPartFormInstanceID { get; set; }

        [DataField]
        public Nullable<Guid> MultiPartFormRequestBatchID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        #endregion

        #region States

        public StateConfiguration CreateOfficialCopies
        {
            get
            {
                // Entry state for the utility. Its lambda supplies only the default filter range.
                return new StateConfiguration
                {
                    Command = "CreateOfficialCopies",
                    LayoutCommand = "CreateOfficialCopiesForm",
                    Method = MethodConfiguration.LambdaMethod(p => new
                    {
                        FilterBeginDate = DateTime.Now.Date.AddYears(-1).AddDays(1).ToProperString(),
                        FilterEndDate = DateTime.Now.Date.ToProperString()
                    })
                };
            }
        }

        public StateConfiguration EnrollmentAndPeopleFormsSubView
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "EnrollmentAndPeopleFormsSubView",
                    LayoutCommand = "EnrollmentAndPeopleFormsSubViewForm",
                    OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Each guard below returns null rather than an empty list, so the grid
                        // stays empty until every required input is present.
                        var liabilityAgreementSet = p.GetValueOr<bool>("LiabilityAgreement", false);

                        if (liabilityAgreementSet == false)
                        {
                            return null;
                        }

                        var filterBeginDate = p.GetValueOr<string>("FilterBeginDate", null);

                        if (String.IsNullOrEmpty(filterBeginDate) == true)
                        {
                            return null;
                        }

                        var filterEndDate = p.GetValueOr<string>("FilterEndDate", null);

                        if (String.IsNullOrEmpty(filterEndDate) == true)
                        {
                            return null;
                        }

                        // Query modifiers come from the incoming parameters, and the form filter
                        // is added to them before the query runs.
                        var queryModifiers = p.GetQueryModifiers();
                        Guid? multiPartFormID = p.GetValueOr<Guid?>("MultiPartFormID", null);

                        // A missing form and an empty GUID are treated the same, so neither runs
                        // an unfiltered query.
                        if (multiPartFormID == null || multiPartFormID == Guid.Empty)
                        {
                            return null;
                        }

                        queryModifiers.AddColumnFilter(new ColumnFilter("MultiPartFormID", "System.Guid", multiPartFormID.Value.ToString()));

                        // ToList loads all matching requests at once because the loop below makes
                        // one extra lookup per request.
                        var forms = MultiPartFormRequest.App.GetAllWithDateRange(filterBeginDate, filterEndDate, queryModifiers).ToList();

                        var filteredForms = new List<MultiPartFormRequest.Full>();

                        foreach (var formRequest in forms)
                        {
                            // One document lookup per request, keyed by its form instance ID.
                            var documentID = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(formRequest.MultiPartFormInstanceID);

                            // Only requests for which that lookup returns a non-empty ID are kept,
                            // so a null and Guid.Empty both drop the row.
                            if (documentID != null && documentID != Guid.Empty)
                            {
                                filteredForms.Add(formRequest);
                            }
                        }

                        return filteredForms;
                    })
                };
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Toolbar action that closes the view, shown as "Close" with "Cancel" as its second
        /// argument.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Needs a grid selection and asks for confirmation before it runs. Because
        /// CausesDataChange is set, the framework is told data changed.
        /// </summary>
        public ActionConfiguration CreateOfficialCopiesAction
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CreateOfficialCopiesAction",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Confirmation = new ConfirmationConfiguration { Title = "Create Official Copies?", Message = "Are you sure you want to create official copies of the selected unofficial forms?" },
                    OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) },
                    Label = LabelConfiguration.TextAndIcon("Create Official Copies", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both IDs must be present and non-empty. Otherwise the method skips
                        // everything and returns null.
                        var multiPartFormID = p.GetValueOr<Guid?>("MultiPartFormID", null);
                        var multiPartFormInstanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);

                        if (multiPartFormID != null && multiPartFormID != Guid.Empty
                            && multiPartFormInstanceID != null && multiPartFormInstanceID != Guid.Empty)
                        {
                            // The form is looked up only for its title and class fields. Each
                            // later use checks it for null and falls back to fixed text.
                            var multiPartForm = MultiPartForm.App.GetFull(multiPartFormID.Value);
                            var multiPartFormInstance = MultiPartFormInstance.App.GetFull(multiPartFormInstanceID.Value);

                            var additionalDocumentMetaData = new Dictionary<string, string>();

                            var docParameters = new ParameterDictionary();

                            // The report type's full name serves both as the ReportType parameter
                            // and as the identifier passed to SetupAndPrepareReportForRun.
                            var reportTitle = typeof(MultiPartFormsReport).GetFullName();
                            docParameters["ReportType"] = reportTitle;

                            // The metadata takes the form ID from the loaded instance rather than
                            // from the MultiPartFormID parameter.
                            additionalDocumentMetaData["MultiPartFormID"] = multiPartFormInstance.MultiPartFormID.ToString();
                            additionalDocumentMetaData["MultiPartFormInstanceID"] = multiPartFormInstance.MultiPartFormInstanceID.ToString();

                            if (multiPartForm != null)
                            {
                                additionalDocumentMetaData["MultiPartFormTitle"] = multiPartForm.Title;
                                additionalDocumentMetaData["SystemClassID"] = multiPartForm.SystemClassID.ToString();
                            }

                            docParameters["MultiPartFormInstanceID"] = multiPartFormInstance.MultiPartFormInstanceID;
                            
                            // Built from the instance ID, form title and item type plus the
                            // current date and time, giving "ID - Title for ClassTitle - date
                            // time". With no form it reads "ID - MultiPageFormInstance - date
                            // time".
                            var documentTitle = string.Format("{0} - {1}{2} - {3} {4}", multiPartFormInstance.MultiPartFormInstanceID, (multiPartForm != null ? multiPartForm.Title : "MultiPageFormInstance"), (multiPartForm != null ? " for " + multiPartForm.SystemClassTitle : ""), DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                            // The name has the same parts without separators. The next line strips
                            // spaces and passes the result through MakeValidFileName, so title
                            // "Health Form" and class "Student" give
                            // "IDHealthFormForStudent-date_time" before that cleanup.
                            var documentName = string.Format("{0}{1}{2}-{3}_{4}", multiPartFormInstance.MultiPartFormInstanceID, (multiPartForm != null ? multiPartForm.Title : "MultiPageFormInstance"), (multiPartForm != null ? "For" + multiPartForm.SystemClassTitle : ""), DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                            documentName = FileHelper.MakeValidFileName(documentName.Replace(" ", string.Empty));

                            // When setup returns null, nothing is written and the action returns
                            // null.
                            var docPdf = DevExpressReportHelper.SetupAndPrepareReportForRun(reportTitle, docParameters);

                            if (docPdf != null)
                            {
                                // Class title "Student Life" yields "STUDENTLIFEMPFREPORT". A
                                // missing form or an empty class title yields "MPFINSTANCEREPORT".
                                docPdf.DocumentMetaDataReportType = multiPartForm != null ? 
                                    (string.IsNullOrEmpty(multiPartForm.SystemClassTitle) == true ? "MPFINSTANCEREPORT" : multiPartForm.SystemClassTitle.Replace(" ", string.Empty).ToUpper() + "MPFREPORT") : "MPFINSTANCEREPORT";

                                // The report's pages are generated here, which has to happen
                                // before the report is written to documents.
                                docPdf.CreateDocument();

                                // The result of the write helper becomes the action's return
                                // value, filed under the "MULTIPAGEFORMREPORT" type with the
                                // title, name and metadata built above.
                                return DevExpressReportHelper.WriteReportToDocuments(docPdf, "MULTIPAGEFORMREPORT", documentTitle, documentName, additionalDocumentMetaData);
                            }
                        }

                        return null;
                    })
                };
            }
        }

        #endregion

        #region Layouts

        /// <summary>
        /// Static HTML shown at the top of the outer form. Its last note matches the subview
        /// guards, which hide rows until all required inputs are set.
        /// </summary>
        [TemplateField]
        public string Instructions
        {
            get
            {
                return @"<h2>Instructions</h2> <i class='icon-warning'></i> (1) Before proceeding and creating 'Official' copies below, it is important to understand that if an admin at your school has made any changes to the questions on the form AFTER it was sent to users (e.g., parents), then those changes will appear on any 'Official' copies of the form you create. This may mean that answers on the 'Official' forms you create may differ from those provided by users.<br />(2) 'Official' copies can be created only for forms that have been completed by users.<br />(3) Once you create an 'Official' copy of a form, it cannot be overridden unless you send the form back to the user to have them resubmit it.<br /><em>Please proceed with caution</em>.<br /><br /><span style='color: red'>*</span>Forms will appear after all required items below are completed<br /><br />";
            }
        }

        public LayoutConfiguration CreateOfficialCopiesForm
        {
            get
            {
                // Outer layout. ListenForDataChanges and the subview's data-awareness list make
                // the grid reload locally whenever LiabilityAgreement, either date or
                // MultiPartFormID changes.
                return new FormConfiguration
                {
                    LayoutCommand = "CreateOfficialCopiesForm",
                    DataFields = new List<string> { "LiabilityAgreement", "MultiPartFormID","FilterBeginDate", "FilterEndDate", "MultiPartFormInstanceID"},
                    Label = LabelConfiguration.TextOnly("Create Official Enrollment and People Form Copies Utility"),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    CssClass = "tw-create-official-copies-utility-view-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(Instructions),
                        FieldConfiguration.Auto("MultiPartFormID"),
                        new FH(new FFH
                        {
                            FieldConfiguration.Auto("FilterBeginDate"), FieldConfiguration.Auto("FilterEndDate")
                        }),
                        FieldConfiguration.TemplateField("<div><span style='font-size: 14px; font-weight: bold;'>Verification Required<span style='color: red; font-size: 11px; position: relative; top: -3px;'>*</span></span><br /></div>"),
                        FieldConfiguration.Auto("LiabilityAgreement"),
                        SubviewConfiguration.Simple("Completed Forms Without Official Copies",typeof(CreateOfficialEnrollmentAndPeopleFormCopiesUtility),"EnrollmentAndPeopleFormsSubView").WithPropertyName("Summary").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LiabilityAgreement,FilterBeginDate,FilterEndDate,MultiPartFormID", Type = DataAwareChangeTypeEnum.Local }).WithMasking()
                    }
                };
            }
        }

        /// <summary>
        /// Grid layout for the subview rows. MultiPartFormInstanceID, ParentSystemClassTitle and
        /// MultiPartFormRequestBatchID are carried as data without their own columns. The
        /// description template and the selection-based action use them.
        /// </summary>
        public LayoutConfiguration EnrollmentAndPeopleFormsSubViewForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "EnrollmentAndPeopleFormsSubViewForm",
                    DataFields = new List<string> { "Description", "PublicDisplayTitle","StartedOn","CompletedOn","ResponsiblePersonTitle", "MultiPartFormTitle","MultiPartFormInstanceID","ParentSystemClassTitle","MultiPartFormRequestBatchID"},
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("CreateOfficialCopiesAction"),
                        ToolbarItemConfiguration.Search
                    },
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass = "tw-create-official-copies-subview-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Six columns, with the second number as each column's width.
                            // Description uses its TemplateColumnDisplay, so the item type still
                            // appears inside that column.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("Description", 200),
                                GridColumnConfiguration.Simple("PublicDisplayTitle", 120),
                                GridColumnConfiguration.Simple("StartedOn", 80),
                                GridColumnConfiguration.Simple("ResponsiblePersonTitle",200),
                                GridColumnConfiguration.Simple("CompletedOn", 80),
                                GridColumnConfiguration.Simple("MultiPartFormTitle", 200),
                            }
                        }
                    }
                };
            }
        }

        #endregion
    }
}
