/*
 * Builds the admin UI configuration for a list of join objects of type T that link a parent record
 * to items of type Tjoinconcern, plus a quick add row that either links an existing item or
 * creates a new one from typed text. NiceForm nests this same view twice, once as the GRID list
 * and once as the NEW quick add form, and passes ParentID and ParentSystemClassID down to both.
 * Grid, edit, save, delete and modification settings are not built here. They are read from a
 * lazily created instance of MainViewType, which must be a CrudViewBaseSimple with the same type
 * arguments. CrudViewBaseSimple in turn binds edit, save and delete to Tapplogic methods that it
 * looks up by primary key type.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;

using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
	/// <summary>
	/// Subclasses supply the titles, the messages and the four delegates that create and persist
	/// join objects and composites. Save calls only those delegates, while NewMethodConfiguration
	/// finds NewComposite on Tapplogic by reflection instead.
	/// </summary>
	public abstract class NiceOpenJoinCrudViewBase<T, TFull, Tapplogic, Tdata, TPrimaryKey, Tjoinconcern, Tcomposite, TParentPrimaryKey, Tthis> : CrudViewBase<T, TFull, Tapplogic, Tdata>
		where T : GalsanexLinqObject<T, Tdata>
		where TFull : class, IGalsanexLinqObject
		where Tapplogic : GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapplogic>
		where Tdata : class
		where Tthis : NiceOpenJoinCrudViewBase<T, TFull, Tapplogic, Tdata, TPrimaryKey, Tjoinconcern, Tcomposite, TParentPrimaryKey, Tthis>
	{

		/// <summary>
		/// Cached result of PrimaryKeyName. Null means not resolved yet, and it stays null when T
		/// reports no key names, so the lookup then reruns on every read.
		/// </summary>
		private string _primarykey_name = null;
		/// <summary>
		/// Same caching rule as the field above, for the first primary key name of Tjoinconcern.
		/// </summary>
		private string _joinconcern_primarykey_name = null;
		/// <summary>
		/// Created on first use by MainViewObject and reused by every delegated property
		/// afterwards.
		/// </summary>
		private CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey> _main_view = null;

		protected NiceOpenJoinCrudViewBase() : base() { }

		public abstract string JoinConcernTitlePropertyName { get; set; }
		public abstract string QuickAddEmptyStringErrorMessage { get; set; }
		public abstract string QuickSaveMask { get; set; }
		public abstract string AddLinkText { get; set; }

		/// <summary>
		/// Called by Save when an existing item is linked. It gets the parent key and the parent
		/// class id and returns a join object, whose join concern key Save then sets.
		/// </summary>
		public abstract Func<TParentPrimaryKey, int, T> MethodForNewJoinObject { get; set; }
		public abstract Func<T, ValidationResultCollection> MethodForUpdateJoinObject { get; set; }
		/// <summary>
		/// Called by Save when no existing item is selected. It gets the parent key, the parent
		/// class id and the trimmed quick add text; Save then applies the request parameters to the
		/// returned composite before MethodForUpdateComposite runs.
		/// </summary>
		public abstract Func<TParentPrimaryKey, int, string, Tcomposite> MethodForNewComposite { get; set; }
		public abstract Func<Tcomposite, ValidationResultCollection> MethodForUpdateComposite { get; set; }

		public abstract Type MainViewType { get; set; }
		public abstract Type JoinConcernViewType { get; set; }

		/// <summary>
		/// Name of the property that carries the quick add text in the forms, the Save parameter
		/// lookup and the Save error; the default matches the FastString property below.
		/// </summary>
		public virtual string UseInsteadOfFastString { get { return "FastString"; } }
		public virtual string SetFocusToOnQuickAdd { get { return this.UseInsteadOfFastString; } set { } }
		public virtual string NiceQuickAddLabelText { get { return "Quick Add"; } set { } }


		public virtual LabelConfiguration NiceListEditLabel { get { return LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit"); } }
		public virtual LabelConfiguration NiceListAdvancedLabel { get { return LabelConfiguration.IconAndQtip("tw-icon-advanced", "Advanced Relationship Edit"); } }
		public virtual LabelConfiguration NiceListDeleteLabel { get { return LabelConfiguration.IconAndQtip("tw-icon-delete", "Remove"); } }

		public virtual SizeConfiguration NiceListNewFormSize { get { return SizeConfiguration.AutoHeighted(); } }


		[DataField]
		[NiceName("Quick Add")]
		public string FastString { get; set; }

		[DataField]
		public object ParentID { get; set; }

		[DataField]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// The getter always gives "Off" and the setter discards its value, so the server side
		/// reads Off. NewForm toggles the value between On and Off through quick set buttons, and
		/// Save returns On in its result data.
		/// </summary>
		[DataField]
		public string ShowQuickAdd { get { return "Off"; } set { } }

		[TemplateField]
		public virtual string NiceListTemplate
		{
			get
			{
				// With a title property named Name this yields {{#notEmpty Name}}<div
				// class="tw-nice-list-item">{{Name}}</div>{{/notEmpty}}, so an empty title renders
				// nothing instead of an empty div.
				return "{{#notEmpty " + this.JoinConcernTitlePropertyName + "}}<div class=\"tw-nice-list-item\">{{" + this.JoinConcernTitlePropertyName + "}}</div>{{/notEmpty}}";
			}
		}

		// View Methods
		public override MethodConfiguration NewMethodConfiguration
		{
			get
			{
				// Produces the starting data of the quick add form. The composite branch runs only
				// when both parent values are present and Tapplogic has a public
				// NewComposite(Guid, int).
				return MethodConfiguration.LambdaMethod(p =>
				{
					object parent_id = p.GetValueOr<object>("ParentID", null);
					object parent_class = p.GetValueOr<object>("ParentSystemClassID", null);
					object showquickadd = p.GetValueOr<object>("ShowQuickAdd", null);

					if (parent_id != null && parent_class != null)
					{
						MethodInfo newcompositemethod = typeof(Tapplogic).GetMethod("NewComposite", new Type[] { typeof(Guid), typeof(int) });
						if (newcompositemethod != null)
						{
							// A parent id that is not already a Guid is parsed from its string
							// form, so text that is not in Guid format makes the Guid constructor
							// throw; the class id goes through Convert.ToInt32.
							object parent_id_guid = (parent_id is Guid) ? parent_id : new Guid(parent_id.ToString());
							object parent_class_int = (parent_class is int) ? parent_class : Convert.ToInt32(parent_class);
							// Invoking with a null target works only if NewComposite is static;
							// reflection throws for an instance method.
							object composite = newcompositemethod.Invoke(null, new object[] { parent_id_guid, parent_class_int });

							// The composite method returns a new object, and all of its properties
							// are included in the result given to the webclient, together with the
							// UseInsteadOfFastString property and the current ShowQuickAdd value.
							Dictionary<string, object> compositeproperties = (composite ?? new object()).AsDictionary();
							object newobject = new ExpandoObject();
							IDictionary<string, object> newobjectdictionary = newobject as IDictionary<string, object>;

							// The fixed keys are written first, so a composite property with the
							// same name, for example ParentID, replaces them in the loop below.
							newobjectdictionary["ShowQuickAdd"] = showquickadd;
							newobjectdictionary["ParentID"] = parent_id;
							newobjectdictionary["ParentSystemClassID"] = parent_class;
							// Starts the quick add text empty under whatever name
							// UseInsteadOfFastString returns.
							newobjectdictionary[this.UseInsteadOfFastString] = "";
							foreach (string k in compositeproperties.Keys)
							{
								newobjectdictionary[k] = compositeproperties[k];
							}
							return newobject;
						}
					}
					// Fallback used when a parent value is missing or no matching NewComposite
					// exists. This object always names the text property FastString, whatever
					// UseInsteadOfFastString returns.
					return new
					{
						FastString = "",
						ParentID = parent_id,
						ParentSystemClassID = parent_class,
						ShowQuickAdd = showquickadd
					};
				});
			}
		}

		public StateConfiguration Nice
		{
			get
			{
				return new StateConfiguration
				{
					Command = "NICE",
					LayoutCommand = "NICEFORM",
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Echoes the incoming parameters back as a one-item list, so the NICEFORM
						// layout gets ParentID and ParentSystemClassID as its data.
						return new List<object>() { p };
					})
				};
			}
		}

		public virtual MethodConfiguration OverrideGridMethodConfiguration { get { return null; } }

		public virtual List<Type> SaveOperatingOnTypes
		{
			get
			{
				// Save reports changes to both the join type and the join concern type, since
				// linking or creating through a composite involves both.
				List<Type> result = new List<Type>();
				result.Add(typeof(T));
				result.Add(typeof(Tjoinconcern));
				return result;
			}
		}

		public override ActionConfiguration Save
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "SAVE",
					Label = LabelConfiguration.IconOnly("tw-icon-save"),
					CausesDataChange = true,
					Refresh = true,
					IncludeSelectionDataOnRefresh = true,
					Selection = SelectionConfiguration.IsRequired(),
					OperatingOnTypes = this.SaveOperatingOnTypes,
					Mask = this.QuickSaveMask,
					SetFocusToOnSuccess = this.SetFocusToOnQuickAdd,
					ResetDirty = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Links an existing item, or creates a new one from the quick add text
						var parent_id = p.GetValueOr<TParentPrimaryKey>("ParentID", default(TParentPrimaryKey));
						// A missing class id throws an exception instead of returning a validation
						// result, while a missing ParentID just falls back to
						// default(TParentPrimaryKey).
						var parent_class = p.GetValueOr<int?>("ParentSystemClassID", default(int?));
						var primary_key_name_of_type = p.GetValueOr<TPrimaryKey>(this.JoinConcernPrimaryKeyName, default(TPrimaryKey));
						var fast_string = (p.GetValueOr<string>(this.UseInsteadOfFastString, null) ?? "").Trim();

						if (!parent_class.HasValue) { throw new Exception("A ParentSystemClassID was not provided!"); }

						string primary_key_string = primary_key_name_of_type == null ? null : primary_key_name_of_type.ToString();
						string default_key_string = default(TPrimaryKey) == null ? null : default(TPrimaryKey).ToString();
						// Compares string forms because TPrimaryKey has no equality constraint. A
						// key equal to the type's default counts as no selection; for an int key,
						// 42 against the default 0 links the existing item, while 0 does not.
						bool link_existing = primary_key_name_of_type != null && primary_key_string != default_key_string;

						// The text was trimmed above, so input made only of whitespace also gets
						// this error when nothing is selected.
						if (!link_existing && string.IsNullOrEmpty(fast_string)) { return ValidationResult.InvalidField(this.UseInsteadOfFastString, this.QuickAddEmptyStringErrorMessage); }

						ValidationResultCollection vrc = ValidationResultCollection.Success;
						if (link_existing)
						{
							T jobject = this.MethodForNewJoinObject(parent_id, parent_class.Value);
							// Sets the join concern key by property name, the same name its value
							// was read from in the parameters.
							jobject.SetValue(this.JoinConcernPrimaryKeyName, primary_key_name_of_type);
							vrc += this.MethodForUpdateJoinObject(jobject);
						}
						else
						{
							Tcomposite composite = this.MethodForNewComposite(parent_id, parent_class.Value, fast_string);
							// Applies the full request parameter dictionary to the new composite
							// before it is persisted.
							composite.ApplyDictionary(p);
							vrc += this.MethodForUpdateComposite(composite);
						}

						// Only the first exception, warning or fatal entry is moved onto the quick
						// add field. The break ends the loop after that entry, so later entries
						// keep their own property codes.
						if (!vrc.WasSuccessful)
						{
							foreach (var vr in vrc.ExceptionsWarningsAndFatals)
							{
								// Throw and error on the FastString/Quick Add Field, regardless of where
								// it came from.
								vr.PropertyCode = this.UseInsteadOfFastString;
								break;
							}
						}
						// Set on success and failure alike, so the client keeps ShowQuickAdd On
						// and the quick add row stays visible for the next entry or for correcting
						// the error.
						vrc.Data = new { ShowQuickAdd = "On" };

						return vrc;
					})
				};
			}
		}

		// View Layouts
		public LayoutConfiguration NiceForm
		{
			get
			{
				// Uses the runtime type, so a subclass nests its own GRID and NEW states, not
				// those of this base class.
				Type thisType = this.GetType();
				return new FormConfiguration
				{
					LayoutCommand = "NICEFORM",
					Unstyled = true,
					NoBreadcrumbs = true,
					HeaderCssClass = "tw-nice-section-header",
					DataFields = new List<string> { "ParentID", "ParentSystemClassID" },
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.Simple("", thisType, "GRID").WithSize(SizeConfiguration.AutoHeighted()),
						SubviewConfiguration.Simple("", thisType, "NEW").WithSize(this.NiceListNewFormSize)
					}
				};
			}
		}

		// This one spits out the Nice List.
		public override LayoutConfiguration GridForm
		{
			get
			{
				// The list carries the join key, the join concern key and the title;
				// AdjustNiceListDataFields may add the fields a custom template or button needs.
				List<string> data_fields = this.AdjustNiceListDataFields(new List<string> {
					this.PrimaryKeyName,
					this.JoinConcernPrimaryKeyName,
					this.JoinConcernTitlePropertyName });

				// A non-null OverrideGridForm result replaces the whole nice list built below, and
				// AdjustGridForm is then skipped.
				LayoutConfiguration result = this.OverrideGridForm();

				if (result == null)
				{
					result = AdjustGridForm(new FormConfiguration
					{

						LayoutCommand = "GRIDFORM",
						DataFields = data_fields,
						ListenForDataChanges = true,
						AutoScroll = true,
						Unstyled = true,
						NoBreadcrumbs = true,
						Size = new SizeConfiguration { AutoHeight = true },
						InitialSort = new SortBy { PropertyName = this.JoinConcernTitlePropertyName },
						Items = new List<LayoutFieldConfiguration>
						{
							new InlineListConfiguration
							{
								// A double click runs the EditThing link, so it opens the join
								// concern just as the edit button does. The three buttons appear
								// only on mouse over and need a selected row.
								DoubleClickPropertyName = "EditThing",
								MouseOverListItemCssClass = "tw-form-item-nice-list",
								DontAttachDefaultStyles = true,
								EmptyTemplate = "<div style=\"color: #666; height: 26px; font-size: 12px; padding: 5px 0 0 10px; \" class=\"tw-nice-none\">None.</div>",
								CssClass = "tw-nice-view-list-wrapper",
								Items = new List<LayoutFieldConfiguration>
								{
									ContainerConfiguration.Horizontal(
										SizeConfiguration.Anchor100.WithAutoHeight(),
										this.AdjustNiceListItems(new List<LayoutFieldConfiguration>
										{
											FieldConfiguration.TemplateField("NiceListTemplate").Flex(20).WithDontAddLabel().WithCssClass("tw-nice-view-list-item"),
											FieldConfiguration.Button("EditThing").Flex(8).WithSelection(SelectionConfiguration.IsRequired()).WithHideShow(HideShowConfiguration.ShowOnFormMouseOver).WithLabel(this.NiceListEditLabel).WithCssClass("tw-nice-button btn-minier"),
											FieldConfiguration.Button("EditJoin").Flex(8).WithSelection(SelectionConfiguration.IsRequired()).WithHideShow(HideShowConfiguration.ShowOnFormMouseOver).WithLabel(this.NiceListAdvancedLabel).WithCssClass("tw-nice-button btn-minier"),
											FieldConfiguration.Button("Delete").Flex(8).WithSelection(SelectionConfiguration.IsRequired()).WithHideShow(HideShowConfiguration.ShowOnFormMouseOver).WithLabel(this.NiceListDeleteLabel).WithCssClass("tw-nice-button btn-minier"),
										})
									).WithCssClass("tw-nice-view-list-inner col-sm-12")
								}
							}
						}
					});
				}

				return result;
			}
		}

		/// <summary>
		/// Hook over the horizontal row of template and buttons; by default it returns the list
		/// unchanged.
		/// </summary>
		public virtual List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items)
		{
			return Items;
		}

		/// <summary>
		/// Hook over the grid's data field names; by default it returns them unchanged.
		/// </summary>
		public virtual List<string> AdjustNiceListDataFields(List<string> Datafields)
		{
			return Datafields;
		}

		public override LayoutConfiguration NewForm
		{
			get
			{
				// As in GridForm, a non-null override bypasses both the form built below and
				// AdjustNewForm.
				LayoutConfiguration result = this.OverrideNewForm();

				if (result == null)
				{
					// ShowQuickAdd drives two rows. The Add link row hides when it is On, and the
					// text and button row shows when it is On. ESC in the text field sets it Off,
					// which also resets validations, and IgnoreDirtyOn keeps the toggle from
					// marking the form dirty. ENTER fires Save, and NewThing carries a return
					// action naming Save, conditioned on the join concern key not equalling null.
					FormConfiguration fcresult = new FormConfiguration
					{
						LayoutCommand = "NEWFORM",
						Unstyled = true,
						DontShowTheErrorBox = true,
						DataFields = this.OverrideNewFormDataFields ?? this.AdjustNewFormDataFields(new List<string>
						{
							"ShowQuickAdd",
							this.PrimaryKeyName,
							this.UseInsteadOfFastString,
							"ParentID",
							"ParentSystemClassID"
						}),
						PaddingBottom = 20,
						NoBreadcrumbs = true,
						IgnoreDirtyOn = new List<string> { "ShowQuickAdd" },
						Size = SizeConfiguration.AutoHeighted(),
						ResetValidationsWhen = new DataAwareChangeConfiguration
						{
							PropertyName = "ShowQuickAdd",
							Value = "Off"
						},
						CssClass = "tw-quick-add-row-wrapper",

						Items = this.OverrideNewFormItems ?? this.AdjustNewFormItems(new List<LayoutFieldConfiguration>
						{
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
								new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.QuickSetButton("ShowQuickAdd", "On", LabelConfiguration.Html(this.AddLinkText))
									.WithSize(SizeConfiguration.WidthValue(200))
									.WithQuickSetFocusOn(this.SetFocusToOnQuickAdd)
									.WithCssClass("tw-nice-add-another"),
								})
							.WithCssClass("col-sm-12")
							.WithDataAwareness(new DataAwareChangeConfiguration
							{
								PropertyName = "ShowQuickAdd",
								Value = "On",
								Type = DataAwareChangeTypeEnum.Hide
							}),

							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100.WithAutoHeight(),
								new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(this.UseInsteadOfFastString)
									.Flex(90)
									.WithFireActionOnENTER("Save")
									.WithLabel(LabelConfiguration.TextOnly(this.NiceQuickAddLabelText))
									.WithOnESCDoQuickSet(new ParameterDictionary().AddTo("ShowQuickAdd", "Off")),

									ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100.WithAutoHeight(),
										new List<LayoutFieldConfiguration>
										{
											FieldConfiguration.Button("Save").Flex(10).WithCssClass("tw-nice-button btn-minier"),
											FieldConfiguration.Button("NewThing")
											.Flex(10)
											.WithCssClass("tw-nice-button btn-minier")
											.WithReturnAction(new ReturnActionConfiguration
											{
												ActionPropertyName ="Save",
												OnlyIfCondition = ReturnActionConditionEnum.NotEqual,
												OnlyIfPropertyName = JoinConcernPrimaryKeyName,
												OnlyIfValue = null
											}),
											FieldConfiguration.QuickSetButton("ShowQuickAdd", "Off", LabelConfiguration.IconOnly("tw-icon-cancel")).Flex(10).WithCssClass("tw-nice-button btn-minier"),
										})
										.WithCssClass("tw-quickadd-row-buttons"),
								})
							.WithDataAwareness(new DataAwareChangeConfiguration
							{
								PropertyName = "ShowQuickAdd",
								Value = "On",
								Type = DataAwareChangeTypeEnum.Show
							}),
						})
					};
					// AdjustNewForm runs last, so it receives any OverrideNewFormDataFields or
					// OverrideNewFormItems already applied.
					result = this.AdjustNewForm(fcresult);
				}

				return result;
			}
		}

		// View Links
		/// <summary>
		/// Clicking this should open a new Quick Add window.
		/// </summary>
		public virtual ViewLinkConfiguration NewThing
		{
			get
			{
				// Opens the join concern view in NEW mode in a window, with every parameter ("*")
				// listed as ignored and no selection required.
				return new ViewLinkConfiguration
				{
					ViewName = JoinConcernViewType,
					Command = "NEW",
					Label = LabelConfiguration.IconOnly("tw-icon-saveandnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Clicking this should open the join concern in Edit mode.
		/// </summary>
		public virtual ViewLinkConfiguration EditThing
		{
			get
			{
				// Both edit links open a window and need a selection; this one targets
				// JoinConcernViewType, while EditJoin targets MainViewType.
				return new ViewLinkConfiguration
				{
					ViewName = JoinConcernViewType,
					Command = "EDIT",
					Label = LabelConfiguration.IconOnly("tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequired()
				};
			}
		}

		/// <summary>
		/// Clicking this should open the Main View thingy associated with the join in Edit mode.
		/// </summary>
		public virtual ViewLinkConfiguration EditJoin
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = MainViewType,
					Command = "EDIT",
					Label = LabelConfiguration.IconOnly("tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequired()
				};
			}
		}


		public string PrimaryKeyName
		{
			get
			{
				if (this._primarykey_name == null)
				{
					// Activator.CreateInstance needs a public parameterless constructor on T and
					// throws MissingMethodException without one. Only the first entry of
					// PrimaryKeyNames is used.
					IGalsanexLinqObject currency_object_instance = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
					if (currency_object_instance != null)
					{
						string[] names = currency_object_instance.PrimaryKeyNames;
						if (names != null && names.Length > 0)
						{
							this._primarykey_name = names[0];
						}
					}
				}
				return this._primarykey_name;
			}
		}

		public string JoinConcernPrimaryKeyName
		{
			get
			{
				if (this._joinconcern_primarykey_name == null)
				{
					// Same lookup as PrimaryKeyName, applied to Tjoinconcern. Save, the grid data
					// fields and the NewThing return action all rely on this name to read and set
					// the selected concern key.
					IGalsanexLinqObject currency_object_instance = Activator.CreateInstance(typeof(Tjoinconcern)) as IGalsanexLinqObject;
					if (currency_object_instance != null)
					{
						string[] names = currency_object_instance.PrimaryKeyNames;
						if (names != null && names.Length > 0)
						{
							this._joinconcern_primarykey_name = names[0];
						}
					}
				}
				return this._joinconcern_primarykey_name;
			}
		}

		private CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey> MainViewObject
		{
			get
			{
				if (this._main_view == null)
				{
					// The as cast yields null for any type that is not a CrudViewBaseSimple with
					// these exact type arguments, and that null becomes the exception below. A
					// null MainViewType makes Activator throw ArgumentNullException first.
					this._main_view = Activator.CreateInstance(this.MainViewType) as CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey>;
					if (this._main_view == null)
					{
						throw new Exception("The MainViewType provided is not a ViewConfiguration: " + this.MainViewType.FullName);
					}
				}
				return this._main_view;
			}
		}

		public override MethodConfiguration GridMethodConfiguration
		{
			get
			{
				// Unless an override is given, the grid data comes from the main view's ForParent
				// state, which is found by name. When that property is absent or is not a
				// StateConfiguration, null is returned.
				MethodConfiguration override_method = this.OverrideGridMethodConfiguration;
				if (override_method != null) { return override_method; }
				PropertyInfo pi = this.MainViewObject.GetType().GetProperty("ForParent");
				if (pi != null)
				{
					StateConfiguration sc = pi.GetValue(this.MainViewObject, null) as StateConfiguration;
					if (sc != null)
					{
						return sc.Method;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// This and the following overrides return the main view's own values, so grid columns,
		/// labels, edit and new forms, save, delete and modification data match the main view. Each
		/// read goes through MainViewObject.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return this.MainViewObject.GridColumns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return this.MainViewObject.GridLabelText;
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return this.MainViewObject.GridInitialSort;
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				return this.MainViewObject.EditFormFields;
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return this.MainViewObject.EditFormTitle;
			}
		}

		public override MethodConfiguration EditMethodConfiguration
		{
			get
			{
				return this.MainViewObject.EditMethodConfiguration;
			}
		}

		public override StateConfiguration Edit
		{
			get
			{
				return this.MainViewObject.Edit;
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return this.MainViewObject.NewFormFields;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return this.MainViewObject.NewFormTitle;
			}
		}

		public override MethodConfiguration SaveMethodConfiguration
		{
			get
			{
				return this.MainViewObject.SaveMethodConfiguration;
			}
		}

		public override MethodConfiguration SaveNewMethodConfiguration
		{
			get
			{
				return this.MainViewObject.SaveNewMethodConfiguration;
			}
		}

		public override MethodConfiguration DeleteMethodConfiguration
		{
			get
			{
				return this.MainViewObject.DeleteMethodConfiguration;
			}
		}

		public override ActionConfiguration Delete
		{
			get
			{
				return this.MainViewObject.Delete;
			}
		}

		public override ViewLinkConfiguration ViewModificationData
		{
			get
			{
				return this.MainViewObject.ViewModificationData;
			}
		}
	}

	/// <summary>
	/// A simplified CrudViewBase that resolves its edit, save and delete behaviour by primary key.
	/// </summary>
	public abstract class CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey> : CrudViewBase<T, TFull, Tapplogic, Tdata>
		where T : GalsanexLinqObject<T, Tdata>
		where TFull : class, IGalsanexLinqObject
		where Tapplogic : GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapplogic>
		where Tdata : class
	{

		protected CrudViewBaseSimple() : base() { }

		// View Methods
		public override MethodConfiguration EditMethodConfiguration
		{
			get
			{
				// Binds Tapplogic's GetFull overload that takes a single TPrimaryKey parameter.
				return MethodConfiguration.MethodInvoke(GetAppLogicMethod("GetFull", new Type[] { typeof(TPrimaryKey) }));
			}
		}

		public override StateConfiguration Edit
		{
			get
			{
				// Maps the selected row's primary key property onto the PrimaryKeyID parameter, so
				// the invoked method receives the key under that name.
				string primary_key_name = this.GetPrimaryKeyName();
				return new StateConfiguration
				{
					PropertyName = "Edit",
					Command = "EDIT",
					LayoutCommand = "EDITFORM",
					Method = this.EditMethodConfiguration,
					OperatingOnTypes = new List<Type> { typeof(T) },
					Label = this.EditButtonLabel,
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					ParameterMapping = new ParameterMap(primary_key_name, "PrimaryKeyID"),
					Mask = "Loading...",
					SecureWith = this.GetSecureWith("EDIT")
				};
			}
		}

		public override MethodConfiguration SaveMethodConfiguration
		{
			get
			{
				// Each invocation goes through SaveMethodForwarding, which repeats the Update
				// lookup on every call.
				return MethodConfiguration.LambdaMethod(p =>
				{
					return this.SaveMethodForwarding(p);
				});
			}
		}

		/// <summary>
		/// Saves through Tapplogic's Update(PrimaryKeyID, Changes), which inserts the record when
		/// none has that key and updates it otherwise.
		/// </summary>
		protected object SaveMethodForwarding(ParameterDictionary p)
		{
			// Looks up Update(TPrimaryKey, ParameterDictionary) on Tapplogic and invokes it with
			// the whole parameter dictionary.
			return MethodConfiguration.MethodInvoke(GetAppLogicMethod("Update", new Type[] { typeof(TPrimaryKey), typeof(ParameterDictionary) })).Invoke(p);
		}

		public override MethodConfiguration SaveNewMethodConfiguration
		{
			get
			{
				// New records save through the same Update path as existing ones.
				return this.SaveMethodConfiguration;
			}
		}

		public override ActionConfiguration Save
		{
			get
			{
				string primary_key_name = this.GetPrimaryKeyName();

				// This is for when we need to update things like RelatedContacts et al.
				List<Type> operating_on = new List<Type> { typeof(T) };
				List<Type> additional = this.AdditionalSaveOperatingOnTypes;
				// Merges AdditionalSaveOperatingOnTypes after T and skips duplicates, so a null
				// list adds nothing and an additional list of {T, X} gives {T, X}.
				if (additional != null) { foreach (Type t in additional) { if (!operating_on.Contains(t)) { operating_on.Add(t); } } }

				return new ActionConfiguration
				{
					PropertyName = "Save",
					Command = "SAVE",
					Method = this.SaveMethodConfiguration,
					Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
					ParameterMapping = new ParameterMap(primary_key_name, "PrimaryKeyID"),
					CausesDataChange = true,
					OperatingOnTypes = operating_on,
					Mask = "Saving...",
					ResetDirty = true,
					Dirty = new DirtyConfiguration { DisableUntil = true },
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					HideWhenTransactional = true,
					SecureWith = this.GetSecureWith("EDIT")
				};
			}
		}

		/// <summary>
		/// Hook for subclasses whose save also changes other types; it returns null by default.
		/// </summary>
		public virtual List<Type> AdditionalSaveOperatingOnTypes { get { return null; } }

		public override MethodConfiguration DeleteMethodConfiguration
		{
			get
			{
				// Binds Tapplogic's Delete overload that takes a TPrimaryKey and a bool.
				return MethodConfiguration.MethodInvoke(GetAppLogicMethod("Delete", new Type[] { typeof(TPrimaryKey),typeof(bool) }));
			}
		}

		public override ActionConfiguration Delete
		{
			get
			{
				// Delete allows multiple selection, and it maps the primary key to PrimaryKeyID as
				// Edit and Save do.
				string primary_key_name = this.GetPrimaryKeyName();
				return new ActionConfiguration
				{
					PropertyName = "Delete",
					Command = "DELETE",
					Method = this.DeleteMethodConfiguration,
					Label = this.DeleteLabel,
					SecurityBehavior = SecurityBehaviorConfiguration.Disable(),
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					ParameterMapping = new ParameterMap(primary_key_name, "PrimaryKeyID"),
					OperatingOnTypes = new List<Type> { typeof(T) },
					CausesDataChange = true,
					Mask = "Deleting",
					Confirmation = this.DeleteConfirmation,
					SecureWith = this.GetSecureWith("DELETE")
				};
			}
		}

		public override ViewLinkConfiguration ViewModificationData
		{
			get
			{
				// Unlike Edit, Save and Delete, this link maps the key to a parameter named ID for
				// the IModifiableViewer view.
				ParameterMap map = new ParameterMap(this.GetPrimaryKeyName(), "ID");
				return new ViewLinkConfiguration
				{
					ViewName = typeof(IModifiableViewer),
					Command = "VIEW",
					Label = LabelConfiguration.TextAndIconAndQtip("Created and Modified Info", "tw-icon-creation", "View Created and Modified Information"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = map,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};
			}
		}

		#region Private Methods

		/// <summary>
		/// Creates a new instance of T on every call, unlike NiceOpenJoinCrudViewBase, which caches
		/// its key names. Any failure, including the missing key error below, is rethrown as a new
		/// Exception whose message adds the method and type name before the original message.
		/// </summary>
		private string GetPrimaryKeyName()
		{
			try
			{
				IGalsanexLinqObject currency_object_instance = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
				if (currency_object_instance != null)
				{
					string[] names = currency_object_instance.PrimaryKeyNames;
					if (names == null || names.Length == 0) { throw new Exception(typeof(T).Name + " does not have a [PrimaryKey] set!  Please set one; CrudViewBase requires it."); }
					return names[0];
				}
			}
			catch (Exception ex)
			{
				throw new Exception("An error occurred trying to GetPrimaryKeyName() on CrudViewBaseSimple for " + typeof(T).Name + ": " + ex.Message);
			}
			// This is reached only when an instance of T does not implement IGalsanexLinqObject.
			return null;
		}

		#endregion
	}
}
