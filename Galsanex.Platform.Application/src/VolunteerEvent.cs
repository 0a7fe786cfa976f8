/*
 * Defines the volunteer event record, a titled span from BeginDateTime to EndDateTime with
 * creation and modification stamps, stored as a tw_VolunteerEvent row through
 * GalsanexPlatformObject. Nested classes add behaviour around it. App adds a date-overlap query to
 * the generic CRUD logic and returns the extended Full form. CascadingDelete refuses a delete
 * while Activities still point at the event. The pick list turns a title-sorted search into text
 * and value pairs. Each database call runs on a PlatformDataContext from GetDataContext, and
 * whoever asked for it disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.Views;
using System.ComponentModel;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The attribute names the nested CascadingDelete class below, whose OnBeforeDelete check
	/// applies to deleting records of this type.
	/// </summary>
	[VolunteerEvent.CascadingDelete]
	public class VolunteerEvent : GalsanexPlatformObject<VolunteerEvent,Data.tw_VolunteerEvent>
	{
		#region Properties ///////////////////////////////////////////////////
		
		/// <summary>
		/// Key of the record; CascadingDelete uses it to find dependent Activities, and each
		/// pick-list item carries it as a string.
		/// </summary>
		[
			PrimaryKey,
			NewValue((NewValue.SpecialValue)(-666666)),
			IsRequired,
			NiceName("Volunteer Event"),
			Sortable,
			DataField,
			DoNotEncode, 
			Hidden,
			Disabled
		]
		public Guid VolunteerEventID
		{
			get; set;
		}		

		[
			IsRequired,
			NiceName("Title"),
			Sortable,
			DataField,
			DoNotEncode, 
			Searchable,
			StringLength(100),
			NewValue("")
		]
		public String Title
		{
			get; set;
		}		

		[
			NiceName("Description"),
			DataField,
			DoNotEncode, 
			Searchable,
			IsTextArea,
			NewValue("")
		]
		public String Description
		{
			get; set;
		}		

		/// <summary>
		/// GetForDateRange tests these two values against the requested range.
		/// </summary>
		[
			IsRequired,
			NiceName("Begin Date Time"),
			Sortable,
			DataField,
			DoNotEncode, 
			DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),
			ManagedDateTime,
			NewValue((NewValue.SpecialValue)(-666665))
		]
		public DateTime BeginDateTime
		{
			get; set;
		}		

		[
			IsRequired,
			NiceName("End Date Time"),
			Sortable,
			DataField,
			DoNotEncode, 
			DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),
			ManagedDateTime,
			NewValue((NewValue.SpecialValue)(-666665))
		]
		public DateTime EndDateTime
		{
			get; set;
		}		

		[
			IsRequired,
			NiceName("Created"),
			Sortable,
			DataField,
			DoNotEncode, 
			Disabled,
			NewValue((NewValue.SpecialValue)(-666665))
		]
		public DateTime Created
		{
			get; set;
		}		

		[
			NiceName("Created By"),
			Sortable,
			DataField,
			DoNotEncode, 
			Disabled
		]
		public Guid? CreatedBy
		{
			get; set;
		}		

		[
			IsRequired,
			NiceName("Modified"),
			Sortable,
			DataField,
			DoNotEncode, 
			Disabled,
			NewValue((NewValue.SpecialValue)(-666665))
		]
		public DateTime Modified
		{
			get; set;
		}		

		[
			NiceName("Modified By"),
			Sortable,
			DataField,
			DoNotEncode, 
			Disabled
		]
		public Guid? ModifiedBy
		{
			get; set;
		}		

		#endregion ///////////////////////////////////////////////////

		#region Constructors  //////////////////////////////////////////////////////////////

		public VolunteerEvent() : base()
		{
		}
		
		public VolunteerEvent(tw_VolunteerEvent obj) : base(obj)
		{
		}

		#endregion

		#region Methods //////////////////////////////////////////////////////////////

		public override DataContext GetDataContext()
		{
			// CommandTimeout is counted in seconds, so 36000 lets a single command run for up to
			// ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is built only to reach the instance GetDataContext; the
				// caller owns the new context and must dispose it, as GetForDateRange does with
				// using.
				return new VolunteerEvent().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			throw new Exception("The type VolunteerEvent does not have its SystemClassId set!");
		}

		#endregion

		#region Securable

		public override string SecurableName
		{
			get { return "VolunteerEvent"; }
		}

		#endregion

		#region Application Logic

		public class App : GalsanexCrudApplicationLogic<
			VolunteerEvent,
			Data.tw_VolunteerEvent,
			VolunteerEvent.Full,
			Guid,
			VolunteerEvent.App>
		{
			//place advanced methods here
			public static List<VolunteerEvent.Full> GetForDateRange(DateTime BeginDate, DateTime EndDate)
			{
			    using (var ctx = NewDataContext)
			    {
			        // The overlap test uses strict bounds. For a range of 9:00 to 10:00, an event
			        // from 8:00 to 9:30 matches, but one from 8:00 to 9:00 does not, because its
			        // end equals BeginDate.
			        var query = search_query(ctx, null).Where(ve => BeginDate < ve.EndDateTime && EndDate > ve.BeginDateTime);
			        // The results are read into a list while the context is still open, before the
			        // using block disposes it.
			        return query.ToList();
			    }
			}
		}

		public class SystemFilters
		{
		}

		#region Cascasding Delete

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var errors = ValidationResultCollection.Success;
				var parent_record = to_delete as VolunteerEvent;
				// Any object that is not a VolunteerEvent passes with no checks.
				if (parent_record == null) return errors;

				using (var txn = TransactionHelper.NewReadCommitted())
				{
					var warnings = "";
					var activities = Activity.App.GetByVolunteerEventID(parent_record.VolunteerEventID, null);
					// If activities is null, the lifted comparison is false and no error is added;
					// a positive count adds an exception result that reports the count and makes
					// the collection unsuccessful.
					if (activities?.TotalRecords > 0) errors += ValidationResult.Exception($"Cannot delete because <b>{activities.TotalRecords}</b> Activities are using this Volunteer Event");

					if (!string.IsNullOrEmpty(warnings)
						&& errors.WasSuccessful)
						errors.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + warnings,
						});

					// The transaction is completed only when no error was recorded; otherwise it
					// leaves the using block without Complete.
					if (errors.WasSuccessful) txn.Complete();
					return errors;
				}
			}
		}

		#endregion

		#region Full

		[XmlType("VolunteerEventFull", Namespace = "https://www.vendor.example/schemas/VolunteerEventFull")]
		public class Full : VolunteerEvent, IExtend<VolunteerEvent, VolunteerEvent.Full>
		{
			public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}

		#endregion

		#region Picklist
		public class VolunteerEventPickList : PickList
		{

			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();
				// Default sorting on Title puts the items in title order.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
				var searchResult = VolunteerEvent.App.Search(qm);
				// A null or empty search gives one placeholder item with a null value, so the
				// returned list is never empty.
				if (searchResult == null || searchResult.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (VolunteerEvent.Full item in searchResult) items.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.VolunteerEventID)));
					return items;
				}
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(VolunteerEvent);
				}
				set
				{
				}
			}

            public override Type FinderType
            {
                get
                {
                    return typeof(VolunteerEventView);
                }
			}
		}

		#endregion
		#endregion
	}
}
