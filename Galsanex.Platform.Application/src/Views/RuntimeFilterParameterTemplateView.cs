/*
 * Describes the admin screens for runtime filter parameter template records. Attributes on the
 * properties mark which fields are keys, required, sortable, searchable or read-only, and give
 * their defaults. Each configuration property starts from a copy of a base state (Grid, GridForm,
 * New, NewForm, Edit, EditForm or Delete) made by RunAdjustment, then changes it for records shown
 * inside a user or a filter. A state's LayoutCommand names the layout whose LayoutCommand has the
 * same value, for example FORUSER with FORUSERFORM. The edit form reuses the new form's fields and
 * data field list and adds to them.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using System.Linq.Expressions;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    
    
	/// <summary>
	/// The last type argument, Guid, matches the type of RuntimeFilterParameterTemplateID, the
	/// property marked as primary key.
	/// </summary>
	public  class  RuntimeFilterParameterTemplateView : CrudViewBaseSimple <RuntimeFilterParameterTemplate, RuntimeFilterParameterTemplate.Full, RuntimeFilterParameterTemplate.App, Galsanex.Platform.Application.Data.tw_RuntimeFilterParameterTemplate, System.Guid>
	{
		/// <summary>
		/// New records get a fresh Guid. The key is hidden and disabled, so users never type it,
		/// but it still travels as data through the new and edit forms' additional data fields.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Runtime Filter Parameter Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid RuntimeFilterParameterTemplateID { get; set; }
		
		/// <summary>
		/// Picked from the filter picklist. The ForeignKey attribute pairs Filter's Title with the
		/// FilterTitle property below, which grids and searches use in place of the raw Guid.
		/// </summary>
		[PicklistField(PicklistName=typeof(Filter.FilterPickList), Mode=PicklistMode.ModifyOnly)]
		[ForeignKey(typeof(Filter), "Title", "FilterTitle", "Filter")]
		[IsRequired]
		[NiceName("Filter")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid FilterID { get; set; }
		
		/// <summary>
		/// Display-only partner of FilterID. It is not virtual and not required, and it is added to
		/// the edit form's data fields so the title arrives with the record.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Filter")]
		public string FilterTitle { get; set; }
		
		/// <summary>
		/// Limited to 100 characters and empty on a new record. It is also the key for the grid's
		/// first sort.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title { get; set; }
		
		/// <summary>
		/// Required, yet a new record starts with an empty string. It is shown as a multi-line text
		/// area.
		/// </summary>
		[IsRequired]
		[NiceName("Changes")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual string Changes { get; set; }
		
		/// <summary>
		/// New templates start as public. BoolDisplay shows true and false as Yes and No, and
		/// "unknown" for a missing value.
		/// </summary>
		[IsRequired]
		[NiceName("Is Public")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool IsPublic { get; set; }
		
		/// <summary>
		/// Works the same way as FilterID, using the user picklist and pairing User's UserName with
		/// UserTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(User.UserPickList), Mode=PicklistMode.ModifyOnly)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[IsRequired]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid UserID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("User")]
		public string UserTitle { get; set; }
		
		/// <summary>
		/// Set to the current time on a new record and disabled in forms. Created, CreatedBy,
		/// Modified and ModifiedBy are left out of NewFormFields and reach the edit form only as
		/// additional data fields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable and not required, so a record can exist without a creator id.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
		
		#region ForUser view cfg...
		/// <summary>
		/// Grid of templates that belong to one user. Rows come from GetByUserID on the App type,
		/// and OperatingOnTypeMatchPropertyName ties the list to the owning record through UserID.
		/// </summary>
		public virtual StateConfiguration ForUser {
					get {
						StateConfiguration cfg = RunAdjustment(this.Grid);
						cfg.Command = "FORUSER";
						cfg.LayoutCommand = "FORUSERFORM";
						cfg.Method = MethodConfiguration.MethodInvoke(typeof(RuntimeFilterParameterTemplate.App), "GetByUserID");
						cfg.OperatingOnTypeMatchPropertyName = "UserID";
						return cfg;
					}
		}
		public virtual LayoutConfiguration ForUserForm {
					get {
						LayoutConfiguration cfg = RunAdjustment(this.GridForm);
						cfg.LayoutCommand = "FORUSERFORM";
						// Reworks the grid item inside the layout. UserTitle is dropped because
						// every row has the same user. Delete becomes DeleteForUser with the title
						// "Remove", and a double-click opens EditForUser. EditForUser is inserted
						// after Edit before Edit is retitled; the retitle matches on the exact
						// PropertyName "Edit", so it leaves the new entry alone.
						cfg.Items.ChangeBy(a => a is GridConfiguration, a => {
							GridConfiguration gc = a as GridConfiguration;
							gc.ColumnSetup.RemoveBy("UserTitle");
							gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
								x.PropertyName = "DeleteForUser";
								x.Title = "Remove";
                                return x;
							});
							gc.DoubleClickPropertyName = "EditForUser";
							gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForUser", Title = "Edit " });
							gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
								x.Title = "Edit Relationship to ";
								return x;
							});
							return gc;
						});
						// The New and Delete buttons on the toolbar go to the user-scoped states.
						// The default sort is applied only when the base layout has no initial
						// sort.
						cfg.TopToolbar.ChangePropertyName("New", "NewForUser");
						if (cfg.InitialSort == null) AdjustGridSort(cfg);
						cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
						cfg.Label = LabelConfiguration.TextOnly("Runtime Filter Parameter Templates");
						// The bottom toolbar may be missing, so it is checked before the Tree item
						// is removed.
						if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");
						cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
						return cfg;
					}
		}
		#endregion
		
		    #region ForUser New view cfg...
			/// <summary>
			/// Header HTML for the add form. The {{#with __view}} block takes UserName from the
			/// __view object that is in scope when the template is rendered.
			/// </summary>
			[TemplateField]
			public string NewForUserTemplate { get { return "<div class='tw-info-header'>Add Runtime Filter Parameter Template to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>"; } }
			 
			/// <summary>
			/// Same as New, with its own command, a link to NEWFORUSERFORM, and an add icon with no
			/// text.
			/// </summary>
			public virtual StateConfiguration NewForUser {
						get {
							StateConfiguration cfg = RunAdjustment(this.New);
							cfg.Command = "NEWFORUSER";
							cfg.LayoutCommand = "NEWFORUSERFORM";
							cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
							return cfg;
						}
			}
			public virtual LayoutConfiguration NewForUserForm {
						get {
							LayoutConfiguration cfg = RunAdjustment(this.NewForm);
							var newTitlesMap = new ParameterMap("RuntimeFilterParameterTemplateTitle", "RuntimeFilterParameterTemplateTitle");
							cfg.LayoutCommand = "NEWFORUSERFORM";
							// The user comes from the surrounding view, so the UserID picker is
							// removed and the header template at position 0 names the user.
							cfg.Items.RemoveBy("UserID");
							cfg.Label.Text = "Add Runtime Filter Parameter Template to User";
							cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
							
							// Replaces the item whose PropertyName is
							// RuntimeFilterParameterTemplateID with a form-row fieldset. The
							// fieldset holds the same auto field sized to Anchor95, under a label
							// that invites finding or creating a template.
							cfg.Items.ReplaceBy(x => x.PropertyName == "RuntimeFilterParameterTemplateID", new FieldSetConfiguration{ Label = LabelConfiguration.TextOnly("Find an existing Runtime Filter Parameter Template or create a new one..."), Layout = FieldSetLayout.FormRow, Items = new List<LayoutFieldConfiguration>{ FieldConfiguration.Auto("RuntimeFilterParameterTemplateID").WithSize(SizeConfiguration.Anchor95) } });
							// Save-and-continue becomes save-and-new, and Enter triggers it, so
							// several templates can be added one after another.
							cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
							cfg.TopToolbar.SetEnter("SaveNewAndNew");
							cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
							return cfg;
						}
			}
			#endregion
		    #region ForUser Edit view cfg...
			/// <summary>
			/// Edit state linked to EDITFORUSERFORM, with an edit icon and no label text.
			/// </summary>
			public virtual StateConfiguration EditForUser {
						get {
							StateConfiguration cfg = RunAdjustment(this.Edit);
							cfg.Command = "EDITFORUSER";
							cfg.LayoutCommand = "EDITFORUSERFORM";
							cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
							return cfg;
						}
			}
			public virtual LayoutConfiguration EditForUserForm {
						get {
							// Copies the edit form without the UserID field, then uses
							// MarkFirstFocusField where the other layouts use FirstFocusableField.
							LayoutConfiguration cfg = RunAdjustment(this.EditForm);
							cfg.LayoutCommand = "EDITFORUSERFORM";
							cfg.Items.RemoveBy("UserID");
							MarkFirstFocusField(cfg.Items);
							return cfg;
						}
			}
			#endregion
		/// <summary>
		/// The same delete action under its own command, with the label "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForUser {
					get {
						ActionConfiguration cfg = RunAdjustment(this.Delete);
						cfg.Command = "DELETEFORUSER";
						cfg.Label.Text = "Remove";
						return cfg;
					}
		}
		
		#region ForFilter view cfg...
		/// <summary>
		/// Mirrors ForUser for one filter. Rows come from GetByFilterID and are matched on
		/// FilterID.
		/// </summary>
		public virtual StateConfiguration ForFilter {
					get {
						StateConfiguration cfg = RunAdjustment(this.Grid);
						cfg.Command = "FORFILTER";
						cfg.LayoutCommand = "FORFILTERFORM";
						cfg.Method = MethodConfiguration.MethodInvoke(typeof(RuntimeFilterParameterTemplate.App), "GetByFilterID");
						cfg.OperatingOnTypeMatchPropertyName = "FilterID";
						return cfg;
					}
		}
		public virtual LayoutConfiguration ForFilterForm {
					get {
						LayoutConfiguration cfg = RunAdjustment(this.GridForm);
						cfg.LayoutCommand = "FORFILTERFORM";
						// Same grid changes as ForUserForm, but FilterTitle is dropped and the
						// menu entries point to the filter-scoped states.
						cfg.Items.ChangeBy(a => a is GridConfiguration, a => {
							GridConfiguration gc = a as GridConfiguration;
							gc.ColumnSetup.RemoveBy("FilterTitle");
							gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
								x.PropertyName = "DeleteForFilter";
								x.Title = "Remove";
                                return x;
							});
							gc.DoubleClickPropertyName = "EditForFilter";
							gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForFilter", Title = "Edit " });
							gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
								x.Title = "Edit Relationship to ";
								return x;
							});
							return gc;
						});
						cfg.TopToolbar.ChangePropertyName("New", "NewForFilter");
						if (cfg.InitialSort == null) AdjustGridSort(cfg);
						cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForFilter");
						cfg.Label = LabelConfiguration.TextOnly("Runtime Filter Parameter Templates");
						if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");
						cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
						return cfg;
					}
		}
		#endregion
		
		    #region ForFilter New view cfg...
			/// <summary>
			/// Here the header reads Title from __view, which is the owning filter's title.
			/// </summary>
			[TemplateField]
			public string NewForFilterTemplate { get { return "<div class='tw-info-header'>Add Runtime Filter Parameter Template to Filter <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
			 
			/// <summary>
			/// Same as NewForUser, but linked to NEWFORFILTERFORM.
			/// </summary>
			public virtual StateConfiguration NewForFilter {
						get {
							StateConfiguration cfg = RunAdjustment(this.New);
							cfg.Command = "NEWFORFILTER";
							cfg.LayoutCommand = "NEWFORFILTERFORM";
							cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
							return cfg;
						}
			}
			public virtual LayoutConfiguration NewForFilterForm {
						get {
							// Same steps as NewForUserForm, but FilterID is removed instead of
							// UserID and the filter header is inserted.
							LayoutConfiguration cfg = RunAdjustment(this.NewForm);
							var newTitlesMap = new ParameterMap("RuntimeFilterParameterTemplateTitle", "RuntimeFilterParameterTemplateTitle");
							cfg.LayoutCommand = "NEWFORFILTERFORM";
							cfg.Items.RemoveBy("FilterID");
							cfg.Label.Text = "Add Runtime Filter Parameter Template to Filter";
							cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFilterTemplate"));
							
							cfg.Items.ReplaceBy(x => x.PropertyName == "RuntimeFilterParameterTemplateID", new FieldSetConfiguration{ Label = LabelConfiguration.TextOnly("Find an existing Runtime Filter Parameter Template or create a new one..."), Layout = FieldSetLayout.FormRow, Items = new List<LayoutFieldConfiguration>{ FieldConfiguration.Auto("RuntimeFilterParameterTemplateID").WithSize(SizeConfiguration.Anchor95) } });
							cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
							cfg.TopToolbar.SetEnter("SaveNewAndNew");
							cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
							return cfg;
						}
			}
			#endregion
		    #region ForFilter Edit view cfg...
			/// <summary>
			/// Edit state linked to EDITFORFILTERFORM.
			/// </summary>
			public virtual StateConfiguration EditForFilter {
						get {
							StateConfiguration cfg = RunAdjustment(this.Edit);
							cfg.Command = "EDITFORFILTER";
							cfg.LayoutCommand = "EDITFORFILTERFORM";
							cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
							return cfg;
						}
			}
			public virtual LayoutConfiguration EditForFilterForm {
						get {
							// Removes the FilterID picker from the edit form, as EditForUserForm
							// does for UserID.
							LayoutConfiguration cfg = RunAdjustment(this.EditForm);
							cfg.LayoutCommand = "EDITFORFILTERFORM";
							cfg.Items.RemoveBy("FilterID");
							MarkFirstFocusField(cfg.Items);
							return cfg;
						}
			}
			#endregion
		/// <summary>
		/// Delete action used by the filter grid's Remove entries.
		/// </summary>
		public virtual ActionConfiguration DeleteForFilter {
					get {
						ActionConfiguration cfg = RunAdjustment(this.Delete);
						cfg.Command = "DELETEFORFILTER";
						cfg.Label.Text = "Remove";
						return cfg;
					}
		}
		
		/// <summary>
		/// Each id column has width 0 and comes right after its display column (Title, FilterTitle,
		/// UserTitle). The cast relies on a conversion from FastColumnList to a list.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList fastCols = new FastColumnList();
				fastCols.Add("Title", 240);
				fastCols.Add("RuntimeFilterParameterTemplateID",0);
				fastCols.Add("FilterTitle", 120);
				fastCols.Add("FilterID",0);
				fastCols.Add("Changes", 120);
				fastCols.Add("IsPublic", 72);
				fastCols.Add("UserTitle", 120);
				fastCols.Add("UserID",0);
				return (List<GridColumnConfiguration>)fastCols;
			}
		}

		public override string GridLabelText { get { return "Runtime Filter Parameter Templates"; } }
		/// <summary>
		/// Grids without their own sort show templates by Title, A to Z. A new SortBy is built on
		/// each call.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get{
				return new SortBy{ PropertyName="Title", Direction = SortDirection.Ascending };
}
		}

		public override string EditFormTitle { get { return "Edit Runtime Filter Parameter Template: {{Title}}"; } }
		/// <summary>
		/// Fields come from OverrideNewFormItems when it is non-null, or else from
		/// AdjustNewFormItems applied to NewFormFields. The key's modifiable fieldset is then added
		/// at the end.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
			{
				get {
				  var fields = OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
			      fields.Add(GetModifiableFieldset("RuntimeFilterParameterTemplateID"));
			      return fields;
				}
			}

		/// <summary>
		/// Adds the audit and display-title fields to the new form's list, skipping any already
		/// there. With the base list {"RuntimeFilterParameterTemplateID"}, the result has seven
		/// entries: the key, Created, CreatedBy, Modified, ModifiedBy, FilterTitle and UserTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
			{
				get {
					string[] fields = this.NewFormAdditionalDataFields;
					List<string> fieldsList = fields.ToList();
if (!fieldsList.Contains("Created")) fieldsList.Add("Created");
if (!fieldsList.Contains("CreatedBy")) fieldsList.Add("CreatedBy");
if (!fieldsList.Contains("Modified")) fieldsList.Add("Modified");
if (!fieldsList.Contains("ModifiedBy")) fieldsList.Add("ModifiedBy");
if (!fieldsList.Contains("FilterTitle")) fieldsList.Add("FilterTitle");
if (!fieldsList.Contains("UserTitle")) fieldsList.Add("UserTitle");

					fields = fieldsList.ToArray();
					return fields;
				}
			}

		public override string NewFormTitle { get { return "Add Runtime Filter Parameter Template"; } }
		/// <summary>
		/// Returns a new list on each call with five editable fields in display order. The ForUser
		/// and ForFilter new forms then remove UserID or FilterID from it.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
			{
				get {
			      return new List<LayoutFieldConfiguration>{
			      FieldConfiguration.Auto("FilterID")
			      ,FieldConfiguration.Auto("Title")
			      ,FieldConfiguration.Auto("Changes")
			      ,FieldConfiguration.Auto("IsPublic")
			      ,FieldConfiguration.Auto("UserID")
			      };
			
				}
			}

		/// <summary>
		/// The key is not a visible field, so it is sent only as extra data. This lets the default
		/// NewGuid value be saved with the record.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
			{
				get {
					return new string[]{"RuntimeFilterParameterTemplateID"};

				}
			}
		

	}
}
