/*
 * LINQ to SQL entity that maps one row of the dbo.tw_TagGroup table to fields and properties, and
 * exposes the group's join rows as an EntitySet keyed on TagGroupID. Each column setter compares
 * the new value with the stored one and, only when they differ, raises PropertyChanging, writes
 * the field, then raises PropertyChanged with the property name. The set's attach and detach
 * callbacks keep each join row's tw_TagGroup reference in step with membership.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TagGroup")]
	public class tw_TagGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every changing notification, so PropertyChanging handlers
		/// receive an empty property name and cannot tell which column is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TagGroupID;

		private string _Title;

		private string _Description;

		private bool _Active;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private EntitySet<tw_TagGroupJoinTag> _tw_TagGroupJoinTags;

		public tw_TagGroup()
		{
			// The set calls attach_tw_TagGroupJoinTags when a row is added and
			// detach_tw_TagGroupJoinTags when one is removed.
			this._tw_TagGroupJoinTags = new EntitySet<tw_TagGroupJoinTag>(new Action<tw_TagGroupJoinTag>(this.attach_tw_TagGroupJoinTags), new Action<tw_TagGroupJoinTag>(this.detach_tw_TagGroupJoinTags));
		}
		
		/// <summary>
		/// Primary key column; the setter uses the same pattern as the other columns, with no guard
		/// against changing the key after the row exists.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TagGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TagGroupID
		{
			get
			{
				return this._TagGroupID;
			}
			set
			{
				if ((this._TagGroupID != value))
				{
					this.SendPropertyChanging();
					this._TagGroupID = value;
					this.SendPropertyChanged("TagGroupID");
				}
			}
		}
		
		/// <summary>
		/// The NVarChar(100) length is a database constraint only; the setter accepts any string,
		/// including null, so values outside it fail when written to the database.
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
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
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
		
		/// <summary>
		/// Nullable comparison treats two nulls as equal, so setting null when the value is already
		/// null raises no events.
		/// </summary>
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
		
		/// <summary>
		/// Join rows are matched where their TagGroupID equals this group's TagGroupID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TagGroup_tw_TagGroupJoinTag", Storage="_tw_TagGroupJoinTags", ThisKey="TagGroupID", OtherKey="TagGroupID")]
		public EntitySet<tw_TagGroupJoinTag> tw_TagGroupJoinTags
		{
			get
			{
				return this._tw_TagGroupJoinTags;
			}
			set
			{
				// Assign replaces the set's contents rather than the set itself, so the attach and
				// detach callbacks stay wired.
				this._tw_TagGroupJoinTags.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before a field is written, so a listener such as a DataContext's change tracker
		/// can capture the value first.
		/// </summary>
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
				// A new argument object is built per call because, unlike the changing event, it
				// carries the property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity)
		{
			// Raised on the group before the join row is re-pointed, so a listener sees the group
			// as changing too.
			this.SendPropertyChanging();
			entity.tw_TagGroup = this;
		}
		
		private void detach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity)
		{
			this.SendPropertyChanging();
			// Clearing the back-reference keeps a removed row from still pointing at this group.
			entity.tw_TagGroup = null;
		}
	}
}
