/*
 * Describes the lead inquiry screens as configuration objects: the grid, the add and edit forms,
 * and lead-scoped variants whose command names end in FORLEAD or FORLEADFORM. Most members take a
 * base configuration through RunAdjustment or an Adjust override and then rename commands, remove
 * fields or add toolbar items. The edit form is built on top of the new-form fields, so field
 * changes ripple between them. Data calls go to LeadInquiry.App methods named by string. These are
 * FullSearch, GetByLeadID and Reconcile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Admin = Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Data = Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments tie the view to the LeadInquiry model, its Full and App types, the
	/// tw_LeadInquiry table and a Guid key.
	/// </summary>
	public class LeadInquiryView : CrudViewBaseSimple<LeadInquiry, LeadInquiry.Full, LeadInquiry.App, Data.tw_LeadInquiry, Guid> {
		/// <summary>The name of the property the expression reads: PropertyNameOf(() => Title) gives "Title".</summary>
		static string PropertyNameOf<T>(System.Linq.Expressions.Expression<Func<T>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;
		static string PropertyNameOf<T>(System.Linq.Expressions.Expression<Func<T, object>> property) => Galsanex.Common.Lib.Extension.PropertyName(property);


		/// <summary>
		/// AdjustGridDataFields and AdjustGridColumns put this value in place of LeadTitle in the
		/// grid.
		/// </summary>
		[DataField]
		[Searchable]
		[Sortable]
		[NiceName("Lead")]
		public string GridName { get; set; } // GridColumn
		[DataField]
		public Guid? MetaDataGroupID { get; set; } 

		/// <summary>
		/// Reuses the EditForLead state but runs LeadInquiry.App.Reconcile under command ONE.
		/// LeadInquiryID is listed among the parameters to apply when the call returns.
		/// </summary>
		public StateConfiguration One {
			get {
				var state = EditForLead;
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadInquiry.App), "Reconcile");
				state.Command = "ONE";
				state.ApplyParametersOnReturn = new List<string> { PropertyNameOf(() => LeadInquiryID) };
				return state;
			}
		}

		/// <summary>
		/// The base OperatingOnTypes list is replaced here, so LeadPhaseView is the only entry.
		/// Save and SaveAndClose add to theirs instead.
		/// </summary>
		public override ActionConfiguration Close {
			get {
				var action = base.Close;
				action.CausesDataChange = true;
				action.OperatingOnTypes = new List<Type>() {
					typeof(LeadPhaseView)
				};
				return action;
			}
		}

		/// <summary>
		/// Adds LeadPhaseView to the types this action operates on.
		/// </summary>
		public override ActionConfiguration Save {
			get {
				var action = base.Save;
				action.OperatingOnTypes.Add(typeof(LeadPhaseView));
				return action;
			}
		}
		public override ActionConfiguration SaveAndClose {
			get {
				var action = base.SaveAndClose;
				action.OperatingOnTypes.Add(typeof(LeadPhaseView));
				return action;
			}
		}

		/// <summary>
		/// Starts from the adjusted edit form. It drops the LeadID field and every
		/// TabConfiguration, and the whole top toolbar becomes one Save button.
		/// </summary>
		public LayoutConfiguration SingleForLeadFor {
			get {
				var layout = base.RunAdjustment(EditForm);
				layout.LayoutCommand = "SINGLEFORLEADFORM";
				layout.Items = layout.Items.RemoveBy(PropertyNameOf(() => LeadID)).RemoveBy(x => x is TabConfiguration);
				layout.TopToolbar = new List<ToolbarItemConfiguration> { 
					ToolbarItemConfiguration.Action(PropertyNameOf(() => Save), LabelConfiguration.TextAndIcon("Save Inquiry Info", "tw-icon-save")) 
				};
				return layout;
			}
		}

		/// <summary>
		/// Opens LeadView in QUICKVIEW mode. A row must be selected, and the first row is selected
		/// automatically.
		/// </summary>
		public ViewLinkConfiguration ViewLead {
			get {
				var link = new ViewLinkConfiguration();
				link.ViewName = typeof(LeadView);
				link.Command = "QUICKVIEW";
				link.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				link.Label = LabelConfiguration.TextAndIcon("View Lead", "tw-icon-quick-view");
				return link;
			}
		}

		/// <summary>
		/// Same as ViewLead but opens LeadView with the EDIT command.
		/// </summary>
		public ViewLinkConfiguration EditLead {
			get {
				var link = new ViewLinkConfiguration();
				link.ViewName = typeof(LeadView);
				link.Command = "EDIT";
				link.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				link.Label = LabelConfiguration.TextAndIcon("Edit Lead", "tw-icon-editperson");
				return link;
			}
		}

		public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(LeadInquiry.App), "FullSearch");

		/// <summary>
		/// GridName has to be loaded, because AdjustGridColumns renames the LeadTitle column to
		/// show it.
		/// </summary>
		public override List<string> AdjustGridDataFields(List<string> DataFields) => DataFields.AddTo(PropertyNameOf(() => GridName));
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) => Columns
			.ChangePropertyName(PropertyNameOf(() => LeadTitle), PropertyNameOf(() => GridName))
			.RemoveBy("OverrideMetaDataGroupID");

		/// <summary>
		/// Removes New from the grid toolbar. Edit Lead and View Lead are added and enabled only
		/// when a row is selected. The grid also gains academic year, program and enrollment-type
		/// picklist filters plus the system filters for this class, and sorts newest inquiry first.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(PropertyNameOf(() => EditLead)).WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(PropertyNameOf(() => ViewLead)).WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList), PropertyNameOf<LeadInquiry.Full>(l => l.SuperTermID), PrimitiveType.Integer, "By Academic Year", 100));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), PropertyNameOf<LeadInquiry.Full>(l => l.ProgramID), PrimitiveType.Integer, "By Program", 100));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadIsReenrollmentPickList), PropertyNameOf<LeadInquiry.Full>(l => l.IsReenrollment), PrimitiveType.Boolean, "By Lead Enrollment Type", 100, false, true, true, true));
			layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFilters(new LeadInquiry().GetSystemClassId()));
			layout.InitialSort = new SortBy { PropertyName = PropertyNameOf(() => DateOfInquiry), Direction = SortDirection.Descending };
			return layout;
		}

		/// <summary>
		/// The {{LeadTitle}} placeholder needs LeadTitle in the record, which
		/// EditFormAdditionalDataFields adds.
		/// </summary>
		public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("<img src=\"https://assets.example/Assets/Images/inquiry.png\" /> Edit Inquiry for <b>{{LeadTitle}}</b>");

		/// <summary>
		/// Takes the override field and the LeadApplicationView tab off the edit form and puts the
		/// lead summary at the top. It adds a custom-fields subview after DateOfInquiry. That
		/// subview maps LeadInquiryID to ParentID and SystemClassID to ParentSystemClassID, and is
		/// bound to MetaDatas.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) {
			Fields = Fields
				.RemoveBy(PropertyNameOf(() => OverrideMetaDataGroupID))
				.RemoveTab(typeof(LeadApplicationView))
				.InsertAt(0, Common.Admin.Views.SubviewConfiguration.Simple("Lead Information", typeof(LeadView), "SHORTSUMMARY"))
				.InsertAfter(PropertyNameOf(() => DateOfInquiry), Common.Admin.Views.SubviewConfiguration
					.Simple("Custom Inquiry Fields", typeof(MetaDataGroupDynamicForm), "GRID")
					.WithMap(PropertyNameOf(() => LeadInquiryID), "ParentID", PropertyNameOf(() => SystemClassID), "ParentSystemClassID")
					.WithPropertyName("MetaDatas")
				);
			// The Custom Form Fields subview goes in two places before the end of the first tab.
			// With three items in that tab it lands at index 1, in front of the last two.
			var firstTab = Fields.GetFirstTabs();
			if (firstTab != null) {
				firstTab.Items.InsertAt(
					firstTab.Items.Count - 2, 
					Common.Admin.Views.SubviewConfiguration
					.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT")
					.WithMap(PropertyNameOf(() => LeadInquiryID), "ParentID"));
			}
			return Fields;
		}

		/// <summary>
		/// SystemClassID and MetaDataGroupID are loaded because the subviews above map from them.
		/// </summary>
		public override List<string> AdjustEditFormDataFields(List<string> DataFields) => DataFields.AddTo(PropertyNameOf(() => MetaDataGroupID)).AddTo(PropertyNameOf(() => SystemClassID));

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(PropertyNameOf(() => ViewLead)));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(PropertyNameOf(() => EditLead)));
			return layout;
		}

		/// <summary>
		/// The value is computed from a new LeadInquiry on every read, and the empty setter throws
		/// away any value written to it.
		/// </summary>
		[DataField]
		public int SystemClassID {
			get { return new LeadInquiry().GetSystemClassId(); }
			set { }
		}

		/// <summary>
		/// A new Guid is assigned when a record is created. The field is hidden and disabled on
		/// forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Lead Inquiry")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid LeadInquiryID { get; set; }

		/// <summary>
		/// Picked through a searchable lead picklist; LeadTitle is declared as the display value
		/// for the foreign key.
		/// </summary>
		[PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(Lead), null, "LeadTitle", "Lead")]
		[IsRequired]
		[NiceName("Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead")]
		public string LeadTitle { get; set; }

		/// <summary>
		/// Stored as a string of at most 50 characters, with a managed date attribute.
		/// </summary>
		[IsRequired]
		[NiceName("Date Of Inquiry")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string DateOfInquiry { get; set; }

		/// <summary>
		/// AdjustGridColumns and AdjustEditFormItems remove this field, so among the forms here it
		/// stays only on the new form.
		/// </summary>
		[NiceName("Override Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? OverrideMetaDataGroupID { get; set; }

		/// <summary>
		/// Created and Modified default to the current time and are read-only on forms, like
		/// CreatedBy and ModifiedBy.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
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
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// A grid scoped to one lead. It loads rows through GetByLeadID and matches related types
		/// on LeadID. Its layout command selects ForLeadForm.
		/// </summary>
		public virtual StateConfiguration ForLead {
			get {
				var state = base.RunAdjustment(Grid);
				state.Command = "FORLEAD";
				state.LayoutCommand = "FORLEADFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadInquiry.App), "GetByLeadID");
				state.OperatingOnTypeMatchPropertyName = PropertyNameOf(() => LeadID);
				return state;
			}
		}

		/// <summary>
		/// Adapts the standard grid for use inside a lead. The LeadTitle column goes, since every
		/// row shares the lead. Delete becomes a Remove entry wired to DeleteForLead, and a
		/// double-click opens EditForLead.
		/// </summary>
		public virtual LayoutConfiguration ForLeadForm {
			get {
				var layout = base.RunAdjustment(GridForm);
				layout.LayoutCommand = "FORLEADFORM";
				layout.Items.ChangeBy(f => f is GridConfiguration, f => {
					var grid = f as GridConfiguration;
					grid.ColumnSetup.RemoveBy(PropertyNameOf(() => LeadTitle));
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => {
						m.PropertyName = "DeleteForLead";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForLead";
					// The EditForLead entry is inserted after Edit. Edit is retitled afterwards,
					// and because that match is on exactly "Edit", the new entry keeps its own
					// title.
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForLead", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => {
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				layout.TopToolbar.ChangePropertyName("New", "NewForLead");
				// The default grid sort applies only when no initial sort is already set.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLead");
				layout.Label = LabelConfiguration.TextOnly("Lead Inquiries");
				// Some layouts have no bottom toolbar, hence the null check.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Rendered as the first item of NewForLeadForm.
		/// </summary>
		[TemplateField]
		public string NewForLeadTemplate => "<div class='tw-info-header'>Add Lead Inquiry to Lead <b>{{#with __view}}{{null}}{{/with}}</b></div>";

		/// <summary>
		/// The lead-scoped New state, shown by icon only and paired with NewForLeadForm.
		/// </summary>
		public virtual StateConfiguration NewForLead {
			get {
				var state = base.RunAdjustment(New);
				state.Command = "NEWFORLEAD";
				state.LayoutCommand = "NEWFORLEADFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// Removes LeadID and puts the header template first. The LeadInquiryID field is wrapped in
		/// a horizontal field set. The continue button is renamed to SaveNewAndNew, and Enter is
		/// bound to that renamed action.
		/// </summary>
		public virtual LayoutConfiguration NewForLeadForm {
			get {
				var layout = base.RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORLEADFORM";
				layout.Items.RemoveBy(PropertyNameOf(() => LeadID));
				layout.Label.Text = "Add Lead Inquiry to Lead";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(PropertyNameOf(() => NewForLeadTemplate)));
				layout.Items.ReplaceBy(x => x.PropertyName == "LeadInquiryID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Lead Inquiry or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto(PropertyNameOf(() => LeadInquiryID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// The lead-scoped edit state, also the starting point for One.
		/// </summary>
		public virtual StateConfiguration EditForLead {
			get {
				var state = base.RunAdjustment(Edit);
				state.Command = "EDITFORLEAD";
				state.LayoutCommand = "EDITFORLEADFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}

		/// <summary>
		/// Removes LeadID from the edit form, then marks the first field that can take focus.
		/// </summary>
		public virtual LayoutConfiguration EditForLeadForm {
			get {
				var layout = base.RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORLEADFORM";
				layout.Items.RemoveBy(PropertyNameOf(() => LeadID));
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Uses the base Delete action under its own command, with the label Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForLead {
			get {
				var action = base.RunAdjustment(Delete);
				action.Command = "DELETEFORLEAD";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// AdjustGridColumns renames the LeadTitle column to GridName and drops
		/// OverrideMetaDataGroupID from this list.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var columns = new FastColumnList();
				columns.Add("LeadInquiryID", 0);
				columns.Add("LeadTitle", 120);
				columns.Add("LeadID", 0);
				columns.Add("DateOfInquiry", 120);
				columns.Add("OverrideMetaDataGroupID", 120);
				return columns;
			}
		}

		public override string GridLabelText => "Lead Inquiries";

		public override SortBy GridInitialSort => new SortBy { PropertyName = PropertyNameOf(() => LeadTitle), Direction = SortDirection.Ascending };

		public override string EditFormTitle => "Edit Lead Inquiry";

		/// <summary>
		/// Uses OverrideNewFormItems when set, otherwise the adjusted NewFormFields. It then
		/// appends a 400-high tab with Documents, Notes and the modifiable tab, each keyed on
		/// LeadInquiryID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(new TabConfiguration {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration> {
						Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT")
							.WithMap("LeadInquiryID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT")
							.WithMap("LeadInquiryID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						GetModifiableTab("LeadInquiryID")
					}
				});
				return fields;
			}
		}

		/// <summary>
		/// Merges the audit fields and LeadTitle into the new-form data fields without duplicates.
		/// The three new-form names plus five gives eight entries.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var fields = NewFormAdditionalDataFields.ToList();
				foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "LeadTitle" }) {
					if (!fields.Contains(name)) fields.Add(name);
				}
				return fields.ToArray();
			}
		}

		public override string NewFormTitle => "Add Lead Inquiry";

		/// <summary>
		/// The edit form is built from these fields too, so an entry added here also appears when
		/// editing.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration> {
			FieldConfiguration.Auto("LeadID"),
			FieldConfiguration.Auto("DateOfInquiry"),
			FieldConfiguration.Auto("OverrideMetaDataGroupID")
		};

		/// <summary>
		/// The edit form starts from this list, and EditFormAdditionalDataFields adds to it.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new[] { "LeadInquiryID", "ParentView", "SystemClassID" };
	}
}
