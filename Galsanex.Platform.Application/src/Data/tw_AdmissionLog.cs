/*
 * Maps one row of dbo.tw_AdmissionLog for LINQ to SQL: scalar columns plus three foreign-key links
 * (an admission, a start status and an optional left status). Each property setter does nothing
 * when the new value equals the old one. Otherwise it raises PropertyChanging, stores the value,
 * then raises PropertyChanged with the property name, so a subscribed listener sees every edit. A
 * raw foreign-key ID setter throws once its matching EntityRef has loaded or assigned an entity.
 * The entity-valued properties keep both sides in step: they detach from the old parent's
 * collection, attach to the new one and copy its key into the ID field.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AdmissionLog")]
	public class tw_AdmissionLog : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is passed to every PropertyChanging notification, so listeners get
		/// an empty property name and learn only that some property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AdmissionLogID;
		
		private System.Guid _AdmissionID;
		
		private System.Guid _MatriculationStatusID;
		
		private string _BeginDate;
		
		private System.Nullable<System.Guid> _LeftStatusID;
		
		private string _LeftDate;
		
		private string _LeftReason;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		/// <summary>
		/// Holds the start-status entity behind MatriculationStatusID and guards that ID's setter.
		/// </summary>
		private EntityRef<tw_MatriculationStatus> _tw_MatriculationStatus;

		/// <summary>
		/// A second reference to the same entity type, kept apart from the first; it backs the
		/// nullable LeftStatusID rather than MatriculationStatusID.
		/// </summary>
		private EntityRef<tw_MatriculationStatus> _tw_MatriculationStatus1;

		private EntityRef<tw_Admission> _tw_Admission;

		/// <summary>
		/// A default EntityRef has nothing loaded or assigned, so the raw ID setters are allowed
		/// until an entity is attached or lazily loaded.
		/// </summary>
		public tw_AdmissionLog()
		{
			this._tw_MatriculationStatus = default(EntityRef<tw_MatriculationStatus>);
			this._tw_MatriculationStatus1 = default(EntityRef<tw_MatriculationStatus>);
			this._tw_Admission = default(EntityRef<tw_Admission>);
		}
		
		/// <summary>
		/// Primary key; its setter raises change events but has no foreign-key guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmissionLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AdmissionLogID
		{
			get
			{
				return this._AdmissionLogID;
			}
			set
			{
				if ((this._AdmissionLogID != value))
				{
					this.SendPropertyChanging();
					this._AdmissionLogID = value;
					this.SendPropertyChanged("AdmissionLogID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmissionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AdmissionID
		{
			get
			{
				return this._AdmissionID;
			}
			set
			{
				if ((this._AdmissionID != value))
				{
					// Changing the ID while an admission entity is already present would leave the
					// reference pointing at a different row, so this throws instead. An equal
					// value returns earlier, so reassigning the same ID never throws.
					if (this._tw_Admission.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AdmissionID = value;
					this.SendPropertyChanged("AdmissionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MatriculationStatusID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MatriculationStatusID
		{
			get
			{
				return this._MatriculationStatusID;
			}
			set
			{
				if ((this._MatriculationStatusID != value))
				{
					if (this._tw_MatriculationStatus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MatriculationStatusID = value;
					this.SendPropertyChanged("MatriculationStatusID");
				}
			}
		}
		
		/// <summary>
		/// Mapped as a non-null NVarChar(50) text column, not a date; the setter itself does no
		/// null or format check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string BeginDate
		{
			get
			{
				return this._BeginDate;
			}
			set
			{
				if ((this._BeginDate != value))
				{
					this.SendPropertyChanging();
					this._BeginDate = value;
					this.SendPropertyChanged("BeginDate");
				}
			}
		}
		
		/// <summary>
		/// Null means no left status; guarded by the second status reference, not the first.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeftStatusID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> LeftStatusID
		{
			get
			{
				return this._LeftStatusID;
			}
			set
			{
				if ((this._LeftStatusID != value))
				{
					if (this._tw_MatriculationStatus1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeftStatusID = value;
					this.SendPropertyChanged("LeftStatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeftDate", DbType="NVarChar(50)")]
		public string LeftDate
		{
			get
			{
				return this._LeftDate;
			}
			set
			{
				if ((this._LeftDate != value))
				{
					this.SendPropertyChanging();
					this._LeftDate = value;
					this.SendPropertyChanged("LeftDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeftReason", DbType="NVarChar(MAX)")]
		public string LeftReason
		{
			get
			{
				return this._LeftReason;
			}
			set
			{
				if ((this._LeftReason != value))
				{
					this.SendPropertyChanging();
					this._LeftReason = value;
					this.SendPropertyChanged("LeftReason");
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are ordinary columns; nothing here stamps them, so callers must
		/// supply both values.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionLog", Storage="_tw_MatriculationStatus", ThisKey="MatriculationStatusID", OtherKey="MatriculationStatusID", IsForeignKey=true)]
		public tw_MatriculationStatus tw_MatriculationStatusStart
		{
			get
			{
				return this._tw_MatriculationStatus.Entity;
			}
			set
			{
				tw_MatriculationStatus previousValue = this._tw_MatriculationStatus.Entity;
				// Proceeds when a different entity is given, or when the reference was never
				// loaded or assigned. In that second case even assigning the current value (for
				// example null) marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_MatriculationStatus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's collection is touched,
						// then the new entity is stored.
						this._tw_MatriculationStatus.Entity = null;
						previousValue.tw_AdmissionLogs.Remove(this);
					}
					this._tw_MatriculationStatus.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionLogs.Add(this);
						// Writes the backing field directly, skipping the ID setter, whose guard
						// would now throw. Example: a status with MatriculationStatusID G makes
						// _MatriculationStatusID G; assigning null leaves Guid.Empty. Only one
						// PropertyChanged, for this association, is raised.
						this._MatriculationStatusID = value.MatriculationStatusID;
					}
					else
					{
						this._MatriculationStatusID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_MatriculationStatusStart");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionLog1", Storage="_tw_MatriculationStatus1", ThisKey="LeftStatusID", OtherKey="MatriculationStatusID", IsForeignKey=true)]
		public tw_MatriculationStatus tw_MatriculationStatusLeft
		{
			get
			{
				return this._tw_MatriculationStatus1.Entity;
			}
			set
			{
				tw_MatriculationStatus previousValue = this._tw_MatriculationStatus1.Entity;
				if (((previousValue != value) 
							|| (this._tw_MatriculationStatus1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MatriculationStatus1.Entity = null;
						// Uses the status's tw_AdmissionLogs1 collection, separate from the
						// tw_AdmissionLogs used by the start link, so one status can hold logs in
						// either role.
						previousValue.tw_AdmissionLogs1.Remove(this);
					}
					this._tw_MatriculationStatus1.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionLogs1.Add(this);
						this._LeftStatusID = value.MatriculationStatusID;
					}
					else
					{
						// Clearing the left status sets LeftStatusID back to null, unlike the
						// start link, which falls to Guid.Empty.
						this._LeftStatusID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MatriculationStatusLeft");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_AdmissionLog", Storage="_tw_Admission", ThisKey="AdmissionID", OtherKey="AdmissionID", IsForeignKey=true)]
		public tw_Admission tw_Admission
		{
			get
			{
				return this._tw_Admission.Entity;
			}
			set
			{
				tw_Admission previousValue = this._tw_Admission.Entity;
				if (((previousValue != value) 
							|| (this._tw_Admission.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Admission.Entity = null;
						previousValue.tw_AdmissionLogs.Remove(this);
					}
					this._tw_Admission.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionLogs.Add(this);
						// Same sync pattern as the status links: the admission's key is copied
						// into AdmissionID, and null leaves Guid.Empty.
						this._AdmissionID = value.AdmissionID;
					}
					else
					{
						this._AdmissionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Admission");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before a field changes; does nothing when no handler is attached. Virtual, so
		/// subclasses may replace it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new event args carrying the property name on each call with a subscriber.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
