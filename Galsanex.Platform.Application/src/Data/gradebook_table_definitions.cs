/*
 * Maps three SQL Server tables to LINQ to SQL entity classes: a scale template, a gradebook that
 * belongs to one template and one course, and a lead inquiry that belongs to one lead. Each column
 * is a property whose setter skips unchanged values and otherwise raises PropertyChanging before
 * the write and PropertyChanged after it, so a change tracker can see every edit. Links are kept
 * consistent from both ends. On the parent side, an EntitySet's attach/detach callbacks set the
 * child's reference. On the child side, an EntityRef setter updates the parent's collection and
 * copies the key. Once a reference has been loaded or assigned, its foreign-key ID property can no
 * longer be set directly.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data {
	/// <summary>
	/// Entity for dbo.tw_GradebookScaleTemplate. It is the parent side of two one-to-many links, to
	/// item templates and to gradebooks, both matched on GradebookScaleTemplateID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookScaleTemplate")]
	public class tw_GradebookScaleTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging raise in this class. Its empty name tells listeners
		/// that some property is about to change, not which one, and one static instance avoids an
		/// allocation per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _GradebookScaleTemplateID;
		
		private string _Title;
		
		private bool _Active;
		
		private bool _Default;
		
		/// <summary>
		/// Created and Modified are plain values that nothing in this class fills in, so callers
		/// must supply them. CreatedBy and ModifiedBy are nullable to match their mapped columns.
		/// </summary>
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// Created once in the constructor and never replaced, so the callbacks wired there stay in
        /// force for the object's lifetime.
        /// </summary>
        private EntitySet<tw_GradebookScaleItemTemplate> _tw_GradebookScaleItemTemplates;

        private EntitySet<tw_Gradebook> _tw_Gradebooks;

        /// <summary>
        /// Wires each EntitySet to this object's attach/detach methods, so adding or removing a
        /// child through the collection also rewrites that child's back-reference.
        /// </summary>
        public tw_GradebookScaleTemplate()
		{
			this._tw_GradebookScaleItemTemplates = new EntitySet<tw_GradebookScaleItemTemplate>(new Action<tw_GradebookScaleItemTemplate>(this.attach_tw_GradebookScaleItemTemplates), new Action<tw_GradebookScaleItemTemplate>(this.detach_tw_GradebookScaleItemTemplates));
			this._tw_Gradebooks = new EntitySet<tw_Gradebook>(new Action<tw_Gradebook>(this.attach_tw_Gradebooks), new Action<tw_Gradebook>(this.detach_tw_Gradebooks));
		}
		
		/// <summary>
		/// Primary key. Changing it does not touch the GradebookScaleTemplateID already held by any
		/// child in the two sets.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookScaleTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GradebookScaleTemplateID
		{
			get
			{
				return this._GradebookScaleTemplateID;
			}
			set
			{
				// Skipping equal values means reassigning the same Guid raises no events and marks
				// nothing as changed.
				if ((this._GradebookScaleTemplateID != value))
				{
					this.SendPropertyChanging();
					this._GradebookScaleTemplateID = value;
					this.SendPropertyChanged("GradebookScaleTemplateID");
				}
			}
		}
		
		/// <summary>
		/// The setter enforces neither the 100-character length nor the non-null mapping; those
		/// describe the mapped column only.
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
				// String != compares by value, so assigning an equal but distinct string instance
				// raises no events.
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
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
		
		/// <summary>
		/// The column name is bracketed because Default is a reserved word in SQL Server; the
		/// property keeps the plain name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
		public bool Default
		{
			get
			{
				return this._Default;
			}
			set
			{
				if ((this._Default != value))
				{
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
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
				// Nullable comparison is lifted: null against null counts as equal and raises
				// nothing, while null against any Guid counts as a change.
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
		/// ThisKey and OtherKey both name GradebookScaleTemplateID, so item templates belong here
		/// when their column equals this object's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookScaleTemplate_tw_GradebookScaleItemTemplate", Storage="_tw_GradebookScaleItemTemplates", ThisKey="GradebookScaleTemplateID", OtherKey="GradebookScaleTemplateID")]
		public EntitySet<tw_GradebookScaleItemTemplate> tw_GradebookScaleItemTemplates
		{
			get
			{
				return this._tw_GradebookScaleItemTemplates;
			}
			set
			{
				// Keeps the constructor's EntitySet instance and hands the new items to Assign
				// instead of replacing the field, so the attach/detach callbacks stay wired.
				this._tw_GradebookScaleItemTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookScaleTemplate_tw_Gradebook", Storage="_tw_Gradebooks", ThisKey="GradebookScaleTemplateID", OtherKey="GradebookScaleTemplateID")]
		public EntitySet<tw_Gradebook> tw_Gradebooks
		{
			get
			{
				return this._tw_Gradebooks;
			}
			set
			{
				this._tw_Gradebooks.Assign(value);
			}
		}
		
		/// <summary>
		/// Raised with the shared empty-name args before any column write and before any child is
		/// attached or detached.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no one subscribes; being protected virtual, a subclass can change how
		/// the notification goes out.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh args on each call because, unlike the changing event, it carries the
		/// property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a child is added to tw_GradebookScaleItemTemplates. It signals a change on
		/// this object first, then points the child back here so both ends of the link agree.
		/// </summary>
		private void attach_tw_GradebookScaleItemTemplates(tw_GradebookScaleItemTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookScaleTemplate = this;
		}
		
		/// <summary>
		/// Runs when a child is removed from the set; clearing the child's reference undoes the
		/// link from the child's side.
		/// </summary>
		private void detach_tw_GradebookScaleItemTemplates(tw_GradebookScaleItemTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookScaleTemplate = null;
		}
		
		/// <summary>
		/// Assigning the gradebook's reference enters tw_Gradebook.tw_GradebookScaleTemplate's
		/// setter, which copies this template's key into that gradebook's GradebookScaleTemplateID.
		/// </summary>
		private void attach_tw_Gradebooks(tw_Gradebook entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookScaleTemplate = this;
		}
		
		/// <summary>
		/// The mirror of attach: the gradebook's setter, given null, resets its
		/// GradebookScaleTemplateID to default(Guid).
		/// </summary>
		private void detach_tw_Gradebooks(tw_Gradebook entity)
		{
			this.SendPropertyChanging();
			entity.tw_GradebookScaleTemplate = null;
		}
	}
	
	/// <summary>
	/// Entity for dbo.tw_Gradebook. It is a child of one scale template and one course, and the
	/// parent of scale items, special notation items, categories and entries, all four matched on
	/// GradebookID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Gradebook")]
	public class tw_Gradebook : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _GradebookID;
		
		private System.Guid _CourseID;
		
		private System.Guid _GradebookScaleTemplateID;
		
		private string _Title;
		
		private bool _UseGradebookCategories;
		
		/// <summary>
		/// Field and property names must stay as the mapping declares them. Storage names the field
		/// by string, and with no Name given the property name is the column name, so renaming
		/// either one breaks the mapping.
		/// </summary>
		private bool _UseGradbookCategoryWeighting;
		
		private bool _UseGradingPeriod;
		
		private bool _IncludeFinal;
		
		private int _Rounding;
		
		private string _DisplayType;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// Each of these four collections is created in the constructor with callbacks that set the
        /// child's tw_Gradebook.
        /// </summary>
        private EntitySet<tw_GradebookScaleItem> _tw_GradebookScaleItems;

        private EntitySet<tw_GradebookSpecialNotationItem> _tw_GradebookSpecialNotationItems;

        private EntitySet<tw_GradebookCategory> _tw_GradebookCategories;

        private EntitySet<tw_GradebookEntry> _tw_GradebookEntries;

        /// <summary>
        /// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false until
        /// a DataContext loads it or a value is assigned. That is what lets CourseID and
        /// GradebookScaleTemplateID be set directly on a new object.
        /// </summary>
        private EntityRef<tw_GradebookScaleTemplate> _tw_GradebookScaleTemplate;

        private EntityRef<tw_Course> _tw_Course;

        public tw_Gradebook()
		{
			this._tw_GradebookScaleItems = new EntitySet<tw_GradebookScaleItem>(new Action<tw_GradebookScaleItem>(this.attach_tw_GradebookScaleItems), new Action<tw_GradebookScaleItem>(this.detach_tw_GradebookScaleItems));
			this._tw_GradebookSpecialNotationItems = new EntitySet<tw_GradebookSpecialNotationItem>(new Action<tw_GradebookSpecialNotationItem>(this.attach_tw_GradebookSpecialNotationItems), new Action<tw_GradebookSpecialNotationItem>(this.detach_tw_GradebookSpecialNotationItems));
			this._tw_GradebookCategories = new EntitySet<tw_GradebookCategory>(new Action<tw_GradebookCategory>(this.attach_tw_GradebookCategories), new Action<tw_GradebookCategory>(this.detach_tw_GradebookCategories));
			this._tw_GradebookEntries = new EntitySet<tw_GradebookEntry>(new Action<tw_GradebookEntry>(this.attach_tw_GradebookEntries), new Action<tw_GradebookEntry>(this.detach_tw_GradebookEntries));
			// Both references are left unloaded; see the key setters for why that state matters.
			this._tw_GradebookScaleTemplate = default(EntityRef<tw_GradebookScaleTemplate>);
			this._tw_Course = default(EntityRef<tw_Course>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GradebookID
		{
			get
			{
				return this._GradebookID;
			}
			set
			{
				if ((this._GradebookID != value))
				{
					this.SendPropertyChanging();
					this._GradebookID = value;
					this.SendPropertyChanged("GradebookID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CourseID
		{
			get
			{
				return this._CourseID;
			}
			set
			{
				if ((this._CourseID != value))
				{
					// Once the course reference is loaded or assigned, the raw key may not drift
					// from it, so the setter throws before raising any event or writing the field.
					// For example, after gb.tw_Course = c, gb.CourseID = otherId throws, while
					// gb.tw_Course = other succeeds and sets CourseID to other.CourseID.
					if (this._tw_Course.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CourseID = value;
					this.SendPropertyChanged("CourseID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookScaleTemplateID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookScaleTemplateID
		{
			get
			{
				return this._GradebookScaleTemplateID;
			}
			set
			{
				if ((this._GradebookScaleTemplateID != value))
				{
					// Same guard as CourseID, for the template reference. Setting the Guid it
					// already holds passes, because the equality check comes first.
					if (this._tw_GradebookScaleTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GradebookScaleTemplateID = value;
					this.SendPropertyChanged("GradebookScaleTemplateID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseGradebookCategories", DbType="Bit NOT NULL")]
		public bool UseGradebookCategories
		{
			get
			{
				return this._UseGradebookCategories;
			}
			set
			{
				if ((this._UseGradebookCategories != value))
				{
					this.SendPropertyChanging();
					this._UseGradebookCategories = value;
					this.SendPropertyChanged("UseGradebookCategories");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseGradbookCategoryWeighting", DbType="Bit NOT NULL")]
		public bool UseGradbookCategoryWeighting
		{
			get
			{
				return this._UseGradbookCategoryWeighting;
			}
			set
			{
				if ((this._UseGradbookCategoryWeighting != value))
				{
					this.SendPropertyChanging();
					this._UseGradbookCategoryWeighting = value;
					this.SendPropertyChanged("UseGradbookCategoryWeighting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseGradingPeriod", DbType="Bit NOT NULL")]
		public bool UseGradingPeriod
		{
			get
			{
				return this._UseGradingPeriod;
			}
			set
			{
				if ((this._UseGradingPeriod != value))
				{
					this.SendPropertyChanging();
					this._UseGradingPeriod = value;
					this.SendPropertyChanged("UseGradingPeriod");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeFinal", DbType="Bit NOT NULL")]
		public bool IncludeFinal
		{
			get
			{
				return this._IncludeFinal;
			}
			set
			{
				if ((this._IncludeFinal != value))
				{
					this.SendPropertyChanging();
					this._IncludeFinal = value;
					this.SendPropertyChanged("IncludeFinal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rounding", DbType="Int NOT NULL")]
		public int Rounding
		{
			get
			{
				return this._Rounding;
			}
			set
			{
				if ((this._Rounding != value))
				{
					this.SendPropertyChanging();
					this._Rounding = value;
					this.SendPropertyChanged("Rounding");
				}
			}
		}
		
		/// <summary>
		/// Free text up to 50 characters in the mapping; nothing here checks it against a fixed set
		/// of values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisplayType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string DisplayType
		{
			get
			{
				return this._DisplayType;
			}
			set
			{
				if ((this._DisplayType != value))
				{
					this.SendPropertyChanging();
					this._DisplayType = value;
					this.SendPropertyChanged("DisplayType");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookScaleItem", Storage="_tw_GradebookScaleItems", ThisKey="GradebookID", OtherKey="GradebookID")]
		public EntitySet<tw_GradebookScaleItem> tw_GradebookScaleItems
		{
			get
			{
				return this._tw_GradebookScaleItems;
			}
			set
			{
				// Same Assign pattern as the template's collections; children gained or lost go
				// through the attach/detach methods below.
				this._tw_GradebookScaleItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookSpecialNotationItem", Storage="_tw_GradebookSpecialNotationItems", ThisKey="GradebookID", OtherKey="GradebookID")]
		public EntitySet<tw_GradebookSpecialNotationItem> tw_GradebookSpecialNotationItems
		{
			get
			{
				return this._tw_GradebookSpecialNotationItems;
			}
			set
			{
				this._tw_GradebookSpecialNotationItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookCategory", Storage="_tw_GradebookCategories", ThisKey="GradebookID", OtherKey="GradebookID")]
		public EntitySet<tw_GradebookCategory> tw_GradebookCategories
		{
			get
			{
				return this._tw_GradebookCategories;
			}
			set
			{
				this._tw_GradebookCategories.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookEntry", Storage="_tw_GradebookEntries", ThisKey="GradebookID", OtherKey="GradebookID")]
		public EntitySet<tw_GradebookEntry> tw_GradebookEntries
		{
			get
			{
				return this._tw_GradebookEntries;
			}
			set
			{
				this._tw_GradebookEntries.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key side of the template link. It writes the cached entity and the key together,
		/// so after a set through this property they agree.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookScaleTemplate_tw_Gradebook", Storage="_tw_GradebookScaleTemplate", ThisKey="GradebookScaleTemplateID", OtherKey="GradebookScaleTemplateID", IsForeignKey=true)]
		public tw_GradebookScaleTemplate tw_GradebookScaleTemplate
		{
			get
			{
				return this._tw_GradebookScaleTemplate.Entity;
			}
			set
			{
				tw_GradebookScaleTemplate previousValue = this._tw_GradebookScaleTemplate.Entity;
				// The second test lets the first assignment through even when it equals the
				// current value. On a new object previousValue is null, so assigning null still
				// marks the reference as assigned and sets the key to default(Guid); after that,
				// GradebookScaleTemplateID can no longer be set directly.
				if (((previousValue != value) 
							|| (this._tw_GradebookScaleTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The cached entity is cleared before calling Remove. Remove runs the old
						// template's detach callback, which assigns null here again; with Entity
						// already null and the reference marked assigned, that nested call fails
						// the test above and does nothing.
						this._tw_GradebookScaleTemplate.Entity = null;
						previousValue.tw_Gradebooks.Remove(this);
					}
					// The new entity is stored before Add for the same reason: the attach callback
					// that Add triggers assigns the same value back and finds nothing to change.
					this._tw_GradebookScaleTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_Gradebooks.Add(this);
						// Written straight into the field rather than through
						// GradebookScaleTemplateID, so the loaded-reference guard in that setter
						// does not throw.
						this._GradebookScaleTemplateID = value.GradebookScaleTemplateID;
					}
					else
					{
						this._GradebookScaleTemplateID = default(System.Guid);
					}
					// The notification names the navigation property, although the key changed as
					// well.
					this.SendPropertyChanged("tw_GradebookScaleTemplate");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the course link: it removes this gradebook from the old course's
		/// tw_Gradebooks, adds it to the new course's set, and copies CourseID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_Gradebook", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
		public tw_Course tw_Course
		{
			get
			{
				return this._tw_Course.Entity;
			}
			set
			{
				tw_Course previousValue = this._tw_Course.Entity;
				if (((previousValue != value) 
							|| (this._tw_Course.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before touching the old course's set, so any nested
						// assignment of null back to this property finds nothing to change.
						this._tw_Course.Entity = null;
						previousValue.tw_Gradebooks.Remove(this);
					}
					this._tw_Course.Entity = value;
					if ((value != null))
					{
						value.tw_Gradebooks.Add(this);
						this._CourseID = value.CourseID;
					}
					else
					{
						this._CourseID = default(System.Guid);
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Adding a scale item to this gradebook's set points the item's tw_Gradebook at this
		/// object; any further effect of that assignment rests with the item's setter.
		/// </summary>
		private void attach_tw_GradebookScaleItems(tw_GradebookScaleItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = this;
		}
		
		/// <summary>
		/// Removal from the set clears the item's reference, so the item no longer points at this
		/// gradebook.
		/// </summary>
		private void detach_tw_GradebookScaleItems(tw_GradebookScaleItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = null;
		}
		
		private void attach_tw_GradebookSpecialNotationItems(tw_GradebookSpecialNotationItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = this;
		}
		
		private void detach_tw_GradebookSpecialNotationItems(tw_GradebookSpecialNotationItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = null;
		}
		
		private void attach_tw_GradebookCategories(tw_GradebookCategory entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = this;
		}
		
		private void detach_tw_GradebookCategories(tw_GradebookCategory entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = null;
		}
		
		/// <summary>
		/// SendPropertyChanging comes first, so this gradebook is reported as changing before the
		/// entry's reference moves.
		/// </summary>
		private void attach_tw_GradebookEntries(tw_GradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = this;
		}
		
		private void detach_tw_GradebookEntries(tw_GradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Gradebook = null;
		}
	}
	
	/// <summary>
	/// Entity for dbo.tw_LeadInquiry: a child of one lead, with no child collections of its own.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadInquiry")]
	public class tw_LeadInquiry : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LeadInquiryID;
		
		private System.Guid _LeadID;
		
		/// <summary>
		/// The date is kept as VarChar(50) text; nothing here parses it or checks that it is a
		/// date.
		/// </summary>
		private string _DateOfInquiry;
		
		/// <summary>
		/// Optional column; as with the other nullable columns, null against null is not a change.
		/// </summary>
		private System.Nullable<System.Guid> _OverrideMetaDataGroupID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Lead> _tw_Lead;

        public tw_LeadInquiry()
		{
			this._tw_Lead = default(EntityRef<tw_Lead>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadInquiryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadInquiryID
		{
			get
			{
				return this._LeadInquiryID;
			}
			set
			{
				if ((this._LeadInquiryID != value))
				{
					this.SendPropertyChanging();
					this._LeadInquiryID = value;
					this.SendPropertyChanged("LeadInquiryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LeadID
		{
			get
			{
				return this._LeadID;
			}
			set
			{
				if ((this._LeadID != value))
				{
					// As on the gradebook, the raw LeadID is locked once tw_Lead is loaded or
					// assigned; set the lead through tw_Lead, which copies LeadID itself.
					if (this._tw_Lead.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadID = value;
					this.SendPropertyChanged("LeadID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfInquiry", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DateOfInquiry
		{
			get
			{
				return this._DateOfInquiry;
			}
			set
			{
				if ((this._DateOfInquiry != value))
				{
					this.SendPropertyChanging();
					this._DateOfInquiry = value;
					this.SendPropertyChanged("DateOfInquiry");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverrideMetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OverrideMetaDataGroupID
		{
			get
			{
				return this._OverrideMetaDataGroupID;
			}
			set
			{
				if ((this._OverrideMetaDataGroupID != value))
				{
					this.SendPropertyChanging();
					this._OverrideMetaDataGroupID = value;
					this.SendPropertyChanged("OverrideMetaDataGroupID");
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
		/// Foreign-key side of the lead link; it keeps tw_Lead, LeadID and the lead's
		/// tw_LeadInquiries in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadInquiry", Storage="_tw_Lead", ThisKey="LeadID", OtherKey="LeadID", IsForeignKey=true)]
		public tw_Lead tw_Lead
		{
			get
			{
				return this._tw_Lead.Entity;
			}
			set
			{
				tw_Lead previousValue = this._tw_Lead.Entity;
				if (((previousValue != value) 
							|| (this._tw_Lead.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so a nested assignment of null coming back from
						// the lead's side finds the value already null.
						this._tw_Lead.Entity = null;
						previousValue.tw_LeadInquiries.Remove(this);
					}
					this._tw_Lead.Entity = value;
					if ((value != null))
					{
						// Added only after Entity is set, so a call back into this setter sees the
						// same value and stops.
						value.tw_LeadInquiries.Add(this);
						this._LeadID = value.LeadID;
					}
					else
					{
						// With no lead, LeadID goes back to default(Guid) instead of keeping the
						// old lead's key.
						this._LeadID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Lead");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Same notification helpers as the other two classes. Each class carries its own copy and
		/// its own shared changing args.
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
