using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Data.Linq;
using System;

// WARNING: GENERATED FILE. Do not edit.

namespace Galsanex.Platform.Application.Views
{
	public class ReportParameterTemplateView : CrudViewBaseSimple<ReportParameterTemplate, ReportParameterTemplate.Full, ReportParameterTemplate.App, tw_ReportParameterTemplate, Guid>
	{
		[DataField]
		[Sortable]
		[Searchable]
		public string ReportName { get; set; }
		[DataField]
		public string NewUserTitle { get; set; }
		[DataField]
		[NiceName("New User")]
		[ForeignKey(typeof(User), "UserName", "NewUserTitle", "New User")]
		[PicklistField(PicklistName = typeof(AdminUsersPickList), Mode = PicklistMode.Able)]
		public Guid NewUserID { get; set; }
		[DataField]
		[NiceName("Title for Copied Report")]
		public string NewTitle { get; set; }
		[DataField]
		[Searchable]
		public string ReportParameterTemplateTitleLower { get; set; }
		public StateConfiguration GridCurrentUser
		{
			get
			{
				var state = Grid;
				state.Command = "GridCurrentUser";
				state.LayoutCommand = "GridCurrentUserForm";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "GetForCurrentUserGrid");
				state.SecureWith = null;
				return state;
			}
		}
		public StateConfiguration Copy
		{
			get
			{
				return
					new StateConfiguration()
					{
						Command = "Copy",
						LayoutCommand = "CopyForm",
						Label = LabelConfiguration.TextAndIcon("Copy Template", "tw-icon-copy"),

						Method = MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "GetForCopy"),
						Selection = SelectionConfiguration.RequiredAndEnableOn()
					}
				;
			}
		}
		public ActionConfiguration DoCopy
		{
			get
			{
				return
					new ActionConfiguration()
					{
						Command = "DoCopy",
						Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-saveandclose"),
						Method = MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "Copy"),
						Close = true,
						Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
						ResetDirty = true,
						OperatingOnTypes = new List<Type>() { typeof(ReportParameterTemplate.App) },
						CausesDataChange = true
					}
				;
			}
		}
		public LayoutConfiguration GridCurrentUserForm
		{
			get
			{
				LayoutConfiguration f = GridForm;
				f.LayoutCommand = "GridCurrentUserForm";
				f.Label = LabelConfiguration.TextOnly("My Report Parameters");
				f.Items.GetFirstGrid().ColumnSetup.RemoveBy("UserTitle");
				f.TopToolbar.RemoveBy("UserID");
				return f;
			}
		}
		public LayoutConfiguration CopyForm
		{
			get
			{
				return
					new FormConfiguration()
					{
						LayoutCommand = "CopyForm",
						DataFields = new List<string>()
							{
								"ReportParameterTemplateID",
								"Title",
								"ReportType",
								"ReportName",
								"UserID",
								"UserTitle",
								"NewUserID",
								"NewUserTitle",
								"NewTitle",
							},
						Label = LabelConfiguration.TextOnly("Copy {{UserTitle}}'s Template for {{ReportName}}"),
						TopToolbar = new List<ToolbarItemConfiguration>()
							{
								ToolbarItemConfiguration.Action("Close"),
								ToolbarItemConfiguration.Action("DoCopy"),
							},
						Items = new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto("NewUserID"),
								FieldConfiguration.Auto("NewTitle"),
							}
						
					}
				;
			}
		}
		public override MethodConfiguration GridMethodConfiguration
		{
			get { return MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "SearchFull"); }
		}
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.DataFields.Add("ReportName");
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AdminUsersPickList), "UserID", Common.Admin.Views.PrimitiveType.Guid, "User", 10, true));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AllReportsPickList), "ReportType", Common.Admin.Views.PrimitiveType.String, "Report", 10, true));
			layout.Label = LabelConfiguration.TextOnly("All Report Parameters");
			layout.Items = new List<LayoutFieldConfiguration>()
			{
				new GridConfiguration()
				{
					DoubleClickPropertyName = "Edit",
					ColumnSetup = new List<GridColumnConfiguration>()
					{
						 GridColumnConfiguration.Simple("ReportParameterTemplateID", 0),
						 GridColumnConfiguration.Simple("Title", 100),
						 GridColumnConfiguration.Simple("ReportParameterTemplateTitleLower", 0),
						 GridColumnConfiguration.Simple("ReportType", 0),
						 GridColumnConfiguration.Simple("ReportName", 100),
						 GridColumnConfiguration.Simple("UserTitle", 100),
						 GridColumnConfiguration.Simple("UserID", 0),
					}
				}
			};
			return layout;
		}

		public override MethodConfiguration EditMethodConfiguration
		{
			get { return MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "GetForCopy"); }
		}
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			layout.Items.RemoveBy("Changes");
			layout.Items.InsertAfter("IsPublic", FieldConfiguration.TemplateField("{{Changes}}"));
			layout.Items.RemoveBy("IsPublic");
			var mapping = new ParameterMap("ReportParameterTemplateID", "ParentID");
			if (!string.IsNullOrEmpty("Title"))
				mapping.AddTo("Title", "ParentTitle");
			layout.DataFields.Add("ReportName");
			layout.Items = new List<LayoutFieldConfiguration>()
			{
				FieldConfiguration.Auto("Title"),
			 	FieldConfiguration.TemplateField("<h4>Report Type</h4>{{ReportName}}"),
			 	FieldConfiguration.TemplateField("<h4>User</h4>{{UserTitle}}"),
			 	Common.Admin.Views.CrudViewBase<ReportParameterTemplate, ReportParameterTemplate.Full, ReportParameterTemplate.App, tw_ReportParameterTemplate>.GetModifiableFieldset("ReportParameterTemplateID")
			};
			return layout;
		}
		/*
		* Subclass Stubs
		*/
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.RowID)]
		[IsRequired]
		[NiceName("Report Parameter Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid ReportParameterTemplateID { get; set; }

		[IsRequired]
		[StringLength(1000)]
		[NiceName("Report Type")]
		[Sortable]
		[Searchable]
		[DataField]
		[DoNotEncode]
		[NewValue("")]
		public virtual string ReportType { get; set; }

		[IsRequired]
		[StringLength(100)]
		[NiceName("Title")]
		[Sortable]
		[Searchable]
		[DataField]
		[DoNotEncode]
		[NewValue("")]
		public virtual string Title { get; set; }

		[NiceName("User")]
		[IsRequired]
		[DataField]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[PicklistField(PicklistName= typeof(User.UserPickList), Mode = PicklistMode.Able )]		[Sortable]
		[DoNotEncode]
		public virtual Guid UserID { get; set; }

		[DataField]
		[Searchable]
		[NiceName("User")]
		[Sortable]
		public string UserTitle { get; set; }

		[NiceName("Is Public")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool IsPublic { get; set; }

		[NiceName("Changes")]
		[IsRequired]
		[Searchable]
		[DataField]
		[IsTextArea]
		[DoNotEncode]
		[NewValue("")]
		public virtual string Changes { get; set; }

		[NiceName("Created")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[Disabled]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Disabled]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? CreatedBy { get; set; }

		[NiceName("Modified")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[Disabled]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Disabled]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ModifiedBy { get; set; }

		/*
		* Override ForUser* Subclass Stubs
		*/

		public virtual StateConfiguration ForUser
		{
			get
			{
				var state = RunAdjustment(Grid);

				state.Command = "FORUSER";
				state.LayoutCommand = "FORUSERFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ReportParameterTemplate.App), "GetByUserID");
				state.OperatingOnTypeMatchPropertyName = "UserID";
				return state;
			}
		}

		public virtual LayoutConfiguration ForUserForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORUSERFORM";
				form.Items.ChangeBy(a => a is GridConfiguration,
					a =>
					{
					var grid = (GridConfiguration)a;
						grid.ColumnSetup.RemoveBy("UserTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
						x =>
						{
							x.PropertyName = "DeleteForUser";
						x.Title = "Remove";
						return x;
						});
					grid.DoubleClickPropertyName = "EditForUser";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
					{
						PropertyName = "EditForUser",
						Title = "Edit "
					});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
						x =>
						{
						x.Title = "Edit Relationship to ";
						return x;
						});
						return grid;
					});
				form.TopToolbar.ChangePropertyName("New", "NewForUser");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
				form.Label = LabelConfiguration.TextOnly("Report Parameter Templates");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/*
		* ForUser* Subclass Stubs
		*/

		[TemplateField]
		public string NewForUserTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Report Parameter Template to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForUser
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFORUSER";
				state.LayoutCommand = "NEWFORUSERFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForUserForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				ParameterMap parameters = new ParameterMap("ReportParameterTemplateTitle", "ReportParameterTemplateTitle");
				form.LayoutCommand = "NEWFORUSERFORM";
				form.Items.RemoveBy("UserID");
				form.Label.Text = "Add Report Parameter Template to User";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "ReportParameterTemplateID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Report Parameter Template or create a new one..."),
						Layout = FieldSetLayout.Table2Across,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("ReportParameterTemplateID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual StateConfiguration EditForUser
		{
			get
			{
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORUSER";
				state.LayoutCommand = "EDITFORUSERFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}

		public virtual LayoutConfiguration EditForUserForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORUSERFORM";
				form.Items.RemoveBy("UserID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual ActionConfiguration DeleteForUser
		{
			get
			{
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORUSER";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/*
		* Things we need for the Form
		*/

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList gc = new FastColumnList();
					gc.Add("Title", 240);
					gc.Add("ReportParameterTemplateID", 0);
					gc.Add("ReportType", 120);
					gc.Add("UserTitle", 120);
					gc.Add("UserID", 0);
					gc.Add("IsPublic", 72);
					gc.Add("Changes", 120);
				return gc;
			}
		}

		public override string GridLabelText
		{
			get { return "Report Parameter Templates"; }
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get
			{

				return "Edit Report Parameter Template: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(GetModifiableFieldset("ReportParameterTemplateID"));
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var additionalDataFields = NewFormAdditionalDataFields;
				var additionalDataFieldList = additionalDataFields.ToList();
				if (!additionalDataFieldList.Contains("Created"))
					additionalDataFieldList.Add("Created");
				if (!additionalDataFieldList.Contains("CreatedBy"))
					additionalDataFieldList.Add("CreatedBy");
				if (!additionalDataFieldList.Contains("Modified"))
					additionalDataFieldList.Add("Modified");
				if (!additionalDataFieldList.Contains("ModifiedBy"))
					additionalDataFieldList.Add("ModifiedBy");
				if (!additionalDataFieldList.Contains("UserTitle"))
					additionalDataFieldList.Add("UserTitle");
				additionalDataFields = additionalDataFieldList.ToArray();
				return additionalDataFields;
			}
		}


		public override string NewFormTitle
		{
			get { return "Add Report Parameter Template"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("ReportType"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("UserID"),
					FieldConfiguration.Auto("IsPublic"),
					FieldConfiguration.Auto("Changes"),
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get { return new string[] { "ReportParameterTemplateID" }; }
		}

	}
}
