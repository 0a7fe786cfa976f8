/*
 * Configures an admin CRUD view over the record that joins a Registration to a Gradebook Entry,
 * declaring its data fields through attributes and building grid, new-form, edit-form and delete
 * configurations. Two mirrored families of members, one for use under a Gradebook Entry and one
 * under a Registration, each take a base state, layout or action through RunAdjustment and then
 * rename commands, swap toolbar and context-menu items, and drop the column or field for the side
 * the context already fixes. The members are linked by the strings they set. For example,
 * ForGradebookEntry names "FORGRADEBOOKENTRYFORM" as its layout command, ForGradebookEntryForm
 * sets that same value, and toolbar and menu items point at members such as NewForGradebookEntry
 * by property name. The nested PropertyName helper turns lambdas into property names, so a renamed
 * property breaks the build instead of a string lookup.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Lib = Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
    public class RegistrationJoinGradebookEntryView : CrudViewBaseSimple<RegistrationJoinGradebookEntry, RegistrationJoinGradebookEntry.Full, RegistrationJoinGradebookEntry.App, tw_RegistrationJoinGradebookEntry, Guid> {

		/// <summary>Names a property from an expression: PropertyName.For(() => Title) gives "Title".</summary>
		static class PropertyName { public static string For<T>(System.Linq.Expressions.Expression<Func<T>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name; }

        /// <summary>
        /// Key of the join row; NewFormAdditionalDataFields sends only this field with the new
        /// form, and EditFormFields passes its name to GetModifiableFieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
        [NiceName("Registration Join Gradebook Entry")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Hidden, Disabled]
        public virtual Guid RegistrationJoinGradebookEntryID { get; set; }

        /// <summary>
        /// The grid lists this ID with a 0 argument right after RegistrationTitle, which is the
        /// searchable, sortable text for the same registration.
        /// </summary>
        [PicklistField(PicklistName = typeof(Registration.RegistrationPickList), Mode = PicklistMode.AutoSuggestSingle)]
		[ForeignKey(typeof(Galsanex.Platform.Application.Registration), "RegistrationID", "RegistrationTitle", "Registration")]
		[IsRequired]
        [NiceName("Registration")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid RegistrationID { get; set; }

        /// <summary>
        /// ForRegistrationForm drops this column, since every row there has the same registration;
        /// it is also the default sort key in GridInitialSort.
        /// </summary>
        [DataField]
        [Sortable, Searchable]
        [NiceName("Registration")]
        public string RegistrationTitle { get; set; }

        [PicklistField(PicklistName = typeof(GradebookEntry.GradebookEntryPickList), Mode = PicklistMode.AutoSuggestSingle)]
		[ForeignKey(typeof(Galsanex.Platform.Application.GradebookEntry), "Title", "GradebookEntryTitle", "Gradebook Entry")]
		[IsRequired]
        [NiceName("Gradebook Entry")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid GradebookEntryID { get; set; }

        /// <summary>
        /// Dropped from the grid in ForGradebookEntryForm, shown in HeaderForEdit, and added to the
        /// edit form's data through EditFormAdditionalDataFields.
        /// </summary>
        [DataField]
        [Sortable, Searchable]
        [NiceName("Gradebook Entry")]
        public string GradebookEntryTitle { get; set; }

        /// <summary>
        /// Points, GradebookScaleItemID, OutOfPoints and Percentage are all nullable, so a join row
        /// can exist with none of them filled; they appear in this order in both NewFormFields and
        /// GridColumns.
        /// </summary>
        [NiceName("Points")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual decimal? Points { get; set; }

        [NiceName("Gradebook Scale Item")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? GradebookScaleItemID { get; set; }

        [NiceName("Out Of Points")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual decimal? OutOfPoints { get; set; }

        [NiceName("Percentage")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual decimal? Percentage { get; set; }

        /// <summary>
        /// Created, CreatedBy, Modified and ModifiedBy are Disabled and absent from NewFormFields;
        /// EditFormAdditionalDataFields still includes them, so the edit form carries their values.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Grid state for rows of one gradebook entry: rows are loaded through
		/// App.GetByGradebookEntryID and matched on GradebookEntryID, and the LayoutCommand must
		/// equal the one set in ForGradebookEntryForm.
		/// </summary>
		public virtual StateConfiguration ForGradebookEntry {
			get {
				var state = RunAdjustment(Grid);
				state.Command = "FORGRADEBOOKENTRY";
				state.LayoutCommand = "FORGRADEBOOKENTRYFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinGradebookEntry.App), "GetByGradebookEntryID");
				state.OperatingOnTypeMatchPropertyName = "GradebookEntryID";
				var operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
				if (!operatingOnTypes.Contains(typeof(GradebookEntry))) operatingOnTypes.Add(typeof(GradebookEntry));
				if (!operatingOnTypes.Contains(typeof(Registration))) operatingOnTypes.Add(typeof(Registration));
				return state;
			}
		}

		public virtual LayoutConfiguration ForGradebookEntryForm {
			get {
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORGRADEBOOKENTRYFORM";
				// Inside the grid, the GradebookEntryTitle column is removed because it would
				// repeat on every row, and the Delete menu item is pointed at
				// DeleteForGradebookEntry.
				layout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("GradebookEntryTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForGradebookEntry";
						x.Title = "Remove";
						return x;
					});
					// Double-click, the added menu item, the toolbar action and the edit-form
					// button all resolve EditForGradebookEntryForm, which opens RegistrationView
					// in EDIT mode.
					grid.DoubleClickPropertyName = "EditForGradebookEntryForm";
					// The inserted item's PropertyName is not "Edit", so the retitling step below
					// changes only the original Edit item and leaves this one alone.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForGradebookEntryForm", Title = "Edit GradebookEntry" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to GradebookEntry";
						return x;
					});
					return grid;
				});
				// New and Delete are renamed to the ForGradebookEntry variants, so the toolbar
				// opens the form without the GradebookEntryID picker and uses the "Remove" action.
				layout.TopToolbar.ChangePropertyName("New", "NewForGradebookEntry");
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForGradebookEntryForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookEntry");
				layout.Label = LabelConfiguration.TextOnly("Belongs to Registrations");
				// BottomToolbar can be null here, so it is checked before the Tree item is
				// removed.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				// Focus is worked out last, after the items above have been changed.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Handlebars-style markup: the {{#with __view}} block reads Title from the __view context
		/// into the header.
		/// </summary>
		[TemplateField]
		public string NewForGradebookEntryTemplate { get { return "<div class='tw-info-header'>Add Gradebook Entry <b>{{#with __view}}{{Title}}{{/with}}</b> to Registration</div>"; } }

		/// <summary>
		/// The label has no text (null) and shows only the add-new icon.
		/// </summary>
		public virtual StateConfiguration NewForGradebookEntry {
			get {
				var state = RunAdjustment(New);
				state.Command = "NEWFORGRADEBOOKENTRY";
				state.LayoutCommand = "NEWFORGRADEBOOKENTRYFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// GradebookEntryID is removed because the surrounding context supplies it, leaving
		/// RegistrationID as the only picker.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookEntryForm {
			get {
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORGRADEBOOKENTRYFORM";
				layout.Items.RemoveBy("GradebookEntryID");
				layout.Label.Text = "Add Registration to Gradebook Entry";
				// PropertyName.For casts the lambda body to MemberExpression, so the lambda must
				// be a plain property access: here it yields "NewForGradebookEntryTemplate", while
				// a method-call body would throw InvalidCastException.
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(PropertyName.For(() => NewForGradebookEntryTemplate)));
				// The RegistrationID field is swapped for a labeled fieldset that holds the same
				// field at Anchor95 size.
				layout.Items.ReplaceBy(x => x.PropertyName == "RegistrationID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Registration or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("RegistrationID").WithSize(SizeConfiguration.Anchor95) }
				});
				// The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to that
				// same action.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForGradebookEntry {
			get {
				// Builds on the overridden Delete below, then gives it its own command and the
				// "Remove" label.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORGRADEBOOKENTRY";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// Needs a selected row, and opens the other side of the link, a Registration, in its own
		/// window.
		/// </summary>
		public virtual ViewLinkConfiguration EditForGradebookEntryForm {
			get {
				return new ViewLinkConfiguration() {
					ViewName = typeof(RegistrationView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Registration", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Creates a new Registration in a window. Unlike the edit link, it asks for no selection
		/// and sets IgnoreParameters to the list { "*" }.
		/// </summary>
		public virtual ViewLinkConfiguration NewRegistrationForGradebookEntry {
			get {
				return new ViewLinkConfiguration() {
					ViewName = typeof(RegistrationView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Registration", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
			}
		}

		/// <summary>
		/// Mirror of ForGradebookEntry with the roles swapped: rows come from GetByRegistrationID
		/// and are matched on RegistrationID.
		/// </summary>
		public virtual StateConfiguration ForRegistration {
			get {
				var state = RunAdjustment(Grid);
				state.Command = "FORREGISTRATION";
				state.LayoutCommand = "FORREGISTRATIONFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinGradebookEntry.App), "GetByRegistrationID");
				state.OperatingOnTypeMatchPropertyName = "RegistrationID";
				var operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
				if (!operatingOnTypes.Contains(typeof(GradebookEntry))) operatingOnTypes.Add(typeof(GradebookEntry));
				if (!operatingOnTypes.Contains(typeof(Registration))) operatingOnTypes.Add(typeof(Registration));
				return state;
			}
		}

		/// <summary>
		/// Mirror of ForGradebookEntryForm: the RegistrationTitle column is dropped, and edit, new
		/// and delete point at the ForRegistration members.
		/// </summary>
		public virtual LayoutConfiguration ForRegistrationForm {
			get {
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORREGISTRATIONFORM";
				layout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("RegistrationTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForRegistration";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForRegistrationForm";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForRegistrationForm", Title = "Edit GradebookEntry" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to GradebookEntry";
						return x;
					});
					return grid;
				});
				layout.TopToolbar.ChangePropertyName("New", "NewForRegistration");
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForRegistrationForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForRegistration");
				layout.Label = LabelConfiguration.TextOnly("Using this Registration");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Unlike the gradebook-entry template, this header prints RegistrationID from the __view
		/// context, not a title.
		/// </summary>
		[TemplateField]
		public string NewForRegistrationTemplate { get { return "<div class='tw-info-header'>Add Gradebook Entry to Registration <b>{{#with __view}}{{RegistrationID}}{{/with}}</b></div>"; } }

		public virtual StateConfiguration NewForRegistration {
			get {
				var state = RunAdjustment(New);
				state.Command = "NEWFORREGISTRATION";
				state.LayoutCommand = "NEWFORREGISTRATIONFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// Removes the RegistrationID field and wraps the GradebookEntryID picker in a fieldset,
		/// the reverse of NewForGradebookEntryForm.
		/// </summary>
		public virtual LayoutConfiguration NewForRegistrationForm {
			get {
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORREGISTRATIONFORM";
				layout.Items.RemoveBy("RegistrationID");
				layout.Label.Text = "Add Gradebook Entry to Registration";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(PropertyName.For(() => NewForRegistrationTemplate)));
				layout.Items.ReplaceBy(x => x.PropertyName == "GradebookEntryID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Gradebook Entry or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookEntryID").WithSize(SizeConfiguration.Anchor95) }
				});
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForRegistration {
			get {
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORREGISTRATION";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// Needs a selected row, and opens the linked Gradebook Entry in GradebookEntryView.
		/// </summary>
		public virtual ViewLinkConfiguration EditForRegistrationForm {
			get {
				return new ViewLinkConfiguration() {
					ViewName = typeof(GradebookEntryView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Gradebook Entry", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		public virtual ViewLinkConfiguration NewGradebookEntryForRegistration {
			get {
				return new ViewLinkConfiguration() {
					ViewName = typeof(GradebookEntryView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Gradebook Entry", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
			}
		}

		/// <summary>
		/// Column order is key, registration title and ID, entry title and ID, then the four score
		/// fields; the three ID columns carry a 0 second argument.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList.Of<RegistrationJoinGradebookEntry.Full>() { { x => x.RegistrationJoinGradebookEntryID, 0 }, { x => x.RegistrationTitle }, { x => x.RegistrationID, 0 }, { x=>x.GradebookEntryTitle  }, { x => x.GradebookEntryID, 0 }, { x => x.Points }, { x => x.GradebookScaleItemID }, { x => x.OutOfPoints }, { x => x.Percentage } }; } }

		public override string GridLabelText { get { return "Registration Join Gradebook Entries"; } }

		/// <summary>
		/// Sorts by RegistrationTitle; PropertyName.For yields the string "RegistrationTitle".
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = PropertyName.For(()=>RegistrationTitle) }; } }

		public override string EditFormTitle { get { return "Edit  Gradebook Entry to Registration "; } }

		/// <summary>
		/// GradebookEntryTitle and RegistrationTitle are available here only because
		/// EditFormAdditionalDataFields adds them to the edit data.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit { get{ return "<div style='padding: 10px;'>Gradebook Entry :&nbsp;&nbsp;<b>{{GradebookEntryTitle}}</b><br/><br/>Registration:&nbsp;&nbsp;<b>{{RegistrationTitle}}</b></div>";} }
		/// <summary>
		/// Uses OverrideNewFormItems when set, otherwise the adjusted NewFormFields, so the edit
		/// form reuses the new form's field list before its own changes.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get { 
				var editFormFields = this.OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
				// The two buttons open the linked Gradebook Entry and Registration; each requires
				// a selection and selects the first row on its own.
				editFormFields.InsertAt(0, ContainerConfiguration.Horizontal(size:SizeConfiguration.Anchor95AndHeight(70), items:new List<LayoutFieldConfiguration>(){
				FieldConfiguration.Button(PropertyName.For(()=>EditForGradebookEntryForm)).WithSelection(Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
				FieldConfiguration.Button(PropertyName.For(()=>EditForRegistrationForm)).WithSelection(Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					}));
				// This second insert at index 0 pushes the button row down to index 1, so the
				// final order is header, buttons, then the fields.
				editFormFields.InsertAt(0, FieldConfiguration.TemplateField(PropertyName.For(() => HeaderForEdit)));

				// Both ID pickers are removed, so on edit the two sides are shown through the
				// header and buttons, not as editable pickers.
				editFormFields.RemoveBy("GradebookEntryID");
				editFormFields.RemoveBy("RegistrationID");
				editFormFields.Add (GetModifiableFieldset(PropertyName.For(() => RegistrationJoinGradebookEntryID)));
				return editFormFields; 
			}
		}

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // ToList copies the new-form array, so adding to it does not touch the values
                // NewFormAdditionalDataFields returns.
                var parametersToAdd = NewFormAdditionalDataFields.ToList();
                foreach (var fieldName in new[] { PropertyName.For(() => Created), PropertyName.For(() => CreatedBy), PropertyName.For(() => Modified), PropertyName.For(() => ModifiedBy), PropertyName.For(() => RegistrationTitle), PropertyName.For(() => GradebookEntryTitle) })
                {
                    // Names already present are skipped. With the current new-form list
                    // ["RegistrationJoinGradebookEntryID"], the result is seven names: that key,
                    // then Created, CreatedBy, Modified, ModifiedBy, RegistrationTitle and
                    // GradebookEntryTitle.
                    if (!parametersToAdd.Contains(fieldName))
                        parametersToAdd.Add(fieldName);
                }
                return parametersToAdd.ToArray();
            }
        }

        public override string NewFormTitle { get { return "Add  Gradebook Entry to Registration "; } }

		/// <summary>
		/// A new list is built on every get, so EditFormFields can insert and remove items without
		/// changing what later callers receive.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(PropertyName.For(() => RegistrationID)),FieldConfiguration.Auto(PropertyName.For(() => GradebookEntryID)), FieldConfiguration.Auto(PropertyName.For(() => Points)), FieldConfiguration.Auto(PropertyName.For(() => GradebookScaleItemID)), FieldConfiguration.Auto(PropertyName.For(() => OutOfPoints)), FieldConfiguration.Auto(PropertyName.For(() => Percentage)) }; } }

        /// <summary>
        /// Only the key is added, so the Guid made for a new row travels with the new form even
        /// though the field is hidden.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { PropertyName.For(() => RegistrationJoinGradebookEntryID) }; } }

		public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }

		/// <summary>
		/// Starts from the base Delete and adds the "Removing..." mask. DeleteForGradebookEntry and
		/// DeleteForRegistration are both built from this property.
		/// </summary>
		public override ActionConfiguration Delete {
			get {
				var action = base.Delete;
				action.Mask = "Removing...";
				return action;
			}
		}

    }
}
