/*
 * Maps two database tables to change-tracked objects for LINQ to SQL: tw_HealthInfo maps
 * dbo.tw_HealthInfo and tw_HealthMedicationCategory maps dbo.tw_HealthMedicationCategory. Each
 * scalar setter compares the new value with the old one. Only when they differ does it raise
 * PropertyChanging, write the field, then raise PropertyChanged, so the change tracker can record
 * the old state before it is overwritten. Related rows are held in EntitySet collections whose
 * attach and detach callbacks set or clear the child's back-reference, keeping both sides of each
 * association in step. tw_HealthInfo also holds an EntityRef to its owning tw_Person, and that
 * reference and PersonID are kept consistent with each other.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// A health record that belongs to exactly one person, through PersonID, and owns five child
    /// collections, all joined on HealthInfoID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthInfo")]
    public class tw_HealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
    {
		
		/// <summary>
		/// A single shared instance is reused for every PropertyChanging event, so the event never
		/// says which property is about to change. Listeners learn only that this object is about
		/// to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _HealthInfoID;
		
		private System.Guid _PersonID;

		private string _HealthInsuranceCompany;

		private string _HealthInsurancePolicyNumber;

		private string _HealthInsurancePolicyExpiration;
		
		private string _BloodType;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Each EntitySet below is created once in the constructor and never replaced, so the
		/// attach and detach callbacks bound there stay in force for the life of the object.
		/// </summary>
		private EntitySet<tw_HealthCareProvider> _tw_HealthCareProviders;
		
		private EntitySet<tw_HealthConditionJoinHealthInfo> _tw_HealthConditionJoinHealthInfos;
		
		private EntitySet<tw_HealthMedicationCategoryJoinHealthInfo> _tw_HealthMedicationCategoryJoinHealthInfos;
		
		private EntitySet<tw_HealthPermissionJoinHealthInfo> _tw_HealthPermissionJoinHealthInfos;
		
		private EntitySet<tw_HealthVaccinationJoinHealthInfo> _tw_HealthVaccinationJoinHealthInfos;

		/// <summary>
		/// Holds the owning person. It starts unloaded and unassigned, and its
		/// HasLoadedOrAssignedValue flag decides whether PersonID may still be set directly.
		/// </summary>
		private EntityRef<tw_Person> _tw_Person;
			/// <summary>
			/// Builds each child collection with this object's attach and detach methods. Adding an
			/// item then points the child's tw_HealthInfo back here, and removing it clears that
			/// reference.
			/// </summary>
			public tw_HealthInfo()
			{
				this._tw_HealthCareProviders = new EntitySet<tw_HealthCareProvider>(new Action<tw_HealthCareProvider>(this.attach_tw_HealthCareProviders), new Action<tw_HealthCareProvider>(this.detach_tw_HealthCareProviders));
				this._tw_HealthConditionJoinHealthInfos = new EntitySet<tw_HealthConditionJoinHealthInfo>(new Action<tw_HealthConditionJoinHealthInfo>(this.attach_tw_HealthConditionJoinHealthInfos), new Action<tw_HealthConditionJoinHealthInfo>(this.detach_tw_HealthConditionJoinHealthInfos));
				this._tw_HealthMedicationCategoryJoinHealthInfos = new EntitySet<tw_HealthMedicationCategoryJoinHealthInfo>(new Action<tw_HealthMedicationCategoryJoinHealthInfo>(this.attach_tw_HealthMedicationCategoryJoinHealthInfos), new Action<tw_HealthMedicationCategoryJoinHealthInfo>(this.detach_tw_HealthMedicationCategoryJoinHealthInfos));
				this._tw_HealthPermissionJoinHealthInfos = new EntitySet<tw_HealthPermissionJoinHealthInfo>(new Action<tw_HealthPermissionJoinHealthInfo>(this.attach_tw_HealthPermissionJoinHealthInfos), new Action<tw_HealthPermissionJoinHealthInfo>(this.detach_tw_HealthPermissionJoinHealthInfos));
				this._tw_HealthVaccinationJoinHealthInfos = new EntitySet<tw_HealthVaccinationJoinHealthInfo>(new Action<tw_HealthVaccinationJoinHealthInfo>(this.attach_tw_HealthVaccinationJoinHealthInfos), new Action<tw_HealthVaccinationJoinHealthInfo>(this.detach_tw_HealthVaccinationJoinHealthInfos));
				// default(EntityRef) has no entity and no loaded or assigned value, so PersonID
				// stays writable until a person is loaded or assigned.
				this._tw_Person = default(EntityRef<tw_Person>);
			}
		
		/// <summary>
		/// The key is not marked as generated by the database, so the caller must assign a Guid
		/// before insert. Otherwise it stays Guid.Empty.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthInfoID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid HealthInfoID
		{
			get
			{
				return this._HealthInfoID;
			}
			set
			{
				if ((this._HealthInfoID != value))
				{
					this.SendPropertyChanging();
					this._HealthInfoID = value;
					this.SendPropertyChanged("HealthInfoID");
				}
			}
		}
		
		/// <summary>
		/// Raw foreign key to tw_Person. After the tw_Person reference is loaded or assigned,
		/// change the owner through that property instead.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				if ((this._PersonID != value))
				{
					// Once the reference holds a value, changing only the key would let the key
					// and the object disagree, so the setter throws rather than allow it. Setting
					// the same value is still allowed, because the equality check comes first.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
				}
			}
		}
		
		/// <summary>
		/// The column lengths in these attributes are not checked by the setters. An over-long
		/// string is accepted here and only meets the column limit when the change is sent to the
		/// database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthInsuranceCompany", DbType="NVarChar(200)")]
		public string HealthInsuranceCompany
		{
			get
			{
				return this._HealthInsuranceCompany;
			}
			set
			{
				if ((this._HealthInsuranceCompany != value))
				{
					this.SendPropertyChanging();
					this._HealthInsuranceCompany = value;
					this.SendPropertyChanged("HealthInsuranceCompany");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthInsurancePolicyNumber", DbType="NVarChar(200)")]
		public string HealthInsurancePolicyNumber
		{
			get
			{
				return this._HealthInsurancePolicyNumber;
			}
			set
			{
				if ((this._HealthInsurancePolicyNumber != value))
				{
					this.SendPropertyChanging();
					this._HealthInsurancePolicyNumber = value;
					this.SendPropertyChanged("HealthInsurancePolicyNumber");
				}
			}
		}
		
		/// <summary>
		/// The expiration is stored as free text of up to 50 characters, not as a date, and nothing
		/// here parses or validates it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthInsurancePolicyExpiration", DbType="NVarChar(50)")]
		public string HealthInsurancePolicyExpiration
		{
			get
			{
				return this._HealthInsurancePolicyExpiration;
			}
			set
			{
				if ((this._HealthInsurancePolicyExpiration != value))
				{
					this.SendPropertyChanging();
					this._HealthInsurancePolicyExpiration = value;
					this.SendPropertyChanged("HealthInsurancePolicyExpiration");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BloodType", DbType="NVarChar(50)")]
		public string BloodType
		{
			get
			{
				return this._BloodType;
			}
			set
			{
				if ((this._BloodType != value))
				{
					this.SendPropertyChanging();
					this._BloodType = value;
					this.SendPropertyChanged("BloodType");
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are non-null DateTime columns. An unset value is DateTime.MinValue
		/// (year 1), which falls below the lowest date SQL Server's datetime type can hold, so both
		/// must be set before insert.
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
		
		/// <summary>
		/// Comparing nullable Guids with != is true when exactly one side is null. Going from null
		/// to a Guid, or back, therefore raises both events.
		/// </summary>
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
		/// Child providers whose HealthInfoID equals this record's HealthInfoID. The collection is
		/// populated by LINQ to SQL when it is enumerated.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthCareProvider", Storage="_tw_HealthCareProviders", ThisKey="HealthInfoID", OtherKey="HealthInfoID")]
		public EntitySet<tw_HealthCareProvider> tw_HealthCareProviders
		{
			get
			{
				return this._tw_HealthCareProviders;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the
				// instance. Each removed or added item then passes through the detach or attach
				// callback.
				this._tw_HealthCareProviders.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthConditionJoinHealthInfo", Storage="_tw_HealthConditionJoinHealthInfos", ThisKey="HealthInfoID", OtherKey="HealthInfoID")]
		public EntitySet<tw_HealthConditionJoinHealthInfo> tw_HealthConditionJoinHealthInfos
		{
			get
			{
				return this._tw_HealthConditionJoinHealthInfos;
			}
			set
			{
				this._tw_HealthConditionJoinHealthInfos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthMedicationCategoryJoinHealthInfo", Storage="_tw_HealthMedicationCategoryJoinHealthInfos", ThisKey="HealthInfoID", OtherKey="HealthInfoID")]
		public EntitySet<tw_HealthMedicationCategoryJoinHealthInfo> tw_HealthMedicationCategoryJoinHealthInfos
		{
			get
			{
				return this._tw_HealthMedicationCategoryJoinHealthInfos;
			}
			set
			{
				this._tw_HealthMedicationCategoryJoinHealthInfos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthPermissionJoinHealthInfo", Storage="_tw_HealthPermissionJoinHealthInfos", ThisKey="HealthInfoID", OtherKey="HealthInfoID")]
		public EntitySet<tw_HealthPermissionJoinHealthInfo> tw_HealthPermissionJoinHealthInfos
		{
			get
			{
				return this._tw_HealthPermissionJoinHealthInfos;
			}
			set
			{
				this._tw_HealthPermissionJoinHealthInfos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthVaccinationJoinHealthInfo", Storage="_tw_HealthVaccinationJoinHealthInfos", ThisKey="HealthInfoID", OtherKey="HealthInfoID")]
		public EntitySet<tw_HealthVaccinationJoinHealthInfo> tw_HealthVaccinationJoinHealthInfos
		{
			get
			{
				return this._tw_HealthVaccinationJoinHealthInfos;
			}
			set
			{
				this._tw_HealthVaccinationJoinHealthInfos.Assign(value);
			}
		}
		
		/// <summary>
		/// The owning person. Setting it also rewrites PersonID and moves this record between the
		/// old and new person's tw_HealthInfos collections.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_HealthInfo", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				// Proceeds if the person changes, or if nothing was loaded or assigned yet. So
				// even a first assignment of null, or of the same value, is recorded as an
				// assigned value, which then locks PersonID.
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// With no previous person, there is no collection to leave and this step is
					// skipped.
					if ((previousValue != null))
					{
						// The reference is cleared before leaving the old person's collection. If
						// that removal calls back into this setter with null, the reference
						// already equals null and is marked assigned, so the call does nothing.
						this._tw_Person.Entity = null;
						previousValue.tw_HealthInfos.Remove(this);
					}
					// The new reference is stored before joining the new person's collection. Any
					// call back into this setter with the same person then finds nothing to
					// change.
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_HealthInfos.Add(this);
						// The key is written to the field directly, because the PersonID setter
						// would now throw, since the reference has just been assigned.
						this._PersonID = value.PersonID;
					}
					else
					{
						// Detaching from any person leaves PersonID as Guid.Empty, which a NOT
						// NULL key column still accepts but which matches no person.
						this._PersonID = default(System.Guid);
					}
					// Only "tw_Person" is announced here, although _PersonID may also have changed
					// in this call.
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field or relationship change. It does nothing when nobody has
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
		/// Raised after the field is written and names the property. Unlike the changing event, it
		/// allocates new event arguments each time.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a provider is added to tw_HealthCareProviders. This record announces a change
		/// first, then the child's own setter takes over the link. The same pattern repeats for
		/// each collection below.
		/// </summary>
		private void attach_tw_HealthCareProviders(tw_HealthCareProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = this;
		}
		
		/// <summary>
		/// Runs when a provider is removed from the set. Clearing the child's reference unlinks it
		/// from this record.
		/// </summary>
		private void detach_tw_HealthCareProviders(tw_HealthCareProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = null;
		}
		
		private void attach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = this;
		}
		
		private void detach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = null;
		}
		
		private void attach_tw_HealthMedicationCategoryJoinHealthInfos(tw_HealthMedicationCategoryJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = this;
		}
		
		private void detach_tw_HealthMedicationCategoryJoinHealthInfos(tw_HealthMedicationCategoryJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = null;
		}
		
		private void attach_tw_HealthPermissionJoinHealthInfos(tw_HealthPermissionJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = this;
		}
		
		private void detach_tw_HealthPermissionJoinHealthInfos(tw_HealthPermissionJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = null;
		}
		
		private void attach_tw_HealthVaccinationJoinHealthInfos(tw_HealthVaccinationJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = this;
		}
		
		private void detach_tw_HealthVaccinationJoinHealthInfos(tw_HealthVaccinationJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthInfo = null;
		}
    }
}
namespace Galsanex.Platform.Application.Data{
	#region tw_HealthMedicationCategory Model From Dbml

    /// <summary>
    /// A lookup row of medication categories, linked to health records only through the join
    /// entities in its single child collection.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthMedicationCategory")]
    public class tw_HealthMedicationCategory : INotifyPropertyChanging, INotifyPropertyChanged
    {
	
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _HealthMedicationCategoryID;
		
		private string _Title;
		
		private string _Description;

		/// <summary>
		/// Unlike tw_HealthInfo, Created is nullable here, while Modified is still a non-null
		/// DateTime and must be set before insert.
		/// </summary>
		private System.Nullable<System.DateTime> _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_HealthMedicationCategoryJoinHealthInfo> _tw_HealthMedicationCategoryJoinHealthInfos;

			/// <summary>
			/// This class has no parent reference, so only the one child set needs wiring to the
			/// attach and detach callbacks.
			/// </summary>
			public tw_HealthMedicationCategory()
			{
				this._tw_HealthMedicationCategoryJoinHealthInfos = new EntitySet<tw_HealthMedicationCategoryJoinHealthInfo>(new Action<tw_HealthMedicationCategoryJoinHealthInfo>(this.attach_tw_HealthMedicationCategoryJoinHealthInfos), new Action<tw_HealthMedicationCategoryJoinHealthInfo>(this.detach_tw_HealthMedicationCategoryJoinHealthInfos));
			}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthMedicationCategoryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid HealthMedicationCategoryID
		{
			get
			{
				return this._HealthMedicationCategoryID;
			}
			set
			{
				if ((this._HealthMedicationCategoryID != value))
				{
					this.SendPropertyChanging();
					this._HealthMedicationCategoryID = value;
					this.SendPropertyChanged("HealthMedicationCategoryID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column, but the setter still accepts null. Only the
		/// lengths and nullability declared for the database apply when changes are sent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// Because this is nullable, a null on either side of the comparison counts as a change
		/// when the other side holds a date.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime")]
		public System.Nullable<System.DateTime> Created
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
		/// Join rows whose HealthMedicationCategoryID matches this category's key. The same join
		/// type also appears in tw_HealthInfo's collection, on HealthInfoID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthMedicationCategory_tw_HealthMedicationCategoryJoinHealthInfo", Storage="_tw_HealthMedicationCategoryJoinHealthInfos", ThisKey="HealthMedicationCategoryID", OtherKey="HealthMedicationCategoryID")]
		public EntitySet<tw_HealthMedicationCategoryJoinHealthInfo> tw_HealthMedicationCategoryJoinHealthInfos
		{
			get
			{
				return this._tw_HealthMedicationCategoryJoinHealthInfos;
			}
			set
			{
				this._tw_HealthMedicationCategoryJoinHealthInfos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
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
		
		/// <summary>
		/// Adding a join row here points its tw_HealthMedicationCategory at this category, so the
		/// row's category side is set from this end.
		/// </summary>
		private void attach_tw_HealthMedicationCategoryJoinHealthInfos(tw_HealthMedicationCategoryJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthMedicationCategory = this;
		}
		
		/// <summary>
		/// Removing a join row clears its category reference. Its link to a health record is left
		/// untouched by this call.
		/// </summary>
		private void detach_tw_HealthMedicationCategoryJoinHealthInfos(tw_HealthMedicationCategoryJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthMedicationCategory = null;
		}
    }
	#endregion
}
