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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeatureLink")]
	public partial class tw_FeatureLink : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FeatureLinkID;
		
		private System.Guid _FeatureID;
		
		private System.Guid _LinkedFeatureID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Feature> _tw_Feature;
		
		private EntityRef<tw_Feature> _tw_Feature1;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnFeatureLinkIDChanging(System.Guid value);
    partial void OnFeatureLinkIDChanged();
    partial void OnFeatureIDChanging(System.Guid value);
    partial void OnFeatureIDChanged();
    partial void OnLinkedFeatureIDChanging(System.Guid value);
    partial void OnLinkedFeatureIDChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_FeatureLink()
		{
			this._tw_Feature = default(EntityRef<tw_Feature>);
			this._tw_Feature1 = default(EntityRef<tw_Feature>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureLinkID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FeatureLinkID
		{
			get
			{
				return this._FeatureLinkID;
			}
			set
			{
				if ((this._FeatureLinkID != value))
				{
					this.OnFeatureLinkIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureLinkID = value;
					this.SendPropertyChanged("FeatureLinkID");
					this.OnFeatureLinkIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureID", DbType="UniqueIdentifier NOT NULL")]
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
					if (this._tw_Feature.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFeatureIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureID = value;
					this.SendPropertyChanged("FeatureID");
					this.OnFeatureIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LinkedFeatureID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LinkedFeatureID
		{
			get
			{
				return this._LinkedFeatureID;
			}
			set
			{
				if ((this._LinkedFeatureID != value))
				{
					if (this._tw_Feature1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnLinkedFeatureIDChanging(value);
					this.SendPropertyChanging();
					this._LinkedFeatureID = value;
					this.SendPropertyChanged("LinkedFeatureID");
					this.OnLinkedFeatureIDChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureLink", Storage="_tw_Feature", ThisKey="FeatureID", OtherKey="FeatureID", IsForeignKey=true)]
		public tw_Feature tw_Feature
		{
			get
			{
				return this._tw_Feature.Entity;
			}
			set
			{
				tw_Feature previousValue = this._tw_Feature.Entity;
				if (((previousValue != value) 
							|| (this._tw_Feature.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Feature.Entity = null;
						previousValue.tw_FeatureLinks.Remove(this);
					}
					this._tw_Feature.Entity = value;
					if ((value != null))
					{
						value.tw_FeatureLinks.Add(this);
						this._FeatureID = value.FeatureID;
					}
					else
					{
						this._FeatureID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Feature");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureLink1", Storage="_tw_Feature1", ThisKey="LinkedFeatureID", OtherKey="FeatureID", IsForeignKey=true)]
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
						previousValue.tw_FeatureLinks1.Remove(this);
					}
					this._tw_Feature1.Entity = value;
					if ((value != null))
					{
						value.tw_FeatureLinks1.Add(this);
						this._LinkedFeatureID = value.FeatureID;
					}
					else
					{
						this._LinkedFeatureID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Feature1");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeatureProcedure")]
	public partial class tw_FeatureProcedure : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FeatureProcedureID;
		
		private System.Guid _FeatureID;
		
		private string _Title;
		
		private string _Html;
		
		private string _Href;
		
		private bool _ShowOnHelpSite;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Feature> _tw_Feature;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnFeatureProcedureIDChanging(System.Guid value);
    partial void OnFeatureProcedureIDChanged();
    partial void OnFeatureIDChanging(System.Guid value);
    partial void OnFeatureIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnHtmlChanging(string value);
    partial void OnHtmlChanged();
    partial void OnHrefChanging(string value);
    partial void OnHrefChanged();
    partial void OnShowOnHelpSiteChanging(bool value);
    partial void OnShowOnHelpSiteChanged();
    partial void OnOrderChanging(int value);
    partial void OnOrderChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_FeatureProcedure()
		{
			this._tw_Feature = default(EntityRef<tw_Feature>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureProcedureID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FeatureProcedureID
		{
			get
			{
				return this._FeatureProcedureID;
			}
			set
			{
				if ((this._FeatureProcedureID != value))
				{
					this.OnFeatureProcedureIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureProcedureID = value;
					this.SendPropertyChanged("FeatureProcedureID");
					this.OnFeatureProcedureIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeatureID", DbType="UniqueIdentifier NOT NULL")]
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
					if (this._tw_Feature.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFeatureIDChanging(value);
					this.SendPropertyChanging();
					this._FeatureID = value;
					this.SendPropertyChanged("FeatureID");
					this.OnFeatureIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Href", DbType="NVarChar(255)")]
		public string Href
		{
			get
			{
				return this._Href;
			}
			set
			{
				if ((this._Href != value))
				{
					this.OnHrefChanging(value);
					this.SendPropertyChanging();
					this._Href = value;
					this.SendPropertyChanged("Href");
					this.OnHrefChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureProcedure", Storage="_tw_Feature", ThisKey="FeatureID", OtherKey="FeatureID", IsForeignKey=true)]
		public tw_Feature tw_Feature
		{
			get
			{
				return this._tw_Feature.Entity;
			}
			set
			{
				tw_Feature previousValue = this._tw_Feature.Entity;
				if (((previousValue != value) 
							|| (this._tw_Feature.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Feature.Entity = null;
						previousValue.tw_FeatureProcedures.Remove(this);
					}
					this._tw_Feature.Entity = value;
					if ((value != null))
					{
						value.tw_FeatureProcedures.Add(this);
						this._FeatureID = value.FeatureID;
					}
					else
					{
						this._FeatureID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Feature");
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
