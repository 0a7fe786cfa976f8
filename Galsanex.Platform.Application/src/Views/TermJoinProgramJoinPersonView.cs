/*
 * Builds the admin CRUD screens for associate records, each tying a person and an application role
 * type to a term/program pairing. The base view supplies the default grid, new, edit and delete
 * configurations, and the overrides here reshape them: relabelling, renaming columns, adding
 * toolbar filters, and adding extra data fields. The ForApplicationRoleType, ForPerson and
 * ForTermJoinProgram families copy those defaults through RunAdjustment and swap command names, so
 * each state finds its layout through a matching LayoutCommand string. A separate upgrade flow
 * works in three steps. The UPGRADE state opens UPGRADEFORM, which embeds this same view in
 * UPGRADEITEMS mode as the "Associates" subview. The DoUpgrade action then reads the rows checked
 * there and passes their IDs to TermJoinProgramJoinPerson.App.Upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Lib=Galsanex.Common;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// View class whose type arguments bind it to the TermJoinProgramJoinPerson entity, its Full
	/// and App variants, the tw_TermJoinProgramJoinPerson data row and a Guid key; the attributed
	/// properties below are the fields the screens can show and fetch.
	/// </summary>
	public class TermJoinProgramJoinPersonView : CrudViewBaseSimple<TermJoinProgramJoinPerson, TermJoinProgramJoinPerson.Full, TermJoinProgramJoinPerson.App, Galsanex.Platform.Application.Data.tw_TermJoinProgramJoinPerson, Guid>
	{

	/// <summary>
	/// Target pairing chosen on UPGRADEFORM; DoUpgrade reads this value from the action parameters
	/// under the same name and stops with an error when it is missing.
	/// </summary>
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Upgrade to this Term/Program")]
	[TermJoinProgram.TermJoinProgramPickList]
	public Guid UpgradeTermJoinProgramID{get;set;}
	/// <summary>
	/// Filled in place of ApplicationRoleTypeTitle: AdjustGridForm renames the grid column to this
	/// property and adds it to the fetched data fields.
	/// </summary>
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Role")]
	public string ApplicationRoleTypeFullTitle{get;set;}
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Term")]
	[Lib.Admin.Views.PicklistField(PicklistName=typeof(Term.TermPickList), Mode=Lib.Admin.Views.PicklistMode.AutocompleteAndDropDown)]
	public Guid? TermID{get;set;}
	/// <summary>
	/// DynamicPropertyName ties this picklist to TermID, so the programs offered follow the term
	/// picked on the same form.
	/// </summary>
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Program")]
	[Lib.Admin.Views.PicklistField(PicklistName=typeof(ProgramsInTermPickList), Mode=Lib.Admin.Views.PicklistMode.AutocompleteAndDropDown, DynamicPropertyName="TermID")]
	public Guid? ProgramID{get;set;}
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Program Group")]
	[Lib.Admin.Views.PicklistField(PicklistName=typeof(ProgramGroup.ProgramGroupPickList), Mode=Lib.Admin.Views.PicklistMode.AutocompleteAndDropDown)]
	public Guid? ProgramGroupID{get;set;}
	/// <summary>
	/// Reads as "Program" and discards every write. The radio group in AdjustNewForm, and the
	/// Include rules on ProgramID and ProgramGroupID, compare their values against this property.
	/// </summary>
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.NiceName("Attach to Program or Program Group")]
	public string ProgramOrProgramGroup{get{return "Program";}set{}}
	/// <summary>
	/// Searchable text field; AdjustGridForm and AdjustEditFormDataFields both add it to the
	/// fetched fields, and the edit form's PersonID template and label render it through
	/// {{SearchName}}.
	/// </summary>
	[Lib.Admin.Views.DataField]
	[Lib.Admin.Views.Searchable]
	public string SearchName{get;set;}
	
	/// <summary>
	/// Entry state for the upgrade workflow: it opens UPGRADEFORM, and its lambda returns a single
	/// starting record with Upgrade set to true and null Courses and Person values.
	/// </summary>
	public StateConfiguration Upgrade
	{
		get
		{
		var stateConfiguration = new StateConfiguration
		{
			Command = "UPGRADE",
			LayoutCommand = "UPGRADEFORM",
			Label = LabelConfiguration.TextOnly("Upgrade Term/Program Associates"),
			Method = MethodConfiguration.LambdaMethod((p) => { return new List<Object> { new { Upgrade = true, Courses = default(Guid?), Person = default(Guid?) } }; })
		};
		return stateConfiguration;
		}
	}
		
	/// <summary>
	/// State for the embedded associates grid on UPGRADEFORM; the subview there asks for this view
	/// with the "UPGRADEITEMS" command, and rows come from App.GetForUpgrade.
	/// </summary>
	public StateConfiguration UpgradeItems
	{
		get
		{
		var stateConfiguration = new StateConfiguration
		{
			Command = "UPGRADEITEMS",
			LayoutCommand = "UPGRADEITEMSFORM",
			OperatingOnTypes = new List<Type> { typeof(TermJoinProgramJoinPerson) },
			Label = LabelConfiguration.TextOnly("Upgrade Term/Program Associates"),
			// The Method specifies the business logic applied when a user
			// invokes this state from the client.
			Method = MethodConfiguration.MethodInvoke(typeof(TermJoinProgramJoinPerson.App), "GetForUpgrade")
		};
		return stateConfiguration;
		}
	}
		
	
	/// <summary>
	/// Export link keyed on TermJoinProgramJoinPersonID; one AssociatesBasicQueryDatasource
	/// instance goes in the datasource list and a second, separate instance is passed as the last
	/// argument.
	/// </summary>
	public ViewLinkConfiguration Export
	{
		get
		{
		return ExportMapView.CreateFor("Export", "TermJoinProgramJoinPersonID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "Associates",
			new List<IGalsanexDatasource> { new AssociatesBasicQueryDatasource() }, new AssociatesBasicQueryDatasource());
		}
	}
		
	
	/// <summary>
	/// Button wired into UPGRADEFORM that performs the upgrade; CausesDataChange is set so the
	/// framework treats a successful run as changing data.
	/// </summary>
	public ActionConfiguration DoUpgrade
	{
		get
		{
		var actionConfiguration = new ActionConfiguration
		{
			Command = "DOUPGRADE",
			Label = LabelConfiguration.TextAndIcon("Upgrade Checked", "tw-icon-save"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			OperatingOnTypes = new List<Type> { typeof(TermJoinProgramJoinPerson) },
			CausesDataChange = true,
			Method = MethodConfiguration.LambdaMethod((p) =>
			{
				// Checked before looking at rows, so no associates are collected when no target
				// pairing was picked.
				var utjp = p.GetValueOr<Guid?>("UpgradeTermJoinProgramID");
				if(utjp == null)
				{
					throw new Exception("Please provide the Term/Program to upgrade these associates to!");
				}
				// "Associates" is the property name UpgradeForm gives to the UPGRADEITEMS subview,
				// so this array holds that grid's rows as dictionaries.
				var associates = p.GetValueOr<object[]>("Associates");
				if(associates == null||associates.Length == 0) throw new Exception("Please choose a Term/Program that has Associates");
				var associateIDs = new List<Guid>();
				// Keeps only rows whose "Include" flag is true, which is the bulk-check property
				// set on the UpgradeItemsForm grid. For example, rows {Include:true, ID:A} and
				// {Include:false, ID:B} yield [A].
				foreach(var a in associates)
				{
					var d = new ParameterDictionary(a as Dictionary<string, object>);
					if(d.GetValueOr<bool>("Include"))
					{
						var associateID = d.GetValueOr<Guid?>("TermJoinProgramJoinPersonID");
						// A checked row without an ID aborts the whole action before Upgrade runs,
						// so no partial set is sent.
						if(associateID == null) throw new Exception("A null TermJoinProgramJoinPersonID was encountered in the DoUpgrade!");
						associateIDs.Add(associateID.Value);
					}
				}
				// If every row is unchecked the list stays empty, and Upgrade is still called with
				// it.
				return TermJoinProgramJoinPerson.App.Upgrade(utjp.Value, associateIDs);
			})
		};
		return actionConfiguration;
		}
	}
		
	/// <summary>
	/// Layout for the UPGRADE state. It shows the source pairing, the associates subview bound to
	/// "Associates", and a row holding the target picker and the DoUpgrade button.
	/// </summary>
	public LayoutConfiguration UpgradeForm
	{
		get
		{
		// IgnoreDirty is set on this form, and only TermJoinProgramID and UpgradeTermJoinProgramID
		// are listed as its data fields.
		var formConfiguration = new FormConfiguration
		{
			LayoutCommand = "UPGRADEFORM",
			IgnoreDirty = true,
			DataFields = new List<string>{"TermJoinProgramID", "UpgradeTermJoinProgramID"},
			Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto("TermJoinProgramID"),
				SubviewConfiguration.SimpleAsFit("Associates to Upgrade", typeof(TermJoinProgramJoinPersonView), "UPGRADEITEMS").WithPropertyName("Associates")
					.WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.Min, PropertyName = "TermJoinProgramID"}),
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("UpgradeTermJoinProgramID").Flex(3),
					FieldConfiguration.Button("DoUpgrade").Flex(3)
				 }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "TermJoinProgramID", Value = "null", Type = DataAwareChangeTypeEnum.Exclude })
			},
			TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") }
		};
		return formConfiguration;
		}
	}
		
	
	/// <summary>
	/// Grid layout used inside the upgrade subview; it fetches only the key, the person title and
	/// the record title.
	/// </summary>
	public LayoutConfiguration UpgradeItemsForm
	{
		get
		{
		var formConfiguration = new FormConfiguration
		{
			LayoutCommand = "UPGRADEITEMSFORM",
			DataFields = new List<string>{"TermJoinProgramJoinPersonID", "PersonTitle", "Title"},
			EmptyDatasetText="No associates to display",
			ListenForDataChanges = true,
			Items = new List<LayoutFieldConfiguration>
			{
				new GridConfiguration
				{
					// Each row's checkbox state is published as "Include", the exact key DoUpgrade
					// tests; renaming it here would make every row count as unchecked.
					IncludeBulkCheckAsPropertyName = "Include",
					ColumnSetup = new List<GridColumnConfiguration>
					{
						GridColumnConfiguration.Simple("Title", 160),
						GridColumnConfiguration.Simple("PersonTitle", 200),
					}
				}
			}
		};
		return formConfiguration;
		}
	}
		
	/// <summary>
	/// Reuses the base grid state unchanged except for its label.
	/// </summary>
	public override StateConfiguration Grid { get { var s = base.Grid;
	s.Label = LabelConfiguration.TextOnly("Associates");
	return s; }}
	/// <summary>
	/// Adjusts the default grid layout. The role column is switched to the full-title property, and
	/// the extra fields needed by the filters are fetched. Term and program filter picklists, the
	/// Export link and paging are added.
	/// </summary>
	public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
	{
		layout.Label = LabelConfiguration.TextOnly("Associates");
		// Assumes the layout contains a grid; the column rename below acts on the first one found.
		var grid = layout.Items.GetFirstGrid();
		grid.ColumnSetup.ChangePropertyName("ApplicationRoleTypeTitle", "ApplicationRoleTypeFullTitle");
		// Force this one to be returned.
		layout.DataFields.Add("ApplicationRoleTypeFullTitle");
		// TermID and SearchName are fetched so the "By Term" filter and search have values to work
		// with.
		layout.DataFields.Add("TermID");
		layout.DataFields.Add("SearchName");
		// In addition to the implicit configuration provided by the CrudView defaults, 
		// changes specific to just this View go here!
		layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Term.TermPickList), "TermID", PrimitiveType.Guid, "By Term", 150, false, false, false, true,
			// We need to specify the default, since the label is replaced with the actual only after loading completes (which, if you take notice, is after the request fires off for the first
			//  time)
			ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue().ToString()));
		// Program filter with the short overload, so it gets no explicit initial value, unlike the
		// term filter above.
		layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), "ProgramID", PrimitiveType.Guid, "By Program", 150));
		layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Export"));
		// Page size comes from the RecordsPerPageAssociatesAdvisorsTable client setting; this
		// replaces any bottom toolbar the base layout built.
		layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettingBase<int, ClientSettings.RecordsPerPageAssociatesAdvisorsTable>.GetValue()) };
		return layout;
	}

	public override List<string> AdjustEditFormDataFields(List<string> DataFields)
	{
		// Here for example, if the View Attribute Display is different between edit and new forms, then
		// some fields will only be fetched when the Edit command is executed.  If these properties are
		// needed outside that context, include them by adding to the DataFields list.
		return DataFields.AddTo("SearchName");
	}
	/// <summary>
	/// The edit form fetches the term and program IDs and titles, which the HeaderForEdit template
	/// shows as {{ProgramTitle}} and {{TermTitle}}. It drops the pairing picker and renders the
	/// person field from SearchName.
	/// </summary>
	public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
	{
		layout.DataFields.Add("TermID");
		layout.DataFields.Add("TermTitle");
		layout.DataFields.Add("ProgramID");
		layout.DataFields.Add("ProgramTitle");
		layout.Items.RemoveBy("TermJoinProgramID");
		layout.Items.ChangeBy("PersonID", x => { (x as FieldConfiguration).WithTemplate("{{SearchName}}"); return x; });
		layout.Label = LabelConfiguration.TextOnly("Edit Associate: {{SearchName}} ({{Title}})");
		layout.Items.RemoveAt(1); //for now, don't show their role on the billing statement; two roles is confusing...
		return layout;
	}
	/// <summary>
	/// The new form replaces the single pairing picker with a term picker and a Program/Program
	/// Group choice. Only the matching ProgramID or ProgramGroupID field is included for the chosen
	/// option.
	/// </summary>
	public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
	{
		layout.FocusPropertyName = "PersonID";
		// Renaming the toolbar item swaps the save-and-continue behaviour for save-and-new on this
		// form.
		layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		layout.DataFields.Add("TermID");
		layout.DataFields.Add("ProgramID");
		layout.DataFields.Add("ProgramGroupID");
		layout.DataFields.Add("ProgramOrProgramGroup");
		layout.Items.RemoveBy("TermJoinProgramID");
		// Each InsertAfter anchors on the item just placed, giving PersonID, TermID,
		// ProgramOrProgramGroup. Both picker fields anchor on the radio group, so ProgramGroupID,
		// inserted second, lands before ProgramID.
		layout.Items.InsertAfter("PersonID", FieldConfiguration.Auto("TermID"));
		layout.Items.InsertAfter("TermID", FieldConfiguration.RadioGroup("ProgramOrProgramGroup", "Attach by Program or Program Group", new RadioGroupConfiguration { Items = new List<PickListItem> { new PickListItem("Program", "Program"), new PickListItem("ProgramGroup", "ProgramGroup") } }));
		layout.Items.InsertAfter("ProgramOrProgramGroup", FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName="ProgramOrProgramGroup", Value = "Program", Type = DataAwareChangeTypeEnum.Include }));
		layout.Items.InsertAfter("ProgramOrProgramGroup", FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName="ProgramOrProgramGroup", Value = "ProgramGroup", Type = DataAwareChangeTypeEnum.Include }));

		layout.Label = LabelConfiguration.TextOnly("Add Associate");
		return layout;
	}
	/// <summary>
	/// New records are created by App.NewFull instead of the default new method.
	/// </summary>
	public override MethodConfiguration NewMethodConfiguration
	{
		get { return MethodConfiguration.MethodInvoke(typeof(TermJoinProgramJoinPerson.App), "NewFull"); }
	}
	/// <summary>
	/// Layout hook for the term/program context: double-click opens Edit and the pairing title
	/// column is dropped.
	/// </summary>
	public LayoutConfiguration ChangeForTermJoinProgramForm(LayoutConfiguration layout)
	{
	layout.Label = LabelConfiguration.TextOnly("Associates");
	var firstGrid = layout.Items.GetFirstGrid();
	firstGrid.DoubleClickPropertyName = "Edit";
	firstGrid.ColumnSetup.RemoveBy("TermJoinProgramTitle");
	return layout; }
	/// <summary>
	/// State hook for the term/program context; only the label changes.
	/// </summary>
	public StateConfiguration ChangeForTermJoinProgram(StateConfiguration state)
	{
	state.Label = LabelConfiguration.TextOnly("Associates");
	return state; }
	/// <summary>
	/// Drops the first item of the new form before relabelling it.
	/// </summary>
	public LayoutConfiguration ChangeNewForTermJoinProgramForm(LayoutConfiguration layout)
	{
	layout.Items.RemoveAt(0);
	layout.Label = LabelConfiguration.TextOnly("Add Associate");
	return layout; }


		/// <summary>
		/// Primary key; NewValue gives each new record a fresh Guid, and it is hidden and disabled
		/// on forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[Lib.Admin.Views.NiceName("Term Join Program Join Person")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Hidden()]
		[Lib.Admin.Views.Disabled()]
		public virtual System.Guid TermJoinProgramJoinPersonID{get;set;}
		/// <summary>
		/// Required link to the term/program pairing; the ForeignKey attribute names
		/// TermJoinProgramTitle as its display property.
		/// </summary>
		[ForeignKey(typeof(TermJoinProgram), null, "TermJoinProgramTitle", "Program (Term)")]
		[Lib.Admin.Views.PicklistField(PicklistName=typeof(TermJoinProgram.TermJoinProgramPickList), Mode=Lib.Admin.Views.PicklistMode.AutocompleteAndDropDown)]
		[IsRequired]
		[Lib.Admin.Views.NiceName("Program (Term)")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		public virtual System.Guid TermJoinProgramID{get;set;}
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.Searchable]
		[Lib.Admin.Views.NiceName("Program (Term)")]
		public string TermJoinProgramTitle{get;set;}
		/// <summary>
		/// Person picker in just-in-time mode, showing PersonTitle as the display text.
		/// </summary>
		[Lib.Admin.Views.PicklistField(PicklistName=typeof(Person.PersonPickList), Mode=Lib.Admin.Views.PicklistMode.JustInTime, JITDisplayPropertyName="PersonTitle")]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[Lib.Admin.Views.NiceName("Person")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		public virtual System.Guid PersonID{get;set;}
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.Searchable]
		[Lib.Admin.Views.NiceName("Person")]
		public string PersonTitle{get;set;}
		/// <summary>
		/// Role picker limited to AdvisorApplicationRoleTypePicklist; its display property
		/// ApplicationRoleTypeTitle is the column AdjustGridForm renames to the full title.
		/// </summary>
		[Lib.Admin.Views.PicklistField(PicklistName=typeof(AdvisorApplicationRoleTypePicklist), Mode=Lib.Admin.Views.PicklistMode.AutocompleteAndDropDown)]
		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		[IsRequired]
		[Lib.Admin.Views.NiceName("Application Role Type")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		public virtual System.Guid ApplicationRoleTypeID{get;set;}
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.Searchable]
		[Lib.Admin.Views.NiceName("Application Role Type")]
		public string ApplicationRoleTypeTitle{get;set;}
		/// <summary>
		/// Required, at most 100 characters, and empty for new records.
		/// </summary>
		[IsRequired]
		[Lib.Admin.Views.NiceName("Title")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title{get;set;}
		/// <summary>
		/// Sort key for the default grid order, as GridInitialSort sorts by Order ascending.
		/// </summary>
		[IsRequired]
		[Lib.Admin.Views.NiceName("Order")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Searchable]
		public virtual int Order{get;set;}
		/// <summary>
		/// New records start with Default false; all the other flags in this group start true.
		/// </summary>
		[Lib.Admin.Views.NiceName("Default")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Default{get;set;}
		/// <summary>
		/// The BoolDisplay markup shows Active as styled spans; GridTopToolbar adds a filter on
		/// this column that starts at true.
		/// </summary>
		[Lib.Admin.Views.NiceName("Active")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("View Reports")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool ViewReports{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("Edit Reports")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool EditReports{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("Can Email Students")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool CanEmailStudents{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("Can Email Parents")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool CanEmailParents{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("Can Take Attendance")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool CanTakeAttendance{get;set;}
		/// <summary>
		/// Created and Modified are stamped with the current time on new records and shown
		/// read-only; CreatedBy and ModifiedBy are nullable and disabled.
		/// </summary>
		[IsRequired]
		[Lib.Admin.Views.NiceName("Created")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created{get;set;}
		[Lib.Admin.Views.NiceName("Created By")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Disabled()]
		public virtual System.Guid? CreatedBy{get;set;}
		[IsRequired]
		[Lib.Admin.Views.NiceName("Modified")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified{get;set;}
		[Lib.Admin.Views.NiceName("Modified By")]
		[Lib.Admin.Views.Sortable]
		[Lib.Admin.Views.DataField]
		[Lib.Admin.Views.DoNotEncode()]
		[Lib.Admin.Views.Disabled()]
		public virtual System.Guid? ModifiedBy{get;set;} 
		
	/// <summary>
	/// Grid of associates for one application role type. Rows come from
	/// App.GetByApplicationRoleTypeID, matched on ApplicationRoleTypeID.
	/// </summary>
	public virtual StateConfiguration ForApplicationRoleType
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.Grid);
		stateConfiguration.Command = "FORAPPLICATIONROLETYPE";
		stateConfiguration.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
		stateConfiguration.Method = MethodConfiguration.MethodInvoke(
			typeof(TermJoinProgramJoinPerson.App), "GetByApplicationRoleTypeID");
		stateConfiguration.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
		var ots = stateConfiguration.OperatingOnTypes ?? new List<Type>();
		// because we're associated with a program, make sure we run the adjust method for the program as well:
		if(!ots.Contains(typeof(Program))) ots.Add(typeof(Program));
		// because we're associated with a term, make sure we run the adjust method for the term as well:
		if(!ots.Contains(typeof(Term))) ots.Add(typeof(Term));
		return stateConfiguration;
		}
	}

	/// <summary>
	/// The layout paired with FORAPPLICATIONROLETYPE starts from the adjusted default grid form. It
	/// hides the role column, since all rows share one role, and reroutes new, delete and
	/// double-click to the role-specific commands.
	/// </summary>
	public virtual LayoutConfiguration ForApplicationRoleTypeForm
	{
		get
		{
		var layoutConfiguration = RunAdjustment(this.GridForm);
		layoutConfiguration.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
		layoutConfiguration.Items.ChangeBy(a => a is GridConfiguration, (a) =>
		{
			var grid = a as GridConfiguration;
			grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
			// The context menu is changed in three steps. Delete is renamed, then a new item is
			// inserted after Edit, and then Edit is retitled. The inserted item's PropertyName is
			// not "Edit", so the last step leaves it alone.
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {x.PropertyName = "DeleteForApplicationRoleType"; x.Title = "Remove"; return x;});
			grid.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
			grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForApplicationRoleTypeForm", Title = "Edit Program" });	
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {x.Title = "Edit Relationship to Program"; return x;});	
			return grid;
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
		// The default sort is applied only when the copied layout has none, so an existing
		// InitialSort is kept.
		if(layoutConfiguration.InitialSort == null)
			AdjustGridSort(layoutConfiguration);
		layoutConfiguration.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
		layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
		layoutConfiguration.Label = LabelConfiguration.TextOnly("Term Join Program Join People");
		if(layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");
		// Computed last, after items were removed, replaced and inserted, so focus points at a
		// field that still exists.
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);
		return layoutConfiguration;
		}
	}
	
	[TemplateField]
	public string NewForApplicationRoleTypeTemplate
	{
	get { return @"<div class='tw-info-header'>Add Program to Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }}
	/// <summary>
	/// New-record state for the role-type context: it reuses the default New state and points it at
	/// NEWFORAPPLICATIONROLETYPEFORM with an icon-only label.
	/// </summary>
	public virtual StateConfiguration NewForApplicationRoleType
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.New);
		stateConfiguration.Command = "NEWFORAPPLICATIONROLETYPE";
		stateConfiguration.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
		stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
		return stateConfiguration;
		}
	}
	/// <summary>
	/// New form for the role-type context. It removes the role field, adds the header template at
	/// the top, wraps the key field in a labelled fieldset, and makes Enter trigger save-and-new.
	/// </summary>
	public virtual LayoutConfiguration NewForApplicationRoleTypeForm
	{
		get
		{
		var associateQImap = new ParameterMap("TermJoinProgramJoinPersonTitle", "TermJoinProgramJoinPersonTitle");
		var layoutConfiguration = RunAdjustment(this.NewForm);
		layoutConfiguration.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
		layoutConfiguration.Items.RemoveBy("ApplicationRoleTypeID");
		layoutConfiguration.Label.Text = "Add Program to Term";
		
		layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
		layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "TermJoinProgramJoinPersonID", new FieldSetConfiguration
		{
			Label = LabelConfiguration.TextOnly("Find an existing Term Join Program Join Person or create a new one..."),
			Layout = FieldSetLayout.Horizontal,
			Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("TermJoinProgramJoinPersonID").WithSize(SizeConfiguration.Anchor95) }
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");
		
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);		
		return layoutConfiguration;
		}
	}
	
	/// <summary>
	/// The default Delete action is reused under a context-specific command with the label
	/// "Remove"; the grid and toolbar renames above point here.
	/// </summary>
	public virtual ActionConfiguration DeleteForApplicationRoleType { get {
	var a = RunAdjustment(this.Delete);
	a.Command = "DELETEFORAPPLICATIONROLETYPE";
	a.Label.Text = "Remove";
	return a;
	}}
	
		
	/// <summary>
	/// Opens TermView in EDIT mode in a window, and requires a selected row.
	/// </summary>
	public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
	{
		get {
		return new ViewLinkConfiguration
		{
			ViewName = typeof(TermView),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon("Edit Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn(),
		};
		}
	}
	
	public virtual ViewLinkConfiguration NewTermForApplicationRoleType
	{
		get
		{
		return new ViewLinkConfiguration
		{
			ViewName = typeof(ApplicationRoleTypeView),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon("Create New Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new List<string> { "*" },
		};
		}
	}
		
	/// <summary>
	/// Per-person variant of the filtered grid; rows come from App.GetByPersonID, matched on
	/// PersonID.
	/// </summary>
	public virtual StateConfiguration ForPerson
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.Grid);
		stateConfiguration.Command = "FORPERSON";
		stateConfiguration.LayoutCommand = "FORPERSONFORM";
		stateConfiguration.Method = MethodConfiguration.MethodInvoke(
			typeof(TermJoinProgramJoinPerson.App), "GetByPersonID");
		stateConfiguration.OperatingOnTypeMatchPropertyName = "PersonID";
		var ots = stateConfiguration.OperatingOnTypes ?? new List<Type>();
		// because we're associated with a program, make sure we run the adjust method for the program as well:
		if(!ots.Contains(typeof(Program))) ots.Add(typeof(Program));
		// because we're associated with a term, make sure we run the adjust method for the term as well:
		if(!ots.Contains(typeof(Term))) ots.Add(typeof(Term));
		return stateConfiguration;
		}
	}

	/// <summary>
	/// Layout for FORPERSON: the person column is hidden, and the menu, toolbar and double-click
	/// are rerouted to the person-specific commands in the same order as the role-type layout.
	/// </summary>
	public virtual LayoutConfiguration ForPersonForm
	{
		get
		{
		var layoutConfiguration = RunAdjustment(this.GridForm);
		layoutConfiguration.LayoutCommand = "FORPERSONFORM";
		layoutConfiguration.Items.ChangeBy(a => a is GridConfiguration, (a) =>
		{
			var grid = a as GridConfiguration;
			grid.ColumnSetup.RemoveBy("PersonTitle");
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x;});
			grid.DoubleClickPropertyName = "EditForPersonForm";
			grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPersonForm", Title = "Edit Program" });	
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {x.Title = "Edit Relationship to Program"; return x;});	
			return grid;
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("New", "NewForPerson");
		if(layoutConfiguration.InitialSort == null)
			AdjustGridSort(layoutConfiguration);
		layoutConfiguration.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
		layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
		layoutConfiguration.Label = LabelConfiguration.TextOnly("Term Join Program Join People");
		if(layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);
		return layoutConfiguration;
		}
	}
	
	[TemplateField]
	public string NewForPersonTemplate
	{
	get { return @"<div class='tw-info-header'>Add Program to Term <b>{{#with __view}}{{null}}{{/with}}</b></div>"; }}
	/// <summary>
	/// New-record state for the person context, paired with NEWFORPERSONFORM.
	/// </summary>
	public virtual StateConfiguration NewForPerson
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.New);
		stateConfiguration.Command = "NEWFORPERSON";
		stateConfiguration.LayoutCommand = "NEWFORPERSONFORM";
		stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
		return stateConfiguration;
		}
	}
	/// <summary>
	/// New form for the person context; the PersonID field is removed, and the rest follows the
	/// role-type new form.
	/// </summary>
	public virtual LayoutConfiguration NewForPersonForm
	{
		get
		{
		var associateQImap = new ParameterMap("TermJoinProgramJoinPersonTitle", "TermJoinProgramJoinPersonTitle");
		var layoutConfiguration = RunAdjustment(this.NewForm);
		layoutConfiguration.LayoutCommand = "NEWFORPERSONFORM";
		layoutConfiguration.Items.RemoveBy("PersonID");
		layoutConfiguration.Label.Text = "Add Program to Term";
		
		layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
		layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "TermJoinProgramJoinPersonID", new FieldSetConfiguration
		{
			Label = LabelConfiguration.TextOnly("Find an existing Term Join Program Join Person or create a new one..."),
			Layout = FieldSetLayout.Horizontal,
			Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("TermJoinProgramJoinPersonID").WithSize(SizeConfiguration.Anchor95) }
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");
		
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);		
		return layoutConfiguration;
		}
	}
	
	/// <summary>
	/// Delete under the DELETEFORPERSON command, labelled "Remove".
	/// </summary>
	public virtual ActionConfiguration DeleteForPerson { get {
	var a = RunAdjustment(this.Delete);
	a.Command = "DELETEFORPERSON";
	a.Label.Text = "Remove";
	return a;
	}}
	
		
	public virtual ViewLinkConfiguration EditForPersonForm
	{
		get {
		return new ViewLinkConfiguration
		{
			ViewName = typeof(TermView),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon("Edit Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn(),
		};
		}
	}
	
	public virtual ViewLinkConfiguration NewTermForPerson
	{
		get
		{
		return new ViewLinkConfiguration
		{
			ViewName = typeof(PersonView),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon("Create New Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new List<string> { "*" },
		};
		}
	}
		
	/// <summary>
	/// Per-pairing variant of the filtered grid; rows come from App.GetByTermJoinProgramID, matched
	/// on TermJoinProgramID.
	/// </summary>
	public virtual StateConfiguration ForTermJoinProgram
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.Grid);
		stateConfiguration.Command = "FORTERMJOINPROGRAM";
		stateConfiguration.LayoutCommand = "FORTERMJOINPROGRAMFORM";
		stateConfiguration.Method = MethodConfiguration.MethodInvoke(
			typeof(TermJoinProgramJoinPerson.App), "GetByTermJoinProgramID");
		stateConfiguration.OperatingOnTypeMatchPropertyName = "TermJoinProgramID";
		var ots = stateConfiguration.OperatingOnTypes ?? new List<Type>();
		// because we're associated with a program, make sure we run the adjust method for the program as well:
		if(!ots.Contains(typeof(Program))) ots.Add(typeof(Program));
		// because we're associated with a term, make sure we run the adjust method for the term as well:
		if(!ots.Contains(typeof(Term))) ots.Add(typeof(Term));
		return stateConfiguration;
		}
	}

	/// <summary>
	/// Layout for FORTERMJOINPROGRAM: the pairing title column is hidden, and commands are rerouted
	/// to the term/program-specific names.
	/// </summary>
	public virtual LayoutConfiguration ForTermJoinProgramForm
	{
		get
		{
		var layoutConfiguration = RunAdjustment(this.GridForm);
		layoutConfiguration.LayoutCommand = "FORTERMJOINPROGRAMFORM";
		layoutConfiguration.Items.ChangeBy(a => a is GridConfiguration, (a) =>
		{
			var grid = a as GridConfiguration;
			grid.ColumnSetup.RemoveBy("TermJoinProgramTitle");
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {x.PropertyName = "DeleteForTermJoinProgram"; x.Title = "Remove"; return x;});
			grid.DoubleClickPropertyName = "EditForTermJoinProgramForm";
			grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTermJoinProgramForm", Title = "Edit Program" });	
			grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {x.Title = "Edit Relationship to Program"; return x;});	
			return grid;
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("New", "NewForTermJoinProgram");
		if(layoutConfiguration.InitialSort == null)
			AdjustGridSort(layoutConfiguration);
		layoutConfiguration.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTermJoinProgramForm"));
		layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForTermJoinProgram");
		layoutConfiguration.Label = LabelConfiguration.TextOnly("Term Join Program Join People");
		if(layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);
		return layoutConfiguration;
		}
	}
	
	[TemplateField]
	public string NewForTermJoinProgramTemplate
	{
	get { return @"<div class='tw-info-header'>Add Program to Term <b>{{#with __view}}{{null}}{{/with}}</b></div>"; }}
	/// <summary>
	/// New-record state for the term/program context, paired with NEWFORTERMJOINPROGRAMFORM.
	/// </summary>
	public virtual StateConfiguration NewForTermJoinProgram
	{
		get
		{
		var stateConfiguration = RunAdjustment(this.New);
		stateConfiguration.Command = "NEWFORTERMJOINPROGRAM";
		stateConfiguration.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
		stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
		return stateConfiguration;
		}
	}
	/// <summary>
	/// New form for the term/program context; the TermJoinProgramID picker is removed, and the rest
	/// follows the other context new forms.
	/// </summary>
	public virtual LayoutConfiguration NewForTermJoinProgramForm
	{
		get
		{
		var associateQImap = new ParameterMap("TermJoinProgramJoinPersonTitle", "TermJoinProgramJoinPersonTitle");
		var layoutConfiguration = RunAdjustment(this.NewForm);
		layoutConfiguration.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
		layoutConfiguration.Items.RemoveBy("TermJoinProgramID");
		layoutConfiguration.Label.Text = "Add Program to Term";
		
		layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTermJoinProgramTemplate"));
		layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "TermJoinProgramJoinPersonID", new FieldSetConfiguration
		{
			Label = LabelConfiguration.TextOnly("Find an existing Term Join Program Join Person or create a new one..."),
			Layout = FieldSetLayout.Horizontal,
			Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("TermJoinProgramJoinPersonID").WithSize(SizeConfiguration.Anchor95) }
		});
		layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");
		
		layoutConfiguration.FocusPropertyName = FirstFocusableField(layoutConfiguration.Items);		
		return layoutConfiguration;
		}
	}
	
	/// <summary>
	/// Delete under the DELETEFORTERMJOINPROGRAM command, labelled "Remove".
	/// </summary>
	public virtual ActionConfiguration DeleteForTermJoinProgram { get {
	var a = RunAdjustment(this.Delete);
	a.Command = "DELETEFORTERMJOINPROGRAM";
	a.Label.Text = "Remove";
	return a;
	}}
	
		
	public virtual ViewLinkConfiguration EditForTermJoinProgramForm
	{
		get {
		return new ViewLinkConfiguration
		{
			ViewName = typeof(TermView),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon("Edit Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn(),
		};
		}
	}
	
	public virtual ViewLinkConfiguration NewTermForTermJoinProgram
	{
		get
		{
		return new ViewLinkConfiguration
		{
			ViewName = typeof(TermJoinProgramView),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon("Create New Term", "tw-icon-edit"),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new List<string> { "*" },
		};
		}
	}
	
		/// <summary>
	/// Implements the GridColumns virtual property
	/// </summary>

		public override List<GridColumnConfiguration> GridColumns { get { var fcl = new FastColumnList();
		// Each ID column is added with width 0 next to its title column, so key values travel with
		// the rows while the titles take the visible width.
		fcl.Add("Title",240);
		fcl.Add("TermJoinProgramJoinPersonID",0);
		fcl.Add("TermJoinProgramTitle",120);
		fcl.Add("TermJoinProgramID",0);
		fcl.Add("PersonTitle",120);
		fcl.Add("PersonID",0);
		fcl.Add("ApplicationRoleTypeTitle",120);
		fcl.Add("ApplicationRoleTypeID",0);
		fcl.Add("Order",120);
		fcl.Add("Default",63);
		fcl.Add("Active",54);
		fcl.Add("ViewReports",99);
		fcl.Add("EditReports",99);
		fcl.Add("CanEmailStudents",144);
		fcl.Add("CanEmailParents",135);
		fcl.Add("CanTakeAttendance",153);
		return fcl;
		 } }
			
		/// <summary>
	/// Implements the GridLabelText virtual property
	/// </summary>
		
		public override string GridLabelText { get { return @"Term Join Program Join People"; } }
			
		/// <summary>
	/// Implements the GridInitialSort virtual method
	/// </summary>

		public override SortBy GridInitialSort {
		get {
			// Ascending by Order. The For*Form layouts call AdjustGridSort only when their copied
			// layout has no InitialSort.
			return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending };
		}
	}
			
		public override List<ToolbarItemConfiguration> GridTopToolbar()
	{
		// Starts from the base toolbar and adds the Active filter next to the spacer item.
		var tb = base.GridTopToolbar();
		tb.InsertAfter(t => t.Type == ToolbarItemType.Spacer, Lib.Admin.Views.ToolbarItemConfiguration.Picklist(typeof(Lib.Admin.Views.ActiveColumnFilter), "Active", Lib.Admin.Views.PrimitiveType.Boolean, "By Active Status", 120, false, false, false, true,
		// By initializing this to true, we can start by filtering only on active;
		// We can manually specify this to be fetched as unfiltered;  OR manually
		// specify it as false to base it off whatever the existing html template state previously was;
		// OR...worst case, don't specify it and allow it to be null.  This means that until the user
		// manually sets the value for the first time, any state change vis the first time being manually
		// set during the initial load that performs data fetching will be ignored...and you'll have all 
		// records show, regardless of whether they are active or not!
		true.ToString()));
		return tb;
	}
	
	public override String EditFormTitle { get { return @"Edit Term  Program  Person: {{Title}}"; } }
			
	[TemplateField()]
	public string HeaderForEdit { get { return @"<div style='padding: 10px;'>Program :&nbsp;&nbsp;<b>{{ProgramTitle}}</b><br/><br/>Term:&nbsp;&nbsp;<b>{{TermTitle}}</b></div>"; } }
			
	/// <summary>
	/// Edit fields start from the new-form items, using the override list when one is set. Two
	/// InsertAt(0) calls put HeaderForEdit first and the Program/Term button row second, and the
	/// modifiable fieldset goes last.
	/// </summary>
	public override List<LayoutFieldConfiguration> EditFormFields { get { var a = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
	// unique to this view - insert at the beginning of the a collection
	a.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>(){
		FieldConfiguration.Button("EditForProgramForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
		FieldConfiguration.Button("EditForTermForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
	}));
	a.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
	// The ProgramID and TermID entries are removed by name from the items list.
	a.RemoveBy("ProgramID");
	a.RemoveBy("TermID");
	a.Add(GetModifiableFieldset("TermJoinProgramJoinPersonID")); return a; } }
			
		/// <summary>
		/// The new-form extra fields are extended with the audit fields and the three foreign-key
		/// titles. Each is added only if absent; with the single key from
		/// NewFormAdditionalDataFields the result has 8 names.
		/// </summary>
		public override String[] EditFormAdditionalDataFields { get { var af = this.NewFormAdditionalDataFields;
	var aflist = af.ToList();
	if(!aflist.Contains("Created"))	aflist.Add("Created");
	if(!aflist.Contains("CreatedBy"))	aflist.Add("CreatedBy");
	if(!aflist.Contains("Modified"))	aflist.Add("Modified");
	if(!aflist.Contains("ModifiedBy"))	aflist.Add("ModifiedBy");
	if(!aflist.Contains("TermJoinProgramTitle"))	aflist.Add("TermJoinProgramTitle");
	if(!aflist.Contains("PersonTitle"))	aflist.Add("PersonTitle");
	if(!aflist.Contains("ApplicationRoleTypeTitle"))	aflist.Add("ApplicationRoleTypeTitle");
	af = aflist.ToArray();
	return af; } }
	
	
		public override String NewFormTitle { get { return @"Add Term  Program  Person"; } }
			
		public override List<LayoutFieldConfiguration> NewFormFields { get {
		return new List<LayoutFieldConfiguration>() {
FieldConfiguration.Auto("TermJoinProgramID") ,
FieldConfiguration.Auto("PersonID") ,
FieldConfiguration.Auto("ApplicationRoleTypeID") ,
FieldConfiguration.Auto("Title") ,
FieldConfiguration.Auto("Order") ,
FieldConfiguration.Auto("Default") ,
FieldConfiguration.Auto("Active") ,
FieldConfiguration.Auto("ViewReports") ,
FieldConfiguration.Auto("EditReports") ,
FieldConfiguration.Auto("CanEmailStudents") ,
FieldConfiguration.Auto("CanEmailParents") ,
FieldConfiguration.Auto("CanTakeAttendance") 
 };
 } }
			
		/// <summary>
		/// The key is fetched with the new form even though it is not shown as an item.
		/// </summary>
		public override String[] NewFormAdditionalDataFields { get { return new [] { "TermJoinProgramJoinPersonID" }; } }
			
		public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove Associate Record<br />(Not Person)", "tw-icon-remove"); } } 
			
		/// <summary>
		/// The base Delete action gets a "Removing..." mask; the DeleteFor* actions above start
		/// from this property, so they inherit the mask too.
		/// </summary>
		public override ActionConfiguration Delete { get {
		var a = base.Delete;
		a.Mask = "Removing...";
		return a;
		} }
	}
}
