/*
 * Configures the admin CRUD view for evaluation matrix records: the attributed properties declare
 * each bound field's defaults, validation and display, and the overridden members build the grid,
 * new-form and edit-form layouts. A Copy action and a Preview report link are added to the grid
 * toolbar by property name. A set of ForEvaluationMatrixScale states and layouts is derived from
 * the base Grid, GridForm, New, NewForm, Edit, EditForm and Delete configurations through
 * RunAdjustment, then given new command and layout-command strings so the grid can run filtered to
 * one scale. States reach their layouts by matching LayoutCommand strings, so the paired strings
 * in this class must stay identical.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments bind the view to EvaluationMatrix, its nested Full and App types,
	/// tw_EvaluationMatrix and a Guid key; the App type is what the Copy action and the
	/// scale-filtered grid call into by method name.
	/// </summary>
	public class EvaluationMatrixView : CrudViewBaseSimple<EvaluationMatrix, EvaluationMatrix.Full, EvaluationMatrix.App, tw_EvaluationMatrix, Guid>
	{
		/// <summary>
		/// Runs EvaluationMatrix.App's "Copy" method on the selected row; the method is named by a
		/// string, so renaming it on App is not caught by the compiler.
		/// </summary>
		public ActionConfiguration Copy
		{
			get
			{
				ActionConfiguration a = new ActionConfiguration()
				{
					Command = "COPY",
					Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrix.App), "Copy"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
					CausesDataChange = true,
					OperatingOnTypes = new List<Type>(new Type[] { typeof(EvaluationMatrix) })
				};

				return a;
			}
		}

		public ViewLinkConfiguration Preview
		{
			get
			{
				// Opens EndOfSemesterMatrixTestReport under the label "Preview"; the grid toolbar
				// refers to this member by its property name "Preview".
				var a = ReportActionLibrary.LaunchReportSingleOnly("Preview", typeof(EndOfSemesterMatrixTestReport), "Preview", null, false);
				return a;
			}
		}

		public override LayoutConfiguration GridForm
		{
			get
			{
				LayoutConfiguration a = base.GridForm;

				// Copy must be inserted before Preview because the second insertion anchors on
				// "Copy"; the resulting order is Edit, Copy, Preview.
				a.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action("Copy"));
				a.TopToolbar.InsertAfter("Copy", ToolbarItemConfiguration.Action("Preview"));

				return a;
			}
		}

		/// <summary>
		/// Only the direct items of the first tab set are scanned; any EvaluationMatrixJoinView
		/// subview found there gets the SPECIALFORCOURSE layout command in place of the
		/// FOREVALUATIONMATRIX command set when the edit fields were built.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			var items = layout.Items;
			var tab = items.GetFirstTabs();

			foreach (var item in tab.Items)
			{
				if (item is SubviewConfiguration && (item as SubviewConfiguration).ViewName == typeof(EvaluationMatrixJoinView))
				{
					(item as SubviewConfiguration).LayoutCommand = "SPECIALFORCOURSE";
				}
			}
			return layout;
		}

		public override List<LayoutFieldConfiguration> OverrideEditFormItems
		{
			get
			{
				// OverrideNewFormItems builds a fresh list on every read, so the Add below does
				// not change the new form.
				var baseFormFieldItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The appended tab puts the items subview first and the join subview second, which
				// is the reverse of EditFormFields.
				baseFormFieldItems.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
						{
							SubviewConfiguration.SimpleAsFit("Evaluation Matrix Items", typeof(EvaluationMatrixItemView), "FOREVALUATIONMATRIX"),
							SubviewConfiguration.SimpleAsFit("Using this Evaluation Matrix", typeof(EvaluationMatrixJoinView), "FOREVALUATIONMATRIX"),
							GetModifiableTab("EvaluationMatrixID")
						})
					});

				return baseFormFieldItems;
			}
		}

		public override List<LayoutFieldConfiguration> OverrideNewFormItems
		{
			get
			{
				// Two full-width horizontal rows, the first with auto flex, followed by the
				// description box; the same nine fields appear in NewFormFields as a flat list.
				return new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
						ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
						{
							FieldConfiguration.Auto("Title"),
							FieldConfiguration.Auto("DisplayTitle"),
							FieldConfiguration.Auto("EvaluationMatrixScaleID")
								.WithQuickTip("This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")
						})).WithAutoFlex(),
						ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
						{
							FieldConfiguration.Auto("Active")
								.WithQuickTip("Keep this option checked if you want to use this matrix on all courses where you have attached this matrix. If you uncheck this option, teachers will no longer be able to use this matrix to evaluate their students."),
							FieldConfiguration.Auto("HideKeyOnReport"),
							FieldConfiguration.Auto("HideKeyOnPortal"),
							FieldConfiguration.Auto("DoNotShowScale"),
							FieldConfiguration.Auto("IsForDisplayOnly")
						})), 
						FieldConfiguration.Auto("PublicDescription")
							.WithQuickTip("Use this box to explain what this matrix evaluates. The description you enter here may appear on assessment reports when you generate reports with matrixes turned on.")
				});
			}
		}

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Evaluation Matrixes");
			return layout;
		}

		/// <summary>
		/// New records get a random Guid here, and the field is hidden and disabled so users never
		/// type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.RandomGuid)]
		[IsRequired]
		[NiceName("Evaluation Matrix")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		virtual public Guid EvaluationMatrixID
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Internal Matrix Title", "This title is displayed only in the Admin. This title is not shown in the Portal, nor is it shown on the printed report.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		virtual public String Title
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Printed Matrix Title", "This title is shown to teachers in the Portal as well as on the printed report that may be released to (viewed by) parents and students.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		virtual public String DisplayTitle
		{
			get;
			set;
		}

		[NiceName("Public Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		virtual public String PublicDescription
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a matrix may have no scale; the ForeignKey attribute pulls the scale's
		/// Title into EvaluationMatrixScaleTitle below.
		/// </summary>
		[PicklistField(
		PicklistName = typeof(EvaluationMatrixScale.EvaluationMatrixScalePickList),
		Mode = PicklistMode.Dropdown)]
		[ForeignKey(
		typeof(EvaluationMatrixScale),
		"Title",
		"EvaluationMatrixScaleTitle",
		"Evaluation Matrix Scale")]
		[NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		virtual public Guid? EvaluationMatrixScaleID
		{
			get;
			set;
		}
		/// <summary>
		/// Not virtual and not marked DoNotEncode, unlike the other data fields; it is the display
		/// column named in the foreign key above and is also requested in
		/// EditFormAdditionalDataFields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Evaluation Matrix Scale")]
		public String EvaluationMatrixScaleTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Defaults to true for new records; the Active picklist filter added in GridTopToolbar
		/// works on this column.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		virtual public Boolean Active
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Hide Key On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		virtual public Boolean HideKeyOnReport
		{
			get;
			set;
		}

		/// <summary>
		/// Created and Modified both default to the current time and are disabled, so forms show
		/// them without letting users edit them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndShortTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		virtual public DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		virtual public Guid? CreatedBy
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndShortTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		virtual public DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		virtual public Guid? ModifiedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Hide Key On Portal")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		virtual public Boolean HideKeyOnPortal
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Do Not Show Scale")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		virtual public Boolean DoNotShowScale
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Is For Display Only")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		virtual public Boolean IsForDisplayOnly
		{
			get;
			set;
		}

		/// <summary>
		/// Loads rows through App's GetByEvaluationMatrixScaleID; OperatingOnTypeMatchPropertyName
		/// ties this grid to the parent record's EvaluationMatrixScaleID, and its LayoutCommand
		/// must equal the one set in ForEvaluationMatrixScaleForm.
		/// </summary>
		virtual public StateConfiguration ForEvaluationMatrixScale
		{
			get
			{
				StateConfiguration a = RunAdjustment(Grid);

				a.Command = "FOREVALUATIONMATRIXSCALE";
				a.LayoutCommand = "FOREVALUATIONMATRIXSCALEFORM";
				a.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrix.App), "GetByEvaluationMatrixScaleID");
				a.OperatingOnTypeMatchPropertyName = "EvaluationMatrixScaleID";

				return a;
			}
		}

		virtual public LayoutConfiguration ForEvaluationMatrixScaleForm
		{
			get
			{
				LayoutConfiguration a = RunAdjustment(GridForm);

				a.LayoutCommand = "FOREVALUATIONMATRIXSCALEFORM";
				// Only grid items change: the scale title column is dropped because every row
				// shares one scale, Delete becomes a scale-specific "Remove", and double-click
				// opens the scale-specific edit state.
				a.Items.ChangeBy(g => g is GridConfiguration,
				g =>
				{
					GridConfiguration b = g as GridConfiguration;
					b.ColumnSetup.RemoveBy("EvaluationMatrixScaleTitle");
					b.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForEvaluationMatrixScale";
						x.Title = "Remove";
						return x;
					});
					b.DoubleClickPropertyName = "EditForEvaluationMatrixScale";
					// Anchors on the item whose PropertyName is "Edit"; the retitle on the next
					// call matches by PropertyName too, so both find the original entry no matter
					// which runs first.
					b.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
					{
						PropertyName = "EditForEvaluationMatrixScale",
						Title = "Edit "
					});
					b.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return b;
				});

				// The toolbar's New and Delete buttons are renamed to the scale-specific states
				// declared below, which keep the filtered grid within its own commands.
				a.TopToolbar.ChangePropertyName("New", "NewForEvaluationMatrixScale");
				// Sort defaults are applied only when the inherited layout has no initial sort.
				if (a.InitialSort == null) AdjustGridSort(a);
				a.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrixScale");
				a.Label = LabelConfiguration.TextOnly("Evaluation Matrices");
				// BottomToolbar can be null here, so the Tree button is removed only when a bottom
				// toolbar exists.
				if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");
				a.FocusPropertyName = FirstFocusableField(a.Items);
				return a;
			}
		}

		[TemplateField]
		public string NewForEvaluationMatrixScaleTemplate
		{
			get
			{
				// The Handlebars block {{#with __view}}{{Title}}{{/with}} reads Title from the
				// __view object in the template data.
				return "<div class='tw-info-header'>Add Evaluation Matrix to Evaluation Matrix Scale <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		virtual public StateConfiguration NewForEvaluationMatrixScale
		{
			get
			{
				StateConfiguration a = RunAdjustment(New);

				a.Command = "NEWFOREVALUATIONMATRIXSCALE";
				a.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEFORM";
				a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return a;
			}
		}

		/// <summary>
		/// Starts from the ordinary new form, removes the scale picker, puts the header template
		/// first and wraps the EvaluationMatrixID field in a labelled field set.
		/// </summary>
		virtual public LayoutConfiguration NewForEvaluationMatrixScaleForm
		{
			get
			{
				LayoutConfiguration a = RunAdjustment(NewForm);
				ParameterMap EvaluationMatrixTitlePM = new ParameterMap("EvaluationMatrixTitle", "EvaluationMatrixTitle");

				a.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEFORM";
				a.Items.RemoveBy("EvaluationMatrixScaleID");
				a.Label.Text = "Add Evaluation Matrix to Evaluation Matrix Scale";
				a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEvaluationMatrixScaleTemplate"));
				a.Items.ReplaceBy(x => x.PropertyName == "EvaluationMatrixID",
								new FieldSetConfiguration()
								{
									Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix or create a new one..."),
									Layout = FieldSetLayout.Horizontal,
									Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
						{
							FieldConfiguration.Auto("EvaluationMatrixID")
								.WithSize(SizeConfiguration.Anchor95)
						})
								});
				// Save-and-continue is swapped for save-and-new and bound to Enter, so several
				// matrices can be added in a row.
				a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				a.TopToolbar.SetEnter("SaveNewAndNew");
				a.FocusPropertyName = FirstFocusableField(a.Items);
				return a;
			}
		}

		virtual public StateConfiguration EditForEvaluationMatrixScale
		{
			get
			{
				// The command and layout command here must match EditForEvaluationMatrixScaleForm
				// and the double-click name set in the scale grid.
				StateConfiguration a = RunAdjustment(Edit);
				a.Command = "EDITFOREVALUATIONMATRIXSCALE";
				a.LayoutCommand = "EDITFOREVALUATIONMATRIXSCALEFORM";
				a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return a;
			}
		}

		virtual public LayoutConfiguration EditForEvaluationMatrixScaleForm
		{
			get
			{
				// The scale picker is removed because the scale comes from the context this form
				// runs in.
				LayoutConfiguration a = RunAdjustment(EditForm);
				a.LayoutCommand = "EDITFOREVALUATIONMATRIXSCALEFORM";
				a.Items.RemoveBy("EvaluationMatrixScaleID");
				MarkFirstFocusField(a.Items);
				return a;
			}
		}

		virtual public ActionConfiguration DeleteForEvaluationMatrixScale
		{
			get
			{
				// Same action as Delete under a scale-specific command, shown as "Remove" to match
				// the context menu entry.
				ActionConfiguration a = RunAdjustment(Delete);
				a.Command = "DELETEFOREVALUATIONMATRIXSCALE";
				a.Label.Text = "Remove";
				return a;
			}
		}

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// The two Guid key columns are listed with a width of 0, while the text and flag
				// columns get fixed widths.
				FastColumnList a = new FastColumnList();
				a.Add("Title", 240);
				a.Add("EvaluationMatrixID", 0);
				a.Add("DisplayTitle", 120);
				a.Add("PublicDescription", 120);
				a.Add("EvaluationMatrixScaleTitle", 120);
				a.Add("EvaluationMatrixScaleID", 0);
				a.Add("Active", 54);
				a.Add("HideKeyOnReport", 135);
				a.Add("HideKeyOnPortal", 135);
				a.Add("DoNotShowScale", 126);
				a.Add("IsForDisplayOnly", 144);
				return a;
			}
		}

		public override String GridLabelText
		{
			get
			{
				return "Evaluation Matrices";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				// Rows start sorted by Title, A to Z.
				return new SortBy()
				{
					PropertyName = "Title",
					Direction = SortDirection.Ascending
				};
			}
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var a = base.GridTopToolbar();
			// Puts a By Active Status picklist, backed by ActiveColumnFilter on the Active column,
			// right after the search box.
			a.InsertAfter(t => t.Type == ToolbarItemType.SearchInput,
					ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),
														"Active", PrimitiveType.String,
													"By Active Status",
														120, false, true,
														false, true,
													"true"));
			return a;
		}

		public override List<Type> AdditionalSaveOperatingOnTypes
		{
			get
			{
				// Declares EvaluationMatrixJoin as a type that saving this view also operates on.
				return new List<Type>
				{
					typeof(EvaluationMatrixJoin)
				};
			}
		}

		public override string EditFormTitle
		{
			get
			{
				// {{Title}} is filled with the record's internal title.
				return "Edit Evaluation Matrix: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Builds the same field list and tab as OverrideEditFormItems, but with the join
				// subview before the items subview.
				var baseFormFieldItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				baseFormFieldItems.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
						{
							SubviewConfiguration.SimpleAsFit("Using this Evaluation Matrix", typeof(EvaluationMatrixJoinView), "FOREVALUATIONMATRIX"),
							SubviewConfiguration.SimpleAsFit("Evaluation Matrix Items", typeof(EvaluationMatrixItemView), "FOREVALUATIONMATRIX"),
							GetModifiableTab("EvaluationMatrixID")
						})
					});

				return baseFormFieldItems;
			}
		}
		/// <summary>
		/// Starts from NewFormAdditionalDataFields and adds five fields only when absent, so
		/// repeats never appear; with the single key shown, the result is EvaluationMatrixID,
		/// Created, CreatedBy, Modified, ModifiedBy, EvaluationMatrixScaleTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				string[] fields = NewFormAdditionalDataFields;
				List<string> additionalDetailsMinusCreatedDate = fields.ToList();
				if (!additionalDetailsMinusCreatedDate.Contains("Created"))
					additionalDetailsMinusCreatedDate.Add("Created");
				if (!additionalDetailsMinusCreatedDate.Contains("CreatedBy"))
					additionalDetailsMinusCreatedDate.Add("CreatedBy");
				if (!additionalDetailsMinusCreatedDate.Contains("Modified"))
					additionalDetailsMinusCreatedDate.Add("Modified");
				if (!additionalDetailsMinusCreatedDate.Contains("ModifiedBy"))
					additionalDetailsMinusCreatedDate.Add("ModifiedBy");
				if (!additionalDetailsMinusCreatedDate.Contains("EvaluationMatrixScaleTitle"))
					additionalDetailsMinusCreatedDate.Add("EvaluationMatrixScaleTitle");
				fields = additionalDetailsMinusCreatedDate.ToArray();

				return fields;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add Evaluation Matrix";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Same nine fields as OverrideNewFormItems but in a flat list, with
				// PublicDescription placed before the scale picker.
				return new List<LayoutFieldConfiguration>(new LayoutFieldConfiguration[]
				{
							FieldConfiguration.Auto("Title"),
							FieldConfiguration.Auto("DisplayTitle"),
							FieldConfiguration.Auto("PublicDescription"),
							FieldConfiguration.Auto("EvaluationMatrixScaleID"),
							FieldConfiguration.Auto("Active"),
							FieldConfiguration.Auto("HideKeyOnReport"),
							FieldConfiguration.Auto("HideKeyOnPortal"),
							FieldConfiguration.Auto("DoNotShowScale"),
							FieldConfiguration.Auto("IsForDisplayOnly")
				});
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// Only the key travels with a new record beyond the visible form fields;
				// EditFormAdditionalDataFields extends this list.
				return new string[] { "EvaluationMatrixID"};
			}
		}
	}
}
