/*
 * Maps one row of dbo.tw_ExtendedCareParticipantJoinExtendedCareSession for LINQ to SQL, linking a
 * participant to a session with an optional preferred session group and an optional form instance.
 * Each column property ignores unchanged values and otherwise raises PropertyChanging, stores the
 * value, then raises PropertyChanged. Four foreign key IDs are paired with EntityRef-backed
 * reference properties. Assigning a reference copies its key into the ID field and moves this row
 * from the old parent's collection to the new one's. Setting an ID directly is refused once its
 * reference has been loaded or assigned.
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
	/// Implements both notification interfaces, so a listener such as a DataContext hears about an
	/// edit just before the value changes and again just after.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareParticipantJoinExtendedCareSession")]
	public class tw_ExtendedCareParticipantJoinExtendedCareSession : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance is reused for every PropertyChanging raise on every row, so
		/// setters allocate nothing for that event; PropertyChanged instead gets new args carrying
		/// the property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ExtendedCareParticipantJoinExtendedCareSessionID;
		
		/// <summary>
		/// Kept equal to the participant reference's key: the tw_ExtendedCareParticipant setter
		/// writes this field directly, so no event names this column when that happens.
		/// </summary>
		private System.Guid _ExtendedCareParticipantID;
		
		private System.Guid _ExtendedCareSessionID;
		
		private System.Nullable<System.Guid> _PreferredExtendedCareSessionGroupID;
		
		private System.Nullable<System.Guid> _MultiPartFormInstanceID;
		
		private string _Notes;
		
		private bool _IsApproved;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Holders for the four referenced rows; HasLoadedOrAssignedValue on each decides whether
		/// the matching ID setter may still run.
		/// </summary>
		private EntityRef<tw_ExtendedCareSessionGroup> _tw_ExtendedCareSessionGroup;
		
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;
		
		private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;
		
		private EntityRef<tw_ExtendedCareParticipant> _tw_ExtendedCareParticipant;
		
		public tw_ExtendedCareParticipantJoinExtendedCareSession()
		{
			// Every reference starts empty, so until one is loaded or assigned its ID can still be
			// set directly.
			this._tw_ExtendedCareSessionGroup = default(EntityRef<tw_ExtendedCareSessionGroup>);
			this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
			this._tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
			this._tw_ExtendedCareParticipant = default(EntityRef<tw_ExtendedCareParticipant>);
		}
		
		/// <summary>
		/// Primary key column; it has no reference to stay consistent with, so its setter never
		/// throws.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareParticipantJoinExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ExtendedCareParticipantJoinExtendedCareSessionID
		{
			get
			{
				return this._ExtendedCareParticipantJoinExtendedCareSessionID;
			}
			set
			{
				// The inequality check keeps a repeated assignment from raising either event.
				if ((this._ExtendedCareParticipantJoinExtendedCareSessionID != value))
				{
					// Changing fires before the write so a listener can still read the old value;
					// Changed fires after, with the property name.
					this.SendPropertyChanging();
					this._ExtendedCareParticipantJoinExtendedCareSessionID = value;
					this.SendPropertyChanged("ExtendedCareParticipantJoinExtendedCareSessionID");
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
					// Once the participant reference holds a value, changing the ID alone would
					// make the two disagree, so this throws
					// ForeignKeyReferenceAlreadyHasValueException; change it through
					// tw_ExtendedCareParticipant instead.
					if (this._tw_ExtendedCareParticipant.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ExtendedCareParticipantID = value;
					this.SendPropertyChanged("ExtendedCareParticipantID");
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
					// Same guard as the participant ID, here against a loaded or assigned
					// tw_ExtendedCareSession.
					if (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ExtendedCareSessionID = value;
					this.SendPropertyChanged("ExtendedCareSessionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PreferredExtendedCareSessionGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PreferredExtendedCareSessionGroupID
		{
			get
			{
				return this._PreferredExtendedCareSessionGroupID;
			}
			set
			{
				// Comparison of nullable Guids: null to a value or a value to null counts as a
				// change, null to null does not.
				if ((this._PreferredExtendedCareSessionGroupID != value))
				{
					// Guarded by the group reference, even though the column name says preferred
					// group rather than group.
					if (this._tw_ExtendedCareSessionGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PreferredExtendedCareSessionGroupID = value;
					this.SendPropertyChanged("PreferredExtendedCareSessionGroupID");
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
					// Blocked while tw_MultiPartFormInstance holds a loaded or assigned value.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes", DbType="NVarChar(2000)")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				// Strings compare by value here; the 2000-character limit lives only in the column
				// mapping and is not checked by the setter.
				if ((this._Notes != value))
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsApproved", DbType="Bit NOT NULL")]
		public bool IsApproved
		{
			get
			{
				return this._IsApproved;
			}
			set
			{
				if ((this._IsApproved != value))
				{
					this.SendPropertyChanging();
					this._IsApproved = value;
					this.SendPropertyChanged("IsApproved");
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
				// Created, CreatedBy, Modified and ModifiedBy setters only store what they are
				// given; nothing in this class stamps them.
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
		/// ThisKey is PreferredExtendedCareSessionGroupID, so the group's
		/// ExtendedCareSessionGroupID copied on assignment lands in the preferred-group field.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionGroup_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareSessionGroup", ThisKey="PreferredExtendedCareSessionGroupID", OtherKey="ExtendedCareSessionGroupID", IsForeignKey=true)]
		public tw_ExtendedCareSessionGroup tw_ExtendedCareSessionGroup
		{
			get
			{
				return this._tw_ExtendedCareSessionGroup.Entity;
			}
			set
			{
				tw_ExtendedCareSessionGroup previousValue = this._tw_ExtendedCareSessionGroup.Entity;
				// Proceeds when the reference actually changes, or when nothing has been loaded or
				// assigned yet; the second case lets assigning null to an untouched reference
				// still run and clear the ID.
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSessionGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old group is detached first: the reference is cleared, then this row
						// is taken out of that group's collection, before the new value is stored.
						this._tw_ExtendedCareSessionGroup.Entity = null;
						previousValue.tw_ExtendedCareParticipantJoinExtendedCareSessions.Remove(this);
					}
					this._tw_ExtendedCareSessionGroup.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareParticipantJoinExtendedCareSessions.Add(this);
						// The key is written to the backing field, not through
						// PreferredExtendedCareSessionGroupID, whose guard would throw now that
						// the reference holds a value.
						this._PreferredExtendedCareSessionGroupID = value.ExtendedCareSessionGroupID;
					}
					else
					{
						// No group means no preferred group ID, so the nullable field becomes
						// null.
						this._PreferredExtendedCareSessionGroupID = default(Nullable<System.Guid>);
					}
					// Only the reference name is announced; no PropertyChanged names
					// PreferredExtendedCareSessionGroupID although it changed too.
					this.SendPropertyChanged("tw_ExtendedCareSessionGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}
			set
			{
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_ExtendedCareParticipantJoinExtendedCareSessions.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareParticipantJoinExtendedCareSessions.Add(this);
						// Copies the form instance's key past the guarded ID setter, for the same
						// reason as the group reference.
						this._MultiPartFormInstanceID = value.MultiPartFormInstanceID;
					}
					else
					{
						// Clearing the form instance leaves its nullable ID null.
						this._MultiPartFormInstanceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartFormInstance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareSession", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID", IsForeignKey=true)]
		public tw_ExtendedCareSession tw_ExtendedCareSession
		{
			get
			{
				return this._tw_ExtendedCareSession.Entity;
			}
			set
			{
				tw_ExtendedCareSession previousValue = this._tw_ExtendedCareSession.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareSession.Entity = null;
						previousValue.tw_ExtendedCareParticipantJoinExtendedCareSessions.Remove(this);
					}
					this._tw_ExtendedCareSession.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareParticipantJoinExtendedCareSessions.Add(this);
						// Keeps ExtendedCareSessionID equal to the assigned session's key.
						this._ExtendedCareSessionID = value.ExtendedCareSessionID;
					}
					else
					{
						// ExtendedCareSessionID is NOT NULL, so a null reference leaves the
						// default Guid here rather than null.
						this._ExtendedCareSessionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareSession");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareParticipant_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareParticipant", ThisKey="ExtendedCareParticipantID", OtherKey="ExtendedCareParticipantID", IsForeignKey=true)]
		public tw_ExtendedCareParticipant tw_ExtendedCareParticipant
		{
			get
			{
				return this._tw_ExtendedCareParticipant.Entity;
			}
			set
			{
				tw_ExtendedCareParticipant previousValue = this._tw_ExtendedCareParticipant.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareParticipant.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareParticipant.Entity = null;
						previousValue.tw_ExtendedCareParticipantJoinExtendedCareSessions.Remove(this);
					}
					this._tw_ExtendedCareParticipant.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareParticipantJoinExtendedCareSessions.Add(this);
						// Keeps ExtendedCareParticipantID equal to the assigned participant's key,
						// bypassing its guarded setter.
						this._ExtendedCareParticipantID = value.ExtendedCareParticipantID;
					}
					else
					{
						// A null participant resets the non-nullable ID to the default Guid.
						this._ExtendedCareParticipantID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareParticipant");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging only when someone has subscribed; virtual, so a subclass may
		/// change how notification is sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new args on each call so the listener learns which property the setter changed.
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
