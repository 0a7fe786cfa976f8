/*
 * Maps rows of the dbo.tw_User table to objects for LINQ to SQL, with one property per column, one
 * EntitySet per child table keyed on this user, and one foreign-key reference to tw_Person. Every
 * column setter and the tw_Person setter raise PropertyChanging before writing and PropertyChanged
 * after, so a change tracker can snapshot the old state first. Each child collection is built in
 * the constructor with attach and detach callbacks that the EntitySet runs when an item is added
 * or removed; they repoint the child's back-reference at this user or clear it. The tw_Person
 * setter keeps the reference, the person's tw_Users collection and the raw PersonID column in
 * step, and once it has run, PersonID can no longer be set directly.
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

	/// <summary>
	/// Entity class for dbo.tw_User, observable through INotifyPropertyChanging and
	/// INotifyPropertyChanged so a DataContext can track edits without keeping a full copy of every
	/// loaded row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_User")]
	public class tw_User : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared, immutable args instance with an empty property name is reused for every
		/// PropertyChanging event, so listeners learn that something is about to change but not
		/// which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing store for the primary key column; the mapping attributes write here directly
		/// through Storage, bypassing the setter.
		/// </summary>
		private System.Guid _UserID;
		
		/// <summary>
		/// Raw foreign key to the person; kept equal to _tw_Person's PersonID whenever the
		/// tw_Person setter assigns a person.
		/// </summary>
		private System.Guid _PersonID;
		
		private string _UserName;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		/// <summary>
		/// Null here means the column holds SQL NULL, since the column type allows nulls.
		/// </summary>
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_DistributionListJoinUser> _tw_DistributionListJoinUsers;

		private EntitySet<tw_UserJoinEmailAccount> _tw_UserJoinEmailAccounts;

		private EntitySet<tw_ActivityLog> _tw_ActivityLogs;

		private EntitySet<tw_ImportLog> _tw_ImportLogs;

		private EntitySet<tw_UserSingleSignOn> _tw_UserSingleSignOns;

		private EntitySet<tw_ExportMap> _tw_ExportMaps;

		private EntitySet<tw_Report> _tw_Reports;

		private EntitySet<tw_SystemMessageUser> _tw_SystemMessageUsers;

		private EntitySet<tw_ChartBundle> _tw_ChartBundles;

		private EntitySet<tw_MailMerge> _tw_MailMerges;

		private EntitySet<tw_PersonUserCode> _tw_PersonUserCodes;

		private EntitySet<tw_RuntimeFilterParameterTemplate> _tw_RuntimeFilterParameterTemplates;

		private EntitySet<tw_ReportParameterTemplate> _tw_ReportParameterTemplates;

		private EntitySet<tw_SystemFilterRuntimeParameterTemplate> _tw_SystemFilterRuntimeParameterTemplates;

		/// <summary>
		/// Tasks joined on the task's AssignedUserID column.
		/// </summary>
		private EntitySet<tw_Task> _tw_Tasks;
		
		/// <summary>
		/// A second set of the same task type, joined on the task's ClosedBy column instead; its
		/// callbacks update tw_User1 on the task rather than tw_User.
		/// </summary>
		private EntitySet<tw_Task> _tw_Tasks1;
		
		private EntitySet<tw_TaskTemplate> _tw_TaskTemplates;
		
		private EntitySet<tw_Document> _tw_Documents;
		
		/// <summary>
		/// Starts as default, meaning nothing loaded or assigned; the PersonID setter and the
		/// tw_Person setter both test that state.
		/// </summary>
		private EntityRef<tw_Person> _tw_Person;

		/// <summary>
		/// Each EntitySet receives this instance's attach and detach methods, so adding a child to
		/// any collection also points that child back at this user. The sets are created here and
		/// never replaced, because the association setters only call Assign on them.
		/// </summary>
		public tw_User()
		{
			this._tw_DistributionListJoinUsers = new EntitySet<tw_DistributionListJoinUser>(new Action<tw_DistributionListJoinUser>(this.attach_tw_DistributionListJoinUsers), new Action<tw_DistributionListJoinUser>(this.detach_tw_DistributionListJoinUsers));
			this._tw_UserJoinEmailAccounts = new EntitySet<tw_UserJoinEmailAccount>(new Action<tw_UserJoinEmailAccount>(this.attach_tw_UserJoinEmailAccounts), new Action<tw_UserJoinEmailAccount>(this.detach_tw_UserJoinEmailAccounts));
			this._tw_ActivityLogs = new EntitySet<tw_ActivityLog>(new Action<tw_ActivityLog>(this.attach_tw_ActivityLogs), new Action<tw_ActivityLog>(this.detach_tw_ActivityLogs));
			this._tw_ImportLogs = new EntitySet<tw_ImportLog>(new Action<tw_ImportLog>(this.attach_tw_ImportLogs), new Action<tw_ImportLog>(this.detach_tw_ImportLogs));
			this._tw_UserSingleSignOns = new EntitySet<tw_UserSingleSignOn>(new Action<tw_UserSingleSignOn>(this.attach_tw_UserSingleSignOns), new Action<tw_UserSingleSignOn>(this.detach_tw_UserSingleSignOns));
			this._tw_ExportMaps = new EntitySet<tw_ExportMap>(new Action<tw_ExportMap>(this.attach_tw_ExportMaps), new Action<tw_ExportMap>(this.detach_tw_ExportMaps));
			this._tw_Reports = new EntitySet<tw_Report>(new Action<tw_Report>(this.attach_tw_Reports), new Action<tw_Report>(this.detach_tw_Reports));
			this._tw_SystemMessageUsers = new EntitySet<tw_SystemMessageUser>(new Action<tw_SystemMessageUser>(this.attach_tw_SystemMessageUsers), new Action<tw_SystemMessageUser>(this.detach_tw_SystemMessageUsers));
			this._tw_ChartBundles = new EntitySet<tw_ChartBundle>(new Action<tw_ChartBundle>(this.attach_tw_ChartBundles), new Action<tw_ChartBundle>(this.detach_tw_ChartBundles));
			this._tw_MailMerges = new EntitySet<tw_MailMerge>(new Action<tw_MailMerge>(this.attach_tw_MailMerges), new Action<tw_MailMerge>(this.detach_tw_MailMerges));
			this._tw_PersonUserCodes = new EntitySet<tw_PersonUserCode>(new Action<tw_PersonUserCode>(this.attach_tw_PersonUserCodes), new Action<tw_PersonUserCode>(this.detach_tw_PersonUserCodes));
			this._tw_RuntimeFilterParameterTemplates = new EntitySet<tw_RuntimeFilterParameterTemplate>(new Action<tw_RuntimeFilterParameterTemplate>(this.attach_tw_RuntimeFilterParameterTemplates), new Action<tw_RuntimeFilterParameterTemplate>(this.detach_tw_RuntimeFilterParameterTemplates));
			this._tw_ReportParameterTemplates = new EntitySet<tw_ReportParameterTemplate>(new Action<tw_ReportParameterTemplate>(this.attach_tw_ReportParameterTemplates), new Action<tw_ReportParameterTemplate>(this.detach_tw_ReportParameterTemplates));
			this._tw_SystemFilterRuntimeParameterTemplates = new EntitySet<tw_SystemFilterRuntimeParameterTemplate>(new Action<tw_SystemFilterRuntimeParameterTemplate>(this.attach_tw_SystemFilterRuntimeParameterTemplates), new Action<tw_SystemFilterRuntimeParameterTemplate>(this.detach_tw_SystemFilterRuntimeParameterTemplates));
			this._tw_Tasks = new EntitySet<tw_Task>(new Action<tw_Task>(this.attach_tw_Tasks), new Action<tw_Task>(this.detach_tw_Tasks));
			this._tw_Tasks1 = new EntitySet<tw_Task>(new Action<tw_Task>(this.attach_tw_Tasks1), new Action<tw_Task>(this.detach_tw_Tasks1));
			this._tw_TaskTemplates = new EntitySet<tw_TaskTemplate>(new Action<tw_TaskTemplate>(this.attach_tw_TaskTemplates), new Action<tw_TaskTemplate>(this.detach_tw_TaskTemplates));
			this._tw_Documents = new EntitySet<tw_Document>(new Action<tw_Document>(this.attach_tw_Documents), new Action<tw_Document>(this.detach_tw_Documents));
			// An explicit default keeps HasLoadedOrAssignedValue false, which is what lets
			// PersonID be set on a new object before any person is attached.
			this._tw_Person = default(EntityRef<tw_Person>);
		}
		
		/// <summary>
		/// Primary key; changing it on a row that is already tracked changes its identity, so it is
		/// normally set only before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				// The equality guard means assigning the current value raises no events, so the
				// tracker never marks the row dirty for a no-op write.
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				if ((this._PersonID != value))
				{
					// Once a person has been loaded or assigned through tw_Person, changing the
					// raw key would leave the reference and the key disagreeing, so it throws
					// instead. To change the person at that point, assign tw_Person, which
					// rewrites the key itself.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches NOT NULL in the database; the setter itself accepts null, and
		/// only the database rejects it when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				// String inequality compares text, not references, so assigning an equal string
				// built elsewhere raises no events.
				if ((this._UserName != value))
				{
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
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
		
		/// <summary>
		/// Lifted != on Nullable&lt;Guid&gt; treats two nulls as equal and null against any Guid as
		/// unequal, so clearing a set value notifies once and clearing it again does nothing.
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

		/// <summary>
		/// Children whose own UserID equals this UserID; ThisKey names the column on this side and
		/// OtherKey the column on the child.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_DistributionListJoinUser", Storage="_tw_DistributionListJoinUsers", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_DistributionListJoinUser> tw_DistributionListJoinUsers
		{
			get
			{
				return this._tw_DistributionListJoinUsers;
			}
			set
			{
				// Assign replaces the set's contents with the items of value instead of swapping
				// in a new EntitySet, so the attach and detach callbacks wired in the constructor
				// keep running for the new items.
				this._tw_DistributionListJoinUsers.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_UserJoinEmailAccount", Storage="_tw_UserJoinEmailAccounts", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_UserJoinEmailAccount> tw_UserJoinEmailAccounts
		{
			get
			{
				return this._tw_UserJoinEmailAccounts;
			}
			set
			{
				this._tw_UserJoinEmailAccounts.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ActivityLog", Storage="_tw_ActivityLogs", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_ActivityLog> tw_ActivityLogs
		{
			get
			{
				return this._tw_ActivityLogs;
			}
			set
			{
				this._tw_ActivityLogs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ImportLog", Storage="_tw_ImportLogs", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_ImportLog> tw_ImportLogs
		{
			get
			{
				return this._tw_ImportLogs;
			}
			set
			{
				this._tw_ImportLogs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_UserSingleSignOn", Storage="_tw_UserSingleSignOns", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_UserSingleSignOn> tw_UserSingleSignOns
		{
			get
			{
				return this._tw_UserSingleSignOns;
			}
			set
			{
				this._tw_UserSingleSignOns.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ExportMap", Storage="_tw_ExportMaps", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_ExportMap> tw_ExportMaps
		{
			get
			{
				return this._tw_ExportMaps;
			}
			set
			{
				this._tw_ExportMaps.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Report", Storage="_tw_Reports", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_Report> tw_Reports
		{
			get
			{
				return this._tw_Reports;
			}
			set
			{
				this._tw_Reports.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_SystemMessageUser", Storage="_tw_SystemMessageUsers", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_SystemMessageUser> tw_SystemMessageUsers
		{
			get
			{
				return this._tw_SystemMessageUsers;
			}
			set
			{
				this._tw_SystemMessageUsers.Assign(value);
			}
		}

		/// <summary>
		/// Unlike most sets here, this one matches the child's OwnerUserID column, not a column
		/// named UserID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ChartBundle", Storage="_tw_ChartBundles", ThisKey="UserID", OtherKey="OwnerUserID")]
		public EntitySet<tw_ChartBundle> tw_ChartBundles
		{
			get
			{
				return this._tw_ChartBundles;
			}
			set
			{
				this._tw_ChartBundles.Assign(value);
			}
		}

		/// <summary>
		/// Also joined on OwnerUserID; the attach callback still sets the child's tw_User property.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_MailMerge", Storage="_tw_MailMerges", ThisKey="UserID", OtherKey="OwnerUserID")]
		public EntitySet<tw_MailMerge> tw_MailMerges
		{
			get
			{
				return this._tw_MailMerges;
			}
			set
			{
				this._tw_MailMerges.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_PersonUserCode", Storage="_tw_PersonUserCodes", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_PersonUserCode> tw_PersonUserCodes
		{
			get
			{
				return this._tw_PersonUserCodes;
			}
			set
			{
				this._tw_PersonUserCodes.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_RuntimeFilterParameterTemplate", Storage="_tw_RuntimeFilterParameterTemplates", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_RuntimeFilterParameterTemplate> tw_RuntimeFilterParameterTemplates
		{
			get
			{
				return this._tw_RuntimeFilterParameterTemplates;
			}
			set
			{
				this._tw_RuntimeFilterParameterTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ReportParameterTemplate", Storage="_tw_ReportParameterTemplates", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_ReportParameterTemplate> tw_ReportParameterTemplates
		{
			get
			{
				return this._tw_ReportParameterTemplates;
			}
			set
			{
				this._tw_ReportParameterTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_SystemFilterRuntimeParameterTemplate", Storage="_tw_SystemFilterRuntimeParameterTemplates", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<tw_SystemFilterRuntimeParameterTemplate> tw_SystemFilterRuntimeParameterTemplates
		{
			get
			{
				return this._tw_SystemFilterRuntimeParameterTemplates;
			}
			set
			{
				this._tw_SystemFilterRuntimeParameterTemplates.Assign(value);
			}
		}

		/// <summary>
		/// Joined on AssignedUserID; paired with tw_Tasks1, which uses ClosedBy, so one task can
		/// sit in both sets of the same user or in the sets of two different users.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Task", Storage="_tw_Tasks", ThisKey="UserID", OtherKey="AssignedUserID")]
		public EntitySet<tw_Task> tw_Tasks
		{
			get
			{
				return this._tw_Tasks;
			}
			set
			{
				this._tw_Tasks.Assign(value);
			}
		}
		
		/// <summary>
		/// Both task associations need a distinct Name so that the mapping can tell them apart.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Task1", Storage="_tw_Tasks1", ThisKey="UserID", OtherKey="ClosedBy")]
		public EntitySet<tw_Task> tw_Tasks1
		{
			get
			{
				return this._tw_Tasks1;
			}
			set
			{
				this._tw_Tasks1.Assign(value);
			}
		}
		
		/// <summary>
		/// Task templates matched on AssignedUserID, as with tw_Tasks.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_TaskTemplate", Storage="_tw_TaskTemplates", ThisKey="UserID", OtherKey="AssignedUserID")]
		public EntitySet<tw_TaskTemplate> tw_TaskTemplates
		{
			get
			{
				return this._tw_TaskTemplates;
			}
			set
			{
				this._tw_TaskTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Documents matched on OwnerUserID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Document", Storage="_tw_Documents", ThisKey="UserID", OtherKey="OwnerUserID")]
		public EntitySet<tw_Document> tw_Documents
		{
			get
			{
				return this._tw_Documents;
			}
			set
			{
				this._tw_Documents.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key, so PersonID is stored here and the
		/// person's tw_Users set is the other side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_User", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				// It proceeds when the person differs, or when no person has ever been loaded or
				// assigned, so even a first assignment of null or of the current value marks the
				// reference as assigned and locks PersonID.
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before removing this user from the old person's
					// collection; if that removal calls back into this setter with null, the call
					// finds the reference already null and assigned and does nothing.
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_Users.Remove(this);
					}
					// The new entity is stored before Add, so a callback from the person's
					// collection that assigns the same person sees no difference and stops.
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						// The key is copied straight into the field, skipping the PersonID setter,
						// whose guard would throw now that a value is assigned, and raising only
						// the tw_Person change event. For example, assigning a person whose
						// PersonID is G leaves both tw_Person and PersonID pointing at G.
						value.tw_Users.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						// Clearing the person resets the key to default(Guid) rather than leaving
						// it at the old person's value.
						this._PersonID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}

		/// <summary>
		/// Raised before a change, with the shared empty-name args.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised after a change, with the property's name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called before every field change and from every attach and detach callback, so the
		/// tracker captures the original values before anything is written. Virtual so a subclass
		/// can add handling.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber, as on an object not attached to a DataContext, nothing is
			// raised.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this allocates fresh args each time so the property name
		/// travels with the event.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Run by the EntitySet when an item is added: it signals a pending change on this user and
		/// then sets the child's reference to this user, so both sides agree.
		/// </summary>
		private void attach_tw_DistributionListJoinUsers(tw_DistributionListJoinUser entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		/// <summary>
		/// Run by the EntitySet when an item is removed: it clears the child's reference to this
		/// user.
		/// </summary>
		private void detach_tw_DistributionListJoinUsers(tw_DistributionListJoinUser entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_UserJoinEmailAccounts(tw_UserJoinEmailAccount entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_UserJoinEmailAccounts(tw_UserJoinEmailAccount entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_ActivityLogs(tw_ActivityLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_ActivityLogs(tw_ActivityLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_ImportLogs(tw_ImportLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_ImportLogs(tw_ImportLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_UserSingleSignOns(tw_UserSingleSignOn entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_UserSingleSignOns(tw_UserSingleSignOn entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_ExportMaps(tw_ExportMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_ExportMaps(tw_ExportMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_Reports(tw_Report entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_Reports(tw_Report entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_SystemMessageUsers(tw_SystemMessageUser entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_SystemMessageUsers(tw_SystemMessageUser entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		/// <summary>
		/// Same pattern as the others, although the database key behind it is OwnerUserID.
		/// </summary>
		private void attach_tw_ChartBundles(tw_ChartBundle entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_ChartBundles(tw_ChartBundle entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_MailMerges(tw_MailMerge entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_MailMerges(tw_MailMerge entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_PersonUserCodes(tw_PersonUserCode entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_PersonUserCodes(tw_PersonUserCode entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_RuntimeFilterParameterTemplates(tw_RuntimeFilterParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_RuntimeFilterParameterTemplates(tw_RuntimeFilterParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_ReportParameterTemplates(tw_ReportParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_ReportParameterTemplates(tw_ReportParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_SystemFilterRuntimeParameterTemplates(tw_SystemFilterRuntimeParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_SystemFilterRuntimeParameterTemplates(tw_SystemFilterRuntimeParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}

		private void attach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}
		
		/// <summary>
		/// For the ClosedBy association, the child's reference is tw_User1, not tw_User; mixing the
		/// two would file the task under the wrong relation.
		/// </summary>
		private void attach_tw_Tasks1(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_User1 = this;
		}
		
		/// <summary>
		/// Clears only tw_User1, leaving the task's assignment through tw_User untouched.
		/// </summary>
		private void detach_tw_Tasks1(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_User1 = null;
		}
		
		private void attach_tw_TaskTemplates(tw_TaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		private void detach_tw_TaskTemplates(tw_TaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}
		
		/// <summary>
		/// Document sets are joined on OwnerUserID, yet the child's reference is still named
		/// tw_User.
		/// </summary>
		private void attach_tw_Documents(tw_Document entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = this;
		}
		
		/// <summary>
		/// Clears the document's reference to this user.
		/// </summary>
		private void detach_tw_Documents(tw_Document entity)
		{
			this.SendPropertyChanging();
			entity.tw_User = null;
		}
	}
}
