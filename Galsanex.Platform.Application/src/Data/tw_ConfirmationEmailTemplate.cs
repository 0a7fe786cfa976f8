/*
 * Maps the dbo.tw_ConfirmationEmailTemplate table to a LINQ to SQL entity whose rows hold a title,
 * a subject line, a template body, an active flag and audit columns. Each column setter ignores an
 * unchanged value, raises PropertyChanging, stores the value and then raises PropertyChanged with
 * the property name, so a change-tracking DataContext can see edits. Five EntitySet collections
 * hold the tw_DonationTemplate rows that refer to this template, each through a different foreign
 * key column. The constructor gives each set its own attach/detach callbacks, which keep the
 * child's matching back-reference in step as items are added or removed.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ConfirmationEmailTemplate")]
	public class tw_ConfirmationEmailTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is reused for every PropertyChanging event, so no arguments object is
		/// allocated per change, and the event never names which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key value; all five associations below use it as ThisKey.
		/// </summary>
		private System.Guid _ConfirmationEmailTemplateID;
		
		private System.Guid _DatasourceID;
		
		private string _Title;
		
		private string _Subject;
		
		private string _TemplateText;

		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Five sets of the same child type, one per foreign key column on tw_DonationTemplate; the
		/// numeric suffix alone tells them apart, so check the OtherKey on each association before
		/// using one.
		/// </summary>
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates1;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates2;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates3;
		
		private EntitySet<tw_DonationTemplate> _tw_DonationTemplates4;

		public tw_ConfirmationEmailTemplate()
		{
			// Each set must be created here with its own callback pair: the association setters
			// call Assign on these fields, and a set wired to the wrong pair would update the
			// wrong back-reference on the child.
			this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
			this._tw_DonationTemplates1 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates1), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates1));
			this._tw_DonationTemplates2 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates2), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates2));
			this._tw_DonationTemplates3 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates3), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates3));
			this._tw_DonationTemplates4 = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates4), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates4));
		}
		
		/// <summary>
		/// Matched against the OtherKey column of each of the five associations to find related
		/// donation templates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfirmationEmailTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ConfirmationEmailTemplateID
		{
			get
			{
				return this._ConfirmationEmailTemplateID;
			}
			set
			{
				// The guard means assigning the current value raises no events, so the entity is
				// not reported as changed.
				if ((this._ConfirmationEmailTemplateID != value))
				{
					// Changing is raised before the field is written so a listener can still
					// observe the old state; Changed follows with the property name once the new
					// value is stored.
					this.SendPropertyChanging();
					this._ConfirmationEmailTemplateID = value;
					this.SendPropertyChanged("ConfirmationEmailTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatasourceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DatasourceID
		{
			get
			{
				return this._DatasourceID;
			}
			set
			{
				if ((this._DatasourceID != value))
				{
					this.SendPropertyChanging();
					this._DatasourceID = value;
					this.SendPropertyChanged("DatasourceID");
				}
			}
		}
		
		/// <summary>
		/// The mapping declares NVarChar(100) NOT NULL, but the setter itself checks neither length
		/// nor null; such values are only rejected when written to the database.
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
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		/// <summary>
		/// Declared NVarChar(200) NOT NULL; like Title, the setter enforces neither limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subject", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string Subject
		{
			get
			{
				return this._Subject;
			}
			set
			{
				if ((this._Subject != value))
				{
					this.SendPropertyChanging();
					this._Subject = value;
					this.SendPropertyChanged("Subject");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) body of the email template; not null per the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateText", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TemplateText
		{
			get
			{
				return this._TemplateText;
			}
			set
			{
				if ((this._TemplateText != value))
				{
					this.SendPropertyChanging();
					this._TemplateText = value;
					this.SendPropertyChanged("TemplateText");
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
		
		/// <summary>
		/// Lifted nullable comparison: null to null counts as equal and raises nothing, while null
		/// to any Guid counts as a change.
		/// </summary>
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
		
		/// <summary>
		/// Nullable like CreatedBy, so the same null comparison rules apply in its setter.
		/// </summary>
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
		/// Donation templates whose OneTimeGiftConfirmationEmailTemplateID equals this template's
		/// key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="ConfirmationEmailTemplateID", OtherKey="OneTimeGiftConfirmationEmailTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates
		{
			get
			{
				return this._tw_DonationTemplates;
			}
			set
			{
				// Assign replaces the set's contents rather than the set instance, so the
				// attach/detach callbacks from the constructor stay wired and run for the items
				// moved in or out.
				this._tw_DonationTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Donation templates whose PledgeCreatedConfirmationEmailTemplateID equals this key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate1", Storage="_tw_DonationTemplates1", ThisKey="ConfirmationEmailTemplateID", OtherKey="PledgeCreatedConfirmationEmailTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates1
		{
			get
			{
				return this._tw_DonationTemplates1;
			}
			set
			{
				this._tw_DonationTemplates1.Assign(value);
			}
		}
		
		/// <summary>
		/// Donation templates whose PledgePaymentMadeConfirmationEmailTemplateID equals this key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate2", Storage="_tw_DonationTemplates2", ThisKey="ConfirmationEmailTemplateID", OtherKey="PledgePaymentMadeConfirmationEmailTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates2
		{
			get
			{
				return this._tw_DonationTemplates2;
			}
			set
			{
				this._tw_DonationTemplates2.Assign(value);
			}
		}
		
		/// <summary>
		/// Donation templates whose RecurGiftCreatedConfirmationEmailTemplateID equals this key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate3", Storage="_tw_DonationTemplates3", ThisKey="ConfirmationEmailTemplateID", OtherKey="RecurGiftCreatedConfirmationEmailTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates3
		{
			get
			{
				return this._tw_DonationTemplates3;
			}
			set
			{
				this._tw_DonationTemplates3.Assign(value);
			}
		}
		
		/// <summary>
		/// Donation templates whose RecurGiftPaymentMadeConfirmationEmailTemplateID equals this
		/// key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ConfirmationEmailTemplate_tw_DonationTemplate4", Storage="_tw_DonationTemplates4", ThisKey="ConfirmationEmailTemplateID", OtherKey="RecurGiftPaymentMadeConfirmationEmailTemplateID")]
		public EntitySet<tw_DonationTemplate> tw_DonationTemplates4
		{
			get
			{
				return this._tw_DonationTemplates4;
			}
			set
			{
				this._tw_DonationTemplates4.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is subscribed; otherwise passes the shared empty-name
		/// arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh arguments on each call so subscribers receive the name of the property that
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
		/// Runs when an item is added to tw_DonationTemplates; raises Changing on this parent, then
		/// points the child's tw_ConfirmationEmailTemplate at this instance.
		/// </summary>
		private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate = this;
		}
		
		/// <summary>
		/// Runs when an item is removed from tw_DonationTemplates; clears the same back-reference
		/// that attach set.
		/// </summary>
		private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate = null;
		}
		
		/// <summary>
		/// Pairs with tw_DonationTemplates1 and sets the child's tw_ConfirmationEmailTemplate1, not
		/// the unsuffixed property.
		/// </summary>
		private void attach_tw_DonationTemplates1(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate1 = this;
		}
		
		/// <summary>
		/// Clears tw_ConfirmationEmailTemplate1 on an item removed from tw_DonationTemplates1.
		/// </summary>
		private void detach_tw_DonationTemplates1(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate1 = null;
		}
		
		/// <summary>
		/// Pairs with tw_DonationTemplates2 and sets the child's tw_ConfirmationEmailTemplate2.
		/// </summary>
		private void attach_tw_DonationTemplates2(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate2 = this;
		}
		
		/// <summary>
		/// Clears tw_ConfirmationEmailTemplate2 on an item removed from tw_DonationTemplates2.
		/// </summary>
		private void detach_tw_DonationTemplates2(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate2 = null;
		}
		
		/// <summary>
		/// Pairs with tw_DonationTemplates3 and sets the child's tw_ConfirmationEmailTemplate3.
		/// </summary>
		private void attach_tw_DonationTemplates3(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate3 = this;
		}
		
		/// <summary>
		/// Clears tw_ConfirmationEmailTemplate3 on an item removed from tw_DonationTemplates3.
		/// </summary>
		private void detach_tw_DonationTemplates3(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate3 = null;
		}
		
		/// <summary>
		/// Pairs with tw_DonationTemplates4 and sets the child's tw_ConfirmationEmailTemplate4.
		/// </summary>
		private void attach_tw_DonationTemplates4(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate4 = this;
		}
		
		/// <summary>
		/// Clears tw_ConfirmationEmailTemplate4 on an item removed from tw_DonationTemplates4.
		/// </summary>
		private void detach_tw_DonationTemplates4(tw_DonationTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ConfirmationEmailTemplate4 = null;
		}
	}
}
