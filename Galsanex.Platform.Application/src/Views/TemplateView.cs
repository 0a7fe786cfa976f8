/*
 * Defines how Template records are shown and edited: attribute-tagged properties describe each
 * field, and the other members assemble grid, new, edit, preview and per-custom-form layouts from
 * the base class's building blocks. States and actions point at layouts by LayoutCommand strings,
 * so a state's LayoutCommand must equal the LayoutCommand set on the matching form. EditForm
 * starts from NewForm, so the two marker reactions and marker templates built there also apply
 * when editing. The ForMetaDataGroup family copies the standard Grid, New, Edit and Delete
 * configurations through RunAdjustment and then renames their commands and toolbar or menu entries
 * to point at one another.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Guid is the key type, matching the TemplateID primary key declared below.
	/// </summary>
	public class TemplateView : CrudViewBaseSimple<
		Template,
		Template.Full,
		Template.App,
		tw_Template,
		Guid
	>
	{
		/// <summary>The Template records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Template.App), "GetByTemplateSystemClassID"));

		//@@TAKE_NOTE
		//New properties added to views need to have special consideration taken when coding.
		//For example, say you created a view several months ago and now come back to modify it.
		//You add a new property here.  Consider all code paths that EditForm, NewForm, and GridForm might take.
		//It may be necessary to make changes in multiple places to get your code to work properly.  In particular
		//pay close attention to any MethodConfigurations below that might touch the database.


		[DataField]
		[NiceName("For Use with Datasource")]
		public string DatasourceTitle
		{
			// NewForm adds this to its DataFields, so it travels with the form data without being
			// a visible item.
			get;
			set;
		}


		/// <summary>
		/// Receives HTML from the MetaDataGroupID reaction in NewForm and is rendered through the
		/// {{MetaDataGroupAvailableMarkers}} placeholder in MetaDataGroupMarkersTemplate.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string MetaDataGroupAvailableMarkers
		{
			get;
			set;
		}

		/// <summary>
		/// Receives HTML from the DatasourceID reaction in NewForm and is rendered through the
		/// {{DatasourceAvailableMarkers}} placeholder in DatasourceMarkersTemplate.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string DatasourceAvailableMarkers
		{
			get;
			set;
		}


		public StateConfiguration EmailPreview
		{
			get
			{
				// LayoutCommand "PREVIEWFORM" must stay equal to PreviewForm's LayoutCommand,
				// because that string is how this state finds its layout; the data comes from
				// Template.App.GetForEmailPreview.
				var sc = new StateConfiguration();
				sc.Command = "EMAILPREVIEW";
				sc.LayoutCommand = "PREVIEWFORM";
				sc.Label = LabelConfiguration.TextOnly("Preview");
				sc.Method = MethodConfiguration.MethodInvoke(typeof(Template.App), "GetForEmailPreview");
				sc.Mask = "Generating Email Preview...";

				return sc;
			}
		}


		public ActionConfiguration Copy
		{
			get
			{
				// Requires a selected row, asks for confirmation, then runs Template.App.Copy;
				// CausesDataChange is set because the copy adds a record. GridForm puts this on
				// the toolbar by its property name "Copy".
				var method = new ActionConfiguration();
				method.Command = "COPY";
				method.Method = MethodConfiguration.MethodInvoke(typeof(Template.App), "Copy");
				method.Label = LabelConfiguration.TextOnly("Copy Template");
				method.Selection = SelectionConfiguration.RequiredAndEnableOn();
				method.Mask = "Copying";
				method.CausesDataChange = true;
				method.OperatingOnTypes = new List<Type> { typeof(Template) };
				method.Confirmation = new ConfirmationConfiguration
				{
					Title = "Copy Template?",
					Message = "Are you sure you want to copy this Template?",
					Type = ConfirmationType.Generic
				};

				return method;
			}
		}

		public LayoutConfiguration PreviewForm
		{
			get
			{
				// Carries only TemplateID and TemplateText, and shows TemplateText through a
				// template field instead of an editor.
				var form = new FormConfiguration();
				form.LayoutCommand = "PREVIEWFORM";
				form.Label = LabelConfiguration.TextAndIcon("Preview", "tw-icon-edit");
				form.Size = SizeConfiguration.Box(500, 800);
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action("Close")
				};
				form.DataFields = new List<string>
				{
					"TemplateID", "TemplateText"
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField("TemplateText", true)
				};

				return form;
			}
		}


		public override LayoutConfiguration GridForm
		{
			get
			{
				// Both insertions locate their anchor by predicate, so they depend on the base
				// toolbar containing a "New" item and a sort label.
				var form = base.GridForm;

				// Add Copy button after New
				form.TopToolbar.InsertAfter (
					item => item.PropertyName == "New",
					ToolbarItemConfiguration.Action("Copy")
				);

				// Add a sort picklist after the sort label
				form.TopToolbar.InsertAfter (
					item => item.Type == ToolbarItemType.SortLabel,
					ToolbarItemConfiguration.Picklist (
						typeof(TemplateSystemClassPickList),
						"TemplateSystemClassID",
						PrimitiveType.Int,
						"By Category",
						150,
						true, true, false, true
					)
				);

				return form;
			}
		}

		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// GridColumns lists TemplateText with width 120, so this removal is what keeps the
			// template body out of the grid.
			Columns.RemoveBy (x => x.PropertyName == "TemplateText");

			return Columns;
		}

		public override string GridInitialSortProperty
		{
			get
			{
				// Agrees with GridInitialSort below, which sorts by Title ascending.
				return "Title";
			}
		}

		public override MethodConfiguration EditMethodConfiguration
		{
			get
			{
				// Edit loads its record through Template.App.GetFull.
				return MethodConfiguration.MethodInvoke (typeof(Template.App), "GetFull");
			}
		}


		public override LayoutConfiguration EditForm
		{
			get
			{
				//Get our starting place from the NewForm
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "EDITFORM";

				//Put the PK back on the form
				form.Items.Add(GetModifiableFieldset("TemplateID"));

				return form;
			}
		}

		public override MethodConfiguration NewMethodConfiguration
		{
			get
			{
				// New records are created through Template.App.NewFlexible.
				return MethodConfiguration.MethodInvoke(typeof(Template.App), "NewFlexible");
			}
		}

		[TemplateField]
		public string MetaDataGroupMarkersTemplate
		{
			get
			{
				// The {{MetaDataGroupAvailableMarkers}} placeholder is filled from the data field
				// of that name; the trailing empty string adds nothing to the result.
				return
					"<div class='tw-markers-wrapper'>" +
						"<span class='tw-markers-wrapper-title'>Markers available from this Custom Form:</span><br/>" +
						"{{MetaDataGroupAvailableMarkers}}" +
					"</div>" +
				"";
			}
		}

		[TemplateField]
		public string DatasourceMarkersTemplate
		{
			get
			{
				// Same layout as MetaDataGroupMarkersTemplate, filled from the
				// DatasourceAvailableMarkers data field.
				return
					"<div class='tw-markers-wrapper'>" +
						"<span class='tw-markers-wrapper-title'>Markers available from this Datasource:</span><br/>" +
						"{{DatasourceAvailableMarkers}}" +
					"</div>" +
				"";
			}
		}

		public override LayoutConfiguration NewForm
		{
			get
			{
				var form = base.NewForm;
				form.FocusPropertyName = "Title";

				// These three names are added to the data fields so the values the reactions
				// return have fields to land in.
				form.DataFields.Add("MetaDataGroupAvailableMarkers");
				form.DataFields.Add("DatasourceAvailableMarkers");
				form.DataFields.Add("DatasourceTitle");

				// Replaces all items that base.NewForm produced; the two SimpleContainers each
				// take flex 6, so the custom form and datasource columns split the row equally.
				form.Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("TemplateSystemClassID"),
					new Fast.Horizontal(
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>{
							FieldConfiguration.Auto("MetaDataGroupID"),
							FieldConfiguration.TemplateField("MetaDataGroupMarkersTemplate")
						}),
						ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>{
							FieldConfiguration.Auto("DatasourceID"),
							FieldConfiguration.TemplateField("DatasourceMarkersTemplate")
						})
					),

					FieldConfiguration.Auto ("Active"),

					FieldConfiguration.HtmlEditor ("TemplateText", "Template Text", HtmlEditorModeEnum.Full).WithSize (SizeConfiguration.HeightValue (500))
				};

				// Each reaction fires when its trigger picklist changes, calls Template.App for
				// marker HTML, and re-renders the named template so the placeholder shows the new
				// value.
				form.Reactions = new List<ReactionConfiguration>
				{
					new ReactionConfiguration
					{
						// The template named here must be the one whose placeholder reads
						// MetaDataGroupAvailableMarkers, or the new HTML is stored but not
						// redrawn.
						TemplateRefreshes = new List<string>{"MetaDataGroupMarkersTemplate"},
						Trigger = new ReactionTriggerConfiguration("MetaDataGroupID"),
						ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MetaDataGroup Refresh Markers", p =>
						{
							var idObj = p.GetValueOr<Guid?>("MetaDataGroupID");

							// A cleared picklist returns null here instead of calling Template.App
							// with no ID.
							if (idObj == null)
								return null;

							string html = Template.App.GetMetaDataGroupItemsDisplayForMarkers(idObj);

							// The anonymous property name must match the data field name, because
							// that name is how the result reaches the
							// MetaDataGroupAvailableMarkers field.
							return new { MetaDataGroupAvailableMarkers = html };
						})
					},
					new ReactionConfiguration
					{
						TemplateRefreshes = new List<string>{"DatasourceMarkersTemplate"},
						Trigger = new ReactionTriggerConfiguration("DatasourceID"),
						ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Datasource Refresh Markers", p =>
						{
							var idObj = p.GetValueOr<Guid?>("DatasourceID");

							// Same null guard as the MetaDataGroupID reaction, for a cleared
							// datasource picklist.
							if (idObj == null)
								return null;

							string html = Template.App.GetDatasourceItemsDisplayForMarkers(idObj);

							// Property name matches the DatasourceAvailableMarkers data field read
							// by DatasourceMarkersTemplate.
							return new { DatasourceAvailableMarkers = html };
						})
					}
				};


				return form;
			}
		}

		/// <summary>
		/// A new record gets a fresh Guid as its key; the field is hidden and disabled, so users
		/// never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid TemplateID
		{
			get;
			set;
		}

		/// <summary>
		/// The remote picklist supplies the ID, and the ForeignKey attribute names
		/// MetaDataGroupTitle as the property holding the group's Title.
		/// </summary>
		[PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Remote, FinderType = typeof(MetaDataGroupView))]
		[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
		[NiceName("Custom Form (Optional)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? MetaDataGroupID
		{
			get;
			set;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Custom Form")]
		public string MetaDataGroupTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Required and picked from a local list; its Title is carried in TemplateSystemClassTitle
		/// through the ForeignKey attribute.
		/// </summary>
		[IsRequired]
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Local)]
		[ForeignKey(typeof(SystemClass), "Title", "TemplateSystemClassTitle", "Template System Class")]
		[NiceName("Template System Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int? TemplateSystemClassID
		{
			get;
			set;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Template System Class")]
		public string TemplateSystemClassTitle
		{
			get;
			set;
		}

		/// <summary>
		/// The picklist names TemplateSystemClassID as its dynamic property, so the datasource list
		/// is tied to the system class value on the form.
		/// </summary>
		[NiceName("Datasource (Required)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(DatasourcesForSystemClassPickList), Mode = PicklistMode.Remote, DynamicPropertyName = "TemplateSystemClassID")]
		public virtual Guid? DatasourceID
		{
			get;
			set;
		}

		/// <summary>
		/// Limited to 100 characters and starts as an empty string on a new record.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Title
		{
			get;
			set;
		}

		[NiceName("Template Text")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[IsHtmlEditor(Height = 600, Mode = HtmlEditorModeEnum.Full)]
		public virtual string TemplateText
		{
			get;
			set;
		}

		/// <summary>
		/// New records start active; the display attribute gives the HTML for true, false and an
		/// unknown value.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active
		{
			get;
			set;
		}

		/// <summary>
		/// Stamped with the current time on a new record and disabled for editing; Modified below
		/// follows the same rules.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy
		{
			get;
			set;
		}

		public virtual StateConfiguration ForMetaDataGroup
		{
			get
			{
				// A copy of the standard Grid state that loads rows through
				// Template.App.GetByMetaDataGroupID; its LayoutCommand must equal the one set in
				// ForMetaDataGroupForm.
				var state = RunAdjustment(Grid);
				state.Command = "FORMETADATAGROUP";
				state.LayoutCommand = "FORMETADATAGROUPFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(Template.App), "GetByMetaDataGroupID");
				state.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";

				return state;
			}
		}

		public virtual LayoutConfiguration ForMetaDataGroupForm
		{
			get
			{
				// Starts from the full GridForm, so the Copy button and category picklist are
				// kept, and then redirects entries to the ForMetaDataGroup variants.
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORMETADATAGROUPFORM";

				form.Items.ChangeBy(
					item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");

						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x =>
							{
								x.PropertyName = "DeleteForMetaDataGroup";
								x.Title = "Remove";
								return x;
							}
						);

						grid.DoubleClickPropertyName = "EditForMetaDataGroup";

						// This insert runs before the retitle below, so it anchors on the original
						// "Edit" entry; the retitle then matches PropertyName "Edit" only and
						// leaves the new EditForMetaDataGroup entry alone.
						grid.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new ContextMenuConfiguration { PropertyName = "EditForMetaDataGroup", Title = "Edit " }
						);

						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x =>
							{
								x.Title = "Edit Relationship to ";
								return x;
							}
						);

						return grid;
					}
				);

				form.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");

				// A sort is applied only when the copied form has none yet.
				if (form.InitialSort == null)
					AdjustGridSort(form);

				form.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
				form.Label = LabelConfiguration.TextOnly("Templates");

				// BottomToolbar may be null, hence the guard before removing "Tree".
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");

				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}

		[TemplateField]
		public string NewForMetaDataGroupTemplate
		{
			get
			{
				// The Handlebars-style with block reads Title from the __view context, not from
				// the Template record being added.
				return "<div class='tw-info-header'>Add Template to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForMetaDataGroup
		{
			get
			{
				// A copy of the New state with its own command and layout; the label is icon-only
				// because the text is null.
				var state = RunAdjustment(New);
				state.Command = "NEWFORMETADATAGROUP";
				state.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return state;
			}
		}

		public virtual LayoutConfiguration NewForMetaDataGroupForm
		{
			get
			{
				// The MetaDataGroupID field is removed from this form, and a header naming the
				// group is inserted at position 0.
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORMETADATAGROUPFORM";

				form.Items.RemoveBy("MetaDataGroupID");
				form.Label.Text = "Add Template to Meta Data Group";

				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));

				// Any top-level item with PropertyName TemplateID is swapped for a fieldset
				// wrapping an auto field for TemplateID.
				form.Items.ReplaceBy(
					x => x.PropertyName == "TemplateID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Template or create a new one..."),
						Layout = FieldSetLayout.Anchor,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("TemplateID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				// The toolbar's SaveNewAndContinue entry becomes SaveNewAndNew, and Enter is bound
				// to that same entry.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");

				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}

		public virtual StateConfiguration EditForMetaDataGroup
		{
			get
			{
				// A copy of the Edit state; its LayoutCommand matches EditForMetaDataGroupForm
				// below.
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORMETADATAGROUP";
				state.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return state;
			}
		}

		public virtual LayoutConfiguration EditForMetaDataGroupForm
		{
			get
			{
				// Built from EditForm, so it keeps the marker reactions and the TemplateID
				// fieldset, and then drops the MetaDataGroupID field.
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORMETADATAGROUPFORM";

				form.Items.RemoveBy("MetaDataGroupID");
				MarkFirstFocusField(form.Items);

				return form;
			}
		}

		public virtual ActionConfiguration DeleteForMetaDataGroup
		{
			get
			{
				// The grid context menu in ForMetaDataGroupForm and its toolbar both point their
				// Delete entries at this action.
				var method = RunAdjustment(Delete);
				method.Command = "DELETEFORMETADATAGROUP";
				method.Label.Text = "Remove";

				return method;
			}
		}

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Width 0 is given to the key columns TemplateID, TemplateSystemClassID and
				// MetaDataGroupID; TemplateText is listed here but removed again by
				// AdjustGridColumns.
				var columns = new FastColumnList();
				columns.Add("Title", 240);
				columns.Add("TemplateID", 0);
				columns.Add("TemplateSystemClassTitle", 120);
				columns.Add("TemplateSystemClassID", 0);
				columns.Add("DatasourceID", 120);
				columns.Add("MetaDataGroupTitle", 120);
				columns.Add("MetaDataGroupID", 0);
				columns.Add("Active", 54);
				columns.Add("TemplateText", 120);

				return columns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Templates";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
			}
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			// Adds an active-status filter on the Bool column Active beside the sort label, on top
			// of whatever the base toolbar provides.
			var toolbar = base.GridTopToolbar();

			// Add an active status picklist after the sort label
			toolbar.InsertAfter(
				t => t.Type == ToolbarItemType.SortLabel,
				ToolbarItemConfiguration.Picklist(
					typeof(ActiveColumnFilter),
					"Active",
					PrimitiveType.Bool,
					"By Active Status",
					120,
					false, true, false, true,
					"true"
				)
			);

			return toolbar;
		}

		public override string EditFormTitle
		{
			get
			{
				// {{Title}} is filled from the record being edited.
				return "Edit Template: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems wins when set; otherwise the adjusted NewFormFields list is
				// used, and a tab container is appended to it.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				var tabs = new TabConfiguration();
				tabs.Size = SizeConfiguration.Anchor95AndHeight(400);
				// The subview runs LeadEnrollmentConfigurationJoinProgramView in its FORTEMPLATE
				// command, and the map pairs this view's TemplateID with SuccessTemplateID there.
				tabs.Items = new List<LayoutFieldConfiguration>
				{
					SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORTEMPLATE").WithMap(new[] { "TemplateID", "SuccessTemplateID" }),
					GetModifiableTab("TemplateID")
				};

				fields.Add(tabs);

				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new-form fields and adds each audit and title field only if
				// absent; with the current ["TemplateID"] the result has seven entries and no
				// duplicates.
				var dataFields = NewFormAdditionalDataFields.ToList();

				if (!dataFields.Contains("Created")) dataFields.Add("Created");
				if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
				if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
				if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
				if (!dataFields.Contains("MetaDataGroupTitle")) dataFields.Add("MetaDataGroupTitle");
				if (!dataFields.Contains("TemplateSystemClassTitle")) dataFields.Add("TemplateSystemClassTitle");

				return dataFields.ToArray();
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add Template";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// This list feeds EditFormFields.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("MetaDataGroupID"),
					FieldConfiguration.Auto("TemplateSystemClassID"),
					FieldConfiguration.Auto("DatasourceID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("TemplateText"),
					FieldConfiguration.Auto("Active")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// TemplateID is the only extra data field for new forms, and
				// EditFormAdditionalDataFields builds on it.
				return new string[] { "TemplateID" };
			}
		}
	}
}
