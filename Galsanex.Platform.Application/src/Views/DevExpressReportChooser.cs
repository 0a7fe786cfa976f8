/*
 * Defines a report-selection view for DevExpress reports. It has bound data fields, states that
 * load a report by ReportType and copy its title, instructions and button flags into the parameter
 * dictionary, actions that validate and then run, download, export or publish the report, and form
 * layouts that show all of these. States and actions that need the report look it up again through
 * DevExpressReportHelper.LoadReport on each call, reading ReportType and ReportParameters from the
 * same dictionary p. Run, DownloadAsPdf and Publish validate first and only then call
 * CheckUpdateTemplate, so a loaded template is saved only after its values pass validation.
 * External filter choices travel as keys prefixed Primary or Secondary; AttachFilterParameters
 * stores them in templates, and AttachFilters turns them into filter configs for the Excel export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin;

//Added for DevExpress
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The public DataField properties form the record the forms bind to. Their names double as
    /// string keys in the ParameterDictionary that the state and action lambdas read and write.
    /// Renaming a property therefore means changing the matching string keys and every form's
    /// DataFields list that names it.
    /// </summary>
    public class DevExpressReportChooser : ViewConfiguration
    {
		/******************* DATA FIELDS ******************/

		[DataField]
		[NiceName("Load Parameters from template")]
		[PicklistField(PicklistName = typeof(ReportParameterTemplate.ReportParameterTemplatePickList), Mode = PicklistMode.ChangeGridView, DynamicPropertyName="ReportType")]
		public Guid? ReportParameterTemplateID { get; set; }

		/// <summary>
		/// Holds the ID of the template last saved by SaveNewTemplate. That action lists this key
		/// in ApplyParametersToStoreOnReturn and returns it as its result data. On the next save it
		/// is passed back into QuickInsertFromUI as updateGuid; on a first save it is null.
		/// </summary>
		[DataField]
		public Guid? UseIfSameTitleTemplateID { get; set; }

		/// <summary>
		/// Title typed for a new template before SaveNewTemplate, which rejects an empty value. The
		/// FILTERABLE state overwrites it with the loaded template's title, and the STANDALONE
		/// state sets it to that title or to null when no template is selected.
		/// </summary>
		[DataField]
		[NiceName("New Report Parameter Template Title")]
		public String ReportParameterTemplateTitle { get; set; }

		/// <summary>
		/// Read by CheckUpdateTemplate. When it is true and a template ID is set, the current
		/// report parameters and filter keys are written back to that template before Run,
		/// DownloadAsPdf or Publish continues.
		/// </summary>
		[DataField]
		[NiceName("Update currently loaded report parameter template when you hit \"Run\" or \"Download as Pdf\"")]
		public Boolean UpdateTemplate { get; set; }

		/// <summary>
		/// Scopes the ReportType picklist through its DynamicPropertyName. In the chooser form, a
		/// change to this value triggers a reaction that sets ReportType to the string null.
		/// </summary>
		[DataField]
		[NiceName("Report Category")]
		[ReportCategoriesCodePickList]
		public String ReportCategoryCode { get; set; }

		/// <summary>
		/// Key passed to DevExpressReportHelper.LoadReport by the states and by the run, download,
		/// export and publish actions. Its picklist is scoped by ReportCategoryCode, and the forms
		/// hide their action area while it equals the string null.
		/// </summary>
		[DataField]
		[NiceName("Report")]
		[PicklistField(PicklistName = typeof(ReportsForCategoryPickList), DynamicPropertyName="ReportCategoryCode", Mode = PicklistMode.ChangeGridView, OperatingOnType=typeof(Report))]
        public String ReportType { get; set; }
		
		/// <summary>
		/// Values entered in the DevExpressReportParameters grid subview, bound to this property
		/// through WithPropertyName. They are validated by the report wrapper and passed to the
		/// PDF, Excel and publish helpers.
		/// </summary>
		[DataField]
        public ParameterDictionary ReportParameters { get; set; }

		/// <summary>
		/// Filled from the report wrapper's Instructions by the FILTERABLE and STANDALONE states
		/// and by the chooser's ReportType reaction, then rendered through InstructionsTemplate.
		/// </summary>
		[DataField]
		[TemplateField]
		public String Instructions { get; set; } 
		
		/// <summary>
		/// Computed by the wrapper's CalculateTitle from the current parameter dictionary. It
		/// labels the wrapper and standalone forms through the {{ReportTitle}} placeholder.
		/// </summary>
		[DataField]
		public String ReportTitle { get; set; }

		/// <summary>
		/// Copied from the wrapper's HidePreviewButon. When it equals true, the layouts hide the
		/// Run button and, in the filterable, standalone and chooser forms, the Download as Pdf
		/// button too.
		/// </summary>
		[DataField]
		public Boolean? HidePreview { get; set; }

		/// <summary>
		/// Copied from the wrapper's CanPublish. The Publish button is displayed only while this
		/// equals true.
		/// </summary>
		[DataField]
		public Boolean? ShowPublish { get; set; }
		
		/// <summary>
		/// Copied from the wrapper's CanExportToExcel. The Export to Excel button is displayed only
		/// while this equals true.
		/// </summary>
		[DataField]
		public Boolean? ShowExcel { get; set; }
		
		/// <summary>
		/// Copied from the wrapper's CanLaunchGrid. Of the layouts here, only the filterable form
		/// has a LaunchGrid button that depends on it.
		/// </summary>
		[DataField]
		public Boolean ShowLaunchGrid { get; set; }

		/// <summary>
		/// Full name of the wrapper's LaunchGridView. The LaunchGrid view link reads its target
		/// view name from this property.
		/// </summary>
		[DataField]
		public string LaunchGridViewName { get; set; }

		/// <summary>
		/// State command used by the LaunchGrid view link together with LaunchGridViewName. Both
		/// are filled per report by the FILTERABLE and STANDALONE states.
		/// </summary>
		[DataField]
		public string LaunchGridStateCommand { get; set; }

        //External Filter Parameters
		[DataField]
		public Boolean PrimaryFilterShow { get; set; }

		/// <summary>
		/// Legend of the primary filter field set. The FILTERABLE state copies it from the wrapper
		/// only when no template is loaded.
		/// </summary>
		[DataField]
		public String PrimaryFilterTitle { get; set; }

		/// <summary>
		/// Radio choice drawn from FilterReportChoicePickList. The layouts and AttachFilters act
		/// only on the values SystemFilter and CustomFilter. The FILTERABLE state starts it at
		/// None, which matches neither.
		/// </summary>
		[DataField]
		public String PrimaryFilterChoice { get; set; }

		/// <summary>
		/// String ID of a system filter. Its picklist receives the extra JSON parameter ForPrimary
		/// set to true, whereas the secondary field sends false. AttachFilters adds a system filter
		/// config only when this value is non-empty.
		/// </summary>
		[DataField]
		[NiceName("Select a System Filter")]
		[PicklistField(PicklistName = typeof(SystemFiltersForReportPickList), Mode = PicklistMode.ChangeGridView, AdditionalJSONParameters = "{ \"ForPrimary\": \"true\" }")]
		public String PrimarySystemFilterID { get; set; }

		/// <summary>
		/// Guid of a custom filter. The picklist finder can create a new filter through
		/// PrimaryFilterView with the NEWFORPRIMARYPICKLIST command and takes back its FilterID and
		/// Title. AttachFilters skips the custom filter when this value resolves to Guid.Empty.
		/// </summary>
		[DataField]
		[NiceName("Select a Custom Filter")]
		[PicklistField(PicklistName = typeof(PrimaryCustomFiltersForReportPickList), Mode = PicklistMode.ChangeGridView, 
			FinderType = typeof(PrimaryFilterView), FinderNewCommand = "NEWFORPRIMARYPICKLIST", FinderNewReturnPropertyName = "FilterID", FinderNewReturnTitlePropertyName = "Title")]
		public Guid? PrimaryCustomFilterID { get; set; }

		/// <summary>
		/// Runtime values from the PrimarySystemFilterParameterView grid. AttachFilters passes them
		/// through unchanged as RuntimeParameters of the system filter config.
		/// </summary>
		[DataField]
		public ParameterDictionary PrimarySystemFilterParameters { get; set; }

		/// <summary>
		/// Runtime values from RuntimeFilterParametersView. AttachFilters reads this value as a
		/// list of dictionaries or, if that throws, as a single dictionary wrapped in a one-item
		/// list.
		/// </summary>
		[DataField]
		public ParameterDictionary PrimaryCustomFilterParameters { get; set; }

		/// <summary>
		/// Copied from the wrapper's PrimaryFilterSystemClassID by the FILTERABLE state when no
		/// template is loaded.
		/// </summary>
		[DataField]
		public Int32 PrimaryFilterSystemClassID { get; set; }

		/// <summary>
		/// Shows the secondary field set when true. AttachFilters ignores every secondary choice
		/// unless it is true.
		/// </summary>
		[DataField]
		public Boolean SecondaryFilterShow { get; set; }

		/// <summary>
		/// Legend of the secondary filter field set, copied from the wrapper when no template is
		/// loaded.
		/// </summary>
		[DataField]
		public String SecondaryFilterTitle { get; set; }

		/// <summary>
		/// Secondary counterpart of PrimaryFilterChoice with the same SystemFilter, CustomFilter
		/// and None values.
		/// </summary>
		[DataField]
		public String SecondaryFilterChoice { get; set; }

		/// <summary>
		/// Secondary system filter ID. Its picklist sends ForPrimary set to false.
		/// </summary>
		[DataField]
		[NiceName("Select a System Filter")]
		[PicklistField(PicklistName = typeof(SystemFiltersForReportPickList), Mode = PicklistMode.ChangeGridView, AdditionalJSONParameters = "{ \"ForPrimary\": \"false\" }")]
		public String SecondarySystemFilterID { get; set; }

		/// <summary>
		/// Secondary custom filter Guid. The finder creates new filters through SecondaryFilterView
		/// with the NEWFORSECONDARYPICKLIST command.
		/// </summary>
		[DataField]
		[NiceName("Select a Custom Filter")]
		[PicklistField(PicklistName = typeof(SecondaryCustomFiltersForReportPickList), Mode = PicklistMode.ChangeGridView,
			FinderType = typeof(SecondaryFilterView), FinderNewCommand = "NEWFORSECONDARYPICKLIST", FinderNewReturnPropertyName = "FilterID", FinderNewReturnTitlePropertyName = "Title")]
		public Guid? SecondaryCustomFilterID { get; set; }
		
		/// <summary>
		/// Runtime values for the secondary system filter, passed through as RuntimeParameters.
		/// </summary>
		[DataField]
		public ParameterDictionary SecondarySystemFilterParameters { get; set; }

		/// <summary>
		/// Runtime values for the secondary custom filter, read with the same list-or-dictionary
		/// fallback as the primary side.
		/// </summary>
		[DataField]
		public ParameterDictionary SecondaryCustomFilterParameters { get; set; }

		/// <summary>
		/// Copied from the wrapper's SecondaryFilterSystemClassID when no template is loaded.
		/// </summary>
		[DataField]
		public Int32 SecondaryFilterSystemClassID { get; set; }

		/***************** TEMPLATES *****************/

		[TemplateField]
        public String InstructionsTemplate
        {
            get
            {
                // The {{#notEmpty Instructions}} block emits the instructions box only when
                // Instructions has content, so reports without instructions show no empty panel.
                return @"{{#notEmpty Instructions}}<div class=""widget-box"">
											<div class=""widget-header widget-header-flat"">
												<h4>Report Instructions</h4>
											</div>

											<div class=""widget-body"">
												<div class=""widget-main"">
													<p>{{Instructions}}</p>
												</div>
											</div>
										</div>{{/notEmpty}}";
            }
            // The empty setter ignores any assigned value; the markup is always the fixed string
            // above.
            set { }
        }
		/***************** STATES & ACTIONS ******************/
		public virtual StateConfiguration FilterableWrapper
		{
			// Outer state of the filterable layout. It only refreshes ReportTitle, which labels
			// the wrapper form; the inner FILTERABLE subview fills in everything else.
			get
			{
				return new StateConfiguration
				{
					Command = "FILTERABLEWRAPPER",
					LayoutCommand = "FILTERABLEWRAPPERFORM",
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// The out value isStandard is not used by any of the states in this class.
						String reportType = p.GetValueOr<String>("ReportType", null);
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
						//we can run this method quickly to refresh the title and store it into our parameter dictionary
						p["ReportTitle"] = devExpressReport.CalculateTitle(p);

						// The same dictionary comes back with ReportTitle updated as the state's
						// data.
						return p;
					})
				};
			}
		}
        /// <summary>
        /// Inner state of the filterable layout. It is loaded as a subview of FILTERABLEWRAPPER and
        /// is re-run whenever ReportParameterTemplateID changes. It copies the report's display
        /// settings into p, then either overlays a selected template's saved values or sets up the
        /// external filter fields from the report.
        /// </summary>
        public virtual StateConfiguration Filterable
		{
			get
			{
				return new StateConfiguration
				{
					Command = "FILTERABLE",
					LayoutCommand = "FILTERABLEFORM",
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						String reportType = p.GetValueOr<String>("ReportType", null);
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;

						// These keys match the DataFields of FILTERABLEFORM and drive its
						// data-aware parts: HidePreview hides Run and Download as Pdf,
						// ShowPublish, ShowExcel and ShowLaunchGrid reveal their buttons, and the
						// launch-grid pair feeds the LaunchGrid link.
						p["ReportTitle"] = devExpressReport.CalculateTitle(p);
						p["Instructions"] = devExpressReport.Instructions;
						p["HidePreview"] = devExpressReport.HidePreviewButon;
						p["ShowPublish"] = devExpressReport.CanPublish;
						p["ShowExcel"] = devExpressReport.CanExportToExcel;
						p["ShowLaunchGrid"] = devExpressReport.CanLaunchGrid;
						p["LaunchGridViewName"] = devExpressReport.LaunchGridView.GetFullName();
						p["LaunchGridStateCommand"] = devExpressReport.LaunchGridStateCommand;

						//we need to get the template parameter values if they exists
						Guid? reportParameterTemplateID = p.GetValueOr<Guid?>("ReportParameterTemplateID", null);
						// When a template is selected, the filter titles, Show flags and choices
						// are not set from the report here. They come from the template's saved
						// values, which hold every Primary- and Secondary-prefixed key when the
						// template was saved by this view.
						if (reportParameterTemplateID.HasValue == true)
						{
							//this run report ID has changed, let's load it up and use the parameters within
							var reportParameterTemplate = ReportParameterTemplate.App.Get(reportParameterTemplateID.Value);
							p["ReportParameterTemplateTitle"] = reportParameterTemplate?.Title;
							// The template's Changes string is deserialized as JSON into a
							// ParameterDictionary, and ApplyDictionary merges it into p. Saved
							// values therefore replace the report defaults written just above.
							var reportParams = (new JavaScriptSerializer()).Deserialize<ParameterDictionary>(reportParameterTemplate.Changes);
							p.ApplyDictionary(reportParams);
						}
						else
						{
							//setup our external filter stuff here
							p["PrimaryFilterShow"] = devExpressReport.UsePrimaryFilter;
							// PrimaryFilterShow decides whether the primary field set is displayed
							// at all. AttachFilters also skips the primary side unless it is true.
							p["PrimaryFilterTitle"] = devExpressReport.PrimaryFilterTitle;
							p["PrimaryFilterSystemClassID"] = devExpressReport.PrimaryFilterSystemClassID;
							// None matches neither SystemFilter nor CustomFilter, so neither
							// filter container is shown and AttachFilters adds nothing until the
							// user picks a kind.
							p["PrimaryFilterChoice"] = "None";

							// The secondary side is set up the same way as the primary one, from
							// the wrapper's secondary properties.
							p["SecondaryFilterShow"] = devExpressReport.UseSecondaryFilter;
							p["SecondaryFilterTitle"] = devExpressReport.SecondaryFilterTitle;
							p["SecondaryFilterSystemClassID"] = devExpressReport.SecondaryFilterSystemClassID;
							p["SecondaryFilterChoice"] = "None";
						}

						return p;
					}),
				};
			}
		}
		/// <summary>
		/// Same setup as FILTERABLE but without the external filter fields. A selected template
		/// supplies only its title here; its stored parameter values are not applied to p.
		/// </summary>
		public StateConfiguration Standalone
		{
			get
			{
				return new StateConfiguration
				{
					Command = "STANDALONE",
					LayoutCommand = "STANDALONEFORM",
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						String reportType = p.GetValueOr<String>("ReportType", null);
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
                        
						p["ReportTitle"] = devExpressReport.CalculateTitle(p);
						p["Instructions"] = devExpressReport.Instructions;
						p["HidePreview"] = devExpressReport.HidePreviewButon;
						p["ShowPublish"] = devExpressReport.CanPublish;
						p["ShowExcel"] = devExpressReport.CanExportToExcel;
						p["ShowLaunchGrid"] = devExpressReport.CanLaunchGrid;
						p["LaunchGridViewName"] = devExpressReport.LaunchGridView.GetFullName();
						p["LaunchGridStateCommand"] = devExpressReport.LaunchGridStateCommand;
						//we need to get the template parameter values if they exists
						Guid? reportParameterTemplateID = p.GetValueOr<Guid?>("ReportParameterTemplateID", null);
						// The template is looked up only when an ID is set. Otherwise the title
						// becomes null, so a title left from an earlier template does not linger.
						var reportParameterTemplate = reportParameterTemplateID.HasValue == false ? null : ReportParameterTemplate.App.Get(reportParameterTemplateID.Value);
						p["ReportParameterTemplateTitle"] = reportParameterTemplate?.Title;

						return p;
					}),
				};
			}
		}

        /// <summary>
        /// Entry state for the chooser form. Its method returns only empty available and
        /// unavailable strings, and the form's reactions fill in the report details once the user
        /// picks a report.
        /// </summary>
        public StateConfiguration Chooser
		{
			get
			{
				return new StateConfiguration
				{
					Command = "CHOOSER",
					LayoutCommand = "CHOOSERFORM",
					Method = MethodConfiguration.LambdaMethod((p) => { return new { available = String.Empty, unavailable = String.Empty }; }),
					Label = LabelConfiguration.TextOnly("Reports"),
				};
			}
		}

		/// <summary>
		/// Returns the current ReportType with isPorpoiseReport set to true. SINGLEFORM then shows
		/// the parameter grid and buttons for that one report.
		/// </summary>
		public StateConfiguration Single
		{
			get
			{
				return new StateConfiguration
				{
					Command = "SINGLE",
					LayoutCommand = "SINGLEFORM",
					Method = MethodConfiguration.LambdaMethod((p) => { return new { reportType = p.GetValueOr<String>("ReportType", null) , isPorpoiseReport = true }; }),
					Label = LabelConfiguration.TextOnly("Run Single Report"),
				};
			}
		}
        
		/// <summary>
		/// Opens whatever view and state command the FILTERABLE or STANDALONE state stored in
		/// LaunchGridViewName and LaunchGridStateCommand, so the target varies per report.
		/// </summary>
		public ViewLinkConfiguration LaunchGrid
		{
			get
			{
				return new ViewLinkConfiguration
				{
					GetViewNameFromPropertyName = "LaunchGridViewName",
					GetCommandFromPropertyName = "LaunchGridStateCommand",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("View in Grid", "tw-icon-advanced"),
				};
			}
		}
        
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

		/// <summary>
		/// Saves the current report parameters, together with every Primary- and Secondary-prefixed
		/// filter key, as a template titled ReportParameterTemplateTitle. On success the result
		/// data is replaced by a dictionary holding only UseIfSameTitleTemplateID.
		/// ApplyParametersToStoreOnReturn names that key, so the saved ID reaches the store and is
		/// sent back as updateGuid on the next save.
		/// </summary>
		public ActionConfiguration SaveNewTemplate
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "SAVENEWTEMPLATE",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Save as New Template", "tw-icon-save"),
					ApplyParametersToStoreOnReturn = new List<String> { "UseIfSameTitleTemplateID" },
					OperatingOnTypes = new List<Type> { typeof(ReportParameterTemplate) },
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						var result = ValidationResultCollection.Success;
						//if you wanted to save, it always must save the external filter parameters if they are there. 
						var rp = p.GetValueOr<Dictionary<String, Object>>("ReportParameters", null);
						if (rp != null)
						{
							// The filter keys go into the dictionary being saved, so one template
							// holds both the report parameters and the filter state. The
							// FILTERABLE state later merges that state back into p.
							var parameters = new ParameterDictionary(rp);
							//we have to attach the external filter parameters to the report parameter template here because they are not part of the same constellation of belongings
							AttachFilterParameters(p, parameters);
							//we are going to use a custom InsertFromUI method to insert this new record or update the existing one
							String templateTitle = p.GetValueOr<String>("ReportParameterTemplateTitle", null);
							String reportType = p.GetValueOr<String>("ReportType", null);
							// An empty or null title returns a validation error on
							// ReportParameterTemplateTitle, and nothing is inserted.
							if (String.IsNullOrEmpty(templateTitle))
							{
								result.AddResult("ReportParameterTemplateTitle", "Please indicate a title for the new template");
								return result;
							}
							// Null on a first save; afterwards it holds the ID returned by the
							// previous save through the store.
							Guid? updateGuid = p.GetValueOr<Guid?>("UseIfSameTitleTemplateID", null);
							result = ReportParameterTemplate.App.QuickInsertFromUI(reportType, templateTitle, parameters, updateGuid);
						}
						else
						{
							throw new Exception("The ReportParameters collection was empty and I could not save the template because of this.");
						}

						// A successful result with a blank message gets a default text. When its
						// data is a ReportParameterTemplate, that data is swapped for a dictionary
						// carrying the template's ID; any other data is returned unchanged.
						if (result.WasSuccessful)
						{
							//why do we do this? because the new report parameter template needs to get stored into the grid view store when its saved. 
							if (String.IsNullOrEmpty(result.Message)) { result.Message = $"The template was saved successfully."; }
							ReportParameterTemplate omp = result.Data as ReportParameterTemplate;
							if (omp != null)
							{
								ParameterDictionary mp = new ParameterDictionary();
								mp["UseIfSameTitleTemplateID"] = omp.ReportParameterTemplateID;

								result.Data = mp;
							}
						}

						return result;
					}),
				};
			}
		}
		
		/// <summary>
		/// File download in three parts. Method produces the PDF bytes, GetDownloadData takes them
		/// from the result's List, and DownloadGetAdditionalParametersForTemplating supplies
		/// ReportFileName for the {{ReportFileName}}.pdf name.
		/// </summary>
		public ActionConfiguration DownloadAsPdf
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOWNLOADASPDF",
                    Label = LabelConfiguration.TextAndIcon("Download as Pdf", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					DownloadFilename = "{{ReportFileName}}.pdf",
                    GetDownloadData = (ResultConfiguration result) =>
                    {
                        // Any value in List that is not a Byte[] casts to null.
                        var data = result.List as Byte[];
                        return data;
                    },
					DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod((p) =>
					{
						// Builds the values used to fill the file name template. It returns null
						// when ReportType is empty or the loaded report is not a
						// DevExpressReportWrapper.
						String rt = p.GetValueOr<String>("ReportType", null);
						if(!String.IsNullOrEmpty(rt))
						{
							Boolean isStandard;
							var report = DevExpressReportHelper.LoadReport(rt, out isStandard);
							DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
							if(devExpressReport != null)
							{
								var reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", null);
								// A missing ReportParameters value is replaced by an empty
								// dictionary, so the three keys below can always be added.
								reportParameters = reportParameters == null ? new ParameterDictionary() : reportParameters;
								// ReportFileName is computed last because CalculateFileName
								// receives this same dictionary, which by then already holds the
								// instructions and title just added.
								reportParameters["ReportInstructions"] = devExpressReport.Instructions;
								reportParameters["ReportTitle"] = devExpressReport.CalculateTitle(p);
								reportParameters["ReportFileName"] = devExpressReport.CalculateFileName(reportParameters);

								return reportParameters;
							}
						}
	
						return null;
					}),
                    IsFileDownload = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
						// Validation errors stop the download by throwing, whereas a failed
						// template update is returned as a result.
						var result = ValidationResultCollection.Success;
						String reportType = p.GetValueOr<String>("ReportType", null);
						ParameterDictionary reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", new ParameterDictionary());
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
						// Validation runs only when the report is a DevExpressReportWrapper; for
						// any other report, result stays Success.
						if (devExpressReport != null)
						{
							result += devExpressReport.Validate(reportParameters);
						}

						// Only after validation passes may CheckUpdateTemplate save the loaded
						// template. If that save fails, its result is returned and no PDF is
						// produced.
						if (result.WasSuccessful == true)
						{
							result += CheckUpdateTemplate(p);
							if (result.WasSuccessful == false)
							{
								//do nothing, we cant't update it
								return result;
							}
						}
						else
						{
							// Only the first entry of ExceptionsWarningsAndFatals becomes the
							// thrown message; any later messages are dropped.
							var firstError = result.ExceptionsWarningsAndFatals[0];
							throw new Exception(firstError.Message);
						}

						// The return value becomes the action's data, which GetDownloadData above
						// reads back as a Byte[] from result.List.
						var pdfData = DevExpressReportHelper.RunReportAndReturnPDF(reportType, reportParameters);
                        
                        return pdfData;
                    })
                };
            }
        }

		/// <summary>
		/// Same download flow as DownloadAsPdf with an .xlsx name. The method does no validation
		/// and no template update. Instead it merges the external filter configs from AttachFilters
		/// into the report parameters.
		/// </summary>
		public virtual ActionConfiguration ExportToExcel
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "EXPORTTOEXCEL",
                    Label = LabelConfiguration.TextAndIcon("Export to Excel", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					DownloadFilename = "{{ReportFileName}}.xlsx",
					GetDownloadData = (ResultConfiguration result) =>
					{
						// A non-Byte[] value in List yields null.
						var data = result.List as Byte[];
						return data;
					},
					DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod((p) =>
					{
						// Same file-name parameter builder as in DownloadAsPdf, returning null
						// when there is no usable report.
						String rt = p.GetValueOr<String>("ReportType", null);
						if (!String.IsNullOrEmpty(rt))
						{
							Boolean isStandard;
							var report = DevExpressReportHelper.LoadReport(rt, out isStandard);
							DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
							if (devExpressReport != null)
							{
								var reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", null);
								reportParameters = reportParameters == null ? new ParameterDictionary() : reportParameters;
								reportParameters["ReportInstructions"] = devExpressReport.Instructions;
								reportParameters["ReportTitle"] = devExpressReport.CalculateTitle(p);
								reportParameters["ReportFileName"] = devExpressReport.CalculateFileName(reportParameters);

								return reportParameters;
							}
						}

						return null;
					}),
					IsFileDownload = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
                    {
						try
						{
							//we need to copy the external filter parameters to the report parameters dictionary
							var result = ValidationResultCollection.Success;
							String reportType = p.GetValueOr<String>("ReportType", null);
							var rp = p.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
							// ReportParameters is first read as a plain dictionary and wrapped.
							// Only when that yields null is it read as a ParameterDictionary, with
							// an empty one as the final default.
							ParameterDictionary reportParameters = rp != null ? new ParameterDictionary(rp) : p.GetValueOr<ParameterDictionary>("ReportParameters", new ParameterDictionary());
							// AttachFilters builds the PrimarySystemFilter, PrimaryCustomFilter,
							// SecondarySystemFilter or SecondaryCustomFilter entries for the
							// chosen filters. ApplyDictionary merges them in, so the report
							// receives them alongside its own parameters.
							ParameterDictionary externalFilterParameters = AttachFilters(p);
							reportParameters.ApplyDictionary(externalFilterParameters);
							// Set to true only on the Excel path; the PDF, viewer and publish
							// paths in this class do not set it.
							reportParameters["LoadAdditionalData"] = true;
							var excelData = DevExpressReportHelper.RunReportAndReturnExcel(reportType, reportParameters);

							return excelData;
						}
						catch(Exception ex)
						{
							throw ex;
						}
                    })
                };
            }
        }

        /// <summary>
        /// Opens DevExpressReportViewerView in a window with the DEVEXPRESS command. Its method
        /// validates the parameters and calls CheckUpdateTemplate only when validation passes.
        /// </summary>
        public ViewLinkConfiguration Run
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DevExpressReportViewerView),
                    Command = "DEVEXPRESS",
                    LayoutCommand = "DEVEXPRESSVIEWER",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Run", "tw-icon-activate"),
                    ViewLinkCommand = "RUN",
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						var reportType = p.GetValueOr<String>("ReportType", null);
						ParameterDictionary reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", new ParameterDictionary());
						var result = ValidationResultCollection.Success;
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
						if (devExpressReport != null)
						{
							// Only a DevExpressReportWrapper is validated; for any other report,
							// result stays Success.
							result += devExpressReport.Validate(reportParameters);
						}

						// Unlike DownloadAsPdf, a validation failure here is returned as the
						// result rather than thrown.
						if (result.WasSuccessful == true)
						{
							result += CheckUpdateTemplate(p);
							if (result.WasSuccessful == false)
							{
								//do nothing, we cant't update it
								return result;
							}
						}

						return result;
					}),
                };
            }
        }
		/// <summary>
		/// Validates the parameters and may update the loaded template, then hands the report type
		/// and parameters to DevExpressReportHelper.Publish and returns its result.
		/// </summary>
		public ActionConfiguration Publish
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "PUBLISH",
					Label = LabelConfiguration.TextAndIcon("Publish to Portals", "tw-icon-globe"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						var reportType = p.GetValueOr<String>("ReportType", null);
						// With no report selected, the action throws before any report is loaded.
						if (String.IsNullOrEmpty(reportType)) throw new Exception("Please select a report!");
						var result = ValidationResultCollection.Success;
						ParameterDictionary reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", new ParameterDictionary());
						Boolean isStandard;
						var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
						DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
						if (devExpressReport != null)
						{
							result += devExpressReport.Validate(reportParameters);
						}

						// A failed template update returns its result and stops before Publish is
						// called.
						if (result.WasSuccessful == true)
						{
							result += CheckUpdateTemplate(p);
							if (result.WasSuccessful == false)
							{
								//do nothing, we cant't update it
								return result;
							}
						}

						return DevExpressReportHelper.Publish(reportType, reportParameters);
					})
				};
			}
		}

		/****************** SUPPORTING METHODS ******************/
		/// <summary>
		/// This is a standard method that is called before we take an action on a report - see above. 
		/// 
		/// We need to make sure the template which we loaded is updated with any changes we might have if we've
		/// indicated we want to do so. 
		/// 
		/// This method makes that happen.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected ValidationResultCollection CheckUpdateTemplate(ParameterDictionary p)
		{
			var result = ValidationResultCollection.Success;
			// Defaults to false when the key is missing, so nothing is saved unless the checkbox
			// was ticked.
			Boolean shouldUpdateTemplate = p.GetValueOr<Boolean>("UpdateTemplate", false);
			if (shouldUpdateTemplate == true)
			{
				//this run report ID has changed, let's load it up and use the parameters within
				Guid? reportParameterTemplateID = p.GetValueOr<Guid?>("ReportParameterTemplateID", null);
				// With no template loaded, the flag is ignored and Success is returned.
				if (reportParameterTemplateID.HasValue == true)
				{
					// The filter keys are added before QuickUpdateFromUI, so the updated template
					// also restores the filter choices when it is reloaded.
					ParameterDictionary reportParameters = p.GetValueOr<ParameterDictionary>("ReportParameters", new ParameterDictionary());
					//we need to attach the filter parameters to the report parameters dictionary if we intend to save this template
					AttachFilterParameters(p, reportParameters);
					// The update's outcome is merged into result; callers stop when WasSuccessful
					// becomes false.
					result += ReportParameterTemplate.App.QuickUpdateFromUI(reportParameterTemplateID.Value, reportParameters);
				}
			}

			return result;
		}

		/// <summary>
		/// Copies every key of from that starts with Primary or Secondary into to, overwriting any
		/// existing value. The prefix test is case-sensitive. For example, PrimaryFilterChoice and
		/// SecondaryCustomFilterID are copied but ReportType is not. Any later data field named
		/// with either prefix will also end up in saved templates.
		/// </summary>
		private void AttachFilterParameters(ParameterDictionary from, ParameterDictionary to)
		{
			foreach (String k in from.Keys)
			{
				if (k.StartsWith("Primary") || k.StartsWith("Secondary"))
				{
					to[k] = from[k];
				}
			}
		}

		/// <summary>
		/// Outer filterable form: a template picker above a FILTERABLE subview of this same view
		/// type. The subview refreshes whenever ReportParameterTemplateID changes, which re-runs
		/// the FILTERABLE state and reapplies the selected template.
		/// </summary>
		public virtual LayoutConfiguration FilterableWrapperForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "FILTERABLEWRAPPERFORM",
					DataFields = new List<String> {
						"ReportType",
						"ReportTitle",
						"ReportParameterTemplateID"
					},
					Label = LabelConfiguration.TextOnly("{{ReportTitle}}"),
					TopToolbar = AddHelpIf("CHOOSERFORM", new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("Close")
					}),

					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ReportParameterTemplateID"),
						SubviewConfiguration.Simple(null, typeof(DevExpressReportChooser), "FILTERABLE").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportParameterTemplateID", Type =  DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges} ),
					}
				};
			}
		}

		/// <summary>
		/// Full filterable form with instructions, the primary and secondary filter field sets, the
		/// report parameter grid and the template and action controls. Its DataFields list names
		/// every key that the FILTERABLE state writes.
		/// </summary>
		public virtual LayoutConfiguration FilterableForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "FILTERABLEFORM",
					IgnoreDirty = true,
					DataFields = new List<String> {
						"ReportCategoryCode", "ReportType", "ReportParameters", "Instructions", "HidePreview", "ShowPublish", "ShowExcel",
						"ShowLaunchGrid", "LaunchGridViewName", "LaunchGridStateCommand", "ReportParameterTemplateID", "UpdateTemplate", "ReportParameterTemplateTitle", "UseIfSameTitleTemplateID",
						"PrimaryFilterShow", "PrimaryFilterTitle", "PrimaryFilterChoice", "PrimarySystemFilterID", "PrimaryCustomFilterID", "PrimarySystemFilterParameters", "PrimaryCustomFilterParameters", "PrimaryFilterSystemClassID",
						"SecondaryFilterShow", "SecondaryFilterTitle", "SecondaryFilterChoice", "SecondarySystemFilterID", "SecondaryCustomFilterID", "SecondarySystemFilterParameters", "SecondaryCustomFilterParameters", "SecondaryFilterSystemClassID"
					},
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("InstructionsTemplate"),
						new BoxFormConfiguration
						{
							Label = LabelConfiguration.TextOnly("Report Parameters"),
							Items = new List<LayoutFieldConfiguration> {
								new FieldSetConfiguration {
									// This field set is shown only when PrimaryFilterShow is true.
									// Inside it, the system container appears for SystemFilter and
									// the custom container for CustomFilter, and each refreshes
									// its parameter subview when its filter ID changes.
									Label = LabelConfiguration.TextOnly("{{PrimaryFilterTitle}}"),
									Items = new List<LayoutFieldConfiguration>
									{
										new RadioGroupConfiguration
										{
											// The options come from FilterReportChoicePickList and
											// are fetched each time this layout is built.
											PropertyName = "PrimaryFilterChoice",
											Label = LabelConfiguration.TextOnly("Choose a type of filter"),
											Items = new FilterReportChoicePickList().GetItems(null)
										},
										ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
											FieldConfiguration.Auto("PrimarySystemFilterID"),
											SubviewConfiguration.Simple("null", typeof(PrimarySystemFilterParameterView), "GRID")
											.WithMap("PrimarySystemFilterID", "SystemFilter")
											.WithPropertyName("PrimarySystemFilterParameters")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PrimarySystemFilterID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges })
										}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PrimaryFilterChoice", Value = "SystemFilter", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
										ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
											FieldConfiguration.Auto("PrimaryCustomFilterID"),
											SubviewConfiguration.Simple("null", typeof(RuntimeFilterParametersView), "FILTERPRIMARY", "MAINHIDEEMPTYFORM")
											.WithMap("PrimaryCustomFilterID", "FilterID")
											.WithPropertyName("PrimaryCustomFilterParameters")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PrimaryCustomFilterID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges })
										}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PrimaryFilterChoice", Value = "CustomFilter", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue })
									},
									DataAwareness = new DataAwareChangeConfiguration { PropertyName = "PrimaryFilterShow", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue, Value = true }
								},
								new FieldSetConfiguration {
									Label = LabelConfiguration.TextOnly("{{SecondaryFilterTitle}}"),
									Items = new List<LayoutFieldConfiguration>
									{
										new RadioGroupConfiguration
										{
											// Secondary radio choice. Its SystemFilter and
											// CustomFilter values drive the two containers below,
											// as on the primary side.
											PropertyName = "SecondaryFilterChoice",
											Label = LabelConfiguration.TextOnly("Choose a type of filter"),
											Items = new FilterReportChoicePickList().GetItems(null)
										},
										ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
											FieldConfiguration.Auto("SecondarySystemFilterID"),
											SubviewConfiguration.Simple("null", typeof(SecondarySystemFilterParameterView), "GRID")
											.WithMap("SecondarySystemFilterID", "SystemFilter")
											.WithPropertyName("SecondarySystemFilterParameters")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "SecondarySystemFilterID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges })
										}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "SecondaryFilterChoice", Value = "SystemFilter", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
										ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
											FieldConfiguration.Auto("SecondaryCustomFilterID"),
											SubviewConfiguration.Simple("null", typeof(RuntimeFilterParametersView), "FILTERSECONDARY", "MAINHIDEEMPTYFORM")
											.WithMap("SecondaryCustomFilterID", "FilterID")                                            
											.WithPropertyName("SecondaryCustomFilterParameters")
											.WithDataAwareness(new DataAwareChangeConfiguration {PropertyName = "SecondaryCustomFilterID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges } )
										}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "SecondaryFilterChoice", Value = "CustomFilter", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue })
									},
									DataAwareness = new DataAwareChangeConfiguration { PropertyName = "SecondaryFilterShow", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue, Value = true }
								},
								new FieldSetConfiguration
								{
									Label = LabelConfiguration.TextOnly("Report Parameters"),
									Items = new List<LayoutFieldConfiguration> {
										SubviewConfiguration.Simple("null", typeof(DevExpressReportParameters), "GRID").WithSize(SizeConfiguration.WidthValue(600)).WithPropertyName("ReportParameters").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportType,ReportParameterTemplateID", Type =  DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges }),
									}
								}
								
							}
						},

						ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
							FieldConfiguration.TemplateField(@"<span style='display: inline-block; margin: 5px 0; font-size: 15px; font-weight: bold;'>Run Report OR Save As Template For Future Use</span>")
								.WithQuickTip(@"Below, you fill find options on how to run this report. If you click the ""Run,"" ""Download as Pdf,"" or other run button, the report will run. You may also save all the choices you selected above as a 'template' so you can use it in the future. This will save you from having to re-enter all your choices the next time you want to run this report."),							
							FieldConfiguration.CheckBox("UpdateTemplate").WithQuickTip(@"If you check this box and then hit the ""Run"" or ""Download as Pdf"" buttons, the template you currently have loaded will be updated with the latest values you entered above for the report parameters. Do not check this box if you intend to save a brand new template, check this box only if you intend to update the existing (and currently loaded) template.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ReportParameterTemplateID",  Value = "null", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
							new FieldSetConfiguration {
								Label = LabelConfiguration.TextOnly("<span class='icon-save'></span> Click here to save selections as a template"),
								Collapsed = true,
								CssClass = "tw-save-new-template-fieldset-wrapper",
								Items = new List<LayoutFieldConfiguration> {
									new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
										FieldConfiguration.TextBox("ReportParameterTemplateTitle").WithCssClass("tw-new-template-title-field"),
										FieldConfiguration.Button("SaveNewTemplate").WithCssClass("tw-wide-apply-and-save-button"),
									}).WithCssClass("tw-save-new-template-wrapper")
								}
							},
							ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration> {
								FieldConfiguration.Button("Run").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = "true", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("Publish").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowPublish", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("ExportToExcel").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowExcel", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("LaunchGrid").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowLaunchGrid", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
							}).WithCssClass("tw-report-action-buttons-row")
						}).WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = "ReportType", Value = "null", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue
						}),
					}
				};
			}
		}
		
		/// <summary>
		/// Form for a report opened on its own. It has no category or report picker and no external
		/// filters. The parameter grid refreshes when ReportType or ReportParameterTemplateID
		/// changes.
		/// </summary>
		public virtual LayoutConfiguration StandaloneForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "STANDALONEFORM",
					DataFields = new List<String> {
						"ReportCategoryCode", "ReportType", "ReportParameters", "Instructions", "ReportTitle", "HidePreview", "ShowPublish", "ShowExcel",
						"ReportParameterTemplateID", "UpdateTemplate", "ReportParameterTemplateTitle", "UseIfSameTitleTemplateID"
					},
					IgnoreDirty = true,
					Label = LabelConfiguration.TextOnly("{{ReportTitle}}"),
					TopToolbar = AddHelpIf("CHOOSERFORM", new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("Close")
					}),

					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ReportParameterTemplateID").WithSize(SizeConfiguration.WidthValue(300)).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportType", Value = "null", Type = DataAwareChangeTypeEnum.NotDisplayWhenPropertyNameEqualsValue }),
						FieldConfiguration.TemplateField("{{ReportParameterTemplateTitle}}"),
						FieldConfiguration.TemplateField("InstructionsTemplate"),
						new BoxFormConfiguration
						{
							Label = LabelConfiguration.TextOnly("Report Parameters"),
							Items = new List<LayoutFieldConfiguration>
							{
								(SubviewConfiguration.Simple("Report Parameters", typeof(DevExpressReportParameters), "GRID")
								.WithSize(SizeConfiguration.WidthValue(600)).WithPropertyName("ReportParameters")
								.WithDataAwareness(
									new DataAwareChangeConfiguration { PropertyName = "ReportType,ReportParameterTemplateID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges })).WithLabel(LabelConfiguration.TextOnly(null)),
							}
						},
						ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
							FieldConfiguration.TemplateField(@"<span style='display: inline-block; margin: 5px 0; font-size: 15px; font-weight: bold;'>Run Report OR Save As Template For Future Use</span>")
								.WithQuickTip(@"Below, you fill find options on how to run this report. If you click the ""Run,"" ""Download as Pdf,"" or other run button, the report will run. You may also save all the choices you selected above as a 'template' so you can use it in the future. This will save you from having to re-enter all your choices the next time you want to run this report."),							
							FieldConfiguration.CheckBox("UpdateTemplate").WithQuickTip(@"If you check this box and then hit the ""Run"" or ""Download as Pdf"" buttons, the template you currently have loaded will be updated with the latest values you entered above for the report parameters. Do not check this box if you intend to save a brand new template, check this box only if you intend to update the existing (and currently loaded) template.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ReportParameterTemplateID",  Value = "null", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
							new FieldSetConfiguration {
								Label = LabelConfiguration.TextOnly("<span class='icon-save'></span> Click here to save selections as a template"),
								Collapsed = true,
								CssClass = "tw-save-new-template-fieldset-wrapper",
								Items = new List<LayoutFieldConfiguration> {
									new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
										FieldConfiguration.TextBox("ReportParameterTemplateTitle").WithCssClass("tw-new-template-title-field"),
										FieldConfiguration.Button("SaveNewTemplate").WithCssClass("tw-wide-apply-and-save-button"),
									}).WithCssClass("tw-save-new-template-wrapper")
								}
							},
							ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration> {
								FieldConfiguration.Button("Run").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = true, Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = true, Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("Publish").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowPublish", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("ExportToExcel").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowExcel", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
							}).WithCssClass("tw-report-action-buttons-row")
						}).WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = "ReportType", Value = "null", Type = DataAwareChangeTypeEnum.NotDisplayWhenPropertyNameEqualsValue
						}) ,
					}
				};
			}
		}

		/// <summary>
		/// Full chooser with category, report and template pickers, instructions, the parameter
		/// grid and the action buttons. Reactions keep the report-dependent fields in step with the
		/// current selection.
		/// </summary>
		public LayoutConfiguration ChooserForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "CHOOSERFORM",
					IgnoreDirty = true,
					DataFields = new List<String> {
						"ReportCategoryCode", "ReportType", "ReportParameters", "Instructions", "ReportTitle", "HidePreview", "ShowPublish", "ShowExcel",
						"ShowLaunchGrid", "LaunchGridViewName", "LaunchGridStateCommand", "ReportParameterTemplateID", "UpdateTemplate", "ReportParameterTemplateTitle"
					},
					TopToolbar = AddHelpIf("CHOOSERFORM", new List<ToolbarItemConfiguration> {
					}),
					Label = LabelConfiguration.TextOnly("Report Viewer"),

					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ReportCategoryCode").WithSize(SizeConfiguration.WidthValue(300)),
						FieldConfiguration.Auto("ReportType").WithSize(SizeConfiguration.WidthValue(300)).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportCategoryCode", Value = "", Type = DataAwareChangeTypeEnum.NotDisplayWhenPropertyNameEqualsValue }),
						FieldConfiguration.Auto("ReportParameterTemplateID").WithSize(SizeConfiguration.WidthValue(300)).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportType", Value = "null", Type = DataAwareChangeTypeEnum.NotDisplayWhenPropertyNameEqualsValue }),
						FieldConfiguration.TemplateField("InstructionsTemplate"),
						new BoxFormConfiguration
						{
							Label = LabelConfiguration.TextOnly("Report Parameters"),
							Items = new List<LayoutFieldConfiguration>
							{
								(SubviewConfiguration.Simple("Report Parameters", typeof(DevExpressReportParameters), "GRID")
								.WithSize(SizeConfiguration.WidthValue(600)).WithPropertyName("ReportParameters")
								.WithDataAwareness(
									new DataAwareChangeConfiguration { PropertyName = "ReportType,ReportParameterTemplateID", Type = DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges })).WithLabel(LabelConfiguration.TextOnly("null")),
							}
						},
						ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
							FieldConfiguration.TemplateField(@"<span style='display: inline-block; margin: 5px 0; font-size: 15px; font-weight: bold;'>Run Report OR Save As Template For Future Use</span>")
								.WithQuickTip(@"Below, you fill find options on how to run this report. If you click the ""Run,"" ""Download as Pdf,"" or other run button, the report will run. You may also save all the choices you selected above as a 'template' so you can use it in the future. This will save you from having to re-enter all your choices the next time you want to run this report."),							
							FieldConfiguration.Auto("UpdateTemplate").WithDataAwareness(new DataAwareChangeConfiguration {PropertyName = "ReportParameterTemplateID",  Value = "null", Type =  DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }).WithQuickTip(@"If you check this box and then hit the ""Run"" or ""Download as Pdf"" buttons, the template you currently have loaded will be updated with the latest values you entered above for the report parameters. Do not check this box if you intend to save a brand new template, check this box only if you intend to update the existing (and currently loaded) template."),
							new FieldSetConfiguration {
								Label = LabelConfiguration.TextOnly("<span class='icon-save'></span> Click here to save selections as a template"),
								Collapsed = true,
								CssClass = "tw-save-new-template-fieldset-wrapper",
								Items = new List<LayoutFieldConfiguration> {
									new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
										FieldConfiguration.TextBox("ReportParameterTemplateTitle").WithCssClass("tw-new-template-title-field"),
										FieldConfiguration.Button("SaveNewTemplate").WithCssClass("tw-wide-apply-and-save-button"),
									}).WithCssClass("tw-save-new-template-wrapper")
								}
							},
							ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration> {
								FieldConfiguration.Button("Run").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = true, Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = true, Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("Publish").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowPublish", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
								FieldConfiguration.Button("ExportToExcel").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowExcel", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
							}).WithCssClass("tw-report-action-buttons-row")
						}).WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = "ReportType", Value = "null", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue
						}) 
					},
					Reactions = new List<ReactionConfiguration>
					{
						new ReactionConfiguration
						{
							// Any change of category maps, through the * entry, to ReportType set
							// to the string null, so a report from the previous category does not
							// stay selected.
							Trigger = new ReactionTriggerConfiguration(new String[0])
							{
								PropertyNames = new List<String> { "ReportCategoryCode" },
								TriggerOn = ReactionTriggerConfiguration.ReactionTriggerEnum.DataChange
							},
							LocalResult = new List<LocalResultConfiguration> { new LocalResultConfiguration("ReportCategoryCode",
							new ReactionResultDictionary().Add("*", "ReportType", "null")) }
						},
						new ReactionConfiguration
						{
							Trigger = new ReactionTriggerConfiguration(new String[0])
							{
								PropertyNames = new List<String> { "ReportType" },
								TriggerOn = ReactionTriggerConfiguration.ReactionTriggerEnum.DataChange
							},
							TemplateRefreshes = new List<String> { "InstructionsTemplate" },
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("UpdateInstructions", (p) =>
							{
								// Recomputes instructions, title and button flags for the newly
								// chosen report. With no report selected, it returns empty
								// instructions, an empty title, the Run button shown and Publish
								// hidden.
								String reportType = p.GetValueOr<String>("ReportType", null);
								String instructions = "";
								String title = "";
								Boolean showRunButton = true;
								Boolean showPublishButton = false;
								// ReportType can hold the literal text null after the category
								// reaction, so that text is treated the same as no selection.
								if(String.IsNullOrEmpty(reportType) == false && reportType != "null")
								{
									Boolean isStandard;
									var report = DevExpressReportHelper.LoadReport(reportType, out isStandard);
									DevExpressReportWrapper devExpressReport = report as DevExpressReportWrapper;
									if(devExpressReport != null)
									{
										instructions = devExpressReport.Instructions;
										title = devExpressReport.CalculateTitle(p);
										// Run is shown when the report does not hide its preview
										// button.
										showRunButton = !devExpressReport.HidePreviewButon;
										showPublishButton = devExpressReport.CanPublish;
									}
								}
								
								//we need to provide a reaction result here so we ensure the Instructions property is set back to the client
					            return new { Instructions = instructions, ReportTitle = title, ShowRunButton = showRunButton, ShowPublishButton = showPublishButton };
							})				
						}	
					}
				};
			}
		}

		/// <summary>
		/// Minimal form for the SINGLE state: instructions, the parameter grid refreshed on a
		/// ReportType change, and the Run, Download as Pdf and Export to Excel buttons, with no
		/// templates or filters.
		/// </summary>
		public LayoutConfiguration SingleForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "SINGLEFORM",
					IgnoreDirty = true,
					DataFields = new List<String> {
						"ReportType", "ReportParameters", "Instructions", "ReportTitle", "HidePreview", "ShowExcel"
					},
					Padding = 25,
					Label = LabelConfiguration.TextOnly("Reports"),
					TopToolbar = new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("Close")
					},

					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("InstructionsTemplate"),
						new BoxFormConfiguration
						{
							Label = LabelConfiguration.TextOnly("Report Parameters"),
							Items = new List<LayoutFieldConfiguration>
							{
								 (SubviewConfiguration.Simple("Report Parameters", typeof(DevExpressReportParameters), "GRID")
								.WithSize(SizeConfiguration.WidthValue(600)).WithPropertyName("ReportParameters")
								.WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportType", Type =  DataAwareChangeTypeEnum.RefreshWhenPropertyNameChanges } )).WithLabel(LabelConfiguration.TextOnly("null"))
							}
						},
						FieldConfiguration.Button("Run").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HidePreview", Value = true, Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
						FieldConfiguration.Button("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ReportType", Value = "", Type = DataAwareChangeTypeEnum.HideWhenPropertyNameEqualsValue }),
						FieldConfiguration.Button("ExportToExcel").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowExcel", Value = "true", Type = DataAwareChangeTypeEnum.DisplayWhenPropertyNameEqualsValue }),
					}
				};
			}
		}

		/// <summary>
		/// Turns the external filter choices in p into config objects keyed PrimarySystemFilter,
		/// PrimaryCustomFilter, SecondarySystemFilter and SecondaryCustomFilter. A side is skipped
		/// unless its Show flag is true, and only the chosen kind is built. Example:
		/// PrimaryFilterShow true, PrimaryFilterChoice SystemFilter and an empty
		/// PrimarySystemFilterID add no primary entry.
		/// </summary>
		public static ParameterDictionary AttachFilters(ParameterDictionary p)
		{
			ParameterDictionary externalFilterParameters = new ParameterDictionary();
			Boolean primaryFilter = p.GetValueOr<Boolean>("PrimaryFilterShow", false);
			if (primaryFilter)
			{
				// A missing choice defaults to None, which matches neither branch, so nothing is
				// added for that side.
				var primaryFilterChoice = p.GetValueOr<String>("PrimaryFilterChoice", "None");
				if (primaryFilterChoice == "SystemFilter")
				{
					var filterConfig = new ReportSystemFilterConfig
					{
						SystemFilterID = p.GetValueOr<String>("PrimarySystemFilterID", null),
						RuntimeParameters = p.GetValueOr<ParameterDictionary>("PrimarySystemFilterParameters", null),
					};
					// The config is added only when a system filter ID is set; its runtime
					// parameters may be null.
					if (!String.IsNullOrEmpty(filterConfig.SystemFilterID)) externalFilterParameters["PrimarySystemFilter"] = filterConfig;
				}
				else if (primaryFilterChoice == "CustomFilter")
				{
					
					// Starts as an empty list so the fallback can add to it. If reading the value
					// as a list throws, the assignment never happens and this empty list remains.
					List<ParameterDictionary> primaryCustomFilterParameters = new List<ParameterDictionary>();
					try
					{
						// A missing key yields null here, which leaves RuntimeParameters null; the
						// copy loop below checks for that.
						primaryCustomFilterParameters = p.GetValueOr<List<ParameterDictionary>>("PrimaryCustomFilterParameters", null);
					}
					catch
					{ 
						//sometimes, parameters are stored as a ParameterDictionary of ParameterDictionaries if we were never able to convert the list to an explicit cast
						try
						{
							// Fallback for a value stored as one dictionary, which is wrapped as a
							// single entry. If this also throws, the list stays empty and the
							// filter is passed with no runtime parameters.
							Dictionary<String, object> primaryCustomFilterParametersDictionary = p.GetValueOr<Dictionary<String, object>>("PrimaryCustomFilterParameters", null);
							primaryCustomFilterParameters.Add(new ParameterDictionary(primaryCustomFilterParametersDictionary));
						}
						catch
						{ 
							
						}
					}

					// FilterID falls back to Guid.Empty when the key is missing, and that value
					// means no custom filter was chosen.
					var filterConfig = new ReportCustomFilterConfig
					{
						FilterID = p.GetValueOr<Guid>("PrimaryCustomFilterID", Guid.Empty),
						RuntimeParameters = primaryCustomFilterParameters,
					};
					// Only a real filter ID adds the PrimaryCustomFilter entry; otherwise any
					// runtime parameters are dropped.
					if (filterConfig.FilterID != Guid.Empty)
					{
						//look through any DateTimeValues, NumberValues, or TextValues and copy them into Values if they exist and Values was empty
						if (filterConfig.RuntimeParameters != null)
						{
							foreach (ParameterDictionary rtp in filterConfig.RuntimeParameters)
							{
								// TextValue is tried first, then DateTimeValue, then NumberValue,
								// each used only when the earlier one yields nothing. The result
								// is copied into Value only when Value is empty, so a Value
								// already entered is never overwritten.
								String possibleValue = rtp.GetValueOr<String>("TextValue", rtp.GetValueOr<String>("DateTimeValue", rtp.GetValueOr<String>("NumberValue", null)));
								String currentValue = rtp.GetValueOr<String>("Value", null);
								if (String.IsNullOrEmpty(possibleValue) == false && String.IsNullOrEmpty(currentValue))
								{
									rtp["Value"] = possibleValue;
								}
							}
						}

						externalFilterParameters["PrimaryCustomFilter"] = filterConfig;
					}
				}
			}

			// The secondary side follows the same rules as the primary side, reading the
			// Secondary-prefixed keys.
			Boolean secondaryFilter = p.GetValueOr<Boolean>("SecondaryFilterShow", false);
			if (secondaryFilter)
			{
				var secondaryFilterChoice = p.GetValueOr<String>("SecondaryFilterChoice", "None");
				// A system choice with an empty SecondarySystemFilterID adds nothing.
				if (secondaryFilterChoice == "SystemFilter")
				{
					var filterConfig = new ReportSystemFilterConfig
					{
						SystemFilterID = p.GetValueOr<String>("SecondarySystemFilterID", null),
						RuntimeParameters = p.GetValueOr<ParameterDictionary>("SecondarySystemFilterParameters", null),
					};
					if (!String.IsNullOrEmpty(filterConfig.SystemFilterID)) externalFilterParameters["SecondarySystemFilter"] = filterConfig;
				}
				else if (secondaryFilterChoice == "CustomFilter")
				{
					// Empty start for the same reason as on the primary side: the catch path adds
					// to it when the list read throws.
					List<ParameterDictionary> seondaryCustomFilterParameters = new List<ParameterDictionary>();
					try
					{
						seondaryCustomFilterParameters = p.GetValueOr<List<ParameterDictionary>>("SecondaryCustomFilterParameters", null);
					}
					catch
					{
						//sometimes, parameters are stored as a ParameterDictionary of ParameterDictionaries if we were never able to convert the list to an explicit cast
						try
						{
							// The single-dictionary fallback wraps the value as one entry; a
							// second failure leaves the list empty.
							Dictionary<String, object> secondaryCustomFilterParametersDictionary = p.GetValueOr<Dictionary<String, object>>("SecondaryCustomFilterParameters", null);
							seondaryCustomFilterParameters.Add(new ParameterDictionary(secondaryCustomFilterParametersDictionary));
						}
						catch
						{ 

						}
					}

					var filterConfig = new ReportCustomFilterConfig
					{
						FilterID = p.GetValueOr<Guid>("SecondaryCustomFilterID", Guid.Empty),
						RuntimeParameters = seondaryCustomFilterParameters,
					};
					// Guid.Empty means no secondary custom filter, so no SecondaryCustomFilter
					// entry is added.
					if (filterConfig.FilterID != Guid.Empty)
					{
						//look through any DateTimeValues, NumberValues, or TextValues and copy them into Values if they exist and Values was empty
						if (filterConfig.RuntimeParameters != null)
						{
							foreach (ParameterDictionary rtp in filterConfig.RuntimeParameters)
							{
								// Same value promotion as on the primary side: TextValue, then
								// DateTimeValue, then NumberValue, copied into Value only when
								// Value is empty.
								String possibleValue = rtp.GetValueOr<String>("TextValue", rtp.GetValueOr<String>("DateTimeValue", rtp.GetValueOr<String>("NumberValue", null)));
								String currentValue = rtp.GetValueOr<String>("Value", null);
								if (String.IsNullOrEmpty(possibleValue) == false && String.IsNullOrEmpty(currentValue))
								{
									rtp["Value"] = possibleValue;
								}
							}
						}

						externalFilterParameters["SecondaryCustomFilter"] = filterConfig;
					}
				}
			}

			// Empty when neither side is shown or has a usable choice, in which case
			// ApplyDictionary in ExportToExcel adds nothing.
			return externalFilterParameters;
		}
	}
}
