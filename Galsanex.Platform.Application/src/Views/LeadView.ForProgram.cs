/*
 * Builds the LeadView configurations that list, add, edit and remove leads in the context of a
 * related record: heard-about source, program, student and super term. Every property takes a base
 * configuration (Grid, GridForm, New, NewForm, Edit, EditForm or Delete), passes it through
 * RunAdjustment, then renames its Command and LayoutCommand and trims or rearranges its items.
 * States and layouts are linked only by matching strings, e.g. ForProgram sets LayoutCommand
 * "FORPROGRAMFORM", which is the LayoutCommand ForProgramForm assigns. Grid states load rows
 * through a Lead.App method named "GetBy…ID", and the relationship forms drop that ID field from
 * their items.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
{
	#region VIEWS FOR RELATIONSHIP TABLE ApplicationRole (NewView=LeadToApplicationRole)
	#region HeardAbout View Relationship
		/// <summary>
		/// Removes HeardAboutID from the new form, puts a template header first and wraps LeadID in
		/// a horizontal field set, so the user picks an existing lead or creates one.
		/// SaveNewAndContinue becomes SaveNewAndNew and Enter is bound to it, so each save clears
		/// the form for the next lead.
		/// </summary>
		public virtual LayoutConfiguration NewForHeardAboutForm
		{
			get
			{
				var view = RunAdjustment(this.NewForm);
				var param = new ParameterMap("LeadTitle", "LeadTitle");
				view.LayoutCommand = "NEWFORHEARDABOUTFORM";				
				view.Items.RemoveBy("HeardAboutID");
				view.Label.Text = "Add Lead to Heard About";
				
				// Index 0 puts the header above every field; the LeadID replacement that follows
				// finds its target by predicate, so the shifted positions do not matter.
				view.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHeardAboutTemplate"));
				view.Items.ReplaceBy(x => x.PropertyName == "LeadID", new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("LeadID").WithSize(SizeConfiguration.Anchor95)
					}
				});				
				view.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				view.TopToolbar.SetEnter("SaveNewAndNew");
				// Focus is computed after the insert and replacement so it reflects the final item
				// list, which starts with the template field.
				view.FocusPropertyName = FirstFocusableField(view.Items);
				return view;
			}
		}

		/// <summary>
		/// Icon-only edit state (null text) whose LayoutCommand points at EditForHeardAboutForm.
		/// </summary>
		public virtual StateConfiguration EditForHeardAbout
		{
			get
			{
				var view = RunAdjustment(this.Edit);
				view.Command = "EDITFORHEARDABOUT";
				view.LayoutCommand = "EDITFORHEARDABOUTFORM";
				view.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
				return view;
			}	
		}

		/// <summary>
		/// The edit form drops HeardAboutID like the new form, but sets focus through
		/// MarkFirstFocusField rather than by assigning FocusPropertyName.
		/// </summary>
		public virtual LayoutConfiguration EditForHeardAboutForm
		{
			get
			{
				var view = RunAdjustment(this.EditForm);
				view.LayoutCommand = "EDITFORHEARDABOUTFORM";
				view.Items.RemoveBy("HeardAboutID");
				MarkFirstFocusField(view.Items);
				return view;
			}	
		}

		/// <summary>
		/// Delete action under its own command, labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForHeardAbout
		{
			get
			{
				var view = RunAdjustment(this.Delete);
				view.Command = "DELETEFORHEARDABOUT";
				view.Label.Text = "Remove";
				return view;
			}	
		}

		/// <summary>
		/// Grid state whose rows come from Lead.App.GetByProgramID, with ProgramID named as the
		/// property to match on.
		/// </summary>
		public virtual StateConfiguration ForProgram
		{
			get
			{
				var view = RunAdjustment(this.Grid);
				view.Command = "FORPROGRAM";
				view.LayoutCommand = "FORPROGRAMFORM";
				view.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetByProgramID");				
				view.OperatingOnTypeMatchPropertyName = "ProgramID";
				return view;
			}	
		}
		
		/// <summary>
		/// Changes every GridConfiguration in the layout: the ProgramTitle column is dropped, the
		/// Delete menu entry becomes DeleteForProgram titled "Remove", double-click opens
		/// EditForProgram, and an EditForProgram entry is added after Edit. Toolbar New and Delete
		/// are renamed to their program commands.
		/// </summary>
		public virtual LayoutConfiguration ForProgramForm
		{
			get
			{
				var layout = RunAdjustment(this.GridForm);
				layout.LayoutCommand = "FORPROGRAMFORM";
				layout.Items.ChangeBy(a=> a is GridConfiguration, a=> {
					var gc = a as GridConfiguration;
					gc.ColumnSetup.RemoveBy("ProgramTitle");
					gc.ContextMenu.ChangeBy(x => x.PropertyName=="Delete", x=>{
						x.PropertyName = "DeleteForProgram";
						x.Title = "Remove";
						return x;
					});
					gc.DoubleClickPropertyName = "EditForProgram";
					// InsertAfter still finds the original Edit entry here; the ChangeBy below
					// matches PropertyName "Edit" only, so it retitles that entry and leaves the
					// inserted EditForProgram entry as is.
					gc.ContextMenu.InsertAfter(x => x.PropertyName=="Edit", new ContextMenuConfiguration { PropertyName = "EditForProgram", Title = "Edit " });

					gc.ContextMenu.ChangeBy(x => x.PropertyName=="Edit", x=>{					
						x.Title = "Edit Relationship to ";
						return x;
					});

					return gc;
				});

				layout.TopToolbar.ChangePropertyName("New", "NewForProgram");
				// AdjustGridSort runs only when the base layout has no InitialSort, so an explicit
				// sort is kept.
				if(layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
				layout.Label = LabelConfiguration.TextOnly("Leads");
				
				// BottomToolbar may be null on this layout, hence the guard before removing Tree.
				if(layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Header shown first on NewForProgramForm; the Handlebars block reads Title from the
		/// __view object, so the header names the program.
		/// </summary>
		[TemplateField]
		public string NewForProgramTemplate
		{
			get{
				return "<div class='tw-info-header'>Add Lead to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		
		/// <summary>
		/// Icon-only new state; its LayoutCommand matches the one NewForProgramForm assigns.
		/// </summary>
		public virtual StateConfiguration NewForProgram
		{
			get
			{
				var view = RunAdjustment(this.New);
				view.Command = "NEWFORPROGRAM";
				view.LayoutCommand = "NEWFORPROGRAMFORM";
				view.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
				return view;
			}	
		}
		
		/// <summary>
		/// Same shape as NewForHeardAboutForm but removes ProgramID; the template is referenced by
		/// the string "NewForProgramTemplate", so renaming that property needs this string changed
		/// too.
		/// </summary>
		public virtual LayoutConfiguration NewForProgramForm
		{
			get
			{
				var view = RunAdjustment(this.NewForm);
				var param = new ParameterMap("LeadTitle", "LeadTitle");
				view.LayoutCommand = "NEWFORPROGRAMFORM";				
				view.Items.RemoveBy("ProgramID");
				view.Label.Text = "Add Lead to Program";
				
				view.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
				view.Items.ReplaceBy(x => x.PropertyName == "LeadID", new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("LeadID").WithSize(SizeConfiguration.Anchor95)
					}
				});				
				view.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				view.TopToolbar.SetEnter("SaveNewAndNew");
				view.FocusPropertyName = FirstFocusableField(view.Items);
				return view;
			}
		}

		/// <summary>
		/// Icon-only edit state routed to EditForProgramForm.
		/// </summary>
		public virtual StateConfiguration EditForProgram
		{
			get
			{
				var view = RunAdjustment(this.Edit);
				view.Command = "EDITFORPROGRAM";
				view.LayoutCommand = "EDITFORPROGRAMFORM";
				view.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
				return view;
			}	
		}

		/// <summary>
		/// Program edit form without the ProgramID field.
		/// </summary>
		public virtual LayoutConfiguration EditForProgramForm
		{
			get
			{
				var view = RunAdjustment(this.EditForm);
				view.LayoutCommand = "EDITFORPROGRAMFORM";
				view.Items.RemoveBy("ProgramID");
				MarkFirstFocusField(view.Items);
				return view;
			}	
		}

		/// <summary>
		/// Delete action under DELETEFORPROGRAM, labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForProgram
		{
			get
			{
				var view = RunAdjustment(this.Delete);
				view.Command = "DELETEFORPROGRAM";
				view.Label.Text = "Remove";
				return view;
			}	
		}
	#endregion
	#region Student View Relationship
			/// <summary>
			/// Grid state whose rows come from Lead.App.GetByStudentID, matching on StudentID.
			/// </summary>
			public virtual StateConfiguration ForStudent
		{
			get
			{
				var view = RunAdjustment(this.Grid);
				view.Command = "FORSTUDENT";
				view.LayoutCommand = "FORSTUDENTFORM";
				view.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetByStudentID");				
				view.OperatingOnTypeMatchPropertyName = "StudentID";
				return view;
			}	
		}
		
		/// <summary>
		/// Mirrors ForProgramForm for students: the StudentTitle column is dropped and every menu
		/// and toolbar entry points at the ForStudent commands.
		/// </summary>
		public virtual LayoutConfiguration ForStudentForm
		{
			get
			{
				var layout = RunAdjustment(this.GridForm);
				layout.LayoutCommand = "FORSTUDENTFORM";
				layout.Items.ChangeBy(a=> a is GridConfiguration, a=> {
					var gc = a as GridConfiguration;
					gc.ColumnSetup.RemoveBy("StudentTitle");
					gc.ContextMenu.ChangeBy(x => x.PropertyName=="Delete", x=>{
						x.PropertyName = "DeleteForStudent";
						x.Title = "Remove";
						return x;
					});
					gc.DoubleClickPropertyName = "EditForStudent";
					gc.ContextMenu.InsertAfter(x => x.PropertyName=="Edit", new ContextMenuConfiguration { PropertyName = "EditForStudent", Title = "Edit " });

					gc.ContextMenu.ChangeBy(x => x.PropertyName=="Edit", x=>{					
						x.Title = "Edit Relationship to ";
						return x;
					});

					return gc;
				});

				layout.TopToolbar.ChangePropertyName("New", "NewForStudent");
				if(layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForStudent");
				layout.Label = LabelConfiguration.TextOnly("Leads");
				
				if(layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Unlike the program header, this reads StudentIdentification from __view instead of
		/// Title.
		/// </summary>
		[TemplateField]
		public string NewForStudentTemplate
		{
			get{
				return "<div class='tw-info-header'>Add Lead to Student <b>{{#with __view}}{{StudentIdentification}}{{/with}}</b></div>";
			}
		}
		
		/// <summary>
		/// Icon-only new state routed to NewForStudentForm.
		/// </summary>
		public virtual StateConfiguration NewForStudent
		{
			get
			{
				var view = RunAdjustment(this.New);
				view.Command = "NEWFORSTUDENT";
				view.LayoutCommand = "NEWFORSTUDENTFORM";
				view.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
				return view;
			}	
		}
		
		/// <summary>
		/// Same steps as NewForProgramForm but removes StudentID and inserts NewForStudentTemplate.
		/// </summary>
		public virtual LayoutConfiguration NewForStudentForm
		{
			get
			{
				var view = RunAdjustment(this.NewForm);
				var param = new ParameterMap("LeadTitle", "LeadTitle");
				view.LayoutCommand = "NEWFORSTUDENTFORM";				
				view.Items.RemoveBy("StudentID");
				view.Label.Text = "Add Lead to Student";
				
				view.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForStudentTemplate"));
				view.Items.ReplaceBy(x => x.PropertyName == "LeadID", new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("LeadID").WithSize(SizeConfiguration.Anchor95)
					}
				});				
				view.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				view.TopToolbar.SetEnter("SaveNewAndNew");
				view.FocusPropertyName = FirstFocusableField(view.Items);
				return view;
			}
		}

		/// <summary>
		/// Icon-only edit state routed to EditForStudentForm.
		/// </summary>
		public virtual StateConfiguration EditForStudent
		{
			get
			{
				var view = RunAdjustment(this.Edit);
				view.Command = "EDITFORSTUDENT";
				view.LayoutCommand = "EDITFORSTUDENTFORM";
				view.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
				return view;
			}	
		}

		/// <summary>
		/// Student edit form without the StudentID field.
		/// </summary>
		public virtual LayoutConfiguration EditForStudentForm
		{
			get
			{
				var view = RunAdjustment(this.EditForm);
				view.LayoutCommand = "EDITFORSTUDENTFORM";
				view.Items.RemoveBy("StudentID");
				MarkFirstFocusField(view.Items);
				return view;
			}	
		}

		/// <summary>
		/// Delete action under DELETEFORSTUDENT, labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForStudent
		{
			get
			{
				var view = RunAdjustment(this.Delete);
				view.Command = "DELETEFORSTUDENT";
				view.Label.Text = "Remove";
				return view;
			}	
		}
	#endregion
				/// <summary>
				/// Grid state whose rows come from Lead.App.GetBySuperTermID, matching on
				/// SuperTermID; its LayoutCommand is "FORSUPERTERMFORM".
				/// </summary>
				public virtual StateConfiguration ForSuperTerm
		{
			get
			{
				var view = RunAdjustment(this.Grid);
				view.Command = "FORSUPERTERM";
				view.LayoutCommand = "FORSUPERTERMFORM";
				view.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetBySuperTermID");				
				view.OperatingOnTypeMatchPropertyName = "SuperTermID";
				return view;
			}	
		}
	#endregion
}
}
