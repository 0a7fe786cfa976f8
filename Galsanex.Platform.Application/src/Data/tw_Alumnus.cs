/*
 * Holds one dbo.tw_Alumnus row for LINQ to SQL: its key, its person, role type, student and
 * class-of references, a graduation date kept as text, an active flag and audit stamps. Each
 * column setter acts only when the new value differs from the stored one. It then runs the
 * matching partial hook, raises PropertyChanging, writes the field, raises PropertyChanged and
 * runs the changed hook. Four foreign keys are each paired with an EntityRef, and the key setter
 * and the reference setter guard each other. A key cannot be moved away from a loaded entity, and
 * the reference setters keep the parent's tw_Alumnus collection in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_Alumnus")]
	public partial class tw_Alumnus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance with an empty property name is shared by every tw_Alumnus and passed to
		/// each PropertyChanging call, so raising the event allocates nothing. The empty name tells
		/// listeners only that the object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AlumnusID;
		
		private System.Guid _PersonID;
		
		private System.Guid _ApplicationRoleTypeID;
		
		private System.Nullable<System.Guid> _StudentID;
		
		private System.Nullable<System.Guid> _ClassOfID;
		
		private string _GraduationDate;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Each EntityRef holds the related row for one foreign key. At its default it has been
		/// neither loaded nor assigned, which is the state the key setters below require before
		/// they accept a new id.
		/// </summary>
		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
		
		private EntityRef<tw_ClassOf> _tw_ClassOf;
		
		private EntityRef<tw_Student> _tw_Student;
		
		private EntityRef<tw_Person> _tw_Person;
		
		/// <summary>
		/// Partial hooks run around each column change. When no declaration of this partial class
		/// supplies a body, the language removes them and their calls, so they cost nothing by
		/// default.
		/// </summary>
		partial void OnCreated();
		partial void OnAlumnusIDChanging(System.Guid value);
		partial void OnAlumnusIDChanged();
		partial void OnPersonIDChanging(System.Guid value);
		partial void OnPersonIDChanged();
		partial void OnApplicationRoleTypeIDChanging(System.Guid value);
		partial void OnApplicationRoleTypeIDChanged();
		partial void OnStudentIDChanging(System.Nullable<System.Guid> value);
		partial void OnStudentIDChanged();
		partial void OnClassOfIDChanging(System.Nullable<System.Guid> value);
		partial void OnClassOfIDChanged();
		partial void OnGraduationDateChanging(string value);
		partial void OnGraduationDateChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		
		/// <summary>
		/// Starts all four references unloaded and unassigned, then calls OnCreated, so any body
		/// for that hook sees these fields already set.
		/// </summary>
		public tw_Alumnus()
		{
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_ClassOf = default(EntityRef<tw_ClassOf>);
			this._tw_Student = default(EntityRef<tw_Student>);
			this._tw_Person = default(EntityRef<tw_Person>);
			OnCreated();
		}
		
		[Column(Storage="_AlumnusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AlumnusID
		{
			get
			{
				return this._AlumnusID;
			}
			set
			{
				// Setting the same Guid again raises no events and calls no hooks, so a no-op
				// assignment leaves nothing for a change tracker to record.
				if ((this._AlumnusID != value))
				{
					this.OnAlumnusIDChanging(value);
					this.SendPropertyChanging();
					this._AlumnusID = value;
					this.SendPropertyChanged("AlumnusID");
					this.OnAlumnusIDChanged();
				}
			}
		}
		
		[Column(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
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
					// Once tw_Person has been loaded or assigned, the id may only change through
					// that reference, so a different value throws
					// ForeignKeyReferenceAlreadyHasValueException. For example, after Person P is
					// loaded, setting PersonID to another Guid fails. Setting it to P's current
					// PersonID is skipped by the equality check above.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPersonIDChanging(value);
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
					this.OnPersonIDChanged();
				}
			}
		}
		
		[Column(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationRoleTypeID
		{
			get
			{
				return this._ApplicationRoleTypeID;
			}
			set
			{
				if ((this._ApplicationRoleTypeID != value))
				{
					if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnApplicationRoleTypeIDChanging(value);
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
					this.OnApplicationRoleTypeIDChanged();
				}
			}
		}
		
		[Column(Storage="_StudentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> StudentID
		{
			get
			{
				return this._StudentID;
			}
			set
			{
				// The nullable comparison is lifted: null against a Guid counts as a change, while
				// null against null does not, so clearing an already empty StudentID raises
				// nothing.
				if ((this._StudentID != value))
				{
					if (this._tw_Student.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnStudentIDChanging(value);
					this.SendPropertyChanging();
					this._StudentID = value;
					this.SendPropertyChanged("StudentID");
					this.OnStudentIDChanged();
				}
			}
		}
		
		[Column(Storage="_ClassOfID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ClassOfID
		{
			get
			{
				return this._ClassOfID;
			}
			set
			{
				if ((this._ClassOfID != value))
				{
					if (this._tw_ClassOf.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnClassOfIDChanging(value);
					this.SendPropertyChanging();
					this._ClassOfID = value;
					this.SendPropertyChanged("ClassOfID");
					this.OnClassOfIDChanged();
				}
			}
		}
		
		[Column(Storage="_GraduationDate", DbType="VarChar(50)")]
		public string GraduationDate
		{
			get
			{
				return this._GraduationDate;
			}
			set
			{
				// String != compares text, not references, so assigning an equal string is treated
				// as no change. Null and an empty string still differ.
				if ((this._GraduationDate != value))
				{
					this.OnGraduationDateChanging(value);
					this.SendPropertyChanging();
					this._GraduationDate = value;
					this.SendPropertyChanged("GraduationDate");
					this.OnGraduationDateChanged();
				}
			}
		}
		
		[Column(Storage="_Active", DbType="Bit NOT NULL")]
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
				}
			}
		}
		
		[Column(Storage="_Created", DbType="DateTime NOT NULL")]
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
		
		[Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
		
		[Column(Storage="_Modified", DbType="DateTime NOT NULL")]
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
		
		[Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
		/// Links ApplicationRoleTypeID here to ApplicationRoleTypeID on tw_ApplicationRoleType.
		/// IsForeignKey marks this side as holding the key, and the role type keeps the reverse
		/// tw_Alumnus collection.
		/// </summary>
		[Association(Name="tw_ApplicationRoleType_tw_Alumnus", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				// Proceeds when the entity differs, or when the reference has never been loaded or
				// assigned. The second test lets assigning null to an untouched reference still
				// mark it assigned and reset the key.
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before this object is removed from the old parent's
					// collection. If that collection's removal handler sets this property back to
					// null, the re-entrant call sees null equal to null on an assigned reference
					// and returns instead of looping.
					if ((previousValue != null))
					{
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_Alumnus.Remove(this);
					}
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_Alumnus.Add(this);
						// The key is written to the field, not through ApplicationRoleTypeID,
						// because that setter would throw now that the reference holds a value.
						// Example: assigning role type B with id G moves this object from the old
						// role type's collection to B's and stores G.
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						// With no role type, the non-nullable key falls back to Guid.Empty, since
						// the field cannot hold null.
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					// Only the association name is announced; no PropertyChanged is raised for
					// ApplicationRoleTypeID even though its value moved with the entity.
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}
		
		[Association(Name="tw_ClassOf_tw_Alumnus", Storage="_tw_ClassOf", ThisKey="ClassOfID", OtherKey="ClassOfID", IsForeignKey=true)]
		public tw_ClassOf tw_ClassOf
		{
			get
			{
				return this._tw_ClassOf.Entity;
			}
			set
			{
				tw_ClassOf previousValue = this._tw_ClassOf.Entity;
				if (((previousValue != value) 
							|| (this._tw_ClassOf.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ClassOf.Entity = null;
						previousValue.tw_Alumnus.Remove(this);
					}
					this._tw_ClassOf.Entity = value;
					if ((value != null))
					{
						value.tw_Alumnus.Add(this);
						this._ClassOfID = value.ClassOfID;
					}
					else
					{
						// ClassOfID is nullable, so clearing the class-of reference resets the key
						// to null rather than to Guid.Empty.
						this._ClassOfID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ClassOf");
				}
			}
		}
		
		[Association(Name="tw_Student_tw_Alumnus", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
		public tw_Student tw_Student
		{
			get
			{
				return this._tw_Student.Entity;
			}
			set
			{
				tw_Student previousValue = this._tw_Student.Entity;
				if (((previousValue != value) 
							|| (this._tw_Student.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Student.Entity = null;
						previousValue.tw_Alumnus.Remove(this);
					}
					this._tw_Student.Entity = value;
					if ((value != null))
					{
						value.tw_Alumnus.Add(this);
						this._StudentID = value.StudentID;
					}
					else
					{
						this._StudentID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Student");
				}
			}
		}
		
		[Association(Name="tw_Person_tw_Alumnus", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_Alumnus.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_Alumnus.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						this._PersonID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before each field write so a listener such as a change tracker can capture the
		/// old values first. Nothing is raised when no handler is attached, and a subclass can
		/// override how the event is sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the write with the changed property's name. Unlike the changing event, each
		/// call builds a new args object.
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
