/*
 * Adds the graduation data fields (GPA, class rank, diploma type, program of study, notes, audit
 * stamps) to the admission CRUD view, then builds "action chains" that re-scope the standard Grid,
 * New, Edit and Delete configurations to one parent record: a class of, a diploma type or a
 * graduation program of study. Each chain property takes a base configuration through
 * RunAdjustment and overwrites its command strings. A state's LayoutCommand must equal the
 * LayoutCommand set on its companion form property, or the pair will not line up. The grid forms
 * also rename menu and toolbar entries so they point at the chain's own New, Edit and Delete
 * states.
 */
using Galsanex.Common.Admin.Views;

using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Newtonsoft.Json;

namespace Galsanex.Platform.Application.Views
{
	public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, Data.tw_Admission, System.Guid>
	{
		/// <summary>
		/// Nullable, so an admission with no computed GPA stores null rather than zero; no range is
		/// enforced at this level.
		/// </summary>
		[NiceName("CumulativeGPA")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		public virtual decimal? CumulativeGPA
		{
			get;
			set;
		}
		[NiceName("CumulativeGPA Last Updated")]
		[DataField]
		[Sortable]
		[ManagedDateTime]
		[DoNotEncode]
		public virtual DateTime? CumulativeGPALastUpdated
		{
			get;
			set;
		}
		[NiceName("Class Rank")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		public virtual int? ClassRank
		{
			get;
			set;
		}
		[NiceName("Class Rank Last Updated")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		public virtual DateTime? ClassRankLastUpdated
		{
			get;
			set;
		}
		/// <summary>
		/// NewValue("") starts new records with an empty string instead of null, and StringLength
		/// caps the override at 100 characters.
		/// </summary>
		[NiceName("Program Title Override")]
		[DataField]
		[Sortable]
		[Searchable]
		[NewValue("")]
		[StringLength(100)]
		[DoNotEncode]
		public virtual string ProgramTitleOverride
		{
			get;
			set;
		}
		/// <summary>
		/// Required and Disabled: a new record is stamped with the current time through NewValue
		/// Now and is shown but not editable in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[DataField]
		[Sortable]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		[Disabled]
		[DoNotEncode]
		public virtual DateTime Created
		{
			get;
			set;
		}
		/// <summary>
		/// Nullable because a creating user may be absent; Disabled keeps it out of user editing.
		/// </summary>
		[NiceName("Created By")]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]
		public virtual Guid? CreatedBy
		{
			get;
			set;
		}
		/// <summary>
		/// Same rules as Created: filled with Now on a new record, required and read-only in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[DataField]
		[Sortable]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		[Disabled]
		[DoNotEncode]
		public virtual DateTime Modified
		{
			get;
			set;
		}
		[NiceName("Modified By")]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]
		public virtual Guid? ModifiedBy
		{
			get;
			set;
		}
		/// <summary>
		/// Free-text note limited to 1000 characters, starting as an empty string on new records.
		/// </summary>
		[NiceName("Core Requirement Note")]
		[DataField]
		[Sortable]
		[Searchable]
		[NewValue("")]
		[StringLength(1000)]
		[DoNotEncode]
		public virtual string CoreRequirementNote
		{
			get;
			set;
		}
		/// <summary>
		/// Rendered as a DiplomaType picklist in LookupText mode; the ForeignKey attribute names
		/// DiplomaType.Title as the display column and DiplomaTypeTitle as the property that
		/// carries it. New records start with no diploma type.
		/// </summary>
		[PicklistField(PicklistName = typeof(DiplomaType.DiplomaTypePickList), Mode = PicklistMode.LookupText)]
		[ForeignKey(typeof(DiplomaType), nameof(DiplomaType.Title), nameof(DiplomaTypeTitle), "Diploma Type")]
		[NiceName("Diploma Type")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Null)]
		public virtual Guid? DiplomaTypeID
		{
			get;
			set;
		}
		/// <summary>
		/// Text companion of DiplomaTypeID named by the foreign key above; unlike the ID it is not
		/// virtual and is the searchable form of the diploma type.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Diploma Type")]
		public string DiplomaTypeTitle
		{
			get;
			set;
		}
		/// <summary>
		/// Same picklist and foreign-key pattern as DiplomaTypeID, but the form label also says
		/// "Academic Major", while the foreign-key caption does not.
		/// </summary>
		[PicklistField(PicklistName = typeof(GraduationProgramOfStudy.GraduationProgramOfStudyPickList), Mode = PicklistMode.LookupText)]
		[ForeignKey(typeof(GraduationProgramOfStudy), nameof(GraduationProgramOfStudy.Title), nameof(GraduationProgramOfStudyTitle), "Graduation Program Of Study")]
		[NiceName("Graduation Program Of Study/Academic Major")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Null)]
		public virtual Guid? GraduationProgramOfStudyID
		{
			get;
			set;
		}
		/// <summary>
		/// Searchable title companion named by the GraduationProgramOfStudyID foreign key.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Graduation Program Of Study")]
		public string GraduationProgramOfStudyTitle
		{
			get;
			set;
		}

