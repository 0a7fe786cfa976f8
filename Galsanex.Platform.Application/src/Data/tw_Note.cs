/*
 * Maps one row of dbo.tw_Note: a note's text and flags, attached to a parent record given as a
 * Guid plus an integer class id, with a note type and audit stamps. ParentID has no association
 * here, so this class never checks it against another table, while ParentSystemClassID doubles as
 * the key of the tw_SystemClass reference. Each setter raises PropertyChanging and PropertyChanged
 * only on a real change, and the two references keep their key columns in step with the assigned
 * objects. The class has no child collections, so it has no attach or detach callbacks.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Note")]
	public class tw_Note : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty name, so PropertyChanging never names the property
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _NoteID;
		
		private System.Guid _ParentID;
		
		/// <summary>
		/// Key of the tw_SystemClass reference; the association maps it to SystemClassID on the
		/// class side.
		/// </summary>
		private int _ParentSystemClassID;
		
		private bool _IsDefault;
		
		private System.Guid _NoteTypeID;
		
		private string _NoteText;
		
		private bool _Sticky;
		
		private bool _Active;
		
		private bool _IsPrivate;
		
		private string _PrivateRoleName;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// While either EntityRef holds a loaded or assigned object, the matching key setter
		/// throws.
		/// </summary>
		private EntityRef<tw_NoteType> _tw_NoteType;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		public tw_Note()
		{
			// Both references start with nothing loaded or assigned, which lets the key setters
			// accept changes until an object appears.
			this._tw_NoteType = default(EntityRef<tw_NoteType>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
		}
		
		/// <summary>
		/// The key is not marked as database-generated, so it must be set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoteID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid NoteID
		{
			get
			{
				return this._NoteID;
			}
			set
			{
				if ((this._NoteID != value))
				{
					this.SendPropertyChanging();
					this._NoteID = value;
					this.SendPropertyChanged("NoteID");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other keys, this setter never throws, because no reference guards it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
		public int ParentSystemClassID
		{
			get
			{
				return this._ParentSystemClassID;
			}
			set
			{
				if ((this._ParentSystemClassID != value))
				{
					// Once a tw_SystemClass object is present, changing the raw id throws
					// ForeignKeyReferenceAlreadyHasValueException; assign tw_SystemClass instead.
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDefault", DbType="Bit NOT NULL")]
		public bool IsDefault
		{
			get
			{
				return this._IsDefault;
			}
			set
			{
				if ((this._IsDefault != value))
				{
					this.SendPropertyChanging();
					this._IsDefault = value;
					this.SendPropertyChanged("IsDefault");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoteTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid NoteTypeID
		{
			get
			{
				return this._NoteTypeID;
			}
			set
			{
				if ((this._NoteTypeID != value))
				{
					// Same lock for the note type: change tw_NoteType, which rewrites this key
					// itself, once an object is present.
					if (this._tw_NoteType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._NoteTypeID = value;
					this.SendPropertyChanged("NoteTypeID");
				}
			}
		}
		
		/// <summary>
		/// Nullable with no CanBeNull=false, so a null NoteText is a valid state.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoteText", DbType="NVarChar(MAX)")]
		public string NoteText
		{
			get
			{
				return this._NoteText;
			}
			set
			{
				if ((this._NoteText != value))
				{
					this.SendPropertyChanging();
					this._NoteText = value;
					this.SendPropertyChanged("NoteText");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sticky", DbType="Bit NOT NULL")]
		public bool Sticky
		{
			get
			{
				return this._Sticky;
			}
			set
			{
				if ((this._Sticky != value))
				{
					this.SendPropertyChanging();
					this._Sticky = value;
					this.SendPropertyChanged("Sticky");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPrivate", DbType="Bit NOT NULL")]
		public bool IsPrivate
		{
			get
			{
				return this._IsPrivate;
			}
			set
			{
				if ((this._IsPrivate != value))
				{
					this.SendPropertyChanging();
					this._IsPrivate = value;
					this.SendPropertyChanged("IsPrivate");
				}
			}
		}
		
		/// <summary>
		/// Nullable, and its setter is independent of IsPrivate; nothing in this class ties the two
		/// together.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivateRoleName", DbType="NVarChar(100)")]
		public string PrivateRoleName
		{
			get
			{
				return this._PrivateRoleName;
			}
			set
			{
				if ((this._PrivateRoleName != value))
				{
					this.SendPropertyChanging();
					this._PrivateRoleName = value;
					this.SendPropertyChanged("PrivateRoleName");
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
		
		/// <summary>
		/// Lifted != on Nullable&lt;Guid&gt; treats two nulls as equal, so setting null over null
		/// raises no events.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_NoteType_tw_Note", Storage="_tw_NoteType", ThisKey="NoteTypeID", OtherKey="NoteTypeID", IsForeignKey=true)]
		public tw_NoteType tw_NoteType
		{
			get
			{
				return this._tw_NoteType.Entity;
			}
			set
			{
				tw_NoteType previousValue = this._tw_NoteType.Entity;
				// Enters when the object differs or nothing has been loaded or assigned yet, so a
				// first assignment of null still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_NoteType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The old note type is unhooked first, clearing the reference before removing
					// this note from its tw_Notes collection, and only then is the new one stored.
					if ((previousValue != null))
					{
						this._tw_NoteType.Entity = null;
						previousValue.tw_Notes.Remove(this);
					}
					this._tw_NoteType.Entity = value;
					if ((value != null))
					{
						value.tw_Notes.Add(this);
						// The key follows the object: a non-null type's NoteTypeID is copied, and
						// null resets the key to default(Guid).
						this._NoteTypeID = value.NoteTypeID;
					}
					else
					{
						this._NoteTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_NoteType");
				}
			}
		}
		
		/// <summary>
		/// Joins the integer ParentSystemClassID to the class's SystemClassID; the key type is int
		/// rather than Guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Note", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				// Same steps as tw_NoteType, moving this note between system classes' tw_Notes
				// collections.
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass.Entity = null;
						previousValue.tw_Notes.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Notes.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// With no class assigned, the id falls back to default(int), which is 0.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter calls this before writing, so a change tracker can capture the original
		/// values first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new args per call, named after the changed property, including tw_NoteType and
		/// tw_SystemClass.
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
