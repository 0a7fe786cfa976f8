/*
 * Configures an admin view that launches evaluation-matrix imports and exports. Its MAIN state
 * fills the single TermID field from the current term and shows the MAINFORM layout. That form has
 * eight buttons, each opening one of the view links in a separate window. Row-based links target
 * EvaluationMatrixReconcileView and column-based links target
 * EvaluationMatrixColumnarReconcileView. Each of the two target views gets the same four commands,
 * for single-course or whole-term export and import. Three more forms carry their own layout
 * commands, and all four forms share the Close toolbar action.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
	public class EvaluationMatrixReconcileLauncherView : ViewConfiguration
	{
		#region Fields
		/// <summary>
		/// Nullable, so the field can stay empty when no term is chosen. MainForm binds it through
		/// nameof(TermID), so renaming the property keeps that binding in step.
		/// </summary>
		[DataField,NiceName("Term"),PicklistField(PicklistName = typeof(Term.TermPickList))]
		public Guid? TermID { get; set; }
		#endregion

		#region States - Singleton
		/// <summary>
		/// Every getter in this class builds a fresh configuration object on each access, so
		/// nothing is cached or shared between calls.
		/// </summary>
		public StateConfiguration Main
        {
			get
            {
				// LayoutCommand MAINFORM ties this state to the MainForm layout, which declares
				// the same layout command.
				StateConfiguration state = new StateConfiguration()
				{
					Command = "MAIN",
					Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
					{
						// The current term is read each time the method runs, so the form opens on
						// whatever term is current at that moment.
						var val = CurrentTerm.GetValue();
						// The anonymous object's member is named TermID to match the TermID data
						// field that MainForm lists.
						return new { TermID = val };
					})),
					LayoutCommand = "MAINFORM"
				};
				return state;
            }
        }


		#region ViewLauncher States
		/// <summary>
		/// Row-based single-course export, opening EvaluationMatrixReconcileView with its
		/// EXPORTMAIN command in a new window.
		/// </summary>
		public ViewLinkConfiguration ExportSingleByRow
        {
			get
            {  
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixReconcileView),
					Command = "EXPORTMAIN",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
        }
		/// <summary>
		/// Same target view as ExportSingleByRow, but with the EXPORTTERM command to export all
		/// courses in the term.
		/// </summary>
		public ViewLinkConfiguration ExportTermByRow
		{
			get
            {  
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixReconcileView),
					Command = "EXPORTTERM",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
        }


		/// <summary>
		/// Row-based single-course import; only the IMPORTMAIN command differs from the export
		/// links for this view.
		/// </summary>
		public ViewLinkConfiguration ImportSingleByRow
		{
			get
			{
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixReconcileView),
					Command = "IMPORTMAIN",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}
		/// <summary>
		/// Row-based whole-term import, sending the IMPORTTERM command to
		/// EvaluationMatrixReconcileView.
		/// </summary>
		public ViewLinkConfiguration ImportTermByRow
		{
			get
			{
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixReconcileView),
					Command = "IMPORTTERM",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}

		/// <summary>
		/// The column-based links mirror the four row-based ones, using the same commands but
		/// targeting EvaluationMatrixColumnarReconcileView. This one exports a single course.
		/// </summary>
		public ViewLinkConfiguration ExportSingleByColumn
		{
			get
			{  
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixColumnarReconcileView),
					Command = "EXPORTMAIN",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}
		/// <summary>
		/// Column-based whole-term export, with the EXPORTTERM command.
		/// </summary>
		public ViewLinkConfiguration ExportTermByColumn
		{
			get
			{  
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixColumnarReconcileView),
					Command = "EXPORTTERM",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}

		/// <summary>
		/// Column-based single-course import, with the IMPORTMAIN command.
		/// </summary>
		public ViewLinkConfiguration ImportSingleByColumn
		{
			get
			{
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixColumnarReconcileView),
					Command = "IMPORTMAIN",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}
		/// <summary>
		/// Column-based whole-term import, with the IMPORTTERM command.
		/// </summary>
		public ViewLinkConfiguration ImportTermByColumn
		{
			get
			{
				ViewLinkConfiguration link = new ViewLinkConfiguration()
				{
					ViewName = typeof(EvaluationMatrixColumnarReconcileView),
					Command = "IMPORTTERM",
					Launch = LaunchConfiguration.Window
				};
				return link;
			}
		}
		#endregion

		#region ActionOnly States
		public ActionConfiguration Close
		{
			// Every form in this class puts this action on its top toolbar by the string "Close",
			// so that string must match the property name.
			get => ActionLibrary.Close("Close", "Cancel");
		}
		#endregion

		#endregion

		#region Layouts - Forms
		public LayoutConfiguration MainForm
		{
			get
            {
				// The layout is one horizontal row holding two fieldsets, column-based first and
				// row-based second. Each holds a short description, an Exports fieldset and an
				// Imports fieldset of two buttons each.
				var form = new FormConfiguration()
				{
					DataFields = new List<string>() { nameof(TermID) },
					Items = new List<LayoutFieldConfiguration>() {
						new Horizontal(new FFH()
                        { 
							new FieldSetConfiguration()
                            {
								// Each button's first argument is the exact name of a link
								// property above. For example, "ExportSingleByColumn" opens the
								// columnar view with EXPORTMAIN. Renaming a property therefore
								// means changing the matching string here as well.
								Label = LabelConfiguration.TextOnly("Column-Based"),
								Items = new List<LayoutFieldConfiguration>() {
									FieldConfiguration.TemplateField("Column-Based imports/exports have a single row per student and each Matrix Item has its own column."),
									new FieldSetConfiguration()
									{
										Label = LabelConfiguration.TextOnly("Exports"),
										Items = new List<LayoutFieldConfiguration>() {
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ExportSingleByColumn", LabelConfiguration.Html("Export Single Course"))
											}),
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ExportTermByColumn", LabelConfiguration.Html("Export All Courses in Term"))
											}),
										}
									},
									new FieldSetConfiguration()
									{
										Label = LabelConfiguration.TextOnly("Imports"),
										Items = new List<LayoutFieldConfiguration>()
										{
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ImportSingleByColumn", LabelConfiguration.Html("Import Single Course"))
											}),
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ImportTermByColumn", LabelConfiguration.Html("Import All Courses in Term"))
											}),
										}
									}
								}
							},
							new FieldSetConfiguration()
                            {
								Label = LabelConfiguration.TextOnly("Row-Based"),
								Items = new List<LayoutFieldConfiguration>() {
									FieldConfiguration.TemplateField("Row-Based imports/exports have a row for each Student + Matrix Item."),
									new FieldSetConfiguration()
									{
										Label = LabelConfiguration.TextOnly("Exports"),
										Items = new List<LayoutFieldConfiguration>() {
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ExportSingleByRow", LabelConfiguration.Html("Export Single Course"))
											}),
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ExportTermByRow", LabelConfiguration.Html("Export All Courses in Term"))
											}),
										}
									},
									new FieldSetConfiguration()
									{
										Label = LabelConfiguration.TextOnly("Imports"),
										Items = new List<LayoutFieldConfiguration>()
										{
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ImportSingleByRow", LabelConfiguration.Html("Import Single Course"))
											}),
											new Horizontal(new FFH()
											{
												FieldConfiguration.Button("ImportTermByRow", LabelConfiguration.Html("Import All Courses in Term"))
											}),
										}
									}
								}
							}
						}),
					},
					LayoutCommand = "MAINFORM",
					Label = LabelConfiguration.TextOnly("Import/Export Evaluation Matrices"),
					IgnoreDirty = true,
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Close")
					}
				};
				return form;
			}
		}
		/// <summary>
		/// Data fields and editors are named by string here, not through nameof, so any rename must
		/// be made by hand. The form shows automatic editors for TermID and AssessmentPeriodID,
		/// followed by an ExportAll button.
		/// </summary>
		public LayoutConfiguration ExportTermForm
		{
			get
			{
				// EXPORTTERMFORM is the command that identifies this layout. IgnoreDirty is set
				// here as it is on each form in this class.
				var form = new FormConfiguration()
				{
					LayoutCommand = "EXPORTTERMFORM",
					DataFields = new List<string>() { "TermID", "AssessmentPeriodID" },
					Label = LabelConfiguration.TextOnly("Export Term Evaluations"),
					IgnoreDirty = true,
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("TermID"),
						FieldConfiguration.Auto("AssessmentPeriodID"),
						FieldConfiguration.Button("ExportAll")
					}
				};
				return form;
			}
		}

		/// <summary>
		/// Upload form for importing a single file. The Import button sits in its own horizontal
		/// row below the upload field.
		/// </summary>
		public LayoutConfiguration ImportMainForm
		{
			get
			{
				// ResultsMessage is listed as a data field so the template below can show it. Its
				// ReRender data awareness redraws the template whenever that property changes, so
				// results appear without reopening the form.
				var form = new FormConfiguration()
				{
					LayoutCommand = "IMPORTMAINFORM",
					DataFields = new List<string>() { "TermID", "ImportFile", "ResultsMessage" },
					Label = LabelConfiguration.TextOnly("Import Evaluations"),
					IgnoreDirty = true,
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.FileUpload("ImportFile"),
						new Horizontal(new FFH()
						{
							FieldConfiguration.Button("Import")
						}),
						FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration()
						{
							PropertyName = "ResultsMessage", Type = DataAwareChangeTypeEnum.ReRender
						})
					}
				};
				return form;
			}
		}
		/// <summary>
		/// Built the same way as ImportMainForm, with the same data fields and results template.
		/// Only the layout command, the label and the DoImportTerm button differ, so changes to the
		/// upload or results layout belong in both forms.
		/// </summary>
		public LayoutConfiguration ImportTermForm
		{
			get
			{
				// IMPORTTERMFORM is the command that identifies this layout, separate from
				// IMPORTMAINFORM even though the two forms have the same structure.
				var form = new FormConfiguration()
				{
					LayoutCommand = "IMPORTTERMFORM",
					DataFields = new List<string>() { "TermID", "ImportFile", "ResultsMessage" },
					Label = LabelConfiguration.TextOnly("Import Term Evaluations"),
					IgnoreDirty = true,
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.FileUpload("ImportFile"),
						new Horizontal(new FFH()
						{
							FieldConfiguration.Button("DoImportTerm")
						}),
						FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration()
						{
							PropertyName = "ResultsMessage",
							Type = DataAwareChangeTypeEnum.ReRender
						})
					}
				};
				return form;
			}
		}
		#endregion
	}
}
