/*
 * Maps one row of dbo.tw_DocumentJoin for LINQ to SQL, linking a document to a parent record given
 * by ParentID and ParentSystemClassID. Each column setter returns early on an equal value, and
 * otherwise raises PropertyChanging before the write and PropertyChanged after it, which is what
 * change tracking listens to. Two foreign-key references, tw_Document over DocumentID and
 * tw_SystemClass over ParentSystemClassID, keep each key in step with its entity. They also move
 * this row between the referenced entities' tw_DocumentJoins sets. Once a reference is loaded or
 * assigned, its raw key setter throws, so from then on the link must change through the reference
 * property.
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
	using Galsanex.Common.Lib.Data;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentJoin")]
	public class tw_DocumentJoin : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by every changing event, because that event carries no property
		/// name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _DocumentJoinID;
		
		private System.Guid _DocumentID;
		
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		private EntityRef<tw_Document> _tw_Document;

		public tw_DocumentJoin()
		{
			// Both references start unloaded, so either key may be set directly until its own
			// reference is loaded or assigned.
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_Document = default(EntityRef<tw_Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DocumentJoinID
		{
			get
			{
				return this._DocumentJoinID;
			}
			set
			{
				// An equal value raises nothing, so reassigning the same key does not mark the row
				// as changed.
				if ((this._DocumentJoinID != value))
				{
					// Changing fires before the field is written, so a listener can still read the
					// original value.
					this.SendPropertyChanging();
					this._DocumentJoinID = value;
					this.SendPropertyChanged("DocumentJoinID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DocumentID
		{
			get
			{
				return this._DocumentID;
			}
			set
			{
				if ((this._DocumentID != value))
				{
					// Throws once the document reference is loaded or assigned, so DocumentID
					// cannot point at a different document than tw_Document returns.
					if (this._tw_Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DocumentID = value;
					this.SendPropertyChanged("DocumentID");
				}
			}
		}
		
		/// <summary>
		/// ParentID has no mapped association, so nothing here checks that it names an existing
		/// record of the kind given by ParentSystemClassID. Change the two together.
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
					// Each key has its own guard: the tw_SystemClass reference locks this key and
					// the tw_Document reference locks DocumentID, independently.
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
		/// Matches ParentSystemClassID on this row against SystemClassID on tw_SystemClass.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DocumentJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				// Read before anything changes, because the old class must still be known to
				// remove this row from its set.
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				// Both reference setters add this row to a tw_DocumentJoins set, one on the system
				// class and one on the document.
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing before Remove and setting before Add stop the collection
						// callbacks from re-entering this setter.
						this._tw_SystemClass.Entity = null;
						previousValue.tw_DocumentJoins.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_DocumentJoins.Add(this);
						// The key field is written directly rather than through
						// ParentSystemClassID, so the guard there does not throw and only the
						// "tw_SystemClass" change is announced. The class's SystemClassID is
						// copied once, at assignment.
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// With no system class the key is stored as 0, since the int column is NOT
						// NULL.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentJoin", Storage="_tw_Document", ThisKey="DocumentID", OtherKey="DocumentID", IsForeignKey=true)]
		public tw_Document tw_Document
		{
			get
			{
				return this._tw_Document.Entity;
			}
			set
			{
				tw_Document previousValue = this._tw_Document.Entity;
				// Example: on a new row whose document was never loaded, assigning null still
				// passes because HasLoadedOrAssignedValue is false. The reference becomes
				// assigned, DocumentID becomes Guid.Empty, and the DocumentID setter throws from
				// then on.
				if (((previousValue != value) 
							|| (this._tw_Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Document.Entity = null;
						previousValue.tw_DocumentJoins.Remove(this);
					}
					this._tw_Document.Entity = value;
					if ((value != null))
					{
						value.tw_DocumentJoins.Add(this);
						// As with the system class, the key is copied straight into the field,
						// bypassing the guarded DocumentID setter.
						this._DocumentID = value.DocumentID;
					}
					else
					{
						// With no document the key becomes Guid.Empty.
						this._DocumentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Document");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// With no subscribers nothing is raised, so rows built outside a tracking context pay
			// no cost.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, each changed event gets new arguments that carry the
				// property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
