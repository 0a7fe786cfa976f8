/*
 * Configures the admin screens for join records that tie one evaluation matrix to a parent record
 * of any class, where the parent is named by the pair ParentID and ParentSystemClassID. Paired
 * state and layout properties give grids and forms from the matrix side and from the parent side,
 * a course finder, a parent finder popup and a composite popup in NiceView. Each pair is bound by
 * matching Command and LayoutCommand strings, and toolbar, menu and grid items point at other
 * properties by their names. Renaming a property therefore means changing every string that names
 * it. Every save path ends in an Update call on the join's application logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
	public partial class EvaluationMatrixJoinView : CrudViewBaseSimple<EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App, Data.tw_EvaluationMatrixJoin, Guid>
	{
		/// <summary>The EvaluationMatrixJoin records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.EvaluationMatrixJoin.App), "GetByParentSystemClassID"));

		[DataField]
		[NiceName("Matrix Active")]
		[BoolDisplay("Active", "Inactive", "Unknown")]
		public bool ActiveForMatrix { get; set; }

		/// <summary>
		/// Filled per row for the course finder, where FindCourseForm lists it as a data field and
		/// a grid column.
		/// </summary>
		[DataField]
		public string TermTitle { get; set; }

		/// <summary>
		/// A state paired with FindCourseForm through the FINDCOURSEFORM layout command, with rows
		/// from the App's SearchCourses method. ChangeForParentForm and SpecialForCourse rename the
		/// ParentFinder toolbar slot to this name, so in those layouts it takes the place of Add
		/// Existing.
		/// </summary>
		public StateConfiguration FindCourse
		{
			get
			{
				return new StateConfiguration
			   {
					Command = "FINDCOURSE",
				   LayoutCommand = "FINDCOURSEFORM",
				   Label = LabelConfiguration.TextAndIcon("Add Course", "tw-icon-addnew"),
				   Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "SearchCourses")
			   };
			}
		}

		/// <summary>
		/// Runs from the finder's toolbar button or a grid double click, then closes the window and
		/// marks data as changed. It needs at least one selected row. Each run builds and saves one
		/// new join that links the given matrix to a course.
		/// </summary>
		public virtual ActionConfiguration SelectCourse
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "SELECTCOURSE",
					Label = LabelConfiguration.TextAndIcon("Select", "tw-icon-select"),
					Close = true,
					CausesDataChange = true,
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					Method = MethodConfiguration.LambdaMethod(p => {
						// Missing ParentID gives null here, and parentId.Value further down then
						// throws InvalidOperationException. A parent id is therefore a
						// precondition whenever a matrix id is present.
						var parentId = p.GetValueOr<Guid?>("ParentID", null);

						// The class id comes from a new Course instance, not from the parameters,
						// so every join made by this action is typed as a course.
						var parentSystemClassId = new Course().GetSystemClassId();

						// The checks run in order. With no EvaluationMatrixID the action throws
						// "not provided". With an id that loads nothing it throws "does not
						// exist". Only a loaded matrix reaches the save.
						var evalMatrixId = p.GetValueOr<Guid?>("EvaluationMatrixID", null);

						if (evalMatrixId.HasValue)
						{
							// The matrix is loaded only to prove that it exists. The join then
							// takes its id from the loaded record.
							var matrix = Common.Lib.Application.GalsanexCrudApplicationLogic<EvaluationMatrix, Data.tw_EvaluationMatrix, EvaluationMatrix.Full, Guid, EvaluationMatrix.App>.Get(evalMatrixId.Value);

							if (matrix != null)
							{
								var join = EvaluationMatrixJoin.App.NewWithEvaluationMatrixID(matrix.EvaluationMatrixID);
								join.ParentID = parentId.Value;
								join.ParentSystemClassID = parentSystemClassId;
								// Set here directly, so a course join made by this action always
								// starts active.
								join.Active = true;

								// The validation result is returned to the caller; a failed
								// validation is reported through it, not thrown.
								return GalsanexCrudApplicationLogic<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, Guid, EvaluationMatrixJoin.App>.Update(join);
							}

							throw new Exception("The EvaluationMatrix indicated does not exist!");
						}

						throw new Exception("An EvaluationMatrixID was not provided!");
					}),
					OperatingOnTypes = new List<Type> { typeof(EvaluationMatrixJoin) }
				};
			}
		}

		/// <summary>
		/// Starts from the matrix-side grid layout. ChangeForEvaluationMatrixForm puts a
		/// ParentFinder item first, and the rename then turns that item into FindCourse. The rename
		/// must come after that call, or there is no ParentFinder item to rename. The layout
		/// command FOREVALUATIONMATRIXFORM is replaced with SPECIALFORCOURSE.
		/// </summary>
		public LayoutConfiguration SpecialForCourse
		{
			get
			{
				var specialForMatrixForm = ChangeForEvaluationMatrixForm(ForEvaluationMatrixForm);
				specialForMatrixForm.LayoutCommand = "SPECIALFORCOURSE";
				specialForMatrixForm.TopToolbar.ChangePropertyName("ParentFinder", "FindCourse");
				return specialForMatrixForm;
			}
		}

		public LayoutConfiguration FindCourseForm
		{
			get
			{
				// The current term comes from a client setting. Value throws if the setting yields
				// null, so the form needs a current term.
				var tid = ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue().Value;

				// Passed as the term picklist's last argument, so the finder starts filtered to
				// the current term; the teacher picklist gets no such value.
				var tidStr = tid.ToString();

				// The data fields include ParentID and EvaluationMatrixID, the two names
				// SelectCourse reads from its parameters.
				return new FormConfiguration
				{
					LayoutCommand = "FINDCOURSEFORM",
					DataFields = new List<string> { "ParentID", "ParentTitle", "TermTitle", "TeacherTitle", "EvaluationMatrixID" },
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("SelectCourse"),
						ToolbarItemConfiguration.Action("Close"),
						ToolbarItemConfiguration.Picklist(typeof(Term.TermPickList), "TermID", PrimitiveType.Integer, "By Term", 100, false, false, false, true, tidStr),
						ToolbarItemConfiguration.Picklist(typeof(ActiveTeacherPickList), "TeacherID", PrimitiveType.Integer, "By Teacher", 100, false, false, false, true)
					},
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration { DoubleClickPropertyName = "SelectCourse", ColumnSetup = new List<GridColumnConfiguration>{ GridColumnConfiguration.Simple("ParentTitle", 200), GridColumnConfiguration.Simple("TermTitle", 200), GridColumnConfiguration.Simple("TeacherTitle", 200) } }
					},
					BottomToolbar = new List<ToolbarItemConfiguration>
					{
						PagingConfiguration.DefaultOn
					}
				};
			}
		}

		/// <summary>
		/// Replaces the label and icon of the grid toolbar's Edit item and returns the same layout
		/// object.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));

			return layout;
		}

		/// <summary>
		/// Only the label changes; the same state object is returned with its command and method
		/// untouched.
		/// </summary>
		public StateConfiguration ChangeEditParentDynamic(StateConfiguration state)
		{
			state.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");

			return state;
		}

		/// <summary>
		/// Swaps the Add Existing slot for the course finder. The layout is changed in place and
		/// returned.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
		{
			var grid = layout.Items.GetFirstGrid();

			layout.TopToolbar.ChangePropertyName("ParentFinder", "FindCourse");

			return layout;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName("Item Title")]
		public string ParentTitle { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle { get; set; }

		/// <summary>
		/// Worked out per row from ParentSystemClassID in the transform object through TraitHelper.
		/// The setter discards values, so binding cannot change it. EditParentDynamic reads it by
		/// name to pick which editor view opens.
		/// </summary>
		[DataField]
		public Type EditorViewType
		{
			get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
			set { }
		}

		/// <summary>
		/// Always "EDIT". EditParentDynamic reads it by name through GetCommandFromPropertyName.
		/// </summary>
		[DataField]
		public string EditParentCommand
		{
			get { return "EDIT"; }
		}

		[DataField]
		public string MapParentIDToOnEdit
		{
			// Gives the name under which EditParentDynamic passes ParentID to the parent's editor:
			// the first primary key name of the parent's class. It is null when the class id is
			// missing, the type is unknown, the instance is not an IGalsanexLinqObject, or it has
			// no keys.
			get {
				var sysClassId = GetFromTransformObject<int?>("ParentSystemClassID");

				if (sysClassId.HasValue)
				{
					var type = SystemClass.App.GetType(sysClassId.Value);

					if (type != null)
					{
						// Activator.CreateInstance needs a public parameterless constructor on
						// that type and throws otherwise. A type that does not implement the
						// interface gives null through the as cast.
						var instance = Activator.CreateInstance(type) as Common.Lib.Application.IGalsanexLinqObject;

						if (instance != null)
						{
							var names = instance.PrimaryKeyNames;

							if (names.Length > 0)
								return names[0];
						}
					}
				}

				return null;
			}
			set { }
		}

		/// <summary>
		/// Key of the join, given a new Guid when a record is created. It stays hidden and disabled
		/// in forms, and NewFormAdditionalDataFields keeps it in the data.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Evaluation Matrix Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid EvaluationMatrixJoinID { get; set; }

		/// <summary>
		/// Foreign key to a matrix. That matrix's Title fills EvaluationMatrixTitle, and the
		/// picklist allows quick add.
		/// </summary>
		[PicklistField(PicklistName = typeof(EvaluationMatrix.EvaluationMatrixPickList), Mode = PicklistMode.QuickAdd)]
		[ForeignKey(typeof(EvaluationMatrix), "Title", "EvaluationMatrixTitle", "Evaluation Matrix")]
		[IsRequired]
		[NiceName("Evaluation Matrix")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid EvaluationMatrixID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Evaluation Matrix")]
		public string EvaluationMatrixTitle { get; set; }

		/// <summary>
		/// Has no meaning alone; it names a parent record only together with ParentSystemClassID,
		/// which says what class the id belongs to.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ParentID { get; set; }

		/// <summary>
		/// Integer key of a system class. Its Title fills ParentSystemClassTitle, and TraitHelper
		/// maps it to the parent's editor view.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.QuickAdd)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }

		/// <summary>
		/// GridInitialSort sorts grids by this field, ascending.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual int Order { get; set; }

		/// <summary>
		/// Defaults to true on new records, and GridTopToolbar adds a picklist filter on it.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		/// <summary>
		/// Defaults to true on new records, like Active.
		/// </summary>
		[IsRequired]
		[NiceName("Show Comparison Matrix")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool ShowComparisonMatrix { get; set; }

		/// <summary>
		/// Set to the current time on creation and shown read-only. EditFormAdditionalDataFields
		/// keeps it and the other three audit fields in the edit data.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Defaults to an empty string, not null, on new records.
		/// </summary>
		[NiceName("Public Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual string PublicDescription { get; set; }
	}

	public partial class EvaluationMatrixJoinView
	{
		#region ParentFinderView/Popup

		/// <summary>
		/// Popup opened by the ParentFinder link. When a parent is chosen, it creates and saves one
		/// join for that parent.
		/// </summary>
		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<EvaluationMatrixJoin, EvaluationMatrix>
		{
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				// The join is first built from the popup's parameters, then the parent fields and
				// matrix id below overwrite those values.
				EvaluationMatrixJoin data = GalsanexCrudApplicationLogicBase<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App>.New(Parameters);
				data.ParentID = ParentID;
				data.ParentSystemClassID = ParentSystemClassID;
				// The matrix id arrives as PrimaryKeyID. When that parameter is absent, Guid.Empty
				// is used and passed to Update unchanged.
				data.EvaluationMatrixID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

				return GalsanexCrudApplicationLogic<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, Guid, EvaluationMatrixJoin.App>.Update(data);
			}

			/// <summary>
			/// Builds a new one-item list on each call, so callers may change the result without
			/// affecting later calls.
			/// </summary>
			public override List<Type> OperatingOnTypes
			{
				get
				{
					return new List<Type>(new Type[] {
						typeof(EvaluationMatrixJoin)
					});
				}
			}

			/// <summary>
			/// Points the picklist-based create at EvaluationMatrixJoin.
			/// </summary>
			public class CreateByPickList : CreateByPickListBase
			{
				public override Type TargetType
				{
					get { return typeof(EvaluationMatrixJoin); }
				}
			}
		}
		#endregion
	}

	public partial class EvaluationMatrixJoinView : CrudViewBaseSimple<EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App, Data.tw_EvaluationMatrixJoin, Guid>
	{
		/// <summary>
		/// Builds the list of operating-on types from the join type plus any types TraitHelper
		/// reports. A null result from TraitHelper leaves only the join type. The state is changed
		/// in place and returned.
		/// </summary>
		public StateConfiguration ChangeForEvaluationMatrix(StateConfiguration state)
		{
			var types = new List<Type> { typeof(EvaluationMatrixJoin) };

			var traitTypes = TraitHelper.GetOperatingOnTypesFor<EvaluationMatrixJoin>();

			if (traitTypes != null)
			{
				foreach (var type in traitTypes)
					types.AddTo(type);
			}

			state.OperatingOnTypes = types;

			return state;
		}

		/// <summary>
		/// Puts Add Existing first and removes New, so on this grid joins are only added by finding
		/// a parent. It also turns the Edit Evaluation Matrix button into Edit Parent.
		/// ForEvaluationMatrixForm inserts that button, so this method only has an effect on its
		/// output.
		/// </summary>
		public LayoutConfiguration ChangeForEvaluationMatrixForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForEvaluationMatrixForm", "EditParentDynamic");
			return layout;
		}

		/// <summary>
		/// The window's view is read at run time from the row's ViewName property. When the window
		/// returns, SaveParentFinderNew runs with every returned parameter, because of the "*"
		/// entry.
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				return new ViewLinkConfiguration
				{
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string> { "*" } })
				};
			}
		}

		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Accepts either spelling of the class id key. The first one that is
						// present wins.
						var systemClassId = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						var pk = p.GetValueOr<Guid?>("PrimaryKeyID", null);

						// If the returned window lacks either the class id or the record key, this
						// returns success and saves nothing.
						if (!systemClassId.HasValue)
							return ValidationResult.Successful;

						if (!pk.HasValue)
							return ValidationResult.Successful;

						// Seeded from the same parameters, then tied to the record just created.
						// For example, SystemClassID 12 and PrimaryKeyID g give ParentID g and
						// ParentSystemClassID 12.
						var join = GalsanexCrudApplicationLogicBase<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App>.New(p);

						join.ParentID = pk.Value;
						join.ParentSystemClassID = systemClassId.Value;

						return GalsanexCrudApplicationLogic<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, Guid, EvaluationMatrixJoin.App>.Update(join);
					})
				};
			}
		}

		/// <summary>
		/// Opens ParentFinderView in a window under the FIND command, mapping between
		/// EvaluationMatrixID and ParentID.
		/// </summary>
		public ViewLinkConfiguration ParentFinder
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(EvaluationMatrixJoinView.ParentFinderView),
					Command = "FIND",
					Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new ParameterMap("EvaluationMatrixID", "ParentID")
				};
			}
		}

		#region ChangeEvaluationMatrix

		/// <summary>
		/// Grid state for all joins of one matrix, loaded by GetByEvaluationMatrixID and paired
		/// with ForEvaluationMatrixForm. EvaluationMatrixID is named as the property matched
		/// against the operating-on types.
		/// </summary>
		public virtual StateConfiguration ForEvaluationMatrix
		{
			get
			{
				var config = RunAdjustment(this.Grid);

				config.Command = "FOREVALUATIONMATRIX";
				config.LayoutCommand = "FOREVALUATIONMATRIXFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetByEvaluationMatrixID");
				config.OperatingOnTypeMatchPropertyName = "EvaluationMatrixID";

				var operatingOn = config.OperatingOnTypes ?? new List<Type>();

				// EvaluationMatrix is added only when it is missing, so it never appears twice in
				// the list.
				if (!operatingOn.Contains(typeof(EvaluationMatrix)))
					operatingOn.Add(typeof(EvaluationMatrix));

				return config;
			}
		}

		/// <summary>
		/// Grid layout for the matrix side. Every row belongs to the same matrix, so the matrix
		/// title column is dropped. Delete becomes Remove on both the context menu and the toolbar,
		/// and a double click opens the parent's own editor through EditParentDynamic.
		/// </summary>
		public virtual LayoutConfiguration ForEvaluationMatrixForm
		{
			get
			{
				var layout = RunAdjustment(this.GridForm);

				layout.LayoutCommand = "FOREVALUATIONMATRIXFORM";

				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;

					grid.ColumnSetup.RemoveBy("EvaluationMatrixTitle");

					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForEvaluationMatrix"; x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = "EditParentDynamic";

					return grid;
				});

				// AdjustGridSort runs only when the base layout has no initial sort, so an
				// existing sort is kept.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);

				// Edit Evaluation Matrix goes directly before Edit. If no Edit item exists, what
				// happens depends on InsertBefore.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForEvaluationMatrixForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrix");
				layout.Label = LabelConfiguration.TextOnly("Using this Evaluation Matrix");

				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}

		/// <summary>
		/// A Handlebars-style header that shows the current view's Title. It is placed first in
		/// NewForEvaluationMatrixForm.
		/// </summary>
		[TemplateField]
		public string NewForEvaluationMatrixTemplate
		{
			get
			{
				return @"<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// Same as New but with its own command pair and an icon-only label, since the text is
		/// null.
		/// </summary>
		public virtual StateConfiguration NewForEvaluationMatrix
		{
			get
			{
				var state = RunAdjustment(this.New);

				state.Command = "NEWFOREVALUATIONMATRIX";
				state.LayoutCommand = "NEWFOREVALUATIONMATRIXFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return state;
			}
		}

		/// <summary>
		/// New form used from the matrix side. The matrix field is removed, since the matrix comes
		/// from the context. The template header goes first, and the join key is wrapped in a bound
		/// fieldset.
		/// </summary>
		public virtual LayoutConfiguration NewForEvaluationMatrixForm
		{
			get
			{
				var layout = RunAdjustment(this.NewForm);

				var parameters = new ParameterMap("EvaluationMatrixJoinTitle", "EvaluationMatrixJoinTitle");

				layout.LayoutCommand = "NEWFOREVALUATIONMATRIXFORM";

				layout.Items.RemoveBy("EvaluationMatrixID");

				layout.Label.Text = "Add {0} to {1}";

				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEvaluationMatrixTemplate"));

				layout.Items.ReplaceBy(x => x.PropertyName == "EvaluationMatrixJoinID", new FieldSetConfiguration
			   {
				   Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Join or create a new one..."),
				   Layout = FieldSetLayout.Bound,
				   Items = new List<LayoutFieldConfiguration>
				   {
					   FieldConfiguration.Auto("EvaluationMatrixJoinID").WithSize(SizeConfiguration.Anchor95)
				   }

 
			   });

				// The save-and-continue button becomes save-and-new, and Enter triggers it, so
				// several joins can be entered in a row.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}

		/// <summary>
		/// Built on the overridden Delete, so it keeps the "Removing..." mask and only changes its
		/// command and label text.
		/// </summary>
		public virtual ActionConfiguration DeleteForEvaluationMatrix
		{
			get
			{
				var action = RunAdjustment(this.Delete);

				action.Command = "DELETEFOREVALUATIONMATRIX";

				action.Label.Text = "Remove";

				return action;
			}
		}

		/// <summary>
		/// Opens the selected row's matrix in EvaluationMatrixView under EDIT. A selection is
		/// required. EditFormFields also places it as a button that selects the first row by
		/// itself.
		/// </summary>
		public virtual ViewLinkConfiguration EditForEvaluationMatrixForm
		{
			get
			{
				return new ViewLinkConfiguration
			   {
				   ViewName = typeof(Views.EvaluationMatrixView),
				   Command = "EDIT",
				   Label = LabelConfiguration.TextAndIcon("Edit Evaluation Matrix", "tw-icon-edit"),
				   Launch = LaunchConfiguration.Window,
				   Selection = SelectionConfiguration.RequiredAndEnableOn()
			   };
			}
		}

		/// <summary>
		/// The "*" entry in IgnoreParameters keeps this view's parameters from reaching the new
		/// matrix form.
		/// </summary>
		public virtual ViewLinkConfiguration NewEvaluationMatrixForEvaluationMatrix
		{
			get
			{
				return new ViewLinkConfiguration
			   {
				   ViewName = typeof(Views.EvaluationMatrixView),
				   Command = "NEW",
				   Label = LabelConfiguration.TextAndIcon("Create New Evaluation Matrix", "tw-icon-edit"),
				   Launch = LaunchConfiguration.Window,
				   IgnoreParameters = new List<string> { "*" }
			   };
			}
		}

		#endregion ChangeEvaluationMatrix

		#region ChangeParent

		/// <summary>
		/// Grid state for all joins of one parent, loaded by GetByParentID. It uses this.Grid
		/// directly, without RunAdjustment.
		/// </summary>
		public virtual StateConfiguration ForParent
		{
			get
			{
				var config = this.Grid;

				config.Command = "FORPARENT";
				config.LayoutCommand = "FORPARENTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetByParentID");

				return config;
			}
		}

		/// <summary>
		/// Grid layout for the parent side. Every row shares one parent, so the parent columns and
		/// data fields are dropped. A double click opens the matrix, and the context menu gains
		/// Edit Evaluation Matrix next to a retitled Edit.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				var layout = this.GridForm;

				layout.LayoutCommand = "FORPARENTFORM";

				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;

					grid.ColumnSetup.RemoveBy("ParentID");
					grid.ColumnSetup.RemoveBy("ParentTitle");
					grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

					grid.DoubleClickPropertyName = "EditEvaluationMatrix";

					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditEvaluationMatrix", Title = "Edit Evaluation Matrix" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Evaluation Matrix"; return x; });

					return grid;
				});

				AdjustGridSort(layout);

				var dataFields = layout.DataFields;

				dataFields.Remove("ParentID");
				dataFields.Remove("ParentTitle");
				dataFields.Remove("ParentSystemClassTitle");

				// These toolbar edits run in order: insert, rename Edit and Delete, add New at the
				// front, and remove EditParentDynamic. CleanupToolbarList runs last, on the
				// finished list.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditEvaluationMatrix"));
				layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				layout.TopToolbar.RemoveBy("EditParentDynamic");
				layout.Label = LabelConfiguration.TextOnly("Evaluation Matrix Joins");
				layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				return layout;
			}
		}

		/// <summary>
		/// Same as New but with the NEWFORPARENT command pair and an icon-only label.
		/// </summary>
		public virtual StateConfiguration NewForParent
		{
			get
			{
				var state = this.New;

				state.Command = "NEWFORPARENT";
				state.LayoutCommand = "NEWFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return state;
			}
		}

		/// <summary>
		/// The parent fields are removed because the parent comes from the context. The matrix
		/// field is wrapped in a bound fieldset, and focus is set to that field by name.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				var layout = this.NewForm;

				var parameters = new ParameterMap("Title", "EvaluationMatrixTitle");

				layout.LayoutCommand = "NEWFORPARENTFORM";

				layout.Items.RemoveBy("ParentID");
				layout.Items.RemoveBy("ParentSystemClassID");

				layout.Items.ReplaceBy(x => x.PropertyName == "EvaluationMatrixID", new FieldSetConfiguration
			   {
				   Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix or create a new one..."),
				   Layout = FieldSetLayout.Bound,
				   Items = new List<LayoutFieldConfiguration>
				   {
					   FieldConfiguration.Auto("EvaluationMatrixID").WithSize(SizeConfiguration.Anchor95)
				   }
			   });

				layout.FocusPropertyName = "EvaluationMatrixID";

				return layout;
			}
		}

		/// <summary>
		/// Edit for the parent side. It uses the same label as EditButtonLabel.
		/// </summary>
		public virtual StateConfiguration EditForParent
		{
			get
			{
				var state = this.Edit;

				state.Command = "EDITFORPARENT";
				state.LayoutCommand = "EDITFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon("Edit Active/Order", "tw-icon-edit-relation");

				return state;
			}
		}

		/// <summary>
		/// The parent ids are removed, so only the matrix and the join's own settings stay
		/// editable. Focus then goes to the first field that is left.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				var layout = this.EditForm;

				layout.LayoutCommand = "EDITFORPARENTFORM";

				layout.Items.RemoveBy("ParentID");
				layout.Items.RemoveBy("ParentSystemClassID");

				CrudViewBase<EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App, Data.tw_EvaluationMatrixJoin>.MarkFirstFocusField(layout.Items);

				return layout;
			}
		}

		public override LabelConfiguration EditButtonLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Edit Active/Order", "tw-icon-edit-relation");
			}
		}

		/// <summary>
		/// Same link as EditForEvaluationMatrixForm; the parent-side grid uses it for double clicks
		/// and the context menu.
		/// </summary>
		public virtual ViewLinkConfiguration EditEvaluationMatrix
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(Views.EvaluationMatrixView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Evaluation Matrix", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens a blank matrix form. The "*" entry in IgnoreParameters passes none of this view's
		/// parameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewEvaluationMatrix
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(Views.EvaluationMatrixView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New EvaluationMatrix", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Built from the overridden Delete, so it keeps the "Removing..." mask and changes only
		/// its command and label text.
		/// </summary>
		public ActionConfiguration DeleteForParent
		{
			get
			{
				var action = this.Delete;

				action.Command = "DELETEFORPARENT";

				action.Label.Text = "Remove";

				return action;
			}
		}

		#endregion ChangeParent

		/// <summary>
		/// The zero-width entries include the ids and the three properties that EditParentDynamic
		/// reads by name from each row.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList columnList = new FastColumnList()
				{
					{ "EvaluationMatrixJoinID", 0 },
					{ "EvaluationMatrixTitle", 200 },

					{ "EvaluationMatrixID", 0 },
					{ "ParentID", 0 },
					{ "ParentTitle", 200 },
					{ "EditorViewType", 0 },
					{ "MapParentIDToOnEdit", 0 },
					{ "EditParentCommand", 0 },

					{ "ParentSystemClassID", 0 },
					{ "ParentSystemClassTitle", 100 },
					{ "Order", 120 },
					{ "Active", 54 },
					{ "ShowComparisonMatrix", 180 },
					{ "PublicDescription", 120 }
				};

				return columnList;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Evaluation Matrix Joins";
			}
		}

		/// <summary>
		/// Sorts by Order, ascending, so joins list in their set order.
		/// </summary>
		public override Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "Order", Direction = Common.Lib.Linq.SortDirection.Ascending };
			}
		}

		/// <summary>
		/// Adds an Active filter picklist after the toolbar's field-type item and removes New.
		/// Joins are created through the finder and new-for-parent paths instead.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var top = base.GridTopToolbar();

			top.InsertAfter(t => t.Type == ToolbarItemType.Field, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Integer, "By Active Status", 120));

			top.RemoveBy("New").Cleanup();

			return top;
		}

		/// <summary>
		/// Opens the parent record's own editor. The view comes from EditorViewType and the command
		/// from EditParentCommand, and ParentID is passed under the name held in
		/// MapParentIDToOnEdit. For example, if the parent's first key is CourseID, the editor
		/// receives CourseID set to the row's ParentID.
		/// </summary>
		public StateConfiguration EditParentDynamic
		{
			get
			{
				var state = this.Edit;

				state.Command = "EDITPARENTDYNAMIC";
				state.GetViewNameFromPropertyName = "EditorViewType";
				state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				state.GetCommandFromPropertyName = "EditParentCommand";
				state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

				return state;
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return "Edit relationship with Evaluation Matrix ";
			}
		}

		/// <summary>
		/// Filled from ParentSystemClassTitle, ParentTitle and EvaluationMatrixTitle, which
		/// EditFormAdditionalDataFields makes sure are in the edit data.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				return @"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Evaluation Matrix:&nbsp;&nbsp;<b>{{EvaluationMatrixTitle}}</b></div>";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Starts from the new form's items, or from OverrideNewFormItems when that is set.
				var fields = this.OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);

				// Both inserts go to index 0, so the header added second ends up first and the
				// Edit Evaluation Matrix button row comes second.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
			   {
				   FieldConfiguration.Button("EditForEvaluationMatrixForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
			   }));

				fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

				// The three ids are removed from the edit form, so an existing join cannot be
				// moved to another matrix or parent here.
				fields.RemoveBy("EvaluationMatrixID");
				fields.RemoveBy("ParentID");
				fields.RemoveBy("ParentSystemClassID");

				fields.Add(GetModifiableFieldset("EvaluationMatrixJoinID"));

				return fields;
			}
		}

		/// <summary>
		/// Adds each of the nine names only when it is missing, so none is listed twice. With
		/// NewFormAdditionalDataFields as defined below, the result is ten names.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var additional = NewFormAdditionalDataFields;

				var browse = additional.ToList();

				if (!browse.Contains("Created"))
					browse.Add("Created");

				if (!browse.Contains("CreatedBy"))
					browse.Add("CreatedBy");

				if (!browse.Contains("Modified"))
					browse.Add("Modified");

				if (!browse.Contains("ModifiedBy"))
					browse.Add("ModifiedBy");

				if (!browse.Contains("ParentID"))
					browse.Add("ParentID");

				if (!browse.Contains("ParentSystemClassID"))
					browse.Add("ParentSystemClassID");

				if (!browse.Contains("ParentTitle"))
					browse.Add("ParentTitle");

				if (!browse.Contains("ParentSystemClassTitle"))
					browse.Add("ParentSystemClassTitle");

				if (!browse.Contains("EvaluationMatrixTitle"))
					browse.Add("EvaluationMatrixTitle");

				additional = browse.ToArray();

				return additional;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add relationship with Evaluation Matrix ";
			}
		}

		/// <summary>
		/// Seven fields in this order. EditFormFields starts from this list, and other forms derive
		/// from it as well.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
			   {
				    FieldConfiguration.Auto("EvaluationMatrixID"),
				    FieldConfiguration.Auto("ParentID"),
				    FieldConfiguration.Auto("ParentSystemClassID"),
				    FieldConfiguration.Auto("Order"),
				    FieldConfiguration.Auto("Active"),
				    FieldConfiguration.Auto("ShowComparisonMatrix"),
					FieldConfiguration.Auto("PublicDescription")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]{
					"EvaluationMatrixJoinID"
				};
			}
		}

		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}

		/// <summary>
		/// Adds the "Removing..." mask to the base delete. DeleteForEvaluationMatrix and
		/// DeleteForParent both inherit it.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				var delete = base.Delete;
				delete.Mask = "Removing...";
				return delete;
			}
		}
	}

	public partial class EvaluationMatrixJoinView
	{
		#region NiceView/Popup

		/// <summary>
		/// A popup over join composites. It shows the join's own fields together with the linked
		/// matrix's fields (titles, scale and display flags), and creates and saves records through
		/// the delegates at its end.
		/// </summary>
		public class NiceView : NiceOpenJoinCrudViewBase<EvaluationMatrixJoin, EvaluationMatrixJoin.Full, EvaluationMatrixJoin.App, Data.tw_EvaluationMatrixJoin, Guid, EvaluationMatrix, EvaluationMatrixJoin.Composite, Guid, EvaluationMatrixJoinView.NiceView>
		{
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
			[NiceName("Evaluation Matrix Join")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid EvaluationMatrixJoinID { get; set; }

			[PicklistField(PicklistName = typeof(EvaluationMatrix.EvaluationMatrixPickList), Mode = PicklistMode.QuickAdd)]

			[ForeignKey(typeof(EvaluationMatrix), "Title", "EvaluationMatrixTitle", "Evaluation Matrix")]
			[IsRequired]
			[NiceName("Evaluation Matrix")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid EvaluationMatrixID { get; set; }

			[IsRequired]
			[NiceName("Order")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual Int32 Order { get; set; }

			[NiceName("Active")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NewValue(true)]
			public virtual bool Active { get; set; }

			[IsRequired]
			[NiceName("Show Comparison Matrix")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool ShowComparisonMatrix { get; set; }

			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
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
			[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
			[NewValue(NewValue.SpecialValue.Now)]
			public virtual DateTime Modified { get; set; }

			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy { get; set; }

			[NiceName("Public Description")]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[IsTextArea]
			[NewValue("")]
			public virtual string PublicDescription { get; set; }

			[DataField]
			[NiceName("Evaluation Matrix Scale")]
			public string EvaluationMatrixScaleTitle { get; set; }

			/// <summary>
			/// Has no DataField attribute, so it is not part of the listed data fields.
			/// </summary>
			public List<EvaluationMatrixItem.Full> Items { get; set; }

			public List<EvaluationMatrixScaleItem> ScaleItems { get; set; }

			[IsRequired]
			[NiceName("Internal Matrix Title", "This title is displayed only in the Admin. This title is not shown in the Portal, nor is it shown on the printed report.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(100)]
			[NewValue("")]
			public virtual String Title { get; set; }

			[IsRequired]
			[NiceName("Printed Matrix Title", "This title is shown to teachers in the Portal as well as on the printed report that may be released to (viewed by) parents and students.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(100)]
			[NewValue("")]
			public virtual String DisplayTitle { get; set; }

			[PicklistField(PicklistName = typeof(EvaluationMatrixScale.EvaluationMatrixScalePickList), Mode = PicklistMode.QuickAdd)]
			[ForeignKey(typeof(EvaluationMatrixScale), "Title", "EvaluationMatrixScaleTitle", "Evaluation Matrix Scale")]
			[NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid? EvaluationMatrixScaleID { get; set; }

			[IsRequired]
			[NiceName("Hide Key On Report")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool HideKeyOnReport { get; set; }

			[IsRequired]
			[NiceName("Hide Key On Portal")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool HideKeyOnPortal { get; set; }

			[IsRequired]
			[NiceName("Do Not Show Scale")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool DoNotShowScale { get; set; }

			[IsRequired]
			[NiceName("Is For Display Only")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool IsForDisplayOnly { get; set; }

			/// <summary>
			/// Adds EvaluationMatrix to the base grid's operating-on types.
			/// </summary>
			public override StateConfiguration Grid
			{
				get
				{
					var state = base.Grid;

					state.OperatingOnTypes.Add(typeof(EvaluationMatrix));

					return state;
				}
			}

			/// <summary>
			/// Uses OverrideGridMethodConfiguration when it is set. Otherwise it binds the
			/// SearchComposites overload taking a Guid and a QueryModifier, looked up by that exact
			/// signature.
			/// </summary>
			public override MethodConfiguration GridMethodConfiguration
			{
				get
				{
					return OverrideGridMethodConfiguration ??
						MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
				}
			}

			/// <summary>
			/// Each fixed property below returns a constant, and its setter discards whatever is
			/// assigned.
			/// </summary>
			public override System.Type MainViewType
			{
				get
				{
					return typeof(EvaluationMatrixJoinView);
				}
				set { }

			}
			public override System.Type JoinConcernViewType
			{
				get
				{
					return typeof(EvaluationMatrixView);
				}
				set { }

			}
			public override string JoinConcernTitlePropertyName
			{
				get
				{
					return "EvaluationMatrixTitle";
				}
				set { }

			}
			public override string QuickAddEmptyStringErrorMessage
			{
				get
				{
					return "Please provide an Evaluation Matrix!";
				}
				set { }

			}
			public override string QuickSaveMask
			{
				get
				{
					return "Saving Evaluation Matrix";
				}
				set { }

			}
			public override string AddLinkText
			{
				get
				{
					return "[+] Add Evaluation Matrix...";
				}
				set { }

			}
			/// <summary>
			/// Returns the App's New as a delegate that takes a Guid and an int and builds a join.
			/// </summary>
			public override Func<Guid, int, EvaluationMatrixJoin> MethodForNewJoinObject
			{
				get
				{
					return EvaluationMatrixJoin.App.New;
				}
				set { }

			}
			/// <summary>
			/// Join saves go through the same Update that the other paths in this view use.
			/// </summary>
			public override Func<EvaluationMatrixJoin, ValidationResultCollection> MethodForUpdateJoinObject
			{
				get
				{
					return GalsanexCrudApplicationLogic<EvaluationMatrixJoin, Data.tw_EvaluationMatrixJoin, EvaluationMatrixJoin.Full, Guid, EvaluationMatrixJoin.App>.Update;
				}
				set { }

			}
			/// <summary>
			/// Returns NewComposite, which takes a Guid, an int and a string.
			/// </summary>
			public override Func<Guid, int, string, EvaluationMatrixJoin.Composite> MethodForNewComposite
			{
				get
				{
					return EvaluationMatrixJoin.App.NewComposite;
				}
				set { }

			}
			/// <summary>
			/// Returns UpdateComposite for saving composites.
			/// </summary>
			public override Func<EvaluationMatrixJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
			{
				get
				{
					return EvaluationMatrixJoin.App.UpdateComposite;
				}
				set { }

			}
		}
		#endregion NiceView/Popup
	}
}
