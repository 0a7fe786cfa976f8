/*
 * Builds the admin view configuration for records that link a person to an inquiry, with a
 * relative type and a receive-communication flag. Most layouts start from a base configuration
 * (Grid, GridForm, New, NewForm, Delete) passed through RunAdjustment, then rename commands,
 * toolbar items and context-menu entries. Each state's LayoutCommand string must equal the
 * LayoutCommand of the form meant to render it. Three parallel families, scoped to a person, a
 * relative type or an inquiry, load rows through InquiryJoin.App lookups and swap generic commands
 * for scoped ones. Quick add hands off to PersonView and PersonViewQuick, and the nested NiceView
 * shows related people as an inline list with contact subviews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The generic arguments tie the view to the InquiryJoin model, its Full and App types, the
	/// tw_InquiryJoin data type and a Guid key. Members named by the base class (Grid, GridForm,
	/// New, NewForm, Delete, RunAdjustment) supply the starting configurations that the properties
	/// below reshape.
	/// </summary>
	public class InquiryJoinView : CrudViewBaseSimple<InquiryJoin, InquiryJoin.Full, InquiryJoin.App, Data.tw_InquiryJoin, Guid> {

		/// <summary>
		/// Person picked in the quick-add window. It is required and is searched remotely, with
		/// type-ahead off. A person created from the finder returns its PersonID, titled from first
		/// and last name. When the finder edits a person, the JSON map sends QuickPersonID across
		/// as PersonID.
		/// </summary>
		[DataField, Required]
		[PicklistField(ListWidth = 600, TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.Remote, FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", JITDisplayPropertyName = "PersonTitle", EmptyText = "start typing..", FinderEditMapJSON = "{\"QuickPersonID\":\"PersonID\"}", FinderType = typeof(PersonView))]
		public Guid QuickPersonID { get; set; }

        /// <summary>
        /// Gender is carried as data so the relation picklist below can read it through its
        /// DynamicPropertyName. The QuickAddForm reaction fills it in when a person is picked.
        /// </summary>
        [DataField]
        public string Gender { get; set; }

		/// <summary>
		/// Relation chosen in the quick-add window. It is nullable, so QuickAddSave may pass null
		/// on to the saved person. The combo list receives Gender as its dynamic property, so the
		/// relations offered can depend on the picked person's gender.
		/// </summary>
		[DataField, NiceName("Relation")]
		[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Combo, DynamicPropertyName = "Gender")]
		public Guid? QuickRelativeTypeID { get; set; }

		/// <summary>
		/// State that opens the QUICKADD window, rendered by the layout whose LayoutCommand is
		/// QUICKADDFORM (QuickAddForm below). Gender is in IgnoreParameters, so it is not taken
		/// from incoming parameters and the form reaction sets it instead.
		/// </summary>
		public StateConfiguration QuickAdd {
			get {
				return new StateConfiguration {
					Command = "QUICKADD",

					LayoutCommand = "QUICKADDFORM",

					Label = LabelConfiguration.TextAndIcon("Add related person", "tw-icon-addperson"),

					IgnoreParameters = new List<string> { "Gender" },

					Launch = new LaunchConfiguration {
						Type = LaunchType.Window
					},

					Method = MethodConfiguration.LambdaMethod(p => {
					    // The hosting inquiry arrives as InquiryID. If it is missing, the
					    // parameters go to PersonView unchanged.
					    var inquiryId = p.GetValueOr<Guid?>("InquiryID", null);

					    if (inquiryId.HasValue)
					    {
                            // Rewrites the inquiry as a generic parent reference, an id plus the
                            // inquiry's system class id. These are the ParentID and
                            // ParentSystemClassID fields that QuickAddForm lists among its data
                            // fields.
                            p["ParentID"] = inquiryId;
                            p["ParentSystemClassID"] = new Inquiry().GetSystemClassId();
					    }

						// Loading is delegated to the Method of PersonView's QuickAddNew state,
						// which is invoked with the adjusted parameter bag. Whatever it returns
						// becomes this state's data.
						return new PersonView().QuickAddNew.Method.Invoke(p);
					})

				};
			}
		}

		/// <summary>
		/// Save action for the quick-add window. It needs a selection and auto-selects the first
		/// record, clears the dirty flag, shows a mask and closes the window on success. Because
		/// both InquiryJoin and Inquiry are listed as operating types, a save marks both as
		/// changed.
		/// </summary>
		public ActionConfiguration QuickAddSave {
			get {
				return new ActionConfiguration {
					Command = "QUICKADDSAVE",

					Label = LabelConfiguration.TextAndIcon("Save And Close", "tw-icon-saveandclose"),

					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),

					ResetDirty = true,

					Mask = "Saving...",

					Close = true,

					CausesDataChange = true,

					OperatingOnTypes = new List<Type> { typeof(InquiryJoin), typeof(Inquiry) },

					Method = MethodConfiguration.LambdaMethod(p => {

						// Submitted values are copied onto a fresh PersonViewQuick through
						// ApplyTo. The relation is then copied across by hand, because the form
						// posts it as QuickRelativeTypeID while the quick person model holds it as
						// RelativeTypeID.
						var quickPerson = (PersonViewQuick)p.ApplyTo(new PersonViewQuick(false));

						quickPerson.RelativeTypeID = p.GetValueOr<Guid?>("QuickRelativeTypeID", null);

						// The save itself and its return value come from PersonViewQuick.Save.
						return quickPerson.Save();
					})
				};
			}
		}

		/// <summary>
		/// Variant of QuickAddSave that keeps the window working for the next entry. On success it
		/// switches back to the QUICKADD state instead of only closing.
		/// </summary>
		public ActionConfiguration QuickAddSaveAndAnother {
			get {
				// The QuickAddSave getter builds a new ActionConfiguration on every read, so the
				// changes below leave the plain save action untouched.
				var s = QuickAddSave;

				s.Command = "QUICKADDSAVEANOTHER";

				// After a successful save the view returns to QUICKADD, which loads a fresh blank
				// entry for the next person.
				s.OnSuccessChangeToCommand = "QUICKADD";

				s.Label = LabelConfiguration.TextAndIcon("Save And Add Another", "tw-icon-saveandnew");

				return s;
			}
		}

		/// <summary>
		/// Layout for the QUICKADD state, a 600 by 300 box. Its toolbar offers, in this order,
		/// save-and-another, save, and close.
		/// </summary>
		public LayoutConfiguration QuickAddForm {
			get {
				// DataFields lists every value the form sends and receives, including hidden ones.
				// ParentID and ParentSystemClassID come from QuickAdd, and Gender is filled by the
				// reaction. The visible Items show only QuickPersonID, QuickRelativeTypeID and
				// ReceiveCommunication.
				var form = new FormConfiguration {

					LayoutCommand = "QUICKADDFORM",

					DataFields = new List<string> { "ParentID", "ParentSystemClassID", "QuickPersonID", "RelativeTypeID", "ReceiveCommunication", "Gender" },

					Size = SizeConfiguration.Box(600, 300),

					FocusPropertyName = "Name",

					TopToolbar = new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action(nameof(QuickAddSaveAndAnother)),
						ToolbarItemConfiguration.Action(nameof(QuickAddSave)),
						ToolbarItemConfiguration.Action(nameof(Close))
					},

					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Picklist(nameof(QuickPersonID), "Name"),
						FieldConfiguration.Picklist(nameof(QuickRelativeTypeID), "Relation"),
						FieldConfiguration.Auto(nameof(ReceiveCommunication))
					},

					Reactions = new List<ReactionConfiguration> {
						new ReactionConfiguration {
							// The reaction runs whenever QuickPersonID changes. It returns an
							// object whose Gender is merged into the form, which in turn
							// re-filters the relation picklist.
							Trigger = new ReactionTriggerConfiguration {
								PropertyNames = new List<string> { "QuickPersonID" }
							},

							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Get Person", p => {
								// The picked id is read as a string. An empty or absent value
								// produces no reaction result.
								var i = p.GetValueOr<string>("QuickPersonID", null);
								
								if (string.IsNullOrEmpty(i))
									return null;

								// A malformed Guid string makes the Guid constructor throw. The
								// empty catch turns that, and any other exception in this block,
								// into a null result instead of an error.
								try {
									var g = new Guid(i);

									var person = Person.Get(g);

									var gender = person.Gender;

									// A person with no stored gender is reported as F. For
									// example, a person whose Gender is "" yields { Gender = "F"
									// }.
									if (string.IsNullOrEmpty(gender))
										gender = "F";

									if (person != null)
										return new { Gender = gender };
								} catch { }

								return null;
							})
						}
					}

				};

				return form;
			}
		}

		/// <summary>
		/// Opens the selected row's person in PersonView's EDIT command, in a 1000 by 800 window,
		/// and flags a data change when that window finishes. TemplateID and MetaDataGroupID are in
		/// IgnoreParameters, so they are not taken from the grid context.
		/// </summary>
		public ViewLinkConfiguration EditPerson {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(PersonView),
					Command = "EDIT",
					CausesDataChange = true,
					Launch = new LaunchConfiguration { Type = LaunchType.Window, Size = SizeConfiguration.Box(1000, 800) },
					Label = LabelConfiguration.TextAndIcon("Edit Person Information", "tw-icon-editperson"),
					IgnoreParameters = new List<string> { "TemplateID", "MetaDataGroupID" },
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Read-only quick look at the selected row's person through PersonView's QUICKVIEW
		/// command. The button is enabled only while a row is selected.
		/// </summary>
		public ViewLinkConfiguration PersonQuickView {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(PersonView),
					Command = "QUICKVIEW",
					Label = LabelConfiguration.TextAndIcon("Quick View Related Person", "tw-icon-quick-view"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens PersonView's QUICKADD command in a window without requiring a selection.
		/// AdjustGridForm renames the grid's New button to this link.
		/// </summary>
		public ViewLinkConfiguration PersonQuickAdd {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(PersonView),
					Command = "QUICKADD",
					Label = LabelConfiguration.TextAndIcon("Add Related Person", "tw-icon-addperson"),
					Launch = LaunchConfiguration.Window
				};
			}
		}

		/// <summary>
		/// Column set for the main grid. ID columns get width 0, while the title columns are 200
		/// wide and carry the visible text. The optional third value is a header label; for
		/// example, PersonTitle is shown as Name and ReceiveCommunication as Communicate.
		/// </summary>
		public override List<GridColumnConfiguration> OverrideGridColumns {
			get {
				var s = new ColumnSetup {
					{ nameof(InquiryJoin.Full.InquiryID), 0 },
					{ nameof(InquiryJoin.Full.InquiryJoinID), 0  },
					{ nameof(InquiryJoin.Full.InquiryTitle), 200},
					{ "PersonTitle", 200, "Name"},
					{ nameof(InquiryJoin.Full.PersonID), 0 },
					{ "RelativeTypeTitle", 200, "Relation" },
					{ nameof(InquiryJoin.Full.ReceiveCommunication), 100, "Communicate" },
				};
				return s;
			}
		}

		/// <summary>
		/// Reshapes the default grid toolbar in place. Several steps find items by PropertyName, so
		/// their order matters: the Edit relabel keeps the name Edit, which lets EditPerson be
		/// inserted after it. The New item must be renamed to PersonQuickAdd before PersonQuickView
		/// can be placed in front of it.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration grid) {

			grid.TopToolbar.ChangeBy(
				item => item.PropertyName == "Edit",
				item => item.WithLabel(LabelConfiguration.TextAndIcon("Edit Relationship", "tw-icon-editrelationship")));

			grid.TopToolbar.InsertAfter(
				x => x.PropertyName == "Edit",
				ToolbarItemConfiguration.Action(nameof(EditPerson)));

			grid.TopToolbar.ChangeBy(
				item => item.PropertyName == "Delete",
				item => item.WithLabel(LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove")));

			// Removes every menu-type toolbar item, so the toolbar is left with plain buttons
			// only.
			grid.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.Menu); // No more insert menu.

			// Turns the generic New button into the PersonQuickAdd link.
			grid.TopToolbar.ChangeBy(
				item => item.PropertyName == "New",
				item => {
					item.PropertyName = nameof(PersonQuickAdd);
					// Maps the grid's InquiryID to ParentID and its SystemClassID to
					// ParentSystemClassID. These are the same parent keys the QuickAdd state sets
					// for PersonView.
					item.Map = new ParameterMap().AddTo("InquiryID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
					item.Label = LabelConfiguration.TextAndIcon("Add Related Person", "tw-icon-addperson");
					return item;
				});

			// Matches the PropertyName assigned in the previous step. If no New item existed, no
			// PersonQuickAdd item exists either, and nothing is inserted.
			grid.TopToolbar.InsertBefore(
				item => item.PropertyName == nameof(PersonQuickAdd),
				ToolbarItemConfiguration.Action(nameof(PersonQuickView))
				.WithLabel(LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view")));

			return grid;
		}

		/// <summary>
		/// Edit-form item adjustments, applied in a chain. The PersonID field is shown through the
		/// template {{PersonTitle}}, so it displays a name instead of a Guid. Vertical containers
		/// are dropped, along with the items named HeaderForEdit and RelationTypeID.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) {
			return Fields
				.ChangeBy(
					"PersonID",
					x => (x as FieldConfiguration).WithTemplate("{{PersonTitle}}"))
				.RemoveBy(x => x is ContainerConfiguration && (x as ContainerConfiguration).ContainerType == ContainerType.Vertical)
				.RemoveBy("HeaderForEdit")
				.RemoveBy("RelationTypeID");
		}

        /// <summary>
        /// Adds Gender to the edit form's data fields so it is sent along with the record data.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo(nameof(Gender));
        }
        #region JoinView BoilerPlate

        /// <summary>
        /// Plain new form resized to 400 by 160 with a descriptive label. SaveAndContinue is
        /// removed from the toolbar, and SaveAndNew is placed first with a person-specific label.
        /// </summary>
        public override LayoutConfiguration NewForm {
			get {
				var s = base.NewForm;

				s.Label = LabelConfiguration.TextOnly("Adding a new Related Person to the inquiry.");

				s.Size = SizeConfiguration.Box(400, 160);

				s.TopToolbar.RemoveBy(item => item.PropertyName == nameof(SaveAndContinue));

				s.TopToolbar.Insert(0,
					ToolbarItemConfiguration.Action(nameof(SaveAndNew)).WithLabel(
						LabelConfiguration.TextAndIcon("Save and Add Another Person",
						"tw-icon-saveandnewperson")));

				return s;
			}
		}

		/// <summary>
		/// Run this against the layout configuration returned by `ForInquiry` for a mini-grid on the Inquiry form.
		/// </summary>
		public LayoutConfiguration ChangeForInquiryForm(LayoutConfiguration layout) {
			// Set the double-click.
			var grid = layout.Items.GetFirstGrid();
			// GetFirstGrid may find no grid in the layout, and in that case the double-click
			// setting is skipped.
			if(grid != null)
			{
				// Double-clicking a row opens the related person's edit window instead of the join
				// record.
				grid.DoubleClickPropertyName = nameof(EditPerson);
			}

			// Change the add button.
			layout.TopToolbar.ChangePropertyName(nameof(PersonQuickAdd), nameof(InquiryJoinView.QuickAdd));

			// Remove the edit button.
			layout.TopToolbar.RemoveBy(nameof(EditForInquiryForm));

			// remove extra divider.
			layout.TopToolbar = layout.TopToolbar.Cleanup();

			return layout;
		}

		/// <summary>
		/// Run this against the layout configuration returned by `ForPersonForm` for a mini-grid on the Person form.
		/// </summary>
		public LayoutConfiguration ChangeForPersonForm(LayoutConfiguration form) {
			// Remove the new button.
			form.TopToolbar.RemoveBy(nameof(QuickAdd));
			// The generic New item is removed as well as QuickAdd, because either may be on the
			// toolbar depending on earlier adjustments.
			form.TopToolbar.RemoveBy("New");

			// Remove those extra buttons.
			form.TopToolbar.RemoveBy(nameof(EditForPersonForm));
			// These links target the person, and on a person's own form that person is the
			// context, so they are removed.
			form.TopToolbar.RemoveBy(nameof(PersonQuickAdd));
			form.TopToolbar.RemoveBy(nameof(PersonQuickView));
			form.TopToolbar.RemoveBy(nameof(EditPerson));

			// Inserted at index 0 so the inquiry edit button is the first toolbar item.
			form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(EditForInquiryForm)));

			return form;
		}
		#endregion

		/// <summary>
		/// Primary key. A new Guid is generated for each new record, and the field is hidden and
		/// disabled in forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Inquiry Join")]
		[Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid InquiryJoinID { get; set; }

		/// <summary>
		/// Required inquiry foreign key. The ForeignKey attribute names InquiryTitle as the
		/// property that carries its display title.
		/// </summary>
		[PicklistField(PicklistName = typeof(Inquiry.InquiryPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(Inquiry), "InquiryType", "InquiryTitle", "Inquiry")]
		[IsRequired]
		[NiceName("Inquiry")]
		[Sortable, DataField, DoNotEncode]
		public virtual Guid InquiryID { get; set; }

		/// <summary>
		/// Display title for InquiryID, used by grid columns and searches.
		/// </summary>
		[DataField, Sortable, Searchable, NiceName("Inquiry")]
		public string InquiryTitle { get; set; }

		/// <summary>
		/// Required person foreign key, picked through a remote search. PersonTitle provides the
		/// display text for the field.
		/// </summary>
		[PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Remote, JITDisplayPropertyName = "PersonTitle", EmptyText = "Start typing person's name")]
		[ForeignKey(typeof(Person), (string)null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable, DataField, DoNotEncode]
		public virtual Guid PersonID { get; set; }

		/// <summary>
		/// Display title for PersonID, used by grid columns, the edit template and searches.
		/// </summary>
		[DataField, Sortable, Searchable, NiceName("Person")]
		public string PersonTitle { get; set; }

		/// <summary>
		/// Relative type foreign key. It is marked required although its type is nullable. The
		/// combo list is filtered by PersonID through DynamicPropertyName.
		/// </summary>
		[IsRequired]
		[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Combo, DynamicPropertyName = "PersonID")]
		[ForeignKey(typeof(RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
		[NiceName("Relative Type")]
		[Sortable, DataField, DoNotEncode]
		public virtual Guid? RelativeTypeID { get; set; }

		/// <summary>
		/// Display title for RelativeTypeID.
		/// </summary>
		[DataField, Sortable, Searchable, NiceName("Relative Type")]
		public string RelativeTypeTitle { get; set; }

		/// <summary>
		/// Defaults to true on new records and is displayed as Yes, No or unknown.
		/// </summary>
		[NiceName("Receive Communication")]
		[Sortable, DataField, DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool ReceiveCommunication { get; set; }

		/// <summary>
		/// Creation timestamp, set to the current time for new records and read-only in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable, DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Modification timestamp, also initialised to now and read-only in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable, DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Grid state that lists the joins for one person. Rows come from
		/// InquiryJoin.App.GetByPersonID, and PersonID is used to match the operating type.
		/// LayoutCommand FORPERSONFORM pairs this state with ForPersonForm.
		/// </summary>
		public virtual StateConfiguration ForPerson {
			get {
				var s = RunAdjustment(Grid);
				s.Command = "FORPERSON";
				s.LayoutCommand = "FORPERSONFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(InquiryJoin.App), "GetByPersonID");
				s.OperatingOnTypeMatchPropertyName = "PersonID";
				// When OperatingOnTypes already holds a list that lacks Inquiry, Inquiry is
				// appended to that same list, so changes to inquiries also concern this state.
				var types = s.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(Inquiry)))
					types.Add(typeof(Inquiry));
				return s;
			}
		}

		/// <summary>
		/// Grid layout for the person-scoped list. Every row shares one person, so the PersonTitle
		/// column is removed. Delete and Edit commands are redirected to the person-specific
		/// variants, and the label is replaced.
		/// </summary>
		public virtual LayoutConfiguration ForPersonForm {
			get {
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORPERSONFORM";
				// Only grid items are changed. Each grid's context menu, double-click and columns
				// are rewritten for the person scope.
				form.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("PersonTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForPerson";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForPersonForm";
					// The Edit entry is still called Edit when it is looked up, so the new
					// EditForPersonForm entry lands right after it. The retitle that follows
					// matches only the original entry, because the inserted one has a different
					// PropertyName.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPersonForm", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForPerson");
				// A default sort is applied only when the base layout has none, so an explicit
				// InitialSort is never overwritten.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				// Places the EditForPersonForm button before the existing Edit button.
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
				form.Label = LabelConfiguration.TextOnly("Inquiry Joins");
				// The bottom toolbar may be absent. When it is present, its Tree item is removed.
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Focus moves to the first focusable item of the adjusted layout, so it is
				// computed after all item changes.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Header template rendered within the __view context at the top of NewForPersonForm.
		/// </summary>
		[TemplateField]
		public string NewForPersonTemplate {
			get {
				return "<div class='tw-info-header'> <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New-record state scoped to a person, paired with NewForPersonForm through its
		/// LayoutCommand. Its label keeps only the add icon and has no text.
		/// </summary>
		public virtual StateConfiguration NewForPerson {
			get {
				var s = RunAdjustment(New);
				s.Command = "NEWFORPERSON";
				s.LayoutCommand = "NEWFORPERSONFORM";
				s.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// New form scoped to a person. The PersonID field is dropped, and a header template is
		/// inserted at index 0. InquiryJoinID is wrapped in an anchor-layout field set with a
		/// find-or-create caption.
		/// </summary>
		public virtual LayoutConfiguration NewForPersonForm {
			get {
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORPERSONFORM";
				form.Items.RemoveBy("PersonID");
				// The label text is a format string with two placeholders, {0} and {1}.
				form.Label.Text = "Add {0} to {1}";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForPersonTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == "InquiryJoinID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Inquiry Join or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("InquiryJoinID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// The SaveNewAndContinue button becomes SaveNewAndNew, and SetEnter binds the
				// Enter key to that renamed action.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Delete action relabelled Remove under the DELETEFORPERSON command. The grid toolbar and
		/// context menu of ForPersonForm point to this action by name.
		/// </summary>
		public virtual ActionConfiguration DeleteForPerson {
			get {
				var s = RunAdjustment(Delete);
				s.Command = "DELETEFORPERSON";
				s.Label.Text = "Remove";
				return s;
			}
		}

		/// <summary>
		/// Edits the selected row's person in PersonView's EDIT window. ForPersonForm uses it for
		/// double-click and as the extra toolbar and context-menu entry.
		/// </summary>
		public virtual ViewLinkConfiguration EditForPersonForm {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(PersonView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Creates a new person through PersonView. The * entry in IgnoreParameters is used so that
		/// no context values are passed to the new form.
		/// </summary>
		public virtual ViewLinkConfiguration NewPersonForPerson {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(PersonView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Same pattern as ForPerson, scoped to a relative type. Rows come from
		/// GetByRelativeTypeID, RelativeTypeID is used for matching, and the state is paired with
		/// ForRelativeTypeForm.
		/// </summary>
		public virtual StateConfiguration ForRelativeType {
			get {
				var s = RunAdjustment(Grid);
				s.Command = "FORRELATIVETYPE";
				s.LayoutCommand = "FORRELATIVETYPEFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(InquiryJoin.App), "GetByRelativeTypeID");
				s.OperatingOnTypeMatchPropertyName = "RelativeTypeID";
				// As in ForPerson, Inquiry is appended to an existing OperatingOnTypes list that
				// lacks it.
				var types = s.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(Inquiry)))
					types.Add(typeof(Inquiry));
				return s;
			}
		}

		/// <summary>
		/// Same changes as ForPersonForm, but the RelativeTypeTitle column is dropped and the
		/// commands point to the relative-type variants.
		/// </summary>
		public virtual LayoutConfiguration ForRelativeTypeForm {
			get {
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORRELATIVETYPEFORM";
				form.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("RelativeTypeTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForRelativeType";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForRelativeTypeForm";
					// Inserted after the original Edit entry while it is still named Edit, so it
					// comes before the retitle step below.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForRelativeTypeForm", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForRelativeType");
				// Keeps any InitialSort already present and otherwise applies the default sort.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForRelativeTypeForm"));
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForRelativeType");
				form.Label = LabelConfiguration.TextOnly("Inquiry Joins");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Recomputed after all changes so that focus lands on a field that still exists.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Header rendered within the __view context, showing its Title, at the top of
		/// NewForRelativeTypeForm.
		/// </summary>
		[TemplateField]
		public string NewForRelativeTypeTemplate {
			get {
				return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New-record state scoped to a relative type. It is paired with NewForRelativeTypeForm and
		/// has an icon-only label.
		/// </summary>
		public virtual StateConfiguration NewForRelativeType {
			get {
				var s = RunAdjustment(New);
				s.Command = "NEWFORRELATIVETYPE";
				s.LayoutCommand = "NEWFORRELATIVETYPEFORM";
				s.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// New form scoped to a relative type. It drops the RelativeTypeID field and otherwise
		/// mirrors NewForPersonForm.
		/// </summary>
		public virtual LayoutConfiguration NewForRelativeTypeForm {
			get {
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORRELATIVETYPEFORM";
				form.Items.RemoveBy("RelativeTypeID");
				form.Label.Text = "Add {0} to {1}";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForRelativeTypeTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == "InquiryJoinID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Inquiry Join or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("InquiryJoinID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// Renames the save-and-continue button to SaveNewAndNew and makes Enter trigger
				// it.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Delete action for the relative-type list, under the DELETEFORRELATIVETYPE command with
		/// the label Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForRelativeType {
			get {
				var s = RunAdjustment(Delete);
				s.Command = "DELETEFORRELATIVETYPE";
				s.Label.Text = "Remove";
				return s;
			}
		}

		/// <summary>
		/// Opens RelativeTypeView's EDIT window for the selected row, so the target is the relative
		/// type, not the join record.
		/// </summary>
		public virtual ViewLinkConfiguration EditForRelativeTypeForm {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(RelativeTypeView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Relative Type", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens RelativeTypeView's NEW window and ignores every incoming parameter through the *
		/// entry.
		/// </summary>
		public virtual ViewLinkConfiguration NewRelativeTypeForRelativeType {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(RelativeTypeView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Relative Type", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Grid state scoped to an inquiry. Rows come from GetByInquiryID, InquiryID is used for
		/// matching, and the state is paired with ForInquiryForm through FORINQUIRYFORM.
		/// ChangeForInquiryForm is meant to run on the layout this produces.
		/// </summary>
		public virtual StateConfiguration ForInquiry {
			get {
				var s = RunAdjustment(Grid);
				s.Command = "FORINQUIRY";
				s.LayoutCommand = "FORINQUIRYFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(InquiryJoin.App), nameof(InquiryJoin.App.GetByInquiryID));
				s.OperatingOnTypeMatchPropertyName = "InquiryID";
				// Inquiry is appended to an existing OperatingOnTypes list that lacks it, as in
				// the other scoped states.
				var types = s.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(Inquiry)))
					types.Add(typeof(Inquiry));
				return s;
			}
		}

		/// <summary>
		/// Inquiry-scoped grid layout. It drops the InquiryTitle column, redirects Delete and Edit
		/// to the inquiry variants and takes the label Using this Inquiry.
		/// </summary>
		public virtual LayoutConfiguration ForInquiryForm {
			get {
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORINQUIRYFORM";
				form.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("InquiryTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForInquiry";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForInquiryForm";
					// Adds the EditForInquiryForm menu entry right after the original Edit entry,
					// before that entry is retitled.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForInquiryForm", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForInquiry");
				// The default sort is applied only when the base form has no InitialSort.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForInquiryForm"));
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForInquiry");
				form.Label = LabelConfiguration.TextOnly("Using this Inquiry");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Focus is chosen from the final item list.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Header within the __view context, showing InquiryType, for NewForInquiryForm.
		/// </summary>
		[TemplateField]
		public string NewForInquiryTemplate {
			get {
				return "<div class='tw-info-header'> <b>{{#with __view}}{{InquiryType}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New-record state scoped to an inquiry. It is paired with NewForInquiryForm and has an
		/// icon-only label.
		/// </summary>
		public virtual StateConfiguration NewForInquiry {
			get {
				var s = RunAdjustment(New);
				s.Command = "NEWFORINQUIRY";
				s.LayoutCommand = "NEWFORINQUIRYFORM";
				s.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// New form scoped to an inquiry. It removes the InquiryID field, adds the header template
		/// first and wraps InquiryJoinID in a find-or-create field set.
		/// </summary>
		public virtual LayoutConfiguration NewForInquiryForm {
			get {
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORINQUIRYFORM";
				form.Items.RemoveBy("InquiryID");
				form.Label.Text = "Add {0} to {1}";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForInquiryTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == "InquiryJoinID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Inquiry Join or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("InquiryJoinID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// SaveNewAndContinue becomes SaveNewAndNew, and the Enter key is bound to it.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Delete action for the inquiry list, under the DELETEFORINQUIRY command with the label
		/// Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForInquiry {
			get {
				var s = RunAdjustment(Delete);
				s.Command = "DELETEFORINQUIRY";
				s.Label.Text = "Remove";
				return s;
			}
		}

		/// <summary>
		/// Opens InquiryView's EDIT window for the selected row. EditFormFields places it as a
		/// button, and ChangeForPersonForm puts it first on the toolbar.
		/// </summary>
		public virtual ViewLinkConfiguration EditForInquiryForm {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(InquiryView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Inquiry", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens InquiryView's NEW window, and the * entry ignores all incoming parameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewInquiryForInquiry {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(InquiryView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Inquiry", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Default grid columns. Every ID is given width 0, and visible width goes to the inquiry,
		/// person and relation titles and to the communication flag.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var columns = new FastColumnList {
					{ "InquiryJoinID", 0 },
					{ "InquiryTitle", 200 },
					{ "InquiryID", 0 },
					{ "PersonTitle", 120 },
					{ "PersonID", 0 },
					{ "RelativeTypeTitle", 120 },
					{ "RelativeTypeID", 0 },
					{ "ReceiveCommunication", 180 }
				};
				return columns;
			}
		}

		public override string GridLabelText => "Inquiry Joins";

		/// <summary>
		/// Grids start sorted by inquiry title in ascending order. The scoped forms keep this
		/// unless they already have a sort.
		/// </summary>
		public override SortBy GridInitialSort => new SortBy { PropertyName = "InquiryTitle", Direction = SortDirection.Ascending };

		public override string EditFormTitle => "Edit relationship with Inquiry ";

		/// <summary>
		/// Header for the edit form, built from the parent class title, the record title and the
		/// inquiry title.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit {
			get {
				return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{Title}}</b><br/><br/>Inquiry:&nbsp;&nbsp;<b>{{InquiryTitle}}</b></div>";
			}
		}

		/// <summary>
		/// Edit-form items are built from the new-form items. OverrideNewFormItems is used when it
		/// is not null, otherwise the adjusted NewFormFields. Both inserts target index 0, so the
		/// header ends up above the button row. With the default NewFormFields the order becomes
		/// header, buttons, PersonID, RelativeTypeID, ReceiveCommunication, then the InquiryJoinID
		/// field set.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// A 70-high row holding two buttons, EditForForm and EditForInquiryForm. Each
				// requires a selection and auto-selects the first record.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(
					SizeConfiguration.Anchor95AndHeight(70),
					new List<LayoutFieldConfiguration> {
						FieldConfiguration.Button("EditForForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						FieldConfiguration.Button(nameof(EditForInquiryForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
					}));

				fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));

				// The inquiry cannot be changed in the edit form, so its field is removed after
				// the new-form items are copied.
				fields.RemoveBy("InquiryID");

				// Appended last, so it follows all other fields.
				fields.Add(GetModifiableFieldset("InquiryJoinID"));

				return fields;
			}
		}

		/// <summary>
		/// Starts from NewFormAdditionalDataFields and adds each audit and title name not already
		/// present. With the current single InquiryJoinID entry the result has eight names, and any
		/// duplicates are skipped.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var fields = NewFormAdditionalDataFields.ToList();

				foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "InquiryTitle", "PersonTitle", "RelativeTypeTitle" }) {
					if (!fields.Contains(name))
						fields.Add(name);
				}

				return fields.ToArray();
			}
		}

		public override string NewFormTitle => "Add relationship with Inquiry ";

		/// <summary>
		/// The base field list for new records. EditFormFields reuses this list, through
		/// AdjustNewFormItems or OverrideNewFormItems, as its own starting point.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get {
				return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("InquiryID"),
					FieldConfiguration.Auto("PersonID"),
					FieldConfiguration.Auto("RelativeTypeID"),
					FieldConfiguration.Auto("ReceiveCommunication")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields => new[] { "InquiryJoinID" };

		public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

		/// <summary>
		/// Base delete action with a removal mask. The scoped delete actions start from this
		/// property through RunAdjustment.
		/// </summary>
		public override ActionConfiguration Delete {
			get {
				var s = base.Delete;
				s.Mask = "Removing...";
				return s;
			}
		}


        /// <summary>
        /// Compact view of the same join records. The self-referencing last generic argument names
        /// this nested type. It adds quick-add fields for new or existing persons and addresses,
        /// plus extra fields alongside the join fields.
        /// </summary>
        public class NiceView : NiceCrudViewBase<InquiryJoin, InquiryJoin.Full, InquiryJoin.App, Data.tw_InquiryJoin, Guid, InquiryJoinView.NiceView> {

			/// <summary>
			/// The getter returns New on every read and the setter discards the value. Because of
			/// this, the quick-add radio group's first item value, and so its selected default, is
			/// New.
			/// </summary>
			[DataField]
			public string PersonChoice {
				get { return "New"; }
				set { }
			}

			[DataField]
			public string PersonTitle { get; set; }

			/// <summary>
			/// System class id of Person, computed on each read. The subview parameter maps in
			/// GridForm pass it as ParentSystemClassID alongside PersonID.
			/// </summary>
			[DataField]
			public int PersonSystemClassID {
				get { return new Person().GetSystemClassId(); }
				set { }
			}

			/// <summary>
			/// Used when PersonChoice is Existing. It is marked required although its type is
			/// nullable.
			/// </summary>
			[DataField, Required]
			public Guid? ExistingPersonID { get; set;}

			/// <summary>
			/// Relation for the quick-added person. The combo list receives Gender as its dynamic
			/// property.
			/// </summary>
			[DataField, Required, NiceName("Relation")]
			[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), DynamicPropertyName = "Gender", Mode = PicklistMode.Combo)]
			public Guid QuickRelativeTypeID { get; set; }

			[DataField, NiceName("Phone Number")]
			public string QuickPhoneNumber { get; set; }

			/// <summary>
			/// Set by QuickAdd on the second model only. It controls whether the UsePrimary
			/// checkbox is shown.
			/// </summary>
			[DataField]
			public bool ShowUsePrimary { get; set; }

			[DataField, NiceName("Use Primary Guardian's Address")]
			public bool UsePrimary { get; set; }

			[DataField, NiceName("Email")]
			public string QuickEmail { get; set; }

			/// <summary>
			/// Address fields are at most 50 characters, default to empty and are
			/// similarity-checked.
			/// </summary>
			[DataField, NiceName("Address Line 1")]
			[StringLength(50)]
			[NewValue("")]
			[Searchable, DoNotEncode, Sortable, IsRequired]
			[SimilarityCheck]
			public virtual string Address1 { get; set; }
			
			[DataField, NiceName("Address Line 2")]
			[StringLength(50)]
			[NewValue("")]
			[Searchable, DoNotEncode, Sortable]
			[SimilarityCheck]
			public virtual string Address2 { get; set; }
			
			[DataField, NiceName("City")]
			[StringLength(50)]
			[NewValue("")]
			[Searchable, DoNotEncode, Sortable, IsRequired]
			[SimilarityCheck]
			public virtual string City { get; set; }
			
			/// <summary>
			/// Region list filtered by CountryCode. Values that are not in the list are allowed.
			/// </summary>
			[DataField, NiceName("Region / State")]
			[StringLength(50)]
			[NewValue("")]
			[Searchable, DoNotEncode, Sortable]
			[SimilarityCheck]
			[PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = nameof(CountryCode), Mode = PicklistMode.Combo)]
			public virtual string Region { get; set; }
			
			[DataField, NiceName("Zip / Postal Code")]
			[StringLength(20)]
			[NewValue("")]
			[Searchable, DoNotEncode, Sortable]
			[SimilarityCheck]
			public virtual string PostalCode { get; set; }
			
			/// <summary>
			/// Reads return the CompanyCountry client setting, or US when that setting returns
			/// null. The setter ignores input, so the value cannot be changed through this
			/// property.
			/// </summary>
			[DataField, NiceName("Country")]
			[StringLength(10)]
			[NewValue("US")]
			[Searchable, DoNotEncode, Sortable]
			[WorldCountryPickList]
			public virtual string CountryCode { 
				get {
					return ClientSettings.CompanyCountry.GetValue() ?? "US";
				}
				set {
				}
			}

			/// <summary>
			/// Reads are fixed at New, so the address radio group starts on New Household Address.
			/// </summary>
			[DataField, NiceName("Add an address")]
			public string AddressChoice {
				get { return "New"; }
				set { }
			}

			/// <summary>
			/// Existing address picked by remote search with the finder turned off. It is used when
			/// AddressChoice is Existing.
			/// </summary>
			[DataField]
			[PicklistField(PicklistName = typeof(Address.AddressPickList), DisableFinder = true, Mode = PicklistMode.Remote)]
			public Guid? ExistingAddressID { get; set;}

			/// <summary>
			/// NiceView grid rows load through the same inquiry lookup that the ForInquiry state
			/// uses.
			/// </summary>
			public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(InquiryJoin.App), nameof(InquiryJoin.App.GetByInquiryID));

			/// <summary>
			/// An unstyled form containing a single inline list. It listens for data changes and
			/// ignores dirty state. DataFields keeps hidden keys, relation fields, the
			/// doEditRelationType toggle and PersonSystemClassID available to each row.
			/// </summary>
			public override LayoutConfiguration GridForm {
				get {
					var form = new FormConfiguration {
						LayoutCommand = "GRIDFORM",

						Label = LabelConfiguration.TextOnly("Related People"),

						ListenForDataChanges = true,

						DataFields = new List<string> {
							nameof(InquiryJoinID),
							nameof(InquiryID),
							nameof(PersonID),
							"RelationTypeID",
							nameof(PersonTitle),
							"RelationTypeTitle",
							"doEditRelationType",
							nameof(PersonSystemClassID)
						},

						Unstyled = true,

						CssClass = "tw-nice-view-border",

						IgnoreDirty = true,

						PaddingLeft = 10,

						HeaderCssClass = "tw-nice-section-header",

						Items = new List<LayoutFieldConfiguration> {
							
							new InlineListConfiguration {
								// Each list entry shows, in order: a display row, an inline
								// relation editor, an email/phone subview row and an address/tag
								// subview row. The list shows its empty template when there are no
								// rows.
								DontAttachDefaultStyles = true,
								Size = SizeConfiguration.Anchor100.WithAutoHeight(),
								EmptyTemplate = "<div style=\"height: 40px;padding: 10px\">No Related People to display.</div>",
								CssClass = "tw-inquiry-list-wrapper",

								Items = new List<LayoutFieldConfiguration> {

									ContainerConfiguration.Horizontal(
										SizeConfiguration.Anchor100,
										new List<LayoutFieldConfiguration> {
												Fast.Fields.Template
												.Clickable("doEditRelationType", "On", true, "RelationTypeID", MakeRegularTextString("<strong>{{RelationTypeTitle}}</strong>&nbsp;&nbsp;{{PersonTitle}}"))
												.WithSize(SizeConfiguration.FlexValue(20)).WithCssClass("tw-nice-related-person"),

												FieldConfiguration.Button(nameof(this.EditPerson)).Flex(8)
												.WithSelection(SelectionConfiguration.IsRequired())
												.WithLabel(LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit this related person.")).WithCssClass("tw-nice-button btn-minier"),

												FieldConfiguration.Button(nameof(this.Delete)).Flex(8)
												.WithSelection(SelectionConfiguration.IsRequired())
												.WithLabel(LabelConfiguration.IconAndQtip("tw-icon-delete", "Remove this related person."))
												.WithCssClass("tw-nice-button btn-minier")

										}).WithCssClass("tw-nice-related-header-wrapper")
										.WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.HideOnValue, PropertyName = "doEditRelationType", Value = "On" }),
									
									Fast.Horizontal.Clickable(
										"doEditRelationType",
										"On",
										false,
										"Off",
										true,
										"Save",
										new[] { nameof(InquiryJoinID), "RelationTypeID" },
										new List<LayoutFieldConfiguration> {

											FieldConfiguration.Auto("RelationTypeID").Flex(4).WithCssClass("tw-nice-related-edit-type"),

											FieldConfiguration.TemplateField(MakeRegularTextString("{{PersonTitle}}")).Flex(8)

										}, 2).WithCssClass("tw-nice-edit-related-wrapper"),

									(new Fast.Horizontal(new Fast.Fields.Horizontal {
										SubviewConfiguration.Simple("Email addresses", typeof(EmailAddressView.NiceView), "NICE", new ParameterMap(nameof(InquiryJoin.Full.PersonID), nameof(EmailAddress.Full.ParentID)).AddTo(nameof(PersonSystemClassID), nameof(EmailAddress.Full.ParentSystemClassID))).WithSize(SizeConfiguration.AutoHeighted()),
										SubviewConfiguration.Simple("Phone Numbers", typeof(PhoneNumberJoinView.NiceView), "NICE", new ParameterMap(nameof(InquiryJoin.Full.PersonID), nameof(PhoneNumberJoin.Full.ParentID)).AddTo(nameof(PersonSystemClassID), nameof(PhoneNumberJoin.Full.ParentSystemClassID))).WithSize(SizeConfiguration.AutoHeighted())
									})).WithSize(SizeConfiguration.Anchor100.WithAutoHeight()),

									(new Fast.Horizontal(new Fast.Fields.Horizontal {
										SubviewConfiguration.Simple("Addresses", typeof(AddressJoinView.NiceView), "NICE", new ParameterMap(nameof(InquiryJoin.Full.PersonID), nameof(AddressJoin.Full.ParentID)).AddTo(nameof(PersonSystemClassID), nameof(AddressJoin.Full.ParentSystemClassID))).WithSize(SizeConfiguration.AutoHeighted()),
										SubviewConfiguration.Simple("Tags", typeof(TagJoinView.NiceView), "NICE", new ParameterMap(nameof(InquiryJoin.Full.PersonID), nameof(TagJoin.Full.ParentID)).AddTo(nameof(PersonSystemClassID), nameof(TagJoin.Full.ParentSystemClassID))).WithSize(SizeConfiguration.AutoHeighted())
									})).WithSize(SizeConfiguration.Anchor100.WithAutoHeight())
								
								}

							},
						}

					};

					// Each subview passes PersonID as ParentID and PersonSystemClassID as
					// ParentSystemClassID. The subview therefore lists the person's own emails,
					// phones, addresses and tags, not the join record's.
					return form;
				}
			}

			/// <summary>
			/// Opens PersonView's EDIT window for the selected row. The edit button in GridForm
			/// uses this property by name.
			/// </summary>
			public ViewLinkConfiguration EditPerson {
				get {
					return new ViewLinkConfiguration {
						ViewName = typeof(PersonView),
						Command = "EDIT",
						Selection = SelectionConfiguration.IsRequired(),
						Launch = LaunchConfiguration.Window
					};
				}
			}

			/// <summary>
			/// State that supplies initial data for the QUICKADDFORM layout: a set of blank
			/// guardian models from PersonJoin.App.GetNewMotherAndFather.
			/// </summary>
			public StateConfiguration QuickAdd {
				get {
					return new StateConfiguration {
						Command = "QUICKADD",

						LayoutCommand = "QUICKADDFORM",

						Label = LabelConfiguration.TextOnly("Add Related People"),
						
						Method = MethodConfiguration.LambdaMethod(
							p => {
								// When the InquiryDefaultRelativeTypeID client setting has a
								// value, it becomes the starting relation for every model. Without
								// a value, each model keeps whatever relation
								// GetNewMotherAndFather gave it.
								var defaultRelativeTypeID = ClientSettings.InquiryDefaultRelativeTypeID.GetValue();
								var models =  PersonJoin.App.GetNewMotherAndFather();
								// idx counts models in the order they are returned. Index 0 gets
								// the primary heading and index 1 the secondary heading plus
								// ShowUsePrimary. Any later model gets neither.
								int idx = 0;
								foreach(var model in models)
								{
									if (defaultRelativeTypeID.HasValue)
										model.RelativeTypeID = defaultRelativeTypeID;
									if(idx == 0)
									{
										model.PersonTypeTitle = "Primary Parent/Guardian Information";
									}
									else if(idx == 1)
									{
										model.PersonTypeTitle = "Secondary Parent/Guardian Information";
										// Only this second entry shows the checkbox for copying
										// the primary guardian's address.
										model.ShowUsePrimary = true;
									}
									idx++;
								}
								return models;
							}
						)

					};
				}
			}

			/// <summary>
			/// Form for each guardian model. Visible groups switch on data values: PersonChoice
			/// chooses between name fields and an existing-person picklist. AddressChoice chooses
			/// between an existing address and new address fields. ShowUsePrimary reveals the
			/// UsePrimary checkbox.
			/// </summary>
			public LayoutConfiguration QuickAddForm {
				get {
					var form = new FormConfiguration {

						LayoutCommand = "QUICKADDFORM",

						DataFields = new List<string> {
							"ParentID",
							"ParentSystemClassID",
							nameof(PersonChoice),
							nameof(Firstname),
							nameof(Lastname),
							nameof(ExistingPersonID),
							nameof(Address1),              
							nameof(Address2),              
							nameof(City),                  
							nameof(Region),                
							nameof(PostalCode),            
							nameof(CountryCode),
							nameof(AddressChoice),
							nameof(ExistingAddressID),	
							nameof(QuickRelativeTypeID),
							nameof(QuickEmail),
							nameof(QuickPhoneNumber),
							nameof(ReceiveCommunication),
							nameof(Gender),
							"PersonTypeTitle",
							nameof(ShowUsePrimary),
							nameof(UsePrimary),
						},

						Items = new List<LayoutFieldConfiguration> {
							new InlineListConfiguration {
								// The heading renders only when PersonTypeTitle exists, so entries
								// beyond the second, which QuickAdd leaves untitled, show no
								// heading.
								Items = new List<LayoutFieldConfiguration> {
									FieldConfiguration.TemplateField("{{#exists PersonTypeTitle}}<h2>{{PersonTypeTitle}}</h2>{{/exists}}"),
									FieldConfiguration.RadioGroup(nameof(PersonChoice), "New or Existing Person", new RadioGroupConfiguration {
										Items = new List<PickListItem> {
											new PickListItem("New Person", PersonChoice),
											new PickListItem("Existing Person", "Existing")
										}
									}),
									(new Fast.Horizontal(new Fast.Fields.Horizontal {
										nameof(Firstname),
										nameof(Lastname)
									})).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "New", Type = DataAwareChangeTypeEnum.RegularValueChange }),


									FieldConfiguration.Picklist(nameof(ExistingPersonID), "Name")
									.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "Existing", Type = DataAwareChangeTypeEnum.RegularValueChange }),

									FieldConfiguration.RadioGroup(nameof(Gender), "Gender", new RadioGroupConfiguration {
										Items = new GenderPickList().GetItems(null)
									}),

									FieldConfiguration.Picklist(nameof(QuickRelativeTypeID), "Relation to Child/Ward"),

									FieldConfiguration.TextBox(nameof(QuickEmail)),

									FieldConfiguration.TextBox(nameof(QuickPhoneNumber)),

									new FieldSetConfiguration { 
										Label = LabelConfiguration.TextOnly("Physical Address"), 
										Items = new List<LayoutFieldConfiguration> {
											FieldConfiguration.CheckBox(nameof(UsePrimary)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(ShowUsePrimary), Value = true, Type = DataAwareChangeTypeEnum.RegularValueChange }),
											FieldConfiguration.Auto(nameof(ReceiveCommunication)),

											FieldConfiguration.RadioGroup(nameof(AddressChoice), "Select the type of address",
												new RadioGroupConfiguration {
													Items = new List<PickListItem> {
														new PickListItem("New Household Address", "New"),
														new PickListItem("Existing Household Address", "Existing")
													}
												}).WithQuickTip("<div><strong>New Household Address</strong><br /><span style='display: inline-block; margin-bottom: 5px;'>Select new household address when adding an address to a person and:</span>"
													+ "<div style='margin-left: 15px'><span style='display: inline-block; margin-bottom: 5px;'>(A) the person does not currently live with anyone else "
													+ "that is already in your JalmeVo database OR</span>(B) the person does currently live with someone already in your JalmeVo "
													+ "database BUT is not considered part of the same household (e.g., the person lives at the same address as another family but is not "
													+ "considered part of that family household such as a room renter, roommate, co-op housemate, etc.)</div></div><br />"
													+ "<div><strong>Existing Household Address</strong><br />Select existing household address when adding an address to a person who is considered a member of the "
													+ "same family or household as someone else who is already in your JalmeVo database. For example, suppose you added Pete and his child to your JalmeVo database "
													+ "last year but this year Pete has re-married and you want to add his new wife (the child's new stepmother), Martha, to the database. When adding Martha, select existing "
													+ "household address and use the address already in the database for Pete and his child. This will automatically add the address to Martha's record and also update the "
													+ "address salutation to include Martha (e.g., instead of just Pete, the mailing label will now read Pete & Martha).</div>"
											),

											FieldConfiguration.Auto(nameof(ExistingAddressID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.RegularValueChange, Value = "Existing" }),

											ContainerConfiguration.Horizontal(
												SizeConfiguration.Anchor95,
												new List<LayoutFieldConfiguration> {
													FieldConfiguration.Auto(nameof(CountryCode))
												}
											).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.RegularValueChange, Value = "New" }),

											ContainerConfiguration.Horizontal(
												SizeConfiguration.Anchor95,
												new List<LayoutFieldConfiguration> {
													FieldConfiguration.Auto(nameof(Address1)),
													FieldConfiguration.Auto(nameof(Address2))
												}
											).WithLabelWidth(100).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.RegularValueChange, Value = "New" }),

											ContainerConfiguration.Horizontal(
												SizeConfiguration.Anchor95,
												new List<LayoutFieldConfiguration> {
													FieldConfiguration.Auto(nameof(City)).WithSize(SizeConfiguration.FlexValue(30)),
													FieldConfiguration.Auto(nameof(Region)).WithSize(SizeConfiguration.FlexValue(15)),
													FieldConfiguration.Auto(nameof(PostalCode)).WithSize(SizeConfiguration.FlexValue(15))
												}
											).WithLabelWidth(100).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.RegularValueChange, Value = "New" })
										}
									}

								}
							}
						},

						Reactions = new List<ReactionConfiguration> {
							new ReactionConfiguration {
								// Triggered by QuickPersonID changes. It returns a Gender value
								// for the form and otherwise behaves like the reaction in the
								// outer QuickAddForm.
								Trigger = new ReactionTriggerConfiguration {
									PropertyNames = new List<string> { "QuickPersonID" }
								},

								ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Get Person", p => {
									// An empty or missing id ends the reaction with null.
									var i = p.GetValueOr<string>("QuickPersonID", null);

									if (string.IsNullOrEmpty(i))
										return null;

									// A failed Guid parse or any other exception in this block is
									// swallowed, and the reaction returns null.
									try {
										var g = new Guid(i);

										var person = Person.Get(g);

										var gender = person.Gender;

										// A blank stored gender becomes F in the returned value.
										if (string.IsNullOrEmpty(gender))
											gender = "F";

										if (person != null)
											return new { Gender = gender };
									} catch { }

									return null;
								})
							}
						}

					};

					return form;
				}

			}

			/// <summary>
			/// The join keys and audit fields below repeat the outer view's declarations with the
			/// same attributes.
			/// </summary>
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
			[NiceName("Inquiry Join")]
			[Sortable, DataField, DoNotEncode, Hidden, Disabled]
			public virtual Guid InquiryJoinID { get; set; }

			[PicklistField(PicklistName = typeof(Inquiry.InquiryPickList), Mode = PicklistMode.Combo)]
			[ForeignKey(typeof(Inquiry), "InquiryType", "InquiryTitle", "Inquiry")]
			[IsRequired]
			[NiceName("Inquiry")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid InquiryID { get; set; }

			[PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Remote, JITDisplayPropertyName = "PersonTitle", EmptyText = "Start typing person's name")]
			[ForeignKey(typeof(Person), (string)null, "PersonTitle", "Person")]
			[IsRequired]
			[NiceName("Person")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid PersonID { get; set; }

			/// <summary>
			/// The relation picklist is filtered by PersonID. The GridForm row editor, however,
			/// works on RelationTypeID.
			/// </summary>
			[IsRequired]
			[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Combo, DynamicPropertyName = "PersonID")]
			[ForeignKey(typeof(RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
			[NiceName("Relative Type")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? RelativeTypeID { get; set; }

			[NiceName("Receive Communication")]
			[Sortable, DataField, DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool ReceiveCommunication { get; set; }

			[IsRequired]
			[NiceName("Created")]
			[Sortable, DataField, DoNotEncode, Disabled]
			[NewValue(NewValue.SpecialValue.Now)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
			public virtual DateTime Created { get; set; }

			[NiceName("Created By")]
			[Sortable, DataField, DoNotEncode, Disabled]
			public virtual Guid? CreatedBy { get; set; }

			[IsRequired]
			[NiceName("Modified")]
			[Sortable, DataField, DoNotEncode, Disabled]
			[NewValue(NewValue.SpecialValue.Now)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
			public virtual DateTime Modified { get; set; }

			[NiceName("Modified By")]
			[Sortable, DataField, DoNotEncode, Disabled]
			public virtual Guid? ModifiedBy { get; set; }

			/// <summary>
			/// These DataField properties hold title text only and carry no foreign-key attribute
			/// of their own.
			/// </summary>
			[DataField, NiceName("Use Existing Admission")]
			public string UseExistingAdmissionTitle { get; set; }

			[DataField, NiceName("Class Of")]
			public string ClassOfTitle { get; set; }

			[DataField, NiceName("Heard About")]
			public string HeardAboutTitle { get; set; }

			[DataField, NiceName("Custom Form")]
			public string MetaDataGroupTitle { get; set; }

			[DataField, NiceName("Inquiry For")]
			public string InquiryForTitle { get; set; }

			[DataField, NiceName("Student")]
			public string StudentTitle { get; set; }

			[DataField, NiceName("Academic Year")]
			public string SuperTermTitle { get; set; }

			[DataField, NiceName("Parent Workflow")]
			public string ParentWorkflowTitle { get; set; }

			/// <summary>
			/// The properties from here to InitialWorkflowID have no attributes, so none of them is
			/// marked as a DataField.
			/// </summary>
			public bool LacksWorkflowTasks { get; set; }

			public bool OverdueTasks { get; set; }

			public int? RelatedInquiryCount { get; set; }

			public int? AgeAtCutoff { get; set; }

			public string ProgramTitle { get; set; }

			public string Name { get; set; }

			public Guid? InquiryTemplateID { get; set; }

			public Guid? MetaDataGroupID { get; set; }

			public Guid? AdmissionID { get; set; }

			public Dictionary<string, object> MetaData { get; set; }

			public Guid BatchID { get; set; }

			public RelatedPerson RelatedPerson { get; set; }

			public int WorkflowPercentComplete { get; set; }

			public Guid? InitialWorkflowID { get; set; }

			/// <summary>
			/// Defaults to now, is required, and is excluded from DateTime conversion.
			/// </summary>
			[IsRequired]
			[NiceName("Date Of Inquiry")]
			[Sortable, DataField, DoNotEncode]
			[NewValue(NewValue.SpecialValue.Now)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
			[DoNotConvertDateTime]
			public virtual DateTime DateOfInquiry { get; set; }

			/// <summary>
			/// Inquiry category from a combo list that accepts new names typed in and confirmed
			/// with Enter. Limited to 50 characters and defaulting to empty.
			/// </summary>
			[IsRequired]
			[NiceName("Inquiry Category")]
			[Sortable, DataField, DoNotEncode]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			[PicklistField(PicklistName = typeof(InquiryTypePickList), AllowNew = true, Mode = PicklistMode.Combo, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Types")]
			public virtual string InquiryType { get; set; }

			/// <summary>
			/// Required program reference whose title goes to InquiryForTitle. In the finder's edit
			/// map, InquiryFor is sent across as ProgramID.
			/// </summary>
			[PicklistField(PicklistName = typeof(Program.ProgramPickList), JITDisplayPropertyName = "InquiryForTitle", FinderEditMapJSON = "{\"InquiryFor\":\"ProgramID\"}", AllowNew = false, EmptyText = "Select a program from list or create new", Tooltip = "List of Programs", ListWidth = 150)]
			[ForeignKey(typeof(Program), "Title", "InquiryForTitle", "Inquiry For")]
			[IsRequired]
			[NiceName("Program Inquiring About")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid InquiryFor { get; set; }

			[IsRequired]
			[NiceName("Source of Inquiry")]
			[Sortable, DataField, DoNotEncode]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			[PicklistField(PicklistName = typeof(InquiryMethodPickList), AllowNew = true, Mode = PicklistMode.Combo, EmptyText = "Select from list or Type a new name and hit 'Enter'", Tooltip = "List of Inquiry Sources")]
			public virtual string InquiryMethod { get; set; }

			[NiceName("Inquiry Status")]
			[Sortable, DataField, DoNotEncode]
			[PicklistField(PicklistName = typeof(InquiryStatusPickList), AllowNew = false, EmptyText = "Select an inquiry status from list")]
			[NewValue("Active")]
			public virtual string InquiryStatus { get; set; }

			/// <summary>
			/// Required name parts, at most 100 characters each. QuickAddForm shows them only when
			/// PersonChoice is New.
			/// </summary>
			[IsRequired]
			[NiceName("Firstname")]
			[Sortable, DataField, DoNotEncode]
			[StringLength(100)]
			[Searchable]
			[NewValue("")]
			public virtual string Firstname { get; set; }

			[IsRequired]
			[NiceName("Lastname")]
			[Sortable, DataField, DoNotEncode]
			[StringLength(100)]
			[Searchable]
			[NewValue("")]
			public virtual string Lastname { get; set; }

			/// <summary>
			/// Gender uses the GenderPickList attribute. QuickAddForm fills its radio group from
			/// GenderPickList items.
			/// </summary>
			[NiceName("Gender")]
			[Sortable, DataField, DoNotEncode]
			[NewValue("")]
			[GenderPickList]
			public virtual string Gender { get; set; }

			[PicklistField(PicklistName = typeof(WorkflowsWithoutChildrenPickList), Mode = PicklistMode.Combo, FinderEditMapJSON = "{\"ParentWorkflowID\":\"WorkflowID\"}", FinderType = typeof(WorkflowView))]
			[ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "ParentWorkflow")]
			[NiceName("Workflow Group")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? ParentWorkflowID { get; set; }

			[PicklistField(PicklistName = typeof(HeardAbout.HeardAboutPickList), Mode = PicklistMode.Combo, FinderType = typeof(HeardAboutView), Tooltip = "List of Sources")]
			[ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "HeardAbout")]
			[NiceName("Heard About")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? HeardAboutID { get; set; }

			[NiceName("Heard About Other")]
			[Sortable, DataField, DoNotEncode]
			[NewValue("")]
			public virtual string HeardAboutOther { get; set; }

			[NiceName("Heard About Date")]
			[Sortable, DataField, DoNotEncode]
			[DoNotConvertDateTime]
			public virtual DateTime? HeardAboutDate { get; set; }

			[PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Combo)]
			[ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of")]
			[NiceName("Class Of")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? ClassOfID { get; set; }

			[PicklistField(PicklistName = typeof(AllStudentsPickList), Mode = PicklistMode.Combo)]
			[ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
			[NiceName("Student")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? StudentID { get; set; }

			/// <summary>
			/// Admission list filtered by StudentID. Its title goes to UseExistingAdmissionTitle.
			/// </summary>
			[PicklistField(PicklistName = typeof(AdmissionsForInquiryPickList), Mode = PicklistMode.Combo, DynamicPropertyName = "StudentID")]
			[ForeignKey(typeof(Admission), "AdmittedDate", "UseExistingAdmissionTitle", "Use Existing Admission")]
			[NiceName("Use Existing Admission")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? UseExistingAdmissionID { get; set; }

			[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Combo)]
			[ForeignKey(typeof(SuperTerm), "Code", "SuperTermTitle", "Academic Year")]
			[NiceName("Academic Year Interested In")]
			[Sortable, DataField, DoNotEncode]
			public virtual Guid? SuperTermID { get; set; }

			[NiceName("Date Of Birth")]
			[Sortable, DataField, DoNotEncode]
			[DoNotConvertDateTime]
			public virtual DateTime? DateOfBirth { get; set; }

			[NiceName("Tracking Data")]
			[DataField, DoNotEncode, Searchable]
			[IsTextArea]
			[NewValue("")]
			public virtual string TrackingData { get; set; }

			/// <summary>
			/// Computed from a new InquiryJoin on each read, and the setter ignores input.
			/// </summary>
			[DataField]
			public int SystemClassID {
				get { return new InquiryJoin().GetSystemClassId(); }
				set { }
			}

			public override string FastStringMapsToPropertyName => "";

			public override string TitlePropertyName => "";

			public override string QuickAddEmptyStringErrorMessage => "Please provide a title.";

			public override string QuickSaveMask => "Saving...";

			public override string AddLinkText => "[+] Add new Inquiry Join";

			/// <summary>
			/// MainViewType points back to the outer view. GridLabel reads the label from that
			/// view's GridForm through MainViewObject.
			/// </summary>
			public override Type MainViewType => typeof(InquiryJoinView);

			public override LabelConfiguration GridLabel => MainViewObject.GridForm.Label;

		}

	}
}
