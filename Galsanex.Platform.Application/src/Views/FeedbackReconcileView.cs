/*
 * Defines an admin view for exporting and importing course reflection feedback files, either for
 * one course and assessment period or for a whole term. Each of the four states opens a form by
 * its LayoutCommand string, which must match the LayoutCommand of one of the four form properties,
 * and seeds TermID from the client's current term. The forms bind the picklist and upload fields
 * declared at the top, and their buttons name the action properties. The actions hand the chosen
 * values to CourseFeedbackImportExport, which either returns a file to download or writes
 * ResultsMessage back into the form.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Net;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
	public class FeedbackReconcileView : ViewConfiguration
	{
		#region properties

		/// <summary>
		/// Root of the cascading picklists: both the course list and the term-wide assessment
		/// period list are filtered by the value chosen here, and every state preloads it from the
		/// current term.
		/// </summary>
		[DataField]
		[NiceName("Term")]
		[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Static)]
		public Guid? TermID { get; set; }

		/// <summary>
		/// Dynamic picklist keyed on TermID, so changing the term changes which courses are
		/// offered.
		/// </summary>
		[DataField]
		[NiceName("Course")]
		[PicklistField(PicklistName = typeof(CoursesInTermPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(TermID))]
		public Guid? CourseID { get; set; }

		/// <summary>
		/// Keyed on CourseID and holds the course-to-period link record; the single-course export
		/// reaches the actual assessment period through this record.
		/// </summary>
		[DataField]
		[NiceName("Assessment Period")]
		[PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(CourseID))]
		public Guid? CourseJoinAssessmentPeriodID { get; set; }

		/// <summary>
		/// Shares its display name with CourseJoinAssessmentPeriodID but is filtered by term rather
		/// than course; only the term-wide export form and ExportAll read it.
		/// </summary>
		[DataField]
		[NiceName("Assessment Period")]
		[PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(TermID))]
		public Guid? AssessmentPeriodID { get; set; }



		[DataField]
		public System.Web.HttpPostedFile ImportFile { get; set; }

		/// <summary>
		/// Filled by the import actions through ApplyParametersOnReturn and shown by the import
		/// forms' template field; marked DoNotEncode, so its text is rendered as given.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string ResultsMessage { get; set; }

		public StateConfiguration ExportMain
		{
			get
			{
				var s = new StateConfiguration();
				s.Command = "EXPORTMAIN";
				s.LayoutCommand = "EXPORTMAINFORM";
				// The lambda ignores its parameters and supplies only the initial TermID for the
				// export form.
				s.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var TermID = ClientSettings.CurrentTerm.GetValue();
					return new
					{
						TermID = TermID
					};
				});
				return s;
			}
		}

		public StateConfiguration ExportTerm
		{
			get
			{
				var s = new StateConfiguration();
				s.Command = "EXPORTTERM";
				s.LayoutCommand = "EXPORTTERMFORM";
				s.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var TermID = ClientSettings.CurrentTerm.GetValue();
					return new
					{
						TermID = TermID
					};
				});
				return s;
			}
		}

		public StateConfiguration ImportTerm
		{
			get
			{
				var s = new StateConfiguration();
				s.Command = "IMPORTTERM";
				s.LayoutCommand = "IMPORTTERMFORM";
				s.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var TermID = ClientSettings.CurrentTerm.GetValue();
					return new
					{
						TermID = TermID
					};
				});
				return s;
			}
		}

		public StateConfiguration ImportMain
		{
			get
			{
				var s = new StateConfiguration();
				s.Command = "IMPORTMAIN";
				s.LayoutCommand = "IMPORTMAINFORM";
				// Unlike the other states, this one also seeds ResultsMessage with an instruction,
				// so the template field has text before any import runs.
				s.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var TermID = ClientSettings.CurrentTerm.GetValue();
					return new
					{
						TermID = TermID,
						ResultsMessage = "Select a file and then click Import."
					};
				});
				return s;
			}
		}
		#endregion

		public ActionConfiguration Close
		{
			get { return ActionLibrary.Close("Close", "Cancel"); }
		}

		public ActionConfiguration Import
		{
			get
			{
				var a = new ActionConfiguration();
				a.Command = "IMPORT";
				a.Label = LabelConfiguration.TextAndIcon("Import", "tw-icon-save");
				a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				// Naming ResultsMessage here copies the value DoImport returns back into the form,
				// where the data-aware template field displays it.
				a.ApplyParametersOnReturn = new List<string> { nameof(this.ResultsMessage) };
				a.Method = MethodConfiguration.MethodInvoke(typeof(CourseFeedbackImportExport), nameof(CourseFeedbackImportExport.DoImport));
				return a;
			}
		}

		public ActionConfiguration DoImportTerm
		{
			get
			{
				var a = new ActionConfiguration();
				a.Command = "DOIMPORTTERM";
				a.Label = LabelConfiguration.TextAndIcon("Import Term", "tw-icon-save");
				a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				// Same return mapping as Import, so the term import reports its outcome through
				// the same ResultsMessage field.
				a.ApplyParametersOnReturn = new List<string> { nameof(this.ResultsMessage) };
				a.Method = MethodConfiguration.MethodInvoke(typeof(CourseFeedbackImportExport), nameof(CourseFeedbackImportExport.DoImportTerm));
				return a;
			}
		}

		public ActionConfiguration Export
		{
			get
			{
				var a = new ActionConfiguration();
				a.Command = "EXPORT";
				a.Label = LabelConfiguration.TextAndIcon("Export", "tw-icon-save");
				a.IsFileDownload = true;
				a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				a.Method = MethodConfiguration.MethodInvoke(typeof(CourseFeedbackImportExport), nameof(Galsanex.Platform.Application.CourseFeedbackImportExport.ExportSingleFile));
				// Supplies the values substituted into the {{...}} placeholders of
				// DownloadFilename; if the term, course or link record is missing it returns null
				// instead of looking anything up.
				a.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod((p =>
				{
					Guid? termID = p.GetValueOr<Guid?>(nameof(TermID), null);
					Guid? courseID = p.GetValueOr<Guid?>(nameof(CourseID), null);
					Guid? courseJoinAssessmentPeriodID = p.GetValueOr<Guid?>(nameof(CourseJoinAssessmentPeriodID), null);
					if (!(termID.HasValue && courseID.HasValue) || !courseJoinAssessmentPeriodID.HasValue)
						return null;
					var term = Galsanex.Platform.Application.Term.App.Get(termID.Value);
					// The link record is loaded first because the assessment period ID needed for
					// the type title and due date is only reachable through it.
					var courseJoinAssessmentPeriod = CourseJoinAssessmentPeriod.Get(courseJoinAssessmentPeriodID.Value);
					var assessmentPeriod = AssessmentPeriod.App.GetFull(courseJoinAssessmentPeriod.AssessmentPeriodID);
					var course = Course.Get(courseID.Value);
					// For term code T1, period type Midterm and course Biology, the filename
					// becomes "T1 - Midterm:<due date> - Biology.xlsx", with the due date
					// formatted by ToProperString.
					return new ParameterDictionary(new
					{
						TermTitle = term.Title,
						TermCode = term.Code,
						AssessmentPeriodType = assessmentPeriod.AssessmentPeriodTypeTitle,
						AssessmentPeriodDueDate = assessmentPeriod.AssessmentDueDate.ToProperString(),
						CourseTitle = course.Title
					});
				}));
				// The export method's bytes travel in the result's List; any other type there
				// yields null through the as cast.
				a.GetDownloadData = r => r.List as byte[];
				a.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
				a.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx";
				return a;
			}
		}

		public ActionConfiguration ExportAll
		{
			get
			{
				var a = new ActionConfiguration();
				a.Command = "EXPORTALL";
				a.Label = LabelConfiguration.TextAndIcon("Export All", "tw-icon-save");
				a.IsFileDownload = true;
				a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				a.Method = MethodConfiguration.MethodInvoke(typeof(CourseFeedbackImportExport), nameof(Galsanex.Platform.Application.CourseFeedbackImportExport.ExportTermFile));
				a.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod((p =>
				{
					Guid? termID = p.GetValueOr<Guid?>(nameof(TermID), null);
					Guid? assessmentPeriodID = p.GetValueOr<Guid?>(nameof(AssessmentPeriodID), null);
					// Only term and assessment period are checked, because the term-wide file
					// spans all courses and its filename has no course title.
					if (!termID.HasValue || !assessmentPeriodID.HasValue)
						return null;
					var term = Platform.Application.Term.App.Get(termID.Value);
					var assessmentPeriod = AssessmentPeriod.App.GetFull(assessmentPeriodID.Value);
					return new ParameterDictionary(new
					{
						TermTitle = term.Title,
						TermCode = term.Code,
						AssessmentPeriodType = assessmentPeriod.AssessmentPeriodTypeTitle,
						AssessmentPeriodDueDate = assessmentPeriod.AssessmentDueDate.ToProperString(),
					});
				}));
				a.GetDownloadData = r => r.List as byte[];
				a.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
				a.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - All Courses.zip";
				return a;
			}
		}


		public LayoutConfiguration ExportMainForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "EXPORTMAINFORM";
				// The form carries these three properties, which are the values the Export
				// action's template lambda reads back by name.
				form.DataFields = new List<string>
				{
					nameof(this.TermID),
					nameof(this.CourseID),
					nameof(this.CourseJoinAssessmentPeriodID)
				};
				form.Label = LabelConfiguration.TextOnly("Export Single Course Reflections");
				form.IgnoreDirty = true;
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action(nameof(Close))
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(TermID)),
					FieldConfiguration.Auto(nameof(CourseID)),
					FieldConfiguration.Auto(nameof(CourseJoinAssessmentPeriodID)),
					FieldConfiguration.Button(nameof(Export))
				};
				return form;
			}
		}

		public LayoutConfiguration ExportTermForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "EXPORTTERMFORM";
				// Carries AssessmentPeriodID rather than the course link, matching what ExportAll
				// reads.
				form.DataFields = new List<string>
				{
					nameof(this.TermID),
					nameof(this.AssessmentPeriodID)
				};
				form.Label = LabelConfiguration.TextOnly("Export All Course Reflections in Term");
				form.IgnoreDirty = true;
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action(nameof(Close))
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(TermID)),
					FieldConfiguration.Auto(nameof(AssessmentPeriodID)),
					FieldConfiguration.Button(nameof(ExportAll))
				};
				return form;
			}
		}

		public LayoutConfiguration ImportMainForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "IMPORTMAINFORM";
				form.DataFields = new List<string>
				{
					nameof(this.TermID),
					nameof(this.ImportFile),
					nameof(this.ResultsMessage)
				};
				form.Label = LabelConfiguration.TextOnly("Import Single Course Reflection");
				form.IgnoreDirty = true;
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action(nameof(Close))
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.FileUpload(nameof(ImportFile)),
					new Fast.Horizontal(new FFH { FieldConfiguration.Button("Import") }),
					FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration
					{
						PropertyName = nameof(this.ResultsMessage),
						Type = DataAwareChangeTypeEnum.MessageBox
					})
				};
				return form;
			}
		}


		public LayoutConfiguration ImportTermForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "IMPORTTERMFORM";
				form.DataFields = new List<string>
				{
					nameof(this.TermID),
					nameof(this.ImportFile),
					nameof(this.ResultsMessage)
				};
				form.Label = LabelConfiguration.TextOnly("Import All Course Reflections for Term");
				form.IgnoreDirty = true;
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action(nameof(Close))
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField("Please provide a .zip file."),
					FieldConfiguration.FileUpload(nameof(ImportFile)),
					new Fast.Horizontal(new FFH { FieldConfiguration.Button(nameof(DoImportTerm)) }),
					FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration
					{
						PropertyName = nameof(this.ResultsMessage),
						Type = DataAwareChangeTypeEnum.MessageBox
					})
				};
				return form;
			}
		}
	}
}
