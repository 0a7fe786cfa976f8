/*
 * Lists completed lead applications for one chosen form and completed-date range, and renders a
 * fresh multipart-form report for a selected application into the document store. The
 * CreateOfficialCopies state opens CreateOfficialCopiesForm with default dates. The form's four
 * inputs feed LeadApplicationsSubView, which is refreshed through data awareness. The subview
 * grid's toolbar runs CreateOfficialCopiesAction on the selected row's LeadApplicationID. The
 * subview returns nothing until the agreement box is ticked and both dates and a form are
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;

namespace Galsanex.Platform.Application.Views {
	public class CreateOfficialLeadApplicationCopiesUtility : ViewConfiguration {

		/// <summary>
		/// The subview query returns null while this is false, so no rows can be selected before it
		/// is ticked.
		/// </summary>
		[DataField]
		[NiceName("I verify that I have read the instructions and understand the risks of creating 'Official Copies' from the 'Unofficial' forms below.")]
		public bool LiabilityAgreement { get; set; }

		[DataField]
		[Searchable]
		[Sortable]
		[NiceName( "Lead" )]
		public string LeadTitle { get; set; }

		[DataField]
		[Sortable]
		[Common.Lib.Application.ManagedDate]
		public string CompletedOn { get; set; }

		[NiceName( "Date Of Application" )]
		[Sortable]
		[DataField]
		[Common.Lib.Application.ManagedDate]
		[Common.Lib.DatetimeDisplay( Display = DatetimeDisplayEnum.Date )]
		public virtual string DateOfApplication { get; set; }

		[DataField]
		[NiceName( "Responsible Person" )]
		public string ResponsiblePersonName { get; set; }

		/// <summary>
		/// Chosen through an autocomplete picklist; the subview treats both a missing value and
		/// Guid.Empty as "no form chosen".
		/// </summary>
		[DataField]
		[Common.Lib.Application.IsRequired]
		[NiceName( "Lead Application Form" )]
		[PicklistField( PicklistName = typeof( MultiPartFormsForApplicationPickList ), Mode = PicklistMode.AutoCompleteJQ )]
		public Guid MultiPartFormID { get; set; }

		[DataField]
		[NiceName( "Lead Application Form" )]
		public string MultiPartFormTitle { get; set; }

		/// <summary>
		/// Kept as a string and passed unchanged to GetAllWithDateRange together with
		/// FilterEndDate.
		/// </summary>
		[DataField]
		[NiceName("Completed Date Range Begin")]
		[Common.Lib.Application.IsRequired]
		[Common.Lib.Application.ManagedDate]
		public string FilterBeginDate { get; set; }

		[DataField]
		[Common.Lib.Application.IsRequired]
		[NiceName("Completed Date Range End")]
		[Common.Lib.Application.ManagedDate]
		public string FilterEndDate { get; set; }

		[NiceName( "Has Saved PDF File" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay( "Yes", "No", "unknown" )]
		[Common.Lib.Application.NewValue( false )]
		public virtual bool HasSavedPDFFile { get; set; }

		/// <summary>
		/// The only value the create action reads; it identifies the application whose report is
		/// rendered.
		/// </summary>
		[DataField]
		[Common.Lib.Application.IsRequired]
		[NiceName( "Lead Application" )]
		public Guid LeadApplicationID { get; set; }

		/// <summary>
		/// Entry state whose layout is CreateOfficialCopiesForm; its method supplies default values
		/// when the view opens.
		/// </summary>
		public StateConfiguration CreateOfficialCopies {
			get {
				return new StateConfiguration() {
					Command = "CreateOfficialCopies",
					LayoutCommand = "CreateOfficialCopiesForm",
					Method = MethodConfiguration.LambdaMethod( ( p ) => {
						// One year back plus one day, so the range covers the last year including
						// today; this earlier date is placed first in the tuple even though the
						// variable is named endDate.
						var endDate = DateTime.Now.Date.AddYears(-1).AddDays(1).ToProperString();
						var beginDate = DateTime.Now.Date.ToProperString();

						return new Tuple<string, string>( endDate, beginDate );
					} )
				};
			}
		}

		/// <summary>
		/// Backs the grid inside the main form; it reruns whenever the watched input fields get
		/// valid data.
		/// </summary>
		public StateConfiguration LeadApplicationsSubView {
			get {
				return new StateConfiguration {
					Command = "LeadApplicationsSubView",
					LayoutCommand = "LeadApplicationsSubViewForm",
					OperatingOnTypes = new List<Type> { typeof( LeadApplication ) },
					Method = MethodConfiguration.LambdaMethod( ( p ) => {
						// Each guard below returns null rather than an empty list, so the subview
						// stays empty until every required input is present.
						var agreedToLiability = p.GetValueOr("LiabilityAgreement", false);
						if (!agreedToLiability)
							return null;

						var filterBeginDate = p.GetValueOr<string>("FilterBeginDate", null);
						if (string.IsNullOrEmpty(filterBeginDate))
							return null;

						var filterEndDate = p.GetValueOr<string>("FilterEndDate", null);
						if (string.IsNullOrEmpty(filterEndDate))
							return null;

						// Query modifiers come from the request, so grid search and sorting apply
						// alongside the added form filter.
						var qm = p.GetQueryModifiers();
						var mpfID = p.GetValueOr<Guid?>( "MultiPartFormID", null );
						if ( mpfID == null || mpfID == Guid.Empty )
							return null;

						// The form ID is passed as a string-valued column filter of type
						// System.Guid, restricting results to instances of that form.
						qm.AddColumnFilter( new ColumnFilter( "MultiPartFormID", "System.Guid", mpfID.Value.ToString() ) );
						var apps = LeadApplication.App.GetAllWithDateRange(filterBeginDate, filterEndDate, qm).ToList();

						var filteredApps = new List<LeadApplication.Full>();
						// Makes one document lookup per application; it keeps only applications
						// whose form instance already has a pressed document ID that is neither
						// null nor empty.
						foreach ( var app in apps ) {
							var hasPDF = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID( app.MultiPartFormInstanceID );
							if ( hasPDF != null && hasPDF != Guid.Empty )
								filteredApps.Add( app );
						}
						return filteredApps;
					} )
				};
			}
		}

		/// <summary>
		/// Referenced by name from the main form's top toolbar.
		/// </summary>
		public ActionConfiguration Close {
			get {
				return ActionLibrary.Close( "Close", "Cancel" );
			}
		}

		/// <summary>
		/// Marked as a data change and guarded by a confirmation dialog; it needs a grid selection
		/// to be enabled.
		/// </summary>
		public ActionConfiguration CreateOfficialCopiesAction {
			get {				
				return new ActionConfiguration {
					Command = "CreateOfficialCopiesAction",
					CausesDataChange = true,
					OperatingOnTypes = new List<Type> { typeof( LeadApplication ) },
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					Confirmation = new ConfirmationConfiguration() {
						Title = "Create Official Copies?",
						Message = "Are you sure you want to create official copies of the selected unofficial forms?"
					},
					Label = LabelConfiguration.TextAndIcon( "Create Official Copies", "tw-icon-save" ),
					Method = MethodConfiguration.LambdaMethod( ( p ) => {
						// A missing or empty ID skips all work and returns null, so no document is
						// written.
						var appID = p.GetValueOr<Guid?>("LeadApplicationID", null);

						if ( appID != null && appID != Guid.Empty ) {
							var app = LeadApplication.App.GetFull( appID.Value );
							var reportDict = new Dictionary<string, string>();
							var rp = new ParameterDictionary();
							// The report type travels as its full type name in rp, which
							// SetupAndPrepareReportForRun uses to build the report.
							var reportType = typeof( MultiPartFormsReport ).GetFullName();
							rp[ "ReportType" ] = reportType;

							var lead = Lead.App.GetFull( app.LeadID );

							// These string copies of the IDs go to WriteReportToDocuments as
							// document metadata. rp receives the instance ID as a Guid for the
							// report itself.
							reportDict["LeadID"] = app.LeadID.ToString();
							reportDict["LeadApplicationID"] = app.LeadApplicationID.ToString();
							reportDict["MultiPartFormID"] = app.MultiPartFormID.ToString();
							reportDict["MultiPartFormInstanceID"] = app.MultiPartFormInstanceID.ToString();
							rp["MultiPartFormInstanceID"] = app.MultiPartFormInstanceID;
							
							// Placeholder {5} ("Application") comes after the term title, which
							// gives a title like "First Last Term Application - <short date>
							// <short time>".
							var documentTitle = string.Format( "{0} {1} {2} {5} - {3} {4}", lead.Firstname, lead.Lastname, lead.SuperTermTitle, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), "Application" );

							// The same pieces are joined with no separators. Spaces are then
							// stripped, and MakeValidFileName cleans the result, because short
							// date and time strings can hold characters such as '/' or ':'.
							var documentfileName = string.Format( "{0}{1}{2}{5}-{3}_{4}", lead.Firstname, lead.Lastname, lead.SuperTermTitle, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), "Application" );
							documentfileName = FileHelper.MakeValidFileName( documentfileName.Replace( " ", string.Empty ) );

							var report = DevExpressReportHelper.SetupAndPrepareReportForRun( reportType, rp );
							// If setup yields no report, control falls through to return null and
							// nothing is stored.
							if ( report != null ) {
								// Sets the metadata type recorded for the stored document; it
								// differs from the "LEADREPORT" category passed on the write
								// below.
								report.DocumentMetaDataReportType = "LEADAPPLICATIONREPORT";
								// Generates the report pages before they are written out; without
								// this step the write would have no rendered content to save.
								report.CreateDocument();

								return DevExpressReportHelper.WriteReportToDocuments( report, "LEADREPORT", documentTitle, documentfileName, reportDict );
							}
						}

						return null;
					} )
				};
			}
		}

		/// <summary>
		/// Rendered as raw HTML at the top of the main form through a template field.
		/// </summary>
		[TemplateField]
		public string Instructions {
			get {
				return "<h2>Instructions</h2> " +
						"<i class='icon-warning'></i> (1) Before proceeding and creating 'Official' copies below, it is important to understand " +
						"that if an admin at your school has made any changes to the questions on the form AFTER it was sent to users " +
						"(e.g., parents), then those changes will appear on any 'Official' copies of the form you create. This may mean that " +
						"answers on the 'Official' forms you create may differ from those provided by users." +
						"<br />(2) 'Official' copies can be created only for forms that have been completed by users." +
						"<br />(3) Once you create an 'Official' copy of a form, it cannot be overridden unless you send the form back to the user to have them resubmit it." +
						"<br /><em>Please proceed with caution</em>." +
						"<br /><br /><span style='color: red'>*</span>Forms will appear after all required items below are completed" +
						"<br /><br />";
			}
		}

		/// <summary>
		/// Main layout. ListenForDataChanges lets edits to the listed fields reach the subview. Its
		/// data-awareness entry reloads the grid once LiabilityAgreement, both dates and
		/// MultiPartFormID hold valid data, and masks the grid while loading.
		/// </summary>
		public LayoutConfiguration CreateOfficialCopiesForm {
			get {
				return new FormConfiguration() {
					LayoutCommand = "CreateOfficialCopiesForm",
					DataFields = new List<string> { "LiabilityAgreement", "MultiPartFormID", "FilterBeginDate", "FilterEndDate", "LeadApplicationID" },
					Label = LabelConfiguration.TextOnly( "Create Official Application Copies Utility" ),
					ListenForDataChanges = true,
					IgnoreDirty = true,
					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action( "Close" ) },
					CssClass = "tw-create-official-copies-utility-view-wrapper",
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.TemplateField( Instructions ),
						FieldConfiguration.Auto("MultiPartFormID"),
						new FH( new FFH() {
							FieldConfiguration.Auto("FilterBeginDate"),
							FieldConfiguration.Auto("FilterEndDate")
						} ),
						FieldConfiguration.TemplateField("<div><span style='font-size: 14px; font-weight: bold;'>Verification Required<span style='color: red; font-size: 11px; position: relative; top: -3px;'>*</span></span><br /></div>"),
						FieldConfiguration.Auto("LiabilityAgreement"),

						SubviewConfiguration.Simple( "Lead Applications Without Official Copies", typeof( CreateOfficialLeadApplicationCopiesUtility ), "LeadApplicationsSubView" )
							.WithPropertyName("Summary")
							.WithDataAwareness( new DataAwareChangeConfiguration() {
								PropertyName = "LiabilityAgreement,FilterBeginDate,FilterEndDate,MultiPartFormID",
								Type = DataAwareChangeTypeEnum.GotValidData
							} )
							.WithMasking()
					}
				};
			}
		}

		/// <summary>
		/// Grid layout for the subview. LeadApplicationID is in the data fields but not in the
		/// columns, so it rides along with each row for the create action to read.
		/// </summary>
		public LayoutConfiguration LeadApplicationsSubViewForm {
			get {
				return new FormConfiguration() {
					LayoutCommand = "LeadApplicationsSubViewForm",
					DataFields = new List<string> { "LeadTitle", "DateOfApplication",
										"CompletedOn", "ProgressMode",
										"ResponsiblePersonName", "MultiPartFormTitle", "LeadApplicationID" },

					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action( "CreateOfficialCopiesAction" ), ToolbarItemConfiguration.Search },
					ListenForDataChanges = true,
					IgnoreDirty = true,
					CssClass = "tw-create-official-copies-subview-wrapper",

					Items = new List<LayoutFieldConfiguration> {
						new GridConfiguration() {
							// Widths are given per column. Only five of the listed data fields are
							// shown as columns.
							ColumnSetup = new List<GridColumnConfiguration> {
								GridColumnConfiguration.Simple("LeadTitle", 100),
								GridColumnConfiguration.Simple("DateOfApplication", 80),
								GridColumnConfiguration.Simple("CompletedOn", 80),
								GridColumnConfiguration.Simple("ResponsiblePersonName", 100),
								GridColumnConfiguration.Simple("MultiPartFormTitle", 120)
							}
						}
					}
				};
			}
		}
	}
}
