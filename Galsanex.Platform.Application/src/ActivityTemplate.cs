using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;

using Admin = Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Lists the editable columns; the Created and Modified audit columns are not part of this
    /// order.
    /// </summary>
    [Admin.GenerateOrder("ActivityTemplateID",
        "Title",
        "Description",
        "Instructions",
        "ActivityTypeID",
        "SupervisorPersonID",
        "DefaultBlockSizeInMinutes"
        )]
    [ActivityTemplate.CascadingDelete]
    public class ActivityTemplate : GalsanexPlatformObject<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate>, IFilterable
    {
		/// <summary>
		/// Generated as a unique id on creation and disabled in the admin view, so it is never
		/// entered by hand.
		/// </summary>
		[Admin.NiceName("Activity Template")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.Hidden()]
		
		[Admin.Disabled()]
		[PrimaryKey]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.GenerateUniqueID)]
		[IsRequired]
		
		public Guid ActivityTemplateID { get; set; }

		[Admin.NiceName("Activity Category")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.PicklistField(PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = Admin.PicklistMode.Dropdown)]
		[ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "ActivityType")]
		[IsRequired]
		
		public Guid ActivityTypeID { get; set; }

		/// <summary>
		/// Optional: the id is nullable and not marked required. No title column is named in the
		/// foreign key, and the display text comes through SupervisorPersonTitle.
		/// </summary>
		[Admin.NiceName("Supervisor Person")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType=typeof(Galsanex.Platform.Application.Views.PersonView.NiceView), TurnOffTypeAhead=true, JITDisplayPropertyName="SupervisorPersonTitle", AllowNew=false, Mode = Admin.PicklistMode.Finder, FinderNewReturnTitlePropertyName="{{Lastname}}, {{Firstname}}")]
		[ForeignKey(typeof(Person), null, "SupervisorPersonTitle", "Supervisor Person")]
		
		public Guid? SupervisorPersonID { get; set; }

		/// <summary>
		/// Required, at most 100 characters, and starts as an empty string.
		/// </summary>
		[Admin.NiceName("Title")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[NewValue(@"")]
		[StringLength(100)]
		[Admin.Searchable()]
		[IsRequired]
		
		public string Title { get; set; }

		/// <summary>
		/// Optional, at most 1000 characters.
		/// </summary>
		[Admin.NiceName("Description", (@"This field is optional, but we highly recommend you use it. Activity descriptions appear in the volunteer portal.<br /><br />Example:<br />We need volunteers to come in on March 4 to install the windows in the main office."))]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.IsTextArea()]
		[NewValue(@"")]
		[StringLength(1000)]
		[Admin.Searchable()]
		
		
		public string Description { get; set; }

		/// <summary>
		/// Unlike Title and Description, no StringLength is declared here.
		/// </summary>
		[Admin.NiceName("Instructions", (@"This field is optional, but we highly recommend you use it. Instructions help volunteers know exactly what is required of them when they volunteer for this activity. These instructions appear in the volunteer portal.<br /><br />Tip: It's often helpful to lay out instructions as a series of steps such as:<br />1) Stop by the main office to pick up the room keys the day before your volunteer activity.<br />2) Arrive at school at 7am on the day of your volunteer activity<br />3) Use the keys to get access to the supplies from Room 101<br />4) When you are done with the activity, put supplies back in Room 101<br />5) Notify the staff that you have dropped the keys off in the main office mailbox"))]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.IsTextArea()]
		[Admin.Searchable()]
		[NewValue(@"")]
		
		public string Instructions { get; set; }

		/// <summary>
		/// A new template defaults to 60-minute blocks, so a volunteer signing up for two blocks
		/// commits 120 minutes.
		/// </summary>
		[Admin.NiceName("Default Block Size (In Minutes)", (@"This is the default length of time in minutes for each block of time for this activity. A block is the minimum amount of time that each volunteer must commit to the activity. Volunteers can sign up for multiple blocks if they want to volunteer more time. Don't worry if you don't know the precise length of time for the blocks yet, you can always edit this value later."))]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[NewValue(60)]
		[IsRequired]
		
		public int DefaultBlockSizeInMinutes { get; set; }

		/// <summary>
		/// Set to the current date and time when the record is new, and disabled for editing.
		/// </summary>
		[Admin.NiceName("Created")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateMonthYearTime)]
		[Admin.Disabled()]
		[IsRequired]
		
		public DateTime Created { get; set; }

		[Admin.NiceName("Created By")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.Disabled()]
		
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Starts at the current date and time when the record is new, and disabled for editing.
		/// </summary>
		[Admin.NiceName("Modified")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateMonthYearTime)]
		[Admin.Disabled()]
		[IsRequired]
		
		public DateTime Modified { get; set; }

		[Admin.NiceName("Modified By")]
		[Admin.Sortable()]
		[Admin.DataField()]
        [Admin.DoNotEncode()]
		[Admin.Disabled()]
		
		public Guid? ModifiedBy { get; set; }

		// Default entity constructor.
		public ActivityTemplate()
		{
		}

        // Constructor for creating from an existing entity object (typically used internally).
        public ActivityTemplate(tw_ActivityTemplate obj) : base(obj) {}
		
		/// <summary>
		/// LINQ to SQL CommandTimeout is in seconds: 36000 s = 600 min = 10 hours per command.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext() {	return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };	}
		/// <summary>
		/// Each access builds a throwaway ActivityTemplate for its connection string and returns a
		/// new context. The caller owns it and must dispose it, as GetFilterCount does.
		/// </summary>
		protected static PlatformDataContext NewDataContext { get { return new ActivityTemplate().GetDataContext() as PlatformDataContext; } }

