using System;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
	public partial class  ExportMapView : CrudViewBaseSimple<ExportMap, ExportMap.Full, ExportMap.App, Data.tw_ExportMap, Guid>
	{

        /// <summary>
        /// Gets or sets the export map identifier.
        /// </summary>
        /// <value>
        /// The export map identifier.
        /// </value>
        [IsRequired]
        	[PrimaryKey]
	[NewValue(NewValue.SpecialValue.NewGuid)]
            [NiceName("Export Map")]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [Hidden]
        [Disabled]
		public virtual Guid ExportMapID {get;set;}
        /// <summary>
        /// Gets or sets the datasource identifier.
        /// </summary>
        /// <value>
        /// The datasource identifier.
        /// </value>
        [IsRequired]
            [NiceName("Datasource")]
        [DataField]
        [Sortable]
		[DoNotEncode]
        [PicklistField(PicklistName = typeof(ExportDatasourcesPickList), Mode = PicklistMode.DropDown)]
		public virtual Guid DatasourceID {get;set;}
        /// <summary>
        /// Gets or sets the system class identifier.
        /// </summary>
        /// <value>
        /// The system class identifier.
        /// </value>
        [IsRequired]
            [NiceName("System Class")]
        [DataField]
        [Sortable]
		[DoNotEncode]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(SystemClass), "Title", "SystemClassTitle", "System Class")]
        public virtual int SystemClassID {get;set;}
        /// <summary>
        /// Gets or sets the system class title.
        /// </summary>
        /// <value>
        /// The system class title.
        /// </value>
        [NiceName("System Class")]
        [DataField]
        [Sortable]
		[Searchable]
        public string SystemClassTitle {get;set;}

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [IsRequired]
        	[NewValue("")]
        	[UniqueValue]
            [NiceName("Title")]
        [DataField]
        [Sortable]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
		public virtual string Title {get;set;}
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        	[NiceName("User")]
        [DataField]
        [Sortable]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[DoNotEncode]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.DropDown)]
		public virtual Guid? UserID {get;set;}
        /// <summary>
        /// Gets or sets the user title.
        /// </summary>
        /// <value>
        /// The user title.
        /// </value>
        [NiceName("User")]
        [DataField]
        [Sortable]
		[Searchable]
        public string UserTitle {get;set;}
        /// <summary>
        /// Gets or sets a value indicating whether this instance is public.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is public; otherwise, <c>false</c>.
        /// </value>
        [IsRequired]
        	[NewValue(true)]
            [NiceName("Is Public")]
        [DataField]
        [Sortable]
		[DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
		public virtual bool IsPublic {get;set;}
        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        /// <value>
        /// The created.
        /// </value>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        /// <value>
        /// The created by.
        /// </value>
            [NiceName("Created By")]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Gets or sets the modified.
        /// </summary>
        /// <value>
        /// The modified.
        /// </value>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public virtual DateTime Modified { get; set; }
        /// <summary>
        /// Gets or sets the modified by.
        /// </summary>
        /// <value>
        /// The modified by.
        /// </value>
            [NiceName("Modified By")]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
		public virtual Guid? ModifiedBy {get;set;}

        /// <summary>
        /// Gets the grid state for a user.
        /// </summary>
        /// <value>
        /// For user.
        /// </value>
        public virtual StateConfiguration ForUser { 
            get{
                // Same grid state, restricted to one user's maps through GetByUserID; UserID ties
                // the list to the owning record.
                var config = RunAdjustment(Grid);
                config.Command = "FORUSER";
				config.LayoutCommand = "FORUSERFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(ExportMap.App), "GetByUserID");
                config.OperatingOnTypeMatchPropertyName = "UserID";
                return config;
            }
        }

        /// <summary>
        /// Gets the For User Form.
        /// </summary>
        /// <value>
        /// The For User Form.
        /// </value>
        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORUSERFORM";
                // The user column is removed because every row here belongs to the same user.
                // Delete is swapped for DeleteForUser, and double-click opens EditForUser.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {

                    var gc = a as GridConfiguration;

                    gc.ColumnSetup.RemoveBy("UserTitle");

                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {

                        x.PropertyName = "DeleteForUser";
                        x.Title = "Remove";
                        return x;
                    });

                    gc.DoubleClickPropertyName = "EditForUser";

                    // Matching goes by PropertyName, which the retitle below leaves as "Edit"; the
                    // order of these two steps does not affect the match.
                    gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForUser",
                        Title = "Edit "

                    });

                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return gc;
                });

				layout.TopToolbar.ChangePropertyName("New", "NewForUser");
					
				// Sets a default sort only if the base grid form left none.
				if(layout.InitialSort == null)
					AdjustGridSort(layout);

				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
				
				layout.Label = LabelConfiguration.TextOnly("Export Maps");

				// BottomToolbar may be null here.
				if(layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");
				
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
					
                return layout;
            }
        }
        /// <summary>
        /// Gets the new for user template.
        /// </summary>
        /// <value>
        /// The new for user template.
        /// </value>
		[TemplateField]
        public string NewForUserTemplate
        {
            get
            {
				// Handlebars "with" switches to the __view context, so UserName comes from the
				// view rather than from the record.
				return "<div class='tw-info-header'>Add Export Map to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
			}
        }
        /// <summary>
        /// Gets the new state for a user.
        /// </summary>
        /// <value>
        /// New for user.
        /// </value>
        public virtual StateConfiguration NewForUser
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORUSER";
				config.LayoutCommand = "NEWFORUSERFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
            }
        }

        /// <summary>
        /// Gets the New for User Form.
        /// </summary>
        /// <value>
        /// The New for User Form.
        /// </value>
        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
				var wMap = new ParameterMap("ExportMapTitle", "ExportMapTitle");
				layout.LayoutCommand = "NEWFORUSERFORM";
                // UserID is dropped because the user comes from the surrounding context.
                layout.Items.RemoveBy("UserID");
				layout.Label.Text = "Add Export Map to User";

				// Inserted at index 0 so the header renders above every field.
				layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForUserTemplate"));

				layout.Items.ReplaceBy(x=>x.PropertyName == "ExportMapID",
                    new FieldSetConfiguration
                    {
						Label = LabelConfiguration.TextOnly("Find an existing Export Map or create a new one..."),
						Layout = FieldSetLayout.VerticalIndent,
						Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("ExportMapID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);

				// Enter triggers saving and opening a blank form for the next map.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");			
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				// Runs after the insertions and replacement, so focus reflects the final item
				// order.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Gets the edit state for a user.
        /// </summary>
        /// <value>
        /// Edit for user.
        /// </value>
        public virtual StateConfiguration EditForUser
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORUSER";
                config.LayoutCommand = "EDITFORUSERFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
            }
        }

        /// <summary>
        /// Gets the Edit for User Form.
        /// </summary>
        /// <value>
        /// The Edit for User Form.
        /// </value>
        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
				var layout = RunAdjustment(EditForm);

				layout.LayoutCommand = "EDITFORUSERFORM";
                layout.Items.RemoveBy("UserID");

				// Runs after UserID is removed, so the focus mark never lands on a removed field.
				MarkFirstFocusField(layout.Items);
				
				return layout;
            }
        }

		/// <summary>
		/// Gets the delete action for a user.
		/// </summary>
		/// <value>
		/// Delete for user.
		/// </value>
		public virtual ActionConfiguration DeleteForUser {
			get {
				// Same delete action under a new command, labelled "Remove".
				var a = RunAdjustment(Delete);
				
				a.Command = "DELETEFORUSER";
				a.Label.Text = "Remove";

				return a;
			}
		}

	}
}
