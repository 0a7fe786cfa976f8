/*
 * Represents one row of the dbo.tw_Program table for LINQ to SQL, with a property for each column
 * and properties for the related rows of other tables. Every column setter compares the new value
 * with the stored one and, only on a change, raises PropertyChanging before the write and
 * PropertyChanged after it, so a change tracker sees the entity before it is modified. Each
 * nullable foreign-key ID is paired with a reference property. Setting the reference writes the ID
 * and updates the related entity's collection; setting the ID after the reference has been loaded
 * or assigned throws. Each child collection is built in the constructor with attach and detach
 * callbacks that set or clear the child's reference to this program as items are added or removed.
 */
namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Programs also point at other programs through ParentProgramID and UpgradeProgramID, so this
	/// class is on both ends of two self-associations: a reference property and a reverse
	/// collection for each.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Program")]
	public class tw_Program : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One shared instance with an empty property name is sent with every PropertyChanging
		/// event, so no allocation is made per change, but listeners cannot tell from it which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary-key value; the Curricula, Leads and other child collections match their own key
		/// columns against it.
		/// </summary>
		private System.Guid _ProgramID;
		
		private string _Title;
		
		private string _Description;
		
		private string _Abbreviation;
		
		/// <summary>
		/// Also written directly by the tw_DegreeType setter, which bypasses the
		/// DefaultDegreeTypeID setter, its guard and its notifications.
		/// </summary>
		private System.Nullable<System.Guid> _DefaultDegreeTypeID;
		
		private System.Nullable<System.Guid> _DefaultCreditTypeID;
		
		/// <summary>
		/// Kept in step with _tw_ProgramParentProgram; the tw_ProgramParentProgram setter writes
		/// this field directly.
		/// </summary>
		private System.Nullable<System.Guid> _ParentProgramID;
		
		private int _Order;
		
		/// <summary>
		/// Kept in step with _tw_Program2; the tw_Program2 setter writes this field directly.
		/// </summary>
		private System.Nullable<System.Guid> _UpgradeProgramID;
		
		private bool _Active;
		
		private System.Nullable<int> _YearsTilGraduation;
		
		private System.Nullable<bool> _DontIncludeInNewFamilies;
		
		private bool _DontShowInPortal;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<int> _GradeLevel;
		
		/// <summary>
		/// Child rows whose ProgramID equals this program's ProgramID; the other sets below are
		/// filled the same way, each through its own key column.
		/// </summary>
		private EntitySet<tw_Curricula> _tw_Curriculas;
		
		private EntitySet<tw_ProgramJoinCourse> _tw_ProgramJoinCourses;
		
		/// <summary>
		/// Charts matched on StartProgramID; _tw_Charts1 holds the charts matched on EndProgramID.
		/// </summary>
		private EntitySet<tw_Chart> _tw_Charts;
		
		private EntitySet<tw_Chart> _tw_Charts1;
		
		private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms;
		
		private EntitySet<tw_TermJoinProgram> _tw_TermJoinPrograms;
		
		private EntitySet<tw_CoreRequirementJoin> _tw_CoreRequirementJoins;
		
		private EntitySet<tw_Admission> _tw_Admissions;
		
		/// <summary>
		/// Programs whose ParentProgramID equals this ProgramID, the reverse side of
		/// tw_ProgramParentProgram.
		/// </summary>
		private EntitySet<tw_Program> _tw_Programs;
		
		/// <summary>
		/// Programs whose UpgradeProgramID equals this ProgramID, the reverse side of tw_Program2.
		/// </summary>
		private EntitySet<tw_Program> _tw_Programs1;
		
		private EntitySet<tw_OutsideSuperTerm> _tw_OutsideSuperTerms;
		
		private EntitySet<tw_ProgramGroupJoinProgram> _tw_ProgramGroupJoinPrograms;
		
		private EntitySet<tw_Inquiry> _tw_Inquiries;
		
		private EntitySet<tw_Lead> _tw_Leads;
		
		private EntitySet<tw_LeadContractLineItemTemplate> _tw_LeadContractLineItemTemplates;
		
		/// <summary>
		/// Single related entities behind the foreign-key columns; HasLoadedOrAssignedValue on each
		/// decides whether the matching ID setter may still be used.
		/// </summary>
		private EntityRef<tw_DegreeType> _tw_DegreeType;
		
		private EntityRef<tw_Program> _tw_ProgramParentProgram;
		
		private EntityRef<tw_Program> _tw_Program2;
		
		private EntityRef<tw_CreditType> _tw_CreditType;
		
		/// <summary>
		/// Each EntitySet receives the attach and detach methods at the end of the class as its add
		/// and remove callbacks, which is what keeps both sides of an association consistent when
		/// items are added to or removed from a collection.
		/// </summary>
		public tw_Program() {
			this._tw_Curriculas = new EntitySet<tw_Curricula>(new Action<tw_Curricula>(this.attach_tw_Curriculas), new Action<tw_Curricula>(this.detach_tw_Curriculas));
			this._tw_ProgramJoinCourses = new EntitySet<tw_ProgramJoinCourse>(new Action<tw_ProgramJoinCourse>(this.attach_tw_ProgramJoinCourses), new Action<tw_ProgramJoinCourse>(this.detach_tw_ProgramJoinCourses));
			this._tw_Charts = new EntitySet<tw_Chart>(new Action<tw_Chart>(this.attach_tw_Charts), new Action<tw_Chart>(this.detach_tw_Charts));
			this._tw_Charts1 = new EntitySet<tw_Chart>(new Action<tw_Chart>(this.attach_tw_Charts1), new Action<tw_Chart>(this.detach_tw_Charts1));
			this._tw_LeadEnrollmentConfigurationJoinPrograms = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms));
			this._tw_TermJoinPrograms = new EntitySet<tw_TermJoinProgram>(new Action<tw_TermJoinProgram>(this.attach_tw_TermJoinPrograms), new Action<tw_TermJoinProgram>(this.detach_tw_TermJoinPrograms));
			this._tw_CoreRequirementJoins = new EntitySet<tw_CoreRequirementJoin>(new Action<tw_CoreRequirementJoin>(this.attach_tw_CoreRequirementJoins), new Action<tw_CoreRequirementJoin>(this.detach_tw_CoreRequirementJoins));
			this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
			this._tw_Programs = new EntitySet<tw_Program>(new Action<tw_Program>(this.attach_tw_Programs), new Action<tw_Program>(this.detach_tw_Programs));
			this._tw_Programs1 = new EntitySet<tw_Program>(new Action<tw_Program>(this.attach_tw_Programs1), new Action<tw_Program>(this.detach_tw_Programs1));
			this._tw_OutsideSuperTerms = new EntitySet<tw_OutsideSuperTerm>(new Action<tw_OutsideSuperTerm>(this.attach_tw_OutsideSuperTerms), new Action<tw_OutsideSuperTerm>(this.detach_tw_OutsideSuperTerms));
			this._tw_ProgramGroupJoinPrograms = new EntitySet<tw_ProgramGroupJoinProgram>(new Action<tw_ProgramGroupJoinProgram>(this.attach_tw_ProgramGroupJoinPrograms), new Action<tw_ProgramGroupJoinProgram>(this.detach_tw_ProgramGroupJoinPrograms));
			this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
			this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
			this._tw_LeadContractLineItemTemplates = new EntitySet<tw_LeadContractLineItemTemplate>(new Action<tw_LeadContractLineItemTemplate>(this.attach_tw_LeadContractLineItemTemplates), new Action<tw_LeadContractLineItemTemplate>(this.detach_tw_LeadContractLineItemTemplates));
			// Default EntityRef values start out neither loaded nor assigned, so a new object can
			// still have its foreign-key IDs set directly.
			this._tw_DegreeType = default(EntityRef<tw_DegreeType>);
			this._tw_ProgramParentProgram = default(EntityRef<tw_Program>);
			this._tw_Program2 = default(EntityRef<tw_Program>);
			this._tw_CreditType = default(EntityRef<tw_CreditType>);
		}
		
		/// <summary>
		/// Primary key; it is not guarded against change here, and the setter only notifies like
		/// the other columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ProgramID {
			get {
				return this._ProgramID;
			}
			set {
				// The comparison makes repeated writes of the same value silent: no events are
				// raised and nothing is marked as changed.
				if ((this._ProgramID != value)) {
					this.SendPropertyChanging();
					this._ProgramID = value;
					this.SendPropertyChanged("ProgramID");
				}
			}
		}
		
		/// <summary>
		/// The mapping declares NVarChar(100) NOT NULL with CanBeNull=false; the setter does no
		/// length or null checking of its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Title {
			get {
				return this._Title;
			}
			set {
				if ((this._Title != value)) {
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		/// <summary>
		/// Mapped as NVarChar(1000) NOT NULL; like Title, the setter checks only whether the value
		/// differs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string Description {
			get {
				return this._Description;
			}
			set {
				if ((this._Description != value)) {
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// Mapped as VarChar(50) NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Abbreviation {
			get {
				return this._Abbreviation;
			}
			set {
				if ((this._Abbreviation != value)) {
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
				}
			}
		}
		
		/// <summary>
		/// Nullable link to a degree type; null means no default degree type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultDegreeTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DefaultDegreeTypeID {
			get {
				return this._DefaultDegreeTypeID;
			}
			set {
				if ((this._DefaultDegreeTypeID != value)) {
					// Once tw_DegreeType has been loaded or assigned, this ID can no longer be
					// changed directly and the tw_DegreeType property has to be set instead;
					// writing the same value is still allowed because the comparison above skips
					// the whole body.
					if (this._tw_DegreeType.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DefaultDegreeTypeID = value;
					this.SendPropertyChanged("DefaultDegreeTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultCreditTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DefaultCreditTypeID {
			get {
				return this._DefaultCreditTypeID;
			}
			set {
				if ((this._DefaultCreditTypeID != value)) {
					if (this._tw_CreditType.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DefaultCreditTypeID = value;
					this.SendPropertyChanged("DefaultCreditTypeID");
				}
			}
		}
		
		/// <summary>
		/// Nullable link to the parent program; null means this program has no parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentProgramID {
			get {
				return this._ParentProgramID;
			}
			set {
				if ((this._ParentProgramID != value)) {
					// As with the other foreign keys, a loaded or assigned parent reference blocks
					// direct changes to the ID; set tw_ProgramParentProgram instead.
					if (this._tw_ProgramParentProgram.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentProgramID = value;
					this.SendPropertyChanged("ParentProgramID");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a reserved word in SQL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order {
			get {
				return this._Order;
			}
			set {
				if ((this._Order != value)) {
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
				}
			}
		}
		
		/// <summary>
		/// Nullable link to another program stored in UpgradeProgramID; paired with the tw_Program2
		/// reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpgradeProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> UpgradeProgramID {
			get {
				return this._UpgradeProgramID;
			}
			set {
				if ((this._UpgradeProgramID != value)) {
					// Guarded by _tw_Program2, the reference that shares this key.
					if (this._tw_Program2.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UpgradeProgramID = value;
					this.SendPropertyChanged("UpgradeProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
		public bool Active {
			get {
				return this._Active;
			}
			set {
				if ((this._Active != value)) {
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
				}
			}
		}
		
		/// <summary>
		/// Nullable, so null is distinct from 0 and a change from null to 0 raises the events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_YearsTilGraduation", DbType="Int")]
		public System.Nullable<int> YearsTilGraduation {
			get {
				return this._YearsTilGraduation;
			}
			set {
				if ((this._YearsTilGraduation != value)) {
					this.SendPropertyChanging();
					this._YearsTilGraduation = value;
					this.SendPropertyChanged("YearsTilGraduation");
				}
			}
		}
		
		/// <summary>
		/// Three states are possible: null, true and false; a change from null to false counts as a
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DontIncludeInNewFamilies", DbType="Bit")]
		public System.Nullable<bool> DontIncludeInNewFamilies {
			get {
				return this._DontIncludeInNewFamilies;
			}
			set {
				// The lifted != on Nullable<bool> treats null and a value as different, so null to
				// false passes this test.
				if ((this._DontIncludeInNewFamilies != value)) {
					this.SendPropertyChanging();
					this._DontIncludeInNewFamilies = value;
					this.SendPropertyChanged("DontIncludeInNewFamilies");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DontShowInPortal", DbType="Bit NOT NULL")]
		public bool DontShowInPortal {
			get {
				return this._DontShowInPortal;
			}
			set {
				if ((this._DontShowInPortal != value)) {
					this.SendPropertyChanging();
					this._DontShowInPortal = value;
					this.SendPropertyChanged("DontShowInPortal");
				}
			}
		}
		
		/// <summary>
		/// A new instance holds DateTime.MinValue until this is set, which lies below the range of
		/// the SQL Server DateTime type named in the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
		public System.DateTime Created {
			get {
				return this._Created;
			}
			set {
				if ((this._Created != value)) {
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatedBy {
			get {
				return this._CreatedBy;
			}
			set {
				if ((this._CreatedBy != value)) {
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		/// <summary>
		/// Like Created, not nullable and not set automatically by this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
		public System.DateTime Modified {
			get {
				return this._Modified;
			}
			set {
				if ((this._Modified != value)) {
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ModifiedBy {
			get {
				return this._ModifiedBy;
			}
			set {
				if ((this._ModifiedBy != value)) {
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradeLevel", DbType="Int")]
		public System.Nullable<int> GradeLevel {
			get {
				return this._GradeLevel;
			}
			set {
				if ((this._GradeLevel != value)) {
					this.SendPropertyChanging();
					this._GradeLevel = value;
					this.SendPropertyChanged("GradeLevel");
				}
			}
		}
		
		/// <summary>
		/// Matches tw_Curricula rows whose ProgramID equals this program's ProgramID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Curricula", Storage="_tw_Curriculas", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_Curricula> tw_Curriculas {
			get {
				return this._tw_Curriculas;
			}
			set {
				// Assign replaces the set's contents; items leaving and entering go through
				// detach_tw_Curriculas and attach_tw_Curriculas, so their back-references are
				// updated too.
				this._tw_Curriculas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_ProgramJoinCourse", Storage="_tw_ProgramJoinCourses", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_ProgramJoinCourse> tw_ProgramJoinCourses {
			get {
				return this._tw_ProgramJoinCourses;
			}
			set {
				this._tw_ProgramJoinCourses.Assign(value);
			}
		}
		
		/// <summary>
		/// Charts matched on StartProgramID; attach and detach set the chart's tw_Program property.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Chart", Storage="_tw_Charts", ThisKey="ProgramID", OtherKey="StartProgramID")]
		public EntitySet<tw_Chart> tw_Charts {
			get {
				return this._tw_Charts;
			}
			set {
				this._tw_Charts.Assign(value);
			}
		}
		
		/// <summary>
		/// Charts matched on EndProgramID; attach and detach set the chart's tw_Program1 property
		/// instead of tw_Program.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Chart1", Storage="_tw_Charts1", ThisKey="ProgramID", OtherKey="EndProgramID")]
		public EntitySet<tw_Chart> tw_Charts1 {
			get {
				return this._tw_Charts1;
			}
			set {
				this._tw_Charts1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms {
			get {
				return this._tw_LeadEnrollmentConfigurationJoinPrograms;
			}
			set {
				this._tw_LeadEnrollmentConfigurationJoinPrograms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_TermJoinProgram", Storage="_tw_TermJoinPrograms", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_TermJoinProgram> tw_TermJoinPrograms {
			get {
				return this._tw_TermJoinPrograms;
			}
			set {
				this._tw_TermJoinPrograms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_CoreRequirementJoin", Storage="_tw_CoreRequirementJoins", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_CoreRequirementJoin> tw_CoreRequirementJoins {
			get {
				return this._tw_CoreRequirementJoins;
			}
			set {
				this._tw_CoreRequirementJoins.Assign(value);
			}
		}
		
		/// <summary>
		/// Admissions matched on AdmittedProgramID rather than on a ProgramID column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Admission", Storage="_tw_Admissions", ThisKey="ProgramID", OtherKey="AdmittedProgramID")]
		public EntitySet<tw_Admission> tw_Admissions {
			get {
				return this._tw_Admissions;
			}
			set {
				this._tw_Admissions.Assign(value);
			}
		}
		
		/// <summary>
		/// Child programs, matched on their ParentProgramID; adding one here makes this program its
		/// tw_ProgramParentProgram.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Program", Storage="_tw_Programs", ThisKey="ProgramID", OtherKey="ParentProgramID")]
		public EntitySet<tw_Program> tw_Programs {
			get {
				return this._tw_Programs;
			}
			set {
				this._tw_Programs.Assign(value);
			}
		}
		
		/// <summary>
		/// Programs matched on their UpgradeProgramID; adding one here makes this program its
		/// tw_Program2.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Program1", Storage="_tw_Programs1", ThisKey="ProgramID", OtherKey="UpgradeProgramID")]
		public EntitySet<tw_Program> tw_Programs1 {
			get {
				return this._tw_Programs1;
			}
			set {
				this._tw_Programs1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_OutsideSuperTerm", Storage="_tw_OutsideSuperTerms", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_OutsideSuperTerm> tw_OutsideSuperTerms {
			get {
				return this._tw_OutsideSuperTerms;
			}
			set {
				this._tw_OutsideSuperTerms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_ProgramGroupJoinProgram", Storage="_tw_ProgramGroupJoinPrograms", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_ProgramGroupJoinProgram> tw_ProgramGroupJoinPrograms {
			get {
				return this._tw_ProgramGroupJoinPrograms;
			}
			set {
				this._tw_ProgramGroupJoinPrograms.Assign(value);
			}
		}
		
		/// <summary>
		/// Inquiries matched on their InquiryFor column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Inquiry", Storage="_tw_Inquiries", ThisKey="ProgramID", OtherKey="InquiryFor")]
		public EntitySet<tw_Inquiry> tw_Inquiries {
			get {
				return this._tw_Inquiries;
			}
			set {
				this._tw_Inquiries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Lead", Storage="_tw_Leads", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_Lead> tw_Leads {
			get {
				return this._tw_Leads;
			}
			set {
				this._tw_Leads.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_LeadContractLineItemTemplate", Storage="_tw_LeadContractLineItemTemplates", ThisKey="ProgramID", OtherKey="ProgramID")]
		public EntitySet<tw_LeadContractLineItemTemplate> tw_LeadContractLineItemTemplates {
			get {
				return this._tw_LeadContractLineItemTemplates;
			}
			set {
				this._tw_LeadContractLineItemTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Reference behind DefaultDegreeTypeID; setting it keeps the ID, this reference and the
		/// degree type's tw_Programs collection in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DegreeType_tw_Program", Storage="_tw_DegreeType", ThisKey="DefaultDegreeTypeID", OtherKey="DegreeTypeID", IsForeignKey=true)]
		public tw_DegreeType tw_DegreeType {
			get {
				return this._tw_DegreeType.Entity;
			}
			set {
				tw_DegreeType previousValue = this._tw_DegreeType.Entity;
				// The second condition lets the first assignment through even when the value
				// equals the current one. Example: on a new object, assigning null finds
				// previousValue null but nothing assigned yet, so the body runs, marks the
				// reference as assigned and clears DefaultDegreeTypeID; a second null assignment
				// is then skipped.
				if (((previousValue != value) 
							|| (this._tw_DegreeType.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						// Cleared before Remove so that a reentrant call back into this setter
						// sees no previous value and does nothing.
						this._tw_DegreeType.Entity = null;
						previousValue.tw_Programs.Remove(this);
					}
					// Set before Add so that a reentrant assignment of the same value from the
					// other side finds it already in place and stops.
					this._tw_DegreeType.Entity = value;
					if ((value != null)) {
						value.tw_Programs.Add(this);
						// Writes the backing field, not the DefaultDegreeTypeID property, whose
						// guard would throw now that the reference is assigned; only the
						// tw_DegreeType change is announced.
						this._DefaultDegreeTypeID = value.DegreeTypeID;
					}
					else {
						// Clearing the reference also clears the stored key to null.
						this._DefaultDegreeTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DegreeType");
				}
			}
		}
		
		/// <summary>
		/// Reference to the parent program behind ParentProgramID; the reverse side is the parent's
		/// tw_Programs collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Program", Storage="_tw_ProgramParentProgram", ThisKey="ParentProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_ProgramParentProgram {
			get {
				return this._tw_ProgramParentProgram.Entity;
			}
			set {
				tw_Program previousValue = this._tw_ProgramParentProgram.Entity;
				if (((previousValue != value) 
							|| (this._tw_ProgramParentProgram.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._tw_ProgramParentProgram.Entity = null;
						// Remove runs detach_tw_Programs on the old parent, which assigns null
						// back to this property; since the entity is already null and assigned,
						// that nested call fails the test above and returns.
						previousValue.tw_Programs.Remove(this);
					}
					this._tw_ProgramParentProgram.Entity = value;
					if ((value != null)) {
						// Add runs attach_tw_Programs on the new parent, which assigns the parent
						// back to this property; the entity already equals it, so the nested call
						// does nothing.
						value.tw_Programs.Add(this);
						// Example: setting a parent whose ProgramID is G removes this program from
						// the old parent's tw_Programs, adds it to the new parent's, and stores G
						// in _ParentProgramID.
						this._ParentProgramID = value.ProgramID;
					}
					else {
						this._ParentProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ProgramParentProgram");
				}
			}
		}
		
		/// <summary>
		/// Reference to the program stored in UpgradeProgramID; its reverse side is that program's
		/// tw_Programs1 collection, not tw_Programs.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Program1", Storage="_tw_Program2", ThisKey="UpgradeProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program2 {
			get {
				return this._tw_Program2.Entity;
			}
			set {
				tw_Program previousValue = this._tw_Program2.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program2.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._tw_Program2.Entity = null;
						// Removal from the old target's tw_Programs1 runs detach_tw_Programs1
						// there, which reenters this setter with null and stops at the test
						// because the entity is already null.
						previousValue.tw_Programs1.Remove(this);
					}
					this._tw_Program2.Entity = value;
					if ((value != null)) {
						// Add runs attach_tw_Programs1 on the new target, which reassigns this
						// same value and is a no-op for the reason above.
						value.tw_Programs1.Add(this);
						this._UpgradeProgramID = value.ProgramID;
					}
					else {
						this._UpgradeProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Program2");
				}
			}
		}
		
		/// <summary>
		/// Reference behind DefaultCreditTypeID, with the same ordering of clear, remove, assign
		/// and add as tw_DegreeType; the reverse side is the credit type's tw_Programs.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Program", Storage="_tw_CreditType", ThisKey="DefaultCreditTypeID", OtherKey="CreditTypeID", IsForeignKey=true)]
		public tw_CreditType tw_CreditType {
			get {
				return this._tw_CreditType.Entity;
			}
			set {
				tw_CreditType previousValue = this._tw_CreditType.Entity;
				if (((previousValue != value) 
							|| (this._tw_CreditType.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._tw_CreditType.Entity = null;
						previousValue.tw_Programs.Remove(this);
					}
					this._tw_CreditType.Entity = value;
					if ((value != null)) {
						value.tw_Programs.Add(this);
						this._DefaultCreditTypeID = value.CreditTypeID;
					}
					else {
						this._DefaultCreditTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_CreditType");
				}
			}
		}
		
		/// <summary>
		/// Raised before a tracked value changes, always with the shared empty-name arguments.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can add behavior; raises nothing when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, this allocates new arguments on each call so listeners
		/// receive the name of the property that changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a curricula row is added to tw_Curriculas: raises PropertyChanging on this
		/// program, then sets the row's tw_Program to this program.
		/// </summary>
		private void attach_tw_Curriculas(tw_Curricula entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		/// <summary>
		/// Runs when a row leaves tw_Curriculas: raises PropertyChanging on this program, then
		/// clears the row's tw_Program.
		/// </summary>
		private void detach_tw_Curriculas(tw_Curricula entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_Charts(tw_Chart entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_Charts(tw_Chart entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		/// <summary>
		/// Charts in tw_Charts1 are linked through their tw_Program1 property, so the same chart
		/// can appear in this program's tw_Charts and tw_Charts1 under different properties.
		/// </summary>
		private void attach_tw_Charts1(tw_Chart entity) {
			this.SendPropertyChanging();
			entity.tw_Program1 = this;
		}
		
		private void detach_tw_Charts1(tw_Chart entity) {
			this.SendPropertyChanging();
			entity.tw_Program1 = null;
		}
		
		private void attach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_TermJoinPrograms(tw_TermJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_TermJoinPrograms(tw_TermJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_Admissions(tw_Admission entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_Admissions(tw_Admission entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		/// <summary>
		/// Called when a program is added to tw_Programs; setting its tw_ProgramParentProgram
		/// writes this ProgramID into its ParentProgramID and then calls tw_Programs.Add on this
		/// program again, which does nothing further because the entity is already assigned before
		/// that call.
		/// </summary>
		private void attach_tw_Programs(tw_Program entity) {
			this.SendPropertyChanging();
			entity.tw_ProgramParentProgram = this;
		}
		
		/// <summary>
		/// Clearing the child's tw_ProgramParentProgram also sets its ParentProgramID to null.
		/// </summary>
		private void detach_tw_Programs(tw_Program entity) {
			this.SendPropertyChanging();
			entity.tw_ProgramParentProgram = null;
		}
		
		/// <summary>
		/// Called when a program is added to tw_Programs1; setting its tw_Program2 to this program
		/// stores this ProgramID in its UpgradeProgramID.
		/// </summary>
		private void attach_tw_Programs1(tw_Program entity) {
			this.SendPropertyChanging();
			entity.tw_Program2 = this;
		}
		
		/// <summary>
		/// Clearing the program's tw_Program2 also sets its UpgradeProgramID to null.
		/// </summary>
		private void detach_tw_Programs1(tw_Program entity) {
			this.SendPropertyChanging();
			entity.tw_Program2 = null;
		}
		
		private void attach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_ProgramGroupJoinPrograms(tw_ProgramGroupJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_ProgramGroupJoinPrograms(tw_ProgramGroupJoinProgram entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_Inquiries(tw_Inquiry entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_Inquiries(tw_Inquiry entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		private void attach_tw_Leads(tw_Lead entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_Leads(tw_Lead entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
		
		/// <summary>
		/// As with the other callbacks, PropertyChanging is raised on this program before the
		/// template's tw_Program reference is set.
		/// </summary>
		private void attach_tw_LeadContractLineItemTemplates(tw_LeadContractLineItemTemplate entity) {
			this.SendPropertyChanging();
			entity.tw_Program = this;
		}
		
		private void detach_tw_LeadContractLineItemTemplates(tw_LeadContractLineItemTemplate entity) {
			this.SendPropertyChanging();
			entity.tw_Program = null;
		}
	}
}
