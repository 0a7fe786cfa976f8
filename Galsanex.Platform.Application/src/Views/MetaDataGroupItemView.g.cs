using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Extension = Galsanex.Common.Lib.Extension;


namespace Galsanex.Platform.Application.Views
{

   public partial class MetaDataGroupItemView 
        : CrudViewBaseSimple<MetaDataGroupItem, MetaDataGroupItem.Full, MetaDataGroupItem.App,tw_MetaDataGroupItem, System.Guid>
   {
      #region Properties

      [PrimaryKey]
      [NewValue(NewValue.SpecialValue.NewGuid)]
      [IsRequired]
      [NiceName("Meta Data Group Item")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Hidden]
      [Disabled]
      public virtual System.Guid MetaDataGroupItemID { get; set; }

      [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Remote)]
      [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
      [IsRequired]
      [NiceName("Custom Form")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public virtual System.Guid MetaDataGroupID { get; set; }

      [DataField]
      [Sortable]
      [Searchable]
      [NiceName("Custom Form")]
      public string MetaDataGroupTitle { get; set; }

      [IsRequired]
      [NiceName("Title")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [StringLength(1000)]
      [Searchable]
      [NewValue("")]
      public virtual string Title { get; set; }

      [NiceName("Key")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [StringLength(500)]
      [Searchable]
      [NewValue("")]
      public virtual string Key { get; set; }

      [IsRequired]
      [NiceName("Type")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [StringLength(50)]
      [Searchable]
      [NewValue("string")]
      [MetaDataTypePickList]
      public virtual string Type { get; set; }

      [NiceName("Custom Drop-Down or Radio Button List")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [PicklistField(PicklistName = typeof(Picklist.PicklistPickList), Mode = PicklistMode.Remote, FinderType = typeof(PicklistView), FinderNewIgnore = "*", FinderEditReturnPropertyName = "PicklistID", FinderNewReturnPropertyName = "PicklistID", IgnoreOnRefresh = "*")]
      public virtual string PickListType { get; set; }

      [NiceName("Is Required")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [BoolDisplay("Yes", "No", "unknown")]
      [NewValue(false)]
      public virtual bool IsRequired { get; set; }

      [IsRequired]
      [NiceName("Order")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Searchable]
      public virtual int Order { get; set; }

      [NiceName("Active")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
      [NewValue(true)]
      public virtual bool Active { get; set; }

      [IsRequired]
      [NiceName("Public")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [BoolDisplay("<span style=\"color:Red;\">Yes</span>", "No", "unknown")]
      [NewValue(false)]
      public virtual bool Public { get; set; }

      [NiceName("Flex Length")]
      [DataField]
      [DoNotEncode]
      [NewValue(1)]
      public virtual int Flex { get; set; }

      [NiceName("Additional Text")]
      [DataField]
      [DoNotEncode]
      [Searchable]
      [IsTextArea]
      [NewValue("")]
      public virtual string AdditionalText { get; set; }

      [IsRequired]
      [NiceName("Created")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue(NewValue.SpecialValue.Now)]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
      public virtual System.DateTime Created { get; set; }

      [NiceName("Created By")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public virtual System.Guid? CreatedBy { get; set; }

      [IsRequired]
      [NiceName("Modified")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue(NewValue.SpecialValue.Now)]
      [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
      public virtual System.DateTime Modified { get; set; }

      [NiceName("Modified By")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public virtual System.Guid? ModifiedBy { get; set; }

      #endregion

      #region Base View Class Overrides

      #region Grid View

      public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var FCL = new FastColumnList();
                
                FCL.Add("Title", 240);
                FCL.Add("MetaDataGroupItemID", 0);
                FCL.Add("MetaDataGroupTitle", 120);
                FCL.Add("MetaDataGroupID", 0);
                FCL.Add("Key", 120);
                FCL.Add("Type", 120);
                FCL.Add("PickListType", 120);
                FCL.Add("Public", 54);
                FCL.Add("IsRequired", 90);
                FCL.Add("Order", 120);
                FCL.Add("Active", 54);
                

                return FCL;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Meta Data Group Items";
            }
        }

        public override SortBy GridInitialSort 
        {
            get 
            {                                           
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.ASC
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar ()
		{
			var baseToolbarButtons =  base.GridTopToolbar ();
            baseToolbarButtons.InsertAfter(t => t.Type == ToolbarItemType.Spacer,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean,
                        "By Active Status", 120, false, true,
                        false, true, true.ToString()));

			return baseToolbarButtons;
		}
           
      #endregion 
      #region Edit View

      public override string EditFormTitle 
      {
           get 
           {
               return "Edit Meta Data Group Item: {{Title}}";
           }
      }

      public override List<LayoutFieldConfiguration> EditFormFields 
      {
           get 
           {
               var editFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
			   
               editFields.Add(GetModifiableFieldset("MetaDataGroupItemID"));
			   
               return editFields;
           }
      }

      
      public override string[] EditFormAdditionalDataFields
      {
         get
         {
           var data = NewFormAdditionalDataFields;
                      
           var newList = data.ToList();
           
            if ( !newList.Contains("Created") )
                newList.Add("Created");
               
            if ( !newList.Contains("CreatedBy") )
                newList.Add("CreatedBy");
               
            if ( !newList.Contains("Modified") )
                newList.Add("Modified");
               
            if ( !newList.Contains("ModifiedBy") )
                newList.Add("ModifiedBy");
               
            if ( !newList.Contains("MetaDataGroupTitle") )
                newList.Add("MetaDataGroupTitle");
            
            data = newList.ToArray();
           return data;
         }
      }

                              
      
      #endregion 
      #region New View

      public override string NewFormTitle 
      {
           get 
           {
               return "Add Meta Data Group Item";
           }
      }

      
      public override List<LayoutFieldConfiguration> NewFormFields 
      {
           get 
           {
               return new List<LayoutFieldConfiguration>() 
               {
                 FieldConfiguration.Auto("MetaDataGroupID"),
                 FieldConfiguration.Auto("Title"),
                 FieldConfiguration.Auto("Key"),
                 FieldConfiguration.Auto("Type"),
                 FieldConfiguration.Auto("PickListType"),
                 FieldConfiguration.Auto("IsRequired"),
                 FieldConfiguration.Auto("Order"),
                 FieldConfiguration.Auto("Active"),
                 FieldConfiguration.Auto("Public"),
                 FieldConfiguration.Auto("Flex"),
                 FieldConfiguration.Auto("AdditionalText")
                 
               }; 
          }
     }

     public override string[] NewFormAdditionalDataFields 
     {
          get 
          {
            return new string[] {
                                  "MetaDataGroupItemID"
                             };
          }
     }
      
      #endregion
      
      #endregion

      #region States
      
       public virtual StateConfiguration ForMetaDataGroup 
      {
          get
          {
              var state = RunAdjustment(Grid);

              state.Command = "FORMETADATAGROUP";
              state.LayoutCommand = "FORMETADATAGROUPFORM";
              state.Method = MethodConfiguration.MethodInvoke(typeof(MetaDataGroupItem.App), "GetByMetaDataGroupID");
              state.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";
                            
              return state;
          }
      }
      
       public virtual LayoutConfiguration ForMetaDataGroupForm
       {
           get 
           {              
               var form = RunAdjustment(GridForm);
               form.LayoutCommand = "FORMETADATAGROUPFORM";
               

               form.Items.ChangeBy(
                            a => a is GridConfiguration, a =>
                            {
                                var grid = (a as GridConfiguration);
                                grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");
                                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                                    {
                                        x.PropertyName = "DeleteForMetaDataGroup";
                                        x.Title = "Remove";
                                        return x;
                                    });
                                grid.DoubleClickPropertyName = "EditForMetaDataGroup";
                                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                    new ContextMenuConfiguration()
                                    {
                                        PropertyName = "EditForMetaDataGroup",
                                        Title = "Edit "
                                    });
                                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                    {
                                        x.Title = "Edit Relationship to ";
                                        return x;
                                    });
                                return grid;
                            });
                                        
               form.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");
               
               if ( form.InitialSort == null )
               {
                  AdjustGridSort(form);
               }

               form.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
                            form.Label = LabelConfiguration.TextOnly("Meta Data Group Items");
               if(form.BottomToolbar != null)
               form.BottomToolbar.RemoveBy("Tree");

               form.FocusPropertyName = FirstFocusableField(form.Items);
               
               return form;
           }
      }
      
        [TemplateField]
        public string NewForMetaDataGroupTemplate {
            get {
                return "<div class='tw-info-header'>Add Meta Data Group Item to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

      public virtual StateConfiguration NewForMetaDataGroup
      {
          get
          {
               var state = RunAdjustment(New);
               state.Command = "NEWFORMETADATAGROUP";
               state.LayoutCommand = "NEWFORMETADATAGROUPFORM";
               state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
               return state;
          }
      }
      
      public virtual LayoutConfiguration NewForMetaDataGroupForm
      {
          get
          {
              var form = RunAdjustment(NewForm);
             var Map = new ParameterMap("MetaDataGroupItemTitle", "MetaDataGroupItemTitle");
				
              form.LayoutCommand = "NEWFORMETADATAGROUPFORM";
              
              form.Items.RemoveBy("MetaDataGroupID");
                 form.Label.Text = "Add Meta Data Group Item to Meta Data Group";

                              form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));
              //We need to insert the Existing Record Lookup
              form.Items.ReplaceBy(x => x.PropertyName == "MetaDataGroupItemID", new FieldSetConfiguration
              {
                  Label = LabelConfiguration.TextOnly("Find an existing Meta Data Group Item or create a new one..."), 
                  Layout = FieldSetLayout.Normal,
                  Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("MetaDataGroupItemID").WithSize(SizeConfiguration.Anchor95),
                        }
              });

              form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
              form.TopToolbar.SetEnter("SaveNewAndNew");
              form.FocusPropertyName = FirstFocusableField(form.Items);

              return form;
          }
      }

      public virtual StateConfiguration EditForMetaDataGroup
      {
          get
          {
               var state = RunAdjustment(Edit);
               state.Command = "EDITFORMETADATAGROUP";
               state.LayoutCommand = "EDITFORMETADATAGROUPFORM";
               state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
               return state;
          }
      }
      
      public virtual LayoutConfiguration EditForMetaDataGroupForm
      {
          get
          {
              var form = RunAdjustment(EditForm);
              
              form.LayoutCommand = "EDITFORMETADATAGROUPFORM";

                          form.Items.RemoveBy("MetaDataGroupID");
              MarkFirstFocusField(form.Items);

              return form;
          }
      }
      
      public virtual ActionConfiguration DeleteForMetaDataGroup
      {
          get
          {
               var state = RunAdjustment(Delete);
               state.Command = "DELETEFORMETADATAGROUP";
               state.Label.Text = "Remove";
               return state;
          }
      }
      
      #endregion
   }

}
