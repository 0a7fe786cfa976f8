/*
 * Sets up the admin CRUD screens for activity log records: the main grid, a read-mostly edit form
 * shown under a "View" label, the new form, and the attribute metadata on each data property that
 * drives field rendering, defaults and validation. Most members fetch a base configuration, either
 * directly or through RunAdjustment, change it in place and return it. Two scoped variants, one
 * keyed on HistoryLogID and one on UserID, each add a grid state plus new, edit and delete states.
 * Each state and its form set the same LayoutCommand string, and menu and toolbar entries point to
 * states by property-name strings, so renaming a member means updating those strings as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Net;


namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// View class for ActivityLog records; the last type argument, Guid, matches the type of the
	/// ActivityLogID primary key declared below.
	/// </summary>
	public class ActivityLogView : CrudViewBaseSimple<ActivityLog, ActivityLog.Full, ActivityLog.App, tw_ActivityLog, System.Guid>
	{

		/// <summary>
		/// Together with GridInitialSortDirection below, this sorts by OccurredOn descending, so
		/// the newest entries appear first where this pair is used.
		/// </summary>
		public override string GridInitialSortProperty
		{
			get
			{
				return "OccurredOn";
			}
		}

		public override SortDirection GridInitialSortDirection
		{
			get
			{
				return SortDirection.Descending;
			}
		}

		public override Common.Admin.Views.LayoutConfiguration GridForm
		{
			get
			{
				// Starts from the base layout and edits its first grid in place; the nested
				// RemoveBy calls pass the collection from the inner call to the outer one,
				// dropping the HistoryLogTitle and SystemAlertTitle columns.
				LayoutConfiguration Config = base.GridForm;
				GridConfiguration Grid = Galsanex.Common.Admin.Views.Extensions.GetFirstGrid(Config.Items);

				Galsanex.Common.Admin.Views.Extensions.RemoveBy(Galsanex.Common.Admin.Views.Extensions.RemoveBy(Grid.ColumnSetup, "HistoryLogTitle"), "SystemAlertTitle");

				return Config;
			}
		}

		public override Common.Admin.Views.StateConfiguration Edit
		{
			get
			{
				// Keeps the base edit state but relabels it "View" with the view icon, matching
				// the template-rendered EditForm below.
				var Config = base.Edit;
				Config.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon("View", "tw-icon-viewlatest");
				return Config;
			}
		}

		public override Common.Admin.Views.LayoutConfiguration EditForm
		{
			get
			{
				LayoutConfiguration Config = base.EditForm;

				// Replaces the base items entirely. Every field except Reviewed gets a template
				// that renders its value as text, so Reviewed is the one field left in its default
				// auto rendering. UserID displays UserTitle rather than the raw Guid.
				Config.Items = new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("UserID").WithTemplate("{{UserTitle}}"),
					FieldConfiguration.Auto("OccurredOn").WithTemplate("{{date OccurredOn \"m/d/Y h:ia\"}}"),
					FieldConfiguration.Auto("Origin").WithTemplate("{{Origin}}"),
					FieldConfiguration.Auto("ActivityType").WithTemplate("{{ActivityType}}"),
					FieldConfiguration.Auto("InformationJSON").WithTemplate("{{InformationJSON}}"),
					FieldConfiguration.Auto("IPAddress").WithTemplate("{{IPAddress}}"),
					FieldConfiguration.Auto("Reviewed")
				};

				return Config;
			}
		}

		/// <summary>
		/// Primary key: a new Guid is assigned on create via NewValue, and the field is hidden and
		/// disabled so it is never typed in.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Activity Log")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid ActivityLogID { get; set; }

		/// <summary>
		/// Picked through a search-mode User picklist; the ForeignKey attribute links it to
		/// UserTitle, which carries the display text.
		/// </summary>
		[PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? UserID { get; set; }

		/// <summary>
		/// Display and search text for UserID. Unlike the data columns, it is not virtual.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("User")]
		public string UserTitle { get; set; }

		/// <summary>
		/// Same pattern as UserID, pointing at HistoryLog, with HistoryLogTitle as its display
		/// property.
		/// </summary>
		[PicklistField(PicklistName = typeof(HistoryLog.HistoryLogPickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(HistoryLog), "UserName", "HistoryLogTitle", "History Log")]
		[NiceName("History Log")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? HistoryLogID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("History Log")]
		public string HistoryLogTitle { get; set; }

		/// <summary>
		/// Unlike the other two Guid links, this has no picklist or ForeignKey attribute, so it is
		/// a plain nullable Guid field.
		/// </summary>
		[NiceName("System Alert")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? SystemAlertID { get; set; }

		/// <summary>
		/// Required, and shown with both date and time. ManagedDateTime also applies to it.
		/// </summary>
		[IsRequired]
		[NiceName("Occurred On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDateTime]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime OccurredOn { get; set; }

		/// <summary>
		/// Required, capped at 100 characters, and given a new-record default through NewValue.
		/// </summary>
		[IsRequired]
		[NiceName("Origin")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Origin { get; set; }

		/// <summary>
		/// Stored as ActivityType and capped at 100 characters, but labelled through NiceName with
		/// its own title and help text.
		/// </summary>
		[IsRequired]
		[NiceName("Activity Category", "Activity categories help you group and organize your volunteer activities. For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. Categories can be used when running reports and they also permit volunteers to filter opportunities by activity categories in the portal.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string ActivityType { get; set; }

		/// <summary>
		/// No length limit and not sortable, though it is searchable.
		/// </summary>
		[NiceName("InformationJSON")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual string InformationJSON { get; set; }

		[IsRequired]
		[NiceName("IP Address")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual string IPAddress { get; set; }

		/// <summary>
		/// NewValue(true) means new records start with Reviewed set; the grid shows "Yes" or "No".
		/// </summary>
		[IsRequired]
		[NiceName("Reviewed")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool Reviewed { get; set; }

		/// <summary>
		/// Audit fields: Created and Modified default to the current time, and all four are
		/// disabled so users cannot edit them.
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Relative)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Grid state scoped to one history log. It copies Grid through RunAdjustment and swaps the
		/// data method to GetByHistoryLogID on ActivityLog.App.
		/// </summary>
		public virtual StateConfiguration ForHistoryLog
		{
			get
			{
				var config = RunAdjustment(Grid);

				config.Command = "FORHISTORYLOG"; // State to move to when the action succeeds
				config.LayoutCommand = "FORHISTORYLOGFORM"; // The layout to call for doing the UI for the action
				config.Method = MethodConfiguration.MethodInvoke(typeof(ActivityLog.App), "GetByHistoryLogID");
				config.OperatingOnTypeMatchPropertyName = "HistoryLogID"; // When doing a New+ or Edit, the type matching this property in the cache will be updated.

				return config;
			}
		}

		public virtual LayoutConfiguration ForHistoryLogForm
		{
			get
			{
				// Layout for the ForHistoryLog state, built from GridForm, so HistoryLogTitle and
				// SystemAlertTitle are already gone from the first grid. Each grid item is then
				// rewired to the scoped states.
				LayoutConfiguration Config = RunAdjustment(GridForm);
				Config.LayoutCommand = "FORHISTORYLOGFORM";

				Galsanex.Common.Admin.Views.Extensions.ChangeBy(Config.Items, (a => a is GridConfiguration),
					(a) =>
					{
						GridConfiguration grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("HistoryLogTitle");
						// Context-menu Delete becomes DeleteForHistoryLog, titled "Remove". Its
						// action, DeleteForHistoryLog, is relabelled "Remove" as well.
						grid.ContextMenu.ChangeBy((x => x.PropertyName == "Delete"),
							(x) => { x.PropertyName = "DeleteForHistoryLog"; x.Title = "Remove"; return x; }
						);
						grid.DoubleClickPropertyName = "EditForHistoryLog";
						// Insert runs first, while an "Edit" entry still exists to anchor it. The
						// retitle on the next line matches only PropertyName "Edit", so the new
						// "EditForHistoryLog" entry keeps its own title.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForHistoryLog", Title = "Edit " });
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
						return grid;
					}
				);

				Config.TopToolbar.ChangePropertyName("New", "NewForHistoryLog");
				// Applies the default sort only when the base layout did not set one.
				if (Config.InitialSort == null) { AdjustGridSort(Config); }
				Config.TopToolbar.ChangePropertyName("Delete", "DeleteForHistoryLog");

				Config.Label = LabelConfiguration.TextOnly("Activity Logs");
				// Removes the Tree button only when a bottom toolbar exists; some layouts have
				// none.
				if (Config.BottomToolbar != null) { Config.BottomToolbar.RemoveBy("Tree"); }

				// Computed last, so the focus reflects the final item list.
				Config.FocusPropertyName = FirstFocusableField(Config.Items);

				return Config;
			}
		}

		/// <summary>
		/// Header template placed at the top of NewForHistoryLogForm; it renders UserName from the
		/// __view context.
		/// </summary>
		[TemplateField()]
		public string NewForHistoryLogTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Activity Log to History Log <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForHistoryLog
		{
			get
			{
				// Copies the New state and points it at NEWFORHISTORYLOGFORM, showing only the
				// add-new icon.
				var Config = RunAdjustment(New);

				Config.Command = "NEWFORHISTORYLOG"; // State to move to when the action succeeds
				Config.LayoutCommand = "NEWFORHISTORYLOGFORM"; // The layout to call for doing the UI for the action
				Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return Config;
			}
		}

		public virtual LayoutConfiguration NewForHistoryLogForm
		{
			get
			{
				var Config = RunAdjustment(NewForm);
				ParameterMap customMapping = new ParameterMap("ActivityLogTitle", "ActivityLogTitle");
				Config.LayoutCommand = "NEWFORHISTORYLOGFORM";
				// HistoryLogID is removed from this form, so users do not pick the history log
				// here.
				Config.Items.RemoveBy("HistoryLogID");
				Config.Label.Text = "Add Activity Log to History Log";

				Config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHistoryLogTemplate"));

				// Wraps the ActivityLogID item in an anchor-layout fieldset with a prompt label
				// and a 95% anchor width.
				Config.Items.ReplaceBy(x => x.PropertyName == "ActivityLogID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Activity Log or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("ActivityLogID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// The save-and-continue button becomes save-and-new and is bound to Enter, so
				// several records can be added in a row.
				Config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				Config.TopToolbar.SetEnter("SaveNewAndNew");
				Config.FocusPropertyName = FirstFocusableField(Config.Items);

				return Config;
			}
		}

		public virtual StateConfiguration EditForHistoryLog
		{
			get
			{
				// Copies the Edit state, which carries the "View" label, then swaps in the edit
				// icon and the scoped commands.
				var Config = RunAdjustment(Edit);

				Config.Command = "EDITFORHISTORYLOG"; // State to move to when the action succeeds
				Config.LayoutCommand = "EDITFORHISTORYLOGFORM"; // The layout to call for doing the UI for the action
				Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return Config;
			}
		}

		public virtual LayoutConfiguration EditForHistoryLogForm
		{
			get
			{
				// Built from EditForm's template list; focus here is set with MarkFirstFocusField
				// rather than by assigning FocusPropertyName.
				var Config = RunAdjustment(EditForm);
				Config.LayoutCommand = "EDITFORHISTORYLOGFORM";

				Config.Items.RemoveBy("HistoryLogID");
				MarkFirstFocusField(Config.Items);

				return Config;
			}
		}

		public virtual ActionConfiguration DeleteForHistoryLog
		{
			get
			{
				// Copies the base Delete action; only the command and label change, to
				// "DELETEFORHISTORYLOG" and "Remove".
				ActionConfiguration Config = RunAdjustment(Delete);
				Config.Command = "DELETEFORHISTORYLOG";
				Config.Label.Text = "Remove";

				return Config;
			}
		}

		public virtual StateConfiguration ForUser
		{
			get
			{
				// User-scoped counterpart of ForHistoryLog: it loads rows through GetByUserID and
				// matches on UserID.
				var config = RunAdjustment(Grid);

				config.Command = "FORUSER"; // State to move to when the action succeeds
				config.LayoutCommand = "FORUSERFORM"; // The layout to call for doing the UI for the action
				config.Method = MethodConfiguration.MethodInvoke(typeof(ActivityLog.App), "GetByUserID");
				config.OperatingOnTypeMatchPropertyName = "UserID"; // When doing a New+ or Edit, the type matching this property in the cache will be updated.

				return config;
			}
		}

		public virtual LayoutConfiguration ForUserForm
		{
			get
			{
				// Mirrors ForHistoryLogForm with the User names. Here the UserTitle column is
				// removed, because every row shares the same user.
				LayoutConfiguration Config = RunAdjustment(GridForm);
				Config.LayoutCommand = "FORUSERFORM";

				Galsanex.Common.Admin.Views.Extensions.ChangeBy(Config.Items, (a => a is GridConfiguration),
					(a) =>
					{
						GridConfiguration grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("UserTitle");
						grid.ContextMenu.ChangeBy((x => x.PropertyName == "Delete"),
							(x) => { x.PropertyName = "DeleteForUser"; x.Title = "Remove"; return x; }
						);
						grid.DoubleClickPropertyName = "EditForUser";
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForUser", Title = "Edit " });
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
						return grid;
					}
				);

				Config.TopToolbar.ChangePropertyName("New", "NewForUser");
				if (Config.InitialSort == null) { AdjustGridSort(Config); }
				Config.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");

				Config.Label = LabelConfiguration.TextOnly("Activity Logs");
				if (Config.BottomToolbar != null) { Config.BottomToolbar.RemoveBy("Tree"); }

				Config.FocusPropertyName = FirstFocusableField(Config.Items);

				return Config;
			}
		}

		/// <summary>
		/// Header for NewForUserForm, rendering UserName from the __view context.
		/// </summary>
		[TemplateField()]
		public string NewForUserTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Activity Log to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForUser
		{
			get
			{
				// Copies the New state and points it at NEWFORUSERFORM with the add-new icon.
				var Config = RunAdjustment(New);

				Config.Command = "NEWFORUSER"; // State to move to when the action succeeds
				Config.LayoutCommand = "NEWFORUSERFORM"; // The layout to call for doing the UI for the action
				Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return Config;
			}
		}

		public virtual LayoutConfiguration NewForUserForm
		{
			get
			{
				// Same steps as NewForHistoryLogForm, but removes UserID and uses the User header
				// and label.
				var Config = RunAdjustment(NewForm);
				ParameterMap customMapping = new ParameterMap("ActivityLogTitle", "ActivityLogTitle");
				Config.LayoutCommand = "NEWFORUSERFORM";
				Config.Items.RemoveBy("UserID");
				Config.Label.Text = "Add Activity Log to User";

				Config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));

				Config.Items.ReplaceBy(x => x.PropertyName == "ActivityLogID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Activity Log or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("ActivityLogID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				Config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				Config.TopToolbar.SetEnter("SaveNewAndNew");
				Config.FocusPropertyName = FirstFocusableField(Config.Items);

				return Config;
			}
		}

		public virtual StateConfiguration EditForUser
		{
			get
			{
				// Copies Edit, swapping in the edit icon and the EDITFORUSER commands.
				var Config = RunAdjustment(Edit);

				Config.Command = "EDITFORUSER"; // State to move to when the action succeeds
				Config.LayoutCommand = "EDITFORUSERFORM"; // The layout to call for doing the UI for the action
				Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return Config;
			}
		}

		public virtual LayoutConfiguration EditForUserForm
		{
			get
			{
				// Removes any UserID item from the edit layout and marks its first focus field.
				var Config = RunAdjustment(EditForm);
				Config.LayoutCommand = "EDITFORUSERFORM";

				Config.Items.RemoveBy("UserID");
				MarkFirstFocusField(Config.Items);

				return Config;
			}
		}

		public virtual ActionConfiguration DeleteForUser
		{
			get
			{
				// Copies the base Delete action with the DELETEFORUSER command and a "Remove"
				// label.
				ActionConfiguration Config = RunAdjustment(Delete);
				Config.Command = "DELETEFORUSER";
				Config.Label.Text = "Remove";

				return Config;
			}
		}

		/// <summary>
		/// List of columns for a grid response, such as "List",
		/// "SearchUser" or similar.
		/// </summary>
		/// <returns>List of column names.</returns>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
					// The second argument is the column width. ID columns get 0, presumably to
					// keep their values in the row without showing them; titles and data get 120,
					// and the boolean Reviewed gets 72. SystemAlertID is listed at 120 and has no
					// title column.
					FastColumnList Columns = new FastColumnList();

					Columns.Add("ActivityLogID", 0);
					Columns.Add("UserTitle", 120);
					Columns.Add("UserID", 0);
					Columns.Add("HistoryLogTitle", 120);
					Columns.Add("HistoryLogID", 0);
					Columns.Add("SystemAlertID", 120);
					Columns.Add("OccurredOn", 120);
					Columns.Add("Origin", 120);
					Columns.Add("ActivityType", 120);
					Columns.Add("InformationJSON", 120);
					Columns.Add("IPAddress", 120);
					Columns.Add("Reviewed", 72);
					
				return Columns;

			}
		}

		public override string GridLabelText
		{
		  get
		  {
			  return "Activity Logs";
		  }
		}

		/// <summary>
		/// Default sort for the data list view.  "TitleProperty" by default.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				// Sorts by UserTitle ascending. This is a separate member from the
				// OccurredOn/Descending pair above.
				return new SortBy{PropertyName="UserTitle", Direction=SortDirection.Ascending};
			}
		}

		/// <summary>
		/// Form title for the Edit form.
		/// </summary>
		public override string EditFormTitle
		{
			get
			{
				return "Edit Activity Log";
			}
		}

		/// <summary>
		/// Fields for Edit form. 
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Reuses the new-form field list, or OverrideNewFormItems when that is set, then
				// appends the modifiable fieldset for ActivityLogID. Changes to NewFormFields
				// therefore also reach this list.
				List<LayoutFieldConfiguration> Config = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				Config.Add(GetModifiableFieldset("ActivityLogID"));
				return Config;
		 }
		}

		/// <summary>
		/// Fields to make available that aren't on the form (usually for binder purposes).  "CanEditTitle" and "TitleProperty" by default.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from NewFormAdditionalDataFields, which is ["ActivityLogID"], and adds
				// each audit and title field only if it is absent. The result has seven entries:
				// ActivityLogID, Created, CreatedBy, Modified, ModifiedBy, UserTitle,
				// HistoryLogTitle.
				string[] data = NewFormAdditionalDataFields;
				var list = data.ToList();

				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("UserTitle")) list.Add("UserTitle");
				if (!list.Contains("HistoryLogTitle")) list.Add("HistoryLogTitle");

				data = list.ToArray();

				return data;
		    }
		}

		/// <summary>
		/// Form title for the New form.
		/// </summary>
		public override string NewFormTitle
		{
			get
			{
				return "Add Activity Log";
			}
		}

		/// <summary>
		/// Fields for New form. 
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Builds a new list on each call, so callers such as EditFormFields can append to
				// it without changing later results.
				return new List<LayoutFieldConfiguration>() {
			FieldConfiguration.Auto("UserID"),
			FieldConfiguration.Auto("HistoryLogID"),
			FieldConfiguration.Auto("SystemAlertID"),
			FieldConfiguration.Auto("OccurredOn"),
			FieldConfiguration.Auto("Origin"),
			FieldConfiguration.Auto("ActivityType"),
			FieldConfiguration.Auto("InformationJSON"),
			FieldConfiguration.Auto("IPAddress"),
			FieldConfiguration.Auto("Reviewed")
		};
			}
		}

		/// <summary>
		/// Fields to make available that aren't on the form (usually for binder purposes).  "CanEditTitle" and "TitleProperty" by default.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// The key travels with the form data even though no field shows it.
				return new string[] { "ActivityLogID", };
			}
		}

	}
}
