/*
 * Maps one row of dbo.tw_HealthPermissionJoinHealthInfo to an object that LINQ to SQL can track
 * and persist; the row links one tw_HealthPermission to one tw_HealthInfo and also records an
 * optional agreement flag, signature and answer. Each column setter skips equal values, then runs
 * the partial Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged and
 * runs the Changed hook. The two parent properties set the matching key field from the parent and
 * move this row between the parents' tw_HealthPermissionJoinHealthInfos collections. The key
 * setters throw once the matching parent reference is loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthPermissionJoinHealthInfo")]
	public partial class tw_HealthPermissionJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance and reused on each PropertyChanging raise, so no argument
		/// object is allocated per change; it names no property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Primary key; the constructor does not assign it, so a new row keeps the Guid default
		/// until it is set.
		/// </summary>
		private System.Guid _HealthPermissionJoinHealthInfoID;

		/// <summary>
		/// Both parent keys are required columns, written either through their own setters or
		/// directly by the matching association setter.
		/// </summary>
		private System.Guid _HealthPermissionID;

		private System.Guid _HealthInfoID;

		/// <summary>
		/// Nullable, so three states are possible: true, false, or null when no choice is stored.
		/// </summary>
		private System.Nullable<bool> _Agree;

		private string _Signature;

		private string _Answer;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		/// <summary>
		/// Both references start unloaded and unassigned; once either is loaded or assigned, the
		/// matching key setter refuses direct changes.
		/// </summary>
		private EntityRef<tw_HealthInfo> _tw_HealthInfo;

		private EntityRef<tw_HealthPermission> _tw_HealthPermission;

	#region Extensibility Method Definitions
	/// <summary>
	/// Under C# rules, a call to a partial method that has no implementation is dropped; a Changing
	/// hook runs before the field is written, so throwing there leaves the value and the listeners
	/// untouched.
	/// </summary>
	partial void OnCreated();
	partial void OnHealthPermissionJoinHealthInfoIDChanging(System.Guid value);
	partial void OnHealthPermissionJoinHealthInfoIDChanged();
	partial void OnHealthPermissionIDChanging(System.Guid value);
	partial void OnHealthPermissionIDChanged();
	partial void OnHealthInfoIDChanging(System.Guid value);
	partial void OnHealthInfoIDChanged();
	partial void OnAgreeChanging(System.Nullable<bool> value);
	partial void OnAgreeChanged();
	partial void OnSignatureChanging(string value);
	partial void OnSignatureChanged();
	partial void OnAnswerChanging(string value);
	partial void OnAnswerChanged();
	partial void OnCreatedChanging(System.DateTime value);
	partial void OnCreatedChanged();
	partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
	partial void OnCreatedByChanged();
	partial void OnModifiedChanging(System.DateTime value);
	partial void OnModifiedChanged();
	partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
	partial void OnModifiedByChanged();
	#endregion

		public tw_HealthPermissionJoinHealthInfo()
		{
			this._tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
			this._tw_HealthPermission = default(EntityRef<tw_HealthPermission>);
			// Called after the references are reset, so a hook implementation sees them in their
			// initial state.
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthPermissionJoinHealthInfoID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid HealthPermissionJoinHealthInfoID
		{
			get
			{
				return this._HealthPermissionJoinHealthInfoID;
			}
			set
			{
				// Equal values return at once, so no hook runs and no event is raised.
				if ((this._HealthPermissionJoinHealthInfoID != value))
				{
					this.OnHealthPermissionJoinHealthInfoIDChanging(value);
					this.SendPropertyChanging();
					this._HealthPermissionJoinHealthInfoID = value;
					this.SendPropertyChanged("HealthPermissionJoinHealthInfoID");
					this.OnHealthPermissionJoinHealthInfoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthPermissionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid HealthPermissionID
		{
			get
			{
				return this._HealthPermissionID;
			}
			set
			{
				if ((this._HealthPermissionID != value))
				{
					// Direct key changes are refused while tw_HealthPermission is loaded or
					// assigned; change the parent through that property so the key and the entity
					// stay in agreement.
					if (this._tw_HealthPermission.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnHealthPermissionIDChanging(value);
					this.SendPropertyChanging();
					this._HealthPermissionID = value;
					this.SendPropertyChanged("HealthPermissionID");
					this.OnHealthPermissionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthInfoID", DbType="UniqueIdentifier NOT NULL")]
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
					// Same rule for tw_HealthInfo: after row.tw_HealthInfo = h, assigning a
					// different HealthInfoID throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._tw_HealthInfo.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnHealthInfoIDChanging(value);
					this.SendPropertyChanging();
					this._HealthInfoID = value;
					this.SendPropertyChanged("HealthInfoID");
					this.OnHealthInfoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Agree", DbType="Bit")]
		public System.Nullable<bool> Agree
		{
			get
			{
				return this._Agree;
			}
			set
			{
				// Uses a nullable comparison, so changing from null to false counts as a change,
				// since null and false are unequal.
				if ((this._Agree != value))
				{
					this.OnAgreeChanging(value);
					this.SendPropertyChanging();
					this._Agree = value;
					this.SendPropertyChanged("Agree");
					this.OnAgreeChanged();
				}
			}
		}
		
		/// <summary>
		/// Signature and Answer are nullable, and their columns limit them to 100 characters; these
		/// setters check neither length nor content.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Signature", DbType="NVarChar(100)")]
		public string Signature
		{
			get
			{
				return this._Signature;
			}
			set
			{
				if ((this._Signature != value))
				{
					this.OnSignatureChanging(value);
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
					this.OnSignatureChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Answer", DbType="NVarChar(100)")]
		public string Answer
		{
			get
			{
				return this._Answer;
			}
			set
			{
				if ((this._Answer != value))
				{
					this.OnAnswerChanging(value);
					this.SendPropertyChanging();
					this._Answer = value;
					this.SendPropertyChanged("Answer");
					this.OnAnswerChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthPermissionJoinHealthInfo", Storage="_tw_HealthInfo", ThisKey="HealthInfoID", OtherKey="HealthInfoID", IsForeignKey=true)]
		public tw_HealthInfo tw_HealthInfo
		{
			get
			{
				return this._tw_HealthInfo.Entity;
			}
			set
			{
				tw_HealthInfo previousValue = this._tw_HealthInfo.Entity;
				// Continues when the parent differs or when the reference was never loaded or
				// assigned, so a first assignment of null still marks it as assigned.
				if (((previousValue != value) 
							|| (this._tw_HealthInfo.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before this row is removed from the old parent's collection, so
						// any callback from that collection that sets this property to null finds
						// nothing to change and does not recurse.
						this._tw_HealthInfo.Entity = null;
						previousValue.tw_HealthPermissionJoinHealthInfos.Remove(this);
					}
					// Stored before Add, so a callback that assigns the same parent again does
					// nothing.
					this._tw_HealthInfo.Entity = value;
					if ((value != null))
					{
						value.tw_HealthPermissionJoinHealthInfos.Add(this);
						// Written to the field because the HealthInfoID setter would throw now
						// that the reference is assigned. Example: moving from info A to info B
						// removes this row from A's collection, adds it to B's, and sets
						// HealthInfoID to B.HealthInfoID.
						this._HealthInfoID = value.HealthInfoID;
					}
					else
					{
						// Unlinking sets the key to the Guid default, since the column is a
						// non-nullable Guid.
						this._HealthInfoID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_HealthInfo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthPermission_tw_HealthPermissionJoinHealthInfo", Storage="_tw_HealthPermission", ThisKey="HealthPermissionID", OtherKey="HealthPermissionID", IsForeignKey=true)]
		public tw_HealthPermission tw_HealthPermission
		{
			get
			{
				return this._tw_HealthPermission.Entity;
			}
			set
			{
				tw_HealthPermission previousValue = this._tw_HealthPermission.Entity;
				// Same steps as tw_HealthInfo, applied to the permission parent and
				// HealthPermissionID.
				if (((previousValue != value) 
							|| (this._tw_HealthPermission.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_HealthPermission.Entity = null;
						previousValue.tw_HealthPermissionJoinHealthInfos.Remove(this);
					}
					this._tw_HealthPermission.Entity = value;
					if ((value != null))
					{
						value.tw_HealthPermissionJoinHealthInfos.Add(this);
						this._HealthPermissionID = value.HealthPermissionID;
					}
					else
					{
						this._HealthPermissionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_HealthPermission");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called by every setter and both association setters before a change; does nothing when
		/// no listener is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Each call builds its own argument carrying the changed property's name, unlike the
		/// shared changing argument.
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
#pragma warning restore 1591
