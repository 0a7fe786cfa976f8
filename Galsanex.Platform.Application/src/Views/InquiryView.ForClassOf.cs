/*
 * Builds the relationship-scoped versions of the Inquiry CRUD view, with one set of grid, new,
 * edit and delete configurations for each parent: class of, heard about and meta data group. Each
 * member starts from the matching base configuration (Grid, GridForm, New, NewForm, Edit, EditForm
 * or Delete), passes it through RunAdjustment and then changes its command strings, labels and
 * items. A state's LayoutCommand has to equal the LayoutCommand set by its form property, so
 * NEWFORHEARDABOUT opens the layout built by NewForHeardAboutForm. The scoped grid forms route
 * their toolbar buttons, context menu and double-click to the scoped members by property-name
 * strings, so those strings must match the member names declared here.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public partial class InquiryView : CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, System.Guid>
	{
        /// <summary>
        /// Grid layout for inquiries under a class-of parent, built from GridForm with its grid,
        /// toolbars, label and focus changed.
        /// </summary>
        public virtual LayoutConfiguration ForClassOfForm {
            get {
				var form = RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORCLASSOFFORM";
				
				// The lambda runs only on grid items, and its return value is what stays in the
				// item list, so it must return the grid.
				form.Items.ChangeBy(
					a=>a is GridConfiguration,
					a=>{
						var grid = (GridConfiguration)a;
						// Every row belongs to the same parent, so the parent's title column would
						// only repeat one value.
						grid.ColumnSetup.RemoveBy("ClassOfTitle");
						// The context-menu Delete entry becomes the scoped delete, so "Remove"
						// from a row calls DeleteForClassOf instead of the plain Delete.
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x=>{
	                            x.PropertyName = "DeleteForClassOf";
	                            x.Title = "Remove";
							return x;
						});
						// Double-clicking a row opens the scoped edit state rather than the base
						// Edit.
						grid.DoubleClickPropertyName = "EditForClassOf";
						// The new entry is placed by the predicate on PropertyName, which the next
						// step leaves unchanged, so both steps still find the original "Edit"
						// entry.
						grid.ContextMenu.InsertAfter(
							x=>x.PropertyName == "Edit", 
							new ContextMenuConfiguration { PropertyName = "EditForClassOf", Title = "Edit " }
						);
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Edit", x=>{
							x.Title = "Edit Relationship to ";
							return x;
						});

						return grid;
				});

				// Renames the toolbar button so "New" opens the scoped new state instead of the
				// base one.
				form.TopToolbar.ChangePropertyName("New", "NewForClassOf");
				// A sort already set on the base form is kept; AdjustGridSort runs only when there
				// is none.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForClassOf");
				
				form.Label = LabelConfiguration.TextOnly("Inquiries");
				// The guard is needed because a form may have no bottom toolbar, and calling
				// RemoveBy on it would throw.
				if(form.BottomToolbar != null)	
					form.BottomToolbar.RemoveBy("Tree");		
				
				// Focus goes to whatever FirstFocusableField picks from the changed items, so it
				// reflects the removals above.
				form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Handlebars header text: {{#with __view}}{{Title}}{{/with}} prints the Title of the
        /// __view context inside the bold tag. NewForClassOfForm puts it at the top of its layout.
        /// </summary>
        [TemplateField]
        public string NewForClassOfTemplate {
            get {
                return  "<div class='tw-info-header'>Add Inquiry to Class Of <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// The command and layout command tie this state to NewForClassOfForm. A null text with an
        /// icon class gives an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForClassOf {
            get {
				    var v = RunAdjustment(this.New);
                    v.Command = "NEWFORCLASSOF";
                    v.LayoutCommand = "NEWFORCLASSOFFORM";
				    v.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return v;
            }
        }

        public virtual LayoutConfiguration NewForClassOfForm {
            get {
				// The form item list is built from NewForm and then changed step by step.
				var form = RunAdjustment(this.NewForm);	
				var paramMap1 = new ParameterMap("InquiryTitle", "InquiryTitle");			
				form.LayoutCommand = "NEWFORCLASSOFFORM";
                // The ClassOfID field is removed because the parent comes from the grid the user
                // started from.
                form.Items.RemoveBy("ClassOfID");
                form.Label.Text = "Add Inquiry to Class Of";
                // Index 0 places the header above every other field.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForClassOfTemplate"));
                // The InquiryID field is swapped for an inline field set that holds the same field
                // at Anchor95 size, with the "find or create" label as its caption. The match is
                // by property name, so inserting the header first does not change which item gets
                // replaced.
                form.Items.ReplaceBy(
                    x => x.PropertyName == "InquiryID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
                        Layout = FieldSetLayout.Inline,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
				
				// The save-and-continue button becomes save-and-new and is bound to Enter, so
				// saving moves on to another blank entry.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

        /// <summary>
        /// Scoped edit state linked by its layout command to EditForClassOfForm.
        /// </summary>
        public virtual StateConfiguration EditForClassOf
        {
            get
            {
				StateConfiguration v = RunAdjustment(this.Edit);
                v.Command = "EDITFORCLASSOF";
                v.LayoutCommand = "EDITFORCLASSOFFORM";
                v.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                                return v;
            }
        }

        public virtual LayoutConfiguration EditForClassOfForm {
            get {
				var form = RunAdjustment(this.EditForm);
				form.LayoutCommand = "EDITFORCLASSOFFORM";
                // As in the new form, the parent key is removed from editing; MarkFirstFocusField
                // then works on the list without it.
                form.Items.RemoveBy("ClassOfID");
				MarkFirstFocusField(form.Items);
				
                return form;
            }
        }

        /// <summary>
        /// Scoped delete with command DELETEFORCLASSOF. It changes the existing Label's text in
        /// place, so the base Delete action needs a non-null Label or this getter throws.
        /// </summary>
        public virtual ActionConfiguration DeleteForClassOf
        {
            get
            {
				ActionConfiguration v = RunAdjustment(this.Delete);
                v.Command = "DELETEFORCLASSOF";
                v.Label.Text = "Remove";
                return v;
            }
        }

        /// <summary>
        /// Grid state whose rows come from Inquiry.App.GetByHeardAboutID. HeardAboutID is named as
        /// the property that matches the parent.
        /// </summary>
        public virtual StateConfiguration ForHeardAbout {
            get {
				var v = RunAdjustment(this.Grid);
				v.Command = "FORHEARDABOUT";
				v.LayoutCommand = "FORHEARDABOUTFORM";
				v.Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetByHeardAboutID");
				v.OperatingOnTypeMatchPropertyName = "HeardAboutID";
				return v;
            }
        }

        /// <summary>
        /// Same steps as ForClassOfForm, using the HeardAbout title column and the
        /// HeardAbout-scoped member names.
        /// </summary>
        public virtual LayoutConfiguration ForHeardAboutForm {
            get {
				var form = RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORHEARDABOUTFORM";
				
				form.Items.ChangeBy(
					a=>a is GridConfiguration,
					a=>{
						var grid = (GridConfiguration)a;
						grid.ColumnSetup.RemoveBy("HeardAboutTitle");
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x=>{
	                            x.PropertyName = "DeleteForHeardAbout";
	                            x.Title = "Remove";
							return x;
						});
						grid.DoubleClickPropertyName = "EditForHeardAbout";
						grid.ContextMenu.InsertAfter(
							x=>x.PropertyName == "Edit", 
							new ContextMenuConfiguration { PropertyName = "EditForHeardAbout", Title = "Edit " }
						);
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Edit", x=>{
							x.Title = "Edit Relationship to ";
							return x;
						});

						return grid;
				});

				form.TopToolbar.ChangePropertyName("New", "NewForHeardAbout");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForHeardAbout");
				
				form.Label = LabelConfiguration.TextOnly("Inquiries");
				if(form.BottomToolbar != null)	
					form.BottomToolbar.RemoveBy("Tree");		
				
				form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header for NewForHeardAboutForm, printing the current __view Title.
        /// </summary>
        [TemplateField]
        public string NewForHeardAboutTemplate {
            get {
                return  "<div class='tw-info-header'>Add Inquiry to Heard About <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Its layout command must match the one set in NewForHeardAboutForm.
        /// </summary>
        public virtual StateConfiguration NewForHeardAbout {
            get {
				    var v = RunAdjustment(this.New);
                    v.Command = "NEWFORHEARDABOUT";
                    v.LayoutCommand = "NEWFORHEARDABOUTFORM";
				    v.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return v;
            }
        }

        /// <summary>
        /// Like NewForClassOfForm, but it removes HeardAboutID and shows the heard-about header.
        /// </summary>
        public virtual LayoutConfiguration NewForHeardAboutForm {
            get {
				var form = RunAdjustment(this.NewForm);	
				var paramMap1 = new ParameterMap("InquiryTitle", "InquiryTitle");			
				form.LayoutCommand = "NEWFORHEARDABOUTFORM";
                form.Items.RemoveBy("HeardAboutID");
                form.Label.Text = "Add Inquiry to Heard About";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHeardAboutTemplate"));
                form.Items.ReplaceBy(
                    x => x.PropertyName == "InquiryID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
                        Layout = FieldSetLayout.Inline,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
				
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

        /// <summary>
        /// Scoped edit state whose layout command points to EditForHeardAboutForm.
        /// </summary>
        public virtual StateConfiguration EditForHeardAbout
        {
            get
            {
				StateConfiguration v = RunAdjustment(this.Edit);
                v.Command = "EDITFORHEARDABOUT";
                v.LayoutCommand = "EDITFORHEARDABOUTFORM";
                v.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                                return v;
            }
        }

        /// <summary>
        /// Removes HeardAboutID before MarkFirstFocusField, so focus never lands on the parent key.
        /// </summary>
        public virtual LayoutConfiguration EditForHeardAboutForm {
            get {
				var form = RunAdjustment(this.EditForm);
				form.LayoutCommand = "EDITFORHEARDABOUTFORM";
                form.Items.RemoveBy("HeardAboutID");
				MarkFirstFocusField(form.Items);
				
                return form;
            }
        }

        /// <summary>
        /// The scoped delete changes the Label in place, which needs the base Delete action to have
        /// one.
        /// </summary>
        public virtual ActionConfiguration DeleteForHeardAbout
        {
            get
            {
				ActionConfiguration v = RunAdjustment(this.Delete);
                v.Command = "DELETEFORHEARDABOUT";
                v.Label.Text = "Remove";
                return v;
            }
        }

        /// <summary>
        /// Grid state filtered by Inquiry.App.GetByMetaDataGroupID, with MetaDataGroupID as the
        /// matching property.
        /// </summary>
        public virtual StateConfiguration ForMetaDataGroup {
            get {
				var v = RunAdjustment(this.Grid);
				v.Command = "FORMETADATAGROUP";
				v.LayoutCommand = "FORMETADATAGROUPFORM";
				v.Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetByMetaDataGroupID");
				v.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";
				return v;
            }
        }

        /// <summary>
        /// Same steps as the other scoped grid forms. Its menu, double-click and toolbar point at
        /// EditForMetaDataGroup, NewForMetaDataGroup and DeleteForMetaDataGroup by name.
        /// </summary>
        public virtual LayoutConfiguration ForMetaDataGroupForm {
            get {
				var form = RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORMETADATAGROUPFORM";
				
				form.Items.ChangeBy(
					a=>a is GridConfiguration,
					a=>{
						var grid = (GridConfiguration)a;
						grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x=>{
	                            x.PropertyName = "DeleteForMetaDataGroup";
	                            x.Title = "Remove";
							return x;
						});
						grid.DoubleClickPropertyName = "EditForMetaDataGroup";
						grid.ContextMenu.InsertAfter(
							x=>x.PropertyName == "Edit", 
							new ContextMenuConfiguration { PropertyName = "EditForMetaDataGroup", Title = "Edit " }
						);
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Edit", x=>{
							x.Title = "Edit Relationship to ";
							return x;
						});

						return grid;
				});

				form.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
				
				form.Label = LabelConfiguration.TextOnly("Inquiries");
				if(form.BottomToolbar != null)	
					form.BottomToolbar.RemoveBy("Tree");		
				
				form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header for NewForMetaDataGroupForm, printing the current __view Title.
        /// </summary>
        [TemplateField]
        public string NewForMetaDataGroupTemplate {
            get {
                return  "<div class='tw-info-header'>Add Inquiry to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Linked by layout command to NewForMetaDataGroupForm; the label is icon-only.
        /// </summary>
        public virtual StateConfiguration NewForMetaDataGroup {
            get {
				    var v = RunAdjustment(this.New);
                    v.Command = "NEWFORMETADATAGROUP";
                    v.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				    v.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return v;
            }
        }

        /// <summary>
        /// Like the other scoped new forms, but it removes MetaDataGroupID, adds the meta data
        /// group header and wraps InquiryID in the find-or-create field set.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm {
            get {
				var form = RunAdjustment(this.NewForm);	
				var paramMap1 = new ParameterMap("InquiryTitle", "InquiryTitle");			
				form.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                form.Items.RemoveBy("MetaDataGroupID");
                form.Label.Text = "Add Inquiry to Meta Data Group";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));
                form.Items.ReplaceBy(
                    x => x.PropertyName == "InquiryID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
                        Layout = FieldSetLayout.Inline,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
				
				// Enter triggers save-and-new, so several inquiries can be added to one meta data
				// group in a row.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

    }
}
