namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirementAreaJoinOutsideCourse")]
	public partial class tw_CoreRequirementAreaJoinOutsideCourse : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CoreRequirementAreaJoinOutsideCourseID;
		
		private System.Guid _CoreRequirementAreaID;
		
		private System.Guid _OutsideAssessmentID;
		
		private decimal _CreditsWorth;
		
		private string _TermAbbreviation;
		
		private int _TermNumber;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		private EntityRef<tw_CoreRequirementArea> _tw_CoreRequirementArea;

		private EntityRef<tw_OutsideAssessment> _tw_OutsideAssessment;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnCoreRequirementAreaJoinOutsideCourseIDChanging(System.Guid value);
    partial void OnCoreRequirementAreaJoinOutsideCourseIDChanged();
    partial void OnCoreRequirementAreaIDChanging(System.Guid value);
    partial void OnCoreRequirementAreaIDChanged();
    partial void OnOutsideAssessmentIDChanging(System.Guid value);
    partial void OnOutsideAssessmentIDChanged();
    partial void OnCreditsWorthChanging(decimal value);
    partial void OnCreditsWorthChanged();
    partial void OnTermAbbreviationChanging(string value);
    partial void OnTermAbbreviationChanged();
    partial void OnTermNumberChanging(int value);
    partial void OnTermNumberChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_CoreRequirementAreaJoinOutsideCourse()
		{
			this._tw_CoreRequirementArea = default(EntityRef<tw_CoreRequirementArea>);
			this._tw_OutsideAssessment = default(EntityRef<tw_OutsideAssessment>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaJoinOutsideCourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CoreRequirementAreaJoinOutsideCourseID
		{
			get
			{
				return this._CoreRequirementAreaJoinOutsideCourseID;
			}
			set
			{
				if ((this._CoreRequirementAreaJoinOutsideCourseID != value))
				{
					this.OnCoreRequirementAreaJoinOutsideCourseIDChanging(value);
					this.SendPropertyChanging();
					this._CoreRequirementAreaJoinOutsideCourseID = value;
					this.SendPropertyChanged("CoreRequirementAreaJoinOutsideCourseID");
					this.OnCoreRequirementAreaJoinOutsideCourseIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CoreRequirementAreaID
		{
			get
			{
				return this._CoreRequirementAreaID;
			}
			set
			{
				if ((this._CoreRequirementAreaID != value))
				{
					if (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCoreRequirementAreaIDChanging(value);
					this.SendPropertyChanging();
					this._CoreRequirementAreaID = value;
					this.SendPropertyChanged("CoreRequirementAreaID");
					this.OnCoreRequirementAreaIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutsideAssessmentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OutsideAssessmentID
		{
			get
			{
				return this._OutsideAssessmentID;
			}
			set
			{
				if ((this._OutsideAssessmentID != value))
				{
					if (this._tw_OutsideAssessment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOutsideAssessmentIDChanging(value);
					this.SendPropertyChanging();
					this._OutsideAssessmentID = value;
					this.SendPropertyChanged("OutsideAssessmentID");
					this.OnOutsideAssessmentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditsWorth", DbType="Decimal(9,4) NOT NULL")]
		public decimal CreditsWorth
		{
			get
			{
				return this._CreditsWorth;
			}
			set
			{
				if ((this._CreditsWorth != value))
				{
					this.OnCreditsWorthChanging(value);
					this.SendPropertyChanging();
					this._CreditsWorth = value;
					this.SendPropertyChanged("CreditsWorth");
					this.OnCreditsWorthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermAbbreviation", DbType="NVarChar(25) NOT NULL", CanBeNull=false)]
		public string TermAbbreviation
		{
			get
			{
				return this._TermAbbreviation;
			}
			set
			{
				if ((this._TermAbbreviation != value))
				{
					this.OnTermAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._TermAbbreviation = value;
					this.SendPropertyChanged("TermAbbreviation");
					this.OnTermAbbreviationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermNumber", DbType="Int NOT NULL")]
		public int TermNumber
		{
			get
			{
				return this._TermNumber;
			}
			set
			{
				if ((this._TermNumber != value))
				{
					this.OnTermNumberChanging(value);
					this.SendPropertyChanging();
					this._TermNumber = value;
					this.SendPropertyChanged("TermNumber");
					this.OnTermNumberChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinOutsideCourse", Storage="_tw_CoreRequirementArea", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID", IsForeignKey=true)]
		public tw_CoreRequirementArea tw_CoreRequirementArea
		{
			get
			{
				return this._tw_CoreRequirementArea.Entity;
			}
			set
			{
				tw_CoreRequirementArea previousValue = this._tw_CoreRequirementArea.Entity;
				if (((previousValue != value) 
							|| (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_CoreRequirementArea.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinOutsideCourses.Remove(this);
					}
					this._tw_CoreRequirementArea.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementAreaJoinOutsideCourses.Add(this);
						this._CoreRequirementAreaID = value.CoreRequirementAreaID;
					}
					else
					{
						this._CoreRequirementAreaID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CoreRequirementArea");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideAssessment_tw_CoreRequirementAreaJoinOutsideCourse", Storage="_tw_OutsideAssessment", ThisKey="OutsideAssessmentID", OtherKey="OutsideAssessmentID", IsForeignKey=true)]
		public tw_OutsideAssessment tw_OutsideAssessment
		{
			get
			{
				return this._tw_OutsideAssessment.Entity;
			}
			set
			{
				tw_OutsideAssessment previousValue = this._tw_OutsideAssessment.Entity;
				if (((previousValue != value) 
							|| (this._tw_OutsideAssessment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_OutsideAssessment.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinOutsideCourses.Remove(this);
					}
					this._tw_OutsideAssessment.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementAreaJoinOutsideCourses.Add(this);
						this._OutsideAssessmentID = value.OutsideAssessmentID;
					}
					else
					{
						this._OutsideAssessmentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_OutsideAssessment");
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
	}
}
#pragma warning restore 1591
