/*
 * Maps one row of dbo.tw_TermJoinProgram, which pairs a term with a program, and carries an
 * Optional flag and free-text attendance hours. It sits in the middle of two kinds of association.
 * As a child, it holds foreign keys TermID and ProgramID, backed by tw_Term and tw_Program
 * references whose setters move this row between the parents' tw_TermJoinPrograms sets and copy
 * their keys. As a parent, it owns three EntitySets whose attach and detach callbacks set or clear
 * each child's tw_TermJoinProgram reference. Scalar setters raise change events only when the
 * value differs.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TermJoinProgram")]
	public class tw_TermJoinProgram : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Primary key. Person, admission-detail and enrollment children refer to it, but changing
		/// it here does not rewrite their keys.
		/// </summary>
		private System.Guid _TermJoinProgramID;
		
		/// <summary>
		/// TermID and ProgramID are foreign keys that must agree with tw_Term and tw_Program. Their
		/// setters refuse a change once the matching reference is loaded or assigned.
		/// </summary>
		private System.Guid _TermID;
		
		private System.Guid _ProgramID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Optional is a non-nullable bit column. This class only stores it and applies no rule
		/// based on it.
		/// </summary>
		private bool _Optional;

		/// <summary>
		/// Attendance hours are stored as unbounded nullable text, not as a number, and nothing
		/// here parses them.
		/// </summary>
		private string _AttendanceHours;
		
		private EntitySet<tw_TermJoinProgramJoinPerson> _tw_TermJoinProgramJoinPersons;
		
		private EntitySet<tw_AdmissionDetail> _tw_AdmissionDetails;
		
		private EntitySet<tw_Enrollment> _tw_Enrollments;
		
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_Term> _tw_Term;
		
		public tw_TermJoinProgram()
		{
			// Each set is bound to this instance's attach and detach methods, so adding or
			// removing a child updates that child's tw_TermJoinProgram reference.
			this._tw_TermJoinProgramJoinPersons = new EntitySet<tw_TermJoinProgramJoinPerson>(new Action<tw_TermJoinProgramJoinPerson>(this.attach_tw_TermJoinProgramJoinPersons), new Action<tw_TermJoinProgramJoinPerson>(this.detach_tw_TermJoinProgramJoinPersons));
			this._tw_AdmissionDetails = new EntitySet<tw_AdmissionDetail>(new Action<tw_AdmissionDetail>(this.attach_tw_AdmissionDetails), new Action<tw_AdmissionDetail>(this.detach_tw_AdmissionDetails));
			this._tw_Enrollments = new EntitySet<tw_Enrollment>(new Action<tw_Enrollment>(this.attach_tw_Enrollments), new Action<tw_Enrollment>(this.detach_tw_Enrollments));
			// Both references start unloaded and unassigned, which leaves TermID and ProgramID
			// settable directly until a reference is used.
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_Term = default(EntityRef<tw_Term>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermJoinProgramID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._TermJoinProgramID = value;
					this.SendPropertyChanged("TermJoinProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TermID
		{
			get
			{
				return this._TermID;
			}
			set
			{
				if ((this._TermID != value))
				{
					// Throws ForeignKeyReferenceAlreadyHasValueException when the term reference
					// already holds a value, because changing the key alone would leave the two
					// disagreeing.
					if (this._tw_Term.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProgramID
		{
			get
			{
				return this._ProgramID;
			}
			set
			{
				if ((this._ProgramID != value))
				{
					// The same guard applies to ProgramID and the tw_Program reference.
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProgramID = value;
					this.SendPropertyChanged("ProgramID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Optional", DbType="Bit NOT NULL")]
		public bool Optional
		{
			get
			{
				return this._Optional;
			}
			set
			{
				if ((this._Optional != value))
				{
					this.SendPropertyChanging();
					this._Optional = value;
					this.SendPropertyChanged("Optional");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceHours", DbType="NVarChar(MAX)")]
		public string AttendanceHours
		{
			get
			{
				return this._AttendanceHours;
			}
			set
			{
				if ((this._AttendanceHours != value))
				{
					this.SendPropertyChanging();
					this._AttendanceHours = value;
					this.SendPropertyChanged("AttendanceHours");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_TermJoinProgramJoinPerson", Storage="_tw_TermJoinProgramJoinPersons", ThisKey="TermJoinProgramID", OtherKey="TermJoinProgramID")]
		public EntitySet<tw_TermJoinProgramJoinPerson> tw_TermJoinProgramJoinPersons
		{
			get
			{
				return this._tw_TermJoinProgramJoinPersons;
			}
			set
			{
				this._tw_TermJoinProgramJoinPersons.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike the other two sets, admission details are joined through their
		/// AdmittedTermJoinProgramID column rather than a column named TermJoinProgramID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_AdmissionDetail", Storage="_tw_AdmissionDetails", ThisKey="TermJoinProgramID", OtherKey="AdmittedTermJoinProgramID")]
		public EntitySet<tw_AdmissionDetail> tw_AdmissionDetails
		{
			get
			{
				return this._tw_AdmissionDetails;
			}
			set
			{
				// Assign swaps the whole contents, running detach for admission details that leave
				// and attach for ones that arrive.
				this._tw_AdmissionDetails.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_Enrollment", Storage="_tw_Enrollments", ThisKey="TermJoinProgramID", OtherKey="TermJoinProgramID")]
		public EntitySet<tw_Enrollment> tw_Enrollments
		{
			get
			{
				return this._tw_Enrollments;
			}
			set
			{
				this._tw_Enrollments.Assign(value);
			}
		}
		
		/// <summary>
		/// The setter keeps both sides in sync. For example, moving this row from program P1 to P2
		/// removes it from P1.tw_TermJoinPrograms, adds it to P2.tw_TermJoinPrograms, and sets
		/// ProgramID to P2.ProgramID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_TermJoinProgram", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program
		{
			get
			{
				return this._tw_Program.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program.Entity;
				// The setter also runs when the same value is set while nothing is loaded or
				// assigned, so that first assignment still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_Program.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is emptied before the old program's set is told to remove
						// this row, so any callback during that Remove sees no previous program.
						this._tw_Program.Entity = null;
						previousValue.tw_TermJoinPrograms.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinPrograms.Add(this);
						this._ProgramID = value.ProgramID;
					}
					else
					{
						// Assigning null resets ProgramID to Guid.Empty, since the column is a
						// non-nullable Guid.
						this._ProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_TermJoinProgram", Storage="_tw_Term", ThisKey="TermID", OtherKey="TermID", IsForeignKey=true)]
		public tw_Term tw_Term
		{
			get
			{
				return this._tw_Term.Entity;
			}
			set
			{
				// Works the same way for the term: it unlinks this row from the old term's
				// tw_TermJoinPrograms, links it to the new one, and copies TermID from it, or uses
				// Guid.Empty for null.
				tw_Term previousValue = this._tw_Term.Entity;
				if (((previousValue != value) 
							|| (this._tw_Term.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Term.Entity = null;
						previousValue.tw_TermJoinPrograms.Remove(this);
					}
					this._tw_Term.Entity = value;
					if ((value != null))
					{
						value.tw_TermJoinPrograms.Add(this);
						this._TermID = value.TermID;
					}
					else
					{
						this._TermID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Term");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// All PropertyChanging events, including those from the attach and detach
				// callbacks, carry the shared empty-name arguments.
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
		/// Adding a person link to the set raises changing on this row, then points that child at
		/// this row.
		/// </summary>
		private void attach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = this;
		}
		
		private void detach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = null;
		}
		
		/// <summary>
		/// An admission detail added to the set is pointed at this row, so its
		/// AdmittedTermJoinProgramID follows this row's key.
		/// </summary>
		private void attach_tw_AdmissionDetails(tw_AdmissionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = this;
		}
		
		/// <summary>
		/// Removing an admission detail clears its reference to this row.
		/// </summary>
		private void detach_tw_AdmissionDetails(tw_AdmissionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = null;
		}
		
		/// <summary>
		/// An enrollment added to the set is pointed at this row. Its matching detach below clears
		/// that reference when the enrollment is removed.
		/// </summary>
		private void attach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = this;
		}
		
		private void detach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_TermJoinProgram = null;
		}
		
		/// <summary>
		/// A single static instance is reused for every PropertyChanging raised by this class.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
#pragma warning restore 1591
