/*
 * Defines an ACH payment-type record mapped to tw_PaymentTypeAch, with attributes that set its
 * key, defaults, lengths and display names. The nested App class adds PaymentID-based lookup and
 * creation on top of the generic CRUD logic. Full extends the record with the linked payment's
 * title and routing and account numbers. The pick list builds dropdown items by searching through
 * App, and CascadingDelete hooks the delete path. Data contexts come from GetDataContext, which
 * NewDataContext reaches through a temporary instance.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using AppCommon = Galsanex.Common.Lib.Application.ApplicationCommon;
using Galsanex.Common.Lib.Validation;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application {
	/// <summary>
	/// Attaches the nested CascadingDelete class below to this type as an attribute.
	/// </summary>
	[PaymentTypeAch.CascadingDelete]
	public class PaymentTypeAch : GalsanexPlatformObject<PaymentTypeAch, tw_PaymentTypeAch> {

		#region Properties

		/// <summary>
		/// NewValue supplies a fresh Guid as the default key for new records.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Payment Type Ach")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid PaymentTypeAchID { get; set; }

		/// <summary>
		/// The foreign key to Payment names PaymentTitle, which Full exposes as the display column
		/// for the linked payment.
		/// </summary>
		[PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
		[IsRequired]
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid PaymentID { get; set; }

		/// <summary>
		/// Text columns default to empty strings rather than null, and StringLength caps each value
		/// (here 255 characters).
		/// </summary>
		[NiceName("Bank Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public string BankName { get; set; }

		[NiceName("Account Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string AccountType { get; set; }

		[NiceName("Name On Account")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string NameOnAccount { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion

		#region Constructors
		public PaymentTypeAch() { }
		public PaymentTypeAch(tw_PaymentTypeAch obj) : base(obj) { }
		#endregion
		
		/// <summary>
		/// Each call builds a new PlatformDataContext on the connection string, and nothing here
		/// disposes or reuses it.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext() {
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		/// <summary>
		/// Creates a throwaway instance only so the instance-level GetDataContext override can run
		/// from static code. The cast yields null if that method returns another context type.
		/// </summary>
		protected static PlatformDataContext NewDataContext {
			get {
				return new PaymentTypeAch().GetDataContext() as PlatformDataContext;
			}
		}

		#region Overrides of BaseObject

		/// <summary>
		/// Always throws, so any caller that asks this type for a system class id fails.
		/// </summary>
		public override int GetSystemClassId() {
			throw new Exception("The type PaymentTypeAch does not have its SystemClassId set!");
		}

		#region Implementation of ISecurableObject

		/// <summary>
		/// Security checks key on the bare type name rather than the full name.
		/// </summary>
		public override string SecurableName {
			get {
				return typeof(PaymentTypeAch).Name;
			}
		}

		public class App : GalsanexCrudApplicationLogic<PaymentTypeAch, tw_PaymentTypeAch, Full, Guid, App> {

			/// <summary>
			/// Reuses the caller's modifier when one is given, or creates one, and adds a PaymentID
			/// filter typed as Guid. The caller's existing filters, sorting and paging are kept and
			/// narrowed, and the passed modifier itself is changed.
			/// </summary>
			public static PagedResult<Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null) {
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PaymentID", typeof(Guid).FullName, PaymentID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Passes PaymentID as an initial value to the generic New, so the returned record is
			/// already linked to its payment.
			/// </summary>
			public static PaymentTypeAch NewWithPaymentID(Guid PaymentID) {
				PaymentTypeAch ret = New(new ParameterDictionary().AddTo("PaymentID", PaymentID));
				return ret;
			}
		}
		#endregion
		#endregion

		#region Filters		
		public class SystemFilters {
		}
		#endregion

		#region CascadingDelete
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

			#region Overrides of CascadingDelete
			/// <summary>
			/// Objects of any other type pass with a success result. The confirm warning is added
			/// only for a non-empty message while the result is still successful. The transaction
			/// is completed only on success, so otherwise disposing it rolls it back.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
				var ret = ValidationResultCollection.Success;
				if(!(to_delete is PaymentTypeAch)) return ret;
				#region Perform Confirmation
				using(var trans = TransactionHelper.NewReadCommitted()) {
					string Confirm_Message = "";
					if(!string.IsNullOrEmpty(Confirm_Message) && ret.WasSuccessful) ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + Confirm_Message });
					if(ret.WasSuccessful) trans.Complete();
					#endregion
				}
				return ret;
			}

			#endregion
		}
		#endregion

		#region Full
		[XmlType("PaymentTypeAchFull", Namespace = "https://schemas.example/PaymentTypeAchFull")]
		public class Full: PaymentTypeAch, IExtend<PaymentTypeAch, Full> {
			#region Constructors
			public Full() : base() { }
			/// <summary>
			/// Copies values from any object, or from an argument array in the next constructor,
			/// onto the new instance through AppCommon.Apply.
			/// </summary>
			public Full(object obj) : base() {
				AppCommon.Apply(this, obj);
			}
			public Full(object[] args) : base() {
				AppCommon.Apply(this, args);
			}
			#endregion

			#region Properties

			#region Payment

			/// <summary>
			/// Display title of the linked payment, labeled Payment.
			/// </summary>
			[DataField]
			[Common.Admin.Views.NiceName("Payment")]
			public string PaymentTitle { get; set; }
			#endregion

			/// <summary>
			/// Unlike the other columns, RoutingNumber and AccountNumber carry no DataField
			/// attribute.
			/// </summary>
			public string RoutingNumber { get; set; }
			public string AccountNumber { get; set; }

			#endregion
		}

		#endregion

		#region PickList
		public class PaymentTypeAchPickList : Common.Admin.Views.PickList {
			/// <summary>
			/// Builds items sorted by BankName. If key is not a ParameterDictionary, including
			/// null, no filter is applied. A non-null PaymentTypeAchID in the key narrows the
			/// search to that record. A null or empty result returns one "None to display" item
			/// with a null value. For example, a key holding an id whose record has BankName "First
			/// Bank" yields one item labeled First Bank, with the id as its value.
			/// </summary>
			public override List<Common.Admin.Views.PickListItem> GetItems(object key) {
				var ret = new List<Common.Admin.Views.PickListItem>();

				var order = QueryModifier.EnsureDefaultSorting(null, "BankName");
				PagedResult<PaymentTypeAch.Full> payment_list = null;
				var valid = true;
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				#region Lookup By PaymentTypeAchID
				if(parameters != null && parameters.ContainsKey("PaymentTypeAchID")) {
					var PaymentTypeAchID = parameters["PaymentTypeAchID"];
					if(PaymentTypeAchID != null) order.AddSearch("PaymentTypeAchID", PaymentTypeAchID.ToString());
				}
				#endregion

				if(valid) payment_list = App.Search(order);

				if(payment_list == null || payment_list.TotalRecords == 0)
					return new List<PickListItem> { new PickListItem("None to display", null) };
				foreach(var item in payment_list) ret.Add(new Common.Admin.Views.PickListItem(Convert.ToString(item.BankName), Convert.ToString(item.PaymentTypeAchID)));
				return ret;
			}


			/// <summary>
			/// The setter discards assignments, so the operated type stays PaymentTypeAch.
			/// </summary>
			public override Type OperatingOnType {
				get {
					return typeof(PaymentTypeAch);
				}
				set {
					
				}
			}

			/// <summary>
			/// Finder lookups for this pick list go through PaymentTypeAchView.
			/// </summary>
			public override Type FinderType {
				get {
					return typeof(PaymentTypeAchView);
				}
			}
		}



		#endregion
	}
}
