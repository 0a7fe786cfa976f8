/*
 * Maps one row of dbo.tw_DocumentAccessLog for LINQ to SQL. Each row records an access to a
 * numbered version of a document, with its time, an optional user ID and an optional IP address
 * string. Column setters raise change notifications only on a real change. DocumentID is the
 * foreign key to tw_Document.DocumentID and is kept in step with the tw_Document reference. The
 * reference setter writes the key and moves this entry between documents' tw_DocumentAccessLogs
 * collections, while setting the key directly is refused once the reference has been loaded or
 * assigned.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using Galsanex.Common.Lib.Data;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentAccessLog")]
	public class tw_DocumentAccessLog : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _DocumentAccessLogID;
		
		private System.Guid _DocumentID;
		
		/// <summary>
		/// Version is a plain int column with no entity link here; nothing in this class checks its
		/// range.
		/// </summary>
		private int _Version;
		
		private System.DateTime _AccessDate;
		
		/// <summary>
		/// UserID and IPAddress are the only nullable columns, so an entry can be stored with
		/// either one missing.
		/// </summary>
		private System.Nullable<System.Guid> _UserID;
		
		private string _IPAddress;
		
		private EntityRef<tw_Document> _tw_Document;

		public tw_DocumentAccessLog()
		{
			this._tw_Document = default(EntityRef<tw_Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentAccessLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DocumentAccessLogID
		{
			get
			{
				return this._DocumentAccessLogID;
			}
			set
			{
				if ((this._DocumentAccessLogID != value))
				{
					this.SendPropertyChanging();
					this._DocumentAccessLogID = value;
					this.SendPropertyChanged("DocumentAccessLogID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DocumentID
		{
			get
			{
				return this._DocumentID;
			}
			set
			{
				if ((this._DocumentID != value))
				{
					// A raw key change after the reference is set would make the key and the
					// reference disagree, so it throws and changes must go through tw_Document.
					if (this._tw_Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DocumentID = value;
					this.SendPropertyChanged("DocumentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="Int NOT NULL")]
		public int Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccessDate", DbType="DateTime NOT NULL")]
		public System.DateTime AccessDate
		{
			get
			{
				return this._AccessDate;
			}
			set
			{
				if ((this._AccessDate != value))
				{
					this.SendPropertyChanging();
					this._AccessDate = value;
					this.SendPropertyChanged("AccessDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPAddress", DbType="NVarChar(50)")]
		public string IPAddress
		{
			get
			{
				return this._IPAddress;
			}
			set
			{
				if ((this._IPAddress != value))
				{
					this.SendPropertyChanging();
					this._IPAddress = value;
					this.SendPropertyChanged("IPAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentAccessLog", Storage="_tw_Document", ThisKey="DocumentID", OtherKey="DocumentID", IsForeignKey=true)]
		public tw_Document tw_Document
		{
			get
			{
				return this._tw_Document.Entity;
			}
			set
			{
				tw_Document previousValue = this._tw_Document.Entity;
				// The second condition lets a first assignment run even when it equals the current
				// empty entity, so assigning null still marks the reference assigned and zeroes
				// the key.
				if (((previousValue != value) 
							|| (this._tw_Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so a callback that nulls this
						// reference from the old document's collection sees no change and stops.
						this._tw_Document.Entity = null;
						previousValue.tw_DocumentAccessLogs.Remove(this);
					}
					this._tw_Document.Entity = value;
					if ((value != null))
					{
						// The entity is already stored when Add runs, so a callback that sets this
						// reference back to the same document finds nothing to change.
						value.tw_DocumentAccessLogs.Add(this);
						// The field is written directly because the DocumentID setter would throw
						// now that the reference is assigned; a document with DocumentID D makes
						// this entry's DocumentID D, and null gives Guid.Empty.
						this._DocumentID = value.DocumentID;
					}
					else
					{
						this._DocumentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Document");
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
