/*
 * Maps one row of dbo.tw_TermJoinProgramJoinPerson for LINQ to SQL: a row holding foreign keys to
 * a term-program, a person and a role type, plus a title, an order and several Boolean flags.
 * Every scalar property raises PropertyChanging before a real change and PropertyChanged after it,
 * so a listener can capture the old value. Four EntityRef parents (role type, term-program and two
 * person references) each have a setter that moves this row between the parents' collections and
 * copies the parent's key into the matching raw field. Both person references share the PersonID
 * key, so either one being loaded or assigned blocks setting PersonID directly, and assigning
 * either rewrites that same field.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TermJoinProgramJoinPerson")]
	public class tw_TermJoinProgramJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single args object shared by every SendPropertyChanging call; it names no particular
		/// property, so handlers learn only that this row is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TermJoinProgramJoinPersonID;
		
		private System.Guid _TermJoinProgramID;
		
		private System.Guid _PersonID;
		
		private System.Guid _ApplicationRoleTypeID;
		
		private string _Title;
		
		private int _Order;
		
		private bool _Default;
		
		private bool _Active;
		
		/// <summary>
		/// Boolean flag columns, each NOT NULL Bit; a new object starts with all of them false.
		/// </summary>
		private bool _ViewReports;
		
		private bool _EditReports;
		
		private bool _CanEmailStudents;
		
		private bool _CanEmailParents;
		
		private bool _CanTakeAttendance;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
		
		/// <summary>
		/// Two references to tw_Person over the same PersonID column; they back different
		/// collections on the person, tw_TermJoinProgramJoinPersons and
		/// tw_TermJoinProgramJoinPersons1.
		/// </summary>
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_Person> _tw_Person1;
		
		private EntityRef<tw_TermJoinProgram> _tw_TermJoinProgram;

		/// <summary>
		/// All four references start with no loaded or assigned value, so each key setter can run
		/// until its reference is loaded or assigned.
		/// </summary>
		public tw_TermJoinProgramJoinPerson()
		{
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_Person1 = default(EntityRef<tw_Person>);
			this._tw_TermJoinProgram = default(EntityRef<tw_TermJoinProgram>);
		}

		/// <summary>
		/// Primary key; nothing here generates it, so a new row keeps default(Guid) until a caller
		/// assigns an ID, and reassigning the same value raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermJoinProgramJoinPersonID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TermJoinProgramJoinPersonID
		{
			get
			{
				return this._TermJoinProgramJoinPersonID;
			}
			set
			{
				if ((this._TermJoinProgramJoinPersonID != value))
				{
					this.SendPropertyChanging();
					this._TermJoinProgramJoinPersonID = value;
					this.SendPropertyChanged("TermJoinProgramJoinPersonID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermJoinProgramID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TermJoinProgramID
		{
			get
			{
				return this._TermJoinProgramID;
			}
			set
			{
				if ((this._TermJoinProgramID != value))
				{
					// Once tw_TermJoinProgram has been loaded or assigned, even with null, the key
					// can only change through that reference, which keeps key and reference from
					// disagreeing.
					if (this._tw_TermJoinProgram.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TermJoinProgramID = value;
					this.SendPropertyChanged("TermJoinProgramID");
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
					// PersonID feeds both person references, so it is locked when either of them
					// holds a loaded or assigned value.
					if (this._tw_Person.HasLoadedOrAssignedValue || this._tw_Person1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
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
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL column mapped with CanBeNull=false; the setter itself does not refuse null or
		/// check the 100-character length, so both limits apply only when the row is written.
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
		/// The brackets quote the column name because ORDER is a reserved word in T-SQL; Default
		/// below is quoted the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
		public bool Default
		{
			get
			{
				return this._Default;
			}
			set
			{
				if ((this._Default != value))
				{
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ViewReports", DbType="Bit NOT NULL")]
		public bool ViewReports
		{
			get
			{
				return this._ViewReports;
			}
			set
			{
				if ((this._ViewReports != value))
				{
					this.SendPropertyChanging();
					this._ViewReports = value;
					this.SendPropertyChanged("ViewReports");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EditReports", DbType="Bit NOT NULL")]
		public bool EditReports
		{
			get
			{
				return this._EditReports;
			}
			set
			{
				if ((this._EditReports != value))
				{
					this.SendPropertyChanging();
					this._EditReports = value;
					this.SendPropertyChanged("EditReports");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanEmailStudents", DbType="Bit NOT NULL")]
		public bool CanEmailStudents
		{
			get
			{
				return this._CanEmailStudents;
			}
			set
			{
				if ((this._CanEmailStudents != value))
				{
					this.SendPropertyChanging();
					this._CanEmailStudents = value;
					this.SendPropertyChanged("CanEmailStudents");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanEmailParents", DbType="Bit NOT NULL")]
		public bool CanEmailParents
		{
			get
			{
				return this._CanEmailParents;
			}
			set
			{
				if ((this._CanEmailParents != value))
				{
					this.SendPropertyChanging();
					this._CanEmailParents = value;
					this.SendPropertyChanged("CanEmailParents");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanTakeAttendance", DbType="Bit NOT NULL")]
		public bool CanTakeAttendance
		{
			get
			{
				return this._CanTakeAttendance;
			}
			set
			{
				if ((this._CanTakeAttendance != value))
				{
					this.SendPropertyChanging();
					this._CanTakeAttendance = value;
					this.SendPropertyChanged("CanTakeAttendance");
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are non-nullable and nothing in this class stamps them; an unset
		/// value stays DateTime.MinValue, outside the SQL Server DateTime range.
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
		/// Nullable Guid: the != test treats null and any value as different, so clearing or first
		/// setting it raises both events.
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
		/// Foreign-key side of the role-type link: ApplicationRoleTypeID here matches
		/// ApplicationRoleTypeID on tw_ApplicationRoleType.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_TermJoinProgramJoinPerson", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				// Runs when the role type actually changes or the reference was never loaded or
				// assigned, so a first assignment of null still marks it assigned.
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the stored reference before the Remove call means any re-entry
						// into this setter during removal finds no previous role type to undo.
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_TermJoinProgramJoinPersons.Remove(this);
					}
					// Storing the new value before Add means a re-entrant assignment of the same
					// role type sees no change and returns without doing anything.
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinProgramJoinPersons.Add(this);
						// The raw field is written because the ApplicationRoleTypeID setter would
						// now throw. Example: switching from role type R1 to R2 removes this row
						// from R1's collection, adds it to R2's and copies R2's
						// ApplicationRoleTypeID.
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}
		
		/// <summary>
		/// First person link; its setter follows the same order of clearing, removing, storing,
		/// adding and copying the key into _PersonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_TermJoinProgramJoinPerson", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_TermJoinProgramJoinPersons.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinProgramJoinPersons.Add(this);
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
		
		/// <summary>
		/// Second person link over the same PersonID; it joins the person's
		/// tw_TermJoinProgramJoinPersons1 collection, and since both links write _PersonID,
		/// assigning one changes the key the other was set from.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_TermJoinProgramJoinPerson1", Storage="_tw_Person1", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person1
		{
			get
			{
				return this._tw_Person1.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person1.Entity = null;
						previousValue.tw_TermJoinProgramJoinPersons1.Remove(this);
					}
					this._tw_Person1.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinProgramJoinPersons1.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						// Assigning null writes default(Guid) to the shared PersonID field,
						// whatever the other person reference still holds.
						this._PersonID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Person1");
				}
			}
		}
		
		/// <summary>
		/// Foreign-key side of the term-program link, matched on TermJoinProgramID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_TermJoinProgramJoinPerson", Storage="_tw_TermJoinProgram", ThisKey="TermJoinProgramID", OtherKey="TermJoinProgramID", IsForeignKey=true)]
		public tw_TermJoinProgram tw_TermJoinProgram
		{
			get
			{
				return this._tw_TermJoinProgram.Entity;
			}
			set
			{
				tw_TermJoinProgram previousValue = this._tw_TermJoinProgram.Entity;
				if (((previousValue != value) 
							|| (this._tw_TermJoinProgram.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_TermJoinProgram.Entity = null;
						previousValue.tw_TermJoinProgramJoinPersons.Remove(this);
					}
					this._tw_TermJoinProgram.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinProgramJoinPersons.Add(this);
						// Copied straight into the field, bypassing the TermJoinProgramID setter's
						// guard, and with no separate TermJoinProgramID event.
						this._TermJoinProgramID = value.TermJoinProgramID;
					}
					else
					{
						this._TermJoinProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_TermJoinProgram");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called by every setter before it writes; with no subscriber it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called after a write with the changed property's name; a new args object is built for
		/// each call.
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
