/*
 * Maps three tables to LINQ to SQL entity classes: an outside course, the outside super term that
 * groups courses and terms, and a feedback receiver with its providers. Every column property
 * follows the same steps: compare with the current value, raise PropertyChanging, write the field,
 * then raise PropertyChanged with the property name, so a DataContext can record original values
 * before the first edit. One-to-many links use an EntitySet whose add and remove callbacks set the
 * child's back-reference. The child's EntityRef setter keeps both ends and the foreign key column
 * in agreement.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// Row of dbo.tw_OutsideCourse. It is a child of tw_OutsideSuperTerm through OutsideSuperTermID
	/// and a parent of tw_OutsideAssessment rows through OutsideCourseID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_OutsideCourse")]
	public class tw_OutsideCourse : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static instance with an empty property name is reused by every changing notification
		/// in this class. Listeners learn that the entity is about to change, but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _OutsideCourseID;
		
		private System.Guid _OutsideSuperTermID;
		
		private string _Title;
		
		private System.Nullable<decimal> _TotalCredits;
		
		private string _CourseNumber;
		
		private string _ProgramAbbreviation;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _DepartmentID;
		
		/// <summary>
		/// Holds the assessments whose OutsideCourseID equals this course's key. It is created in
		/// the constructor with callbacks, so it is never null.
		/// </summary>
		private EntitySet<tw_OutsideAssessment> _tw_OutsideAssessments;
		
		/// <summary>
		/// Holds the parent super term. In its default state nothing is loaded or assigned, so
		/// HasLoadedOrAssignedValue stays false until the reference is set or loaded.
		/// </summary>
		private EntityRef<tw_OutsideSuperTerm> _tw_OutsideSuperTerm;

		public tw_OutsideCourse()
		{
			// The two callbacks run when an assessment is added to or removed from the set. Each
			// one rewrites that assessment's tw_OutsideCourse reference, so both ends of the link
			// agree.
			this._tw_OutsideAssessments = new EntitySet<tw_OutsideAssessment>(new Action<tw_OutsideAssessment>(this.attach_tw_OutsideAssessments), new Action<tw_OutsideAssessment>(this.detach_tw_OutsideAssessments));
			this._tw_OutsideSuperTerm = default(EntityRef<tw_OutsideSuperTerm>);
		}
		
		/// <summary>
		/// This is the primary key. The setter applies no foreign key guard, because no reference
		/// in this class depends on this value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutsideCourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid OutsideCourseID
		{
			get
			{
				return this._OutsideCourseID;
			}
			set
			{
				// When the value is unchanged, neither event is raised and the field is not
				// written.
				if ((this._OutsideCourseID != value))
				{
					// The changing event must fire before the field is written, so a tracker
					// listening to it can still read the old value.
					this.SendPropertyChanging();
					this._OutsideCourseID = value;
					this.SendPropertyChanged("OutsideCourseID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutsideSuperTermID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OutsideSuperTermID
		{
			get
			{
				return this._OutsideSuperTermID;
			}
			set
			{
				if ((this._OutsideSuperTermID != value))
				{
					// Once the parent reference has been loaded or assigned, the raw key cannot be
					// changed directly, so the key and the object cannot disagree. For example,
					// after tw_OutsideSuperTerm = st, setting a different Guid here throws.
					// Setting st's own key again does nothing, because the inequality check runs
					// first.
					if (this._tw_OutsideSuperTerm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OutsideSuperTermID = value;
					this.SendPropertyChanged("OutsideSuperTermID");
				}
			}
		}
		
		/// <summary>
		/// The column is declared NOT NULL with a length of 100. The setter itself accepts null or
		/// a longer string; those limits exist only in the mapping.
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
		/// Decimal(9,4) allows up to five integer digits and four fractional digits. The comparison
		/// uses lifted operators, so a change from null to 0 counts as a change and raises both
		/// events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalCredits", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> TotalCredits
		{
			get
			{
				return this._TotalCredits;
			}
			set
			{
				if ((this._TotalCredits != value))
				{
					this.SendPropertyChanging();
					this._TotalCredits = value;
					this.SendPropertyChanged("TotalCredits");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseNumber", DbType="NVarChar(20)")]
		public string CourseNumber
		{
			get
			{
				return this._CourseNumber;
			}
			set
			{
				if ((this._CourseNumber != value))
				{
					this.SendPropertyChanging();
					this._CourseNumber = value;
					this.SendPropertyChanged("CourseNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramAbbreviation", DbType="NVarChar(20)")]
		public string ProgramAbbreviation
		{
			get
			{
				return this._ProgramAbbreviation;
			}
			set
			{
				if ((this._ProgramAbbreviation != value))
				{
					this.SendPropertyChanging();
					this._ProgramAbbreviation = value;
					this.SendPropertyChanged("ProgramAbbreviation");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a reserved word in SQL. The property name
		/// stays unbracketed.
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
		
		/// <summary>
		/// A new instance starts at DateTime.MinValue. That value is earlier than the SQL datetime
		/// type can store, so it must be set before the row is inserted.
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
		/// Nullable audit key. A change between null and a Guid is detected by the lifted
		/// inequality.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DepartmentID
		{
			get
			{
				return this._DepartmentID;
			}
			set
			{
				if ((this._DepartmentID != value))
				{
					this.SendPropertyChanging();
					this._DepartmentID = value;
					this.SendPropertyChanged("DepartmentID");
				}
			}
		}
		
		/// <summary>
		/// The setter calls Assign on the existing set instead of replacing the object. This keeps
		/// the set that holds the constructor's attach and detach callbacks.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideCourse_tw_OutsideAssessment", Storage="_tw_OutsideAssessments", ThisKey="OutsideCourseID", OtherKey="OutsideCourseID")]
		public EntitySet<tw_OutsideAssessment> tw_OutsideAssessments
		{
			get
			{
				return this._tw_OutsideAssessments;
			}
			set
			{
				this._tw_OutsideAssessments.Assign(value);
			}
		}
		
		/// <summary>
		/// This is the foreign key side of the link. Its setter keeps the parent's
		/// tw_OutsideCourses set and OutsideSuperTermID in agreement with the referenced object.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideSuperTerm_tw_OutsideCourse", Storage="_tw_OutsideSuperTerm", ThisKey="OutsideSuperTermID", OtherKey="OutsideSuperTermID", IsForeignKey=true)]
		public tw_OutsideSuperTerm tw_OutsideSuperTerm
		{
			get
			{
				return this._tw_OutsideSuperTerm.Entity;
			}
			set
			{
				tw_OutsideSuperTerm previousValue = this._tw_OutsideSuperTerm.Entity;
				// The body runs when a different object is assigned, or when nothing has been
				// loaded or assigned yet. Assigning null to a fresh course therefore still marks
				// the reference as assigned and writes Guid.Empty to the key.
				if (((previousValue != value) 
							|| (this._tw_OutsideSuperTerm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove for a reason. Remove calls the
						// parent's detach callback, which sets this property to null again. That
						// inner call sees null already stored with an assigned value, skips its
						// body and returns, so there is no recursion.
						this._tw_OutsideSuperTerm.Entity = null;
						previousValue.tw_OutsideCourses.Remove(this);
					}
					this._tw_OutsideSuperTerm.Entity = value;
					if ((value != null))
					{
						// Add calls the parent's attach callback, which assigns this property the
						// same object again. Because Entity already equals value and is marked
						// assigned, the inner call does nothing.
						value.tw_OutsideCourses.Add(this);
						// The key is copied straight into the field, which bypasses the guarded
						// setter. If the parent's own key has not been set yet, Guid.Empty is
						// copied.
						this._OutsideSuperTermID = value.OutsideSuperTermID;
					}
					else
					{
						// Clearing the reference leaves Guid.Empty in a column declared NOT NULL.
						this._OutsideSuperTermID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_OutsideSuperTerm");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when there are no subscribers. Subclasses may override it to change or
		/// suppress the notification.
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
				// A new args object is created on every call because it carries the property name,
				// unlike the shared changing args.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the assessments set when an item is added. Setting the item's reference lets
		/// that item's setter copy this course's key.
		/// </summary>
		private void attach_tw_OutsideAssessments(tw_OutsideAssessment entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideCourse = this;
		}
		
		/// <summary>
		/// Called when an item is removed. Nulling the item's reference also resets the item's
		/// OutsideCourseID to Guid.Empty through its setter.
		/// </summary>
		private void detach_tw_OutsideAssessments(tw_OutsideAssessment entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideCourse = null;
		}
	}
	
	/// <summary>
	/// Row of dbo.tw_OutsideSuperTerm. It is a parent of outside terms and outside courses, and a
	/// child of program, student and super term through three guarded foreign keys.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_OutsideSuperTerm")]
	public class tw_OutsideSuperTerm : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _OutsideSuperTermID;
		
		private System.Guid _StudentID;
		
		private System.Guid _SuperTermID;
		
		private System.Guid _ProgramID;
		
		private string _SchoolName;
		
		private string _Abbreviation;
		
		private bool _IncludeInGPACalculations;
		
		/// <summary>
		/// GPA is non-nullable, so a new row holds 0 rather than null. The other GPA columns in
		/// this class are nullable.
		/// </summary>
		private decimal _GPA;
		
		private System.Nullable<decimal> _CollegeAdmissionGPA;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<decimal> _WeightedGPA;
		
		private System.Nullable<decimal> _CollegeAdmissionWeightedGPA;
		
		/// <summary>
		/// Outside terms whose OutsideSuperTermID matches this row. The attach and detach callbacks
		/// keep their back-reference in sync.
		/// </summary>
		private EntitySet<tw_OutsideTerm> _tw_OutsideTerms;
		
		/// <summary>
		/// The opposite end of tw_OutsideCourse's reference. Its callbacks call that class's
		/// reference setter.
		/// </summary>
		private EntitySet<tw_OutsideCourse> _tw_OutsideCourses;
		
		/// <summary>
		/// The three EntityRef fields each start unloaded, so the matching key setters accept
		/// direct writes until a reference is loaded or assigned.
		/// </summary>
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_Student> _tw_Student;
		
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;

		public tw_OutsideSuperTerm()
		{
			this._tw_OutsideTerms = new EntitySet<tw_OutsideTerm>(new Action<tw_OutsideTerm>(this.attach_tw_OutsideTerms), new Action<tw_OutsideTerm>(this.detach_tw_OutsideTerms));
			this._tw_OutsideCourses = new EntitySet<tw_OutsideCourse>(new Action<tw_OutsideCourse>(this.attach_tw_OutsideCourses), new Action<tw_OutsideCourse>(this.detach_tw_OutsideCourses));
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_Student = default(EntityRef<tw_Student>);
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutsideSuperTermID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid OutsideSuperTermID
		{
			get
			{
				return this._OutsideSuperTermID;
			}
			set
			{
				if ((this._OutsideSuperTermID != value))
				{
					this.SendPropertyChanging();
					this._OutsideSuperTermID = value;
					this.SendPropertyChanged("OutsideSuperTermID");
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
					// Same rule as the other keys: after tw_Student is loaded or assigned, a
					// different StudentID throws instead of leaving the key and the object out of
					// step.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuperTermID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid SuperTermID
		{
			get
			{
				return this._SuperTermID;
			}
			set
			{
				if ((this._SuperTermID != value))
				{
					// Guards SuperTermID against disagreeing with a loaded or assigned
					// tw_SuperTerm.
					if (this._tw_SuperTerm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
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
					// Guards ProgramID against disagreeing with a loaded or assigned tw_Program.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SchoolName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string SchoolName
		{
			get
			{
				return this._SchoolName;
			}
			set
			{
				if ((this._SchoolName != value))
				{
					this.SendPropertyChanging();
					this._SchoolName = value;
					this.SendPropertyChanged("SchoolName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NVarChar(50)")]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				if ((this._Abbreviation != value))
				{
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
				}
			}
		}
		
		/// <summary>
		/// Maps to a NOT NULL bit, so a new row defaults to false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeInGPACalculations", DbType="Bit NOT NULL")]
		public bool IncludeInGPACalculations
		{
			get
			{
				return this._IncludeInGPACalculations;
			}
			set
			{
				if ((this._IncludeInGPACalculations != value))
				{
					this.SendPropertyChanging();
					this._IncludeInGPACalculations = value;
					this.SendPropertyChanged("IncludeInGPACalculations");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GPA", DbType="Decimal(9,4) NOT NULL")]
		public decimal GPA
		{
			get
			{
				return this._GPA;
			}
			set
			{
				if ((this._GPA != value))
				{
					this.SendPropertyChanging();
					this._GPA = value;
					this.SendPropertyChanged("GPA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollegeAdmissionGPA", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> CollegeAdmissionGPA
		{
			get
			{
				return this._CollegeAdmissionGPA;
			}
			set
			{
				if ((this._CollegeAdmissionGPA != value))
				{
					this.SendPropertyChanging();
					this._CollegeAdmissionGPA = value;
					this.SendPropertyChanged("CollegeAdmissionGPA");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WeightedGPA", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> WeightedGPA
		{
			get
			{
				return this._WeightedGPA;
			}
			set
			{
				if ((this._WeightedGPA != value))
				{
					this.SendPropertyChanging();
					this._WeightedGPA = value;
					this.SendPropertyChanged("WeightedGPA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollegeAdmissionWeightedGPA", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> CollegeAdmissionWeightedGPA
		{
			// Nullable like WeightedGPA. A change from null to a number raises both events.
			get
			{
				return this._CollegeAdmissionWeightedGPA;
			}
			set
			{
				if ((this._CollegeAdmissionWeightedGPA != value))
				{
					this.SendPropertyChanging();
					this._CollegeAdmissionWeightedGPA = value;
					this.SendPropertyChanged("CollegeAdmissionWeightedGPA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideSuperTerm_tw_OutsideTerm", Storage="_tw_OutsideTerms", ThisKey="OutsideSuperTermID", OtherKey="OutsideSuperTermID")]
		public EntitySet<tw_OutsideTerm> tw_OutsideTerms
		{
			get
			{
				return this._tw_OutsideTerms;
			}
			set
			{
				// Assign keeps the existing set and its callbacks in place instead of replacing
				// the object.
				this._tw_OutsideTerms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideSuperTerm_tw_OutsideCourse", Storage="_tw_OutsideCourses", ThisKey="OutsideSuperTermID", OtherKey="OutsideSuperTermID")]
		public EntitySet<tw_OutsideCourse> tw_OutsideCourses
		{
			get
			{
				return this._tw_OutsideCourses;
			}
			set
			{
				// Same Assign behaviour for the courses set.
				this._tw_OutsideCourses.Assign(value);
			}
		}
		
		/// <summary>
		/// Keeps the program's tw_OutsideSuperTerms set and ProgramID in agreement with the
		/// assigned program, using the same order of steps as the course's super term reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_OutsideSuperTerm", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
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
						// The reference is cleared before Remove, so the detach callback's nested
						// null assignment finds nothing to do and returns.
						this._tw_Program.Entity = null;
						previousValue.tw_OutsideSuperTerms.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_OutsideSuperTerms.Add(this);
						this._ProgramID = value.ProgramID;
					}
					else
					{
						// Unlinking the program writes Guid.Empty to ProgramID.
						this._ProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		/// <summary>
		/// Same synchronisation for the student link. StudentID is taken from the assigned student,
		/// or becomes Guid.Empty when the reference is cleared.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_OutsideSuperTerm", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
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
						previousValue.tw_OutsideSuperTerms.Remove(this);
					}
					this._tw_Student.Entity = value;
					if ((value != null))
					{
						value.tw_OutsideSuperTerms.Add(this);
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
		/// Same synchronisation for the super term link, writing SuperTermID from the assigned
		/// object.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_OutsideSuperTerm", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
		public tw_SuperTerm tw_SuperTerm
		{
			get
			{
				return this._tw_SuperTerm.Entity;
			}
			set
			{
				tw_SuperTerm previousValue = this._tw_SuperTerm.Entity;
				if (((previousValue != value) 
							|| (this._tw_SuperTerm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SuperTerm.Entity = null;
						previousValue.tw_OutsideSuperTerms.Remove(this);
					}
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						// Add calls the super term's attach callback, which reassigns this
						// property. That nested call finds the same object already assigned and
						// exits without doing anything.
						value.tw_OutsideSuperTerms.Add(this);
						this._SuperTermID = value.SuperTermID;
					}
					else
					{
						this._SuperTermID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_SuperTerm");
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
		/// Called by tw_OutsideTerms on add. It points the term at this row, and that term's setter
		/// copies the key.
		/// </summary>
		private void attach_tw_OutsideTerms(tw_OutsideTerm entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideSuperTerm = this;
		}
		
		/// <summary>
		/// Called on remove. It clears the term's reference.
		/// </summary>
		private void detach_tw_OutsideTerms(tw_OutsideTerm entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideSuperTerm = null;
		}
		
		/// <summary>
		/// Called by tw_OutsideCourses on add. It runs tw_OutsideCourse's reference setter, which
		/// copies OutsideSuperTermID into the course.
		/// </summary>
		private void attach_tw_OutsideCourses(tw_OutsideCourse entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideSuperTerm = this;
		}
		
		/// <summary>
		/// Called on remove. The course's reference setter then sets its OutsideSuperTermID to
		/// Guid.Empty.
		/// </summary>
		private void detach_tw_OutsideCourses(tw_OutsideCourse entity)
		{
			this.SendPropertyChanging();
			entity.tw_OutsideSuperTerm = null;
		}
	}

	/// <summary>
	/// Row of dbo.tw_FeedbackReceiver, mapped as the parent of tw_FeedbackProvider rows through
	/// FeedbackReceiverID. It holds no EntityRef, so none of its key setters throw.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeedbackReceiver")]
	public class tw_FeedbackReceiver : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FeedbackReceiverID;
		
		/// <summary>
		/// No association is mapped on this key here, so the setter writes any value without a
		/// guard. Together with ParentSystemClassID it identifies the parent.
		/// </summary>
		private System.Guid _ParentID;
		
		private string _Inquiry;
		
		private System.Guid _AssessmentPeriodID;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private int _ParentSystemClassID;
		
		private EntitySet<tw_FeedbackProvider> _tw_FeedbackProviders;

		public tw_FeedbackReceiver()
		{
			this._tw_FeedbackProviders = new EntitySet<tw_FeedbackProvider>(new Action<tw_FeedbackProvider>(this.attach_tw_FeedbackProviders), new Action<tw_FeedbackProvider>(this.detach_tw_FeedbackProviders));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeedbackReceiverID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FeedbackReceiverID
		{
			get
			{
				return this._FeedbackReceiverID;
			}
			set
			{
				if ((this._FeedbackReceiverID != value))
				{
					this.SendPropertyChanging();
					this._FeedbackReceiverID = value;
					this.SendPropertyChanged("FeedbackReceiverID");
				}
			}
		}
		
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
		
		/// <summary>
		/// NVarChar(MAX) sets no length limit in the mapping. NOT NULL is declared, but the setter
		/// still accepts null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Inquiry", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Inquiry
		{
			get
			{
				return this._Inquiry;
			}
			set
			{
				if ((this._Inquiry != value))
				{
					this.SendPropertyChanging();
					this._Inquiry = value;
					this.SendPropertyChanged("Inquiry");
				}
			}
		}
		
		/// <summary>
		/// A plain Guid column with no reference guard in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentPeriodID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AssessmentPeriodID
		{
			get
			{
				return this._AssessmentPeriodID;
			}
			set
			{
				if ((this._AssessmentPeriodID != value))
				{
					this.SendPropertyChanging();
					this._AssessmentPeriodID = value;
					this.SendPropertyChanged("AssessmentPeriodID");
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
		/// An int NOT NULL column, so a new row starts at 0.
		/// </summary>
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
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the providers' contents while keeping the set that carries the
		/// constructor's callbacks.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FeedbackReceiver_tw_FeedbackProvider", Storage="_tw_FeedbackProviders", ThisKey="FeedbackReceiverID", OtherKey="FeedbackReceiverID")]
		public EntitySet<tw_FeedbackProvider> tw_FeedbackProviders
		{
			get
			{
				return this._tw_FeedbackProviders;
			}
			set
			{
				this._tw_FeedbackProviders.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The same shared empty-name args are used here as in the other classes.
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
		/// Called by the providers set on add. It links the provider to this receiver through the
		/// provider's own reference property.
		/// </summary>
		private void attach_tw_FeedbackProviders(tw_FeedbackProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_FeedbackReceiver = this;
		}
		
		/// <summary>
		/// Called on remove. It unlinks the provider by setting its reference to null.
		/// </summary>
		private void detach_tw_FeedbackProviders(tw_FeedbackProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_FeedbackReceiver = null;
		}
	}
}
