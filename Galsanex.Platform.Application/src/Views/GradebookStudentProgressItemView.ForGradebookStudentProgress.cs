/*
 * Builds the view configurations for listing, adding, editing and removing gradebook student
 * progress items under one parent: either a gradebook student progress record or a registration.
 * Each state or action starts from a base configuration passed through RunAdjustment and is then
 * given its own Command. Each state's LayoutCommand is set to the same string as its form's
 * LayoutCommand, which pairs them. The grid layouts point the toolbar, context menu and
 * double-click at the parent-specific New, Edit and Delete members, and those forms drop the
 * parent ID field. The registration half repeats the first half with different names and a
 * different removed column.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;



namespace Galsanex.Platform.Application.Views
{
	public partial class GradebookStudentProgressItemView
	{
	
		#region ForGradebookStudentProgress
	
		/// <summary>
		/// Grid state for items under one gradebook student progress record: rows come from
		/// GetByGradebookStudentProgressID, and GradebookStudentProgressID is named as the property
		/// that links each item to that record.
		/// </summary>
		public virtual StateConfiguration ForGradebookStudentProgress
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FORGRADEBOOKSTUDENTPROGRESS";
				// This string is the same one ForGradebookStudentProgressForm assigns, which pairs
				// the state with that layout.
				state.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressItem.App),"GetByGradebookStudentProgressID");
				state.OperatingOnTypeMatchPropertyName = "GradebookStudentProgressID";
				return state;
			}
		}
		
		/// <summary>
		/// Starts from the generic grid layout and points its grid, toolbars and label at the
		/// parent-specific members in this region.
		/// </summary>
		public virtual LayoutConfiguration ForGradebookStudentProgressForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSFORM";
	            // ChangeBy visits every item that is a GridConfiguration, and the lambda hands
	            // back the same grid after changing it.
	            layout.Items.ChangeBy(a => a is GridConfiguration, a =>
	            	           		{
						                var gdg = a as GridConfiguration;
						                // Drops the column naming the parent record from this
						                // grid.
						                gdg.ColumnSetup.RemoveBy("GradebookStudentProgressTitle");

						                // The stock Delete menu entry now calls
						                // DeleteForGradebookStudentProgress and is shown as
						                // "Remove".
						                gdg.ContextMenu.ChangeBy(x=> x.PropertyName == "Delete",x=>
						                	                              {
                                                                               x.PropertyName = "DeleteForGradebookStudentProgress";
                                                                               x.Title = "Remove";
                                                                               return x;
						                	                              });
                                        gdg.DoubleClickPropertyName = "EditForGradebookStudentProgress";
						                // The new entry is placed after the existing Edit entry.
						                // The ChangeBy that follows matches only PropertyName
						                // "Edit", so the inserted entry keeps its own title while
						                // the stock Edit entry is retitled.
						                gdg.ContextMenu.InsertAfter(x=>x.PropertyName == "Edit",new ContextMenuConfiguration() { PropertyName = "EditForGradebookStudentProgress", Title = "Edit " });
                                        gdg.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                                               {

                                                                   x.Title = "Edit Relationship to ";
                                                                   return x;
                                                               });
						                return gdg;
	            	           		});
	            layout.TopToolbar.ChangePropertyName("New","NewForGradebookStudentProgress");
				// Sorting is adjusted only when the base layout has no initial sort, so a sort set
				// by the base is kept.
				if (layout.InitialSort == null) AdjustGridSort(layout);
	            layout.TopToolbar.ChangePropertyName("Delete","DeleteForGradebookStudentProgress");
	            layout.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Items");
				// BottomToolbar can be null, so the "Tree" button is removed only when the toolbar
				// exists.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				// Focus is chosen after all the changes above, so it reflects the final item list.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		#endregion
		
		#region NewForGradebookStudentProgress
		
		/// <summary>
		/// Handlebars-style header for the add form; the {{#with __view}} block renders Title from
		/// __view.
		/// </summary>
		[TemplateField]
		public string NewForGradebookStudentProgressTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Gradebook Student Progress Item to Gradebook Student Progress <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForGradebookStudentProgress
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFORGRADEBOOKSTUDENTPROGRESS";
				state.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSFORM";
				// Null text with an icon means the button shows only the add icon.
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		
		/// <summary>
		/// Add form under a gradebook student progress record: the parent ID field is removed, and
		/// the template header is placed at index 0 so it renders first.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookStudentProgressForm
		{
			get
			{
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSFORM";
				layout.Items.RemoveBy("GradebookStudentProgressID");
				layout.Label.Text = "Add Gradebook Student Progress Item to Gradebook Student Progress";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookStudentProgressTemplate"));
                // Swaps the plain item-ID field for an anchored fieldset that holds the same field
                // at Anchor95 size, with a label inviting the user to find or create an item.
                layout.Items.ReplaceBy(x => x.PropertyName == "GradebookStudentProgressItemID", new FieldSetConfiguration
                    	{
                    		Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Item or create a new one..."),
    						Layout = FieldSetLayout.Anchored,
    						Items = new List<LayoutFieldConfiguration>
						    {
								FieldConfiguration.Auto("GradebookStudentProgressItemID").WithSize(SizeConfiguration.Anchor95)
							}
    					});
                // The button is renamed before SetEnter, because SetEnter refers to it by the new
                // name.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue","SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				// Computed after the template and fieldset are in place, so focus accounts for the
				// header that now sits at index 0.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		#endregion
	

		#region EditForGradebookStudentProgress
		public virtual StateConfiguration EditForGradebookStudentProgress
		{
			get
			{
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORGRADEBOOKSTUDENTPROGRESS";
				state.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		} 
		
		/// <summary>
		/// Edit form under the parent record with the parent ID field removed. Focus is marked on
		/// the item list itself instead of being set through FocusPropertyName.
		/// </summary>
		public virtual LayoutConfiguration EditForGradebookStudentProgressForm
		{
			get
			{
				var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSFORM";
				layout.Items.RemoveBy("GradebookStudentProgressID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		#endregion
		#region DeleteForGradebookStudentProgress
		public virtual ActionConfiguration DeleteForGradebookStudentProgress
		{
			get
			{
				// The Label from the base action is changed in place, so this getter relies on the
				// base action having one.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORGRADEBOOKSTUDENTPROGRESS";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion
		#region ForRegistration
		/// <summary>
		/// Grid state for items under one registration: rows come from GetByRegistrationID, and
		/// RegistrationID is the linking property.
		/// </summary>
		public virtual StateConfiguration ForRegistration
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FORREGISTRATION";
				state.LayoutCommand = "FORREGISTRATIONFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressItem.App),"GetByRegistrationID");
				state.OperatingOnTypeMatchPropertyName = "RegistrationID";
				return state;
			}
		}
		
		/// <summary>
		/// Same as ForGradebookStudentProgressForm, except that RegistrationTitle is the column
		/// removed and the menu and toolbar entries point at the ForRegistration members.
		/// </summary>
		public virtual LayoutConfiguration ForRegistrationForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORREGISTRATIONFORM";
	            layout.Items.ChangeBy(a => a is GridConfiguration, a =>
	            	           		{
						                var gdg = a as GridConfiguration;
						                gdg.ColumnSetup.RemoveBy("RegistrationTitle");

						                gdg.ContextMenu.ChangeBy(x=> x.PropertyName == "Delete",x=>
						                	                              {
                                                                               x.PropertyName = "DeleteForRegistration";
                                                                               x.Title = "Remove";
                                                                               return x;
						                	                              });
                                        gdg.DoubleClickPropertyName = "EditForRegistration";
						                gdg.ContextMenu.InsertAfter(x=>x.PropertyName == "Edit",new ContextMenuConfiguration() { PropertyName = "EditForRegistration", Title = "Edit " });
                                        gdg.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                                               {

                                                                   x.Title = "Edit Relationship to ";
                                                                   return x;
                                                               });
						                return gdg;
	            	           		});
	            layout.TopToolbar.ChangePropertyName("New","NewForRegistration");
				if (layout.InitialSort == null) AdjustGridSort(layout);
	            layout.TopToolbar.ChangePropertyName("Delete","DeleteForRegistration");
	            layout.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Items");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		#endregion
		
		#region NewForRegistration
		
		/// <summary>
		/// Header template for the add form under a registration.
		/// </summary>
		[TemplateField]
		public string NewForRegistrationTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Gradebook Student Progress Item to Registration <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForRegistration
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFORREGISTRATION";
				state.LayoutCommand = "NEWFORREGISTRATIONFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		
		/// <summary>
		/// Add form under a registration, built the same way as NewForGradebookStudentProgressForm
		/// but with RegistrationID removed and the registration template inserted.
		/// </summary>
		public virtual LayoutConfiguration NewForRegistrationForm
		{
			get
			{
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORREGISTRATIONFORM";
				layout.Items.RemoveBy("RegistrationID");
				layout.Label.Text = "Add Gradebook Student Progress Item to Registration";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRegistrationTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "GradebookStudentProgressItemID", new FieldSetConfiguration
                    	{
                    		Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Item or create a new one..."),
    						Layout = FieldSetLayout.Anchored,
    						Items = new List<LayoutFieldConfiguration>
						    {
								FieldConfiguration.Auto("GradebookStudentProgressItemID").WithSize(SizeConfiguration.Anchor95)
							}
    					});
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue","SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		#endregion
	

		#region EditForRegistration
		public virtual StateConfiguration EditForRegistration
		{
			get
			{
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORREGISTRATION";
				state.LayoutCommand = "EDITFORREGISTRATIONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		} 
		
		/// <summary>
		/// Edit form under a registration, with the RegistrationID field removed before focus is
		/// marked.
		/// </summary>
		public virtual LayoutConfiguration EditForRegistrationForm
		{
			get
			{
				var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORREGISTRATIONFORM";
				layout.Items.RemoveBy("RegistrationID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		#endregion
		#region DeleteForRegistration
		/// <summary>
		/// Remove action under a registration; like the other remove action, it relabels the base
		/// Delete action as "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForRegistration
		{
			get
			{
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORREGISTRATION";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion	
	}
}	
