namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ProgramGroupJoinProgram")]
	public partial class tw_ProgramGroupJoinProgram : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ProgramGroupJoinProgramID;
		
		private System.Guid _ProgramGroupID;
		
		private System.Guid _ProgramID;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		private EntityRef<tw_Program> _tw_Program;

		private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnProgramGroupJoinProgramIDChanging(System.Guid value);
    partial void OnProgramGroupJoinProgramIDChanged();
    partial void OnProgramGroupIDChanging(System.Guid value);
    partial void OnProgramGroupIDChanged();
    partial void OnProgramIDChanging(System.Guid value);
    partial void OnProgramIDChanged();
    partial void OnOrderChanging(int value);
    partial void OnOrderChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_ProgramGroupJoinProgram()
		{
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramGroupJoinProgramID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ProgramGroupJoinProgramID
		{
			get
			{
				return this._ProgramGroupJoinProgramID;
			}
			set
			{
				if ((this._ProgramGroupJoinProgramID != value))
				{
					this.OnProgramGroupJoinProgramIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramGroupJoinProgramID = value;
					this.SendPropertyChanged("ProgramGroupJoinProgramID");
					this.OnProgramGroupJoinProgramIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramGroupID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProgramGroupID
		{
			get
			{
				return this._ProgramGroupID;
			}
			set
			{
				if ((this._ProgramGroupID != value))
				{
					if (this._tw_ProgramGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramGroupIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramGroupID = value;
					this.SendPropertyChanged("ProgramGroupID");
					this.OnProgramGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProgramID
		{
			get
			{
				return this._ProgramID;
			}
			set
			{
				if ((this._ProgramID != value))
				{
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramID = value;
					this.SendPropertyChanged("ProgramID");
					this.OnProgramIDChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_ProgramGroupJoinProgram", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program
		{
			get
			{
				return this._tw_Program.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Program.Entity = null;
						previousValue.tw_ProgramGroupJoinPrograms.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_ProgramGroupJoinPrograms.Add(this);
						this._ProgramID = value.ProgramID;
					}
					else
					{
						this._ProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_ProgramGroupJoinProgram", Storage="_tw_ProgramGroup", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID", IsForeignKey=true)]
		public tw_ProgramGroup tw_ProgramGroup
		{
			get
			{
				return this._tw_ProgramGroup.Entity;
			}
			set
			{
				tw_ProgramGroup previousValue = this._tw_ProgramGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_ProgramGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ProgramGroup.Entity = null;
						previousValue.tw_ProgramGroupJoinPrograms.Remove(this);
					}
					this._tw_ProgramGroup.Entity = value;
					if ((value != null))
					{
						value.tw_ProgramGroupJoinPrograms.Add(this);
						this._ProgramGroupID = value.ProgramGroupID;
					}
					else
					{
						this._ProgramGroupID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ProgramGroup");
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
#pragma warning restore 1591
