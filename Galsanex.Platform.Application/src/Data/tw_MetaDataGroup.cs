/*
 * Maps one row of the dbo.tw_MetaDataGroup table to a LINQ to SQL entity with eight scalar columns
 * and thirteen child collections. Each column setter that receives a different value raises
 * PropertyChanging, stores the value, then raises PropertyChanged, so a change tracker listening
 * on these events sees the entity before and after the edit. Each child collection is an EntitySet
 * built in the constructor with a pair of private callbacks. When a child is added to or removed
 * from a set, its callback raises PropertyChanging on this group and then sets or clears the
 * matching back-reference on the child, so both sides of the relationship stay in step.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// The mapping reads the table name from this attribute, so renaming the class alone does not
	/// change which table is queried or updated.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MetaDataGroup")]
	public class tw_MetaDataGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so listeners learn that something is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for the primary key, filled through the Storage name given in the column
		/// attribute of MetaDataGroupID.
		/// </summary>
		private System.Guid _MetaDataGroupID;
		
		private string _Title;
		
		private bool _IsSystem;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _Active;

        /// <summary>
        /// Each EntitySet field holds the children whose foreign key matches this group's
        /// MetaDataGroupID. It is created once in the constructor and never replaced, because the
        /// collection setters copy into it rather than swapping it.
        /// </summary>
        private EntitySet<tw_Template> _tw_Templates;

        private EntitySet<tw_InquiryTemplate> _tw_InquiryTemplates;

        private EntitySet<tw_MetaDataGroupItem> _tw_MetaDataGroupItems;

        /// <summary>
        /// The three sets of tw_LeadEnrollmentConfigurationJoinProgram share an element type but
        /// follow different foreign key columns: ApplicationMetaDataGroupID, InquiryMetaDataGroupID
        /// and LeadMetaDataGroupID, in that order.
        /// </summary>
        private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms;

        private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms1;

        private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms2;
		
		private EntitySet<tw_Student> _tw_Students;

        private EntitySet<tw_Person> _tw_Persons;

        private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;

        private EntitySet<tw_ReferenceRequestTemplate> _tw_ReferenceRequestTemplates;

        private EntitySet<tw_Donation> _tw_Donations;

        private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;

        private EntitySet<tw_Inquiry> _tw_Inquiries;

		/// <summary>
		/// Every EntitySet gets an onAdd and an onRemove delegate here, and EntitySet calls them as
		/// children enter or leave the set. Without this wiring, adding a child would not update
		/// the child's reference to this group.
		/// </summary>
		public tw_MetaDataGroup()
		{
            this._tw_Templates = new EntitySet<tw_Template>(new Action<tw_Template>(this.attach_tw_Templates), new Action<tw_Template>(this.detach_tw_Templates));
            this._tw_InquiryTemplates = new EntitySet<tw_InquiryTemplate>(new Action<tw_InquiryTemplate>(this.attach_tw_InquiryTemplates), new Action<tw_InquiryTemplate>(this.detach_tw_InquiryTemplates));
            this._tw_MetaDataGroupItems = new EntitySet<tw_MetaDataGroupItem>(new Action<tw_MetaDataGroupItem>(this.attach_tw_MetaDataGroupItems), new Action<tw_MetaDataGroupItem>(this.detach_tw_MetaDataGroupItems));
            this._tw_LeadEnrollmentConfigurationJoinPrograms = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms));
            this._tw_LeadEnrollmentConfigurationJoinPrograms1 = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms1), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms1));
            this._tw_LeadEnrollmentConfigurationJoinPrograms2 = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms2), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms2));
            this._tw_Students = new EntitySet<tw_Student>(new Action<tw_Student>(this.attach_tw_Students), new Action<tw_Student>(this.detach_tw_Students));
            this._tw_Persons = new EntitySet<tw_Person>(new Action<tw_Person>(this.attach_tw_Persons), new Action<tw_Person>(this.detach_tw_Persons));
            this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
            this._tw_ReferenceRequestTemplates = new EntitySet<tw_ReferenceRequestTemplate>(new Action<tw_ReferenceRequestTemplate>(this.attach_tw_ReferenceRequestTemplates), new Action<tw_ReferenceRequestTemplate>(this.detach_tw_ReferenceRequestTemplates));
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
            this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
            this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
		}

		/// <summary>
		/// Primary key column. Changing it on an entity the context already tracks alters its
		/// identity, so it is usually set only before the entity is first attached or inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MetaDataGroupID
		{
			get
			{
				return this._MetaDataGroupID;
			}
			set
			{
				// The inequality check makes assigning the current value a no-op. No events fire,
				// so the tracker does not treat the entity as modified.
				if ((this._MetaDataGroupID != value))
				{
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
				}
			}
		}
		
		/// <summary>
		/// The attribute declares NVarChar(100) and CanBeNull=false, but the setter checks neither
		/// null nor length; it only describes the column.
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
				// String != compares by ordinal value, so a title that differs only in letter case
				// still counts as a change and raises both events.
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		/// <summary>
		/// Bit column. Only a real flip between true and false raises notifications.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSystem", DbType="Bit NOT NULL")]
		public bool IsSystem
		{
			get
			{
				return this._IsSystem;
			}
			set
			{
				if ((this._IsSystem != value))
				{
					this.SendPropertyChanging();
					this._IsSystem = value;
					this.SendPropertyChanged("IsSystem");
				}
			}
		}
		
		/// <summary>
		/// Plain DateTime with no defaulting in the setter. A new entity keeps DateTime.MinValue
		/// until a caller assigns a value.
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
		/// Nullable column. The lifted != treats null versus any Guid as different and null versus
		/// null as equal, so clearing an already null value fires nothing.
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
		
		/// <summary>
		/// Nothing in this class updates Modified when other properties change; callers must set it
		/// themselves.
		/// </summary>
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
		
		/// <summary>
		/// Same nullable comparison rules as CreatedBy apply to this optional Guid column.
		/// </summary>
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
		/// Bit column stored as a plain flag; this class applies no filtering based on it.
		/// </summary>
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
		
		/// <summary>
		/// Association from this group's MetaDataGroupID to tw_Template.MetaDataGroupID. The setter
		/// calls Assign, which copies the given entities into the existing set, so the attach and
		/// detach callbacks run for the entities moved in or out.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Template", Storage="_tw_Templates", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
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

        /// <summary>
        /// Same shape as tw_Templates, for tw_InquiryTemplate rows keyed on their MetaDataGroupID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_InquiryTemplate", Storage="_tw_InquiryTemplates", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
        public EntitySet<tw_InquiryTemplate> tw_InquiryTemplates
		{
			get
			{
				return this._tw_InquiryTemplates;
			}
			set
			{
				this._tw_InquiryTemplates.Assign(value);
			}
		}

        /// <summary>
        /// Children whose MetaDataGroupID points here. Like the other sets, the getter returns the
        /// live set, so Add and Remove on it trigger the callbacks.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_MetaDataGroupItem", Storage="_tw_MetaDataGroupItems", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
        public EntitySet<tw_MetaDataGroupItem> tw_MetaDataGroupItems
		{
			get
			{
				return this._tw_MetaDataGroupItems;
			}
			set
			{
				this._tw_MetaDataGroupItems.Assign(value);
			}
		}

        /// <summary>
        /// Links to join rows through their ApplicationMetaDataGroupID column. Its callbacks set
        /// the child's tw_MetaDataGroup reference.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms", ThisKey="MetaDataGroupID", OtherKey="ApplicationMetaDataGroupID")]
        public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms
		{
			get
			{
				return this._tw_LeadEnrollmentConfigurationJoinPrograms;
			}
			set
			{
				this._tw_LeadEnrollmentConfigurationJoinPrograms.Assign(value);
			}
		}

        /// <summary>
        /// Links to join rows through InquiryMetaDataGroupID. Its callbacks use the child's
        /// tw_MetaDataGroup1 reference, so the numeric suffix must match on both sides.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram1", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms1", ThisKey="MetaDataGroupID", OtherKey="InquiryMetaDataGroupID")]
        public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms1
		{
			get
			{
				return this._tw_LeadEnrollmentConfigurationJoinPrograms1;
			}
			set
			{
				this._tw_LeadEnrollmentConfigurationJoinPrograms1.Assign(value);
			}
		}

        /// <summary>
        /// Links to join rows through LeadMetaDataGroupID, paired with the child's
        /// tw_MetaDataGroup2 reference.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram2", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms2", ThisKey="MetaDataGroupID", OtherKey="LeadMetaDataGroupID")]
        public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms2
		{
			get
			{
				return this._tw_LeadEnrollmentConfigurationJoinPrograms2;
			}
			set
			{
				this._tw_LeadEnrollmentConfigurationJoinPrograms2.Assign(value);
			}
		}

		/// <summary>
		/// Student rows whose MetaDataGroupID equals this key. Assign replaces the set's contents
		/// rather than the set object.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Student", Storage="_tw_Students", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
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

        /// <summary>
        /// Person rows keyed on MetaDataGroupID, kept in step by attach_tw_Persons and
        /// detach_tw_Persons.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Person", Storage="_tw_Persons", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
        public EntitySet<tw_Person> tw_Persons
		{
			get
			{
				return this._tw_Persons;
			}
			set
			{
				this._tw_Persons.Assign(value);
			}
		}

        /// <summary>
        /// Donation template rows keyed on MetaDataGroupID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
        public EntitySet<tw_DonationTemplate> tw_DonationTemplates
		{
			get
			{
				return this._tw_DonationTemplates;
			}
			set
			{
				this._tw_DonationTemplates.Assign(value);
			}
		}

        /// <summary>
        /// Reference request template rows keyed on MetaDataGroupID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_ReferenceRequestTemplate", Storage="_tw_ReferenceRequestTemplates", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
        public EntitySet<tw_ReferenceRequestTemplate> tw_ReferenceRequestTemplates
		{
			get
			{
				return this._tw_ReferenceRequestTemplates;
			}
			set
			{
				this._tw_ReferenceRequestTemplates.Assign(value);
			}
		}

        /// <summary>
        /// Donation rows keyed on MetaDataGroupID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Donation", Storage="_tw_Donations", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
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
        /// Recurring donation template rows keyed on MetaDataGroupID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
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

        /// <summary>
        /// Inquiry rows keyed on MetaDataGroupID, the last of the thirteen child collections.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Inquiry", Storage="_tw_Inquiries", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID")]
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
		
		/// <summary>
		/// Raised before a column value changes, and also before any child is attached to or
		/// detached from a set.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a column value changes, carrying that column's property name. Attach and
		/// detach never raise it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Copies nothing and checks no name; it only forwards the shared empty arguments when a
		/// handler is subscribed, so the call is cheap when nobody listens.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new arguments on each call so handlers receive the exact property name passed
		/// by the setter. Being virtual, a subclass can add behavior around the notification.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// Called by the tw_Templates set when an entity is added. Raising PropertyChanging first
        /// lets the tracker record this group before the relationship changes; the child's
        /// back-reference is then pointed at this instance.
        /// </summary>
        private void attach_tw_Templates(tw_Template entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        /// <summary>
        /// Called when an entity leaves tw_Templates. It clears the child's reference rather than
        /// deleting the child, so what happens to the orphaned row depends on the child's own
        /// mapping.
        /// </summary>
        private void detach_tw_Templates(tw_Template entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        /// <summary>
        /// The attach and detach pairs from here down repeat the template pattern; only the set and
        /// child type differ.
        /// </summary>
        private void attach_tw_InquiryTemplates(tw_InquiryTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_InquiryTemplates(tw_InquiryTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        private void attach_tw_MetaDataGroupItems(tw_MetaDataGroupItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_MetaDataGroupItems(tw_MetaDataGroupItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        /// <summary>
        /// Both this pair and the Application-keyed set use the child's unsuffixed tw_MetaDataGroup
        /// reference.
        /// </summary>
        private void attach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        /// <summary>
        /// Uses tw_MetaDataGroup1, matching the InquiryMetaDataGroupID association. Pointing this
        /// at the unsuffixed reference would bind the child through the wrong foreign key.
        /// </summary>
        private void attach_tw_LeadEnrollmentConfigurationJoinPrograms1(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup1 = this;
        }

        /// <summary>
        /// Clears only tw_MetaDataGroup1; the child's other two group references stay as they are.
        /// </summary>
        private void detach_tw_LeadEnrollmentConfigurationJoinPrograms1(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup1 = null;
        }

        /// <summary>
        /// Uses tw_MetaDataGroup2, matching the LeadMetaDataGroupID association.
        /// </summary>
        private void attach_tw_LeadEnrollmentConfigurationJoinPrograms2(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup2 = this;
        }

        /// <summary>
        /// Clears only tw_MetaDataGroup2, leaving the Application and Inquiry links of the same
        /// join row untouched.
        /// </summary>
        private void detach_tw_LeadEnrollmentConfigurationJoinPrograms2(tw_LeadEnrollmentConfigurationJoinProgram entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup2 = null;
        }

        /// <summary>
        /// Same attach pattern for students: notify this group, then set the student's group
        /// reference to this instance.
        /// </summary>
        private void attach_tw_Students(tw_Student entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_Students(tw_Student entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        private void attach_tw_Persons(tw_Person entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        /// <summary>
        /// Detaching a person only nulls its group reference; the person stays in memory and in any
        /// other sets it belongs to.
        /// </summary>
        private void detach_tw_Persons(tw_Person entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        private void attach_tw_ReferenceRequestTemplates(tw_ReferenceRequestTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_ReferenceRequestTemplates(tw_ReferenceRequestTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        /// <summary>
        /// Attach callback for donations, reached through tw_Donations.Add or through Assign in the
        /// tw_Donations setter.
        /// </summary>
        private void attach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

        /// <summary>
        /// Attach callback for inquiries, the final pair; it raises PropertyChanging on this group
        /// before setting the back-reference.
        /// </summary>
        private void attach_tw_Inquiries(tw_Inquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = this;
        }

        /// <summary>
        /// Clearing the inquiry's reference here is what keeps the child's side consistent after it
        /// is removed from tw_Inquiries.
        /// </summary>
        private void detach_tw_Inquiries(tw_Inquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_MetaDataGroup = null;
        }

	}
}
