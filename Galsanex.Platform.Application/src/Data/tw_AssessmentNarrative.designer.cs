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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="public.tw_AssessmentNarrative")]
	public partial class tw_AssessmentNarrative : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AssessmentNarrativeID;
		
		private System.Guid _RegistrationJoinAssessmentPeriodID;
		
		private string _NarrativeText;
		
		private System.Guid _AssessmentNarrativeTypeID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_PersonFeedback> _tw_PersonFeedbacks;
		
		private EntityRef<tw_AssessmentNarrativeType> _tw_AssessmentNarrativeType;
		
		private EntityRef<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriod;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAssessmentNarrativeIDChanging(System.Guid value);
    partial void OnAssessmentNarrativeIDChanged();
    partial void OnRegistrationJoinAssessmentPeriodIDChanging(System.Guid value);
    partial void OnRegistrationJoinAssessmentPeriodIDChanged();
    partial void OnNarrativeTextChanging(string value);
    partial void OnNarrativeTextChanged();
    partial void OnAssessmentNarrativeTypeIDChanging(System.Guid value);
    partial void OnAssessmentNarrativeTypeIDChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_AssessmentNarrative()
		{
			this._tw_PersonFeedbacks = new EntitySet<tw_PersonFeedback>(new Action<tw_PersonFeedback>(this.attach_tw_PersonFeedbacks), new Action<tw_PersonFeedback>(this.detach_tw_PersonFeedbacks));
			this._tw_AssessmentNarrativeType = default(EntityRef<tw_AssessmentNarrativeType>);
			this._tw_RegistrationJoinAssessmentPeriod = default(EntityRef<tw_RegistrationJoinAssessmentPeriod>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentNarrativeID", AutoSync=AutoSync.OnInsert, DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AssessmentNarrativeID
		{
			get
			{
				return this._AssessmentNarrativeID;
			}
			set
			{
				if ((this._AssessmentNarrativeID != value))
				{
					this.OnAssessmentNarrativeIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentNarrativeID = value;
					this.SendPropertyChanged("AssessmentNarrativeID");
					this.OnAssessmentNarrativeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationJoinAssessmentPeriodID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid RegistrationJoinAssessmentPeriodID
		{
			get
			{
				return this._RegistrationJoinAssessmentPeriodID;
			}
			set
			{
				if ((this._RegistrationJoinAssessmentPeriodID != value))
				{
					if (this._tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnRegistrationJoinAssessmentPeriodIDChanging(value);
					this.SendPropertyChanging();
					this._RegistrationJoinAssessmentPeriodID = value;
					this.SendPropertyChanged("RegistrationJoinAssessmentPeriodID");
					this.OnRegistrationJoinAssessmentPeriodIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NarrativeText", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string NarrativeText
		{
			get
			{
				return this._NarrativeText;
			}
			set
			{
				if ((this._NarrativeText != value))
				{
					this.OnNarrativeTextChanging(value);
					this.SendPropertyChanging();
					this._NarrativeText = value;
					this.SendPropertyChanged("NarrativeText");
					this.OnNarrativeTextChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentNarrativeTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AssessmentNarrativeTypeID
		{
			get
			{
				return this._AssessmentNarrativeTypeID;
			}
			set
			{
				if ((this._AssessmentNarrativeTypeID != value))
				{
					if (this._tw_AssessmentNarrativeType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentNarrativeTypeIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentNarrativeTypeID = value;
					this.SendPropertyChanged("AssessmentNarrativeTypeID");
					this.OnAssessmentNarrativeTypeIDChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PersonFeedback_AssessmentNarrative", Storage="_tw_PersonFeedbacks", ThisKey="AssessmentNarrativeID", OtherKey="AssessmentNarrativeID")]
		public EntitySet<tw_PersonFeedback> tw_PersonFeedbacks
		{
			get
			{
				return this._tw_PersonFeedbacks;
			}
			set
			{
				this._tw_PersonFeedbacks.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentNarrativeType_AssessmentNarrative", Storage="_tw_AssessmentNarrativeType", ThisKey="AssessmentNarrativeTypeID", OtherKey="AssessmentNarrativeTypeID", IsForeignKey=true)]
		public tw_AssessmentNarrativeType tw_AssessmentNarrativeType
		{
			get
			{
				return this._tw_AssessmentNarrativeType.Entity;
			}
			set
			{
				tw_AssessmentNarrativeType previousValue = this._tw_AssessmentNarrativeType.Entity;
				if (((previousValue != value) 
							|| (this._tw_AssessmentNarrativeType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AssessmentNarrativeType.Entity = null;
						previousValue.tw_AssessmentNarratives.Remove(this);
					}
					this._tw_AssessmentNarrativeType.Entity = value;
					if ((value != null))
					{
						value.tw_AssessmentNarratives.Add(this);
						this._AssessmentNarrativeTypeID = value.AssessmentNarrativeTypeID;
					}
					else
					{
						this._AssessmentNarrativeTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_AssessmentNarrativeType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RegistrationJoinAssessmentPeriod_AssessmentNarrativex", Storage="_tw_RegistrationJoinAssessmentPeriod", ThisKey="RegistrationJoinAssessmentPeriodID", OtherKey="RegistrationJoinAssessmentPeriodID", IsForeignKey=true)]
		public tw_RegistrationJoinAssessmentPeriod tw_RegistrationJoinAssessmentPeriod
		{
			get
			{
				return this._tw_RegistrationJoinAssessmentPeriod.Entity;
			}
			set
			{
				tw_RegistrationJoinAssessmentPeriod previousValue = this._tw_RegistrationJoinAssessmentPeriod.Entity;
				if (((previousValue != value) 
							|| (this._tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_RegistrationJoinAssessmentPeriod.Entity = null;
						previousValue.tw_AssessmentNarratives.Remove(this);
					}
					this._tw_RegistrationJoinAssessmentPeriod.Entity = value;
					if ((value != null))
					{
						value.tw_AssessmentNarratives.Add(this);
						this._RegistrationJoinAssessmentPeriodID = value.RegistrationJoinAssessmentPeriodID;
					}
					else
					{
						this._RegistrationJoinAssessmentPeriodID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_RegistrationJoinAssessmentPeriod");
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
		
		private void attach_tw_PersonFeedbacks(tw_PersonFeedback entity)
		{
			this.SendPropertyChanging();
			entity.tw_AssessmentNarrative = this;
		}
		
		private void detach_tw_PersonFeedbacks(tw_PersonFeedback entity)
		{
			this.SendPropertyChanging();
			entity.tw_AssessmentNarrative = null;
		}
	}
}
#pragma warning restore 1591
