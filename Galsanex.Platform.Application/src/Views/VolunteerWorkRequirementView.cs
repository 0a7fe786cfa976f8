using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using PF = Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Galsanex.Common.Lib;
using static Galsanex.Common.Admin.Views.Extensions;
using static Galsanex.Common.Admin.Views.MethodConfiguration;
using static Galsanex.Common.Admin.Views.GridColumnConfiguration;
using static Galsanex.Common.Admin.Views.FieldConfiguration;

namespace Galsanex.Platform.Application.Views
{
/// <summary>
/// CRUD admin view over tw_VolunteerWorkRequirement rows keyed by Guid. The ForSuperTerm and
/// ForVolunteer regions supply the grids and forms shown on an academic year's or a volunteer's
/// page.
/// </summary>
public class VolunteerWorkRequirementView : CrudViewBaseSimple<
	VolunteerWorkRequirement,
	VolunteerWorkRequirement.Full,
	VolunteerWorkRequirement.App,
	Galsanex.Platform.Application.Data.tw_VolunteerWorkRequirement,
	System.Guid>
{
	/// <summary>
	/// Shown and sorted in the grid but never placed on a form, so it is read-only here.
	/// </summary>
	[DataField]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	[NiceName("Begins")]
	[Sortable]
	public DateTime SuperTermBeginDate { get; set; }

	[DataField, Searchable, Sortable, NiceName("Required For")]
	public string SuperTermAndTerm { get; set; }

	/// <summary>
	/// The base Grid sorts by GridInitialSort (volunteer title ascending). This property sets the
	/// newest academic year first.
	/// </summary>
	public override string GridInitialSortProperty => nameof(SuperTermBeginDate);
	public override SortDirection GridInitialSortDirection => SortDirection.DESC;

	/// <summary>
	/// The key column keeps width 0 so it stays in the column list without taking visible space.
	/// </summary>
	public override List<GridColumnConfiguration> OverrideGridColumns => new List<GridColumnConfiguration>
	{
		Simple(nameof(VolunteerWorkRequirementID), 0),
		Simple(nameof(SuperTermBeginDate), 100),
		Simple(nameof(SuperTermAndTerm), 300),
		Simple(nameof(HoursRequired), 100),
		Simple(nameof(HoursCompleted), 100),
		Simple(nameof(CompletedOn), 100),
		Simple(nameof(ExcusedOn), 100),
	};

	/// <summary>
	/// New records are built by App.NewFull rather than from attribute defaults alone.
	/// </summary>
	public override MethodConfiguration NewMethodConfiguration => MethodInvoke(typeof(VolunteerWorkRequirement.App), "NewFull");
	/// <summary>
	/// The fields are grouped into side-by-side rows: academic year beside term, required beside
	/// completed hours, and completed beside excused date.
	/// </summary>
	public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields) => Fields.InsertExclusiveRangeAt(0, new List<LayoutFieldConfiguration>
	{
		FieldConfiguration.Auto(nameof(VolunteerID)),
		new Fast.Horizontal(new Fast.Fields.Horizontal{ nameof(SuperTermID), nameof(TermID)}),
		new Fast.Horizontal(new Fast.Fields.Horizontal{ nameof(HoursRequired), nameof(HoursCompleted) }),
		new Fast.Horizontal(new Fast.Fields.Horizontal{ nameof(CompletedOn), nameof(ExcusedOn) }),
		FieldConfiguration.Auto(nameof(Notes))
	});


	#region METADATA

	//This section specifies the columns that are used by this View.  Not all properties in this class will
	//define columns in the database - some may simply be used for View specific logic such as Validation, Searching, Linking, Picklists, and Pretty Names

	#region Primary Key

	/// <summary>
	/// Primary Key of VolunteerWorkRequirement
	/// </summary>
	[PrimaryKey]
	[NewValue(NewValue.SpecialValue.Guid)]
	[IsRequired]//Client side Validation
	[NiceName("Volunteer Work Requirement")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Hidden]//Form Setting
	[Disabled]//Form Setting
	public virtual Guid VolunteerWorkRequirementID
	{ get; set; }

