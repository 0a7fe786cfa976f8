/*
 * Builds view configurations that show and edit Inquiry records inside a parent context: a program
 * (matched on InquiryFor), a student (StudentID), a super term (SuperTermID), plus edit and delete
 * variants for a metadata group. Each property takes the base CRUD configuration through
 * RunAdjustment and overrides it. Each state configuration is tied to its layout by the
 * LayoutCommand string, so the state's LayoutCommand and the layout's LayoutCommand must stay
 * spelled alike. Grid layouts send their context menu, double-click and toolbar actions to the
 * matching For* states by property name.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class InquiryView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, Galsanex.Platform.Application.Data.tw_Inquiry, Guid> 
	{
		/// <summary>
		/// Edit state for the metadata-group context; its LayoutCommand points at
		/// EditForMetaDataGroupForm below.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForMetaDataGroup
		{
			get
			{	
				var config = RunAdjustment( base.Edit);
				config.Command = "EDITFORMETADATAGROUP";
				config.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return config;
			}
		}
		
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForMetaDataGroupForm
		{
			get
			{	
				var layout = RunAdjustment( base.EditForm);

				layout.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				// MetaDataGroupID is dropped from the form because the parent context already
				// fixes it.
				layout.Items.RemoveBy("MetaDataGroupID");
				// Runs after the removal so focus cannot land on the field that was just taken
				// out.
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
	    /// <summary>
	    /// Delete action for the metadata-group context; only the command and label text differ
	    /// from base.Delete.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForMetaDataGroup
		{
			get
			{	
				var config = RunAdjustment( base.Delete);
				config.Command = "DELETEFORMETADATAGROUP";
				// Sets Text on the existing Label rather than replacing it, so other label
				// settings from base.Delete are kept.
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		/// <summary>
		/// Grid state for the program context. Rows come from Inquiry.App.GetByInquiryFor, and
		/// InquiryFor is the property that matches them to the program being viewed.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForProgram
		{
			get
			{	
				var config = RunAdjustment( base.Grid);
				config.Command = "FORPROGRAM";
				config.LayoutCommand = "FORPROGRAMFORM";
				config.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof (Inquiry.App), "GetByInquiryFor");
				config.OperatingOnTypeMatchPropertyName = "InquiryFor";
				return config;
			}
		}
		
		/// <summary>
		/// Grid layout for the program context; it reroutes grid and toolbar actions to the
		/// ForProgram variants.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForProgramForm
		{
			get
			{	
				var layout = RunAdjustment(base.GridForm);

				layout.LayoutCommand = "FORPROGRAMFORM";
				// Only items that are GridConfiguration instances are rewritten; other layout
				// items pass through unchanged.
				layout.Items.ChangeBy(
					a => a is Galsanex.Common.Admin.Views.GridConfiguration,
					
					a => {
							var item = a as Galsanex.Common.Admin.Views.GridConfiguration;
							// The InquiryForTitle column would show the same program on every row,
							// so it is removed.
							item.ColumnSetup.RemoveBy ("InquiryForTitle");
							// The context-menu Delete entry becomes DeleteForProgram, so removal
							// from the grid uses the program-scoped command.
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Delete",x => {
								x.PropertyName = "DeleteForProgram";
								x.Title = "Remove";
								return x;
							});
							item.DoubleClickPropertyName = "EditForProgram";
							// Adds an EditForProgram entry right after the existing Edit entry.
							// This must run before the retitle below, because the lookup matches
							// PropertyName "Edit".
							item.ContextMenu.InsertAfter(x => x.PropertyName =="Edit",new Galsanex.Common.Admin.Views.ContextMenuConfiguration {PropertyName="EditForProgram",Title="Edit "});
							// Only the original Edit entry is retitled; the entry inserted above
							// has PropertyName "EditForProgram" and does not match.
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Edit",x => {
								x.Title = "Edit Relationship to ";
								return x;
							});
							
							return item;
						});

				// The toolbar New button opens NewForProgram, so new inquiries are created inside
				// the program context.
				layout.TopToolbar.ChangePropertyName("New","NewForProgram");
				// A sort is only adjusted when the layout has none, so an InitialSort already set
				// by the base or by RunAdjustment wins.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete","DeleteForProgram");
				layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Inquiries");

				// BottomToolbar may be null, so the Tree entry is removed only when a bottom
				// toolbar exists.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree"); 
				// Focus is computed after all item changes so it points at a field that is still
				// in the layout.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}
		
		/// <summary>
		/// Template field inserted at the top of NewForProgramForm by name; the attribute marks it
		/// for the template mechanism.
		/// </summary>
		[Galsanex.Common.Admin.Views.TemplateField()]
		public string NewForProgramTemplate
		{
			get
			{	
				// The {{#with __view}} block reads Title from the __view context to name the
				// target program in the header.
				return @"<div class='tw-info-header'>Add Inquiry to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		
		
		
	    /// <summary>
	    /// New state for the program context; its label is an icon only, with no text argument.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForProgram
		{
			get
			{	
				var config = RunAdjustment( base.New);
				config.Command = "NEWFORPROGRAM";
				config.LayoutCommand = "NEWFORPROGRAMFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return config;
			}
		}
		
	    /// <summary>
	    /// New form for the program context: a context header, no InquiryFor field, and a
	    /// save-and-new flow.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForProgramForm
		{
			get
			{	
				var layout = RunAdjustment(base.NewForm);
				var qsVars = new Galsanex.Common.Lib.ParameterMap("InquiryTitle", "InquiryTitle");

				layout.LayoutCommand = "NEWFORPROGRAMFORM";
				// InquiryFor is taken out because the program context supplies it.
				layout.Items.RemoveBy("InquiryFor");
				
				layout.Label.Text = "Add Inquiry to Program";
				// Inserted at index 0 so the program header appears above every other field.
				layout.Items.InsertAt(0, Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("NewForProgramTemplate"));
				
				// The plain InquiryID field becomes a horizontal field set holding an auto field
				// for InquiryID, with a prompt to pick or create an inquiry.
				layout.Items.ReplaceBy(a => a.PropertyName == "InquiryID", new Galsanex.Common.Admin.Views.FieldSetConfiguration{Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
										Layout = Galsanex.Common.Admin.Views.FieldSetLayout.HorizontalBox,
										Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> {
												Galsanex.Common.Admin.Views.FieldConfiguration.Auto("InquiryID").WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95)
										}});

				// SaveNewAndContinue is renamed to SaveNewAndNew, and the next line binds Enter to
				// it, so pressing Enter saves and starts another entry.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		
		/// <summary>
		/// Edit state for the program context, matched to EditForProgramForm through its
		/// LayoutCommand.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForProgram
		{
			get
			{	
				var config = RunAdjustment( base.Edit);
				config.Command = "EDITFORPROGRAM";
				config.LayoutCommand = "EDITFORPROGRAMFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return config;
			}
		}
		
		/// <summary>
		/// Same pattern as EditForMetaDataGroupForm, but it removes InquiryFor instead of
		/// MetaDataGroupID.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForProgramForm
		{
			get
			{	
				var layout = RunAdjustment( base.EditForm);

				layout.LayoutCommand = "EDITFORPROGRAMFORM";
				layout.Items.RemoveBy("InquiryFor");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		

		/// <summary>
		/// Program-scoped delete, named by the grid context menu and the top toolbar in
		/// ForProgramForm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForProgram
		{
			get
			{	
				var config = RunAdjustment( base.Delete);
				config.Command = "DELETEFORPROGRAM";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		/// <summary>
		/// Grid state for the student context: rows come from GetByStudentID and are matched on
		/// StudentID.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForStudent
		{
			get
			{	
				var config = RunAdjustment( base.Grid);
				config.Command = "FORSTUDENT";
				config.LayoutCommand = "FORSTUDENTFORM";
				config.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof (Inquiry.App), "GetByStudentID");
				config.OperatingOnTypeMatchPropertyName = "StudentID";
				return config;
			}
		}
		
		/// <summary>
		/// Mirrors ForProgramForm with the For* names switched to ForStudent.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForStudentForm
		{
			get
			{	
				var layout = RunAdjustment(base.GridForm);

				layout.LayoutCommand = "FORSTUDENTFORM";
				layout.Items.ChangeBy(
					a => a is Galsanex.Common.Admin.Views.GridConfiguration,
					
					a => {
							var item = a as Galsanex.Common.Admin.Views.GridConfiguration;
							// StudentTitle would repeat the parent student on every row, so the
							// column is removed.
							item.ColumnSetup.RemoveBy ("StudentTitle");
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Delete",x => {
								x.PropertyName = "DeleteForStudent";
								x.Title = "Remove";
								return x;
							});
							item.DoubleClickPropertyName = "EditForStudent";
							item.ContextMenu.InsertAfter(x => x.PropertyName =="Edit",new Galsanex.Common.Admin.Views.ContextMenuConfiguration {PropertyName="EditForStudent",Title="Edit "});
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Edit",x => {
								x.Title = "Edit Relationship to ";
								return x;
							});
							
							return item;
						});

				// Toolbar and context-menu targets here must match the NewForStudent,
				// EditForStudent and DeleteForStudent property names below.
				layout.TopToolbar.ChangePropertyName("New","NewForStudent");
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete","DeleteForStudent");
				layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Inquiries");

				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree"); 
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}
		
		/// <summary>
		/// Header template used as the first item in NewForStudentForm.
		/// </summary>
		[Galsanex.Common.Admin.Views.TemplateField()]
		public string NewForStudentTemplate
		{
			get
			{	
				// Shows StudentIdentification from the __view context, not Title as in the program
				// header.
				return @"<div class='tw-info-header'>Add Inquiry to Student <b>{{#with __view}}{{StudentIdentification}}{{/with}}</b></div>";
			}
		}
		
		
		
	    /// <summary>
	    /// New state for the student context, opening NEWFORSTUDENTFORM.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForStudent
		{
			get
			{	
				var config = RunAdjustment( base.New);
				config.Command = "NEWFORSTUDENT";
				config.LayoutCommand = "NEWFORSTUDENTFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return config;
			}
		}
		
	    /// <summary>
	    /// Mirrors NewForProgramForm, but removes StudentID instead of InquiryFor.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForStudentForm
		{
			get
			{	
				var layout = RunAdjustment(base.NewForm);
				var qsVars = new Galsanex.Common.Lib.ParameterMap("InquiryTitle", "InquiryTitle");

				layout.LayoutCommand = "NEWFORSTUDENTFORM";
				// StudentID comes from the student context, so it is not entered in the form.
				layout.Items.RemoveBy("StudentID");
				
				layout.Label.Text = "Add Inquiry to Student";
				layout.Items.InsertAt(0, Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("NewForStudentTemplate"));
				
				// The InquiryID field is replaced the same way as in the program form.
				layout.Items.ReplaceBy(a => a.PropertyName == "InquiryID", new Galsanex.Common.Admin.Views.FieldSetConfiguration{Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
										Layout = Galsanex.Common.Admin.Views.FieldSetLayout.HorizontalBox,
										Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> {
												Galsanex.Common.Admin.Views.FieldConfiguration.Auto("InquiryID").WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95)
										}});

				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		
		/// <summary>
		/// Edit state for the student context, opening EDITFORSTUDENTFORM.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForStudent
		{
			get
			{	
				var config = RunAdjustment( base.Edit);
				config.Command = "EDITFORSTUDENT";
				config.LayoutCommand = "EDITFORSTUDENTFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return config;
			}
		}
		
		/// <summary>
		/// Removes StudentID, then sets focus among the remaining fields.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForStudentForm
		{
			get
			{	
				var layout = RunAdjustment( base.EditForm);

				layout.LayoutCommand = "EDITFORSTUDENTFORM";
				layout.Items.RemoveBy("StudentID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		

		/// <summary>
		/// Student-scoped delete, named by ForStudentForm's context menu and toolbar.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForStudent
		{
			get
			{	
				var config = RunAdjustment( base.Delete);
				config.Command = "DELETEFORSTUDENT";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		/// <summary>
		/// Grid state for the super-term context: rows come from GetBySuperTermID and are matched
		/// on SuperTermID.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForSuperTerm
		{
			get
			{	
				var config = RunAdjustment( base.Grid);
				config.Command = "FORSUPERTERM";
				config.LayoutCommand = "FORSUPERTERMFORM";
				config.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof (Inquiry.App), "GetBySuperTermID");
				config.OperatingOnTypeMatchPropertyName = "SuperTermID";
				return config;
			}
		}
		
		/// <summary>
		/// Mirrors ForProgramForm for the super-term context. Its menu and toolbar name
		/// EditForSuperTerm, DeleteForSuperTerm and NewForSuperTerm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForSuperTermForm
		{
			get
			{	
				var layout = RunAdjustment(base.GridForm);

				layout.LayoutCommand = "FORSUPERTERMFORM";
				layout.Items.ChangeBy(
					a => a is Galsanex.Common.Admin.Views.GridConfiguration,
					
					a => {
							var item = a as Galsanex.Common.Admin.Views.GridConfiguration;
							// SuperTermTitle is removed because every row shares the same super
							// term.
							item.ColumnSetup.RemoveBy ("SuperTermTitle");
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Delete",x => {
								x.PropertyName = "DeleteForSuperTerm";
								x.Title = "Remove";
								return x;
							});
							item.DoubleClickPropertyName = "EditForSuperTerm";
							item.ContextMenu.InsertAfter(x => x.PropertyName =="Edit",new Galsanex.Common.Admin.Views.ContextMenuConfiguration {PropertyName="EditForSuperTerm",Title="Edit "});
							item.ContextMenu.ChangeBy(x => x.PropertyName =="Edit",x => {
								x.Title = "Edit Relationship to ";
								return x;
							});
							
							return item;
						});

				layout.TopToolbar.ChangePropertyName("New","NewForSuperTerm");
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete","DeleteForSuperTerm");
				layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Inquiries");

				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree"); 
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}
		
		/// <summary>
		/// Header template for the super-term new form.
		/// </summary>
		[Galsanex.Common.Admin.Views.TemplateField()]
		public string NewForSuperTermTemplate
		{
			get
			{	
				// Names the super term by its Code value from the __view context.
				return @"<div class='tw-info-header'>Add Inquiry to Super Term <b>{{#with __view}}{{Code}}{{/with}}</b></div>";
			}
		}
		
		
		
	    /// <summary>
	    /// New state for the super-term context, pointing at the layout command
	    /// NEWFORSUPERTERMFORM.
	    /// </summary>
	    public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForSuperTerm
		{
			get
			{	
				var config = RunAdjustment( base.New);
				config.Command = "NEWFORSUPERTERM";
				config.LayoutCommand = "NEWFORSUPERTERMFORM";
				config.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return config;
			}
		}
		
	}
}
