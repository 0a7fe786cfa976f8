#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_VolunteerEvent")]
	public class tw_VolunteerEvent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _VolunteerEventID;
		
		private string _Title;
		
		private string _Description;
		
		private System.DateTime _BeginDateTime;
		
		private System.DateTime _EndDateTime;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_Activity> _tw_Activities;
		
		private EntitySet<tw_VolunteerWorkLogMisc> _tw_VolunteerWorkLogMiscs;

		public tw_VolunteerEvent()
		{
			this._tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(this.attach_tw_Activities), new Action<tw_Activity>(this.detach_tw_Activities));
			this._tw_VolunteerWorkLogMiscs = new EntitySet<tw_VolunteerWorkLogMisc>(new Action<tw_VolunteerWorkLogMisc>(this.attach_tw_VolunteerWorkLogMiscs), new Action<tw_VolunteerWorkLogMisc>(this.detach_tw_VolunteerWorkLogMiscs));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerEventID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VolunteerEventID
		{
			get
			{
				return this._VolunteerEventID;
			}
			set
			{
				if ((this._VolunteerEventID != value))
				{
                    this.SendPropertyChanging();
					this._VolunteerEventID = value;
                    this.SendPropertyChanged("VolunteerEventID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime BeginDateTime
		{
			get
			{
				return this._BeginDateTime;
			}
			set
			{
				if ((this._BeginDateTime != value))
				{
                    this.SendPropertyChanging();
					this._BeginDateTime = value;
                    this.SendPropertyChanged("BeginDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime EndDateTime
		{
			get
			{
				return this._EndDateTime;
			}
			set
			{
				if ((this._EndDateTime != value))
				{
                    this.SendPropertyChanging();
					this._EndDateTime = value;
                    this.SendPropertyChanged("EndDateTime");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerEvent_tw_Activity", Storage="_tw_Activities", ThisKey="VolunteerEventID", OtherKey="VolunteerEventID")]
		public EntitySet<tw_Activity> tw_Activities
		{
			get
			{
				return this._tw_Activities;
			}
			set
			{
				this._tw_Activities.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerEvent_tw_VolunteerWorkLogMisc", Storage="_tw_VolunteerWorkLogMiscs", ThisKey="VolunteerEventID", OtherKey="VolunteerEventID")]
		public EntitySet<tw_VolunteerWorkLogMisc> tw_VolunteerWorkLogMiscs
		{
			get
			{
				return this._tw_VolunteerWorkLogMiscs;
			}
			set
			{
				this._tw_VolunteerWorkLogMiscs.Assign(value);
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
		
		private void attach_tw_Activities(tw_Activity entity)
		{
            this.SendPropertyChanging();
			entity.tw_VolunteerEvent = this;
		}
		
		private void detach_tw_Activities(tw_Activity entity)
		{
            this.SendPropertyChanging();
			entity.tw_VolunteerEvent = null;
		}
		
		private void attach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
		{
            this.SendPropertyChanging();
			entity.tw_VolunteerEvent = this;
		}
		
		private void detach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
		{
            this.SendPropertyChanging();
			entity.tw_VolunteerEvent = null;
		}
	}
}
#pragma warning restore 1591
