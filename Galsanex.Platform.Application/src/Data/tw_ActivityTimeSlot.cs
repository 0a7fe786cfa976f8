/*
 * Maps one row of dbo.tw_ActivityTimeSlot to an object that LINQ to SQL can track and persist. It
 * has one property per column and three associations: a set of tw_VolunteerSignup children, plus
 * tw_RecurrenceRule and tw_Activity parents. Every column setter follows the same path: return if
 * the value is unchanged, call the partial Changing hook, raise PropertyChanging, store the value,
 * raise PropertyChanged, then call the Changed hook. The parent properties keep each foreign-key
 * field in step with the referenced entity and with that entity's tw_ActivityTimeSlots collection,
 * and the key setters throw once the matching parent reference is loaded or assigned. The children
 * set calls back into this class on each add and remove, so each signup's back-reference follows
 * its membership.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ActivityTimeSlot")]
	public partial class tw_ActivityTimeSlot : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance, shared by every object of this class and passed on each PropertyChanging
		/// raise, so notifying before a change allocates nothing; it names no particular property,
		/// so listeners learn only that some value is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Primary key field; the constructor does not assign it, so a new object keeps the Guid
		/// default until a caller sets ActivityTimeSlotID.
		/// </summary>
		private System.Guid _ActivityTimeSlotID;

		/// <summary>
		/// Foreign-key field for the parent activity, written either by the ActivityID setter or
		/// directly by the tw_Activity setter, which copies the parent's key.
		/// </summary>
		private System.Guid _ActivityID;

		/// <summary>
		/// Nullable key of the recurrence rule; null means no rule is linked, and the
		/// tw_RecurrenceRule setter writes this field directly to keep it equal to the linked
		/// rule's key.
		/// </summary>
		private System.Nullable<System.Guid> _RecurrenceRuleID;

		private bool _UseOccurrences;

		private string _Title;

		private string _TimeDescription;

		/// <summary>
		/// Begin and end dates are kept as strings of at most 50 characters in nullable VarChar
		/// columns; this class does no parsing or checking of them.
		/// </summary>
		private string _BeginDate;

		private string _EndDate;

		private int _NeededBlocks;

		private int _BlockSizeInMinutes;

		private int _MinimumBlocks;

		private int _MaximumBlocks;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		/// <summary>
		/// Holds the signups whose ActivityTimeSlotID equals this row's key, per the association on
		/// tw_VolunteerSignups; created once in the constructor together with its attach and detach
		/// callbacks.
		/// </summary>
		private EntitySet<tw_VolunteerSignup> _tw_VolunteerSignups;

		/// <summary>
		/// Starts unloaded and unassigned; its HasLoadedOrAssignedValue flag decides whether
		/// RecurrenceRuleID may still be set directly.
		/// </summary>
		private EntityRef<tw_RecurrenceRule> _tw_RecurrenceRule;

		private EntityRef<tw_Activity> _tw_Activity;

	#region Extensibility Method Definitions
	/// <summary>
	/// Under C# rules, a call to a partial method that has no implementation is dropped; each
	/// Changing hook runs before anything is stored, so an implementation that throws leaves both
	/// the field and the listeners untouched.
	/// </summary>
	partial void OnCreated();
	partial void OnActivityTimeSlotIDChanging(System.Guid value);
	partial void OnActivityTimeSlotIDChanged();
	partial void OnActivityIDChanging(System.Guid value);
	partial void OnActivityIDChanged();
	partial void OnRecurrenceRuleIDChanging(System.Nullable<System.Guid> value);
	partial void OnRecurrenceRuleIDChanged();
	partial void OnUseOccurrencesChanging(bool value);
	partial void OnUseOccurrencesChanged();
	partial void OnTitleChanging(string value);
	partial void OnTitleChanged();
	partial void OnTimeDescriptionChanging(string value);
	partial void OnTimeDescriptionChanged();
	partial void OnBeginDateChanging(string value);
	partial void OnBeginDateChanged();
	partial void OnEndDateChanging(string value);
	partial void OnEndDateChanged();
	partial void OnNeededBlocksChanging(int value);
	partial void OnNeededBlocksChanged();
	partial void OnBlockSizeInMinutesChanging(int value);
	partial void OnBlockSizeInMinutesChanged();
	partial void OnMinimumBlocksChanging(int value);
	partial void OnMinimumBlocksChanged();
	partial void OnMaximumBlocksChanging(int value);
	partial void OnMaximumBlocksChanged();
	partial void OnCreatedChanging(System.DateTime value);
	partial void OnCreatedChanged();
	partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
	partial void OnCreatedByChanged();
	partial void OnModifiedChanging(System.DateTime value);
	partial void OnModifiedChanged();
	partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
	partial void OnModifiedByChanged();
	#endregion

		public tw_ActivityTimeSlot()
		{
			// Registers attach_tw_VolunteerSignups and detach_tw_VolunteerSignups as the set's
			// callbacks, so adding a signup to tw_VolunteerSignups points that signup back at this
			// slot, and removing it clears that link.
			this._tw_VolunteerSignups = new EntitySet<tw_VolunteerSignup>(new Action<tw_VolunteerSignup>(this.attach_tw_VolunteerSignups), new Action<tw_VolunteerSignup>(this.detach_tw_VolunteerSignups));
			this._tw_RecurrenceRule = default(EntityRef<tw_RecurrenceRule>);
			this._tw_Activity = default(EntityRef<tw_Activity>);
			// Called last, so an implementation of the hook sees the association storage already
			// set up.
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityTimeSlotID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ActivityTimeSlotID
		{
			get
			{
				return this._ActivityTimeSlotID;
			}
			set
			{
				// Assigning an equal value returns at once, so no hook runs and no event is
				// raised.
				if ((this._ActivityTimeSlotID != value))
				{
					this.OnActivityTimeSlotIDChanging(value);
					// Raised before the field changes, so a listener can still read the old value;
					// PropertyChanged follows once the new value is stored.
					this.SendPropertyChanging();
					this._ActivityTimeSlotID = value;
					this.SendPropertyChanged("ActivityTimeSlotID");
					this.OnActivityTimeSlotIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ActivityID
		{
			get
			{
				return this._ActivityID;
			}
			set
			{
				if ((this._ActivityID != value))
				{
					// Once tw_Activity has been loaded or assigned, the key can change only
					// through that property, because a direct change would leave ActivityID and
					// the referenced activity disagreeing. Example: after slot.tw_Activity = a,
					// slot.ActivityID = otherId throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._tw_Activity.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnActivityIDChanging(value);
					this.SendPropertyChanging();
					this._ActivityID = value;
					this.SendPropertyChanged("ActivityID");
					this.OnActivityIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurrenceRuleID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RecurrenceRuleID
		{
			get
			{
				return this._RecurrenceRuleID;
			}
			set
			{
				if ((this._RecurrenceRuleID != value))
				{
					// Same guard for the optional rule: while tw_RecurrenceRule is loaded or
					// assigned, change the rule through that property, which also updates this
					// key.
					if (this._tw_RecurrenceRule.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnRecurrenceRuleIDChanging(value);
					this.SendPropertyChanging();
					this._RecurrenceRuleID = value;
					this.SendPropertyChanged("RecurrenceRuleID");
					this.OnRecurrenceRuleIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseOccurrences", DbType="Bit NOT NULL")]
		public bool UseOccurrences
		{
			get
			{
				return this._UseOccurrences;
			}
			set
			{
				if ((this._UseOccurrences != value))
				{
					this.OnUseOccurrencesChanging(value);
					this.SendPropertyChanging();
					this._UseOccurrences = value;
					this.SendPropertyChanged("UseOccurrences");
					this.OnUseOccurrencesChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL and limited to 100 characters, yet this setter checks neither
		/// null nor length before storing.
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
		
		/// <summary>
		/// Same as Title, but the column allows up to 1000 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeDescription", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string TimeDescription
		{
			get
			{
				return this._TimeDescription;
			}
			set
			{
				if ((this._TimeDescription != value))
				{
					this.OnTimeDescriptionChanging(value);
					this.SendPropertyChanging();
					this._TimeDescription = value;
					this.SendPropertyChanged("TimeDescription");
					this.OnTimeDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="VarChar(50)")]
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
					this.OnBeginDateChanging(value);
					this.SendPropertyChanging();
					this._BeginDate = value;
					this.SendPropertyChanged("BeginDate");
					this.OnBeginDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDate", DbType="VarChar(50)")]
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
					this.OnEndDateChanging(value);
					this.SendPropertyChanging();
					this._EndDate = value;
					this.SendPropertyChanged("EndDate");
					this.OnEndDateChanged();
				}
			}
		}
		
		/// <summary>
		/// Each of the four block counts is stored as given; none of these setters compares it with
		/// the others or rejects zero or negative numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NeededBlocks", DbType="Int NOT NULL")]
		public int NeededBlocks
		{
			get
			{
				return this._NeededBlocks;
			}
			set
			{
				if ((this._NeededBlocks != value))
				{
					this.OnNeededBlocksChanging(value);
					this.SendPropertyChanging();
					this._NeededBlocks = value;
					this.SendPropertyChanged("NeededBlocks");
					this.OnNeededBlocksChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockSizeInMinutes", DbType="Int NOT NULL")]
		public int BlockSizeInMinutes
		{
			get
			{
				return this._BlockSizeInMinutes;
			}
			set
			{
				if ((this._BlockSizeInMinutes != value))
				{
					this.OnBlockSizeInMinutesChanging(value);
					this.SendPropertyChanging();
					this._BlockSizeInMinutes = value;
					this.SendPropertyChanged("BlockSizeInMinutes");
					this.OnBlockSizeInMinutesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinimumBlocks", DbType="Int NOT NULL")]
		public int MinimumBlocks
		{
			get
			{
				return this._MinimumBlocks;
			}
			set
			{
				if ((this._MinimumBlocks != value))
				{
					this.OnMinimumBlocksChanging(value);
					this.SendPropertyChanging();
					this._MinimumBlocks = value;
					this.SendPropertyChanged("MinimumBlocks");
					this.OnMinimumBlocksChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaximumBlocks", DbType="Int NOT NULL")]
		public int MaximumBlocks
		{
			get
			{
				return this._MaximumBlocks;
			}
			set
			{
				if ((this._MaximumBlocks != value))
				{
					this.OnMaximumBlocksChanging(value);
					this.SendPropertyChanging();
					this._MaximumBlocks = value;
					this.SendPropertyChanged("MaximumBlocks");
					this.OnMaximumBlocksChanged();
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are stored exactly as assigned; neither these setters nor the
		/// constructor fill them in.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityTimeSlot_tw_VolunteerSignup", Storage="_tw_VolunteerSignups", ThisKey="ActivityTimeSlotID", OtherKey="ActivityTimeSlotID")]
		public EntitySet<tw_VolunteerSignup> tw_VolunteerSignups
		{
			get
			{
				return this._tw_VolunteerSignups;
			}
			set
			{
				// Keeps the same EntitySet instance and replaces its contents with Assign, so the
				// attach and detach callbacks run for the signups that enter or leave; replacing
				// the field would lose those callbacks.
				this._tw_VolunteerSignups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RecurrenceRule_tw_ActivityTimeSlot", Storage="_tw_RecurrenceRule", ThisKey="RecurrenceRuleID", OtherKey="RecurrenceRuleID", IsForeignKey=true)]
		public tw_RecurrenceRule tw_RecurrenceRule
		{
			get
			{
				return this._tw_RecurrenceRule.Entity;
			}
			set
			{
				// Captured before anything changes, so the old rule can be unlinked below.
				tw_RecurrenceRule previousValue = this._tw_RecurrenceRule.Entity;
				// Proceeds when the rule differs, or when the reference was never loaded or
				// assigned; this way even a first assignment of null marks the reference as
				// assigned and sets the key.
				if (((previousValue != value) 
							|| (this._tw_RecurrenceRule.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// This side is cleared first. If removal from the rule's collection calls
						// back into this setter with null, the nested call finds null already
						// stored on an assigned reference and returns, so the two sides do not
						// recurse.
						this._tw_RecurrenceRule.Entity = null;
						previousValue.tw_ActivityTimeSlots.Remove(this);
					}
					// Stored before Add for the same reason: a callback from the rule's collection
					// that assigns this rule again sees no change.
					this._tw_RecurrenceRule.Entity = value;
					if ((value != null))
					{
						value.tw_ActivityTimeSlots.Add(this);
						// Writes the field rather than RecurrenceRuleID, because that setter would
						// now throw with the reference assigned; no separate event is raised for
						// the key. Example: switching from rule A to rule B removes the slot from
						// A's collection, adds it to B's, and leaves RecurrenceRuleID equal to
						// B.RecurrenceRuleID.
						this._RecurrenceRuleID = value.RecurrenceRuleID;
					}
					else
					{
						// Unlinking the rule sets the nullable key to null.
						this._RecurrenceRuleID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_RecurrenceRule");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Activity_tw_ActivityTimeSlot", Storage="_tw_Activity", ThisKey="ActivityID", OtherKey="ActivityID", IsForeignKey=true)]
		public tw_Activity tw_Activity
		{
			get
			{
				return this._tw_Activity.Entity;
			}
			set
			{
				tw_Activity previousValue = this._tw_Activity.Entity;
				// Same sequence as tw_RecurrenceRule, except that the activity key is a
				// non-nullable Guid.
				if (((previousValue != value) 
							|| (this._tw_Activity.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Activity.Entity = null;
						previousValue.tw_ActivityTimeSlots.Remove(this);
					}
					this._tw_Activity.Entity = value;
					if ((value != null))
					{
						value.tw_ActivityTimeSlots.Add(this);
						this._ActivityID = value.ActivityID;
					}
					else
					{
						// With no activity linked, the key takes the Guid default, because
						// ActivityID cannot hold null.
						this._ActivityID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Activity");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Used by every setter and by both collection callbacks; does nothing when no listener is
		/// attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new argument on each call because it carries the changed property's name,
		/// unlike the shared changing argument.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a signup is added to tw_VolunteerSignups; the changing notice marks this slot
		/// as about to change, and setting the signup's reference points its side of the
		/// association here.
		/// </summary>
		private void attach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ActivityTimeSlot = this;
		}
		
		/// <summary>
		/// Runs when a signup leaves the set, and clears that signup's reference to this slot.
		/// </summary>
		private void detach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ActivityTimeSlot = null;
		}
	}
}
#pragma warning restore 1591
