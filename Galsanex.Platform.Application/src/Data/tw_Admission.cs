/*
 * Maps one row of the dbo.tw_Admission table to an object for LINQ to SQL, holding each column in
 * a private field behind a property that reports changes. Scalar setters do nothing when the value
 * is unchanged, and otherwise raise PropertyChanging before writing and PropertyChanged after.
 * Nine EntityRef properties point to parent rows; setting one keeps the matching key column in
 * step and moves this admission between the parents' tw_Admissions collections. Five EntitySet
 * collections hold child rows, and their add and remove callbacks write this object into, or clear
 * it from, each child's tw_Admission property. Once a reference has been loaded or assigned, its
 * key column can only be changed by assigning the reference, because the key setter then throws.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// Each ColumnAttribute below names a Storage field, so LINQ to SQL reads and writes the
	/// private field directly when materializing rows. That load path skips the property setters,
	/// their change events and their foreign-key guards.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Admission")]
	public class tw_Admission : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event. Listeners learn that the object is about to change but not which member, and no
		/// allocation is made per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Each EntitySet is built with an onAdd and an onRemove callback, so adding or removing a
		/// child through these collections also sets or clears that child's back-reference to this
		/// admission.
		/// </summary>
		public tw_Admission()
		{
			this._tw_AdmissionDetails = new EntitySet<tw_AdmissionDetail>(new Action<tw_AdmissionDetail>(this.attach_tw_AdmissionDetails), new Action<tw_AdmissionDetail>(this.detach_tw_AdmissionDetails));
			this._tw_AdmissionLogs = new EntitySet<tw_AdmissionLog>(new Action<tw_AdmissionLog>(this.attach_tw_AdmissionLogs), new Action<tw_AdmissionLog>(this.detach_tw_AdmissionLogs));
			this._tw_Enrollments = new EntitySet<tw_Enrollment>(new Action<tw_Enrollment>(this.attach_tw_Enrollments), new Action<tw_Enrollment>(this.detach_tw_Enrollments));
			this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
			this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
			// A default EntityRef has neither loaded nor assigned a value, so the guarded key
			// setters accept writes until the matching reference property is first assigned or
			// loaded.
			this._tw_ClassOf = default(EntityRef<tw_ClassOf>);
			this._tw_DiplomaType = default(EntityRef<tw_DiplomaType>);
			this._tw_GraduationProgramOfStudy = default(EntityRef<tw_GraduationProgramOfStudy>);
			this._tw_SchoolDistrict = default(EntityRef<tw_SchoolDistrict>);
			this._tw_Student = default(EntityRef<tw_Student>);
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_CreditType = default(EntityRef<tw_CreditType>);
			this._tw_Term = default(EntityRef<tw_Term>);
			this._tw_Inquiry = default(EntityRef<tw_Inquiry>);
		}
		
		/// <summary>
		/// Backing fields for the mapped columns. Nullable Guid fields correspond to nullable
		/// UniqueIdentifier columns and may stay null; plain Guid fields correspond to NOT NULL
		/// columns.
		/// </summary>
		private System.Guid _AdmissionID;
		
		private System.Guid _StudentID;
		
		private System.Nullable<System.Guid> _InquiryID;
		
		private System.Nullable<System.Guid> _AdmittedProgramID;
		
		/// <summary>
		/// Admission and graduation dates are stored as VarChar(50) text. Nothing here parses or
		/// validates them, so any string up to the column length is accepted.
		/// </summary>
		private string _AdmittedDate;
		
		private System.Nullable<System.Guid> _AdmittedTermID;
		
		private System.Nullable<System.Guid> _DefaultCreditTypeID;
		
		/// <summary>
		/// ClassOfID and StudentID are non-nullable Guids. Unlike the nullable keys, clearing their
		/// reference resets them to the Guid default rather than to null.
		/// </summary>
		private System.Guid _ClassOfID;
		
		private string _GraduationDate;
		
		private string _TranscriptNotes;
		
		private bool _IncludeInRankings;
		
		private System.Nullable<System.Guid> _SchoolDistrictID;
		
		private System.Nullable<decimal> _CumulativeGPA;
		
		private System.Nullable<System.DateTime> _CumulativeGPALastUpdated;
		
		private System.Nullable<int> _ClassRank;
		
		private System.Nullable<System.DateTime> _ClassRankLastUpdated;
		
		private string _ProgramTitleOverride;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _CoreRequirementNote;
		
		private System.Nullable<System.Guid> _DiplomaTypeID;
		
		private System.Nullable<System.Guid> _GraduationProgramOfStudyID;
		
		/// <summary>
		/// Child collections are matched against this row's AdmissionID. They are populated by the
		/// mapper or by the caller, and they run the attach and detach callbacks defined at the end
		/// of the class.
		/// </summary>
		private EntitySet<tw_AdmissionDetail> _tw_AdmissionDetails;
		
		private EntitySet<tw_AdmissionLog> _tw_AdmissionLogs;
		
		private EntitySet<tw_Enrollment> _tw_Enrollments;
		
		private EntitySet<tw_Inquiry> _tw_Inquiries;
		
		private EntitySet<tw_Lead> _tw_Leads;
		
		/// <summary>
		/// Parent references, one per foreign-key column. Each EntityRef tracks whether it has been
		/// loaded or assigned, and the key setters consult that flag before allowing a key change.
		/// </summary>
		private EntityRef<tw_ClassOf> _tw_ClassOf;
		
		private EntityRef<tw_DiplomaType> _tw_DiplomaType;
		
		private EntityRef<tw_GraduationProgramOfStudy> _tw_GraduationProgramOfStudy;
		
		private EntityRef<tw_SchoolDistrict> _tw_SchoolDistrict;
		
		private EntityRef<tw_Student> _tw_Student;
		
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_CreditType> _tw_CreditType;
		
		private EntityRef<tw_Term> _tw_Term;
		
		private EntityRef<tw_Inquiry> _tw_Inquiry;
		
		/// <summary>
		/// The primary key has no EntityRef guard, so it can be changed freely. Every EntitySet
		/// association uses it as ThisKey when matching child rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmissionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AdmissionID
		{
			get
			{
				return this._AdmissionID;
			}
			set
			{
				// The guard means assigning an equal value raises no events. For example, setting
				// 'AdmissionID' to its current Guid leaves the change tracker unaware of any edit.
				if ((this._AdmissionID != value))
				{
					// PropertyChanging must fire before the field is written so a change tracker
					// listening to it can capture the value that is being replaced.
					this.SendPropertyChanging();
					this._AdmissionID = value;
					this.SendPropertyChanged("AdmissionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid StudentID
		{
			get
			{
				return this._StudentID;
			}
			set
			{
				if ((this._StudentID != value))
				{
					// When the student reference is already loaded or assigned, a differing
					// StudentID is rejected and tw_Student must be assigned instead. For example,
					// after tw_Student is set to a student S, StudentID = another Guid throws.
					// Setting StudentID to S's own ID returns quietly at the guard above.
					if (this._tw_Student.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StudentID = value;
					this.SendPropertyChanged("StudentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InquiryID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InquiryID
		{
			get
			{
				return this._InquiryID;
			}
			set
			{
				// Lifted comparison on Nullable<Guid>: null to null counts as equal and returns
				// without events, while null to a Guid counts as a change.
				if ((this._InquiryID != value))
				{
					if (this._tw_Inquiry.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InquiryID = value;
					this.SendPropertyChanged("InquiryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmittedProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AdmittedProgramID
		{
			get
			{
				return this._AdmittedProgramID;
			}
			set
			{
				if ((this._AdmittedProgramID != value))
				{
					// The guard checks tw_Program, the reference that maps AdmittedProgramID onto
					// the program's ProgramID.
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AdmittedProgramID = value;
					this.SendPropertyChanged("AdmittedProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmittedDate", DbType="VarChar(50)")]
		public string AdmittedDate
		{
			get
			{
				return this._AdmittedDate;
			}
			set
			{
				// String != compares by value, so assigning an equal but separate string instance
				// does not count as a change.
				if ((this._AdmittedDate != value))
				{
					this.SendPropertyChanging();
					this._AdmittedDate = value;
					this.SendPropertyChanged("AdmittedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmittedTermID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AdmittedTermID
		{
			get
			{
				return this._AdmittedTermID;
			}
			set
			{
				if ((this._AdmittedTermID != value))
				{
					// AdmittedTermID is guarded by tw_Term, whose association maps this column to
					// the term's TermID.
					if (this._tw_Term.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AdmittedTermID = value;
					this.SendPropertyChanged("AdmittedTermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultCreditTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DefaultCreditTypeID
		{
			get
			{
				return this._DefaultCreditTypeID;
			}
			set
			{
				if ((this._DefaultCreditTypeID != value))
				{
					// DefaultCreditTypeID is guarded by tw_CreditType, whose association maps this
					// column to CreditTypeID.
					if (this._tw_CreditType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DefaultCreditTypeID = value;
					this.SendPropertyChanged("DefaultCreditTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassOfID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ClassOfID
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
					this.SendPropertyChanging();
					this._ClassOfID = value;
					this.SendPropertyChanged("ClassOfID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GraduationDate", DbType="VarChar(50)")]
		public string GraduationDate
		{
			get
			{
				return this._GraduationDate;
			}
			set
			{
				if ((this._GraduationDate != value))
				{
					this.SendPropertyChanging();
					this._GraduationDate = value;
					this.SendPropertyChanged("GraduationDate");
				}
			}
		}
		
		/// <summary>
		/// The column is NVarChar(1000) NOT NULL with CanBeNull=false, so the mapping treats null
		/// as invalid here even though the setter itself accepts any string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TranscriptNotes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string TranscriptNotes
		{
			get
			{
				return this._TranscriptNotes;
			}
			set
			{
				if ((this._TranscriptNotes != value))
				{
					this.SendPropertyChanging();
					this._TranscriptNotes = value;
					this.SendPropertyChanged("TranscriptNotes");
				}
			}
		}
		
		/// <summary>
		/// A plain bool with no change of value leaves the row untouched; toggling it raises the
		/// usual pair of events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeInRankings", DbType="Bit NOT NULL")]
		public bool IncludeInRankings
		{
			get
			{
				return this._IncludeInRankings;
			}
			set
			{
				if ((this._IncludeInRankings != value))
				{
					this.SendPropertyChanging();
					this._IncludeInRankings = value;
					this.SendPropertyChanged("IncludeInRankings");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SchoolDistrictID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SchoolDistrictID
		{
			get
			{
				return this._SchoolDistrictID;
			}
			set
			{
				if ((this._SchoolDistrictID != value))
				{
					if (this._tw_SchoolDistrict.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SchoolDistrictID = value;
					this.SendPropertyChanged("SchoolDistrictID");
				}
			}
		}
		
		/// <summary>
		/// Decimal(9,4) allows four digits after the decimal point and five before it, so a value
		/// such as 3.8571 round-trips exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CumulativeGPA", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> CumulativeGPA
		{
			get
			{
				return this._CumulativeGPA;
			}
			set
			{
				if ((this._CumulativeGPA != value))
				{
					this.SendPropertyChanging();
					this._CumulativeGPA = value;
					this.SendPropertyChanged("CumulativeGPA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CumulativeGPALastUpdated", DbType="DateTime")]
		public System.Nullable<System.DateTime> CumulativeGPALastUpdated
		{
			get
			{
				return this._CumulativeGPALastUpdated;
			}
			set
			{
				if ((this._CumulativeGPALastUpdated != value))
				{
					this.SendPropertyChanging();
					this._CumulativeGPALastUpdated = value;
					this.SendPropertyChanged("CumulativeGPALastUpdated");
				}
			}
		}
		
		/// <summary>
		/// ClassRank and ClassRankLastUpdated, like CumulativeGPA and CumulativeGPALastUpdated, are
		/// independent columns. Setting one does not update its timestamp here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassRank", DbType="Int")]
		public System.Nullable<int> ClassRank
		{
			get
			{
				return this._ClassRank;
			}
			set
			{
				if ((this._ClassRank != value))
				{
					this.SendPropertyChanging();
					this._ClassRank = value;
					this.SendPropertyChanged("ClassRank");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassRankLastUpdated", DbType="DateTime")]
		public System.Nullable<System.DateTime> ClassRankLastUpdated
		{
			get
			{
				return this._ClassRankLastUpdated;
			}
			set
			{
				if ((this._ClassRankLastUpdated != value))
				{
					this.SendPropertyChanging();
					this._ClassRankLastUpdated = value;
					this.SendPropertyChanged("ClassRankLastUpdated");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramTitleOverride", DbType="NVarChar(100)")]
		public string ProgramTitleOverride
		{
			get
			{
				return this._ProgramTitleOverride;
			}
			set
			{
				if ((this._ProgramTitleOverride != value))
				{
					this.SendPropertyChanging();
					this._ProgramTitleOverride = value;
					this.SendPropertyChanged("ProgramTitleOverride");
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are NOT NULL DateTime columns. Nothing in this class fills them, so
		/// a new object carries DateTime's default until a caller assigns them.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementNote", DbType="NVarChar(1000)")]
		public string CoreRequirementNote
		{
			get
			{
				return this._CoreRequirementNote;
			}
			set
			{
				if ((this._CoreRequirementNote != value))
				{
					this.SendPropertyChanging();
					this._CoreRequirementNote = value;
					this.SendPropertyChanged("CoreRequirementNote");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiplomaTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DiplomaTypeID
		{
			get
			{
				return this._DiplomaTypeID;
			}
			set
			{
				if ((this._DiplomaTypeID != value))
				{
					if (this._tw_DiplomaType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DiplomaTypeID = value;
					this.SendPropertyChanged("DiplomaTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GraduationProgramOfStudyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GraduationProgramOfStudyID
		{
			get
			{
				return this._GraduationProgramOfStudyID;
			}
			set
			{
				if ((this._GraduationProgramOfStudyID != value))
				{
					if (this._tw_GraduationProgramOfStudy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GraduationProgramOfStudyID = value;
					this.SendPropertyChanged("GraduationProgramOfStudyID");
				}
			}
		}
		
		/// <summary>
		/// Assigning a whole collection goes through EntitySet.Assign, which replaces the contents
		/// of the existing set instead of swapping the field. That keeps the attach and detach
		/// callbacks wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_AdmissionDetail", Storage="_tw_AdmissionDetails", ThisKey="AdmissionID", OtherKey="AdmissionID")]
		public EntitySet<tw_AdmissionDetail> tw_AdmissionDetails
		{
			get
			{
				return this._tw_AdmissionDetails;
			}
			set
			{
				// Assign runs the collection's add and remove handling for the items it brings in
				// and drops, which in turn fires the callbacks that set or clear each child's
				// back-reference.
				this._tw_AdmissionDetails.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_AdmissionLog", Storage="_tw_AdmissionLogs", ThisKey="AdmissionID", OtherKey="AdmissionID")]
		public EntitySet<tw_AdmissionLog> tw_AdmissionLogs
		{
			get
			{
				return this._tw_AdmissionLogs;
			}
			set
			{
				this._tw_AdmissionLogs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Enrollment", Storage="_tw_Enrollments", ThisKey="AdmissionID", OtherKey="AdmissionID")]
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
		/// Inquiries in this set are matched by their UseExistingAdmissionID column. The single
		/// tw_Inquiry reference further down goes the other way, from this row's InquiryID to one
		/// inquiry.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Inquiry", Storage="_tw_Inquiries", ThisKey="AdmissionID", OtherKey="UseExistingAdmissionID")]
		public EntitySet<tw_Inquiry> tw_Inquiries
		{
			get
			{
				return this._tw_Inquiries;
			}
			set
			{
				this._tw_Inquiries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Lead", Storage="_tw_Leads", ThisKey="AdmissionID", OtherKey="AdmissionID")]
		public EntitySet<tw_Lead> tw_Leads
		{
			get
			{
				return this._tw_Leads;
			}
			set
			{
				this._tw_Leads.Assign(value);
			}
		}
		
		/// <summary>
		/// All nine reference setters follow this pattern. They detach from the old parent, attach
		/// to the new one, copy the parent's key into the backing field, and announce the reference
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ClassOf_tw_Admission", Storage="_tw_ClassOf", ThisKey="ClassOfID", OtherKey="ClassOfID", IsForeignKey=true)]
		public tw_ClassOf tw_ClassOf
		{
			get
			{
				return this._tw_ClassOf.Entity;
			}
			set
			{
				tw_ClassOf previousValue = this._tw_ClassOf.Entity;
				// The second test lets a first assignment run even when the value matches. For
				// example, on a new object, tw_ClassOf = null enters the block because nothing was
				// loaded or assigned. It marks the reference as assigned and resets _ClassOfID,
				// and from then on the ClassOfID setter throws on any differing value.
				if (((previousValue != value) 
							|| (this._tw_ClassOf.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before leaving the old parent's collection. If
						// that removal calls back into this setter with null, the call finds the
						// value unchanged and already assigned, and returns instead of recursing.
						this._tw_ClassOf.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_ClassOf.Entity = value;
					if ((value != null))
					{
						// The reference is set before joining the new parent's collection. A call
						// back into this setter with the same parent therefore sees no change and
						// stops at the guard.
						value.tw_Admissions.Add(this);
						// The key is written to the field, not through ClassOfID, because that
						// setter would throw now that the reference is assigned. As a result only
						// "tw_ClassOf" is announced, and no separate ClassOfID change event is
						// raised.
						this._ClassOfID = value.ClassOfID;
					}
					else
					{
						// Clearing the reference resets the non-nullable key to the Guid default,
						// since null cannot be stored.
						this._ClassOfID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ClassOf");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DiplomaType_tw_Admission", Storage="_tw_DiplomaType", ThisKey="DiplomaTypeID", OtherKey="DiplomaTypeID", IsForeignKey=true)]
		public tw_DiplomaType tw_DiplomaType
		{
			get
			{
				return this._tw_DiplomaType.Entity;
			}
			set
			{
				tw_DiplomaType previousValue = this._tw_DiplomaType.Entity;
				if (((previousValue != value) 
							|| (this._tw_DiplomaType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DiplomaType.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_DiplomaType.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._DiplomaTypeID = value.DiplomaTypeID;
					}
					else
					{
						// For the nullable keys, clearing the reference sets the key back to null.
						this._DiplomaTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DiplomaType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GraduationProgramOfStudy_tw_Admission", Storage="_tw_GraduationProgramOfStudy", ThisKey="GraduationProgramOfStudyID", OtherKey="GraduationProgramOfStudyID", IsForeignKey=true)]
		public tw_GraduationProgramOfStudy tw_GraduationProgramOfStudy
		{
			get
			{
				return this._tw_GraduationProgramOfStudy.Entity;
			}
			set
			{
				tw_GraduationProgramOfStudy previousValue = this._tw_GraduationProgramOfStudy.Entity;
				if (((previousValue != value) 
							|| (this._tw_GraduationProgramOfStudy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_GraduationProgramOfStudy.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_GraduationProgramOfStudy.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._GraduationProgramOfStudyID = value.GraduationProgramOfStudyID;
					}
					else
					{
						this._GraduationProgramOfStudyID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_GraduationProgramOfStudy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SchoolDistrict_tw_Admission", Storage="_tw_SchoolDistrict", ThisKey="SchoolDistrictID", OtherKey="SchoolDistrictID", IsForeignKey=true)]
		public tw_SchoolDistrict tw_SchoolDistrict
		{
			get
			{
				return this._tw_SchoolDistrict.Entity;
			}
			set
			{
				tw_SchoolDistrict previousValue = this._tw_SchoolDistrict.Entity;
				if (((previousValue != value) 
							|| (this._tw_SchoolDistrict.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SchoolDistrict.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_SchoolDistrict.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._SchoolDistrictID = value.SchoolDistrictID;
					}
					else
					{
						this._SchoolDistrictID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_SchoolDistrict");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the student, which writes the parent's StudentID into the non-nullable
		/// _StudentID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Admission", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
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
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_Student.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._StudentID = value.StudentID;
					}
					else
					{
						this._StudentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Student");
				}
			}
		}
		
		/// <summary>
		/// This reference maps AdmittedProgramID to the program's ProgramID, so the column and key
		/// names differ. The parent's ProgramID is what is copied in.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Admission", Storage="_tw_Program", ThisKey="AdmittedProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program
		{
			get
			{
				return this._tw_Program.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Program.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._AdmittedProgramID = value.ProgramID;
					}
					else
					{
						this._AdmittedProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		/// <summary>
		/// This reference maps DefaultCreditTypeID to the credit type's CreditTypeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Admission", Storage="_tw_CreditType", ThisKey="DefaultCreditTypeID", OtherKey="CreditTypeID", IsForeignKey=true)]
		public tw_CreditType tw_CreditType
		{
			get
			{
				return this._tw_CreditType.Entity;
			}
			set
			{
				tw_CreditType previousValue = this._tw_CreditType.Entity;
				if (((previousValue != value) 
							|| (this._tw_CreditType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_CreditType.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_CreditType.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._DefaultCreditTypeID = value.CreditTypeID;
					}
					else
					{
						this._DefaultCreditTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_CreditType");
				}
			}
		}
		
		/// <summary>
		/// This reference maps AdmittedTermID to the term's TermID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Admission", Storage="_tw_Term", ThisKey="AdmittedTermID", OtherKey="TermID", IsForeignKey=true)]
		public tw_Term tw_Term
		{
			get
			{
				return this._tw_Term.Entity;
			}
			set
			{
				tw_Term previousValue = this._tw_Term.Entity;
				if (((previousValue != value) 
							|| (this._tw_Term.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Term.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_Term.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._AdmittedTermID = value.TermID;
					}
					else
					{
						this._AdmittedTermID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Term");
				}
			}
		}
		
		/// <summary>
		/// This is the parent-side inquiry link through InquiryID. An inquiry can relate to this
		/// admission here, through the tw_Inquiries set, or both, and each link is kept separately.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Inquiry_tw_Admission", Storage="_tw_Inquiry", ThisKey="InquiryID", OtherKey="InquiryID", IsForeignKey=true)]
		public tw_Inquiry tw_Inquiry
		{
			get
			{
				return this._tw_Inquiry.Entity;
			}
			set
			{
				tw_Inquiry previousValue = this._tw_Inquiry.Entity;
				if (((previousValue != value) 
							|| (this._tw_Inquiry.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Inquiry.Entity = null;
						previousValue.tw_Admissions.Remove(this);
					}
					this._tw_Inquiry.Entity = value;
					if ((value != null))
					{
						value.tw_Admissions.Add(this);
						this._InquiryID = value.InquiryID;
					}
					else
					{
						this._InquiryID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Inquiry");
				}
			}
		}
		
		/// <summary>
		/// Change tracking in LINQ to SQL subscribes to these events. Code that writes the backing
		/// fields directly, as the reference setters do for keys, bypasses them for that column.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Both raise helpers are virtual, so a subclass can intercept every change notification in
		/// one place. The null test skips raising when nobody has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object is built per call, carrying the name of the property just changed;
		/// reference setters pass the reference name, not the key column's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a detail is added to tw_AdmissionDetails. It signals a pending change on this
		/// admission, then hands this object to the child's tw_Admission property so the child's
		/// own reference and key follow.
		/// </summary>
		private void attach_tw_AdmissionDetails(tw_AdmissionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = this;
		}
		
		/// <summary>
		/// Runs when a detail leaves the collection. It clears the child's tw_Admission property,
		/// and what that does to the child's key is decided by the child's setter.
		/// </summary>
		private void detach_tw_AdmissionDetails(tw_AdmissionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = null;
		}

		/// <summary>
		/// Log entries use the same add and remove handling, pointing each entry's tw_Admission at
		/// this object or clearing it.
		/// </summary>
		private void attach_tw_AdmissionLogs(tw_AdmissionLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = this;
		}
		
		private void detach_tw_AdmissionLogs(tw_AdmissionLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = null;
		}
		
		/// <summary>
		/// Enrollments added to the set are bound to this admission through their tw_Admission
		/// property.
		/// </summary>
		private void attach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = this;
		}
		
		private void detach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = null;
		}
		
		/// <summary>
		/// Adding an inquiry to tw_Inquiries sets that inquiry's tw_Admission property. This is
		/// independent of the tw_Inquiry reference held on this object.
		/// </summary>
		private void attach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = this;
		}
		
		/// <summary>
		/// Removing an inquiry from the set clears its tw_Admission property but leaves this
		/// object's own tw_Inquiry reference and InquiryID untouched.
		/// </summary>
		private void detach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = null;
		}
		
		/// <summary>
		/// Leads follow the same pattern, with PropertyChanging raised on this admission before the
		/// child is changed.
		/// </summary>
		private void attach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = this;
		}
		
		/// <summary>
		/// Detaching a lead clears its tw_Admission property after signalling the pending change on
		/// this admission.
		/// </summary>
		private void detach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Admission = null;
		}
	}
}
