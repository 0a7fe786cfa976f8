/*
 * Configures the admin screens for admission detail records: the grid, the new and edit forms, and
 * two extra flows for marking an admission as left or re-admitting it. Each command names its form
 * by a LayoutCommand string that the matching layout repeats. For example, Left opens "LEFTFORM",
 * which LeftForm declares, and that form's toolbar calls SaveAndCloseAndSetStatus by name. Three
 * "For..." groups repeat one pattern to list, add, edit and remove records under a single parent:
 * a matriculation status, a term-and-program, or an admission. Each group's forms drop the
 * parent's key field. The attributed properties declare the record's columns, and the Data
 * Configuration Area supplies column widths, the initial sort and the field lists that the edit
 * form builds on.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Keyed by Guid, which matches the PrimaryKey attribute on AdmissionDetailID below.
	/// </summary>
	public class AdmissionDetailView : CrudViewBaseSimple<AdmissionDetail,AdmissionDetail.Full, AdmissionDetail.App,tw_AdmissionDetail, System.Guid>
	{		
		#region Local Properties for Commands And Pickers

		/// <summary>
		/// Form-only picker value for LeftForm, limited to MatriculationStatusLeftPickList. The
		/// record has no field by this name; the ParameterMap on LeftForm's save button passes it
		/// on as MatriculationStatusID.
		/// </summary>
		[DataField, PicklistField(PicklistName=typeof(MatriculationStatusLeftPickList), OperatingOnType=typeof(MatriculationStatus)), NiceName("Leaving Status")]
		public Guid MatriculationStatusIDForLeft { get; set; }
		
		/// <summary>
		/// Re-admit counterpart of MatriculationStatusIDForLeft, renamed to MatriculationStatusID
		/// by ReadmitForm's save button.
		/// </summary>
		[DataField, MatriculationStatusNotLeftPickList, NiceName("New Matriculation Status")]
		public Guid MatriculationStatusIDForReadmit { get; set; }

		/// <summary>
		/// Required typeahead over terms. ProgramID's picklist names this property as its
		/// DynamicPropertyName, so changing the term changes which programs can be picked.
		/// </summary>
		[DataField, PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Typeahead), NiceName("Re-Admit to Term"), IsRequired]
		public Guid? TermID { get; set; }
		
		/// <summary>
		/// Its picklist reads TermID through DynamicPropertyName, so it depends on a term being
		/// chosen first.
		/// </summary>
		[DataField, NiceName("Re-Admit to Program"), PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Typeahead, DynamicPropertyName = "TermID"), IsRequired]
		public Guid? ProgramID { get; set; }

		#endregion Local Properties for Commands And Pickers

		#region Local Commands 

		/// <summary>
		/// Opens LEFTFORM in a window and loads its data through AdmissionDetail.App.GetNewLeft.
		/// The method is named by a string, so renaming it in App is not caught at compile time.
		/// </summary>
		public StateConfiguration Left
		{
			get {
				return new StateConfiguration() 
				{
					Command = "LEFT", LayoutCommand = "LEFTFORM",
					Method = MethodConfiguration.MethodInvoke(typeof(AdmissionDetail.App), "GetNewLeft"),
					Launch = LaunchConfiguration.Window
				};
			}
		}
		
		/// <summary>
		/// Same shape as Left, but a row must be selected and the first row is selected
		/// automatically. Data loads through GetForReadmit into READMITFORM.
		/// </summary>
		public StateConfiguration Readmit
		{
			get {
				return new StateConfiguration() 
				{
					Command = "READMIT", LayoutCommand = "READMITFORM",
					Method = MethodConfiguration.MethodInvoke(typeof(AdmissionDetail.App), "GetForReadmit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};
			}
		}

		/// <summary>
		/// Shared save action behind both LeftForm and ReadmitForm. It starts from the base
		/// SaveAndClose and changes its command, the types it operates on, and the method it runs.
		/// </summary>
		public ActionConfiguration SaveAndCloseAndSetStatus
		{
			get {
				var retval = base.SaveAndClose;
				retval.Command = "SAVEANDCLOSESETSTATUS";
				retval.OperatingOnTypes = new List<Type>(new Type[] { typeof(Admission), typeof(AdmissionDetail) });
				// p holds the form's values after the toolbar's ParameterMap has renamed the
				// picker property to MatriculationStatusID. A fresh AdmissionDetail is filled from
				// p and passed to App.SaveAndSetStatusAndChangeAdmissionsProgramAndTerm, whose
				// return value becomes the action's result.
				retval.Method = MethodConfiguration.LambdaMethod((p) =>
				{
					var obj = new AdmissionDetail();
					obj.ApplyDictionary(p);
					return AdmissionDetail.App.SaveAndSetStatusAndChangeAdmissionsProgramAndTerm(obj);
				});
				return retval;
			}
		}
				
		#endregion Local Commands 
		
		#region Local Layouts
		
		/// <summary>
		/// Only three fields are editable here. DataFields also lists AdmissionDetailID,
		/// AdmissionID and AdmittedTermJoinProgramID, so the form holds those values even though no
		/// item shows them.
		/// </summary>
		public LayoutConfiguration LeftForm
		{
			get 
			{
				var retval = new FormConfiguration() { 
					LayoutCommand = "LEFTFORM",
					Size = SizeConfiguration.Box(500,400),
					Label = LabelConfiguration.TextOnly("Mark Admission As Left"),
					DataFields = new List<string>(){"AdmissionDetailID", "AdmissionID","MatriculationStatusIDForLeft","AdmittedTermJoinProgramID","Reason","LeftDate"},
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("SaveAndCloseAndSetStatus").WithMap(new ParameterMap("MatriculationStatusIDForLeft", "MatriculationStatusID")),
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Picklist("MatriculationStatusIDForLeft"),
				        FieldConfiguration.Auto("LeftDate"),
				        FieldConfiguration.Auto("Reason")
					}
				};
				return retval;
			}
		}
		
		/// <summary>
		/// Mirrors LeftForm, but carries AdmittedDate instead of LeftDate and maps
		/// MatriculationStatusIDForReadmit to MatriculationStatusID.
		/// </summary>
		public LayoutConfiguration ReadmitForm
		{
			get 
			{
				var retval = new FormConfiguration() { 
					LayoutCommand = "READMITFORM",
					Size = SizeConfiguration.Box(500,400),
					Label = LabelConfiguration.TextOnly("Re-admit student"),
					DataFields = new List<string>(){"AdmissionID","MatriculationStatusIDForReadmit","AdmittedDate","Reason","AdmittedTermJoinProgramID","AdmissionDetailID"},
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("SaveAndCloseAndSetStatus").WithMap(new ParameterMap("MatriculationStatusIDForReadmit", "MatriculationStatusID")),
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("MatriculationStatusIDForReadmit", "New Matriculation Status"),
				        FieldConfiguration.Auto("AdmittedTermJoinProgramID"),
				        FieldConfiguration.Auto("AdmittedDate", "Re-Admitted On"),
				        FieldConfiguration.Auto("Reason")
					}
				};
				return retval;
			}
		}

		/// <summary>
		/// A fixed list of five fields. AdmissionID is not among them, so this item list offers no
		/// way to change which admission a detail belongs to.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideEditFormItems {
			get {
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("MatriculationStatusID"),
					FieldConfiguration.Auto("AdmittedDate"),
					FieldConfiguration.Auto("AdmittedTermJoinProgramID"),
					FieldConfiguration.Auto("LeftDate"),
					FieldConfiguration.Auto("Reason")
				};
			}
		}
		
		/// <summary>
		/// Renames the MatriculationStatusTitle column's heading to "Matriculation Status" and
		/// leaves the other columns unchanged.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns (List<GridColumnConfiguration> Columns)
		{
			return Columns.ChangeTitle ("MatriculationStatusTitle", "Matriculation Status");
		}

		/// <summary>
		/// Three horizontal rows of two fields each. A new Fields list is built on every get, which
		/// EditFormFields relies on when it appends to the returned list.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems {
			get {
				var retval = new Fields(); 
				retval.Add(new Horizontal(new Fields.Horizontal(){ "AdmissionID","MatriculationStatusID"}));
				retval.Add(new Horizontal(new Fields.Horizontal(){ "AdmittedDate","LeftDate"}));
				retval.Add(new Horizontal(new Fields.Horizontal(){ "AdmittedTermJoinProgramID","Reason"}));
		
		    	return retval;
			}
		}
		
		#endregion Local Layouts
		
		/// <summary>
		/// New records get a fresh Guid. The field is hidden and disabled, so users never type it.
		/// </summary>
		[PrimaryKey, NiceName("Admission Detail"), Sortable, DataField, DoNotEncode, IsRequired, NewValue(NewValue.SpecialValue.NewGuid), Hidden, Disabled]
		public virtual System.Guid AdmissionDetailID { get; set; }

		/// <summary>
		/// The ForeignKey attribute names Admission's TranscriptNotes and this view's
		/// AdmissionTitle, which carries the admission's display text beside the key.
		/// </summary>
		[ForeignKey(typeof(Admission),"TranscriptNotes","AdmissionTitle", "Admission"), PicklistField(PicklistName=typeof(Admission.AdmissionPickList), Mode=PicklistMode.Typeahead), NiceName("Admission"), Sortable, DataField, DoNotEncode, IsRequired]
		public virtual System.Guid AdmissionID { get; set; }
		
		/// <summary>
		/// Display text for AdmissionID. It is the grid's initial sort column and is dropped from
		/// the grid in ForAdmissionForm.
		/// </summary>
		[Searchable, Sortable, DataField, NiceName("Admission")]
		public string AdmissionTitle { get; set; }

		[ForeignKey(typeof(MatriculationStatus), "Title", "MatriculationStatusTitle", "Matriculation Status"), PicklistField(PicklistName=typeof(MatriculationStatus.MatriculationStatusPickList), Mode=PicklistMode.Typeahead), NiceName("Matriculation Status"), Sortable, DataField, DoNotEncode, IsRequired]
		public virtual System.Guid MatriculationStatusID { get; set; }
		
		[Searchable, Sortable, DataField, NiceName("Matriculation Status")]
		public string MatriculationStatusTitle { get; set; }
		
		[DataField, DoNotEncode, StringLength(255), Searchable, Sortable, NewValue(""), NiceName("Reason")]
		public virtual string Reason { get; set; }

		/// <summary>
		/// Held as a string despite being a date. New records default to the local date and time,
		/// and it is required.
		/// </summary>
		[ManagedDate, Searchable, Sortable, DataField, DoNotEncode, IsRequired, DatetimeDisplay(Display = DatetimeDisplayEnum.RelativeWithFullTime), NewValue(NewValue.SpecialValue.LocalDateTime), NiceName("Admitted Date")]
		public virtual string AdmittedDate { get; set; }

		[ForeignKey(typeof(TermJoinProgram),null, "AdmittedTermJoinProgramTitle", "Admitted To"), PicklistField(PicklistName=typeof(TermJoinProgram.TermJoinProgramPickList), Mode=PicklistMode.Typeahead), NiceName("Admitted Term and Program"), Sortable, DataField, DoNotEncode, IsRequired]
		public virtual System.Guid AdmittedTermJoinProgramID { get; set; }
		
		[Searchable, Sortable, DataField, NiceName("Admitted To")]
		public string AdmittedTermJoinProgramTitle { get; set; }

		/// <summary>
		/// Unlike AdmittedDate, it is neither required nor given a new-record default, so it stays
		/// empty until set, for example through LeftForm.
		/// </summary>
		[ManagedDate, Searchable, Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.RelativeWithFullTime), NiceName("Left Date")]
		public virtual string LeftDate { get; set; }

		/// <summary>
		/// Audit fields are disabled. They reach the edit form's data only through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[Sortable, DataField, DoNotEncode, IsRequired, NewValue(NewValue.SpecialValue.LocalDateTime), DatetimeDisplay(Display = DatetimeDisplayEnum.RelativeWithFullTime), Disabled, NiceName("Created")]
		public virtual System.DateTime Created { get; set; }
		
		[Sortable, DataField, DoNotEncode, Disabled, NiceName("Created By")]
		public virtual System.Guid? CreatedBy { get; set; }
		
		[Sortable, DataField, DoNotEncode, Disabled, IsRequired, NewValue(NewValue.SpecialValue.LocalDateTime), DatetimeDisplay(Display = DatetimeDisplayEnum.RelativeWithFullTime), NiceName("Modified")]
		public virtual System.DateTime Modified { get; set; }
		
		[Sortable, DataField, DoNotEncode, Disabled, NiceName("Modified By")]
		public virtual System.Guid? ModifiedBy { get; set; }
		
		#region ForMatriculationStatus Views and Forms
		
		/// <summary>
		/// Reuses the base Grid state but loads rows through GetByMatriculationStatusID.
		/// OperatingOnTypeMatchPropertyName ties the parent's key to MatriculationStatusID.
		/// </summary>
		public virtual StateConfiguration ForMatriculationStatus
		{
			get
			{
				var retval = base.RunAdjustment(Grid);
				retval.Command = "FORMATRICULATIONSTATUS";
				retval.LayoutCommand = "FORMATRICULATIONSTATUSFORM";
				retval.Method = MethodConfiguration.MethodInvoke(typeof(AdmissionDetail.App), "GetByMatriculationStatusID");
				retval.OperatingOnTypeMatchPropertyName = "MatriculationStatusID";
				
				return retval;
			}
		}
		
		/// <summary>
		/// Adapts the base grid form for use under one matriculation status. The status title
		/// column is removed, and Delete, double-click and the extra Edit entry are routed to the
		/// ForMatriculationStatus variants.
		/// </summary>
		public virtual LayoutConfiguration ForMatriculationStatusForm
		{
			get
			{
				var retval = base.RunAdjustment(GridForm);
				retval.LayoutCommand = "FORMATRICULATIONSTATUSFORM";
				
				retval.Items.ChangeBy(
				    a => a is GridConfiguration, 
				    a => {
				        var grid = (GridConfiguration)a;
				        grid.ColumnSetup.RemoveBy("MatriculationStatusTitle");
				        // Delete is renamed first. The next steps then match "Edit" by exact
				        // PropertyName, so the inserted "EditForMatriculationStatus" entry is not
				        // retitled by the ChangeBy after it.
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForMatriculationStatus"; x.Title = "Remove"; return x;});
				        grid.DoubleClickPropertyName = "EditForMatriculationStatus";
				        grid.ContextMenu.InsertAfter(x => x.PropertyName  == "Edit", new ContextMenuConfiguration() {PropertyName = "EditForMatriculationStatus", Title = "Edit "});
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x;});
				        return grid;
				   }
				);
				
				// The toolbar's New now opens the filtered add form, where the status field is
				// removed.
				retval.TopToolbar.ChangePropertyName("New", "NewForMatriculationStatus");
				
				// AdjustGridSort runs only when the base form set no initial sort, so an existing
				// sort is kept.
				if (retval.InitialSort == null) AdjustGridSort(retval);
				retval.TopToolbar.ChangePropertyName("Delete", "DeleteForMatriculationStatus");
				retval.Label = LabelConfiguration.TextOnly("Admission Details");
				// BottomToolbar may be null, and the check keeps RemoveBy from being called on
				// null.
				if(retval.BottomToolbar != null) retval.BottomToolbar.RemoveBy("Tree");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				
				return retval;
			}
		}
		
		/// <summary>
		/// Header for the filtered add form. The {{#with __view}} block prints the parent status's
		/// Title.
		/// </summary>
		[TemplateField]
		public string NewForMatriculationStatusTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Admission Detail to Matriculation Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		
		/// <summary>
		/// A null label text with an icon means the button shows only the add-new icon.
		/// </summary>
		public virtual StateConfiguration NewForMatriculationStatus
		{
			get
			{
				var retval = base.RunAdjustment(New);
				retval.Command = "NEWFORMATRICULATIONSTATUS";
				retval.LayoutCommand = "NEWFORMATRICULATIONSTATUSFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return retval;
			}
		}

		/// <summary>
		/// Removes MatriculationStatusID because the parent supplies it, and puts the header
		/// template first at index 0. Renaming SaveNewAndContinue to SaveNewAndNew, and binding
		/// Enter to it, keeps the form open for adding more details under the same status.
		/// </summary>
		public virtual LayoutConfiguration NewForMatriculationStatusForm
		{
			get
			{
				var retval = base.RunAdjustment(NewForm);
				retval.LayoutCommand = "NEWFORMATRICULATIONSTATUSFORM";
				retval.Items.RemoveBy("MatriculationStatusID");
				retval.Label.Text = "Add Admission Detail to Matriculation Status";
				retval.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMatriculationStatusTemplate"));
				retval.Items.ReplaceBy(x => x.PropertyName  == "AdmissionDetailID", new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Find an existing Admission Detail or create a new one..."), Layout= FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration>(){FieldConfiguration.Auto("AdmissionDetailID").WithSize(Common.Admin.Views.SizeConfiguration.Anchor95)} } );
				retval.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				retval.TopToolbar.SetEnter("SaveNewAndNew");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				return retval;
			}
		}
		
		public virtual StateConfiguration EditForMatriculationStatus
		{
			get
			{
				var retval = base.RunAdjustment(Edit);
				retval.Command = "EDITFORMATRICULATIONSTATUS";
				retval.LayoutCommand = "EDITFORMATRICULATIONSTATUSFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return retval;
			}
		}
		
		public virtual LayoutConfiguration EditForMatriculationStatusForm
		{
			get
			{
				// Drops the status field like the add form, but sets focus with
				// MarkFirstFocusField instead of assigning FocusPropertyName.
				var retval = base.RunAdjustment(EditForm);
				retval.LayoutCommand = "EDITFORMATRICULATIONSTATUSFORM";
				retval.Items.RemoveBy("MatriculationStatusID");
				MarkFirstFocusField(retval.Items);
				return retval;
			}
		}
		
		/// <summary>
		/// Base Delete under its own command, labelled "Remove" to match the renamed context menu
		/// entry.
		/// </summary>
		public virtual ActionConfiguration DeleteForMatriculationStatus
		{
			get 
			{
				var retval = base.RunAdjustment(Delete);
				retval.Command = "DELETEFORMATRICULATIONSTATUS";
				retval.Label.Text = "Remove";
				return retval;
			}
		}
		
		#endregion ForMatriculationStatus Views and Forms
		
		#region ForTermJoinProgram Views and Forms
		
		/// <summary>
		/// Same pattern as ForMatriculationStatus, keyed on AdmittedTermJoinProgramID and loaded
		/// through GetByAdmittedTermJoinProgramID.
		/// </summary>
		public virtual StateConfiguration ForTermJoinProgram
		{
			get
			{
				var retval = base.RunAdjustment(Grid);
				retval.Command = "FORTERMJOINPROGRAM";
				retval.LayoutCommand = "FORTERMJOINPROGRAMFORM";
				retval.Method = MethodConfiguration.MethodInvoke(typeof(AdmissionDetail.App), "GetByAdmittedTermJoinProgramID");
				retval.OperatingOnTypeMatchPropertyName = "AdmittedTermJoinProgramID";
				
				return retval;
			}
		}
		
		/// <summary>
		/// Removes AdmittedTermJoinProgramTitle, since every row shares the parent, and reroutes
		/// Delete, Edit and double-click to the ForTermJoinProgram variants.
		/// </summary>
		public virtual LayoutConfiguration ForTermJoinProgramForm
		{
			get
			{
				var retval = base.RunAdjustment(GridForm);
				retval.LayoutCommand = "FORTERMJOINPROGRAMFORM";
				
				retval.Items.ChangeBy(
				    a => a is GridConfiguration, 
				    a => {
				        var grid = (GridConfiguration)a;
				        grid.ColumnSetup.RemoveBy("AdmittedTermJoinProgramTitle");
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForTermJoinProgram"; x.Title = "Remove"; return x;});
				        grid.DoubleClickPropertyName = "EditForTermJoinProgram";
				        grid.ContextMenu.InsertAfter(x => x.PropertyName  == "Edit", new ContextMenuConfiguration() {PropertyName = "EditForTermJoinProgram", Title = "Edit "});
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x;});
				        return grid;
				   }
				);
				
				retval.TopToolbar.ChangePropertyName("New", "NewForTermJoinProgram");
				
				if (retval.InitialSort == null) AdjustGridSort(retval);
				retval.TopToolbar.ChangePropertyName("Delete", "DeleteForTermJoinProgram");
				retval.Label = LabelConfiguration.TextOnly("Admission Details");
				if(retval.BottomToolbar != null) retval.BottomToolbar.RemoveBy("Tree");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				
				return retval;
			}
		}
		
		[TemplateField]
		public string NewForTermJoinProgramTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Admission Detail to Term Join Program <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}
		
		public virtual StateConfiguration NewForTermJoinProgram
		{
			get
			{
				var retval = base.RunAdjustment(New);
				retval.Command = "NEWFORTERMJOINPROGRAM";
				retval.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return retval;
			}
		}

		/// <summary>
		/// Removes AdmittedTermJoinProgramID, which the parent supplies, then applies the same
		/// header, toolbar and focus changes as the other filtered add forms.
		/// </summary>
		public virtual LayoutConfiguration NewForTermJoinProgramForm
		{
			get
			{
				var retval = base.RunAdjustment(NewForm);
				retval.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
				retval.Items.RemoveBy("AdmittedTermJoinProgramID");
				retval.Label.Text = "Add Admission Detail to Term Join Program";
				retval.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTermJoinProgramTemplate"));
				retval.Items.ReplaceBy(x => x.PropertyName  == "AdmissionDetailID", new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Find an existing Admission Detail or create a new one..."), Layout= FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration>(){FieldConfiguration.Auto("AdmissionDetailID").WithSize(Common.Admin.Views.SizeConfiguration.Anchor95)} } );
				retval.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				retval.TopToolbar.SetEnter("SaveNewAndNew");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				return retval;
			}
		}
		
		public virtual StateConfiguration EditForTermJoinProgram
		{
			get
			{
				var retval = base.RunAdjustment(Edit);
				retval.Command = "EDITFORTERMJOINPROGRAM";
				retval.LayoutCommand = "EDITFORTERMJOINPROGRAMFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return retval;
			}
		}
		
		/// <summary>
		/// The filtered edit form also hides AdmittedTermJoinProgramID, so an edit here cannot move
		/// the record to another term and program.
		/// </summary>
		public virtual LayoutConfiguration EditForTermJoinProgramForm
		{
			get
			{
				var retval = base.RunAdjustment(EditForm);
				retval.LayoutCommand = "EDITFORTERMJOINPROGRAMFORM";
				retval.Items.RemoveBy("AdmittedTermJoinProgramID");
				MarkFirstFocusField(retval.Items);
				return retval;
			}
		}
		
		public virtual ActionConfiguration DeleteForTermJoinProgram
		{
			get 
			{
				var retval = base.RunAdjustment(Delete);
				retval.Command = "DELETEFORTERMJOINPROGRAM";
				retval.Label.Text = "Remove";
				return retval;
			}
		}
		
		#endregion ForTermJoinProgram Views and Forms
		
		#region ForAdmission Views and Forms
		
		/// <summary>
		/// Lists the details of one admission through GetByAdmissionID, matching the parent on
		/// AdmissionID.
		/// </summary>
		public virtual StateConfiguration ForAdmission
		{
			get
			{
				var retval = base.RunAdjustment(Grid);
				retval.Command = "FORADMISSION";
				retval.LayoutCommand = "FORADMISSIONFORM";
				retval.Method = MethodConfiguration.MethodInvoke(typeof(AdmissionDetail.App), "GetByAdmissionID");
				retval.OperatingOnTypeMatchPropertyName = "AdmissionID";
				
				return retval;
			}
		}
		
		/// <summary>
		/// Drops the AdmissionTitle column and routes Delete, Edit and double-click to the
		/// ForAdmission variants.
		/// </summary>
		public virtual LayoutConfiguration ForAdmissionForm
		{
			get
			{
				var retval = base.RunAdjustment(GridForm);
				retval.LayoutCommand = "FORADMISSIONFORM";
				
				retval.Items.ChangeBy(
				    a => a is GridConfiguration, 
				    a => {
				        var grid = (GridConfiguration)a;
				        grid.ColumnSetup.RemoveBy("AdmissionTitle");
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAdmission"; x.Title = "Remove"; return x;});
				        grid.DoubleClickPropertyName = "EditForAdmission";
				        grid.ContextMenu.InsertAfter(x => x.PropertyName  == "Edit", new ContextMenuConfiguration() {PropertyName = "EditForAdmission", Title = "Edit "});
				        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x;});
				        return grid;
				   }
				);
				
				retval.TopToolbar.ChangePropertyName("New", "NewForAdmission");
				
				if (retval.InitialSort == null) AdjustGridSort(retval);
				retval.TopToolbar.ChangePropertyName("Delete", "DeleteForAdmission");
				retval.Label = LabelConfiguration.TextOnly("Admission Details");
				if(retval.BottomToolbar != null) retval.BottomToolbar.RemoveBy("Tree");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				
				return retval;
			}
		}
		
		/// <summary>
		/// Prints the parent admission's TranscriptNotes, the same field named in AdmissionID's
		/// ForeignKey attribute.
		/// </summary>
		[TemplateField]
		public string NewForAdmissionTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Admission Detail to Admission <b>{{#with __view}}{{TranscriptNotes}}{{/with}}</b></div>";
			}
		}
		
		public virtual StateConfiguration NewForAdmission
		{
			get
			{
				var retval = base.RunAdjustment(New);
				retval.Command = "NEWFORADMISSION";
				retval.LayoutCommand = "NEWFORADMISSIONFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return retval;
			}
		}

		/// <summary>
		/// Removes AdmissionID, since the admission comes from the parent, and adds the admission
		/// header at the top.
		/// </summary>
		public virtual LayoutConfiguration NewForAdmissionForm
		{
			get
			{
				var retval = base.RunAdjustment(NewForm);
				retval.LayoutCommand = "NEWFORADMISSIONFORM";
				retval.Items.RemoveBy("AdmissionID");
				retval.Label.Text = "Add Admission Detail to Admission";
				retval.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAdmissionTemplate"));
				retval.Items.ReplaceBy(x => x.PropertyName  == "AdmissionDetailID", new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Find an existing Admission Detail or create a new one..."), Layout= FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration>(){FieldConfiguration.Auto("AdmissionDetailID").WithSize(Common.Admin.Views.SizeConfiguration.Anchor95)} } );
				retval.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				retval.TopToolbar.SetEnter("SaveNewAndNew");
				retval.FocusPropertyName = FirstFocusableField(retval.Items);
				return retval;
			}
		}
		
		public virtual StateConfiguration EditForAdmission
		{
			get
			{
				var retval = base.RunAdjustment(Edit);
				retval.Command = "EDITFORADMISSION";
				retval.LayoutCommand = "EDITFORADMISSIONFORM";
				retval.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return retval;
			}
		}
		
		/// <summary>
		/// Hides AdmissionID, so the detail stays attached to the admission it was opened from.
		/// </summary>
		public virtual LayoutConfiguration EditForAdmissionForm
		{
			get
			{
				var retval = base.RunAdjustment(EditForm);
				retval.LayoutCommand = "EDITFORADMISSIONFORM";
				retval.Items.RemoveBy("AdmissionID");
				MarkFirstFocusField(retval.Items);
				return retval;
			}
		}
		
		/// <summary>
		/// Relabelled "Remove" to match the grid's renamed context menu entry.
		/// </summary>
		public virtual ActionConfiguration DeleteForAdmission
		{
			get 
			{
				var retval = base.RunAdjustment(Delete);
				retval.Command = "DELETEFORADMISSION";
				retval.Label.Text = "Remove";
				return retval;
			}
		}
		
		#endregion ForAdmission Views and Forms
		
		#region Data Configuration Area

		/// <summary>
		/// Each ID column is added with width 0 next to its title column at width 120. Rows still
		/// include the key, but the grid shows readable titles.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns 
			{ 
				get {
					var retval = new FastColumnList();
					retval.Add("AdmissionDetailID",0);
					retval.Add("AdmissionTitle",120);
					retval.Add("AdmissionID",0);
					retval.Add("MatriculationStatusTitle",120);
					retval.Add("MatriculationStatusID",0);
					retval.Add("AdmittedTermJoinProgramTitle",120);
					retval.Add("AdmittedTermJoinProgramID",0);
					retval.Add("AdmittedDate",120);
					retval.Add("LeftDate",120);
					retval.Add("Reason",120);
		
					return retval;
				}
			}

			public override string GridLabelText 
			{ 
				get
				{
					return "Admission Details";
				}
			}
		
		/// <summary>
		/// Rows start sorted by admission title, A to Z. The filtered grid forms call
		/// AdjustGridSort only when no initial sort is already present.
		/// </summary>
		public override SortBy GridInitialSort
			{
				get {
					return new SortBy() { PropertyName = "AdmissionTitle", Direction = SortDirection.Asc };
				}
			}
			
		
		public override string EditFormTitle { get { return "Edit Admission Detail"; } }
		
		/// <summary>
		/// OverrideNewFormItems is non-null here, so the ?? fallback is skipped. The edit form gets
		/// the three horizontal rows plus the modifiable fieldset for AdmissionDetailID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
			{
				get {
					var retval = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);
					retval.Add(GetModifiableFieldset("AdmissionDetailID"));
					return retval;
				}
			}

			/// <summary>
			/// Starts from NewFormAdditionalDataFields, which is ["AdmissionDetailID"], and adds
			/// each audit and title field only if it is missing. The result has 8 distinct names:
			/// AdmissionDetailID followed by the seven added here.
			/// </summary>
			public override string[] EditFormAdditionalDataFields { 
			get {
				var retval = NewFormAdditionalDataFields;
				var list = retval.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("AdmissionTitle")) list.Add("AdmissionTitle");
				if (!list.Contains("MatriculationStatusTitle")) list.Add("MatriculationStatusTitle");
				if (!list.Contains("AdmittedTermJoinProgramTitle")) list.Add("AdmittedTermJoinProgramTitle");
				retval = list.ToArray();
				return retval;
			}}

		public override string NewFormTitle { get { return "Add Admission Detail"; } }

		/// <summary>
		/// Six fields in their own order. EditFormFields uses this list, through
		/// AdjustNewFormItems, only when OverrideNewFormItems returns null.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
			{
				get {
					var retval = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("AdmissionID"),
						FieldConfiguration.Auto("MatriculationStatusID"),
						FieldConfiguration.Auto("Reason"),
						FieldConfiguration.Auto("AdmittedDate"),
						FieldConfiguration.Auto("AdmittedTermJoinProgramID"),
						FieldConfiguration.Auto("LeftDate")
					};
					return retval;
				}
			}
			
			/// <summary>
			/// Carries the primary key with a new form's data, and is the starting list that
			/// EditFormAdditionalDataFields extends.
			/// </summary>
			public override string[] NewFormAdditionalDataFields { get {
				return new string[]{"AdmissionDetailID"};
			}}

		
		#endregion Data Configuration Area
	}
}
