/*
 * Defines the admin view for volunteer work log records. It has three kinds of members. Computed
 * data fields read the record held in TransformObject. State configurations choose the
 * VolunteerWorkLog.App method that loads data. Layout configurations describe the grids and forms.
 * A state and its layout are paired by matching LayoutCommand strings such as "FORPERSONFORM" and
 * "ALLGRID", and toolbar entries name actions like Approve and Edit by property name. The nested
 * NiceView adds a log-hours form. Its SaveWorkLog action validates the posted date and either
 * clock times or hours and minutes, then loads or creates a log and saves it through
 * VolunteerWorkLog.App.Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class VolunteerWorkLogView : CrudViewBaseSimple<VolunteerWorkLog, VolunteerWorkLog.Full, VolunteerWorkLog.App, tw_VolunteerWorkLog, Guid>
	{
		[DataField]
		public int ClockoutTime { get; set; }
		[DataField]
		public string ClockOutDisplay
		{
			get
			{
				// The value is read from the "ClockedOut" member of the transform object. The
				// empty setter drops any value bound back to this property, so it is display-only.
				var clock = GetFromTransformObject<DateTime?>("ClockedOut");
				if (clock.HasValue) return DateTimeHelper.MakeHumanTime(clock.Value);
				else return "";
			}
			set { }
		}

		[DataField]
		public int ClockinTime { get; set; }
		[DataField]
		public string ClockInDisplay
		{
			get
			{
				// Same pattern as ClockOutDisplay, but reading "ClockedIn". A null clock-in shows
				// as an empty string rather than a formatted time.
				var clock = GetFromTransformObject<DateTime?>("ClockedIn");
				if (clock.HasValue) return DateTimeHelper.MakeHumanTime(clock.Value);
				else return "";
			}
			set { }
		}

		[DataField]
		[NiceName("Approved By")]
		[Sortable, Searchable]
		public string ApprovedByTitle { get; set; }

		[DataField]
		public DateTime? ClockDate
		{
			get
			{
				// TransformObject must be a VolunteerWorkLog here. If it is not, the as-cast
				// yields null and reading ClockedIn throws.
				var transform = TransformObject as VolunteerWorkLog;
				return transform.ClockedIn;
			}
			set { }
		}

		[DataField]
		[NiceName("Log this Work")]
		public bool IncludeLog
		{
			// Mirrors the record's HasBeenSubmitted. Both New and NewMethodConfiguration set that
			// flag to true, so a freshly created log shows this checked. AdjustNewFormDataFields
			// adds it to the new form.
			get { return GetFromTransformObject<bool>("HasBeenSubmitted"); }
			set { }
		}

		[DataField]
		[NiceName("Volunteer")]
		[Sortable, Searchable]
		public string VolunteerTitle { get; set; }
		[DataField]
		[NiceName("Activity")]
		[Sortable, Searchable]
		public string ActivityTitle { get; set; }
		[DataField]
		[NiceName("Supervisor")]
		[Sortable, Searchable]
		public string SupervisorTitle { get; set; }
		[DataField]
		public bool HasBeenSubmitted { get; set; }
		[DataField]
		[NiceName("Status")]
		public string WorkStatus
		{
			get
			{
				var log = TransformObject as VolunteerWorkLog;
				// WorkCompleted is tested first, so a log that is both completed and excused shows
				// "Complete". The result is an HTML span with an inline colour, not plain text.
				if (log.WorkCompleted)
					return "<span style=\"color: #080\">Complete</span>";
				else if (log.WorkExcused)
					return "<span style=\"color: #008\">Excused</span>";
				else
					return "<span style=\"color: #800\">Incomplete</span>";
			}
		}

		[DataField]
		[NiceName("Time Worked")]
		public string ClockDescription
		{
			get
			{
				var log = TransformObject as VolunteerWorkLog;
				var cin = log.ClockedIn;
				var cout = log.ClockedOut;
				// Like ClockDate, this assumes TransformObject is a VolunteerWorkLog and
				// dereferences it without a null check.
				var mins = log.MinutesWorked;
				string dur = "Worked";

				if (mins > 0)
				{
					TimeSpan ts = new TimeSpan(0, mins, 0);
					// Hours are the floor of the total and minutes are the remainder. For mins =
					// 135, TotalHours is 2.25, so hours = 2 and minutes = 135 - 120 = 15, giving
					// "Worked 2hrs 15mins". For mins = 60, minutes is 0 and only "Worked 1hr" is
					// produced.
					double hours = Math.Floor(ts.TotalHours);
					double minutes = mins - hours * 60;

					if (hours > 0)
						dur += string.Format(" {0}hr{1}", hours, hours == 1 ? "" : "s");

					if (minutes > 0)
						dur += string.Format(" {0}min{1}", minutes, minutes == 1 ? "" : "s");
				}
				else
					dur = "No work done.";


				string forWhen = "";
				// A date prefix is added only when both clock times exist; with just one, the
				// duration text alone is returned. The two values are compared after
				// MakeStartDate. Equal results print a single short date, otherwise both are
				// printed with the "g" general date/time pattern.
				if (cin.HasValue && cout.HasValue)
				{
					DateTime cinDay = cin.Value.MakeStartDate();
					DateTime coutDay = cout.Value.MakeStartDate();
					if (cinDay == coutDay)
						forWhen = cinDay.ToShortDateString();
					else
						forWhen = string.Format("{0:g} - {1:g}", cinDay, coutDay);

					return forWhen + ", " + dur;
				}

				return dur;
			}

		}

		[DataField]
		[NiceName("Time Worked")]
		public string TimeWorkedDescription
		{
			get
			{
				var log = TransformObject as VolunteerWorkLog;
				if (log != null) {
					// Unlike ClockDescription, this checks the cast and returns an empty string
					// when TransformObject is not a VolunteerWorkLog.
					return DateTimeHelper.MakeNiceMinutesDisplay(log.MinutesWorked, " hour", " minute");
				}
				return "";
			}
		}

		[DataField]
		[NiceName("Activity")]
		public string FullTitle { get; set; }



		/// <summary>
		/// Loads rows by invoking VolunteerWorkLog.App.GetForPerson by name. Its "FORPERSONFORM"
		/// layout is the ForPersonForm property below.
		/// </summary>
		public StateConfiguration ForPerson
		{
			get
			{
				var c = new StateConfiguration();
				c.Command = "FORPERSON";
				c.LayoutCommand = "FORPERSONFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLog.App), "GetForPerson");
				return c;
			}
		}


		public StateConfiguration All
		{
			get
			{
				var c = new StateConfiguration();
				c.Command = "ALL";
				c.LayoutCommand = "ALLGRID";
				c.Mask = "Loading...";
				c.OperatingOnTypes = new List<Type>() { typeof(VolunteerWorkLog) };
				c.Method = MethodConfiguration.LambdaMethod((p) =>
				{
					// Only a column filter named "SupervisorFilter" matters here. That name is the
					// picklist the AllGrid top toolbar declares, so renaming either side silently
					// disables the filter.
					var query = p.GetQueryModifiers();
					Guid? supervisorID = null;
					if (query.ColumnFilters != null && query.ColumnFilters.Count > 0)
						foreach (var filter in query.ColumnFilters)
						{
							if (filter.PropertyName == "SupervisorFilter")
							{
								// Convert.ToBoolean returns false for a null value and throws
								// FormatException for strings other than "True"/"False". A false
								// filter leaves the loop running, so only a true filter ends it
								// early.
								bool bit = Convert.ToBoolean(filter.Value);
								if (bit)
								{
									// With no current user, supervisorID stays null and the break
									// still runs, so the grid falls back to an unfiltered search. A
									// user with no person supervises nothing.
									var user = PermissionHelper.GetUser();
									if (user != null)
										supervisorID = (Person.App.GetByUserID(user.ProviderUserKey.ToString())?.PersonID).GetValueOrDefault();
									break;
								}
							}
						}

					// Both branches pass the same query modifiers, so paging, sorting and other
					// filters apply whether or not the supervisor restriction is active.
					if(supervisorID.HasValue)
						return VolunteerWorkLog.App.GetBySupervisorID(supervisorID.Value, query);

					return VolunteerWorkLog.App.Search(query);
				});
				return c;
			}
		}

		public override StateConfiguration New
		{
			get
			{
				// Keeps the base New configuration and swaps only its Method.
				// NewForVolunteerSignup builds on this property, so it inherits the
				// VolunteerSignupID requirement.
				var c = base.New;

				c.Method = MethodConfiguration.LambdaMethod((p) =>
				{
					Guid? signupId = p.GetValueOr<Guid?>("VolunteerSignupID", null);
					// A missing signup id is thrown as an exception, not returned as a validation
					// result.
					if (!signupId.HasValue)
						throw new Exception("New VolunteerWorkLog requires a VolunteerSignupID which was not provided.");
					var f = VolunteerWorkLog.App.NewFull(signupId.Value);
					f.HasBeenSubmitted = true;
					return f;
				});
				return c;
			}
		}
		public ActionConfiguration Approve
		{
			get
			{
				var c = new ActionConfiguration();
				c.Command = "APPROVE";
				c.OperatingOnTypes = new List<Type>() { typeof(VolunteerWorkLog) };
				c.Label = LabelConfiguration.TextAndIcon("Approve", "tw-icon-activate");
				c.Mask = "Approving...";
				// Selection is required and several rows may be selected. The lambda reads
				// VolunteerWorkLogID from the item it receives and throws when that is absent.
				c.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				c.Method = MethodConfiguration.LambdaMethod((item) =>
				{
					Guid? id = item.GetValueOr<Guid?>("VolunteerWorkLogID", null);
					if (!id.HasValue)
						throw new Exception("A VolunteerWorkLogID is required to use Approve.");
					return VolunteerWorkLog.App.Approve(id.Value, null);
				});
				return c;
			}
		}

		public LayoutConfiguration ForPersonForm
		{
			get
			{
				// Starts from the adjusted grid form, then removes the New toolbar button and the
				// VolunteerTitle column. GetFirstGrid means only the first grid in the layout is
				// changed.
				var c = RunAdjustment(GridForm);
				c.LayoutCommand = "FORPERSONFORM";

				c.TopToolbar.RemoveBy("New");
				var grid = c.Items.GetFirstGrid();
				grid.ColumnSetup.RemoveBy("VolunteerTitle");

				return c;

			}
		}

		public LayoutConfiguration AllGrid
		{
			get
			{
				// Built from scratch rather than from GridForm, so AdjustGridForm does not shape
				// it. Approve is therefore listed directly in its toolbar, and rows start sorted
				// newest clock-out first.
				var x = new FormConfiguration();
				x.LayoutCommand = "ALLGRID";


				x.Label = LabelConfiguration.TextOnly("Volunteer Work Logs");
				x.ListenForDataChanges = true;
				// DataFields lists what each row loads. ActivityID and VolunteerID are loaded
				// without a grid column of their own.
				x.DataFields = new List<string>() { "VolunteerWorkLogID", "ActivityID", "FullTitle", "VolunteerID", "VolunteerTitle",
					"SupervisorApproved", "SupervisorTitle", "ApprovedByTitle", "ClockedIn", "ClockedOut",
					"TimeWorkedDescription", "VolunteerSignupID"
				};
				x.InitialSort = new SortBy() { PropertyName = "ClockedOut", Direction = SortDirection.Descending };
				x.TopToolbar = new List<ToolbarItemConfiguration>(){
					ToolbarItemConfiguration.Picklist(typeof(VolunteerSupervisorPickList), "SupervisorFilter", Galsanex.Common.Admin.Views.PrimitiveType.Boolean, "By Supervisor", 200),
					ToolbarItemConfiguration.Picklist(typeof(VolunteerWorkLogApprovedPickList), "SupervisorApproved", Galsanex.Common.Admin.Views.PrimitiveType.String, "By Approval Status", 160),
					ToolbarItemConfiguration.Action("Edit"),
					ToolbarItemConfiguration.Action("ViewVolunteer"),
					ToolbarItemConfiguration.Action("ViewActivity"),
					ToolbarItemConfiguration.Action("Approve"),

					ToolbarItemConfiguration.Search
				 };



				x.Items = new List<LayoutFieldConfiguration>()
				{
					new GridConfiguration()
					{
						DoubleClickPropertyName = "Edit",
						ColumnSetup = new List<GridColumnConfiguration>(){
							GridColumnConfiguration.Simple("VolunteerWorkLogID", 0),
							GridColumnConfiguration.Simple("VolunteerSignupID", 0),
							GridColumnConfiguration.Simple("SupervisorApproved", 100),
							GridColumnConfiguration.Simple("VolunteerTitle", 200),
							GridColumnConfiguration.Simple("FullTitle", 300),
							GridColumnConfiguration.Simple("TimeWorkedDescription", 180),
							GridColumnConfiguration.Simple("ClockedIn", 140),
							GridColumnConfiguration.Simple("ClockedOut", 140),
							GridColumnConfiguration.Simple("SupervisorTitle", 120)
						}
					}
				};

				x.BottomToolbar = new List<ToolbarItemConfiguration>()
				{
					PagingConfiguration.DefaultOn
				};
				return x;
			}
		}

		public ViewLinkConfiguration ViewVolunteer
		{
			get
			{
				var c = new ViewLinkConfiguration();
				// Opens the EDIT command of VolunteerView in a separate window, enabled only when
				// one row is selected.
				c.ViewName = typeof(VolunteerView);
				c.Command = "EDIT";
				c.Launch = LaunchConfiguration.Window;
                c.Label = LabelConfiguration.TextAndIcon("View Volunteer", "tw-icon-editperson");
				c.Selection = SelectionConfiguration.RequiredAndEnableOn();
				return c;
			}
		}
		public ViewLinkConfiguration ViewActivity
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(ActivityView);
				c.Command = "EDIT";
				c.Launch = LaunchConfiguration.Window;
                c.Label = LabelConfiguration.TextAndIcon("View Activity", "tw-icon-edit");
				c.Selection = SelectionConfiguration.RequiredAndEnableOn();
				return c;
			}
		}

		public override List<string> OverrideGridDataFields
		{
			get
			{
				// ClockDescription and WorkStatus are computed from TransformObject, so they work
				// only where the transform object is a VolunteerWorkLog.
				return new List<string>() { 
					"VolunteerWorkLogID","ClockDescription",
					"WorkCompleted","SupervisorApproved","ApprovedByTitle","WorkStatus"
				};
			}
		}
		public override List<GridColumnConfiguration> OverrideGridColumns
		{
			get
			{
				return new List<GridColumnConfiguration>()
				{
					GridColumnConfiguration.Simple("ClockDescription",300),
					GridColumnConfiguration.Simple("WorkStatus",80),
					GridColumnConfiguration.Simple("SupervisorApproved",100),
					GridColumnConfiguration.Simple("ApprovedByTitle",200)
				};
			}
		}

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Appends Approve to whatever toolbar the layout already has and replaces any existing
			// initial sort with ClockedIn descending.
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Approve"));
			layout.InitialSort = new SortBy() { PropertyName = "ClockedIn", Direction = SortDirection.Descending };
			return layout;
		}

		public override MethodConfiguration NewMethodConfiguration
		{
			get
			{
				// Same signup requirement as the New override. This one builds the record with
				// NewWithVolunteerSignupID wrapped in a Full, whereas New calls NewFull directly.
				var tmc = MethodConfiguration.LambdaMethod((p) =>
				{
					Guid? signupId = p.GetValueOr<Guid?>("VolunteerSignupID",null);
					if (!signupId.HasValue)
						throw new Exception("New VolunteerWorkLog requires a VolunteerSignupID which was not provided.");
					var f = new VolunteerWorkLog.Full(VolunteerWorkLog.App.NewWithVolunteerSignupID(signupId.Value));
					f.HasBeenSubmitted = true;
					return f;
				});
				return tmc;
			}
		}
		public override List<string> AdjustNewFormDataFields(List<string> DataFields)
		{
			// ClockDate and IncludeLog are computed properties, added so the new form loads them
			// alongside its normal fields.
			return DataFields.AddTo("IncludeLog").AddTo<string>("ClockDate");
		}

		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Puts the clock in/out date and time pickers, the completion flags and the approval
			// fields at the top. The RemoveBy calls then run on the combined list, dropping
			// VolunteerSignupID, MinutesWorked and ApprovedBy wherever they appear in it.
			return Fields.InsertExclusiveRangeAt(0, new List<LayoutFieldConfiguration>() { ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(98), 
				new List<LayoutFieldConfiguration>()
				{
					new FieldSetConfiguration()
					{
						// A label width of 1 leaves the date and time pickers effectively
						// unlabelled; the fieldset label names them instead.
						LabelWidth = 1,
						Layout = FieldSetLayout.AnchoredWithLabels,
						Label = LabelConfiguration.TextOnly("Clock IN date and time"),
						Items = new Common.Admin.Views.Fast.Fields.Horizontal(){
							FieldConfiguration.DatePicker("ClockedIn", "", new DatePickerConfiguration()),
							FieldConfiguration.TimeField("ClockedInTime", "", new TimeFieldConfiguration())
						}
					},
					new FieldSetConfiguration()
					{
						LabelWidth = 1,
						Layout = FieldSetLayout.AnchoredWithLabels,
						Label = LabelConfiguration.TextOnly("Clocked OUT date and time"),
						Items = new Common.Admin.Views.Fast.Fields.Horizontal(){
							FieldConfiguration.DatePicker("ClockedOut", "", new DatePickerConfiguration()),
							FieldConfiguration.TimeField("ClockedOutTime", "", new TimeFieldConfiguration())
						}
					}
				}),
				new FieldSetConfiguration(){
					Label = LabelConfiguration.TextOnly("Work Completion Information"),
					Layout = FieldSetLayout.AnchoredWithLabels,
					LabelWidth = 120,
					Items = new Common.Admin.Views.Fast.Fields.Horizontal(){
						FieldConfiguration.Auto("WorkCompleted"),
						FieldConfiguration.Auto("WorkExcused")
					}
				},
				new FieldSetConfiguration(){
					Label = LabelConfiguration.TextOnly("Supervisor Approval"),
					LabelWidth = 120,
					Layout = FieldSetLayout.AnchoredWithLabels,
					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.Auto("SupervisorApproved").WithSize(SizeConfiguration.FlexValue(3)),
						FieldConfiguration.Auto("Notes").WithSize(SizeConfiguration.FlexValue(7))
					}

				}

				
		}).RemoveBy("VolunteerSignupID")
			.RemoveBy("MinutesWorked")
			.RemoveBy("ApprovedBy");
		}

		#region Field Definitions

		/// <summary>
		/// Receives a new Guid when a record is created and is hidden and disabled on forms. It is
		/// the Guid key type named in the class's base type arguments.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Volunteer Work Log")]
		[Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid VolunteerWorkLogID { get; set; }

		/// <summary>
		/// The picklist supplies the id value, and the foreign key names VolunteerSignupTitle as
		/// the text shown for it.
		/// </summary>
		[PicklistField(PicklistName = typeof(VolunteerSignup.VolunteerSignupPickList),
			Mode = PicklistMode.Value)]
		[ForeignKey(typeof(VolunteerSignup), null, "VolunteerSignupTitle", "VolunteerSignup")]
		[IsRequired]
		[NiceName("Volunteer Signup")]
		[Sortable, DataField, DoNotEncode]
		public virtual Guid VolunteerSignupID { get; set; }

		[DataField]
		[Sortable, Searchable]
		[NiceName("Volunteer Signup")]
		public string VolunteerSignupTitle { get; set; }

		[NiceName("Clocked In")]
		[Sortable, DataField, DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.None), DoNotConvertDateTime]
		public virtual DateTime? ClockedIn { get; set; }

		[NiceName("Clocked Out")]
		[Sortable, DataField, DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.None), DoNotConvertDateTime]
		public virtual DateTime? ClockedOut { get; set; }

		/// <summary>
		/// SaveWorkLog overwrites this with the clock-out minus clock-in difference.
		/// ClockDescription and TimeWorkedDescription format it for display.
		/// </summary>
		[IsRequired]
		[NiceName("Minutes Worked")]
		[Sortable, DataField, DoNotEncode]
		public virtual int MinutesWorked { get; set; }

		[NiceName("Work Completed")]
		[Sortable, DataField, DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool WorkCompleted { get; set; }

		[NiceName("Work Excused")]
		[Sortable, DataField, DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool WorkExcused { get; set; }

		/// <summary>
		/// The Approve action, and SaveWorkLog when auto-approval is on, set this flag. Its Yes/No
		/// display strings are HTML spans.
		/// </summary>
		[NiceName("Approved?")]
		[Sortable, DataField, DoNotEncode]
		[NewValue(false)]
		[BoolDisplay(
			"<span style=\"color:#080\">Yes</span>",
			"<span style=\"color: #800\">No</span>","")]
		public virtual bool SupervisorApproved { get; set; }

		[NiceName("Approved By")]
		[Sortable, DataField, DoNotEncode]
		public virtual Guid? ApprovedBy { get; set; }

		[NiceName("Notes")]
		[Sortable, DataField, DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		public virtual string Notes { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable, DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.NowTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFriendly)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable, DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.NowTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFriendly)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#region Special State Configurations for Normal View

		public virtual StateConfiguration ForVolunteerSignup
		{
			get
			{
				// Filters through GetByVolunteerSignupID. OperatingOnTypeMatchPropertyName ties
				// the state to the VolunteerSignupID of the selected signup.
				var c = RunAdjustment(Grid);
				c.Command = "FORVOLUNTEERSIGNUP";
				c.LayoutCommand = "FORVOLUNTEERSIGNUPFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLog.App), "GetByVolunteerSignupID");
				c.OperatingOnTypeMatchPropertyName = "VolunteerSignupID";
				return c;
			}
		}

		public virtual LayoutConfiguration ForVolunteerSignupForm
		{
			get
			{
				var c = RunAdjustment(GridForm);
				c.LayoutCommand = "FORVOLUNTEERSIGNUPFORM";

				c.Items.ChangeBy(
					(a) => a is GridConfiguration,
					(a) =>
					{
						var grd = a as GridConfiguration;
						grd.ColumnSetup.RemoveBy("VolunteerSignupTitle");
						// The grid's Delete entry is renamed to the signup-scoped delete action
						// and titled "Remove".
						grd.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
						{
							x.PropertyName = "DeleteForVolunteerSignup";
							x.Title = "Remove";

							return x;
						});
						grd.DoubleClickPropertyName = "EditForVolunteerSignup";
						// The new context entry is inserted before the Edit entry is retitled. The
						// retitle matches PropertyName "Edit" exactly, so it does not touch the
						// inserted "EditForVolunteerSignup" entry.
						grd.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit",
							new ContextMenuConfiguration() { PropertyName = "EditForVolunteerSignup", Title = "Edit " });
						grd.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) =>
						{
							x.Title = "Edit Relationship to ";

							return x;
						});
						return grd;
					});


				c.TopToolbar.ChangePropertyName("New", "NewForVolunteerSignup");

				// AdjustGridSort runs only when no sort is set yet, so a sort already on the
				// layout is kept.
				if (c.InitialSort == null)
					AdjustGridSort(c);

				// Toolbar renames point New and Delete at the ForVolunteerSignup variants defined
				// further down in this class.
				c.TopToolbar.ChangePropertyName("Delete", "DeleteForVolunteerSignup");

				c.Label = LabelConfiguration.TextOnly("Volunteer Work Logs");

				if (c.BottomToolbar != null)
					c.BottomToolbar.RemoveBy("Tree");

				c.FocusPropertyName = FirstFocusableField(c.Items);

				return c;
			}
		}

		#region New *****
		[TemplateField]
		public string NewForVolunteerSignupTemplate
		{
			get
			{
				// Placed at the top of NewForVolunteerSignupForm as a template field.
				return "<div class='tw-info-header'>Add Volunteer Work Log to Volunteer Signup <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForVolunteerSignup
		{
			get
			{
				// Built from the overridden New, so the created record still requires a
				// VolunteerSignupID in the incoming values.
				var c = RunAdjustment(New);
				c.Command = "NEWFORVOLUNTEERSIGNUP";
				c.LayoutCommand = "NEWFORVOLUNTEERSIGNUPFORM";

				c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return c;
			}
		}
		public virtual LayoutConfiguration NewForVolunteerSignupForm
		{
			get
			{
				var c = RunAdjustment(NewForm);

				var map = new Common.Lib.ParameterMap("VolunteerWorkLogTitle", "VolunteerWorkLogTitle");
				
				c.LayoutCommand = "NEWFORVOLUNTEERSIGNUPFORM";
				// The signup id is removed from the form before the header template is inserted at
				// index 0, so the header becomes the first item.
				c.Items.RemoveBy("VolunteerSignupID");
				c.Label.Text = "Add Volunteer Work Log to Volunteer Signup";

				c.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForVolunteerSignupTemplate"));

				c.Items.ReplaceBy(x => x.PropertyName == "VolunteerWorkLogID", 
					new FieldSetConfiguration() {
						Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Log or create a new one..."),
						Layout = FieldSetLayout.AnchoredWithLabels,
						Items = new List<LayoutFieldConfiguration>() {
							FieldConfiguration.Auto("VolunteerWorkLogID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				// Renames the save-and-continue button to SaveNewAndNew and makes it the Enter-key
				// action.
				c.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				c.TopToolbar.SetEnter("SaveNewAndNew");

				c.FocusPropertyName = FirstFocusableField(c.Items);
				return c;
			}
		}
		#endregion

		public virtual StateConfiguration EditForVolunteerSignup
		{
			get
			{
				var c = RunAdjustment(Edit);
				c.Command = "EDITFORVOLUNTEERSIGNUP";
				c.LayoutCommand = "EDITFORVOLUNTEERSIGNUPFORM";

				c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return c;
			}
		}
		public virtual LayoutConfiguration EditForVolunteerSignupForm
		{
			get
			{
				var c = RunAdjustment(EditForm);
				c.LayoutCommand = "EDITFORVOLUNTEERSIGNUPFORM";

				// The signup field is removed, so editing from a signup cannot move the log to
				// another signup through this form.
				c.Items.RemoveBy("VolunteerSignupID");
				MarkFirstFocusField(c.Items);
				return c;
			}
		}
		public virtual ActionConfiguration DeleteForVolunteerSignup
		{
			get
			{
				var c = RunAdjustment(Delete);
				c.Command = "DELETEFORVOLUNTEERSIGNUP";
				// The label text is set to "Remove" on the configuration returned for Delete,
				// after RunAdjustment.
				c.Label.Text = "Remove";

				return c;
			}
		}

		#endregion

		#region Old Classic Configuration

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Width-0 entries keep both id columns present in the column set.
				return new FastColumnList()
				{
					{"VolunteerWorkLogID", 0},
					{"VolunteerSignupTitle", 120},
					{"VolunteerSignupID", 0},
					{"ClockedIn", 120},
					{"ClockedOut", 120},
					{"MinutesWorked", 120},
					{"WorkCompleted", 117},
					{"WorkExcused", 99},
					{"SupervisorApproved", 162},
					{"ApprovedBy", 120},
					{"Notes", 120}
				};
			}
		}

		public override string GridLabelText
		{
			get { return "Volunteer Work Logs"; }
		}
		public override SortBy GridInitialSort
		{
			get
			{
				// The classic grid sorts by signup title ascending. AdjustGridForm's ClockedIn
				// sort replaces this on layouts it is applied to.
				return new SortBy()
				{
					PropertyName = "VolunteerSignupTitle",
					Direction = SortDirection.Ascending
				};
			}
		}

		//for the form-
		public override string EditFormTitle
		{
			get { return "Edit Volunteer Work Log"; }
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Uses OverrideNewFormItems when it is non-null, otherwise the adjusted new-form
				// fields. NewFormFields builds a fresh list on each read, so in that branch
				// appending the VolunteerWorkLogID fieldset does not alter the new form.
				List<LayoutFieldConfiguration> c =
					((OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)));
				c.Add(GetModifiableFieldset("VolunteerWorkLogID"));
				return c;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the single VolunteerWorkLogID entry and adds each audit field and
				// VolunteerSignupTitle only if it is absent. The result is six names; nameof
				// yields just the member name, e.g. "Created".
				string[] fields = NewFormAdditionalDataFields;

				var dataFields = fields.ToList();

				if (!dataFields.Contains(nameof(NiceView.Created))) dataFields.Add(nameof(NiceView.Created));

				if (!dataFields.Contains(nameof(NiceView.CreatedBy))) dataFields.Add(nameof(NiceView.CreatedBy));

				if (!dataFields.Contains(nameof(NiceView.Modified))) dataFields.Add(nameof(NiceView.Modified));

				if (!dataFields.Contains(nameof(NiceView.ModifiedBy))) dataFields.Add(nameof(NiceView.ModifiedBy));

				if (!dataFields.Contains(nameof(NiceView.VolunteerSignupTitle))) dataFields.Add(nameof(NiceView.VolunteerSignupTitle));

				fields = dataFields.ToArray();

				return fields;
			}
		}

		//for the form-
		public override string NewFormTitle
		{
			get { return "Add Volunteer Work Log"; }
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
				 FieldConfiguration.Auto(nameof(NiceView.VolunteerSignupID)),
FieldConfiguration.Auto(nameof(NiceView.ClockedIn)),
FieldConfiguration.Auto(nameof(NiceView.ClockedOut)),
FieldConfiguration.Auto(nameof(NiceView.MinutesWorked)),
FieldConfiguration.Auto(nameof(NiceView.WorkCompleted)),
FieldConfiguration.Auto(nameof(NiceView.WorkExcused)),
FieldConfiguration.Auto(nameof(NiceView.SupervisorApproved)),
FieldConfiguration.Auto(nameof(NiceView.ApprovedBy)),
FieldConfiguration.Auto(nameof(NiceView.Notes))

				};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]{
					nameof(NiceView.VolunteerWorkLogID)
				};
			}
		}
        #endregion

		/// <summary>
		/// Extends the view with an hours/minutes alternative to clock times, plus the states,
		/// action and form used to log work hours.
		/// </summary>
		public class NiceView : VolunteerWorkLogView
		{
			[DataField]
			[NiceName("Hours Worked")]
			[HoursPickList]
			public int? Hours { get; set; }

			[DataField]
			[NiceName("Minutes Worked")]
			[MinutesPickList]
			public int? Minutes { get; set; }

			[DataField]
			public int MinutesAlreadyWorked { get; set; }

			public StateConfiguration LogWorkHours
			{
				get
				{
					var c = new StateConfiguration();
					c.Command = "LOGWORKHOURS";
					c.LayoutCommand = "LOGWORKHOURSFORM";
					// LogWorkHours and LogWorkHoursForComplete share the LOGWORKHOURSFORM layout
					// and differ only in the App method invoked: NewFull versus
					// NewFullForComplete.
					c.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLog.App), "NewFull");

					return c;

				}
			}
			public StateConfiguration LogWorkHoursForComplete
			{
				get
				{
					var c = new StateConfiguration();
					c.Command = "LOGWORKHOURSFORCOMPLETE";
					c.LayoutCommand = "LOGWORKHOURSFORM";
					c.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLog.App), "NewFullForComplete");

					return c;

				}
			}
			public ActionConfiguration SaveWorkLog
			{
				get
				{
					var c = new ActionConfiguration();

					c.Command = "SAVEWORKLOG";
					c.Mask = "Saving work log...";
					c.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
					// The first row is selected automatically. The action flags a data change on
					// both VolunteerWorkLog and VolunteerSignup, clears the dirty state and closes
					// the form after running.
					c.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
					c.CausesDataChange = true;
					c.ResetDirty = true;
					c.Close = true;
					c.OperatingOnTypes = new List<Type>() {typeof(VolunteerWorkLog), typeof(VolunteerSignup)};
					c.Method = MethodConfiguration.LambdaMethod((p) =>
					{
						Guid? signupId = p.GetValueOr<Guid?>("VolunteerSignupID",null);
						// A missing signup id is thrown rather than returned as a field error,
						// unlike the checks below.
						if (!signupId.HasValue)
							throw new Exception("An VolunteerSignupID is required to save work logs.");

						DateTime? clockDate = p.GetValueOr<DateTime?>("ClockDate", null);

						int? clockedInTime = p.GetValueOr<int?>("ClockedInTime", null);
						int? clockedOutTime = p.GetValueOr<int?>("ClockedOutTime", null);
						Guid? workLogId = p.GetValueOr<Guid?>("VolunteerWorkLogID", null);
						string notes = p.GetValueOr<string>("Notes", "");
						int? hours = p.GetValueOr<int?>("Hours", null);
						int? minutes = p.GetValueOr<int?>("Minutes", null);
						ValidationResultCollection retval = ValidationResultCollection.Success;

						// Errors are accumulated rather than returned at once, so a missing date
						// and missing times are all reported together before the check below.
						if (!clockDate.HasValue) retval.AddResult(ValidationResult.InvalidField(nameof(ClockDate), "Please provide a date the work occurred on."));


						// Three cases. With nothing entered, the clock-in field is flagged. With
						// hours or minutes entered, those take precedence over any clock times.
						// Otherwise both clock times are required.
						if (!hours.HasValue && !minutes.HasValue && !clockedInTime.HasValue && !clockedOutTime.HasValue)
						{
							retval.AddResult(ValidationResult.InvalidField("ClockedInTime",
								"Please indicate the time you starting working, or indicate the hours and minutes."));
						}
						else if(hours.HasValue || minutes.HasValue)
						{
							// A missing half defaults to 0, so entering only 45 minutes counts as
							// 0 hours 45 minutes.
							hours = hours ?? 0;
							minutes = minutes ?? 0;
							if(hours == 0 && minutes == 0)
								retval.AddResult(ValidationResult.InvalidField("Hours",
								"Please enter Hours and Minutes worked greater than zero!"));
							else
							{
								// Hours and minutes are packed as hours * 100 + minutes, with
								// clock-in 0. For 2 hours 30 minutes, clockedOutTime becomes 230,
								// and that number is what Combine receives below.
								clockedInTime = 0;
								clockedOutTime = (hours * 100) + minutes;
							}
						}
						else
						{

							if (!clockedInTime.HasValue) retval.AddResult(ValidationResult.InvalidField("ClockedInTime", "Please provide the time you started working."));

							if (!clockedOutTime.HasValue) retval.AddResult(ValidationResult.InvalidField("ClockedOutTime", "Please provide the time you stopped working."));
						}

						// Nothing is loaded or saved until all validation errors have been
						// returned.
						if (!retval.WasSuccessful) return retval;

						VolunteerWorkLog log = null;
						if (workLogId.HasValue)
							log = VolunteerWorkLog.App.Get(workLogId.Value);

						// A new log is created both when no id was posted and when Get finds no
						// record for the posted id.
						if (log == null)
							log = VolunteerWorkLog.App.NewWithVolunteerSignupID(signupId.Value);


						//allow volunteer supervisor to auto-approve
						bool autoApprove = ClientSettingBase<bool, Platform.Application.ClientSettings.VolunteerAutoApproveWorkLogs>.GetValue();

						// The setting can only set approval to true; it never clears an approval
						// already on the log.
						if (autoApprove) log.SupervisorApproved = true;

						// clockDate always has a value at this point, because a missing date fails
						// validation above, so this block runs on every save that gets here.
						if (clockDate.HasValue)
						{
							// Both times are anchored to the same calendar day of clockDate with
							// its time part dropped, so a shift cannot cross midnight.
							DateTime inTime = new DateTime(clockDate.Value.Year, clockDate.Value.Month, clockDate.Value.Day);
							if (clockedInTime.HasValue)
								inTime = inTime.Combine(clockedInTime.Value);

							DateTime outTime = new DateTime(clockDate.Value.Year, clockDate.Value.Month, clockDate.Value.Day);
							if (clockedOutTime.HasValue)
								outTime = outTime.Combine(clockedOutTime.Value);

							// A clock-in later than the clock-out returns an error without saving.
							// Equal times pass and give MinutesWorked 0, which ClockDescription
							// shows as "No work done."
							if (inTime > outTime)
							{
                                return ValidationResultCollection.CreateException("The clocked IN time cannot be after the clocked OUT time.");
							}

							log.ClockedIn = inTime;
							log.ClockedOut = outTime;
							// The cast truncates fractional minutes. If Combine yields 09:00 and
							// 11:30, MinutesWorked becomes 150.
							log.MinutesWorked = (int)(outTime - inTime).TotalMinutes;

							log.WorkCompleted = true;
							// Every successful save marks the work completed. Notes are replaced
							// by the posted value, or by an empty string when no Notes value is
							// posted.
							log.Notes = notes;
						}
						

						var res = VolunteerWorkLog.App.Update(log);

						// The success message is set only when Update succeeds; a failing result
						// is returned as Update produced it.
						if (res.WasSuccessful)
							res.Message = "The work log was saved successfully.";



						return res;

					});

					return c;
				}
			}


			public LayoutConfiguration LogWorkHoursForm
			{
				get
				{
					var c = new FormConfiguration();
					c.LayoutCommand = "LOGWORKHOURSFORM";
					// Carries the signup and work log ids along with the inputs SaveWorkLog reads
					// by exact name: ClockDate, ClockedInTime, ClockedOutTime, Hours and Minutes.
					// MinutesAlreadyWorked and MinutesRemaining feed the summary template.
					c.DataFields = new List<string>() { nameof(VolunteerSignupID),  nameof(VolunteerWorkLogID), nameof(ActivityTitle), nameof(MinutesWorked),
						"MinutesRemaining", nameof(MinutesAlreadyWorked), "ClockedInTime", "ClockedOutTime", nameof(ClockDate), nameof(HasBeenSubmitted), nameof(WorkCompleted),
						nameof(Hours), nameof(Minutes)
					};
					c.Label = LabelConfiguration.TextOnly("Log Volunteer Work Hours");
					c.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("SaveWorkLog"), ToolbarItemConfiguration.Action("Close") };

					// The clock-time container and the hours/minutes container sit side by side
					// with an "OR" column between them. SaveWorkLog prefers the hours/minutes
					// values when either is given.
					c.Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.TemplateField("<h2>Enter new Work Hours for {{ActivityTitle}}</h2>"),
						FieldConfiguration.TemplateField("<p><b>{{MinutesAlreadyWorked}}</b> minutes worked. <b>{{MinutesRemaining}}</b> minutes remain.</p>"),
						FieldConfiguration.DatePicker("ClockDate", "Work on Date", new DatePickerConfiguration()),
						new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal(){
							ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
								FieldConfiguration.TemplateField("Indicate time clocked in and out"),
								FieldConfiguration.TimeField("ClockedInTime", "Clocked In",new TimeFieldConfiguration()),
								FieldConfiguration.TimeField("ClockedOutTime", "Clocked Out",new TimeFieldConfiguration())
							}),
							ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
								FieldConfiguration.TemplateField("&nbsp;"),
								FieldConfiguration.TemplateField("OR")
							}).WithCssClass("tw-log-volunteer-hours-or tw-width-auto"),
							ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
								FieldConfiguration.TemplateField("Hours and minutes worked"),
								FieldConfiguration.Auto("Hours"),
								FieldConfiguration.Auto("Minutes")
							})
						})
					};

					return c;

				}
			}
		}
    }
}
