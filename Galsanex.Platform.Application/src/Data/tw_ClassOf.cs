/*
 * Maps one dbo.tw_ClassOf row for LINQ to SQL and acts as the parent side of four one-to-many
 * relations: alumni, admissions, inquiries and leads, each joined on ClassOfID. Scalar setters
 * raise changing and changed notifications only when the value actually differs. Each child
 * collection is an EntitySet created in the constructor with an attach and a detach callback. When
 * an item is added to or removed from a set, its callback notifies that this object is changing
 * and then points the child's tw_ClassOf reference at this object or at null. Callers therefore
 * change a relation from one end only, and the other end follows.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using Galsanex.Common.Lib.Data;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ClassOf")]
	public class tw_ClassOf : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty property name is used for every changing
		/// notification from this class.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ClassOfID;
		
		private string _Title;
		
		private string _Description;
		
		/// <summary>
		/// GraduationDate is a nullable VarChar(50) string, unlike Title and Description, which are
		/// required.
		/// </summary>
		private string _GraduationDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Each of the four sets is created once in the constructor and is never swapped out. The
		/// collection setters copy items into the existing set.
		/// </summary>
		private EntitySet<tw_Alumnus> _tw_Alumnus;

        private EntitySet<tw_Admission> _tw_Admissions;

        private EntitySet<tw_Inquiry> _tw_Inquiries;

        private EntitySet<tw_Lead> _tw_Leads;


		public tw_ClassOf()
		{
			// Binding the callbacks here, before any item can be added, is what makes every later
			// Add or Remove on a set update the child's back reference.
			this._tw_Alumnus = new EntitySet<tw_Alumnus>(new Action<tw_Alumnus>(this.attach_tw_Alumnus), new Action<tw_Alumnus>(this.detach_tw_Alumnus));
            this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
            this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
            this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassOfID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ClassOfID
		{
			get
			{
				return this._ClassOfID;
			}
			set
			{
				if ((this._ClassOfID != value))
				{
					this.SendPropertyChanging();
					this._ClassOfID = value;
					this.SendPropertyChanged("ClassOfID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GraduationDate", DbType="VarChar(50)")]
		public string GraduationDate
		{
			get
			{
				return this._GraduationDate;
			}
			set
			{
				if ((this._GraduationDate != value))
				{
					this.SendPropertyChanging();
					this._GraduationDate = value;
					this.SendPropertyChanged("GraduationDate");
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
		/// Both keys are ClassOfID, so each child row carries this class's ID in its own ClassOfID
		/// column. No IsForeignKey flag is set, which marks this class as the parent side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ClassOf_tw_Alumnus", Storage="_tw_Alumnus", ThisKey="ClassOfID", OtherKey="ClassOfID")]
		public EntitySet<tw_Alumnus> tw_Alumnus
		{
			get
			{
				return this._tw_Alumnus;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object, so
				// the callbacks bound in the constructor stay attached to the items that come and
				// go.
				this._tw_Alumnus.Assign(value);
			}
		}

        /// <summary>
        /// Admissions, inquiries and leads follow the same pattern as alumni. Each is mapped
        /// through its own storage field and association name, and all are keyed on ClassOfID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_ClassOf_tw_Admission", Storage = "_tw_Admissions", ThisKey = "ClassOfID", OtherKey = "ClassOfID")]
        public EntitySet<tw_Admission> tw_Admissions
        {
            get
            {
                return this._tw_Admissions;
            }
            set
            {
                this._tw_Admissions.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_ClassOf_tw_Inquiry", Storage = "_tw_Inquiries", ThisKey = "ClassOfID", OtherKey = "ClassOfID")]
        public EntitySet<tw_Inquiry> tw_Inquiries
        {
            get
            {
                return this._tw_Inquiries;
            }
            set
            {
                this._tw_Inquiries.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_ClassOf_tw_Lead", Storage = "_tw_Leads", ThisKey = "ClassOfID", OtherKey = "ClassOfID")]
        public EntitySet<tw_Lead> tw_Leads
        {
            get
            {
                return this._tw_Leads;
            }
            set
            {
                this._tw_Leads.Assign(value);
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
		
		/// <summary>
		/// Each changed notification builds a new args object, so listeners learn which property
		/// changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an alumnus is added to the set. It first tells any change tracker that this
		/// parent is about to change, then sets the child's reference so the child's side of the
		/// relation matches the collection.
		/// </summary>
		private void attach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_ClassOf = this;
		}
		
		/// <summary>
		/// Runs when an alumnus is removed. Setting the child's reference to null detaches it on
		/// the child side as well, after the same changing notification on this parent.
		/// </summary>
		private void detach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_ClassOf = null;
		}

        /// <summary>
        /// Runs when an admission is added. It mirrors the alumni handler: a changing notification
        /// on this parent, then the child's reference is set to this object.
        /// </summary>
        private void attach_tw_Admissions(tw_Admission entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = this;
        }

        /// <summary>
        /// Runs when an admission is removed, clearing that admission's reference to this class.
        /// </summary>
        private void detach_tw_Admissions(tw_Admission entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = null;
        }

        /// <summary>
        /// Runs when an inquiry is added, and is paired with the inquiry set in the constructor.
        /// </summary>
        private void attach_tw_Inquiries(tw_Inquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = this;
        }

        private void detach_tw_Inquiries(tw_Inquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = null;
        }

        /// <summary>
        /// Runs when a lead is added. Like the other three handlers, it raises the changing
        /// notification before touching the child.
        /// </summary>
        private void attach_tw_Leads(tw_Lead entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = this;
        }

        private void detach_tw_Leads(tw_Lead entity)
        {
            this.SendPropertyChanging();
            entity.tw_ClassOf = null;
        }
	}
}
