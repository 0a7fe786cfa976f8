/*
 * Maps one row of the dbo.tw_BlockSchedule table for LINQ to SQL, with a begin and end date held
 * as strings and the usual created and modified audit columns. Each column setter compares the new
 * value first and, only on a real change, raises PropertyChanging before and PropertyChanged after
 * writing the field, so a change tracker listening on the object can record the edit. ClassID is
 * the foreign key to tw_Course.CourseID and is kept in step with the tw_Course reference. The
 * reference setter writes the key and moves this object between courses' tw_BlockSchedules
 * collections. Once the reference has been loaded or assigned, the key can no longer be set
 * directly.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_BlockSchedule")]
	public class tw_BlockSchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is sent for every changing notification,
		/// so listeners learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _BlockScheduleID;
		
		private System.Guid _ClassID;
		
		/// <summary>
		/// Begin and end dates are VarChar(50) strings, not DateTime, so nothing here parses them
		/// or checks that the end follows the begin.
		/// </summary>
		private string _BeginDate;
		
		private string _EndDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Starts as the default EntityRef, which holds no loaded or assigned course until the
		/// tw_Course setter runs or the reference is loaded.
		/// </summary>
		private EntityRef<tw_Course> _tw_Course;

		public tw_BlockSchedule()
		{
			this._tw_Course = default(EntityRef<tw_Course>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockScheduleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid BlockScheduleID
		{
			get
			{
				return this._BlockScheduleID;
			}
			set
			{
				// Assigning a value equal to the current one returns early and raises no events.
				if ((this._BlockScheduleID != value))
				{
					this.SendPropertyChanging();
					this._BlockScheduleID = value;
					this.SendPropertyChanged("BlockScheduleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ClassID
		{
			get
			{
				return this._ClassID;
			}
			set
			{
				if ((this._ClassID != value))
				{
					// Once the course reference is loaded or assigned, a raw key change would
					// leave the key and the reference naming different courses, so the exception
					// forces changes to go through tw_Course instead.
					if (this._tw_Course.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ClassID = value;
					this.SendPropertyChanged("ClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string BeginDate
		{
			get
			{
				return this._BeginDate;
			}
			set
			{
				if ((this._BeginDate != value))
				{
					this.SendPropertyChanging();
					this._BeginDate = value;
					this.SendPropertyChanged("BeginDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string EndDate
		{
			get
			{
				return this._EndDate;
			}
			set
			{
				if ((this._EndDate != value))
				{
					this.SendPropertyChanging();
					this._EndDate = value;
					this.SendPropertyChanged("EndDate");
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
		
		/// <summary>
		/// ClassID on this side matches CourseID on tw_Course, and IsForeignKey marks this class as
		/// the one that stores the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_BlockSchedule", Storage="_tw_Course", ThisKey="ClassID", OtherKey="CourseID", IsForeignKey=true)]
		public tw_Course tw_Course
		{
			get
			{
				return this._tw_Course.Entity;
			}
			set
			{
				tw_Course previousValue = this._tw_Course.Entity;
				// The second condition lets the first assignment run even when the value equals
				// the current empty entity, so assigning null to a never-set reference still marks
				// it assigned and zeroes the key.
				if (((previousValue != value) 
							|| (this._tw_Course.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if the course's collection
						// calls back into this setter to null it, that call sees no difference and
						// does nothing.
						this._tw_Course.Entity = null;
						previousValue.tw_BlockSchedules.Remove(this);
					}
					// The new entity is stored before Add for the same reason: a callback that
					// sets this reference back to the new course finds it already equal.
					this._tw_Course.Entity = value;
					if ((value != null))
					{
						value.tw_BlockSchedules.Add(this);
						// The key is written to the field directly because the ClassID setter
						// would now throw; assigning a course with CourseID X makes ClassID X, and
						// assigning null makes it Guid.Empty.
						this._ClassID = value.CourseID;
					}
					else
					{
						this._ClassID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Course");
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
				// Unlike the changing notification, each changed notification gets a new args
				// object carrying the property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
