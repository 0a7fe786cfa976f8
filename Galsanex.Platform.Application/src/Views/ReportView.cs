/*
 * Configures a create, read, update and delete view over Report records keyed by a Guid, combining
 * grid, form and toolbar layouts with actions that copy, run, design and newly create reports. The
 * new form is a short chain: pick a category, pick a report within it, then use the Edit New Copy
 * button to open the DevExpress viewer in designer mode. A second family of states (ForUser,
 * NewForUser, EditForUser, DeleteForUser) each start from a base state passed through
 * RunAdjustment, then swap in their own command and layout names so each state finds its matching
 * form. DumpCachedReport stands apart and only removes a cached report stream for the logged-in
 * user.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using SpecialValue = Galsanex.Common.Lib.Application.NewValue.SpecialValue;
using Galsanex.Platform.Application.Data;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using System.IO;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Report.App supplies the static methods this view invokes by name: CopyExisting for the Copy
	/// action and GetByUserID for the ForUser grid.
	/// </summary>
	public class ReportView : CrudViewBaseSimple<Report,
			Report.Full,Report.App,
			Data.tw_Report,
			System.Guid>
	{
		/// <summary>
		/// First field of the new form; ReportType names this property as its dynamic property and
		/// carries a data-awareness rule against it.
		/// </summary>
		[DataField]
		[NiceName("Report Category")]
		[ReportCategoriesCodePickList]
		public string ReportCategoryCode { get; set; }

		/// <summary>
		/// Offers choices from ReportsForCategoryPickList keyed by ReportCategoryCode, so changing
		/// the category changes the list offered here.
		/// </summary>
		[DataField]
		[NiceName("Report")]
		[PicklistField(PicklistName = typeof(ReportsForCategoryPickList), DynamicPropertyName = "ReportCategoryCode", Mode = PicklistMode.AutoComplete)]
		public string ReportType { get; set; }

		/// <summary>
		/// Listed in NewForm's DataFields but given no field in its Items, so it travels with the
		/// form data without being shown.
		/// </summary>
		[DataField]
		public ParameterDictionary ReportParameters { get; set; }

        /// <summary>
        /// The lambda returns null on every path. It does nothing when the ticketid parameter is
        /// missing, when no user is logged in, or when the cached entry is absent or is not a
        /// MemoryStream; in that last case neither cache key is removed.
        /// </summary>
        public ActionConfiguration DumpCachedReport
        {
            get
            {
                ActionConfiguration config = new ActionConfiguration();
                config.Command = "DUMPCACHEDREPORT";
                config.Method = MethodConfiguration.LambdaMethod(
                    (p) =>
                    {
                        Guid? reportId = p.GetValueOr<Guid?>("ticketid", null);
                        string ticketId = "";
                        if (reportId.HasValue)
                        {
                            // The Guid's string form is the cache key, so the same text must have
                            // been used when the stream was stored.
                            ticketId = reportId.ToString();

                            User loggedInUser = User.App.GetLoggedIn();
                            if (loggedInUser != null)
                            {
                                var memStream = ContextCacheHelper.Get(loggedInUser.UserID, ticketId) as MemoryStream;
                                if (memStream != null)
                                {
                                    GC.ReRegisterForFinalize(memStream);
                                    // Two entries are dropped per ticket: for ticket id g, the
                                    // keys are "g" and "g__Report", both scoped to the user's
                                    // UserID.
                                    ContextCacheHelper.Remove(loggedInUser.UserID, ticketId);
                                    ContextCacheHelper.Remove(loggedInUser.UserID, $"{ticketId}__Report");
                                    GC.Collect();
                                }
                            }
                        }
                        return null;
                    });
                return config;
            }
        }

		/// <summary>
		/// Needs a selected row and is declared to change data; the selected Report is passed to
		/// Report.App.CopyExisting, and AdjustGridForm puts this action on the grid toolbar.
		/// </summary>
		public ActionConfiguration Copy
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration();
				config.Command = "COPY";
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();
				config.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");
				config.CausesDataChange = true;
				config.OperatingOnTypes = new List<Type>(){typeof(Report)};
				config.Method = MethodConfiguration.MethodInvoke(typeof(Report.App), nameof(Report.App.CopyExisting));
				return config;
			}
		}

		/// <summary>
		/// The button for this link appears on NewForm, gated on ReportType compared with the empty
		/// string. Its method always returns success, so the link to the designer layout of
		/// DevExpressReportViewerView opens inline with the first selected row.
		/// </summary>
		public ViewLinkConfiguration EditNewCopy
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(DevExpressReportViewerView);
				config.Command = "DEVEXPRESS";
				config.LayoutCommand = "DEVEXPRESSDESIGNER";
				config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				config.Launch = LaunchConfiguration.Inline;
				config.Label = LabelConfiguration.TextAndIcon("Edit New Copy", "tw-icon-activate");
				config.ViewLinkCommand = "RUN";
				config.Method = MethodConfiguration.LambdaMethod(
								   (p) =>
								   {
									   return ValidationResultCollection.Success;
								   });
				return config;
			}
		}

		/// <summary>
		/// Maps the row's ReportID onto the chooser's ReportType parameter, so a selected report
		/// with id g opens DevExpressReportChooser with ReportType = g.
		/// </summary>
		public ViewLinkConfiguration Run
		{			get			{				ViewLinkConfiguration config = new ViewLinkConfiguration();				config.ViewName = typeof(DevExpressReportChooser);				config.Command = "SINGLE";				config.Selection = SelectionConfiguration.RequiredAndEnableOn();				config.Label = LabelConfiguration.TextAndIcon("Run Report", "tw-print-report");								config.ParameterMapping = new ParameterMap("ReportID", "ReportType");				return config;			}		}
		/// <summary>
		/// Opens the selected report in DevExpressReportViewerView under the DESIGN command,
		/// without the inline launch or designer layout used by EditNewCopy.
		/// </summary>
		public ViewLinkConfiguration Design
		{			get			{				ViewLinkConfiguration config = new ViewLinkConfiguration();				config.ViewName = typeof(DevExpressReportViewerView);				config.Command = "DESIGN";				config.Selection = SelectionConfiguration.RequiredAndEnableOn();				config.Label = LabelConfiguration.TextAndIcon("Design", "tw-icon-advanced");				return config;			}		}
		/// <summary>
		/// GridColumns lists LayoutData and BasedOnReportType, so they are removed here. Created
		/// and Modified are absent from GridColumns, so they are added both as 60-wide columns and
		/// as DataFields, mirroring how LayoutData is removed from both.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("My Custom Reports");

			//Adjust grid
			var grid = layout.Items.GetFirstGrid();

			//adjust columns
			grid.ColumnSetup.RemoveBy("LayoutData");
			grid.ColumnSetup.RemoveBy("BasedOnReportType");
			grid.ColumnSetup.Add(GridColumnConfiguration.Simple("Created", 60));
			grid.ColumnSetup.Add(GridColumnConfiguration.Simple("Modified", 60));
			layout.DataFields.Remove("LayoutData");
			layout.DataFields.Add("Created");
			layout.DataFields.Add("Modified");

			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Run"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Design"));

			return layout;
		}
		/// <summary>
		/// Keeps the base edit state and only replaces its label and icon.
		/// </summary>
		public override StateConfiguration Edit
		{
			get
			{
				StateConfiguration c = base.Edit;
				c.Label = LabelConfiguration.TextAndIcon("Edit Details", "tw-icon-edit");
				return c;
			}
		}
		/// <summary>
		/// Edit shows only Title, the IsPublic checkbox and BasedOnNiceName rendered through a
		/// template; the other columns stay out of this form.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideEditFormItems =>
	new List<LayoutFieldConfiguration>()
	{
						FieldConfiguration.Auto("Title"),				FieldConfiguration.CheckBox("IsPublic"),				FieldConfiguration.Auto("BasedOnNiceName").WithTemplate("{{BasedOnNiceName}}")	};

		/// <summary>
		/// The new state's method returns a ReportUpdate built from two empty strings.
		/// </summary>
		public override MethodConfiguration NewMethodConfiguration => MethodConfiguration.LambdaMethod(
				   (p) =>
				   {
								return new ReportUpdate<string, string>("", "");
				   });

		/// <summary>
		/// Rebuilds the base new form around the category, report and EditNewCopy chain.
		/// IgnoreDirty is set and Close is the only toolbar action, so the form offers no save.
		/// </summary>
		public override LayoutConfiguration NewForm
		{
			get
			{
				var config = base.NewForm;
				config.IgnoreDirty = true;
				config.DataFields = new List<string>() { "ReportCategoryCode", "ReportType", "ReportParameters" };
				config.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
				config.Items = new List<LayoutFieldConfiguration>
					                    {
						                    FieldConfiguration.Auto("ReportCategoryCode").WithSize(SizeConfiguration.WidthValue(300)),
						                    FieldConfiguration.Auto("ReportType")
						                                      .WithSize(SizeConfiguration.WidthValue(300))
						                                      .WithDataAwareness(new DataAwareChangeConfiguration()
						                                                         {
							                                                         PropertyName = "ReportCategoryCode",
							                                                         Value = "",
							                                                         Type = DataAwareChangeTypeEnum.NotEqualTypeEqual
						                                                         }),
						                    FieldConfiguration.Button("EditNewCopy")
						                                      .WithDataAwareness(new DataAwareChangeConfiguration()
						                                                         {
							                                                         PropertyName = "ReportType",
							                                                         Value = "",
							                                                         Type = DataAwareChangeTypeEnum.NotEqualTypeEqual
						                                                         })
					                    };

				return config;
			}
		}

		/// <summary>
		/// Generated as a new UUID on creation; hidden and disabled, so users never enter it.
		/// </summary>
		[PrimaryKey]
		[NewValue(SpecialValue.AutoUUID)]
		[IsRequired]
		[NiceName("Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid ReportID { get; set; } 
	
		
	    /// <summary>
	    /// Limited to 100 characters and marked unique across reports.
	    /// </summary>
	    [IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		[UniqueValue]
		public virtual string Title { get; set; } 
	
		
	    /// <summary>
	    /// Allows 2000 characters, against 100 for BasedOnNiceName, and is dropped from the grid in
	    /// AdjustGridForm.
	    /// </summary>
	    [IsRequired]
		[NiceName("Based On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(2000)]
		[NewValue("")]
		public virtual string BasedOnReportType { get; set; } 
	
		
	    /// <summary>
	    /// Shares the "Based On Report" display name with BasedOnReportType; the edit form shows it
	    /// through a template.
	    /// </summary>
	    [IsRequired]
		[NiceName("Based On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string BasedOnNiceName { get; set; } 
	
		
		/// <summary>
		/// The ForeignKey declaration ties this id to User.UserName and names UserTitle as the
		/// property for that value. ForUser matches rows on this property.
		/// </summary>
		[PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.AutoComplete)]
		[ForeignKey(typeof(User), nameof(User.UserName), nameof(UserTitle), "User")]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? UserID { get; set; } 
	
		
		/// <summary>
		/// Not virtual, unlike the stored columns; it is the display partner named in UserID's
		/// ForeignKey and is added to the edit form's data fields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("User")]
		public string UserTitle { get; set; }
	
		[NiceName("Is Public")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue(false)]
		[BoolDisplay("Yes", "No", "No")]
		public virtual bool IsPublic { get; set; } 
	
		/// <summary>
		/// Binary layout data excluded from export; AdjustGridForm removes it from the grid columns
		/// and data fields.
		/// </summary>
		[DoNotExport]
        public virtual System.Data.Linq.Binary LayoutData { get; set; }

        /// <summary>
        /// Defaults to today when a record is created and is disabled for editing, as Modified is.
        /// </summary>
        [IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(SpecialValue.Today)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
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
		[NewValue(SpecialValue.Today)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public virtual DateTime Modified { get; set; } 
	
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; } 
	
		
		
		/// <summary>
		/// Starts from the Grid state, then loads rows through Report.App.GetByUserID matched on
		/// UserID. Its layout command FORUSERFORM pairs it with ForUserForm.
		/// </summary>
		public virtual StateConfiguration ForUser
		{
		    get
		    {
		        var config = RunAdjustment(Grid);
		        config.Command = "FORUSER";
		        config.LayoutCommand = "FORUSERFORM";
		        config.Method = MethodConfiguration.MethodInvoke(typeof(Report.App), nameof(Report.App.GetByUserID));
		        config.OperatingOnTypeMatchPropertyName = "UserID";
		        return config;
		    }
		}
		
		/// <summary>
		/// Every GridConfiguration in the items is reworked. Delete becomes DeleteForUser titled
		/// Remove, double-click opens EditForUser, and an EditForUser entry goes after Edit. The
		/// Edit retitle runs after that insert and matches PropertyName "Edit" exactly, so the new
		/// EditForUser entry keeps its own title.
		/// </summary>
		public virtual LayoutConfiguration ForUserForm
		{
		    get
		    {
		        var config = RunAdjustment(GridForm);
		        config.LayoutCommand = "FORUSERFORM";
		        config.Items
		              .ChangeBy(a => a is GridConfiguration, 
		                          a =>
		                          {
		                              GridConfiguration grid = a as GridConfiguration;
		                              // The user is fixed for this grid, so the user column is
		                              // dropped.
		                              grid.ColumnSetup.RemoveBy("UserTitle");

										grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
																								   {
																									   x.PropertyName = "DeleteForUser";
																									   x.Title = "Remove";
																									   return x;
																								   });
										grid.DoubleClickPropertyName = "EditForUser";
		                              grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForUser", Title = "Edit " });
			                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
			                          {
			                              x.Title = "Edit Relationship to ";
			                              return x;
			                          });
			                          
		                              return grid;
		                          });

		        config.TopToolbar.ChangePropertyName("New", "NewForUser");
		        // A sort is applied only when the adjusted grid form carries none.
		        if (config.InitialSort == null) AdjustGridSort(config);
		        config.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
		        config.Label = LabelConfiguration.TextOnly("Reports");
		        // BottomToolbar may be null here, hence the check before removing Tree.
		        if (config.BottomToolbar != null) config.BottomToolbar.RemoveBy("Tree");
		        // Focus is chosen last, after all item changes, so it points at a field that still
		        // exists.
		        config.FocusPropertyName = FirstFocusableField(config.Items);
		        return config;
		    }
		}
		
		/// <summary>
		/// The header reads UserName from the __view context, not from the report row.
		/// </summary>
		[TemplateField]
		public string NewForUserTemplate => @"<div class='tw-info-header'>Add Report to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
		
		/// <summary>
		/// Reuses New under per-user command names; the icon-only label passes null text.
		/// </summary>
		public virtual StateConfiguration NewForUser
		{
		    get
		    {
		        var config = RunAdjustment(New);
		        config.Command = "NEWFORUSER";
		        config.LayoutCommand = "NEWFORUSERFORM";
		        config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
		        return config;
		    }
		}
		
		/// <summary>
		/// Built from NewForm. The header template goes in at position 0 before focus is computed,
		/// and SaveNewAndContinue is renamed to SaveNewAndNew and bound to the Enter key.
		/// </summary>
		public virtual LayoutConfiguration NewForUserForm
		{
		    get
		    {
		        var config = RunAdjustment(NewForm);
		        config.LayoutCommand = "NEWFORUSERFORM";
		        config.Items.RemoveBy("UserID");
		        config.Label.Text = "Add Report to User";
		        config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
		        // Replaces a bare ReportID field with a fieldset holding ReportID at 95 percent
		        // anchor width.
		        config.Items.ReplaceBy(x => x.PropertyName == "ReportID",
		                                (new FieldSetConfiguration()
		                                 {
		                                     Label = LabelConfiguration.TextOnly("Find an existing Report or create a new one..."),
		                                     Layout = FieldSetLayout.FormWithVerticalSwinging,
		                                     Items = new List<LayoutFieldConfiguration>() {FieldConfiguration.Auto("ReportID").WithSize(SizeConfiguration.Anchor95)}
		                                 }));
		        config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		        config.TopToolbar.SetEnter("SaveNewAndNew");
		        config.FocusPropertyName = FirstFocusableField(config.Items);
		        return config;
		    }
		}
		
		public virtual StateConfiguration EditForUser
		{
		    get
		    {
		        var config = RunAdjustment(Edit);
		        config.Command = "EDITFORUSER";
		        config.LayoutCommand = "EDITFORUSERFORM";
		        config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
		        return config;
		    }
		}
		/// <summary>
		/// Edit layout without the UserID field, with the first focusable field marked after that
		/// removal.
		/// </summary>
		public virtual LayoutConfiguration EditForUserForm
		{
		    get
		    {
		        var config = RunAdjustment(EditForm);
		        config.LayoutCommand = "EDITFORUSERFORM";
		        config.Items.RemoveBy("UserID");
		        MarkFirstFocusField(config.Items);
		        return config;
		    }
		}
		
		/// <summary>
		/// Same as Delete but under the DELETEFORUSER command, which the ForUserForm grid's context
		/// menu and toolbar point at.
		/// </summary>
		public virtual ActionConfiguration DeleteForUser
		{
		    get
		    {
		        var config = RunAdjustment(Delete);
		        config.Command = "DELETEFORUSER";
		        config.Label.Text = "Remove";
		        return config;
		    }
		}

		/// <summary>
		/// ReportID and UserID are listed with width 0; Title is the widest column at 240.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var list = new FastColumnList();
							list.Add("Title", 240);				list.Add("ReportID", 0);				list.Add("BasedOnReportType", 120);				list.Add("BasedOnNiceName", 120);				list.Add("UserTitle", 120);				list.Add("UserID", 0);				list.Add("IsPublic", 72);				list.Add("LayoutData", 120);
				return list;
			}
		}
		
		public override string GridLabelText => "Reports";

		public override SortBy GridInitialSort => new SortBy() {PropertyName = "Title", Direction = SortDirection.Ascending};

		public override string EditFormTitle => "Edit Report: {{Title}}";

		/// <summary>
		/// The edit fields come from the new form's field source, not from OverrideEditFormItems,
		/// with a modifiable fieldset for ReportID appended to the end.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				items.Add(GetModifiableFieldset("ReportID"));
				return items;
			}
		}
	
		/// <summary>
		/// Starts from the new form's extra fields and adds each missing name once, so {"ReportID"}
		/// becomes {"ReportID","Created","CreatedBy","Modified","ModifiedBy","UserTitle"}.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
                var list = NewFormAdditionalDataFields.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if(!list.Contains("UserTitle")) list.Add("UserTitle");	
				var res = list.ToArray();
				
					return res;
			}
		}

		public override string NewFormTitle => "Add Report";

		public override List<LayoutFieldConfiguration> NewFormFields =>
			new List<LayoutFieldConfiguration>()
			{
				FieldConfiguration.Auto("Title"),
				FieldConfiguration.Auto("BasedOnReportType"),
				FieldConfiguration.Auto("BasedOnNiceName"),
				FieldConfiguration.Auto("UserID"),
				FieldConfiguration.Auto("IsPublic"),
				FieldConfiguration.Auto("LayoutData")
			};

		/// <summary>
		/// Only the key is loaded beyond the visible fields; EditFormAdditionalDataFields builds on
		/// this list.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[] { "ReportID" };
	}
}
