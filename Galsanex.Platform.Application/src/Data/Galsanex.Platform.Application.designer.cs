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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Feature")]
	public partial class tw_Feature : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FeatureID;
		
		private System.Nullable<System.Guid> _ParentFeatureID;
		
		private string _Title;
		
		private string _Html;
		
		private System.Guid _FeatureVersionID;
		
		private int _Order;
		
		private bool _ShowOnHelpSite;
		
		private bool _Complete;
		
		private string _ViewName;
		
		private string _StateCommand;
		
		private string _LayoutCommand;
		
		private string _VideoEmbedCode;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_FeatureLink> _tw_FeatureLinks;
		
		private EntitySet<tw_FeatureLink> _tw_FeatureLinks1;
		
		private EntitySet<tw_FeatureProcedure> _tw_FeatureProcedures;
		
		private EntitySet<tw_FeatureModule> _tw_FeatureModules;
		
		private EntitySet<tw_FeatureNote> _tw_FeatureNotes;
		
		private EntitySet<tw_Feature> _tw_Features;
		
		private EntityRef<tw_Feature> _tw_Feature1;
		
		private EntityRef<tw_FeatureVersion> _tw_FeatureVersion;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnFeatureIDChanging(System.Guid value);
    partial void OnFeatureIDChanged();
    partial void OnParentFeatureIDChanging(System.Nullable<System.Guid> value);
    partial void OnParentFeatureIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnHtmlChanging(string value);
    partial void OnHtmlChanged();
    partial void OnFeatureVersionIDChanging(System.Guid value);
    partial void OnFeatureVersionIDChanged();
    partial void OnOrderChanging(int value);
    partial void OnOrderChanged();
    partial void OnShowOnHelpSiteChanging(bool value);
    partial void OnShowOnHelpSiteChanged();
    partial void OnCompleteChanging(bool value);
    partial void OnCompleteChanged();
    partial void OnViewNameChanging(string value);
    partial void OnViewNameChanged();
    partial void OnStateCommandChanging(string value);
    partial void OnStateCommandChanged();
    partial void OnLayoutCommandChanging(string value);
    partial void OnLayoutCommandChanged();
    partial void OnVideoEmbedCodeChanging(string value);
    partial void OnVideoEmbedCodeChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_Feature()
		{
			this._tw_FeatureLinks = new EntitySet<tw_FeatureLink>(new Action<tw_FeatureLink>(this.attach_tw_FeatureLinks), new Action<tw_FeatureLink>(this.detach_tw_FeatureLinks));
			this._tw_FeatureLinks1 = new EntitySet<tw_FeatureLink>(new Action<tw_FeatureLink>(this.attach_tw_FeatureLinks1), new Action<tw_FeatureLink>(this.detach_tw_FeatureLinks1));
			this._tw_FeatureProcedures = new EntitySet<tw_FeatureProcedure>(new Action<tw_FeatureProcedure>(this.attach_tw_FeatureProcedures), new Action<tw_FeatureProcedure>(this.detach_tw_FeatureProcedures));
			this._tw_FeatureModules = new EntitySet<tw_FeatureModule>(new Action<tw_FeatureModule>(this.attach_tw_FeatureModules), new Action<tw_FeatureModule>(this.detach_tw_FeatureModules));
			this._tw_FeatureNotes = new EntitySet<tw_FeatureNote>(new Action<tw_FeatureNote>(this.attach_tw_FeatureNotes), new Action<tw_FeatureNote>(this.detach_tw_FeatureNotes));
			this._tw_Features = new EntitySet<tw_Feature>(new Action<tw_Feature>(this.attach_tw_Features), new Action<tw_Feature>(this.detach_tw_Features));
			this._tw_Feature1 = default(EntityRef<tw_Feature>);
			this._tw_FeatureVersion = default(EntityRef<tw_FeatureVersion>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FeatureID
		{
			get
			{
				return this._FeatureID;
			}
			set
			{
				if ((this._FeatureID != value))
				{
					this.OnFeatureIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureID = value;
					this.SendPropertyChanged("FeatureID");
					this.OnFeatureIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentFeatureID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentFeatureID
		{
			get
			{
				return this._ParentFeatureID;
			}
			set
			{
				if ((this._ParentFeatureID != value))
				{
					if (this._tw_Feature1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentFeatureIDChanging(value);
					this.SendPropertyChanging();
					this._ParentFeatureID = value;
					this.SendPropertyChanged("ParentFeatureID");
					this.OnParentFeatureIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Html", DbType="NVarChar(MAX)")]
		public string Html
		{
			get
			{
				return this._Html;
			}
			set
			{
				if ((this._Html != value))
				{
					this.OnHtmlChanging(value);
					this.SendPropertyChanging();
					this._Html = value;
					this.SendPropertyChanged("Html");
					this.OnHtmlChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid FeatureVersionID
		{
			get
			{
				return this._FeatureVersionID;
			}
			set
			{
				if ((this._FeatureVersionID != value))
				{
					if (this._tw_FeatureVersion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFeatureVersionIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureVersionID = value;
					this.SendPropertyChanged("FeatureVersionID");
					this.OnFeatureVersionIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowOnHelpSite", DbType="Bit NOT NULL")]
		public bool ShowOnHelpSite
		{
			get
			{
				return this._ShowOnHelpSite;
			}
			set
			{
				if ((this._ShowOnHelpSite != value))
				{
					this.OnShowOnHelpSiteChanging(value);
					this.SendPropertyChanging();
					this._ShowOnHelpSite = value;
					this.SendPropertyChanged("ShowOnHelpSite");
					this.OnShowOnHelpSiteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Complete", DbType="Bit NOT NULL")]
		public bool Complete
		{
			get
			{
				return this._Complete;
			}
			set
			{
				if ((this._Complete != value))
				{
					this.OnCompleteChanging(value);
					this.SendPropertyChanging();
					this._Complete = value;
					this.SendPropertyChanged("Complete");
					this.OnCompleteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ViewName", DbType="NVarChar(1000)")]
		public string ViewName
		{
			get
			{
				return this._ViewName;
			}
			set
			{
				if ((this._ViewName != value))
				{
					this.OnViewNameChanging(value);
					this.SendPropertyChanging();
					this._ViewName = value;
					this.SendPropertyChanged("ViewName");
					this.OnViewNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StateCommand", DbType="VarChar(100)")]
		public string StateCommand
		{
			get
			{
				return this._StateCommand;
			}
			set
			{
				if ((this._StateCommand != value))
				{
					this.OnStateCommandChanging(value);
					this.SendPropertyChanging();
					this._StateCommand = value;
					this.SendPropertyChanged("StateCommand");
					this.OnStateCommandChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LayoutCommand", DbType="VarChar(100)")]
		public string LayoutCommand
		{
			get
			{
				return this._LayoutCommand;
			}
			set
			{
				if ((this._LayoutCommand != value))
				{
					this.OnLayoutCommandChanging(value);
					this.SendPropertyChanging();
					this._LayoutCommand = value;
					this.SendPropertyChanged("LayoutCommand");
					this.OnLayoutCommandChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoEmbedCode", DbType="NVarChar(100)")]
		public string VideoEmbedCode
		{
			get
			{
				return this._VideoEmbedCode;
			}
			set
			{
				if ((this._VideoEmbedCode != value))
				{
					this.OnVideoEmbedCodeChanging(value);
					this.SendPropertyChanging();
					this._VideoEmbedCode = value;
					this.SendPropertyChanged("VideoEmbedCode");
					this.OnVideoEmbedCodeChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureLink", Storage="_tw_FeatureLinks", ThisKey="FeatureID", OtherKey="FeatureID")]
		public EntitySet<tw_FeatureLink> tw_FeatureLinks
		{
			get
			{
				return this._tw_FeatureLinks;
			}
			set
			{
				this._tw_FeatureLinks.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureLink1", Storage="_tw_FeatureLinks1", ThisKey="FeatureID", OtherKey="LinkedFeatureID")]
		public EntitySet<tw_FeatureLink> tw_FeatureLinks1
		{
			get
			{
				return this._tw_FeatureLinks1;
			}
			set
			{
				this._tw_FeatureLinks1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureProcedure", Storage="_tw_FeatureProcedures", ThisKey="FeatureID", OtherKey="FeatureID")]
		public EntitySet<tw_FeatureProcedure> tw_FeatureProcedures
		{
			get
			{
				return this._tw_FeatureProcedures;
			}
			set
			{
				this._tw_FeatureProcedures.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureModule", Storage="_tw_FeatureModules", ThisKey="FeatureID", OtherKey="FeatureID")]
		public EntitySet<tw_FeatureModule> tw_FeatureModules
		{
			get
			{
				return this._tw_FeatureModules;
			}
			set
			{
				this._tw_FeatureModules.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureNote", Storage="_tw_FeatureNotes", ThisKey="FeatureID", OtherKey="FeatureID")]
		public EntitySet<tw_FeatureNote> tw_FeatureNotes
		{
			get
			{
				return this._tw_FeatureNotes;
			}
			set
			{
				this._tw_FeatureNotes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_Feature", Storage="_tw_Features", ThisKey="FeatureID", OtherKey="ParentFeatureID")]
		public EntitySet<tw_Feature> tw_Features
		{
			get
			{
				return this._tw_Features;
			}
			set
			{
				this._tw_Features.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_Feature", Storage="_tw_Feature1", ThisKey="ParentFeatureID", OtherKey="FeatureID", IsForeignKey=true)]
		public tw_Feature tw_Feature1
		{
			get
			{
				return this._tw_Feature1.Entity;
			}
			set
			{
				tw_Feature previousValue = this._tw_Feature1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Feature1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Feature1.Entity = null;
						previousValue.tw_Features.Remove(this);
					}
					this._tw_Feature1.Entity = value;
					if ((value != null))
					{
						value.tw_Features.Add(this);
						this._ParentFeatureID = value.FeatureID;
					}
					else
					{
						this._ParentFeatureID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Feature1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FeatureVersion_tw_Feature", Storage="_tw_FeatureVersion", ThisKey="FeatureVersionID", OtherKey="FeatureVersionID", IsForeignKey=true)]
		public tw_FeatureVersion tw_FeatureVersion
		{
			get
			{
				return this._tw_FeatureVersion.Entity;
			}
			set
			{
				tw_FeatureVersion previousValue = this._tw_FeatureVersion.Entity;
				if (((previousValue != value) 
							|| (this._tw_FeatureVersion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_FeatureVersion.Entity = null;
						previousValue.tw_Features.Remove(this);
					}
					this._tw_FeatureVersion.Entity = value;
					if ((value != null))
					{
						value.tw_Features.Add(this);
						this._FeatureVersionID = value.FeatureVersionID;
					}
					else
					{
						this._FeatureVersionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_FeatureVersion");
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
		
		private void attach_tw_FeatureLinks(tw_FeatureLink entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = this;
		}
		
		private void detach_tw_FeatureLinks(tw_FeatureLink entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = null;
		}
		
		private void attach_tw_FeatureLinks1(tw_FeatureLink entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature1 = this;
		}
		
		private void detach_tw_FeatureLinks1(tw_FeatureLink entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature1 = null;
		}
		
		private void attach_tw_FeatureProcedures(tw_FeatureProcedure entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = this;
		}
		
		private void detach_tw_FeatureProcedures(tw_FeatureProcedure entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = null;
		}
		
		private void attach_tw_FeatureModules(tw_FeatureModule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = this;
		}
		
		private void detach_tw_FeatureModules(tw_FeatureModule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = null;
		}
		
		private void attach_tw_FeatureNotes(tw_FeatureNote entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = this;
		}
		
		private void detach_tw_FeatureNotes(tw_FeatureNote entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature = null;
		}
		
		private void attach_tw_Features(tw_Feature entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature1 = this;
		}
		
		private void detach_tw_Features(tw_Feature entity)
		{
			this.SendPropertyChanging();
			entity.tw_Feature1 = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookStudentProgressItem")]
	public partial class tw_GradebookStudentProgressItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _GradebookStudentProgressItemID;
		
		private System.Guid _GradebookStudentProgressID;
		
		private System.Guid _RegistrationID;
		
		private decimal _TotalPossiblePoints;
		
		private string _CalculatedGrade;
		
		private System.Nullable<decimal> _CalculatedPoints;
		
		private System.Nullable<decimal> _CalculatedPercentage;
		
		private string _OverrideGrade;
		
		private System.Nullable<decimal> _OverridePoints;
		
		private System.Nullable<decimal> _OverridePercentage;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_GradebookStudentProgressItemEntry> _tw_GradebookStudentProgressItemEntries;
		
		private EntityRef<tw_GradebookStudentProgress> _tw_GradebookStudentProgress;
		
		private EntityRef<tw_Registration> _tw_Registration;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnGradebookStudentProgressItemIDChanging(System.Guid value);
    partial void OnGradebookStudentProgressItemIDChanged();
    partial void OnGradebookStudentProgressIDChanging(System.Guid value);
    partial void OnGradebookStudentProgressIDChanged();
    partial void OnRegistrationIDChanging(System.Guid value);
    partial void OnRegistrationIDChanged();
    partial void OnTotalPossiblePointsChanging(decimal value);
    partial void OnTotalPossiblePointsChanged();
    partial void OnCalculatedGradeChanging(string value);
    partial void OnCalculatedGradeChanged();
    partial void OnCalculatedPointsChanging(System.Nullable<decimal> value);
    partial void OnCalculatedPointsChanged();
    partial void OnCalculatedPercentageChanging(System.Nullable<decimal> value);
    partial void OnCalculatedPercentageChanged();
    partial void OnOverrideGradeChanging(string value);
    partial void OnOverrideGradeChanged();
    partial void OnOverridePointsChanging(System.Nullable<decimal> value);
    partial void OnOverridePointsChanged();
    partial void OnOverridePercentageChanging(System.Nullable<decimal> value);
    partial void OnOverridePercentageChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_GradebookStudentProgressItem()
		{
			this._tw_GradebookStudentProgressItemEntries = new EntitySet<tw_GradebookStudentProgressItemEntry>(new Action<tw_GradebookStudentProgressItemEntry>(this.attach_tw_GradebookStudentProgressItemEntries), new Action<tw_GradebookStudentProgressItemEntry>(this.detach_tw_GradebookStudentProgressItemEntries));
			this._tw_GradebookStudentProgress = default(EntityRef<tw_GradebookStudentProgress>);
			this._tw_Registration = default(EntityRef<tw_Registration>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GradebookStudentProgressItemID
		{
			get
			{
				return this._GradebookStudentProgressItemID;
			}
			set
			{
				if ((this._GradebookStudentProgressItemID != value))
				{
					this.OnGradebookStudentProgressItemIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookStudentProgressItemID = value;
					this.SendPropertyChanged("GradebookStudentProgressItemID");
					this.OnGradebookStudentProgressItemIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookStudentProgressID
		{
			get
			{
				return this._GradebookStudentProgressID;
			}
			set
			{
				if ((this._GradebookStudentProgressID != value))
				{
					if (this._tw_GradebookStudentProgress.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGradebookStudentProgressIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookStudentProgressID = value;
					this.SendPropertyChanged("GradebookStudentProgressID");
					this.OnGradebookStudentProgressIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalPossiblePoints", DbType="Decimal(9,4) NOT NULL")]
		public decimal TotalPossiblePoints
		{
			get
			{
				return this._TotalPossiblePoints;
			}
			set
			{
				if ((this._TotalPossiblePoints != value))
				{
					this.OnTotalPossiblePointsChanging(value);
					this.SendPropertyChanging();
					this._TotalPossiblePoints = value;
					this.SendPropertyChanged("TotalPossiblePoints");
					this.OnTotalPossiblePointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedGrade", DbType="NVarChar(50)")]
		public string CalculatedGrade
		{
			get
			{
				return this._CalculatedGrade;
			}
			set
			{
				if ((this._CalculatedGrade != value))
				{
					this.OnCalculatedGradeChanging(value);
					this.SendPropertyChanging();
					this._CalculatedGrade = value;
					this.SendPropertyChanged("CalculatedGrade");
					this.OnCalculatedGradeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedPoints", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> CalculatedPoints
		{
			get
			{
				return this._CalculatedPoints;
			}
			set
			{
				if ((this._CalculatedPoints != value))
				{
					this.OnCalculatedPointsChanging(value);
					this.SendPropertyChanging();
					this._CalculatedPoints = value;
					this.SendPropertyChanged("CalculatedPoints");
					this.OnCalculatedPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedPercentage", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> CalculatedPercentage
		{
			get
			{
				return this._CalculatedPercentage;
			}
			set
			{
				if ((this._CalculatedPercentage != value))
				{
					this.OnCalculatedPercentageChanging(value);
					this.SendPropertyChanging();
					this._CalculatedPercentage = value;
					this.SendPropertyChanged("CalculatedPercentage");
					this.OnCalculatedPercentageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverrideGrade", DbType="NVarChar(50)")]
		public string OverrideGrade
		{
			get
			{
				return this._OverrideGrade;
			}
			set
			{
				if ((this._OverrideGrade != value))
				{
					this.OnOverrideGradeChanging(value);
					this.SendPropertyChanging();
					this._OverrideGrade = value;
					this.SendPropertyChanged("OverrideGrade");
					this.OnOverrideGradeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverridePoints", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> OverridePoints
		{
			get
			{
				return this._OverridePoints;
			}
			set
			{
				if ((this._OverridePoints != value))
				{
					this.OnOverridePointsChanging(value);
					this.SendPropertyChanging();
					this._OverridePoints = value;
					this.SendPropertyChanged("OverridePoints");
					this.OnOverridePointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverridePercentage", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> OverridePercentage
		{
			get
			{
				return this._OverridePercentage;
			}
			set
			{
				if ((this._OverridePercentage != value))
				{
					this.OnOverridePercentageChanging(value);
					this.SendPropertyChanging();
					this._OverridePercentage = value;
					this.SendPropertyChanged("OverridePercentage");
					this.OnOverridePercentageChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgressItem_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookStudentProgressItemEntries", ThisKey="GradebookStudentProgressItemID", OtherKey="GradebookStudentProgressItemID")]
		public EntitySet<tw_GradebookStudentProgressItemEntry> tw_GradebookStudentProgressItemEntries
		{
			get
			{
				return this._tw_GradebookStudentProgressItemEntries;
			}
			set
			{
				this._tw_GradebookStudentProgressItemEntries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgress_tw_GradebookStudentProgressItem", Storage="_tw_GradebookStudentProgress", ThisKey="GradebookStudentProgressID", OtherKey="GradebookStudentProgressID", IsForeignKey=true)]
		public tw_GradebookStudentProgress tw_GradebookStudentProgress
		{
			get
			{
				return this._tw_GradebookStudentProgress.Entity;
			}
			set
			{
				tw_GradebookStudentProgress previousValue = this._tw_GradebookStudentProgress.Entity;
				if (((previousValue != value) 
							|| (this._tw_GradebookStudentProgress.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_GradebookStudentProgress.Entity = null;
						previousValue.tw_GradebookStudentProgressItems.Remove(this);
					}
					this._tw_GradebookStudentProgress.Entity = value;
					if ((value != null))
					{
						value.tw_GradebookStudentProgressItems.Add(this);
						this._GradebookStudentProgressID = value.GradebookStudentProgressID;
					}
					else
					{
						this._GradebookStudentProgressID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_GradebookStudentProgress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_GradebookStudentProgressItem", Storage="_tw_Registration", ThisKey="RegistrationID", OtherKey="RegistrationID", IsForeignKey=true)]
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
						previousValue.tw_GradebookStudentProgressItems.Remove(this);
					}
					this._tw_Registration.Entity = value;
					if ((value != null))
					{
						value.tw_GradebookStudentProgressItems.Add(this);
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
		
		private void attach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookStudentProgressItem = this;
		}
		
		private void detach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookStudentProgressItem = null;
		}
	}
}
#pragma warning restore 1591