int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
{
    QueryModifier qm = new QueryModifier();
    // The id is always assigned as a filter id, whether the caller passes a filter id or a filter
    // condition id.
    qm.FilterID = FilterIDOrFilterConditionID;
	// Count() runs inside the using block because the query is deferred. Counting after the
	// context is disposed would run it against a closed context.
	using (PlatformDataContext ctx = NewDataContext) {
		var myq = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, ActivityTemplate.App>.search_query(ctx, qm);
		return myq.Apply(ctx, qm).Count(); 
	} 
}

        public override int GetSystemClassId()
        {
            throw new Exception("The type ActivityTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "ActivityTemplate"; } }

		/// <summary>
		/// This class provides additional methods that apply to Galsanex.Platform.Application.Data.tw_ActivityTemplate with the context of platform rules.
		/// </summary>
		/// <seealso cref="Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic"/>
		public class App : GalsanexCrudApplicationLogic<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, Guid, ActivityTemplate.App>
		{
      	/// <summary>
      	/// Retrieves the ActivityTemplate records from the database with the supplied parameter settings.
      	/// </summary>
      	/// <param name="ActivityTypeID">Filter the results by the ActivityType that this ActivityTemplate belongs to.</param>
		/// <param name="modifier">A QueryModifier instance that able you to page, sort, and filter results from the database.</param>
		/// <returns>A paged result of ActivityTemplate.Full objects that contains the results of the query.</returns>
      	public static PagedResult<ActivityTemplate.Full> GetByActivityTypeID(Guid ActivityTypeID, QueryModifier modifier = null)
      	{
      				// A null modifier becomes a fresh one. A non-null modifier gets the column
      				// filter added to that same instance, so the caller's object is changed by
      				// this call.
      				modifier = modifier ?? new QueryModifier();
					// The id travels as a string tagged with its type name "System.Guid".
					modifier.AddColumnFilter(new ColumnFilter("ActivityTypeID", "System.Guid", ActivityTypeID.ToString()));
					return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, ActivityTemplate.App>.Search(modifier);
      	}
      	 
        /// <summary>
      	/// Returns a new instance of the ActivityTemplate object with default values.
      	///  It will be constructed with the supplied the parameters.        
      	/// <param name="ActivityTypeID">The ActivityType that the new ActivityTemplate belongs to.</param>      	
      	/// </summary>
      	/// <returns>The new ActivityTemplate object with default properties set.</returns>
		public static ActivityTemplate NewWithActivityTypeID(Guid ActivityTypeID)
		{
        ActivityTemplate rv = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, ActivityTemplate.App>.New(new ParameterDictionary().AddTo("ActivityTypeID", ActivityTypeID));
		return rv;		} 

        /// <summary>
      	/// Retrieves the ActivityTemplate records from the database with the supplied parameter settings.
      	/// </summary>
      	/// <param name="SupervisorPersonID">Filter the results by the SupervisorPerson that this ActivityTemplate belongs to.</param>
		/// <param name="modifier">A QueryModifier instance that able you to page, sort, and filter results from the database.</param>
		/// <returns>A paged result of ActivityTemplate.Full objects that contains the results of the query.</returns>
      	public static PagedResult<ActivityTemplate.Full> GetBySupervisorPersonID(Guid SupervisorPersonID, QueryModifier modifier = null)
      	{
      				// A null modifier becomes a fresh one. A non-null modifier gets the column
      				// filter added to that same instance, so the caller's object is changed by
      				// this call.
      				modifier = modifier ?? new QueryModifier();
					// The id travels as a string tagged with its type name "System.Guid".
					modifier.AddColumnFilter(new ColumnFilter("SupervisorPersonID", "System.Guid", SupervisorPersonID.ToString()));
					return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, ActivityTemplate.App>.Search(modifier);
      	}
      	 
        /// <summary>
      	/// Returns a new instance of the ActivityTemplate object with default values.
      	///  It will be constructed with the supplied the parameters.        
      	/// <param name="SupervisorPersonID">The SupervisorPerson that the new ActivityTemplate belongs to.</param>      	
      	/// </summary>
      	/// <returns>The new ActivityTemplate object with default properties set.</returns>
		public static ActivityTemplate NewWithSupervisorPersonID(Guid SupervisorPersonID)
		{
        ActivityTemplate rv = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<ActivityTemplate, Galsanex.Platform.Application.Data.tw_ActivityTemplate, ActivityTemplate.Full, ActivityTemplate.App>.New(new ParameterDictionary().AddTo("SupervisorPersonID", SupervisorPersonID));
		return rv;		} 

			public App() : base() { }
		}
		/// <summary>
		/// A utility class that provides methods that map the built-in system filters.
		/// </summary>
		public class SystemFilters
		{
		    public SystemFilters(){ }
		}
		/// <summary>
		/// A derived class of BaseValidateDelete that is used to manage the features of cascading record deletes.
		/// </summary>
		/// <seealso cref="Galsanex.Common.Lib.Application.CascadingDelete"/>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
		    /// <summary>
		    /// Serves the same purpose as a delete event trigger.  Called by GalsanexCrudApplicationLogic.Delete.
		    /// Blocks the delete while activities use this template and deletes the related time slot templates once confirmed.
		    /// </summary>
		   /// <param name="to_delete">The instance of ActivityTemplate that we are considering deleting.</param>
		    /// <param name="Confirmed">A flag to indicate if cascading deletes have already been confirmed by the user.</param>
		    /// <param name="ctx">The active DataContext object that this method can use to query the database, if needed.</param>
		    /// <returns>A ValidationResultCollection that is self-aware of whether or not it is successful or has errors that prevent the deletion from taking place.</returns>
		    public override ValidationResultCollection  OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
		    {
		        ValidationResultCollection rv = ValidationResultCollection.Success;
		        ActivityTemplate obj = to_delete as ActivityTemplate;
		        // Anything other than an ActivityTemplate passes through with the initial success
		        // result and no checks.
		        if (obj == null)
		            return rv;

		        // The read-committed scope spans the activity lookup, the time slot template
		        // lookup and any cascaded deletes. It is completed only at the end, so those steps
		        // commit together or not at all.
		        using (TransactionScope ts = TransactionHelper.NewReadCommitted())
		        {
		            // This stays empty when the delete is confirmed or there are no time slot
		            // templates.
		            string warning = "";
		            var er = Activity.App.GetByActivityTemplateID(obj.ActivityTemplateID, null);
		            // TotalRecords is nullable; a null total fails the lifted "> 0" comparison and
		            // is treated as no activities.
		            if(er != null && er.TotalRecords > 0)
		                rv += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Activitys are using this Activity Templates", er.TotalRecords));
		            int totalWarning=0;
		            // Add the Cascading deletes
		            var cs = ActivityTemplateTimeSlotTemplate.App.GetByActivityTemplateID(obj.ActivityTemplateID, null);
		            if (cs != null && cs.TotalRecords > 0)
		            {
		                if(Confirmed)
		                {
		                    // Each child delete result is merged into rv, so a failed child delete
		                    // is counted by the WasSuccessful check before Complete. These deletes
		                    // run even when the activity check above has already added an error.
		                    foreach (var rec in cs)
		                        rv += ActivityTemplateTimeSlotTemplate.App.Delete(rec.ActivityTemplateTimeSlotTemplateID, Confirmed);
		                }
		                else
		                {
		                    // A null total becomes 0, and then no warning text is added.
		                    totalWarning = cs.TotalRecords ?? 0;
		                    if (totalWarning > 0)
		                        warning += String.Format("<b>{0}</b> Activity Template Time Slot Templates will also be deleted.<br/>", totalWarning);
		                }
		            }
		            // Warning text is only built when the delete is not confirmed, so the "are you
		            // sure" prompt appears only before confirmation. It is also skipped when a
		            // blocking error already exists, so the user is not asked to confirm a delete
		            // that cannot happen.
		            if (!String.IsNullOrEmpty(warning) && rv.WasSuccessful)
		                rv.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });
		            // Complete is called only when no result has failed. Otherwise the scope is
		            // disposed uncompleted and the ambient transaction rolls back, including any
		            // time slot template deletes already issued above.
		            if (rv.WasSuccessful)
		                ts.Complete();
		            return rv;
		        }

		    }

		    public CascadingDelete() { }
		}
		
		/// <summary>
		/// Provides the picklist items used to select an ActivityTemplate, sorted by title.
		/// </summary>
		/// <seealso cref="Galsanex.Common.Admin.Views.PickList"/>
		public class ActivityTemplatePickList : Galsanex.Common.Admin.Views.PickList
		{
		    /// <summary>
		    /// Maps this PickList to the entity (object) it is supposed to operate on.
		    /// </summary>
		   /// <value>A .NET Type object, workring the Enity class that this picklist is supposed to be attached to.</value>
		    public override Type OperatingOnType { get { return typeof(ActivityTemplate); } set { } }
		    /// <summary>
		    /// This property is required to ensure that the picklist can find the correct MVC controller for operations against the admin application.
		    /// </summary>
		   /// <value>A .NET Type object, workring the Finder class that this picklist is supposed to be attached to.</value>
		    public override Type FinderType { get { return typeof(Views.ActivityTemplateView); } }
		    /// <summary>
		    /// Builds a .NET List of PickListItems that this Picklist should output as its display items. 
		    /// </summary>
		    /// <param name="key">Not used for filtering; all ActivityTemplate records are listed.</param>
		    /// <returns>A list of PickListItems that represent the Picklist items.</returns>
		    public override List<Admin.PickListItem> GetItems(object key)
		    {
		        
		        List<Admin.PickListItem> rv = new List<Admin.PickListItem>();
		        // Null is passed, so the list is always sorted by Title.
		        var qm = QueryModifier.EnsureDefaultSorting(null, "Title"); // By default sorted by Title
		        var search_results = ActivityTemplate.App.Search(qm);
		        // An empty result yields one "None to display" item with a null value rather than
		        // an empty list. A null TotalRecords is not equal to 0, so it falls through to the
		        // loop.
		        if (search_results == null || search_results.TotalRecords == 0) { return new List<Admin.PickListItem>() { new Admin.PickListItem("None to display", null), }; }
		        foreach (var s in search_results)
		            rv.Add(new Admin.PickListItem(s.Title.ToString(), s.ActivityTemplateID.ToString()));
		        return rv;
		    }

		    public ActivityTemplatePickList() { }
		}
		
		/// <summary>
		/// The class defines a specific set of properties and the class should be used when returning ActivityTemplate objects from data servcies.
		/// </summary>
		[XmlType("ActivityTemplateFull", Namespace = "https://www.schemas.example/schemas/ActivityTemplateFull")]
		public class Full :  ActivityTemplate , IExtend<ActivityTemplate, ActivityTemplate.Full>
		{
			public Full() { }
		        public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
		        public Full(params object[] args) : base() { ApplicationCommon.Apply(this, args); }
		
		    /// <summary>
		    /// The title of the related ActivityType.
		    /// </summary>
		    [Admin.DataField()]
		    [Admin.NiceName("Activity Type")]
			public string ActivityTypeTitle { get; set; }
		    /// <summary>
		    /// The title of the related SupervisorPerson.
		    /// </summary>
		    [Admin.DataField()]
		    [Admin.NiceName("Supervisor Person")]
			public string SupervisorPersonTitle { get; set; }

		}
    }
}
