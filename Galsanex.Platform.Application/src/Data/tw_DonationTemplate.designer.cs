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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationTemplate")]
	public class tw_DonationTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _DonationTemplateID;

		private string _Title;

		private string _Description;

		private System.Nullable<System.Guid> _DonationCampaignID;

		private System.Nullable<System.Guid> _FundID;

		private System.Nullable<System.Guid> _DonationAppealID;

		private System.Nullable<System.Guid> _OneTimeGiftSuccessTemplateID;

		private System.Nullable<System.Guid> _PledgeSuccessTemplateID;

		private System.Nullable<System.Guid> _RecurGiftSuccessTemplateID;

		private System.Nullable<System.Guid> _PaymentMadeAgainstPledgeSuccessTemplateID;

		private System.Nullable<System.Guid> _OneTimeGiftConfirmationEmailTemplateID;

		private System.Nullable<System.Guid> _PledgeCreatedConfirmationEmailTemplateID;

		private System.Nullable<System.Guid> _PledgePaymentMadeConfirmationEmailTemplateID;

		private System.Nullable<System.Guid> _RecurGiftCreatedConfirmationEmailTemplateID;

		private System.Nullable<System.Guid> _RecurGiftPaymentMadeConfirmationEmailTemplateID;

		private System.Nullable<System.Guid> _MetaDataGroupID;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private EntitySet<tw_DonationTemplateGivingLevel> _tw_DonationTemplateGivingLevels;

		private EntitySet<tw_Donation> _tw_Donations;

		private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;

		private EntityRef<tw_ConfirmationEmailTemplate> _tw_ConfirmationEmailTemplate;

		private EntityRef<tw_ConfirmationEmailTemplate> _tw_ConfirmationEmailTemplate1;

		private EntityRef<tw_ConfirmationEmailTemplate> _tw_ConfirmationEmailTemplate2;

		private EntityRef<tw_ConfirmationEmailTemplate> _tw_ConfirmationEmailTemplate3;

		private EntityRef<tw_ConfirmationEmailTemplate> _tw_ConfirmationEmailTemplate4;

		private EntityRef<tw_DonationAppeal> _tw_DonationAppeal;

		private EntityRef<tw_DonationCampaign> _tw_DonationCampaign;

		private EntityRef<tw_Fund> _tw_Fund;

		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

		private EntityRef<tw_Template> _tw_Template;

		private EntityRef<tw_Template> _tw_Template1;

		private EntityRef<tw_Template> _tw_Template2;

		private EntityRef<tw_Template> _tw_Template3;

		public tw_DonationTemplate()
		{
			this._tw_DonationTemplateGivingLevels = new EntitySet<tw_DonationTemplateGivingLevel>(new Action<tw_DonationTemplateGivingLevel>(this.attach_tw_DonationTemplateGivingLevels), new Action<tw_DonationTemplateGivingLevel>(this.detach_tw_DonationTemplateGivingLevels));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
			this._tw_ConfirmationEmailTemplate = default(EntityRef<tw_ConfirmationEmailTemplate>);
			this._tw_ConfirmationEmailTemplate1 = default(EntityRef<tw_ConfirmationEmailTemplate>);
			this._tw_ConfirmationEmailTemplate2 = default(EntityRef<tw_ConfirmationEmailTemplate>);
			this._tw_ConfirmationEmailTemplate3 = default(EntityRef<tw_ConfirmationEmailTemplate>);
			this._tw_ConfirmationEmailTemplate4 = default(EntityRef<tw_ConfirmationEmailTemplate>);
			this._tw_DonationAppeal = default(EntityRef<tw_DonationAppeal>);
			this._tw_DonationCampaign = default(EntityRef<tw_DonationCampaign>);
			this._tw_Fund = default(EntityRef<tw_Fund>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_Template = default(EntityRef<tw_Template>);
			this._tw_Template1 = default(EntityRef<tw_Template>);
			this._tw_Template2 = default(EntityRef<tw_Template>);
			this._tw_Template3 = default(EntityRef<tw_Template>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DonationTemplateID
		{
			get
			{
				return this._DonationTemplateID;
			}
			set
			{
				if ((this._DonationTemplateID != value))
				{
					this.SendPropertyChanging();
					this._DonationTemplateID = value;
					this.SendPropertyChanged("DonationTemplateID");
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
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationCampaignID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationCampaignID
		{
			get
			{
				return this._DonationCampaignID;
			}
			set
			{
				if ((this._DonationCampaignID != value))
				{
					if (this._tw_DonationCampaign.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationCampaignID = value;
					this.SendPropertyChanged("DonationCampaignID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FundID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> FundID
		{
			get
			{
				return this._FundID;
			}
			set
			{
				if ((this._FundID != value))
				{
					if (this._tw_Fund.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FundID = value;
					this.SendPropertyChanged("FundID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationAppealID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationAppealID
		{
			get
			{
				return this._DonationAppealID;
			}
			set
			{
				if ((this._DonationAppealID != value))
				{
					if (this._tw_DonationAppeal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationAppealID = value;
					this.SendPropertyChanged("DonationAppealID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OneTimeGiftSuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OneTimeGiftSuccessTemplateID
		{
			get
			{
				return this._OneTimeGiftSuccessTemplateID;
			}
			set
			{
				if ((this._OneTimeGiftSuccessTemplateID != value))
				{
					if (this._tw_Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OneTimeGiftSuccessTemplateID = value;
					this.SendPropertyChanged("OneTimeGiftSuccessTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeSuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PledgeSuccessTemplateID
		{
			get
			{
				return this._PledgeSuccessTemplateID;
			}
			set
			{
				if ((this._PledgeSuccessTemplateID != value))
				{
					if (this._tw_Template2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PledgeSuccessTemplateID = value;
					this.SendPropertyChanged("PledgeSuccessTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurGiftSuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RecurGiftSuccessTemplateID
		{
			get
			{
				return this._RecurGiftSuccessTemplateID;
			}
			set
			{
				if ((this._RecurGiftSuccessTemplateID != value))
				{
					if (this._tw_Template3.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecurGiftSuccessTemplateID = value;
					this.SendPropertyChanged("RecurGiftSuccessTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentMadeAgainstPledgeSuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PaymentMadeAgainstPledgeSuccessTemplateID
		{
			get
			{
				return this._PaymentMadeAgainstPledgeSuccessTemplateID;
			}
			set
			{
				if ((this._PaymentMadeAgainstPledgeSuccessTemplateID != value))
				{
					if (this._tw_Template1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaymentMadeAgainstPledgeSuccessTemplateID = value;
					this.SendPropertyChanged("PaymentMadeAgainstPledgeSuccessTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OneTimeGiftConfirmationEmailTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OneTimeGiftConfirmationEmailTemplateID
		{
			get
			{
				return this._OneTimeGiftConfirmationEmailTemplateID;
			}
			set
			{
				if ((this._OneTimeGiftConfirmationEmailTemplateID != value))
				{
					if (this._tw_ConfirmationEmailTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OneTimeGiftConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("OneTimeGiftConfirmationEmailTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeCreatedConfirmationEmailTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PledgeCreatedConfirmationEmailTemplateID
		{
			get
			{
				return this._PledgeCreatedConfirmationEmailTemplateID;
			}
			set
			{
				if ((this._PledgeCreatedConfirmationEmailTemplateID != value))
				{
					if (this._tw_ConfirmationEmailTemplate1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PledgeCreatedConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("PledgeCreatedConfirmationEmailTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgePaymentMadeConfirmationEmailTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PledgePaymentMadeConfirmationEmailTemplateID
		{
			get
			{
				return this._PledgePaymentMadeConfirmationEmailTemplateID;
			}
			set
			{
				if ((this._PledgePaymentMadeConfirmationEmailTemplateID != value))
				{
					if (this._tw_ConfirmationEmailTemplate2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PledgePaymentMadeConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("PledgePaymentMadeConfirmationEmailTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurGiftCreatedConfirmationEmailTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RecurGiftCreatedConfirmationEmailTemplateID
		{
			get
			{
				return this._RecurGiftCreatedConfirmationEmailTemplateID;
			}
			set
			{
				if ((this._RecurGiftCreatedConfirmationEmailTemplateID != value))
				{
					if (this._tw_ConfirmationEmailTemplate3.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecurGiftCreatedConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("RecurGiftCreatedConfirmationEmailTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurGiftPaymentMadeConfirmationEmailTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RecurGiftPaymentMadeConfirmationEmailTemplateID
		{
			get
			{
				return this._RecurGiftPaymentMadeConfirmationEmailTemplateID;
			}
			set
			{
				if ((this._RecurGiftPaymentMadeConfirmationEmailTemplateID != value))
				{
					if (this._tw_ConfirmationEmailTemplate4.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecurGiftPaymentMadeConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("RecurGiftPaymentMadeConfirmationEmailTemplateID");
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
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_DonationTemplateGivingLevel", Storage="_tw_DonationTemplateGivingLevels", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID")]
		public EntitySet<tw_DonationTemplateGivingLevel> tw_DonationTemplateGivingLevels
		{
			get
			{
				return this._tw_DonationTemplateGivingLevels;
			}
			set
			{
				this._tw_DonationTemplateGivingLevels.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_Donation", Storage="_tw_Donations", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate", Storage="_tw_ConfirmationEmailTemplate", ThisKey="OneTimeGiftConfirmationEmailTemplateID", OtherKey="ConfirmationEmailTemplateID", IsForeignKey=true)]
		public tw_ConfirmationEmailTemplate tw_ConfirmationEmailTemplate
		{
			get
			{
				return this._tw_ConfirmationEmailTemplate.Entity;
			}
			set
			{
				tw_ConfirmationEmailTemplate previousValue = this._tw_ConfirmationEmailTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_ConfirmationEmailTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ConfirmationEmailTemplate.Entity = null;
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_ConfirmationEmailTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
						this._OneTimeGiftConfirmationEmailTemplateID = value.ConfirmationEmailTemplateID;
					}
					else
					{
						this._OneTimeGiftConfirmationEmailTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ConfirmationEmailTemplate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate1", Storage="_tw_ConfirmationEmailTemplate1", ThisKey="PledgeCreatedConfirmationEmailTemplateID", OtherKey="ConfirmationEmailTemplateID", IsForeignKey=true)]
		public tw_ConfirmationEmailTemplate tw_ConfirmationEmailTemplate1
		{
			get
			{
				return this._tw_ConfirmationEmailTemplate1.Entity;
			}
			set
			{
				tw_ConfirmationEmailTemplate previousValue = this._tw_ConfirmationEmailTemplate1.Entity;
				if (((previousValue != value) 
							|| (this._tw_ConfirmationEmailTemplate1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ConfirmationEmailTemplate1.Entity = null;
						previousValue.tw_DonationTemplates1.Remove(this);
					}
					this._tw_ConfirmationEmailTemplate1.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates1.Add(this);
						this._PledgeCreatedConfirmationEmailTemplateID = value.ConfirmationEmailTemplateID;
					}
					else
					{
						this._PledgeCreatedConfirmationEmailTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ConfirmationEmailTemplate1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate2", Storage="_tw_ConfirmationEmailTemplate2", ThisKey="PledgePaymentMadeConfirmationEmailTemplateID", OtherKey="ConfirmationEmailTemplateID", IsForeignKey=true)]
		public tw_ConfirmationEmailTemplate tw_ConfirmationEmailTemplate2
		{
			get
			{
				return this._tw_ConfirmationEmailTemplate2.Entity;
			}
			set
			{
				tw_ConfirmationEmailTemplate previousValue = this._tw_ConfirmationEmailTemplate2.Entity;
				if (((previousValue != value) 
							|| (this._tw_ConfirmationEmailTemplate2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ConfirmationEmailTemplate2.Entity = null;
						previousValue.tw_DonationTemplates2.Remove(this);
					}
					this._tw_ConfirmationEmailTemplate2.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates2.Add(this);
						this._PledgePaymentMadeConfirmationEmailTemplateID = value.ConfirmationEmailTemplateID;
					}
					else
					{
						this._PledgePaymentMadeConfirmationEmailTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ConfirmationEmailTemplate2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate3", Storage="_tw_ConfirmationEmailTemplate3", ThisKey="RecurGiftCreatedConfirmationEmailTemplateID", OtherKey="ConfirmationEmailTemplateID", IsForeignKey=true)]
		public tw_ConfirmationEmailTemplate tw_ConfirmationEmailTemplate3
		{
			get
			{
				return this._tw_ConfirmationEmailTemplate3.Entity;
			}
			set
			{
				tw_ConfirmationEmailTemplate previousValue = this._tw_ConfirmationEmailTemplate3.Entity;
				if (((previousValue != value) 
							|| (this._tw_ConfirmationEmailTemplate3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ConfirmationEmailTemplate3.Entity = null;
						previousValue.tw_DonationTemplates3.Remove(this);
					}
					this._tw_ConfirmationEmailTemplate3.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates3.Add(this);
						this._RecurGiftCreatedConfirmationEmailTemplateID = value.ConfirmationEmailTemplateID;
					}
					else
					{
						this._RecurGiftCreatedConfirmationEmailTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ConfirmationEmailTemplate3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate4", Storage="_tw_ConfirmationEmailTemplate4", ThisKey="RecurGiftPaymentMadeConfirmationEmailTemplateID", OtherKey="ConfirmationEmailTemplateID", IsForeignKey=true)]
		public tw_ConfirmationEmailTemplate tw_ConfirmationEmailTemplate4
		{
			get
			{
				return this._tw_ConfirmationEmailTemplate4.Entity;
			}
			set
			{
				tw_ConfirmationEmailTemplate previousValue = this._tw_ConfirmationEmailTemplate4.Entity;
				if (((previousValue != value) 
							|| (this._tw_ConfirmationEmailTemplate4.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ConfirmationEmailTemplate4.Entity = null;
						previousValue.tw_DonationTemplates4.Remove(this);
					}
					this._tw_ConfirmationEmailTemplate4.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates4.Add(this);
						this._RecurGiftPaymentMadeConfirmationEmailTemplateID = value.ConfirmationEmailTemplateID;
					}
					else
					{
						this._RecurGiftPaymentMadeConfirmationEmailTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ConfirmationEmailTemplate4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_DonationTemplate", Storage="_tw_DonationAppeal", ThisKey="DonationAppealID", OtherKey="DonationAppealID", IsForeignKey=true)]
		public tw_DonationAppeal tw_DonationAppeal
		{
			get
			{
				return this._tw_DonationAppeal.Entity;
			}
			set
			{
				tw_DonationAppeal previousValue = this._tw_DonationAppeal.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationAppeal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationAppeal.Entity = null;
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_DonationAppeal.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
						this._DonationAppealID = value.DonationAppealID;
					}
					else
					{
						this._DonationAppealID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationAppeal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_DonationTemplate", Storage="_tw_DonationCampaign", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID", IsForeignKey=true)]
		public tw_DonationCampaign tw_DonationCampaign
		{
			get
			{
				return this._tw_DonationCampaign.Entity;
			}
			set
			{
				tw_DonationCampaign previousValue = this._tw_DonationCampaign.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationCampaign.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationCampaign.Entity = null;
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_DonationCampaign.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
						this._DonationCampaignID = value.DonationCampaignID;
					}
					else
					{
						this._DonationCampaignID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationCampaign");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_DonationTemplate", Storage="_tw_Fund", ThisKey="FundID", OtherKey="FundID", IsForeignKey=true)]
		public tw_Fund tw_Fund
		{
			get
			{
				return this._tw_Fund.Entity;
			}
			set
			{
				tw_Fund previousValue = this._tw_Fund.Entity;
				if (((previousValue != value) 
							|| (this._tw_Fund.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Fund.Entity = null;
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_Fund.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
						this._FundID = value.FundID;
					}
					else
					{
						this._FundID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Fund");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_DonationTemplate", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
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
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate", Storage="_tw_Template", ThisKey="OneTimeGiftSuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template
		{
			get
			{
				return this._tw_Template.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template.Entity = null;
						previousValue.tw_DonationTemplates.Remove(this);
					}
					this._tw_Template.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates.Add(this);
						this._OneTimeGiftSuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._OneTimeGiftSuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate1", Storage="_tw_Template1", ThisKey="PaymentMadeAgainstPledgeSuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template1
		{
			get
			{
				return this._tw_Template1.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template1.Entity = null;
						previousValue.tw_DonationTemplates1.Remove(this);
					}
					this._tw_Template1.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates1.Add(this);
						this._PaymentMadeAgainstPledgeSuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._PaymentMadeAgainstPledgeSuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate2", Storage="_tw_Template2", ThisKey="PledgeSuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template2
		{
			get
			{
				return this._tw_Template2.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template2.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template2.Entity = null;
						previousValue.tw_DonationTemplates2.Remove(this);
					}
					this._tw_Template2.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates2.Add(this);
						this._PledgeSuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._PledgeSuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_DonationTemplate3", Storage="_tw_Template3", ThisKey="RecurGiftSuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template3
		{
			get
			{
				return this._tw_Template3.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template3.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template3.Entity = null;
						previousValue.tw_DonationTemplates3.Remove(this);
					}
					this._tw_Template3.Entity = value;
					if ((value != null))
					{
						value.tw_DonationTemplates3.Add(this);
						this._RecurGiftSuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._RecurGiftSuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template3");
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

		private void attach_tw_DonationTemplateGivingLevels(tw_DonationTemplateGivingLevel entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = this;
		}

		private void detach_tw_DonationTemplateGivingLevels(tw_DonationTemplateGivingLevel entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = null;
		}

		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = this;
		}

		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = null;
		}

		private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = this;
		}

		private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationTemplate = null;
		}
	}
}
#pragma warning restore 1591
