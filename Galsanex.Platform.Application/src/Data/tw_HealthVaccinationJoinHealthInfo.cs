/*
 * Maps one row of dbo.tw_HealthVaccinationJoinHealthInfo for LINQ to SQL, linking a
 * tw_HealthVaccination and a tw_HealthInfo by two Guid keys and carrying dose, date, exemption and
 * audit columns. Every setter skips equal values; otherwise it raises PropertyChanging, stores the
 * field and raises PropertyChanged, which lets a DataContext track edits. The two association
 * properties keep the parent entity, the parent's child collection and the raw key field in step.
 * Once an association has been loaded or assigned, the matching key setter refuses changes, so
 * keys then have to be changed through the entity properties.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthVaccinationJoinHealthInfo")]
	public class tw_HealthVaccinationJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared PropertyChanging argument with an empty property name, so each change reports
		/// only that something is changing and no allocation happens per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _HealthVaccinationJoinHealthInfoID;
		
		private System.Guid _HealthVaccinationID;
		
		private System.Guid _HealthInfoID;
		
		/// <summary>
		/// Date-like columns here are plain NVarChar(50) strings, and nothing in this class parses
		/// them or checks their length.
		/// </summary>
		private string _VaccinatedDate;
		
		private string _ExpirationDate;
		
		private string _ExemptionType;
		
		private string _ExemptionDate;
		
		private string _Verified;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _Notes;
		
		private string _Dose;
		
		private System.Nullable<System.DateTime> _VaccinationCompletedDate;
		
		/// <summary>
		/// A new instance holds 0 here until it is set, and nothing in this class keeps it in step
		/// with the string Dose.
		/// </summary>
		private int _DoseInt;
		
		/// <summary>
		/// An unset EntityRef has HasLoadedOrAssignedValue false, and the key setters and
		/// association setters below branch on that flag.
		/// </summary>
		private EntityRef<tw_HealthInfo> _tw_HealthInfo;
		
		private EntityRef<tw_HealthVaccination> _tw_HealthVaccination;
		
		public tw_HealthVaccinationJoinHealthInfo()
		{
			this._tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
			this._tw_HealthVaccination = default(EntityRef<tw_HealthVaccination>);
		}
		
		/// <summary>
		/// No key is generated here, so a new row keeps Guid.Empty unless the caller assigns one.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthVaccinationJoinHealthInfoID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid HealthVaccinationJoinHealthInfoID
		{
			get
			{
				return this._HealthVaccinationJoinHealthInfoID;
			}
			set
			{
				// An equal value returns before any event, so re-assigning the same key records no
				// change.
				if ((this._HealthVaccinationJoinHealthInfoID != value))
				{
					this.SendPropertyChanging();
					this._HealthVaccinationJoinHealthInfoID = value;
					this.SendPropertyChanged("HealthVaccinationJoinHealthInfoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthVaccinationID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid HealthVaccinationID
		{
			get
			{
				return this._HealthVaccinationID;
			}
			set
			{
				if ((this._HealthVaccinationID != value))
				{
					// The key would otherwise disagree with the already loaded or assigned
					// tw_HealthVaccination, so the setter throws instead; reassign the
					// tw_HealthVaccination property to move the row.
					if (this._tw_HealthVaccination.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._HealthVaccinationID = value;
					this.SendPropertyChanged("HealthVaccinationID");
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
					// Same guard for the tw_HealthInfo side: once that reference is loaded or
					// assigned, HealthInfoID can only change through the tw_HealthInfo property.
					if (this._tw_HealthInfo.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._HealthInfoID = value;
					this.SendPropertyChanged("HealthInfoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaccinatedDate", DbType="NVarChar(50)")]
		public string VaccinatedDate
		{
			get
			{
				return this._VaccinatedDate;
			}
			set
			{
				if ((this._VaccinatedDate != value))
				{
					this.SendPropertyChanging();
					this._VaccinatedDate = value;
					this.SendPropertyChanged("VaccinatedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpirationDate", DbType="NVarChar(50)")]
		public string ExpirationDate
		{
			get
			{
				return this._ExpirationDate;
			}
			set
			{
				if ((this._ExpirationDate != value))
				{
					this.SendPropertyChanging();
					this._ExpirationDate = value;
					this.SendPropertyChanged("ExpirationDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExemptionType", DbType="NVarChar(50)")]
		public string ExemptionType
		{
			get
			{
				return this._ExemptionType;
			}
			set
			{
				if ((this._ExemptionType != value))
				{
					this.SendPropertyChanging();
					this._ExemptionType = value;
					this.SendPropertyChanged("ExemptionType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExemptionDate", DbType="NVarChar(50)")]
		public string ExemptionDate
		{
			get
			{
				return this._ExemptionDate;
			}
			set
			{
				if ((this._ExemptionDate != value))
				{
					this.SendPropertyChanging();
					this._ExemptionDate = value;
					this.SendPropertyChanged("ExemptionDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Verified", DbType="NVarChar(50)")]
		public string Verified
		{
			get
			{
				return this._Verified;
			}
			set
			{
				if ((this._Verified != value))
				{
					this.SendPropertyChanging();
					this._Verified = value;
					this.SendPropertyChanged("Verified");
				}
			}
		}
		
		/// <summary>
		/// Nothing here fills Created or Modified, so a new instance holds DateTime.MinValue, which
		/// lies below the SQL Server datetime range starting in 1753; callers must set both before
		/// a submit.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes", DbType="NVarChar(MAX)")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
				}
			}
		}
		
		/// <summary>
		/// NChar(50) is fixed length, so values read back from the database come padded with
		/// trailing spaces up to 50 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dose", DbType="NChar(50)")]
		public string Dose
		{
			get
			{
				return this._Dose;
			}
			set
			{
				if ((this._Dose != value))
				{
					this.SendPropertyChanging();
					this._Dose = value;
					this.SendPropertyChanged("Dose");
				}
			}
		}
		
		/// <summary>
		/// The Date column type keeps only the day, so any time part set here is not stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaccinationCompletedDate", DbType="Date")]
		public System.Nullable<System.DateTime> VaccinationCompletedDate
		{
			get
			{
				return this._VaccinationCompletedDate;
			}
			set
			{
				if ((this._VaccinationCompletedDate != value))
				{
					this.SendPropertyChanging();
					this._VaccinationCompletedDate = value;
					this.SendPropertyChanged("VaccinationCompletedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DoseInt", DbType="Int NOT NULL")]
		public int DoseInt
		{
			get
			{
				return this._DoseInt;
			}
			set
			{
				if ((this._DoseInt != value))
				{
					this.SendPropertyChanging();
					this._DoseInt = value;
					this.SendPropertyChanged("DoseInt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthVaccinationJoinHealthInfo", Storage="_tw_HealthInfo", ThisKey="HealthInfoID", OtherKey="HealthInfoID", IsForeignKey=true)]
		public tw_HealthInfo tw_HealthInfo
		{
			get
			{
				return this._tw_HealthInfo.Entity;
			}
			set
			{
				// The block also runs when the value is unchanged but nothing has been loaded yet;
				// for example, assigning null to an untouched reference still marks it assigned
				// and sets HealthInfoID to Guid.Empty.
				tw_HealthInfo previousValue = this._tw_HealthInfo.Entity;
				if (((previousValue != value) 
							|| (this._tw_HealthInfo.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the Remove call, so a callback from the
						// parent's collection that sets this property to null finds previousValue
						// null with an assigned reference and does nothing.
						this._tw_HealthInfo.Entity = null;
						previousValue.tw_HealthVaccinationJoinHealthInfos.Remove(this);
					}
					this._tw_HealthInfo.Entity = value;
					if ((value != null))
					{
						// The key is written through the field, not the HealthInfoID setter,
						// because that setter would throw now that the reference is assigned.
						value.tw_HealthVaccinationJoinHealthInfos.Add(this);
						this._HealthInfoID = value.HealthInfoID;
					}
					else
					{
						// The key column is a non-nullable Guid, so detaching leaves Guid.Empty
						// rather than null.
						this._HealthInfoID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_HealthInfo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthVaccination_tw_HealthVaccinationJoinHealthInfo", Storage="_tw_HealthVaccination", ThisKey="HealthVaccinationID", OtherKey="HealthVaccinationID", IsForeignKey=true)]
		public tw_HealthVaccination tw_HealthVaccination
		{
			get
			{
				return this._tw_HealthVaccination.Entity;
			}
			set
			{
				// Mirrors the tw_HealthInfo setter: unlink from the old vaccination's collection,
				// link into the new one, then copy or clear HealthVaccinationID.
				tw_HealthVaccination previousValue = this._tw_HealthVaccination.Entity;
				if (((previousValue != value) 
							|| (this._tw_HealthVaccination.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_HealthVaccination.Entity = null;
						previousValue.tw_HealthVaccinationJoinHealthInfos.Remove(this);
					}
					this._tw_HealthVaccination.Entity = value;
					if ((value != null))
					{
						value.tw_HealthVaccinationJoinHealthInfos.Add(this);
						this._HealthVaccinationID = value.HealthVaccinationID;
					}
					else
					{
						this._HealthVaccinationID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_HealthVaccination");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Runs before each field write, with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Association setters pass their own name here, so a key changed through tw_HealthInfo or
		/// tw_HealthVaccination is announced only under the association name, not under
		/// HealthInfoID or HealthVaccinationID.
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
