/*
 * Builds the admin CRUD view for document meta data records, which pair a Key and a Value with a
 * parent Document. Field attributes describe each column. The base class's Grid, New, Edit and
 * Delete configurations are copied through RunAdjustment into document-scoped variants. Each
 * scoped state is tied to its layout by matching strings, such as NEWFORDOCUMENT to
 * NEWFORDOCUMENTFORM, so a renamed command must be changed in both properties. The scoped grid's
 * toolbar, context menu and double click are rewired by property name to NewForDocument,
 * EditForDocument and DeleteForDocument. The edit form and its extra data fields are derived from
 * the new form's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
	public class DocumentMetaDataView : CrudViewBaseSimple<DocumentMetaData, DocumentMetaData.Full, 
	DocumentMetaData.App, tw_DocumentMetaData, Guid> {
		#region Field Definition Wrappers
		//--- PRIMARY KEY FIELD ---//
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]		
		[IsRequired]
 		[NiceName("Document Meta Data")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
 		[Hidden]
 		[Disabled]
		public virtual Guid DocumentMetaDataID {get;set;} 

		//--- FOREIGN KEY FIELD ---//
		[PicklistField(PicklistName= typeof(Document.DocumentPickList), Mode=PicklistMode.Popup)]
		[ForeignKey(typeof(Document),"Title","DocumentTitle","Document")]		
		[IsRequired]
 		[NiceName("Document")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
		public virtual Guid DocumentID {get;set;} 

		//--- LOOKUP COMPANION WITHIN GRID ---//
 		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Document")]
		public string DocumentTitle{ get; set; }			
		 
		//--- NORMAL FIELD  ---//
		[IsRequired]
 		[NiceName("Key")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
		[Searchable]		
 		[StringLength(255)]
		[NewValue("")]
		public virtual string Key {get;set;} 

		//--- NORMAL FIELD  ---//
		[IsRequired]
 		[NiceName("Value")]
 		[DataField]
 		[DoNotEncode]
		[Searchable]		
		[IsTextArea]
		[NewValue("")]
		public virtual string Value {get;set;} 
		 
		 
		//--- NORMAL FIELD  ---//
		[IsRequired]
 		[NiceName("Created")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
 		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created {get;set;} 

		//--- NORMAL FIELD  ---//
 		[NiceName("Created By")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
 		[Disabled]
		public virtual Guid? CreatedBy {get;set;} 

		//--- NORMAL FIELD  ---//
		[IsRequired]
 		[NiceName("Modified")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
 		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified {get;set;} 

		//--- NORMAL FIELD  ---//
 		[NiceName("Modified By")]
		[Sortable]
 		[DataField]
 		[DoNotEncode]
 		[Disabled]
		public virtual Guid? ModifiedBy {get;set;} 
		#endregion Field Definition Wrappers

		#region Form Definition Modifications
		#region ForDocument
		/// <summary>
		/// A grid state narrowed to one document: rows come from
		/// DocumentMetaData.App.GetByDocumentID, and DocumentID is the property matched on the
		/// operating type; LayoutCommand must equal the value set in ForDocumentForm.
		/// </summary>
		public virtual StateConfiguration ForDocument { 
			get { 
				StateConfiguration state = RunAdjustment(Grid);
				state.Command = "FORDOCUMENT";
				state.LayoutCommand= "FORDOCUMENTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(DocumentMetaData.App),"GetByDocumentID");
				state.OperatingOnTypeMatchPropertyName = "DocumentID";
				return state;
			} 
		}
		
		public virtual LayoutConfiguration ForDocumentForm  { 
			get { 
				LayoutConfiguration configuration = RunAdjustment(GridForm);
				configuration.LayoutCommand = "FORDOCUMENTFORM";

				//	Override the form field properties in one operation.
				configuration.Items.ChangeBy(a => a is GridConfiguration, a => {
					GridConfiguration grid = a as GridConfiguration;
					// The document title column is dropped from this scoped grid.
					grid.ColumnSetup.RemoveBy("DocumentTitle");
					// Delete in the context menu now runs DeleteForDocument and reads "Remove",
					// the same text that DeleteForDocument sets on its own label.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForDocument"; x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = "EditForDocument";
					// The new entry goes after Edit, so both entries remain; the next line matches
					// only PropertyName "Edit", so it retitles the original entry and leaves this
					// one alone.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForDocument", Title="Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;	
				});
					
				configuration.TopToolbar.ChangePropertyName("New", "NewForDocument");

				// AdjustGridSort runs only when the adjusted grid form arrived without an initial
				// sort, so an existing sort is kept.
				if (configuration.InitialSort == null)
					AdjustGridSort(configuration);

				configuration.TopToolbar.ChangePropertyName("Delete", "DeleteForDocument");
				
				configuration.Label = LabelConfiguration.TextOnly("Document Meta Datas"); 
				
				// The bottom toolbar can be null here, so the Tree button is removed only when a
				// toolbar exists.
				if (configuration.BottomToolbar != null)
					configuration.BottomToolbar.RemoveBy("Tree");
					
				// Focus is chosen after all item edits, so it points at a field that is still
				// present.
				configuration.FocusPropertyName = FirstFocusableField(configuration.Items);

				return configuration;
			} 
		}
		#endregion ForDocument

		#region NewForDocument
		[TemplateField]
		public string NewForDocumentTemplate {
			get {
				// The header shows the Title of the __view object through the {{#with}} block; it
				// is inserted into NewForDocumentForm by the name NewForDocumentTemplate.
				return "<div class='tw-info-header'>Add Document Meta Data to Document <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		
		public virtual StateConfiguration NewForDocument { 
			get { 
				StateConfiguration state = RunAdjustment(New);
				state.Command = "NEWFORDOCUMENT";
				state.LayoutCommand= "NEWFORDOCUMENTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			} 
		}
		
		public virtual LayoutConfiguration NewForDocumentForm  { 
			get { 
				LayoutConfiguration configuration = RunAdjustment(NewForm);
				ParameterMap inline = new ParameterMap("DocumentMetaDataTitle","DocumentMetaDataTitle");
				configuration.LayoutCommand = "NEWFORDOCUMENTFORM";
			
				
				//	Remove the pre-mapped foreign keys from the configuration's 
				//	list of fields since we don't want those displayed.
				configuration.Items.RemoveBy("DocumentID");
				
				//	Override the form field properties in one operation.
				configuration.Label.Text = "Add Document Meta Data to Document";
				// Index 0 places the header above every other field.
				configuration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDocumentTemplate"));
				configuration.Items.ReplaceBy(x => x.PropertyName == "DocumentMetaDataID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Document Meta Data or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DocumentMetaDataID").WithSize(SizeConfiguration.Anchor95) }
				});
			
				//	Modify a Toolbar operation
				configuration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Pressing Enter triggers the same SaveNewAndNew operation as the renamed toolbar
				// button.
				configuration.TopToolbar.SetEnter("SaveNewAndNew");
				configuration.FocusPropertyName = FirstFocusableField(configuration.Items);
				
				return configuration;
			} 
		}
		#endregion NewForDocument

		#region EditForDocument
		public virtual StateConfiguration EditForDocument { 
			get { 
				StateConfiguration state = RunAdjustment(Edit);
				state.Command = "EDITFORDOCUMENT";
				state.LayoutCommand= "EDITFORDOCUMENTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
				return state;
			} 
		}
		
		public virtual LayoutConfiguration EditForDocumentForm  { 
			get { 
				LayoutConfiguration configuration = RunAdjustment(EditForm);
				configuration.LayoutCommand = "EDITFORDOCUMENTFORM";
			
				
				//	Remove the pre-mapped foreign keys from the configuration's 
				//	list of fields since we don't want those displayed.
				configuration.Items.RemoveBy("DocumentID");
				
				// This form marks its focus field on the items, while the other scoped forms set
				// FocusPropertyName.
				MarkFirstFocusField(configuration.Items);
				
				return configuration;
			} 
		}
		#endregion EditForDocument

		#region DeleteForDocument
		public virtual ActionConfiguration DeleteForDocument { 
			get { 
				// The base Delete action is reused under its own command, and its label is set to
				// match the "Remove" context menu entry.
				ActionConfiguration state = RunAdjustment(Delete);
				state.Command = "DELETEFORDOCUMENT";
				state.Label.Text = "Remove";
				return state;
			} 
		}
		#endregion DeleteForDocument
		#endregion Form Definition Modifications

		#region View Definition Overrides
		/// <summary>
		/// The ID and foreign key columns are given width 0, while DocumentTitle, Key and Value are
		/// given 120 each.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				FastColumnList list = new FastColumnList();
				list.Add("DocumentMetaDataID", 0);
				list.Add("DocumentTitle", 120);
				list.Add("DocumentID", 0);
				list.Add("Key", 120);
				list.Add("Value", 120);
				return list;
			}
		}
		public override string GridLabelText { get { return "Document Meta Datas"; } }
		public override SortBy GridInitialSort { 
			get { 
				// Default grid order is by document title, ascending.
				return new SortBy() { PropertyName = "DocumentTitle", Direction = SortDirection.Ascending }; 
			} 
		}
		public override string EditFormTitle { get { return "Edit Document Meta Data"; } }

		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				// A non-null OverrideNewFormItems takes precedence; otherwise NewFormFields is
				// adjusted. By default this gives DocumentID, Key and Value, and then a modifiable
				// fieldset for the ID is appended.
				List<LayoutFieldConfiguration> list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); 		
				list.Add(GetModifiableFieldset("DocumentMetaDataID"));	
				return list;
			}
		}

		public override string[] EditFormAdditionalDataFields {
			get {
				// Starts from the new form's list, which by default holds only DocumentMetaDataID,
				// and appends audit fields and DocumentTitle. The result is DocumentMetaDataID,
				// Created, CreatedBy, Modified, ModifiedBy, DocumentTitle, and the Contains checks
				// stop duplicates if the new form's list already names any of them.
				string[] fields = NewFormAdditionalDataFields;
				List<string> list = fields.ToList();
				if (!list.Contains("Created"))
					list.Add("Created");
				if (!list.Contains("CreatedBy"))
					list.Add("CreatedBy");
				if (!list.Contains("Modified"))
					list.Add("Modified");
				if (!list.Contains("ModifiedBy"))
					list.Add("ModifiedBy");
				if (!list.Contains("DocumentTitle"))
					list.Add("DocumentTitle");
				fields = list.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle { get { return "Add Document Meta Data"; } }
		/// <summary>
		/// DocumentID appears here for the general new form; NewForDocumentForm and
		/// EditForDocumentForm remove it.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get { 
				return new List<LayoutFieldConfiguration>() { 
					FieldConfiguration.Auto("DocumentID"),
					FieldConfiguration.Auto("Key"),
					FieldConfiguration.Auto("Value")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields {
			// The primary key is carried as data on the new form without a visible field of its
			// own.
			get { return new string[] { "DocumentMetaDataID" }; }
		}

		#endregion View Definition Overrides
	}
}
