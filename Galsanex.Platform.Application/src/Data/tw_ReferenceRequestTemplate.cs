/*
 * Maps one row of dbo.tw_ReferenceRequestTemplate for LINQ to SQL: title, instructions, display
 * flags, an optional metadata group and audit columns. The template is the parent of
 * tw_ReferenceRequest rows through an EntitySet whose attach and detach callbacks set each child's
 * back-reference. It is also an optional child of tw_MetaDataGroup through an EntityRef whose
 * setter keeps MetaDataGroupID and the group's collection in step. Scalar setters skip equal
 * values; otherwise they raise PropertyChanging, store the field and raise PropertyChanged for
 * change tracking.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ReferenceRequestTemplate")]
	public class tw_ReferenceRequestTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private System.Guid _ReferenceRequestTemplateID;

		private string _Title;

		private string _Instructions;

		private bool _ShowTextEntry;

		private bool _ShowDocumentEntry;

		private bool _Active;

		private System.Nullable<System.Guid> _MetaDataGroupID;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private EntitySet<tw_ReferenceRequest> _tw_ReferenceRequests;

		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

		public tw_ReferenceRequestTemplate()
		{
			// Adding a tw_ReferenceRequest to this set runs attach_tw_ReferenceRequests and
			// removing one runs detach_tw_ReferenceRequests, so the child's back-reference follows
			// the collection.
			this._tw_ReferenceRequests = new EntitySet<tw_ReferenceRequest>(new Action<tw_ReferenceRequest>(this.attach_tw_ReferenceRequests), new Action<tw_ReferenceRequest>(this.detach_tw_ReferenceRequests));
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
		}

		/// <summary>
		/// No key is generated here, so a new template keeps Guid.Empty until the caller sets one.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReferenceRequestTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ReferenceRequestTemplateID
		{
			get
			{
				return this._ReferenceRequestTemplateID;
			}
			set
			{
				if ((this._ReferenceRequestTemplateID != value))
				{
					this.SendPropertyChanging();
					this._ReferenceRequestTemplateID = value;
					this.SendPropertyChanged("ReferenceRequestTemplateID");
				}
			}
		}

		/// <summary>
		/// CanBeNull=false marks the column as required in the mapping, but the setter itself
		/// neither rejects null nor checks the 50-character limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Instructions", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Instructions
		{
			get
			{
				return this._Instructions;
			}
			set
			{
				if ((this._Instructions != value))
				{
					this.SendPropertyChanging();
					this._Instructions = value;
					this.SendPropertyChanged("Instructions");
				}
			}
		}

		/// <summary>
		/// The three flags start false on a new instance and map to non-nullable bit columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowTextEntry", DbType="Bit NOT NULL")]
		public bool ShowTextEntry
		{
			get
			{
				return this._ShowTextEntry;
			}
			set
			{
				if ((this._ShowTextEntry != value))
				{
					this.SendPropertyChanging();
					this._ShowTextEntry = value;
					this.SendPropertyChanged("ShowTextEntry");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowDocumentEntry", DbType="Bit NOT NULL")]
		public bool ShowDocumentEntry
		{
			get
			{
				return this._ShowDocumentEntry;
			}
			set
			{
				if ((this._ShowDocumentEntry != value))
				{
					this.SendPropertyChanging();
					this._ShowDocumentEntry = value;
					this.SendPropertyChanged("ShowDocumentEntry");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MetaDataGroupID
		{
			get
			{
				return this._MetaDataGroupID;
			}
			set
			{
				if ((this._MetaDataGroupID != value))
				{
					// Once the tw_MetaDataGroup reference is loaded or assigned, a raw key change
					// would disagree with it, so the setter throws; reassign tw_MetaDataGroup
					// instead.
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
				}
			}
		}

		/// <summary>
		/// Created and Modified are not filled here, so a new instance holds DateTime.MinValue,
		/// below the SQL Server datetime range, until a caller sets them.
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
		/// This is the parent side of the relation (no IsForeignKey): children hold
		/// ReferenceRequestTemplateID and point back here.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ReferenceRequestTemplate_tw_ReferenceRequest", Storage="_tw_ReferenceRequests", ThisKey="ReferenceRequestTemplateID", OtherKey="ReferenceRequestTemplateID")]
		public EntitySet<tw_ReferenceRequest> tw_ReferenceRequests
		{
			get
			{
				return this._tw_ReferenceRequests;
			}
			set
			{
				// Assign replaces the set's contents with the given items instead of swapping the
				// EntitySet instance, so the attach and detach callbacks stay wired.
				this._tw_ReferenceRequests.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_ReferenceRequestTemplate", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				// The block also runs for an unchanged value while nothing has been loaded, so
				// assigning null to an untouched reference still marks it assigned and clears the
				// key.
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this template from the old
						// group's collection, so a callback that sets this property to null meets
						// previousValue null and does nothing.
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_ReferenceRequestTemplates.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_ReferenceRequestTemplates.Add(this);
						// The key is copied through the field because the MetaDataGroupID setter
						// would throw once the reference is assigned.
						this._MetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						// The key column is nullable, so detaching stores null here rather than
						// Guid.Empty.
						this._MetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Uses the shared emptyChangingEventArgs declared at the end of the class; static field
		/// order does not matter for this use.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// PropertyChanging is raised on the template before the child's back-reference is pointed
		/// at it, so the tracker sees this parent as touched too.
		/// </summary>
		private void attach_tw_ReferenceRequests(tw_ReferenceRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_ReferenceRequestTemplate = this;
		}

		/// <summary>
		/// Removing a request from the set clears its back-reference to null after raising
		/// PropertyChanging on the template.
		/// </summary>
		private void detach_tw_ReferenceRequests(tw_ReferenceRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_ReferenceRequestTemplate = null;
		}

		/// <summary>
		/// One shared empty-name argument object serves every PropertyChanging event of every
		/// template instance.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
#pragma warning restore 1591
