/*
 * Sets up the admin CRUD screens for payment type check records. The attribute-decorated
 * properties describe each field, and the overrides give the grid columns, the initial sort and
 * the new and edit form layouts. A second group of "ForPayment" states and layouts starts from the
 * base Grid, GridForm, New, NewForm, Edit, EditForm and Delete configurations, passes each through
 * RunAdjustment, and rewrites its commands, labels, toolbars and menu entries. These members refer
 * to each other only through property-name strings such as "EditForPayment", so renaming one means
 * updating every string that names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
	public class PaymentTypeCheckView : CrudViewBaseSimple<PaymentTypeCheck, PaymentTypeCheck.Full, PaymentTypeCheck.App, tw_PaymentTypeCheck, System.Guid>
	{
		/// <summary>
		/// The first move puts PaymentID and CheckNumber in one row, and its result feeds the
		/// second move, which gives NameOnCheck a row of its own. EditFormFields also uses this
		/// method, so the edit form gets the same rows.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			var fields = Fields.MoveIntoHorizontal(new Horizontal() { "PaymentID", "CheckNumber" });

			return fields.MoveIntoHorizontal(new Horizontal() { "NameOnCheck" });
		}

		#region View properties
		/// <summary>
		/// A new record gets a fresh Guid key, and the field is hidden and disabled, so users never
		/// type it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
		[NiceName("Payment Type Check")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid PaymentTypeCheckID { get; set; }

		/// <summary>
		/// The payment is picked from the Payment picklist, shown as a combo box, and is required.
		/// </summary>
		[PicklistField(PicklistName = typeof(Payment.PaymentPickList),
			Mode = PicklistMode.ComboBox)]
		[ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
		[IsRequired]
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid PaymentID { get; set; }

		/// <summary>
		/// This display column has no NewValue. EditFormAdditionalDataFields adds it so an edit
		/// still loads it.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Payment")]
		public string PaymentTitle { get; set; }

		/// <summary>
		/// The check number is optional, starts empty and holds up to 50 characters.
		/// </summary>
		[NiceName("Check Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string CheckNumber { get; set; }

		[IsRequired]
		[NiceName("Name On Check")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string NameOnCheck { get; set; }

		/// <summary>
		/// Created and Modified are both stamped with the current time when a record is made, and
		/// both are disabled on the form.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

		#endregion

		/// <summary>
		/// reuse Grid and get the column configuration
		/// </summary>
		public virtual StateConfiguration ForPayment
		{
			get
			{
				// The state starts from the standard grid. Its LayoutCommand must match the one
				// set in ForPaymentForm.
				var cfg = this.RunAdjustment(this.Grid);

				cfg.Command = "FORPAYMENT";
				cfg.LayoutCommand = "FORPAYMENTFORM";

				// Rows come from calling GetByPaymentID on PaymentTypeCheck.App, with PaymentID
				// named as the property to match.
				cfg.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeCheck.App), "GetByPaymentID");
				cfg.OperatingOnTypeMatchPropertyName = "PaymentID";

				return cfg;
			}
		}

		public virtual LayoutConfiguration ForPaymentForm
		{
			get
			{
				var cfg = RunAdjustment(GridForm);

				cfg.LayoutCommand = "FORPAYMENTFORM";


				// Only GridConfiguration items change. The PaymentTitle column is dropped, and the
				// Delete menu entry becomes DeleteForPayment with the title Remove.
				cfg.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var g = a as GridConfiguration;
						g.ColumnSetup.RemoveBy("PaymentTitle");
						g.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x =>
							{
								x.PropertyName = "DeleteForPayment";
								x.Title = "Remove";
								return x;
							}
						);
						g.DoubleClickPropertyName = "EditForPayment";
						// The insert runs before the Edit entry is renamed. The new item has the
						// PropertyName EditForPayment, so the ChangeBy below, which matches
						// "Edit", retitles only the original entry.
						g.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new ContextMenuConfiguration()
							{
								PropertyName = "EditForPayment",
								Title = "Edit "
							});
						g.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x =>
							{
								x.Title = "Edit Relationship to ";
								return x;
							}
						);
						return g;
					});

				cfg.TopToolbar.ChangePropertyName("New", "NewForPayment");
				// A grid sort is applied only when the layout has none.
				if (cfg.InitialSort == null) AdjustGridSort(cfg);
				cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
				cfg.Label = LabelConfiguration.TextOnly("Payment Type Checks");
				// The bottom toolbar may be null, so the Tree button is removed only when a
				// toolbar exists.
				if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");
				cfg.FocusPropertyName = CrudViewBase<PaymentTypeCheck, PaymentTypeCheck.Full, PaymentTypeCheck.App, tw_PaymentTypeCheck>.FirstFocusableField(cfg.Items);

				return cfg;
			}
		}
		[TemplateField]
		public string NewForPaymentTemplate
		{
			get
			{
				// The header reads PaymentType from the __view context. NewForPaymentForm inserts
				// it as the first form item.
				return "<div class='tw-info-header'>Add Payment Type Check to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";
			}
		}
		//Add To Payment
		public virtual StateConfiguration NewForPayment
		{
			get
			{
				var cfg = this.RunAdjustment(this.New);

				cfg.Command = "NEWFORPAYMENT";
				cfg.LayoutCommand = "NEWFORPAYMENTFORM";
				cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return cfg;
			}
		}

		public virtual LayoutConfiguration NewForPaymentForm
		{
			get
			{
				var cfg = RunAdjustment(NewForm);
				var nicename = new ParameterMap("PaymentTypeCheckTitle", "PaymentTypeCheckTitle");
				cfg.LayoutCommand = "NEWFORPAYMENTFORM";
				// The payment field is removed, and the template header is shown in its place.
				cfg.Items.RemoveBy("PaymentID");

				cfg.Label.Text = "Add Payment Type Check to Payment";
				cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));

				// If an item named PaymentTypeCheckID is present, it is replaced by a fieldset
				// that holds that one field at Anchor95 size.
				cfg.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeCheckID",
								  new FieldSetConfiguration()
								  {
									  Label = LabelConfiguration.TextOnly("Find an existing Payment Type Check or create a new one..."),
									  Layout = FieldSetLayout.Anchor,
									  Items = new List<LayoutFieldConfiguration>()
										{
											FieldConfiguration.Auto("PaymentTypeCheckID")
												.WithSize(SizeConfiguration.Anchor95)
										}
								  });


				// Save-and-continue becomes save-and-new, and the Enter key is bound to that same
				// action.
				cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				cfg.TopToolbar.SetEnter("SaveNewAndNew");

				cfg.FocusPropertyName = CrudViewBase<PaymentTypeCheck, PaymentTypeCheck.Full, PaymentTypeCheck.App, tw_PaymentTypeCheck>.FirstFocusableField(cfg.Items);

				return cfg;
			}
		}

		public virtual StateConfiguration EditForPayment
		{
			get
			{
				var cfg = this.RunAdjustment(this.Edit);

				cfg.Command = "EDITFORPAYMENT";
				cfg.LayoutCommand = "EDITFORPAYMENTFORM";
				cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return cfg;
			}
		}
		public virtual LayoutConfiguration EditForPaymentForm
		{
			get
			{
				var cfg = RunAdjustment(EditForm);

				cfg.LayoutCommand = "EDITFORPAYMENTFORM";
				// As in the new form, the payment field is removed, and focus moves to the first
				// field left.
				cfg.Items.RemoveBy("PaymentID");
				MarkFirstFocusField(cfg.Items);

				return cfg;
			}
		}
		public virtual ActionConfiguration DeleteForPayment
		{
			get
			{
				// The base Delete action runs under the DELETEFORPAYMENT command with the label
				// Remove, the same title as the grid's context menu entry.
				var cfg = RunAdjustment(Delete);

				cfg.Command = "DELETEFORPAYMENT";
				cfg.Label.Text = "Remove";

				return cfg;
			}
		}
		/// <summary>
		/// The two Guid columns get width 0, and the three text columns get 120 each.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList() { { "PaymentTypeCheckID", 0 }, 
																									{ "PaymentTitle", 120 },
																									{"PaymentID", 0 },
																		                            { "CheckNumber",      120 }, 
																		                            { "NameOnCheck",      120 } }; } }
		public override string GridLabelText { get { return "Payment Type Checks"; } }
		public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "PaymentTitle", Direction = SortDirection.Ascending }; } }

		public override string EditFormTitle
		{
			get { return "Edit Payment Type Check"; }
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems, when set, replaces the adjusted new-form layout. A
				// modifiable fieldset for the key is then added to the end of whichever list is
				// used.
				var cfg = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				cfg.Add(GetModifiableFieldset("PaymentTypeCheckID"));
				return cfg;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields and adds the audit fields and
				// PaymentTitle, skipping any already present. For example, {"PaymentTypeCheckID"}
				// becomes six entries in this order.
				var fields = NewFormAdditionalDataFields;
				var fields2 = fields.ToList();
				if (!fields2.Contains("Created"))
					fields2.Add("Created");
				if (!fields2.Contains("CreatedBy"))
					fields2.Add("CreatedBy");
				if (!fields2.Contains("Modified"))
					fields2.Add("Modified");
				if (!fields2.Contains("ModifiedBy"))
					fields2.Add("ModifiedBy");
				if (!fields2.Contains("PaymentTitle"))
					fields2.Add("PaymentTitle");
				fields = fields2.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Payment Type Check"; }
		}
		/// <summary>
		/// The order of these three fields sets how AdjustNewFormItems groups them into rows.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("PaymentID"),
					FieldConfiguration.Auto("CheckNumber"),
					FieldConfiguration.Auto("NameOnCheck")
				};
			}
		}
		/// <summary>
		/// The key is not a visible new-form field, so it is sent with the form data as an extra
		/// field.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new string[] { "PaymentTypeCheckID" }; } }
	}
}
