/*
 * Maps one row of dbo.tw_CoreRequirementAreaJoinCourseTemplate, which links one core requirement
 * area to one course template by their keys. Scalar properties raise PropertyChanging before and
 * PropertyChanged after a real change so tracking can record edits. Each of the two associations
 * pairs a key field with an EntityRef; its setter updates the reference, the other side's
 * collection and the key together. The raw key setters reject changes once the matching reference
 * is loaded or assigned. On the area side, the area's tw_CoreRequirementAreaJoinCourseTemplates
 * set calls back into tw_CoreRequirementArea here on every add and remove, and the setter's order
 * of steps makes those nested calls end at once.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	#pragma warning disable 1591

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirementAreaJoinCourseTemplate")]
	public class tw_CoreRequirementAreaJoinCourseTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every changing notice, as no property name is carried.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CoreRequirementAreaJoinCourseTemplateID;
		
		private System.Guid _CoreRequirementAreaID;
		
		private System.Guid _CourseTemplateID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Parent area reference; while it holds a value, _CoreRequirementAreaID may be changed
		/// only through the tw_CoreRequirementArea property.
		/// </summary>
		private EntityRef<tw_CoreRequirementArea> _tw_CoreRequirementArea;
		
		private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;

		/// <summary>
		/// Empty references report HasLoadedOrAssignedValue as false, which lets the first
		/// association assignment run even when it assigns null.
		/// </summary>
		public tw_CoreRequirementAreaJoinCourseTemplate()
		{
			this._tw_CoreRequirementArea = default(EntityRef<tw_CoreRequirementArea>);
			this._tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaJoinCourseTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CoreRequirementAreaJoinCourseTemplateID
		{
			get
			{
				return this._CoreRequirementAreaJoinCourseTemplateID;
			}
			set
			{
				if ((this._CoreRequirementAreaJoinCourseTemplateID != value))
				{
					this.SendPropertyChanging();
					this._CoreRequirementAreaJoinCourseTemplateID = value;
					this.SendPropertyChanged("CoreRequirementAreaJoinCourseTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CoreRequirementAreaID
		{
			get
			{
				return this._CoreRequirementAreaID;
			}
			set
			{
				if ((this._CoreRequirementAreaID != value))
				{
					// Throws once the area reference is loaded or assigned, so the key cannot
					// drift from the object it names.
					if (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CoreRequirementAreaID = value;
					this.SendPropertyChanged("CoreRequirementAreaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseTemplateID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CourseTemplateID
		{
			get
			{
				return this._CourseTemplateID;
			}
			set
			{
				if ((this._CourseTemplateID != value))
				{
					// Throws once the course template reference is loaded or assigned; move the
					// link through tw_CourseTemplate instead.
					if (this._tw_CourseTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CourseTemplateID = value;
					this.SendPropertyChanged("CourseTemplateID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinCourseTemplate", Storage="_tw_CoreRequirementArea", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID", IsForeignKey=true)]
		public tw_CoreRequirementArea tw_CoreRequirementArea
		{
			get
			{
				return this._tw_CoreRequirementArea.Entity;
			}
			set
			{
				tw_CoreRequirementArea previousValue = this._tw_CoreRequirementArea.Entity;
				// A repeat assignment of the same area is skipped, but a first assignment always
				// runs so the reference becomes assigned.
				if (((previousValue != value) 
							|| (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before removal so that the old area's detach callback, which
						// sets this property to null, meets an assigned null reference and stops.
						this._tw_CoreRequirementArea.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinCourseTemplates.Remove(this);
					}
					this._tw_CoreRequirementArea.Entity = value;
					if ((value != null))
					{
						// The reference is set before Add, so the attach callback's assignment of
						// this same area finds no change; then the area's key is copied into the
						// field, bypassing the guarded CoreRequirementAreaID setter.
						value.tw_CoreRequirementAreaJoinCourseTemplates.Add(this);
						this._CoreRequirementAreaID = value.CoreRequirementAreaID;
					}
					else
					{
						// With no area the key reverts to default(Guid).
						this._CoreRequirementAreaID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CoreRequirementArea");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_CoreRequirementAreaJoinCourseTemplate", Storage="_tw_CourseTemplate", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID", IsForeignKey=true)]
		public tw_CourseTemplate tw_CourseTemplate
		{
			get
			{
				return this._tw_CourseTemplate.Entity;
			}
			set
			{
				tw_CourseTemplate previousValue = this._tw_CourseTemplate.Entity;
				// Same guard as the area association: a real change, or the first assignment of
				// any value.
				if (((previousValue != value) 
							|| (this._tw_CourseTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clear first, then leave the old template's
						// tw_CoreRequirementAreaJoinCourseTemplates, so a callback that nulls this
						// property does nothing.
						this._tw_CourseTemplate.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinCourseTemplates.Remove(this);
					}
					this._tw_CourseTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementAreaJoinCourseTemplates.Add(this);
						// For example, a template with key T leaves _CourseTemplateID equal to T;
						// only the tw_CourseTemplate change is announced, not CourseTemplateID.
						this._CourseTemplateID = value.CourseTemplateID;
					}
					else
					{
						this._CourseTemplateID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CourseTemplate");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises nothing when no handler is attached; virtual so a subclass may change the notice.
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
#pragma warning restore 1591
