/*
 * Maps one row of dbo.tw_PaymentTypeCreditCard to an object that LINQ to SQL can query and
 * change-track: the card's display fields, audit stamps, and a link to its parent tw_Payment row.
 * Each column setter compares the incoming value with its backing field. Only on a real change
 * does it run its partial Changing hook, raise PropertyChanging, write the field, raise
 * PropertyChanged and run its Changed hook. The PaymentID column and the tw_Payment reference
 * share one key. The reference setter copies that key and updates the payment's card collection.
 * The column setter throws once the reference has been loaded or assigned.
 */
namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentTypeCreditCard")]
	public partial class tw_PaymentTypeCreditCard : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared PropertyChanging argument with an empty property name serves every property.
		/// Listeners are therefore told that the object is about to change, but not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _PaymentTypeCreditCardID;
		
		private System.Guid _PaymentID;
		
		private string _NameOnCard;
		
		private string _RecurCode;
		
		private string _CardType;
		
		private string _LastFour;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		/// <summary>
		/// Holds the parent payment, either lazily loaded or assigned through the tw_Payment
		/// property. Its HasLoadedOrAssignedValue flag decides whether PaymentID may still be set
		/// directly.
		/// </summary>
		private EntityRef<tw_Payment> _tw_Payment;
		
		public tw_PaymentTypeCreditCard()
		{
			this._tw_Payment = default(EntityRef<tw_Payment>);
			// OnCreated runs after the reference field is initialised, so a partial implementation
			// can rely on it.
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentTypeCreditCardID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid PaymentTypeCreditCardID
		{
			get
			{
				return this._PaymentTypeCreditCardID;
			}
			set
			{
				// Assigning a value equal to the current one does nothing: no hooks, no events.
				// Strings compare by content, so the same text held in a new instance also raises
				// nothing. PropertyChanging is raised before the field is written, so a listener
				// that needs the old value must read it then.
				if ((this._PaymentTypeCreditCardID != value))
				{
					this.OnPaymentTypeCreditCardIDChanging(value);
					this.SendPropertyChanging();
					this._PaymentTypeCreditCardID = value;
					this.SendPropertyChanged("PaymentTypeCreditCardID");
					this.OnPaymentTypeCreditCardIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PaymentID
		{
			get
			{
				return this._PaymentID;
			}
			set
			{
				if ((this._PaymentID != value))
				{
					// Once the payment reference has been loaded or assigned, changing the raw key
					// would leave the two out of step, so the setter throws. To move the card to
					// another payment, assign tw_Payment instead; that path rewrites _PaymentID
					// itself.
					if (this._tw_Payment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPaymentIDChanging(value);
					this.SendPropertyChanging();
					this._PaymentID = value;
					this.SendPropertyChanged("PaymentID");
					this.OnPaymentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameOnCard", DbType="NVarChar(100)")]
		public string NameOnCard
		{
			get
			{
				return this._NameOnCard;
			}
			set
			{
				if ((this._NameOnCard != value))
				{
					this.OnNameOnCardChanging(value);
					this.SendPropertyChanging();
					this._NameOnCard = value;
					this.SendPropertyChanged("NameOnCard");
					this.OnNameOnCardChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurCode", DbType="NVarChar(50)")]
		public string RecurCode
		{
			get
			{
				return this._RecurCode;
			}
			set
			{
				if ((this._RecurCode != value))
				{
					this.OnRecurCodeChanging(value);
					this.SendPropertyChanging();
					this._RecurCode = value;
					this.SendPropertyChanged("RecurCode");
					this.OnRecurCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CardType", DbType="VarChar(50)")]
		public string CardType
		{
			get
			{
				return this._CardType;
			}
			set
			{
				if ((this._CardType != value))
				{
					this.OnCardTypeChanging(value);
					this.SendPropertyChanging();
					this._CardType = value;
					this.SendPropertyChanged("CardType");
					this.OnCardTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastFour", DbType="NVarChar(4)")]
		public string LastFour
		{
			get
			{
				return this._LastFour;
			}
			set
			{
				if ((this._LastFour != value))
				{
					this.OnLastFourChanging(value);
					this.SendPropertyChanging();
					this._LastFour = value;
					this.SendPropertyChanged("LastFour");
					this.OnLastFourChanged();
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeCreditCard", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
		public tw_Payment tw_Payment
		{
			get
			{
				return this._tw_Payment.Entity;
			}
			set
			{
				// The setter proceeds when the new payment differs from the current one. It also
				// proceeds when the reference was never loaded or assigned, so even a first
				// assignment of null is recorded as assigned.
				tw_Payment previousValue = this._tw_Payment.Entity;
				if (((previousValue != value) 
							|| (this._tw_Payment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the card is taken out of the old
						// payment's collection. Any re-entrant set of tw_Payment from that
						// collection then finds null on both sides and stops.
						this._tw_Payment.Entity = null;
						previousValue.tw_PaymentTypeCreditCards.Remove(this);
					}
					// The new payment is stored before it is added to its collection, for the same
					// reason. A re-entrant set back to this payment sees an equal,
					// already-assigned value and returns without repeating the work.
					this._tw_Payment.Entity = value;
					if ((value != null))
					{
						value.tw_PaymentTypeCreditCards.Add(this);
						// The key is written to the field directly, bypassing the PaymentID
						// setter. The foreign-key guard and the PaymentID hooks therefore do not
						// fire, and no separate PaymentID change event is raised.
						this._PaymentID = value.PaymentID;
					}
					else
					{
						// PaymentID is a non-nullable Guid, so removing the payment resets it to
						// default(Guid) rather than to null.
						this._PaymentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Payment");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		partial void OnCreated();

		partial void OnPaymentTypeCreditCardIDChanging(System.Guid value);
		partial void OnPaymentTypeCreditCardIDChanged();
		partial void OnPaymentIDChanging(System.Guid value);
		partial void OnPaymentIDChanged();
		partial void OnNameOnCardChanging(string value);
		partial void OnNameOnCardChanged();
		partial void OnRecurCodeChanging(string value);
		partial void OnRecurCodeChanged();
		partial void OnCardTypeChanging(string value);
		partial void OnCardTypeChanged();
		partial void OnLastFourChanging(string value);
		partial void OnLastFourChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The event is only raised when there is at least one subscriber; with none, the
				// change still goes ahead silently.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
