/*
 * Maps one row of the dbo.tw_LeadContractPaymentSchedule table to an object for LINQ to SQL, with
 * one property per column and navigation properties to related rows. Each column setter ignores an
 * equal value. Otherwise it raises PropertyChanging, writes the backing field and raises
 * PropertyChanged, so a change tracker listening to those events sees every real edit. Two
 * collections hold child rows keyed by this schedule's ID, and two references hold the parent rows
 * its foreign keys point at. Each foreign key ID is kept in step with its reference: assigning the
 * reference writes the ID, and the ID setter throws once the reference is loaded or assigned.
 */
#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// LINQ to SQL builds its queries and updates from this table name and from the Column and
	/// Association attributes on the members below; the Storage names let it read and write the
	/// private fields directly.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadContractPaymentSchedule")]
	public class tw_LeadContractPaymentSchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared argument object with an empty property name serves every
		/// PropertyChanging raise, so nothing is allocated per change, but listeners cannot tell
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LeadContractPaymentScheduleID;
		
		private string _Title;
		
		private System.Nullable<decimal> _FeeAmount;
		
		private System.Guid _SuperTermID;
		
		private bool _Active;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<decimal> _PercentageAmount;
		
		private string _PercentageAppliedTo;
		
		private bool _InvoicedToJalmeVo;
		
		private decimal _RoundToNearest;
		
		private System.Nullable<System.Guid> _PaymentPlanPolicyID;
		
		private bool _Default;
		
		private bool _RequireTuitionInsurance;
		
		private string _TuitionInsuranceDueDateOverride;
		
		/// <summary>
		/// The child collections are built in the constructor with attach and detach callbacks, so
		/// editing them also updates each child's reference back to this schedule.
		/// </summary>
		private EntitySet<tw_LeadContract> _tw_LeadContracts;
		
		private EntitySet<tw_LeadContractPaymentScheduleItem> _tw_LeadContractPaymentScheduleItems;
		
		/// <summary>
		/// A default EntityRef has neither a loaded nor an assigned value; the foreign key ID
		/// setters below check that state before allowing a direct key change.
		/// </summary>
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;

		private EntityRef<tw_PaymentPlanPolicy> _tw_PaymentPlanPolicy;
		
		public tw_LeadContractPaymentSchedule()
		{
			// EntitySet invokes the first action when an item is added and the second when one is
			// removed. Without them, adding a contract to this collection would leave the
			// contract's own reference to this schedule unchanged.
			this._tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts), new Action<tw_LeadContract>(this.detach_tw_LeadContracts));
			this._tw_LeadContractPaymentScheduleItems = new EntitySet<tw_LeadContractPaymentScheduleItem>(new Action<tw_LeadContractPaymentScheduleItem>(this.attach_tw_LeadContractPaymentScheduleItems), new Action<tw_LeadContractPaymentScheduleItem>(this.detach_tw_LeadContractPaymentScheduleItems));
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
			this._tw_PaymentPlanPolicy = default(EntityRef<tw_PaymentPlanPolicy>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadContractPaymentScheduleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadContractPaymentScheduleID
		{
			get
			{
				return this._LeadContractPaymentScheduleID;
			}
			set
			{
				// Like every plain column setter here, an assignment equal to the current value
				// returns at once, so no events fire and the tracker records no change.
				if ((this._LeadContractPaymentScheduleID != value))
				{
					this.SendPropertyChanging();
					this._LeadContractPaymentScheduleID = value;
					this.SendPropertyChanged("LeadContractPaymentScheduleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				// The string != operator compares contents, not references, so assigning an equal
				// string built elsewhere raises no events.
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeeAmount", DbType="Money")]
		public System.Nullable<decimal> FeeAmount
		{
			get
			{
				return this._FeeAmount;
			}
			set
			{
				// For nullable values the lifted != treats two nulls as equal and null against any
				// number as different. Clearing 12.50 to null raises both events, while setting
				// null over null raises none.
				if ((this._FeeAmount != value))
				{
					this.SendPropertyChanging();
					this._FeeAmount = value;
					this.SendPropertyChanged("FeeAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuperTermID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid SuperTermID
		{
			get
			{
				return this._SuperTermID;
			}
			set
			{
				if ((this._SuperTermID != value))
				{
					// Once the tw_SuperTerm reference has been loaded or assigned, the key can
					// change only through that reference. Writing the ID directly throws
					// ForeignKeyReferenceAlreadyHasValueException, so the ID and the referenced
					// row cannot disagree.
					if (this._tw_SuperTerm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				if ((this._Active != value))
				{
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
				}
			}
		}
		
		/// <summary>
		/// Order and Default are SQL keywords, so their column names are bracketed to keep the
		/// generated SQL valid.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
		public System.DateTime Created
		{
			get
			{
				return this._Created;
			}
			set
			{
				if ((this._Created != value))
				{
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
		public System.DateTime Modified
		{
			get
			{
				return this._Modified;
			}
			set
			{
				if ((this._Modified != value))
				{
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		/// <summary>
		/// Decimal(5,2) keeps two digits after the point and three before it, so values up to
		/// 999.99 in magnitude fit the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentageAmount", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> PercentageAmount
		{
			get
			{
				return this._PercentageAmount;
			}
			set
			{
				if ((this._PercentageAmount != value))
				{
					this.SendPropertyChanging();
					this._PercentageAmount = value;
					this.SendPropertyChanged("PercentageAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentageAppliedTo", DbType="NVarChar(50)")]
		public string PercentageAppliedTo
		{
			get
			{
				return this._PercentageAppliedTo;
			}
			set
			{
				if ((this._PercentageAppliedTo != value))
				{
					this.SendPropertyChanging();
					this._PercentageAppliedTo = value;
					this.SendPropertyChanged("PercentageAppliedTo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoicedToJalmeVo", DbType="Bit NOT NULL")]
		public bool InvoicedToJalmeVo
		{
			get
			{
				return this._InvoicedToJalmeVo;
			}
			set
			{
				if ((this._InvoicedToJalmeVo != value))
				{
					this.SendPropertyChanging();
					this._InvoicedToJalmeVo = value;
					this.SendPropertyChanged("InvoicedToJalmeVo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoundToNearest", DbType="Money NOT NULL")]
		public decimal RoundToNearest
		{
			get
			{
				return this._RoundToNearest;
			}
			set
			{
				if ((this._RoundToNearest != value))
				{
					this.SendPropertyChanging();
					this._RoundToNearest = value;
					this.SendPropertyChanged("RoundToNearest");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanPolicyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PaymentPlanPolicyID
		{
			get
			{
				return this._PaymentPlanPolicyID;
			}
			set
			{
				if ((this._PaymentPlanPolicyID != value))
				{
					// This is the same rule as for SuperTermID. After tw_PaymentPlanPolicy is
					// loaded or assigned, this nullable key changes only through that reference.
					if (this._tw_PaymentPlanPolicy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaymentPlanPolicyID = value;
					this.SendPropertyChanged("PaymentPlanPolicyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
		public bool Default
		{
			get
			{
				return this._Default;
			}
			set
			{
				if ((this._Default != value))
				{
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequireTuitionInsurance", DbType="Bit NOT NULL")]
		public bool RequireTuitionInsurance
		{
			get
			{
				return this._RequireTuitionInsurance;
			}
			set
			{
				if ((this._RequireTuitionInsurance != value))
				{
					this.SendPropertyChanging();
					this._RequireTuitionInsurance = value;
					this.SendPropertyChanged("RequireTuitionInsurance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TuitionInsuranceDueDateOverride", DbType="NVarChar(50)")]
		public string TuitionInsuranceDueDateOverride
		{
			get
			{
				return this._TuitionInsuranceDueDateOverride;
			}
			set
			{
				if ((this._TuitionInsuranceDueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._TuitionInsuranceDueDateOverride = value;
					this.SendPropertyChanged("TuitionInsuranceDueDateOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadContractPaymentSchedule_tw_LeadContract", Storage="_tw_LeadContracts", ThisKey="LeadContractPaymentScheduleID", OtherKey="LeadContractPaymentScheduleID")]
		public EntitySet<tw_LeadContract> tw_LeadContracts
		{
			get
			{
				return this._tw_LeadContracts;
			}
			set
			{
				// Assign fills the existing set from the given items instead of replacing the set
				// object, so the callbacks registered in the constructor stay in place.
				this._tw_LeadContracts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadContractPaymentSchedule_tw_LeadContractPaymentScheduleItem", Storage="_tw_LeadContractPaymentScheduleItems", ThisKey="LeadContractPaymentScheduleID", OtherKey="LeadContractPaymentScheduleID")]
		public EntitySet<tw_LeadContractPaymentScheduleItem> tw_LeadContractPaymentScheduleItems
		{
			get
			{
				return this._tw_LeadContractPaymentScheduleItems;
			}
			set
			{
				this._tw_LeadContractPaymentScheduleItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_LeadContractPaymentSchedule", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
		public tw_SuperTerm tw_SuperTerm
		{
			get
			{
				return this._tw_SuperTerm.Entity;
			}
			set
			{
				tw_SuperTerm previousValue = this._tw_SuperTerm.Entity;
				// The body runs when the new parent differs or when the reference has never been
				// loaded or assigned. For example, on a fresh object, assigning null still passes
				// the second test. It marks the reference as assigned, after which SuperTermID can
				// no longer be written directly.
				if (((previousValue != value) 
							|| (this._tw_SuperTerm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row is removed from the old
						// parent's collection. If that removal re-enters this setter, it then
						// finds no current parent to remove from again.
						this._tw_SuperTerm.Entity = null;
						previousValue.tw_LeadContractPaymentSchedules.Remove(this);
					}
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContractPaymentSchedules.Add(this);
						// The key is copied into the backing field rather than through
						// SuperTermID, because that setter would now throw: the reference has just
						// been assigned.
						this._SuperTermID = value.SuperTermID;
					}
					else
					{
						// With no parent, the key drops to default(Guid) instead of keeping the
						// previous parent's ID.
						this._SuperTermID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_SuperTerm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlanPolicy_tw_LeadContractPaymentSchedule", Storage="_tw_PaymentPlanPolicy", ThisKey="PaymentPlanPolicyID", OtherKey="PaymentPlanPolicyID", IsForeignKey=true)]
		public tw_PaymentPlanPolicy tw_PaymentPlanPolicy
		{
			get
			{
				return this._tw_PaymentPlanPolicy.Entity;
			}
			set
			{
				tw_PaymentPlanPolicy previousValue = this._tw_PaymentPlanPolicy.Entity;
				// This has the same guard as the tw_SuperTerm setter. A first assignment, even of
				// null, runs the body, and a repeated assignment of the current parent does
				// nothing.
				if (((previousValue != value) 
							|| (this._tw_PaymentPlanPolicy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_PaymentPlanPolicy.Entity = null;
						previousValue.tw_LeadContractPaymentSchedules.Remove(this);
					}
					this._tw_PaymentPlanPolicy.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContractPaymentSchedules.Add(this);
						// The nullable key is written through its backing field for the same
						// reason as SuperTermID: the reference now counts as assigned.
						this._PaymentPlanPolicyID = value.PaymentPlanPolicyID;
					}
					else
					{
						// Unlike SuperTermID, this key can be null, so clearing the policy leaves
						// the row without any policy ID.
						this._PaymentPlanPolicyID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_PaymentPlanPolicy");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This is called before each field write, so a listening change tracker is told while the
		/// old value is still in place. With no handlers attached, it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// This builds a new argument object per call carrying the property name, unlike the shared
		/// empty one used for PropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The schedule raises PropertyChanging on itself first and then points the added
		/// contract's reference at itself, keeping both sides of the link consistent.
		/// </summary>
		private void attach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadContractPaymentSchedule = this;
		}
		
		/// <summary>
		/// When a contract leaves the collection, its reference to this schedule is set to null.
		/// </summary>
		private void detach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadContractPaymentSchedule = null;
		}
		
		/// <summary>
		/// This works like attach_tw_LeadContracts, but for payment schedule items added to the
		/// items collection.
		/// </summary>
		private void attach_tw_LeadContractPaymentScheduleItems(tw_LeadContractPaymentScheduleItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadContractPaymentSchedule = this;
		}
		
		/// <summary>
		/// An item removed from the collection has its reference to this schedule set to null.
		/// </summary>
		private void detach_tw_LeadContractPaymentScheduleItems(tw_LeadContractPaymentScheduleItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadContractPaymentSchedule = null;
		}
	}
}
#pragma warning restore 1591
