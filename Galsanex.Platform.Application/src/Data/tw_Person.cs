/*
 * Maps one row of dbo.tw_Person to an object that LINQ to SQL can query, track and save. Each
 * column lives in a private field behind a property. Each column setter raises PropertyChanging
 * before the write and PropertyChanged after it, and does so only when the value differs, which is
 * how a DataContext learns of edits. Child rows are held in EntitySets whose attach and detach
 * callbacks point each child's back-reference at this person or clear it. The two foreign-key
 * references keep their raw ID fields in step with the referenced object. IJoinParent reports
 * which join types may belong to a person.
 */
#pragma warning disable 1591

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
	/// Binds the class to the dbo.tw_Person table. This attribute and the Column and Association
	/// attributes below are the metadata LINQ to SQL reads to build SQL and to fill objects from
	/// rows. Besides the two change-notification interfaces the tracker relies on, the class
	/// implements IJoinParent, which GetAllowableChildJoins at the end of the class answers.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Person")]
	public class tw_Person : INotifyPropertyChanging, INotifyPropertyChanged, Galsanex.Common.Lib.IJoinParent
	{
		
		/// <summary>
		/// One shared instance serves every PropertyChanging event raised by any person. Its
		/// property name is empty, so a listener learns that something on this person is about to
		/// change but not which property. The matching PropertyChanged event does carry the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Holds the primary key value. Every one-to-many association below uses it as ThisKey, so
		/// a child row belongs to this person when its key column holds this Guid.
		/// </summary>
		private System.Guid _PersonID;
		
		/// <summary>
		/// LINQ to SQL reads and writes these backing fields directly through the Storage names in
		/// the Column attributes. Loading a row therefore fills them without going through the
		/// setters and without raising change events.
		/// </summary>
		private string _Firstname;
		
		private string _MiddleName;
		
		private string _Lastname;
		
		private string _NamePrefix;
		
		private string _NameSuffix;
		
		private string _Nickname;
		
		private string _Title;
		
		private string _BodyHTML;
		
		private string _Website;
		
		private string _Company;
		
		private string _Gender;
		
		/// <summary>
		/// Held as text (VarChar(50)), not as a DateTime. Nothing in this class parses or checks
		/// the format, so any string that is assigned is stored exactly as given.
		/// </summary>
		private string _DateOfBirth;
		
		private string _Ethnicity;
		
		/// <summary>
		/// Raw foreign-key value behind the tw_HeardAbout reference; null means no heard-about row
		/// is linked. Two places write it: the HeardAboutID setter, and the tw_HeardAbout setter,
		/// which writes the field directly.
		/// </summary>
		private System.Nullable<System.Guid> _HeardAboutID;
		
		private string _HeardAboutOther;
		
		private string _HeardAboutDate;
		
		/// <summary>
		/// Raw foreign-key value behind the tw_MetaDataGroup reference. It is written the same two
		/// ways as _HeardAboutID, and null means no group.
		/// </summary>
		private System.Nullable<System.Guid> _MetaDataGroupID;
		
		/// <summary>
		/// Bit NOT NULL columns map to plain bool fields, so on a new instance these flags are
		/// false until they are set.
		/// </summary>
		private bool _Deceased;
		
		private string _MaritalStatus;
		
		private bool _DoNotSolicit;
		
		private bool _Active;
		
		/// <summary>
		/// Created and Modified are NOT NULL DateTime columns. On a fresh instance they hold
		/// DateTime.MinValue until assigned, and nothing in this class stamps them.
		/// </summary>
		private System.DateTime _Created;
		
		/// <summary>
		/// CreatedBy and ModifiedBy are nullable Guids. No association is declared for them here,
		/// so they are plain values, not references you can navigate.
		/// </summary>
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _MaidenName;

		private bool _HideFromPublicDirectories;
		
		/// <summary>
		/// One EntitySet for each table whose rows point back at a person. Each set is created in
		/// the constructor with its own attach/detach pair. The Association attribute on the
		/// matching property names the column in the child table that holds this person's ID.
		/// </summary>
		private EntitySet<tw_Teacher> _tw_Teachers;
		
		private EntitySet<tw_DepartmentJoinPerson> _tw_DepartmentJoinPersons;
		
		private EntitySet<tw_PaymentTypeAdjustment> _tw_PaymentTypeAdjustments;
		
		private EntitySet<tw_Alumnus> _tw_Alumnus;
		
		private EntitySet<tw_Contact> _tw_Contacts;
		
		private EntitySet<tw_Guardian> _tw_Guardians;
		
		/// <summary>
		/// Second collection of tw_Guardian rows. It is matched on the child's GuardianOfPersonID
		/// rather than its PersonID, and its callbacks set the child's tw_Person1 instead of
		/// tw_Person.
		/// </summary>
		private EntitySet<tw_Guardian> _tw_Guardians1;
		
		private EntitySet<tw_Employee> _tw_Employees;
		
		private EntitySet<tw_CalendarFeed> _tw_CalendarFeeds;
		
		private EntitySet<tw_CourseJoinPerson> _tw_CourseJoinPersons;
		
		private EntitySet<tw_MultiPartFormRequest> _tw_MultiPartFormRequests;
		
		private EntitySet<tw_ActivityTemplate> _tw_ActivityTemplates;
		
		private EntitySet<tw_HealthInfo> _tw_HealthInfos;
		
		private EntitySet<tw_Volunteer> _tw_Volunteers;
		
		private EntitySet<tw_Activity> _tw_Activities;
		
		private EntitySet<tw_TermJoinProgramJoinPerson> _tw_TermJoinProgramJoinPersons;
		
		/// <summary>
		/// Second collection of tw_TermJoinProgramJoinPerson rows. Its callbacks set the child's
		/// tw_Person1 rather than tw_Person.
		/// </summary>
		private EntitySet<tw_TermJoinProgramJoinPerson> _tw_TermJoinProgramJoinPersons1;
		
		private EntitySet<tw_PersonUserCode> _tw_PersonUserCodes;
		
		private EntitySet<tw_User> _tw_Users;
		
		private EntitySet<tw_LeadJoinPerson> _tw_LeadJoinPersons;
		
		private EntitySet<tw_LeadApplication> _tw_LeadApplications;
		
		private EntitySet<tw_LeadContract> _tw_LeadContracts;
		
		private EntitySet<tw_Student> _tw_Students;
		
		private EntitySet<tw_PersonJoin> _tw_PersonJoins;
		
		/// <summary>
		/// Second collection of tw_PersonJoin rows. It is matched on the child's OtherPersonID, and
		/// its callbacks use the child's tw_Person1.
		/// </summary>
		private EntitySet<tw_PersonJoin> _tw_PersonJoins1;
		
		private EntitySet<tw_InquiryJoin> _tw_InquiryJoins;
		
		private EntitySet<tw_ExtendedCareSessionJoinPerson> _tw_ExtendedCareSessionJoinPersons;
		
		private EntitySet<tw_ExtendedCareParticipant> _tw_ExtendedCareParticipants;
		
		private EntitySet<tw_ExternalCustomerProfile> _tw_ExternalCustomerProfiles;
		
		private EntitySet<tw_FamilyMember> _tw_FamilyMembers;

		private EntitySet<tw_Donation> _tw_Donations;

		private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;

		private EntitySet<tw_MultiPartFormInstanceJoinPerson> _tw_MultiPartFormInstanceJoinPersons;
		
		/// <summary>
		/// Single-valued references for the two foreign keys. An EntityRef reports
		/// HasLoadedOrAssignedValue once its target has been loaded or set. From that point on, the
		/// matching ID setters refuse changes.
		/// </summary>
		private EntityRef<tw_HeardAbout> _tw_HeardAbout;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
		/// <summary>
		/// Wires every collection before any property is touched. Each EntitySet receives this
		/// person's attach and detach methods, so adding a child to any collection, or removing
		/// one, updates the child's reference to this person at once. The EntityRefs start with
		/// nothing loaded or assigned, which leaves the HeardAboutID and MetaDataGroupID setters
		/// open until a reference is set.
		/// </summary>
		public tw_Person()
		{
			this._tw_Teachers = new EntitySet<tw_Teacher>(new Action<tw_Teacher>(this.attach_tw_Teachers), new Action<tw_Teacher>(this.detach_tw_Teachers));
			this._tw_DepartmentJoinPersons = new EntitySet<tw_DepartmentJoinPerson>(new Action<tw_DepartmentJoinPerson>(this.attach_tw_DepartmentJoinPersons), new Action<tw_DepartmentJoinPerson>(this.detach_tw_DepartmentJoinPersons));
			this._tw_PaymentTypeAdjustments = new EntitySet<tw_PaymentTypeAdjustment>(new Action<tw_PaymentTypeAdjustment>(this.attach_tw_PaymentTypeAdjustments), new Action<tw_PaymentTypeAdjustment>(this.detach_tw_PaymentTypeAdjustments));
			this._tw_Alumnus = new EntitySet<tw_Alumnus>(new Action<tw_Alumnus>(this.attach_tw_Alumnus), new Action<tw_Alumnus>(this.detach_tw_Alumnus));
			this._tw_Contacts = new EntitySet<tw_Contact>(new Action<tw_Contact>(this.attach_tw_Contacts), new Action<tw_Contact>(this.detach_tw_Contacts));
			this._tw_Guardians = new EntitySet<tw_Guardian>(new Action<tw_Guardian>(this.attach_tw_Guardians), new Action<tw_Guardian>(this.detach_tw_Guardians));
			this._tw_Guardians1 = new EntitySet<tw_Guardian>(new Action<tw_Guardian>(this.attach_tw_Guardians1), new Action<tw_Guardian>(this.detach_tw_Guardians1));
			this._tw_Employees = new EntitySet<tw_Employee>(new Action<tw_Employee>(this.attach_tw_Employees), new Action<tw_Employee>(this.detach_tw_Employees));
			this._tw_CalendarFeeds = new EntitySet<tw_CalendarFeed>(new Action<tw_CalendarFeed>(this.attach_tw_CalendarFeeds), new Action<tw_CalendarFeed>(this.detach_tw_CalendarFeeds));
			this._tw_CourseJoinPersons = new EntitySet<tw_CourseJoinPerson>(new Action<tw_CourseJoinPerson>(this.attach_tw_CourseJoinPersons), new Action<tw_CourseJoinPerson>(this.detach_tw_CourseJoinPersons));
			this._tw_MultiPartFormRequests = new EntitySet<tw_MultiPartFormRequest>(new Action<tw_MultiPartFormRequest>(this.attach_tw_MultiPartFormRequests), new Action<tw_MultiPartFormRequest>(this.detach_tw_MultiPartFormRequests));
			this._tw_ActivityTemplates = new EntitySet<tw_ActivityTemplate>(new Action<tw_ActivityTemplate>(this.attach_tw_ActivityTemplates), new Action<tw_ActivityTemplate>(this.detach_tw_ActivityTemplates));
			this._tw_HealthInfos = new EntitySet<tw_HealthInfo>(new Action<tw_HealthInfo>(this.attach_tw_HealthInfos), new Action<tw_HealthInfo>(this.detach_tw_HealthInfos));
			this._tw_Volunteers = new EntitySet<tw_Volunteer>(new Action<tw_Volunteer>(this.attach_tw_Volunteers), new Action<tw_Volunteer>(this.detach_tw_Volunteers));
			this._tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(this.attach_tw_Activities), new Action<tw_Activity>(this.detach_tw_Activities));
			this._tw_TermJoinProgramJoinPersons = new EntitySet<tw_TermJoinProgramJoinPerson>(new Action<tw_TermJoinProgramJoinPerson>(this.attach_tw_TermJoinProgramJoinPersons), new Action<tw_TermJoinProgramJoinPerson>(this.detach_tw_TermJoinProgramJoinPersons));
			this._tw_TermJoinProgramJoinPersons1 = new EntitySet<tw_TermJoinProgramJoinPerson>(new Action<tw_TermJoinProgramJoinPerson>(this.attach_tw_TermJoinProgramJoinPersons1), new Action<tw_TermJoinProgramJoinPerson>(this.detach_tw_TermJoinProgramJoinPersons1));
			this._tw_PersonUserCodes = new EntitySet<tw_PersonUserCode>(new Action<tw_PersonUserCode>(this.attach_tw_PersonUserCodes), new Action<tw_PersonUserCode>(this.detach_tw_PersonUserCodes));
			this._tw_Users = new EntitySet<tw_User>(new Action<tw_User>(this.attach_tw_Users), new Action<tw_User>(this.detach_tw_Users));
			this._tw_LeadJoinPersons = new EntitySet<tw_LeadJoinPerson>(new Action<tw_LeadJoinPerson>(this.attach_tw_LeadJoinPersons), new Action<tw_LeadJoinPerson>(this.detach_tw_LeadJoinPersons));
			this._tw_LeadApplications = new EntitySet<tw_LeadApplication>(new Action<tw_LeadApplication>(this.attach_tw_LeadApplications), new Action<tw_LeadApplication>(this.detach_tw_LeadApplications));
			this._tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts), new Action<tw_LeadContract>(this.detach_tw_LeadContracts));
			this._tw_Students = new EntitySet<tw_Student>(new Action<tw_Student>(this.attach_tw_Students), new Action<tw_Student>(this.detach_tw_Students));
			this._tw_PersonJoins = new EntitySet<tw_PersonJoin>(new Action<tw_PersonJoin>(this.attach_tw_PersonJoins), new Action<tw_PersonJoin>(this.detach_tw_PersonJoins));
			this._tw_PersonJoins1 = new EntitySet<tw_PersonJoin>(new Action<tw_PersonJoin>(this.attach_tw_PersonJoins1), new Action<tw_PersonJoin>(this.detach_tw_PersonJoins1));
			this._tw_InquiryJoins = new EntitySet<tw_InquiryJoin>(new Action<tw_InquiryJoin>(this.attach_tw_InquiryJoins), new Action<tw_InquiryJoin>(this.detach_tw_InquiryJoins));
			this._tw_ExtendedCareSessionJoinPersons = new EntitySet<tw_ExtendedCareSessionJoinPerson>(new Action<tw_ExtendedCareSessionJoinPerson>(this.attach_tw_ExtendedCareSessionJoinPersons), new Action<tw_ExtendedCareSessionJoinPerson>(this.detach_tw_ExtendedCareSessionJoinPersons));
			this._tw_ExtendedCareParticipants = new EntitySet<tw_ExtendedCareParticipant>(new Action<tw_ExtendedCareParticipant>(this.attach_tw_ExtendedCareParticipants), new Action<tw_ExtendedCareParticipant>(this.detach_tw_ExtendedCareParticipants));
			this._tw_ExternalCustomerProfiles = new EntitySet<tw_ExternalCustomerProfile>(new Action<tw_ExternalCustomerProfile>(this.attach_tw_ExternalCustomerProfiles), new Action<tw_ExternalCustomerProfile>(this.detach_tw_ExternalCustomerProfiles));
			this._tw_FamilyMembers = new EntitySet<tw_FamilyMember>(new Action<tw_FamilyMember>(this.attach_tw_FamilyMembers), new Action<tw_FamilyMember>(this.detach_tw_FamilyMembers));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
			this._tw_MultiPartFormInstanceJoinPersons = new EntitySet<tw_MultiPartFormInstanceJoinPerson>(new Action<tw_MultiPartFormInstanceJoinPerson>(this.attach_tw_MultiPartFormInstanceJoinPersons), new Action<tw_MultiPartFormInstanceJoinPerson>(this.detach_tw_MultiPartFormInstanceJoinPersons));
			// Resets both references explicitly to the empty state the fields would hold anyway.
			// HasLoadedOrAssignedValue is false for both at this point.
			this._tw_HeardAbout = default(EntityRef<tw_HeardAbout>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
		}
		
		/// <summary>
		/// Primary key column. LINQ to SQL uses it to identify this row for updates and deletes,
		/// and the associations compare it with the children's key columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				// Every column setter follows this shape: compare, raise PropertyChanging, write,
				// raise PropertyChanged. Because of the comparison, assigning the current value is
				// a no-op with no events, and the tracker does not mark the entity dirty. Raising
				// PropertyChanging before the write gives the tracker a chance to keep the
				// original values before they are overwritten.
				if ((this._PersonID != value))
				{
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
				}
			}
		}
		
		/// <summary>
		/// The mapping declares this column NOT NULL with CanBeNull=false. The setter itself does
		/// not reject null, so a null assigned here reaches the field unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Firstname", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Firstname
		{
			get
			{
				return this._Firstname;
			}
			set
			{
				// String != compares contents ordinally. Changing "smith" to "Smith" counts as a
				// change and raises both events. Assigning an equal string built elsewhere raises
				// nothing.
				if ((this._Firstname != value))
				{
					this.SendPropertyChanging();
					this._Firstname = value;
					this.SendPropertyChanged("Firstname");
				}
			}
		}
		
		/// <summary>
		/// Also NOT NULL, so a person without a middle name needs a non-null value here, such as an
		/// empty string, rather than null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MiddleName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string MiddleName
		{
			get
			{
				return this._MiddleName;
			}
			set
			{
				if ((this._MiddleName != value))
				{
					this.SendPropertyChanging();
					this._MiddleName = value;
					this.SendPropertyChanged("MiddleName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lastname", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Lastname
		{
			get
			{
				return this._Lastname;
			}
			set
			{
				if ((this._Lastname != value))
				{
					this.SendPropertyChanging();
					this._Lastname = value;
					this.SendPropertyChanged("Lastname");
				}
			}
		}
		
		/// <summary>
		/// NamePrefix and NameSuffix are NOT NULL like the main name columns, so an absent prefix
		/// or suffix also has to be a non-null string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NamePrefix", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string NamePrefix
		{
			get
			{
				return this._NamePrefix;
			}
			set
			{
				if ((this._NamePrefix != value))
				{
					this.SendPropertyChanging();
					this._NamePrefix = value;
					this.SendPropertyChanged("NamePrefix");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameSuffix", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string NameSuffix
		{
			get
			{
				return this._NameSuffix;
			}
			set
			{
				if ((this._NameSuffix != value))
				{
					this.SendPropertyChanging();
					this._NameSuffix = value;
					this.SendPropertyChanged("NameSuffix");
				}
			}
		}
		
		/// <summary>
		/// Unlike the name columns around it, Nickname is nullable (its DbType has no NOT NULL), so
		/// null is a valid stored value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nickname", DbType="NVarChar(50)")]
		public string Nickname
		{
			get
			{
				return this._Nickname;
			}
			set
			{
				if ((this._Nickname != value))
				{
					this.SendPropertyChanging();
					this._Nickname = value;
					this.SendPropertyChanged("Nickname");
				}
			}
		}
		
		/// <summary>
		/// The 100-character limit in DbType belongs to the database column, not to this setter.
		/// The setter accepts a string of any length.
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
		/// NVarChar(MAX) has no small length cap. The content is stored exactly as given; nothing
		/// here inspects or alters it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BodyHTML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string BodyHTML
		{
			get
			{
				return this._BodyHTML;
			}
			set
			{
				if ((this._BodyHTML != value))
				{
					this.SendPropertyChanging();
					this._BodyHTML = value;
					this.SendPropertyChanged("BodyHTML");
				}
			}
		}
		
		/// <summary>
		/// A NOT NULL column capped at 255 characters in the database. The setter checks neither
		/// the length nor the format.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Website", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Website
		{
			get
			{
				return this._Website;
			}
			set
			{
				if ((this._Website != value))
				{
					this.SendPropertyChanging();
					this._Website = value;
					this.SendPropertyChanged("Website");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Company
		{
			get
			{
				return this._Company;
			}
			set
			{
				if ((this._Company != value))
				{
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
				}
			}
		}
		
		/// <summary>
		/// A nullable free-text column of up to 20 characters. No fixed set of values is enforced
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gender", DbType="NVarChar(20)")]
		public string Gender
		{
			get
			{
				return this._Gender;
			}
			set
			{
				if ((this._Gender != value))
				{
					this.SendPropertyChanging();
					this._Gender = value;
					this.SendPropertyChanged("Gender");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfBirth", DbType="VarChar(50)")]
		public string DateOfBirth
		{
			get
			{
				return this._DateOfBirth;
			}
			set
			{
				if ((this._DateOfBirth != value))
				{
					this.SendPropertyChanging();
					this._DateOfBirth = value;
					this.SendPropertyChanged("DateOfBirth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ethnicity", DbType="NVarChar(50)")]
		public string Ethnicity
		{
			get
			{
				return this._Ethnicity;
			}
			set
			{
				if ((this._Ethnicity != value))
				{
					this.SendPropertyChanging();
					this._Ethnicity = value;
					this.SendPropertyChanged("Ethnicity");
				}
			}
		}
		
		/// <summary>
		/// Nullable foreign-key column. Its setter is the only column setter in this class, apart
		/// from MetaDataGroupID's, that can throw.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HeardAboutID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> HeardAboutID
		{
			get
			{
				return this._HeardAboutID;
			}
			set
			{
				// Only a real change reaches the guard, so re-assigning the current ID returns
				// quietly even after the reference is loaded. A different ID after tw_HeardAbout
				// has been loaded or assigned throws, because the raw key and the referenced
				// object would disagree. Change the link through the tw_HeardAbout property
				// instead, which updates this field itself.
				if ((this._HeardAboutID != value))
				{
					if (this._tw_HeardAbout.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._HeardAboutID = value;
					this.SendPropertyChanged("HeardAboutID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HeardAboutOther", DbType="NVarChar(200)")]
		public string HeardAboutOther
		{
			get
			{
				return this._HeardAboutOther;
			}
			set
			{
				if ((this._HeardAboutOther != value))
				{
					this.SendPropertyChanging();
					this._HeardAboutOther = value;
					this.SendPropertyChanged("HeardAboutOther");
				}
			}
		}
		
		/// <summary>
		/// Kept as text like DateOfBirth, with no parsing or checking in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HeardAboutDate", DbType="VarChar(50)")]
		public string HeardAboutDate
		{
			get
			{
				return this._HeardAboutDate;
			}
			set
			{
				if ((this._HeardAboutDate != value))
				{
					this.SendPropertyChanging();
					this._HeardAboutDate = value;
					this.SendPropertyChanged("HeardAboutDate");
				}
			}
		}
		
		/// <summary>
		/// Uses the same guarded pattern as HeardAboutID, tied to the tw_MetaDataGroup reference.
		/// </summary>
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
					// Throws under the same rule as HeardAboutID: once the group reference is
					// loaded or assigned, a different raw ID is refused.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deceased", DbType="Bit NOT NULL")]
		public bool Deceased
		{
			get
			{
				return this._Deceased;
			}
			set
			{
				// For the bool flags, setting true on a flag that is already true does nothing.
				// Only a flip raises events.
				if ((this._Deceased != value))
				{
					this.SendPropertyChanging();
					this._Deceased = value;
					this.SendPropertyChanged("Deceased");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaritalStatus", DbType="NVarChar(50)")]
		public string MaritalStatus
		{
			get
			{
				return this._MaritalStatus;
			}
			set
			{
				if ((this._MaritalStatus != value))
				{
					this.SendPropertyChanging();
					this._MaritalStatus = value;
					this.SendPropertyChanged("MaritalStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DoNotSolicit", DbType="Bit NOT NULL")]
		public bool DoNotSolicit
		{
			get
			{
				return this._DoNotSolicit;
			}
			set
			{
				if ((this._DoNotSolicit != value))
				{
					this.SendPropertyChanging();
					this._DoNotSolicit = value;
					this.SendPropertyChanged("DoNotSolicit");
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
				// DateTime inequality compares ticks only. A value that differs just in
				// DateTimeKind is treated as unchanged, and no event fires.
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
				// Nullable<Guid> comparison treats two nulls as equal and null versus any Guid as
				// different. Clearing a value that is already null raises nothing.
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
		/// A nullable column allowing up to 1000 characters, far wider than the other name columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaidenName", DbType="NVarChar(1000)")]
		public string MaidenName
		{
			get
			{
				return this._MaidenName;
			}
			set
			{
				if ((this._MaidenName != value))
				{
					this.SendPropertyChanging();
					this._MaidenName = value;
					this.SendPropertyChanged("MaidenName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideFromPublicDirectories", DbType="Bit NOT NULL")]
		public bool HideFromPublicDirectories
		{
			get
			{
				return this._HideFromPublicDirectories;
			}
			set
			{
				if ((this._HideFromPublicDirectories != value))
				{
					this.SendPropertyChanging();
					this._HideFromPublicDirectories = value;
					this.SendPropertyChanged("HideFromPublicDirectories");
				}
			}
		}
		
		/// <summary>
		/// Links this person's PersonID to the child's PersonID. The child table holds the key, so
		/// this collection is the many side seen from the person.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Teacher", Storage="_tw_Teachers", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Teacher> tw_Teachers
		{
			get
			{
				return this._tw_Teachers;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping in the
				// caller's object. Because the set object stays the same, the attach and detach
				// callbacks wired in the constructor still run for each entity added or removed.
				this._tw_Teachers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_DepartmentJoinPerson", Storage="_tw_DepartmentJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_DepartmentJoinPerson> tw_DepartmentJoinPersons
		{
			get
			{
				return this._tw_DepartmentJoinPersons;
			}
			set
			{
				this._tw_DepartmentJoinPersons.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's ApprovedByPersonID, not its PersonID. This set holds the
		/// adjustments whose ApprovedByPersonID equals this person's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PaymentTypeAdjustment", Storage="_tw_PaymentTypeAdjustments", ThisKey="PersonID", OtherKey="ApprovedByPersonID")]
		public EntitySet<tw_PaymentTypeAdjustment> tw_PaymentTypeAdjustments
		{
			get
			{
				return this._tw_PaymentTypeAdjustments;
			}
			set
			{
				this._tw_PaymentTypeAdjustments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Alumnus", Storage="_tw_Alumnus", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Alumnus> tw_Alumnus
		{
			get
			{
				return this._tw_Alumnus;
			}
			set
			{
				this._tw_Alumnus.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Contact", Storage="_tw_Contacts", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Contact> tw_Contacts
		{
			get
			{
				return this._tw_Contacts;
			}
			set
			{
				this._tw_Contacts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Guardian", Storage="_tw_Guardians", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Guardian> tw_Guardians
		{
			get
			{
				return this._tw_Guardians;
			}
			set
			{
				this._tw_Guardians.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's GuardianOfPersonID, so the same tw_Guardian type is reached from
		/// a person through two separate collections.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Guardian1", Storage="_tw_Guardians1", ThisKey="PersonID", OtherKey="GuardianOfPersonID")]
		public EntitySet<tw_Guardian> tw_Guardians1
		{
			get
			{
				return this._tw_Guardians1;
			}
			set
			{
				this._tw_Guardians1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Employee", Storage="_tw_Employees", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Employee> tw_Employees
		{
			get
			{
				return this._tw_Employees;
			}
			set
			{
				this._tw_Employees.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_CalendarFeed", Storage="_tw_CalendarFeeds", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_CalendarFeed> tw_CalendarFeeds
		{
			get
			{
				return this._tw_CalendarFeeds;
			}
			set
			{
				this._tw_CalendarFeeds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_CourseJoinPerson", Storage="_tw_CourseJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_CourseJoinPerson> tw_CourseJoinPersons
		{
			get
			{
				return this._tw_CourseJoinPersons;
			}
			set
			{
				this._tw_CourseJoinPersons.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's ResponsiblePersonID rather than PersonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormRequests", ThisKey="PersonID", OtherKey="ResponsiblePersonID")]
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
		
		/// <summary>
		/// Matched on the child's SupervisorPersonID. tw_Activities below uses the same column name
		/// in its own table.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ActivityTemplate", Storage="_tw_ActivityTemplates", ThisKey="PersonID", OtherKey="SupervisorPersonID")]
		public EntitySet<tw_ActivityTemplate> tw_ActivityTemplates
		{
			get
			{
				return this._tw_ActivityTemplates;
			}
			set
			{
				this._tw_ActivityTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_HealthInfo", Storage="_tw_HealthInfos", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_HealthInfo> tw_HealthInfos
		{
			get
			{
				return this._tw_HealthInfos;
			}
			set
			{
				this._tw_HealthInfos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Volunteer", Storage="_tw_Volunteers", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Volunteer> tw_Volunteers
		{
			get
			{
				return this._tw_Volunteers;
			}
			set
			{
				this._tw_Volunteers.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's SupervisorPersonID rather than PersonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Activity", Storage="_tw_Activities", ThisKey="PersonID", OtherKey="SupervisorPersonID")]
		public EntitySet<tw_Activity> tw_Activities
		{
			get
			{
				return this._tw_Activities;
			}
			set
			{
				this._tw_Activities.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_TermJoinProgramJoinPerson", Storage="_tw_TermJoinProgramJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_TermJoinProgramJoinPerson1", Storage="_tw_TermJoinProgramJoinPersons1", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_TermJoinProgramJoinPerson> tw_TermJoinProgramJoinPersons1
		{
			get
			{
				return this._tw_TermJoinProgramJoinPersons1;
			}
			set
			{
				this._tw_TermJoinProgramJoinPersons1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonUserCode", Storage="_tw_PersonUserCodes", ThisKey="PersonID", OtherKey="PersonID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_User", Storage="_tw_Users", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_User> tw_Users
		{
			get
			{
				return this._tw_Users;
			}
			set
			{
				this._tw_Users.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadJoinPerson", Storage="_tw_LeadJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_LeadJoinPerson> tw_LeadJoinPersons
		{
			get
			{
				return this._tw_LeadJoinPersons;
			}
			set
			{
				this._tw_LeadJoinPersons.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's ResponsiblePersonID, like tw_LeadContracts and
		/// tw_MultiPartFormRequests.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadApplication", Storage="_tw_LeadApplications", ThisKey="PersonID", OtherKey="ResponsiblePersonID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadContract", Storage="_tw_LeadContracts", ThisKey="PersonID", OtherKey="ResponsiblePersonID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Student", Storage="_tw_Students", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_Student> tw_Students
		{
			get
			{
				return this._tw_Students;
			}
			set
			{
				this._tw_Students.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonJoin", Storage="_tw_PersonJoins", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_PersonJoin> tw_PersonJoins
		{
			get
			{
				return this._tw_PersonJoins;
			}
			set
			{
				this._tw_PersonJoins.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's OtherPersonID, while tw_PersonJoins uses PersonID. A single
		/// tw_PersonJoin row can therefore appear in a collection of two different people.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonJoin1", Storage="_tw_PersonJoins1", ThisKey="PersonID", OtherKey="OtherPersonID")]
		public EntitySet<tw_PersonJoin> tw_PersonJoins1
		{
			get
			{
				return this._tw_PersonJoins1;
			}
			set
			{
				this._tw_PersonJoins1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_InquiryJoin", Storage="_tw_InquiryJoins", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_InquiryJoin> tw_InquiryJoins
		{
			get
			{
				return this._tw_InquiryJoins;
			}
			set
			{
				this._tw_InquiryJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExtendedCareSessionJoinPerson", Storage="_tw_ExtendedCareSessionJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_ExtendedCareSessionJoinPerson> tw_ExtendedCareSessionJoinPersons
		{
			get
			{
				return this._tw_ExtendedCareSessionJoinPersons;
			}
			set
			{
				this._tw_ExtendedCareSessionJoinPersons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExtendedCareParticipant", Storage="_tw_ExtendedCareParticipants", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_ExtendedCareParticipant> tw_ExtendedCareParticipants
		{
			get
			{
				return this._tw_ExtendedCareParticipants;
			}
			set
			{
				this._tw_ExtendedCareParticipants.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExternalCustomerProfile", Storage="_tw_ExternalCustomerProfiles", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_ExternalCustomerProfile> tw_ExternalCustomerProfiles
		{
			get
			{
				return this._tw_ExternalCustomerProfiles;
			}
			set
			{
				this._tw_ExternalCustomerProfiles.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_FamilyMember", Storage="_tw_FamilyMembers", ThisKey="PersonID", OtherKey="PersonID")]
		public EntitySet<tw_FamilyMember> tw_FamilyMembers
		{
			get
			{
				return this._tw_FamilyMembers;
			}
			set
			{
				this._tw_FamilyMembers.Assign(value);
			}
		}

		/// <summary>
		/// Matched on the child's SolicitorPersonID rather than PersonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Donation", Storage="_tw_Donations", ThisKey="PersonID", OtherKey="SolicitorPersonID")]
		public EntitySet<tw_Donation> tw_Donations
		{
			get
			{
				return this._tw_Donations;
			}
			set
			{
				this._tw_Donations.Assign(value);
			}
		}

		/// <summary>
		/// Also matched on SolicitorPersonID, in the recurring-template table.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="PersonID", OtherKey="SolicitorPersonID")]
		public EntitySet<tw_DonationRecurTemplate> tw_DonationRecurTemplates
		{
			get
			{
				return this._tw_DonationRecurTemplates;
			}
			set
			{
				this._tw_DonationRecurTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_MultiPartFormInstanceJoinPerson", Storage="_tw_MultiPartFormInstanceJoinPersons", ThisKey="PersonID", OtherKey="PersonID")]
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
		/// IsForeignKey=true marks this side as the holder of the key. HeardAboutID here matches
		/// the parent's HeardAboutID, and the parent's tw_Persons collection is the other end of
		/// the link.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HeardAbout_tw_Person", Storage="_tw_HeardAbout", ThisKey="HeardAboutID", OtherKey="HeardAboutID", IsForeignKey=true)]
		public tw_HeardAbout tw_HeardAbout
		{
			get
			{
				return this._tw_HeardAbout.Entity;
			}
			set
			{
				tw_HeardAbout previousValue = this._tw_HeardAbout.Entity;
				// The body runs when the target changes, or when the reference has never been
				// loaded or assigned. In the second case, even assigning null or the current
				// object goes through and marks the reference as assigned. After that,
				// HeardAboutID can no longer be set directly.
				if (((previousValue != value) 
							|| (this._tw_HeardAbout.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before this person is removed from the old parent's
						// tw_Persons. If that removal calls back into this setter with null,
						// previousValue is already null and the reference counts as assigned. The
						// condition above is then false, so the call returns instead of looping.
						this._tw_HeardAbout.Entity = null;
						previousValue.tw_Persons.Remove(this);
					}
					this._tw_HeardAbout.Entity = value;
					if ((value != null))
					{
						// Adding this person to the new parent's collection keeps both sides in
						// step. The key is then copied into the field directly, because the
						// HeardAboutID setter would throw now that the reference is assigned.
						// Example: assigning a parent whose HeardAboutID is G leaves Entity
						// pointing at that parent and _HeardAboutID equal to G.
						value.tw_Persons.Add(this);
						this._HeardAboutID = value.HeardAboutID;
					}
					else
					{
						// With no parent, the raw key becomes null too, so the row is saved with
						// no heard-about link.
						this._HeardAboutID = default(Nullable<System.Guid>);
					}
					// The event names the reference, not HeardAboutID, even though the key field
					// changed as well.
					this.SendPropertyChanged("tw_HeardAbout");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Person", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				// Follows the same sequence as tw_HeardAbout: leave the previous group's
				// tw_Persons, join the new one, then copy or clear MetaDataGroupID. Clearing
				// Entity before Remove guards against re-entry here too.
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_Persons.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Persons.Add(this);
						this._MetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._MetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}
		
		/// <summary>
		/// A DataContext's change tracker, or any other subscriber, can listen to these events.
		/// Both are raised only through the two protected helpers below.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-name args, and does nothing when there are
		/// no subscribers. Every setter and every attach/detach callback calls it before changing
		/// state. Because it is virtual, a derived class can override it to intercept all
		/// pre-change notifications in one place.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh args carrying the property name, so listeners can tell which property
		/// changed. Nothing is raised when no one has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The tw_Teachers set calls this when a teacher is added, including through Assign. It
		/// first announces a change on this person, then points the child's tw_Person at this
		/// person so the child side agrees with the collection.
		/// </summary>
		private void attach_tw_Teachers(tw_Teacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		/// <summary>
		/// The set calls this when a teacher leaves it. Clearing the child's tw_Person cuts the
		/// link from the child's side as well.
		/// </summary>
		private void detach_tw_Teachers(tw_Teacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_DepartmentJoinPersons(tw_DepartmentJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_DepartmentJoinPersons(tw_DepartmentJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		/// <summary>
		/// Same attach shape as the others. For this association the child's key column is
		/// ApprovedByPersonID, and the callback assigns the child's tw_Person.
		/// </summary>
		private void attach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Contacts(tw_Contact entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Contacts(tw_Contact entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Guardians(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Guardians(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		/// <summary>
		/// Sets the child's tw_Person1, a reference separate from the tw_Person that
		/// attach_tw_Guardians sets.
		/// </summary>
		private void attach_tw_Guardians1(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = this;
		}
		
		/// <summary>
		/// Clears only tw_Person1, so a guardian's tw_Person link, if any, is left as it was.
		/// </summary>
		private void detach_tw_Guardians1(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = null;
		}
		
		private void attach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_CalendarFeeds(tw_CalendarFeed entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_CalendarFeeds(tw_CalendarFeed entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_CourseJoinPersons(tw_CourseJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_CourseJoinPersons(tw_CourseJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_ActivityTemplates(tw_ActivityTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_ActivityTemplates(tw_ActivityTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_HealthInfos(tw_HealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_HealthInfos(tw_HealthInfo entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Volunteers(tw_Volunteer entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Volunteers(tw_Volunteer entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Activities(tw_Activity entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Activities(tw_Activity entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		/// <summary>
		/// Like the Guardians1 pair, this second collection drives the child's tw_Person1 rather
		/// than tw_Person.
		/// </summary>
		private void attach_tw_TermJoinProgramJoinPersons1(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = this;
		}
		
		/// <summary>
		/// Clears only the child's tw_Person1.
		/// </summary>
		private void detach_tw_TermJoinProgramJoinPersons1(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = null;
		}
		
		private void attach_tw_PersonUserCodes(tw_PersonUserCode entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_PersonUserCodes(tw_PersonUserCode entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Users(tw_User entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Users(tw_User entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_LeadApplications(tw_LeadApplication entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_LeadApplications(tw_LeadApplication entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_Students(tw_Student entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_Students(tw_Student entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_PersonJoins(tw_PersonJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_PersonJoins(tw_PersonJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		/// <summary>
		/// Sets tw_Person1 on the join row, the reference that matches the OtherPersonID
		/// association.
		/// </summary>
		private void attach_tw_PersonJoins1(tw_PersonJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = this;
		}
		
		/// <summary>
		/// Clears only tw_Person1 on the join row.
		/// </summary>
		private void detach_tw_PersonJoins1(tw_PersonJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person1 = null;
		}
		
		private void attach_tw_InquiryJoins(tw_InquiryJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_InquiryJoins(tw_InquiryJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_ExtendedCareSessionJoinPersons(tw_ExtendedCareSessionJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_ExtendedCareSessionJoinPersons(tw_ExtendedCareSessionJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_ExtendedCareParticipants(tw_ExtendedCareParticipant entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_ExtendedCareParticipants(tw_ExtendedCareParticipant entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_ExternalCustomerProfiles(tw_ExternalCustomerProfile entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_ExternalCustomerProfiles(tw_ExternalCustomerProfile entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		
		private void attach_tw_FamilyMembers(tw_FamilyMember entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}
		
		private void detach_tw_FamilyMembers(tw_FamilyMember entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}

		/// <summary>
		/// The association is matched on SolicitorPersonID, and this callback assigns the
		/// donation's tw_Person.
		/// </summary>
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}

		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}

		private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}

		private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}

		/// <summary>
		/// Last attach/detach pair. Every collection declared above has one such pair, passed to
		/// its EntitySet in the constructor.
		/// </summary>
		private void attach_tw_MultiPartFormInstanceJoinPersons(tw_MultiPartFormInstanceJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = this;
		}

		private void detach_tw_MultiPartFormInstanceJoinPersons(tw_MultiPartFormInstanceJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_Person = null;
		}
		/// <summary>
		/// Cache for GetAllowableChildJoins. It stays null until the first call, and each person
		/// instance builds its own array.
		/// </summary>
		private Type[] _allow = null;
		/// <summary>
		/// IJoinParent member that returns six types: tw_Address, tw_PhoneNumber, tw_Task, tw_Tag,
		/// tw_Note and tw_MetaDataValue. The array is built on the first call, and the same array
		/// instance is returned on every later call.
		/// </summary>
		public Type[] GetAllowableChildJoins()
		{
			// The null check makes the build lazy, so a later call finds the array already in
			// place and skips the allocation.
			if (_allow == null)
				_allow = new Type[]{typeof(tw_Address), typeof(tw_PhoneNumber), typeof(tw_Task), typeof(tw_Tag), typeof(tw_Note), typeof(tw_MetaDataValue)};

			return _allow;
		}
	}
}
#pragma warning restore 1591
