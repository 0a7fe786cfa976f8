/*
 * Defines the admin view for the record that joins a term to a program: its data fields, the grids
 * and forms that show them, and the commands and actions those screens call. Each screen is a
 * StateConfiguration whose LayoutCommand string must equal the LayoutCommand of a
 * LayoutConfiguration property here, so a state and its layout are tied only by matching strings.
 * Variants for a program or term parent (ForProgram, ForTerm, NewForProgram, NewForTerm and their
 * forms) copy a base configuration through RunAdjustment and then retarget its commands, columns
 * and toolbar items. A separate workflow sets weekly attendance hours for several programs of one
 * term at once, and another lists course templates so courses can be created or deleted for the
 * term and program.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using App = Galsanex.Platform.Application.TermJoinProgram.App;
using Galsanex.Platform.Application.ClientSettings;
using System;

namespace Galsanex.Platform.Application.Views {
	public class TermJoinProgramView : CrudViewBaseSimple<TermJoinProgram,TermJoinProgram.Full,TermJoinProgram.App,tw_TermJoinProgram,System.Guid>{

		/// <summary>
		/// Title, CourseTemplateID and CourseID are not columns of the join record; they are
		/// declared so the course and course-template grids built below can carry them in their
		/// DataFields.
		/// </summary>
		[DataField,Sortable,Searchable]
		public string Title { get;set; }

		[DataField]
		public System.Guid CourseTemplateID{ get;set; }

		[DataField]
		public System.Guid CourseID{ get; set; }

		/// <summary>
		/// ChangeForProgramForm sorts by this date, newest first, and adds it as a grid column.
		/// </summary>
		[DataField]
		[NiceName("Term Begins")]	
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public System.DateTime? TermBeginDate { get; set; }
		/// <summary>
		/// Only used on the add-to-term form; when a save carries a value here,
		/// SaveMethodConfiguration adds the whole group to the term instead of saving one record.
		/// </summary>
		[DataField,ProgramGroup.ProgramGroupPickList]
		public System.Guid? ProgramGroupID { get; set; }

		/// <summary>
		/// Sort key for the attendance-hours program list and for grids that use
		/// GridInitialSortProperty; new instances start at 0.
		/// </summary>
		[DataField]
		public int Order{get;set;} = 0;

		/// <summary>
		/// Read-only summary shown in the 500-wide column of the attendance-hours program grid.
		/// </summary>
		[DataField]
		[NiceName("Attendance Hours")]
		public string AttendanceHoursDescription {get;set;}

		/// <summary>
		/// Fourteen hour and minute picklist pairs, one pair per weekday, laid out by
		/// SetAttendanceHoursForm and posted together when DoSetAttendance runs.
		/// </summary>
		[DataField,HoursPickList]
		public int SundayHours{get;set;}
		[DataField,MinutesPickList]
		public int SundayMinutes{get;set;}
		[DataField,HoursPickList]
		public int MondayHours{get;set;}
		[DataField,MinutesPickList]
		public int MondayMinutes{get;set;}
		[DataField,HoursPickList]
		public int TuesdayHours{get;set;}
		[DataField,MinutesPickList]
		public int TuesdayMinutes{get;set;}
		[DataField,HoursPickList]
		public int WednesdayHours{get;set;}
		[DataField,MinutesPickList]
		public int WednesdayMinutes{get;set;}
		[DataField,HoursPickList]
		public int ThursdayHours{get;set;}
		[DataField,MinutesPickList]
		public int ThursdayMinutes{get;set;}
		[DataField,HoursPickList]
		public int FridayHours{get;set;}
		[DataField,MinutesPickList]
		public int FridayMinutes{get;set;}
		[DataField,HoursPickList]
		public int SaturdayHours{get;set;}
		[DataField,MinutesPickList]
		public int SaturdayMinutes{get;set;}
		/// <summary>
		/// Opens the bulk attendance-hours form. The lambda ignores its parameters and returns an
		/// object holding only TermID, read from the CurrentTerm client setting, so the form opens
		/// on the current term.
		/// </summary>
		public StateConfiguration SetAttendanceHours{get{
			return new StateConfiguration{
				Command = "SETATTENDANCEHOURS",
				LayoutCommand = "SETATTENDANCEHOURSFORM",
				Method = MethodConfiguration.LambdaMethod( p => { return new 
				{
					TermID = ClientSettingBase<System.Guid?,CurrentTerm>.GetOtherOrValue()
				}; }) 
			};
		}}

		/// <summary>
		/// Supplies the rows of the embedded program grid on the attendance-hours form; the subview
		/// there asks for this state by its ATTENDANCEHOURPROGRAMS command.
		/// </summary>
		public StateConfiguration AttendanceHourPrograms{get{
			return new StateConfiguration{
				Command = "ATTENDANCEHOURPROGRAMS",
				LayoutCommand = "ATTENDANCEHOURPROGRAMSFORM",
				Method = MethodConfiguration.MethodInvoke(typeof(App),"GetProgramsByTermWithAttendanceHours")
			};
		}}

		/// <summary>
		/// Copies NewForTerm so it keeps the same method and icon, then swaps both commands so the
		/// layout chosen is NewForTermEmbedForm instead of NewForTermForm.
		/// </summary>
		public StateConfiguration NewForTermEmbed { get {
			var c = RunAdjustment(NewForTerm);
			c.Command = "NEWFORTERMEMBED";
			c.LayoutCommand = "NEWFORTERMEMBEDFORM";

			return c;
		}
		}
		/// <summary>
		/// Lists courses for the current term and program. The LayoutCommand string must match
		/// CoursesGrid's LayoutCommand character for character, or the state finds no layout.
		/// </summary>
		public StateConfiguration CoursesInTermJoinProgram{get{
			return new StateConfiguration{
				Command = "COURSES",
				LayoutCommand = "COURSEESGRID",
				Method = MethodConfiguration.MethodInvoke(typeof(Course.App),"GetListOfCoursesForTermProgram"),
				Label = LabelConfiguration.TextOnly("Courses Available"),
				OperatingOnTypes = new List<System.Type>{typeof(Course)},
				Mask = "Loading..."
			};
		}}

		/// <summary>
		/// Lists course templates for a program and term, shown through CourseTemplatesGrid, where
		/// CreateCourse turns selected templates into courses.
		/// </summary>
		public StateConfiguration CourseTemplates{get{
			return new StateConfiguration{
				Command = "COURSETEMPLATES",
				LayoutCommand = "COURSETEMPLATESGRID",
				Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplate.App),"GetListByProgramAndTerm"),
				OperatingOnTypes = new List<System.Type>{typeof(CourseTemplate)},
				Mask = "Loading..."
			};
		}}
		/// <summary>
		/// Saves the hours on the attendance-hours form to every program row ticked in the embedded
		/// grid, then reloads the Programs subview so its descriptions show the new hours;
		/// ResetDirty clears the form's unsaved state.
		/// </summary>
		public ActionConfiguration DoSetAttendance {
			get {
				return new ActionConfiguration{
					Command = "DOSETATTENDANCE",
					Label = LabelConfiguration.TextAndIcon("Set Hours","tw-icon-save"),
					RefreshSubViewPropertyNames = new List<string>{"Programs"},
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ResetDirty = true,
					Method = MethodConfiguration.LambdaMethod( p =>{
						// ApplyDictionary copies the whole posted dictionary, so the fourteen day
						// hour and minute values land in the shape without being read one by one.
						var create = new AttendanceHoursShape();
						create.ApplyDictionary(p);
						var TermID = p.GetValueOr<System.Guid?>("TermID");
						// Programs is the property name given to the embedded subview on
						// SetAttendanceHoursForm, so this holds one dictionary per grid row.
						var JoinData = p.GetValueOr<List<Dictionary<string,object>>>("Programs",null);
						var ProgramIDs = new List<System.Guid>();
						// Only rows whose Include flag is true are kept, and a row without the
						// flag counts as false. Example: three rows flagged true, false, true give
						// a list of two ProgramIDs.
						foreach(var Program in JoinData){
							var pd = new ParameterDictionary(Program);
							var Include = pd.GetValueOr("Include",false);
							if (Include){
								var ProgramID = pd.GetValueOr<System.Guid?>("ProgramID");
								ProgramIDs.Add(ProgramID.Value);
							}
						}
							// TermID is read with .Value, so the posted parameters must carry a
							// term; the form's TermID field supplies it.
							return App.SetAttendanceHours(TermID.Value,ProgramIDs,create);					

				})
		};
		}}		public ActionConfiguration CreateCourse{get{
			return new ActionConfiguration{
				Command = "CreateCourse",
				Label = LabelConfiguration.TextOnly("Create Courses"),
				OperatingOnTypes=new List<System.Type>{typeof(Course)},
				CausesDataChange = true,
				Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
				Method = MethodConfiguration.LambdaMethod(p => {
					// All three IDs are read from the call's parameters and each is required
					// before Course.App.Create is reached.
					var courseTemplateID = p.GetValueOr<System.Guid?>("CourseTemplateID");
					var programID = p.GetValueOr<System.Guid?>("ProgramID");
					var termID = p.GetValueOr<System.Guid?>("TermID");
					// Checks run in the order template, program, term, so a call missing several
					// IDs reports only the first one, as a returned exception result rather than a
					// thrown error.
					if (!courseTemplateID.HasValue) return ValidationResultCollection.CreateException("A CourseTemplateID was not provided to CreateCourse.  It is required.");
					if (!programID.HasValue) return ValidationResultCollection.CreateException("A ProgramID was not provided to CreateCourse.  It is required.");
					if (!termID.HasValue) return ValidationResultCollection.CreateException("A TermID was not provided to CreateCourse.  It is required.");
					// Create takes the term before the program, not in the order the IDs were read
					// above; the last argument is passed as null.
					return Course.App.Create(courseTemplateID.Value,termID.Value,programID.Value, null);
				
				}),
				Mask = "Creating Courses..."
			};
		}}

		/// <summary>
		/// Looks up the Delete overload whose only parameter is a Guid, so reflection picks one
		/// exact method; the user must confirm before it runs.
		/// </summary>
		public ActionConfiguration DeleteCourse{get{
			return new ActionConfiguration{
				Command = "DELETECOURSE",
				Label = LabelConfiguration.TextAndIcon("Delete Course","tw-icon-delete"),
				Selection = SelectionConfiguration.RequiredAndEnableOn(),
				Method = MethodConfiguration.MethodInvoke(typeof(Course.App).GetMethod("Delete",new System.Type[]{typeof(System.Guid)})),
				CausesDataChange = true,
				OperatingOnTypes = new List<System.Type>{typeof(Course)},
				Confirmation = new ConfirmationConfiguration{
					Title= "Delete Course?",
					Message = "Are you sure you want to delete this course?  It will no longer be available!",
					IconCls = "tw-icon-delete"
				}
			};
		}}

		/// <summary>
		/// Wraps the inherited save. The base method is fetched once, before the lambda is built,
		/// so the non-group path still runs the inherited save unchanged.
		/// </summary>
		public override MethodConfiguration SaveMethodConfiguration { get {
			var save = base.SaveMethodConfiguration;
			return MethodConfiguration.LambdaMethod( p => {
				var programGroupID = p.GetValueOr<System.Guid?>("ProgramGroupID");
				// With a ProgramGroupID the record fields are not saved at all;
				// App.AddProgramGroupToTerm adds the group's programs to the term instead.
				if (programGroupID.HasValue){
					var TermID= p.GetValueOr<System.Guid?>("TermID");
					// The group path needs a term, and throws when none was posted instead of
					// returning a validation result.
					if (!TermID.HasValue) throw new Exception("When using ProgramGroupID in TermJoinProgramView's SaveMethod, I encountered a null TermID, which is required!");
					return App.AddProgramGroupToTerm(TermID.Value,programGroupID.Value);
				}else{
					return save.Invoke(p);
				}
			});
		}}

		/// <summary>
		/// Form for the SETATTENDANCEHOURSFORM layout. Days sit in two rows: Sunday to Wednesday in
		/// flex-3 containers and Thursday to Saturday in flex-4 containers, so each row fills its
		/// width.
		/// </summary>
		public LayoutConfiguration SetAttendanceHoursForm{get{
			return new FormConfiguration{
				LayoutCommand = "SETATTENDANCEHOURSFORM",
				DataFields = new List<string>{"TermID","ProgramID","SundayHours","SundayMinutes","MondayHours","MondayMinutes","TuesdayHours","TuesdayMinutes","WednesdayHours","WednesdayMinutes","ThursdayHours","ThursdayMinutes","FridayHours","FridayMinutes","SaturdayHours","SaturdayMinutes"},
				TopToolbar = new List<ToolbarItemConfiguration>{
					ToolbarItemConfiguration.Action("Close")
				},
				Items = new List<LayoutFieldConfiguration>{	
					FieldConfiguration.Auto("TermID"),
					new Fast.Horizontal(new Fast.Fields.Horizontal{
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("SundayHours","Sunday: Hours"),
						FieldConfiguration.Picklist("SundayMinutes","Minutes")

					}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("MondayHours","Monday: Hours"),
						FieldConfiguration.Picklist("MondayMinutes","Minutes")

					}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("TuesdayHours","Tuesday: Hours"),
						FieldConfiguration.Picklist("TuesdayMinutes","Minutes")

					}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("WednesdayHours","Wednesday: Hours"),
						FieldConfiguration.Picklist("WednesdayMinutes","Minutes")

					})
					}),
					new Fast.Horizontal(new Fast.Fields.Horizontal{
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("ThursdayHours","Thursday: Hours"),
						FieldConfiguration.Picklist("ThursdayMinutes","Minutes")

					}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("FridayHours","Friday: Hours"),
						FieldConfiguration.Picklist("FridayMinutes","Minutes")

					}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4),new List<LayoutFieldConfiguration>{
						FieldConfiguration.Picklist("SaturdayHours","Saturday: Hours"),
						FieldConfiguration.Picklist("SaturdayMinutes","Minutes")

					})
					}),
					FieldConfiguration.Button("DoSetAttendance"),
					Common.Admin.Views.SubviewConfiguration.SimpleAsFit("null",typeof(TermJoinProgramView),"ATTENDANCEHOURPROGRAMS").WithPropertyName("Programs").WithDataAwareness(new DataAwareChangeConfiguration{
						Type = DataAwareChangeTypeEnum.Reload,
						PropertyName = "TermID"
					})
				}
			};
		}}

		/// <summary>
		/// Grid of programs in the term with their current attendance hours, ordered by Order;
		/// reached through the AttendanceHourPrograms state.
		/// </summary>
		public LayoutConfiguration AttendanceHourProgramsForm{get{
			return new FormConfiguration{
				LayoutCommand = "ATTENDANCEHOURPROGRAMSFORM",
				DataFields = new List<string>{"ProgramID","ProgramTitle","AttendanceHoursDescription","Order"},
				InitialSort = new SortBy{PropertyName="Order"},
				Items = new List<LayoutFieldConfiguration>{
					new GridConfiguration{
						// The check column writes each row's Include flag, which DoSetAttendance
						// reads to choose the programs it updates.
						IncludeBulkCheckAsPropertyName = "Include",
						ColumnSetup = new List<GridColumnConfiguration>{
							GridColumnConfiguration.Simple("ProgramTitle",200),
							GridColumnConfiguration.Simple("AttendanceHoursDescription",500),
							GridColumnConfiguration.Simple("Order",60)
						}
					}
				}
			};
		}}
		/// <summary>
		/// Embedded version of the add-program-to-term form, built on NewForTermForm with the
		/// program-group option added.
		/// </summary>
		public LayoutConfiguration NewForTermEmbedForm{get{
			// ChangeNewForTermForm edits TopToolbar, so it must run before the toolbar is cleared
			// on the next line.
			var layout = ChangeNewForTermForm(NewForTermForm);
			layout.TopToolbar = null;
			layout.LayoutCommand = "NEWFORTERMEMBEDFORM";
			// Index 0 is the NewForTermTemplate header that NewForTermForm inserts first;
			// ChangeNewForTermForm only appends, so the header is still first here.
			layout.Items.RemoveAt(0);
			// Label is set by NewForTermForm, which assigns Label.Text, so it exists when the tip
			// is added.
			layout.Label.QuickTip = "A Term must contain at least one Program.  You can add a single Program or a group of Programs to the term.";
			return layout;
		}}
		/// <summary>
		/// Course list for a term and program. ListenForDataChanges is set, and the course actions
		/// listed here set CausesDataChange.
		/// </summary>
		public LayoutConfiguration CoursesGrid{
			get{
				return new FormConfiguration{
					LayoutCommand = "COURSEESGRID",
					ListenForDataChanges = true,
					DataFields = new List<string>{"Title","TermJoinProgramID","TermID","ProgramID","CourseID"},
					TopToolbar = new List<ToolbarItemConfiguration>{ToolbarItemConfiguration.Action("EditCourse"),ToolbarItemConfiguration.Action("DeleteCourse")},
					InitialSort = new SortBy{
						PropertyName = "Title"
					},
					Items = new List<LayoutFieldConfiguration>{
						new GridConfiguration{
							// Double-clicking a row runs EditCourse, the same link as the toolbar
							// button.
							DoubleClickPropertyName = "EditCourse",
							ColumnSetup = new List<GridColumnConfiguration>{
								GridColumnConfiguration.Simple("Title",270)
							}
						}
					}
				};
		}}

		/// <summary>
		/// Course-template picker with search, a term filter picklist bound to FilterTermID, and
		/// pages of 50 rows.
		/// </summary>
		public LayoutConfiguration CourseTemplatesGrid{
			get{
				return new FormConfiguration{
					LayoutCommand = "COURSETEMPLATESGRID",
					ListenForDataChanges = true,
					DataFields = new List<string>{"Title","CourseTemplateID","FilterTermID"},
					TopToolbar = new List<ToolbarItemConfiguration>{ToolbarItemConfiguration.Search,
					ToolbarItemConfiguration.Action("CreateCourse"),
					ToolbarItemConfiguration.Picklist(typeof(TermJoinProgram.TermJoinProgramPickList),"FilterTermID",PrimitiveType.Guid,"By Other Terms",5,true)},
					InitialSort = new SortBy{
						PropertyName = "Title"
					},
					Items = new List<LayoutFieldConfiguration>{
						new GridConfiguration{
							// Ticked rows are recorded under Selected, which is how several
							// templates are marked for CreateCourse.
							IncludeBulkCheckAsPropertyName = "Selected",
							ColumnSetup = new List<GridColumnConfiguration>{
								GridColumnConfiguration.Simple("Title",300)
							}
						}
					},
					BottomToolbar = new List<ToolbarItemConfiguration>{
						PagingConfiguration.OnWithPageSize(50)
					}
				};
		}}

		/// <summary>
		/// Opens the program of the selected row in ProgramView's edit state in a window; a row
		/// must be selected.
		/// </summary>
		public ViewLinkConfiguration EditProgram{
			get{
				return new ViewLinkConfiguration{
					ViewName=typeof(ProgramView),
					Command="EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Program","tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens the selected course in CourseView's edit state in a window; used by the
		/// CoursesGrid toolbar and double-click.
		/// </summary>
		public ViewLinkConfiguration EditCourse{
			get{
				return new ViewLinkConfiguration{
					ViewName=typeof(CourseView),
					Command="EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Course","tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}


		/// <summary>
		/// Header for the course list; the clause naming SuperTermTitle is rendered only when that
		/// value is not empty.
		/// </summary>
		[TemplateField]
		public string EditTemplate {
			get {
				return @"
					<div style=""height:30px;padding:10px;font-size:1.2em"">
						Courses Available for <b>{{ProgramTitle}}</b> in <b>{{TermTitle}}</b>
							{{#notEmpty SuperTermTitle}} of <b>{{SuperTermTitle}}</b>{{/notEmpty}}
					</div>
				";
			}
		}

		/// <summary>
		/// Widens the two title columns to 300 each and appends an Order column 100 wide.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) {
			return Columns.ChangeWidth("ProgramTitle",300).ChangeWidth("TermTitle",300).AddTo(GridColumnConfiguration.Simple("Order",100));
		}

        public override string GridInitialSortProperty => "Order";
		/// <summary>
		/// Removes the AdmissionDetailView tab, then inserts Courses and Reflection Prompt subviews
		/// at tab positions 1 and 2 of the first tab set.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields ) {
			Fields.RemoveTab(typeof(AdmissionDetailView));
			var Tabs = Fields.GetFirstTabs();
			Tabs.Items.InsertAt(1,SubviewConfiguration.SimpleAsFit("Courses",typeof(CourseView),"FORTERMANDPROGRAM"));
			Tabs.Items.InsertAt(2,SubviewConfiguration.SimpleAsFit("Reflection Prompt",typeof(FeedbackReceiverView),"ProgramFeedbackGrid"));
			// The TermJoinProgramJoinPersonView tab is found by its view type and retitled
			// Associates.
			Tabs.Items.ChangeTabTitle(typeof(TermJoinProgramJoinPersonView),"Associates");
			// EditFormFields removes the visible ProgramID and TermID fields; adding them hidden
			// keeps both keys on the edit form.
			Fields.Add(FieldConfiguration.Hidden("ProgramID"));
			Fields.Add(FieldConfiguration.Hidden("TermID"));
			
			return Fields;
		}
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
			layout.Label = LabelConfiguration.TextOnly("Edit Program Settings for This Term");
			return layout;
		}
		
		/// <summary>
		/// New form that holds only the program and term pickers in an 800 by 400 box.
		/// </summary>
		public override LayoutConfiguration NewForm { get {
			var form = base.NewForm;
			form.Items = new List<LayoutFieldConfiguration>{
				FieldConfiguration.Auto("ProgramID"),
				FieldConfiguration.Auto("TermID")
			};
			form.Size = SizeConfiguration.Box(800,400);
			
			// Enter no longer triggers SaveAndClose, and Esc now closes the form.
			form.TopToolbar.ChangeBy("SaveAndClose",x => {   x.ENTER=false; return x; });
			form.TopToolbar.RemoveBy(item => item.PropertyName == "SaveAndContinue");
			form.TopToolbar.ChangeBy("Close",item=>item.WithESC());
			// Cleanup runs last so it sees the toolbar after all the changes above.
			form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);

			return form;
		}}

		/**
 * Override AdjustNewFormItems from Basic CrudInterface:to adjust to replace the default layout
 */
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields ) {
			// Puts TermID and ProgramID side by side; EditFormFields also calls this when
			// OverrideNewFormItems is null.
			return Fields.MoveIntoHorizontal(new Fast.Fields.Horizontal{"TermID", "ProgramID" });
		}		
		public override string IconUrlForTrees{get{return "https://s3.amazonaws.com/galsanex/themes/default/objects/term-join-program.png";}} 
		/// <summary>
		/// Tree nodes for this record expand into CourseView's FORTERMANDPROGRAM state.
		/// </summary>
		public override System.Type TreeSubItemsViewName {
			get {
				return typeof(CourseView);
			}
		}
		public override string TreeSubItemsStateCommand { 
			get {
				return "FORTERMANDPROGRAM";
			}
		}
		/// <summary>
		/// A null layout leaves the menu as given; only the FORTERMFORM layout gets an Add Course
		/// from Template entry, placed first.
		/// </summary>
		public override List<ContextMenuConfiguration> AdjustTreeRootItemMenu(List<ContextMenuConfiguration> Menu, System.Type ViewName, LayoutConfiguration Layout) {
			if (Layout is null) return Menu;
			if (Layout.LayoutCommand == "FORTERMFORM") {
				Menu = Menu.InsertAt(0,new ContextMenuConfiguration{
					ViewName = typeof(CourseView),
					StateCommand = "ADDFROMTEMPLATE",
					Title = "Add Course from Template...",
					IconClass = "tw-icon-addnew"
				});
			}
			return Menu;
		}

		/// <summary>
		/// Drops every sub-folder whose view type's full name equals CourseView's, comparing names
		/// rather than types.
		/// </summary>
		public override List<TreeNode> AdjustTreeItemSubFolders(List<TreeNode> Folders, ParameterDictionary Parameters) {
			var remove_courses = typeof(CourseView).GetFullName();
			return Folders.RemoveBy( x => x.ViewTypeFullyQualified==remove_courses);
		}

		/// <summary>
		/// Renames the Edit toolbar item. When the layout holds a grid, it sorts by TermBeginDate
		/// newest first and adds that column; the data field is added only if missing so it is not
		/// listed twice.
		/// </summary>
		public LayoutConfiguration ChangeForProgramForm(LayoutConfiguration layout) {
			layout.TopToolbar.ChangeBy("Edit",x=>x.WithLabel(LabelConfiguration.TextAndIcon("Edit in Program","tw-icon-edit")));
			var grid = layout.Items.Find(a => a is GridConfiguration) as GridConfiguration;
			if (!(grid is null)){
				layout.InitialSort = new SortBy{PropertyName="TermBeginDate",Direction=SortDirection.Descending};
				grid.ColumnSetup.Add(GridColumnConfiguration.Simple("TermBeginDate",120));
				if (!layout.DataFields.Contains("TermBeginDate")) layout.DataFields.Add("TermBeginDate");
			}
			return layout;
		}
		/// <summary>
		/// Adds the program-group field set below the program picker and reorders the save buttons.
		/// </summary>
		public LayoutConfiguration ChangeNewForTermForm(LayoutConfiguration layout){
			layout.DataFields.Add("ProgramGroupID");
			layout.Items.Add(new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("...Or use a Program Group"),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
					FieldConfiguration.Auto("ProgramGroupID").WithSize(SizeConfiguration.FlexValue(6))
				}
			});
			// SaveNewAndNew is removed and re-inserted so the final order is SaveNewAndClose,
			// SaveNewAndContinue, SaveNewAndNew; the second insert finds SaveNewAndContinue only
			// because the first insert placed it.
			layout.TopToolbar.RemoveBy(item => item.PropertyName == "SaveNewAndNew");
			layout.TopToolbar.InsertAfter(x => x.PropertyName == "SaveNewAndClose",ToolbarItemConfiguration.Action("SaveNewAndContinue"));
			layout.TopToolbar.InsertAfter(x => x.PropertyName == "SaveNewAndContinue",ToolbarItemConfiguration.Action("SaveNewAndNew"));
		return layout;
		}
		/// <summary>
		/// Same save-button reordering as ChangeNewForTermForm, without the program-group fields.
		/// </summary>
		public LayoutConfiguration ChangeNewForProgramForm(LayoutConfiguration layout){
			layout.TopToolbar.RemoveBy(item => item.PropertyName == "SaveNewAndNew");
			layout.TopToolbar.InsertAfter(x => x.PropertyName == "SaveNewAndClose",ToolbarItemConfiguration.Action("SaveNewAndContinue"));
			layout.TopToolbar.InsertAfter(x => x.PropertyName == "SaveNewAndContinue",ToolbarItemConfiguration.Action("SaveNewAndNew"));
		
		return layout;
		}

		/// <summary>
		/// Cleans the toolbar first, then relabels its Edit item as Program Settings.
		/// </summary>
		public LayoutConfiguration ChangeForTermForm(LayoutConfiguration layout){
			layout.TopToolbar = layout.TopToolbar.Cleanup();
			layout.TopToolbar.ChangeBy("Edit",x=>x.WithLabel(LabelConfiguration.TextAndIcon("Program Settings","tw-icon-edit")));
			return layout;
		}

		/// <summary>
		/// Primary key, given a new Guid on creation and kept hidden and disabled on forms.
		/// </summary>
		[PrimaryKey][NewValue(NewValue.SpecialValue.NewGuid)][
		IsRequired][NiceName("Term Join Program")][Sortable][DataField][DoNotEncode][Hidden][Disabled]		
		public virtual System.Guid TermJoinProgramID { get;set; }
	
		/// <summary>
		/// Term picker; the foreign key projects the term's Title into TermTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(Term.TermPickList),Mode=PicklistMode.Normal)][ForeignKey(typeof(Term),"Title","TermTitle","Term")][
		IsRequired][NiceName("Term")][Sortable][DataField][DoNotEncode]		
		public virtual System.Guid TermID { get;set; }
	
		[DataField][Sortable][Searchable][NiceName("Term")]		
		public string TermTitle { get; set; }

		/// <summary>
		/// Program picker; the foreign key projects the program's Title into ProgramTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(Program.ProgramPickList),Mode=PicklistMode.Normal)][ForeignKey(typeof(Program),"Title","ProgramTitle","Program")][
		IsRequired][NiceName("Program")][Sortable][DataField][DoNotEncode]		
		public virtual System.Guid ProgramID { get;set; }
	
		[DataField][Sortable][Searchable][NiceName("Program")]		
		public string ProgramTitle { get; set; }


		/// <summary>
		/// Created and Modified start at the current time and are shown disabled with date and
		/// time.
		/// </summary>
		[IsRequired][NiceName("Created")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.Now)][DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]		
		public virtual System.DateTime Created { get;set; }
	
		[NiceName("Created By")][Sortable][DataField][DoNotEncode][Disabled]		
		public virtual System.Guid? CreatedBy { get;set; }
	
		[IsRequired][NiceName("Modified")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.Now)][DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]		
		public virtual System.DateTime Modified { get;set; }
	
		[NiceName("Modified By")][Sortable][DataField][DoNotEncode][Disabled]		
		public virtual System.Guid? ModifiedBy { get;set; }
	
		/// <summary>
		/// New records start as optional; the value displays as Yes, No or unknown.
		/// </summary>
		[IsRequired][NiceName("Optional")][Sortable][DataField][DoNotEncode][BoolDisplay("Yes","No","unknown")][NewValue(true)]		
		public virtual bool Optional { get;set; }
	
		/// <summary>
		/// Free-text attendance hours, edited in a text area and included in search.
		/// </summary>
		[NiceName("Attendance Hours")][DataField][DoNotEncode][Searchable][IsTextArea][NewValue("")]		
		public virtual string AttendanceHours { get;set; }


		/// <summary>
		/// Grid of terms for one program. Copies Grid, switches its commands and loads rows with
		/// App.GetByProgramID, matching the parent on ProgramID.
		/// </summary>
		public virtual StateConfiguration ForProgram { get {
			var c = RunAdjustment(Grid);
			c.Command = "FORPROGRAM";
			c.LayoutCommand = "FORPROGRAMFORM";
			c.Method = MethodConfiguration.MethodInvoke(typeof(TermJoinProgram.App),"GetByProgramID");			
			c.OperatingOnTypeMatchPropertyName = "ProgramID";
			// The Contains checks keep Program and Term from being listed twice.
			var ts = c.OperatingOnTypes ?? new List<System.Type>();
			if (!ts.Contains(typeof(Program))) ts.Add(typeof(Program));
			if (!ts.Contains(typeof(Term))) ts.Add(typeof(Term));

			return c;
		}}

	
		/**
 * Overrides GridForm from Crud To Adjust it for a Parent
 */
		public virtual LayoutConfiguration ForProgramForm {get{
			var form = RunAdjustment(GridForm);
			form.LayoutCommand = "FORPROGRAMFORM";
			// The program title column is dropped since the parent is the program, Delete becomes
			// DeleteForProgram titled Remove, and double-click opens the term through
			// EditForProgramForm.
			form.Items.ChangeBy( a => a is GridConfiguration , a => {
				var g = a as GridConfiguration;
				g.ColumnSetup.RemoveBy("ProgramTitle");
				g.ContextMenu.ChangeBy(x => x.PropertyName=="Delete",x=>{x.PropertyName="DeleteForProgram";x.Title="Remove";return x;});
				g.DoubleClickPropertyName = "EditForProgramForm";
				g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration{PropertyName="EditForProgramForm",Title="Edit Program"});
				g.ContextMenu.ChangeBy(x => x.PropertyName=="Edit",x=>{x.Title="Edit Relationship to Program";return x;});
				return g;
			});
			// Toolbar New and Delete are renamed to the program-scoped actions, and
			// EditForProgramForm is placed before Edit.
			form.TopToolbar.ChangePropertyName("New","NewForProgram");
			// The default grid sort applies only when the copied form has none.
			if (form.InitialSort is null) AdjustGridSort(form);
			form.TopToolbar.InsertBefore(x=>x.PropertyName=="Edit",ToolbarItemConfiguration.Action("EditForProgramForm"));	
			form.TopToolbar.ChangePropertyName("Delete","DeleteForProgram");		
			form.Label = LabelConfiguration.TextOnly("Belongs to Terms");
			// A Tree item is removed from the bottom toolbar only when that toolbar exists.
			if (!(form.BottomToolbar is null)) form.BottomToolbar.RemoveBy("Tree");
			form.FocusPropertyName = FirstFocusableField(form.Items);
			return form;	
		}}
	
		[TemplateField]
		public string NewForProgramTemplate {get{
			// Header for the add-term form, showing the Title of __view.
			return "<div class='tw-info-header'>Add Program <b>{{#with __view}}{{Title}}{{/with}}</b> to Term</div>";
		}}

	/**
 * Overrides New from basic to set up the form that allows a user to add a new child record
 */
		public virtual StateConfiguration NewForProgram {get{
			var c = RunAdjustment(New);
			c.Command = "NEWFORPROGRAM";
			c.LayoutCommand = "NEWFORPROGRAMFORM";
			c.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
			return c;
		}}

	/**
 * Overrides NewForm and adjust basic form
 */
		public virtual LayoutConfiguration NewForProgramForm {get {
			var form = RunAdjustment(NewForm);			
			var map = new ParameterMap("Title","TermTitle");

			form.LayoutCommand = "NEWFORPROGRAMFORM";
			form.Items.RemoveBy("ProgramID");
			form.Label.Text = "Add Term to Program";			
			form.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForProgramTemplate"));
			form.Items.ReplaceBy( x => x.PropertyName == "TermID" , new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("Find an existing Term or create a new one..."),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
					FieldConfiguration.Auto("TermID").WithSize(SizeConfiguration.Anchor95)
				}
			});
			// SaveNewAndContinue is renamed SaveNewAndNew and bound to Enter, so Enter saves and
			// starts another record.
			form.TopToolbar.ChangePropertyName("SaveNewAndContinue","SaveNewAndNew");
			form.TopToolbar.SetEnter("SaveNewAndNew");

			form.FocusPropertyName = FirstFocusableField(form.Items);
			return form;				
		}}

		/// <summary>
		/// Copy of Delete under its own command and relabeled Remove; it keeps the Removing mask
		/// set by Delete.
		/// </summary>
		public virtual ActionConfiguration DeleteForProgram {get{
			var c = RunAdjustment(Delete);
			c.Command="DELETEFORPROGRAM";
			c.Label.Text = "Remove";
			return c;
		}}
	
		/// <summary>
		/// Opens the selected row's term in TermView's edit state in a window.
		/// </summary>
		public virtual ViewLinkConfiguration EditForProgramForm {get{
			return new ViewLinkConfiguration {
				ViewName=typeof(TermView),
				Command="EDIT",
				Label = LabelConfiguration.TextAndIcon("Edit Term","tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOn()
			};
		}}
		/// <summary>
		/// Opens an empty TermView new form in a window; unlike EditForProgramForm it sets no
		/// selection rule.
		/// </summary>
		public virtual ViewLinkConfiguration NewTermForProgram {get{
			return new ViewLinkConfiguration {
				ViewName=typeof(TermView),
				Command="NEW",
				Label = LabelConfiguration.TextAndIcon("Create New Term","tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				IgnoreParameters = new List<string>{"*"}
			};
		}}

		
		/// <summary>
		/// Term-parent twin of ForProgram: rows come from App.GetByTermID and match the parent on
		/// TermID.
		/// </summary>
		public virtual StateConfiguration ForTerm { get {
			var c = RunAdjustment(Grid);
			c.Command = "FORTERM";
			c.LayoutCommand = "FORTERMFORM";
			c.Method = MethodConfiguration.MethodInvoke(typeof(TermJoinProgram.App),"GetByTermID");			
			c.OperatingOnTypeMatchPropertyName = "TermID";
			var ts = c.OperatingOnTypes ?? new List<System.Type>();
			if (!ts.Contains(typeof(Program))) ts.Add(typeof(Program));
			if (!ts.Contains(typeof(Term))) ts.Add(typeof(Term));

			return c;
		}}

	
		/**
 * Overrides GridForm from Crud To Adjust it for a Parent
 */
		public virtual LayoutConfiguration ForTermForm {get{
			var form = RunAdjustment(GridForm);
			form.LayoutCommand = "FORTERMFORM";
			form.Items.ChangeBy( a => a is GridConfiguration , a => {
				var g = a as GridConfiguration;
				g.ColumnSetup.RemoveBy("TermTitle");
				g.ContextMenu.ChangeBy(x => x.PropertyName=="Delete",x=>{x.PropertyName="DeleteForTerm";x.Title="Remove";return x;});
				g.DoubleClickPropertyName = "EditForTermForm";
				g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration{PropertyName="EditForTermForm",Title="Edit Program"});
				g.ContextMenu.ChangeBy(x => x.PropertyName=="Edit",x=>{x.Title="Edit Relationship to Program";return x;});
				return g;
			});
			// Toolbar New and Delete are renamed to the term-scoped actions, and EditForTermForm
			// is placed before Edit.
			form.TopToolbar.ChangePropertyName("New","NewForTerm");
			if (form.InitialSort is null) AdjustGridSort(form);
			form.TopToolbar.InsertBefore(x=>x.PropertyName=="Edit",ToolbarItemConfiguration.Action("EditForTermForm"));	
			form.TopToolbar.ChangePropertyName("Delete","DeleteForTerm");		
			form.Label = LabelConfiguration.TextOnly("Using this Term");
			if (!(form.BottomToolbar is null)) form.BottomToolbar.RemoveBy("Tree");
			form.FocusPropertyName = FirstFocusableField(form.Items);
			return form;	
		}}
	
		[TemplateField]
		public string NewForTermTemplate {get{
			// Header for the add-program form, showing the Title of __view.
			return "<div class='tw-info-header'>Add Program to Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
		}}

	/**
 * Overrides New from basic to set up the form that allows a user to add a new child record
 */
		public virtual StateConfiguration NewForTerm {get{
			var c = RunAdjustment(New);
			c.Command = "NEWFORTERM";
			c.LayoutCommand = "NEWFORTERMFORM";
			c.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
			return c;
		}}

	/**
 * Overrides NewForm and adjust basic form
 */
		public virtual LayoutConfiguration NewForTermForm {get {
			var form = RunAdjustment(NewForm);			
			var map = new ParameterMap("Title","ProgramTitle");

			form.LayoutCommand = "NEWFORTERMFORM";
			form.Items.RemoveBy("TermID");
			form.Label.Text = "Add Program to Term";			
			form.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForTermTemplate"));
			form.Items.ReplaceBy( x => x.PropertyName == "ProgramID" , new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
					FieldConfiguration.Auto("ProgramID").WithSize(SizeConfiguration.Anchor95)
				}
			});
			// As on the program form, Enter saves and starts another record.
			form.TopToolbar.ChangePropertyName("SaveNewAndContinue","SaveNewAndNew");
			form.TopToolbar.SetEnter("SaveNewAndNew");

			form.FocusPropertyName = FirstFocusableField(form.Items);
			return form;				
		}}

		/// <summary>
		/// Term-scoped copy of Delete, relabeled Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForTerm {get{
			var c = RunAdjustment(Delete);
			c.Command="DELETEFORTERM";
			c.Label.Text = "Remove";
			return c;
		}}
	
		/// <summary>
		/// Opens the selected row's program in ProgramView's edit state in a window.
		/// </summary>
		public virtual ViewLinkConfiguration EditForTermForm {get{
			return new ViewLinkConfiguration {
				ViewName=typeof(ProgramView),
				Command="EDIT",
				Label = LabelConfiguration.TextAndIcon("Edit Program","tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOn()
			};
		}}
		/// <summary>
		/// Opens an empty ProgramView new form in a window with no selection rule.
		/// </summary>
		public virtual ViewLinkConfiguration NewProgramForTerm {get{
			return new ViewLinkConfiguration {
				ViewName=typeof(ProgramView),
				Command="NEW",
				Label = LabelConfiguration.TextAndIcon("Create New Program","tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				IgnoreParameters = new List<string>{"*"}
			};
		}}

	/**
 * Overrides GridColumns to fix columns for the Grid
 */
		public override List<GridColumnConfiguration> GridColumns { get {
			var grid_columns = new FastColumnList();
			grid_columns.Add("TermJoinProgramID",0);
			grid_columns.Add("TermTitle",120);
			grid_columns.Add("TermID",0);
			grid_columns.Add("ProgramTitle",120);
			grid_columns.Add("ProgramID",0);

			return grid_columns;
		}}


	/**
 * Overrides GridLabelText
 */
		public override string GridLabelText { get {
			return "Term Join Programs";
		}}

	/**
 * Overrides GridInitialSort
 */
		public override SortBy GridInitialSort { get {
			return new SortBy{PropertyName="TermTitle",Direction=SortDirection.Ascending};
		}}

		/**
 * Overrides to Basic CrudInterface: EditFormTitle
 * @return{string}
 */
		public override string EditFormTitle { get {
			return "Edit  Program to Term ";
		}}
				


		/**
 * Template-showing information for an Edit form
 * @return{string}
 */
		[TemplateField]
		public string HeaderForEdit { get {
			return @"<div style='padding: 10px;'>Program :&nbsp;&nbsp;<b>{{ProgramTitle}}</b><br/><br/>Term:&nbsp;&nbsp;<b>{{TermTitle}}</b></div>";
		}}


		/**
 * Overrides EditFormFields
 * @return{Array<Galsanex.Common.Admin.Views.FieldConfiguration}
 */
		public override List<LayoutFieldConfiguration> EditFormFields { get {
			var f = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
			f.InsertAt(0,ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),new List<LayoutFieldConfiguration>{
				FieldConfiguration.Button("EditForProgramForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
				FieldConfiguration.Button("EditForTermForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
			}));
			
			f.InsertAt(0,FieldConfiguration.TemplateField("HeaderForEdit"));
			f.RemoveBy("ProgramID");
			f.RemoveBy("TermID");
			f.Add(new TabConfiguration{
				Size = SizeConfiguration.Anchor95AndHeight(400),
				Items = new List<LayoutFieldConfiguration>{SubviewConfiguration.SimpleAsFit("Term Join Program Join People",typeof(TermJoinProgramJoinPersonView),"FORTERMJOINPROGRAM"),
				SubviewConfiguration.SimpleAsFit("Admission Details using for Admitted Term Join Program",typeof(AdmissionDetailView),"FORTERMJOINPROGRAM").WithMap("TermJoinProgramID","AdmittedTermJoinProgramID"),
				SubviewConfiguration.SimpleAsFit("Enrollments",typeof(EnrollmentView),"FORTERMJOINPROGRAM"),
				GetModifiableTab("TermJoinProgramID")}
			});
			
			return f;

		}}

	/**
 * Overrides additional fields to return from save when EditForm is dislayed
 * @return{string[]}
 */
		public override string[] EditFormAdditionalDataFields { get {
			string[] newFormAdditionals = NewFormAdditionalDataFields;
			var aDF = new List<string>(newFormAdditionals);
			if (!aDF.Contains("Created")) aDF.Add("Created");
			if (!aDF.Contains("CreatedBy")) aDF.Add("CreatedBy");
			if (!aDF.Contains("Modified")) aDF.Add("Modified");
			if (!aDF.Contains("ModifiedBy")) aDF.Add("ModifiedBy");
			if (!aDF.Contains("TermTitle")) aDF.Add("TermTitle");
			if (!aDF.Contains("ProgramTitle")) aDF.Add("ProgramTitle");

			return newFormAdditionals = aDF.ToArray();

		}}
		/**
 * Overrides to Basic CrudInterface: NewFormTitle
 * @return{string}
 */
		public override string NewFormTitle { get {
			return "Add  Program to Term ";
		}}
	

		/**
 * Overrides NewFormFields
 * @return{Array<Galsanex.Common.Admin.Views.FieldConfiguration}
 */
		public override List<LayoutFieldConfiguration> NewFormFields { get {
			return new List<LayoutFieldConfiguration>{ FieldConfiguration.Auto("TermID"),FieldConfiguration.Auto("ProgramID"),FieldConfiguration.Auto("Optional"),FieldConfiguration.Auto("AttendanceHours")};
		}}
	
		/**
 * Overrides additional fields to return from save when NewForm is dislayed
 * @return{string[]}
 */
		public override string[] NewFormAdditionalDataFields { get {
			return new string[]{"TermJoinProgramID"};
		}}		

		/**
 * Overrides to Basic CrudInterface: To adjust the remove label on the deletion
 * @return{string}
 */
		public override LabelConfiguration DeleteLabel { get {
			return LabelConfiguration.TextAndIcon("Remove","tw-icon-remove");
		}}

		/**
 * Overrides Delete from Basic to adjust mask label
 */
		public override ActionConfiguration Delete { get {
			var l = base.Delete;
			l.Mask = "Removing...";
			return l;
		}}	
	}
}
