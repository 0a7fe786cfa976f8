/*
 * Maps a dbo.tw_SystemLog row: an id, when it occurred, a message, an optional stack trace and an
 * optional username. It has no associations, so each setter only compares values, calls its
 * partial hooks and raises the change events around the field write.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_SystemLog")]
	public partial class tw_SystemLog : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared empty-name args, so PropertyChanging never names the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _SystemLogID;
		
		private System.DateTime _Occurred;
		
		private string _Message;
		
		private string _StackTrace;
		
		private string _Username;
		
		partial void OnCreated();
		partial void OnSystemLogIDChanging(System.Guid value);
		partial void OnSystemLogIDChanged();
		partial void OnOccurredChanging(System.DateTime value);
		partial void OnOccurredChanged();
		partial void OnMessageChanging(string value);
		partial void OnMessageChanged();
		partial void OnStackTraceChanging(string value);
		partial void OnStackTraceChanged();
		partial void OnUsernameChanging(string value);
		partial void OnUsernameChanged();
		
		/// <summary>
		/// Nothing needs setting beyond the fields' defaults, so the constructor only runs the
		/// OnCreated hook.
		/// </summary>
		public tw_SystemLog()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Primary key; until it is set it holds Guid.Empty.
		/// </summary>
		[Column(Storage="_SystemLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid SystemLogID
		{
			get
			{
				return this._SystemLogID;
			}
			set
			{
				if ((this._SystemLogID != value))
				{
					this.OnSystemLogIDChanging(value);
					this.SendPropertyChanging();
					this._SystemLogID = value;
					this.SendPropertyChanged("SystemLogID");
					this.OnSystemLogIDChanged();
				}
			}
		}
		
		[Column(Storage="_Occurred", DbType="DateTime NOT NULL")]
		public System.DateTime Occurred
		{
			get
			{
				return this._Occurred;
			}
			set
			{
				if ((this._Occurred != value))
				{
					this.OnOccurredChanging(value);
					this.SendPropertyChanging();
					this._Occurred = value;
					this.SendPropertyChanged("Occurred");
					this.OnOccurredChanged();
				}
			}
		}
		
		/// <summary>
		/// Message is declared NOT NULL with CanBeNull false, while StackTrace and Username may be
		/// null. The setter checks none of them.
		/// </summary>
		[Column(Storage="_Message", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Message
		{
			get
			{
				return this._Message;
			}
			set
			{
				if ((this._Message != value))
				{
					this.OnMessageChanging(value);
					this.SendPropertyChanging();
					this._Message = value;
					this.SendPropertyChanged("Message");
					this.OnMessageChanged();
				}
			}
		}
		
		[Column(Storage="_StackTrace", DbType="NVarChar(MAX)")]
		public string StackTrace
		{
			get
			{
				return this._StackTrace;
			}
			set
			{
				if ((this._StackTrace != value))
				{
					this.OnStackTraceChanging(value);
					this.SendPropertyChanging();
					this._StackTrace = value;
					this.SendPropertyChanged("StackTrace");
					this.OnStackTraceChanged();
				}
			}
		}
		
		/// <summary>
		/// The column type limits Username to 50 characters; the setter does not truncate or check
		/// length.
		/// </summary>
		[Column(Storage="_Username", DbType="NVarChar(50)")]
		public string Username
		{
			get
			{
				return this._Username;
			}
			set
			{
				if ((this._Username != value))
				{
					this.OnUsernameChanging(value);
					this.SendPropertyChanging();
					this._Username = value;
					this.SendPropertyChanged("Username");
					this.OnUsernameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Sent before each write and skipped when nothing listens; a subclass can override it.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
