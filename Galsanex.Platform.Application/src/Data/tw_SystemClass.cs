/*
 * Maps rows of the dbo.tw_SystemClass table for LINQ to SQL: three scalar columns, with
 * SystemClassID as primary key, and thirty-three one-to-many collections of child entities whose
 * foreign-key columns hold that key. Each collection is an EntitySet built in the constructor with
 * a private attach and detach callback pair, so adding a child sets its back-reference to this
 * object and removing it sets that reference to null. The scalar setters and all callbacks raise
 * PropertyChanging before they change anything. The scalar setters then raise PropertyChanged
 * afterwards, the order a DataContext's change tracking relies on.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// The Table attribute binds the class to dbo.tw_SystemClass. The Column and Association
	/// attributes below name their backing fields in Storage strings, so renaming a field without
	/// updating its Storage string breaks the mapping.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SystemClass")]
	public class tw_SystemClass : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging
		/// notification on this entity. Listeners learn that something is about to change but not
		/// which property, and no arguments object is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Key backing field. Because Storage names it, LINQ to SQL writes loaded values straight
		/// into it, so loading a row does not run the setter or raise its events.
		/// </summary>
		private int _SystemClassID;
		/// <summary>
		/// Backing field for the type-name column; like the other scalar fields it is written
		/// directly when rows are loaded.
		/// </summary>
		private string _FullyQualifiedTypeName;
		private string _Title;
		/// <summary>
		/// Each EntitySet field holds the children of one association. The fields are created once
		/// in the constructor and never reassigned; the property setters change their contents
		/// through Assign instead, which keeps the attach and detach callbacks in place.
		/// </summary>
		private EntitySet<tw_Alert> _tw_Alerts;
		private EntitySet<tw_RecurrenceRule> _tw_RecurrenceRules;
		private EntitySet<tw_TagJoin> _tw_TagJoins;
		private EntitySet<tw_TaskJoin> _tw_TaskJoins;
		private EntitySet<tw_ApplicationRolePermission> _tw_ApplicationRolePermissions;
		private EntitySet<tw_AddressJoin> _tw_AddressJoins;
		private EntitySet<tw_PhoneNumberJoin> _tw_PhoneNumberJoins;
		private EntitySet<tw_DonorProfileJoin> _tw_DonorProfileJoins;
		private EntitySet<tw_Punishment> _tw_Punishments;
		private EntitySet<tw_Email> _tw_Emails;
		private EntitySet<tw_Attendance> _tw_Attendances;
		/// <summary>
		/// This and the previous field both hold tw_Attendance rows, but through different foreign
		/// keys. The previous one uses ParentSystemClassID and the child's tw_SystemClass
		/// reference; this one uses AttendeeParentSystemClassID and the child's tw_SystemClass1
		/// reference.
		/// </summary>
		private EntitySet<tw_Attendance> _tw_Attendances1;
		private EntitySet<tw_WorkflowState> _tw_WorkflowStates;
		private EntitySet<tw_DocumentJoin> _tw_DocumentJoins;
		private EntitySet<tw_Note> _tw_Notes;
		private EntitySet<tw_Contact> _tw_Contacts;
		private EntitySet<tw_ExportMap> _tw_ExportMaps;
		private EntitySet<tw_Template> _tw_Templates;
		private EntitySet<tw_MultiPartFormRequest> _tw_MultiPartFormRequests;
		private EntitySet<tw_Activity> _tw_Activities;
		private EntitySet<tw_MetaDataValue> _tw_MetaDataValues;
		private EntitySet<tw_EmailAddress> _tw_EmailAddresses;
		private EntitySet<tw_EvaluationMatrixJoin> _tw_EvaluationMatrixJoins;
		private EntitySet<tw_SimpleLog> _tw_SimpleLogs;
		private EntitySet<tw_Payment> _tw_Payments;
		private EntitySet<tw_MultiPartForm> _tw_MultiPartForms;
		private EntitySet<tw_Occurrence> _tw_Occurrences;
		private EntitySet<tw_Task> _tw_Tasks;
		private EntitySet<tw_PaymentSubscription> _tw_PaymentSubscriptions;
		private EntitySet<tw_Donation> _tw_Donations;
		private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;
		private EntitySet<tw_LeadContractLineItem> _tw_LeadContractLineItems;
		/// <summary>
		/// Last of the collection fields; each one has exactly one matching property and one attach
		/// and detach pair further down.
		/// </summary>
		private EntitySet<tw_Invoice> _tw_Invoices;
		/// <summary>
		/// Creates every collection empty and wires its callbacks. The getters return the fields
		/// without a null check and the setters call Assign on them, so these sets must exist
		/// before any property is used.
		/// </summary>
		public tw_SystemClass()
		{
			// Example: tw_Alerts.Add(alert) makes the set call attach_tw_Alerts(alert), which
			// raises PropertyChanging and then sets alert.tw_SystemClass to this object.
			// tw_Alerts.Remove(alert) calls detach_tw_Alerts and sets that reference to null.
			// Every line below follows the same pairing for its own type.
			this._tw_Alerts = new EntitySet<tw_Alert>(new Action<tw_Alert>(this.attach_tw_Alerts), new Action<tw_Alert>(this.detach_tw_Alerts));
			this._tw_RecurrenceRules = new EntitySet<tw_RecurrenceRule>(new Action<tw_RecurrenceRule>(this.attach_tw_RecurrenceRules), new Action<tw_RecurrenceRule>(this.detach_tw_RecurrenceRules));
			this._tw_TagJoins = new EntitySet<tw_TagJoin>(new Action<tw_TagJoin>(this.attach_tw_TagJoins), new Action<tw_TagJoin>(this.detach_tw_TagJoins));
			this._tw_TaskJoins = new EntitySet<tw_TaskJoin>(new Action<tw_TaskJoin>(this.attach_tw_TaskJoins), new Action<tw_TaskJoin>(this.detach_tw_TaskJoins));
			this._tw_ApplicationRolePermissions = new EntitySet<tw_ApplicationRolePermission>(new Action<tw_ApplicationRolePermission>(this.attach_tw_ApplicationRolePermissions), new Action<tw_ApplicationRolePermission>(this.detach_tw_ApplicationRolePermissions));
			this._tw_AddressJoins = new EntitySet<tw_AddressJoin>(new Action<tw_AddressJoin>(this.attach_tw_AddressJoins), new Action<tw_AddressJoin>(this.detach_tw_AddressJoins));
			this._tw_PhoneNumberJoins = new EntitySet<tw_PhoneNumberJoin>(new Action<tw_PhoneNumberJoin>(this.attach_tw_PhoneNumberJoins), new Action<tw_PhoneNumberJoin>(this.detach_tw_PhoneNumberJoins));
			this._tw_DonorProfileJoins = new EntitySet<tw_DonorProfileJoin>(new Action<tw_DonorProfileJoin>(this.attach_tw_DonorProfileJoins), new Action<tw_DonorProfileJoin>(this.detach_tw_DonorProfileJoins));
			this._tw_Punishments = new EntitySet<tw_Punishment>(new Action<tw_Punishment>(this.attach_tw_Punishments), new Action<tw_Punishment>(this.detach_tw_Punishments));
			this._tw_Emails = new EntitySet<tw_Email>(new Action<tw_Email>(this.attach_tw_Emails), new Action<tw_Email>(this.detach_tw_Emails));
			this._tw_Attendances = new EntitySet<tw_Attendance>(new Action<tw_Attendance>(this.attach_tw_Attendances), new Action<tw_Attendance>(this.detach_tw_Attendances));
			// This set is wired to the callbacks that write tw_SystemClass1, not tw_SystemClass.
			// Swapping these callbacks with those of the set above would bind attendance rows
			// through the wrong foreign key.
			this._tw_Attendances1 = new EntitySet<tw_Attendance>(new Action<tw_Attendance>(this.attach_tw_Attendances1), new Action<tw_Attendance>(this.detach_tw_Attendances1));
			this._tw_WorkflowStates = new EntitySet<tw_WorkflowState>(new Action<tw_WorkflowState>(this.attach_tw_WorkflowStates), new Action<tw_WorkflowState>(this.detach_tw_WorkflowStates));
			this._tw_DocumentJoins = new EntitySet<tw_DocumentJoin>(new Action<tw_DocumentJoin>(this.attach_tw_DocumentJoins), new Action<tw_DocumentJoin>(this.detach_tw_DocumentJoins));
			this._tw_Notes = new EntitySet<tw_Note>(new Action<tw_Note>(this.attach_tw_Notes), new Action<tw_Note>(this.detach_tw_Notes));
			this._tw_Contacts = new EntitySet<tw_Contact>(new Action<tw_Contact>(this.attach_tw_Contacts), new Action<tw_Contact>(this.detach_tw_Contacts));
			this._tw_ExportMaps = new EntitySet<tw_ExportMap>(new Action<tw_ExportMap>(this.attach_tw_ExportMaps), new Action<tw_ExportMap>(this.detach_tw_ExportMaps));
			this._tw_Templates = new EntitySet<tw_Template>(new Action<tw_Template>(this.attach_tw_Templates), new Action<tw_Template>(this.detach_tw_Templates));
			this._tw_MultiPartFormRequests = new EntitySet<tw_MultiPartFormRequest>(new Action<tw_MultiPartFormRequest>(this.attach_tw_MultiPartFormRequests), new Action<tw_MultiPartFormRequest>(this.detach_tw_MultiPartFormRequests));
			this._tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(this.attach_tw_Activities), new Action<tw_Activity>(this.detach_tw_Activities));
			this._tw_MetaDataValues = new EntitySet<tw_MetaDataValue>(new Action<tw_MetaDataValue>(this.attach_tw_MetaDataValues), new Action<tw_MetaDataValue>(this.detach_tw_MetaDataValues));
			this._tw_EmailAddresses = new EntitySet<tw_EmailAddress>(new Action<tw_EmailAddress>(this.attach_tw_EmailAddresses), new Action<tw_EmailAddress>(this.detach_tw_EmailAddresses));
			this._tw_EvaluationMatrixJoins = new EntitySet<tw_EvaluationMatrixJoin>(new Action<tw_EvaluationMatrixJoin>(this.attach_tw_EvaluationMatrixJoins), new Action<tw_EvaluationMatrixJoin>(this.detach_tw_EvaluationMatrixJoins));
			this._tw_SimpleLogs = new EntitySet<tw_SimpleLog>(new Action<tw_SimpleLog>(this.attach_tw_SimpleLogs), new Action<tw_SimpleLog>(this.detach_tw_SimpleLogs));
			this._tw_Payments = new EntitySet<tw_Payment>(new Action<tw_Payment>(this.attach_tw_Payments), new Action<tw_Payment>(this.detach_tw_Payments));
			this._tw_MultiPartForms = new EntitySet<tw_MultiPartForm>(new Action<tw_MultiPartForm>(this.attach_tw_MultiPartForms), new Action<tw_MultiPartForm>(this.detach_tw_MultiPartForms));
			this._tw_Occurrences = new EntitySet<tw_Occurrence>(new Action<tw_Occurrence>(this.attach_tw_Occurrences), new Action<tw_Occurrence>(this.detach_tw_Occurrences));
			this._tw_Tasks = new EntitySet<tw_Task>(new Action<tw_Task>(this.attach_tw_Tasks), new Action<tw_Task>(this.detach_tw_Tasks));
			this._tw_PaymentSubscriptions = new EntitySet<tw_PaymentSubscription>(new Action<tw_PaymentSubscription>(this.attach_tw_PaymentSubscriptions), new Action<tw_PaymentSubscription>(this.detach_tw_PaymentSubscriptions));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
			this._tw_LeadContractLineItems = new EntitySet<tw_LeadContractLineItem>(new Action<tw_LeadContractLineItem>(this.attach_tw_LeadContractLineItems), new Action<tw_LeadContractLineItem>(this.detach_tw_LeadContractLineItems));
			this._tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices), new Action<tw_Invoice>(this.detach_tw_Invoices));
		}
		
		/// <summary>
		/// Primary key, not marked IsDbGenerated, so the value assigned here is the one inserted.
		/// Every association below uses it as ThisKey, so children are matched on this number and
		/// it is also the identity LINQ to SQL uses for the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemClassID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int SystemClassID
		{
			get
			{
				return this._SystemClassID;
			}
			set
			{
				// Both events are skipped when the new value equals the old one, so assigning the
				// current value is a no-op for listeners.
				if ((this._SystemClassID != value))
				{
					// PropertyChanging goes before the field write, so a listener such as a
					// DataContext tracking this entity can capture the original state while it
					// still exists. Raising it after the write would let the old value be lost.
					this.SendPropertyChanging();
					this._SystemClassID = value;
					// Fires after the new value is stored and, unlike PropertyChanging, names the
					// property.
					this.SendPropertyChanged("SystemClassID");
				}
			}
		}
		
		/// <summary>
		/// Declared VarChar(255) NOT NULL in the mapping; the setter itself checks neither length
		/// nor null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FullyQualifiedTypeName", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string FullyQualifiedTypeName
		{
			get
			{
				return this._FullyQualifiedTypeName;
			}
			set
			{
				// The string != operator compares contents, so an equal but distinct string
				// instance raises no events, and null replaced by null counts as unchanged.
				if ((this._FullyQualifiedTypeName != value))
				{
					this.SendPropertyChanging();
					this._FullyQualifiedTypeName = value;
					this.SendPropertyChanged("FullyQualifiedTypeName");
				}
			}
		}
		
		/// <summary>
		/// Declared VarChar(100) NOT NULL in the mapping; as with the type name, the setter
		/// enforces neither limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				// Same guard as the other setters: events fire only on an actual change in string
				// content.
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		/// <summary>
		/// One-to-many: every tw_Alert whose ParentSystemClassID equals this SystemClassID belongs
		/// to this set. Most associations below use the same ParentSystemClassID column on the
		/// child; those that use another column are noted where they appear.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Alert", Storage="_tw_Alerts", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Alert> tw_Alerts
		{
			get
			{
				// The getter hands out the live set, so callers that Add to it or Remove from it
				// trigger the attach and detach callbacks directly.
				return this._tw_Alerts;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the field, so the
				// callbacks from the constructor run for the entities involved. Example: if the
				// set holds alerts A and B and Assign receives a list with only C, A and B get
				// detach calls that null their back-references, and C gets an attach call pointing
				// it here.
				this._tw_Alerts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_RecurrenceRule", Storage="_tw_RecurrenceRules", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_RecurrenceRule> tw_RecurrenceRules
		{
			get
			{
				return this._tw_RecurrenceRules;
			}
			set
			{
				// Every collection setter below works the same way: contents change through
				// Assign, and the field itself stays the same object.
				this._tw_RecurrenceRules.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_TagJoin", Storage="_tw_TagJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_TagJoin> tw_TagJoins
		{
			get
			{
				return this._tw_TagJoins;
			}
			set
			{
				this._tw_TagJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_TaskJoin", Storage="_tw_TaskJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_TaskJoin> tw_TaskJoins
		{
			get
			{
				return this._tw_TaskJoins;
			}
			set
			{
				this._tw_TaskJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_ApplicationRolePermission", Storage="_tw_ApplicationRolePermissions", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_ApplicationRolePermission> tw_ApplicationRolePermissions
		{
			get
			{
				return this._tw_ApplicationRolePermissions;
			}
			set
			{
				this._tw_ApplicationRolePermissions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_AddressJoin", Storage="_tw_AddressJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_AddressJoin> tw_AddressJoins
		{
			get
			{
				return this._tw_AddressJoins;
			}
			set
			{
				this._tw_AddressJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_PhoneNumberJoin", Storage="_tw_PhoneNumberJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_PhoneNumberJoin> tw_PhoneNumberJoins
		{
			get
			{
				return this._tw_PhoneNumberJoins;
			}
			set
			{
				this._tw_PhoneNumberJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DonorProfileJoin", Storage="_tw_DonorProfileJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_DonorProfileJoin> tw_DonorProfileJoins
		{
			get
			{
				return this._tw_DonorProfileJoins;
			}
			set
			{
				this._tw_DonorProfileJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Punishment", Storage="_tw_Punishments", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Punishment> tw_Punishments
		{
			get
			{
				return this._tw_Punishments;
			}
			set
			{
				this._tw_Punishments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Email", Storage="_tw_Emails", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Email> tw_Emails
		{
			get
			{
				return this._tw_Emails;
			}
			set
			{
				this._tw_Emails.Assign(value);
			}
		}
		
		/// <summary>
		/// Membership here depends only on ParentSystemClassID. One attendance row can therefore
		/// appear in both this set and tw_Attendances1 when both of its keys hold this
		/// SystemClassID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Attendance", Storage="_tw_Attendances", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Attendance> tw_Attendances
		{
			get
			{
				return this._tw_Attendances;
			}
			set
			{
				this._tw_Attendances.Assign(value);
			}
		}
		
		/// <summary>
		/// Second association to tw_Attendance, matched on AttendeeParentSystemClassID; its
		/// callbacks write the child's tw_SystemClass1 property instead of tw_SystemClass.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Attendance1", Storage="_tw_Attendances1", ThisKey="SystemClassID", OtherKey="AttendeeParentSystemClassID")]
		public EntitySet<tw_Attendance> tw_Attendances1
		{
			get
			{
				return this._tw_Attendances1;
			}
			set
			{
				this._tw_Attendances1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_WorkflowState", Storage="_tw_WorkflowStates", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_WorkflowState> tw_WorkflowStates
		{
			get
			{
				return this._tw_WorkflowStates;
			}
			set
			{
				this._tw_WorkflowStates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DocumentJoin", Storage="_tw_DocumentJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Note", Storage="_tw_Notes", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Note> tw_Notes
		{
			get
			{
				return this._tw_Notes;
			}
			set
			{
				this._tw_Notes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Contact", Storage="_tw_Contacts", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		/// <summary>
		/// Unlike most associations, the child column here is named SystemClassID, the same name as
		/// this entity's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_ExportMap", Storage="_tw_ExportMaps", ThisKey="SystemClassID", OtherKey="SystemClassID")]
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
		
		/// <summary>
		/// Matched on the child's TemplateSystemClassID instead of ParentSystemClassID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Template", Storage="_tw_Templates", ThisKey="SystemClassID", OtherKey="TemplateSystemClassID")]
		public EntitySet<tw_Template> tw_Templates
		{
			get
			{
				return this._tw_Templates;
			}
			set
			{
				this._tw_Templates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormRequests", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Activity", Storage="_tw_Activities", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_MetaDataValue", Storage="_tw_MetaDataValues", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_MetaDataValue> tw_MetaDataValues
		{
			get
			{
				return this._tw_MetaDataValues;
			}
			set
			{
				this._tw_MetaDataValues.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_EmailAddress", Storage="_tw_EmailAddresses", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_EmailAddress> tw_EmailAddresses
		{
			get
			{
				return this._tw_EmailAddresses;
			}
			set
			{
				this._tw_EmailAddresses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_EvaluationMatrixJoin", Storage="_tw_EvaluationMatrixJoins", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_EvaluationMatrixJoin> tw_EvaluationMatrixJoins
		{
			get
			{
				return this._tw_EvaluationMatrixJoins;
			}
			set
			{
				this._tw_EvaluationMatrixJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_SimpleLog", Storage="_tw_SimpleLogs", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_SimpleLog> tw_SimpleLogs
		{
			get
			{
				return this._tw_SimpleLogs;
			}
			set
			{
				this._tw_SimpleLogs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Payment", Storage="_tw_Payments", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Payment> tw_Payments
		{
			get
			{
				return this._tw_Payments;
			}
			set
			{
				this._tw_Payments.Assign(value);
			}
		}
		
		/// <summary>
		/// Like the export maps, matched on a child column that is also named SystemClassID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_MultiPartForm", Storage="_tw_MultiPartForms", ThisKey="SystemClassID", OtherKey="SystemClassID")]
		public EntitySet<tw_MultiPartForm> tw_MultiPartForms
		{
			get
			{
				return this._tw_MultiPartForms;
			}
			set
			{
				this._tw_MultiPartForms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Occurrence", Storage="_tw_Occurrences", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_Occurrence> tw_Occurrences
		{
			get
			{
				return this._tw_Occurrences;
			}
			set
			{
				this._tw_Occurrences.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Task", Storage="_tw_Tasks", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_PaymentSubscription", Storage="_tw_PaymentSubscriptions", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_PaymentSubscription> tw_PaymentSubscriptions
		{
			get
			{
				return this._tw_PaymentSubscriptions;
			}
			set
			{
				this._tw_PaymentSubscriptions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Donation", Storage="_tw_Donations", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_LeadContractLineItem", Storage="_tw_LeadContractLineItems", ThisKey="SystemClassID", OtherKey="ParentSystemClassID")]
		public EntitySet<tw_LeadContractLineItem> tw_LeadContractLineItems
		{
			get
			{
				return this._tw_LeadContractLineItems;
			}
			set
			{
				this._tw_LeadContractLineItems.Assign(value);
			}
		}
		
		/// <summary>
		/// Matched on the child's OwnerSystemClassID; the attach and detach callbacks still write
		/// the child's tw_SystemClass reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Invoice", Storage="_tw_Invoices", ThisKey="SystemClassID", OtherKey="OwnerSystemClassID")]
		public EntitySet<tw_Invoice> tw_Invoices
		{
			get
			{
				return this._tw_Invoices;
			}
			set
			{
				this._tw_Invoices.Assign(value);
			}
		}

		#region INotifyPropertyChanging Members

		/// <summary>
		/// Raised with the shared empty-name arguments before any scalar value changes and before
		/// any child is attached to or detached from a collection.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Being virtual, it can be overridden by a derived class; every setter and every
		/// collection callback routes through it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Checked for null because invoking an event with no subscribers would throw a
			// NullReferenceException.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Builds a new PropertyChangedEventArgs per call because each scalar setter passes its own
		/// name. Only those three setters call this; the collection callbacks raise
		/// PropertyChanging alone.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		/// <summary>
		/// Attach callback for tw_Alerts. PropertyChanging is raised on this parent first, then the
		/// child's back-reference is pointed at this object, so the child side of the relationship
		/// agrees with the collection that now holds it.
		/// </summary>
		private void attach_tw_Alerts(tw_Alert entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		/// <summary>
		/// Detach callback for tw_Alerts: clears the child's back-reference so it no longer names
		/// this object. As with attach, PropertyChanging is raised on the parent even though only
		/// the child's reference changes.
		/// </summary>
		private void detach_tw_Alerts(tw_Alert entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_RecurrenceRules(tw_RecurrenceRule entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_RecurrenceRules(tw_RecurrenceRule entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_TagJoins(tw_TagJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_TagJoins(tw_TagJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_TaskJoins(tw_TaskJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_TaskJoins(tw_TaskJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_ApplicationRolePermissions(tw_ApplicationRolePermission entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_ApplicationRolePermissions(tw_ApplicationRolePermission entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_AddressJoins(tw_AddressJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_AddressJoins(tw_AddressJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Punishments(tw_Punishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Punishments(tw_Punishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Emails(tw_Email entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Emails(tw_Email entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Attendances(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Attendances(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// Writes tw_SystemClass1, the reference paired with the AttendeeParentSystemClassID
		/// association, not tw_SystemClass.
		/// </summary>
		private void attach_tw_Attendances1(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass1 = this;
		}
		
		/// <summary>
		/// Clears only tw_SystemClass1. This method leaves the row's tw_SystemClass reference, set
		/// through tw_Attendances, as it is.
		/// </summary>
		private void detach_tw_Attendances1(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass1 = null;
		}
		
		private void attach_tw_WorkflowStates(tw_WorkflowState entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_WorkflowStates(tw_WorkflowState entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_DocumentJoins(tw_DocumentJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_DocumentJoins(tw_DocumentJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Notes(tw_Note entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Notes(tw_Note entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Contacts(tw_Contact entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Contacts(tw_Contact entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// Export maps link through a child column named SystemClassID, but the back-reference
		/// written here is still tw_SystemClass.
		/// </summary>
		private void attach_tw_ExportMaps(tw_ExportMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_ExportMaps(tw_ExportMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// For templates the link column is TemplateSystemClassID, while the property written is
		/// tw_SystemClass.
		/// </summary>
		private void attach_tw_Templates(tw_Template entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Templates(tw_Template entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Activities(tw_Activity entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Activities(tw_Activity entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_MetaDataValues(tw_MetaDataValue entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_MetaDataValues(tw_MetaDataValue entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_EmailAddresses(tw_EmailAddress entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_EmailAddresses(tw_EmailAddress entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_SimpleLogs(tw_SimpleLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_SimpleLogs(tw_SimpleLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// Example: with SystemClassID 12, adding a payment to tw_Payments calls this, which raises
		/// PropertyChanging on this system class and sets the payment's tw_SystemClass to it. This
		/// method does not write the payment's ParentSystemClassID value itself.
		/// </summary>
		private void attach_tw_Payments(tw_Payment entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Payments(tw_Payment entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// Multi-part forms, like export maps, link through a child column named SystemClassID; the
		/// back-reference written is tw_SystemClass.
		/// </summary>
		private void attach_tw_MultiPartForms(tw_MultiPartForm entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_MultiPartForms(tw_MultiPartForm entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Occurrences(tw_Occurrence entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Occurrences(tw_Occurrence entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_PaymentSubscriptions(tw_PaymentSubscription entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_PaymentSubscriptions(tw_PaymentSubscription entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		private void attach_tw_LeadContractLineItems(tw_LeadContractLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		/// <summary>
		/// Lead contract line items follow the same ParentSystemClassID pattern: the parent is
		/// notified first, then the back-reference is cleared.
		/// </summary>
		private void detach_tw_LeadContractLineItems(tw_LeadContractLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
		
		/// <summary>
		/// Writes tw_SystemClass although this association is keyed on the child's
		/// OwnerSystemClassID.
		/// </summary>
		private void attach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = this;
		}
		
		/// <summary>
		/// Removing an invoice from tw_Invoices sets this reference to null. Every detach callback
		/// in this class behaves the same way for its own child type.
		/// </summary>
		private void detach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_SystemClass = null;
		}
	}
}
