/*
 * Builds the screen settings for lead contracts: grid columns and initial sort, the new and edit
 * forms, and invoice-specific versions of the new form, edit state, edit form and delete action.
 * Each invoice version starts from the matching standard setting passed through RunAdjustment,
 * then changes commands, labels and items. The edit form reuses the new form's field list and
 * appends a tab of subviews. Its extra data-field list likewise extends the new form's list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Extension = Galsanex.Common.Lib.Extension;

namespace Galsanex.Platform.Application.Views
{
	public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, Guid>
	{

		public virtual LayoutConfiguration NewForInvoiceForm
		{
			get
			{
				// The invoice version of the new form starts from NewForm, so any field changes
				// made there also appear here.
				var form = RunAdjustment(NewForm);

				form.LayoutCommand = "NEWFORINVOICEFORM";
				form.Items.RemoveBy("InvoiceID");
				form.Label.Text = "Add Lead Contract to Invoice";
				// Inserting at index 0 puts the template ahead of every other item, including the
				// fieldset built below.
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForInvoiceTemplate"));

				// Any item bound to LeadContractID is swapped for a labelled horizontal fieldset
				// that holds a fresh LeadContractID field at anchor-95 width.
				form.Items.ReplaceBy(
					x => x.PropertyName == "LeadContractID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Contract or create a new one..."),
						Layout = FieldSetLayout.HorizontalBottom,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("LeadContractID").WithSize(SizeConfiguration.Anchor95) }
					});
				// The save-and-continue toolbar entry is renamed to SaveNewAndNew, and the Enter
				// key is bound to that same entry.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				// Focus is worked out only after the removal, insertion and replacement above, so
				// it reflects the final item order.
				form.FocusPropertyName = FirstFocusableField(form.Items);

				return form;
			}
		}

		public virtual StateConfiguration EditForInvoice
		{
			get
			{
				var state = RunAdjustment(Edit);

				state.Command = "EDITFORINVOICE";
				// This layout command is the same string that EditForInvoiceForm sets, which ties
				// this state to that form.
				state.LayoutCommand = "EDITFORINVOICEFORM";
				// Null text with an icon gives an icon-only label.
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return state;
			}
		}

		public virtual LayoutConfiguration EditForInvoiceForm
		{
			get
			{
				var form = RunAdjustment(EditForm);

				form.LayoutCommand = "EDITFORINVOICEFORM";
				form.Items.RemoveBy("InvoiceID");

				// The first focus field is marked only after InvoiceID is removed, so the marker
				// never falls on that field.
				MarkFirstFocusField(form.Items);

				return form;
			}
		}

		public virtual ActionConfiguration DeleteForInvoice
		{
			get
			{
				var action = RunAdjustment(Delete);

				action.Command = "DELETEFORINVOICE";
				// Only the command and label text change; the rest of the action comes from
				// Delete.
				action.Label.Text = "Remove";

				return action;
			}
		}

		//----------------------------------------------------------------
		// Grid
		//----------------------------------------------------------------

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Each ID column is added with width 0 right after its title column, which gets
				// width 120.
				var fcl = new FastColumnList();

				fcl.Add("LeadContractID", 0);
				fcl.Add("LeadTitle", 120);
				fcl.Add("LeadID", 0);
				fcl.Add("InvoiceTitle", 120);
				fcl.Add("InvoiceID", 0);
				fcl.Add("TuitionInsuranceInvoiceTitle", 120);
				fcl.Add("TuitionInsuranceInvoiceID", 0);
				fcl.Add("MultiPartFormInstanceTitle", 120);
				fcl.Add("MultiPartFormInstanceID", 0);
				fcl.Add("DateOfContract", 120);
				fcl.Add("DueDateOverride", 120);
				fcl.Add("TuitionInsuranceDueDateOverride", 120);
				fcl.Add("ResponsiblePersonTitle", 120);
				fcl.Add("ResponsiblePersonID", 0);
				fcl.Add("ReleaseToParents", 144);
				fcl.Add("LeadContractPaymentScheduleTitle", 120);
				fcl.Add("LeadContractPaymentScheduleID", 0);

				return fcl;
			}
		}

		public override string GridLabelText
		{
			get { return "Lead Contracts"; }
		}

		public override SortBy GridInitialSort
		{
			get { return new SortBy { PropertyName = "LeadTitle", Direction = SortDirection.Ascending }; }
		}

		//----------------------------------------------------------------
		// Edit Form
		//----------------------------------------------------------------

		public override string EditFormTitle
		{
			get { return "Edit Lead Contract"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems is used when it is non-null. Otherwise NewFormFields goes
				// through AdjustNewFormItems. The edit form therefore lists all new-form fields
				// before the tab.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// The Documents and Notes subviews both map this record's LeadContractID to
				// ParentID and its SystemClassID to ParentSystemClassID.
				fields.Add(
					new TabConfiguration
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration
								.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT")
								.WithMap(new[] { nameof(LeadContractID), "ParentID", nameof(SystemClassID), "ParentSystemClassID" }),
							SubviewConfiguration
								.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT")
								.WithMap(new[] { nameof(LeadContractID), "ParentID", nameof(SystemClassID), "ParentSystemClassID" }),
							GetModifiableTab(nameof(LeadContractID))
						}
					});

				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// The list starts from the three new-form names. Each Contains check adds a name
				// only if it is missing, so no name is duplicated. New names are appended in the
				// order written.
				var items = NewFormAdditionalDataFields;
				var list = items.ToList<string>();

				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("LeadTitle")) list.Add("LeadTitle");
				if (!list.Contains("InvoiceTitle")) list.Add("InvoiceTitle");
				if (!list.Contains("TuitionInsuranceInvoiceTitle")) list.Add("TuitionInsuranceInvoiceTitle");
				if (!list.Contains("MultiPartFormInstanceTitle")) list.Add("MultiPartFormInstanceTitle");
				if (!list.Contains("ResponsiblePersonTitle")) list.Add("ResponsiblePersonTitle");
				if (!list.Contains("LeadContractPaymentScheduleTitle")) list.Add("LeadContractPaymentScheduleTitle");

				items = list.ToArray();

				return items;
			}
		}

		//----------------------------------------------------------------
		// New Form
		//----------------------------------------------------------------

		public override string NewFormTitle
		{
			get { return "Add Lead Contract"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// LeadContractID is not in this list, so the new form asks for it only where an
				// adjustment or override adds it.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("LeadID"),
					FieldConfiguration.Auto("InvoiceID"),
					FieldConfiguration.Auto("TuitionInsuranceInvoiceID"),
					FieldConfiguration.Auto("MultiPartFormInstanceID"),
					FieldConfiguration.Auto("DateOfContract"),
					FieldConfiguration.Auto("DueDateOverride"),
					FieldConfiguration.Auto("TuitionInsuranceDueDateOverride"),
					FieldConfiguration.Auto("ResponsiblePersonID"),
					FieldConfiguration.Auto("ReleaseToParents"),
					FieldConfiguration.Auto("LeadContractPaymentScheduleID")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// These names are also the base of EditFormAdditionalDataFields, so any change
				// here affects both forms.
				return new[]
				{
					nameof(LeadContractID),
					"ParentView",
					nameof(SystemClassID)
				};
			}
		}

	}
}
