/*
 * Maps one row of dbo.tw_RegistrationJoinGradebookEntry for LINQ to SQL, recording points, out-of
 * points, percentage, scale item and audit fields against a registration and a gradebook entry.
 * Scalar setters ignore equal values; otherwise they call the partial Changing hook, raise
 * PropertyChanging, write the field, raise PropertyChanged and call the Changed hook. The two
 * required keys, RegistrationID and GradebookEntryID, are each paired with a deferred reference.
 * The reference setters keep the key field and each parent's tw_RegistrationJoinGradebookEntries
 * set in step, while the key setters reject a change once their reference holds a value.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_RegistrationJoinGradebookEntry")]
	public partial class tw_RegistrationJoinGradebookEntry : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every changing event; its empty name only signals that some
		/// member of this entity is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key field. Its setter has no reference guard because neither association uses it
		/// as this side's key.
		/// </summary>
		private System.Guid _RegistrationJoinGradebookEntryID;
		
		private System.Guid _RegistrationID;
		
		private System.Guid _GradebookEntryID;
		
		/// <summary>
		/// Points, OutOfPoints and Percentage are Decimal(10,5), allowing up to five digits on each
		/// side of the point, for example 98.5 or 100.00000.
		/// </summary>
		private System.Nullable<decimal> _Points;
		
		private System.Nullable<System.Guid> _GradebookScaleItemID;
		
		private System.Nullable<decimal> _OutOfPoints;
		
		private System.Nullable<decimal> _Percentage;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Deferred references to the gradebook entry and the registration. Each key setter throws
		/// once its reference is loaded or assigned.
		/// </summary>
		private EntityRef<tw_GradebookEntry> _tw_GradebookEntry;
		
		private EntityRef<tw_Registration> _tw_Registration;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Hooks that another part of this partial class may implement; calling one without an
    /// implementation does nothing.
    /// </summary>
    partial void OnCreated();
    partial void OnRegistrationJoinGradebookEntryIDChanging(System.Guid value);
    partial void OnRegistrationJoinGradebookEntryIDChanged();
    partial void OnRegistrationIDChanging(System.Guid value);
    partial void OnRegistrationIDChanged();
    partial void OnGradebookEntryIDChanging(System.Guid value);
    partial void OnGradebookEntryIDChanged();
    partial void OnPointsChanging(System.Nullable<decimal> value);
    partial void OnPointsChanged();
    partial void OnGradebookScaleItemIDChanging(System.Nullable<System.Guid> value);
    partial void OnGradebookScaleItemIDChanged();
    partial void OnOutOfPointsChanging(System.Nullable<decimal> value);
    partial void OnOutOfPointsChanged();
    partial void OnPercentageChanging(System.Nullable<decimal> value);
    partial void OnPercentageChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		/// <summary>
		/// Both references start with nothing loaded or assigned before OnCreated runs.
		/// </summary>
		public tw_RegistrationJoinGradebookEntry()
		{
			this._tw_GradebookEntry = default(EntityRef<tw_GradebookEntry>);
			this._tw_Registration = default(EntityRef<tw_Registration>);
			OnCreated();
		}
		
		/// <summary>
		/// Storage points at the field, so LINQ to SQL fills it directly when reading rows,
		/// bypassing the setter, hooks and events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationJoinGradebookEntryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid RegistrationJoinGradebookEntryID
		{
			get
			{
				return this._RegistrationJoinGradebookEntryID;
			}
			set
			{
				// An equal write returns early and leaves the entity unmarked as changed.
				if ((this._RegistrationJoinGradebookEntryID != value))
				{
					this.OnRegistrationJoinGradebookEntryIDChanging(value);
					// Changing must precede the write so a tracking DataContext can record the
					// original value first.
					this.SendPropertyChanging();
					this._RegistrationJoinGradebookEntryID = value;
					this.SendPropertyChanged("RegistrationJoinGradebookEntryID");
					this.OnRegistrationJoinGradebookEntryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid RegistrationID
		{
			get
			{
				return this._RegistrationID;
			}
			set
			{
				if ((this._RegistrationID != value))
				{
					// After tw_Registration is loaded or assigned, a direct key change would
					// contradict it, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException. Reassign tw_Registration
					// instead.
					if (this._tw_Registration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnRegistrationIDChanging(value);
					this.SendPropertyChanging();
					this._RegistrationID = value;
					this.SendPropertyChanged("RegistrationID");
					this.OnRegistrationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookEntryID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookEntryID
		{
			get
			{
				return this._GradebookEntryID;
			}
			set
			{
				if ((this._GradebookEntryID != value))
				{
					// Same guard for the gradebook entry key and its reference.
					if (this._tw_GradebookEntry.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGradebookEntryIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookEntryID = value;
					this.SendPropertyChanged("GradebookEntryID");
					this.OnGradebookEntryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Points", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> Points
		{
			get
			{
				return this._Points;
			}
			set
			{
				if ((this._Points != value))
				{
					this.OnPointsChanging(value);
					this.SendPropertyChanging();
					this._Points = value;
					this.SendPropertyChanged("Points");
					this.OnPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookScaleItemID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GradebookScaleItemID
		{
			get
			{
				return this._GradebookScaleItemID;
			}
			set
			{
				if ((this._GradebookScaleItemID != value))
				{
					this.OnGradebookScaleItemIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookScaleItemID = value;
					this.SendPropertyChanged("GradebookScaleItemID");
					this.OnGradebookScaleItemIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutOfPoints", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> OutOfPoints
		{
			get
			{
				return this._OutOfPoints;
			}
			set
			{
				if ((this._OutOfPoints != value))
				{
					this.OnOutOfPointsChanging(value);
					this.SendPropertyChanging();
					this._OutOfPoints = value;
					this.SendPropertyChanged("OutOfPoints");
					this.OnOutOfPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Percentage", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> Percentage
		{
			get
			{
				return this._Percentage;
			}
			set
			{
				if ((this._Percentage != value))
				{
					this.OnPercentageChanging(value);
					this.SendPropertyChanging();
					this._Percentage = value;
					this.SendPropertyChanged("Percentage");
					this.OnPercentageChanged();
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are NOT NULL and hold DateTime.MinValue on a new entity until they
		/// are set.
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
		
		/// <summary>
		/// Joins GradebookEntryID on both tables, with this class as the foreign-key side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookEntry_tw_RegistrationJoinGradebookEntry", Storage="_tw_GradebookEntry", ThisKey="GradebookEntryID", OtherKey="GradebookEntryID", IsForeignKey=true)]
		public tw_GradebookEntry tw_GradebookEntry
		{
			get
			{
				return this._tw_GradebookEntry.Entity;
			}
			set
			{
				tw_GradebookEntry previousValue = this._tw_GradebookEntry.Entity;
				// Also runs for an equal value when the reference was never loaded or assigned, so
				// a first assignment of null still marks it as assigned.
				if (((previousValue != value) 
							|| (this._tw_GradebookEntry.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is nulled before removal from the old parent's set, so a
						// write-back caused by that removal finds no change and stops.
						this._tw_GradebookEntry.Entity = null;
						previousValue.tw_RegistrationJoinGradebookEntries.Remove(this);
					}
					this._tw_GradebookEntry.Entity = value;
					if ((value != null))
					{
						value.tw_RegistrationJoinGradebookEntries.Add(this);
						// Written to the field, not through GradebookEntryID, whose setter would
						// now throw. The key change is therefore announced only under the
						// association name.
						this._GradebookEntryID = value.GradebookEntryID;
					}
					else
					{
						// Both keys here are non-nullable, so clearing a reference sets its key to
						// default(Guid), not null.
						this._GradebookEntryID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_GradebookEntry");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_RegistrationJoinGradebookEntry", Storage="_tw_Registration", ThisKey="RegistrationID", OtherKey="RegistrationID", IsForeignKey=true)]
		public tw_Registration tw_Registration
		{
			get
			{
				return this._tw_Registration.Entity;
			}
			set
			{
				tw_Registration previousValue = this._tw_Registration.Entity;
				// Same pattern as tw_GradebookEntry above, keeping RegistrationID, this reference
				// and the registration's tw_RegistrationJoinGradebookEntries set in step.
				if (((previousValue != value) 
							|| (this._tw_Registration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Registration.Entity = null;
						previousValue.tw_RegistrationJoinGradebookEntries.Remove(this);
					}
					this._tw_Registration.Entity = value;
					if ((value != null))
					{
						value.tw_RegistrationJoinGradebookEntries.Add(this);
						this._RegistrationID = value.RegistrationID;
					}
					else
					{
						this._RegistrationID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Registration");
				}
			}
		}
		
		/// <summary>
		/// A tracking DataContext subscribes to this event to learn when to snapshot original
		/// values.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Checks for a subscriber before raising, then passes the shared empty-name args.
		/// </summary>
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
				// New args on each call carry the property or association name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
#pragma warning restore 1591
