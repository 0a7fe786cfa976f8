/*
 * Configures how export map column records are listed, added, edited and removed in the admin UI:
 * attributed properties describe each field, and overridden members supply grid columns, sort,
 * titles and form field lists to the CrudViewBaseSimple base. The "ForExportMap" family of states
 * and layouts each start from an inherited configuration passed through RunAdjustment, then swap
 * in their own command strings and toolbar or menu entries so that records are handled inside one
 * parent export map. Each state's LayoutCommand must equal the LayoutCommand of its matching
 * layout property, or the two are not linked. A separate datasource state pairs a checklist grid
 * with a named App method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
     
	/// <summary>
	/// View keyed by Guid, matching ExportMapColumnID, the property carrying the PrimaryKey
	/// attribute.
	/// </summary>
	public class ExportMapColumnView: CrudViewBaseSimple<ExportMapColumn, ExportMapColumn.Full, ExportMapColumn.App, tw_ExportMapColumn, Guid>
    {
        //########################################################################
        // CUSTOM PROPERTIES
        //########################################################################

        [DataField]  // ---> add to server-side dataset to support grid and sorting and make available on client
        [NiceName("Source Column Name")]
        public string DisplayTitle { get; set; }

        public StateConfiguration AvailabeForDatasource
        {
            get
            {
                // A new configuration is built on every read; the method is looked up by name on
                // ExportMapColumn.App, so renaming GetForDatasourceID there is not caught at
                // compile time.
                return new StateConfiguration
                {
                    Command = "AVAILABLEFORDATASOURCE",
                    LayoutCommand = "AVAILABLEFORDATASOURCEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(ExportMapColumn.App), "GetForDatasourceID")
                };
            }
        }

        public LayoutConfiguration AvailabeForDatasourceForm
        {
            get
            {
                // All four DataFields travel with each row, but only DisplayTitle is shown as a
                // column. Rows start checked, and each row's check state is reported under the
                // property name IncludeInList.
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = "AVAILABLEFORDATASOURCEFORM",
                    DataFields = new List<string> { "SourceName", "Order", "DisplayTitle", "ExportMapColumnID" },
                    IgnoreDirty = true,
                    EmptyDatasetText = "To see columns, select a datasource.",
                    Items = new List<LayoutFieldConfiguration> {
                        (new GridConfiguration {
                            BulkActionsStartChecked = true,
                            IncludeBulkCheckAsPropertyName = "IncludeInList",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DisplayTitle", 200)
                            }
                        }) 
                    }
                    
                };

                return form;
            }
        }

        public override int GridDefaultPageSize
        {
            get
            {
                // Shows up to 100 rows per grid page.
                return 100;
            }
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Swaps the SourceName item for one rendered through the {{SourceName}} template; the
            // item is expected to be a FieldConfiguration, since the as cast gives null for any
            // other type and WithTemplate would then be called on null.
            return Fields.ChangeBy("SourceName", x => (x as FieldConfiguration).WithTemplate("{{SourceName}}"));
        }

        //class definition continue------



        //########################################################################
        // Underling rowset fields (typically taking from the ExportMapColumn Entities class) that will be mapped to the grid and form; 
        // that cannot be added here.
        //########################################################################

        [PrimaryKey] [NewValue(NewValue.SpecialValue.Empty)] [IsRequired]
        [NiceName("Export Map Column")] [Sortable] [DataField] [DoNotEncode]
		[Hidden] [Disabled]
        public virtual Guid ExportMapColumnID { get; set; }

        /// <summary>
        /// Links to ExportMap, showing its Title through the ExportMapTitle property below; the
        /// picklist is read-only.
        /// </summary>
        [ForeignKey(typeof(ExportMap), "Title", "ExportMapTitle", "Export Map")] [IsRequired] 
        [NiceName("Export Map")] [Sortable] [DataField] [DoNotEncode]
        [PicklistField(PicklistName=typeof(ExportMap.ExportMapPickList), Mode = PicklistMode.ReadOnly)]
        public virtual Guid ExportMapID
        {
            get;
            set;
        }

        /// <summary>
        /// Display companion named in the ExportMapID ForeignKey attribute; it holds the parent's
        /// title and is searchable in the grid.
        /// </summary>
        [NiceName("Export Map")] [Sortable] [DataField]
        [Searchable]
        public string ExportMapTitle { get; set; }

        /// <summary>
        /// Required, defaults to an empty string on new records, and is chosen from a read-only
        /// picklist of datasource columns.
        /// </summary>
        [IsRequired]
		[NiceName("Source Column Name")] [Sortable] [DataField] [DoNotEncode]
        [Searchable][StringLength(1000)][NewValue("")]
        [PicklistField(PicklistName = typeof(DataSourceColumnsNoAddedYetPickList), Mode = PicklistMode.ReadOnly)]
        public virtual string SourceName {
            get;
            set;
        }

        
        [NiceName("Map To Column Name")] [Sortable] [DataField] [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
		public virtual string TargetName {
            get;
            set;
        }
        
        [IsRequired]
		[NiceName("Order")] [Sortable] [DataField] [DoNotEncode]
        [Searchable]
        public virtual int Order {
            get;
            set;
        }
        
        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled, so
        /// users cannot edit them.
        /// </summary>
        [IsRequired]
        [NiceName("Created")] [Sortable] [DataField] [DoNotEncode]
		[Disabled] [NewValue(NewValue.SpecialValue.Now)]
   		public virtual DateTime Created {
            get;
            set;
        }
        
        [NiceName("Created By")] [Sortable] [DataField] [DoNotEncode]
        [Disabled]
		public virtual Guid? CreatedBy {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Modified")] [Sortable] [DataField] [DoNotEncode]
		[Disabled] [NewValue(NewValue.SpecialValue.Now)]
   		public virtual DateTime Modified {
            get;
            set;
        }
        
        [NiceName("Modified By")] [Sortable] [DataField] [DoNotEncode]
        [Disabled]
		public virtual Guid? ModifiedBy {
            get;
            set;
        }
        
        

        




        //########################################################################
        // Grid and Form Deviations 
        //########################################################################

		public virtual StateConfiguration ForExportMap
        {
            get
            {
                // Derived from the standard grid state; OperatingOnTypeMatchPropertyName ties the
                // list to the parent's ExportMapID, and rows come from GetByExportMapID.
                StateConfiguration cfg = RunAdjustment(Grid);
                cfg.Command = "FOREXPORTMAP";
                cfg.LayoutCommand = "FOREXPORTMAPFORM";
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(ExportMapColumn.App), "GetByExportMapID");
                cfg.OperatingOnTypeMatchPropertyName = "ExportMapID";
                return cfg;
            }
        }     
        
        public virtual LayoutConfiguration ForExportMapForm
        {
            get
            {   
                // The grid layout is adjusted for use inside one export map; its LayoutCommand
                // matches the one set on ForExportMap.
                LayoutConfiguration baseForm = RunAdjustment(GridForm);
                baseForm.LayoutCommand = "FOREXPORTMAPFORM";
                // Only GridConfiguration items change. The ExportMapTitle column is dropped
                // because every row shares one map, Delete becomes DeleteForExportMap titled
                // Remove, and double-click opens EditForExportMap.
                baseForm.Items.ChangeBy(a => a is GridConfiguration, a => {
                                            GridConfiguration g = a as GridConfiguration;
                                            g.ColumnSetup.RemoveBy("ExportMapTitle");
                                            g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                                                    x.PropertyName = "DeleteForExportMap";
                                                    x.Title = "Remove";
                                                    return x;
                                                }
                                            );
                                            g.DoubleClickPropertyName = "EditForExportMap";
                                            // The new item is inserted before the Edit entry is
                                            // retitled; its PropertyName is EditForExportMap, so
                                            // the next ChangeBy still matches only the original
                                            // Edit entry.
                                            g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForExportMap", Title = "Edit " });
                                            g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                                                    x.Title = "Edit Relationship to ";
                                                    return x;
                                                }
                                            );
                                            
                                            return g;
                                        }
                                  );
                
                // Toolbar New and Delete are redirected to the ForExportMap variants defined
                // below.
                baseForm.TopToolbar.ChangePropertyName("New", "NewForExportMap");
                // A sort is applied only when none is set yet, so an existing InitialSort such as
                // Order ascending is kept.
                if (baseForm.InitialSort == null) AdjustGridSort(baseForm);
                baseForm.TopToolbar.ChangePropertyName("Delete", "DeleteForExportMap");
                baseForm.Label = LabelConfiguration.TextOnly("Export Map Columns");
                // BottomToolbar may be null and is checked first; TopToolbar is used above without
                // a check.
                if (baseForm.BottomToolbar != null) baseForm.BottomToolbar.RemoveBy("Tree");
                // Focus goes to whatever FirstFocusableField picks from the adjusted items.
                baseForm.FocusPropertyName = FirstFocusableField(baseForm.Items);

                return baseForm;


            }
        }     
        
		[TemplateField]
		public string NewForExportMapTemplate
		{
			get {
				// Header for the add form; the {{#with __view}} block reads Title from the __view
				// object so the parent map's title appears in bold.
				return 
@"<div class='tw-info-header'>Add Export Map Column to Export Map <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

        public virtual StateConfiguration NewForExportMap
        {
            get
            {
                // Based on the standard New state, with its own commands and the add-new icon and
                // no label text.
                StateConfiguration cfg = RunAdjustment(New);
                cfg.Command = "NEWFOREXPORTMAP";
                cfg.LayoutCommand = "NEWFOREXPORTMAPFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return cfg;
            }
        }     
        
        public virtual LayoutConfiguration NewForExportMapForm
        {
            get
            {   
                LayoutConfiguration baseForm = RunAdjustment(NewForm);
                ParameterMap ParamsMap = new ParameterMap("ExportMapColumnTitle", "ExportMapColumnTitle");
                
                //Modify key Form properties

                baseForm.LayoutCommand = "NEWFOREXPORTMAPFORM";
                // ExportMapID is dropped from the add form, leaving the parent to supply the map,
                // and the template header is inserted at index 0 so it is the first item.
                baseForm.Items.RemoveBy("ExportMapID");
                baseForm.Label.Text = "Add Export Map Column to Export Map";
                baseForm.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExportMapTemplate"));

                //modify existing fields
                
                baseForm.Items.ReplaceBy(x => x.PropertyName == "ExportMapColumnID",
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Export Map Column or create a new one..."),
                                            Layout = FieldSetLayout.Anchor,
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("ExportMapColumnID").WithSize(SizeConfiguration.Anchor95)
                                            }
                                        });


                // SaveNewAndContinue is replaced by SaveNewAndNew, and Enter is bound to it so
                // that each save opens a fresh add form.
                baseForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                baseForm.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is chosen after the header and fieldset changes so it reflects the final
                // item list.
                baseForm.FocusPropertyName = FirstFocusableField(baseForm.Items);

                return baseForm;


            }
        }     

        public virtual StateConfiguration EditForExportMap
        {
            get
            {
                // Based on the standard Edit state; EditForExportMapForm is matched through the
                // LayoutCommand string.
                StateConfiguration cfg = RunAdjustment(Edit);
                cfg.Command = "EDITFOREXPORTMAP";
                cfg.LayoutCommand = "EDITFOREXPORTMAPFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return cfg;
            }
        }     
        
        public virtual LayoutConfiguration EditForExportMapForm
        {
            get
            {   
                LayoutConfiguration baseForm = RunAdjustment(EditForm);
                
                baseForm.LayoutCommand = "EDITFOREXPORTMAPFORM";
                // As on the add form, the parent map field is removed, and MarkFirstFocusField
                // runs afterwards so the removed field cannot be chosen.
                baseForm.Items.RemoveBy("ExportMapID");
                MarkFirstFocusField(baseForm.Items);

                return baseForm;


            }
        }

        public virtual ActionConfiguration DeleteForExportMap
        {
            get
            {
                // Based on the standard Delete action, with only the command and the label text
                // changed.
                ActionConfiguration cfg = RunAdjustment(Delete);
                cfg.Command = "DELETEFOREXPORTMAP";
                cfg.Label.Text = "Remove";
                return cfg;
            }
        }   

        //########################################################################
        // Grid 
        //########################################################################
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                
                /* make it easier on the developer because they will not have to maintain/declare 2 lists; that should be common */
                FastColumnList cols = new FastColumnList();
                // The two ID columns are given width 0, while the visible columns are 120 wide
                // each.
                cols.Add("ExportMapColumnID", 0);
                cols.Add("ExportMapTitle", 120);
                cols.Add("ExportMapID", 0);
                cols.Add("SourceName", 120);
                cols.Add("TargetName", 120);
                cols.Add("Order", 120);

                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Export Map Columns";
            }
        }
        
        public override SortBy GridInitialSort
        {
            get
            {
                // Rows are ordered by Order ascending, so columns appear in their configured
                // sequence.
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending
                };
            }
        }

        //########################################################################
        // Form 
        //########################################################################
        public override string EditFormTitle
        {
            get
            {
                return "Edit Export Map Column";
            }
        }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                //We want existing New Form fields and a fieldset with the id field on new
                List<LayoutFieldConfiguration> f = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The edit form reuses OverrideNewFormItems when it is non-null, otherwise the
                // adjusted NewFormFields, then appends a fieldset for ExportMapColumnID.
                f.Add(GetModifiableFieldset(nameof(ExportMapColumn.Full.ExportMapColumnID)));
                return f;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                //base form configuration
               string[] d =
                NewFormAdditionalDataFields;

                //Modify Dataset: Add properties for edits that do need to be direct edit fields
                List<string> rd = d.ToList();

                // Each audit and title field is added only when missing, so no entry is
                // duplicated. With the current NewFormAdditionalDataFields this yields
                // ExportMapColumnID, Created, CreatedBy, Modified, ModifiedBy, ExportMapTitle.
                if ( !rd.Contains("Created"))
                    rd.Add("Created");
                if ( !rd.Contains("CreatedBy"))
                    rd.Add("CreatedBy");
                if ( !rd.Contains("Modified"))
                    rd.Add("Modified");
                if ( !rd.Contains("ModifiedBy"))
                    rd.Add("ModifiedBy");
                if ( !rd.Contains("ExportMapTitle"))
                    rd.Add("ExportMapTitle");
            
               d = rd.ToArray();
               return  d;
            }
        }

        //########################################################################
        // Add Form 
        //########################################################################
        public override string NewFormTitle
        {
            get
            {
                return "Add Export Map Column";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Built with nameof on ExportMapColumn.Full, so renaming a property there fails at
                // compile time rather than at runtime; EditFormFields builds on this list too.
                var  F = new List<LayoutFieldConfiguration>
                {
                      FieldConfiguration.Auto(nameof(ExportMapColumn.Full.ExportMapID))
                    , FieldConfiguration.Auto(nameof(ExportMapColumn.Full.SourceName))
                    , FieldConfiguration.Auto(nameof(ExportMapColumn.Full.TargetName))
                    , FieldConfiguration.Auto(nameof(ExportMapColumn.Full.Order))
                };
                
                return  F;
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
               // The key is not a form field, so it is carried as extra data on the add form, and
               // the edit form's data field list starts from this array.
               return new string[] { nameof(ExportMapColumn.Full.ExportMapColumnID) };
            }
        }
    }
  

}
