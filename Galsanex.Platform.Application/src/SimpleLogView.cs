/*
 * Builds the admin screens for SimpleLog records, each tied to a parent record through ParentID
 * and ParentSystemClassID. The outer view declares the record fields, grid columns and new and
 * edit forms, plus "for parent" variants that strip the parent columns when the list sits inside a
 * parent's screen. The computed fields EditorViewType, MapParentIDToOnEdit and EditParentCommand
 * are read by EditParentDynamic to open the parent's own editor from a log row. ParentFinderView,
 * ParentFinderNew and SaveParentFinderNew attach a log to a chosen parent, and NiceView reuses the
 * same record type as a join-style view backed by composites. Many properties take a configuration
 * from the base class, change it and return that same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	namespace Views
	{
		/// <summary>
		/// Strings such as "EditSimpleLog", "SaveParentFinderNew", "ParentFinder" and
		/// "EditParentDynamic" name properties of this class, so renaming a property also means
		/// updating every string that refers to it.
		/// </summary>
		public class SimpleLogView : CrudViewBaseSimple<SimpleLog, SimpleLog.Full, SimpleLog.App, tw_SimpleLog, Guid>
		{
			/// <summary>The SimpleLog records of one system class: a tab of System Class's edit form.</summary>
			public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
			    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.SimpleLog.App), "GetByParentSystemClassID"));

			#region Main Screens
			/// <summary>
			/// LayoutCommand "MAINFORM" pairs this state with the MainForm layout below, and
			/// GetByParentID loads only the logs of one parent.
			/// </summary>
			public StateConfiguration Main
			{
				get
				{
					return new StateConfiguration
					{
						Command = "MAIN",
						LayoutCommand = "MAINFORM",
						Method = MethodConfiguration.MethodInvoke(typeof(SimpleLog.App), "GetByParentID"),
						OperatingOnTypes = new List<Type> { typeof(SimpleLog) }
					};
				}
			}

			public LayoutConfiguration MainForm
			{
				get
				{
					// The logs render as a feed through the template rather than as grid columns,
					// with the newest LoggedOnDate first.
					return new FormConfiguration
					{
						LayoutCommand = "MAINFORM",
						ListenForDataChanges = true,
						DataFields = new List<string> { "SimpleLogID", "ParentID", "ParentSystemClassID", "Message", "LoggedOnDate", "ChangedByName" },
						InitialSort = new SortBy { PropertyName = "LoggedOnDate", Direction = SortDirection.Desc },
						EmptyDatasetText = "There have been no changes logged.",
						Items = new List<LayoutFieldConfiguration>
						{
							new InlineListConfiguration
							{
								// The template reads LoggedOnDate, Message and ChangedByName, and
								// each of them is listed in DataFields above; a name used here but
								// dropped from that list would have nothing to show.
								Items = new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.TemplateField(@"<div>
                                                            <h4>{{date LoggedOnDate 'm/d/Y'}}</h4>
                                                                <p>{{Message}}</p>
                                                                <p>by {{ChangedByName}}</p>
                                                                </div>
                                                                <hr/>")
								}
							}
						}

					};
				}
			}
				#endregion

			#region Main Fields
			/// <summary>
			/// These two titles are plain properties of the view, not record columns; the
			/// ForeignKey attribute on ParentSystemClassID names ParentSystemClassTitle as the
			/// property that receives the class title.
			/// </summary>
			[NiceName("Item Title"), Sortable(), Searchable(), DoNotEncode(), DataField()]
			public String ParentTitle { get; set; }
			[NiceName("Item Type"), Sortable(), Searchable(), DataField()]
			public String ParentSystemClassTitle { get; set; }

			/// <summary>
			/// Computed from the current row's ParentSystemClassID; the setter is empty, so a value
			/// bound back to it is discarded. EditParentDynamic reads this property to choose which
			/// view to open.
			/// </summary>
			[DataField]
			public Type EditorViewType
			{
				get
				{
					return TraitHelper.GetEditorViewType(this.GetFromTransformObject<Nullable<int>>("ParentSystemClassID"));
				}
				set
				{

				}
			}

			/// <summary>
			/// Read by EditParentDynamic through GetCommandFromPropertyName, so the parent's view
			/// always opens in its EDIT command.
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
			/// Gives the parameter name under which EditParentDynamic passes ParentID to the
			/// parent's editor. For a parent type whose PrimaryKeyNames is { "XID", "YID" } the
			/// result is "XID", so only the first key of a composite key is ever filled.
			/// </summary>
			[DataField]
			public string MapParentIDToOnEdit
			{
				get
				{
					Nullable<int> systemClassID = this.GetFromTransformObject<Nullable<int>>("ParentSystemClassID");

                    if (systemClassID.HasValue)
                    {
                        // Turns the numeric class id into a CLR type; null means the id matches no
                        // known class.
                        Type systemClassType = SystemClass.App.GetType(systemClassID.Value);
                        if (systemClassType != null)
                        {
                            // A throwaway instance is built only to read PrimaryKeyNames, and this
                            // runs on every read of the getter. Activator.CreateInstance throws if
                            // the type has no public parameterless constructor.
                            var instance = Activator.CreateInstance(systemClassType) as IGalsanexLinqObject;

                            if (instance != null)
                            {
                                string[] pkNames = instance.PrimaryKeyNames;
                                // Guards against an empty key list so that pkNames[0] cannot go
                                // out of range.
                                if (pkNames.Length > 0)
                                {
                                    return pkNames[0];
                                }
                            }
                        }
                    }

                    // Null is returned when the class ID is missing, the type is unknown, the type
                    // is not an IGalsanexLinqObject, or it has no primary key names.
                    return null;
				}
				set
				{

				}
			}
			#endregion

			#region JoinConcern Stuff
			#region Target Type Fields
			/// <summary>
			/// Hidden and Disabled keep the key in the data without letting users edit it;
			/// NewForParentForm swaps its field for a fieldset.
			/// </summary>
			[PrimaryKey, NewValue(NewValue.SpecialValue.PrimaryKey), IsRequired(), NiceName("Simple Log"), DataField(), Sortable(), Hidden(), Disabled(), DoNotEncode()]
			public virtual Guid SimpleLogID
			{
				get;
				set;
			}

			[DataField(), NiceName("Parent"), Sortable(), DoNotEncode(), IsRequired()]
			public virtual Guid ParentID
			{
				get;
				set;
			}

			/// <summary>
			/// The value is picked from the system-class picklist; the ForeignKey attribute names
			/// SystemClass, its Title and the ParentSystemClassTitle property declared above.
			/// </summary>
			[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Displayed)]
			[ForeignKey(typeof(SystemClass), "Title",  "ParentSystemClassTitle", "Type of Parent")]
            [NiceName("Type of Parent"), Sortable(), DataField(), DoNotEncode(), IsRequired()]
			public virtual Int32 ParentSystemClassID
			{
				get;
				set;
			}

			[NiceName("Message"), DataField(), DoNotEncode(), IsRequired(), NewValue(""), IsTextArea(), Searchable()]
			public virtual String Message
			{
				get;
				set;
			}

			/// <summary>
			/// The date is held as a string of at most 50 characters; the MainForm template formats
			/// it through its date helper.
			/// </summary>
			[NiceName("Logged On Date"), DataField(), DoNotEncode(), IsRequired(), StringLength(50), ManagedDateTime(), Searchable(), Sortable()]
			public virtual String LoggedOnDate
			{
				get;
				set;
			}

			[NiceName("Changed By Name"), DataField(), DoNotEncode(), IsRequired(), StringLength(100), NewValue(""), Searchable(), Sortable()]
			public virtual String ChangedByName
			{
				get;
				set;
			}

			[NiceName("Additional Data"), DataField(), DoNotEncode(),  IsTextArea(), Searchable()]
			public virtual String AdditionalData
			{
				get;
				set;
			}
		
			/// <summary>
			/// The four audit fields are left out of NewFormFields; EditFormAdditionalDataFields
			/// adds them so the edit form still loads them.
			/// </summary>
			[NiceName("Created"), DataField(), DoNotEncode(), IsRequired(), Sortable(), Disabled(), NewValue(NewValue.SpecialValue.Now)]
			public virtual DateTime Created
			{
				get;
				set;
			}

			[NiceName("Created By"), DataField(), DoNotEncode(), Sortable(), Disabled()]
			public virtual Guid? CreatedBy
			{
				get;
				set;
			}

			[NiceName("Modified"), DataField(), DoNotEncode(), IsRequired(), Sortable(), Disabled(), NewValue(NewValue.SpecialValue.Now)]
			public virtual DateTime Modified
			{
				get;
				set;
			}

			[NiceName("Modified By"), DataField(), DoNotEncode(), Sortable(), Disabled()]
			public virtual Guid? ModifiedBy
			{
				get;
				set;
			}
			#endregion

			#region Target Type Helper Functions
			/// <summary>
			/// Replaces the state's OperatingOnTypes with SimpleLog followed by every type
			/// TraitHelper reports; when TraitHelper returns null, only SimpleLog stays. The passed
			/// state is changed in place and returned.
			/// </summary>
			public StateConfiguration ChangeForSimpleLog(StateConfiguration state)
			{
				List<Type> operatingOnTypes = new List<Type> { typeof(SimpleLog) };				
				List<Type> fromTrait = TraitHelper.GetOperatingOnTypesFor<SimpleLog>();
				if (fromTrait != null)
				{
					foreach (Type t in fromTrait)
					{
						operatingOnTypes.AddTo(t);
					}
				}
				state.OperatingOnTypes = operatingOnTypes;
				return state;
			}

			/// <summary>
			/// Changes the passed layout in place: ParentFinder goes first on the top toolbar, New
			/// is removed, and the EditForSimpleLogForm entry is renamed to EditParentDynamic.
			/// </summary>
			public LayoutConfiguration ChangeForSimpleLogForm(LayoutConfiguration layout)
			{
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
                layout.TopToolbar.RemoveBy("New");
                layout.TopToolbar.ChangePropertyName("EditForSimpleLogForm", "EditParentDynamic");
				return layout;
			}
			#endregion

			#region Join Action Configurations
			/// <summary>
			/// The view to open is read from the row's ViewName property; when the window returns,
			/// SaveParentFinderNew runs with every parameter ("*") handed back.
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
						Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
						{
							ActionPropertyName = "SaveParentFinderNew",
							ReturnParameters = new List<string> { "*" }
						})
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
						Method = MethodConfiguration.LambdaMethod((p) =>
						{
							// Accepts both the "SystemClassID" and "SystemClassId" spellings, and
							// the first one found wins.
							Nullable<int> systemClassID = p.GetValueOr<Nullable<int>>("SystemClassID", null);
							systemClassID = systemClassID.HasValue ? systemClassID : p.GetValueOr<Nullable<int>>("SystemClassId", null);
							Nullable<Guid> pkID = p.GetValueOr<Nullable<Guid>>("PrimaryKeyID", null);
							// When the class id or the primary key is missing, Successful is
							// returned and no record is created.
							if (!systemClassID.HasValue)
							{
								return ValidationResult.Successful;
							}
							else if (!pkID.HasValue)
							{
								return ValidationResult.Successful;
							}

							// New(p) fills the record from the returned parameters, and then the
							// parent fields are overwritten with the chosen key and class before
							// Update saves the record and its result is returned.
							SimpleLog newSimpleLog = SimpleLog.App.New(p);

							newSimpleLog.ParentID = pkID.Value;
							newSimpleLog.ParentSystemClassID = systemClassID.Value;

							return SimpleLog.App.Update(newSimpleLog);
						})
					};
				}
			}

			/// <summary>
			/// Opens ParentFinderView in a window, with a ParameterMap that links SimpleLogID and
			/// ParentID.
			/// </summary>
			public ViewLinkConfiguration ParentFinder
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(ParentFinderView),
						Command = "FIND",
						Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
						Launch = LaunchConfiguration.Window,
						ParameterMapping = new ParameterMap("SimpleLogID", "ParentID")
					};
				}
			}
			#endregion

			#region Layout for Join Parent
			/// <summary>
			/// Starts from the base Grid state and renames its commands so that LayoutCommand
			/// "FORPARENTFORM" pairs it with ForParentForm; rows are loaded with GetByParentID.
			/// </summary>
			public virtual StateConfiguration ForParent
			{
				get
				{
					StateConfiguration gridState = Grid;
					gridState.Command = "FORPARENT";
					gridState.LayoutCommand = "FORPARENTFORM";
					gridState.Method = MethodConfiguration.MethodInvoke(typeof(SimpleLog.App), "GetByParentID");
					return gridState;
				}
			}

			/// <summary>
			/// Inside a parent's screen the parent columns repeat the same value on every row, so
			/// they are removed from both the grid columns and DataFields, and a double-click opens
			/// EditSimpleLog instead.
			/// </summary>
			public virtual LayoutConfiguration ForParentForm
			{
				get
				{
					LayoutConfiguration gridForm = GridForm;

					gridForm.LayoutCommand = "FORPARENTFORM";

					gridForm.Items.ChangeBy(l => (l is GridConfiguration), l =>
						{
							GridConfiguration grid = l as GridConfiguration;
							grid.ColumnSetup.RemoveBy("ParentID");
							grid.ColumnSetup.RemoveBy("ParentTitle");
							grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
							grid.DoubleClickPropertyName = "EditSimpleLog";
							// The new menu entry is inserted after "Edit" first; the existing Edit
							// entry is then retitled, which leaves its PropertyName unchanged.
							grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditSimpleLog", Title = "Edit Simple Log" });
							grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
							{
								x.Title = "Edit Relationship to Simple Log";
								return x;
							});
							return grid;
						});

					AdjustGridSort(gridForm);

					List<string> dfRef = gridForm.DataFields;
					dfRef.Remove("ParentID");
					dfRef.Remove("ParentTitle");
					dfRef.Remove("ParentSystemClassTitle");

					// EditSimpleLog must be inserted before "Edit" is renamed on the next line;
					// after the rename the predicate would match nothing.
					gridForm.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditSimpleLog"));
					gridForm.TopToolbar.ChangePropertyName("Edit", "EditForParent");
					gridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
					gridForm.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
					gridForm.TopToolbar.RemoveBy("EditParentDynamic");


					gridForm.Label = LabelConfiguration.TextOnly("Simple Logs");

					gridForm.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(gridForm.TopToolbar);

					// Not every layout has a bottom toolbar, so a null one is skipped.
					if (gridForm.BottomToolbar != null)
					{
						gridForm.BottomToolbar.RemoveBy("Tree");
					}

					return gridForm;
				}
			}

			/// <summary>
			/// Passing null as text leaves an icon-only button.
			/// </summary>
			public virtual StateConfiguration NewForParent
			{
				get
				{
					StateConfiguration newState = New;
					newState.Command = "NEWFORPARENT";
					newState.LayoutCommand = "NEWFORPARENTFORM";
					newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
					return newState;
				}
			}

			/// <summary>
			/// The parent fields are dropped because the parent screen supplies them; the
			/// SimpleLogID field is wrapped in a labelled row fieldset at 95% anchor and given
			/// focus.
			/// </summary>
			public virtual LayoutConfiguration NewForParentForm
			{
				get
				{
					LayoutConfiguration newForm = NewForm;

					ParameterMap newParents = new ParameterMap("SimpleLogTitle", "SimpleLogTitle");

					newForm.LayoutCommand = "NEWFORPARENTFORM";

					newForm.Items.RemoveBy("ParentID");
					newForm.Items.RemoveBy("ParentSystemClassID");
					newForm.Items.ReplaceBy(x => x.PropertyName == "SimpleLogID", new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Simple Log or create a new one..."),
						Layout = FieldSetLayout.Row,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("SimpleLogID").WithSize(SizeConfiguration.Anchor95)
						}
					});

					newForm.FocusPropertyName = "SimpleLogID";

					return newForm;
				}
			}

			/// <summary>
			/// Same relabelling pattern as NewForParent, and LayoutCommand "EDITFORPARENTFORM"
			/// pairs it with EditForParentForm.
			/// </summary>
			public virtual StateConfiguration EditForParent
			{
				get
				{
					StateConfiguration editState = Edit;
					editState.Command = "EDITFORPARENT";
					editState.LayoutCommand = "EDITFORPARENTFORM";
					editState.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
					return editState;
				}
			}

			public virtual LayoutConfiguration EditForParentForm
			{
				get
				{
					LayoutConfiguration editForm = EditForm;

					editForm.LayoutCommand = "EDITFORPARENTFORM";

					editForm.Items.RemoveBy("ParentID");
					editForm.Items.RemoveBy("ParentSystemClassID");

					MarkFirstFocusField(editForm.Items);

					return editForm;
				}
			}

			public override LabelConfiguration EditButtonLabel
			{
				get
				{
					return LabelConfiguration.IconOnly("tw-icon-edit-relation");
				}
			}

			/// <summary>
			/// Opens this view's EDIT command in a window, and a selected row is required first.
			/// </summary>
			public virtual ViewLinkConfiguration EditSimpleLog
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(SimpleLogView),
						Command = "EDIT",
						Label = LabelConfiguration.TextAndIcon("Edit Simple Log", "tw-icon-edit"),
						Launch = LaunchConfiguration.Window,
						Selection = SelectionConfiguration.RequiredAndEnableOn()
					};
				}
			}

			/// <summary>
			/// IgnoreParameters lists "*", as opposed to ReturnParameters "*" in ParentFinderNew.
			/// </summary>
			public virtual ViewLinkConfiguration NewSimpleLog
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(SimpleLogView),
						Command = "NEW",
						Label = LabelConfiguration.TextAndIcon("Create New SimpleLog", "tw-icon-addnew"),
						Launch = LaunchConfiguration.Window,
						IgnoreParameters = new List<string> { "*" }
					};
				}
			}

			/// <summary>
			/// Clearing only the label text keeps the base Delete action's icon; this relies on the
			/// base Delete action having a non-null Label.
			/// </summary>
			public ActionConfiguration DeleteForParent
			{
				get
				{
					ActionConfiguration deleteAction = Delete;
					deleteAction.Command = "DELETEFORPARENT";
					deleteAction.Label.Text = null;
					return deleteAction;
				}
			}
			#endregion

			#region Main Grid Items
			/// <summary>
			/// The keys and the three computed fields are listed with width 0 next to the visible
			/// columns, because EditParentDynamic reads EditorViewType, MapParentIDToOnEdit and
			/// EditParentCommand by name from the selected row.
			/// </summary>
			public override List<GridColumnConfiguration> GridColumns
			{
				get
				{
					return new FastColumnList
					{
						{"SimpleLogID",0},
						{"ParentID",0},
						{"ParentTitle",200},
						{"EditorViewType",0},
						{"MapParentIDToOnEdit",0},
						{"EditParentCommand",0},

						{"ParentSystemClassID",0},
						{"ParentSystemClassTitle",100},
						{"Message",120},
						{"LoggedOnDate",120},
						{"ChangedByName",120},
						{"AdditionalData",120}
					};
				}
			}

			public override string GridLabelText
			{
				get
				{
					return "Simple Logs";
				}
			}

			public override SortBy GridInitialSort
			{
				get
				{
					return new SortBy
					{
						PropertyName = "ParentSystemClassID",
						Direction = SortDirection.Asc
					};
				}
			}

			/// <summary>
			/// New is removed from the main grid's toolbar; logs are added through the
			/// parent-finder actions instead.
			/// </summary>
			public override List<ToolbarItemConfiguration> GridTopToolbar()
			{
				List<ToolbarItemConfiguration> items = base.GridTopToolbar();
                items.RemoveBy("New").Cleanup();

				return items;
			}

			#endregion

			#region Additional Form Actions
			/// <summary>
			/// Opens the parent record rather than the log. For a row whose ParentSystemClassID
			/// resolves to a type whose first key is "XID", the view comes from EditorViewType, the
			/// command is "EDIT" from EditParentCommand, and ParentID is passed under the name
			/// "XID" from MapParentIDToOnEdit.
			/// </summary>
			public StateConfiguration EditParentDynamic
			{
				get
				{
					StateConfiguration editState = base.Edit;
					editState.Command = "EDITPARENTDYNAMIC";
					editState.GetViewNameFromPropertyName = "EditorViewType";
					editState.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
					editState.GetCommandFromPropertyName = "EditParentCommand";
					editState.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
					return editState;
				}
			}
			#endregion

			#region Edit Form
			public override string EditFormTitle
			{
				get
				{
					return "Edit Simple Log";
				}
			}

			/// <summary>
			/// Builds on the new-form fields unless OverrideNewFormItems is set, removes the parent
			/// fields that cannot change once set, and appends a modifiable fieldset for
			/// SimpleLogID.
			/// </summary>
			public override List<LayoutFieldConfiguration> EditFormFields
			{
				get
				{
					List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);

					fields.RemoveBy("ParentID");
					fields.RemoveBy("ParentSystemClassID");
					fields.Add(GetModifiableFieldset("SimpleLogID"));

					return fields;
				}
			}

			/// <summary>
			/// Adds each audit field only if it is absent. From { "SimpleLogID" } the result is {
			/// "SimpleLogID", "Created", "CreatedBy", "Modified", "ModifiedBy" }.
			/// </summary>
			public override string[] EditFormAdditionalDataFields
			{
				get
				{
					string[] combined = this.NewFormAdditionalDataFields;
					List<String> combList = combined.ToList();
					if (!combList.Contains("Created")) combList.Add("Created");
					if (!combList.Contains("CreatedBy")) combList.Add("CreatedBy");
					if (!combList.Contains("Modified")) combList.Add("Modified");
					if (!combList.Contains("ModifiedBy")) combList.Add("ModifiedBy");
					combined = combList.ToArray();

					return combined;
				}
			}
			#endregion

			#region New Form
			public override string NewFormTitle
			{
				get
				{
					return "Add Simple Log";
				}
			}

			/// <summary>
			/// EditFormFields starts from this list, so any field added here also appears on the
			/// edit form unless it is removed there.
			/// </summary>
			public override List<LayoutFieldConfiguration> NewFormFields
			{
				get
				{
					return new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ParentID"),
						FieldConfiguration.Auto("ParentSystemClassID"),
						FieldConfiguration.Auto("Message"),
						FieldConfiguration.Auto("LoggedOnDate"),
						FieldConfiguration.Auto("ChangedByName"),
						FieldConfiguration.Auto("AdditionalData")
					};
				}
			}

			public override string[] NewFormAdditionalDataFields
			{
				get
				{
					return new string[] { "SimpleLogID" };
				}
			}
			#endregion
			#endregion

			#region Join Concern Class: ParentFinderView
			/// <summary>
			/// OnSelect builds a log from the parameters, binds it to the chosen parent and uses
			/// PrimaryKeyID as its key, or Guid.Empty when that parameter is absent, and then saves
			/// it with Update.
			/// </summary>
			public class ParentFinderView : Views.ParentFinderView<SimpleLog, SimpleLog>
			{
				public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
				{
					SimpleLog newSimpleLog = SimpleLog.App.New(Parameters);
					newSimpleLog.ParentID = ParentID;
					newSimpleLog.ParentSystemClassID = ParentSystemClassID;
					newSimpleLog.SimpleLogID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

					return SimpleLog.App.Update(newSimpleLog);
				}

				public override List<Type> OperatingOnTypes
				{
					get
					{
						return new List<Type> { typeof(SimpleLog) };
					}
				}

				/// <summary>
				/// Points the picklist-based creation at SimpleLog records.
				/// </summary>
				public class CreateByPickList : CreateByPickListBase
				{
					public override Type TargetType
					{
						get
						{
							return typeof(SimpleLog);
						}
					}
				}
			}
			#endregion

			#region NestedViews: Nice View
			/// <summary>
			/// SimpleLog fills both the join-object and the target-type slots of the generic base,
			/// and its Composite type backs the grid rows.
			/// </summary>
			public class NiceView : NiceOpenJoinCrudViewBase<SimpleLog, SimpleLog.Full, SimpleLog.App, tw_SimpleLog, Guid, SimpleLog, SimpleLog.Composite, Guid, NiceView>
			{
				#region TargetType Fields
				[PrimaryKey, NewValue(NewValue.SpecialValue.PrimaryKey), IsRequired(), NiceName("Simple Log"), DataField(), Sortable(), Hidden(), Disabled(), DoNotEncode()]
				public virtual Guid SimpleLogID
				{
					get;
					set;
				}

				[NiceName("Message"), DataField(), DoNotEncode(), IsRequired(), NewValue(""), IsTextArea(), Searchable()]
				public virtual String Message
				{
					get;
					set;
				}

				[NiceName("Logged On Date"), DataField(), DoNotEncode(), IsRequired(), StringLength(50), ManagedDateTime(), Searchable(), Sortable()]
				public virtual String LoggedOnDate
				{
					get;
					set;
				}

				[NiceName("Changed By Name"), DataField(), DoNotEncode(), IsRequired(), StringLength(100), NewValue(""), Searchable(), Sortable()]
				public virtual String ChangedByName
				{
					get;
					set;
				}

				[NiceName("Additional Data"), DataField(), DoNotEncode(),  IsTextArea(), Searchable()]
				public virtual String AdditionalData
				{
					get;
					set;
				}

				[NiceName("Created"), DataField(), DoNotEncode(), IsRequired(), Sortable(), Disabled(), NewValue(NewValue.SpecialValue.Now)]
				public virtual DateTime Created
				{
					get;
					set;
				}

				[NiceName("Created By"), DataField(), DoNotEncode(), Sortable(), Disabled()]
				public virtual Guid? CreatedBy
				{
					get;
					set;
				}

				[NiceName("Modified"), DataField(), DoNotEncode(), IsRequired(), Sortable(), Disabled(), NewValue(NewValue.SpecialValue.Now)]
				public virtual DateTime Modified
				{
					get;
					set;
				}

				[NiceName("Modified By"), DataField(), DoNotEncode(), Sortable(), Disabled()]
				public virtual Guid? ModifiedBy
				{
					get;
					set;
				}
				#endregion

            #region JoinObject Fields
                [DataField(),NiceName("Parent System Class")]
			    public string ParentSystemClassTitle
			    {
				    get;
				    set;
			    }

			    [DataField(),NiceName("Parent")]
			    public string ParentTitle
			    {
				    get;
				    set;
			    }
		    #endregion

            #region State Overrides
			    /// <summary>
			    /// Adds SimpleLog to the base state's OperatingOnTypes list in place, so that list
			    /// must not be null.
			    /// </summary>
			    public override StateConfiguration Grid
			    {
				    get
				    {
                        StateConfiguration baseState = base.Grid;
                        baseState.OperatingOnTypes.Add(typeof(SimpleLog));
				        return baseState;
				    }
			    }

			    /// <summary>
			    /// An override wins when one is set; otherwise reflection looks for the
			    /// SearchComposites overload taking a Guid and a QueryModifier, and GetMethod
			    /// returns null if no such overload exists.
			    /// </summary>
			    public override MethodConfiguration GridMethodConfiguration
			    {
				    get
				    {
					    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(SimpleLog.App)
                            .GetMethod("SearchComposites", new Type[] {typeof(Guid),typeof(QueryModifier)}));
				    }
			    }

		    #endregion

            #region View Type and Other Properties
                /// <summary>
                /// Each of these overrides returns a fixed value, and its setter drops whatever is
                /// assigned.
                /// </summary>
                public override Type MainViewType
                {
                    get
                    {
                        return typeof(SimpleLogView);
                    }
                    set
                    {
                    }
                }

                public override Type JoinConcernViewType
                {
                    get
                    {
                        return typeof(SimpleLogView);
                    }
                    set 
                    {
                     
                    }
                }

                public override string JoinConcernTitlePropertyName
                {
                    get 
                    {
                        return "SimpleLogTitle";
                    } 
                    set 
                    {
                       
                    }
                }

                public override string QuickAddEmptyStringErrorMessage
                {
                    get 
                    {
                        return "Please provide a Simple Log!";
                    }
                    set 
                    {
                    }
                }

                public override string QuickSaveMask
                {
                    get 
                    {
                        return "Saving Simple Log";
                    }
                    set 
                    {
                        
                    }
                }

                public override string AddLinkText
                {
                    get 
                    {
                        return "[+] Add Simple Log...";
                    }
                    set 
                    {
                       
                    }
                }

                /// <summary>
                /// Method-group conversions hand the base class the SimpleLog.App factories and
                /// save methods, which it calls to create and save join objects and composites.
                /// </summary>
                public override Func<Guid, int, SimpleLog> MethodForNewJoinObject
                {
                    get 
                    {
                        return SimpleLog.App.New;
                    }
                    set 
                    {
                       
                    }
                }

                public override Func<SimpleLog, ValidationResultCollection> MethodForUpdateJoinObject
                {
                    get
                    {
                        return GalsanexCrudApplicationLogic<SimpleLog,tw_SimpleLog,SimpleLog.Full,Guid,SimpleLog.App>.Update;
                    }
                    set 
                    {
                        
                    }
                }

                public override Func<Guid, int, string, SimpleLog.Composite> MethodForNewComposite
                {
                    get 
                    {
                        return SimpleLog.App.NewComposite;
                    }
                    set 
                    {
                       
                    }
                }

                public override Func<SimpleLog.Composite, ValidationResultCollection> MethodForUpdateComposite
                {
                    get 
                    {
                        return SimpleLog.App.UpdateComposite;
                    }
                    set 
                    {
                       
                    }
                }

		    #endregion
			}
			#endregion
		}
	}
}
