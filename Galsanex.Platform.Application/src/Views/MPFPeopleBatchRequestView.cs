/*
 * Builds a grid screen of multi-part form requests for people. It extends PersonView, fills rows
 * through MultiPartFormRequest.App.GetForPeople, and wires toolbar actions to the grid's
 * selection. Each row carries both a request ID and a form instance ID. Delete and Edit work on
 * the request, while the downloads and the data export work on the instance. GridForm ties these
 * parts together: it loads the needed fields, lays out columns and paging, and lists every action
 * by its property name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Net;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {
	public class MPFPeopleBatchRequestView : PersonView {
		[DataField]
		[NiceName("Request Batch")]
		[Sortable]
		[Searchable]
		public string PublicDisplayTitle { get; set; }
		
		[DataField]
		public string ParentSystemClassTitle { get; set; }
		
		[DataField]
		public Guid? MultiPartFormRequestID { get; set; }
		
		[DataField]
		public Guid? MultiPartFormInstanceID { get; set; }
		
		[DataField]
		[NiceName("Responsible Person")]
		[Sortable]
		[Searchable]
		public string ResponsiblePersonTitle { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Multi Part Form")]
		public string MultiPartFormTitle { get; set; }
		
		[DataField]
		public int Count { get; set; }
		
		/// <summary>
		/// The column shows two fields, so ParentSystemClassTitle must be loaded with each row. For
		/// example, Description "Fall Intake" with ParentSystemClassTitle "Event" is shown as "Fall
		/// Intake (Event)".
		/// </summary>
		[DataField]
		[NiceName("Request Tie To")]
		[TemplateColumnDisplay(TemplateText = "{{Description}} ({{ParentSystemClassTitle}})")]
		public string Description { get; set; }
		
		[DataField]
		[NiceName("Completed On")]
		[Sortable]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateAndShortTime)]
		public string CompletedOn { get; set; }
		
		[DataField]
		[NiceName("Started On")]
		[Sortable]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MediumDateAndShortTime)]
		public string StartedOn { get; set; }
		
		[NiceName("Has Saved PDF File")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool HasSavedPDFFile { get; set; }

#region Views
		/// <summary>
		/// Replaces the inherited person query with GetForPeople, so each grid row is a request for
		/// a person rather than a plain person record.
		/// </summary>
		public override StateConfiguration Grid { get { var grid = base.Grid;
				grid.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequest.App), "GetForPeople");
				grid.OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) };
			return grid; 
		} }
		
		/// <summary>
		/// Allows several rows to be selected, so one email action can reach the responsible people
		/// of many requests at once.
		/// </summary>
		public ViewLinkConfiguration PersonMPFRequestResponsibleSendEmailView { get { 
			ViewLinkConfiguration view = new ViewLinkConfiguration();
			view.Command = "MAIN";
			view.ViewName = typeof(PersonMPFRequestResponsibleSendEmailView);
			view.Label = LabelConfiguration.TextAndIcon("Email Person Responsible","tw-icon-sendnewemail");
			view.Launch = LaunchConfiguration.Window;
			view.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			return view;
		} }
		
		/// <summary>
		/// Takes exactly one selected row. GridForm also runs this link when a row is
		/// double-clicked.
		/// </summary>
		public ViewLinkConfiguration ViewRequest { get { 
			ViewLinkConfiguration view = new ViewLinkConfiguration(); 
			view.ViewName = typeof(MultiPartFormRequestView.NiceView);
			view.Command = "VIEWFORLOGGEDIN";
			view.Selection = SelectionConfiguration.RequiredAndEnableOn(); 
			view.Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)" ,"tw-icon-search");
			return view;
		} }

		public ViewLinkConfiguration EditRequest { get { 
			ViewLinkConfiguration view = new ViewLinkConfiguration(); 
			view.ViewName = typeof(MultiPartFormRequestView);
			view.Command = "EDIT";
			view.Selection = SelectionConfiguration.RequiredAndEnableOn(); 
			view.Label = LabelConfiguration.TextAndIcon("Edit","tw-icon-edit");
			return view;
		} }
		
		/// <summary>
		/// Exports the rows selected by MultiPartFormInstanceID through
		/// PeopleMPFFormRequestDataQuery. A separate instance of the query is made for the
		/// datasource list and for the last argument.
		/// </summary>
		public ViewLinkConfiguration ExportFormData { get { return ExportMapView.CreateFor("ExportFormData", "MultiPartFormInstanceID", LabelConfiguration.TextAndIcon("Export Form Data","tw-icon-export"), "PeopleFormData", new List<IGalsanexDatasource>{new PeopleMPFFormRequestDataQuery()}, new PeopleMPFFormRequestDataQuery()); } }

		/// <summary>
		/// Selects the Delete overload with the (Guid, bool) signature, so adding another overload
		/// does not make the lookup ambiguous.
		/// </summary>
		public override ActionConfiguration Delete { get { 
			ActionConfiguration action = base.Delete; 
			action.Label = LabelConfiguration.TextAndIcon("Delete","tw-icon-delete");
			action.Method = MethodConfiguration.MethodInvoke(Extension.GetMethodFlat(typeof(MultiPartFormRequest.App), "Delete", new[] {typeof(Guid), typeof(bool)} ));
			// Sends the row's MultiPartFormRequestID as the primary key, so the whole request is
			// deleted, not the person the row is about.
			action.ParameterMapping = new ParameterMap("MultiPartFormRequestID", "PrimaryKeyID");
			action.OperatingOnTypes = new List<Type> { typeof(MultiPartFormRequest) };
			// Together with ListenForDataChanges in GridForm, this makes the grid reload after a
			// delete.
			action.CausesDataChange = true; 
			return action;
		} }
		
		public ActionConfiguration DownloadOfficialCopy { get {
			var action = new ActionConfiguration();
			action.Command = "DOWNLOADOFFICIALCOPY";
			action.Label = LabelConfiguration.TextAndIcon("Download Official Cop&#121;<br />(if available)", "tw-icon-clouddownload");
			action.Selection = SelectionConfiguration.RequiredAndEnableOn();

			// Finds the stored, pressed document for one form instance. If no document ID is
			// found, it throws a message pointing the user to the unofficial copy. If the ID
			// exists but its document cannot be loaded, it returns null, and no bytes are
			// downloaded.
			action.Method = MethodConfiguration.LambdaMethod(p => {
				var docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr("MultiPartFormInstanceID", (Guid?) null));
				
				if ((docID == null) || (docID == Guid.Empty)) throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");
					
				var fullDoc = Document.App.GetFull(docID.Value);

				if (fullDoc == null) return null;

				return Document.App.GetFileDataFor(docID.Value);
			});

			action.Mask = "Downloading";
			// Any result that is not a byte array becomes null here.
			action.GetDownloadData = result => result.List as byte[];
			// Runs the same document lookup a second time to get the stored filename. That
			// filename fills the "{{Filename}}" template below. When no document is found, the
			// parameters are returned without a Filename entry.
			action.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p => {
				var docID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr("MultiPartFormInstanceID", (Guid?) null));
				var doc = ((docID != null) && (docID != Guid.Empty)) ? Document.App.GetFull(docID.Value) : null;

				if (doc != null) p["Filename"] = doc.Filename;

				return p;
			});
			
			action.ForceToAnchor = true;
			action.AnchorTemplate = "/private/documents/{{DocumentID}}";
			action.DownloadMimeType = Common.Lib.Net.MimeTypes.GetMimeTypeByFileExtension("pdf");
			action.IsFileDownload = true;
			action.DownloadFilename = "{{Filename}}";
			return action;
		} }

		public ActionConfiguration DownloadAsPdf { get {
			var action = new ActionConfiguration();
			action.Command = "DOWNLOADASPDF";
			action.Label = LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;","tw-icon-download");
			action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			action.DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf";
			action.GetDownloadData = result => result.List as byte[];
			action.IsFileDownload = true;
			// Always sets PublicDisplayTitle to "Multi Page Forms", so the download is named
			// "Unofficial_Copy_Multi Page Forms.pdf" whether one row or many are selected.
			action.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(context => {
				var templateParameters = new ParameterDictionary();
				templateParameters["PublicDisplayTitle"] = "Multi Page Forms";
				return templateParameters;
			});
			// Renders the MultiPartFormsReport as a PDF on the fly instead of reading a stored
			// file. The key "DownloadAsPdf" matches this property's name.
			action.Method = MethodConfiguration.LambdaMethod(p => {
				var reportType = typeof(MultiPartFormsReport).GetFullName();
				var parameters = new ParameterDictionary();

				var list = p.GetValueOr("DownloadAsPdf", (List<Dictionary<string, object>>) null);

				// With a selection list, every row's MultiPartFormInstanceID is turned into text
				// and parsed. A value that is not a valid GUID makes the Guid constructor throw,
				// which stops the whole download. Without a list, the single instance ID is used,
				// and ReportType is set only in that branch.
				if (list != null) {
					var listGuids = new List<Guid>();

					foreach (var dict in list) {
						var id = new Guid(Convert.ToString(dict["MultiPartFormInstanceID"]));
						
						listGuids.Add(id);
					}
					
					parameters["MultiPartFormInstanceIDList"] = listGuids;
					
				}
				
				else {
					parameters["MultiPartFormInstanceID"] = p.GetValueOr("MultiPartFormInstanceID", (Guid?) null);
					parameters["ReportType"] = reportType;
				}

				// Set on both branches, so the report always treats the output as an unofficial
				// copy.
				parameters["IsUnofficial"] = true;
				var pdfData = DevExpressReportHelper.RunReportAndReturnPDF(reportType, parameters);

				return pdfData;
			});
			return action;
		} }
		
		public ActionConfiguration DownloadZippedOfficialCopies { get {
			var action = new ActionConfiguration();
			action.Command = "DOWNLOADZIPPEDOFFICIALCOPIES";
			action.Label = LabelConfiguration.TextAndIcon("Download Zipped Official Copies<br />(if available)", "tw-icon-clouddownload");
			
			action.IsFileDownload = true;
			action.DownloadFilename = "Official_Copies_of_People_Forms.zip";
			action.Mask = "Downloading";
			action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

			action.GetDownloadData = result => result.List as byte[];
			action.Method = MethodConfiguration.LambdaMethod(p => {
				var validationCollection = ValidationResultCollection.Success;
				// Reads the selected rows under a key matching this property's name. The value is
				// expected to be an ArrayList of row objects that AsDictionary can read.
				var listMpfInstanceIDs = p.GetValueOr<ArrayList>("DownloadZippedOfficialCopies", null);

				// When there is no selection list, the lambda returns a validation message instead
				// of bytes. GetDownloadData then yields null, so nothing is downloaded.
				if (listMpfInstanceIDs == null) {
					validationCollection.AddResult("", "No official copies found to be downloaded.");
					
				} else {
					var list = new List<Guid?>();
			
					// Each row's MultiPartFormInstanceID is parsed with Guid.Parse, which throws
					// on malformed text. An empty selection list still reaches
					// GetZipFileByMPFInstanceIDList, with no IDs.
					foreach (var r in listMpfInstanceIDs) {
						var upperRow = r.AsDictionary();
						var mfpInstanceID = Guid.Parse( upperRow["MultiPartFormInstanceID"].ToString() );
				   
						list.Add(mfpInstanceID);
					}
					
					return Document.App.GetZipFileByMPFInstanceIDList(list);
				}
				
				return validationCollection;
			});
			return action;
		} }
		
		public override LayoutConfiguration GridForm { get {
			var layout = base.GridForm;
			
			// These fields are loaded even though some are not shown as columns. The actions and
			// templates read MultiPartFormRequestID, MultiPartFormInstanceID, PublicDisplayTitle
			// and ParentSystemClassTitle from each row.
			layout.DataFields.AddRange(new [] { "ResponsiblePersonTitle", "MultiPartFormRequestID", "MultiPartFormInstanceID", "CompletedOn", "StartedOn", "MultiPartFormTitle", "Description", "PublicDisplayTitle", "ParentSystemClassTitle" });
			layout.ListenForDataChanges = true;
			layout.Label = LabelConfiguration.TextOnly("Submitted Requests for Information - People");			
			// Shows the most recently completed forms first.
			layout.InitialSort = new SortBy{ PropertyName = "CompletedOn", Direction = SortDirection.Descending };
			
			var grid = layout.Items.GetFirstGrid(); 
			// Must name an existing link property. Double-click opens the read-only view rather
			// than the editor.
			grid.DoubleClickPropertyName = "ViewRequest";			
			grid.ColumnSetup = new List<GridColumnConfiguration> { 
				GridColumnConfiguration.Simple("Description", 200),
				GridColumnConfiguration.Simple("PublicDisplayTitle", 120),
				GridColumnConfiguration.Simple("StartedOn", 80),
				GridColumnConfiguration.Simple("ResponsiblePersonTitle", 200),
				GridColumnConfiguration.Simple("CompletedOn", 80),
				GridColumnConfiguration.Simple("MultiPartFormTitle", 200)
			};
			
			// The context menu is removed, so the actions are reached only from the toolbar or by
			// double-click.
			grid.ContextMenu = null;
 
			// Toolbar entries point to members by string name. Renaming a property such as
			// DownloadAsPdf means changing its string here, and the parameter key read inside its
			// lambda.
			layout.TopToolbar = new List<ToolbarItemConfiguration> {
				ToolbarItemConfiguration.Action("ViewRequest"),
				ToolbarItemConfiguration.Action("DownloadOfficialCopy"),
				ToolbarItemConfiguration.Action("DownloadZippedOfficialCopies"),
				ToolbarItemConfiguration.Action("DownloadAsPdf"),
				ToolbarItemConfiguration.Action("EditRequest"),
				ToolbarItemConfiguration.Action("PersonMPFRequestResponsibleSendEmailView"),
				ToolbarItemConfiguration.Action("Delete"),
				ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Actions", "tw-icon-bullhorn"), new[] {
					"PersonMailingLabelsReport",
					"PersonPerHouseholdMailingLabelsReport",
					"PersonPerHouseholdUseSalutationMailingLabelsReport",
					"PersonDynamicMailingLabelsReport",
					"PersonSendEmailView",
					"ExportPeople",
					"ExportFormData"
				}),
				ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query","tw-icon-query"), SystemFilter.ConstructName(typeof(Person.SystemFilters).GetMethod("EnrollmentDeepSearch"))),
				ToolbarItemConfiguration.Picklist(typeof(MPFInstanceStatusPickList), "MPFInstanceStatus", PrimitiveType.String, "By Form Status", 100, false, true, true, true),
				ToolbarItemConfiguration.Picklist(typeof(PersonMultiPartFormsAnyWithRequestPickList), "MultiPartFormID", PrimitiveType.String, "By Form", 100, false, false, true, true),
				ToolbarItemConfiguration.Picklist(typeof(PersonMPFRequestBatchWithRequestPickList), "MultiPartFormRequestBatchID", PrimitiveType.String, "By Batch", 100, false, false, true, true),
				ToolbarItemConfiguration.Picklist(typeof(ResponsiblePersonPickList),"HasResponsiblePerson",PrimitiveType.String, "By Responsible Person", 100, false, true, true, true),
				ToolbarItemConfiguration.Picklist(typeof(MPFInstancePaidPickList),"PaidFilter",PrimitiveType.String, "By Paid Status (Completed MPFs Only)", 100, false, true, true, true),
				ToolbarItemConfiguration.Search
			};
			
			// The page size comes from a client setting and is read each time this layout is
			// built.
			layout.BottomToolbar = new List<ToolbarItemConfiguration> {
				PagingConfiguration.OnWithPageSize(RecordsPerPageSubmittedPeopleFormsTable.GetValue())
			};
			
			// Inserted at index 0 so the notice about missing official copies sits above the grid.
			layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<span style='color: red;'><strong>Official copies of some forms may not be available if a user has not completed it or if a copy of it was not saved on the server when originally completed.</strong><br />'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released. They should be used as a reference only.</span>"));
			return layout;
		} }
#endregion	
	}
}
