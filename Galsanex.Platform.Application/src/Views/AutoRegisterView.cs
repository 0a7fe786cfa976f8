/*
 * Backs a screen for auto-registering students, with one flow for a whole term and one for a
 * single course. Each state's LayoutCommand must equal a form's LayoutCommand, and subviews point
 * back at this view by state command, so the strings tie states, forms and grids together. In the
 * term flow, MAIN prefills the term, MAINFORM embeds the PROGRAMS grid under the "IncludePrograms"
 * property, and Register turns checked rows into program IDs for
 * Enrollment.App.AutoRegisterPrograms. The course flow runs FORCOURSE, FORCOURSEFORM,
 * PROGRAMSFORCOURSE and RegisterForCourse the same way.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{

	public class AutoRegisterView : ViewConfiguration
	{
		/// <summary>
		/// The getter always returns an empty array and the setter discards its value, so this
		/// property holds no selection; the actions read the checked rows from the
		/// "IncludePrograms" parameter instead.
		/// </summary>
		[DataField]
		public object[] IncludePrograms {
			get { return new object[0]; }
			set { }
		}

		[DataField, NiceName("Term"), Term.TermPickList]
		public Guid TermID { get; set; }

		[DataField]
		public Guid ProgramID { get; set; }

		[DataField, NiceName("Program")]
		public string ProgramTitle { get; set; }

		[DataField, NiceName("Course Count")]
		public int CourseCount { get; set; }

		[DataField, NiceName("Student Count")]
		public int StudentCount { get; set; }

		[DataField]
		public string CourseTitle {get;set;}

		[DataField]
		public string TermTitle {get;set;}

		/// <summary>
		/// Entry state of the term flow: its lambda supplies the initial data for MAINFORM.
		/// </summary>
		public StateConfiguration Main {
			get
			{
				var r = new StateConfiguration();
				r.Command = "MAIN";
				r.LayoutCommand = "MAINFORM";
				r.Label = LabelConfiguration.TextOnly("Auto-Register");
				r.Method = MethodConfiguration.LambdaMethod(p => 
				{
					// TermID starts as the current working term, so the Programs subview can load
					// without the user picking a term first.
					var obj = new {
						TermID = WorkingTerm.GetValue()
					};
					return obj;
				});
				return r;
			}
		}

		public StateConfiguration Programs {
			get
			{
				var r = new StateConfiguration();
				r.Command = "PROGRAMS";
				r.LayoutCommand = "PROGRAMSFORM";
				// Rows come from a method found by name on Enrollment.App, so renaming that method
				// is not caught by the compiler.
				r.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), "GetQualifyingAutoRegisters");
				return r;
			}
		}

		public StateConfiguration ProgramsForCourse {
			get
			{
				var r = new StateConfiguration();
				r.Command = "PROGRAMSFORCOURSE";
				r.LayoutCommand = "PROGRAMSFORCOURSEFORM";
				r.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), "GetQualifyingAutoRegistersForCourse");
				return r;
			}
		}

		public StateConfiguration ForCourse {
			get
			{
				var r = new StateConfiguration();
				r.Command = "FORCOURSE";
				r.LayoutCommand = "FORCOURSEFORM";
				r.Method = MethodConfiguration.LambdaMethod(p => 
				{
					// The course flow cannot start without a course; a missing CourseID throws
					// instead of showing an empty form.
					var courseID = p.GetValueOr<Guid?>("CourseID", null);
					if (courseID == null)
						throw new Exception("A CourseID was not provided to ForCourse!");
					// The full course record is loaded only to fill the title and term title that
					// the FORCOURSEFORM template displays.
					var course = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App>.GetFull(courseID.Value);
					var obj = new {
						CourseID = courseID,
						CourseTitle = course.Title,
						TermTitle = course.TermTitle
					};
					return obj;
				});
				return r;
			}
		}

		public ActionConfiguration Register {
			get
			{
				var r = new ActionConfiguration();
				r.Command = "REGISTER";
				// A selection is required, and the first item is selected automatically.
				r.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				r.OperatingOnTypes = new List<Type>{ typeof(Registration) };
				r.CausesDataChange = true;
				r.Label = LabelConfiguration.TextAndIcon("Auto Register", "tw-icon-activate");
				r.Method = MethodConfiguration.LambdaMethod(p => 
				{
					var rvc = ValidationResultCollection.Success;
					var termID = p.GetValueOr<Guid?>("TermID", null);
					if (termID == null)
						throw new Exception("Please select a Term first!");
					// IncludePrograms is expected as an array with one dictionary per grid row,
					// each carrying an "Include" flag and a "ProgramID".
					var _programs = p.GetValueOr<object[]>("IncludePrograms", null);
					var programs = new List<Guid>();
					// A null or empty array throws "The include object was not found!", so nothing
					// is registered without grid data.
					if (_programs != null && _programs.Length > 0)
					{
						foreach (var prg in _programs)
						{
							var ptd = new ParameterDictionary(prg as Dictionary<string, object>);
							// A missing Include counts as false; for rows {Include:true,
							// ProgramID:A} and {Include:false, ProgramID:B}, programs ends as [A].
							var include = ptd.GetValueOr<bool>("Include", false);
							if (include)
							{
								var programID = ptd.GetValueOr<Guid?>("ProgramID", null);
								// A checked row without a ProgramID aborts the whole action before
								// any registration is made.
								if (programID == null)
									throw new Exception("A ProgramID was null!");
								programs.Add(programID.Value);
							}
						}
						// Rows that exist but are all unchecked raise an error the user sees.
						if (programs.Count == 0)
						{	
							throw new Exception("Please select at least one program to Auto Register!");
						}
						return Enrollment.App.AutoRegisterPrograms(termID.Value, programs);
					}
					else
						throw new Exception("The include object was not found!");
				});
				return r;
			}
		}

		public ActionConfiguration RegisterForCourse {
			get
			{
				var r = new ActionConfiguration();
				r.Command = "REGISTERFORCOURSE";
				r.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				r.OperatingOnTypes = new List<Type>{ typeof(Registration) };
				r.CausesDataChange = true;
				r.Label = LabelConfiguration.TextAndIcon("Auto Register", "tw-icon-activate");
				r.Method = MethodConfiguration.LambdaMethod(p => 
				{
					var rvc = ValidationResultCollection.Success;
					var courseID = p.GetValueOr<Guid?>("CourseID", null);
					if (courseID == null)
						throw new Exception("A CourseID was not provided!");
					var _programs = p.GetValueOr<object[]>("IncludePrograms", null);
					// When the array lookup yields an empty array, the same key is read again as a
					// single ParameterDictionary and wrapped into a one-element array; any
					// exception from that lookup is swallowed, the array stays empty, and the
					// check below throws.
					if (_programs != null && _programs.Length == 0)
					{
						try
						{
							var _pd = p.GetValueOr<ParameterDictionary>("IncludePrograms", null);
							if (_pd != null)
								_programs = new [] {(object)(_pd)};
						}
						catch
						{
						}
					}
					var programs = new List<Guid>();
					if (_programs != null && _programs.Length > 0)
					{
						foreach (var prg in _programs)
						{
							var ptd = new ParameterDictionary(prg as Dictionary<string, object>);
							var include = ptd.GetValueOr<bool>("Include", false);
							if (include)
							{
								var programID = ptd.GetValueOr<Guid?>("ProgramID", null);
								if (programID == null)
									throw new Exception("A ProgramID was null!");
								programs.Add(programID.Value);
							}
						}
						// Unlike Register, having no checked rows returns the success collection
						// with a message instead of throwing.
						if (programs.Count == 0)
						{	
							rvc.Message = "Please select at least one program to Auto Register!";
						}
						else
						{
							return Enrollment.App.AutoRegisterProgramsForCourse(courseID.Value, programs);
						}
					}
					else
						throw new Exception("The include object was not found!");
					// Reached only when rows existed but none were checked.
					return rvc;
				});
				return r;
			}
		}

		public ActionConfiguration Close {
			get
			{
				return ActionLibrary.Close("Close", "Cancel");
			}
		}

		public LayoutConfiguration MainForm {
			get
			{
				var r = new FormConfiguration();
				r.LayoutCommand = "MAINFORM";
				r.DataFields = new List<string>() {
					"TermID"
				};
				r.IgnoreDirty = true;
				r.Label = LabelConfiguration.TextOnly("Auto Register");
				r.ValidationPosition = ValidationPositionEnum.Below;
				r.TopToolbar = new List<ToolbarItemConfiguration> {
					ToolbarItemConfiguration.Action("Close")
				};
				// The subview reloads when TermID changes, so the program list follows the chosen
				// term, and its rows are bound to IncludePrograms, the key Register reads.
				r.Items = new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("TermID"),
					SubviewConfiguration.Simple("Programs", (typeof(AutoRegisterView)), "PROGRAMS")
						.WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = "TermID",
							Type = DataAwareChangeTypeEnum.Update
						}).WithPropertyName("IncludePrograms"),
					FieldConfiguration.Button("Register"),
				};
				return r;
			}
		}

		public LayoutConfiguration ProgramsForm {
			get
			{
				var r = new FormConfiguration();
				r.LayoutCommand = "PROGRAMSFORM";
				r.IgnoreDirty = true;
				r.DataFields = new List<string>() {
					"ProgramID",
					"ProgramTitle",
					"CourseCount",
					"StudentCount"
				};
				r.Items = new List<LayoutFieldConfiguration> {
					new GridConfiguration {
						// The bulk-check column writes an "Include" flag onto each row, the key
						// both register actions test.
						IncludeBulkCheckAsPropertyName = "Include",
						ColumnSetup = new List<GridColumnConfiguration> {
							GridColumnConfiguration.Simple("ProgramTitle", 300),
							GridColumnConfiguration.Simple("CourseCount", 150),
							GridColumnConfiguration.Simple("StudentCount", 150)
						}
					}
				};
				return r;
			}
		}

		public LayoutConfiguration ForCourseForm {
			get
			{
				var r = new FormConfiguration();
				r.LayoutCommand = "FORCOURSEFORM";
				// IncludePrograms is listed here as a data field, unlike MAINFORM.
				r.DataFields = new List<string>() {
					"CourseID",
					"CourseTitle",
					"TermTitle",
					"IncludePrograms"
				};
				r.IgnoreDirty = true;
				r.TopToolbar = new List<ToolbarItemConfiguration> {
					ToolbarItemConfiguration.Action("Close")
				};
				r.Items = new List<LayoutFieldConfiguration> {
					FieldConfiguration.TemplateField("Auto Register for Course: <b>{{CourseTitle}}</b> in <b>{{TermTitle}}</b>"),
					SubviewConfiguration.Simple("Programs", (typeof(AutoRegisterView)), "PROGRAMSFORCOURSE")
						.WithPropertyName("IncludePrograms"),
					FieldConfiguration.Button("RegisterForCourse"),
				};
				return r;
			}
		}

		public LayoutConfiguration ProgramsForCourseForm {
			get
			{
				var r = new FormConfiguration();
				r.LayoutCommand = "PROGRAMSFORCOURSEFORM";
				r.IgnoreDirty = true;
				// There is no CourseCount column here, unlike the term grid.
				r.DataFields = new List<string>() {
					"ProgramID",
					"ProgramTitle",
					"StudentCount"
				};
				r.Items = new List<LayoutFieldConfiguration> {
					new GridConfiguration {
						IncludeBulkCheckAsPropertyName = "Include",
						ColumnSetup = new List<GridColumnConfiguration> {
							GridColumnConfiguration.Simple("ProgramTitle", 300),
							GridColumnConfiguration.Simple("StudentCount", 150)
						}
					}
				};
				return r;
			}
		}

	}
}
