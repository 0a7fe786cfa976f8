/*
 * Maps one row of dbo.tw_Workflow to a LINQ to SQL entity. Besides its own columns, it is linked
 * both ways to related rows: seven child collections, two references to other workflows through
 * ParentWorkflowID and NextWorkflowID, and one to a tw_Filter through CheckpointFilterID. Column
 * setters follow a change-only pattern of hook, PropertyChanging, write, PropertyChanged, hook.
 * Reference setters copy the related key into the matching column field and add or remove this
 * workflow in the other side's collection. Each collection is built with attach and detach
 * callbacks that set or clear the child's back-reference. Either side of a link can therefore be
 * changed, and the other side follows.
 */
namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Workflow")]
	public partial class tw_Workflow : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// As in the other entities, one empty-named argument is reused for every PropertyChanging
		/// event, so subscribers learn only that this object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _WorkflowID;
		
		/// <summary>
		/// The parent key is backed by the _tw_Workflow1 reference and listed on the parent in
		/// tw_Workflows. Null means the workflow has no parent.
		/// </summary>
		private System.Nullable<System.Guid> _ParentWorkflowID;
		
		/// <summary>
		/// The next-workflow key is backed by the _tw_Workflow2 reference and listed on the target
		/// in tw_Workflows1. Note that the numeric suffixes of the reference and collection names
		/// do not match.
		/// </summary>
		private System.Nullable<System.Guid> _NextWorkflowID;
		
		private string _WorkflowType;
		
		private string _Title;
		
		private string _Description;
		
		private bool _IsStateful;
		
		private System.Nullable<System.Guid> _CheckpointFilterID;
		
		private string _Color;
		
		private int _Order;
		
		private int _AverageTime;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		private EntitySet<tw_WorkflowJoinTaskTemplate> _tw_WorkflowJoinTaskTemplates;

		/// <summary>
		/// Workflows whose ParentWorkflowID points at this one; its callbacks keep each child's
		/// tw_Workflow1 in step.
		/// </summary>
		private EntitySet<tw_Workflow> _tw_Workflows;

		/// <summary>
		/// Workflows whose NextWorkflowID points at this one; its callbacks keep each member's
		/// tw_Workflow2 in step.
		/// </summary>
		private EntitySet<tw_Workflow> _tw_Workflows1;

		private EntitySet<tw_WorkflowState> _tw_WorkflowStates;

		private EntitySet<tw_InquiryTemplate> _tw_InquiryTemplates;

		private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows;

		private EntitySet<tw_Inquiry> _tw_Inquiries;

		private EntityRef<tw_Workflow> _tw_Workflow1;

		private EntityRef<tw_Workflow> _tw_Workflow2;

		private EntityRef<tw_Filter> _tw_Filter;
		
		public tw_Workflow()
		{
			// Every collection is created with an attach and a detach callback. Adding a child,
			// removing a child, or assigning a whole set then passes through those methods, which
			// set or clear the child's reference to this workflow.
			this._tw_WorkflowJoinTaskTemplates = new EntitySet<tw_WorkflowJoinTaskTemplate>(new Action<tw_WorkflowJoinTaskTemplate>(this.attach_tw_WorkflowJoinTaskTemplates), new Action<tw_WorkflowJoinTaskTemplate>(this.detach_tw_WorkflowJoinTaskTemplates));
			this._tw_Workflows = new EntitySet<tw_Workflow>(new Action<tw_Workflow>(this.attach_tw_Workflows), new Action<tw_Workflow>(this.detach_tw_Workflows));
			this._tw_Workflows1 = new EntitySet<tw_Workflow>(new Action<tw_Workflow>(this.attach_tw_Workflows1), new Action<tw_Workflow>(this.detach_tw_Workflows1));
			this._tw_WorkflowStates = new EntitySet<tw_WorkflowState>(new Action<tw_WorkflowState>(this.attach_tw_WorkflowStates), new Action<tw_WorkflowState>(this.detach_tw_WorkflowStates));
			this._tw_InquiryTemplates = new EntitySet<tw_InquiryTemplate>(new Action<tw_InquiryTemplate>(this.attach_tw_InquiryTemplates), new Action<tw_InquiryTemplate>(this.detach_tw_InquiryTemplates));
			this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(this.attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(this.detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows));
			this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
			this._tw_Workflow1 = default(EntityRef<tw_Workflow>);
			this._tw_Workflow2 = default(EntityRef<tw_Workflow>);
			this._tw_Filter = default(EntityRef<tw_Filter>);
			// OnCreated runs last, so a partial implementation can already use every collection
			// and reference.
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkflowID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid WorkflowID
		{
			get
			{
				return this._WorkflowID;
			}
			set
			{
				// No change, no notification: an equal value returns at once. The Changing hook
				// sees the new value while the field still holds the old one, and PropertyChanging
				// likewise fires before the write.
				if ((this._WorkflowID != value))
				{
					this.OnWorkflowIDChanging(value);
					this.SendPropertyChanging();
					this._WorkflowID = value;
					this.SendPropertyChanged("WorkflowID");
					this.OnWorkflowIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentWorkflowID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentWorkflowID
		{
			get
			{
				return this._ParentWorkflowID;
			}
			set
			{
				if ((this._ParentWorkflowID != value))
				{
					// Guards the parent key once tw_Workflow1 has been loaded or assigned. For
					// example, after reading child.tw_Workflow1, setting child.ParentWorkflowID to
					// another id throws ForeignKeyReferenceAlreadyHasValueException. Reparent by
					// assigning tw_Workflow1 instead.
					if (this._tw_Workflow1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentWorkflowIDChanging(value);
					this.SendPropertyChanging();
					this._ParentWorkflowID = value;
					this.SendPropertyChanged("ParentWorkflowID");
					this.OnParentWorkflowIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NextWorkflowID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> NextWorkflowID
		{
			get
			{
				return this._NextWorkflowID;
			}
			set
			{
				if ((this._NextWorkflowID != value))
				{
					if (this._tw_Workflow2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnNextWorkflowIDChanging(value);
					this.SendPropertyChanging();
					this._NextWorkflowID = value;
					this.SendPropertyChanged("NextWorkflowID");
					this.OnNextWorkflowIDChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as required in the mapping; the setter itself still
		/// accepts null without complaint.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkflowType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string WorkflowType
		{
			get
			{
				return this._WorkflowType;
			}
			set
			{
				if ((this._WorkflowType != value))
				{
					this.OnWorkflowTypeChanging(value);
					this.SendPropertyChanging();
					this._WorkflowType = value;
					this.SendPropertyChanged("WorkflowType");
					this.OnWorkflowTypeChanged();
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsStateful", DbType="Bit NOT NULL")]
		public bool IsStateful
		{
			get
			{
				return this._IsStateful;
			}
			set
			{
				if ((this._IsStateful != value))
				{
					this.OnIsStatefulChanging(value);
					this.SendPropertyChanging();
					this._IsStateful = value;
					this.SendPropertyChanged("IsStateful");
					this.OnIsStatefulChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckpointFilterID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CheckpointFilterID
		{
			get
			{
				return this._CheckpointFilterID;
			}
			set
			{
				if ((this._CheckpointFilterID != value))
				{
					if (this._tw_Filter.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCheckpointFilterIDChanging(value);
					this.SendPropertyChanging();
					this._CheckpointFilterID = value;
					this.SendPropertyChanged("CheckpointFilterID");
					this.OnCheckpointFilterIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.OnColorChanging(value);
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
					this.OnColorChanged();
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a reserved SQL word and would otherwise
		/// break the generated statements.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.OnOrderChanging(value);
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
					this.OnOrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AverageTime", DbType="Int NOT NULL")]
		public int AverageTime
		{
			get
			{
				return this._AverageTime;
			}
			set
			{
				if ((this._AverageTime != value))
				{
					this.OnAverageTimeChanging(value);
					this.SendPropertyChanging();
					this._AverageTime = value;
					this.SendPropertyChanged("AverageTime");
					this.OnAverageTimeChanged();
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_WorkflowJoinTaskTemplate", Storage="_tw_WorkflowJoinTaskTemplates", ThisKey="WorkflowID", OtherKey="WorkflowID")]
		public EntitySet<tw_WorkflowJoinTaskTemplate> tw_WorkflowJoinTaskTemplates
		{
			get
			{
				return this._tw_WorkflowJoinTaskTemplates;
			}
			set
			{
				// Assign replaces the contents of the existing set with the items in value instead
				// of replacing the set object. The callbacks wired in the constructor stay
				// attached, and each added or removed item is linked or unlinked through them.
				this._tw_WorkflowJoinTaskTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Links this workflow's WorkflowID to the children's ParentWorkflowID. It shares the
		/// association name tw_Workflow_tw_Workflow with the tw_Workflow1 reference, which is how
		/// the two ends are paired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Workflow", Storage="_tw_Workflows", ThisKey="WorkflowID", OtherKey="ParentWorkflowID")]
		public EntitySet<tw_Workflow> tw_Workflows
		{
			get
			{
				return this._tw_Workflows;
			}
			set
			{
				this._tw_Workflows.Assign(value);
			}
		}
		
		/// <summary>
		/// Pairs with the tw_Workflow2 reference under the name tw_Workflow_tw_Workflow1, matching
		/// on NextWorkflowID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Workflow1", Storage="_tw_Workflows1", ThisKey="WorkflowID", OtherKey="NextWorkflowID")]
		public EntitySet<tw_Workflow> tw_Workflows1
		{
			get
			{
				return this._tw_Workflows1;
			}
			set
			{
				this._tw_Workflows1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_WorkflowState", Storage="_tw_WorkflowStates", ThisKey="WorkflowID", OtherKey="WorkflowID")]
		public EntitySet<tw_WorkflowState> tw_WorkflowStates
		{
			get
			{
				return this._tw_WorkflowStates;
			}
			set
			{
				this._tw_WorkflowStates.Assign(value);
			}
		}
		
		/// <summary>
		/// Matches on the templates' InitialWorkflowID column rather than WorkflowID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_InquiryTemplate", Storage="_tw_InquiryTemplates", ThisKey="WorkflowID", OtherKey="InitialWorkflowID")]
		public EntitySet<tw_InquiryTemplate> tw_InquiryTemplates
		{
			get
			{
				return this._tw_InquiryTemplates;
			}
			set
			{
				this._tw_InquiryTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows", ThisKey="WorkflowID", OtherKey="WorkflowID")]
		public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows
		{
			get
			{
				return this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows;
			}
			set
			{
				this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Assign(value);
			}
		}
		
		/// <summary>
		/// Matches on the inquiries' ParentWorkflowID column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Inquiry", Storage="_tw_Inquiries", ThisKey="WorkflowID", OtherKey="ParentWorkflowID")]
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
		
		/// <summary>
		/// The parent workflow, resolved from ParentWorkflowID; it is the many-to-one end of
		/// tw_Workflows.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Workflow", Storage="_tw_Workflow1", ThisKey="ParentWorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
		public tw_Workflow tw_Workflow1
		{
			get
			{
				return this._tw_Workflow1.Entity;
			}
			set
			{
				tw_Workflow previousValue = this._tw_Workflow1.Entity;
				// The setter proceeds on a different parent, or when the reference was never
				// loaded or assigned. An unloaded reference set to null is therefore still
				// recorded as assigned, which activates the ParentWorkflowID guard.
				if (((previousValue != value) 
							|| (this._tw_Workflow1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove matters because Remove leads to
						// detach_tw_Workflows, which sets this.tw_Workflow1 to null. That nested
						// call finds the previous value already null and marked assigned, so it
						// returns instead of recursing.
						this._tw_Workflow1.Entity = null;
						previousValue.tw_Workflows.Remove(this);
					}
					// Storing the new parent before Add matters for the same reason. Add leads to
					// attach_tw_Workflows, which sets this.tw_Workflow1 to the same parent; the
					// nested call sees an equal, assigned value and stops.
					this._tw_Workflow1.Entity = value;
					if ((value != null))
					{
						value.tw_Workflows.Add(this);
						// The parent's id is copied straight into the field. For example,
						// assigning a parent whose WorkflowID is P leaves ParentWorkflowID equal
						// to P without running the ParentWorkflowID setter, its guard or its
						// hooks.
						this._ParentWorkflowID = value.WorkflowID;
					}
					else
					{
						// A null parent stores a null key, because the column is nullable.
						this._ParentWorkflowID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Workflow1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Workflow1", Storage="_tw_Workflow2", ThisKey="NextWorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
		public tw_Workflow tw_Workflow2
		{
			get
			{
				return this._tw_Workflow2.Entity;
			}
			set
			{
				tw_Workflow previousValue = this._tw_Workflow2.Entity;
				if (((previousValue != value) 
							|| (this._tw_Workflow2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Workflow2.Entity = null;
						// Mirrors tw_Workflow1 for the next-workflow link, using the target's
						// tw_Workflows1 collection and the NextWorkflowID field.
						previousValue.tw_Workflows1.Remove(this);
					}
					this._tw_Workflow2.Entity = value;
					if ((value != null))
					{
						value.tw_Workflows1.Add(this);
						this._NextWorkflowID = value.WorkflowID;
					}
					else
					{
						this._NextWorkflowID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Workflow2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_Workflow", Storage="_tw_Filter", ThisKey="CheckpointFilterID", OtherKey="FilterID", IsForeignKey=true)]
		public tw_Filter tw_Filter
		{
			get
			{
				return this._tw_Filter.Entity;
			}
			set
			{
				tw_Filter previousValue = this._tw_Filter.Entity;
				if (((previousValue != value) 
							|| (this._tw_Filter.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Filter.Entity = null;
						// The filter side keeps its own tw_Workflows collection, matched here
						// through CheckpointFilterID and FilterID.
						previousValue.tw_Workflows.Remove(this);
					}
					this._tw_Filter.Entity = value;
					if ((value != null))
					{
						value.tw_Workflows.Add(this);
						// The filter's FilterID becomes CheckpointFilterID directly, bypassing
						// that column's guard and hooks.
						this._CheckpointFilterID = value.FilterID;
					}
					else
					{
						this._CheckpointFilterID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Filter");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		partial void OnCreated();

		partial void OnWorkflowIDChanging(System.Guid value);
		partial void OnWorkflowIDChanged();
		partial void OnParentWorkflowIDChanging(System.Nullable<System.Guid> value);
		partial void OnParentWorkflowIDChanged();
		partial void OnNextWorkflowIDChanging(System.Nullable<System.Guid> value);
		partial void OnNextWorkflowIDChanged();
		partial void OnWorkflowTypeChanging(string value);
		partial void OnWorkflowTypeChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnIsStatefulChanging(bool value);
		partial void OnIsStatefulChanged();
		partial void OnCheckpointFilterIDChanging(System.Nullable<System.Guid> value);
		partial void OnCheckpointFilterIDChanged();
		partial void OnColorChanging(string value);
		partial void OnColorChanged();
		partial void OnOrderChanging(int value);
		partial void OnOrderChanged();
		partial void OnAverageTimeChanging(int value);
		partial void OnAverageTimeChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();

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
		/// Called by the collection when an item is added. This parent first raises its own
		/// PropertyChanging, then points the item's tw_Workflow at itself so both ends agree.
		/// </summary>
		private void attach_tw_WorkflowJoinTaskTemplates(tw_WorkflowJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = this;
		}
		
		private void detach_tw_WorkflowJoinTaskTemplates(tw_WorkflowJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = null;
		}
		
		/// <summary>
		/// For a workflow added to tw_Workflows, this sets its tw_Workflow1 to this parent. That
		/// setter copies WorkflowID into the child's ParentWorkflowID and, if the child had another
		/// parent, removes it from that parent's tw_Workflows.
		/// </summary>
		private void attach_tw_Workflows(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow1 = this;
		}
		
		/// <summary>
		/// Clearing tw_Workflow1 on a removed child also sets its ParentWorkflowID to null. The
		/// child is left without a parent rather than deleted.
		/// </summary>
		private void detach_tw_Workflows(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow1 = null;
		}
		
		/// <summary>
		/// The next-workflow counterpart: an item added to tw_Workflows1 gets this workflow as its
		/// tw_Workflow2, and its NextWorkflowID follows.
		/// </summary>
		private void attach_tw_Workflows1(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow2 = this;
		}
		
		private void detach_tw_Workflows1(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow2 = null;
		}
		
		private void attach_tw_WorkflowStates(tw_WorkflowState entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = this;
		}
		
		private void detach_tw_WorkflowStates(tw_WorkflowState entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = null;
		}
		
		private void attach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = this;
		}
		
		private void detach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = null;
		}
		
		private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = this;
		}
		
		private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = null;
		}
		
		/// <summary>
		/// The link goes through the inquiry's tw_Workflow reference; the key it writes there
		/// depends on that class's mapping.
		/// </summary>
		private void attach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = this;
		}
		
		private void detach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Workflow = null;
		}
	}
}
#pragma warning restore 1591
