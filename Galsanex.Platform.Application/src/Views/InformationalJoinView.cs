/*
 * Defines the admin CRUD view for informational join records. Each record links a left object to a
 * right object, and each side has a Guid ID and a system class ID whose Title is resolved through
 * a foreign key. Each record also carries a note, a code and audit fields. A related-invoices
 * state is wired by matching names: the RelatedInvoicesGrid command invokes RelatedInvoices on
 * InformationalJoin.App and shows the RelatedInvoicesGridForm layout. That layout's toolbar action
 * EditRelatedInvoice opens InvoiceView for the selected row. The edit form builds on the new-form
 * fields, adding a header template, a button row and a fieldset keyed by InformationalJoinID.
 * Delete is relabelled Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public class InformationalJoinView : CrudViewBaseSimple<InformationalJoin, InformationalJoin.Full, InformationalJoin.App, Data.tw_InformationalJoin, Guid>
	{
		/// <summary>
		/// Unlike the record fields below, these two titles carry no column attributes; they are
		/// listed among the related-invoices form's data fields and grid columns.
		/// </summary>
		[DataField]
		public string RightTitle { get; set; }

		[DataField]
		public string LeftTitle { get; set; }

		/// <summary>
		/// Both the layout and the method are named by string, so renaming the
		/// RelatedInvoicesGridForm property or the RelatedInvoices method on InformationalJoin.App
		/// is not caught at compile time.
		/// </summary>
		public StateConfiguration RelatedInvoicesGrid
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "RelatedInvoicesGrid",
					LayoutCommand = "RelatedInvoicesGridForm",
					Label = LabelConfiguration.TextAndIcon("Related Invoices", "tw-icon-edit-relation"),
					Method = MethodConfiguration.MethodInvoke(typeof(InformationalJoin.App), "RelatedInvoices")
				};
			}
		}

		public LayoutConfiguration RelatedInvoicesGridForm
		{
			get
			{
				// The toolbar item names the EditRelatedInvoice property below, and OtherInvoiceID
				// must stay in DataFields because that action's parameter map reads it.
				return new FormConfiguration()
				{
                    LayoutCommand = "RelatedInvoicesGridForm",
					DataFields = new List<string>()
					{
						"InvoiceID",
						"RightObjectID",
						"LeftObjectID",
						"RightTitle",
						"LeftTitle",
						"Note",
						"Code",
						"OtherInvoiceID"
                    },
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("EditRelatedInvoice")
                    },
					Label = LabelConfiguration.TextOnly("Related Invoices"),
					Items = new List<LayoutFieldConfiguration>()
					{
						new GridConfiguration()
						{
							// Only Code, headed "Type", and Note get non-zero widths; the titles
							// and IDs are listed with width 0.
							ColumnSetup = new List<GridColumnConfiguration>()
							{
								GridColumnConfiguration.Simple("Code", 50, "Type"),
								GridColumnConfiguration.Simple("Note", 100),
								GridColumnConfiguration.Simple("RightTitle", 0),
								GridColumnConfiguration.Simple("LeftTitle", 0),
								GridColumnConfiguration.Simple("RightObjectID", 0),
								GridColumnConfiguration.Simple("LeftObjectID", 0),
								GridColumnConfiguration.Simple("OtherInvoiceID", 0),
							}
						}
					}
				};
			}
		}
		/// <summary>
		/// A row must be selected, and the parameter map pairs that row's OtherInvoiceID with
		/// InvoiceView's InvoiceID when the invoice opens in a window.
		/// </summary>
		public ViewLinkConfiguration EditRelatedInvoice
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
					ViewName = typeof(InvoiceView),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequired(),
					ParameterMapping = new ParameterMap("OtherInvoiceID", "InvoiceID")
				};
			}
		}

	    [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Informational Join")]
		[Sortable]
		[DataField]
		[Hidden]
		[DoNotEncode]
		[Disabled]
		public virtual Guid InformationalJoinID { get; set; }

		[IsRequired]
		[NiceName("Left Object")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeftObjectID { get; set; }

		/// <summary>
		/// The picklist supplies the ID, and the foreign key fills LeftSystemClassTitle from
		/// SystemClass.Title.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Default)]
		[ForeignKey(typeof(SystemClass), "Title", "LeftSystemClassTitle", "LeftSystemClass")]
		[IsRequired]
		[NiceName("Left System Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int LeftSystemClassID { get; set; }

		/// <summary>
		/// The edit form adds this field to its extra data, so the title goes with the record
		/// without being an input.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Left System Class")]
		public string LeftSystemClassTitle { get; set; }

		[IsRequired]
		[NiceName("Right Object")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid RightObjectID { get; set; }

		/// <summary>
		/// Same setup as the left side, with the title filled into RightSystemClassTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Default)]
		[ForeignKey(typeof(SystemClass), "Title", "RightSystemClassTitle", "RightSystemClass")]
		[IsRequired]
		[NiceName("Right System Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int RightSystemClassID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Right System Class")]
		public string RightSystemClassTitle { get; set; }

		[IsRequired]
		[NiceName("Note")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Note { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time on a new record and are disabled
		/// on the form.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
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
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Unlike Note, Code is not required; it defaults to an empty string and appears as the
		/// "Type" column in the related-invoices grid.
		/// </summary>
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual string Code { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList
				{
					"InformationalJoinID",
					{ "LeftObjectID", 120 },
					{ "LeftSystemClassID", 120 },
					{ "RightObjectID", 120 },
					{ "RightSystemClassID", 120 },
					{ "Note", 120 },
				};
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Informational Joins";
			}
		}

		/// <summary>
		/// Sorting is by the numeric class ID, not by its title.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy()
				{
					PropertyName = "LeftSystemClassID",
					Direction = SortDirection.Ascending
				};
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return "Edit relationship with Informational ";
			}
		}

		/// <summary>
		/// The {{...}} placeholders are filled from the record data when the template is rendered.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit { get { return @"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{Title}}</b><br/><br/>Informational:&nbsp;&nbsp;<b>{{InformationalTitle}}</b></div>"; } }


		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Both items are inserted at index 0, so the header inserted second ends up above
				// this button row, and both come before the new-form fields.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>()
					    {
						FieldConfiguration.Button("EditForForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
					    }));
				fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

				fields.RemoveBy("InformationalID");
				fields.Add(GetModifiableFieldset("InformationalJoinID"));
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starting from the new form's single key field, each audit and title name is
				// added only if it is missing. The result is InformationalJoinID, Created,
				// CreatedBy, Modified, ModifiedBy, LeftSystemClassTitle and RightSystemClassTitle,
				// with no duplicates.
				var current = NewFormAdditionalDataFields;
				var currentAsList = current.ToList();

				if(!currentAsList.Contains("Created"))
					currentAsList.Add("Created");
				if (!currentAsList.Contains("CreatedBy"))
					currentAsList.Add("CreatedBy");
				if (!currentAsList.Contains("Modified"))
					currentAsList.Add("Modified");
				if (!currentAsList.Contains("ModifiedBy"))
					currentAsList.Add("ModifiedBy");
				if (!currentAsList.Contains("LeftSystemClassTitle"))
					currentAsList.Add("LeftSystemClassTitle");
				if (!currentAsList.Contains("RightSystemClassTitle"))
					currentAsList.Add("RightSystemClassTitle");
				current = currentAsList.ToArray();
				return current;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add relationship with Informational ";
			}
		}

		/// <summary>
		/// The audit fields and class titles are left out here; the edit form carries them as extra
		/// data.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("LeftObjectID"),
					FieldConfiguration.Auto("LeftSystemClassID"),
					FieldConfiguration.Auto("RightObjectID"),
					FieldConfiguration.Auto("RightSystemClassID"),
					FieldConfiguration.Auto("Note"),
					FieldConfiguration.Auto("Code"),
				};
			}
		}

		/// <summary>
		/// The key is hidden and disabled, so it is sent as extra data.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]
				{
					"InformationalJoinID"
				};
			}
		}

		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}

		/// <summary>
		/// Takes the base delete action and only changes its progress mask, keeping the rest of its
		/// behaviour.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				var current = base.Delete;
				current.Mask = "Removing...";
				return current;
			}
		}
	}
}
