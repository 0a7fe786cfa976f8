/*
 * Defines the admin CRUD view for lead contract payment schedule items. The attributes on each
 * property tell the generic grid and forms how to show, default, sort and validate that field. The
 * "For…" members take the base Grid, GridForm, New, NewForm, Edit, EditForm and Delete
 * configurations, pass them through RunAdjustment, and point their commands and toolbar or menu
 * entries at each other, giving a grid of the items that belong to one parent schedule. The edit
 * form's fields and extra data fields are built from the new form's, so a change to the new form
 * also reaches the edit form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public class LeadContractPaymentScheduleItemView : CrudViewBaseSimple<LeadContractPaymentScheduleItem, LeadContractPaymentScheduleItem.Full, LeadContractPaymentScheduleItem.App, tw_LeadContractPaymentScheduleItem, Guid>
	{

		#region Property Setters

		public override string GridInitialSortProperty { get { return "DueDate"; } }

		
		/// <summary>
		/// The key gets a fresh GUID when an item is created and is hidden and disabled, so users
		/// can never type or change it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGUID)]
		[IsRequired]
		[NiceName("Lead Contract Payment Schedule Item")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid LeadContractPaymentScheduleItemID { get; set; }
		
		/// <summary>
		/// Offers the parent schedules as picklist options and links this ID to the schedule's
		/// Title, which is shown through LeadContractPaymentScheduleTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadContractPaymentSchedule.LeadContractPaymentSchedulePickList), Mode = PicklistMode.Options)]
		[ForeignKey(typeof(LeadContractPaymentSchedule), "Title", "LeadContractPaymentScheduleTitle", "Lead Contract Payment Schedule")]
		[IsRequired]
		[NiceName("Lead Contract Payment Schedule")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadContractPaymentScheduleID { get; set; }
		
		/// <summary>
		/// A display-only companion of the foreign key, unlike the virtual properties around it;
		/// the schedule-scoped grid removes it because the parent is already known there.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Contract Payment Schedule")]
		public string LeadContractPaymentScheduleTitle { get; set; }

		
		/// <summary>
		/// The due date is kept as a string of up to 50 characters, starts empty on new items, and
		/// is shown in the grid with an m/d/Y date template.
		/// </summary>
		[ManagedDate]
		[TemplateColumnDisplay(TemplateText = "{{date DueDate \"m/d/Y\"}}")]
		[IsRequired]
		[NiceName("Due Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual string DueDate { get; set; }
		
		/// <summary>
		/// The audit fields are all disabled; Created and Modified default to the current time,
		/// while the "By" fields are nullable and have no default.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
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
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// Nullable and not marked required, so an item may be saved without a percentage.
		/// </summary>
		[NiceName("Percentage")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? Percentage { get; set; }

		#endregion

#region DefinableMembers

		/// <summary>
		/// Placed at the top of NewForLeadContractPaymentScheduleForm; it reads Title from the
		/// surrounding __view context, which names the parent schedule.
		/// </summary>
		[TemplateField]
		public string NewForLeadContractPaymentScheduleTemplate 
		{ 
			get { return @"<div class='tw-info-header'>Add Lead Contract Payment Schedule Item to Lead Contract Payment Schedule <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
		}

		public virtual StateConfiguration ForLeadContractPaymentSchedule
		{
			get
			{
				// Loads rows with GetByLeadContractPaymentScheduleID and matches them on
				// LeadContractPaymentScheduleID, so only one schedule's items are listed; the
				// layout command must match the one set in ForLeadContractPaymentScheduleForm.
				var view = RunAdjustment(Grid);
				view.Command = "FORLEADCONTRACTPAYMENTSCHEDULE";
				view.LayoutCommand = "FORLEADCONTRACTPAYMENTSCHEDULEFORM";
				view.Method = MethodConfiguration.MethodInvoke(typeof(LeadContractPaymentScheduleItem.App), "GetByLeadContractPaymentScheduleID");
				view.OperatingOnTypeMatchPropertyName = "LeadContractPaymentScheduleID";
				return view;
			}
		}

		public virtual LayoutConfiguration ForLeadContractPaymentScheduleForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORLEADCONTRACTPAYMENTSCHEDULEFORM";
				/* columns */
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
					{
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("LeadContractPaymentScheduleTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => 
						{
							x.PropertyName = "DeleteForLeadContractPaymentSchedule";
							x.Title = "Remove";
							return x;
						});
						grid.DoubleClickPropertyName = "EditForLeadContractPaymentSchedule";
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForLeadContractPaymentSchedule", Title = "Edit " });
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
						return grid;
					});
				
				form.TopToolbar.ChangePropertyName("New", "NewForLeadContractPaymentSchedule");
				// Only applies the default grid sort when the base form has none.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadContractPaymentSchedule");
				form.Label = LabelConfiguration.TextOnly("Lead Contract Payment Schedule Items");
				// Some forms have no bottom toolbar, so it is checked for null before "Tree" is
				// removed.
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual StateConfiguration NewForLeadContractPaymentSchedule
		{
			get
			{
				var view = RunAdjustment(New);
				view.Command = "NEWFORLEADCONTRACTPAYMENTSCHEDULE";
				view.LayoutCommand = "NEWFORLEADCONTRACTPAYMENTSCHEDULEFORM";
				view.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
				return view;
			}
		}

		public virtual LayoutConfiguration NewForLeadContractPaymentScheduleForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				var parms = new ParameterMap("LeadContractPaymentScheduleItemTitle", "LeadContractPaymentScheduleItemTitle");
				form.LayoutCommand = "NEWFORLEADCONTRACTPAYMENTSCHEDULEFORM";
				// The parent ID is dropped from the form because the parent schedule comes from
				// the surrounding context.
				form.Items.RemoveBy("LeadContractPaymentScheduleID");
				form.Label.Text = "Add Lead Contract Payment Schedule Item to Lead Contract Payment Schedule";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadContractPaymentScheduleTemplate"));
				// Any field named LeadContractPaymentScheduleItemID is wrapped in a labelled
				// fieldset at 95% anchor width.
				form.Items.ReplaceBy(x => x.PropertyName == "LeadContractPaymentScheduleItemID", new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead Contract Payment Schedule Item or create a new one..."),
					Layout = FieldSetLayout.Label,
					Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("LeadContractPaymentScheduleItemID").WithSize(SizeConfiguration.Anchor95) }
				});
				// The toolbar's "save and continue" becomes "save and new", and Enter triggers it,
				// so several items can be entered one after another.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;

			}
		}

		public virtual StateConfiguration EditForLeadContractPaymentSchedule
		{
			get
			{
				var view = RunAdjustment(Edit);
				view.Command = "EDITFORLEADCONTRACTPAYMENTSCHEDULE";
				view.LayoutCommand = "EDITFORLEADCONTRACTPAYMENTSCHEDULEFORM";
				view.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
				return view;
			}
		}

		public virtual LayoutConfiguration EditForLeadContractPaymentScheduleForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORLEADCONTRACTPAYMENTSCHEDULEFORM";
				// The parent ID is removed here too, matching the new form, so an item can't be
				// moved to another schedule while it is being edited.
				form.Items.RemoveBy("LeadContractPaymentScheduleID");
				MarkFirstFocusField(form.Items); ;
				return form;

			}
		}

		public virtual ActionConfiguration DeleteForLeadContractPaymentSchedule
		{
			get
			{
				// Only the command and label change; the scoped grid's menu and toolbar point to
				// this action.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORLEADCONTRACTPAYMENTSCHEDULE";
				action.Label.Text = "Remove";
				return action;
			}
		}

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Both ID columns get width 0, while title, due date and percentage each get 120.
				var list = new FastColumnList
				{
					{ "LeadContractPaymentScheduleItemID", 0 },
					{ "LeadContractPaymentScheduleTitle", 120 },
					{ "LeadContractPaymentScheduleID", 0 },
					{ "DueDate", 120 },
					{ "Percentage", 120 }
				};

				return list;
			}
        }

        public override string GridLabelText
        {
            get { return "Lead Contract Payment Schedule Items"; }
        }

        /// <summary>
        /// This sorts by the schedule title, while GridInitialSortProperty above names DueDate.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "LeadContractPaymentScheduleTitle" }; }
        }

        public override string EditFormTitle
        {
            get { return "Edit Lead Contract Payment Schedule Item"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes precedence; only when it is null are the adjusted
                // NewFormFields used. The item's modifiable fieldset is then added at the end.
                var list = OverrideNewFormItems
                    ?? AdjustNewFormItems(NewFormFields);
                list.Add(GetModifiableFieldset("LeadContractPaymentScheduleItemID"));
                return list;
            }
		}

		public override string[] EditFormAdditionalDataFields 
		{ 
			get 
			{
				// Each audit name and the title are added only if missing, so duplicates never
				// build up. From the default {"LeadContractPaymentScheduleItemID"} the result has
				// six entries.
				var value = NewFormAdditionalDataFields;
				var List = value.ToList();
				if (!List.Contains("Created")) List.Add("Created");
				if (!List.Contains("CreatedBy")) List.Add("CreatedBy");
				if (!List.Contains("Modified")) List.Add("Modified");
				if (!List.Contains("ModifiedBy")) List.Add("ModifiedBy");				
				if (!List.Contains("LeadContractPaymentScheduleTitle")) List.Add("LeadContractPaymentScheduleTitle");
				value = List.ToArray();
				return value;
			} 
		}

        public override string NewFormTitle
        {
            get { return "Add Lead Contract Payment Schedule Item"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The item's own key is not in this list; it is sent through
                // NewFormAdditionalDataFields.
                return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("LeadContractPaymentScheduleID"),
					FieldConfiguration.Auto("DueDate"),
					FieldConfiguration.Auto("Percentage")
				};
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Sends the generated key with the form data even though no visible field shows
                // it.
                return new[] { "LeadContractPaymentScheduleItemID" };
            }
        }


#endregion

	}
}
