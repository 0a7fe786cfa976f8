/*
 * Main CRUD view for multi-page form requests: an administrative grid of submitted requests with
 * download, export and filter tools, an edit form saved through SaveFull, and enrollment-based
 * request generation. Contextual variants for batch, instance, person and parent reuse the base
 * Grid, GridForm, New, Edit and Delete configurations, mostly via RunAdjustment. Each variant
 * changes Command and LayoutCommand, and every state's LayoutCommand must match the LayoutCommand
 * of a form here. Parent editing is dynamic: the per-row data fields EditorViewType,
 * MapParentIDToOnEdit and EditParentCommand tell EditParentDynamic which view to open, which key
 * name to pass ParentID under and which command to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Common.Lib.Net;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public partial class MultiPartFormRequestView : CrudViewBaseSimple<MultiPartFormRequest, MultiPartFormRequest.Full, MultiPartFormRequest.App, Data.tw_MultiPartFormRequest, Guid>
    {
        /// <summary>
        /// Invoice reference listed in EditForm's DataFields.
        /// </summary>
        [DataField]
        public Guid? InvoiceID { get; set; }

        /// <summary>
        /// Not marked as a data field.
        /// </summary>
        public List<Guid> PersonIDs { get; set; }

        /// <summary>
        /// Holds the enrollment IDs collected by GenerateForEnrollment, whose result object carries
        /// an EnrollmentIDs member. GenerateForEnrollmentForm lists it in DataFields.
        /// </summary>
        public List<Guid> EnrollmentIDs { get; set; }

        [DataField]
        [NiceName("Request Batch")]
        [Sortable]
        [Searchable]
        public string PublicDisplayTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi Part Form")]
        public string MultiPartFormTitle { get; set; }

        /// <summary>
        /// Number of enrollment IDs collected by GenerateForEnrollment. It is shown in the
        /// "Generate a request for the Guardians of {{Count}} selected Enrollments." text.
        /// </summary>
        [DataField]
        public int Count { get; set; }

        /// <summary>
        /// In grids it renders as the description followed by the parent's class title in
        /// parentheses, for example "Form A (Person)". ParentSystemClassTitle must therefore be
        /// present in the row data.
        /// </summary>
        [DataField]
        [NiceName("Request Tie To")]
        [TemplateColumnDisplay(TemplateText =
@"{{Description}} ({{ParentSystemClassTitle}})")]
        public string Description { get; set; }

        /// <summary>
        /// Completion date string with managed-date handling. GridForm sorts on it, newest first.
        /// </summary>
        [DataField]
        [NiceName("Completed On")]
        [Sortable]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public string CompletedOn { get; set; }

        /// <summary>
        /// Start date string, shown as a column in GridForm.
        /// </summary>
        [DataField]
        [NiceName("Started On")]
        [Sortable]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public string StartedOn { get; set; }

        [DataField]
        public QueryModifierConfiguration Modifiers { get; set; }

        /// <summary>
        /// Non-nullable form choice, picked with FieldConfiguration.Auto on
        /// GenerateForEnrollmentForm.
        /// </summary>
        [DataField]
        [NiceName("Request Form")]
        [PicklistField(
                PicklistName = typeof(MultiPartForm.MultiPartFormPickList),
                Mode = PicklistMode.ChangeOnly)]
        public Guid MultiPartFormID { get; set; }

        /// <summary>
        /// Page tree rendered by ViewForm's nested inline lists.
        /// </summary>
        [DataField]
        public List<MultiPartFormPage.Full> Pages { get; set; }


        /// <summary>
        /// New records start with false.
        /// </summary>
        [NiceName("Has Saved PDF File")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool HasSavedPDFFile { get; set; }



        /// <summary>
        /// Collects enrollment IDs for the generate form. If the request carries a MakeMPFRequest
        /// array, each element is read as a dictionary and its EnrollmentID is parsed. Otherwise a
        /// single EnrollmentID parameter is used. Elements without EnrollmentID are skipped. The
        /// result is a one-row list holding EnrollmentIDs and Count, so three selected enrollments
        /// with IDs give Count 3, and no IDs give an empty list with Count 0.
        /// </summary>
        public StateConfiguration GenerateForEnrollment
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GENERATEFORENROLLMENT",
                    LayoutCommand = "GENERATEFORENROLLMENTFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        List<Guid> ret = new List<Guid>();
                        var mpfrrs = p.GetValueOr("MakeMPFRequest", (object[])null);
                        if (mpfrrs == null)
                        {
                            Guid? enrollmentID = p.GetValueOr("EnrollmentID", (Guid?)null);

                            if (enrollmentID.HasValue)
                                ret.Add(enrollmentID.Value);
                        }
                        else
                        {
                            foreach (var o in mpfrrs)
                            {
                                var dic = o as Dictionary<string, object>;

                                // Convert.ToString followed by new Guid(string) throws a
                                // FormatException when the value is not a Guid string.
                                Guid? enrollmentID =
                                        dic.ContainsKey("EnrollmentID") ?
                                        new Guid(Convert.ToString(dic["EnrollmentID"]))
                                        : (Guid?)null;

                                if (enrollmentID.HasValue)
                                {
                                    ret.Add(enrollmentID.Value);

                                }

                            }
                        }
                        // Returned as a single anonymous row, so the form binds EnrollmentIDs and
                        // Count by member name.
                        return new List<object>()
                        {
                            new { EnrollmentIDs = ret, Count = ret.Count }
                        };
                    })

                };
            }

        }

        /// <summary>
        /// Saves through MultiPartFormRequest.App.SaveFull on the auto-selected first row. It
        /// clears the dirty flag, closes the form and signals a data change on
        /// MultiPartFormRequest.
        /// </summary>
        public ActionConfiguration SaveFull
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEFULL",
                    Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "SaveFull"),
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    Close = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(MultiPartFormRequest) }
                };
            }
        }

        /// <summary>
        /// Builds an unofficial PDF through MultiPartFormsReport for one or several selected rows.
        /// The templating step replaces PublicDisplayTitle with "Multi Page Forms", so the file is
        /// always named "Unofficial_Copy_Multi Page Forms.pdf" whatever the selection.
        /// </summary>
        public ActionConfiguration DownloadAsPdf
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOADASPDF",
                    Label = LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;", "tw-icon-download"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf",
                    GetDownloadData = result =>
                    {
                        byte[] b = result.List as byte[];
                        return b;
                    },
                    IsFileDownload = true,
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                    {
                        var templateParameters = new ParameterDictionary();
                        templateParameters["PublicDisplayTitle"] = "Multi Page Forms";
                        return templateParameters;
                    }),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        string reportType = typeof(MultiPartFormsReport).GetFullName();

                        var parameters = new ParameterDictionary();
                        //multi selection
                        var instanceIDList = p.GetValueOr<List<Dictionary<string, object>>>(
                            "DownloadAsPdf", null);
                        if(instanceIDList != null)
                        {
                            List<Guid> mins = new List<Guid>();
                            foreach(var mpfInstance in instanceIDList)
                            {
                                // Each row's MultiPartFormInstanceID is converted to a string and
                                // parsed. A non-Guid value throws a FormatException.
                                Guid instanceID = new Guid(Convert.ToString(
                                    mpfInstance["MultiPartFormInstanceID"]));

                                mins.Add(instanceID);
                            }
                            parameters["MultiPartFormInstanceIDList"] = mins;
                        }
                        else
                        {

                            // Single-row branch: one instance ID, which may be null, and
                            // ReportType. ReportType is added only in this branch.
                            parameters["MultiPartFormInstanceID"] =
                                p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                            parameters["ReportType"] = reportType;
                        }
                        // Set in both branches, so every PDF from this action is rendered as
                        // unofficial.
                        parameters["IsUnofficial"] = true;

                        var bytes = DevExpressReportHelper.RunReportAndReturnPDF(reportType, parameters);

                        return bytes;
                    }),

                };
            }
        }
        /// <summary>
        /// Works like NiceView's DownloadOfficialCopy, including the exception when no saved
        /// document exists. It differs in the cloud-download icon and a selection that must be made
        /// rather than auto-selected.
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
                        "tw-icon-clouddownload"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // Finds the saved document for the selected instance. A null ID or
                        // Guid.Empty leads to the exception below.
                        Guid? docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));

                        if (!docID.HasValue || docID == Guid.Empty)
                            throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");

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
                        // Looked up again here because the templating step runs separately from
                        // Method. It sets Filename only when the document exists.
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
        /// Zips the saved official copies of the selected rows into "Official_Copies_of_Forms.zip"
        /// through GetZipFileByMPFInstanceIDList. Under multi-selection the rows arrive as an
        /// ArrayList under the action's own name. Otherwise the single MultiPartFormInstanceID
        /// parameter is used, and it may be null.
        /// </summary>
        public ActionConfiguration DownloadZippedOfficialCopies
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOADZIPPEDOFFICIALCOPIES",
                    Label = LabelConfiguration.TextAndIcon(
                        "Download Zipped Official Copies<br />(if available)",
                        "tw-icon-clouddownload"),
                    IsFileDownload = true,
                    DownloadFilename = "Official_Copies_of_Forms.zip",
                    Mask = "Downloading",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    GetDownloadData = result =>
                    {
                        byte[] b = result.List as byte[];
                        return b;
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var requests = p.GetValueOr<System.Collections.ArrayList>(
                            "DownloadZippedOfficialCopies", null);

                        List<Guid?> mpfInstanceIDs = new List<Guid?>();

                        // The foreach below is the whole else branch. A single-selection request
                        // adds exactly one, possibly null, ID.
                        if (requests == null)
                            mpfInstanceIDs.Add(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                        else
                        foreach (var item in requests)
                        {
                            var dic = item.AsDictionary();
                            // Guid.Parse throws a FormatException when a row's
                            // MultiPartFormInstanceID is not a Guid string.
                            var mpfInstanceID = Guid.Parse(dic["MultiPartFormInstanceID"].ToString());

                            mpfInstanceIDs.Add(mpfInstanceID);
                        }


                        return Document.App.GetZipFileByMPFInstanceIDList(mpfInstanceIDs);

                    })
                };

            }


        }

        /// <summary>
        /// Read-only layout: the description as a heading, then each page's title with each page
        /// item's Question and Answer, through nested inline lists over Pages and PageItems.
        /// </summary>
        public LayoutConfiguration ViewForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "VIEWFORM",
                    DataFields = new List<string>()
                    {
                        "MultiPartFormRequestID",
                        "Description",
                        "Pages"
                    },

                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h2>{{Description}}</h2>"),
                        new InlineListConfiguration()
                        {
                            PropertyName = "Pages",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h3>{{Title}}</h3>"),
                                new InlineListConfiguration()
                                {
                                    PropertyName = "PageItems",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("{{Question}}"),
                                        FieldConfiguration.TemplateField("{{Answer}}")
                                    }
                                }

                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Layout for GENERATEFORENROLLMENT. It shows the enrollment count and a MultiPartFormID
        /// picker, with DoGenerateForEnrollment and Close in the toolbar. EnrollmentIDs stays in
        /// DataFields so the collected IDs travel with the form.
        /// </summary>
        public LayoutConfiguration GenerateForEnrollmentForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "GENERATEFORENROLLMENTFORM",
                    DataFields = new List<string>()
                    {
                        "EnrollmentIDs",
                        "MultiPartFormID",
                        "Count"
                    },

                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("DoGenerateForEnrollment"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Generate a request for the Guardians of {{Count}} selected Enrollments."),
                        FieldConfiguration.Auto("MultiPartFormID")
                    }
                };
            }
        }

        /// <summary>
        /// Opens MPFRequestResponsibleSendEmailView in a window for one or more selected rows.
        /// </summary>
        public ViewLinkConfiguration MPFRequestResponsibleSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(MPFRequestResponsibleSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Opens NiceView's read-only VIEWFORLOGGEDIN page for the selected row. GridForm also uses
        /// it as the double-click action.
        /// </summary>
        public ViewLinkConfiguration ViewRequest
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                           ViewName = typeof(NiceView),
                           Command = "VIEWFORLOGGEDIN",
                           Selection = SelectionConfiguration.RequiredAndEnableOn(),
                           Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search")
                };
            }
        }

        /// <summary>
        /// Opens this view's EDIT state for the selected row.
        /// </summary>
        public ViewLinkConfiguration EditRequest
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                           ViewName = typeof(MultiPartFormRequestView),
                           Command = "EDIT",
                           Selection = SelectionConfiguration.RequiredAndEnableOn(),
                           Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit")
                };

            }
        }

        /// <summary>
        /// Guardian export keyed by each row's EnrollmentID. GridForm adds EnrollmentID to its data
        /// fields, as a zero-width column, so the key is present in every row.
        /// </summary>
        public ViewLinkConfiguration ExportGuardians
        {

            get
            {
                return ExportMapView.CreateFor("ExportGuardians", "EnrollmentID", LabelConfiguration.TextAndIcon("Export Guardians (Enrollment)",
                                                          "tw-icon-export"), "EnrollmentGuardians",
                    new List<IGalsanexDatasource>()
                    {
                        new EnrollmentGuardianQuery()
                    },
                    new EnrollmentGuardianQuery()
                );
            }
        }

        /// <summary>
        /// Student export keyed by EnrollmentID, with EnrollmentStudentQuery as both the only
        /// datasource and the default.
        /// </summary>
        public ViewLinkConfiguration ExportStudents
        {

            get
            {
                return ExportMapView.CreateFor("ExportStudents", "EnrollmentID",
                                               LabelConfiguration.TextAndIcon("Export Students (Enrollment)",
                                                                              "tw-icon-export"),
                                               "EnrollmentStudents", new List<IGalsanexDatasource>()
                                               {
                                                   new EnrollmentStudentQuery()
                                               },
                                               new EnrollmentStudentQuery()
                                              );
            }
        }

        /// <summary>
        /// People export keyed by PersonID. It offers several person, family, household and
        /// payment-schedule datasources, with PersonStandardQueryBasic as the default.
        /// </summary>
        public ViewLinkConfiguration ExportPeople
        {

            get
            {
                return ExportMapView.CreateFor("ExportPeople", "PersonID",
                    LabelConfiguration.TextAndIcon("Export People (People)",
                                                   "tw-icon-export"),
                    "ExportPeople", new List<IGalsanexDatasource>()
                    {
                        new PersonStandardQueryBasic(),
                        new PersonStandardQueryFull(),
                        new FamiliesQuery(),
                        new FamiliesQueryByDefault(),
                        new HouseholdStandardQueryFull(),
                        new HouseholdStandardQueryOmitDoNotSolicit(),
                        new PaymentScheduleQuery()
                    },
                    new PersonStandardQueryBasic()
                );
            }
        }

        /// <summary>
        /// Export of form answers keyed by MultiPartFormInstanceID, using MPFFormRequestDataQuery.
        /// </summary>
        public ViewLinkConfiguration ExportFormData
        {

            get
            {
                return ExportMapView.CreateFor("ExportFormData", "MultiPartFormInstanceID",
                    LabelConfiguration.TextAndIcon("Export Form Data",
                                                   "tw-icon-export"),
                    "MPFFormData", new List<IGalsanexDatasource>()
                    {
                        new MPFFormRequestDataQuery()
                    },
                    new MPFFormRequestDataQuery()
                );
            }

        }

        #region "Grid"
        /// <summary>
        /// The main grid loads its rows through MultiPartFormRequest.App.SearchRequestsFull.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "SearchRequestsFull");
            }
        }

        /// <summary>
        /// Turns the adjusted base grid form into the "All Submitted Requests for Information"
        /// table. It sets a newest-completed-first sort, replaces the columns, toolbar and paging,
        /// and places two notes above the grid. The columns and toolbar are replaced outright, so
        /// base entries do not survive.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var f = RunAdjustment(base.GridForm);

                f.InitialSort = new SortBy()
                {
                    PropertyName = "CompletedOn",
                    Direction = SortDirection.Desc
                };

                // Adds the fields the columns, the Description template and the exports read,
                // including PersonID and EnrollmentID as export keys. It removes ParentID and
                // ParentTitle, which this table does not use.
                f.DataFields.AddRange(new[] { "Description", "CompletedOn", "StartedOn", "MultiPartFormTitle", "PublicDisplayTitle", "PersonID", "EnrollmentID", });
                f.DataFields.Remove("ParentID");
                f.DataFields.Remove("ParentTitle");

                var grid = f.Items.GetFirstGrid();

                // PersonID and EnrollmentID get width 0, so their values stay in the row data.
                grid.ColumnSetup = new List<GridColumnConfiguration>()
                {

                    GridColumnConfiguration.Simple("Description", 200                                                                  ),
                    GridColumnConfiguration.Simple("PublicDisplayTitle", 120                                                           ),
                    GridColumnConfiguration.Simple("StartedOn", 80                                                                     ),
                    GridColumnConfiguration.Simple("ResponsiblePersonTitle", 200                                                       ),
                    GridColumnConfiguration.Simple("CompletedOn", 80                                                                   ),
                    GridColumnConfiguration.Simple("MultiPartFormTitle", 200,"MultiPart Form"                                          ),
                    GridColumnConfiguration.Simple("PersonID", 0,"PersonID"                                                            ),
                    GridColumnConfiguration.Simple("EnrollmentID", 0,"EnrollmentID"                                                    )


                };
                grid.DoubleClickPropertyName = "ViewRequest";
                f.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("ViewRequest"),
                    ToolbarItemConfiguration.Action("DownloadOfficialCopy"),
                    ToolbarItemConfiguration.Action("DownloadZippedOfficialCopies"),
                    ToolbarItemConfiguration.Action("DownloadAsPdf"),
                    ToolbarItemConfiguration.Action("EditRequest"),
                    ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Exports", "tw-icon-bullhorn"), "ExportGuardians", "ExportStudents", "ExportPeople", "ExportFormData"),
                    ToolbarItemConfiguration.Action("MPFRequestResponsibleSendEmailView"),
                    ToolbarItemConfiguration.Action("Delete"),
                    ToolbarItemConfiguration.Picklist(typeof(MPFInstanceStatusPickList), "MPFInstanceStatus", PrimitiveType.Unknown, "By Form Status"
                                                                                                                                                                                                 , 100, false, true, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(MultiPartFormsAnyWithRequestPickList), "MultiPartFormID", PrimitiveType.Unknown, "By Form"
                                                                                                                                                       , 100, false, true, true, true),

                        ToolbarItemConfiguration.Picklist(typeof(MPFRequestBatchAnyWithRequestPickList), "MultiPartFormRequestBatchID", PrimitiveType.Unknown, "By Batch"
                                                                                                                                                       , 100, false, true, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(ResponsiblePersonPickList), "HasResponsiblePerson", PrimitiveType.Unknown, "By Responsible Person"
                                                                                                                                                 , 100, false, true, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(MPFInstancePaidPickList), "PaidFilter", PrimitiveType.Unknown, "By Paid Status (Completed MPFs Only)"
                                                                                                                                                 , 100, false, true, true, true),
                        ToolbarItemConfiguration.Filters(typeof(MultiPartFormRequest)),
                        ToolbarItemConfiguration.Search


                };

                f.Label = LabelConfiguration.TextOnly("All Submitted Requests for Information");
                // Page size comes from the
                // RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable client setting.
                f.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable.GetValue()) };

                // Both notes are inserted at index 0, so the one inserted second ends up first.
                // The final order is the "1." export note, then the "2." official-copy note, then
                // the grid.
                f.Items.InsertAt(0, FieldConfiguration.TemplateField(@"<span style='color: red;'><strong>2. Official copies of some forms may not be available if a user has not completed it or if a copy of it was not saved on the server when originally completed.</strong>
<br />    'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released. They should be used as a reference only.</span>"));
                f.Items.InsertAt(0, FieldConfiguration.TemplateField(@"<strong style='color: purple'>1. Note: when exporting from this table, the type of export you use must match the record(s) you select. For (Enrollment) exports select Enrollment forms; for (People) exports select People forms.</strong>
<br />"));

                return f;
            }
        }



        /// <summary>
        /// Turns the parent layout read-only: EditForParent becomes View, NewForParent is removed
        /// and double-clicking opens View.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("EditForParent", "View");
            layout.TopToolbar.RemoveBy("NewForParent");

            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "View";

            return layout;
        }

        /// <summary>
        /// Only switches the grid's double-click action to View.
        /// </summary>
        public LayoutConfiguration ChangeForMultiPartFormRequestBatchForm(LayoutConfiguration layout)
        {

            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "View";

            return layout;
        }

        #endregion

        #region "Edit"

        /// <summary>
        /// Loads the record through MultiPartFormRequest.App.GetFull instead of the base edit
        /// method.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var s = base.Edit;

                s.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetFull");

                return s;
            }
        }

        /// <summary>
        /// Replaces the adjusted base edit form's toolbar, data fields and items wholesale. Only
        /// SaveFull and Close remain. The item tree is rebuilt, so anything the base placed in
        /// Items is dropped.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var f = RunAdjustment(base.EditForm);

                f.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("SaveFull"),
                    ToolbarItemConfiguration.Action("Close")
                };

                f.DataFields = new List<string> {
                    "MultiPartFormRequestID",
                    "ResponsiblePersonID",
                    "ResponsiblePersonTitle",
                    "CompletedOn",
                    "InvoiceID"
                };

                // Two equal halves of flex 6: one holds ResponsiblePersonID and CompletedOn, the
                // other a "Payment Status" box hosting PaymentStatusView's MAIN state.
                f.Items = new List<LayoutFieldConfiguration>()
                {
                    new FH()
                    {
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6)
                            , new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto("ResponsiblePersonID"),
                                FieldConfiguration.Auto("CompletedOn")
                            }
                        ),
                        new BoxFormConfiguration()
                        {
                            Size = SizeConfiguration.FlexValue(6),
                            Label = LabelConfiguration.TextOnly("Payment Status"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.Simple(null, typeof(PaymentStatusView), "MAIN")
                            }
                        }
                    }
                };

                return f;
            }
        }
        #endregion

        #region "Additional Operations - Parent"

        /// <summary>
        /// Parent record's title, shown as "Item Title".
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Parent system class title. It is used by the Description grid template.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }



        /// <summary>
        /// Per-row editor view for the parent, resolved from ParentSystemClassID through
        /// TraitHelper.GetEditorViewType. EditParentDynamic reads it as the view to open. The
        /// setter discards assignments.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set
            {

            }
        }

        /// <summary>
        /// Command used by EditParentDynamic to open the parent. It is always "EDIT".
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Name under which EditParentDynamic passes ParentID to the parent's editor. It resolves
        /// the parent's CLR type from ParentSystemClassID and creates an instance with
        /// Activator.CreateInstance, which needs a parameterless constructor. It then returns the
        /// first of its PrimaryKeyNames. For example, keys ["PersonID"] give "PersonID". It returns
        /// null when the class ID is missing, the type is unknown, the instance is not an
        /// IGalsanexLinqObject or it has no key names.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var systemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if(systemClassID != null)
                {
                    var t = SystemClass.App.GetType(systemClassID.Value);
                    if(t != null)
                    {
                        var o = Activator.CreateInstance(t) as IGalsanexLinqObject;
                        if(o != null)
                        {
                            var names = o.PrimaryKeyNames;
                            if(names.Length > 0)
                            {
                                return names[0];
                            }
                        }
                    }
                }

                return null;
            }
            set
            {

            }
        }
        #endregion

        #region "Fields"

        /// <summary>
        /// Primary key. A new Guid is assigned on create, and the field is hidden and read-only.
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
        /// Required instance link. MultiPartFormInstanceTitle carries its display text.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.ChangeOnly)]
        [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Description")]
        [IsRequired]
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid MultiPartFormInstanceID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Description")]
        public string MultiPartFormInstanceTitle { get; set; }

        [PicklistField(PicklistName = typeof(MultiPartFormRequestBatch.MultiPartFormRequestBatchPickList), Mode = PicklistMode.ChangeOnly)]
        [ForeignKey(typeof(MultiPartFormRequestBatch), "Title", "MultiPartFormRequestBatchTitle", "Multi-Page Form Request Batch")]
        [NiceName("Multi-Page Form Request Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MultiPartFormRequestBatchID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi-Page Form Request Batch")]
        public string MultiPartFormRequestBatchTitle { get; set; }

        /// <summary>
        /// Key of the parent record. It is interpreted together with ParentSystemClassID.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Integer system class of the parent. It feeds EditorViewType and MapParentIDToOnEdit.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// Responsible person, chosen through a finder with type-ahead off and creation of new
        /// people disabled.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Finder, JITDisplayPropertyName = "ResponsiblePersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "ResponsiblePersonTitle", "Responsible Person")]
        [NiceName("Responsible Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ResponsiblePersonID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Responsible Person")]
        public string ResponsiblePersonTitle { get; set; }

        [IsRequired]
        [NiceName("Is Required")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsRequired { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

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

        #endregion

        #region "Additional Operations - Misc"

        /// <summary>
        /// Sets OperatingOnTypes to MultiPartFormRequest plus any types TraitHelper reports for it.
        /// When TraitHelper returns null, only MultiPartFormRequest remains. The previous list on
        /// the state is replaced, not extended.
        /// </summary>
        public StateConfiguration ChangeForMultiPartFormRequest(StateConfiguration state)
        {
            var list = new List<Type>() { typeof(MultiPartFormRequest) };
            var adds = TraitHelper.GetOperatingOnTypesFor<MultiPartFormRequest>();
            if (adds != null)
            {
                foreach (var add in adds)
                    list.AddTo(add);
            }
            state.OperatingOnTypes = list;


            return state;
        }

        /// <summary>
        /// Puts ParentFinder at the front of the toolbar, drops New and swaps
        /// EditForMultiPartFormRequestForm for EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForMultiPartFormRequestForm(LayoutConfiguration layout)
        {

            //create parent finder
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForMultiPartFormRequestForm", "EditParentDynamic");

            return layout;
        }



        /// <summary>
        /// Opens, in a window, the view named by the row's ViewName property under NEW. When that
        /// window returns, SaveParentFinderNew runs with every returned parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {


                return new ViewLinkConfiguration()
                {
                           Command = "NEW",
                           GetViewNameFromPropertyName = "ViewName",
                           Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                           Launch = LaunchConfiguration.Window.WithReturnAction(
                                new ReturnActionConfiguration()
                                {
                                    ActionPropertyName = "SaveParentFinderNew",
                                    ReturnParameters = new List<string>() { "*" }
                                })


                };
            }
        }

        /// <summary>
        /// Attaches a newly created record as the parent of a new request. It accepts either
        /// SystemClassID or SystemClassId spelling.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // For example, SystemClassId 7 with a PrimaryKeyID creates a request with
                        // ParentSystemClassID 7 and ParentID set to that key. If either value is
                        // missing, it reports success without saving anything.
                        var t = p.GetValueOr<int?>("SystemClassID", null) ??
                                p.GetValueOr<int?>("SystemClassId", null);
                        var id = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        if (t == null)
                            return ValidationResult.Successful;

                        if (id == null)
                            return ValidationResult.Successful;

                        var mpfr = MultiPartFormRequest.App.New(p);

                        mpfr.ParentID = id.Value;
                        mpfr.ParentSystemClassID = t.Value;

                        return MultiPartFormRequest.App.Update(mpfr);
                    })

                };
            }
        }



        /// <summary>
        /// Opens ParentFinderView in a window. The ParameterMap pairs MultiPartFormRequestID with
        /// ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                           ViewName = typeof(ParentFinderView),

                           Command = "FIND",
                           Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                           Launch = LaunchConfiguration.Window,
                           ParameterMapping = new ParameterMap("MultiPartFormRequestID", "ParentID")

                };
            }
        }


        #endregion

        #region "ForMultiPartFormRequestBatch"

        /// <summary>
        /// Grid of the requests in one batch, loaded by GetByMultiPartFormRequestBatchID.
        /// OperatingOnTypeMatchPropertyName ties the state to the MultiPartFormRequestBatchID
        /// property.
        /// </summary>
        public virtual StateConfiguration ForMultiPartFormRequestBatch
        {
            get
            {

                var state = RunAdjustment(Grid);

                state.Command = "FORMULTIPARTFORMREQUESTBATCH";
                state.LayoutCommand = "FORMULTIPARTFORMREQUESTBATCHFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetByMultiPartFormRequestBatchID");
                state.OperatingOnTypeMatchPropertyName = "MultiPartFormRequestBatchID";
                return state;

            }

        }

        /// <summary>
        /// Batch tab layout built from the adjusted grid form. It drops the batch column, renames
        /// Delete to the batch-specific "Remove" in the context menu and toolbar, and opens the
        /// parent editor on double-click. It falls back to AdjustGridSort only when no initial sort
        /// exists, removes any Tree item from the bottom toolbar and focuses the first focusable
        /// field.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormRequestBatchForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORMULTIPARTFORMREQUESTBATCHFORM";

                //transformations

                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("MultiPartFormRequestBatchTitle");

                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForMultiPartFormRequestBatch"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditParentDynamic";

                        return grid;
                    });

                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormRequestBatch");
                form.Label = LabelConfiguration.TextOnly("Multi Part Form Requests");

                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "NewForMultiPartFormRequestBatch"

        /// <summary>
        /// Header template. It prints the Title of the hosting view from __view.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormRequestBatchTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Multi Part Form Request to Multi Part Form Request Batch <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state for the batch context, with an icon-only add label.
        /// </summary>
        public virtual StateConfiguration NewForMultiPartFormRequestBatch
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORMULTIPARTFORMREQUESTBATCH";
                state.LayoutCommand = "NEWFORMULTIPARTFORMREQUESTBATCHFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the batch context. It removes the batch field and adds the header template
        /// on top. It wraps the request key in a horizontal fieldset and makes Save-and-new the
        /// default Enter action in place of Save-and-continue.
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormRequestBatchForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORMULTIPARTFORMREQUESTBATCHFORM";
                form.Items.RemoveBy("MultiPartFormRequestBatchID");

                form.Label.Text = "Add Multi Part Form Request to Multi Part Form Request Batch";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormRequestBatchTemplate"));

                form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormRequestID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Request or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.Auto("MultiPartFormRequestID")
                                                                .WithSize(SizeConfiguration.Anchor95)
                                            }
                    });

                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "EditForMultiPartFormRequestBatch"

        /// <summary>
        /// Edit state for the batch context, with an icon-only edit label.
        /// </summary>
        public virtual StateConfiguration EditForMultiPartFormRequestBatch
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORMULTIPARTFORMREQUESTBATCH";
                state.LayoutCommand = "EDITFORMULTIPARTFORMREQUESTBATCHFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the batch context, with the batch field removed and the first field marked
        /// for focus.
        /// </summary>
        public virtual LayoutConfiguration EditForMultiPartFormRequestBatchForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORMULTIPARTFORMREQUESTBATCHFORM";
                form.Items.RemoveBy("MultiPartFormRequestBatchID");

                MarkFirstFocusField(form.Items);

                return form;
            }
        }
        #endregion
        #region "DeleteForMultiPartFormRequestBatch"

        /// <summary>
        /// Delete relabelled "Remove" under a batch-specific command. The batch grid's toolbar and
        /// context menu point to it.
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartFormRequestBatch
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORMULTIPARTFORMREQUESTBATCH";
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #region "ForMultiPartFormInstance"

        /// <summary>
        /// Grid of requests for one form instance, loaded by GetByMultiPartFormInstanceID and
        /// matched on MultiPartFormInstanceID.
        /// </summary>
        public virtual StateConfiguration ForMultiPartFormInstance
        {
            get
            {

                var state = RunAdjustment(Grid);

                state.Command = "FORMULTIPARTFORMINSTANCE";
                state.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetByMultiPartFormInstanceID");
                state.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";
                return state;

            }

        }

        /// <summary>
        /// Instance tab layout. It follows the same steps as the batch form, but removes the
        /// instance title column and uses DeleteForMultiPartFormInstance.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";

                //transformations

                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");

                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForMultiPartFormInstance"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditParentDynamic";

                        return grid;
                    });

                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormInstance");
                form.Label = LabelConfiguration.TextOnly("Multi Part Form Requests");

                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "NewForMultiPartFormInstance"

        /// <summary>
        /// Header template. It prints the hosting view's Description from __view.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormInstanceTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Multi Part Form Request to Multi Part Form Instance <b>{{#with __view}}{{Description}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForMultiPartFormInstance
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORMULTIPARTFORMINSTANCE";
                state.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the instance context. It removes the instance field and otherwise follows
        /// the batch version.
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                form.Items.RemoveBy("MultiPartFormInstanceID");

                form.Label.Text = "Add Multi Part Form Request to Multi Part Form Instance";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));

                form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormRequestID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Request or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.Auto("MultiPartFormRequestID")
                                                                .WithSize(SizeConfiguration.Anchor95)
                                            }
                    });

                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "EditForMultiPartFormInstance"

        public virtual StateConfiguration EditForMultiPartFormInstance
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORMULTIPARTFORMINSTANCE";
                state.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the instance context, without the instance field.
        /// </summary>
        public virtual LayoutConfiguration EditForMultiPartFormInstanceForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORMULTIPARTFORMINSTANCEFORM";
                form.Items.RemoveBy("MultiPartFormInstanceID");

                MarkFirstFocusField(form.Items);

                return form;
            }
        }
        #endregion
        #region "DeleteForMultiPartFormInstance"

        /// <summary>
        /// Delete relabelled "Remove" for the instance context.
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORMULTIPARTFORMINSTANCE";
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #region "ForPerson"

        /// <summary>
        /// Grid of requests for which a person is responsible, loaded by GetByResponsiblePersonID
        /// and matched on ResponsiblePersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {

                var state = RunAdjustment(Grid);

                state.Command = "FORPERSON";
                state.LayoutCommand = "FORPERSONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetByResponsiblePersonID");
                state.OperatingOnTypeMatchPropertyName = "ResponsiblePersonID";
                return state;

            }

        }

        /// <summary>
        /// Person tab layout. It removes the responsible-person column, uses DeleteForPerson and
        /// otherwise follows the batch form.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPERSONFORM";

                //transformations

                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ResponsiblePersonTitle");

                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditParentDynamic";

                        return grid;
                    });

                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                form.Label = LabelConfiguration.TextOnly("Multi Part Form Requests");

                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "NewForPerson"

        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Multi Part Form Request to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORPERSON";
                state.LayoutCommand = "NEWFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the person context. It removes the ResponsiblePersonID field and otherwise
        /// follows the batch version.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORPERSONFORM";
                form.Items.RemoveBy("ResponsiblePersonID");

                form.Label.Text = "Add Multi Part Form Request to Person";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormRequestID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Request or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.Auto("MultiPartFormRequestID")
                                                                .WithSize(SizeConfiguration.Anchor95)
                                            }
                    });

                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        #endregion
        #region "EditForPerson"

        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPERSON";
                state.LayoutCommand = "EDITFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the person context, without the responsible-person field.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORPERSONFORM";
                form.Items.RemoveBy("ResponsiblePersonID");

                MarkFirstFocusField(form.Items);

                return form;
            }
        }
        #endregion
        #region "DeleteForPerson"

        /// <summary>
        /// Delete relabelled "Remove" for the person context.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORPERSON";
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #region "ForParent"

        /// <summary>
        /// Grid of requests under one parent, loaded by GetByParentID. Unlike the other contextual
        /// states, it starts from Grid directly rather than through RunAdjustment.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetByParentID");

                return state;
            }
        }

        /// <summary>
        /// Parent tab layout. It hides the parent columns and fields and opens the request editor
        /// on double-click. The context menu gains "Edit Multi Part Form Request" while the
        /// existing Edit entry is retitled as editing the relationship. The toolbar gets
        /// parent-specific edit, delete and new actions, and EditParentDynamic is removed.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var form = GridForm;
                form.LayoutCommand = "FORPARENTFORM";

                //transformations

                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ParentID");
                        grid.ColumnSetup.RemoveBy("ParentTitle");
                        grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                        grid.DoubleClickPropertyName = "EditMultiPartFormRequest";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditMultiPartFormRequest", Title = "Edit Multi Part Form Request" });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Multi Part Form Request"; return x; });


                        return grid;
                    });

                AdjustGridSort(form);

                var dataFields = form.DataFields;
                dataFields.Remove("ParentID");
                dataFields.Remove("ParentTitle");
                dataFields.Remove("ParentSystemClassTitle");

                // Must run before the rename below, because the insert locates its position by the
                // "Edit" name that the next line changes to EditForParent.
                form.TopToolbar.InsertBefore(t => t.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditMultiPartFormRequest"));
                form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                form.TopToolbar.RemoveBy("EditParentDynamic");

                form.Label = LabelConfiguration.TextOnly("Multi Part Form Requests");

                // CleanupToolbarList runs after all inserts and removals, and its result replaces
                // the toolbar.
                form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);

                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                return form;

            }
        }
        #endregion
        #region "NewForParent"

        public virtual StateConfiguration NewForParent
        {
            get
            {
                var state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the parent context. It removes ParentID and ParentSystemClassID, wraps the
        /// request key in a horizontal fieldset and focuses it.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var form = NewForm;

                form.LayoutCommand = "NEWFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");

                form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormRequestID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Request or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                                             {
                                                 FieldConfiguration.Auto("MultiPartFormRequestID")
                                                                .WithSize(SizeConfiguration.Anchor95)
                                             }
                    });

                form.FocusPropertyName = "MultiPartFormRequestID";

                return form;

            }
        }
        #endregion
        #region "EditForParent"

        /// <summary>
        /// Edit state for the parent context, with an icon-only relation label.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var form = EditForm;
                form.LayoutCommand = "EDITFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");

                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        #endregion
        #region "EditMultiPartFormRequestInGrid/NewMultiPartFormRequest"
        /// <summary>
        /// Opens this view's EDIT state in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditMultiPartFormRequest
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                           ViewName = typeof(MultiPartFormRequestView),
                           Command = "EDIT",
                           Label = LabelConfiguration.TextAndIcon("Edit Multi Part Form Request", "tw-icon-edit"),
                           Launch = LaunchConfiguration.Window,
                           Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens this view's NEW state in a window. The "*" in IgnoreParameters makes it ignore
        /// every incoming parameter.
        /// </summary>
        public virtual ViewLinkConfiguration NewMultiPartFormRequest
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                           ViewName = typeof(MultiPartFormRequestView),
                           Command = "NEW",
                           Label = LabelConfiguration.TextAndIcon("Create New MultiPartFormRequest", "tw-icon-addnew"),
                           Launch = LaunchConfiguration.Window,
                           IgnoreParameters = new List<string> { "*" }
                };
            }
        }

        /// <summary>
        /// Parent-context delete, with the label text cleared.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var action = Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;

                return action;
            }
        }

        /// <summary>
        /// Default grid columns. Zero-width entries keep keys and the EditParentDynamic helpers
        /// (EditorViewType, MapParentIDToOnEdit, EditParentCommand) in each row without giving them
        /// visible width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var f = new FastColumnList();

                f.Add("MultiPartFormRequestID", 0);

                f.Add("MultiPartFormInstanceTitle", 120);
                f.Add("MultiPartFormInstanceID", 0);

                f.Add("MultiPartFormRequestBatchTitle", 120);

                f.Add("MultiPartFormRequestBatchID", 0);

                f.Add("ParentID", 0);
                f.Add("ParentTitle", 200);

                f.Add("EditorViewType", 0);
                f.Add("MapParentIDToOnEdit", 0);
                f.Add("EditParentCommand", 0);

                f.Add("ParentSystemClassID", 0);
                f.Add("ParentSystemClassTitle", 100);

                f.Add("ResponsiblePersonTitle", 120);
                f.Add("ResponsiblePersonID", 0);

                f.Add("IsRequired", 90);

                return f;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Multi Part Form Requests";
            }
        }

        /// <summary>
        /// Rows start sorted by MultiPartFormInstanceTitle. No direction is set here.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "MultiPartFormInstanceTitle"
                };
            }
        }

        /// <summary>
        /// Removes New from the base grid toolbar and runs Cleanup on the result.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();

            // Get rid of the 'New' button in the toolbar list returned by our base.
            toolbar.RemoveBy("New").Cleanup();

            return toolbar;
        }
        #endregion

        /// <summary>
        /// Opens the parent record's own editor. The view comes from the row's EditorViewType, the
        /// command from EditParentCommand, and ParentID is passed under the key name in
        /// MapParentIDToOnEdit. For example, a parent whose key name is PersonID opens its editor
        /// with EDIT and PersonID set to the row's ParentID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = base.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";

                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        #region "Edit"

        public override string EditFormTitle
        {
            get
            {
                return "Edit Multi Part Form Request";
            }
        }

        /// <summary>
        /// Provides a List of LayoutFieldConfiguration objects that define 
        /// the content and layout of the Edit Form
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            // Starts from OverrideNewFormItems when set, otherwise from the adjusted
            // NewFormFields. It removes the parent fields and appends the modifiable fieldset
            // keyed on MultiPartFormRequestID.
            get
            {
                var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                list.RemoveBy("ParentID");
                list.RemoveBy("ParentSystemClassID");

                list.Add(GetModifiableFieldset("MultiPartFormRequestID"));

                return list;
            }
        }

        /// <summary>
        /// Extends the new-form data fields with audit, parent and title fields. Each name is added
        /// only if absent, so there are no duplicates. With the single MultiPartFormRequestID entry
        /// from NewFormAdditionalDataFields, the result holds 12 names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var s = NewFormAdditionalDataFields;
                var l = s.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("ParentID")) l.Add("ParentID");
                if (!l.Contains("ParentSystemClassID")) l.Add("ParentSystemClassID");
                if (!l.Contains("ParentTitle")) l.Add("ParentTitle");
                if (!l.Contains("ParentSystemClassTitle")) l.Add("ParentSystemClassTitle");
                if (!l.Contains("MultiPartFormInstanceTitle")) l.Add("MultiPartFormInstanceTitle");
                if (!l.Contains("MultiPartFormRequestBatchTitle")) l.Add("MultiPartFormRequestBatchTitle");
                if (!l.Contains("ResponsiblePersonTitle")) l.Add("ResponsiblePersonTitle");
                s = l.ToArray();
                return s;
            }
        }

        #endregion
        #region "NewForm"

        public override string NewFormTitle
        {
            get
            {
                return "Add Multi Part Form Request";
            }
        }

        /// <summary>
        /// Provides a List of LayoutFieldConfiguration objects that define 
        /// the content and layout of the New Form
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            // Six auto fields in this order. The contextual new and edit forms remove entries from
            // this set by property name, so the names must match the properties.
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                                                FieldConfiguration.Auto("MultiPartFormInstanceID"),
                                                FieldConfiguration.Auto("MultiPartFormRequestBatchID"),
                                                FieldConfiguration.Auto("ParentID"),
                                                FieldConfiguration.Auto("ParentSystemClassID"),
                                                FieldConfiguration.Auto("ResponsiblePersonID"),
                                                FieldConfiguration.Auto("IsRequired"),


                };
            }
        }

        /// <summary>
        /// The new form also carries the request key as a data field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                 {
                     "MultiPartFormRequestID",
                 };
            }
        }

        #endregion
    }

}
