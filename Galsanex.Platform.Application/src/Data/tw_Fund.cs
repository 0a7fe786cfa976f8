/*
 * Maps a row of dbo.tw_Fund to a LINQ to SQL entity: title, code, goal amount, active and public
 * flags, audit columns and an optional link to a donation campaign. Column setters skip equal
 * values. Otherwise they run the changing hook, the shared changing event, the write, the changed
 * event and the changed hook, in that order. Three child collections (donation templates,
 * donations, recurring templates) point added children back at this fund through attach callbacks.
 * The tw_DonationCampaign setter keeps the campaign's tw_Funds collection and DonationCampaignID
 * in step.
 */
namespace Galsanex.Platform.Application.Data
{
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Fund")]
	public partial class tw_Fund : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every tw_Fund. The empty property name tells listeners only that some member
		/// of the object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FundID;
		
		private string _Title;
		
		private string _Code;
		
		private decimal _GoalAmount;
		
		private bool _Active;
		
		private bool _IsPublic;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Key of the linked campaign, or null when the fund has none. The tw_DonationCampaign
		/// setter keeps it equal to the campaign's DonationCampaignID.
		/// </summary>
		private System.Nullable<System.Guid> _DonationCampaignID;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;
		
		private EntitySet<tw_Donation> _tw_Donations;
		
		private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;
		
		/// <summary>
		/// Starts empty and unloaded. Once it is loaded or assigned, DonationCampaignID can only
		/// change through this reference.
		/// </summary>
		private EntityRef<tw_DonationCampaign> _tw_DonationCampaign;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// A Changing hook receives the proposed value while the field still holds the old one.
		/// Calls to a hook with no implementing part are removed by the compiler.
		/// </summary>
		partial void OnCreated();
		partial void OnFundIDChanging(System.Guid value);
		partial void OnFundIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnCodeChanging(string value);
		partial void OnCodeChanged();
		partial void OnGoalAmountChanging(decimal value);
		partial void OnGoalAmountChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnIsPublicChanging(bool value);
		partial void OnIsPublicChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnDonationCampaignIDChanging(System.Nullable<System.Guid> value);
		partial void OnDonationCampaignIDChanged();
		#endregion
		
		/// <summary>
		/// Wires each collection to this fund's attach and detach callbacks and leaves the campaign
		/// reference empty before calling OnCreated.
		/// </summary>
		public tw_Fund()
		{
			this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
			this._tw_DonationCampaign = default(EntityRef<tw_DonationCampaign>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key. Reassigning the current Guid raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FundID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FundID
		{
			get
			{
				return this._FundID;
			}
			set
			{
				if ((this._FundID != value))
				{
					this.OnFundIDChanging(value);
					this.SendPropertyChanging();
					this._FundID = value;
					this.SendPropertyChanged("FundID");
					this.OnFundIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Title and Code are required by the mapping (NOT NULL, 100 and 50 characters), but the
		/// setters accept any string. Assigning an equal string raises no events.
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Code", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				if ((this._Code != value))
				{
					this.OnCodeChanging(value);
					this.SendPropertyChanging();
					this._Code = value;
					this.SendPropertyChanged("Code");
					this.OnCodeChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps to SQL Server money. The setter places no range or sign check on the amount.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GoalAmount", DbType="Money NOT NULL")]
		public decimal GoalAmount
		{
			get
			{
				return this._GoalAmount;
			}
			set
			{
				if ((this._GoalAmount != value))
				{
					this.OnGoalAmountChanging(value);
					this.SendPropertyChanging();
					this._GoalAmount = value;
					this.SendPropertyChanged("GoalAmount");
					this.OnGoalAmountChanged();
				}
			}
		}
		
		/// <summary>
		/// Active and IsPublic are separate bit columns, and both start false on a new object.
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPublic", DbType="Bit NOT NULL")]
		public bool IsPublic
		{
			get
			{
				return this._IsPublic;
			}
			set
			{
				if ((this._IsPublic != value))
				{
					this.OnIsPublicChanging(value);
					this.SendPropertyChanging();
					this._IsPublic = value;
					this.SendPropertyChanged("IsPublic");
					this.OnIsPublicChanged();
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
					// After the campaign reference is loaded or assigned, setting this key
					// directly throws; set tw_DonationCampaign instead.
					if (this._tw_DonationCampaign.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDonationCampaignIDChanging(value);
					this.SendPropertyChanging();
					this._DonationCampaignID = value;
					this.SendPropertyChanged("DonationCampaignID");
					this.OnDonationCampaignIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Each of the three sets links FundID here to FundID on its children. Assign replaces the
		/// contents while the set object and its callbacks stay the same.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="FundID", OtherKey="FundID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_Donation", Storage="_tw_Donations", ThisKey="FundID", OtherKey="FundID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="FundID", OtherKey="FundID")]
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
		/// Many-to-one link: DonationCampaignID here matches DonationCampaignID on the campaign,
		/// and this side holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_Fund", Storage="_tw_DonationCampaign", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID", IsForeignKey=true)]
		public tw_DonationCampaign tw_DonationCampaign
		{
			get
			{
				return this._tw_DonationCampaign.Entity;
			}
			set
			{
				tw_DonationCampaign previousValue = this._tw_DonationCampaign.Entity;
				// Also proceeds when the value is unchanged but the reference was never loaded or
				// assigned. Assigning null to a new fund therefore marks the reference assigned
				// and nulls the key.
				if (((previousValue != value) 
							|| (this._tw_DonationCampaign.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the entity first means a callback from the old campaign's
						// Remove that sets this reference to null finds it already null and
						// assigned, and returns at once.
						this._tw_DonationCampaign.Entity = null;
						previousValue.tw_Funds.Remove(this);
					}
					this._tw_DonationCampaign.Entity = value;
					if ((value != null))
					{
						// Adding to the new campaign's tw_Funds may call back here with the same
						// campaign. Entity already holds it, so that call changes nothing.
						value.tw_Funds.Add(this);
						// Writes the field, bypassing the DonationCampaignID setter, which would
						// now throw. Its hooks and change event do not run. Example: linking a
						// campaign whose key is K sets DonationCampaignID to K; unlinking sets it
						// to null.
						this._DonationCampaignID = value.DonationCampaignID;
					}
					else
					{
						this._DonationCampaignID = default(Nullable<System.Guid>);
					}
					// Only "tw_DonationCampaign" is reported; no separate event names
					// DonationCampaignID.
					this.SendPropertyChanged("tw_DonationCampaign");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field write, reference change and collection callback. It does
		/// nothing when no handler is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh arguments per call, since each carries the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Model Specific Extensions
		#endregion
		
		/// <summary>
		/// Runs when a template is added to tw_DonationTemplates. This fund is flagged as changing,
		/// then the template is pointed back at this fund so both sides agree.
		/// </summary>
		private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = this;
		}
		
		/// <summary>
		/// Runs when a template leaves the set; clearing its tw_Fund reference unlinks it from this
		/// fund.
		/// </summary>
		private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = null;
		}
		
		/// <summary>
		/// Donations and recurring templates use the same attach and detach pattern as donation
		/// templates.
		/// </summary>
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = this;
		}
		
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = null;
		}
		
		private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = this;
		}
		
		private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Fund = null;
		}
	}
}
#pragma warning restore 1591
