namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SystemFilterRuntimeParameterTemplate")]
	public class tw_SystemFilterRuntimeParameterTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _SystemFilterRuntimeParameterTemplateID;

		private string _SystemFilter;

		private string _Title;

		private string _Changes;

		private bool _IsPublic;

		private System.Guid _UserID;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private EntityRef<tw_User> _tw_User;

		public tw_SystemFilterRuntimeParameterTemplate()
		{
			this._tw_User = default(EntityRef<tw_User>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemFilterRuntimeParameterTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid SystemFilterRuntimeParameterTemplateID
		{
			get
			{
				return this._SystemFilterRuntimeParameterTemplateID;
			}
			set
			{
				if ((this._SystemFilterRuntimeParameterTemplateID != value))
				{
					this.SendPropertyChanging();
					this._SystemFilterRuntimeParameterTemplateID = value;
					this.SendPropertyChanged("SystemFilterRuntimeParameterTemplateID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemFilter", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string SystemFilter
		{
			get
			{
				return this._SystemFilter;
			}
			set
			{
				if ((this._SystemFilter != value))
				{
					this.SendPropertyChanging();
					this._SystemFilter = value;
					this.SendPropertyChanged("SystemFilter");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Changes", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Changes
		{
			get
			{
				return this._Changes;
			}
			set
			{
				if ((this._Changes != value))
				{
					this.SendPropertyChanging();
					this._Changes = value;
					this.SendPropertyChanged("Changes");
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
					this.SendPropertyChanging();
					this._IsPublic = value;
					this.SendPropertyChanged("IsPublic");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					if (this._tw_User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_SystemFilterRuntimeParameterTemplate", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
		public tw_User tw_User
		{
			get
			{
				return this._tw_User.Entity;
			}
			set
			{
				tw_User previousValue = this._tw_User.Entity;
				if (((previousValue != value) 
							|| (this._tw_User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_User.Entity = null;
						previousValue.tw_SystemFilterRuntimeParameterTemplates.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_SystemFilterRuntimeParameterTemplates.Add(this);
						this._UserID = value.UserID;
					}
					else
					{
						this._UserID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_User");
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
