namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Template")]
	public partial class tw_Template : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TemplateID;
		
		private System.Nullable<System.Guid> _MetaDataGroupID;
		
		private System.Nullable<int> _TemplateSystemClassID;
		
		private System.Nullable<System.Guid> _DatasourceID;
		
		private string _Title;
		
		private string _TemplateText;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_Resource> _tw_Resources;
		
		private EntitySet<tw_Email> _tw_Emails;
		
		private EntitySet<tw_InquiryTemplate> _tw_InquiryTemplates;
		
		private EntitySet<tw_InquiryTemplate> _tw_InquiryTemplates1;
		
		private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates1;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates2;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates3;
		
		private EntitySet<tw_Occurrence> _tw_Occurrences;
		
		private EntitySet<tw_Event> _tw_Events;
		
		private EntitySet<tw_Invoice> _tw_Invoices;
		
		private EntitySet<tw_Invoice> _tw_Invoices1;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTemplateIDChanging(System.Guid value);
    partial void OnTemplateIDChanged();
    partial void OnMetaDataGroupIDChanging(System.Nullable<System.Guid> value);
    partial void OnMetaDataGroupIDChanged();
    partial void OnTemplateSystemClassIDChanging(System.Nullable<int> value);
    partial void OnTemplateSystemClassIDChanged();
    partial void OnDatasourceIDChanging(System.Nullable<System.Guid> value);
    partial void OnDatasourceIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnTemplateTextChanging(string value);
    partial void OnTemplateTextChanged();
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
    #endregion
		
		public tw_Template()
		{
			this._tw_Resources = new EntitySet<tw_Resource>(new Action<tw_Resource>(this.attach_tw_Resources), new Action<tw_Resource>(this.detach_tw_Resources));
			this._tw_Emails = new EntitySet<tw_Email>(new Action<tw_Email>(this.attach_tw_Emails), new Action<tw_Email>(this.detach_tw_Emails));
			this._tw_InquiryTemplates = new EntitySet<tw_InquiryTemplate>(new Action<tw_InquiryTemplate>(this.attach_tw_InquiryTemplates), new Action<tw_InquiryTemplate>(this.detach_tw_InquiryTemplates));
			this._tw_InquiryTemplates1 = new EntitySet<tw_InquiryTemplate>(new Action<tw_InquiryTemplate>(this.attach_tw_InquiryTemplates1), new Action<tw_InquiryTemplate>(this.detach_tw_InquiryTemplates1));
			this._tw_LeadEnrollmentConfigurationJoinPrograms = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms));
			this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
			this._tw_DonationTemplates1 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates1), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates1));
			this._tw_DonationTemplates2 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates2), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates2));
			this._tw_DonationTemplates3 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates3), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates3));
			this._tw_Occurrences = new EntitySet<tw_Occurrence>(new Action<tw_Occurrence>(this.attach_tw_Occurrences), new Action<tw_Occurrence>(this.detach_tw_Occurrences));
			this._tw_Events = new EntitySet<tw_Event>(new Action<tw_Event>(this.attach_tw_Events), new Action<tw_Event>(this.detach_tw_Events));
			this._tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices), new Action<tw_Invoice>(this.detach_tw_Invoices));
			this._tw_Invoices1 = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices1), new Action<tw_Invoice>(this.detach_tw_Invoices1));
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TemplateID
		{
			get
			{
				return this._TemplateID;
			}
			set
			{
				if ((this._TemplateID != value))
				{
					this.OnTemplateIDChanging(value);
					this.SendPropertyChanging();
					this._TemplateID = value;
					this.SendPropertyChanged("TemplateID");
					this.OnTemplateIDChanged();
				}
			}
		}
		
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
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMetaDataGroupIDChanging(value);
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
					this.OnMetaDataGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateSystemClassID", DbType="Int")]
		public System.Nullable<int> TemplateSystemClassID
		{
			get
			{
				return this._TemplateSystemClassID;
			}
			set
			{
				if ((this._TemplateSystemClassID != value))
				{
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTemplateSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._TemplateSystemClassID = value;
					this.SendPropertyChanged("TemplateSystemClassID");
					this.OnTemplateSystemClassIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatasourceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DatasourceID
		{
			get
			{
				return this._DatasourceID;
			}
			set
			{
				if ((this._DatasourceID != value))
				{
					this.OnDatasourceIDChanging(value);
					this.SendPropertyChanging();
					this._DatasourceID = value;
					this.SendPropertyChanged("DatasourceID");
					this.OnDatasourceIDChanged();
				}
			}
		}
		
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateText", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TemplateText
		{
			get
			{
				return this._TemplateText;
			}
			set
			{
				if ((this._TemplateText != value))
				{
					this.OnTemplateTextChanging(value);
					this.SendPropertyChanging();
					this._TemplateText = value;
					this.SendPropertyChanged("TemplateText");
					this.OnTemplateTextChanged();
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Resource", Storage="_tw_Resources", ThisKey="TemplateID", OtherKey="TemplateID")]
		public EntitySet<tw_Resource> tw_Resources
		{
			get
			{
				return this._tw_Resources;
			}
			set
			{
				this._tw_Resources.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Email", Storage="_tw_Emails", ThisKey="TemplateID", OtherKey="TemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_InquiryTemplate", Storage="_tw_InquiryTemplates", ThisKey="TemplateID", OtherKey="IntroTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_InquiryTemplate1", Storage="_tw_InquiryTemplates1", ThisKey="TemplateID", OtherKey="SuccessTemplateID")]
		public EntitySet<tw_InquiryTemplate> tw_InquiryTemplates1
		{
			get
			{
				return this._tw_InquiryTemplates1;
			}
			set
			{
				this._tw_InquiryTemplates1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms", ThisKey="TemplateID", OtherKey="SuccessTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="TemplateID", OtherKey="OneTimeGiftSuccessTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate1", Storage="_tw_DonationTemplates1", ThisKey="TemplateID", OtherKey="PaymentMadeAgainstPledgeSuccessTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates1
		{
			get
			{
				return this._tw_DonationTemplates1;
			}
			set
			{
				this._tw_DonationTemplates1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate2", Storage="_tw_DonationTemplates2", ThisKey="TemplateID", OtherKey="PledgeSuccessTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates2
		{
			get
			{
				return this._tw_DonationTemplates2;
			}
			set
			{
				this._tw_DonationTemplates2.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate3", Storage="_tw_DonationTemplates3", ThisKey="TemplateID", OtherKey="RecurGiftSuccessTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates3
		{
			get
			{
				return this._tw_DonationTemplates3;
			}
			set
			{
				this._tw_DonationTemplates3.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Occurrence", Storage="_tw_Occurrences", ThisKey="TemplateID", OtherKey="TemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Event", Storage="_tw_Events", ThisKey="TemplateID", OtherKey="TemplateID")]
		public EntitySet<tw_Event> tw_Events
		{
			get
			{
				return this._tw_Events;
			}
			set
			{
				this._tw_Events.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Invoice", Storage="_tw_Invoices", ThisKey="TemplateID", OtherKey="StatementTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Invoice1", Storage="_tw_Invoices1", ThisKey="TemplateID", OtherKey="InvoiceTemplateID")]
		public EntitySet<tw_Invoice> tw_Invoices1
		{
			get
			{
				return this._tw_Invoices1;
			}
			set
			{
				this._tw_Invoices1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Template", Storage="_tw_SystemClass", ThisKey="TemplateSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass.Entity = null;
						previousValue.tw_Templates.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Templates.Add(this);
						this._TemplateSystemClassID = value.SystemClassID;
					}
					else
					{
						this._TemplateSystemClassID = default(Nullable<int>);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Template", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_Templates.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Templates.Add(this);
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
		
		private void attach_tw_Resources(tw_Resource entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_Resources(tw_Resource entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_Emails(tw_Email entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_Emails(tw_Email entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_InquiryTemplates1(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = this;
		}
		
		private void detach_tw_InquiryTemplates1(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = null;
		}
		
		private void attach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_DonationTemplates1(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = this;
		}
		
		private void detach_tw_DonationTemplates1(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = null;
		}
		
		private void attach_tw_DonationTemplates2(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template2 = this;
		}
		
		private void detach_tw_DonationTemplates2(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template2 = null;
		}
		
		private void attach_tw_DonationTemplates3(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template3 = this;
		}
		
		private void detach_tw_DonationTemplates3(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template3 = null;
		}
		
		private void attach_tw_Occurrences(tw_Occurrence entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_Occurrences(tw_Occurrence entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_Events(tw_Event entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_Events(tw_Event entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = this;
		}
		
		private void detach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template = null;
		}
		
		private void attach_tw_Invoices1(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = this;
		}
		
		private void detach_tw_Invoices1(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Template1 = null;
		}
	}
}
#pragma warning restore 1591
