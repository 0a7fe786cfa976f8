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
	/// The table attribute binds this class to the table, and the
	/// INotifyPropertyChanging/INotifyPropertyChanged pair lets a DataContext record which rows
	/// changed without keeping snapshot copies.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadContract")]
	public class tw_LeadContract : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// PropertyChanging is always raised with an empty property name, so one shared args object
		/// serves every instance and every property and saves an allocation per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key (IsPrimaryKey on LeadContractID); non-nullable, like _LeadID.
		/// </summary>
		private System.Guid _LeadContractID;
		
		private System.Guid _LeadID;
		
		private System.Nullable<System.Guid> _InvoiceID;
		
		private System.Nullable<System.Guid> _TuitionInsuranceInvoiceID;
		
		private System.Nullable<System.Guid> _MultiPartFormInstanceID;
		
		/// <summary>
		/// Mapped as VarChar(50) NOT NULL with CanBeNull=false, so the column rejects null even
		/// though the field is a string.
		/// </summary>
		private string _DateOfContract;
		
		private string _DueDateOverride;
		
		private string _TuitionInsuranceDueDateOverride;
		
		private System.Nullable<System.Guid> _ResponsiblePersonID;
		
		private bool _ReleaseToParents;
		
		private System.Nullable<System.Guid> _LeadContractPaymentScheduleID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Holds the related form instance, loaded or assigned; HasLoadedOrAssignedValue on this
		/// and the other EntityRefs controls whether the raw key setters may run.
		/// </summary>
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;
		
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_Lead> _tw_Lead;
		
		private EntityRef<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedule;
		
		private EntityRef<tw_Invoice> _tw_Invoice;
		
		/// <summary>
		/// Second reference to tw_Invoice, joined through TuitionInsuranceInvoiceID instead of
		/// InvoiceID, and paired with the invoice's tw_LeadContracts1 collection.
		/// </summary>
		private EntityRef<tw_Invoice> _tw_Invoice1;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each EntityRef starts empty with HasLoadedOrAssignedValue false, so the key properties
		/// can be set freely until a reference is loaded or assigned.
		/// </summary>
		public tw_LeadContract()
		{
            this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
            this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_Lead = default(EntityRef<tw_Lead>);
            this._tw_LeadContractPaymentSchedule = default(EntityRef<tw_LeadContractPaymentSchedule>);
            this._tw_Invoice = default(EntityRef<tw_Invoice>);
            this._tw_Invoice1 = default(EntityRef<tw_Invoice>);
		}

		/// <summary>
		/// Raised before a field is written; the null check skips the call when nothing has
		/// subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike SendPropertyChanging, this creates new args on each call because it carries the
		/// name of the changed property.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadContractID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadContractID
		{
			get
			{
				return this._LeadContractID;
			}
			set
			{
				// The inequality check means assigning the current value raises no events and the
				// context records no change.
				if ((this._LeadContractID != value))
				{
					this.SendPropertyChanging();
					this._LeadContractID = value;
					this.SendPropertyChanged("LeadContractID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LeadID
		{
			get
			{
				return this._LeadID;
			}
			set
			{
				if ((this._LeadID != value))
				{
					// Once tw_Lead holds an entity, changing the raw key would make it disagree
					// with that entity, so this throws
					// ForeignKeyReferenceAlreadyHasValueException; change the lead through the
					// tw_Lead property, which writes _LeadID itself.
					if (this._tw_Lead.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadID = value;
					this.SendPropertyChanged("LeadID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InvoiceID
		{
			get
			{
				return this._InvoiceID;
			}
			set
			{
				// Lifted Guid? comparison: null against null counts as equal, and null against a
				// value counts as different, so clearing a set key does raise events.
				if ((this._InvoiceID != value))
				{
					if (this._tw_Invoice.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InvoiceID = value;
					this.SendPropertyChanged("InvoiceID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TuitionInsuranceInvoiceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> TuitionInsuranceInvoiceID
		{
			get
			{
				return this._TuitionInsuranceInvoiceID;
			}
			set
			{
				if ((this._TuitionInsuranceInvoiceID != value))
				{
					// This guard checks _tw_Invoice1, not _tw_Invoice, because
					// TuitionInsuranceInvoiceID is the ThisKey of the tw_Invoice1 association.
					if (this._tw_Invoice1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TuitionInsuranceInvoiceID = value;
					this.SendPropertyChanged("TuitionInsuranceInvoiceID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MultiPartFormInstanceID
		{
			get
			{
				return this._MultiPartFormInstanceID;
			}
			set
			{
				if ((this._MultiPartFormInstanceID != value))
				{
					if (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MultiPartFormInstanceID = value;
					this.SendPropertyChanged("MultiPartFormInstanceID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfContract", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DateOfContract
		{
			get
			{
				return this._DateOfContract;
			}
			set
			{
				// String inequality compares contents, so assigning equal text in a different
				// string instance raises no events.
				if ((this._DateOfContract != value))
				{
					this.SendPropertyChanging();
					this._DateOfContract = value;
					this.SendPropertyChanged("DateOfContract");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueDateOverride", DbType="NVarChar(50)")]
		public string DueDateOverride
		{
			get
			{
				return this._DueDateOverride;
			}
			set
			{
				if ((this._DueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._DueDateOverride = value;
					this.SendPropertyChanged("DueDateOverride");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResponsiblePersonID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ResponsiblePersonID
		{
			get
			{
				return this._ResponsiblePersonID;
			}
			set
			{
				if ((this._ResponsiblePersonID != value))
				{
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ResponsiblePersonID = value;
					this.SendPropertyChanged("ResponsiblePersonID");
				}
			}
		}

        /// <summary>
        /// Same ColumnAttribute as the others, written in short form through the
        /// System.Data.Linq.Mapping using.
        /// </summary>
        [Column(Storage="_ReleaseToParents", DbType="Bit NOT NULL")]
        public bool ReleaseToParents
        {
            get
            {
                return this._ReleaseToParents;
            }
            set
            {
                if ((this._ReleaseToParents != value))
                {
                    this.SendPropertyChanging();
                    this._ReleaseToParents = value;
                    this.SendPropertyChanged("ReleaseToParents");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadContractPaymentScheduleID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> LeadContractPaymentScheduleID
		{
			get
			{
				return this._LeadContractPaymentScheduleID;
			}
			set
			{
				if ((this._LeadContractPaymentScheduleID != value))
				{
					if (this._tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadContractPaymentScheduleID = value;
					this.SendPropertyChanged("LeadContractPaymentScheduleID");
				}
			}
		}

		/// <summary>
		/// Created and Modified are NOT NULL DateTime columns, and this class never sets them
		/// itself; callers must assign them before saving.
		/// </summary>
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
		/// ThisKey MultiPartFormInstanceID on this row matches OtherKey on the form instance;
		/// IsForeignKey marks this side as the one holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_LeadContract", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}
			set
			{
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				// The second test lets the first assignment go through even when the value equals
				// the empty reference, null included, so the reference becomes assigned and the
				// key is written.
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if the collection's removal
						// logic assigns back to this property, it finds previousValue and value
						// both null with a value already assigned, and does nothing.
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_LeadContracts.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						// The key is copied into the field, not through MultiPartFormInstanceID,
						// whose guard would throw now that the EntityRef holds an assigned value.
						value.tw_LeadContracts.Add(this);
						this._MultiPartFormInstanceID = value.MultiPartFormInstanceID;
					}
					else
					{
						// Assigning null detaches the form instance and clears the key to null.
						this._MultiPartFormInstanceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartFormInstance");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadContract", Storage="_tw_Person", ThisKey="ResponsiblePersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_LeadContracts.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContracts.Add(this);
						// The association maps ResponsiblePersonID to the person's PersonID, so
						// the key comes from PersonID.
						this._ResponsiblePersonID = value.PersonID;
					}
					else
					{
						this._ResponsiblePersonID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadContract", Storage="_tw_Lead", ThisKey="LeadID", OtherKey="LeadID", IsForeignKey=true)]
		public tw_Lead tw_Lead
		{
			get
			{
				return this._tw_Lead.Entity;
			}
			set
			{
				tw_Lead previousValue = this._tw_Lead.Entity;
				if (((previousValue != value) 
							|| (this._tw_Lead.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Lead.Entity = null;
						previousValue.tw_LeadContracts.Remove(this);
					}
					this._tw_Lead.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContracts.Add(this);
						this._LeadID = value.LeadID;
					}
					else
					{
						// LeadID is a non-nullable Guid, so clearing the lead resets it to
						// default(Guid) rather than null.
						this._LeadID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Lead");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadContractPaymentSchedule_tw_LeadContract", Storage="_tw_LeadContractPaymentSchedule", ThisKey="LeadContractPaymentScheduleID", OtherKey="LeadContractPaymentScheduleID", IsForeignKey=true)]
		public tw_LeadContractPaymentSchedule tw_LeadContractPaymentSchedule
		{
			get
			{
				return this._tw_LeadContractPaymentSchedule.Entity;
			}
			set
			{
				tw_LeadContractPaymentSchedule previousValue = this._tw_LeadContractPaymentSchedule.Entity;
				if (((previousValue != value) 
							|| (this._tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_LeadContractPaymentSchedule.Entity = null;
						previousValue.tw_LeadContracts.Remove(this);
					}
					this._tw_LeadContractPaymentSchedule.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContracts.Add(this);
						this._LeadContractPaymentScheduleID = value.LeadContractPaymentScheduleID;
					}
					else
					{
						this._LeadContractPaymentScheduleID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_LeadContractPaymentSchedule");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_LeadContract", Storage="_tw_Invoice", ThisKey="InvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
		public tw_Invoice tw_Invoice
		{
			get
			{
				return this._tw_Invoice.Entity;
			}
			set
			{
				tw_Invoice previousValue = this._tw_Invoice.Entity;
				if (((previousValue != value) 
							|| (this._tw_Invoice.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Invoice.Entity = null;
						previousValue.tw_LeadContracts.Remove(this);
					}
					this._tw_Invoice.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContracts.Add(this);
						// For example, assigning an invoice whose InvoiceID is X sets InvoiceID to
						// X, and that invoice's tw_LeadContracts now contains this contract.
						this._InvoiceID = value.InvoiceID;
					}
					else
					{
						this._InvoiceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Invoice");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_LeadContract1", Storage="_tw_Invoice1", ThisKey="TuitionInsuranceInvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
		public tw_Invoice tw_Invoice1
		{
			get
			{
				return this._tw_Invoice1.Entity;
			}
			set
			{
				tw_Invoice previousValue = this._tw_Invoice1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Invoice1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Invoice1.Entity = null;
						// The tuition insurance relation uses the invoice's tw_LeadContracts1
						// collection, so one invoice can list this contract under either relation
						// without the two mixing.
						previousValue.tw_LeadContracts1.Remove(this);
					}
					this._tw_Invoice1.Entity = value;
					if ((value != null))
					{
						value.tw_LeadContracts1.Add(this);
						this._TuitionInsuranceInvoiceID = value.InvoiceID;
					}
					else
					{
						this._TuitionInsuranceInvoiceID = default(Nullable<System.Guid>);
					}
					// The change is reported under the association name tw_Invoice1, not
					// TuitionInsuranceInvoiceID, although the key field was changed as well.
					this.SendPropertyChanged("tw_Invoice1");
				}
			}
		}
	}
}
#pragma warning restore 1591
