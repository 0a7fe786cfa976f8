/*
 * Adds to the lead admin view the screens used when leads are listed and managed under a parent
 * record: an admission, a class-of and a heard-about record. Each group follows one pattern: a
 * state property starts from a base state through RunAdjustment, sets its own Command and
 * LayoutCommand, and for the grid names an App method and a match property that load the rows. A
 * paired form property rewires toolbar and context-menu property names so that actions go to that
 * group's own New, Edit and Delete states. States and forms are tied together only by matching
 * command strings, such as FORADMISSIONFORM.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using T = Galsanex.Platform.Application.Data.tw_Lead;
using View = Galsanex.Platform.Application.Lead;
using App = Galsanex.Platform.Application.Lead.App;
using Full = Galsanex.Platform.Application.Lead.Full;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;

namespace Galsanex.Platform.Application.Views
{
	public partial class LeadView : CrudViewBaseSimple<View, Full, App, T, Guid>
	{
		#region Additional Fields
		// db_fields_start generated="1"
		[NiceName("Student Identification"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
		public virtual string StudentIdentification { get; set; }
		/// <summary>
		/// The limit and attributes match StudentIdentification. The second NiceName argument
		/// carries guidance text warning that the value is stored unencrypted.
		/// </summary>
		[NiceName("Government Identification", "Please note that this field is not encrypted so we do not recommend storing any information that is highly sensitive. You may, however, obfuscate this field so that the data stored in the field cannot be viewed unless the field is clicked. To obfuscate this field, go to System > Client Settings and click on the 'Persons and Roles' tab. Then check the box for 'Obfuscate Student GovernmentID in Admin.'"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
		public virtual string GovernmentIdentification { get; set; }
		/// <summary>
		/// TrackingData allows up to 1000 characters, against 50 for the two identification fields.
		/// </summary>
		[NiceName("Tracking Data"), Sortable, DataField, DoNotEncode, Searchable, StringLength(1000), NewValue("")]
		public virtual string TrackingData { get; set; }
		// db_fields_end
		#endregion

		#region ForAdmission

		public virtual StateConfiguration ForAdmission
		{
			get
			{
				// Starts from the standard Grid state, so every setting not overridden below is
				// inherited from it.
				var result = RunAdjustment(Grid); 
				result.Command = "FORADMISSION";
				result.LayoutCommand = "FORADMISSIONFORM";
				// Rows are loaded by App.GetByAdmissionID. The method is named by a string, so
				// renaming it in App is not caught at compile time.
				result.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByAdmissionID");
				// Names AdmissionID as the property used to match grid rows to the record being
				// operated on.
				result.OperatingOnTypeMatchPropertyName = "AdmissionID";
				return result;
            }
        }

        public virtual LayoutConfiguration ForAdmissionForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORADMISSIONFORM";

                //The grid
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a => {
						var gridConfiguration = a as GridConfiguration;
                        gridConfiguration.ColumnSetup.RemoveBy("AdmissionTitle");
                        // Context-menu Delete is rerouted to DeleteForAdmission and retitled
                        // "Remove", so it runs the DELETEFORADMISSION action below instead of the
                        // base Delete.
                        gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAdmission"; x.Title = "Remove"; return x; });
                        // Double-clicking a row opens the EditForAdmission state rather than the
                        // base Edit.
                        gridConfiguration.DoubleClickPropertyName = "EditForAdmission";
						// The new EditForAdmission entry is inserted right after the Edit entry
						// before that entry is retitled. The retitle predicate matches only
						// PropertyName "Edit", so it leaves the new entry alone.
						gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForAdmission", Title = "Edit " });
						gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return gridConfiguration;
                    });

                //Change the "New" action to be an "add existing" instead.
                result.TopToolbar.ChangePropertyName("New", "NewForAdmission");

                // AdjustGridSort applies only when the base form has no initial sort, so a sort it
                // already defines is kept.
                if (result.InitialSort == null) AdjustGridSort(result);

                //Change the "Delete" to "Remove"
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForAdmission");

                // Replaces the whole label object instead of changing its text.
                result.Label = LabelConfiguration.TextOnly("Leads");

                // The base form may have no bottom toolbar, so the Tree entry is removed only when
                // one exists.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

				// Focus is picked after all item changes, so it reflects the final item list.
				result.FocusPropertyName = FirstFocusableField(result.Items);

				return result;
			}
		}

		[TemplateField]
		public string NewForAdmissionTemplate
		{
			get
			{
                // Referenced by name in NewForAdmissionForm. The {{#with __view}} block reads
                // AdmittedDate from the __view context to label the header.
                return "<div class='tw-info-header'>Add Lead to Admission <b>{{#with __view}}{{AdmittedDate}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForAdmission
		{
			get
			{
				// Starts from the base New state, so its behaviour is inherited and only command,
				// layout command and label change.
				var result = RunAdjustment(New);
				result.Command = "NEWFORADMISSION";
				result.LayoutCommand = "NEWFORADMISSIONFORM";
				// Label shows only the add-new icon; no text is passed.
				result.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return result;
			}
		}

		public virtual LayoutConfiguration NewForAdmissionForm
		{
			get
			{
				var result = RunAdjustment(NewForm);
				var pmap = new ParameterMap("LeadTitle", "LeadTitle");
				
				result.LayoutCommand = "NEWFORADMISSIONFORM";

                // AdmissionID is taken out of the form's items, so it is not entered by the user
                // here.
                result.Items.RemoveBy("AdmissionID");
                result.Label.Text = "Add Lead to Admission";
                // The header template goes in at index 0, so it sits above every other field.
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAdmissionTemplate"));

                // The plain LeadID field is swapped for a column fieldset that holds an Auto
                // LeadID field at Anchor95 size, under a "find or create" label. If no item has
                // PropertyName "LeadID", nothing is replaced.
                result.Items.ReplaceBy(x => x.PropertyName == "LeadID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead or create a new one..."),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("LeadID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // Renames SaveNewAndContinue to SaveNewAndNew. SetEnter below names SaveNewAndNew,
                // so it depends on this rename running first.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                result.TopToolbar.SetEnter("SaveNewAndNew");
				// Computed after the template insert and LeadID replacement, so it uses the final
				// layout.
				result.FocusPropertyName = FirstFocusableField(result.Items);
				return result;
			}
		}

		public virtual StateConfiguration EditForAdmission
		{
			get
			{
				// Starts from the base Edit state; only its routing strings and icon label differ.
				var result = RunAdjustment(Edit);
				result.Command = "EDITFORADMISSION";
				result.LayoutCommand = "EDITFORADMISSIONFORM";
				result.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return result;
			}
		}

		public virtual LayoutConfiguration EditForAdmissionForm
		{
			get
			{
				var result = RunAdjustment(EditForm);
				result.LayoutCommand = "EDITFORADMISSIONFORM";

				result.Items.RemoveBy("AdmissionID");
				// This form marks focus through MarkFirstFocusField instead of assigning
				// FocusPropertyName like the grid and new forms.
				MarkFirstFocusField(result.Items);
				return result;
			}
		}

		public virtual ActionConfiguration DeleteForAdmission
		{
			get
			{
				// Changes Label.Text in place, so the Label from the base Delete action must not
				// be null.
				var result = RunAdjustment(Delete);
				result.Command = "DELETEFORADMISSION";
				result.Label.Text = "Remove";
				return result;
			}
		}

        #endregion

        #region ForClassOf

		public virtual StateConfiguration ForClassOf
		{
			get
			{
				// Same shape as ForAdmission, but keyed on the class-of record.
				var result = RunAdjustment(Grid); 
				result.Command = "FORCLASSOF";
				result.LayoutCommand = "FORCLASSOFFORM";
				// Rows come from App.GetByClassOfID, named by string as with the admission grid.
				result.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByClassOfID");
				result.OperatingOnTypeMatchPropertyName = "ClassOfID";
				return result;
            }
        }

        public virtual LayoutConfiguration ForClassOfForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORCLASSOFFORM";

                //The grid
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a => {
						var gridConfiguration = a as GridConfiguration;
                        // Drops the ClassOfTitle column. The menu, double-click and toolbar
                        // rewiring that follows mirrors ForAdmissionForm, pointing at the
                        // ForClassOf states.
                        gridConfiguration.ColumnSetup.RemoveBy("ClassOfTitle");
                        gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForClassOf"; x.Title = "Remove"; return x; });
                        gridConfiguration.DoubleClickPropertyName = "EditForClassOf";
						// As in the admission grid, the insert runs before the retitle so the new
						// EditForClassOf entry keeps its own title.
						gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForClassOf", Title = "Edit " });
						gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return gridConfiguration;
                    });

                //Change the "New" action to be an "add existing" instead.
                result.TopToolbar.ChangePropertyName("New", "NewForClassOf");

                // A sort already on the base form is kept; AdjustGridSort runs only when none is
                // set.
                if (result.InitialSort == null) AdjustGridSort(result);

                //Change the "Delete" to "Remove"
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForClassOf");

                result.Label = LabelConfiguration.TextOnly("Leads");

                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

				// Focus is chosen last, after all item changes.
				result.FocusPropertyName = FirstFocusableField(result.Items);

				return result;
			}
		}

		[TemplateField]
		public string NewForClassOfTemplate
		{
			get
			{
                // Unlike the admission header, this one reads Title from the __view context.
                return "<div class='tw-info-header'>Add Lead to Class Of <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForClassOf
		{
			get
			{
				var result = RunAdjustment(New);
				result.Command = "NEWFORCLASSOF";
				result.LayoutCommand = "NEWFORCLASSOFFORM";
				result.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return result;
			}
		}

		public virtual LayoutConfiguration NewForClassOfForm
		{
			get
			{
				var result = RunAdjustment(NewForm);
				var pmap = new ParameterMap("LeadTitle", "LeadTitle");
				
				result.LayoutCommand = "NEWFORCLASSOFFORM";

                // ClassOfID is taken out of the form's items; the rest of the steps match
                // NewForAdmissionForm.
                result.Items.RemoveBy("ClassOfID");
                result.Label.Text = "Add Lead to Class Of";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForClassOfTemplate"));

                result.Items.ReplaceBy(x => x.PropertyName == "LeadID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead or create a new one..."),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("LeadID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // Must run before SetEnter, which names the renamed SaveNewAndNew entry.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                result.TopToolbar.SetEnter("SaveNewAndNew");
				result.FocusPropertyName = FirstFocusableField(result.Items);
				return result;
			}
		}

		public virtual StateConfiguration EditForClassOf
		{
			get
			{
				// Starts from the base Edit state, with the class-of command strings and edit
				// icon.
				var result = RunAdjustment(Edit);
				result.Command = "EDITFORCLASSOF";
				result.LayoutCommand = "EDITFORCLASSOFFORM";
				result.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return result;
			}
		}

		public virtual LayoutConfiguration EditForClassOfForm
		{
			get
			{
				var result = RunAdjustment(EditForm);
				result.LayoutCommand = "EDITFORCLASSOFFORM";

				// ClassOfID is removed before focus is marked, so focus cannot land on it.
				result.Items.RemoveBy("ClassOfID");
				MarkFirstFocusField(result.Items);
				return result;
			}
		}

		public virtual ActionConfiguration DeleteForClassOf
		{
			get
			{
				// Like DeleteForAdmission, this relies on the base Delete action having a non-null
				// Label.
				var result = RunAdjustment(Delete);
				result.Command = "DELETEFORCLASSOF";
				result.Label.Text = "Remove";
				return result;
			}
		}

        #endregion

        #region ForHeardAbout

		public virtual StateConfiguration ForHeardAbout
		{
			get
			{
				// Third use of the grid pattern, keyed on the heard-about record.
				var result = RunAdjustment(Grid); 
				result.Command = "FORHEARDABOUT";
				result.LayoutCommand = "FORHEARDABOUTFORM";
				// Rows come from App.GetByHeardAboutID and are matched on HeardAboutID.
				result.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByHeardAboutID");
				result.OperatingOnTypeMatchPropertyName = "HeardAboutID";
				return result;
            }
        }

        public virtual LayoutConfiguration ForHeardAboutForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORHEARDABOUTFORM";

                //The grid
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a => {
						var gridConfiguration = a as GridConfiguration;
                        // Removes the HeardAboutTitle column. The menu entries are rerouted to the
                        // ForHeardAbout states in the same order as the other two grids.
                        gridConfiguration.ColumnSetup.RemoveBy("HeardAboutTitle");
                        gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForHeardAbout"; x.Title = "Remove"; return x; });
                        gridConfiguration.DoubleClickPropertyName = "EditForHeardAbout";
						gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForHeardAbout", Title = "Edit " });
						gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return gridConfiguration;
                    });

                //Change the "New" action to be an "add existing" instead.
                result.TopToolbar.ChangePropertyName("New", "NewForHeardAbout");

                // AdjustGridSort runs only when the base form defines no initial sort.
                if (result.InitialSort == null) AdjustGridSort(result);

                //Change the "Delete" to "Remove"
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForHeardAbout");

                result.Label = LabelConfiguration.TextOnly("Leads");

                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

				result.FocusPropertyName = FirstFocusableField(result.Items);

				return result;
			}
		}

		[TemplateField]
		public string NewForHeardAboutTemplate
		{
			get
			{
                // Reads Title from the __view context, the same as the class-of header.
                return "<div class='tw-info-header'>Add Lead to Heard About <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForHeardAbout
		{
			get
			{
				// Starts from the base New state, with the heard-about command strings and the
				// add-new icon.
				var result = RunAdjustment(New);
				result.Command = "NEWFORHEARDABOUT";
				result.LayoutCommand = "NEWFORHEARDABOUTFORM";
				result.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return result;
			}
		}

        #endregion
    }
}
