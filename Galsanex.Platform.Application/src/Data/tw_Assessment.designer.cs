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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_RegistrationJoinAssessmentPeriod")]
	public partial class tw_RegistrationJoinAssessmentPeriod : INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region Supporting data, events, etc. for this type.
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private System.Guid _RegistrationJoinAssessmentPeriodID;
		private System.Guid _AssessmentPeriodID;
		private System.Guid _RegistrationID;
		private System.Nullable<System.Guid> _AssessmentID;
		private System.Nullable<decimal> _Score;
		private System.Nullable<decimal> _UnpublishedScore;
		private System.DateTime _Created;
		private System.Nullable<System.Guid> _CreatedBy;
		private System.DateTime _Modified;
		private System.Nullable<System.Guid> _ModifiedBy;
		private System.Nullable<decimal> _PercentageEntered;
		private EntitySet<tw_AssessmentNarrative> _tw_AssessmentNarratives;
		private EntitySet<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod> _tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods;
		private EntityRef<tw_Assessment> _tw_Assessment;
		private EntityRef<tw_AssessmentPeriod> _tw_AssessmentPeriod;
		private EntityRef<tw_Registration> _tw_Registration;
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnRegistrationJoinAssessmentPeriodIDChanging(System.Guid value);
		partial void OnRegistrationJoinAssessmentPeriodIDChanged();
		partial void OnAssessmentPeriodIDChanging(System.Guid value);
		partial void OnAssessmentPeriodIDChanged();
		partial void OnRegistrationIDChanging(System.Guid value);
		partial void OnRegistrationIDChanged();
		partial void OnAssessmentIDChanging(System.Nullable<System.Guid> value);
		partial void OnAssessmentIDChanged();
		partial void OnScoreChanging(System.Nullable<decimal> value);
		partial void OnScoreChanged();
		partial void OnUnpublishedScoreChanging(System.Nullable<decimal> value);
		partial void OnUnpublishedScoreChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnPercentageEnteredChanging(System.Nullable<decimal> value);
		partial void OnPercentageEnteredChanged();
		#endregion
		
		public tw_RegistrationJoinAssessmentPeriod()
		{
			this._tw_AssessmentNarratives = new EntitySet<tw_AssessmentNarrative>(new Action<tw_AssessmentNarrative>(this.attach_tw_AssessmentNarratives), new Action<tw_AssessmentNarrative>(this.detach_tw_AssessmentNarratives));
			this._tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods = new EntitySet<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>(new Action<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>(this.attach_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods), new Action<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>(this.detach_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods));
			this._tw_Assessment = default(EntityRef<tw_Assessment>);
			this._tw_AssessmentPeriod = default(EntityRef<tw_AssessmentPeriod>);
			this._tw_Registration = default(EntityRef<tw_Registration>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationJoinAssessmentPeriodID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.OnRegistrationJoinAssessmentPeriodIDChanging(value);
					this.SendPropertyChanging();
					this._RegistrationJoinAssessmentPeriodID = value;
					this.SendPropertyChanged("RegistrationJoinAssessmentPeriodID");
					this.OnRegistrationJoinAssessmentPeriodIDChanged();
				}
			}
		}
		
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
					if (this._tw_AssessmentPeriod.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentPeriodIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentPeriodID = value;
					this.SendPropertyChanged("AssessmentPeriodID");
					this.OnAssessmentPeriodIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid RegistrationID
		{
			get
			{
				return this._RegistrationID;
			}
			set
			{
				if ((this._RegistrationID != value))
				{
					if (this._tw_Registration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnRegistrationIDChanging(value);
					this.SendPropertyChanging();
					this._RegistrationID = value;
					this.SendPropertyChanged("RegistrationID");
					this.OnRegistrationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AssessmentID
		{
			get
			{
				return this._AssessmentID;
			}
			set
			{
				if ((this._AssessmentID != value))
				{
					if (this._tw_Assessment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentID = value;
					this.SendPropertyChanged("AssessmentID");
					this.OnAssessmentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Score", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> Score
		{
			get
			{
				return this._Score;
			}
			set
			{
				if ((this._Score != value))
				{
					this.OnScoreChanging(value);
					this.SendPropertyChanging();
					this._Score = value;
					this.SendPropertyChanged("Score");
					this.OnScoreChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UnpublishedScore", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> UnpublishedScore
		{
			get
			{
				return this._UnpublishedScore;
			}
			set
			{
				if ((this._UnpublishedScore != value))
				{
					this.OnUnpublishedScoreChanging(value);
					this.SendPropertyChanging();
					this._UnpublishedScore = value;
					this.SendPropertyChanged("UnpublishedScore");
					this.OnUnpublishedScoreChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentageEntered", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> PercentageEntered
		{
			get
			{
				return this._PercentageEntered;
			}
			set
			{
				if ((this._PercentageEntered != value))
				{
					this.OnPercentageEnteredChanging(value);
					this.SendPropertyChanging();
					this._PercentageEntered = value;
					this.SendPropertyChanged("PercentageEntered");
					this.OnPercentageEnteredChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RegistrationJoinAssessmentPeriod_tw_AssessmentNarrative", Storage="_tw_AssessmentNarratives", ThisKey="RegistrationJoinAssessmentPeriodID", OtherKey="RegistrationJoinAssessmentPeriodID")]
		public EntitySet<tw_AssessmentNarrative> tw_AssessmentNarratives
		{
			get
			{
				return this._tw_AssessmentNarratives;
			}
			set
			{
				this._tw_AssessmentNarratives.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RegistrationJoinAssessmentPeriod_tw_EvaluationMatrixItemJoinRegistrationJo" +
			"inAssessmentPeriod", Storage="_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods", ThisKey="RegistrationJoinAssessmentPeriodID", OtherKey="RegistrationJoinAssessmentPeriodID")]
		public EntitySet<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod> tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
		{
			get
			{
				return this._tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods;
			}
			set
			{
				this._tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Assessment_tw_RegistrationJoinAssessmentPeriod", Storage="_tw_Assessment", ThisKey="AssessmentID", OtherKey="AssessmentID", IsForeignKey=true)]
		public tw_Assessment tw_Assessment
		{
			get
			{
				return this._tw_Assessment.Entity;
			}
			set
			{
				tw_Assessment previousValue = this._tw_Assessment.Entity;
				if (((previousValue != value) 
							|| (this._tw_Assessment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Assessment.Entity = null;
						previousValue.tw_RegistrationJoinAssessmentPeriods.Remove(this);
					}
					this._tw_Assessment.Entity = value;
					if ((value != null))
					{
						value.tw_RegistrationJoinAssessmentPeriods.Add(this);
						this._AssessmentID = value.AssessmentID;
					}
					else
					{
						this._AssessmentID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Assessment");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentPeriod_tw_RegistrationJoinAssessmentPeriod", Storage="_tw_AssessmentPeriod", ThisKey="AssessmentPeriodID", OtherKey="AssessmentPeriodID", IsForeignKey=true)]
		public tw_AssessmentPeriod tw_AssessmentPeriod
		{
			get
			{
				return this._tw_AssessmentPeriod.Entity;
			}
			set
			{
				tw_AssessmentPeriod previousValue = this._tw_AssessmentPeriod.Entity;
				if (((previousValue != value) 
							|| (this._tw_AssessmentPeriod.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AssessmentPeriod.Entity = null;
						previousValue.tw_RegistrationJoinAssessmentPeriods.Remove(this);
					}
					this._tw_AssessmentPeriod.Entity = value;
					if ((value != null))
					{
						value.tw_RegistrationJoinAssessmentPeriods.Add(this);
						this._AssessmentPeriodID = value.AssessmentPeriodID;
					}
					else
					{
						this._AssessmentPeriodID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_AssessmentPeriod");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_RegistrationJoinAssessmentPeriod", Storage="_tw_Registration", ThisKey="RegistrationID", OtherKey="RegistrationID", IsForeignKey=true)]
		public tw_Registration tw_Registration
		{
			get
			{
				return this._tw_Registration.Entity;
			}
			set
			{
				tw_Registration previousValue = this._tw_Registration.Entity;
				if (((previousValue != value) 
							|| (this._tw_Registration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Registration.Entity = null;
						previousValue.tw_RegistrationJoinAssessmentPeriods.Remove(this);
					}
					this._tw_Registration.Entity = value;
					if ((value != null))
					{
						value.tw_RegistrationJoinAssessmentPeriods.Add(this);
						this._RegistrationID = value.RegistrationID;
					}
					else
					{
						this._RegistrationID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Registration");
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

		private void attach_tw_AssessmentNarratives(tw_AssessmentNarrative entity)
		{
			this.SendPropertyChanging();
			entity.tw_RegistrationJoinAssessmentPeriod = this;
		}
		
		private void detach_tw_AssessmentNarratives(tw_AssessmentNarrative entity)
		{
			this.SendPropertyChanging();
			entity.tw_RegistrationJoinAssessmentPeriod = null;
		}
		
		private void attach_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods(tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_RegistrationJoinAssessmentPeriod = this;
		}
		
		private void detach_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods(tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_RegistrationJoinAssessmentPeriod = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Assessment")]
	public partial class tw_Assessment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region Supporting data, events, etc. for this type.
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private System.Guid _AssessmentID;
		private string _Title;
		private string _Abbreviation;
		private decimal _Value;
		private System.Nullable<decimal> _HonorsValue;
		private bool _EarnedCredit;
		private bool _InGPA;
		private bool _IsSystem;
		private int _Order;
		private bool _Active;
		private System.Nullable<decimal> _PercentAtLeast;
		private System.DateTime _Created;
		private System.Nullable<System.Guid> _CreatedBy;
		private System.DateTime _Modified;
		private System.Nullable<System.Guid> _ModifiedBy;
		private bool _InCollegeAdmissionGPA;
		private System.Nullable<decimal> _CollegeAdmissionValue;
		private System.Nullable<decimal> _CollegeAdmissionHonorsValue;
		private System.Nullable<decimal> _PercentWhenLetterGrade;
		private System.Nullable<System.Guid> _AssessmentGroupID;
		private EntitySet<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriods;
		private EntityRef<tw_AssessmentGroup> _tw_AssessmentGroup;
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnAssessmentIDChanging(System.Guid value);
		partial void OnAssessmentIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnAbbreviationChanging(string value);
		partial void OnAbbreviationChanged();
		partial void OnValueChanging(decimal value);
		partial void OnValueChanged();
		partial void OnHonorsValueChanging(System.Nullable<decimal> value);
		partial void OnHonorsValueChanged();
		partial void OnEarnedCreditChanging(bool value);
		partial void OnEarnedCreditChanged();
		partial void OnInGPAChanging(bool value);
		partial void OnInGPAChanged();
		partial void OnIsSystemChanging(bool value);
		partial void OnIsSystemChanged();
		partial void OnOrderChanging(int value);
		partial void OnOrderChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnPercentAtLeastChanging(System.Nullable<decimal> value);
		partial void OnPercentAtLeastChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnInCollegeAdmissionGPAChanging(bool value);
		partial void OnInCollegeAdmissionGPAChanged();
		partial void OnCollegeAdmissionValueChanging(System.Nullable<decimal> value);
		partial void OnCollegeAdmissionValueChanged();
		partial void OnCollegeAdmissionHonorsValueChanging(System.Nullable<decimal> value);
		partial void OnCollegeAdmissionHonorsValueChanged();
		partial void OnPercentWhenLetterGradeChanging(System.Nullable<decimal> value);
		partial void OnPercentWhenLetterGradeChanged();
		partial void OnAssessmentGroupIDChanging(System.Nullable<System.Guid> value);
		partial void OnAssessmentGroupIDChanged();
		#endregion
		
		public tw_Assessment()
		{
			this._tw_RegistrationJoinAssessmentPeriods = new EntitySet<tw_RegistrationJoinAssessmentPeriod>(new Action<tw_RegistrationJoinAssessmentPeriod>(this.attach_tw_RegistrationJoinAssessmentPeriods), new Action<tw_RegistrationJoinAssessmentPeriod>(this.detach_tw_RegistrationJoinAssessmentPeriods));
			this._tw_AssessmentGroup = default(EntityRef<tw_AssessmentGroup>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AssessmentID
		{
			get
			{
				return this._AssessmentID;
			}
			set
			{
				if ((this._AssessmentID != value))
				{
					this.OnAssessmentIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentID = value;
					this.SendPropertyChanged("AssessmentID");
					this.OnAssessmentIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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
					this.OnAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
					this.OnAbbreviationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Value", DbType="Decimal(9,4) NOT NULL")]
		public decimal Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				if ((this._Value != value))
				{
					this.OnValueChanging(value);
					this.SendPropertyChanging();
					this._Value = value;
					this.SendPropertyChanged("Value");
					this.OnValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HonorsValue", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> HonorsValue
		{
			get
			{
				return this._HonorsValue;
			}
			set
			{
				if ((this._HonorsValue != value))
				{
					this.OnHonorsValueChanging(value);
					this.SendPropertyChanging();
					this._HonorsValue = value;
					this.SendPropertyChanged("HonorsValue");
					this.OnHonorsValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EarnedCredit", DbType="Bit NOT NULL")]
		public bool EarnedCredit
		{
			get
			{
				return this._EarnedCredit;
			}
			set
			{
				if ((this._EarnedCredit != value))
				{
					this.OnEarnedCreditChanging(value);
					this.SendPropertyChanging();
					this._EarnedCredit = value;
					this.SendPropertyChanged("EarnedCredit");
					this.OnEarnedCreditChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InGPA", DbType="Bit NOT NULL")]
		public bool InGPA
		{
			get
			{
				return this._InGPA;
			}
			set
			{
				if ((this._InGPA != value))
				{
					this.OnInGPAChanging(value);
					this.SendPropertyChanging();
					this._InGPA = value;
					this.SendPropertyChanged("InGPA");
					this.OnInGPAChanged();
				}
			}
		}
		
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
					this.OnIsSystemChanging(value);
					this.SendPropertyChanging();
					this._IsSystem = value;
					this.SendPropertyChanged("IsSystem");
					this.OnIsSystemChanged();
				}
			}
		}
		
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
					this.OnOrderChanging(value);
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
					this.OnOrderChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentAtLeast", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> PercentAtLeast
		{
			get
			{
				return this._PercentAtLeast;
			}
			set
			{
				if ((this._PercentAtLeast != value))
				{
					this.OnPercentAtLeastChanging(value);
					this.SendPropertyChanging();
					this._PercentAtLeast = value;
					this.SendPropertyChanged("PercentAtLeast");
					this.OnPercentAtLeastChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InCollegeAdmissionGPA", DbType="Bit NOT NULL")]
		public bool InCollegeAdmissionGPA
		{
			get
			{
				return this._InCollegeAdmissionGPA;
			}
			set
			{
				if ((this._InCollegeAdmissionGPA != value))
				{
					this.OnInCollegeAdmissionGPAChanging(value);
					this.SendPropertyChanging();
					this._InCollegeAdmissionGPA = value;
					this.SendPropertyChanged("InCollegeAdmissionGPA");
					this.OnInCollegeAdmissionGPAChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollegeAdmissionValue", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> CollegeAdmissionValue
		{
			get
			{
				return this._CollegeAdmissionValue;
			}
			set
			{
				if ((this._CollegeAdmissionValue != value))
				{
					this.OnCollegeAdmissionValueChanging(value);
					this.SendPropertyChanging();
					this._CollegeAdmissionValue = value;
					this.SendPropertyChanged("CollegeAdmissionValue");
					this.OnCollegeAdmissionValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollegeAdmissionHonorsValue", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> CollegeAdmissionHonorsValue
		{
			get
			{
				return this._CollegeAdmissionHonorsValue;
			}
			set
			{
				if ((this._CollegeAdmissionHonorsValue != value))
				{
					this.OnCollegeAdmissionHonorsValueChanging(value);
					this.SendPropertyChanging();
					this._CollegeAdmissionHonorsValue = value;
					this.SendPropertyChanged("CollegeAdmissionHonorsValue");
					this.OnCollegeAdmissionHonorsValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentWhenLetterGrade", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> PercentWhenLetterGrade
		{
			get
			{
				return this._PercentWhenLetterGrade;
			}
			set
			{
				if ((this._PercentWhenLetterGrade != value))
				{
					this.OnPercentWhenLetterGradeChanging(value);
					this.SendPropertyChanging();
					this._PercentWhenLetterGrade = value;
					this.SendPropertyChanged("PercentWhenLetterGrade");
					this.OnPercentWhenLetterGradeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AssessmentGroupID
		{
			get
			{
				return this._AssessmentGroupID;
			}
			set
			{
				if ((this._AssessmentGroupID != value))
				{
					if (this._tw_AssessmentGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentGroupIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentGroupID = value;
					this.SendPropertyChanged("AssessmentGroupID");
					this.OnAssessmentGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Assessment_tw_RegistrationJoinAssessmentPeriod", Storage="_tw_RegistrationJoinAssessmentPeriods", ThisKey="AssessmentID", OtherKey="AssessmentID")]
		public EntitySet<tw_RegistrationJoinAssessmentPeriod> tw_RegistrationJoinAssessmentPeriods
		{
			get
			{
				return this._tw_RegistrationJoinAssessmentPeriods;
			}
			set
			{
				this._tw_RegistrationJoinAssessmentPeriods.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentGroup_tw_Assessment", Storage="_tw_AssessmentGroup", ThisKey="AssessmentGroupID", OtherKey="AssessmentGroupID", IsForeignKey=true)]
		public tw_AssessmentGroup tw_AssessmentGroup
		{
			get
			{
				return this._tw_AssessmentGroup.Entity;
			}
			set
			{
				tw_AssessmentGroup previousValue = this._tw_AssessmentGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_AssessmentGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AssessmentGroup.Entity = null;
						previousValue.tw_Assessments.Remove(this);
					}
					this._tw_AssessmentGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Assessments.Add(this);
						this._AssessmentGroupID = value.AssessmentGroupID;
					}
					else
					{
						this._AssessmentGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AssessmentGroup");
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

		private void attach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Assessment = this;
		}
		
		private void detach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Assessment = null;
		}
	}
}
#pragma warning restore 1591
