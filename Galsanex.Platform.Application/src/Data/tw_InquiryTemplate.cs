/*
 * Maps one row of dbo.tw_InquiryTemplate to an object that reports its own changes. Plain column
 * setters return early on equal values; otherwise they raise PropertyChanging, write the field and
 * raise PropertyChanged. Five nullable foreign-key columns each pair with an EntityRef:
 * MetaDataGroupID with tw_MetaDataGroup, DefaultTaskTemplateID with tw_TaskTemplate and
 * InitialWorkflowID with tw_Workflow. IntroTemplateID and SuccessTemplateID pair with tw_Template
 * and tw_Template1, which both point at the tw_Template table. Each reference setter moves this
 * object between the related entities' collections and copies the related key into the matching
 * column, and each key setter throws once its reference has been loaded or assigned.
 */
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_InquiryTemplate")]
	public class tw_InquiryTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging notice. The empty property name tells listeners that
		/// something will change without saying what.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _InquiryTemplateID;
		
		private System.Nullable<System.Guid> _MetaDataGroupID;
		
		private string _Title;
		
		private string _Description;
		
		private System.Nullable<System.Guid> _DefaultTaskTemplateID;
		
		private System.Nullable<System.Guid> _InitialWorkflowID;
		
		private string _InquiryMethod;
		
		private System.Nullable<System.Guid> _IntroTemplateID;
		
		private System.Nullable<System.Guid> _SuccessTemplateID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Reference tied to IntroTemplateID. Both this field and _tw_Template1 target tw_Template,
		/// so they are told apart only by the key column each is tied to.
		/// </summary>
		private EntityRef<tw_Template> _tw_Template;
		
		/// <summary>
		/// Reference tied to SuccessTemplateID, tracked on the template in a separate collection,
		/// tw_InquiryTemplates1.
		/// </summary>
		private EntityRef<tw_Template> _tw_Template1;
		
		private EntityRef<tw_Workflow> _tw_Workflow;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
		private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;
		
		public tw_InquiryTemplate()
		{
			// Every reference starts unassigned, so the key setters below can change their columns
			// freely until an object is loaded or set.
			this._tw_Template = default(EntityRef<tw_Template>);
			this._tw_Template1 = default(EntityRef<tw_Template>);
			this._tw_Workflow = default(EntityRef<tw_Workflow>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InquiryTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid InquiryTemplateID
		{
			get
			{
				return this._InquiryTemplateID;
			}
			set
			{
				// An equal value returns early, so assigning the current key raises no
				// notifications.
				if ((this._InquiryTemplateID != value))
				{
					this.SendPropertyChanging();
					this._InquiryTemplateID = value;
					this.SendPropertyChanged("InquiryTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MetaDataGroupID
		{
			get
			{
				return this._MetaDataGroupID;
			}
			set
			{
				if ((this._MetaDataGroupID != value))
				{
					// After the group object is loaded or assigned, changing the raw key throws.
					// Callers must set tw_MetaDataGroup instead, so that key and object change
					// together.
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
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
				// String != compares contents, so an equal but distinct string raises no events.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultTaskTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DefaultTaskTemplateID
		{
			get
			{
				return this._DefaultTaskTemplateID;
			}
			set
			{
				if ((this._DefaultTaskTemplateID != value))
				{
					// Guarded by _tw_TaskTemplate, the reference whose association names this key.
					if (this._tw_TaskTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DefaultTaskTemplateID = value;
					this.SendPropertyChanged("DefaultTaskTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InitialWorkflowID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InitialWorkflowID
		{
			get
			{
				return this._InitialWorkflowID;
			}
			set
			{
				if ((this._InitialWorkflowID != value))
				{
					// Guarded by _tw_Workflow. Once a workflow is attached, change it through the
					// tw_Workflow property rather than this key.
					if (this._tw_Workflow.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InitialWorkflowID = value;
					this.SendPropertyChanged("InitialWorkflowID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InquiryMethod", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string InquiryMethod
		{
			get
			{
				return this._InquiryMethod;
			}
			set
			{
				if ((this._InquiryMethod != value))
				{
					this.SendPropertyChanging();
					this._InquiryMethod = value;
					this.SendPropertyChanged("InquiryMethod");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IntroTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> IntroTemplateID
		{
			get
			{
				return this._IntroTemplateID;
			}
			set
			{
				if ((this._IntroTemplateID != value))
				{
					// IntroTemplateID is guarded by _tw_Template, not _tw_Template1, so loading
					// the success template does not lock this key.
					if (this._tw_Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IntroTemplateID = value;
					this.SendPropertyChanged("IntroTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SuccessTemplateID
		{
			get
			{
				return this._SuccessTemplateID;
			}
			set
			{
				if ((this._SuccessTemplateID != value))
				{
					// SuccessTemplateID is guarded only by _tw_Template1, so the intro and success
					// keys can be locked independently.
					if (this._tw_Template1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuccessTemplateID = value;
					this.SendPropertyChanged("SuccessTemplateID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_InquiryTemplate", Storage="_tw_Template", ThisKey="IntroTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template
		{
			get
			{
				return this._tw_Template.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template.Entity;
				// The second test lets the first assignment run even when it repeats the current
				// null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._tw_Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this object is removed from the old
						// template's tw_InquiryTemplates. A call back into this setter with null
						// then finds nothing left to change.
						this._tw_Template.Entity = null;
						previousValue.tw_InquiryTemplates.Remove(this);
					}
					this._tw_Template.Entity = value;
					if ((value != null))
					{
						// Joins tw_InquiryTemplates, the intro-side collection, then copies the
						// key. Setting tw_Template to a template whose TemplateID is X leaves
						// IntroTemplateID equal to X.
						value.tw_InquiryTemplates.Add(this);
						this._IntroTemplateID = value.TemplateID;
					}
					else
					{
						// Without a template, the nullable key becomes null rather than an empty
						// Guid.
						this._IntroTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_InquiryTemplate1", Storage="_tw_Template1", ThisKey="SuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template1
		{
			get
			{
				return this._tw_Template1.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template1.Entity = null;
						// The success side uses tw_InquiryTemplates1, which keeps the intro and
						// success roles in separate collections on the same template.
						previousValue.tw_InquiryTemplates1.Remove(this);
					}
					this._tw_Template1.Entity = value;
					if ((value != null))
					{
						value.tw_InquiryTemplates1.Add(this);
						// Copies the template's key into SuccessTemplateID only; the intro key is
						// left as it was.
						this._SuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._SuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_InquiryTemplate", Storage="_tw_Workflow", ThisKey="InitialWorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
		public tw_Workflow tw_Workflow
		{
			get
			{
				return this._tw_Workflow.Entity;
			}
			set
			{
				tw_Workflow previousValue = this._tw_Workflow.Entity;
				if (((previousValue != value) 
							|| (this._tw_Workflow.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Workflow.Entity = null;
						// Same order as the template references: clear the reference first, then
						// leave the old workflow's collection, so a call back ends at the change
						// check.
						previousValue.tw_InquiryTemplates.Remove(this);
					}
					this._tw_Workflow.Entity = value;
					if ((value != null))
					{
						value.tw_InquiryTemplates.Add(this);
						// Keeps InitialWorkflowID equal to the attached workflow's WorkflowID.
						this._InitialWorkflowID = value.WorkflowID;
					}
					else
					{
						this._InitialWorkflowID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Workflow");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_InquiryTemplate", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_InquiryTemplates.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_InquiryTemplates.Add(this);
						// The key column carries the same name, MetaDataGroupID, on both sides of
						// this link.
						this._MetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._MetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_InquiryTemplate", Storage="_tw_TaskTemplate", ThisKey="DefaultTaskTemplateID", OtherKey="TaskTemplateID", IsForeignKey=true)]
		public tw_TaskTemplate tw_TaskTemplate
		{
			get
			{
				return this._tw_TaskTemplate.Entity;
			}
			set
			{
				tw_TaskTemplate previousValue = this._tw_TaskTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_TaskTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_TaskTemplate.Entity = null;
						previousValue.tw_InquiryTemplates.Remove(this);
					}
					this._tw_TaskTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_InquiryTemplates.Add(this);
						// This reference fills DefaultTaskTemplateID, the column named as ThisKey
						// in its association, not a column named after the property.
						this._DefaultTaskTemplateID = value.TaskTemplateID;
					}
					else
					{
						this._DefaultTaskTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_TaskTemplate");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
        {
			if ((this.PropertyChanging != null))
			{
				// Reuses the shared empty-name arguments rather than building new ones for each
				// change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
        }
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Each changed notice carries the property name, unlike the changing notice.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
    }

}
#pragma warning restore 1591
