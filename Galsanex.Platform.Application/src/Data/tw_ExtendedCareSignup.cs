/*
 * Maps one row of dbo.tw_ExtendedCareSignup to an object for LINQ to SQL and keeps the row's
 * foreign key columns in step with the related objects loaded or assigned to it. Each column is a
 * property whose setter does nothing when the value is unchanged. Otherwise the setter runs the
 * partial Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged and
 * runs the Changed hook. PropertyChanging comes before the write so that a change tracker
 * listening through INotifyPropertyChanging can record the row's original state first. The five
 * association properties set the matching key field directly and add this signup to, or remove it
 * from, the related object's tw_ExtendedCareSignups collection. Once an association holds a value,
 * the raw key setter for it throws.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareSignup")]
	public partial class tw_ExtendedCareSignup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared, unnamed args object is passed to every PropertyChanging event, so raising it
		/// costs no allocation per set. Listeners therefore learn that some property of this row is
		/// about to change, but not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key. Unlike the five foreign key setters, its setter has no association guard.
		/// </summary>
		private System.Guid _ExtendedCareSignupID;
		
		private System.Guid _ExtendedCareSessionID;
		
		/// <summary>
		/// This is the only nullable foreign key of the five, so clearing the group association
		/// leaves null here instead of Guid.Empty.
		/// </summary>
		private System.Nullable<System.Guid> _ExtendedCareSessionGroupID;
		
		private System.Guid _ExtendedCareSessionSignupConfigID;
		
		private System.Guid _ExtendedCareParticipantID;
		
		private System.Guid _OccurrenceID;
		
		/// <summary>
		/// Nullable, with no range or ordering check in this class. Any int or null is stored as
		/// given.
		/// </summary>
		private System.Nullable<int> _WaitlistOrder;
		
		/// <summary>
		/// Nothing here checks the value against the VarChar(20) column size. Only the mapped
		/// column type limits its length.
		/// </summary>
		private string _AttendanceType;
		
		private System.Nullable<System.DateTime> _CheckInDateTime;
		
		private System.Nullable<System.DateTime> _CheckOutDateTime;
		
		private System.Nullable<System.Guid> _CheckedOutByParentID;
		
		private System.Nullable<int> _CheckedOutByParentSystemClassID;
		
		private string _CheckedOutByName;
		
		private System.Nullable<System.DateTime> _OptOutDateTime;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Each EntityRef holds one related row, either loaded or assigned in code. Its
		/// HasLoadedOrAssignedValue flag drives both the key-setter guards and the association
		/// setters below.
		/// </summary>
		private EntityRef<tw_ExtendedCareSessionGroup> _tw_ExtendedCareSessionGroup;
		
		private EntityRef<tw_ExtendedCareSessionSignupConfig> _tw_ExtendedCareSessionSignupConfig;
		
		private EntityRef<tw_Occurrence> _tw_Occurrence;
		
		private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;
		
		private EntityRef<tw_ExtendedCareParticipant> _tw_ExtendedCareParticipant;

		#region Extensibility Method Definitions
		/// <summary>
		/// A partial method that no other part of the class implements is removed by the C#
		/// compiler along with every call to it, so these hooks cost nothing unless implemented.
		/// </summary>
		partial void OnLoaded();
		/// <summary>
		/// The change processor calls this at submit time with the insert, update or delete action
		/// pending for this row.
		/// </summary>
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnExtendedCareSignupIDChanging(System.Guid value);
		partial void OnExtendedCareSignupIDChanged();
		partial void OnExtendedCareSessionIDChanging(System.Guid value);
		partial void OnExtendedCareSessionIDChanged();
		partial void OnExtendedCareSessionGroupIDChanging(System.Nullable<System.Guid> value);
		partial void OnExtendedCareSessionGroupIDChanged();
		partial void OnExtendedCareSessionSignupConfigIDChanging(System.Guid value);
		partial void OnExtendedCareSessionSignupConfigIDChanged();
		partial void OnExtendedCareParticipantIDChanging(System.Guid value);
		partial void OnExtendedCareParticipantIDChanged();
		partial void OnOccurrenceIDChanging(System.Guid value);
		partial void OnOccurrenceIDChanged();
		partial void OnWaitlistOrderChanging(System.Nullable<int> value);
		partial void OnWaitlistOrderChanged();
		partial void OnAttendanceTypeChanging(string value);
		partial void OnAttendanceTypeChanged();
		partial void OnCheckInDateTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnCheckInDateTimeChanged();
		partial void OnCheckOutDateTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnCheckOutDateTimeChanged();
		partial void OnCheckedOutByParentIDChanging(System.Nullable<System.Guid> value);
		partial void OnCheckedOutByParentIDChanged();
		partial void OnCheckedOutByParentSystemClassIDChanging(System.Nullable<int> value);
		partial void OnCheckedOutByParentSystemClassIDChanged();
		partial void OnCheckedOutByNameChanging(string value);
		partial void OnCheckedOutByNameChanged();
		partial void OnOptOutDateTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnOptOutDateTimeChanged();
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
		/// A default EntityRef holds no entity and reports no loaded or assigned value. So each
		/// association getter returns null and each key setter works until a related object is
		/// loaded or assigned. OnCreated runs last, so an implementation sees these fields already
		/// initialized.
		/// </summary>
		public tw_ExtendedCareSignup()
		{
			this._tw_ExtendedCareSessionGroup = default(EntityRef<tw_ExtendedCareSessionGroup>);
			this._tw_ExtendedCareSessionSignupConfig = default(EntityRef<tw_ExtendedCareSessionSignupConfig>);
			this._tw_Occurrence = default(EntityRef<tw_Occurrence>);
			this._tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
			this._tw_ExtendedCareParticipant = default(EntityRef<tw_ExtendedCareParticipant>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSignupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ExtendedCareSignupID
		{
			get
			{
				return this._ExtendedCareSignupID;
			}
			set
			{
				// An unchanged value returns here without raising either event or running either
				// hook, so the row is not marked changed.
				if ((this._ExtendedCareSignupID != value))
				{
					this.OnExtendedCareSignupIDChanging(value);
					// Raised before the field write so a listener can still read the old value.
					this.SendPropertyChanging();
					this._ExtendedCareSignupID = value;
					this.SendPropertyChanged("ExtendedCareSignupID");
					this.OnExtendedCareSignupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExtendedCareSessionID
		{
			get
			{
				return this._ExtendedCareSessionID;
			}
			set
			{
				if ((this._ExtendedCareSessionID != value))
				{
					// Once the session object has been loaded or assigned, the key can only change
					// by assigning a different session through the association property. Setting a
					// new Guid here then throws ForeignKeyReferenceAlreadyHasValueException, and
					// setting the same Guid returns at the equality check above without throwing.
					if (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnExtendedCareSessionIDChanging(value);
					this.SendPropertyChanging();
					this._ExtendedCareSessionID = value;
					this.SendPropertyChanged("ExtendedCareSessionID");
					this.OnExtendedCareSessionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ExtendedCareSessionGroupID
		{
			get
			{
				return this._ExtendedCareSessionGroupID;
			}
			set
			{
				// Lifted comparison of nullable Guids: null against null counts as equal and is
				// skipped, while null against any Guid counts as a change.
				if ((this._ExtendedCareSessionGroupID != value))
				{
					if (this._tw_ExtendedCareSessionGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnExtendedCareSessionGroupIDChanging(value);
					this.SendPropertyChanging();
					this._ExtendedCareSessionGroupID = value;
					this.SendPropertyChanged("ExtendedCareSessionGroupID");
					this.OnExtendedCareSessionGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionSignupConfigID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExtendedCareSessionSignupConfigID
		{
			get
			{
				return this._ExtendedCareSessionSignupConfigID;
			}
			set
			{
				// Same guard as the other foreign keys. The key follows the config association
				// once that association is loaded or assigned.
				if ((this._ExtendedCareSessionSignupConfigID != value))
				{
					if (this._tw_ExtendedCareSessionSignupConfig.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnExtendedCareSessionSignupConfigIDChanging(value);
					this.SendPropertyChanging();
					this._ExtendedCareSessionSignupConfigID = value;
					this.SendPropertyChanged("ExtendedCareSessionSignupConfigID");
					this.OnExtendedCareSessionSignupConfigIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareParticipantID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExtendedCareParticipantID
		{
			get
			{
				return this._ExtendedCareParticipantID;
			}
			set
			{
				if ((this._ExtendedCareParticipantID != value))
				{
					if (this._tw_ExtendedCareParticipant.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnExtendedCareParticipantIDChanging(value);
					this.SendPropertyChanging();
					this._ExtendedCareParticipantID = value;
					this.SendPropertyChanged("ExtendedCareParticipantID");
					this.OnExtendedCareParticipantIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OccurrenceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OccurrenceID
		{
			get
			{
				return this._OccurrenceID;
			}
			set
			{
				// Same order as the other keys: the equality check, then the association guard,
				// and only then the hook and events.
				if ((this._OccurrenceID != value))
				{
					if (this._tw_Occurrence.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOccurrenceIDChanging(value);
					this.SendPropertyChanging();
					this._OccurrenceID = value;
					this.SendPropertyChanged("OccurrenceID");
					this.OnOccurrenceIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WaitlistOrder", DbType="Int")]
		public System.Nullable<int> WaitlistOrder
		{
			get
			{
				return this._WaitlistOrder;
			}
			set
			{
				// Lifted int comparison: changing 3 to null, or null to 3, counts as a change,
				// while null to null does not.
				if ((this._WaitlistOrder != value))
				{
					this.OnWaitlistOrderChanging(value);
					this.SendPropertyChanging();
					this._WaitlistOrder = value;
					this.SendPropertyChanged("WaitlistOrder");
					this.OnWaitlistOrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceType", DbType="VarChar(20)")]
		public string AttendanceType
		{
			get
			{
				return this._AttendanceType;
			}
			set
			{
				// String != compares by value. Assigning a new string with the same characters is
				// skipped, but null and an empty string differ, so replacing null with "" raises
				// both events.
				if ((this._AttendanceType != value))
				{
					this.OnAttendanceTypeChanging(value);
					this.SendPropertyChanging();
					this._AttendanceType = value;
					this.SendPropertyChanged("AttendanceType");
					this.OnAttendanceTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckInDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> CheckInDateTime
		{
			get
			{
				return this._CheckInDateTime;
			}
			set
			{
				if ((this._CheckInDateTime != value))
				{
					this.OnCheckInDateTimeChanging(value);
					this.SendPropertyChanging();
					this._CheckInDateTime = value;
					this.SendPropertyChanged("CheckInDateTime");
					this.OnCheckInDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckOutDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> CheckOutDateTime
		{
			get
			{
				return this._CheckOutDateTime;
			}
			set
			{
				if ((this._CheckOutDateTime != value))
				{
					this.OnCheckOutDateTimeChanging(value);
					this.SendPropertyChanging();
					this._CheckOutDateTime = value;
					this.SendPropertyChanged("CheckOutDateTime");
					this.OnCheckOutDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckedOutByParentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CheckedOutByParentID
		{
			get
			{
				return this._CheckedOutByParentID;
			}
			set
			{
				if ((this._CheckedOutByParentID != value))
				{
					this.OnCheckedOutByParentIDChanging(value);
					this.SendPropertyChanging();
					this._CheckedOutByParentID = value;
					this.SendPropertyChanged("CheckedOutByParentID");
					this.OnCheckedOutByParentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckedOutByParentSystemClassID", DbType="Int")]
		public System.Nullable<int> CheckedOutByParentSystemClassID
		{
			get
			{
				return this._CheckedOutByParentSystemClassID;
			}
			set
			{
				// A plain column with no association here, so it can change at any time without a
				// guard.
				if ((this._CheckedOutByParentSystemClassID != value))
				{
					this.OnCheckedOutByParentSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._CheckedOutByParentSystemClassID = value;
					this.SendPropertyChanged("CheckedOutByParentSystemClassID");
					this.OnCheckedOutByParentSystemClassIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckedOutByName", DbType="NVarChar(150)")]
		public string CheckedOutByName
		{
			get
			{
				return this._CheckedOutByName;
			}
			set
			{
				if ((this._CheckedOutByName != value))
				{
					this.OnCheckedOutByNameChanging(value);
					this.SendPropertyChanging();
					this._CheckedOutByName = value;
					this.SendPropertyChanged("CheckedOutByName");
					this.OnCheckedOutByNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptOutDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> OptOutDateTime
		{
			get
			{
				return this._OptOutDateTime;
			}
			set
			{
				if ((this._OptOutDateTime != value))
				{
					this.OnOptOutDateTimeChanging(value);
					this.SendPropertyChanging();
					this._OptOutDateTime = value;
					this.SendPropertyChanged("OptOutDateTime");
					this.OnOptOutDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// If never assigned, this stays DateTime.MinValue, which is below the range of the SQL
		/// DateTime column type. A real value is therefore needed before the row is written.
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
		
		/// <summary>
		/// Only changes through this setter. No other member in this class updates it when other
		/// columns change.
		/// </summary>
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
		/// Read from the EntityRef. The setter keeps both sides of the link and the
		/// ExtendedCareSessionGroupID field consistent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionGroup_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSessionGroup", ThisKey="ExtendedCareSessionGroupID", OtherKey="ExtendedCareSessionGroupID", IsForeignKey=true)]
		public tw_ExtendedCareSessionGroup tw_ExtendedCareSessionGroup
		{
			get
			{
				return this._tw_ExtendedCareSessionGroup.Entity;
			}
			set
			{
				tw_ExtendedCareSessionGroup previousValue = this._tw_ExtendedCareSessionGroup.Entity;
				// The body runs when the object differs or when nothing has been loaded or
				// assigned yet. So assigning null to an untouched reference still marks it
				// assigned and writes a null key.
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSessionGroup.HasLoadedOrAssignedValue == false)))
				{
					// One unnamed PropertyChanging covers both the association and the key field,
					// because the key is written straight to its field below.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The stored entity is set to null before removing from the old group's
						// collection. If that removal leads back into this setter with null, the
						// previous value is then null and the reference already counts as
						// assigned, so the check above skips the nested call.
						this._tw_ExtendedCareSessionGroup.Entity = null;
						previousValue.tw_ExtendedCareSignups.Remove(this);
					}
					this._tw_ExtendedCareSessionGroup.Entity = value;
					if ((value != null))
					{
						// The key is copied to the backing field, not through the
						// ExtendedCareSessionGroupID property. That property would throw here
						// because the reference now holds a value, and this path skips its
						// Changing and Changed hooks and its named PropertyChanged event.
						value.tw_ExtendedCareSignups.Add(this);
						this._ExtendedCareSessionGroupID = value.ExtendedCareSessionGroupID;
					}
					else
					{
						// Clearing the group leaves a null key, which the nullable column allows.
						this._ExtendedCareSessionGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ExtendedCareSessionGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionSignupConfig_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSessionSignupConfig", ThisKey="ExtendedCareSessionSignupConfigID", OtherKey="ExtendedCareSessionSignupConfigID", IsForeignKey=true)]
		public tw_ExtendedCareSessionSignupConfig tw_ExtendedCareSessionSignupConfig
		{
			get
			{
				return this._tw_ExtendedCareSessionSignupConfig.Entity;
			}
			set
			{
				// Same pattern as the group association, but the key it keeps in step is the
				// non-nullable config ID.
				tw_ExtendedCareSessionSignupConfig previousValue = this._tw_ExtendedCareSessionSignupConfig.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSessionSignupConfig.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareSessionSignupConfig.Entity = null;
						previousValue.tw_ExtendedCareSignups.Remove(this);
					}
					this._tw_ExtendedCareSessionSignupConfig.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSignups.Add(this);
						this._ExtendedCareSessionSignupConfigID = value.ExtendedCareSessionSignupConfigID;
					}
					else
					{
						// The key is not nullable, so clearing the config writes Guid.Empty rather
						// than null. That value matches no config row unless one has that exact
						// ID.
						this._ExtendedCareSessionSignupConfigID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareSessionSignupConfig");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Occurrence_tw_ExtendedCareSignup", Storage="_tw_Occurrence", ThisKey="OccurrenceID", OtherKey="OccurrenceID", IsForeignKey=true)]
		public tw_Occurrence tw_Occurrence
		{
			get
			{
				return this._tw_Occurrence.Entity;
			}
			set
			{
				// Example: moving a signup from occurrence A to occurrence B removes it from
				// A.tw_ExtendedCareSignups, adds it to B's collection and copies B.OccurrenceID
				// into the key.
				tw_Occurrence previousValue = this._tw_Occurrence.Entity;
				if (((previousValue != value) 
							|| (this._tw_Occurrence.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Occurrence.Entity = null;
						previousValue.tw_ExtendedCareSignups.Remove(this);
					}
					this._tw_Occurrence.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSignups.Add(this);
						this._OccurrenceID = value.OccurrenceID;
					}
					else
					{
						// Clearing the occurrence writes Guid.Empty into the NOT NULL OccurrenceID
						// column field.
						this._OccurrenceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Occurrence");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSession", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID", IsForeignKey=true)]
		public tw_ExtendedCareSession tw_ExtendedCareSession
		{
			get
			{
				return this._tw_ExtendedCareSession.Entity;
			}
			set
			{
				// The previous session is captured before anything changes, so it can be detached
				// from its collection after the reference is cleared.
				tw_ExtendedCareSession previousValue = this._tw_ExtendedCareSession.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareSession.Entity = null;
						previousValue.tw_ExtendedCareSignups.Remove(this);
					}
					this._tw_ExtendedCareSession.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSignups.Add(this);
						// The session key follows the newly assigned session directly. From here
						// on, the ExtendedCareSessionID setter throws for any different value.
						this._ExtendedCareSessionID = value.ExtendedCareSessionID;
					}
					else
					{
						this._ExtendedCareSessionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareSession");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareParticipant_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareParticipant", ThisKey="ExtendedCareParticipantID", OtherKey="ExtendedCareParticipantID", IsForeignKey=true)]
		public tw_ExtendedCareParticipant tw_ExtendedCareParticipant
		{
			get
			{
				return this._tw_ExtendedCareParticipant.Entity;
			}
			set
			{
				// Same pattern for the participant. The reverse collection and
				// ExtendedCareParticipantID are both updated within this one setter call.
				tw_ExtendedCareParticipant previousValue = this._tw_ExtendedCareParticipant.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareParticipant.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareParticipant.Entity = null;
						previousValue.tw_ExtendedCareSignups.Remove(this);
					}
					this._tw_ExtendedCareParticipant.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSignups.Add(this);
						this._ExtendedCareParticipantID = value.ExtendedCareParticipantID;
					}
					else
					{
						// With no participant, the non-nullable key becomes Guid.Empty.
						this._ExtendedCareParticipantID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareParticipant");
				}
			}
		}
		
		/// <summary>
		/// Raised before every change, always with an empty property name, by both column and
		/// association setters.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after each change with the property's name. Association setters pass the
		/// association name, not the key column name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how notification happens. With no subscribers it does
		/// nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, a new args object carrying the property name is created for
		/// each call that has a subscriber.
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
