/*
 * Maps one row of dbo.tw_MultiPartFormInstance to an object that LINQ to SQL can read, track and
 * write back. Scalar columns sit in private fields behind properties that raise PropertyChanging
 * before a real change and PropertyChanged after it, so a listener can see the old value first and
 * the new one second. Six child collections are EntitySets whose attach and detach callbacks point
 * each added or removed child back at this instance. The one parent reference is an EntityRef
 * whose setter keeps MultiPartFormID and the parent's own collection in step with it. Because the
 * foreign key and the parent reference describe the same link, the key can be set directly only
 * while no parent has been loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormInstance")]
	public class tw_MultiPartFormInstance : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single args object shared by every SendPropertyChanging call, so no allocation happens
		/// per change; it carries no specific property name, so handlers learn only that something
		/// on this instance is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _MultiPartFormInstanceID;
		
		private System.Guid _MultiPartFormID;
		
		private string _Description;
		
		/// <summary>
		/// DueDate and the other date-like fields below are kept as strings to match their
		/// NVarChar(50) columns; nothing here parses them or checks their format.
		/// </summary>
		private string _DueDate;
		
		private string _StartedOn;
		
		private string _CompletedOn;
		
		private string _CanceledOn;
		
		private string _Signature;
		
		private string _SignatureDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Child collections matched on MultiPartFormInstanceID; the constructor wires each one to
		/// callbacks that fix up the child's back-reference.
		/// </summary>
		private EntitySet<tw_MultiPartFormInstanceData> _tw_MultiPartFormInstanceDatas;
		
		private EntitySet<tw_MultiPartFormRequest> _tw_MultiPartFormRequests;
		
		private EntitySet<tw_LeadApplication> _tw_LeadApplications;
		
		private EntitySet<tw_LeadContract> _tw_LeadContracts;
		
		private EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> _tw_ExtendedCareParticipantJoinExtendedCareSessions;
		
		private EntitySet<tw_MultiPartFormInstanceJoinPerson> _tw_MultiPartFormInstanceJoinPersons;
		
		/// <summary>
		/// Parent reference; while it holds a loaded or assigned value, MultiPartFormID cannot be
		/// set directly.
		/// </summary>
		private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;

		public tw_MultiPartFormInstance()
		{
			// Each EntitySet gets an attach and a detach callback: LINQ to SQL calls the first
			// when an item is added and the second when one is removed, and they set the child's
			// tw_MultiPartFormInstance to this or to null.
			this._tw_MultiPartFormInstanceDatas = new EntitySet<tw_MultiPartFormInstanceData>(new Action<tw_MultiPartFormInstanceData>(this.attach_tw_MultiPartFormInstanceDatas), new Action<tw_MultiPartFormInstanceData>(this.detach_tw_MultiPartFormInstanceDatas));
			this._tw_MultiPartFormRequests = new EntitySet<tw_MultiPartFormRequest>(new Action<tw_MultiPartFormRequest>(this.attach_tw_MultiPartFormRequests), new Action<tw_MultiPartFormRequest>(this.detach_tw_MultiPartFormRequests));
			this._tw_LeadApplications = new EntitySet<tw_LeadApplication>(new Action<tw_LeadApplication>(this.attach_tw_LeadApplications), new Action<tw_LeadApplication>(this.detach_tw_LeadApplications));
			this._tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts), new Action<tw_LeadContract>(this.detach_tw_LeadContracts));
			this._tw_ExtendedCareParticipantJoinExtendedCareSessions = new EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession>(new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.attach_tw_ExtendedCareParticipantJoinExtendedCareSessions), new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.detach_tw_ExtendedCareParticipantJoinExtendedCareSessions));
			this._tw_MultiPartFormInstanceJoinPersons = new EntitySet<tw_MultiPartFormInstanceJoinPerson>(new Action<tw_MultiPartFormInstanceJoinPerson>(this.attach_tw_MultiPartFormInstanceJoinPersons), new Action<tw_MultiPartFormInstanceJoinPerson>(this.detach_tw_MultiPartFormInstanceJoinPersons));
			// A default EntityRef has no loaded or assigned value, which is what lets the
			// MultiPartFormID setter run before any parent is attached.
			this._tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
		}

		/// <summary>
		/// Primary key; like every scalar setter here, it notifies and writes only when the value
		/// actually differs, so assigning the same Guid again raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MultiPartFormInstanceID
		{
			get
			{
				return this._MultiPartFormInstanceID;
			}
			set
			{
				if ((this._MultiPartFormInstanceID != value))
				{
					// Changing is raised before the field is written so a listener can still read
					// the old value.
					this.SendPropertyChanging();
					this._MultiPartFormInstanceID = value;
					this.SendPropertyChanged("MultiPartFormInstanceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MultiPartFormID
		{
			get
			{
				return this._MultiPartFormID;
			}
			set
			{
				if ((this._MultiPartFormID != value))
				{
					// Once tw_MultiPartForm has been loaded or assigned, the key must change
					// through that reference instead, or key and referenced form could disagree;
					// this also throws when the reference was assigned null.
					if (this._tw_MultiPartForm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MultiPartFormID = value;
					this.SendPropertyChanged("MultiPartFormID");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL column mapped with CanBeNull=false; the setter itself does not refuse null or
		/// check the 1000-character length, so both limits apply only when the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueDate", DbType="NVarChar(50)")]
		public string DueDate
		{
			get
			{
				return this._DueDate;
			}
			set
			{
				if ((this._DueDate != value))
				{
					this.SendPropertyChanging();
					this._DueDate = value;
					this.SendPropertyChanged("DueDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartedOn", DbType="NVarChar(50)")]
		public string StartedOn
		{
			get
			{
				return this._StartedOn;
			}
			set
			{
				if ((this._StartedOn != value))
				{
					this.SendPropertyChanging();
					this._StartedOn = value;
					this.SendPropertyChanged("StartedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompletedOn", DbType="NVarChar(50)")]
		public string CompletedOn
		{
			get
			{
				return this._CompletedOn;
			}
			set
			{
				if ((this._CompletedOn != value))
				{
					this.SendPropertyChanging();
					this._CompletedOn = value;
					this.SendPropertyChanged("CompletedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanceledOn", DbType="NVarChar(50)")]
		public string CanceledOn
		{
			get
			{
				return this._CanceledOn;
			}
			set
			{
				if ((this._CanceledOn != value))
				{
					this.SendPropertyChanging();
					this._CanceledOn = value;
					this.SendPropertyChanged("CanceledOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Signature", DbType="NVarChar(1000)")]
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
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SignatureDate", DbType="NVarChar(50)")]
		public string SignatureDate
		{
			get
			{
				return this._SignatureDate;
			}
			set
			{
				if ((this._SignatureDate != value))
				{
					this.SendPropertyChanging();
					this._SignatureDate = value;
					this.SendPropertyChanged("SignatureDate");
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are non-nullable DateTime values that nothing in this class stamps;
		/// an unset one keeps DateTime.MinValue, which lies outside the SQL Server DateTime range.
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
		
		/// <summary>
		/// Nullable Guid: the != test treats null and any value as different, so going from null to
		/// a Guid or back raises both events.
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
		/// Setting a collection property keeps the same EntitySet instance and only replaces its
		/// contents through Assign, so the callbacks wired in the constructor stay in force.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormInstanceData", Storage="_tw_MultiPartFormInstanceDatas", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_MultiPartFormInstanceData> tw_MultiPartFormInstanceDatas
		{
			get
			{
				return this._tw_MultiPartFormInstanceDatas;
			}
			set
			{
				this._tw_MultiPartFormInstanceDatas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormRequests", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_MultiPartFormRequest> tw_MultiPartFormRequests
		{
			get
			{
				return this._tw_MultiPartFormRequests;
			}
			set
			{
				this._tw_MultiPartFormRequests.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_LeadApplication", Storage="_tw_LeadApplications", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_LeadApplication> tw_LeadApplications
		{
			get
			{
				return this._tw_LeadApplications;
			}
			set
			{
				this._tw_LeadApplications.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_LeadContract", Storage="_tw_LeadContracts", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_LeadContract> tw_LeadContracts
		{
			get
			{
				return this._tw_LeadContracts;
			}
			set
			{
				this._tw_LeadContracts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareParticipantJoinExtendedCareSessions", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> tw_ExtendedCareParticipantJoinExtendedCareSessions
		{
			get
			{
				return this._tw_ExtendedCareParticipantJoinExtendedCareSessions;
			}
			set
			{
				this._tw_ExtendedCareParticipantJoinExtendedCareSessions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormInstanceJoinPerson", Storage="_tw_MultiPartFormInstanceJoinPersons", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID")]
		public EntitySet<tw_MultiPartFormInstanceJoinPerson> tw_MultiPartFormInstanceJoinPersons
		{
			get
			{
				return this._tw_MultiPartFormInstanceJoinPersons;
			}
			set
			{
				this._tw_MultiPartFormInstanceJoinPersons.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key side of the link to tw_MultiPartForm: MultiPartFormID here matches
		/// MultiPartFormID on the form.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_MultiPartFormInstance", Storage="_tw_MultiPartForm", ThisKey="MultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
		public tw_MultiPartForm tw_MultiPartForm
		{
			get
			{
				return this._tw_MultiPartForm.Entity;
			}
			set
			{
				// The body runs when the form actually changes or when the reference has never
				// been loaded or assigned, so even a first assignment of null goes through and
				// marks the reference as assigned.
				tw_MultiPartForm previousValue = this._tw_MultiPartForm.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartForm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old reference is cleared before this instance is removed from the
						// old form's collection, so if the removal leads back into this setter it
						// finds no previous form and nothing more to undo.
						this._tw_MultiPartForm.Entity = null;
						previousValue.tw_MultiPartFormInstances.Remove(this);
					}
					// The new form is stored before this instance is added to its collection, so a
					// re-entrant assignment of the same form sees previousValue equal to value
					// with a value already assigned and does nothing.
					this._tw_MultiPartForm.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormInstances.Add(this);
						// The raw field is written because the MultiPartFormID setter's guard
						// would now throw; no separate MultiPartFormID event is raised. Example:
						// moving from form A to form B removes this from A's instances, adds it to
						// B's, and copies B's MultiPartFormID here.
						this._MultiPartFormID = value.MultiPartFormID;
					}
					else
					{
						// With no form, the key falls back to default(Guid).
						this._MultiPartFormID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_MultiPartForm");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called by every setter and by each attach and detach callback before anything changes;
		/// with no subscriber it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called after a change with the name of the property that changed; unlike the changing
		/// event, it builds a new args object on each call.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the EntitySet when a child is added: raises changing on this instance, whose
		/// collection is changing, then points the child's tw_MultiPartFormInstance at this.
		/// </summary>
		private void attach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		/// <summary>
		/// Called when a child is removed; clearing the child's reference keeps both sides of the
		/// link in agreement.
		/// </summary>
		private void detach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
		
		/// <summary>
		/// The remaining attach and detach pairs repeat the same two steps for the request, lead
		/// application, lead contract, extended-care session join and person join collections.
		/// </summary>
		private void attach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		private void detach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
		
		private void attach_tw_LeadApplications(tw_LeadApplication entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		private void detach_tw_LeadApplications(tw_LeadApplication entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
		
		private void attach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		private void detach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
		
		private void attach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		private void detach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
		
		private void attach_tw_MultiPartFormInstanceJoinPersons(tw_MultiPartFormInstanceJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = this;
		}
		
		private void detach_tw_MultiPartFormInstanceJoinPersons(tw_MultiPartFormInstanceJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_MultiPartFormInstance = null;
		}
	}
}
#pragma warning restore 1591
