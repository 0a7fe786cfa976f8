/*
 * Maps one row of dbo.tw_EvaluationMatrixJoin for LINQ to SQL: it ties an evaluation matrix to a
 * parent given by ParentID and ParentSystemClassID, with ordering, flags, audit columns and a
 * public description. Setters follow one pattern: an equal value is ignored; otherwise
 * PropertyChanging fires, the field is stored, and PropertyChanged fires with the property name.
 * EvaluationMatrixID and ParentSystemClassID are backed by EntityRefs, so their raw setters throw
 * once the related entity is present. The two association properties keep the related entity's
 * tw_EvaluationMatrixJoins collection and the key field in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EvaluationMatrixJoin")]
	public class tw_EvaluationMatrixJoin : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name args for every PropertyChanging raise, so listeners are not told which
		/// property changes.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _EvaluationMatrixJoinID;
		
		private System.Guid _EvaluationMatrixID;
		
		/// <summary>
		/// No association in this class uses ParentID, so its setter never throws and nothing here
		/// keeps it consistent with tw_SystemClass.
		/// </summary>
		private System.Guid _ParentID;
		
		/// <summary>
		/// Foreign key to SystemClassID; falls back to 0 when the system class reference is
		/// cleared.
		/// </summary>
		private int _ParentSystemClassID;
		
		private int _Order;
		
		private bool _Active;
		
		private bool _ShowComparisonMatrix;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _PublicDescription;

		private EntityRef<tw_SystemClass> _tw_SystemClass;

		private EntityRef<tw_EvaluationMatrix> _tw_EvaluationMatrix;

		/// <summary>
		/// Starting with empty EntityRefs lets EvaluationMatrixID and ParentSystemClassID be set
		/// directly until an entity is attached or loaded.
		/// </summary>
		public tw_EvaluationMatrixJoin()
		{
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_EvaluationMatrix = default(EntityRef<tw_EvaluationMatrix>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EvaluationMatrixJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid EvaluationMatrixJoinID
		{
			get
			{
				return this._EvaluationMatrixJoinID;
			}
			set
			{
				if ((this._EvaluationMatrixJoinID != value))
				{
					this.SendPropertyChanging();
					this._EvaluationMatrixJoinID = value;
					this.SendPropertyChanged("EvaluationMatrixJoinID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EvaluationMatrixID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EvaluationMatrixID
		{
			get
			{
				return this._EvaluationMatrixID;
			}
			set
			{
				if ((this._EvaluationMatrixID != value))
				{
					// Once a matrix entity is loaded or assigned, changing the ID alone would
					// contradict it, so this throws; change the tw_EvaluationMatrix property
					// instead.
					if (this._tw_EvaluationMatrix.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EvaluationMatrixID = value;
					this.SendPropertyChanged("EvaluationMatrixID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
		public int ParentSystemClassID
		{
			get
			{
				return this._ParentSystemClassID;
			}
			set
			{
				if ((this._ParentSystemClassID != value))
				{
					// Same guard for the system class link: with tw_SystemClass present, a new
					// ParentSystemClassID throws rather than diverging from it.
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a SQL reserved word; unbracketed, the SQL
		/// built for this column would not parse.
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
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
				}
			}
		}
		
		/// <summary>
		/// Non-null bit; a new instance starts false until set or loaded.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowComparisonMatrix", DbType="Bit NOT NULL")]
		public bool ShowComparisonMatrix
		{
			get
			{
				return this._ShowComparisonMatrix;
			}
			set
			{
				if ((this._ShowComparisonMatrix != value))
				{
					this.SendPropertyChanging();
					this._ShowComparisonMatrix = value;
					this.SendPropertyChanged("ShowComparisonMatrix");
				}
			}
		}
		
		/// <summary>
		/// Not stamped here; callers must set Created and Modified themselves.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicDescription", DbType="NVarChar(MAX)")]
		public string PublicDescription
		{
			get
			{
				return this._PublicDescription;
			}
			set
			{
				if ((this._PublicDescription != value))
				{
					this.SendPropertyChanging();
					this._PublicDescription = value;
					this.SendPropertyChanged("PublicDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_EvaluationMatrixJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				// Runs on a different entity, or on first assignment to a never-loaded reference
				// even if the value is the same.
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass.Entity = null;
						previousValue.tw_EvaluationMatrixJoins.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_EvaluationMatrixJoins.Add(this);
						// Writes the field directly, bypassing the guarded ParentSystemClassID
						// setter. Example: a system class with SystemClassID 7 sets
						// _ParentSystemClassID to 7 and joins its tw_EvaluationMatrixJoins; null
						// sets it to 0.
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EvaluationMatrix_tw_EvaluationMatrixJoin", Storage="_tw_EvaluationMatrix", ThisKey="EvaluationMatrixID", OtherKey="EvaluationMatrixID", IsForeignKey=true)]
		public tw_EvaluationMatrix tw_EvaluationMatrix
		{
			get
			{
				return this._tw_EvaluationMatrix.Entity;
			}
			set
			{
				tw_EvaluationMatrix previousValue = this._tw_EvaluationMatrix.Entity;
				if (((previousValue != value) 
							|| (this._tw_EvaluationMatrix.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clears the reference before removing this row from the old matrix's
						// collection, then stores the new matrix.
						this._tw_EvaluationMatrix.Entity = null;
						previousValue.tw_EvaluationMatrixJoins.Remove(this);
					}
					this._tw_EvaluationMatrix.Entity = value;
					if ((value != null))
					{
						value.tw_EvaluationMatrixJoins.Add(this);
						// Copies the matrix's key without raising EvaluationMatrixID events; only
						// tw_EvaluationMatrix is reported as changed. Null leaves Guid.Empty.
						this._EvaluationMatrixID = value.EvaluationMatrixID;
					}
					else
					{
						this._EvaluationMatrixID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_EvaluationMatrix");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field is stored; skipped when nobody subscribes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh args with the property name each time a subscriber exists.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
