/*
 * Configures the admin screens for custom form fields (MetaDataGroupItem records): the grid, the
 * new and edit forms, and a separate form for layout items, all built as configuration objects
 * from the shared view helpers. Computed properties derive display values from the transformed
 * record: a readable type name, and the AdditionalText value exposed under two names for two
 * different editors. The Adjust… overrides modify layouts produced by the generated partial class,
 * and the Override…Items properties replace its field lists outright. The Change…ForMetaDataGroup
 * methods tweak the states that list, add and edit items within one custom form. The listing
 * wrapper restyles row titles so that horizontal groups stand out in the grid.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Extension = Galsanex.Common.Lib.Extension;


namespace Galsanex.Platform.Application.Views
{

   public partial class MetaDataGroupItemView
   { 

       /// <summary>
       /// Chosen from a pick list restricted to layout types. NewLayoutForm shows HeaderText only
       /// while this is "header", and InformationText only while it is "information".
       /// </summary>
       [DataField]
       [MetaDataLayoutTypesOnlyPickList]
       [NiceName("Layout Type")]
       public string LayoutType { get; set; }
       
       /// <summary>
       /// Stands in for Type on the new form so its pick list can offer non-layout types.
       /// AdjustNewForm lists it as a data field, and PickListType is displayed according to its
       /// value.
       /// </summary>
       [DataField]
       [MetaDataNonLayoutTypePickList]
       [NiceName("Type")]
       public string NonLayoutType { get; set; }
       
       /// <summary>
       /// Toggle for the Key fieldset on the edit form: the QuickSetButton sets it to "On", which
       /// hides the read-only key row and displays the editable Key field.
       /// </summary>
       [DataField]
       public string ShowEditKey { get; set; }
   
       /// <summary>
       /// Reads the same stored AdditionalText value as HeaderText, so both editors show one value.
       /// This one is rendered with the full HTML editor and is exempt from encoding, and the
       /// setter discards any assignment.
       /// </summary>
       [DataField]
       [NiceName("Information text to display to user")]
       [DoNotEncode]
       public string InformationText
       {
           get { return GetFromTransformObject<string>("AdditionalText"); }
           set { }
       }

       /// <summary>
       /// Same AdditionalText value as InformationText, offered as a plain text box when the type
       /// is "header". The empty setter drops assigned values.
       /// </summary>
       [DataField]
       [NiceName("Header text to display")]
       public string HeaderText
       {
           get { return GetFromTransformObject<string>("AdditionalText"); }
           set { }
       }
       
       /// <summary>
       /// Target of the grid column that AdjustGridColumns repoints from PickListType.
       /// </summary>
       [DataField]
       [NiceName("Drop-Down List")]
       public string PickListTitle { get; set; }

       /// <summary>
       /// Reverse lookup of the type code: MetaDataTypeDictionary maps display names to codes, so
       /// the first key whose value equals the stored Type is returned. For example, if an entry
       /// pairs "Text Box" with "string", a stored "string" yields "Text Box". The result is null
       /// when Type is null or empty or when no entry matches, and the setter ignores input.
       /// </summary>
       [DataField]
       [NiceName("Type")]
       public string NiceType { get
       {
           string type = GetFromTransformObject<string>("Type");
           if (!string.IsNullOrEmpty(type))
           {
               string niceType = MetaDataTypePickList.MetaDataTypeDictionary.Where(x => x.Value == type).Select(x => x.Key).FirstOrDefault();
               return niceType;
           }
           else
           {
               return null;
           }
       } set
       {
       } }


       
       /// <summary>
       /// Toolbar state for adding a layout item. Its LayoutCommand matches NewLayoutForm's, which
       /// ties the button to that form, and AdjustGridForm places the button on the grid toolbar.
       /// </summary>
       public Common.Admin.Views.StateConfiguration NewLayout
       {
           get
           {
               var state = RunAdjustment(New);
               state.Command = "NEWLAYOUT";
               state.LayoutCommand = "NEWLAYOUTFORM";
               state.Label = LabelConfiguration.TextAndIcon("New Layout Item", "tw-icon-wrench");
               return state;
           }
       }
       
       
       /// <summary>
       /// Form for layout items (headers and information boxes) rather than data fields. Unlike
       /// OverrideNewFormItems, it uses LayoutType, and the header and information editors appear
       /// only for the matching LayoutType value.
       /// </summary>
       public Common.Admin.Views.LayoutConfiguration NewLayoutForm
       {
           get 
           {
               var form = RunAdjustment(NewForm);
               form.LayoutCommand = "NEWLAYOUTFORM";
               form.Label = LabelConfiguration.TextOnly("New Layout Item");
               form.Items = 
               new List<LayoutFieldConfiguration>()
               {
                   ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                   {
                        FieldConfiguration.Auto("Title").WithLabel(LabelConfiguration.TextOnly("Internal (Non-Public) Title for Layout Item"))
                        .WithQuickTip("This is the title that you will use to identify this item in the JalmeVo admin. Public users will never see this title even if you put this layout item on a public form."),
                        FieldConfiguration.Auto("Order"),
                   }),
                   FieldConfiguration.Auto("LayoutType"),
                   FieldConfiguration.TextBox("HeaderText","Text to Display in Header")
                   .WithDataAwareness(
                       new DataAwareChangeConfiguration
                       {
                           PropertyName = "LayoutType",
                           Value = "header",
                           Type = DataAwareChangeTypeEnum.DisplayByValue
                       }
                   ).WithQuickTip("Use this field to supply the text you want to use in the header. If this header is used on a public form, the text you enter here will be visible on that public form too."),
                   FieldConfiguration.HtmlEditor("InformationText","Text to Display in Information Box",HtmlEditorModeEnum.Full)
                   .WithDataAwareness(
                       new DataAwareChangeConfiguration
                       {
                           PropertyName = "LayoutType",
                           Value = "information",
                           Type = DataAwareChangeTypeEnum.DisplayByValue
                       }
                   ).WithQuickTip("Use this field to supply the text you want to use in the information box. TIP: Use information boxes to provide instructions to users. For example, if the custom form you are building makes use of headers and rows to separate groups of fields, it is often helpful to use an information box below a header to explain to users what the fields listed under the header are going to be used for after you collect the data.<br /><br />If this information box is used on a public form, the text you enter here will be visible on that public form too."),
                   ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                   {
                       FieldConfiguration.Auto("Public").WithLabel(LabelConfiguration.TextOnly("Visible on public forms"))
                       .WithQuickTip("When this box is checked, this field will be visible by anyone who is filling out a JalmeVo public form such as our public inquiry or donation form that you may embed on your website.<br /><br />This option only affects JalmeVo public forms, if you check this box and add this field to an internal form, this box will simply be ignored."),
                       FieldConfiguration.Auto("Active"),
                       FieldConfiguration.Auto("Flex").WithQuickTip("<p><strong>Note:<strong>Flex length applies only to custom fields you add to a horizontal row.</p><p>Flex length determines the length of the custom field relative to other custom fields that are all contained in the same row. For example, if you have 3 fields in a row and the first field has a flex length value of 2 while the remaining fields have a flex length value of 1, then the first field will be twice as long as the other two fields.</p>"),
                   })
               };
               
               return form;
           }
       }

       /// <summary>
       /// Relabels the grid and inserts the NewLayout action at index 1, just after the first
       /// toolbar item. Label and TopToolbar must already be set on the incoming layout.
       /// </summary>
       public override LayoutConfiguration AdjustGridForm ( LayoutConfiguration layout ) 
       {
			layout.Label.Text = "Custom Form Fields";
			layout.CssClass = "tw-custom-form-field-items-wrapper";
            layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("NewLayout"));
           return layout;
       }

       public override List<GridColumnConfiguration> AdjustGridColumns ( List<GridColumnConfiguration> Columns ) 
       {
            // Swaps the raw PickListType and Type columns for the computed PickListTitle and
            // NiceType, so the grid shows readable names instead of codes.
            return Columns
                .ChangePropertyName("PickListType", "PickListTitle")
                .ChangePropertyName("Type","NiceType");
       }

       public override LayoutConfiguration AdjustEditForm ( LayoutConfiguration layout ) 
       {
			// The title is a template: Title is taken from the __view context when the form is
			// rendered.
			layout.Label.Text = "Editing Field: <b>{{#with __view}}{{Title}}{{/with}}</b>";
            // Adds the two computed text properties and the ShowEditKey toggle to the form's data
            // fields alongside the record's own columns.
            layout.DataFields.Add("HeaderText");
            layout.DataFields.Add("InformationText");
            layout.DataFields.Add("ShowEditKey");

            // Index 0 puts the warning banner above every other item on the edit form.
            layout.Items.InsertAt(0,
                    FieldConfiguration.TemplateField(
                        "<div style='color: red; font-size: 14px; padding: 5px; border: 1px solid red; border-radius: 10px; text-align: center; margin: 0 auto; width: 540px; margin-bottom: 10px;'><icon class='icon-warning'></icon> <span style='font-size: 16px'>Be Careful!<br />It looks like you are editing a custom form field.</span> <br />If you are confused about how editing a field affects its 'Key' (or you have no idea what this means) <strong>please contact JalmeVo support before making ANY edits</strong>.</div>"));
           return layout;
       }
       
       /// <summary>
       /// Replaces the generated edit field list, and each get builds a fresh list.
       /// </summary>
       public override List<LayoutFieldConfiguration> OverrideEditFormItems
       {
           get 
            {
                var list = new List<LayoutFieldConfiguration>
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Order")
                    })
                };
                
                // PickListType is displayed only when Type matches the value string, which names
                // both string_radio and dropdown joined by "||".
                list.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Type"),
                        FieldConfiguration.Auto("PickListType").WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "Type",
                            Value = "string_radio||dropdown",
                            Type = DataAwareChangeTypeEnum.DisplayByValue
                        })
                    }));

                // The text editors here key off Type, whereas NewLayoutForm keys them off
                // LayoutType.
                list.Add(FieldConfiguration.TextBox("HeaderText","Text to Display in Header")
                    .WithDataAwareness(
                        new DataAwareChangeConfiguration
                        {
                            PropertyName = "Type",
                            Value = "header",
                            Type = DataAwareChangeTypeEnum.DisplayByValue
                        }
                    ).WithQuickTip("Use this field to supply the text you want to use in the header. If this header is used on a public form, the text you enter here will be visible on that public form too."));

                list.Add(FieldConfiguration.HtmlEditor("InformationText","Text to Display in Information Box",HtmlEditorModeEnum.Full)
                    .WithDataAwareness(
                        new DataAwareChangeConfiguration
                        {
                            PropertyName = "Type",
                            Value = "information",
                            Type = DataAwareChangeTypeEnum.DisplayByValue
                        }
                    ).WithQuickTip("Use this field to supply the text you want to use in the information box. TIP: Use information boxes to provide instructions to users. For example, if the custom form you are building makes use of headers and rows to separate groups of fields, it is often helpful to use an information box below a header to explain to users what the fields listed under the header are going to be used for after you collect the data.<br /><br />If this information box is used on a public form, the text you enter here will be visible on that public form too."));
                
                // IsRequired and Public share one full-width row.
                list.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                       FieldConfiguration.Auto("IsRequired"),
                       FieldConfiguration.Auto("Public").WithLabel(LabelConfiguration.TextOnly("Visible on public forms")).WithQuickTip("When this box is checked, this field will be visible by anyone who is filling out a JalmeVo public form such as our public inquiry or donation form that you may embed on your website.<br /><br />This option only affects JalmeVo public forms, if you check this box and add this field to an internal form, this box will simply be ignored."), 
                }));
                
                //Edit Key option
                list.Add(new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Key"), 
                    Collapsible = false,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("Key").WithTemplate("<span style=\"font-size:14px; font-weight:bold\">{{Key}}</span>").Flex(8).WithCssClass("tw-width-auto"),
                            FieldConfiguration.QuickSetButton("ShowEditKey", "On", LabelConfiguration.Html("Show Edit Key"))
                        }).WithHideLabels()
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "ShowEditKey",
                            Value = "On",
                            Type = DataAwareChangeTypeEnum.HideByValue
                        }),
                        
                        FieldConfiguration.Auto("Key")
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "ShowEditKey",
                            Value = "On",
                            Type = DataAwareChangeTypeEnum.DisplayByValue
                        }),
                    }
                });
                
               // Active and Flex close the form in one row.
               list.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
               {
                   FieldConfiguration.Auto("Active"),
                   FieldConfiguration.Auto("Flex").WithQuickTip("<p><strong>Note:<strong>Flex length applies only to custom fields you add to a horizontal row.</p><p>Flex length determines the length of the custom field relative to other custom fields that are all contained in the same row. For example, if you have 3 fields in a row and the first field has a flex length value of 2 while the remaining fields have a flex length value of 1, then the first field will be twice as long as the other two fields.</p>"),
               }));
                
                // The list holds, in order: a title/order row, a type row, the header text, the
                // information text, a required/public row, the Key fieldset and an active/flex
                // row. In the Key fieldset, the read-only row uses HideByValue and the editable
                // Key uses DisplayByValue on the same ShowEditKey value of "On".
                return list;
            }
       }

       /// <summary>
       /// Drops the MetaDataGroupID item from the new form and adds the computed text fields plus
       /// NonLayoutType to its data fields.
       /// </summary>
       public override LayoutConfiguration AdjustNewForm ( LayoutConfiguration layout )
		{

			layout.Label.Text = "New Custom Form Field";
			layout.Items.RemoveBy(x => x.PropertyName == "MetaDataGroupID");

       		layout.DataFields.Add("HeaderText");
       		layout.DataFields.Add("InformationText");
       		layout.DataFields.Add("NonLayoutType");

       		return layout;
       	}

       /// <summary>
       /// Returns true, which turns on quick keys for the new form.
       /// </summary>
       public override bool UseQuickKeysForNewForm
       {
           get { return true; }
       }

       /// <summary>
       /// Field list for a new custom form field. The generated EditFormFields prefers this
       /// property over NewFormFields, and because it is never null, the edit fields start from
       /// this list too. Building a new list on each get keeps the fieldset added there out of
       /// later results.
       /// </summary>
       public override List<LayoutFieldConfiguration> OverrideNewFormItems 
       {
          get
          {
              return new List<LayoutFieldConfiguration>()
               {
                   ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                   {
                       FieldConfiguration.Auto("Title")
                       .WithLabel(
                           LabelConfiguration.TextOnly("Field Label")
                           .WithQuicktip(@"This is the label that will appear above the field. A good field label makes clear to the user what they should enter into the field. For example, if you are adding a textbox to collect a user's first name, then an apporpriate label for the field would be 'First Name'.<br /><br />TIP: Sometimes it is a good idea to put the label in the form of a question for certain fields. For example, if you want to collect information about a user's weekend activities you might add a multiline textbox with the following label for that textbox: 'What kinds of activities do you enjoy doing on weekends?'")
                       )
                       ,
                       FieldConfiguration.Auto("Order"),
                   }),
                   ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("NonLayoutType"),
                        FieldConfiguration.Auto("PickListType")
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "NonLayoutType",
                            Value = "string_radio||dropdown",
                            Type = DataAwareChangeTypeEnum.DisplayByValue
                        })
                    }),

                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("IsRequired"),
                        FieldConfiguration.Auto("Public").WithLabel(LabelConfiguration.TextOnly("Visible on public forms")).WithQuickTip("When this box is checked, this field will be visible by anyone who is filling out a JalmeVo public form such as our public inquiry or donation form that you may embed on your website.<br /><br />This option only affects JalmeVo public forms, if you check this box and add this field to an internal form, this box will simply be ignored."),
                    }),

                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Active"),
                        FieldConfiguration.Auto("Flex").WithQuickTip("<p><strong>Note:<strong>Flex length applies only to custom fields you add to a horizontal row.</p><p>Flex length determines the length of the custom field relative to other custom fields that are all contained in the same row. For example, if you have 3 fields in a row and the first field has a flex length value of 2 while the remaining fields have a flex length value of 1, then the first field will be twice as long as the other two fields.</p>"),
                    })
               }; 
          }
     }

	 /// <summary>
	 /// Renames the grid toolbar's New action to NewForMetaDataGroup, so adding from the per-form
	 /// grid goes through the per-form new state.
	 /// </summary>
	 public LayoutConfiguration ChangeForMetaDataGroupForm ( LayoutConfiguration layout )
	 {

	 	layout.TopToolbar.ChangePropertyName("New","NewForMetaDataGroup");

		return layout;
	 }

	/// <summary>
	/// Wraps the state's data method so that row titles are restyled after the rows are loaded.
	/// </summary>
	public StateConfiguration ChangeForMetaDataGroup( StateConfiguration state)
	{
		// The original method is captured before state.Method is replaced. If the lambda read
		// state.Method instead, it would call itself.
		var method = state.Method;

		state.Method = MethodConfiguration.LambdaMethod(p => 
		{
			// The as-cast yields null for any other result type, in which case the result is
			// returned unchanged.
			var results = method.Invoke(p) as PagedResult<MetaDataGroupItem.Full>;
			
            if(results != null && results.PagedData != null)
            {
                // Tracks whether the current row lies between a begin_horizontal marker and an
                // end_horizontal marker, relying on the rows' sequence within the page.
                var insideGroup = false;

                foreach(var mdgItem in results.PagedData)
                {
                    // Example: rows [name, begin_horizontal "Row", city, zip, end_horizontal
                    // "End", phone] give "Row" the begin label, city and zip the grouped label and
                    // "End" the end label, and leave name and phone unchanged. An unmatched begin
                    // marks every later row in the page.
                    if(mdgItem.Type == "begin_horizontal")
                    {
                        insideGroup = true;
                        mdgItem.Title = string.Format(@"<span class=""tw-custom-forms-begin-horizontal label label-lg label-info arrowed-in-right"">{0}</span>", mdgItem.Title);

                        continue;
                    }

                    if(mdgItem.Type == "end_horizontal")
                    {
                        insideGroup = false;
                        mdgItem.Title = string.Format(@"<span class=""tw-custom-forms-end-horizontal label label-lg label-info arrowed"">{0}</span>", mdgItem.Title);

                        continue;
                    }
                    
                    // Titles are rewritten in place on the returned items, so the HTML spans reach
                    // the grid as cell content.
                    if(insideGroup) // need to change style
                    {
                        mdgItem.Title = string.Format(@"<span class=""tw-custom-forms-grouped-item label label-lg label-warning arrowed-in-right arrowed"">{0}</span>", mdgItem.Title);

                        continue;
                    }
                }
            }
			
			return results;
		});

		return state;
	}

	/// <summary>
	/// Sets the new-form heading, taking the custom form's title from the __view context.
	/// </summary>
	public LayoutConfiguration ChangeNewForMetaDataGroupForm ( LayoutConfiguration layout )
	{
			layout.Label.Text = "Add a New Field to Custom Form: \"<b>{{#with __view}}{{Title}}{{/with}}</b>\"</div>";
		return layout;
	}

    /// <summary>
    /// Ignores the incoming template text and returns a fixed header.
    /// </summary>
    public string ChangeNewForMetaDataGroupTemplate ( string tpl ) 
	{
		return "<div class='tw-info-header'>New Field</div>";
	}



        
   }

}