		#region ActionChain: ForClassOf
		/// <summary>
		/// Grid state filtered to one class of: data comes from Admission.App.GetByClassOfID, and
		/// OperatingOnTypeMatchPropertyName links the parent record through ClassOfID.
		/// </summary>
		public virtual StateConfiguration ForClassOf
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Grid);
				stateConfiguration.Command = "FORCLASSOF";
				stateConfiguration.LayoutCommand = "FORCLASSOFFORM";
				stateConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByClassOfID");
				stateConfiguration.OperatingOnTypeMatchPropertyName = "ClassOfID";
				return stateConfiguration;
			}
		}
		public virtual LayoutConfiguration ForClassOfForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(GridForm);
				layoutConfiguration.LayoutCommand = "FORCLASSOFFORM";
				// Only items that are a GridConfiguration are rewritten; other layout items pass
				// through untouched.
				layoutConfiguration.Items.ChangeBy(a => (a as GridConfiguration) != null, delegate(LayoutFieldConfiguration a)
				{
					GridConfiguration g = a as GridConfiguration;
					// Every row shares the parent class of, so its title column is dropped.
					g.ColumnSetup.RemoveBy("ClassOfTitle");
					// The row-level Delete entry is redirected to DeleteForClassOf and relabelled
					// "Remove".
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", delegate(ContextMenuConfiguration x)
					{
						x.PropertyName = "DeleteForClassOf";
						x.Title = "Remove";
						return x;
					});
					g.DoubleClickPropertyName = "EditForClassOf";
					// The new EditForClassOf entry is added first. The ChangeBy below matches only
					// PropertyName "Edit", so it retitles the original entry and leaves this one
					// alone. Reversing the two steps would leave both entries with the same effect
					// on titles.
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = "EditForClassOf",
						Title = "Edit "
					});
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", delegate(ContextMenuConfiguration x)
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return g;
				});
				// Toolbar New and Delete are pointed at the class-of versions, so records created
				// or removed from this grid go through the chain.
				layoutConfiguration.TopToolbar.ChangePropertyName( "New", "NewForClassOf");
				// A default sort is applied only when the grid form has no InitialSort of its own.
				if (layoutConfiguration.InitialSort == null) Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.AdjustGridSort(layoutConfiguration);
				layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForClassOf");
				layoutConfiguration.Label = LabelConfiguration.TextOnly("Admissions");
				// BottomToolbar can be null, hence the guard before removing the "Tree" button.
				if (layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");
				layoutConfiguration.FocusPropertyName = Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.FirstFocusableField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		/// <summary>
		/// Header shown on the add form. The {{#with __view}} block reads Title from the __view
		/// object, giving the name of the class of being added to.
		/// </summary>
		[TemplateField]
		public string NewForClassOfTemplate
		{
			get { return "<div class='tw-info-header'>Add Admission to Class Of <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
		}
		/// <summary>
		/// New state whose LayoutCommand pairs it with NewForClassOfForm.
		/// </summary>
		public virtual StateConfiguration NewForClassOf
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(New);
				stateConfiguration.Command = "NEWFORCLASSOF";
				stateConfiguration.LayoutCommand = "NEWFORCLASSOFFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return stateConfiguration;
			}
		}
		public virtual LayoutConfiguration NewForClassOfForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(NewForm);
				var parameterMap = new ParameterMap("AdmissionTitle", "AdmissionTitle");
				layoutConfiguration.LayoutCommand = "NEWFORCLASSOFFORM";
				// The ClassOfID input is removed from the form, so the user does not choose the
				// class of in this form.
				layoutConfiguration.Items.RemoveBy("ClassOfID");
				layoutConfiguration.Label.Text = "Add Admission to Class Of";
				// Inserted at index 0 so the header renders above every other field.
				layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForClassOfTemplate"));
				// The AdmissionID field is wrapped in a horizontal field set that carries the
				// "find or create" label. It is sized with Anchor95.
				layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// Save-and-continue becomes save-and-new, and Enter triggers it, so several
				// admissions can be added in a row.
				layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew" );
				layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");
				// Focus is computed after the items are rearranged, so it reflects the final field
				// order.
				layoutConfiguration.FocusPropertyName = Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.FirstFocusableField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		/// <summary>
		/// Edit state tied to EditForClassOfForm by its LayoutCommand.
		/// </summary>
		public virtual StateConfiguration EditForClassOf
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Edit);
				stateConfiguration.Command = "EDITFORCLASSOF";
				stateConfiguration.LayoutCommand = "EDITFORCLASSOFFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return stateConfiguration;
			}
		}
		public virtual LayoutConfiguration EditForClassOfForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(EditForm);
				layoutConfiguration.LayoutCommand = "EDITFORCLASSOFFORM";
				layoutConfiguration.Items.RemoveBy("ClassOfID");
				// Focus is marked on the items themselves here, unlike the grid and new forms,
				// which set FocusPropertyName.
				Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.MarkFirstFocusField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		/// <summary>
		/// Delete action with its own command; it carries the same "Remove" label that the grid
		/// menu uses.
		/// </summary>
		public virtual ActionConfiguration DeleteForClassOf
		{
			get
			{
				ActionConfiguration actionConfiguration = base.RunAdjustment(Delete);
				actionConfiguration.Command = "DELETEFORCLASSOF";
				actionConfiguration.Label.Text = "Remove";
				return actionConfiguration;
			}
		}
		#endregion
		#region ActionChain: ForDiplomaType
		/// <summary>
		/// Same chain shape as ForClassOf, filtered through Admission.App.GetByDiplomaTypeID and
		/// linked on this view's own DiplomaTypeID field.
		/// </summary>
		public virtual StateConfiguration ForDiplomaType
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Grid);
				stateConfiguration.Command = "FORDIPLOMATYPE";
				stateConfiguration.LayoutCommand = "FORDIPLOMATYPEFORM";
				stateConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByDiplomaTypeID");
				stateConfiguration.OperatingOnTypeMatchPropertyName = "DiplomaTypeID";
				return stateConfiguration;
			}
		}
		public virtual LayoutConfiguration ForDiplomaTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(GridForm);
				layoutConfiguration.LayoutCommand = "FORDIPLOMATYPEFORM";
				layoutConfiguration.Items.ChangeBy(a => (a as GridConfiguration) != null, delegate(LayoutFieldConfiguration a)
				{
					GridConfiguration g = a as GridConfiguration;
					// The diploma type title column is redundant when every row has the same
					// diploma type.
					g.ColumnSetup.RemoveBy("DiplomaTypeTitle");
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", delegate(ContextMenuConfiguration x)
					{
						x.PropertyName = "DeleteForDiplomaType";
						x.Title = "Remove";
						return x;
					});
					g.DoubleClickPropertyName = "EditForDiplomaType";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = "EditForDiplomaType",
						Title = "Edit "
					});
					// Runs after the InsertAfter above, so only the original "Edit" entry is
					// retitled.
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", delegate(ContextMenuConfiguration x)
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return g;
				});
				layoutConfiguration.TopToolbar.ChangePropertyName( "New", "NewForDiplomaType");
				// Default sort only when the grid form defines no InitialSort.
				if (layoutConfiguration.InitialSort == null) Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.AdjustGridSort(layoutConfiguration);
				layoutConfiguration.TopToolbar.ChangePropertyName("Delete", "DeleteForDiplomaType");
				layoutConfiguration.Label = LabelConfiguration.TextOnly("Admissions");
				// Guarded because BottomToolbar may be null.
				if (layoutConfiguration.BottomToolbar != null) layoutConfiguration.BottomToolbar.RemoveBy("Tree");
				layoutConfiguration.FocusPropertyName = Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.FirstFocusableField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		/// <summary>
		/// The add-form header for the diploma type, filled from the Title on __view.
		/// </summary>
		[TemplateField]
		public string NewForDiplomaTypeTemplate
		{
			get { return "<div class='tw-info-header'>Add Admission to Diploma Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
		}
		public virtual StateConfiguration NewForDiplomaType
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(New);
				stateConfiguration.Command = "NEWFORDIPLOMATYPE";
				stateConfiguration.LayoutCommand = "NEWFORDIPLOMATYPEFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return stateConfiguration;
			}
		}
		/// <summary>
		/// Mirrors NewForClassOfForm, removing DiplomaTypeID instead of ClassOfID.
		/// </summary>
		public virtual LayoutConfiguration NewForDiplomaTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(NewForm);
				var parameterMap = new ParameterMap("AdmissionTitle", "AdmissionTitle");
				layoutConfiguration.LayoutCommand = "NEWFORDIPLOMATYPEFORM";
				layoutConfiguration.Items.RemoveBy("DiplomaTypeID");
				layoutConfiguration.Label.Text = "Add Admission to Diploma Type";
				// Placed at index 0 so the header leads the form.
				layoutConfiguration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDiplomaTypeTemplate"));
				layoutConfiguration.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// Enter saves and opens a fresh form for the next admission.
				layoutConfiguration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew" );
				layoutConfiguration.TopToolbar.SetEnter("SaveNewAndNew");
				layoutConfiguration.FocusPropertyName = Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.FirstFocusableField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		public virtual StateConfiguration EditForDiplomaType
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Edit);
				stateConfiguration.Command = "EDITFORDIPLOMATYPE";
				stateConfiguration.LayoutCommand = "EDITFORDIPLOMATYPEFORM";
				stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return stateConfiguration;
			}
		}
		/// <summary>
		/// Edit form with the diploma type picker removed; focus is marked on the first focusable
		/// item.
		/// </summary>
		public virtual LayoutConfiguration EditForDiplomaTypeForm
		{
			get
			{
				LayoutConfiguration layoutConfiguration = base.RunAdjustment(EditForm);
				layoutConfiguration.LayoutCommand = "EDITFORDIPLOMATYPEFORM";
				layoutConfiguration.Items.RemoveBy("DiplomaTypeID");
				Galsanex.Common.Admin.Views.CrudViewBase<Admission, Admission.Full, Admission.App, Data.tw_Admission>.MarkFirstFocusField(layoutConfiguration.Items);
				return layoutConfiguration;
			}
		}
		/// <summary>
		/// Command DELETEFORDIPLOMATYPE is what the grid's "Remove" menu entry and toolbar Delete
		/// now point to.
		/// </summary>
		public virtual ActionConfiguration DeleteForDiplomaType
		{
			get
			{
				ActionConfiguration actionConfiguration = base.RunAdjustment(Delete);
				actionConfiguration.Command = "DELETEFORDIPLOMATYPE";
				actionConfiguration.Label.Text = "Remove";
				return actionConfiguration;
			}
		}
		#endregion
		#region ActionChain: ForGraduationProgramOfStudy
		/// <summary>
		/// Grid state for one graduation program of study, loading rows through
		/// Admission.App.GetByGraduationProgramOfStudyID and linking on GraduationProgramOfStudyID.
		/// Its LayoutCommand names a FORGRADUATIONPROGRAMOFSTUDYFORM layout, which would be paired
		/// the same way as the other chains' forms.
		/// </summary>
		public virtual StateConfiguration ForGraduationProgramOfStudy
		{
			get
			{
				StateConfiguration stateConfiguration = base.RunAdjustment(Grid);
				stateConfiguration.Command = "FORGRADUATIONPROGRAMOFSTUDY";
				stateConfiguration.LayoutCommand = "FORGRADUATIONPROGRAMOFSTUDYFORM";
				stateConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByGraduationProgramOfStudyID");
				stateConfiguration.OperatingOnTypeMatchPropertyName = "GraduationProgramOfStudyID";
				return stateConfiguration;
			}
		}
		#endregion
	}
}
