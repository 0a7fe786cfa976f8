/*
 * Builds the admin screen configuration for records that link a system message to a user and hold
 * an acknowledged date. The class describes each field through attributes, then exposes two scoped
 * sets of grid, new, edit and delete configurations: one for use under a parent system message and
 * one under a parent user. Each scoped member starts from the matching base configuration through
 * RunAdjustment and then renames commands, toolbar and menu entries, and drops the parent's own
 * field. The overrides near the end give the default columns, sort and form fields that those base
 * configurations are built from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class SystemMessageUserView : CrudViewBaseSimple<SystemMessageUser, SystemMessageUser.Full, SystemMessageUser.App, tw_SystemMessageUser, Guid>
	{
		/// <summary>
		/// Key filled with a new Guid on creation; it is hidden and disabled, so it is never typed
		/// in.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.AutoGuid)]
		[IsRequired]
		[NiceName("System Message User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid SystemMessageUserID { get; set; }
	
		/// <summary>
		/// The ForeignKey attribute pairs this Guid with the parent's Title, exposed through the
		/// SystemMessageTitle property below.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemMessage.SystemMessagePickList), Mode = PicklistMode.Picklist)]
		[ForeignKey(typeof(SystemMessage), "Title", "SystemMessageTitle", "System Message")]
		[IsRequired]
		[NiceName("System Message")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid SystemMessageID { get; set; }

		/// <summary>
		/// Display companion of SystemMessageID, used for grid text, sorting and searching in place
		/// of the raw Guid.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("System Message")]
		public string SystemMessageTitle { get; set; }

		/// <summary>
		/// Works like SystemMessageID, but against User, with its UserName shown through UserTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Picklist)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[IsRequired]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid UserID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("User")]
		public string UserTitle { get; set; }
	
		[IsRequired]
		[NiceName("Acknowledged Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
		[ManagedDateTime]
		public virtual DateTime AcknowledgedDate { get; set; }
	
		/// <summary>
		/// Audit stamps default to the current UTC time and are disabled for editing; the By fields
		/// are nullable Guids with no default.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public virtual DateTime Created { get; set; }
	
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }
	
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public virtual DateTime Modified { get; set; }
	
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
	
		/// <summary>
		/// Grid state scoped to one system message: rows come from
		/// SystemMessageUser.App.GetBySystemMessageID, matched through the SystemMessageID
		/// property. Its LayoutCommand names the layout that ForSystemMessageForm declares.
		/// </summary>
		public virtual StateConfiguration ForSystemMessage
		{
		    get
			{
				var ret = RunAdjustment(Grid);
				ret.Command = "FORSYSTEMMESSAGE";
				ret.LayoutCommand = "FORSYSTEMMESSAGEFORM";
				ret.Method = MethodConfiguration.MethodInvoke(typeof(SystemMessageUser.App), "GetBySystemMessageID");
				ret.OperatingOnTypeMatchPropertyName = "SystemMessageID";
				return ret;
			}
		}

		public virtual LayoutConfiguration ForSystemMessageForm
		{
		    get
			{
				var ret = RunAdjustment(GridForm);
				ret.LayoutCommand = "FORSYSTEMMESSAGEFORM";

				// Only grid items are changed. Menu entries are matched by PropertyName, so
				// retitling "Edit" after inserting EditForSystemMessage alters only the original
				// entry and leaves the new one alone.
				ret.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var g = a as GridConfiguration;
					// Drops the column for the property this grid is scoped by.
					g.ColumnSetup.RemoveBy("SystemMessageTitle");
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
						x =>
						{
							x.PropertyName = "DeleteForSystemMessage";
							x.Title = "Remove";
							return x;
						});
					g.DoubleClickPropertyName = "EditForSystemMessage";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
						new ContextMenuConfiguration() { PropertyName = "EditForSystemMessage", Title = "Edit " });
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
						x =>
						{
							x.Title = "Edit Relationship to ";
							return x;
						});
					return g;
				});
				// Toolbar New and Delete are pointed at the scoped variants, so the parent link is
				// kept when a row is added or removed.
				ret.TopToolbar.ChangePropertyName("New", "NewForSystemMessage");
				// The default sort is applied only when none was set already.
				if (ret.InitialSort == null) AdjustGridSort(ret);

				ret.TopToolbar.ChangePropertyName("Delete", "DeleteForSystemMessage");

				ret.Label = LabelConfiguration.TextOnly("System Message Users");
				// The Tree entry is removed only when a bottom toolbar exists.
				if (ret.BottomToolbar != null) ret.BottomToolbar.RemoveBy("Tree");

				// Focus is worked out last, so it reflects the final item list.
				ret.FocusPropertyName = FirstFocusableField(ret.Items);
				return ret;
			}
		}

		
		[TemplateField]
		public string NewForSystemMessageTemplate
		{
			get
			{
				// Handlebars-style header that shows the Title read from the __view context.
				return "<div class='tw-info-header'>Add System Message User to System Message <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// Scoped new state; its LayoutCommand names the layout that NewForSystemMessageForm
		/// declares.
		/// </summary>
		public virtual StateConfiguration NewForSystemMessage
		{
		    get
			{
				var ret = RunAdjustment(New);
				ret.Command = "NEWFORSYSTEMMESSAGE";
				ret.LayoutCommand = "NEWFORSYSTEMMESSAGEFORM";
				ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return ret;
			}
		}

		public virtual LayoutConfiguration NewForSystemMessageForm
		{
		    get
			{
				var ret = RunAdjustment(NewForm);
				var map = new ParameterMap("SystemMessageUserTitle", "SystemMessageUserTitle");
				ret.LayoutCommand = "NEWFORSYSTEMMESSAGEFORM";
				// Removes the SystemMessageID field, since the parent is fixed by this scoped
				// form.
				ret.Items.RemoveBy("SystemMessageID");
				ret.Label.Text = "Add System Message User to System Message";

				// Puts the template header first, above every other item.
				ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSystemMessageTemplate"));

				// The item for SystemMessageUserID is replaced by a full-width fieldset holding an
				// auto field for the same property, sized Anchor95.
				ret.Items.ReplaceBy(x => x.PropertyName == "SystemMessageUserID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing System Message User or create a new one..."),
						Layout = FieldSetLayout.Columns12,
						Items = new List<LayoutFieldConfiguration>() {
								FieldConfiguration
								   .Auto("SystemMessageUserID")
								   .WithSize(SizeConfiguration.Anchor95) }
					});

				// Renames the save-and-continue button to save-and-new and binds Enter to it.
				ret.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				ret.TopToolbar.SetEnter("SaveNewAndNew");

				ret.FocusPropertyName = FirstFocusableField(ret.Items);
				return ret;
			}
		}


		/// <summary>
		/// Scoped edit state, paired with EditForSystemMessageForm by its LayoutCommand.
		/// </summary>
		public virtual StateConfiguration EditForSystemMessage
		{
		    get
			{
				var ret = RunAdjustment(Edit);
				ret.Command = "EDITFORSYSTEMMESSAGE";
				ret.LayoutCommand = "EDITFORSYSTEMMESSAGEFORM";
				ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return ret;
			}
		}

		public virtual LayoutConfiguration EditForSystemMessageForm
		{
		    get
			{
				var ret = RunAdjustment(EditForm);
				ret.LayoutCommand = "EDITFORSYSTEMMESSAGEFORM";
				// The parent link is removed here as well. Focus is then set through
				// MarkFirstFocusField instead of FocusPropertyName.
				ret.Items.RemoveBy("SystemMessageID");
				MarkFirstFocusField(ret.Items);
				return ret;
			}
		}

		/// <summary>
		/// Scoped delete action, shown to the user as Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForSystemMessage
		{
			get
			{
				var ret = RunAdjustment(Delete);
				ret.Command = "DELETEFORSYSTEMMESSAGE";
				ret.Label.Text = "Remove";
				return ret;
			}
		}

		/// <summary>
		/// Matches ForSystemMessage, but scoped to a user: rows come from GetByUserID and are
		/// matched on UserID.
		/// </summary>
		public virtual StateConfiguration ForUser
		{
		    get
			{
				var ret = RunAdjustment(Grid);
				ret.Command = "FORUSER";
				ret.LayoutCommand = "FORUSERFORM";
				ret.Method = MethodConfiguration.MethodInvoke(typeof(SystemMessageUser.App), "GetByUserID");
				ret.OperatingOnTypeMatchPropertyName = "UserID";
				return ret;
			}
		}

		/// <summary>
		/// Matches ForSystemMessageForm, but the UserTitle column is removed and the menu,
		/// double-click and toolbar point at the ForUser commands.
		/// </summary>
		public virtual LayoutConfiguration ForUserForm
		{
		    get
			{
				var ret = RunAdjustment(GridForm);
				ret.LayoutCommand = "FORUSERFORM";

				ret.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("UserTitle");
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
						x =>
						{
							x.PropertyName = "DeleteForUser";
							x.Title = "Remove";
							return x;
						});
					g.DoubleClickPropertyName = "EditForUser";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
						new ContextMenuConfiguration() { PropertyName = "EditForUser", Title = "Edit " });
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
						x =>
						{
							x.Title = "Edit Relationship to ";
							return x;
						});
					return g;
				});
				ret.TopToolbar.ChangePropertyName("New", "NewForUser");
				if (ret.InitialSort == null) AdjustGridSort(ret);

				ret.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");

				ret.Label = LabelConfiguration.TextOnly("System Message Users");
				if (ret.BottomToolbar != null) ret.BottomToolbar.RemoveBy("Tree");

				ret.FocusPropertyName = FirstFocusableField(ret.Items);
				return ret;
			}
		}

		
		[TemplateField]
		public string NewForUserTemplate
		{
			get
			{
				// Header that shows the UserName read from the __view context.
				return "<div class='tw-info-header'>Add System Message User to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForUser
		{
		    get
			{
				var ret = RunAdjustment(New);
				ret.Command = "NEWFORUSER";
				ret.LayoutCommand = "NEWFORUSERFORM";
				ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return ret;
			}
		}

		/// <summary>
		/// Matches NewForSystemMessageForm, but the UserID field is removed instead.
		/// </summary>
		public virtual LayoutConfiguration NewForUserForm
		{
		    get
			{
				var ret = RunAdjustment(NewForm);
				var map = new ParameterMap("SystemMessageUserTitle", "SystemMessageUserTitle");
				ret.LayoutCommand = "NEWFORUSERFORM";
				ret.Items.RemoveBy("UserID");
				ret.Label.Text = "Add System Message User to User";

				ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));

				ret.Items.ReplaceBy(x => x.PropertyName == "SystemMessageUserID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing System Message User or create a new one..."),
						Layout = FieldSetLayout.Columns12,
						Items = new List<LayoutFieldConfiguration>() {
								FieldConfiguration
								   .Auto("SystemMessageUserID")
								   .WithSize(SizeConfiguration.Anchor95) }
					});

				ret.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				ret.TopToolbar.SetEnter("SaveNewAndNew");

				ret.FocusPropertyName = FirstFocusableField(ret.Items);
				return ret;
			}
		}


		public virtual StateConfiguration EditForUser
		{
		    get
			{
				var ret = RunAdjustment(Edit);
				ret.Command = "EDITFORUSER";
				ret.LayoutCommand = "EDITFORUSERFORM";
				ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return ret;
			}
		}

		/// <summary>
		/// Matches EditForSystemMessageForm, but the UserID field is removed.
		/// </summary>
		public virtual LayoutConfiguration EditForUserForm
		{
		    get
			{
				var ret = RunAdjustment(EditForm);
				ret.LayoutCommand = "EDITFORUSERFORM";
				ret.Items.RemoveBy("UserID");
				MarkFirstFocusField(ret.Items);
				return ret;
			}
		}

		public virtual ActionConfiguration DeleteForUser
		{
			get
			{
				var ret = RunAdjustment(Delete);
				ret.Command = "DELETEFORUSER";
				ret.Label.Text = "Remove";
				return ret;
			}
		}

		/// <summary>
		/// Each entry pairs a property with a number: the three Guid columns get 0 and the two
		/// title columns and the date get 120.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList(){
                    { "SystemMessageUserID", 0 },
                    { "SystemMessageTitle", 120 },
                    { "SystemMessageID", 0 },
                    { "UserTitle", 120 },
                    { "UserID", 0 },
                    { "AcknowledgedDate", 120 }
                };
			}
		}

		public override string GridLabelText { get { return "System Message Users"; } }
		/// <summary>
		/// Rows are sorted by message title when no other sort is given.
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "SystemMessageTitle" }; } }
		public override string EditFormTitle { get { return "Edit System Message User"; } }

		/// <summary>
		/// Edit fields start from the new-form items, taking OverrideNewFormItems when it is not
		/// null and otherwise the adjusted NewFormFields, and then add a modifiable fieldset keyed
		/// on SystemMessageUserID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				ret.Add(GetModifiableFieldset("SystemMessageUserID"));
				return ret;
			}
		}

		/// <summary>
		/// Adds audit and title fields to the new-form list, skipping any already present. With the
		/// array below, ["SystemMessageUserID"] grows to seven names: the key, Created, CreatedBy,
		/// Modified, ModifiedBy, SystemMessageTitle and UserTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				string[] ret = NewFormAdditionalDataFields;

				var list = ret.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("SystemMessageTitle")) list.Add("SystemMessageTitle");
				if (!list.Contains("UserTitle")) list.Add("UserTitle");

				ret = list.ToArray();
				return ret;
			}
		}

		public override string NewFormTitle { get { return "Add System Message User"; } }

		/// <summary>
		/// Both parent keys and the acknowledged date are entered on create; the scoped new forms
		/// remove one of the two keys.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("SystemMessageID"),
					FieldConfiguration.Auto("UserID"),
					FieldConfiguration.Auto("AcknowledgedDate")
				};
			}
		}

		/// <summary>
		/// The key travels with the form as extra data and is not laid out as a field.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] { "SystemMessageUserID" };
			}
		}
	}
}
