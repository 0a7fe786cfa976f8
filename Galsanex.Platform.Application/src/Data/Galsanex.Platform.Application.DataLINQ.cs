/*
 * Maps two database tables onto LINQ to SQL entity classes. Each class reports a column change
 * through PropertyChanging before the field is written and PropertyChanged after it, which is how
 * a DataContext can track edits. Setters return without raising anything when the new value equals
 * the stored one. Child rows are held in EntitySet fields whose attach and detach callbacks set or
 * clear the child's back-reference. Parent rows are held in EntityRef fields whose setters keep
 * the parent's collection and the raw key column in step. A raw key setter throws once its
 * matching reference has been loaded or assigned.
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
	using System.Data.Linq.SqlClient;

    /// <summary>
    /// Entity for dbo.tw_HealthVaccination. Each column names its private field in Storage, so LINQ
    /// to SQL fills those fields directly when it reads a row, without running the setters or
    /// raising events.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthVaccination")]
	public class tw_HealthVaccination : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// call. Handlers therefore learn that something is about to change, but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _HealthVaccinationID;
		
		private string _Title;
		
		private string _Description;

        private bool _RequireVaccinatedDate;

        private bool _RequireExpirationDate;
        
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _IsRequired;
		
		private int _RequiredDoses;
		
		/// <summary>
		/// Rows that link this vaccination to health records, matched on HealthVaccinationID as
		/// declared on the association property.
		/// </summary>
		private EntitySet<tw_HealthVaccinationJoinHealthInfo> _tw_HealthVaccinationJoinHealthInfos;
		
		public tw_HealthVaccination()
		{
			// The callbacks run when a row is added to or removed from the set. Adding a row
			// points its tw_HealthVaccination at this object, and removing one sets it to null, so
			// both sides stay consistent.
			this._tw_HealthVaccinationJoinHealthInfos = new EntitySet<tw_HealthVaccinationJoinHealthInfo>(new Action<tw_HealthVaccinationJoinHealthInfo>(this.attach_tw_HealthVaccinationJoinHealthInfos), new Action<tw_HealthVaccinationJoinHealthInfo>(this.detach_tw_HealthVaccinationJoinHealthInfos));
		}
		
		/// <summary>
		/// Primary key, and also ThisKey of the association to the join rows. Those rows carry the
		/// same value in their own HealthVaccinationID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HealthVaccinationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid HealthVaccinationID
		{
			get
			{
				return this._HealthVaccinationID;
			}
			set
			{
				// The equality guard keeps repeated assignments silent. For example, setting the
				// same Guid twice raises events only the first time, so the tracker records no
				// change.
				if ((this._HealthVaccinationID != value))
				{
					// Changing is raised before the write so a subscriber can capture the old
					// state, and Changed is raised after it with the property name.
					this.SendPropertyChanging();
					this._HealthVaccinationID = value;
					this.SendPropertyChanged("HealthVaccinationID");
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL and at most 100 characters. This setter enforces neither rule, so
		/// a null or longer value fails only when it is saved.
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
		
		/// <summary>
		/// Nullable column without a length cap, unlike Title.
		/// </summary>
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
        /// Bit flag with no link to other fields in this class; the setter stores whatever it is
        /// given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RequireVaccinatedDate", DbType = "Bit NOT NULL")]
        public bool RequireVaccinatedDate
        {
            get
            {
                return this._RequireVaccinatedDate;
            }
            set
            {
                if ((this._RequireVaccinatedDate != value))
                {
                    this.SendPropertyChanging();
                    this._RequireVaccinatedDate = value;
                    this.SendPropertyChanged("RequireVaccinatedDate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RequireExpirationDate", DbType = "Bit NOT NULL")]
        public bool RequireExpirationDate
        {
            get
            {
                return this._RequireExpirationDate;
            }
            set
            {
                if ((this._RequireExpirationDate != value))
                {
                    this.SendPropertyChanging();
                    this._RequireExpirationDate = value;
                    this.SendPropertyChanged("RequireExpirationDate");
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
		/// Nullable Guid comparison: null against null counts as equal and raises nothing, while
		/// null against a value counts as a change.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRequired", DbType="Bit NOT NULL")]
		public bool IsRequired
		{
			get
			{
				return this._IsRequired;
			}
			set
			{
				if ((this._IsRequired != value))
				{
					this.SendPropertyChanging();
					this._IsRequired = value;
					this.SendPropertyChanged("IsRequired");
				}
			}
		}
		
		/// <summary>
		/// No range check is made, so zero or a negative count is stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequiredDoses", DbType="Int NOT NULL")]
		public int RequiredDoses
		{
			get
			{
				return this._RequiredDoses;
			}
			set
			{
				if ((this._RequiredDoses != value))
				{
					this.SendPropertyChanging();
					this._RequiredDoses = value;
					this.SendPropertyChanged("RequiredDoses");
				}
			}
		}
		
		/// <summary>
		/// This is the "one" side of the relationship: there is no IsForeignKey, and the key on
		/// both ends is HealthVaccinationID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthVaccination_tw_HealthVaccinationJoinHealthInfo", Storage="_tw_HealthVaccinationJoinHealthInfos", ThisKey="HealthVaccinationID", OtherKey="HealthVaccinationID")]
		public EntitySet<tw_HealthVaccinationJoinHealthInfo> tw_HealthVaccinationJoinHealthInfos
		{
			get
			{
				return this._tw_HealthVaccinationJoinHealthInfos;
			}
			set
			{
				// Assign replaces the set's contents in place, so the field keeps the instance
				// built in the constructor together with its attach and detach callbacks.
				this._tw_HealthVaccinationJoinHealthInfos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Only raises the event when at least one handler is subscribed. It is virtual, so a
		/// subclass can change how notification happens.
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
				// A new argument object carries the property name on each call, unlike the shared
				// empty instance used for PropertyChanging.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raises PropertyChanging on this parent, because gaining a child counts as a change to
		/// it, then points the child at this parent.
		/// </summary>
		private void attach_tw_HealthVaccinationJoinHealthInfos(tw_HealthVaccinationJoinHealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_HealthVaccination = this;
		}
		
		private void detach_tw_HealthVaccinationJoinHealthInfos(tw_HealthVaccinationJoinHealthInfo entity)
		{
			// Removal is announced the same way before the child's back-reference is cleared.
			this.SendPropertyChanging();
			entity.tw_HealthVaccination = null;
		}
	}

    /// <summary>
    /// Entity for dbo.tw_Document. It has four child collections and two parent references:
    /// document type, which is required, and owning user, which is optional.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Document")]
	public class tw_Document : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Same shared empty-name argument as in the vaccination class, used for every
		/// PropertyChanging call here.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _DocumentID;
		
		private System.Guid _DocumentTypeID;
		
		private System.Nullable<System.Guid> _OwnerUserID;
		
		private string _Title;
		
		private string _Filename;
		
		private string _Extension;
		
		private string _Path;
		
		private bool _IsPublic;
		
		private string _PublicCode;
		
		private bool _Internal;
		
		private bool _Private;
		
		private bool _OwnerOnly;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _DocumentTemplateID;
		
		private EntitySet<tw_DocumentAccessLog> _tw_DocumentAccessLogs;
		
		private EntitySet<tw_DocumentJoin> _tw_DocumentJoins;
		
		private EntitySet<tw_DocumentMetaData> _tw_DocumentMetaDatas;
		
		private EntitySet<tw_DocumentVersion> _tw_DocumentVersions;
		
		/// <summary>
		/// The reference to the parent document type. Its key is duplicated in _DocumentTypeID, and
		/// the tw_DocumentType setter keeps the two in step.
		/// </summary>
		private EntityRef<tw_DocumentType> _tw_DocumentType;
		
		/// <summary>
		/// The optional owning user. Its key is duplicated in _OwnerUserID.
		/// </summary>
		private EntityRef<tw_User> _tw_User;
		
		public tw_Document()
		{
			// Each child set gets its own attach and detach pair, so adding for example an access
			// log sets that log's tw_Document to this document.
			this._tw_DocumentAccessLogs = new EntitySet<tw_DocumentAccessLog>(new Action<tw_DocumentAccessLog>(this.attach_tw_DocumentAccessLogs), new Action<tw_DocumentAccessLog>(this.detach_tw_DocumentAccessLogs));
			this._tw_DocumentJoins = new EntitySet<tw_DocumentJoin>(new Action<tw_DocumentJoin>(this.attach_tw_DocumentJoins), new Action<tw_DocumentJoin>(this.detach_tw_DocumentJoins));
			this._tw_DocumentMetaDatas = new EntitySet<tw_DocumentMetaData>(new Action<tw_DocumentMetaData>(this.attach_tw_DocumentMetaDatas), new Action<tw_DocumentMetaData>(this.detach_tw_DocumentMetaDatas));
			this._tw_DocumentVersions = new EntitySet<tw_DocumentVersion>(new Action<tw_DocumentVersion>(this.attach_tw_DocumentVersions), new Action<tw_DocumentVersion>(this.detach_tw_DocumentVersions));
			// A default EntityRef has no loaded or assigned value, so DocumentTypeID can be set
			// freely until a reference is attached.
			this._tw_DocumentType = default(EntityRef<tw_DocumentType>);
			this._tw_User = default(EntityRef<tw_User>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._DocumentID = value;
					this.SendPropertyChanged("DocumentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DocumentTypeID
		{
			get
			{
				return this._DocumentTypeID;
			}
			set
			{
				if ((this._DocumentTypeID != value))
				{
					// Once the reference has been loaded or assigned, the key cannot be changed on
					// its own, because it would then disagree with the referenced entity. Change
					// tw_DocumentType instead, which rewrites the key itself.
					if (this._tw_DocumentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DocumentTypeID = value;
					this.SendPropertyChanged("DocumentTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerUserID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OwnerUserID
		{
			get
			{
				return this._OwnerUserID;
			}
			set
			{
				if ((this._OwnerUserID != value))
				{
					// Same rule for the owner: once tw_User is loaded or assigned, assign a
					// different user rather than a new OwnerUserID.
					if (this._tw_User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OwnerUserID = value;
					this.SendPropertyChanged("OwnerUserID");
				}
			}
		}
		
		/// <summary>
		/// Title allows up to 1024 characters here, compared with 100 for the vaccination title.
		/// The setter enforces no length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filename", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Filename
		{
			get
			{
				return this._Filename;
			}
			set
			{
				if ((this._Filename != value))
				{
					this.SendPropertyChanging();
					this._Filename = value;
					this.SendPropertyChanged("Filename");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Extension", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Extension
		{
			get
			{
				return this._Extension;
			}
			set
			{
				if ((this._Extension != value))
				{
					this.SendPropertyChanging();
					this._Extension = value;
					this.SendPropertyChanged("Extension");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Path", DbType="NVarChar(1024)")]
		public string Path
		{
			get
			{
				return this._Path;
			}
			set
			{
				if ((this._Path != value))
				{
					this.SendPropertyChanging();
					this._Path = value;
					this.SendPropertyChanged("Path");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPublic", DbType="Bit NOT NULL")]
		public bool IsPublic
		{
			get
			{
				return this._IsPublic;
			}
			set
			{
				if ((this._IsPublic != value))
				{
					this.SendPropertyChanging();
					this._IsPublic = value;
					this.SendPropertyChanged("IsPublic");
				}
			}
		}
		
		/// <summary>
		/// Nullable code of up to 50 characters. The setter does not tie it to IsPublic.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicCode", DbType="NVarChar(50)")]
		public string PublicCode
		{
			get
			{
				return this._PublicCode;
			}
			set
			{
				if ((this._PublicCode != value))
				{
					this.SendPropertyChanging();
					this._PublicCode = value;
					this.SendPropertyChanged("PublicCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Internal", DbType="Bit NOT NULL")]
		public bool Internal
		{
			get
			{
				return this._Internal;
			}
			set
			{
				if ((this._Internal != value))
				{
					this.SendPropertyChanging();
					this._Internal = value;
					this.SendPropertyChanged("Internal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Private", DbType="Bit NOT NULL")]
		public bool Private
		{
			get
			{
				return this._Private;
			}
			set
			{
				if ((this._Private != value))
				{
					this.SendPropertyChanging();
					this._Private = value;
					this.SendPropertyChanged("Private");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerOnly", DbType="Bit NOT NULL")]
		public bool OwnerOnly
		{
			get
			{
				return this._OwnerOnly;
			}
			set
			{
				if ((this._OwnerOnly != value))
				{
					this.SendPropertyChanging();
					this._OwnerOnly = value;
					this.SendPropertyChanged("OwnerOnly");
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
		/// There is no EntityRef behind this key, so unlike DocumentTypeID and OwnerUserID it can
		/// be changed at any time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DocumentTemplateID
		{
			get
			{
				return this._DocumentTemplateID;
			}
			set
			{
				if ((this._DocumentTemplateID != value))
				{
					this.SendPropertyChanging();
					this._DocumentTemplateID = value;
					this.SendPropertyChanged("DocumentTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentAccessLog", Storage="_tw_DocumentAccessLogs", ThisKey="DocumentID", OtherKey="DocumentID")]
		public EntitySet<tw_DocumentAccessLog> tw_DocumentAccessLogs
		{
			get
			{
				return this._tw_DocumentAccessLogs;
			}
			set
			{
				this._tw_DocumentAccessLogs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentJoin", Storage="_tw_DocumentJoins", ThisKey="DocumentID", OtherKey="DocumentID")]
		public EntitySet<tw_DocumentJoin> tw_DocumentJoins
		{
			get
			{
				return this._tw_DocumentJoins;
			}
			set
			{
				this._tw_DocumentJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentMetaData", Storage="_tw_DocumentMetaDatas", ThisKey="DocumentID", OtherKey="DocumentID")]
		public EntitySet<tw_DocumentMetaData> tw_DocumentMetaDatas
		{
			get
			{
				return this._tw_DocumentMetaDatas;
			}
			set
			{
				this._tw_DocumentMetaDatas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentVersion", Storage="_tw_DocumentVersions", ThisKey="DocumentID", OtherKey="DocumentID")]
		public EntitySet<tw_DocumentVersion> tw_DocumentVersions
		{
			get
			{
				return this._tw_DocumentVersions;
			}
			set
			{
				this._tw_DocumentVersions.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as the "many" end: DocumentTypeID here matches
		/// DocumentTypeID on the type.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DocumentType_tw_Document", Storage="_tw_DocumentType", ThisKey="DocumentTypeID", OtherKey="DocumentTypeID", IsForeignKey=true)]
		public tw_DocumentType tw_DocumentType
		{
			get
			{
				return this._tw_DocumentType.Entity;
			}
			set
			{
				// Reading Entity may first load the current parent, so the old type is known
				// before it is detached.
				tw_DocumentType previousValue = this._tw_DocumentType.Entity;
				// The body also runs when the values are equal but nothing has been assigned yet.
				// For example, assigning null to a new document still records an assignment and
				// sets the key to Guid.Empty.
				if (((previousValue != value) 
							|| (this._tw_DocumentType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove. If Remove leads back into this setter
						// with null, that call finds no difference, and the reference already
						// counts as assigned, so it returns at the guard.
						this._tw_DocumentType.Entity = null;
						previousValue.tw_Documents.Remove(this);
					}
					// Entity is set before Add for the same reason: a nested call assigning this
					// same value returns at the guard.
					this._tw_DocumentType.Entity = value;
					if ((value != null))
					{
						value.tw_Documents.Add(this);
						// The key field is written directly. This bypasses the DocumentTypeID
						// setter, whose guard would now throw, and so no "DocumentTypeID" change
						// event is raised.
						this._DocumentTypeID = value.DocumentTypeID;
					}
					else
					{
						// The column is a NOT NULL Guid, so detaching the type leaves Guid.Empty
						// rather than null. A save would then need a valid type assigned.
						this._DocumentTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_DocumentType");
				}
			}
		}
		
		/// <summary>
		/// The owner is matched by this document's OwnerUserID against the user's UserID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Document", Storage="_tw_User", ThisKey="OwnerUserID", OtherKey="UserID", IsForeignKey=true)]
		public tw_User tw_User
		{
			get
			{
				return this._tw_User.Entity;
			}
			set
			{
				tw_User previousValue = this._tw_User.Entity;
				// As with the type, the body also runs on the first assignment even when both
				// values are null, so the reference becomes assigned.
				if (((previousValue != value) 
							|| (this._tw_User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing Entity before Remove keeps a re-entrant null assignment from
						// doing anything further.
						this._tw_User.Entity = null;
						previousValue.tw_Documents.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_Documents.Add(this);
						// The owner's UserID is copied into the key field directly, so no
						// "OwnerUserID" change event is raised.
						this._OwnerUserID = value.UserID;
					}
					else
					{
						// The column is nullable, so removing the owner leaves OwnerUserID with no
						// value.
						this._OwnerUserID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_User");
				}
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
		/// Each attach callback first raises PropertyChanging on this document, then points the
		/// added child at it.
		/// </summary>
		private void attach_tw_DocumentAccessLogs(tw_DocumentAccessLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_Document = this;
		}
		
		/// <summary>
		/// Each detach callback clears the child's tw_Document after announcing the change on this
		/// document.
		/// </summary>
		private void detach_tw_DocumentAccessLogs(tw_DocumentAccessLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_Document = null;
		}
		
		private void attach_tw_DocumentJoins(tw_DocumentJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Document = this;
		}
		
		private void detach_tw_DocumentJoins(tw_DocumentJoin entity)
		{
			this.SendPropertyChanging();
			// Clears the removed join row's back-reference in the same way.
			entity.tw_Document = null;
		}
		
		private void attach_tw_DocumentMetaDatas(tw_DocumentMetaData entity)
		{
			this.SendPropertyChanging();
			entity.tw_Document = this;
		}
		
		private void detach_tw_DocumentMetaDatas(tw_DocumentMetaData entity)
		{
			this.SendPropertyChanging();
			// Clears the removed metadata row's back-reference after raising PropertyChanging.
			entity.tw_Document = null;
		}
		
		private void attach_tw_DocumentVersions(tw_DocumentVersion entity)
		{
			this.SendPropertyChanging();
			entity.tw_Document = this;
		}
		
		private void detach_tw_DocumentVersions(tw_DocumentVersion entity)
		{
			this.SendPropertyChanging();
			// Clears the removed version's back-reference, the last of the four detach pairs.
			entity.tw_Document = null;
		}
	}
}