	#endregion
	#region Required Fields

	/// <summary>
	/// Foreign key Volunteer
	/// </summary>
	[PicklistField(PicklistName = typeof(Volunteer.VolunteerPickList), Mode = PicklistMode.Remote)]
	[ForeignKey(typeof(Volunteer), "Title", "VolunteerTitle", nameof(Volunteer))]
	[IsRequired]//Client side Validation
	[NiceName(nameof(Volunteer))]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public virtual Guid VolunteerID
	{
		get;
		set;
	}

	/// <summary>
	/// Named in VolunteerID's ForeignKey attribute as the display column. A rename must update that
	/// string too.
	/// </summary>
	[DataField, Sortable, Searchable, NiceName(nameof(Volunteer))]
	public string VolunteerTitle
	{ get; set; }


	/// <summary>
	/// Foreign key SuperTerm
	/// </summary>
	[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Remote)]
	[ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", nameof(SuperTerm))]
	[IsRequired]//Client side Validation
	[NiceName("Academic Year")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public virtual Guid SuperTermID
	{
		get;
		set;
	}

	/// <summary>
	/// Named in SuperTermID's ForeignKey attribute as the display column. A rename must update that
	/// string too.
	/// </summary>
	[DataField, Sortable, Searchable, NiceName("Super Term")]
	public string SuperTermTitle
	{ get; set; }


	/// <summary>
	/// Foreign key Term
	/// </summary>
	[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Remote)]
	[ForeignKey(typeof(Term), "Title", "TermTitle", nameof(Term))]
	[NiceName(nameof(Term))]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public virtual Guid? TermID
	{
		// Nullable and not required, so a requirement can apply to the whole academic year with no
		// term.
		get;
		set;
	}

	/// <summary>
	/// Named in TermID's ForeignKey attribute as the display column. A rename must update that
	/// string too.
	/// </summary>
	[DataField, Sortable, Searchable, NiceName(nameof(Term))]
	public string TermTitle
	{ get; set; }


	/// <summary>
	/// Hours Required
	/// </summary>
	[IsRequired]//Client side Validation
	[NiceName("Hours Required")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Searchable]
	public virtual decimal HoursRequired
	{
		get;
		set;
	}


	/// <summary>
	/// Hours Completed
	/// </summary>
	[IsRequired]//Client side Validation
	[NiceName("Hours Completed")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Searchable]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	public virtual decimal HoursCompleted
	{
		get;
		set;
	}


	/// <summary>
	/// Completed On
	/// </summary>
	[NiceName("Completed On")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	public virtual DateTime? CompletedOn
	{
		// Null means the requirement is not yet marked complete.
		get;
		set;
	}


	/// <summary>
	/// Excused On
	/// </summary>
	[NiceName("Excused On")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	public virtual DateTime? ExcusedOn
	{
		// Null means the volunteer has not been excused.
		get;
		set;
	}


	/// <summary>
	/// Notes
	/// </summary>
	[StringLength(1000)]
	[NiceName("Notes")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Searchable]
	[NewValue("")]
	public virtual string Notes
	{
		// New records start with an empty string rather than null. The value holds at most 1000
		// characters.
		get;
		set;
	}


	#endregion
	#region Record Keeping Fields

	/// <summary>
	/// When tw_VolunteerWorkRequirement was created.
	/// </summary>
	[IsRequired]//Client side Validation
	[Disabled]//Form Setting
	[NiceName("Created")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	public virtual DateTime Created
	{
		get;
		set;
	}


	/// <summary>
	/// Person by which the Created happened.
	/// </summary>
	[Disabled]//Form Setting
	[NiceName("Created By")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public virtual Guid? CreatedBy
	{
		get;
		set;
	}


	/// <summary>
	/// When tw_VolunteerWorkRequirement was modified.
	/// </summary>
	[IsRequired]//Client side Validation
	[Disabled]//Form Setting
	[NiceName("Modified")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortTime)]
	public virtual DateTime Modified
	{
		get;
		set;
	}


	/// <summary>
	/// Person by which the Modified happened.
	/// </summary>
	[Disabled]//Form Setting
	[NiceName("Modified By")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public virtual Guid? ModifiedBy
	{
		get;
		set;
	}


	#endregion
	#endregion

	#region Alternate Views

	#region ForSuperTerm

	/// <summary>
	/// Constructs a new GridState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration ForSuperTerm
	{
		get
		{
			var x = RunAdjustment(Grid);
			x.Command = "FORSUPERTERM";
			// Builds "FORSUPERTERMFORM". It must stay identical to the LayoutCommand set in
			// ForSuperTermForm, since that string pairs this state with its layout.
			x.LayoutCommand = $"{"FORSUPERTERM"}FORM";
			x.Method = MethodInvoke(typeof(VolunteerWorkRequirement.App), "GetBySuperTermID");
			// "SuperTermID" is a string literal, not nameof, so renaming that property will not be
			// caught at compile time. It must name the property that links each row to the super
			// term whose page shows this grid.
			x.OperatingOnTypeMatchPropertyName = "SuperTermID";
			return x;
		}
	}


	/// <summary>
	/// Constructs a new grid layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration ForSuperTermForm
	{
		get
		{
			var x = RunAdjustment(GridForm);
			x.LayoutCommand = $"{"FORSUPERTERM"}FORM";

			// Configure the underlying grid with new option menus
			x.Items.ChangeBy(a => a is GridConfiguration, a =>
			{
				var grid = a as GridConfiguration;
				// Every row here belongs to the same super term, so its title column would repeat
				// one value.
				grid.ColumnSetup.RemoveBy(nameof(SuperTermTitle));
				grid.ContextMenu.ChangeBy(menu => menu.PropertyName == nameof(Delete), menu =>
				{
					menu.PropertyName = nameof(DeleteForSuperTerm);
					menu.Title = "Remove";
					return menu;
				});
				grid.DoubleClickPropertyName = nameof(EditForSuperTerm);
				grid.ContextMenu.InsertAfter(menu => menu.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForSuperTerm), Title = "Edit " });
				grid.ContextMenu.ChangeBy(menu => menu.PropertyName == nameof(Edit), menu =>
				{
					menu.Title = "Edit Relationship to ";
					return menu;
				});
				return grid;
			});

			// Adjust the top toolbar
			x.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForSuperTerm));
			// Only fills in a sort when the base grid layout has none, so an existing initial sort
			// is kept.
			if (x.InitialSort == null) AdjustGridSort(x);
			x.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForSuperTerm));
			x.Label = LabelConfiguration.TextOnly("Volunteer Work Requirements");
			// The bottom toolbar may be absent, and RemoveBy would then be called on null.
			if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");

			// Computed after all item changes so focus lands on a field that is still in the final
			// layout.
			x.FocusPropertyName = FirstFocusableField(x.Items);

			return x;
		}
	}


	/// <summary>
	/// Gets the definition of the text element that appears when adding a new record of this Entity type.
	/// </summary>
	[TemplateField]
	public string NewForSuperTermTemplate => "<div class='tw-info-header'>Add Volunteer Work Requirement to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";


	/// <summary>
	/// Constructs a new NewState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration NewForSuperTerm
	{
		get
		{
			var x = RunAdjustment(New);
			x.Command = $"{"NEWFORSUPERTERM"}";
			x.LayoutCommand = $"{"NEWFORSUPERTERM"}FORM";
			x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			return x;
		}
	}


	/// <summary>
	/// Constructs a new layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration NewForSuperTermForm
	{
		get
		{
			var x = RunAdjustment(NewForm);

			x.LayoutCommand = $"{"NEWFORSUPERTERM"}FORM";

			// Make changes
			x.Items.RemoveBy(nameof(SuperTermID));
			x.Label.Text = "Add Volunteer Work Requirement to Super Term";

			// The header template goes first. This must happen before FirstFocusableField runs
			// below so focus is chosen from the final item list.
			x.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForSuperTermTemplate)));
			x.Items.ReplaceBy(@field => @field.PropertyName == nameof(VolunteerWorkRequirementID), new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Requirement or create a new one..."),

					Layout = FieldSetLayout.Vertical,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto(nameof(VolunteerWorkRequirementID)).WithSize(SizeConfiguration.Anchor95),
					},
				}
			);


			// Switch "New" to "New and Add Another"
			x.TopToolbar.ChangePropertyName("SaveNewAndContinue", nameof(SaveNewAndNew));
			// Pressing Enter saves and opens a fresh form, so several requirements can be added in
			// a row.
			x.TopToolbar.SetEnter(nameof(SaveNewAndNew));

			x.FocusPropertyName = FirstFocusableField(x.Items);

			return x;
		}
	}


	/// <summary>
	/// Constructs a new EditState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration EditForSuperTerm
	{
		get
		{
			var x = RunAdjustment(Edit);
			x.Command = $"{"EDITFORSUPERTERM"}";
			x.LayoutCommand = $"{"EDITFORSUPERTERM"}FORM";
			x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			return x;
		}
	}


	/// <summary>
	/// Constructs a new layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration EditForSuperTermForm
	{
		get
		{
			var x = RunAdjustment(EditForm);
			x.LayoutCommand = $"{"EDITFORSUPERTERM"}FORM";

			// Make changes
			x.Items.RemoveBy(nameof(SuperTermID));

			// Runs after the removal so the dropped field cannot be marked for focus.
			MarkFirstFocusField(x.Items);

			return x;
		}
	}

	/// <summary>
	/// Constructs a new delete action containing the appropriate configuration settings
	/// </summary>
	public virtual ActionConfiguration DeleteForSuperTerm
	{
		get
		{
			var x = RunAdjustment(Delete);
			x.Command = $"{"DELETEFORSUPERTERM"}";
			// Relabels the copy returned by RunAdjustment, so the base Delete keeps its own label.
			x.Label.Text = "Remove";
			return x;
		}
	}


	#endregion

	#region ForVolunteer

	/// <summary>
	/// Constructs a new GridState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration ForVolunteer
	{
		get
		{
			var x = RunAdjustment(Grid);
			x.Command = "FORVOLUNTEER";
			// Builds "FORVOLUNTEERFORM". It must stay identical to the LayoutCommand set in
			// ForVolunteerForm, since that string pairs this state with its layout.
			x.LayoutCommand = $"{"FORVOLUNTEER"}FORM";
			x.Method = MethodInvoke(typeof(VolunteerWorkRequirement.App), "GetByVolunteerID");
			// "VolunteerID" is a string literal, not nameof, so renaming that property will not be
			// caught at compile time. It must name the property that links each row to the
			// volunteer whose page shows this grid.
			x.OperatingOnTypeMatchPropertyName = "VolunteerID";
			return x;
		}
	}


	/// <summary>
	/// Constructs a new grid layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration ForVolunteerForm
	{
		get
		{
			var x = RunAdjustment(GridForm);
			x.LayoutCommand = $"{"FORVOLUNTEER"}FORM";

			// Configure the underlying grid with new option menus
			x.Items.ChangeBy(a => a is GridConfiguration, a =>
			{
				var grid = a as GridConfiguration;
				// Every row here belongs to the same volunteer, so that column would repeat one
				// value.
				grid.ColumnSetup.RemoveBy(nameof(VolunteerTitle));
				grid.ContextMenu.ChangeBy(menu => menu.PropertyName == nameof(Delete), menu =>
				{
					menu.PropertyName = nameof(DeleteForVolunteer);
					menu.Title = "Remove";
					return menu;
				});
				grid.DoubleClickPropertyName = nameof(EditForVolunteer);
				grid.ContextMenu.InsertAfter(menu => menu.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForVolunteer), Title = "Edit " });
				grid.ContextMenu.ChangeBy(menu => menu.PropertyName == nameof(Edit), menu =>
				{
					menu.Title = "Edit Relationship to ";
					return menu;
				});
				return grid;
			});

			// Adjust the top toolbar
			x.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForVolunteer));
			// Only fills in a sort when the base grid layout has none, so an existing initial sort
			// is kept.
			if (x.InitialSort == null) AdjustGridSort(x);
			x.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForVolunteer));
			x.Label = LabelConfiguration.TextOnly("Volunteer Work Requirements");
			// The bottom toolbar may be absent, and RemoveBy would then be called on null.
			if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");

			// Computed after all item changes so focus lands on a field that is still in the final
			// layout.
			x.FocusPropertyName = FirstFocusableField(x.Items);

			return x;
		}
	}


	/// <summary>
	/// Gets the definition of the text element that appears when adding a new record of this Entity type.
	/// </summary>
	[TemplateField]
	public string NewForVolunteerTemplate => "<div class='tw-info-header'>Add Volunteer Work Requirement to Volunteer <b>{{#with __view}}{{Title}}{{/with}}</b></div>";


	/// <summary>
	/// Constructs a new NewState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration NewForVolunteer
	{
		get
		{
			var x = RunAdjustment(New);
			x.Command = $"{"NEWFORVOLUNTEER"}";
			x.LayoutCommand = $"{"NEWFORVOLUNTEER"}FORM";
			x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			return x;
		}
	}


	/// <summary>
	/// Constructs a new layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration NewForVolunteerForm
	{
		get
		{
			var x = RunAdjustment(NewForm);

			x.LayoutCommand = $"{"NEWFORVOLUNTEER"}FORM";

			// Make changes
			x.Items.RemoveBy(nameof(VolunteerID));
			x.Label.Text = "Add Volunteer Work Requirement to Volunteer";

			// The header template goes first. This must happen before FirstFocusableField runs
			// below so focus is chosen from the final item list.
			x.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForVolunteerTemplate)));
			x.Items.ReplaceBy(@field => @field.PropertyName == nameof(VolunteerWorkRequirementID), new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Requirement or create a new one..."),

					Layout = FieldSetLayout.Vertical,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto(nameof(VolunteerWorkRequirementID)).WithSize(SizeConfiguration.Anchor95),
					},
				}
			);


			// Switch "New" to "New and Add Another"
			x.TopToolbar.ChangePropertyName("SaveNewAndContinue", nameof(SaveNewAndNew));
			// Pressing Enter saves and opens a fresh form, so several requirements can be added in
			// a row.
			x.TopToolbar.SetEnter(nameof(SaveNewAndNew));

			x.FocusPropertyName = FirstFocusableField(x.Items);

			return x;
		}
	}


	/// <summary>
	/// Constructs a new EditState containing the appropriate configuration settings
	/// </summary>
	public virtual StateConfiguration EditForVolunteer
	{
		get
		{
			var x = RunAdjustment(Edit);
			x.Command = $"{"EDITFORVOLUNTEER"}";
			x.LayoutCommand = $"{"EDITFORVOLUNTEER"}FORM";
			x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			return x;
		}
	}


	/// <summary>
	/// Constructs a new layout containing the appropriate configuration settings
	/// </summary>
	public virtual LayoutConfiguration EditForVolunteerForm
	{
		get
		{
			var x = RunAdjustment(EditForm);
			x.LayoutCommand = $"{"EDITFORVOLUNTEER"}FORM";

			// Make changes
			x.Items.RemoveBy(nameof(VolunteerID));

			// Runs after the removal so the dropped field cannot be marked for focus.
			MarkFirstFocusField(x.Items);

			return x;
		}
	}

	/// <summary>
	/// Constructs a new delete action containing the appropriate configuration settings
	/// </summary>
	public virtual ActionConfiguration DeleteForVolunteer
	{
		get
		{
			var x = RunAdjustment(Delete);
			x.Command = $"{"DELETEFORVOLUNTEER"}";
			// Relabels the copy returned by RunAdjustment, so the base Delete keeps its own label.
			x.Label.Text = "Remove";
			return x;
		}
	}


	#endregion

	#endregion


	#region DEFAULT VIEW CONFIGURATION

	#region grid configurations

	/// <summary>
	/// Explicitly declares columns to be in the Grid in the order they should appear.
	/// </summary>
	public override List<GridColumnConfiguration> GridColumns => new FastColumnList
	{
		{ nameof(VolunteerWorkRequirementID), 0},
		{ nameof(VolunteerTitle) },
		{ nameof(VolunteerID) , 0},
		{ nameof(SuperTermTitle) },
		{ nameof(SuperTermID) , 0},
		{ nameof(TermID)  },
		{ nameof(HoursRequired)  },
		{ nameof(HoursCompleted)  },
		{ nameof(CompletedOn)  },
		{ nameof(ExcusedOn)  },
		{ nameof(Notes)},
	};

	public override string GridLabelText => "Volunteer Work Requirements";
	public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(VolunteerTitle), Direction = SortDirection.ASC };

	#endregion

	#region EditForm configurations

	public override string EditFormTitle => "Edit Volunteer Work Requirement";
	public override List<LayoutFieldConfiguration> EditFormFields
	{
		get
		{
			// The edit form starts from the same field layout as the new form, then appends the
			// signups and record-keeping tab.
			var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
			fields.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Volunteer Signups", typeof(VolunteerSignupView), "FORVOLUNTEERWORKREQUIREMENT"),
						GetModifiableTab(nameof(VolunteerWorkRequirementID))
					},
				}
			);
			return fields;
		}
	}
	

	/// <summary>
	/// Explicitly declares columns to be fetched from the DB in addition to those specified in NewFormFields.
	/// </summary>
	public override string[] EditFormAdditionalDataFields
	{
		get
		{
			// Copied into a list so the shared array is not changed. Each Contains check keeps a
			// name from appearing twice when NewFormAdditionalDataFields already lists it.
			var x = NewFormAdditionalDataFields.ToList();
			if (!x.Contains(nameof(Created))) x.Add(nameof(Created));
			if (!x.Contains(nameof(CreatedBy))) x.Add(nameof(CreatedBy));
			if (!x.Contains(nameof(Modified))) x.Add(nameof(Modified));
			if (!x.Contains(nameof(ModifiedBy))) x.Add(nameof(ModifiedBy));
			// The title fields are not form fields, so they must be requested here or the edit
			// form cannot show the linked names.
			if (!x.Contains(nameof(VolunteerTitle))) x.Add(nameof(VolunteerTitle));
			if (!x.Contains(nameof(SuperTermTitle))) x.Add(nameof(SuperTermTitle));
			if (!x.Contains(nameof(TermTitle))) x.Add(nameof(TermTitle));
			return x.ToArray();
		}
	}

	#endregion

	#region NewForm configurations

	public override string NewFormTitle => "Add Volunteer Work Requirement";
	public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
	{
		FieldConfiguration.Auto(nameof(VolunteerID)),
		FieldConfiguration.Auto(nameof(SuperTermID)),
		FieldConfiguration.Auto(nameof(TermID)),
		FieldConfiguration.Auto(nameof(HoursRequired)),
		FieldConfiguration.Auto(nameof(HoursCompleted)),
		FieldConfiguration.Auto(nameof(CompletedOn)),
		FieldConfiguration.Auto(nameof(ExcusedOn)),
		FieldConfiguration.Auto(nameof(Notes)),
	};


	/// <summary>
	/// Explicitly declares columns to be fetched from the DB in addition to those specified in NewFormFields.
	/// </summary>
	public override string[] NewFormAdditionalDataFields => new string[] 
	{
		nameof(VolunteerWorkRequirementID), 
	};


	#endregion

	#endregion

}
}
