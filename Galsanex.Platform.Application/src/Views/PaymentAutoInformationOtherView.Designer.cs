namespace Galsanex.Platform.Application.Views {
    using System;
    using System.Linq;
    using Galsanex.Common.Lib;
    
    
    /// <summary>
    ///A View Class for working with a PaymentAutoInformationOther object.
    /// </summary>
    public class PaymentAutoInformationOtherView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<PaymentAutoInformationOther, PaymentAutoInformationOther.Full, PaymentAutoInformationOther.App, Galsanex.Platform.Application.Data.tw_PaymentAutoInformationOther, System.Guid> {
        public Galsanex.Common.Admin.Views.StateConfiguration EditOrCreate {
            get {
                Galsanex.Common.Admin.Views.StateConfiguration c = new Galsanex.Common.Admin.Views.StateConfiguration();
                c.Command = "EDITORCREATE";
                c.LayoutCommand = "EDITORCREATEFORM";
                c.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(PaymentAutoInformationOther.App), "GetOrCreateForInvoice");
                return c;
            }
        }
        
        public override Galsanex.Common.Admin.Views.ActionConfiguration Save {
            get {
                Galsanex.Common.Admin.Views.ActionConfiguration c = base.Save;
                c.SecureWith = null;
                return c;
            }
        }
        
        /// <summary>
        ///Get an EDITORCREATEFORM layout
        /// </summary>
        public Galsanex.Common.Admin.Views.LayoutConfiguration EditOrCreateForm {
            get {
                Galsanex.Common.Admin.Views.LayoutConfiguration result = this.RunAdjustment(this.EditForm);
                result.LayoutCommand = "EDITORCREATEFORM";
                return result;
            }
        }
        
        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout) {
            layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Edit Externally Processed Payment");
            return layout;
        }
        
        /// <summary>
        ///Adjust the configuration for the NEWFORM layout
        /// </summary>
        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustNewForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout) {
            layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Add Externally Processed Payment");
            return layout;
        }

        /// <summary>
        ///Adjust the items that will appear on the NEWFORM layout
        /// </summary>
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustNewFormItems(System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields) {
            Fields.InsertAt(0, Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField(@"<div style='font-style: italic; margin-bottom: 15px;'><strong>What are 'Hands-On' payments?</strong><br />These are payments that are not processed via Authorize.net and so require some hands-on attention to settle. For example payments processed from payroll deductions are considered 'hands-on' as are monthly recurring bills that your donors pay automatically (i.e., deducted from their bank accounts) via some third party tool like Paypal. These payments are not processed by JalmeVo or Authorize.net but you may keep track of these payments in JalmeVo after you confirm that they have been processed via whatever method you select below. For example, after you hand out paychecks with the payroll deductions, you may go to JalmeVo and get 'hands-on' by logging the payroll deduction as a payment. This way, JalmeVo can keep track of all the payments even though they weren't processed by JalmeVo.</div>"));
            return Fields;
        }

        /// <summary>
        ///The PaymentAutoInformationOtherID value (Guid) that identifies the PaymentAutoInformationOther.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("External Payment Processing")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Hidden()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual System.Guid PaymentAutoInformationOtherID {
            get;
            set;
        }
        
        /// <summary>
        ///OtherPaymentType
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("External Payment Type", "This is how payments for this donation are processed. For example, if you select payroll deduction, then you are saying payments for this donation will be made via automatic payroll deductions processed outside of the system. After you confirm that payment has been made via the means you select here, you can log the payment in the system so that your records are up to date.")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(Galsanex.Platform.Application.PaymentTypeOtherTypesPickList), Mode=Galsanex.Common.Admin.Views.PicklistMode.Combo, AllowNew=true, EmptyText="Type a new name or select from list", Tooltip="List of Other Types")]
        public virtual string OtherPaymentType {
            get;
            set;
        }		

	/// <summary>
	///Name
	/// </summary>
	[Galsanex.Common.Admin.Views.NiceName("Name")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Searchable()]
	[Galsanex.Common.Lib.Application.StringLength(100)]
	[Galsanex.Common.Lib.Application.NewValue("")]
	public virtual string Name {
            get;
            set;
        }		

	/// <summary>
	///AccountNumber
	/// </summary>
	[Galsanex.Common.Admin.Views.NiceName("Account Number")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Searchable()]
	public virtual string AccountNumber {
            get;
            set;
        }		

	/// <summary>
	///Note
	/// </summary>
	[Galsanex.Common.Admin.Views.NiceName("Note")]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Searchable()]
	[Galsanex.Common.Admin.Views.IsTextArea()]
	[Galsanex.Common.Lib.Application.NewValue("")]
	public virtual string Note {
            get;
            set;
        }		

	/// <summary>
	///Created
	/// </summary>
	[Galsanex.Common.Lib.Application.IsRequired()]
	[Galsanex.Common.Admin.Views.NiceName("Created")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	[Galsanex.Common.Lib.DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.ToLongDateString)]
	[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Date)]
	public virtual System.DateTime Created {
            get;
            set;
        }		

	/// <summary>
	///CreatedBy
	/// </summary>
	[Galsanex.Common.Admin.Views.NiceName("Created By")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	public virtual System.Nullable<System.Guid> CreatedBy {
            get;
            set;
        }		

	/// <summary>
	///Modified
	/// </summary>
	[Galsanex.Common.Lib.Application.IsRequired()]
	[Galsanex.Common.Admin.Views.NiceName("Modified")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	[Galsanex.Common.Lib.DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.ToLongDateString)]
	[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Date)]
	public virtual System.DateTime Modified {
            get;
            set;
        }		

	/// <summary>
	///ModifiedBy
	/// </summary>
	[Galsanex.Common.Admin.Views.NiceName("Modified By")]
	[Galsanex.Common.Admin.Views.Sortable()]
	[Galsanex.Common.Admin.Views.DataField()]
	[Galsanex.Common.Admin.Views.DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	public virtual System.Nullable<System.Guid> ModifiedBy {
            get;
            set;
        }
		
		#region GRID
		
		/// <summary>
		///Get a list of grid columns to accompany the GRID layout
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns{
			get {
				Galsanex.Common.Admin.Views.FastColumnList cols = new Galsanex.Common.Admin.Views.FastColumnList();
				cols.Add("PaymentAutoInformationOtherID", 0);
				cols.Add("OtherPaymentType", 120);
				cols.Add("Name", 120);
				cols.Add("AccountNumber", 120);
				cols.Add("Note", 120);
				return cols;
			}//end get
		}
		
		/// <summary>
		///Get the text that appears at the top of the grid.
		///Override to supply your own text.
		/// </summary>
		public override string GridLabelText {
			get {
                return "Payment Auto Information Others";
			}
		}
		
		/// <summary>
		///Get the initial sort to use when the GRID is first loaded.
		/// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy() {
                    PropertyName = "OtherPaymentType",
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
                    };
            }
        }
        #endregion
		
		#region EDITFORM
		/// <summary>
		///Get the title to be applied to the EDITFORM layout
		/// </summary>
		public override string EditFormTitle {
			get {
				return "Edit Payment Auto Information Other";
			}
		}
		
		/// <summary>
		///Get a list of fields to accompany the EDITFORM layout
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields {
			get {
                System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> modifiable = (this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields));
                modifiable.Add(Galsanex.Common.Admin.Views.CrudViewBase<PaymentAutoInformationOther, PaymentAutoInformationOther.Full, PaymentAutoInformationOther.App, Galsanex.Platform.Application.Data.tw_PaymentAutoInformationOther>.GetModifiableFieldset("PaymentAutoInformationOtherID"));
				return modifiable;
			}//end get
		}

		public override string[] EditFormAdditionalDataFields {
            get {
                string[] fields = this.NewFormAdditionalDataFields;
                System.Collections.Generic.List<string> bucket = fields.ToList();
                if (!bucket.Contains("Created")) bucket.Add("Created");
                if (!bucket.Contains("CreatedBy")) bucket.Add("CreatedBy");
                if (!bucket.Contains("Modified")) bucket.Add("Modified");
                if (!bucket.Contains("ModifiedBy")) bucket.Add("ModifiedBy");
                fields = bucket.ToArray();
                return fields;
            }
		}
		
		#endregion
		
		#region NEWFORM
		/// <summary>
		///Get the title to be applied to the NEWFORM layout
		/// </summary>
		public override string NewFormTitle {
			get {
                return "Add Payment Auto Information Other";
			}
		}
		
		/// <summary>
		///Get the fields that accompany the new form.
		///These fields will appear in this order.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields {
			get {
				return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
				    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("OtherPaymentType"),
				    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Name"),
				    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("AccountNumber"),
				    Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Note"),
				};
			}
		}
		
		/// <summary>
		///Get the additional data fields to be added to the NEWFORM layout.
		///</summary>
		public override string[] NewFormAdditionalDataFields {
			get {
				return new string[] {
					"PaymentAutoInformationOtherID",
				};
			}
		}
		#endregion
		
	}
}
